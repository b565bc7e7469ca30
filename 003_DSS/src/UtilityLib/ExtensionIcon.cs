/*
 * Keeps a per-instance cache of shell icons keyed by file extension, in 16×16 and 32×32 sizes,
 * fetched through SHGetFileInfo so no control or existing file is needed. GetIconFromFilePath
 * reduces a path to its extension and defers to GetIconFromExtension. That method normalizes the
 * extension, checks the cache through GetCacheIcon, and on a miss asks the shell and stores the
 * result. Callers always receive their own clone, while the cached originals stay owned by this
 * instance until Dispose releases them.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;
using System.ComponentModel;

namespace DSS.UtilityLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;
	/// <summary>
	/// 拡張子でICONを管理するクラス
	/// </summary>
	public class ExtensionIcon : IDisposable 
	{
		/// <summary>
		/// One ExtensionIconInfo per normalized extension; an entry may hold only the small icon,
		/// only the large one, or both.
		/// </summary>
		private ArrayList	iconList;

		public ExtensionIcon()
		{
			iconList = new ArrayList();
		}

		/// <summary>
		/// The finalizer reuses Dispose, which copes with being reached a second time after an
		/// explicit call.
		/// </summary>
		~ExtensionIcon()
		{
			Dispose();
		}
	
		/// <summary>
		/// リソース解放
		/// </summary>
		public void Dispose()
		{
			// キャッシュされているGDI+リソースを解放
			if( iconList != null )
			{
				for( int i=0; i<iconList.Count; i++ )
				{
					ExtensionIconInfo info = (ExtensionIconInfo)iconList[i];
					if( info.small != null )
					{
						info.small.Dispose();
					}
					if( info.large != null )
					{
						info.large.Dispose();
					}
				}
				iconList.Clear();
				// With the list nulled, a later Dispose (for example from the finalizer) skips the
				// loop instead of disposing the same icons twice.
				iconList = null;
			}
		}

		/// <summary>
		/// 拡張子に基づいたアイコンを取得する
		/// コントロールに依存しないよう
		/// アイコンを作る部分はNativeAPI（SHGetFileInfo）で取得する。
		/// </summary>
		/// <param name="dest">アイコン格納先ポインタ</param>
		/// <param name="extension">拡張子</param>
		/// <param name="large">true=32×32 false:16×16</param>
		/// <returns>リザルトコード</returns>
		public ResultCode GetIconFromExtension(out System.Drawing.Icon dest, string extension, bool large)
		{
			ResultCode			rc = ResultCode.VALUE_ERR;

			dest = null;
			// 拡張子がない場合は明示的にエラーとする
			if( extension == null || extension.Length == 0 )
			{
				return ResultCode.VALUE_ERR;
			}

			// Adds a leading dot so the cache key matches the form Path.GetExtension returns; for
			// example "txt" and ".txt" both become ".txt".
			string ext;
			// 拡張子が.から始まってない場合は文字列先頭に「.」 を付与
			if( extension.Substring(0, 1) != "." )
			{
				ext = string.Format(".{0}", extension);
			}
			else
			{
				ext = extension;
			}
			// キャッシュチェック
			ExtensionIconInfo cache = GetCacheIcon(ext);
			// A hit for the other size only falls through: the shell is asked, and the missing
			// slot of this same entry is filled below.
			if( cache != null )
			{
				// A hit returns a clone of the cached instance, so the caller owns it and must
				// dispose it.
				if( large == false && cache.small != null )
				{
					dest = (Icon)cache.small.Clone();
					return ResultCode.SUCCESS;
				}
				else if( large == true && cache.large != null )
				{
					dest = (Icon)cache.large.Clone();
					return ResultCode.SUCCESS;
				}
			}
			// キャッシュヒットせず新規作成

			// INFO: 実際に指定拡張子のファイルが無くても拡張子を指定しているので
			//   拡張子からアイコンを得られる。
			try
			{
				// USEFILEATTRIBUTES lets the shell answer from the name alone; SMALLICON is added
				// only for the 16×16 request.
				SHGFI flags	= SHGFI.ICON | SHGFI.DISPLAYNAME | SHGFI.TYPENAME | SHGFI.SYSICONINDEX | SHGFI.USEFILEATTRIBUTES;
				if( large == false )
				{
					flags |= SHGFI.SMALLICON;
				}
				SHFILEINFO info = new SHFILEINFO();

				Win32.SHGetFileInfo(ext, 0, ref info, (uint)Marshal.SizeOf(info), flags);

				// The clone is made before DestroyIcon so the managed icon no longer depends on
				// the native handle released on the next line.
				Icon tmp = (Icon)Icon.FromHandle(info.hIcon).Clone();
				Win32.DestroyIcon(info.hIcon);
				// A zero-sized icon counts as failure: it is disposed, nothing is cached and
				// VALUE_ERR is returned.
				if( tmp.Width > 0 && tmp.Height > 0 )
				{
					if( cache != null )
					{
						if( large == true )
						{
							cache.large = tmp;
						}
						else
						{
							cache.small = tmp;
						}
					}
					else
					{
						cache = new ExtensionIconInfo();
						cache.extension = ext;
						if( large == true )
						{
							cache.large = tmp;
						}
						else
						{
							cache.small = tmp;
						}
						iconList.Add(cache);
					}
					// On a fresh fetch the caller gets its own clone, as on a cache hit.
					dest = (Icon)tmp.Clone();
					rc = ResultCode.SUCCESS;
				}
				else
				{
					tmp.Dispose();
				}
			}
			catch(Win32Exception)
			{
			}
			catch(Exception)
			{
			}
			// Any exception is swallowed, leaving dest null and rc at VALUE_ERR.
			return rc;
		}

		/// <summary>
		/// ファイルパスに基づいたアイコンを取得する
		/// コントロールに依存しないよう
		/// アイコンを作る部分はNativeAPI（SHGetFileInfo）で取得する。
		/// </summary>
		/// <param name="dest">アイコン格納先ポインタ</param>
		/// <param name="path">ファイルパス</param>
		/// <param name="large">true=32×32 false:16×16</param>
		/// <returns>リザルトコード</returns>
		public ResultCode GetIconFromFilePath(out System.Drawing.Icon dest, string path, bool large)
		{
			ResultCode		rc = ResultCode.VALUE_ERR;
			dest = null;
			string ext = System.IO.Path.GetExtension( path );
			if( ext != null && ext.Length > 0 )
			{
				rc = GetIconFromExtension(out dest, ext, large);
			}
			return rc;
		}

		/// <summary>
		/// 拡張子からキャッシュされているアイコン情報を取得する
		/// </summary>
		/// <param name="extension">拡張子</param>
		/// <returns>アイコン情報。NULLでキャッシュなし。</returns>
		private ExtensionIconInfo GetCacheIcon(string extension)
		{
			ExtensionIconInfo	dest	= null;
			for( int i=0; i<iconList.Count; i++)
			{
				ExtensionIconInfo info = (ExtensionIconInfo)iconList[i];
				// The == comparison is ordinal and case-sensitive, so ".TXT" and ".txt" get
				// separate cache entries.
				if( info.extension == extension )
				{
					dest = info;
					break;
				}
			}
			return dest;
		}
	}
}
