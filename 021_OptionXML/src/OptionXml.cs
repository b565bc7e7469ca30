/*
 * Reads and writes a single XML options file, and can read or replace the text of one node chosen
 * by XPath. FileLoad and FileSave open streams through TryToOpenFileStream, which retries on
 * failure, and go through TryToLoad and TryToSave, so errors come back as false plus a log entry.
 * Saving writes the document to a temporary file beside the target and then copies it over the
 * target. For the per-user or all-user profile file and the preference file, FileSave also reloads
 * the temporary copy to check it and keeps a backup of the previous contents; if that reload
 * cannot be parsed, it writes an error file. Whether a path is the profile file depends on a
 * system mode read from the registry into a static field that all instances share.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using DSS.DSSLogger;

namespace OptionXML
{
	/// <summary>
	/// オプションファイルを取り扱うクラスの定義
	/// </summary>
	/// <remarks>
	/// オプションファイル操作のインターフェイスは基本的に全てONLYREADで上位のLockManagerで管理されている前提で記述する。
	/// </remarks>
	public class OptionXml
	{
		#region event and enum

		/// <summary>
		/// レジストリ値
		/// </summary>
		/// <remarks>
		/// システムモードごとのレジストリ値を宣言している。システムモードの判定に使用する。
		/// </remarks>
		public enum RegistryValue : int
		{
			/// <summary>
			/// システムモード：通常版インストール
			/// </summary>
			InstallMode_Standalone				= 0,

			/// <summary>
			/// システムモード：ワークグループ版インストール
			/// </summary>
			InstallMode_Workgroup				= 1,

			/// <summary>
			/// システムモード：センター版インストール
			/// </summary>
			InstallMode_Central					= 2,

			/// <summary>
			/// システムモード：通常版個別設定
			/// </summary>
			ConfigManagementMode_Individual		= 0,

			/// <summary>
			/// システムモード：通常版共通設定
			/// </summary>
			ConfigManagementMode_AllUser		= 1,

			/// <summary>
			/// システムモード：リポジトリインストール
			/// </summary>
			ConfigManagementMode_Repository		= 10,

			/// <summary>
			/// OLE自動化の埋込みモード
			/// </summary>
			OLEType_Embedded					= 1,

			/// <summary>
			/// OLE自動化のリンクモード
			/// </summary>
			OLEType_Linked						= 2,

		}

		/// <summary>
		/// システムモード
		/// </summary>
		public enum SystemManagementType : int
		{
	
			//===========================================================
			// ワークグループ版
			//===========================================================
			/// <summary>
			/// ワークグループ版
			/// </summary>
			WorkgroupSystem				= 0x01,

			//===========================================================
			// スタンドアロン版
			//===========================================================
			/// <summary>
			/// スタンドアロン版共通設定
			/// </summary>
			StandaloneSystemAllUser		= 0x02,

			/// <summary>
			/// スタンドアロン版個別設定
			/// </summary>
			StandaloneSystemIndividual	= 0x03,

			//===========================================================
			// センター版
			//===========================================================
			/// <summary>
			/// センター版
			/// </summary>
			CentralSystem				= 0x04,

			// 標準値
			//===========================================================
			/// <summary>
			/// Unknown
			/// </summary>
			Unknown 					= 0x0A,

			//===========================================================
			// 未取得は外部モジュール対応
			//===========================================================
			/// <summary>
			/// None
			/// </summary>
			None						= 0x63,
		}

		/// <summary>
		/// ファイル保存時のオプション
		/// </summary>
		public enum XMLFileSaveOption : uint
		{
			None							= 0x00,
			/// <summary>
			/// Turns on the reload check and, in FileSave3, the backup of non-empty previous
			/// contents; FileSave picks it by itself only for profile and preference files.
			/// </summary>
			NeedErrorCheck 				= 0x01,
		}


#endregion

		#region メンバー定数

		/// <summary>
		/// Each logging call takes the class-name constant as its first argument; the method-name
		/// constants fill the second argument in some of the calls.
		/// </summary>
		private const string cstrClassNameOptionXml					= "OptionXml";
		private const string cstrMethodNameFileLoad					= "FileLoad";
		private const string cstrMethodNameFileSave					= "FileSave";
		private const string cstrMethodNameFileSelectWrite			= "FileSelectWrite";
		private const string cstrMethodNameTryToLoad				= "TryToLoad";
		private const string cstrMethodNameTryToSave				= "TryToSave";

		private const string cstrInfoMethodStart					= "Method_Start";
		private const string cstrInfoMethodEnd						= "Method_End";

		/// <summary>
		/// The save methods also log cstrErrorTooLogFileName when the document is null, not only
		/// when the path is too long.
		/// </summary>
		private const string cstrErrorInvalidValuestrFilePath		= "_strFilePath invalid value";
		private const string cstrErrorTooLogFileName				= "filePath too Long";
		private const string cstrErrorOverRetryTmpFileCreate		= "TmpFile Create over count";
		private const string cstrErrorFailedLoadFile				= "File.Load failed";
		private const string cstrErrorNullXnode						= "Xnode is null";
		private const string cstrErrorXMLFailToSave					= "fail to save xml file";

		/// <summary>
		/// Fatal-level messages name the caught exception type; the exception object is passed with
		/// them where the handler has one.
		/// </summary>
		private const string cstrFatalXmlException					= "exception:XmlException";
		private const string cstrFatalUnauthorizedAccessException	= "exception:UnauthorizedAccessException";
		private const string cstrFatalException						= "exception:Exception";
		private const string cstrFatalIoException					= "exception:IOException";
		private const string cstrFatalXPathException				= "exception:XPathException";
		private const string cstrFatalFileNotFoundException			= "exception:FileNotFoundException";
		private const string cstrFatalArgumentException				= "exception:ArgumentException";
		private const string cstrFatalNotSupportedException			= "exception:NotSupportedException";
		private const string cstrFatalDirectoryNotFoundException	= "exception:DirectoryNotFoundException";
		private const string cstrFatalUriFormatException			= "exception:UriFormatException";

		/// <summary>
		/// テンポラリファイルの拡張子
		/// </summary>
		private const string strTmpExtension			= ".OptionXML";

		/// <summary>
		/// 一時ファイル生成リトライ回数
		/// </summary>
		private const int intRetryTmpFileCreate			= 10;

		/// <summary>
		/// ファイル名の最大値
		/// </summary>
		private const int intFileMaxPath				= 259;

		#endregion

		#region メンバー変数

		// DSSLibのロガー取得
		private IDssLog logging = LogManager.GetFileLogger(ComponentType.OptionManager);

		/// <summary>
		/// XMLファイルのバックアップファイルの拡張子
		/// </summary>
		private const string _strBackupExtension			= ".BackupXML";
		/// <summary>
		/// Appended to the full file name rather than replacing .xml, so Profile.xml gets the
		/// backup Profile.xml.BackupXML during checked saves.
		/// </summary>
		public string strBackupExtension
		{
			get { return _strBackupExtension; }
		}

		/// <summary>
		/// .Error is used by strErrorFilePathMesDone; within this class, .Error2 is reachable only
		/// through strErrorExtension2.
		/// </summary>
		private const string _strErrorExtension				= ".Error";
		private const string _strErrorExtension2			= ".Error2";

		/// <summary>
		/// XMLファイルのパスとファイル名
		/// </summary>
		/// <remarks>
		/// XMLファイルのパスとファイル名を記憶する。
		/// </remarks>
		private string _strFilePath						= string.Empty;
		/// <summary>
		/// Returns the path after the constructor's drive-letter normalization, which may differ
		/// from the string the caller passed.
		/// </summary>
		public string strFilePath
		{
			get { return _strFilePath; }
		}

		/// <summary>
		/// エラーファイルの拡張子
		/// </summary>
		public string strErrorExtension
		{
			get { return _strErrorExtension; }
		}

		/// <summary>
		/// エラーファイルの拡張子(2)
		/// </summary>
		public string strErrorExtension2
		{
			get { return _strErrorExtension2; }
		}

		// ファイルパスが含まれていること前提
		/// <summary>
		/// .Error付きのファイルパスを返す
		/// </summary>
		/// <remarks>
		/// Profile.xmlというファイルパスを入力した場合は、Profile.xml.OptionXML.Errorを返す。
		/// </remarks>
		public string strErrorFilePath
		{
			// The literal suffix equals strTmpExtension followed by _strErrorExtension, i.e. the
			// default temporary file name plus .Error; CheckProfileError and FileSave2 write
			// failed temporary contents here.
			get { return _strFilePath + ".OptionXML.Error"; }
		}
		/// <summary>
		/// Target path plus .Error only, without the temporary extension that strErrorFilePath
		/// carries; for Profile.xml this gives Profile.xml.Error.
		/// </summary>
		public string strErrorFilePathMesDone
		{
			get { return _strFilePath + _strErrorExtension; }
		}

		/// <summary>
		/// ユーザープロファイルにファイルパスが属しているかを示す
		/// </summary>
		/// <remarks>
		/// ファイルパスがユーザープロファイルのときtrue
		/// </remarks>
		private bool isUserProfile = false;

		/// <summary>
		/// ユーザーがプリファレンスにファイルパスが属しているかを示す
		/// </summary>
		/// <remarks>
		/// ファイルパスがユーザープリファレンスのときtrue
		/// </remarks>
		private bool isUserPreference = false;

		/// <summary>
		/// システム管理タイプ
		/// </summary>
		/// <remarks>
		/// システム管理タイプ
		/// </remarks>
		private static SystemManagementType managementType = SystemManagementType.Unknown;


		#endregion

		#region public メソッド

		#region コンストラクタ
		/// <summary>
		/// OptionXmlクラスのインスタンスを初期化
		/// </summary>
		/// <param name="strFilePath">ファイルパス</param>
		public OptionXml(string strFilePath)
		{
			// A drive-relative form such as "C:data\a.xml" (colon at index 1, no separator at
			// index 2) gets a separator after the colon, giving "C:\data\a.xml"; null, empty and
			// strings shorter than three characters are stored unchanged.
			if(!string.IsNullOrEmpty(strFilePath) && strFilePath.Length >= 3 && strFilePath[1] == Path.VolumeSeparatorChar && strFilePath[2] != Path.DirectorySeparatorChar)
			{
				this._strFilePath = strFilePath.Insert(2, Path.DirectorySeparatorChar.ToString());
			}
			else
			{
				this._strFilePath = strFilePath;
			}
			
			// The profile and preference checks receive the argument as passed, not _strFilePath.
			// The preference check runs only when the profile check fails, so at most one flag is
			// true, and FileSave uses these flags to choose the checked save.
			this.isUserProfile = IsUserProfile(strFilePath);
			if(this.isUserProfile == false)
			{
				this.isUserPreference = IsUserPreference(strFilePath);
			}
		}

		#endregion


		#region プロファイル・プリファレンス判定

		/// <summary>
		/// ファイルパスがユーザープロファイル配下にあるかどうか
		/// </summary>
		/// <param name="strFilePath">ファイルパス</param>
		/// <returns>
		/// true:ユーザープロファイル配下
		/// false:それ以外
		/// </returns>
		public bool IsUserProfile(string strFilePath)
		{
			StringBuilder sbBuff;

			// システム環境回解析
			if (managementType == SystemManagementType.Unknown)	GetSystemManagementType(out managementType);


			// managementType is static. The first call with Unknown triggers the registry read,
			// and GetSystemManagementType sets None before trying anything, so the value never
			// returns to Unknown and later instances do not read the registry again, even after a
			// failed read.
			try
			{
				// Only the two standalone modes have a profile file; workgroup, central, None and
				// any other value fall through to false.
				switch (managementType)
				{
					case SystemManagementType.StandaloneSystemIndividual:
						// 個別設定
						sbBuff = new StringBuilder();
						// GetUserProfilePath ends with a backslash, so this builds the roaming
						// application data folder, a fixed subfolder and the user name plus .xml.
						sbBuff.Append( GetUserProfilePath() );
						sbBuff.Append( "Minoza\\DSSPlayerProR5\\" );
						sbBuff.Append( Environment.UserName );
						sbBuff.Append( ".xml" );
						// The comparison is ordinal and case-sensitive, so a path that differs
						// only in letter case does not match; either separator style does.
						if (SamePath(strFilePath, sbBuff.ToString())) return true;
						break;

					case SystemManagementType.StandaloneSystemAllUser:
						// 共通設定
						sbBuff = new StringBuilder();
						// CommonApplicationData has no trailing separator added here, so the
						// appended segment starts with one; the file is named after the machine
						// rather than the user.
						sbBuff.Append( Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) );
						sbBuff.Append( "\\Minoza\\DSSPlayerProR5\\" );
						sbBuff.Append( Environment.MachineName );
						sbBuff.Append( ".xml" );
						if (SamePath(strFilePath, sbBuff.ToString())) return true;
						break;
				}
			}
			catch (Exception)
			{
			}

			// Reached for non-standalone modes, for paths that don't match, and when building the
			// expected path throws.
			return false;

		}

		/// <summary>
		/// ファイルパスがユーザープリファレンスかどうか
		/// </summary>
		/// <param name="strFilePath">ファイルパス</param>
		/// <returns>
		/// true:ユーザープリファレンス
		/// false:それ以外
		/// </returns>
		public bool IsUserPreference(string strFilePath)
		{
			try
			{
				// Any exception while building the expected preference path counts as no match.
				if (SamePath(strFilePath, GetUserProfilePath() + "Minoza\\DSSPlayerProR5\\Preference.xml")) return true;
			}
			catch (Exception)
			{
			}

			return false;
		}

		/// <summary>
		/// 区切り文字（\ と /）の違いを無視してパスを比較する
		/// </summary>
		private static bool SamePath(string strPath1, string strPath2)
		{
			// Example: "C:\a/b.xml" and "C:/a\b.xml" both become "C:/a/b.xml" and match. A null on
			// either side gives false rather than throwing.
			return strPath1 != null && strPath2 != null && strPath1.Replace('\\', '/') == strPath2.Replace('\\', '/');
		}

		#endregion

	
		#region アプリケーションの設定判定

		/// <summary>
		/// ユーザープロファイルパス パス取得
		/// </summary>
		/// <returns>
		/// ユーザープロファイルパス
		/// </returns>
		private string GetUserProfilePath()
		{
			// The trailing-backslash step lets callers append a relative folder segment directly.
			string strPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			
			// 後ろに\(yen)が付いていなければ追加する
			if ( !strPath.EndsWith("\\"))
			{
				strPath += "\\";
			}

			return strPath;
		}

		/// <summary>
		/// アプリケーションの設定の判定（レジストリ参照）
		/// </summary>
		/// <param name="emSysMgt">システムモード</param>
		/// <returns>
		/// true:正常
		/// false:異常
		/// </returns>
		/// <remarks>
		/// 
		/// HKEY_LOCAL_MACHINE\SOFTWARE\Minoza\DSSPlayerPro\Install
		/// 
		/// 　　InstallMode
		/// 　　　通常版インストール = 0
		/// 　　　ワークグループ版インストール = 1
		/// 　　　センター版インストール = 2
		/// 
		/// 　　ConfigManagementMode
		/// 　　　通常版個別設定 = 0
		/// 　　　通常版共通設定 = 1
		/// 　　　リポジトリインストール = 10
		/// 
		/// </remarks>
		private bool GetSystemManagementType(out SystemManagementType emSysMgt)
		{
			// Set before any registry access, so each early return and the catch leave None in the
			// out value.
			emSysMgt = SystemManagementType.None;


			try
			{
				Microsoft.Win32.RegistryKey objSubKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Minoza\\DSSPlayerPro\\Install");

				if (objSubKey == null)
				{
					// サブキーがとれない場合は、システムモードが選択されていない。
					return false ;
				}

				uint uintInstallMode;
				// A missing value makes GetValue return null and ToString throw, which the catch
				// turns into false; text that is not an unsigned integer also gives false.
				if(!uint.TryParse(objSubKey.GetValue("InstallMode").ToString(), out uintInstallMode))
				{
					return false;
				}

				uint uintConfigMode;
				if(!uint.TryParse(objSubKey.GetValue("ConfigManagementMode").ToString(), out uintConfigMode))
				{
					return false;
				}

				// Central install wins whatever the config mode is, and workgroup additionally
				// needs config mode 10; otherwise the config mode alone decides. Example:
				// InstallMode 1 with mode 0 gives StandaloneSystemIndividual, while InstallMode 0
				// with mode 10 matches nothing and leaves None yet returns true. RegistryValue
				// members share numbers, so each comparison depends on the member named.
				if( uintInstallMode == (uint)RegistryValue.InstallMode_Central )
				{
					emSysMgt = SystemManagementType.CentralSystem;
				}
				else if(	uintInstallMode == (uint)RegistryValue.InstallMode_Workgroup && 
							uintConfigMode == (uint)RegistryValue.ConfigManagementMode_Repository )
				{
					emSysMgt = SystemManagementType.WorkgroupSystem;
				}
				else if( uintConfigMode == (uint)RegistryValue.ConfigManagementMode_Individual )
				{
					emSysMgt = SystemManagementType.StandaloneSystemIndividual;
				}
				else if( uintConfigMode == (uint)RegistryValue.ConfigManagementMode_AllUser )
				{
					emSysMgt = SystemManagementType.StandaloneSystemAllUser;
				}


				return true;
			}
			catch (Exception)
			{
				return false;
			}

		}

		#endregion


		#region File操作インターフェイス

		#region FileLoad
		/// <summary>
		/// XMLファイルをロードする
		/// </summary>
		/// <param name="xmlDoc">XmlDocument</param>
		/// <returns>
		///		true:成功
		///		false:失敗
		/// </returns>
		/// <remarks>
		/// IOExceptionにならずにTryToOpenFileStreamから抜ける場合は、CreateLockの排他エラーの場合
		/// </remarks>
		public bool FileLoad(out XmlDocument xmlDoc)
		{
			// Assigned before any check, so callers get a non-null document on every false return.
			xmlDoc	= new XmlDocument();
			FileStream fs;

			if (String.IsNullOrEmpty(_strFilePath))
			{
				return false;
			}

			// XMLファイルは別プロセスからの更新を考慮して、書き込み禁止共有をつけてファイルを開いている。
			// ロードが終わったらFileStreamを閉じる。
			fs		= TryToOpenFileStream(_strFilePath, FileMode.Open, FileAccess.Read, FileShare.Read, intRetryTmpFileCreate);
			// Null means every attempt failed: up to intRetryTmpFileCreate tries, 20 ms apart, for
			// example while another process holds the file without read sharing.
			if (fs == null)
			{
				logging.Error(cstrClassNameOptionXml, cstrMethodNameFileLoad, "排他Openに失敗 : {0}", _strFilePath);
				return false;
			}
			try
			{
				// TryToLoad reports parse and other load errors as false; the finally disposes the
				// stream whatever the outcome.
				return TryToLoad(xmlDoc, fs);
			}
			finally
			{
				if(fs!=null) fs.Dispose();
			}
		}

		#endregion

		#region FileSave
		/// <summary>
		/// XMLファイルをセーブする
		/// </summary>
		/// <param name="xmlDoc">ルートを含むXmlDocument</param>
		/// <returns>
		///		true:成功
		///		false:失敗
		///	Load -> モデルの反映 -> Save までをロックして行うこと。(ロックはLockManagerで行うことを推薦)
		/// </returns>
		public bool FileSave(XmlDocument xmlDoc)
		{
			// Profile and preference files get the checked save with backup. The document is
			// cloned first, and the clone is what gets written and compared.
			if (isUserProfile || isUserPreference)
			{
				XmlDocument cloneXmlDoc = (XmlDocument)xmlDoc.Clone();
				return FileSave3(ref cloneXmlDoc, XMLFileSaveOption.NeedErrorCheck);
			}
			else
			{
				return FileSave3(ref xmlDoc, XMLFileSaveOption.None);
			}
		}
		/// <summary>
		/// The caller picks the option directly, bypassing the profile and preference flags, and
		/// the caller's own document is passed on.
		/// </summary>
		public bool FileSave(XmlDocument xmlDoc, XMLFileSaveOption option)
		{
			return FileSave3(ref xmlDoc, option);
		}

		/// <summary>
		/// XMLファイルをセーブする
		/// </summary>
		/// <param name="xmlDoc">ルートを含むXmlDocument</param>
		/// <param name="option">処理オプション</param>
		/// <returns>
		///		true:成功
		///		false:失敗
		///	Load -> モデルの反映 -> Save までをロックして行うこと。(ロックはLockManagerで行うことを推薦)
		/// </returns>
		private bool FileSave3(ref XmlDocument xmlDoc, XMLFileSaveOption option)
		{
			if (String.IsNullOrEmpty(_strFilePath))
			{
				logging.Error(cstrClassNameOptionXml, cstrMethodNameFileSave, cstrErrorInvalidValuestrFilePath);
				return false;
			}
			// strTmpExtension adds 10 characters, so the target path may be at most 249
			// characters; a 250-character path gives 260 > 259 and fails.
			if (this._strFilePath.Length + strTmpExtension.Length > intFileMaxPath || xmlDoc == null)
			{
				logging.Error(cstrClassNameOptionXml, cstrMethodNameFileSave, cstrErrorTooLogFileName);
				return false;
			}

			// The temporary file sits in the same directory as the target, e.g.
			// Profile.xml.OptionXML.
			string tmpFileName	= _strFilePath + strTmpExtension ;

			//-----------------------------
			// ステップ１
			//-----------------------------
			//-----------------------------
			// 一時ファイルを作成
			// ロック無しでオープンを行う。(Tmpファイル名なので、もし名称が被るツワモノがいても知らん)
			//-----------------------------
			FileStream tmpFS	= TryToOpenFileStream(tmpFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None, intRetryTmpFileCreate);
			try
			{
				// Returning inside this try still runs the finally below, which disposes the
				// temporary stream. The temporary file itself is deleted only on the success path,
				// after that finally.
				if (tmpFS == null)
				{
					return false;
				}

				//-----------------------------
				// 一時ファイルにXMLドキュメントを書き込む	
				//-----------------------------
				if (TryToSave(ref xmlDoc , tmpFS))
				{
					//-----------------------------
					// ステップ２
					//-----------------------------
					//-----------------------------
					// 自分の環境の一時ファイルの確認
					//-----------------------------
					if (option == XMLFileSaveOption.NeedErrorCheck)
					{
						// CheckProfileError reloads the same temporary stream (TryToLoad rewinds
						// it) and compares InnerXml with the saved document. A mismatch or load
						// failure stops here, before the target is opened, so the target is
						// unchanged.
						if (CheckProfileError(xmlDoc, tmpFS) == false)
						{
							return false;
						}
					}


					//-----------------------------
					// ステップ３
					//-----------------------------
					//-----------------------------
					// 成功した場合は本ファイルを一時ファイルからコピー
					//-----------------------------
					FileStream fs	= TryToOpenFileStream(_strFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None, intRetryTmpFileCreate);
					// The target is opened with OpenOrCreate, which does not truncate, and with no
					// sharing, so no other open can see it mid-copy. CopyStream's SetLength trims
					// the leftover tail when the new content is shorter.
					try
					{
						if (fs != null)
						{
							//-----------------------------
							// ステップ３．６
							//-----------------------------
							//-----------------------------
							// 自分の環境のバックアップファイルの処理
							//-----------------------------
							if (option == XMLFileSaveOption.NeedErrorCheck)
							{
								// An empty or newly created target is not backed up, so any older
								// backup file stays as it was.
								if (fs.Length > 0)
								{
									string backupFile = _strFilePath + _strBackupExtension;
									FileStream fsBackup = TryToOpenFileStream(backupFile, FileMode.Create, FileAccess.Write, FileShare.None, intRetryTmpFileCreate);
									try
									{
										if (fsBackup == null) return false;
										// This copy leaves the target stream at its end; the next
										// CopyStream rewinds both streams, so the overwrite still
										// starts at offset 0.
										CopyStream(fs, fsBackup);
									}
									finally
									{
										if (fsBackup != null) fsBackup.Dispose();
									}
								}
							}

							//-----------------------------
							// ステップ４
							//-----------------------------
							//-----------------------------
							// 自分の環境にコピー
							//-----------------------------
							CopyStream(tmpFS, fs);
						}
						else
						{
							return false;
						}
					}
					finally
					{
						if (fs != null)	fs.Dispose();
					}
				}
				else
				{
					return false;
				}
			}
			finally
			{
				if (tmpFS != null) tmpFS.Dispose();
			}

			// 掃除し終わった後削除 ロックなし
			try
			{
				// Reached only after a successful copy. A failed delete is logged but the save
				// still returns true, and the next save's FileMode.Create overwrites the leftover
				// file.
				if (System.IO.File.Exists(tmpFileName))
				{
					System.IO.File.Delete(tmpFileName);
				}
			}
			catch (Exception ex)
			{
				logging.Error(cstrClassNameOptionXml, cstrMethodNameFileSave, "Temporaryファイルの削除に失敗", ex);
			}


			return true;
		}

		/// <summary>
		/// FileStreamコピー
		/// </summary>
		/// <param name="input">入力</param>
		/// <param name="output">出力</param>
		private static void CopyStream(Stream input, Stream output)
		{
			// 入力データの先頭に移動する
			if (input.CanSeek) input.Position = 0;

			// 出力データの先頭に移動する
			if (output.CanSeek) output.Position = 0;


			// The buffer is the smaller of the input length and 512 KB. A 1.2 MB input is read as
			// 512 KB, 512 KB, then the remaining bytes; an empty input gives a zero-length buffer
			// whose first Read returns 0, ending the loop.
			int bufferSize = (int)Math.Min(input.Length, 1024 * 512);	// 512 KB
			byte[] buffer = new byte[bufferSize];

			// ファイルコピー
			int size;
			do
			{
				size = input.Read(buffer, 0, bufferSize);
				if (size > 0)
				{
					output.Write(buffer, 0, size);
				}

			} while (size != 0);

			// 書き込み容量をすべて出力する
			output.SetLength(input.Length);
	
			// The SetLength above makes the output exactly as long as the input, cutting off old
			// bytes when the target held more; Flush pushes the written data out before the caller
			// disposes the stream.
			output.Flush();
		}
		#endregion

		#region TryToLoad
		/// <summary>
		/// ファイルとしてストリームを開き、XmlDocumentにデータをロードする
		/// </summary>
		/// <param name="xmlDoc">XmlDocumentオブジェクトの参照</param>
		/// <param name="fs">ファイルストリーム</param>
		/// <returns>
		/// true:正常終了
		/// false:異常終了
		/// </returns>
		private bool TryToLoad(XmlDocument xmlDoc, FileStream fs)
		{
			// Null arguments return false without any log entry.
			if (xmlDoc == null || fs == null)
			{
				return false;
			}

			try
			{
				// Rewinding lets a stream be read right after it was written, as CheckProfileError
				// does with the temporary file.
				fs.Position = 0;
				xmlDoc.Load(fs);
			}
			catch(FileNotFoundException exception1)
			{
				// Catches run from specific to general; anything not listed, including a plain
				// IOException, lands in the final Exception handler, so load errors come back as
				// false.
				logging.Fatal(cstrClassNameOptionXml, cstrMethodNameTryToLoad, cstrFatalFileNotFoundException, exception1);
				return false;
			}
			catch (XmlException exception2)
			{
				logging.Fatal(cstrClassNameOptionXml, cstrMethodNameTryToLoad, cstrFatalXmlException, exception2);
				return false;
			}
			catch (ArgumentException exception3)
			{
				logging.Fatal(cstrClassNameOptionXml, cstrMethodNameTryToLoad, cstrFatalArgumentException, exception3);
				return false;
			}
			catch (NotSupportedException exception4)
			{
				logging.Fatal(cstrClassNameOptionXml, cstrMethodNameTryToLoad, cstrFatalNotSupportedException, exception4);
				return false;
			}
			catch (DirectoryNotFoundException exception5)
			{
				logging.Fatal(cstrClassNameOptionXml, cstrMethodNameTryToLoad, cstrFatalDirectoryNotFoundException, exception5);
				return false;
			}
			catch (UriFormatException exception6)
			{
				logging.Fatal(cstrClassNameOptionXml, cstrMethodNameTryToLoad, cstrFatalUriFormatException, exception6);
				return false;
			}
			catch (Exception exception7)
			{
				logging.Fatal(cstrClassNameOptionXml, cstrMethodNameTryToLoad, cstrFatalException, exception7);
				return false;
			}

			return true;
		}
		#endregion

		#region TryToSave
		/// <summary>
		/// XmlDocumentのデータをFileStreamに保存する
		/// </summary>
		/// <param name="xmlDoc">XmlDocumentオブジェクト</param>
		/// <param name="fs">保存先FileStream</param>
		/// <returns>
		/// true:正常終了
		/// false:異常終了
		/// </returns>
		private bool TryToSave(ref XmlDocument xmlDoc, FileStream fs)
		{
			try
			{
				// Writes at the stream's current position; callers pass a freshly created stream,
				// so writing starts at offset 0. Only XML, access and I/O exceptions become false;
				// others propagate to the caller.
				xmlDoc.Save(fs);
			}
			catch (XmlException exception)
			{
				logging.Fatal(cstrClassNameOptionXml, cstrMethodNameTryToSave, cstrFatalXmlException, exception);
				return false;
			}
			catch (UnauthorizedAccessException exception)
			{
				logging.Fatal(cstrClassNameOptionXml, cstrMethodNameTryToSave, cstrFatalUnauthorizedAccessException, exception);
				return false;
			}
			catch (IOException exception)
			{
				logging.Fatal(cstrClassNameOptionXml, cstrMethodNameTryToSave, cstrFatalIoException, exception);
				return false;
			}

			return true;
		}
		#endregion

		#region CheckProfileError

		/// <summary>
		/// Returns true only when the temporary stream reloads and its InnerXml equals the saved
		/// document's. A mismatch returns false with no log or error file; a load failure logs and
		/// copies the raw temporary bytes to strErrorFilePath.
		/// </summary>
		private bool CheckProfileError(XmlDocument xmlDoc , FileStream fs)
		{
			XmlDocument checkXmlDoc = new XmlDocument();
			bool ret = TryToLoad(checkXmlDoc, fs);
			if (ret)
			{
				if (xmlDoc.InnerXml != checkXmlDoc.InnerXml)
				{
					return false;
				}
			}
			else
			{
				logging.Error(cstrClassNameOptionXml, "CheckProfileError", "TryToLoadに失敗");

				if (fs != null)
				{
					logging.Error(cstrClassNameOptionXml, "CheckProfileError", "失敗ファイル {0}", fs.Name);
				}

				// ファイルコピー
				try
				{
					// If the error file cannot be opened, errorFileS is null and CopyStream
					// throws; the outer catch logs that, and the method still returns false.
					FileStream errorFileS = TryToOpenFileStream(this.strErrorFilePath, FileMode.Create, FileAccess.Write, FileShare.None, intRetryTmpFileCreate);
					try
					{
						CopyStream(fs, errorFileS);
					}
					finally
					{
						if (errorFileS != null) errorFileS.Dispose();
					}
				}
				catch (Exception ex)
				{
					logging.Error(cstrClassNameOptionXml, "CheckProfileError", "CopyStreamに失敗", ex);
				}
				return false;
			}

			return true;
		}
		#endregion
		#region FileSave2

		/// <summary>
		/// XMLファイルをセーブする
		/// </summary>
		/// <param name="xmlDoc">ルートを含むXmlDocument</param>
		/// <param name="option">処理オプション</param>
		/// <returns>
		///		true:成功
		///		false:失敗
		///	Load -> モデルの反映 -> Save までをロックして行うこと。(ロックはLockManagerで行うことを推薦)
		/// </returns>
		private bool FileSave2(ref XmlDocument xmlDoc,XMLFileSaveOption option)
		{
			// 例外発生箇所を該当所に出力するのを避けるため
			if (String.IsNullOrEmpty(_strFilePath))
			{
				logging.Error(cstrClassNameOptionXml, cstrMethodNameFileSave, cstrErrorInvalidValuestrFilePath);
				return false;
			}
			if (this._strFilePath.Length + strTmpExtension.Length > intFileMaxPath || xmlDoc == null)
			{
				logging.Error(cstrClassNameOptionXml, cstrMethodNameFileSave, cstrErrorTooLogFileName);
				return false;
			}


			// This variant writes by file name to a temporary path, verifies it through a second
			// OptionXml instance, and then renames files instead of copying streams.
			string strBaseFile;
			strBaseFile	= _strFilePath;
			string strWork		= strBaseFile + strTmpExtension;

			//-----------------------------
			// 一時ファイルを作成
			// ロック無しでオープンを行う。
			//-----------------------------
			int intCount = 0 ;
			// Picks a free temporary name. Attempt 1 uses .OptionXML, attempt 2 .OptionXM0,
			// attempt 3 .OptionXM1, and so on up to attempt 10 with .OptionXM8; a tenth failure
			// returns false.
			while (intCount < intRetryTmpFileCreate)
			{
				bool bolRetry		= true;				// trueはCreateし直し

				try
				{
					intCount++;

					// A name already in use counts as a failed attempt: nothing is thrown,
					// bolRetry stays true, and the finally moves on to the next name.
					if (!System.IO.File.Exists(strWork))
					{
						xmlDoc.Save(strWork);				// ファイルオープンに失敗すると　System.UnauthorizedAccessExceptionの例外が飛んでくる
						bolRetry	= false;
						break;		// use break.
					}
				}
				catch (System.Xml.XmlException exception)
				{
					logging.Fatal(cstrClassNameOptionXml, cstrMethodNameFileSave, cstrFatalXmlException, exception);
					return false;
				}
				catch (UnauthorizedAccessException)
				{
					logging.Fatal(cstrClassNameOptionXml, cstrMethodNameFileSave, cstrFatalUnauthorizedAccessException);
					bolRetry	= true;
				}
				catch (IOException)
				{
					logging.Fatal(cstrClassNameOptionXml, cstrMethodNameFileSave, cstrFatalIoException);
					bolRetry	= true;
				}
				finally
				{
					if (bolRetry)
					{
						int intLastCount = intCount - 1;
						string intLastCountString = intLastCount.ToString();
						// Keeps the first characters of the extension and puts the previous count
						// in place of its tail. With intCount 1, "0" has length 1, so ".OptionXM"
						// plus "0" gives ".OptionXM0"; ChangeExtension then replaces the last
						// extension of strWork with it.
						StringBuilder tmpExtensionSB = new System.Text.StringBuilder(strTmpExtension, 0, strTmpExtension.Length - intLastCountString.Length, strTmpExtension.Length);
						tmpExtensionSB.Append(intLastCountString);

						strWork		= System.IO.Path.ChangeExtension(strWork, tmpExtensionSB.ToString());
					}
				}
				// Checked after every pass, including one that only found the name taken; a
				// successful save leaves through the break above first.
				if (intCount >= intRetryTmpFileCreate)
				{
					logging.Error(cstrClassNameOptionXml, cstrMethodNameFileSave, cstrErrorOverRetryTmpFileCreate);
					return false;
				}
			}

			// エラーを避けることが出来たら、オプションファイルを保存する直前に自分が保存したものをロードしてみる
			if (option == XMLFileSaveOption.NeedErrorCheck)
			{
				// 保存したファイルをロード（異常時がこちらなので、保存時もロードしたほうがリアルな情報が得られる為、処理のコストは心配しない）
					bool isSuccessCheckLoad = true ;
					try
					{
						XmlDocument cloneXmlDoc = new XmlDocument();
						// A separate instance loads the temporary file through FileLoad's retrying
						// open. Any difference from the caller's InnerXml, a load failure or an
						// exception marks the check as failed.
						OptionXml optionXml = new OptionXml(strWork);
						if(!(optionXml.FileLoad(out cloneXmlDoc) && xmlDoc.InnerXml == cloneXmlDoc.InnerXml))
						{
							isSuccessCheckLoad = false ;
						}
				}
				catch(Exception)
				{
					isSuccessCheckLoad = false ;
				}
				if(isSuccessCheckLoad == false)
				{
					try
					{
						// The old error file is deleted first because File.Move throws when the
						// destination exists. This path is strErrorFilePath whichever temporary
						// name was used, and failures here are swallowed so the error is still
						// logged.
						System.IO.File.Delete(strErrorFilePath);
						System.IO.File.Move(strWork, strErrorFilePath);
					}
					catch(Exception)
					{
					}
					logging.Error(cstrClassNameOptionXml, cstrMethodNameFileSave, cstrErrorXMLFailToSave);

					return false ;
				}
			}

			//-----------------------------
			// 成功した場合は本ファイルを一時ファイルからコピー
			//-----------------------------
			string strBackup	= _strFilePath + _strBackupExtension;
			try
			{
				// エラーを避けたファイルならばバックアップを取る
				if (option == XMLFileSaveOption.NeedErrorCheck)
				{
					// With error checking, the current target becomes the backup, after the old
					// backup is deleted so Move can succeed; without it, the target is simply
					// deleted. Either way the target name is freed for the final Move.
					System.IO.File.Delete(strBackup);
					System.IO.File.Move(_strFilePath, strBackup);
				}
				else
				{
					System.IO.File.Delete(_strFilePath);
				}
			}
			catch (UnauthorizedAccessException exception)
			{
				logging.Error(cstrClassNameOptionXml, cstrMethodNameFileSave, cstrFatalUnauthorizedAccessException, exception);
				// Any failure while freeing the target name removes the temporary file and returns
				// false.
				System.IO.File.Delete(strWork);
				return false;
			}
			catch (IOException exception)
			{
				logging.Error(cstrClassNameOptionXml, cstrMethodNameFileSave, cstrFatalIoException, exception);
				System.IO.File.Delete(strWork);
				return false;
			}
			catch (Exception exception)
			{
				logging.Error(cstrClassNameOptionXml, cstrMethodNameFileSave, cstrFatalException, exception);
				System.IO.File.Delete(strWork);
				return false;
			}

			// Outside any try, so an exception from this Move reaches the caller; by this point
			// the old target has already been deleted or moved to the backup.
			System.IO.File.Move(strWork, _strFilePath);

			return true;
		}

		#endregion

		#region FileSelectRead
		/// <summary>
		/// SelectSingleNodeのXmlNodeが返す要素のValue値を取得する
		/// </summary>
		/// <param name="strXPath">XPathを指すパス</param>
		/// <param name="strValue">返却先</param>
		/// <returns>true:正常終了 false:異常終了</returns>
		public bool FileSelectRead(string strXPath, out string strValue)
		{
			// strValue stays empty on every false return and when the node has no text child.
			strValue			= string.Empty;
			XmlDocument xmlDoc	= new XmlDocument();


			// 読み込む
			if (!FileLoad(out xmlDoc))
			{
				return false;
			}

			// Xpathで指された token要素のValueを取得する
			try
			{
				// A malformed XPath throws XPathException, caught below, and a valid path that
				// matches nothing returns false. Only the first Text-type child is read, so
				// <a>x<b/>y</a> yields "x"; CDATA sections have a different node type and are
				// skipped.
				XmlNode xmlNode	 = xmlDoc.SelectSingleNode(strXPath);
				if (xmlNode == null)
				{
					// XPath選択エラー (設定し忘れの可能性大=>容易にバグとして現れる)
					return false;
				}
				if (xmlNode.FirstChild != null)
				{
					for (int i = 0; i < xmlNode.ChildNodes.Count; i++)
					{
						if (xmlNode.ChildNodes[i].NodeType == System.Xml.XmlNodeType.Text)
						{
							strValue	= xmlNode.ChildNodes[i].Value;
							break ;
						}
					}
				}
			}
			catch (XPathException)
			{
				return false;
			}

			return true;
		}
		#endregion

		#region FileSelectWrite
		/// <summary>
		/// SelectSingleNodeのXmlNodeが返す子要素のValue値を上書き保存する
		/// </summary>
		/// <param name="strXPath">XPathを指すパス</param>
		/// <param name="strValue">書き込む値</param>
		/// <remarks>
		/// 排他制御は上位で管理する事。
		/// XmlNodeの内容を、上書き保存するので上位でロックをかけてもらい。LockManagerで管理するのを推薦
		/// </remarks>
		/// <returns>true:正常終了 false:異常終了</returns>
		public bool FileSelectWrite(string strXPath, string strValue)
		{
			XmlDocument xmlDoc	= new XmlDocument();

			// Declared outside the loop so its final value shows whether a Text child was found:
			// it equals ChildNodes.Count only when the loop ran without a break.
			int intTagNodeCount49;
			if (!FileLoad(out xmlDoc))
			{
				logging.Error(cstrClassNameOptionXml, cstrMethodNameFileSelectWrite, cstrErrorFailedLoadFile);
				return false;
			}
			try
			{
				XmlNode xmlNode	= xmlDoc.SelectSingleNode(strXPath);
				if (xmlNode == null)
				{
					logging.Error(cstrClassNameOptionXml, cstrMethodNameFileSelectWrite, cstrErrorNullXnode);
					return false;
				}
				if (xmlNode.FirstChild != null)
				{
					for (intTagNodeCount49 = 0; intTagNodeCount49 < xmlNode.ChildNodes.Count; intTagNodeCount49++)
					{
						if (xmlNode.ChildNodes[intTagNodeCount49].NodeType == System.Xml.XmlNodeType.Text)
						{
							xmlNode.ChildNodes[intTagNodeCount49].Value	= strValue;
							break;
						}
					}
					// When the existing children include no Text node, e.g. <a><b/></a>, a new
					// text node is prepended, giving <a>v<b/></a>. This keeps the element
					// children, which setting InnerText would replace.
					if (intTagNodeCount49 >= xmlNode.ChildNodes.Count)
					{
						// テキストノードが無い場合は先頭に追加する
						XmlNode textNode	= xmlDoc.CreateNode(XmlNodeType.Text, "", null);
						textNode.Value		= strValue;
						xmlNode.PrependChild(textNode);
					}
				}
				else
				{
					// With no children, InnerText just adds a single text node.
					xmlNode.InnerText	= strValue;
				}
			}
			catch (XPathException exception)
			{
				logging.Fatal(cstrClassNameOptionXml, cstrMethodNameFileSelectWrite, cstrFatalXPathException, exception);

				return false;
			}
			// Saving through FileSave means profile and preference files get the checked save.
			return FileSave(xmlDoc);
		}
		#endregion


		#endregion

		#endregion
		#region FileStream のオープン・バックアップ

		/// <summary>
		/// Retries the FileStream constructor until it succeeds or tryCount attempts are used. The
		/// count is decremented before each attempt, so 10 gives at most 10 opens with nine 20 ms
		/// sleeps, and 1 or less gives one attempt. Returns null after logging when all attempts
		/// fail; the caller owns and must dispose any stream returned.
		/// </summary>
		private FileStream TryToOpenFileStream(string fileName , FileMode mode , FileAccess access , FileShare share , int tryCount)
		{
			FileStream fs = null;

			while (true)
			{
				tryCount--;

				try
				{
					fs = new FileStream(fileName, mode, access, share);
				}
				catch (Exception ex)
				{
					logging.Error(cstrClassNameOptionXml, "TryToOpenFileStream", "FileStream .ctor Exception", ex);
					logging.Info(cstrClassNameOptionXml, "TryToOpenFileStream", "残りTry回数 : {0}", tryCount);
				}

				// fs is assigned only on success, so null here means this attempt threw.
				if (fs == null && tryCount > 0)
				{
					System.Threading.Thread.Sleep(20);
					continue;
				}
				break;
			}

			if (fs == null)
			{
				logging.Error(cstrClassNameOptionXml, "TryToOpenFileStream", "ファイルオープンに失敗 : {0}", fileName);
			}

			return fs ;

		}

		#endregion

	}

}
