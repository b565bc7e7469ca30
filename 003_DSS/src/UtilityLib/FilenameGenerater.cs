/*
 * Builds file names that do not yet exist on disk by adding a suffix to the source's base name
 * while keeping its folder and extension. There are three schemes: "_N" numbering, a free pair of
 * "_A", "_B"-style letter names for splitting, and "-C" or "-CN" names for joining. Each search
 * probes File.Exists only at the moment of the call and reserves nothing, so a file created
 * afterwards can still collide. CreateSequentialFormatName only formats a name and never looks at
 * the disk.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace DSS.UtilityLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;
	/// <summary>
	/// 使用可能なファイル名を作成するクラス
	/// </summary>
	public class FilenameGenerater
	{
		/// <summary>
		/// Arguments are base name, number or letters, and extension; for example "rec", 3, ".wav"
		/// gives "rec_3.wav".
		/// </summary>
		private const string sequentialNameFormat	 = "{0}_{1}{2}";

		/// <summary>
		/// 使用可能な連番ファイル名に変換する
		/// </summary>
		/// <param name="dest">変換先</param>
		/// <param name="source">変換元</param>
		/// <returns>結果。ResultCode.VALUE_ERR:全ての番号が使用中</returns>
		public static ResultCode GetSequentialName(out string dest, string source)
		{
			// dest starts as the unchanged source, so a caller that ignores the result code still
			// gets a usable string.
			dest = source;
			if( source == null )
			{
				return ResultCode.VALUE_ERR;
			}

			// An empty exclusion list means only names that already exist on disk are skipped.
			return GetSequentialName(out dest, source, new List<string>());
		}

		/// <summary>
		/// 使用可能な連番ファイル名に変換する
		/// </summary>
		/// <param name="dest">変換先</param>
		/// <param name="source">変換元</param>
		/// <param name="excludeList">使用しない文字列</param>
		/// <returns>結果。ResultCode.VALUE_ERR:全ての番号が使用中</returns>
		public static ResultCode GetSequentialName(out string dest, string source, List<string> excludeList)
		{
			dest = source;
			if( source == null || excludeList == null )
			{
				return ResultCode.VALUE_ERR;
			}
			// パスとファイル名を分ける
			string folder  = Path.GetDirectoryName(source);
			string name    = Path.GetFileNameWithoutExtension(source);
			string ext     = Path.GetExtension(source);

			ResultCode rc = ResultCode.VALUE_ERR;
			// Tries 1 through 999998 in order; with C:\d\rec.wav and rec_1.wav present, the result
			// is C:\d\rec_2.wav. rc stays VALUE_ERR only when every number is taken.
			for( int i=1; i<999999; i++ )
			{
				string seqFile = string.Format(sequentialNameFormat, name, i, ext);
				string result  = Path.Combine(folder, seqFile);
				if( File.Exists(result) == true)
				{
					continue;
				}
				bool bFind = false;
				foreach( string path in excludeList )
				{
					// The match is case-insensitive but compares whole strings, so exclusion
					// entries must use the same folder form that Path.Combine produced.
					if( result.ToLower() == path.ToLower() )
					{
						bFind = true;
						break;
					}
				}
				if( bFind == true)
				{
					continue;
				}
				dest = result;
				rc = ResultCode.SUCCESS;
				break;
			}
			return rc;
		}

		/// <summary>
		/// 規定フォーマットの連番ファイル名を作成する。ファイルプレゼンスチェックはこのAPIでは行われないので注意
		/// </summary>
		/// <param name="source">元となるファイル名</param>
		/// <param name="number">番号</param>
		/// <returns>規定フォーマット連番ファイル名</returns>
		public static string CreateSequentialFormatName(string source, int number)
		{
			// Null or empty input gives String.Empty rather than a formatted name.
			if( string.IsNullOrEmpty(source) == true)
			{
				return string.Empty;
			}
			// パスとファイル名を分ける
			string folder = Path.GetDirectoryName(source);
			string name   = Path.GetFileNameWithoutExtension(source);
			string ext    = Path.GetExtension(source);

			string seqFile = string.Format(sequentialNameFormat, name, number, ext);
			string result  = seqFile;
			// When source has no folder part, the bare name such as "rec_3.wav" is returned
			// without a Combine call.
			if( String.IsNullOrEmpty(folder) == false )
			{
				result = Path.Combine(folder, seqFile);
			}
			return result;
		}

		/// <summary>
		/// フォルダと拡張子を入力し使用可能な分割ファイル名を得る
		/// </summary>
		/// <param name="destlist">分割ファイル名</param>
		/// <param name="source">かたほうのファイル名</param>
		/// <returns>結果。ResultCode.VALUE_ERR:全ての番号が使用中</returns>
		/// <remarks>destlist[0] が 先に書かれるファイル名</remarks>
		public static ResultCode GetSplitName(out string[] destlist, string source)
		{
			destlist = new string[]{};
			if( source == null )
			{
				return ResultCode.VALUE_ERR;
			}

			// パスとファイル名を分ける
			string ext     = Path.GetExtension(source);

			return GetSplitName(out destlist, source, ext);
		}

		/// <summary>
		/// フォルダと拡張子を入力し使用可能な分割ファイル名を得る
		/// </summary>
		/// <param name="destlist">分割ファイル名</param>
		/// <param name="source">かたほうのファイル名</param>
		///	<param name="ext">拡張子</param>
		/// <returns>結果。ResultCode.VALUE_ERR:全ての番号が使用中</returns>
		/// <remarks>destlist[0] が 先に書かれるファイル名</remarks>
		public static ResultCode GetSplitName(out string[] destlist, string source, string ext)
		{
			destlist = new String[]{};
			if( source == null )
			{
				return ResultCode.VALUE_ERR;
			}

			// パスとファイル名を分ける
			string folder  = Path.GetDirectoryName(source);
			string filename= Path.GetFileNameWithoutExtension(source);
			string extension = ext;
			ResultCode	rc = ResultCode.VALUE_ERR;

			// 拡張子の補正
			if( extension == null )
			{
				// A null extension means the names get no extension at all.
				extension = "";
			}
			else if(extension.Length == 0 || extension.Substring(0 ,1) != ".")
			{
				// Adds the missing dot, so "wav" becomes ".wav" and an empty string becomes ".".
				extension = extension.Insert(0, ".");
			}

			// Two slots are filled with the first two free letter names, which need not be
			// adjacent; if rec_A.wav exists, the result is rec_B.wav then rec_C.wav.
			destlist = new String[2];
			int	resultIndex = 0;
			// Counting starts at 0 because NumberToAlphabet(0) is "A".
			for( int i=0; i<999999; i++ )
			{
				string	name	= string.Format(sequentialNameFormat, filename, NumberToAlphabet(i), extension);
				string	file	= Path.Combine(folder, name);
				if( File.Exists(file) == false)
				{
					destlist[resultIndex++] = file;
					if( resultIndex >= 2 )
					{
						rc = ResultCode.SUCCESS;
						break;
					}
				}
			}
			// If fewer than two free names turn up, rc stays VALUE_ERR and destlist may hold one
			// path followed by a null.
			return rc;
		}

		/// <summary>
		/// 使用可能な連結先ファイル名を得る。
		/// 「ファイル名-C拡張子」が使用中の場合は「ファイル名-C番号拡張子」とする。
		/// </summary>
		/// <param name="dest">連結先</param>
		/// <param name="source">片方のファイル名</param>
		/// <returns>ResultCode.SUCCESS:探索成功 ResultCode.VALUE_ERR:全番号使用中</returns>
		public static ResultCode GetJoinName(out string dest, string source)
		{
			dest = source;
			if( source == null )
			{
				return ResultCode.VALUE_ERR;
			}

			// パスとファイル名を分ける
			string ext     = Path.GetExtension(source);

			return GetJoinName(out dest, source, ext);
		}

		/// <summary>
		/// 使用可能な連結先ファイル名を得る。
		/// 「ファイル名-C拡張子」が使用中の場合は「ファイル名-C番号拡張子」とする。
		/// </summary>
		/// <param name="dest">連結先</param>
		/// <param name="source">片方のファイル名</param>
		/// <param name="ext">拡張子</param>
		/// <returns>ResultCode.SUCCESS:探索成功 ResultCode.VALUE_ERR:全番号使用中</returns>
		public static ResultCode GetJoinName(out string dest, string source, string ext)
		{
			dest = source;
			if( source == null )
			{
				return ResultCode.VALUE_ERR;
			}

			// パスとファイル名を分ける
			string folder   = Path.GetDirectoryName(source);
			string filename = Path.GetFileNameWithoutExtension(source);
			string extension = ext;
			string name  = null;
			string result = null;

			ResultCode	rc = ResultCode.VALUE_ERR;

			// 拡張子の補正
			if( extension == null )
			{
				extension = "";
			}
			else if(extension.Length == 0 || extension.Substring(0 ,1) != ".")
			{
				extension = extension.Insert(0, ".");
			}

			// まず番号なしの名前を探索してみる
			name = string.Format("{0}-C{1}", filename, extension);
			result = Path.Combine(folder, name);
			if( File.Exists(result) == false )
			{
				dest = result;
				rc = ResultCode.SUCCESS;
			}
			else
			{
				// After rec-C.wav is found taken, tries rec-C1.wav, rec-C2.wav and so on up to
				// 999998, keeping the first free one.
				for( int i=1; i<999999; i++ )
				{
					name = string.Format("{0}-C{1}{2}", filename, i, extension);
					result = Path.Combine(folder, name);
					if( File.Exists(result) == false )
					{
						dest = result;
						rc = ResultCode.SUCCESS;
						break;
					}
				}
			}
			return rc;
		}

		/// <summary>
		/// 連番をアルファベット表記に変換する（0=A、25=Z、26=AA ...）
		/// </summary>
		/// <param name="value">数値</param>
		/// <returns>アルファベット表記変換後</returns>
		private static string NumberToAlphabet(int value)
		{
			string result = "";
			// Works as bijective base 26, where each higher digit is shifted by one: 26 gives high
			// 1 and low 0, so the result is NumberToAlphabet(0) + "A" = "AA"; 701 gives "ZZ"; 702
			// gives high 27 and low 0, so "AA" + "A" = "AAA".
			int highdigit = value / "ABCDEFGHIJKLMNOPQRSTUVWXYZ".Length;
			int lowdigit  = value % "ABCDEFGHIJKLMNOPQRSTUVWXYZ".Length;
			if( highdigit > 0 )
			{
				result = NumberToAlphabet(highdigit - 1) + "ABCDEFGHIJKLMNOPQRSTUVWXYZ".Substring(lowdigit, 1);
			}
			else
			{
				result = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".Substring(lowdigit, 1);
			}

			return result;
		}
	}
}
