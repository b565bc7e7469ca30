/*
 * Provides the static helpers the file-operation layer uses to name, check, move, copy, delete and
 * describe dictation work items on disk. A work item is a group of files kept together: the
 * dictation, an optional instruction comment, an optional speech-recognition work document and a
 * management file whose name DictationXML.GetManagementFileName derives from the dictation path.
 * CopyItemFileSet, CopyItemFileSet_Retry and DeleteItemFileSet first run the FilePreCheck* probes
 * on every member, then transfer or remove the files through CopyFileHelper, MoveFile, CopyFile
 * and DeleteFile, and most of those end with DeviceFlush. The *_Retry variants repeat each step up
 * to RETRY_MAX_COUNT times, RETRY_WAIT_TIME apart. Further helpers convert process and status
 * values between header, management-file and folder-XML forms, map mail and FTP settings, and
 * compare item metadata to detect changes.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Permissions;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Security;
using DSS.UtilityLib;
using DSS.CommonGUILib;
using DSS.DssFormat;
using DSS.DictationXMLLib;
using DSS.DictationLib;
using DSS.FolderLib;
using DSS.FolderXMLLib;
using DSS.CFAWrapperLib;
using System.Threading;
using EMailAddress = DSS.EMailAddress;
using EMailAddressList = DSS.EMailAddressList;
using CfgWfMailAddressInfo = OptionManagement.CfgWfMailAddressInfo;
using FTPProfile = DSS.FTPProfile;
using FTPProfileList = DSS.FTPProfileList;

namespace DSS.FileOperationLib
{
    /// <summary>
    /// データファイル操作プロセスライブラリで使用するユーティリティクラスです。
    /// </summary>
    internal static class FileOperationUtilities
    {
        #region(クラス定数)
        /// <summary>
        /// Pause in milliseconds after each failed attempt in every retry loop of this class. The
        /// sleep also follows the last failed attempt, so with RETRY_MAX_COUNT at 6 a loop that
        /// never succeeds sleeps 6 × 500 = 3000 ms before it gives up.
        /// </summary>
        private const int RETRY_WAIT_TIME = 500;	//リトライ間隔(ミリｓ)
        /// <summary>
        /// Total number of attempts a retry loop makes, not the number of retries after the first.
        /// The counter rises after each failure and the loop stops once it reaches this value, so
        /// at most 6 attempts are made.
        /// </summary>
        private const int RETRY_MAX_COUNT = 6;		//最大リトライ回数
        #endregion

        /// <summary>
        /// Class name passed to every Log.Logging call, so that log lines show which helper wrote
        /// them.
        /// </summary>
        private const string className = "FileOperationUtilities";
        /// <summary>予約ファイル</summary>
        internal static string              MANAGE_RESEVATION_EXT               = ".xm_";
        /// <summary>予約ファイル作成時に記載する内容</summary>
        internal static string              MANAGE_RESEVATION_CONTENS           = "Reserved";
        /// <summary>インストラクションコメントファイル名を作成するためのアドオン</summary>
        internal static string              INSTRUCTION_COMMENT_ADD_NAME        = "_i";
        /// <summary>ファイル削除処理で、文書ファイルが他プロセスで使用中でも、削除可能にするためダミー名に変更するための拡張子</summary>
        internal static string				DUMMY_DELETE_EXT					= ".$$$";
        /// <summary>
        /// Base name of the item cache file. GetBinaryCacheFilePath appends one of the module
        /// suffixes below and then CHAHE_FILE_EXT, so ItemCache + _DM + .dat gives
        /// ItemCache_DM.dat.
        /// </summary>
        private static string				CHAHE_FILE_NAME						= "ItemCache";		//Cache取得ファイル名
        /// <summary>
        /// Suffix choices for GetBinaryCacheFilePath. A module type that is neither dictation nor
        /// transcription gets no suffix at all, which gives ItemCache.dat.
        /// </summary>
        private static string				CHAHE_FILE_MODULE_TYPE_DM			= "_DM";			//Cacheファイルのモジュールタイプ(DM)
        private static string				CHAHE_FILE_MODULE_TYPE_TM			= "_TM";			//Cacheファイルのモジュールタイプ(TM)
        private static string				CHAHE_FILE_EXT						= ".dat";			//Cache取得ファイルの拡張子

        /// <summary>
		/// 重複ファイル操作タイプ
		/// </summary>
		internal enum ResolveFileAction: int
		{
			/// <summary>
			/// Cancel is the first member and has the value 0, so default(ResolveFileAction) is
			/// Cancel. The aliases No and Idle below share that value, so they compare equal to
			/// Cancel and pass the Equals check in GetResolveFileName as Cancel.
			/// </summary>
			Cancel,
			Rename,
			Overwrite,
			/// <summary>
			/// GetResolveFileName returns None when the target does not exist. It also returns None
			/// in place of Cancel whenever cancelling is not allowed.
			/// </summary>
			None,
			// other spellings of the callers: the conflict was declined
			No = Cancel,
			Idle = Cancel,
		}
        /// <summary>
        /// Pause in milliseconds that CopyItemFileSet and CopyItemFileSet_Retry take in their
        /// finally blocks before they release the FileAccessAuthority objects. Unlike the string
        /// fields above, this is a const, so its value is fixed at compile time.
        /// </summary>
        internal const int MANAGE_RESEVATION_REMOVE_WAIT = 50; //50ms

        #region(ファイル名称操作系ユーティリティ処理)
        /// <summary>
		/// ワードテンプレートファイル名を取得する
		/// </summary>
		/// <returns>ファイル名</returns>
		internal static string GetWordTemplateFileName()
		{
			// Starts from the user's Templates special folder and adds a backslash only when one
			// is missing, so the result never has a doubled separator, for example
			// ...\Templates\winword.doc. If the folder resolves to an empty string, the indexer at
			// Length - 1 throws.
			StringBuilder sbPath = new StringBuilder(Environment.GetFolderPath(Environment.SpecialFolder.Templates));
			if(sbPath[sbPath.Length - 1] != '\\') sbPath.Append('\\');
			sbPath.Append("winword.doc");
			return sbPath.ToString();
		}

		/// <summary>
		/// WORDテンプレートファイル(DOT,WPT)を WORD文書(DOC,WPD)に読み替える
		/// </summary>
		/// <param name="strgetFileName">現在テンプレートファイル名</param>
		/// <returns>WORD文書ファイル名</returns>
		internal static string ExchangeDocumentsExt(string strgetFileName)
		{
			string strFileName = strgetFileName;
			// Each check upper-cases the extension, so matching ignores case. Path.ChangeExtension
			// keeps the folder and base name: C:\t\Memo.DOTX becomes C:\t\Memo.docx. Extensions
			// that are not listed, such as .doc, or a missing extension come back unchanged.
			if(Path.GetExtension(strFileName).ToUpper().CompareTo(".DOT") == 0)
			{
				return Path.ChangeExtension(strFileName,".doc");
			}
			else if(Path.GetExtension(strFileName).ToUpper().CompareTo(".WPT") == 0)
			{
				return Path.ChangeExtension(strFileName,".wpd");
			}
			else if(Path.GetExtension(strFileName).ToUpper().CompareTo(".DOTM") == 0)
			{
				return Path.ChangeExtension(strFileName,".docm");
			}
			else if(Path.GetExtension(strFileName).ToUpper().CompareTo(".DOTX") == 0)
			{
				return Path.ChangeExtension(strFileName,".docx");
			}
			return strFileName;
		}

        /// <summary>
        /// 音声認識一時ドキュメントファイル(.dot,.doc)拡張子を実行ファイル起動コマンド(winword.exe,/t"***.dot")に変換する
        /// </summary>
        /// <param name="strgetFileName">現在テンプレートファイル名</param>
        /// <param name="execAppName">実行ファイル名</param>
        /// <param name="arguments">ドキュメントテンプレート(2007以降のフォーマット)</param>
        /// <returns>true:変換の必要なし。false:実行ファイル起動コマンドに変更された。</returns>
        internal static bool IsExecutableTemplate(string strgetFileName, out string execAppName, out string arguments)
        {
            // Both outputs stay empty when the result is true. Only the .dotm and .dotx branch
            // fills them.
            execAppName = "";
            arguments = "";
            StringBuilder sbArgument = null;
            bool bRet = false;

            if (Path.GetExtension(strgetFileName).ToUpper().CompareTo(".DOTM") == 0
                || Path.GetExtension(strgetFileName).ToUpper().CompareTo(".DOTX") == 0)
	        {
                // GetWordExePath2007 returns null when the registry has no install path. The
                // result is still false in that case, so the caller gets false together with a
                // null executable name.
                execAppName = GetWordExePath2007();
                // Builds the /t switch with the template path inside quotes, for example
                // /t"C:\x\Form.dotx", so a path that contains spaces stays a single argument.
                sbArgument = new StringBuilder(@"/t""");
                sbArgument.Append(strgetFileName);
                sbArgument.Append(@"""");
                arguments = sbArgument.ToString();
	        }
            else
            {
                // true means the file is not a .dotm or .dotx template and needs no conversion to
                // a launch command.
                bRet = true;
            }

            return bRet;
        }

		/// <summary>
		/// 予約ファイル名を取得する
		/// </summary>
		/// <param name="targetFilePath">対象ファイルパス</param>
		/// <returns>予約ファイル名</returns>
		internal static string GetManagementResvFileName(string targetFilePath)
		{
			// The reservation extension is appended to the full name rather than swapped in:
			// rec.dss becomes rec.dss.xm_. IsManageResevationFile can therefore recognise it by
			// its last extension alone.
			StringBuilder sbPath = new StringBuilder(targetFilePath);
			sbPath.Append(MANAGE_RESEVATION_EXT);
			return sbPath.ToString();
		}

		/// <summary>
		/// インストラクションコメントファイル名を取得する
		/// </summary>
		/// <param name="targetFilePath">ディクテーションファイルパス</param>
		/// <returns>インストラクションコメントファイル名</returns>
		internal static string GetInstructionCommentFileName(string targetFilePath)
		{
			// Inserts INSTRUCTION_COMMENT_ADD_NAME between the base name and the extension:
			// D:\in\job1.dss gives job1_i.dss, joined to D:\in with Path2.Combine. Null or empty
			// input returns an empty string, and a bare file name with no folder returns just the
			// new name.
			string result = string.Empty;
			if (!string.IsNullOrEmpty(targetFilePath))
			{
				string dirName = Path.GetDirectoryName(targetFilePath);
				string fileName = Path.GetFileNameWithoutExtension(targetFilePath) + INSTRUCTION_COMMENT_ADD_NAME + Path.GetExtension(targetFilePath);
				if (!string.IsNullOrEmpty(dirName))
				{
					result = Path2.Combine(dirName, fileName);
				}
				else
				{
					result = fileName;
				}
			}
			return result;
		}

		/// <summary>
		/// 音声認識一時ドキュメントファイル名を取得する
		/// </summary>
		/// <param name="targetFilePath">ディクテーションファイルパス</param>
		/// <param name="docExtension">ドキュメントの拡張子</param>
		/// <returns>音声認識一時ドキュメントファイル名</returns>
		internal static string GetVRTempDocFileName(string targetFilePath, string docExtension)
		{
			string result = string.Empty;
			// Null or empty input returns an empty string before any Path call is made.
			if (string.IsNullOrEmpty(targetFilePath))
			{
				return result;
			}
			string dirName = Path.GetDirectoryName(targetFilePath);
			// Unlike the comment name, the document extension goes after the full file name, and
			// the original extension is kept: job1.dss with .doc gives job1.dss.doc.
			string fileName = Path.GetFileName(targetFilePath) + docExtension;
			if (!string.IsNullOrEmpty(dirName))
			{
				result = Path2.Combine(dirName, fileName);
			}
			else
			{
				result = fileName;
			}
			return result;
		}

		/// <summary>
		/// 暗号化ファイルの拡張子からファイルフォーマットを取得する
		/// </summary>
		/// <param name="filepath">ファイルパス</param>
		/// <returns>ファイルフォーマット</returns>
		internal static DssFileFormat GetEncryptedFileFormatFromPath(string filepath)
		{
			// Unknown remains the result for any extension the switch does not list. The extension
			// is lower-cased first, so .DS2 and .ds2 match alike.
			DssFileFormat format = DssFileFormat.Unknown;
			try
			{
				// For a null path, GetExtension returns null and ToLower throws. The catch logs
				// the exception and the method returns Unknown.
				string strExt = Path.GetExtension(filepath).ToLower();
				switch (strExt)
				{
					case ".$dss":
						format = DssFileFormat.Dss;
						break;
					case ".ds2":
						format = DssFileFormat.Ds2;
						break;
					case ".$wma":
						format = DssFileFormat.Wma;
						break;
					case ".$wav":
						format = DssFileFormat.Wav;
						break;
					case ".$mp3":
						format = DssFileFormat.Mp3;
						break;
				}
			}
			catch (System.Exception ex)
			{
				Log.Logging.Error(className, "GetEncryptedFileFormatFromPath", string.Empty, ex);
			}
			return format;
		}
        #endregion

        #region(ファイルアクセスチェック系ユーティリティ処理)

        /// <summary>
        /// WORD(2007-)が起動可能かチェック
        /// </summary>
        internal static string GetWordExePath2007()
        {
            // Builds the full path of WINWORD.EXE from the Path value of a fixed install-root key
            // under HKEY_LOCAL_MACHINE. It returns null when the key or the value is missing or
            // the registry read throws. IsExecutableTemplate passes the result on without checking
            // it.
            StringBuilder sbDIrPath = null;
            try
            {
                using (Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\12.0\Word\InstallRoot"))
                {
                    if (rk != null)
                    {
                        object s = rk.GetValue("Path");
                        string strDirPath = s as string;
                        // レジストリの値が取得できない場合
                        if (strDirPath == null || strDirPath == "")
                            return null;

                        // Removes every quote character from the stored value. A backslash is
                        // added only when the value lacks one, and then the executable name is
                        // appended.
                        strDirPath = strDirPath.Replace("\"", "");

                        sbDIrPath = new StringBuilder(strDirPath);
                        if (sbDIrPath[sbDIrPath.Length - 1] != '\\')
                        {
                            sbDIrPath.Append(@"\");
                        }
                        sbDIrPath.Append("WINWORD.EXE");
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (System.Exception lEx)
            {
                // Any registry or security exception becomes a null result instead of reaching the
                // caller.
                return null;
            }

            // sbDIrPath is non-null only on the branch that found the value, because every other
            // branch has already returned null.
            return sbDIrPath.ToString();
        }

		/// <summary>
		/// 予約ファイルかどうか
		/// </summary>
		/// <param name="targetFile">チェックするファイル</param>
		/// <returns>true:予約ファイル false:通常ファイル</returns>
		internal static bool IsManageResevationFile(string targetFile)
		{
			// Compares the last extension with MANAGE_RESEVATION_EXT and ignores case. a.dss.XM_
			// counts as a reservation file and a.xm_.dss does not. A null path throws inside the
			// try and yields false.
			bool bRetValue = false;
			try
			{
				string strExt = Path.GetExtension(targetFile);
				string strCmp = MANAGE_RESEVATION_EXT.ToUpper();
				bRetValue = (strCmp.CompareTo(strExt.ToUpper()) == 0);
			}
			catch (System.Exception lEx)
			{
				lEx.ToString();
			}
			return bRetValue;
		}

		/// <summary>
		/// ディレクトリアクセス可能チェック
		/// </summary>
		/// <param name="checkDir">チェックするディレクトリ</param>
		/// <returns>処理結果</returns>
		internal static ResultCode DirectoryAccessCheck(string checkDir)
		{
			// Maps the check to result codes: an exception gives INTERNAL_EXCEPTION, a missing
			// directory gives NOTFOUND_WRITE_DEVICE, and an existing one gives SUCCESS.
			// Directory.Exists returns false rather than throwing for most bad paths, so
			// NOTFOUND_WRITE_DEVICE is the usual failure.
			bool bExist = true;
			try
			{
				bExist = Directory.Exists(checkDir);
			}
			catch(System.Exception lEx)
			{
				lEx.ToString();
				return ResultCode.INTERNAL_EXCEPTION;
			}
			if(!bExist)
			{
				return ResultCode.NOTFOUND_WRITE_DEVICE;
			}
			return ResultCode.SUCCESS;
		}

        #region(ファイルアクセスチェック（Retryあり）系ユーティリティ処理)
        /// <summary>
        /// Works in two retrying phases: it first waits for the file to exist and then builds the
        /// FileInfo. A file that stays missing costs 6 attempts and 3000 ms of sleeps before
        /// FILE_ACCESS_FAILURE. In the second phase, argument, path-length, unsupported-format and
        /// security errors return at once without a retry, while access-denied and other errors are
        /// tried again.
        /// </summary>
        private static ResultCode GetFileInfo_Retry(string filePath, out FileInfo fileInfo)
        {
            fileInfo = null;
            ResultCode ret = ResultCode.SUCCESS;
            int retryCount = 0;
            bool fRetry = false;

            do
            {
                try
                {
                    // File.Exists returns false both for missing files and for files the caller
                    // may not read, so both cases are retried. A file that appears during the
                    // waits lets the loop succeed.
                    if (!File.Exists(filePath))
                    {
                        Log.Logging.Info(className, "GetFileInfo_Retry", string.Format("{0} が存在しないか、ファイルを読み取るための十分なアクセス許可を持ちません", filePath));
                        ret = ResultCode.FILE_ACCESS_FAILURE;
                    }
                    else
                    {
                        ret = ResultCode.SUCCESS;
                    }
                }
                catch (System.Exception lEx)
                {
                    Log.Logging.Error(className, "GetFileInfo_Retry", filePath, lEx);
                    ret = ResultCode.FILE_ACCESS_FAILURE;
                }

                if (ret == ResultCode.SUCCESS)
                {
                    //正常終了の場合は、リトライしない。
                    fRetry = false;
                    // Resetting the counter on success gives the second phase a full budget of
                    // attempts.
                    retryCount = 0;
                }
                else
                {
                    //リトライ
                    fRetry = true;
                    retryCount++;
                    System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                }
            } while (fRetry && retryCount < FileOperationUtilities.RETRY_MAX_COUNT);

            //リトライしても同じなら、エラーリターン
            if (ret != ResultCode.SUCCESS)
            {
                return ret;
            }

            do
			{
				//ファイル情報を取得
				try
				{
                    // The FileInfo constructor only validates the path and does not open the file.
                    // Success here therefore says nothing about whether the file can be read or
                    // written.
                    fileInfo = new FileInfo(filePath);
                    ret = ResultCode.SUCCESS;
				}
				catch(ArgumentNullException lEx)
				{
                    Log.Logging.Error(className, "GetFileInfo_Retry", "fileName が null 参照 です。", lEx);
					return ResultCode.FILE_ACCESS_FAILURE;
				}
				catch(SecurityException lEx)
				{
                    Log.Logging.Error(className, "GetFileInfo_Retry", "呼び出し元に、必要なアクセス許可がありません。", lEx);
					return ResultCode.FILE_ACCESS_FAILURE;
				}
				catch(ArgumentException lEx)
				{
                    Log.Logging.Error(className, "GetFileInfo_Retry", "ファイル名が空か、空白文字だけを含んでいるか、無効な文字を含んでいます。", lEx);
					return ResultCode.FILE_ACCESS_FAILURE;
				}
				catch(PathTooLongException lEx)
				{
                    Log.Logging.Error(className, "GetFileInfo_Retry", "指定したパス、ファイル名、またはその両方がシステム定義の最大長を超えています。", lEx);
					return ResultCode.FILE_ACCESS_FAILURE;
				}
				catch(NotSupportedException lEx)
				{
                    Log.Logging.Error(className, "GetFileInfo_Retry", "fileName の文字列の中に、コロン (:) が含まれています。", lEx);
					return ResultCode.FILE_ACCESS_FAILURE;
				}
				catch(UnauthorizedAccessException lEx)
				{
                    Log.Logging.Error(className, "GetFileInfo_Retry", "ファイルへのアクセスが拒否されました。", lEx);
                    ret = ResultCode.FILE_ACCESS_FAILURE;
				}
                catch (System.Exception lEx)
                {
                    Log.Logging.Error(className, "GetFileInfo_Retry", "Exception", lEx);
                    ret = ResultCode.FILE_ACCESS_FAILURE;
                }

                if (ret == ResultCode.SUCCESS)
                {
                    //正常終了の場合は、リトライしない。
                    fRetry = false;
                    retryCount = 0;
                }
                else
                {
                    //リトライ
                    fRetry = true;
                    retryCount++;
                    System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                }
            } while (fRetry && retryCount < FileOperationUtilities.RETRY_MAX_COUNT);

			return ret;
		}

        /// <summary>
        /// Probes read-write access in four retrying phases that must run in this order: read the
        /// attributes, clear ReadOnly, open and close the file with ReadWrite access, then write
        /// the saved attributes back. Clearing ReadOnly first keeps a read-only file from failing
        /// the open, and the last phase puts the flag back. Each phase gets up to RETRY_MAX_COUNT
        /// attempts. Argument, path and not-found errors end the method at once.
        /// </summary>
        private static ResultCode FileOpenReadWrite_Retry(string filePath)
        {
            ResultCode ret = ResultCode.SUCCESS;
            bool fRetry = false;
            int retryCount = 0;
            // Holds the attributes read in the first phase. The last phase writes exactly this
            // value back.
            FileAttributes fileAtt = FileAttributes.Normal;

            //最初にファイル属性を取得
            do
            {
                try
                {
                    fileAtt = File.GetAttributes(filePath);
                    ret = ResultCode.SUCCESS;
                }
                catch (ArgumentException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "ArgumentException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (PathTooLongException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "PathTooLongException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (NotSupportedException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "NotSupportedException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (DirectoryNotFoundException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "DirectoryNotFoundException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (FileNotFoundException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "FileNotFoundException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (System.Exception lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "Exception", lEx);
                    ret = ResultCode.FILE_ACCESS_FAILURE;
                }

                if (ret == ResultCode.SUCCESS)
                {
                    //正常終了の場合は、リトライしない。
                    fRetry = false;
                    retryCount = 0;
                }
                else
                {
                    //リトライ
                    fRetry = true;
                    retryCount++;
                    System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                }
            } while (fRetry && retryCount < FileOperationUtilities.RETRY_MAX_COUNT);
            //リトライしても同じなら、エラーリターン
            if (ret != ResultCode.SUCCESS)
            {
                return ret;
            }

            FileAttributes newFileAtt;
            //次に、ファイル属性から、読み取り専用属性をはずして、セットする。
            do
            {
                // Only ReadOnly is cleared and all other flags are kept: ReadOnly|Archive becomes
                // Archive.
                newFileAtt = fileAtt & ~FileAttributes.ReadOnly;
                try
                {
                    File.SetAttributes(filePath, newFileAtt);
                    ret = ResultCode.SUCCESS;
                }
                catch (ArgumentException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "ArgumentException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (PathTooLongException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "PathTooLongException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (NotSupportedException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "NotSupportedException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (DirectoryNotFoundException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "DirectoryNotFoundException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (FileNotFoundException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "FileNotFoundException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (UnauthorizedAccessException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "UnauthorizedAccessException", lEx);
                    ret = ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (System.Exception lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "Exception", lEx);
                    ret = ResultCode.FILE_ACCESS_FAILURE;
                }

                if (ret == ResultCode.SUCCESS)
                {
                    //正常終了の場合は、リトライしない。
                    fRetry = false;
                    retryCount = 0;
                }
                else
                {
                    //リトライ
                    fRetry = true;
                    retryCount++;
                    System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                }
            } while (fRetry && retryCount < FileOperationUtilities.RETRY_MAX_COUNT);
            //リトライしても同じなら、エラーリターン
            if (ret != ResultCode.SUCCESS)
            {
                return ret;
            }

            //次に、Read Writeモードでオープンしてみる。
            FileStream lFs = null;
            do
            {
                try
                {
                    // The stream is opened and closed at once, so success only means that no
                    // process holds a conflicting lock at this moment. IOException, which covers
                    // sharing violations, is retried.
                    lFs = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite);
                    if (lFs != null)
                    {
                        lFs.Close();
                        lFs.Dispose();
                        lFs = null;
                        ret = ResultCode.SUCCESS;
                    }
                    else
                    {
                        Log.Logging.Error(className, "FileOpenReadWrite_Retry", "他のプロセスで使用中？");
                        ret = ResultCode.FILE_ACCESS_FAILURE;
                    }
                }
                catch (ArgumentNullException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "ArgumentNullException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (ArgumentException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "ArgumentException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (NotSupportedException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "NotSupportedException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (FileNotFoundException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "FileNotFoundException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (DirectoryNotFoundException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "DirectoryNotFoundException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (PathTooLongException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "PathTooLongException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (IOException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "IOException", lEx);
                    ret = ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (SecurityException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "SecurityException", lEx);
                    ret = ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (UnauthorizedAccessException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "UnauthorizedAccessException", lEx);
                    ret = ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (System.Exception lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "Exception", lEx);
                    ret = ResultCode.FILE_ACCESS_FAILURE;
                }

                if (ret == ResultCode.SUCCESS)
                {
                    //正常終了の場合は、リトライしない。
                    fRetry = false;
                    retryCount = 0;
                }
                else
                {
                    //リトライ
                    fRetry = true;
                    retryCount++;
                    System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                }
            } while (fRetry && retryCount < FileOperationUtilities.RETRY_MAX_COUNT);
            //リトライしても同じなら、エラーリターン
            if (ret != ResultCode.SUCCESS)
            {
                return ret;
            }

            //元々のファイル属性を戻す
            do
            {
                try
                {
                    File.SetAttributes(filePath, fileAtt);
                    ret = ResultCode.SUCCESS;
                }
                catch (ArgumentException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "ArgumentException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (PathTooLongException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "PathTooLongException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (NotSupportedException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "NotSupportedException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (DirectoryNotFoundException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "DirectoryNotFoundException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (FileNotFoundException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "FileNotFoundException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (UnauthorizedAccessException lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "UnauthorizedAccessException", lEx);
                    ret = ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (System.Exception lEx)
                {
                    Log.Logging.Error(className, "FileOpenReadWrite_Retry", "Exception", lEx);
                    ret = ResultCode.FILE_ACCESS_FAILURE;
                }
                if (ret == ResultCode.SUCCESS)
                {
                    //正常終了の場合は、リトライしない。
                    fRetry = false;
                    retryCount = 0;
                }
                else
                {
                    //リトライ
                    fRetry = true;
                    retryCount++;
                    System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                }
            } while (fRetry && retryCount < FileOperationUtilities.RETRY_MAX_COUNT);

            return ret;
        }

        #endregion
        #region(ファイルアクセスチェック系ユーティリティ処理)

        /// <summary>
        /// Single-attempt counterpart of GetFileInfo_Retry. Every failure, including a missing
        /// file, returns FILE_ACCESS_FAILURE at once and leaves fileInfo null. Failures are logged
        /// at Info level, not Error.
        /// </summary>
        private static ResultCode GetFileInfo(string filePath, out FileInfo fileInfo)
		{
			fileInfo = null;
			try
			{
				if(!File.Exists(filePath))
				{
                    Log.Logging.Info(className, "GetFileInfo", string.Format("{0} が存在しないか、ファイルを読み取るための十分なアクセス許可を持ちません", filePath));
					return ResultCode.FILE_ACCESS_FAILURE;
				}
			}
			catch(System.Exception lEx)
			{
                Log.Logging.Info(className, "GetFileInfo", filePath, lEx);
				return ResultCode.FILE_ACCESS_FAILURE;
			}
			try
			{
				fileInfo = new FileInfo(filePath);
			}
			catch(ArgumentNullException lEx)
			{
                Log.Logging.Info(className, "GetFileInfo", "fileName が null 参照 です。", lEx);
				return ResultCode.FILE_ACCESS_FAILURE;
			}
			catch(SecurityException lEx)
			{
                Log.Logging.Info(className, "GetFileInfo", "呼び出し元に、必要なアクセス許可がありません。", lEx);
				return ResultCode.FILE_ACCESS_FAILURE;
			}
			catch(ArgumentException lEx)
			{
                Log.Logging.Info(className, "GetFileInfo", "ファイル名が空か、空白文字だけを含んでいるか、無効な文字を含んでいます。", lEx);
				return ResultCode.FILE_ACCESS_FAILURE;
			}
			catch(PathTooLongException lEx)
			{
                Log.Logging.Info(className, "GetFileInfo", "指定したパス、ファイル名、またはその両方がシステム定義の最大長を超えています。", lEx);
				return ResultCode.FILE_ACCESS_FAILURE;
			}
			catch(NotSupportedException lEx)
			{
                Log.Logging.Info(className, "GetFileInfo", "fileName の文字列の中に、コロン (:) が含まれています。", lEx);
				return ResultCode.FILE_ACCESS_FAILURE;
			}
			catch(UnauthorizedAccessException lEx)
			{
                Log.Logging.Info(className, "GetFileInfo", "ファイルへのアクセスが拒否されました。", lEx);
				return ResultCode.FILE_ACCESS_FAILURE;
			}
			catch(System.Exception lEx)
			{
                Log.Logging.Info(className, "GetFileInfo", string.Empty, lEx);
				return ResultCode.FILE_ACCESS_FAILURE;
			}

			return ResultCode.SUCCESS;
		}

		/// <summary>
		/// Checks that the file can be opened for reading right now by opening and closing a
		/// stream. Any exception becomes FILE_ACCESS_FAILURE, with no retry.
		/// </summary>
		private static ResultCode FileOpenRead(string filePath)
		{
			try
			{
				FileStream fs = new FileStream(filePath,FileMode.Open,FileAccess.Read);
				if(fs != null)
				{
					fs.Close();
					fs.Dispose();
					fs = null;
				}
				else
				{
                    Log.Logging.Info(className, "FileOpenRead", "他のプロセスで使用中");
					return ResultCode.FILE_ACCESS_FAILURE;
				}
			}
			catch(System.Exception ex)
			{
                Log.Logging.Info(className, "FileOpenRead", string.Empty, ex);
				return ResultCode.FILE_ACCESS_FAILURE;
			}
			return ResultCode.SUCCESS;
		}

        /// <summary>
        /// Same read probe as FileOpenRead, but routed through ClientDeviceFile, which works with a
        /// raw handle. The handle is closed only when OpenFile reports success. A false return is
        /// logged as the file being in use and gives FILE_ACCESS_FAILURE.
        /// </summary>
        private static ResultCode FileOpenRead_DeviceVPN(string filePath)
        {
            try
            {
                IntPtr handle = IntPtr.Zero;
				if(DSS.CFAWrapperLib.ClientDeviceFile.OpenFile(filePath, out handle, DSS.CFAWrapperLib.FileAcess_VPN.Read))
				{
                    DSS.CFAWrapperLib.ClientDeviceFile.CloseFile(handle);
				}
				else
				{
                    Log.Logging.Info(className, "FileOpenRead_DeviceVPN", "他のプロセスで使用中");
					return ResultCode.FILE_ACCESS_FAILURE;
				}
			}
			catch(System.Exception ex)
			{
                Log.Logging.Info(className, "FileOpenRead_DeviceVPN", string.Empty, ex);
				return ResultCode.FILE_ACCESS_FAILURE;
			}
			return ResultCode.SUCCESS;
        }

        /// <summary>
        /// Retrying read probe used by FilePreCheckCopy_Retry. Argument, path and not-found errors
        /// stop at once. IOException, security, access-denied and other errors are retried up to 6
        /// times, 500 ms apart. Unlike FileOpenReadWrite_Retry, it never touches the attributes,
        /// because a read-only file can still be opened for reading.
        /// </summary>
        private static ResultCode FileOpenRead_Retry(string filePath)
        {
            ResultCode ret = ResultCode.SUCCESS;
            bool fRetry = false;
            int retryCount = 0;

            do
            {
                try
                {
                    FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    if (fs != null)
                    {
                        fs.Close();
                        fs.Dispose();
                        fs = null;
                        ret = ResultCode.SUCCESS;
                    }
                    else
                    {
                        Log.Logging.Error(className, "FileOpenRead_Retry", "他のプロセスで使用中？");
                        ret = ResultCode.FILE_ACCESS_FAILURE;
                    }
                }
                catch (ArgumentNullException lEx)
                {
                    Log.Logging.Error(className, "FileOpenRead_Retry", "ArgumentNullException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (ArgumentException lEx)
                {
                    Log.Logging.Error(className, "FileOpenRead_Retry", "ArgumentException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (NotSupportedException lEx)
                {
                    Log.Logging.Error(className, "FileOpenRead_Retry", "NotSupportedException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (FileNotFoundException lEx)
                {
                    Log.Logging.Error(className, "FileOpenRead_Retry", "FileNotFoundException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (DirectoryNotFoundException lEx)
                {
                    Log.Logging.Error(className, "FileOpenRead_Retry", "DirectoryNotFoundException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (PathTooLongException lEx)
                {
                    Log.Logging.Error(className, "FileOpenRead_Retry", "PathTooLongException", lEx);
                    return ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (IOException lEx)
                {
                    Log.Logging.Error(className, "FileOpenRead_Retry", "IOException", lEx);
                    ret = ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (SecurityException lEx)
                {
                    Log.Logging.Error(className, "FileOpenRead_Retry", "SecurityException", lEx);
                    ret = ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (UnauthorizedAccessException lEx)
                {
                    Log.Logging.Error(className, "FileOpenRead_Retry", "UnauthorizedAccessException", lEx);
                    ret = ResultCode.FILE_ACCESS_FAILURE;
                }
                catch (System.Exception lEx)
                {
                    Log.Logging.Error(className, "FileOpenRead_Retry", "Exception", lEx);
                    ret = ResultCode.FILE_ACCESS_FAILURE;
                }

                if (ret == ResultCode.SUCCESS)
                {
                    //正常終了の場合は、リトライしない。
                    fRetry = false;
                    retryCount = 0;
                }
                else
                {
                    //リトライ
                    fRetry = true;
                    retryCount++;
                    System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                }
            } while (fRetry && retryCount < FileOperationUtilities.RETRY_MAX_COUNT);
            //リトライしても同じなら、エラーリターン
            if (ret != ResultCode.SUCCESS)
            {
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// Write probe used by FilePreCheckDelete. ReadOnly is cleared so that the open tests for
        /// locks rather than the attribute. The file is then opened for Write and closed, and the
        /// original attributes are written back. FileMode.Open with nothing written leaves the
        /// content as it was.
        /// </summary>
        private static ResultCode FileOpenWrite(string filePath)
		{
			try
			{
				FileAttributes fileAtt = File.GetAttributes(filePath);
				FileAttributes newFileAtt = fileAtt & ~FileAttributes.ReadOnly;
				File.SetAttributes(filePath,newFileAtt);

				FileStream fs = new FileStream(filePath,FileMode.Open,FileAccess.Write);
				if(fs != null)
				{
					fs.Close();
					fs.Dispose();
					fs = null;
				}
				else
				{
                    Log.Logging.Info(className, "FileOpenWrite", "他のプロセスで使用中");
					return ResultCode.FILE_ACCESS_FAILURE;
				}
				File.SetAttributes(filePath,fileAtt);
			}
			catch(System.Exception ex)
			{
                Log.Logging.Info(className, "FileOpenWrite", string.Empty, ex);
				return ResultCode.FILE_ACCESS_FAILURE;
			}
			return ResultCode.SUCCESS;
		}

        /// <summary>
        /// Write probe through ClientDeviceFile, with the same attribute handling as FileOpenWrite.
        /// ReadOnly is cleared before OpenFile with write access, and the saved attributes are set
        /// again after CloseFile.
        /// </summary>
        private static ResultCode FileOpenWrite_DeviceVPN(string filePath)
        {
            try
            {
                FileAttributes fileAtt = DSS.CFAWrapperLib.ClientDeviceFile.GetAttributes(filePath);
                FileAttributes newFileAtt = fileAtt & ~FileAttributes.ReadOnly;
                DSS.CFAWrapperLib.ClientDeviceFile.SetAttributes(filePath, newFileAtt);

                IntPtr handle = IntPtr.Zero;
				if(DSS.CFAWrapperLib.ClientDeviceFile.OpenFile(filePath, out handle, DSS.CFAWrapperLib.FileAcess_VPN.Write))
				{
                    DSS.CFAWrapperLib.ClientDeviceFile.CloseFile(handle);
				}
				else
				{
                    Log.Logging.Info(className, "FileOpenWrite_DeviceVPN", "他のプロセスで使用中");
					return ResultCode.FILE_ACCESS_FAILURE;
				}
                DSS.CFAWrapperLib.ClientDeviceFile.SetAttributes(filePath, fileAtt);
			}
			catch(System.Exception ex)
			{
                Log.Logging.Info(className, "FileOpenWrite_DeviceVPN", string.Empty, ex);
				return ResultCode.FILE_ACCESS_FAILURE;
			}
			return ResultCode.SUCCESS;
        }
        #endregion
        #endregion
        #region(ファイル操作系ユーティリティ処理)
        /// <summary>
		/// ファイルの削除事前チェック
		/// </summary>
		/// <param name="filePath">削除処理をするファイルパス</param>
        /// <param name="fileInfo">取得したファイルインフォメーション</param>
		/// <returns>処理結果</returns>
		internal static ResultCode FilePreCheckDelete(string filePath, out FileInfo fileInfo)
		{
			// Runs two steps in order. GetFileInfo confirms that the file exists and supplies the
			// FileInfo, then FileOpenWrite probes write access on its FullName. The first failing
			// result is returned. When only the second step fails, fileInfo has already been set.
			ResultCode result = GetFileInfo(filePath, out fileInfo);
			if(result != ResultCode.SUCCESS)
			{
                Log.Logging.Info(className, "FilePreCheckDelete", string.Format("{0}に対し、削除(移動)処理のアクセス権が無い", filePath));
				return result;
			}

            result = FileOpenWrite(fileInfo.FullName);
			if(result != ResultCode.SUCCESS)
			{
                Log.Logging.Info(className, "FilePreCheckDelete", string.Format("{0}に対し、削除(移動)処理のアクセス権が無い", filePath));
				return result;
			}

			return result;
		}

		/// <summary>
		/// ファイルの削除事前チェック
		/// </summary>
		/// <param name="filePath">削除処理をするファイルパス</param>
		/// <returns>処理結果</returns>
		internal static ResultCode FilePreCheckDelete_DeviceVPN(string filePath)
		{
            // The device form has no existence step and returns no FileInfo, so the write probe
            // alone decides the result.
            ResultCode result = FileOpenWrite_DeviceVPN(filePath);
			if(result != ResultCode.SUCCESS)
			{
                Log.Logging.Info(className, "FilePreCheckDelete_DeviceVPN", string.Format("{0}に対し、削除(移動)処理のアクセス権が無い", filePath));
				return result;
			}
			return result;
		}

        internal static ResultCode FilePreCheckDelete_Retry(string filePath, out FileInfo fileInfo)
        {
            // Retrying form of the delete check. The file may take up to 3000 ms to appear, and
            // then FileOpenReadWrite_Retry checks read-write access rather than write-only access.
            // Because each phase can use its full retry budget, a single call can block the thread
            // for several seconds.
            ResultCode ret = GetFileInfo_Retry(filePath, out fileInfo);
            if (ret != ResultCode.SUCCESS)
            {
                Log.Logging.Info(className, "FilePreCheckDelete_Retry", string.Format("{0}に対し、削除(移動)処理のアクセス権が無い", filePath));
                return ret;
            }

            ret = FileOpenReadWrite_Retry(fileInfo.FullName);
            if (ret != ResultCode.SUCCESS)
            {
                Log.Logging.Info(className, "FilePreCheckDelete_Retry", string.Format("{0}に対し、削除(移動)処理のアクセス権が無い", filePath));
                return ret;
            }

            return ResultCode.SUCCESS;
        }

        /// <summary>
		/// ファイルの移動事前チェック
		/// </summary>
		/// <param name="filePath">事前チェックするファイル</param>
        /// <param name="fileInfo">取得したファイルインフォメーション</param>
		/// <returns>処理結果</returns>
		internal static ResultCode FilePreCheckMove(string filePath, out FileInfo fileInfo)
		{
            // A move is checked exactly like a delete, because the source goes away either way.
            // Only the log message differs.
            ResultCode result = FilePreCheckDelete(filePath, out fileInfo);
			if(result != ResultCode.SUCCESS)
			{
                Log.Logging.Info(className, "FilePreCheckMove", string.Format("{0}に対し、移動処理のアクセス権が無い", filePath));
				return result;
			}
			return result;
		}

        /// <summary>
		/// ファイルの移動事前チェック
		/// </summary>
		/// <param name="filePath">事前チェックするファイル</param>
		/// <returns>処理結果</returns>
		internal static ResultCode FilePreCheckMove_DeviceVPN(string filePath)
		{
            // The device form forwards to the device delete check in the same way.
            ResultCode result = FilePreCheckDelete_DeviceVPN(filePath);
			if(result != ResultCode.SUCCESS)
			{
                Log.Logging.Info(className, "FilePreCheckMove_DeviceVPN", string.Format("{0}に対し、移動処理のアクセス権が無い", filePath));
				return result;
			}
			return result;
		}

        /// <summary>
        /// ファイルの移動事前チェック
        /// </summary>
        /// <param name="filePath">事前チェックするファイル</param>
        /// <param name="fileInfo">取得したファイルインフォメーション</param>
        /// <returns>処理結果</returns>
        internal static ResultCode FilePreCheckMove_Retry(string filePath, out FileInfo fileInfo)
        {
            // Retrying move check, forwarding to FilePreCheckDelete_Retry in the same way.
            ResultCode result = FilePreCheckDelete_Retry(filePath, out fileInfo);
            if (result != ResultCode.SUCCESS)
            {
                Log.Logging.Info(className, "FilePreCheckMove_Retry", string.Format("{0}に対し、移動処理のアクセス権が無い", filePath));
                return result;
            }
            return ResultCode.SUCCESS;
        }

        /// <summary>
		/// ファイルのコピー事前チェック
		/// </summary>
		/// <param name="filePath">事前チェックするファイル</param>
        /// <param name="fileInfo">取得したファイルインフォメーション</param>
		/// <returns>処理結果</returns>
		internal static ResultCode FilePreCheckCopy(string filePath, out FileInfo fileInfo)
		{
            // A copy leaves the source in place, so only existence and read access are checked,
            // and a read-only file passes. The read probe uses filePath as given rather than
            // fileInfo.FullName.
            ResultCode ret = GetFileInfo(filePath, out fileInfo);
			if(ret != ResultCode.SUCCESS)
			{
				return ret;
			}

            ret = FileOpenRead(filePath);
			if(ret != ResultCode.SUCCESS)
			{
                Log.Logging.Info(className, "FilePreCheckCopy", string.Format("{0}に対し、コピー処理のアクセス権が無い", filePath));
				return ret;
			}
			return ResultCode.SUCCESS;
		}

		/// <summary>
		/// ファイルのコピー事前チェック
		/// </summary>
		/// <param name="filePath">事前チェックするファイル</param>
		/// <returns>処理結果</returns>
		internal static ResultCode FilePreCheckCopy_DeviceVPN(string filePath)
		{
			// Only the read probe is run for the device path.
			ResultCode ret = FileOpenRead_DeviceVPN(filePath);
			if(ret != ResultCode.SUCCESS)
			{
                Log.Logging.Info(className, "FilePreCheckCopy_DeviceVPN", string.Format("{0}に対し、コピー処理のアクセス権が無い", filePath));
				return ret;
			}
			return ResultCode.SUCCESS;
        }

        /// <summary>
        /// ファイルのコピー事前チェック
        /// </summary>
        /// <param name="filePath">事前チェックするファイル</param>
        /// <param name="fileInfo">取得したファイルインフォメーション</param>
        /// <returns>処理結果</returns>
        internal static ResultCode FilePreCheckCopy_Retry(string filePath, out FileInfo fileInfo)
        {
            // Retrying copy check: existence through GetFileInfo_Retry, then read access through
            // FileOpenRead_Retry. Each has its own budget of 6 attempts.
            ResultCode ret = GetFileInfo_Retry(filePath, out fileInfo);
            if (ret != ResultCode.SUCCESS)
            {
                Log.Logging.Info(className, "FilePreCheckCopy_Retry", string.Format("{0}に対し、コピー処理のアクセス権が無い", filePath));
                return ret;
            }

            ret = FileOpenRead_Retry(filePath);
            if (ret != ResultCode.SUCCESS)
            {
                Log.Logging.Info(className, "FilePreCheckCopy_Retry", string.Format("{0}に対し、コピー処理のアクセス権が無い", filePath));
                return ret;
            }
            return ResultCode.SUCCESS;
        }

		/// <summary>
		/// 予約ファイルを作成する
		/// </summary>
		/// <param name="createPath">作成するファイルパス</param>
		/// <param name="manageResev">作成した予約ファイル</param>
		/// <returns>処理結果</returns>
		internal static ResultCode CreateManageResevFile(string createPath, out FileInfo manageResev)
		{
			// Creates the parent directory if needed and then writes MANAGE_RESEVATION_CONTENS
			// followed by a newline to createPath. CreateText replaces any existing file. On any
			// failure manageResev is reset to null and INTERNAL_EXCEPTION is returned, so callers
			// can test the out value alone.
			manageResev = null;
			try
			{
				string dirPath = Path.GetDirectoryName(createPath);
				Directory.CreateDirectory(dirPath);
				manageResev = new FileInfo(createPath);
				using (StreamWriter writer = manageResev.CreateText())
				{
					writer.WriteLine(MANAGE_RESEVATION_CONTENS);
					writer.Flush();
				}
			}
			catch (System.Exception lEx)
			{
				Log.Logging.Error(className, "CreateManageResevFile", String.Empty, lEx);
				manageResev = null;
				return ResultCode.INTERNAL_EXCEPTION;
			}
			return ResultCode.SUCCESS;
		}

		/// <summary>
		/// 二つのディレクトリが同じドライブにあるかどうか
		/// </summary>
		/// <param name="dir1">ディレクトリ1</param>
		/// <param name="dir2">ディレクトリ2</param>
		/// <returns>true:同じドライブ false:異なるドライブ</returns>
		private static bool IsOnSameDrive(DirectoryInfo dir1, DirectoryInfo dir2)
		{
			try
			{
				// Compares the root names with trailing separators trimmed and ignores case, so
				// C:\ and c:\ match. Any exception, for example from a null DirectoryInfo, counts
				// as different drives, which sends MoveFile to the MoveTo path.
				string root1 = dir1.Root.Name.TrimEnd(Path.DirectorySeparatorChar);
				string root2 = dir2.Root.Name.TrimEnd(Path.DirectorySeparatorChar);
				return (string.Compare(root1, root2, true) == 0);
			}
			catch (System.Exception lEx)
			{
				Log.Logging.Error(className, "IsOnSameDrive", String.Empty, lEx);
				return false;
			}
		}

		/// <summary>
		/// ディレクトリが一時フォルダ配下にあるかどうか
		/// </summary>
		/// <param name="targetDir">チェックするディレクトリ</param>
		/// <returns>true:一時フォルダ配下 false:それ以外</returns>
		private static bool IsInTemporaryFolder(DirectoryInfo targetDir)
		{
			try
			{
				// Walks from targetDir up through each Parent and compares every level with the
				// user temp path, trimmed and ignoring case. The temp folder itself counts as
				// inside, and so does any depth of subfolder under it.
				DirectoryInfo tempDir = new DirectoryInfo(Path.GetTempPath());
				string tempPath = tempDir.FullName.TrimEnd(Path.DirectorySeparatorChar);
				for (DirectoryInfo dir = targetDir; dir != null; dir = dir.Parent)
				{
					string dirPath = dir.FullName.TrimEnd(Path.DirectorySeparatorChar);
					if (string.Compare(tempPath, dirPath, true) == 0)
					{
						return true;
					}
				}
				return false;
			}
			catch (System.Exception lEx)
			{
				Log.Logging.Error(className, "IsInTemporaryFolder", String.Empty, lEx);
				return false;
			}
		}

		/// <summary>
		/// ディレクトリがレコーディングトレイ配下にあるかどうか
		/// </summary>
		/// <param name="targetDir">チェックするディレクトリ</param>
		/// <returns>true:レコーディングトレイ配下 false:それ以外</returns>
		private static bool IsInRecordingFolder(DirectoryInfo targetDir)
		{
			try
			{
				// Finds the RecordingTray folder from the options and passes its configured path
				// through Alias2Dir. If the alias cannot be resolved, the raw path is used. A
				// folder id of uint.MaxValue means there is no such folder and gives false. A null
				// folder option throws inside the try and also gives false.
				FileOperationProcessor processor = FileOperation.Instance.Processor;
				OptionManagement.CfgFdFolder folderOption = null;
				uint folderId = processor.ConvertFolderTypes(FolderType.RecordingTray);
				if (folderId == uint.MaxValue)
				{
					return false;
				}
				((OptionManagement.IOptionManager)processor.MyOptionmanager).GetCfgFdFolder(folderId, out folderOption);
				string recordingPath = null;
				if (!processor.MyOptionmanager.Alias2Dir(folderOption.strPath, out recordingPath))
				{
					recordingPath = folderOption.strPath;
				}
				recordingPath = recordingPath.TrimEnd(Path.DirectorySeparatorChar);
				// Same upward walk as IsInTemporaryFolder, so any subfolder of the tray matches.
				for (DirectoryInfo dir = targetDir; dir != null; dir = dir.Parent)
				{
					string dirPath = dir.FullName.TrimEnd(Path.DirectorySeparatorChar);
					if (string.Compare(recordingPath, dirPath, true) == 0)
					{
						return true;
					}
				}
				return false;
			}
			catch (System.Exception lEx)
			{
				Log.Logging.Error(className, "IsInRecordingFolder", String.Empty, lEx);
				return false;
			}
		}

		/// <summary>
		/// コピーと削除によるファイルの移動処理
		/// </summary>
		/// <param name="targetFile">移動処理をするファイル</param>
		/// <param name="destDir">移動先</param>
		/// <returns>処理結果</returns>
		private static ResultCode MoveFileByCopyRemove(FileInfo targetFile, string destDir)
		{
			// Moves by copying to destDir, which is the full destination file path, then clearing
			// ReadOnly on the source, deleting it and flushing the destination drive. CopyTo does
			// not overwrite, so an existing target raises IOException and returns FILEIO_EXCEPTION
			// with the source untouched. If the delete fails after a successful copy, both files
			// remain.
			if (targetFile == null || string.IsNullOrEmpty(destDir))
			{
				return ResultCode.INTERNAL_EXCEPTION;
			}
			try
			{
				targetFile.CopyTo(destDir);
				targetFile.Attributes &= ~FileAttributes.ReadOnly;
				targetFile.Delete();
				DeviceFlush(Path2.GetDrivePath(destDir));
			}
			catch (DirectoryNotFoundException lEx)
			{
				Log.Logging.Error(className, "MoveFileByCopyRemove", String.Empty, lEx);
				return ResultCode.NOTFOUND_WRITE_DEVICE;
			}
			catch (IOException lEx)
			{
				Log.Logging.Error(className, "MoveFileByCopyRemove", String.Empty, lEx);
				return ResultCode.FILEIO_EXCEPTION;
			}
			catch (System.Exception lEx)
			{
				Log.Logging.Error(className, "MoveFileByCopyRemove", String.Empty, lEx);
				return ResultCode.INTERNAL_EXCEPTION;
			}
			return ResultCode.SUCCESS;
		}

		/// <summary>
		/// ファイルの移動処理（FileInfo.MoveTo による移動）
		/// </summary>
		/// <param name="targetFile">移動処理をするファイル</param>
		/// <param name="destDir">移動先</param>
		/// <returns>処理結果</returns>
		private static ResultCode MoveFileOriginal(FileInfo targetFile, string destDir)
		{
			// Clears ReadOnly, moves with FileInfo.MoveTo and then writes the original attributes
			// back. MoveTo points targetFile at the new location, so the restore applies to the
			// moved file. Exceptions map to NOTFOUND_WRITE_DEVICE for a missing directory,
			// FILEIO_EXCEPTION for other IO errors and INTERNAL_EXCEPTION otherwise. The log
			// entries use the name MoveFile.
			if (targetFile == null)
			{
				return ResultCode.INTERNAL_EXCEPTION;
			}
			FileAttributes fileAtt = targetFile.Attributes;
			try
			{
				targetFile.Attributes = fileAtt & ~FileAttributes.ReadOnly;
				targetFile.MoveTo(destDir);
				targetFile.Attributes = fileAtt;
				DeviceFlush(Path2.GetDrivePath(destDir));
			}
			catch (DirectoryNotFoundException lEx)
			{
				Log.Logging.Error(className, "MoveFile", String.Empty, lEx);
				return ResultCode.NOTFOUND_WRITE_DEVICE;
			}
			catch (IOException lEx)
			{
				Log.Logging.Error(className, "MoveFile", String.Empty, lEx);
				return ResultCode.FILEIO_EXCEPTION;
			}
			catch (System.Exception lEx)
			{
				Log.Logging.Error(className, "MoveFile", String.Empty, lEx);
				return ResultCode.INTERNAL_EXCEPTION;
			}
			return ResultCode.SUCCESS;
		}

		/// <summary>
		/// ファイルの移動処理
		/// </summary>
		/// <param name="targetFile">移動処理をするファイル</param>
		/// <param name="destDir">移動先のディレクトリ</param>
		/// <returns>処理結果</returns>
		internal static ResultCode MoveFile(FileInfo targetFile, string destDir)
		{
			// A null file or an empty destination returns INTERNAL_EXCEPTION before any disk
			// access.
			if(targetFile == null || string.IsNullOrEmpty(destDir))
			{
				return ResultCode.INTERNAL_EXCEPTION;
			}
			DirectoryInfo srcParentDir = targetFile.Directory;
			// destDir names the target file, not a folder. Its Directory is what the drive check
			// uses: D:\out\job1.dss gives D:\out.
			FileInfo fileInfo = new FileInfo(destDir);
			DirectoryInfo destDirInfo = fileInfo.Directory;
			// ドライブが異なる場合、常にOriginal
			if (IsOnSameDrive(srcParentDir, destDirInfo))
			{
				// 削除先または移動先サーバ一時ディレクトリの場合
				if (IsInTemporaryFolder(srcParentDir) || IsInRecordingFolder(srcParentDir))
				{
					// ネットワークドライブ単位での移動によるファイルアクセス遅延を防ぐ
					return MoveFileByCopyRemove(targetFile, destDir);
				}
			}
			return MoveFileOriginal(targetFile, destDir);
		}

        /// <summary>
        /// ファイルの移動処理
        /// </summary>
        /// <param name="targetFile">移動処理をするファイル</param>
        /// <param name="destDir">移動先のディレクトリ</param>
        /// <returns>処理結果</returns>
        internal static ResultCode MoveFile_Retry(FileInfo targetFile, String destDir)
        {
            // Retrying counterpart of MoveFileOriginal, with no choice of strategy. It reads the
            // attributes, clears ReadOnly, calls MoveTo and restores the attributes, retrying each
            // phase up to 6 times 500 ms apart, and then flushes the destination drive.
            // IOException and access-denied failures are retried. Argument, path and not-found
            // failures return at once. Every failure maps to INTERNAL_EXCEPTION.
            if (targetFile == null)
            {
                return ResultCode.INTERNAL_EXCEPTION;
            }

            ResultCode lRet = ResultCode.SUCCESS;
            bool fRetry = false;
            int retryCount = 0;
            FileAttributes fileAtt = FileAttributes.Normal;

            //最初にファイル属性を取得
            do
            {
                try
                {
                    fileAtt = targetFile.Attributes;
                    lRet = ResultCode.SUCCESS;
                }
                catch (FileNotFoundException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "FileNotFoundException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (DirectoryNotFoundException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "DirectoryNotFoundException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (SecurityException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "SecurityException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (ArgumentException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "ArgumentException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (IOException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "IOException", lEx);
                    lRet = ResultCode.INTERNAL_EXCEPTION;
                }
                catch (System.Exception lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "Exception", lEx);
                    lRet = ResultCode.INTERNAL_EXCEPTION;
                }

                if (lRet == ResultCode.SUCCESS)
                {
                    //正常終了の場合は、リトライしない。
                    fRetry = false;
                    retryCount = 0;
                }
                else
                {
                    //リトライ
                    fRetry = true;
                    retryCount++;
                    System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                }
            } while (fRetry && retryCount < FileOperationUtilities.RETRY_MAX_COUNT);
            //リトライしても同じなら、エラーリターン
            if (lRet != ResultCode.SUCCESS)
            {
                return lRet;
            }

            //次に、ファイル属性から、読み取り専用属性をはずして、セットする。
            do
            {
                try
                {
                    targetFile.Attributes = fileAtt & ~FileAttributes.ReadOnly;
                    lRet = ResultCode.SUCCESS;
                }
                catch (FileNotFoundException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "FileNotFoundException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (DirectoryNotFoundException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "DirectoryNotFoundException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (SecurityException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "SecurityException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (ArgumentException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "ArgumentException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (IOException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "IOException", lEx);
                    lRet = ResultCode.INTERNAL_EXCEPTION;
                }
                catch (System.Exception lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "Exception", lEx);
                    lRet = ResultCode.INTERNAL_EXCEPTION;
                }

                if (lRet == ResultCode.SUCCESS)
                {
                    //正常終了の場合は、リトライしない。
                    fRetry = false;
                    retryCount = 0;
                }
                else
                {
                    //リトライ
                    fRetry = true;
                    retryCount++;
                    System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                }
            } while (fRetry && retryCount < FileOperationUtilities.RETRY_MAX_COUNT);
            //リトライしても同じなら、エラーリターン
            if (lRet != ResultCode.SUCCESS)
            {
                return lRet;
            }

            //次に、ファイルを移動する。
            do
            {
                try
                {
                    // MoveTo raises IOException when the target already exists, so an existing
                    // destination file is retried the full 6 times before the method returns
                    // INTERNAL_EXCEPTION.
                    targetFile.MoveTo(destDir);
                    lRet = ResultCode.SUCCESS;
                }
                catch (ArgumentNullException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "ArgumentNullException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (ArgumentException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "ArgumentException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (SecurityException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "SecurityException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (FileNotFoundException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "FileNotFoundException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (DirectoryNotFoundException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "DirectoryNotFoundException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (PathTooLongException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "PathTooLongException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (NotSupportedException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "NotSupportedException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (IOException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "IOException", lEx);
                    lRet = ResultCode.INTERNAL_EXCEPTION;
                }
                catch (UnauthorizedAccessException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "UnauthorizedAccessException", lEx);
                    lRet = ResultCode.INTERNAL_EXCEPTION;
                }
                catch (System.Exception lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "Exception", lEx);
                    lRet = ResultCode.INTERNAL_EXCEPTION;
                }

                if (lRet == ResultCode.SUCCESS)
                {
                    //正常終了の場合は、リトライしない。
                    fRetry = false;
                    retryCount = 0;
                }
                else
                {
                    //リトライ
                    fRetry = true;
                    retryCount++;
                    System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                }
            } while (fRetry && retryCount < FileOperationUtilities.RETRY_MAX_COUNT);
            //リトライしても同じなら、エラーリターン
            if (lRet != ResultCode.SUCCESS)
            {
                return lRet;
            }

            //最後に、変更したファイル属性を戻す
            do
            {
                try
                {
                    // MoveTo has pointed targetFile at destDir, so the saved attributes are
                    // written to the moved file.
                    targetFile.Attributes = fileAtt;
                    lRet = ResultCode.SUCCESS;
                }
                catch (FileNotFoundException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "FileNotFoundException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (DirectoryNotFoundException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "DirectoryNotFoundException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (SecurityException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "SecurityException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (ArgumentException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "ArgumentException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (IOException lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "IOException", lEx);
                    lRet = ResultCode.INTERNAL_EXCEPTION;
                }
                catch (System.Exception lEx)
                {
                    Log.Logging.Error(className, "MoveFile_Retry", "Exception", lEx);
                    lRet = ResultCode.INTERNAL_EXCEPTION;
                }

                if (lRet == ResultCode.SUCCESS)
                {
                    //正常終了の場合は、リトライしない。
                    fRetry = false;
                    retryCount = 0;
                }
                else
                {
                    //リトライ
                    fRetry = true;
                    retryCount++;
                    System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                }
            } while (fRetry && retryCount < FileOperationUtilities.RETRY_MAX_COUNT);
            //リトライしても同じなら、エラーリターン
            if (lRet != ResultCode.SUCCESS)
            {
                return lRet;
            }

            try
            {
                // The flush has its own try, so a flush exception becomes INTERNAL_EXCEPTION even
                // though the file has already moved.
                DeviceFlush(Path2.GetDrivePath(destDir));
            }
            catch(System.Exception lEx)
            {
                Log.Logging.Error(className, "MoveFile_Retry", "DeviceFlush", lEx);
                return ResultCode.INTERNAL_EXCEPTION;
            }

            return lRet;
        }

		/// <summary>
		/// ファイルのコピー処理
		/// </summary>
		/// <param name="targetFile">コピー処理をするファイル</param>
		/// <param name="destFileName">コピー先のディレクトリ</param>
		/// <returns>処理結果</returns>
		internal static ResultCode CopyFile(FileInfo targetFile, string destFileName)
		{
			// Copies without overwriting, so an existing destFileName raises IOException and gives
			// FILEIO_EXCEPTION, and a missing target folder gives NOTFOUND_WRITE_DEVICE.
			// destFileName is a full file path. The destination drive is flushed only after a
			// successful copy.
			if(targetFile == null)
			{
				return ResultCode.INTERNAL_EXCEPTION;
			}
			try
			{
				//target file CopyTo destFileName
				targetFile.CopyTo(destFileName);

				DeviceFlush(Path2.GetDrivePath(destFileName));
			}
			catch (DirectoryNotFoundException lEx)
			{
                Log.Logging.Error(className, "CopyFile", String.Empty, lEx);
				return ResultCode.NOTFOUND_WRITE_DEVICE;
			}
			catch (IOException lEx)
			{
                Log.Logging.Error(className, "CopyFile", String.Empty, lEx);
				return ResultCode.FILEIO_EXCEPTION;
			}
			catch(System.Exception lEx)
			{
                Log.Logging.Error(className, "CopyFile", String.Empty, lEx);
				return ResultCode.INTERNAL_EXCEPTION;
			}
			return ResultCode.SUCCESS;
		}

        /// <summary>
        /// ファイルのコピー処理
        /// </summary>
        /// <param name="targetFile">コピー処理をするファイル</param>
        /// <param name="destFileName">コピー先のディレクトリ</param>
        /// <returns>処理結果</returns>
        internal static ResultCode CopyFile_Retry(FileInfo targetFile, String destFileName)
        {
            // Retrying copy. IOException, access-denied and other errors are tried again up to 6
            // times, 500 ms apart, so an existing target file costs the full 3000 ms before
            // INTERNAL_EXCEPTION. Argument, security, path and missing-folder errors return at
            // once. All failures map to INTERNAL_EXCEPTION, unlike CopyFile, which returns more
            // specific codes.
            if (targetFile == null)
            {
                return ResultCode.INTERNAL_EXCEPTION;
            }

            ResultCode lRet = ResultCode.SUCCESS;
            bool fRetry = false;
            int retryCount = 0;

            do
            {
                try
                {
                    targetFile.CopyTo(destFileName);
                    lRet = ResultCode.SUCCESS;
                }
                catch (ArgumentException lEx)
                {
                    Log.Logging.Error(className, "CopyFile_Retry", "ArgumentException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (SecurityException lEx)
                {
                    Log.Logging.Error(className, "CopyFile_Retry", "SecurityException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (DirectoryNotFoundException lEx)
                {
                    Log.Logging.Error(className, "CopyFile_Retry", "DirectoryNotFoundException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (PathTooLongException lEx)
                {
                    Log.Logging.Error(className, "CopyFile_Retry", "PathTooLongException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (NotSupportedException lEx)
                {
                    Log.Logging.Error(className, "CopyFile_Retry", "NotSupportedException", lEx);
                    return ResultCode.INTERNAL_EXCEPTION;
                }
                catch (IOException lEx)
                {
                    Log.Logging.Error(className, "CopyFile_Retry", "IOException", lEx);
                    lRet = ResultCode.INTERNAL_EXCEPTION;
                }
                catch (UnauthorizedAccessException lEx)
                {
                    Log.Logging.Error(className, "CopyFile_Retry", "UnauthorizedAccessException", lEx);
                    lRet = ResultCode.INTERNAL_EXCEPTION;
                }
                catch (System.Exception lEx)
                {
                    Log.Logging.Error(className, "CopyFile_Retry", "Exception", lEx);
                    lRet = ResultCode.INTERNAL_EXCEPTION;
                }

                if (lRet == ResultCode.SUCCESS)
                {
                    //正常終了の場合は、リトライしない。
                    fRetry = false;
                    retryCount = 0;
                }
                else
                {
                    //リトライ
                    fRetry = true;
                    retryCount++;
                    System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                }
            } while (fRetry && retryCount < FileOperationUtilities.RETRY_MAX_COUNT);
            //リトライしても同じなら、エラーリターン
            if (lRet != ResultCode.SUCCESS)
            {
                return lRet;
            }

            try
            {
                DeviceFlush(Path2.GetDrivePath(destFileName));
            }
            catch (System.Exception lEx)
            {
                Log.Logging.Error(className, "CopyFile_Retry", "DeviceFlush", lEx);
                return ResultCode.INTERNAL_EXCEPTION;
            }

            return lRet;
        }

		/// <summary>
		/// ファイルの削除処理
		/// </summary>
		/// <param name="targetFile">削除処理をするファイル</param>
		/// <returns>処理結果</returns>
		internal static ResultCode DeleteFile(FileInfo targetFile)
		{
			// Setting the attributes to Normal clears ReadOnly, Hidden and System together, so
			// none of them blocks the delete. The method then deletes the file and flushes the
			// drive of its path. A missing file already fails at the attribute write: the
			// resulting FileNotFoundException is an IOException and gives FILEIO_EXCEPTION.
			try
			{
				FileAttributes fileAtt = targetFile.Attributes;
		 		targetFile.Attributes = FileAttributes.Normal;

				targetFile.Delete();
				DeviceFlush(Path2.GetDrivePath(targetFile.FullName));
			}
			catch (DirectoryNotFoundException lEx)
			{
                Log.Logging.Error(className, "DeleteFile", String.Empty, lEx);
				return ResultCode.NOTFOUND_WRITE_DEVICE;
			}
			catch (IOException lEx)
			{
                Log.Logging.Error(className, "DeleteFile", String.Empty, lEx);
				return ResultCode.FILEIO_EXCEPTION;
			}
			catch(System.Exception lEx)
			{
                Log.Logging.Error(className, "DeleteFile", String.Empty, lEx);
				return ResultCode.INTERNAL_EXCEPTION;
			}
			return ResultCode.SUCCESS;
		}

		/// <summary>
		/// ファイルの削除処理
		/// </summary>
		/// <param name="file">削除処理をするファイル</param>
		/// <returns>処理結果</returns>
		internal static ResultCode DeleteFile_DeviceVPN(string file)
		{
			// Device delete through ClientDeviceFile. The attributes are reset to Normal only when
			// they differ from it, and then the file is deleted. No drive flush follows, and every
			// exception maps to INTERNAL_EXCEPTION.
			try
			{
				FileAttributes fileAtt = DSS.CFAWrapperLib.ClientDeviceFile.GetAttributes(file);
				if(fileAtt != FileAttributes.Normal)
				{
					DSS.CFAWrapperLib.ClientDeviceFile.SetAttributes(file, FileAttributes.Normal);
				}
				DSS.CFAWrapperLib.ClientDeviceFile.Delete(file);
			}
			catch(System.Exception lEx)
			{
                Log.Logging.Error(className, "DeleteFile_DeviceVPN", String.Empty, lEx);
				return ResultCode.INTERNAL_EXCEPTION;
			}
			return ResultCode.SUCCESS;
        }

        /// <summary>
        /// Deletes through the shell's SHFileOperation so that the file goes to the recycle bin:
        /// ALLOWUNDO requests that, and SILENT, NOCONFIRMATION and NOERRORUI keep the shell from
        /// showing progress, prompts or error dialogs. Any nonzero return maps to
        /// INTERNAL_EXCEPTION. No drive flush follows.
        /// </summary>
        internal static ResultCode DeleteFileToRecycleBin(FileInfo targetFile)
        {
            try
            {
				DSS.UtilityLib.SHFILEOPSTRUCT shFileOpStruct = new DSS.UtilityLib.SHFILEOPSTRUCT();
				shFileOpStruct.hwnd = IntPtr.Zero;
				shFileOpStruct.wFunc = DSS.UtilityLib.FO.DELETE;
				// SHFileOperation reads pFrom as a list of null-terminated names that ends with an
				// empty name, so the single path needs two terminators.
				shFileOpStruct.pFrom = targetFile.FullName + '\0' + '\0';
				shFileOpStruct.pTo = null;
				shFileOpStruct.fFlags = (DSS.UtilityLib.FOF.SILENT | DSS.UtilityLib.FOF.NOCONFIRMATION | DSS.UtilityLib.FOF.ALLOWUNDO | DSS.UtilityLib.FOF.NOERRORUI);
				shFileOpStruct.fAnyOperationsAborted = false;
				shFileOpStruct.hNameMappings = IntPtr.Zero;
				shFileOpStruct.lpszProgressTitle = null;

				if(DSS.UtilityLib.Win32.SHFileOperation(ref shFileOpStruct) != 0)
				{
					return ResultCode.INTERNAL_EXCEPTION;
				}
			}  
			catch (DirectoryNotFoundException lEx)
			{
                Log.Logging.Error(className, "DeleteFileToRecycleBin", String.Empty, lEx);
				return ResultCode.NOTFOUND_WRITE_DEVICE;
			}
			catch (IOException lEx)
			{
                Log.Logging.Error(className, "DeleteFileToRecycleBin", String.Empty, lEx);
				return ResultCode.FILEIO_EXCEPTION;
			}
			catch(System.Exception lEx)
			{
                Log.Logging.Error(className, "DeleteFileToRecycleBin", String.Empty, lEx);
				return ResultCode.INTERNAL_EXCEPTION;
			}
			return ResultCode.SUCCESS;
		}

		/// <summary>
		/// ディクテーション、磁気情報などのファイルを削除する。
		/// </summary>
		/// <param name="targetItem">削除するワークアイテム</param>
		/// <returns>処理結果</returns>
		internal static ResultCode DeleteItemFileSet(WorkItemProperties targetItem)
		{
			// Overload that deletes permanently instead of using the recycle bin.
			return DeleteItemFileSet(targetItem, false);
		}

        /// <summary>
        /// ディクテーション、磁気情報などのファイルを削除する。
        /// </summary>
        /// <param name="targetItem">削除するワークアイテム</param>
        /// <param name="toRecycleBin">削除したファイルをごみ箱に移動するかどうか</param>
        /// <returns>処理結果</returns>
        internal static ResultCode DeleteItemFileSet(WorkItemProperties targetItem, bool toRecycleBin)
        {
            #region 入力パラメータのチェック
            // A null item returns INTERNAL_EXCEPTION, and the log line records INVALID_OBJECT as
            // the reason.
            ResultCode ret = ResultCode.INTERNAL_EXCEPTION;
            if (targetItem == null)
            {
                Log.Logging.Error(className, "DeleteItemFileSet", ResultCode.INVALID_OBJECT.ToString());
                return ret;
            }
            Log.Logging.Info(className, "DeleteItemFileSet",
                Log.Logging.Args(targetItem.FileName, toRecycleBin));
            try
            {
                // Logs each frame of the calling code, skipping this method's own frame through
                // the constructor argument of 1, so the log shows who requested the deletion. Any
                // failure while reading the frames is ignored.
                StackTrace stackTrace = new StackTrace(1, true);
                foreach (StackFrame stackFrame in stackTrace.GetFrames())
                {
                    Log.Logging.Info(className, "DeleteItemFileSet - StackTrace",
                        String.Format("File:{0}, Name:{1}, Line:{2}",
                            stackFrame.GetFileName(),
                            stackFrame.GetMethod().Name,
                            stackFrame.GetFileLineNumber()));
                }
            }
            catch (System.Exception)
            {
            }
            #endregion

            #region 他
            try
            {
                // Every member is checked before anything is deleted, so a locked comment, work
                // document, dictation or management file stops the whole deletion with nothing
                // removed. The deletion order is then comment, work document, dictation and
                // management file.
                FileInfo lDicatationFi = null;
                FileInfo lCommentFi = null;
                FileInfo lManageFi = null;
                FileInfo lMagneticFi = null;
                String llDicatationFi = null;
                String llCommentFn = null;
                String llMagneticFn = null;
                StringBuilder lpBuf = null;
                Boolean checkBool = !String.IsNullOrEmpty(targetItem.InstructionCommentName);
                Boolean lpbIsVrWork = !String.IsNullOrEmpty(targetItem.VRWorkDoc);
                String lsVrWorkDocName = null;
                FileInfo lpVrWorkFi = null;

                lpBuf = new StringBuilder(targetItem.FolderPath);
                // FolderPath is indexed at its last character, so an empty FolderPath throws and
                // ends in the catch below as INTERNAL_EXCEPTION.
                if (targetItem.FolderPath[targetItem.FolderPath.Length - 1] != '\\')
                {
                    lpBuf.Append("\\");
                }
                lpBuf.Append(targetItem.FileName);
                llDicatationFi = lpBuf.ToString();

                if (checkBool)
                {
                    lpBuf = new StringBuilder(targetItem.FolderPath);
                    if (targetItem.FolderPath[targetItem.FolderPath.Length - 1] != '\\')
                    {
                        lpBuf.Append("\\");
                    }
                    lpBuf.Append(targetItem.InstructionCommentName);
                    llCommentFn = lpBuf.ToString();

                    // A comment name that no longer exists on disk is cleared on the item, so the
                    // comment is skipped from here on.
                    checkBool = File.Exists(llCommentFn);

                    if (checkBool == false)
                    {
                        checkBool = false;
                        targetItem.InstructionCommentName = null;
                    }
                }

                // VRWorkDoc is used as a full path, whereas InstructionCommentName is joined to
                // FolderPath. A work document that is gone is cleared on the item and skipped.
                if (lpbIsVrWork)
                {
                    //存在チェック
                    lpbIsVrWork = File.Exists(targetItem.VRWorkDoc);
                    if (lpbIsVrWork == false)
                    {
                        lpbIsVrWork = false;
                        targetItem.VRWorkDoc = null;
                    }
                    lsVrWorkDocName = targetItem.VRWorkDoc;
                }

                // The management file name is derived from the dictation path. Unlike the
                // dictation, it is checked only when it exists on disk.
                llMagneticFn = DictationXML.GetManagementFileName(llDicatationFi);
                // The dictation must exist and be writable. A failure here returns before anything
                // has been touched.
                ret = FilePreCheckDelete(llDicatationFi, out lDicatationFi);
                if (ret != ResultCode.SUCCESS)
                {
                    return ret;
                }

                if (checkBool)
                {
                    ret = FilePreCheckDelete(llCommentFn, out lCommentFi);
                    if (ret != ResultCode.SUCCESS)
                    {
                        return ret;
                    }
                }

                if (lpbIsVrWork)
                {
                    ret = FilePreCheckDelete(lsVrWorkDocName, out lpVrWorkFi);
                    if (ret != ResultCode.SUCCESS)
                    {
                        return ret;
                    }
                }

                Boolean checkBool1 = File.Exists(llMagneticFn);
                if (checkBool1)
                {
                    ret = FilePreCheckDelete(llMagneticFn, out lMagneticFi);
                    if (ret != ResultCode.SUCCESS)
                    {
                        return ret;
                    }
                }

                // コメントファイル削除
                if (checkBool)
                {
                    if (lCommentFi != null)
                    {
                        if (toRecycleBin)
                        {
                            ret = DSS.FileOperationLib.FileOperationUtilities.DeleteFileToRecycleBin(lCommentFi);
                        }
                        else
                        {
                            // The comment is renamed to a random name in the same folder and then
                            // deleted. MoveTo points lCommentFi at the new name, so DeleteFile
                            // acts on the renamed file and the original name is released first.
                            String lAllName = Path2.Combine(Path.GetDirectoryName(llCommentFn), System.IO.Path.GetRandomFileName() + DUMMY_DELETE_EXT);
                            lCommentFi.MoveTo(lAllName);
                            ret = DSS.FileOperationLib.FileOperationUtilities.DeleteFile(lCommentFi);
                        }
                    }
                    if (ret != ResultCode.SUCCESS)
                    {
                        return ret;
                    }
                }
                // Cleared even when there was no comment, so the item never keeps a comment name
                // once the call gets this far.
                targetItem.InstructionCommentName = null;

                if (lpbIsVrWork)
                {
                    if (lpVrWorkFi != null)
                    {
                        if (toRecycleBin)
                        {
                            ret = DSS.FileOperationLib.FileOperationUtilities.DeleteFileToRecycleBin(lpVrWorkFi);
                        }
                        else
                        {
                            ret = DSS.FileOperationLib.FileOperationUtilities.DeleteFile(lpVrWorkFi);
                        }
                    }
                    if (ret != ResultCode.SUCCESS)
                    {
                        return ret;
                    }
                }
                // Cleared on every path that reaches here, whether or not a work document existed.
                targetItem.VRWorkDoc = null;

                if (toRecycleBin)
                {
                    ret = DSS.FileOperationLib.FileOperationUtilities.DeleteFileToRecycleBin(lDicatationFi);
                }
                else
                {
                    // The dictation goes through the same rename-then-delete step as the comment.
                    // lDicatationFi follows the rename, so DeleteFile removes the renamed file.
                    String lAllName = Path2.Combine(Path.GetDirectoryName(llDicatationFi), System.IO.Path.GetRandomFileName() + DUMMY_DELETE_EXT);
                    lDicatationFi.MoveTo(lAllName);
                    ret = DSS.FileOperationLib.FileOperationUtilities.DeleteFile(lDicatationFi);
                }
                if (ret != ResultCode.SUCCESS)
                {
                    return ret;
                }

                // The management file is removed last, after the dictation. The result of that
                // delete does not change the code returned below.
                if (checkBool1)
                {
                    if (toRecycleBin)
                    {
                        DSS.FileOperationLib.FileOperationUtilities.DeleteFileToRecycleBin(lMagneticFi);
                    }
                    else
                    {
                        DSS.FileOperationLib.FileOperationUtilities.DeleteFile(lMagneticFi);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.Logging.Error(className, "DeleteItemFileSet", string.Empty, ex);
                return ResultCode.INTERNAL_EXCEPTION;
            }
            return ResultCode.SUCCESS;

            #endregion
        }

		/// <summary>
		/// ディクテーション、磁気情報などのファイルを移動する。
		/// </summary>
		/// <param name="targetItem">移動するワークアイテム</param>
		/// <param name="destPath">移動先のディレクトリ</param>
		/// <param name="destFileName">移動先のファイル名</param>
		/// <returns>処理結果</returns>
		internal static ResultCode MoveItemFileSet(WorkItemProperties targetItem, string destPath, string destFileName)
		{
			// Overload with no progress callback.
			return MoveItemFileSet(targetItem, destPath, destFileName, null);
		}

		/// <summary>
		/// ディクテーション、磁気情報などのファイルを移動する。
		/// </summary>
		/// <param name="targetItem">移動するワークアイテム</param>
		/// <param name="destPath">移動先のディレクトリ</param>
		/// <param name="destFileName">移動先のファイル名</param>
		/// <param name="callback">コピーの進捗状況を通知するデリゲート</param>
		/// <returns>処理結果</returns>
        internal static ResultCode MoveItemFileSet(WorkItemProperties targetItem, string destPath, string destFileName, FileCopyWithProgress.CopyCallback callback)
        {
			// A move is a CopyItemFileSet call with move set to true and no trash record, so the
			// move rules of that method apply here.
			return CopyItemFileSet(targetItem, destPath, destFileName, callback, true, null);
        }
        /// <summary>
        /// データをバックアップに含める
        /// </summary>
        /// <param name="folder">フォルダ</param>
        /// <param name="workItem">ワークアイテム</param>
        /// <param name="orgItem">オリジナルのアイテム。ファイルが複数の場合に、workItem とは異なるアイテムを指定する。</param>
        /// <param name="move">移動するか？</param>
        /// <returns></returns>
        internal static ResultCode BackupItem(Folder folder, WorkItemProperties workItem, WorkItemProperties orgItem, bool move, String password, FileCopyAutoConvert.ProgressCallback callback)
        {
			// Copies or moves workItem into the Backup folder through FileCopyAutoConvert, then
			// stamps the new item's management file with the backup date and original location. A
			// null folder or item returns INVALID_OBJECT, and a missing FileOperation instance or
			// processor returns FAILURE. Without a Backup folder or a PC folder reference, the
			// result stays FAILURE and nothing is copied.
			if (folder == null || workItem == null)
			{
				return ResultCode.INVALID_OBJECT;
			}

            if (FileOperation.Instance == null ||
                FileOperation.Instance.Processor == null)
			{
				return ResultCode.FAILURE;
			}

			FileOperationProcessor processor = null;
            FolderReference fr = null;
            Folder backupFolder = null;

			ResultCode ret = ResultCode.FAILURE;	
			try
			{
				processor = FileOperation.Instance.Processor;

            	//【Note】フォルダソートのタイミングで跳ねられる処理が入ることがあるので、変更監視を停止する。
				backupFolder = processor.GetFolderFromType(FolderType.Backup);

				if (backupFolder != null)
				{
					processor.GetPCFolderReference(out fr, backupFolder, false);
				}
				if (fr != null)
				{
					backupFolder.SuspendWatch();
					try
					{

					WorkItemProperties resultWorkItem = null;
					WorkItemProperties inforderWorkItem = null;
					FileCopyAutoConvert copyConv = new FileCopyAutoConvert(fr, workItem);
					copyConv.UpdateProgress = callback;
					copyConv.DecryptPassword = password;
					copyConv.AutoRename = true;
					if (orgItem != null)
					{
						//複数の場合は、最初のアイテムのファイル名でリネームする。
						String ex = System.IO.Path.GetExtension(workItem.FileName);
						String ba = System.IO.Path.GetFileNameWithoutExtension(orgItem.FileName);
						copyConv.NewName = ba + ex;
					}

					// Execute receives the negation of move. Only a SUCCESS result leads to the
					// logging, stamping and folder update that follow.
					if (copyConv.Execute(! move, out resultWorkItem, out inforderWorkItem) == ResultCode.SUCCESS)
					{
						//作成に成功した場合、バックアップ日時とバックアップ元の情報を記録する。
						processor.OperationLog.ItemBackuped(resultWorkItem, folder, backupFolder);

						resultWorkItem.BackupDate = System.DateTime.Now;
						// When orgItem is given, its path is recorded as the original location
						// instead of workItem's path.
						resultWorkItem.OriginalLocation = (orgItem != null) ? orgItem.FilePath : workItem.FilePath;
						DictationXML dxml = new DictationXML(resultWorkItem.FilePath, resultWorkItem.ObjectKind);
						// The management file is locked for the load, change and save, and
						// unlocked in the finally. If it cannot be loaded, the new date and
						// location are kept only on resultWorkItem.
						dxml.Lock();
						try
						{
						if (dxml.LoadFromManageFile())
						{
							dxml.BackupDate = resultWorkItem.BackupDate;
							dxml.OriginalLocation = resultWorkItem.OriginalLocation;
							dxml.ValidateDictationXML("BackupItem");
							dxml.Save(resultWorkItem);
						}
						}
						finally
						{
                        dxml.Unlock();
						}

                        // AddItem runs under the folder's workItemSync lock, so it does not
                        // interleave with other code that takes the same lock to change the
                        // folder's items.
                        lock (backupFolder.workItemSync)
                        {
							backupFolder.AddItem(resultWorkItem, Folder.EventType.Innner);
						}
						ret = ResultCode.SUCCESS;
					}
					}
					finally
					{
					// Runs whether or not an exception occurs, so the folder watch is always
					// resumed.
					backupFolder.ResumeWatch();
					}
				}
			}
			catch (System.Exception ex)
			{
                // Exceptions are logged and leave ret at FAILURE. The inner finally has already
                // resumed the watch by this point.
                Log.Logging.Error(className, "BackupItem", string.Empty, ex);
			}
			return ret;
		}

		/// <summary>
		/// True only for the two FTP outbox folder types. A null folder counts as not an outbox,
		/// which matters when the destination is not a known folder.
		/// </summary>
		private static bool IsOutBoxFTP(Folder srcFolder)
		{
			if (srcFolder == null)
			{
				return false;
			}
			if (FolderType.DictationFTP == srcFolder.MyFolderType || FolderType.DocumentFTP == srcFolder.MyFolderType)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// True only for the dictation and document mail outbox types. Null counts as not an
		/// outbox, as in IsOutBoxFTP.
		/// </summary>
		private static bool IsOutBoxMail(Folder srcFolder)
		{
			if (srcFolder == null)
			{
				return false;
			}
			if (FolderType.DictationEmail == srcFolder.MyFolderType || FolderType.DocumentEMail == srcFolder.MyFolderType)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// ディクテーション、磁気情報などのファイルを移動する。
		/// </summary>
		/// <param name="targetItem">移動するワークアイテム</param>
		/// <param name="destPath">移動先のディレクトリ</param>
		/// <param name="destFileName">移動先のファイル名</param>
		/// <param name="callback">コピーの進捗状況を通知するデリゲート</param>
		/// <param name="move">移動するかどうか。呼び出し元でコピーかカットかを判定済みの場合は、Appメモリ使用量軽減のため、trueで呼び出すこと。</param>
		/// <returns>処理結果</returns>
		internal static ResultCode CopyItemFileSet(WorkItemProperties targetItem, string destPath, string destFileName, FileCopyWithProgress.CopyCallback callback, bool move, TrashDictationInfo trashInfo)
		{
            #region 入力パラメータのチェック
            // A null item or a null or empty destPath returns INTERNAL_EXCEPTION. The log line
            // names INVALID_OBJECT or INVALID_DATA as the reason.
            ResultCode ret = ResultCode.INTERNAL_EXCEPTION;
            if ((targetItem == null) || (destPath == null))
            {
                Log.Logging.Error(className, "CopyItemFileSet", ResultCode.INVALID_OBJECT.ToString());
                return ret;
            }
            if (destPath == "")
            {
                Log.Logging.Error(className, "CopyItemFileSet", ResultCode.INVALID_DATA.ToString());
                return ret;
            }
			Log.Logging.Info(className, "CopyItemFileSet",
				Log.Logging.Args(targetItem.FileName, destPath, destFileName));
            #endregion

            #region 他

            // Steps: build the source paths, drop members that are gone, pre-check every member
            // for a move or a copy, build the destination names, take a FileAccessAuthority on
            // each destination, then transfer the comment, work document, dictation and management
            // file in that order. Last, the copied management file is updated. Any failure jumps
            // to err, which skips the transfers that remain.
            FileInfo lDicatationFi = null;
            FileInfo lCommentFi = null;
            FileInfo lMagneticFi = null;

            String llDicatationFi = null;
            String llCommentFn = null;
            String llMagneticFn = null;
            String llDestDicatationFi = null;
            String llDestCommentFn = null;
            String llDestMagneticFn = null;

            StringBuilder lpBuf = null;
            Boolean checkBool = !String.IsNullOrEmpty(targetItem.InstructionCommentName);
            Boolean lpbIsVrWork = !String.IsNullOrEmpty(targetItem.VRWorkDoc);
            String lpsVrWorkDocName = null;
            String lpsVrWorkDocNameNew = null;
            FileInfo lpVrWorkFi = null;

            // Collects the source FileInfo of each member that was transferred successfully. Only
            // the trash path at err uses it, to delete those sources afterwards.
            List<FileInfo> copyedFiles = new List<FileInfo>();

            // SystemIO.pathクラスが存在しないファイルをコピーしようとすると、文字の並びがおかしくなるため、
            // フォルダパスの末尾が「¥」でなければ、「¥」を足す
            if (destPath[destPath.Length - 1] != '\\')
            {
                // Adding the backslash here means every destination name below is built by plain
                // string appending.
                lpBuf = new StringBuilder(destPath);
                lpBuf = lpBuf.Append("\\");
                destPath = lpBuf.ToString();
            }

            lpBuf = new StringBuilder(targetItem.FolderPath);
            if (targetItem.FolderPath[targetItem.FolderPath.Length - 1] != '\\')
            {
                lpBuf.Append("\\");
            }
            lpBuf.Append(targetItem.FileName);
            llDicatationFi = lpBuf.ToString();

            if (checkBool)
            {
                lpBuf = new StringBuilder(targetItem.FolderPath);
                if (targetItem.FolderPath[targetItem.FolderPath.Length - 1] != '\\')
                {
                    lpBuf.Append("\\");
                }
                lpBuf.Append(targetItem.InstructionCommentName);
                llCommentFn = lpBuf.ToString();

                // A comment name that is missing on disk is cleared on the item, and the comment
                // is skipped for the rest of the call.
                checkBool = File.Exists(llCommentFn);

                if (checkBool == false)
                {
                    checkBool = false;
                    targetItem.InstructionCommentName = null;
                }
            }

            if (lpbIsVrWork)
            {
                //存在チェック
                lpbIsVrWork = File.Exists(targetItem.VRWorkDoc);
                if (lpbIsVrWork == false)
                {
                    lpbIsVrWork = false;
                    targetItem.VRWorkDoc = null;
                }
                lpsVrWorkDocName = targetItem.VRWorkDoc;
            }

            llMagneticFn = DictationXML.GetManagementFileName(llDicatationFi);
            // Whether a management file exists is decided once, here. Later steps look only at
            // checkBool1 and lMagneticFi.
            Boolean checkBool1 = File.Exists(llMagneticFn);

            if (move)
            {
                // With move, each member must pass the write check of a delete. Otherwise only
                // existence and read access are needed. The first failing member leaves through
                // err before any file is moved.
                ret = FilePreCheckMove(llDicatationFi, out lDicatationFi);
                if (ret != ResultCode.SUCCESS)
                {
                    goto err;
                }

                if (checkBool)
                {
                    ret = FilePreCheckMove(llCommentFn, out lCommentFi);
                    if (ret != ResultCode.SUCCESS)
                    {
                        goto err;
                    }
                }

                if (lpbIsVrWork)
                {
                    ret = FilePreCheckMove(lpsVrWorkDocName, out lpVrWorkFi);
                    if (ret != ResultCode.SUCCESS)
                    {
                        goto err;
                    }
                }

                if (checkBool1)
                {
                    ret = FilePreCheckMove(llMagneticFn, out lMagneticFi);
                    if (ret != ResultCode.SUCCESS)
                    {
                        goto err;
                    }
                }
            }
            else
            {
                ret = FilePreCheckCopy(llDicatationFi, out lDicatationFi);
                if (ret != ResultCode.SUCCESS)
                {
                    goto err;
                }

                if (checkBool)
                {
                    ret = FilePreCheckCopy(llCommentFn, out lCommentFi);
                    if (ret != ResultCode.SUCCESS)
                    {
                        goto err;
                    }
                }

                if (lpbIsVrWork)
                {
                    ret = FilePreCheckCopy(lpsVrWorkDocName, out lpVrWorkFi);
                    if (ret != ResultCode.SUCCESS)
                    {
                        goto err;
                    }
                }

                if (checkBool1)
                {
                    ret = FilePreCheckCopy(llMagneticFn, out lMagneticFi);
                    if (ret != ResultCode.SUCCESS)
                    {
                        goto err;
                    }
                }
            }

            lpBuf = new StringBuilder(destPath);
            // A null destFileName keeps the source name, so job1.dss sent to D:\out\ becomes
            // D:\out\job1.dss.
            lpBuf.Append(((destFileName != null) ? destFileName : targetItem.FileName));
            llDestDicatationFi = lpBuf.ToString();

            if (checkBool)
            {
                // The dictation's base name is replaced inside the comment name: job1_i.dss with
                // destination job2.dss becomes job2_i.dss. String.Replace changes every
                // occurrence, so a base name that appears twice in the comment name is replaced
                // twice.
                String lFN = targetItem.InstructionCommentName.Replace(System.IO.Path.GetFileNameWithoutExtension(llDicatationFi), System.IO.Path.GetFileNameWithoutExtension(llDestDicatationFi));
                lpBuf = new StringBuilder(destPath);
                lpBuf.Append(lFN);
                llDestCommentFn = lpBuf.ToString();
            }

            if (lpbIsVrWork)
            {
                // The work document is renamed after the destination dictation and keeps its own
                // last extension: destination job2.dss and work document job1.dss.doc give
                // job2.dss.doc.
                String ff = System.IO.Path.GetFileName(llDestDicatationFi) + System.IO.Path.GetExtension(lpsVrWorkDocName);
                lpsVrWorkDocNameNew = Path2.Combine(destPath, ff);
            }

            llDestMagneticFn = DictationXML.GetManagementFileName(llDestDicatationFi);

            // Authorities are taken on the destination names before any transfer and disposed of
            // in the finally. Each transfer runs only when IsAuthority is true and stops with
            // LOCKED_FILE otherwise. A null name is passed for members that are absent.
            FileAccessAuthority diktationAuth = DSS.DictationLib.FileAccessAuthority.GetAuthority(llDestDicatationFi);
            FileAccessAuthority commentAuth = DSS.DictationLib.FileAccessAuthority.GetAuthority(checkBool ? llDestCommentFn : null);
            FileAccessAuthority vrWorkAuth = DSS.DictationLib.FileAccessAuthority.GetAuthority(lpbIsVrWork ? lpsVrWorkDocNameNew : null);            
			// With a trash record, the time and the destination folder are recorded before any
			// file is transferred.
			if (trashInfo != null)
			{
				trashInfo.RecordDate = System.DateTime.Now;
				trashInfo.FolderPath = Path.GetDirectoryName(llDestDicatationFi);
			}
            try
            {
                // The destination folder must already exist, because nothing here creates it.
                ret = DirectoryAccessCheck(destPath);
                if (ret != ResultCode.SUCCESS)
                {
                    goto err;
                }

                // コメントファイル移動（コピー）
                if (checkBool)
                {
                    ret = (commentAuth.IsAuthority) ? ResultCode.SUCCESS : ResultCode.LOCKED_FILE;
                    if (ret != ResultCode.SUCCESS)
                    {
                        goto err;
                    }
                    // With trashInfo the member is always copied, never moved, whatever move says.
                    // The sources are deleted at err, and only once every member has been copied.
                    ret = DSS.FileOperationLib.FileOperationUtilities.CopyFileHelper(lCommentFi,
                                                llDestCommentFn,
												null,
												(trashInfo != null) ? false : move);
                    if (ret != ResultCode.SUCCESS)
                    {
						if (trashInfo != null)
						{
							// When a trash copy fails, the destination file name is stored in the
							// record before leaving.
							trashInfo.InstructionCommentName = Path.GetFileName(llDestCommentFn);
						}
						goto err;
					}
                    copyedFiles.Add(lCommentFi);
                }

                // 音声認識一時ファイル移動（コピー）
                if (lpbIsVrWork)
                {
                    ret = (vrWorkAuth.IsAuthority) ? ResultCode.SUCCESS : ResultCode.LOCKED_FILE;
                    if (ret != ResultCode.SUCCESS)
                    {
                        goto err;
                    }
                    ret = DSS.FileOperationLib.FileOperationUtilities.CopyFileHelper(lpVrWorkFi,
                                                lpsVrWorkDocNameNew,
                                                null,
												(trashInfo != null) ? false : move);
                    if (ret != ResultCode.SUCCESS)
                    {
						if (trashInfo != null)
						{
							trashInfo.VRWorkDocName = Path.GetFileName(lpsVrWorkDocNameNew);
						}
						goto err;
					}
                    copyedFiles.Add(lpVrWorkFi);
                }
				
				//コピーの時は、UpdateProgressを表示させないように、
				//srcを移動元にして、dstを移動先にしている
				try
				{
					ret = (diktationAuth.IsAuthority) ? ResultCode.SUCCESS : ResultCode.LOCKED_FILE;
					if (ret != ResultCode.SUCCESS)
					{
						goto err;
					}

					// Only the dictation receives the progress callback, so the reported progress
					// covers that file alone.
					ret = DSS.FileOperationLib.FileOperationUtilities.CopyFileHelper(lDicatationFi, llDestDicatationFi, callback, (trashInfo != null) ? false : move);

					if (ret != ResultCode.SUCCESS)
					{
						if (trashInfo != null)
						{
							trashInfo.DictationFileName = Path.GetFileName(llDestDicatationFi);
						}
						goto err;
					}
					copyedFiles.Add(lDicatationFi);
				}
				catch (System.Exception ex)
				{
					Log.Logging.Error(className, "CopyItemFileSet", string.Empty, ex);
					ret = ResultCode.INTERNAL_EXCEPTION;
					goto err;
				}

                // 管理ファイル移動（コピー）
                // ディクテーションとの差し替えが成功しないと元に戻せなくなるため、ここで移送する
                try
                {
                    if (checkBool1 && lMagneticFi != null)
                    {
                        ret = DSS.FileOperationLib.FileOperationUtilities.CopyFileHelper(lMagneticFi,
                                                 llDestMagneticFn,
                                                 null,
												 (trashInfo != null) ? false : move);
                        if (ret != ResultCode.SUCCESS)
                        {
							if (trashInfo != null)
							{
								trashInfo.DictationFileName = Path.GetFileName(llDestDicatationFi);
							}
							goto err;
						}
                        copyedFiles.Add(lMagneticFi);

                        //保管場所（OutBox以外）に移動した場合は、リセットして送信できるようにする。
                        DictationXML dxml = new DictationXML(llDestDicatationFi);
                        dxml.Lock();
                        try
                        {
                        if (dxml.LoadFromManageFile())
                        {
                            //Moveの時はGUIDはそのまま引き継ぐ、Copyの時は新規にする。
                            if (move == false)
                            {
                                dxml.GUID = System.Guid.NewGuid();
                            }

                            //OriginalLocationをセットする。移動元フォルダがユーザーフォルダの場合にセットするようにした。
                            Folder srcFolder = FileOperation.Instance.Processor.GetFolder(targetItem.FolderPath);
                            // GetFolder can return null for a path outside the known folders. Null
                            // destinations count as non-outbox in the reset test below.
                            Folder dstFolder = FileOperation.Instance.Processor.GetFolder(System.IO.Path.GetDirectoryName(llDestDicatationFi));
                            if (srcFolder != null)
                            {
                                if (srcFolder.MyFolderType == FolderType.CustomFolder ||
                                    srcFolder.MyFolderType == FolderType.Finished ||
                                    srcFolder.MyFolderType == FolderType.FolderA ||
                                    srcFolder.MyFolderType == FolderType.FolderB ||
                                    srcFolder.MyFolderType == FolderType.FolderC ||
                                    srcFolder.MyFolderType == FolderType.FolderD ||
                                    srcFolder.MyFolderType == FolderType.FolderE ||
                                    srcFolder.MyFolderType == FolderType.FolderF ||
                                    srcFolder.MyFolderType == FolderType.FolderG ||
                                    srcFolder.MyFolderType == FolderType.MyDocument ||
                                    srcFolder.MyFolderType == FolderType.RecordingTray ||
                                    srcFolder.MyFolderType == FolderType.SubFolder ||
                                    srcFolder.MyFolderType == FolderType.TranscriptionistTray)
                                {
                                    //コピー処理の場合は、置き場所が違うからね。
                                    if (move == false || dstFolder != srcFolder)
                                    {
                                        dxml.OriginalLocation = (String)llDicatationFi.Clone();
                                    }
                                }
                            }

                            if (IsOutBoxFTP(dstFolder) == false && IsOutBoxMail(dstFolder) == false)
                            {
                                // Sending becomes Recognition when recognition is done and None
                                // otherwise, and the status becomes NonInspection. For example, a
                                // Sending dictation moved to a user folder with RecognitionDone
                                // false ends as None/NonInspection.
                                if (DictationProcess.Sending == dxml.DictationProcess)
                                {
                                    if (targetItem.RecognitionDone)
                                    {
                                        dxml.DictationProcess = DictationProcess.Recognition;
                                    }
                                    else
                                    {
                                        dxml.DictationProcess = DictationProcess.None;
                                    }
                                    dxml.DictationStatus = DictationStatus.NonInspection;
                                }
                            }

                            //ファイル名絡みは最後に設定
                            dxml.FolderPath = Path.GetDirectoryName(llDestDicatationFi);
                            dxml.FileName = Path.GetFileName(llDestDicatationFi);
                            dxml.InstructionCommentName = checkBool ? Path.GetFileName(llDestCommentFn) : string.Empty;
                            dxml.VRWorkDoc = lpbIsVrWork ? lpsVrWorkDocNameNew : string.Empty;

                            //Copy（別ファイルになる）の時は、リンク先ファイルの情報は消しておく
                            if (move == false)
                            {
                                dxml.LinkFilePath = String.Empty;
                            }

                            dxml.LastMovedDate = System.DateTime.Now;

                            dxml.ValidateDictationXML("CopyItemFileSet");
                            // Save writes using targetItem. When it fails without a trash record,
                            // the IOException thrown below is caught by the handler that follows,
                            // which sets INTERNAL_EXCEPTION and, for a move, tries to delete the
                            // management file through lMagneticFi.
                            bool lbDone = dxml.Save(targetItem);
                            if (lbDone == false)
                            {
                                ret = ResultCode.LOCKED_FILE;

								if (trashInfo != null)
								{
									trashInfo.DictationFileName = Path.GetFileName(llDestDicatationFi);
								}
								else
								{
									throw new IOException(string.Format("Failed to delete the file[{0}]", llDestDicatationFi));
								}
                            }
                        }
                        }
                        finally
                        {
                        dxml.Unlock();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Logging.Error(className, "CopyItemFileSet", string.Empty, ex);
                    ret = ResultCode.INTERNAL_EXCEPTION;
                    //NG
                    if (move)
                    {
                        try
                        {
							if (trashInfo == null)
							{
								//移動に失敗した時は移動した管理ファイルを消す。
                                lMagneticFi.Attributes = FileAttributes.Normal;
                                // Attributes are reset to Normal first so that a read-only
                                // management file does not block its removal.
                                lMagneticFi.Delete();
                            }
                        }
                        catch (System.Exception ex1)
                        {
                            Log.Logging.Error(className, "MoveItemFileSet", string.Empty, ex1);
                            goto err;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.Logging.Error(className, "CopyItemFileSet", string.Empty, ex);
                ret = ResultCode.INTERNAL_EXCEPTION;
            }
            finally
            {
                //スタンバイからresumeした直後などアクセス中でエラーになるケースが（稀に）ある
                //流し込みを妨げない位に1/20秒待つ
                Thread.Sleep(FileOperationUtilities.MANAGE_RESEVATION_REMOVE_WAIT);

                diktationAuth.Dispose();
                commentAuth.Dispose();
                vrWorkAuth.Dispose();
            }

            // err is reached both by the goto jumps and by normal completion. With a trash record
            // and full success, the sources in copyedFiles are deleted here. A delete that fails
            // is logged and the loop continues, so the method still returns SUCCESS.
            err:
            if (ret == ResultCode.SUCCESS && trashInfo != null)
            {
                // コピーが完了したので、コピー元ファイルを削除
                foreach (FileInfo fileInfo in copyedFiles)
                {
                    try
                    {
						// Normal clears ReadOnly so that a read-only source can be deleted.
						fileInfo.Attributes = FileAttributes.Normal;
						fileInfo.Delete();
                    }
                    catch (System.Exception e)
                    {
						string msg = string.Format("ファイルの削除に失敗【{0}】", fileInfo.FullName);
						Log.Logging.Error(className, "CopyItemFileSet", msg, e);
                    }
                }
            }
            return ret;

			#endregion
        }
        /// <summary>
        /// Retrying variant of the item copy. The dictation is moved outright. The comment, work
        /// document and management file are always copied. When a move succeeds as a whole, those
        /// copied sources are deleted. On any failure, the destination copies already made are
        /// deleted, and a dictation that was moved outright is moved back. In this variant the
        /// work document keeps its own file name at the destination.
        /// </summary>
        internal static ResultCode CopyItemFileSet_Retry(WorkItemProperties targetItem, string destPath, string destFileName, FileCopyWithProgress.CopyCallback callback, bool move)
        {
            #region 入力パラメータのチェック

            ResultCode lRet = ResultCode.INTERNAL_EXCEPTION;
            if ((targetItem == null) || (destPath == null))
            {
                Log.Logging.Error(className, "CopyItemFileSet_Retry", ResultCode.INVALID_OBJECT.ToString());
                return lRet;
            }
            if (destPath == "")
            {
                Log.Logging.Error(className, "CopyItemFileSet_Retry", ResultCode.INVALID_DATA.ToString());
                return lRet;
            }
            Log.Logging.Info(className, "CopyItemFileSet_Retry",
                Log.Logging.Args(targetItem.FileName, destPath, destFileName));
            #endregion

            #region 他

            FileInfo lDicatationFi = null;
            FileInfo lCommentFi = null;
            FileInfo lManageFi = null;
            FileInfo lMagneticFi = null;

            String llDicatationFi = null;
            String llCommentFn = null;
            String llMagneticFn = null;
            String llDestDicatationFi = null;
            String llDestCommentFn = null;
            String llDestMagneticFn = null;

            StringBuilder lBuf = null;
            Boolean checkExist = !String.IsNullOrEmpty(targetItem.InstructionCommentName);
            Boolean checkBool1 = !String.IsNullOrEmpty(targetItem.VRWorkDoc);
            // llFile_ is the work document's full source path and llRealDestVrWorkDocFile_ is its
            // destination. In this method lMagneticFi holds the work document's FileInfo, and
            // lManageFi holds the management file's.
            String llRealDestVrWorkDocFile_ = null;
            String llFile_ = null;

            // SystemIO.pathクラスが存在しないファイルをコピーしようとすると、文字の並びがおかしくなるため、
            // フォルダパスの末尾が「¥」でなければ、「¥」を足す
            if (destPath[destPath.Length - 1] != '\\')
            {
                lBuf = new StringBuilder(destPath);
                lBuf.Append("\\");
                destPath = lBuf.ToString();
            }

            lBuf = new StringBuilder(targetItem.FolderPath);
            if (targetItem.FolderPath[targetItem.FolderPath.Length - 1] != '\\')
            {
                lBuf.Append("\\");
            }
            lBuf.Append(targetItem.FileName);
            llDicatationFi = lBuf.ToString();

            if (checkExist)
            {
                lBuf = new StringBuilder(targetItem.FolderPath);
                if (targetItem.FolderPath[targetItem.FolderPath.Length - 1] != '\\')
                {
                    lBuf.Append("\\");
                }
                lBuf.Append(targetItem.InstructionCommentName);
                llCommentFn = lBuf.ToString();

                checkExist = File.Exists(llCommentFn);

                if (checkExist == false)
                {
                    checkExist = false;
                    targetItem.InstructionCommentName = null;
                }
            }

            if (checkBool1)
            {
                //存在チェック
                checkBool1 = File.Exists(targetItem.VRWorkDoc);
                if (checkBool1 == false)
                {
                    checkBool1 = false;
                    targetItem.VRWorkDoc = null;
                }
                llFile_ = targetItem.VRWorkDoc;
            }

            llMagneticFn = DictationXML.GetManagementFileName(llDicatationFi);
            Boolean checkManage = File.Exists(llMagneticFn);

            // The pre-checks use the retrying forms. A failure returns directly, because nothing
            // has been touched yet.
            if (move)
            {
                lRet = FilePreCheckMove_Retry(llDicatationFi, out lDicatationFi);
                if (lRet != ResultCode.SUCCESS)
                {
                    return lRet;
                }

                if (checkExist)
                {
                    lRet = FilePreCheckMove_Retry(llCommentFn, out lCommentFi);
                    if (lRet != ResultCode.SUCCESS)
                    {
                        return lRet;
                    }
                }

                if (checkBool1)
                {
                    lRet = FilePreCheckMove_Retry(llFile_, out lMagneticFi);
                    if (lRet != ResultCode.SUCCESS)
                    {
                        return lRet;
                    }
                }

                if (checkManage)
                {
                    lRet = FilePreCheckMove_Retry(llMagneticFn, out lManageFi);
                    if (lRet != ResultCode.SUCCESS)
                    {
                        return lRet;
                    }
                }
            }
            else
            {
                lRet = FilePreCheckCopy_Retry(llDicatationFi, out lDicatationFi);
                if (lRet != ResultCode.SUCCESS)
                {
                    return lRet;
                }

                if (checkExist)
                {
                    lRet = FilePreCheckCopy_Retry(llCommentFn, out lCommentFi);
                    if (lRet != ResultCode.SUCCESS)
                    {
                        return lRet;
                    }
                }

                if (checkBool1)
                {
                    lRet = FilePreCheckCopy_Retry(llFile_, out lMagneticFi);
                    if (lRet != ResultCode.SUCCESS)
                    {
                        return lRet;
                    }
                }

                if (checkManage)
                {
                    lRet = FilePreCheckCopy_Retry(llMagneticFn, out lManageFi);
                    if (lRet != ResultCode.SUCCESS)
                    {
                        return lRet;
                    }
                }
            }



            // Checked after the pre-checks but before any destination name or authority is built.
            // A missing folder returns NOTFOUND_WRITE_DEVICE.
            lRet = DirectoryAccessCheck(destPath);
            if (lRet != ResultCode.SUCCESS)
            {
                return lRet;
            }



            lBuf = new StringBuilder(destPath);
            lBuf.Append(((destFileName != null) ? destFileName : targetItem.FileName));
            llDestDicatationFi = lBuf.ToString();

            if (checkExist)
            {
                // Same renaming as in CopyItemFileSet: job1_i.dss with destination job2.dss
                // becomes job2_i.dss.
                String lName = targetItem.InstructionCommentName.Replace(System.IO.Path.GetFileNameWithoutExtension(llDicatationFi), System.IO.Path.GetFileNameWithoutExtension(llDestDicatationFi));
                lBuf = new StringBuilder(destPath);
                lBuf.Append(lName);
                llDestCommentFn = lBuf.ToString();
            }

            if (checkBool1)
            {
                // The work document keeps its own file name: D:\rec\job1.dss.doc goes to
                // destPath\job1.dss.doc even when the dictation is renamed.
                llRealDestVrWorkDocFile_ = Path2.Combine(destPath, System.IO.Path.GetFileName(llFile_));
            }

            llDestMagneticFn = DictationXML.GetManagementFileName(llDestDicatationFi);


            // Authorities are taken on the destination names with an extra argument of 10000 and
            // released in the finally. A member is transferred only when its IsAuthority is true.
            FileAccessAuthority diktationAuth = DSS.DictationLib.FileAccessAuthority.GetAuthority(llDestDicatationFi, 10000);
            FileAccessAuthority commentAuth = DSS.DictationLib.FileAccessAuthority.GetAuthority(checkExist ? llDestCommentFn : null, 10000);
            FileAccessAuthority vrWorkAuth = DSS.DictationLib.FileAccessAuthority.GetAuthority(checkBool1 ? llRealDestVrWorkDocFile_ : null, 10000);

            //ディクテーションは移動し、それ以外のファイルはコピーしてから、
            //成功時にコピー元を削除するために、flagを退避しておく
			Boolean setMove = move;
			// setMove keeps the caller's move for the dictation. On a move, setMove1 to setMove3
			// are forced false, so the comment, work document and management file are copied and
			// their sources are removed only after everything has succeeded. For example, move
			// true gives true, false, false, false.
			Boolean setMove1 = move;
			Boolean setMove2 = move;
			Boolean setMove3 = move;
			if (move)
			{
				setMove1 = false;
				setMove2 = false;
				setMove3 = false;
				setMove = move;
			}

            // These flags record which destination files now exist. They drive both the source
            // deletions on success and the destination cleanup on failure.
            Boolean copyedDicatationFoFlag = false;
            Boolean copyedCommentFoFlag = false;
            Boolean copyedVrWorkDocFoFlag = false;
            Boolean copyedManageFoFlag = false;
            try
            {
                // do { } while (false) gives a block that break can leave early. On every break,
                // lRet holds the code of the step that failed.
                do
                {
                    // ファイル移動（コピー）
                    //ディクテーションファイル移動（コピー）
                    lRet = (diktationAuth.IsAuthority) ? ResultCode.SUCCESS : ResultCode.LOCKED_FILE;
                    if (lRet != ResultCode.SUCCESS)
                    {
                        break;
                    }
                    // deleteOriginal is false, so on a cross-drive move with a callback the
                    // dictation source stays in place until the success path below deletes it.
                    lRet = DSS.FileOperationLib.FileOperationUtilities.CopyFileHelper_Retry(lDicatationFi, llDestDicatationFi, callback, setMove, false);
                    if (lRet == ResultCode.SUCCESS)
                    {
                        Log.Logging.Info(className, "CopyItemFileSet_Retry", string.Format("ディクテーション({0}) のコピー（移動）に成功しました", lDicatationFi.Name));
                        copyedDicatationFoFlag = true;
                    }
                    else
                    {
                        Log.Logging.Error(className, "CopyItemFileSet_Retry", string.Format("ディクテーション({0}) のコピー（移動）に失敗しました", lDicatationFi.Name));
                        break;
                    }
                    //ディクテーションファイル移動（コピー）（ここまで）

                    //インストラクションコメント移動（コピー）
                    if (checkExist)
                    {
                        lRet = (commentAuth.IsAuthority) ? ResultCode.SUCCESS : ResultCode.LOCKED_FILE;
                        if (lRet != ResultCode.SUCCESS)
                        {
                            break;
                        }
                        lRet = DSS.FileOperationLib.FileOperationUtilities.CopyFileHelper_Retry(lCommentFi,
                                                    llDestCommentFn,
                                                    null,
                                                    setMove1,false);
                        if (lRet == ResultCode.SUCCESS)
                        {
                            Log.Logging.Info(className, "CopyItemFileSet_Retry", string.Format("インストラクションコメント({0}) のコピー（移動）に成功しました", lCommentFi.Name));
                            copyedCommentFoFlag = true;
                        }
                        else
                        {
                            Log.Logging.Error(className, "CopyItemFileSet_Retry", string.Format("インストラクションコメント({0}) のコピー（移動）に失敗しました", lCommentFi.Name));
                            break;
                        }
                    }
                    //インストラクションコメント移動（コピー）（ここまで）

                    //音声認識ドキュメント移動（コピー）
                    if (checkBool1)
                    {
                        lRet = (vrWorkAuth.IsAuthority) ? ResultCode.SUCCESS : ResultCode.LOCKED_FILE;
                        if (lRet != ResultCode.SUCCESS)
                        {
                            break;
                        }
                        lRet = DSS.FileOperationLib.FileOperationUtilities.CopyFileHelper_Retry(lMagneticFi,
                                                    llRealDestVrWorkDocFile_,
                                                    null,
                                                    setMove2,false);
                        if (lRet == ResultCode.SUCCESS)
                        {
                            Log.Logging.Info(className, "CopyItemFileSet_Retry", string.Format("音声認識一時ドキュメント({0}) のコピー（移動）に成功しました", lMagneticFi.Name));
                            copyedVrWorkDocFoFlag = true;
                        }
                        else
                        {
                            Log.Logging.Error(className, "CopyItemFileSet_Retry", string.Format("音声認識一時ドキュメント({0}) のコピー（移動）に失敗しました", lMagneticFi.Name));
                            break;
                        }
                    }
                    //音声認識ドキュメント移動（コピー）（ここまで）

                    //管理ファイル移動（コピー）
                    //ディクテーションとの差し替えが成功しないと元に戻せなくなるため、ここで移送する
                    if (checkManage && lManageFi != null)
                    {

                        // The management file has no authority check, and a failed copy does not
                        // break. Because this is the last step, lRet still carries the failure out
                        // of the block and triggers the rollback.
                        lRet = DSS.FileOperationLib.FileOperationUtilities.CopyFileHelper_Retry(lManageFi,
                                                 llDestMagneticFn,
                                                 null,
                                                 setMove3,false);
                        if (lRet == ResultCode.SUCCESS)
                        {
                            Log.Logging.Info(className, "CopyItemFileSet_Retry", string.Format("管理ファイル({0}) のコピー（移動）に成功しました", lManageFi.Name));
                            copyedManageFoFlag = true;
                        }
                        else
                        {
                            Log.Logging.Error(className, "CopyItemFileSet_Retry", string.Format("管理ファイル({0}) のコピー（移動）に失敗しました", lManageFi.Name));
                        }
                    }
                    //管理ファイル移動（コピー）（ここまで）
                } while (false);


                // On a successful move, the sources of the copied members are deleted, each in its
                // own retry loop. File.Delete does nothing for a path that no longer exists, so
                // deleting the dictation is harmless after a same-drive MoveTo.
                if (lRet == ResultCode.SUCCESS)
                {
                    if (move)
                    {
                        Boolean lbRet = false;
                        int lnRetryCount = 0;

                        //失敗時にコピー元ファイルを削除する時はコピー成功していたらという条件式を満たしている
                        do
                        {
                            try
                            {
                                if (copyedCommentFoFlag)
                                {
                                    File.Delete(llCommentFn);
                                }
                                lbRet = false;
                            }
                            catch (System.Exception ex)
                            {
                                Log.Logging.Error(className, "CopyItemFileSet_Retry", "コピー元ファイル(インストラクションコメント)の削除に失敗", ex);
                                lbRet = true;
                                lnRetryCount++;
                                System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                            }
                        } while (lbRet && lnRetryCount < FileOperationUtilities.RETRY_MAX_COUNT);

                        do
                        {
                            try
                            {
                                if (copyedVrWorkDocFoFlag)
                                {
                                    File.Delete(llFile_);
                                }
                                lbRet = false;
                            }
                            catch (System.Exception ex)
                            {
                                Log.Logging.Error(className, "CopyItemFileSet_Retry", "コピー元ファイル(音声認識一時ファイル)の削除に失敗", ex);
                                lbRet = true;
                                lnRetryCount++;
                                System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                            }
                        } while (lbRet && lnRetryCount < FileOperationUtilities.RETRY_MAX_COUNT);

                        lbRet = false;
                        lnRetryCount = 0;
                        do
                        {
                            try
                            {
                                if (copyedManageFoFlag)
                                {
                                    // The management source is deleted only after its copy has
                                    // succeeded, so the item always keeps a management file in at
                                    // least one place.
                                    File.Delete(llMagneticFn);
                                }
                                lbRet = false;
                            }
                            catch (System.Exception ex)
                            {
                                Log.Logging.Error(className, "CopyItemFileSet_Retry", "コピー元ファイル(管理ファイル)の削除に失敗", ex);
                                lbRet = true;
                                lnRetryCount++;
                                System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                            }
                        } while (lbRet && lnRetryCount < FileOperationUtilities.RETRY_MAX_COUNT);

                        lbRet = false;
                        lnRetryCount = 0;
                        do
                        {
                            try
                            {
                                if (copyedDicatationFoFlag)
                                {
                                    File.Delete(llDicatationFi);
                                }
                                lbRet = false;
                                break;
                            }
                            catch (System.Exception ex)
                            {
                                Log.Logging.Error(className, "CopyItemFileSet_Retry", "コピー元ファイル(ディクテーション)の削除に失敗", ex);
                                lbRet = true;
                                lnRetryCount++;
                                System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                            }
                        } while (lbRet && lnRetryCount < FileOperationUtilities.RETRY_MAX_COUNT);
                    }
                }
                else
                {
                    // Rollback path. Destination copies are deleted in the same order they were
                    // made, and only those flagged as done. A dictation whose source is gone after
                    // a move is moved back instead of deleted.
                    Boolean lbRet = false;
                    int lnRetryCount = 0;

                    //失敗時にコピー先ファイルを削除する時はコピー成功していたらという条件式を満たしている
                    do
                    {
                        try
                        {
                            if (copyedCommentFoFlag)
                            {
                                File.Delete(llDestCommentFn);
                            }
                            lbRet = false;
                        }
                        catch (System.Exception ex)
                        {
                            Log.Logging.Error(className, "CopyItemFileSet_Retry", "コピー済みファイル(インストラクションコメント)の削除に失敗", ex);
                            lbRet = true;
                            lnRetryCount++;
                            System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                        }
                    } while (lbRet && lnRetryCount < FileOperationUtilities.RETRY_MAX_COUNT);

                    do
                    {
                        try
                        {
                            if (copyedVrWorkDocFoFlag)
                            {
                                File.Delete(llRealDestVrWorkDocFile_);
                            }
                            lbRet = false;
                        }
                        catch (System.Exception ex)
                        {
                            Log.Logging.Error(className, "CopyItemFileSet_Retry", "コピー済みファイル(音声認識一時ドキュメント)の削除に失敗", ex);
                            lbRet = true;
                            lnRetryCount++;
                            System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                        }
                    } while (lbRet && lnRetryCount < FileOperationUtilities.RETRY_MAX_COUNT);

                    lbRet = false;
                    lnRetryCount = 0;
                    do
                    {
                        try
                        {
                            if (copyedManageFoFlag)
                            {
                                File.Delete(llDestMagneticFn);
                            }
                            lbRet = false;
                        }
                        catch (System.Exception ex)
                        {
                            Log.Logging.Error(className, "CopyItemFileSet_Retry", "コピー済みファイル(管理ファイル)の削除に失敗", ex);
                            lbRet = true;
                            lnRetryCount++;
                            System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                        }
                    } while (lbRet && lnRetryCount < FileOperationUtilities.RETRY_MAX_COUNT);

                    lbRet = false;
                    lnRetryCount = 0;
                    do
                    {
                        try
                        {
                            if (copyedDicatationFoFlag)
                            {
                                // A dictation whose source is still present, as after a copy or a
                                // cross-drive move that kept the original, has its destination
                                // deleted instead of moved back.
                                if (move && !File.Exists(llDicatationFi))
                                {
                                    File.Move(llDestDicatationFi, llDicatationFi);
                                }
                                else
                                {
                                    File.Delete(llDestDicatationFi);
                                }
                            }
                            lbRet = false;
                        }
                        catch (System.Exception ex)
                        {
                            Log.Logging.Error(className, "CopyItemFileSet_Retry", "コピー済みファイル(ディクテーション)の削除に失敗", ex);
                            lbRet = true;
                            lnRetryCount++;
                            System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                        }
                    } while (lbRet && lnRetryCount < FileOperationUtilities.RETRY_MAX_COUNT);
                }

				// The destination management file is updated only after the source deletions, and
				// only when it was actually copied. The rules match CopyItemFileSet, except that
				// VRWorkDoc takes the full destination path and the result of Save is not checked.
				if (lRet == ResultCode.SUCCESS)
				{
					if (copyedManageFoFlag)
					{
                        try
                        {
                            DictationXML dxml = new DictationXML(llDestDicatationFi);
                            dxml.Lock();
                            try
                            {

                            if (dxml.LoadFromManageFile())
                            {
                                //Moveの時はGUIDはそのまま引き継ぐ、Copyの時は新規にする。
                                if (move == false)
                                {
                                    dxml.GUID = System.Guid.NewGuid();
                                }

                                //OriginalLocationをセットする。移動元フォルダがユーザーフォルダの場合にセットするようにした。
                                Folder srcFolder = FileOperation.Instance.Processor.GetFolder(targetItem.FolderPath);
                                Folder dstFolder = FileOperation.Instance.Processor.GetFolder(System.IO.Path.GetDirectoryName(llDestDicatationFi));
                                if (srcFolder != null)
                                {
                                    if (srcFolder.MyFolderType == FolderType.CustomFolder ||
                                        srcFolder.MyFolderType == FolderType.Finished ||
                                        srcFolder.MyFolderType == FolderType.FolderA ||
                                        srcFolder.MyFolderType == FolderType.FolderB ||
                                        srcFolder.MyFolderType == FolderType.FolderC ||
                                        srcFolder.MyFolderType == FolderType.FolderD ||
                                        srcFolder.MyFolderType == FolderType.FolderE ||
                                        srcFolder.MyFolderType == FolderType.FolderF ||
                                        srcFolder.MyFolderType == FolderType.FolderG ||
                                        srcFolder.MyFolderType == FolderType.MyDocument ||
                                        srcFolder.MyFolderType == FolderType.RecordingTray ||
                                        srcFolder.MyFolderType == FolderType.SubFolder ||
                                        srcFolder.MyFolderType == FolderType.TranscriptionistTray)
                                    {
                                        //コピー処理の場合は、置き場所が違うからね。
                                        if (move == false || dstFolder != srcFolder)
                                        {
                                            dxml.OriginalLocation = (String)llDicatationFi.Clone();
                                        }
                                    }
                                }

                                //保管場所（OutBox以外）に移動した場合は、リセットして送信できるようにする。
                                if (IsOutBoxFTP(dstFolder) == false && IsOutBoxMail(dstFolder) == false)
                                {
                                    if (DictationProcess.Sending == dxml.DictationProcess)
                                    {
                                        if (targetItem.RecognitionDone)
                                        {
                                            dxml.DictationProcess = DictationProcess.Recognition;
                                        }
                                        else
                                        {
                                            dxml.DictationProcess = DictationProcess.None;
                                        }
                                        dxml.DictationStatus = DictationStatus.NonInspection;
                                    }
                                }

                                //ファイル名絡みは最後に設定
                                dxml.FolderPath = Path.GetDirectoryName(llDestDicatationFi);
                                dxml.FileName = Path.GetFileName(llDestDicatationFi);
                                dxml.InstructionCommentName = checkExist ? Path.GetFileName(llDestCommentFn) : string.Empty;
                                dxml.VRWorkDoc = checkBool1 ? llRealDestVrWorkDocFile_ : string.Empty;

                                //Copy（別ファイルになる）の時は、リンク先ファイルの情報は消しておく
                                if (move == false)
                                {
                                    dxml.LinkFilePath = String.Empty;
                                }

                                dxml.LastMovedDate = System.DateTime.Now;

                                dxml.ValidateDictationXML("CopyItemFileSet_Retry");
                                dxml.Save(targetItem);
                            }
                            }
                            finally
                            {
                            dxml.Unlock();
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Log.Logging.Error(className, "CopyItemFileSet_Retry", "管理ファイルの更新に失敗", ex);
                            // A failure here makes the result INTERNAL_EXCEPTION, even though
                            // every file is already at its destination.
                            lRet = ResultCode.INTERNAL_EXCEPTION;
                        }
					}
				}
            }
            catch (System.Exception ex)
            {
                Log.Logging.Error(className, "CopyItemFileSet_Retry", "コピー(移動)処理で失敗", ex);
                lRet = ResultCode.INTERNAL_EXCEPTION;
            }
            finally
            {
                // Same short wait as in CopyItemFileSet before the authorities are released.
                Thread.Sleep(FileOperationUtilities.MANAGE_RESEVATION_REMOVE_WAIT);

                diktationAuth.Dispose();
                commentAuth.Dispose();
                vrWorkAuth.Dispose();
            }

            return lRet;

            #endregion

        }

		/// <summary>
		/// ファイルをコピー（移動）する
		/// </summary>
		/// <param name="strPath">コピー元ファイル</param>
		/// <param name="dstPath">コピー先ファイル</param>
		/// <param name="callback">コピーの進捗状況を通知するデリゲート</param>
		/// <param name="move">移動するかどうか</param>
		/// <returns>処理結果</returns>
		internal static ResultCode CopyFileHelper(FileInfo strPath, string dstPath, FileCopyWithProgress.CopyCallback callback, bool move)
		{
			// Without a callback, this is a plain MoveFile or CopyFile. With a callback, a move on
			// the same root is a MoveFile framed by two callback calls. Anything else is a
			// progress copy through FileCopyWithProgress.Copy, followed by deleting the source
			// when the operation is a move.
			ResultCode ret = ResultCode.SUCCESS;
			if (callback == null)
			{
				if (move)
				{
					ret = FileOperationUtilities.MoveFile(strPath, dstPath);
				}
				else
				{
					ret = FileOperationUtilities.CopyFile(strPath, dstPath);
				}
			}
			else
			{
				//ドライブをチェックして、移動時にそちらに切り替える処理をいれる
				bool fSameRoot = false;
				if (move)
				{
					try
					{
						// Roots are compared without regard to case, so c:\ and C:\ match. An
						// exception or an empty root leaves fSameRoot false, which falls back to
						// copy-then-delete.
						string srcPathRoot = Path.GetPathRoot(strPath.FullName);
						string dstPathRoot = Path.GetPathRoot(dstPath);
						//（ネットワークドライブを考慮し、大文字小文字を区別しない）
						if (string.IsNullOrEmpty(srcPathRoot) == false &&
						    string.IsNullOrEmpty(dstPathRoot) == false &&
                            srcPathRoot.ToUpper() == dstPathRoot.ToUpper())
						{
							fSameRoot = true;
						}
					}
					catch (System.Exception ex)
					{
						Log.Logging.Error(className, "CopyFileHelper", string.Empty, ex);
					}
				}
				if (fSameRoot)
				{
					//ドライブが同じで移動なら、ファイルサイズだけは通知する
					long fileSize = strPath.Length;
					callback(0, fileSize);
					ret = FileOperationUtilities.MoveFile(strPath, dstPath);
					if (ret == ResultCode.SUCCESS)
					{
						callback(fileSize, fileSize);
					}
				}
				else //(移動でドライブが異なる || コピー)
				{	
					// Copy takes the destination first and the source second.
					ret = DSS.FileOperationLib.FileCopyWithProgress.Copy(dstPath, strPath.FullName, callback);
					if (ret == ResultCode.SUCCESS)
					{
						if (move)
						{
							//ドライブをまたぐので、成功したら元ファイルを消す。
							try
							{
								// A failed source delete is only logged, so the call still reports
								// SUCCESS with both files present.
								strPath.Attributes = FileAttributes.Normal;
								strPath.Delete();
							}
							catch (System.Exception ex)
							{
								Log.Logging.Error(className, "CopyFileHelper", string.Empty, ex);
							}
						}
					}
				}
			}
			return ret;
		}

        /// <summary>
		/// ファイルをコピー（移動）する
		/// </summary>
		/// <param name="strPath">コピー元ファイル</param>
		/// <param name="dstPath">コピー先ファイル</param>
		/// <param name="callback">コピーの進捗状況を通知するデリゲート</param>
		/// <param name="move">移動するかどうか</param>
		/// <returns>処理結果</returns>
        internal static ResultCode CopyFileHelper_Retry(FileInfo strPath, String dstPath, FileCopyWithProgress.CopyCallback callback, bool move, bool deleteOriginal)
        {
            // Same routing as CopyFileHelper, but with retrying primitives. deleteOriginal decides
            // whether a cross-drive move deletes its source here, with up to 6 attempts, or leaves
            // it to the caller, as CopyItemFileSet_Retry does.
            ResultCode lRet = ResultCode.SUCCESS;
            if (callback == null)
            {
                if (move)
                {
                    lRet = FileOperationUtilities.MoveFile_Retry(strPath, dstPath);
                }
                else
                {
                    lRet = FileOperationUtilities.CopyFile_Retry(strPath, dstPath);
                }
            }
            else
            {
                //ドライブをチェックして、移動時にそちらに切り替える処理をいれる
                bool fSameRoot = false;
                if (move)
                {
                    try
                    {
                        string srcPathRoot = Path.GetPathRoot(strPath.FullName);
                        string dstPathRoot = Path.GetPathRoot(dstPath);
                        //（ネットワークドライブを考慮し、大文字小文字を区別しない）
                        if (string.IsNullOrEmpty(srcPathRoot) == false &&
                            string.IsNullOrEmpty(dstPathRoot) == false &&
                            srcPathRoot.ToUpper() == dstPathRoot.ToUpper())
                        {
                            fSameRoot = true;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Logging.Error(className, "CopyFileHelper_Retry", string.Empty, ex);
                    }
                }
                if (fSameRoot)
                {
                    //ドライブが同じで移動なら、ファイルサイズだけは通知する
                    long fileSize = strPath.Length;
                    callback(0, fileSize);
                    lRet = FileOperationUtilities.MoveFile_Retry(strPath, dstPath);
                    if (lRet == ResultCode.SUCCESS)
                    {
                        callback(fileSize, fileSize);
                    }
                }
                else //(移動でドライブが異なる || コピー)
                {
                    Log.Logging.Info(className, "CopyFileHelper_Retry", "ドライブが異なるため、MoveをCopyに置き換えます");
                    lRet = DSS.FileOperationLib.FileCopyWithProgress.Copy_Retry(dstPath, strPath.FullName, callback);
                    if (lRet == ResultCode.SUCCESS)
                    {
                        if (move)
                        {
                            if (deleteOriginal)
                            {
                                //ドライブをまたぐので、成功したら元ファイルを消す。
                                Boolean lbRet = false;
                                int lnRetryCount = 0;
                                do
                                {
                                    try
                                    {
                                        strPath.Attributes = FileAttributes.Normal;
                                        strPath.Delete();
                                        lbRet = false;
                                        Log.Logging.Info(className, "CopyFileHelper_Retry", "元ファイルの削除に成功しました");
                                    }
                                    catch (System.Exception ex)
                                    {
                                        Log.Logging.Error(className, "CopyFileHelper_Retry", string.Empty, ex);
                                        lbRet = true;
                                        lnRetryCount++;
                                        System.Threading.Thread.Sleep(FileOperationUtilities.RETRY_WAIT_TIME);
                                    }
                                } while (lbRet && lnRetryCount < FileOperationUtilities.RETRY_MAX_COUNT);
                            }
                        }
                    }
                }
            }
            return lRet;
        }
		
		/// <summary>
		/// ファイルの存在しない要素をコレクションから削除
		/// </summary>
		/// <param name="ItemArray">チェック・削除するワークアイテムコレクション</param>
		internal static void RemoveInvalidItem(ref List<WorkItemProperties> ItemArray)
		{
			// Drops items whose FolderPath and FileName no longer name an existing file. The
			// removals are gathered first and applied afterwards, because removing from a List
			// while a foreach runs over it throws. A null list throws at Count.
			if (ItemArray.Count == 0)
			{
				return;
			}
			List<WorkItemProperties> removeItemAry = new List<WorkItemProperties>();
			foreach (WorkItemProperties wip in ItemArray)
			{
				if (!File.Exists(Path2.Combine(wip.FolderPath, wip.FileName)))
				{
					removeItemAry.Add(wip);
				}
			}
			foreach (WorkItemProperties removeWip in removeItemAry)
			{
				ItemArray.Remove(removeWip);
			}
		}

		/// <summary>
		/// ドライブキャッシュのフラッシュ
		/// </summary>
		/// <param name="pathRoot">フラッシュを行うドライブ</param>
		/// <returns>処理結果</returns>
		internal static ResultCode DeviceFlush(string pathRoot)
		{
			ResultCode ret = ResultCode.SUCCESS;
			// Delegates to the processor. Without a FileOperation instance or processor it does
			// nothing and reports SUCCESS, so callers can flush without checking.
			if (FileOperation.Instance != null && FileOperation.Instance.Processor != null)
			{
				ret = FileOperation.Instance.Processor.DeviceFlush(pathRoot);
			}
			return ret;
		}

		/// <summary>
		/// 重複したファイルに対する解決策を見つける処理
		/// </summary>
		/// <param name="targetFilePath">対象ファイル</param>
		/// <param name="retFilePath">解決したファイルパス</param>
		/// <param name="allowCancel">キャンセル可能かどうか</param>
		/// <returns>ファイルの操作</returns>
		internal static ResolveFileAction GetResolveFileName(string targetFilePath, out string retFilePath, bool allowCancel)
		{
			// retFilePath starts as the target, so with no conflict the caller gets its own path
			// back together with None.
			retFilePath = targetFilePath;
			ResolveFileAction action = ResolveFileAction.None;
			if(File.Exists(targetFilePath))
			{
				OptionManagement.CfgWfGeneral optionGeneral = null;
				// The ResolveFilename option chooses the handling. Automatic renames without
				// asking and Manual shows PromptFileRenameOverwite. Any other value, or an option
				// that cannot be read, falls back to Cancel when allowCancel is set and to None
				// otherwise.
				OptionManagement.Return ret = ((OptionManagement.IOptionManager)FileOperation.Instance.Processor.MyOptionmanager).GetCfgWfGeneral(out optionGeneral);
				if(ret == OptionManagement.Return.NORMAL && optionGeneral != null)
				{
					if(optionGeneral.uiResolveFilename == (uint)FileOperationOptions.ResolveFileName.Automatic)
					{
						action = ResolveFileAction.Rename;
					}
					else if(optionGeneral.uiResolveFilename == (uint)FileOperationOptions.ResolveFileName.Manual)
					{
						PromptFileRenameOverwite prompt = new PromptFileRenameOverwite(Path.GetFileName(targetFilePath), allowCancel);
						// ShowDialog blocks until the user closes the prompt, so this method must
						// run on a thread that can show UI.
						prompt.ShowDialog();
						if(prompt.SelectedAction == PromptFileRenameOverwite.SelectAction.Rename)
						{
							action = ResolveFileAction.Rename;
						}
						else if(prompt.SelectedAction == PromptFileRenameOverwite.SelectAction.Overwrite)
						{
							action = ResolveFileAction.Overwrite;
						}
						else if(prompt.SelectedAction == PromptFileRenameOverwite.SelectAction.Cancel)
						{
							// Only an explicit Cancel in the dialog clears retFilePath. The
							// fallback Cancel cases keep the original path.
							retFilePath = string.Empty;
							action = ResolveFileAction.Cancel;
						}
						else
						{
							if(allowCancel)
							{
								action = ResolveFileAction.Cancel;
							}
							else
							{
								action = ResolveFileAction.None;
							}
						}
					}
					else
					{
						if(allowCancel)
						{
							action = ResolveFileAction.Cancel;
						}
						else
						{
							action = ResolveFileAction.None;
						}
					}
				}
				else
				{
					if(allowCancel)
					{
						action = ResolveFileAction.Cancel;
					}
					else
					{
						action = ResolveFileAction.None;
					}
				}
			}
			if(action.Equals(ResolveFileAction.Rename))
			{
				string renameNewFileName = string.Empty;
				// A rename asks FilenameGenerater for a sequential name based on the target. If
				// that fails, the action drops to Cancel or None depending on allowCancel, and
				// retFilePath stays the original path.
				ResultCode ret = FilenameGenerater.GetSequentialName(out renameNewFileName, targetFilePath);
				if(ret == ResultCode.SUCCESS)
				{
					retFilePath = renameNewFileName;
				}
				else
				{
					if(allowCancel)
					{
						action = ResolveFileAction.Cancel;
					}
					else
					{
						action = ResolveFileAction.None;
					}
				}
			}
			return action;
		}

        /// <summary>
        /// 新しいジョブ番号を割当て、ファイルを書き換える
        /// </summary>
        /// <param name="workItem"></param>
        /// <param name="jobNumber"></param>
        /// <returns></returns>
        internal static ResultCode SetNewJobNumber(WorkItemProperties workItem, bool saveManage, bool saveHeader)
        {
            // Only dictations get job numbers, so every other kind returns INVALID_OBJECT. The
            // number from JobNumber.GetNewNumber is applied through UpdateJobNumber, whose
            // saveManage and saveHeader flags choose which files are rewritten.
            if (workItem == null || workItem.ObjectKind != WorkItemKind.Dictation)
            {
                return ResultCode.INVALID_OBJECT;
            }
            int newJobNumber = 0;
            JobNumber.GetNewNumber(out newJobNumber);
            return UpdateJobNumber(workItem, newJobNumber, saveManage, saveHeader);
        }

        /// <summary>
        /// ジョブ番号を変更し、ファイルを書き換える
        /// </summary>
        /// <param name="workItem"></param>
        /// <param name="jobNumber"></param>
        /// <returns></returns>
        internal static ResultCode UpdateJobNumber(WorkItemProperties workItem, int jobNumber, bool saveManage, bool saveHeader)
        {
            if (workItem == null)
            {
                return ResultCode.INVALID_OBJECT;
            }
            ResultCode ret = ResultCode.SUCCESS;
            // The in-memory item is updated first and stays updated even when a file write fails.
            // Each write failure only sets FAILURE, and the header write still runs after a failed
            // management write.
            workItem.JobNumber = jobNumber;

            if (saveManage)
            {
                try
                {
                    DictationXML dxml = new DictationXML(workItem.FilePath, workItem.ObjectKind);
                    dxml.Lock();
                    try
                    {
                    if (dxml.LoadFromManageFile())
                    {
                        dxml.JobNumber = workItem.JobNumber;
                        dxml.ValidateDictationXML("UpdateJobNumber");
                        dxml.Save(workItem);
                    }
                    }
                    finally
                    {
                    dxml.Unlock();
                    }
                }
                catch (System.Exception ex)
                {
                    ret = ResultCode.FAILURE;
                }
            }

            if (saveHeader)
            {
                try
                {
                    // The header control is disposed of by the using block. The instruction
                    // comment is synced right after the job number is set on the header.
                    using (DssHeaderControl header = DssHeaderControl.GetHeaderControl(workItem.FilePath, false))
                    {
                        if (header != null)
                        {
                            header.JobNumber = jobNumber;
                            // 指示コメントも同期させます
                            FileOperationProcessor.SyncHeaderToInstructionComment(workItem);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    ret = ResultCode.FAILURE;
                }
            }

            return ret;
        }
        
        /// <summary>
        /// ファイルから、ファイル属性を取得する（アンチウィルス対策の遅延（10秒）を受けて、File.GetAttributes()が失敗することがあるため）
        /// </summary>
        /// <param name="filePath">ファイルのパス</param>
        /// <param name="fileAttributes">取得したファイル属性</param>
        /// <returns>取得した場合はtrue、取得しなかった場合はfalse</returns>
        internal static bool GetFileFileAttributes(string filePath, out System.IO.FileAttributes fileAttributes)
        {
            // Returns Normal with false for an empty path or a missing file. Otherwise
            // GetAttributes is retried up to 6 times, 500 ms apart. If every attempt fails,
            // fileAttributes keeps Normal and false is returned, so callers must check the result
            // before trusting the value.
            fileAttributes = System.IO.FileAttributes.Normal;

            bool result = false;

            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return false;
            }

            bool f = false;
            int i = 0;
            do
            {
                try
                {
                    fileAttributes = System.IO.File.GetAttributes(filePath);
                    f = false;
                }
                catch (System.Exception ex)
                {
                    Log.Logging.Warn(className, "GetFileFileAttributes", "リトライします", ex);
                    f = true;
                    i++;
                    System.Threading.Thread.Sleep(RETRY_WAIT_TIME);
                }

            } while (f && i < RETRY_MAX_COUNT);

            if (f)
            {
                Log.Logging.Error(className, "GetFileFileAttributes", "失敗");
            }
            else
            {
                result = true;
            }

            return result;
        }


        /// <summary>
        /// ファイルから、属性の読み取り専用属性を取り除く
        /// </summary>
        /// <param name="filePath">パス</param>
        /// <returns>属性を取り除いた場合はtrue、取り除かなかった場合はfalse</returns>
        internal static bool RemoveReadOnlyAttribute(string filePath)
        {
            // Each attempt reads, changes and writes the attributes, so a retry reads them again.
            // ReadOnly|Hidden becomes Hidden. A file already without ReadOnly is written back
            // unchanged and still returns true.
            bool result = false;

            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return false;
            }

            bool f = false;
            int i = 0;
            do
            {
                try
                {
                    System.IO.FileAttributes attr = System.IO.File.GetAttributes(filePath);
                    attr = attr & ~FileAttributes.ReadOnly;
                    System.IO.File.SetAttributes(filePath, attr);
                    f = false;
                }
                catch (System.Exception ex)
                {
                    Log.Logging.Warn(className, "RemoveReadOnlyAttribute", "リトライします", ex);
                    f = true;
                    i++;
                    System.Threading.Thread.Sleep(RETRY_WAIT_TIME);
                }

            } while (f && i < RETRY_MAX_COUNT);

            if (f)
            {
                Log.Logging.Error(className, "RemoveReadOnlyAttribute", "失敗");
            }
            else
            {
                result = true;
            }

            return result;
        }


        /// <summary>
        /// ファイルに、属性の読み取り専用属性を追加する
        /// </summary>
        /// <param name="filePath">パス</param>
        /// <returns>属性を追加した場合はtrue、追加しなかった場合はfalse</returns>
        internal static bool AddReadOnlyAttribute(string filePath)
        {
            // Sets ReadOnly and keeps the other flags, so Archive becomes Archive|ReadOnly. An
            // empty or missing path returns false without any retry.
            bool result = false;

            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return false;
            }

            bool f = false;
            int i = 0;
            do
            {
                try
                {
                    System.IO.FileAttributes attr = System.IO.File.GetAttributes(filePath);
                    attr = attr | FileAttributes.ReadOnly;
                    System.IO.File.SetAttributes(filePath, attr);
                    f = false;
                }
                catch (System.Exception ex)
                {
                    Log.Logging.Warn(className, "AddReadOnlyAttribute", "リトライします", ex);
                    f = true;
                    i++;
                    System.Threading.Thread.Sleep(RETRY_WAIT_TIME);
                }

            } while (f && i < RETRY_MAX_COUNT);

            if (f)
            {
                Log.Logging.Error(className, "AddReadOnlyAttribute", "失敗");
            }
            else
            {
                result = true;
            }

            return result;
        }

		/// <summary>
		/// サブフォルダの一つ上の親を取得する
		/// </summary>
		/// <param name="subFolder">サブフォルダ</param>
		/// <param name="permissionCustom">ユーザーフォルダ管理権限の有無</param>
		/// <returns>結果のサブフォルダの親</returns>
		internal static Folder GetSubfoldersParent(Folder subFolder, bool permissionCustom)
		{
			// パラメータがnullなら、nullを戻す
			if (subFolder == null)
			{
				return null;
			}

			// パラメータの親がnullなら、nullを戻す
			if (subFolder.ParentFolder == null)
			{
				return null;
			}

			// パラメータにユーザーフォルダ管理権限がある場合は、タイプがユーザーフォルダであっても親を戻す
			if (permissionCustom == true)
			{
				// With the custom-folder permission, only SubFolder parents are skipped. Without
				// it, CustomFolder parents are skipped as well. For example, a SubFolder under a
				// CustomFolder under Finished gives the CustomFolder with the permission and
				// Finished without it.
				if (subFolder.ParentFolder.MyFolderType != FolderType.SubFolder)
				{
					return subFolder.ParentFolder;
				}
			}
			// ない場合は、タイプがユーザーフォルダであれば親を戻す
			else
			{
				if (subFolder.ParentFolder.MyFolderType != FolderType.SubFolder &&
					subFolder.ParentFolder.MyFolderType != FolderType.CustomFolder)
				{
					return subFolder.ParentFolder;
				}
			}

			// タイプがユーザーフォルダの場合は、さらに親を辿る
			return GetSubfoldersParent(subFolder.ParentFolder, permissionCustom);
		}

		/// <summary>
		/// 半角英数字だけに正規化する。
		/// </summary>
		/// <param name="targetString">対象文字列</param>
		/// <param name="NGChars">行列に含まれる文字を省く</param>
		/// <param name="count">文字列の長さ</param>
		/// <returns>結果の文字列</returns>
		internal static string RegulateSingleByteString(string targetString, string NGChars, int count)
		{
			// No width conversion happens here. Every character listed in NGChars is removed
			// wherever it occurs, and the result is then cut to count characters: "AB-12" with
			// NGChars "-" and count 3 gives "AB1". Null or empty input gives an empty string.
			string result = targetString;

			// ターゲットの文字列がnullの場合
			if (targetString == null || targetString == "")
			{
				return "";
			}

			// NG文字が指定されている場合
			if(NGChars != null && NGChars != "")
			{
				for (int i = 0; i < NGChars.Length; i++)
				{
					result = result.Replace(NGChars[i].ToString(), "");
				}
			}

			// 数の指定がある場合は、最大数で抜く
			if (count < result.Length)
			{
				// Runs only when count is below the length. A negative count would reach Substring
				// and throw.
				result = result.Substring(0, count);
			}

			return result;
		}

		/// <summary>
		/// 設定値からDSSのメールアドレスリストに変換する
		/// </summary>
		/// <param name="arrMailAddress">設定値のメールアドレス</param>
		/// <param name="objEmailAddressList">DSSのメールアドレス</param>
		internal static void ConvertEMailAddressFromOption(ArrayList arrMailAddress, out EMailAddressList objEmailAddressList)
		{
			// Builds one EMailAddress per entry and copies only non-empty strings, so unset fields
			// keep the new object's defaults. The notes id goes through TryParse, so text that is
			// not a uint becomes 0. The entry id is decoded from Base64, which throws
			// FormatException on bad text and ends the whole conversion.
			objEmailAddressList = new EMailAddressList();
			EMailAddress objAddress = null;
			foreach (CfgWfMailAddressInfo objAddressInfo in arrMailAddress)
			{
				objAddress = new EMailAddress();

				if (!string.IsNullOrEmpty(objAddressInfo.strName))
				{
					objAddress.DispName = objAddressInfo.strName;
				}
				if (!string.IsNullOrEmpty(objAddressInfo.strEmailAddress))
				{
					objAddress.Address = objAddressInfo.strEmailAddress;
				}
				if (!string.IsNullOrEmpty(objAddressInfo.strNotesAddressBook))
				{
					objAddress.AddressPath = objAddressInfo.strNotesAddressBook;
				}
				if (!string.IsNullOrEmpty(objAddressInfo.strNotesId))
				{
					uint uiNotesId = 0;
					UInt32.TryParse(objAddressInfo.strNotesId, out uiNotesId);
					objAddress.ID = uiNotesId;
				}
				if (!string.IsNullOrEmpty(objAddressInfo.strEntryId))
				{
					objAddress.EntryID = System.Convert.FromBase64String(objAddressInfo.strEntryId);
				}
				if (!string.IsNullOrEmpty(objAddressInfo.strType))
				{
					objAddress.AddressType = objAddressInfo.strType;
				}
				objAddress.ProfileID = objAddressInfo.uiProfile;
				objEmailAddressList.Add(objAddress);
			}
		}

		/// <summary>
		/// DSSのメールアドレスリストから設定値に変換する
		/// </summary>
		/// <param name="objEMailAddressList">DSSのメールアドレス</param>
		/// <param name="mailAddress">設定値のメールアドレス</param>
		internal static void ConvertEMailAddressFromFolderReference(EMailAddressList objEMailAddressList, out ArrayList arrMailAddress)
		{
			// Reverse of ConvertEMailAddressFromOption. The numeric id is stored as decimal text,
			// so 0 becomes "0". The entry id bytes are Base64-encoded only when present, so a
			// round trip keeps both values.
			arrMailAddress = new ArrayList();
			CfgWfMailAddressInfo objAddress = null;
			foreach (EMailAddress objEMail in objEMailAddressList)
			{
				objAddress = new CfgWfMailAddressInfo();
				if (!string.IsNullOrEmpty(objEMail.DispName))
				{
					objAddress.strName = objEMail.DispName;
				}
				if (!string.IsNullOrEmpty(objEMail.Address))
				{
					objAddress.strEmailAddress = objEMail.Address;
				}
				if (!string.IsNullOrEmpty(objEMail.AddressPath))
				{
					objAddress.strNotesAddressBook = objEMail.AddressPath;
				}
				if (!string.IsNullOrEmpty(objEMail.ID.ToString()))
				{
					objAddress.strNotesId = objEMail.ID.ToString();
				}
				if (objEMail.EntryID != null)
				{
					objAddress.strEntryId = System.Convert.ToBase64String(objEMail.EntryID);
				}
				if (!string.IsNullOrEmpty(objEMail.AddressType))
				{
					objAddress.strType = objEMail.AddressType;
				}
				objAddress.uiProfile = objEMail.ProfileID;
				arrMailAddress.Add(objAddress);
			}
		}

		/// <summary>
		/// 設定値同士のリストを比べる
		/// </summary>
		/// <param name="listA">リストA</param>
		/// <param name="listB">リストB</param>
		/// <returns>処理結果</returns>
		internal static bool CompareMailAddressList(ArrayList listA, ArrayList listB)
		{
			// Two lists are equal only when both are null, or when they have the same length and
			// equal entries at each position. Order matters, so the same addresses in another
			// order compare unequal. An entry that is not a CfgWfMailAddressInfo becomes null
			// through as.
			if (listA == null && listB == null)
				return true;

			if (listA == null && listB != null)
				return false;

			if (listA != null && listB == null)
				return false;

			if (listA.Count != listB.Count)
				return false;

			int count = listA.Count;
			for (int i = 0; i < count; i++)
			{
				CfgWfMailAddressInfo addressInfoA = listA[i] as CfgWfMailAddressInfo;
				CfgWfMailAddressInfo addressInfoB = listB[i] as CfgWfMailAddressInfo;
				if (!CompareMailAddress(addressInfoA, addressInfoB))
					return false;
			}

			return true;
		}

		/// <summary>
		/// 設定値同士を比べる
		/// </summary>
		/// <param name="addressInfoA">設定値A</param>
		/// <param name="addressInfoB">設定値B</param>
		/// <returns>処理結果</returns>
		internal static bool CompareMailAddress(CfgWfMailAddressInfo addressInfoA, CfgWfMailAddressInfo addressInfoB)
		{
			// Compares field by field with string ==, so the comparison is case-sensitive, a null
			// field equals only another null field, and empty differs from null.
			if (addressInfoA == null && addressInfoB == null)
				return true;

			if (addressInfoA == null && addressInfoB != null)
				return false;

			if (addressInfoA != null && addressInfoB == null)
				return false;

			if (addressInfoA.strEmailAddress != addressInfoB.strEmailAddress)
				return false;
			if (addressInfoA.strEntryId != addressInfoB.strEntryId)
				return false;
			if (addressInfoA.strName != addressInfoB.strName)
				return false;
			if (addressInfoA.strNotesAddressBook != addressInfoB.strNotesAddressBook)
				return false;
			if (addressInfoA.strNotesId != addressInfoB.strNotesId)
				return false;
			if (addressInfoA.strType != addressInfoB.strType)
				return false;
			if (addressInfoA.uiProfile != addressInfoB.uiProfile)
				return false;

			return true;
		}

		/// <summary>
		/// 設定値からDSSのFTPプロファイルリストに変換する
		/// </summary>
		/// <param name="arrFTPProfile">設定値のFTPプロファイル</param>
		/// <param name="objFTPProfileList">DSSのFTPプロファイル</param>
		internal static void ConvertFTPProfileFromOption(ArrayList arrFTPProfile, out FTPProfileList objFTPProfileList, OptionManagement.OptionManager objMyOptionManager)
		{
			// Looks up each entry's profile id in the option manager and leaves out entries whose
			// profile is not found, so the result can be shorter than the input.
			objFTPProfileList = new FTPProfileList();
			FTPProfile objFTPProfile = null;
			OptionManagement.CfgMfFTPProfile objCfgMfFTPProfile;
			foreach (OptionManagement.CfgWfFTPInfo objFTPInfo in arrFTPProfile)
			{
				objFTPProfile = new FTPProfile();
				objFTPProfile.ID = objFTPInfo.uiProfile;
				((OptionManagement.IOptionManager)objMyOptionManager).GetCfgMfFTPProfile(objFTPInfo.uiProfile, out objCfgMfFTPProfile);

				if (objCfgMfFTPProfile != null)
				{
					objFTPProfile.Name = objCfgMfFTPProfile.strProfileName;
					objFTPProfileList.Add(objFTPProfile);
				}
			}
		}

		/// <summary>
		/// DSSのFTPプロファイルリストから設定値に変換する
		/// </summary>
		/// <param name="objFTPProfileList">DSSのFTPプロファイル</param>
		/// <param name="arrFTPProfile">設定値のFTPプロファイル</param>
		internal static void ConvertFTPProfileFromFolderReference(FTPProfileList objFTPProfileList, out ArrayList arrFTPProfile, OptionManagement.OptionManager objMyOptionManager)
		{
			// The reverse mapping also fetches the profile's server address. Entries whose profile
			// is unknown are dropped here too.
			arrFTPProfile = new ArrayList();
			OptionManagement.CfgWfFTPInfo objFTPInfo = null;
			OptionManagement.CfgMfFTPProfile objCfgMfFTPProfile;
			foreach (FTPProfile objFTPProfile in objFTPProfileList)
			{
				objFTPInfo = new OptionManagement.CfgWfFTPInfo();
				objFTPInfo.uiProfile = objFTPProfile.ID;
				((OptionManagement.IOptionManager)objMyOptionManager).GetCfgMfFTPProfile(objFTPProfile.ID, out objCfgMfFTPProfile);

				if (objCfgMfFTPProfile != null)
				{
					objFTPInfo.strName = objCfgMfFTPProfile.strProfileName;
					objFTPInfo.strAddress = objCfgMfFTPProfile.strServerInformationAddress;
					arrFTPProfile.Add(objFTPInfo);
				}
			}
		}

		/// <summary>
		/// 設定値同士のリストを比べる
		/// </summary>
		/// <param name="listA">リストA</param>
		/// <param name="listB">リストB</param>
		/// <returns>処理結果</returns>
		internal static bool CompareFTPInfoList(ArrayList listA, ArrayList listB)
		{
			// Compares position by position through CompareFTPInfo. A null list on either side, or
			// a difference in count, gives false.
			if (listA == null && listB == null)
				return false;

			if (listA == null && listB != null)
				return false;

			if (listA != null && listB == null)
				return false;

			if (listA.Count != listB.Count)
				return false;

			int count = listA.Count;
			for (int i = 0; i < count; i++)
			{
				OptionManagement.CfgWfFTPInfo ftpInfoA = listA[i] as OptionManagement.CfgWfFTPInfo;
				OptionManagement.CfgWfFTPInfo ftpInfoB = listB[i] as OptionManagement.CfgWfFTPInfo;
				if (!CompareFTPInfo(ftpInfoA, ftpInfoB))
					return false;
			}

			return true;
		}

		/// <summary>
		/// 設定値同士を比べる
		/// </summary>
		/// <param name="ftpInfoA">設定値A</param>
		/// <param name="ftpInfoB">設定値B</param>
		/// <returns>処理結果</returns>
		internal static bool CompareFTPInfo(OptionManagement.CfgWfFTPInfo ftpInfoA, OptionManagement.CfgWfFTPInfo ftpInfoB)
		{
			// Compares the address, name and profile id. The string comparisons are
			// case-sensitive.
			if (ftpInfoA == null && ftpInfoB == null)
				return true;

			if (ftpInfoA == null && ftpInfoB != null)
				return false;

			if (ftpInfoA != null && ftpInfoB == null)
				return false;

			if (ftpInfoA.strAddress != ftpInfoB.strAddress)
				return false;
			if (ftpInfoA.strName != ftpInfoB.strName)
				return false;
			if (ftpInfoA.uiProfile != ftpInfoB.uiProfile)
				return false;

			return true;
		}

		/// <summary>
		/// 送信予約ファイル情報を変更する関数
		/// <param name="dictationRef">ディクテーションファイル参照</param>
		/// <param name="outfolder">保管場所フォルダ</param>
		/// <returns>正否</returns>
		/// </summary>
		internal static ResultCode ChangeSendReservationInfo(WorkItemProperties dictationRef, Folder outfolder, String fileName, bool existFile)
		{
			// Marks an item as queued for sending in the outbox folder. If the outbox has no
			// management file for fileName, one is first created from dictationRef. The file is
			// then loaded under Lock, the reservation gets its source folder and the current time,
			// and the process and status become Sending with a history entry. The result is saved
			// and reported to the folder. The lock is released in the finally.
			if (dictationRef == null || outfolder == null)
			{
				Log.Logging.Error(className, "ChangeSendReservationInfo", ResultCode.INVALID_OBJECT.ToString());
				return ResultCode.INVALID_OBJECT;
			}
			Log.Logging.Info(className, "ChangeSendReservationInfo",
				Log.Logging.Args(dictationRef.FileName, outfolder.TargetPath, fileName));

			// An empty fileName falls back to the item's own file name.
			if (String.IsNullOrEmpty(fileName))
			{
				fileName = dictationRef.FileName;
			}
			string manageFileName = Path2.Combine(outfolder.TargetPath, DictationXML.GetManagementFileName(fileName));
			if (!File.Exists(manageFileName))
			{
				DictationXML manage = new DictationXML(Path2.Combine(outfolder.TargetPath, fileName),dictationRef.ObjectKind);
				manage.SaveAllLocked(dictationRef);
				Log.Logging.Info(className, "ChangeSendReservationInfo", "Manage File Created as " + manageFileName);
			}

			DictationXML manageFileUpdate = null;
			ResultCode retCode = ResultCode.INTERNAL_EXCEPTION;
            try
            {
                String manageFileName00 = Path2.Combine(outfolder.TargetPath, fileName);
                manageFileUpdate = new DictationXML(manageFileName00);
                manageFileUpdate.Lock();
                manageFileUpdate.LoadFromManageFile();
                dictationRef.SendReservationInfo.SourceFolderPath = dictationRef.FolderPath;
                dictationRef.SendReservationInfo.DelivDate = System.DateTime.Now;
                manageFileUpdate.SendReservationInfo = dictationRef.SendReservationInfo;
                manageFileUpdate.FolderPath = outfolder.TargetPath;

                //このdictationRef.Historyは指示コメント情報が怪しそうだけど、、、ファイルが見つからなかった場合は使用されないはずだから見逃してもいいっしょ(メール／インターネット送信行動を起こすタイミングでmanagefileにはhisotryが保存されているはず)
                dictationRef.EditHistory = manageFileUpdate.EditHistory;
                // history true appends an entry. saveManageInfo false keeps this call from writing
                // the management file beside the item's own path, because the outbox copy is saved
                // below.
                ChangeDictationProcessStatus(dictationRef, DictationProcess.Sending, DictationStatus.Sending, true, false);

                manageFileUpdate.DictationProcess = dictationRef.DictationProcess;
                manageFileUpdate.DictationStatus = dictationRef.DictationStatus;

                // 現状 dictationRef.EditHistory == manageFileUpdate.EditHistory のため、以下の処理は意味がないが、念の為残して置きます
                manageFileUpdate.EditHistory = dictationRef.EditHistory;

                if (manageFileUpdate.RebuildManagefile == ManageFile_RebuildFailure.Flag)
                {
                    manageFileUpdate.RebuildManagefile = ManageFile_RebuildFailure.FlagNotCleanManageFile;
                }
                manageFileUpdate.ValidateDictationXML("ChangeSendReservationInfo");
                if (manageFileUpdate.Save())
                {
                    WorkItemProperties resultItem = null;
                    manageFileUpdate.LoadFromManageFile(out resultItem);
                    // If the names match, ignoring case, and the file was already present, the
                    // folder already lists the item, so the entry is changed in place. Otherwise
                    // it is added.
                    if (fileName.ToUpper().CompareTo(dictationRef.FileName.ToUpper()) == 0 && existFile != false) //ファイル名が同じ＆そのファイルが移動先に存在するなら
                    {
                        outfolder.ChangeItem(resultItem, Folder.EventType.Innner);
                    }
                    else
                    {
                        outfolder.AddItem(resultItem, Folder.EventType.Innner);
                    }
                    retCode = ResultCode.SUCCESS;
                }
            }
            catch (System.Exception ex)
            {
                Log.Logging.Error(className, "ChangeSendReservationInfo", String.Empty, ex);
            }
			finally
			{
				if (manageFileUpdate != null)
				{
					manageFileUpdate.Unlock();
				}
			}
            Log.Logging.FailedError(retCode, className, "ChangeSendReservationInfo", retCode.ToString());
			return retCode;
		}


		/// <summary>
        /// DictationProcessまたはDictationStatusを変更する。
		/// </summary>
		/// <param name="targetItem">処理対象アイテム</param>
		/// <param name="process">プロセスの値</param>
		/// <param name="status">ステータスの値</param>
		/// <param name="history">ファイルの状態をヒストリーに記録するか否か</param>
		/// <returns>処理結果</returns>
		internal static ResultCode ChangeDictationProcessStatus(WorkItemProperties targetItem, DictationProcess process, DictationStatus status, bool history, bool saveManageInfo)
		{
			// Applies a new process and status to the item, to the audio header when one can be
			// opened, and optionally to the management file, then flushes the device. If the pair
			// is unchanged, the method returns SUCCESS at once with no history entry and no
			// writes.
			if (targetItem == null)
			{
				Log.Logging.Error(className, "ChangeDictationProcessStatus", ResultCode.INVALID_OBJECT.ToString());
				return ResultCode.INVALID_OBJECT;
			}
			Log.Logging.Info(className, "ChangeDictationProcessStatus",
				Log.Logging.Args(targetItem.FileName, process, status, history, saveManageInfo));

			if (targetItem.DictationProcess == process && targetItem.DictationStatus == status)
			{
				return ResultCode.SUCCESS;
			}

			ResultCode ret = ResultCode.SUCCESS;

			if (history)
			{
				if (targetItem.EditHistory == null)
				{
					targetItem.EditHistory = new Queue<EditJobHistory>();
				}
                if (targetItem.DictationProcess != process || targetItem.DictationStatus != status)
                {
                    EditJobHistory editHistory = new EditJobHistory();
                    editHistory.Category = EditJobHistory.HistoryKind.System;
                    editHistory.Kind = EditJobHistory.JobKind.DictationProcess;
                    editHistory.EditDate = System.DateTime.Now;
                    // The editor is recorded as the local machine name and user name.
                    editHistory.Editor = new UserInfo(Environment.MachineName, Environment.UserName);
                    editHistory.AdditionalValue = "";
                    editHistory.OriginalValue = DictationXML.GetProcessStatusHistoryValueStringToDisplayString(targetItem.DictationProcess, targetItem.DictationStatus);
                    editHistory.AfterValue = DictationXML.GetProcessStatusHistoryValueStringToDisplayString(process, status);
                    targetItem.EditHistory.Enqueue(editHistory);
                }
			}

			DssHeaderControl headerControl = DssHeaderControl.GetHeaderControl(targetItem.FilePath, false);
			if (headerControl != null)
			{
				DssProcessWord targetProcessWord;
				DssStatusWord targetStatusWord;
				// The header gets its words from the reverse ConvertDictationProcessStatus
				// overload, whose mapping depends on the R4-compatibility setting.
				ConvertDictationProcessStatus(process, status, out targetProcessWord, out targetStatusWord);

				headerControl.ProcessWord = targetProcessWord;
				headerControl.StatusWord = targetStatusWord;
				// 指示コメントも同期させます
				FileOperationProcessor.SyncHeaderToInstructionComment(targetItem);
				headerControl.Dispose();
			}

			// Flag is downgraded to FlagNotCleanManageFile whenever the process changes or the new
			// process is anything other than None. Only a status change that keeps the process at
			// None leaves the flag alone.
			if (process != targetItem.DictationProcess || process != DictationProcess.None)
			{
				if (targetItem.RebuildManagefile == ManageFile_RebuildFailure.Flag)
				{
					targetItem.RebuildManagefile = ManageFile_RebuildFailure.FlagNotCleanManageFile;
				}
			}

			targetItem.DictationProcess = process;
			targetItem.DictationStatus = status;

			if (saveManageInfo)
			{
				DictationXML dxml = new DictationXML(targetItem.FilePath, targetItem.ObjectKind);
				dxml.Lock();
				try
				{
				if (dxml.LoadFromManageFile())
				{
					// Applies the same rebuild rule to the loaded management file, this time
					// against its stored process.
					if (dxml.DictationProcess != targetItem.DictationProcess ||
                        targetItem.DictationProcess != DictationProcess.None)
					{
						if (dxml.RebuildManagefile == ManageFile_RebuildFailure.Flag)
						{
							dxml.RebuildManagefile = ManageFile_RebuildFailure.FlagNotCleanManageFile;
						}
					}
					dxml.DictationProcess = targetItem.DictationProcess;
					dxml.DictationStatus = targetItem.DictationStatus;
					dxml.EditHistory = targetItem.EditHistory;
					dxml.ValidateDictationXML("ChangeDictationProcessStatus");
					dxml.Save(targetItem);
				}
				else
				{
					// If the management file cannot be loaded, the result is LOCKED_FILE, while
					// the item and the header keep the new values.
					ret = ResultCode.LOCKED_FILE;
				}
				}
				finally
				{
				dxml.Unlock();
				}
			}

			// キャッシュをフラッシュ
			if (FileOperation.Instance != null && FileOperation.Instance.Processor != null)
			{
				FileOperation.Instance.Processor.DeviceFlush(targetItem);
			}
			return ret;
		}

        /// <summary>
		/// ディクテーションファイルの保管場所がダウンロードトレイかどうか
		/// </summary>
		/// <param name="folerType">true:ダウンロードトレイ false:ダウンロードトレイ以外</param>
		internal static bool IsDownloadTraysFolder(FolderType folerType)
		{
			// True for exactly the seven types FolderA to FolderG. Every other type, SubFolder
			// included, gives false.
			switch (folerType)
			{
				case FolderType.FolderA:
				case FolderType.FolderB:
				case FolderType.FolderC:
				case FolderType.FolderD:
				case FolderType.FolderE:
				case FolderType.FolderF:
				case FolderType.FolderG:
					return true;
				default:
					return false;
			}
		}

        /// <summary>
        /// Headerの情報に基づいてプロセスとステータスを取得する（管理ファイルの情報が無い場合は、Headerから解析する）リバースエンジニアリングの時だけ
        /// </summary>
        /// <param name="headerProcess"></param>
        /// <param name="headerStatus"></param>
        /// <param name="process"></param>
        /// <param name="status"></param>
        internal static void ConvertDictationProcessStatusWithoutManagefile(DssProcessWord headerProcess, DssStatusWord headerStatus, out DictationProcess process, out DictationStatus status)
        {
            // Fixed mapping that ignores the R4-compatibility setting. The defaults are None and
            // NonInspection, so a header word missing from a switch leaves its default. For
            // example, Sending with ProofreadingWait gives Transcription with InspectionPause.
            process = DictationProcess.None;
            status = DictationStatus.NonInspection;

            switch (headerProcess)
            {
                case DssProcessWord.Recording:
                    process = DictationProcess.None;
                    break;
                case DssProcessWord.Sending:
                    process = DictationProcess.Transcription;
                    break;
                case DssProcessWord.RecorderSending:
                    process = DictationProcess.DownloadWait;
                    break;
                case DssProcessWord.Recognition:
                    process = DictationProcess.Recognition;
                    break;
                case DssProcessWord.Erasing:
                    process = DictationProcess.Finished;
                    break;
                case DssProcessWord.None:
                    process = DictationProcess.Unknown;
                    break;
            }

            switch (headerStatus)
            {
                case DssStatusWord.None:
                    status = DictationStatus.NonInspection;
                    break;
                case DssStatusWord.ProofreadingOver:
                    status = DictationStatus.InspectionOK;
                    break;
                case DssStatusWord.ProofreadingWait:
                    status = DictationStatus.InspectionPause;
                    break;
                case DssStatusWord.ProofreadingEnd:
                    status = DictationStatus.None;
                    break;
                case DssStatusWord.Link:
                    status = DictationStatus.Unknown;
                    break;
            }
        }

        /// <summary>
        /// プロセスとステータスに基づいてHeaderの情報を取得する（管理ファイルの情報が無い場合に利用する）リバースエンジニアリングの時だけ
        /// </summary>
        /// <param name="process"></param>
        /// <param name="status"></param>
        /// <param name="headerProcess"></param>
        /// <param name="headerStatus"></param>
        internal static void ConvertDictationProcessStatusWithoutManagefile(DictationProcess process, DictationStatus status, out DssProcessWord headerProcess, out DssStatusWord headerStatus)
        {
            // Reverse fixed mapping. Cancelling and any process not listed keep the Recording
            // default, and statuses not listed, such as Sending, keep None. For example, Finished
            // with InspectionOK gives Erasing with ProofreadingOver.
            headerProcess = DssProcessWord.Recording;
            headerStatus = DssStatusWord.None;

            switch (process)
            {
                case DictationProcess.Unknown:
                    headerProcess = DssProcessWord.None;
                    break;
                case DictationProcess.None:
                    headerProcess = DssProcessWord.Recording;
                    break;
                case DictationProcess.DownloadWait:
                    headerProcess = DssProcessWord.RecorderSending;
                    break;
                case DictationProcess.Cancelling:
                    break;
                case DictationProcess.Transcription:
                    headerProcess = DssProcessWord.Sending;
                    break;
                case DictationProcess.Recognition:
                    headerProcess = DssProcessWord.Recognition;
                    break;
                case DictationProcess.Finished:
                    headerProcess = DssProcessWord.Erasing;
                    break;
            }

            switch (status)
            {
                case DictationStatus.Unknown:
                    headerStatus = DssStatusWord.Link;
                    break;
                case DictationStatus.None:
                    headerStatus = DssStatusWord.ProofreadingEnd;
                    break;
                case DictationStatus.InspectionOK:
                    headerStatus = DssStatusWord.ProofreadingOver;
                    break;
                case DictationStatus.InspectionPause:
                    headerStatus = DssStatusWord.ProofreadingWait;
                    break;
                case DictationStatus.NonInspection:
                    headerStatus = DssStatusWord.None;
                    break;
            }
        }

		/// <summary>
        /// Headerの情報に基づいてプロセスとステータスを取得する
		/// </summary>
		/// <param name="headerProcess"></param>
		/// <param name="headerStatus"></param>
		/// <param name="process"></param>
		/// <param name="status"></param>
		internal static void ConvertDictationProcessStatus(DssProcessWord headerProcess, DssStatusWord headerStatus, out DictationProcess process, out DictationStatus status)
		{
			process = DictationProcess.None;
			status = DictationStatus.NonInspection;
			// R4 mode shifts the status words for Recording and Sending only. In that mode
			// ProofreadingWait means InspectionOK instead of InspectionPause, and ProofreadingOver
			// means NonInspection under Recording or None under Sending. Without a processor the
			// mode counts as off.
			bool isR4compatible = false;
            if (FileOperation.Instance != null &&
                FileOperation.Instance.Processor != null)
			{
				isR4compatible = FileOperation.Instance.Processor.IsR4Compatible;
			}

			// For example, Recording with ProofreadingOver gives None/InspectionOK normally and
			// None/NonInspection in R4 mode. A header status of None stays NonInspection in both
			// modes.
			if (headerProcess == DssProcessWord.Recording)
			{
				process = DictationProcess.None;
				switch (headerStatus)
				{
					case DssStatusWord.ProofreadingWait:
						status = isR4compatible ? DictationStatus.InspectionOK : DictationStatus.InspectionPause;
						break;
					case DssStatusWord.ProofreadingOver:
						status = isR4compatible ? DictationStatus.NonInspection : DictationStatus.InspectionOK;
						break;
					case DssStatusWord.ProofreadingEnd:
						status = isR4compatible ? DictationStatus.NonInspection : DictationStatus.None;
						break;
				}
			}
			else if (headerProcess == DssProcessWord.Sending)
			{
				process = DictationProcess.Transcription;

				switch (headerStatus)
				{
					case DssStatusWord.ProofreadingEnd:
						status = DictationStatus.None;
						break;
					case DssStatusWord.ProofreadingOver:
						status = isR4compatible ? DictationStatus.None : DictationStatus.InspectionOK;
						break;
					case DssStatusWord.ProofreadingWait:
						status = isR4compatible ? DictationStatus.InspectionOK : DictationStatus.InspectionPause;
						break;
				}
			}
			else if (headerProcess == DssProcessWord.RecorderSending || headerProcess == DssProcessWord.Recognition || headerProcess == DssProcessWord.Erasing)
			{
				switch (headerProcess)
				{
					case DssProcessWord.RecorderSending:
						process = DictationProcess.DownloadWait;
						break;
					case DssProcessWord.Recognition:
						process = DictationProcess.Recognition;
						break;
					case DssProcessWord.Erasing:
						process = DictationProcess.Finished;
						break;
				}
				switch (headerStatus)
				{
					case DssStatusWord.ProofreadingEnd:
						status = DictationStatus.None;
						break;
					case DssStatusWord.ProofreadingOver:
						status = DictationStatus.InspectionOK;
						break;
					case DssStatusWord.ProofreadingWait:
						status = DictationStatus.InspectionPause;
						break;
				}
			}
		}

		/// <summary>
		/// プロセスとステータスに基づいてHeaderの情報を取得する
		/// </summary>
		/// <param name="process"></param>
		/// <param name="status"></param>
		/// <param name="headerProcess"></param>
		/// <param name="headerStatus"></param>
		internal static void ConvertDictationProcessStatus(DictationProcess process, DictationStatus status, out DssProcessWord headerProcess, out DssStatusWord headerStatus)
		{
			headerProcess = DssProcessWord.Recording;
			headerStatus = DssStatusWord.None;

			// Reverse of the previous overload, again shifted by R4 mode for None and
			// Transcription. For example, Transcription with InspectionPause writes Sending with
			// ProofreadingWait normally and Sending with None in R4 mode. Process values that are
			// not handled, such as Sending or Cancelling, keep Recording and None.
			bool isR4compatible = false;
            if (FileOperation.Instance != null &&
                FileOperation.Instance.Processor != null)
			{
				isR4compatible = FileOperation.Instance.Processor.IsR4Compatible;
			}

			if(process == DictationProcess.None)
			{
				headerProcess = DssProcessWord.Recording;

				switch (status)
				{
					case DictationStatus.InspectionOK:
						if(isR4compatible)
						{
							headerStatus = DssStatusWord.ProofreadingWait;
						}
						else
						{
							headerStatus = DssStatusWord.ProofreadingOver;
						}
						break;
					case DictationStatus.InspectionPause:
						if(isR4compatible)
						{
							headerStatus = DssStatusWord.None;
						}
						else
						{
							headerStatus = DssStatusWord.ProofreadingWait;
						}
						break;
					case DictationStatus.None:
						if(isR4compatible)
						{
							headerStatus = DssStatusWord.None;
						}
						else
						{
							headerStatus = DssStatusWord.ProofreadingEnd;
						}
						break;
				}
			}
			else if(process == DictationProcess.Transcription)
			{
				headerProcess = DssProcessWord.Sending;

				switch (status)
				{
					case DictationStatus.None:
						headerStatus = DssStatusWord.ProofreadingEnd;
						break;
					case DictationStatus.InspectionOK:
					// For Transcription and Finished, a Sending status is written the same way as
					// InspectionOK.
					case DictationStatus.Sending:
						if(isR4compatible)
						{
							headerStatus = DssStatusWord.ProofreadingWait;
						}
						else
						{
							headerStatus = DssStatusWord.ProofreadingOver;
						}
						break;
					case DictationStatus.InspectionPause:
						if(isR4compatible)
						{
							headerStatus = DssStatusWord.None;
						}
						else
						{
							headerStatus = DssStatusWord.ProofreadingWait;
						}
						break;
				}
			}
			else if(process == DictationProcess.Finished)
			{
				headerProcess = DssProcessWord.Erasing;

				switch (status)
				{
					case DictationStatus.None:
						headerStatus = DssStatusWord.ProofreadingEnd;
						break;
					case DictationStatus.InspectionOK:
					case DictationStatus.Sending:
						headerStatus = DssStatusWord.ProofreadingOver;
						break;
					case DictationStatus.InspectionPause:
						headerStatus = DssStatusWord.ProofreadingWait;
						break;
				}
			}
			else if((process == DictationProcess.DownloadWait) ||
					(process == DictationProcess.Recognition))
			{
				// DownloadWait and Recognition share one status mapping and differ only in the
				// process word.
				headerProcess = (process == DictationProcess.DownloadWait) ? DssProcessWord.RecorderSending : DssProcessWord.Recognition;

				switch (status)
				{
					case DictationStatus.None:
						headerStatus = DssStatusWord.ProofreadingEnd;
						break;
					case DictationStatus.InspectionOK:
						headerStatus = DssStatusWord.ProofreadingOver;
						break;
					case DictationStatus.InspectionPause:
						headerStatus = DssStatusWord.ProofreadingWait;
						break;
				}
			}
		}

		/// <summary>
		/// フォルダXMLの情報に基づいてプロセスとステータスを取得する
		/// </summary>
		/// <param name="itemStatus"></param>
		/// <param name="process"></param>
		/// <param name="status"></param>
		internal static void ConvertDictationProcessStatus(ItemStatus itemStatus, out DictationProcess process, out DictationStatus status)
		{
			// Maps a folder-XML item status to a process and status. Nolink and Transcribing both
			// give Transcription/None, and statuses not listed keep None/NonInspection.
			process = DictationProcess.None;
			status = DictationStatus.NonInspection;

			switch ( itemStatus )
			{
				case ItemStatus.Sending:
					process = DictationProcess.Sending;
					status = DictationStatus.Sending;
					break;
				case ItemStatus.Sent:
					process = DictationProcess.Sending;
					status = DictationStatus.NonInspection;
					break;
				case ItemStatus.Nolink:
				case ItemStatus.Transcribing:
					process = DictationProcess.Transcription;
					status = DictationStatus.None;
					break;
				case ItemStatus.Transcribed:
					process = DictationProcess.Transcription;
					status = DictationStatus.NonInspection;
					break;
				case ItemStatus.Archived:
					process = DictationProcess.Finished;
					status = DictationStatus.NonInspection;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// プロセスと、ステータスに基づいてフォルダXMLの情報を取得する
		/// </summary>
		/// <param name="process"></param>
		/// <param name="status"></param>
		/// <param name="itemStatus"></param>
		internal static void ConvertDictationProcessStatus(DictationProcess process, DictationStatus status, out FolderXMLLib.ItemStatus itemStatus)
		{
			// Downloaded is the result for every process other than Transcription, Sending and
			// Finished. It is also the result for Transcription with a status other than None,
			// InspectionOK or NonInspection. For example, Sending/NonInspection gives Sent and
			// Transcription/InspectionOK gives Transcribing.
			itemStatus = FolderXMLLib.ItemStatus.Downloaded;

            if (process == DictationProcess.Transcription)
			{
				switch (status)
				{
                    case DictationStatus.None:
                    case DictationStatus.InspectionOK:
                        itemStatus = FolderXMLLib.ItemStatus.Transcribing;
						break;
					case DictationStatus.NonInspection:
						itemStatus = FolderXMLLib.ItemStatus.Transcribed;
						break;
				}
			}
            else if (process == DictationProcess.Sending)
			{
				switch (status)
				{
					case DictationStatus.None:
					case DictationStatus.InspectionOK:
					case DictationStatus.Sending:
						itemStatus = FolderXMLLib.ItemStatus.Sending;
						break;
					default:
						itemStatus = FolderXMLLib.ItemStatus.Sent;
						break;
				}
			}
            else if (process == DictationProcess.Finished)
			{
				itemStatus = FolderXMLLib.ItemStatus.Archived;
			}
		}

		/// <summary>
		/// オプション項目を回す
		/// </summary>
		/// <param name="dssOptionItemList">変更のあったオプション項目</param>
		/// <param name="arrOptionItemList">対象のワークアイテム</param>
		internal static void GetOptionItemData(DssOptionItem[] dssOptionItem, WorkItemProperties workItem)
		{
			// Appends every element to the item's OptionItemData queue in array order and keeps
			// any entries already there, so calling twice queues the items twice. A null array
			// throws at Length.
			for (int i = 0; i < dssOptionItem.Length; i++)
			{
				workItem.OptionItemData.Enqueue(dssOptionItem[i]);
			}
		}

		/// <summary>
		/// Dssライブラリの戻り値を、DSSの戻り値に変換する
		/// </summary>
		/// <param name="readResult">Dssライブラリの戻り値</param>
		/// <returns>DSSの戻り値</returns>
		internal static ResultCode ConvertHeaderResult(DssHeaderResult headerResult)
		{
			// Folds header-library results into fewer codes. Three format or handle errors become
			// LOCKED_FILE, the two handle get and set errors become FILE_NOT_EXIST, and any value
			// not listed becomes FAILURE.
			ResultCode ret = ResultCode.FAILURE;
			switch (headerResult)
			{
				case DssHeaderResult.InvalidIDLength:
					ret = ResultCode.INVALID_HEADER_IDLENGTH;
					break;

				case DssHeaderResult.InvalidHeaderFormat:
				case DssHeaderResult.HandleNotCreated:
				case DssHeaderResult.InternalFileAccessFailure:
					ret = ResultCode.LOCKED_FILE;
					break;
				case DssHeaderResult.SetHandleFailure:
				case DssHeaderResult.GetHandleFailure:
					ret = ResultCode.FILE_NOT_EXIST;
					break;
				case DssHeaderResult.CannotReadWrite:
					ret = ResultCode.READ_FILE_FAILURE;
					break;
				case DssHeaderResult.FileOpenFailed:
					ret = ResultCode.INVALID_DATA;
					break;
				case DssHeaderResult.INVALID_PASSWORD:
					ret = ResultCode.INVALID_DEC_PASSWORD;
					break;
				case DssHeaderResult.Success:
					ret = ResultCode.SUCCESS;
					break;
				default:
					ret = ResultCode.FAILURE;
					break;
			}
			return ret;
		}

		/// <summary>
		/// キューの比較
		/// </summary>
		/// <param name="optionItem1">変更前のキュー</param>
		/// <param name="optionItem2">変更後のキュー</param>
		/// <returns>比較結果</returns>
		internal static bool IsOptionItemChanged(Queue<DssOptionItem> optionItem1, Queue<DssOptionItem> optionItem2)
		{
			// One null queue and one non-null queue count as changed, and two nulls count as
			// unchanged. Queues of equal length are compared position by position on Id and Name,
			// so the same items in another order count as changed. ToArray copies the queues, so
			// they are left intact.
			if (optionItem1 == null && optionItem2 != null)
			{
				return true;
			}
			else if (optionItem1 != null && optionItem2 == null)
			{
				return true;
			}
			else if (optionItem1 != null && optionItem2 != null)
			{
				if (optionItem1.Count != optionItem2.Count)
				{
					return true;
				}
				if (0 < optionItem1.Count && 0 < optionItem2.Count)
				{
					DssOptionItem[] array1 = optionItem1.ToArray();
					DssOptionItem[] array2 = optionItem2.ToArray();
					for (int i = 0; i < array1.Length; i++)
					{
						if (array1[i].Id.CompareTo(array2[i].Id) != 0 ||
							array1[i].Name.CompareTo(array2[i].Name) != 0)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// インデックスマークの比較
		/// </summary>
		/// <param name="indexMarks1">変更前のインデックスマークリスト</param>
		/// <param name="indexMarks2">変更後のインデックスマークリスト</param>
		/// <returns>比較結果</returns>
		internal static bool IsIndexMarkChanged(List<int> indexMarks1, List<int> indexMarks2)
		{
			if (indexMarks1 == null && indexMarks2 != null)
			{
				return true;
			}
			else if (indexMarks1 != null && indexMarks2 == null)
			{
				return true;
			}
			else if (indexMarks1 != null && indexMarks2 != null)
			{
				if (indexMarks1.Count != indexMarks2.Count)
				{
					return true;
				}
				if (0 < indexMarks1.Count && 0 < indexMarks2.Count)
				{
					// Both lists are sorted in place before the comparison, so order does not
					// count: [30, 10] and [10, 30] are unchanged. The callers' lists stay sorted
					// afterwards.
					indexMarks1.Sort();
					indexMarks2.Sort();
					int[] array1 = indexMarks1.ToArray();
					int[] array2 = indexMarks2.ToArray();
					for (int i = 0; i < array1.Length; i++)
					{
						if (array1[i] != array2[i])
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Orders comments by StartTime and then by EndTime. Comments equal on both give 0.
		/// </summary>
		private static int CompareVerbalComment(DssVerbalComment comment1, DssVerbalComment comment2)
		{
			// 開始時刻で比較
			if (comment1.StartTime < comment2.StartTime)
			{
				return -1;
			}
			else if (comment1.StartTime > comment2.StartTime)
			{
				return 1;
			}

			// 終了時刻で比較
			if (comment1.EndTime < comment2.EndTime)
			{
				return -1;
			}
			else if (comment1.EndTime > comment2.EndTime)
			{
				return 1;
			}

			return 0;
		}

		/// <summary>
		/// 口述コメントの比較
		/// </summary>
		/// <param name="comments1">変更前の口述コメントリスト</param>
		/// <param name="comments2">変更後の口述コメントリスト</param>
		/// <returns>比較結果</returns>
		internal static bool IsVerbalCommentChanged(List<DssVerbalComment> comments1, List<DssVerbalComment> comments2)
		{
			if (comments1 == null && comments2 != null)
			{
				return true;
			}
			else if (comments1 != null && comments2 == null)
			{
				return true;
			}
			else if (comments1 != null && comments2 != null)
			{
				if (comments1.Count != comments2.Count)
				{
					return true;
				}
				if (0 < comments1.Count && 0 < comments2.Count)
				{
					// The callers' lists are sorted in place. Only StartTime and EndTime are
					// compared, so comments that differ only in other fields count as unchanged.
					comments1.Sort(CompareVerbalComment);
					comments2.Sort(CompareVerbalComment);
					DssVerbalComment[] array1 = comments1.ToArray();
					DssVerbalComment[] array2 = comments2.ToArray();
					for (int i = 0; i < array1.Length; i++)
					{
						if (array1[i].StartTime != array2[i].StartTime ||
							array1[i].EndTime != array2[i].EndTime)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 編集履歴の比較
		/// </summary>
		/// <param name="historys1">変更前の履歴リスト</param>
		/// <param name="historys2">変更後の履歴リスト</param>
		/// <returns>比較結果</returns>
		internal static bool IsEditHistoryChanged(Queue<EditJobHistory> historys1, Queue<EditJobHistory> historys2)
		{
			// Only null-ness and counts are compared, so two histories of the same length count as
			// unchanged whatever their entries hold.
			if (historys1 == null && historys2 != null)
			{
				return true;
			}
			else if (historys1 != null && historys2 == null)
			{
				return true;
			}
			else if (historys1 != null && historys2 != null)
			{
				if (historys1.Count != historys2.Count)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// メールアドレスの比較
		/// </summary>
		/// <param name="addr1">変更前のメール配信先リスト</param>
		/// <param name="addr2">変更後のメール配信先リスト</param>
		/// <returns>比較結果</returns>
		internal static bool IsChangedMailAddress(EMailAddressList addr1, EMailAddressList addr2)
		{
			// Entries are compared by position with the != operator of EMailAddress, so equality
			// means whatever that type's operator defines.
			if (addr1 == null && addr2 != null)
			{
				return true;
			}
			else if (addr1 != null && addr2 == null)
			{
				return true;
			}
			else if (addr1 != null && addr2 != null)
			{
				if (addr1.Count != addr2.Count)
				{
					return true;
				}
				if (0 < addr1.Count && 0 < addr2.Count)
				{
					int arrayCount = addr1.Count;
					for (int i = 0; i < arrayCount; i++)
					{
						if (addr1[i] != addr2[i])
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 配信状況リストの比較
		/// </summary>
		/// <param name="delivery1">変更前の配信状況リスト</param>
		/// <param name="delivery2">変更後の配信状況リスト</param>
		/// <returns>比較結果</returns>
		internal static bool IsDeliveryChanged(Delivery delivery1, Delivery delivery2)
		{
			// Returns true at the first difference found, checking the date, the failure flag, the
			// source folder, the mail fields and then the FTP fields. The folder path, From, Body,
			// Subject and profile names compare without regard to case, so D:\Out and d:\OUT are
			// equal. Recipient lists go through IsChangedMailAddress, and ids must match exactly.
			if (delivery1 == null && delivery2 != null)
			{
				return true;
			}
			else if (delivery1 != null && delivery2 == null)
			{
				return true;
			}
			else if (delivery1 != null && delivery2 != null)
			{
				if (delivery1.DelivDate.CompareTo(delivery2.DelivDate) != 0)
				{
					return true;
				}
				if (delivery1.Failed != delivery2.Failed)
				{
					return true;
				}
				if (delivery1.SourceFolderPath == null && delivery2.SourceFolderPath != null)
				{
					return true;
				}
				else if (delivery1.SourceFolderPath != null && delivery2.SourceFolderPath == null)
				{
					return true;
				}
				else if (delivery1.SourceFolderPath != null && delivery2.SourceFolderPath != null)
				{
					if (delivery1.SourceFolderPath.ToUpper().CompareTo(delivery2.SourceFolderPath.ToUpper()) != 0)
					{
						return true;
					}
				}
				if (delivery1.EMail == null && delivery2.EMail != null)
				{
					return true;
				}
				else if (delivery1.EMail != null && delivery2.EMail == null)
				{
					return true;
				}
				else if (delivery1.EMail != null && delivery2.EMail != null)
				{
					if (IsChangedMailAddress(delivery1.EMail.To, delivery2.EMail.To))
					{
						return true;
					}
					if (IsChangedMailAddress(delivery1.EMail.Cc, delivery2.EMail.Cc))
					{
						return true;
					}
					if (IsChangedMailAddress(delivery1.EMail.Bcc, delivery2.EMail.Bcc))
					{
						return true;
					}
					if (delivery1.EMail.From == null && delivery2.EMail.From != null)
					{
						return true;
					}
					else if (delivery1.EMail.From != null && delivery2.EMail.From == null)
					{
						return true;
					}
					else if (delivery1.EMail.From != null && delivery2.EMail.From != null)
					{
						if (delivery1.EMail.From.ToUpper().CompareTo(delivery2.EMail.From.ToUpper()) != 0)
						{
							return true;
						}
					}
					if (delivery1.EMail.Body == null && delivery2.EMail.Body != null)
					{
						return true;
					}
					else if (delivery1.EMail.Body != null && delivery2.EMail.Body == null)
					{
						return true;
					}
					else if (delivery1.EMail.Body != null && delivery2.EMail.Body != null)
					{
						if (delivery1.EMail.Body.ToUpper().CompareTo(delivery2.EMail.Body.ToUpper()) != 0)
						{
							return true;
						}
					}
					if (delivery1.EMail.Subject == null && delivery2.EMail.Subject != null)
					{
						return true;
					}
					else if (delivery1.EMail.Subject != null && delivery2.EMail.Subject == null)
					{
						return true;
					}
					else if (delivery1.EMail.Subject != null && delivery2.EMail.Subject != null)
					{
						if (delivery1.EMail.Subject.ToUpper().CompareTo(delivery2.EMail.Subject.ToUpper()) != 0)
						{
							return true;
						}
					}
					if (delivery1.EMail.Profile == null && delivery2.EMail.Profile != null)
					{
						return true;
					}
					else if (delivery1.EMail.Profile != null && delivery2.EMail.Profile == null)
					{
						return true;
					}
					else if (delivery1.EMail.Profile != null && delivery2.EMail.Profile != null)
					{
						if (delivery1.EMail.Profile.ToUpper().CompareTo(delivery2.EMail.Profile.ToUpper()) != 0)
						{
							return true;
						}
					}
					if (delivery1.EMail.ProfileID != delivery2.EMail.ProfileID)
					{
						return true;
					}
				}
				if (delivery1.FTP == null && delivery2.FTP != null)
				{
					return true;
				}
				else if (delivery1.FTP != null && delivery2.FTP == null)
				{
					return true;
				}
				else if (delivery1.FTP != null && delivery2.FTP != null)
				{
					if (delivery1.FTP.Profile == null && delivery2.FTP.Profile != null)
					{
						return true;
					}
					else if (delivery1.FTP.Profile != null && delivery2.FTP.Profile == null)
					{
						return true;
					}
					else if (delivery1.FTP.Profile != null && delivery2.FTP.Profile != null)
					{
						if (delivery1.FTP.Profile.ToUpper().CompareTo(delivery2.FTP.Profile.ToUpper()) != 0)
						{
							return true;
						}
					}
					if (delivery1.FTP.ProfileID != delivery2.FTP.ProfileID)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// オプション格納フォルダの絶対パスを取得
		/// </summary>
		/// <returns></returns>
		internal static string GetProfilePath(OptionManagement.OptionManager optionManager)
		{
			// Returns the directory part of strProfileName, or an empty string when the manager or
			// the name is null or empty. A name with no directory part also gives an empty string
			// from GetDirectoryName.
			if ((optionManager == null) ||
				(optionManager.strProfileName == null) ||
				(optionManager.strProfileName == ""))
			{
				return "";
			}

			return Path.GetDirectoryName(optionManager.strProfileName);
		}

		/// <summary>
		/// ユーザーのローカルデータ格納フォルダの絶対パスを取得
		/// </summary>
		/// <returns></returns>
		internal static string GetItemCachePath()
		{
			// Builds a fixed subfolder path under the user's local application data folder and
			// creates the folder if it is missing. If creation fails, the error is logged and the
			// combined path is still returned. If building the path fails, an empty string is
			// returned.
			string localApplicationData = "";
			try
			{
				string strUserFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
				localApplicationData = Path.Combine(strUserFolder, "Minoza\\DSSPlayerProR5");
				if (!Directory.Exists(localApplicationData))
				{
					Directory.CreateDirectory(localApplicationData);
				}
			}
			catch(System.Exception ex)
			{
				Log.Logging.Error(className, "GetItemCachePath", "ItemCache保存用のフォルダ作成に失敗", ex);
			}
			return localApplicationData; 
		}

		/// <summary>
		/// データキャッシュを保存するファイル名の取得
		/// </summary>
		/// <param name="optionManager"></param>
		/// <returns>ファイル名</returns>
		internal static string GetBinaryCacheFilePath(OptionManagement.OptionManager optionManager, ModuleType moduleType)
		{
			// An empty cache folder gives an empty result. Otherwise the name is the folder, a
			// backslash, ItemCache, a module suffix and .dat, so the dictation module gives
			// ...\ItemCache_DM.dat. Other module types get no suffix.
			StringBuilder builder = null;

			// キャッシュファイルの格納フォルダを取得する
			string itemCatchPath = GetItemCachePath();
			if (string.IsNullOrEmpty(itemCatchPath))
			{
				return "";
			}

			// ビルダにキャッシュファイルの格納フォルダを格納する
			builder = new StringBuilder(itemCatchPath);
			builder.Append(@"\");

			// ビルダにキャッシュファイル名称を格納する
			builder.Append(CHAHE_FILE_NAME);

			// モジュールタイプの判定
			if(moduleType == ModuleType.DictationModule)
			{
				builder.Append(CHAHE_FILE_MODULE_TYPE_DM);
			}
			else if(moduleType == ModuleType.TranscriptionModule)
			{
				builder.Append(CHAHE_FILE_MODULE_TYPE_TM);
			}
			builder.Append(CHAHE_FILE_EXT);
			
			return builder.ToString();
		}
		#endregion
	}
}
