/*
 * Resolves a working folder under the Windows temp path for each module, transport and direction,
 * creates or removes it, and provides file helpers used inside it. TransferOperationPath maps the
 * three enum values to a fixed relative folder through a table built once.
 * TransferOperationPathAccess combines that folder with Directory calls.
 * TransferOperationFileAccess reserves a unique empty temp file there and wraps copy, delete and
 * move. Temp-file creation, copy and delete each take the same lock object, so those steps on
 * different threads do not overlap. Failures trigger PutlogFileStatus, which logs attributes,
 * drive details and access rules of the file involved.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using System.Security.Principal;
using System.Security.AccessControl;

using DSS.DSSLogger;
using OptionManagement;

namespace DSS.TransferOperationLib
{
    /// <summary>
    /// 一時ファイルの名称を返す
    /// </summary>
    internal class TransferOperationPath
    {
        /// <summary>
        /// 一時フォルダを作成するフォルダハードコード
        /// </summary>
        private static Hashtable _tableTransferTempFolder = InitTransferTempFolder();

        /// <summary>
        /// 一時ファイルの名称を返す
        /// </summary>
        /// <param name="myModuleType">当該モジュルティプ</param>
        /// <param name="mailFTP">メールかFTpか</param>
        /// <param name="eSendRecv">送信か受信か</param>
        /// <returns>一時ファイルの名称</returns>
        internal static string GetTempPathName(ModuleType myModuleType, MailFTP mailFTP, SendReceiveType eSendRecv)
        {
            // Stays null until the table lookup succeeds.
            string resultPathName = null;
            // Path.GetTempPath is the base of every result, including the fallback.
            string windowsTmp = System.IO.Path.GetTempPath();
            
            // A combination missing from the table makes the Hashtable return null, and
            // Path.Combine then throws ArgumentNullException. The catch logs the three inputs and
            // returns the bare temp path, so the caller gets a folder rather than an exception.
            try
            {
                // 一時フォルダ名を取得
                resultPathName = (string)_tableTransferTempFolder[GetHashCode(myModuleType,mailFTP,eSendRecv)];
                // Windows本来の一時フォルダ名と結合
               resultPathName = System.IO.Path.Combine(windowsTmp, resultPathName);
            }
            catch(Exception ex)
            {
                IDssLog log = DSS.DSSLogger.LogManager.GetFileLogger(ComponentType.DeviceOperation);
                log.Error(
                    "TransferOperationPath",
                    "TransferOperationPath","Exception");
                log.Error(
                    "TransferOperationPath",
                    "TransferOperationPath","myModuleType:"+myModuleType);
                log.Error(
                    "TransferOperationPath",
                    "TransferOperationPath","mailFTP:"+mailFTP);
                log.Error(
                    "TransferOperationPath",
                    "TransferOperationPath","eSendRecv:"+eSendRecv);
                log.Error(
                    "TransferOperationPath",
                    "TransferOperationPath","Exception",ex);

                // The fallback is the plain Windows temp folder, shared by every combination that
                // has no entry.
                resultPathName=windowsTmp;
            }
            
            return resultPathName;
        }

        /// <summary>
        /// ハッシュ用HASHCODE生成
        /// </summary>
        /// <param name="myModuleType">当該モジュルティプ</param>
        /// <param name="mailFTP">メールかFTpか</param>
        /// <param name="eSendRecv">送信か受信か</param>
        /// <returns>ハッシュ用HASHCODEこの値は少なくとも設定値の総数なければならないです</returns>
        private static int GetHashCode(ModuleType myModuleType, MailFTP mailFTP, SendReceiveType eSendRecv)
        {
            // For an int-based enum GetHashCode yields the underlying integer, so the key is built
            // from the enum values themselves.
            int myModuleTypeInt = myModuleType.GetHashCode();
            int mailFTPInt = mailFTP.GetHashCode();
            int eSendRecvInt = eSendRecv.GetHashCode();
            // Key = module × 16 + transport × 4 + direction, and keys stay distinct only while
            // transport and direction values stay below 4. Example: underlying values 1, 1 and 0
            // give 16 + 4 + 0 = 20.
            return myModuleTypeInt * 4 * 4
                + mailFTPInt * 4
                + eSendRecvInt;
        }

        /// <summary>
        /// 一時フォルダ用Hashtable初期化
        /// </summary>
        /// <returns>一時フォルダ用Hashtable</returns>
        private static Hashtable InitTransferTempFolder()
        {
            // Built once by the static field initializer; Hashtable.Add throws on a duplicate key,
            // so two combinations colliding under GetHashCode would make the type fail to
            // initialize.
            Hashtable tableResult = new Hashtable();

            // Eight fixed entries: two modules × mail or FTP × send or receive, each a relative
            // folder under the temp path.
            tableResult.Add(GetHashCode(ModuleType.DSSPlayerPro,MailFTP.Mail,SendReceiveType.Send),
                @"Minoza\DM\SENDMail_TEMP");
            tableResult.Add(GetHashCode(ModuleType.DSSPlayerPro,MailFTP.Mail,SendReceiveType.Receive),
                @"Minoza\DM\RECVMail_TEMP");
            tableResult.Add(GetHashCode(ModuleType.DSSPlayerPro, MailFTP.FTP, SendReceiveType.Send),
                @"Minoza\DM\SENDFTP_TEMP");
            tableResult.Add(GetHashCode(ModuleType.DSSPlayerPro, MailFTP.FTP, SendReceiveType.Receive),
                @"Minoza\DM\RECVFTP_TEMP");

            tableResult.Add(GetHashCode(ModuleType.DigitalScopePro, MailFTP.Mail, SendReceiveType.Send),
                @"Minoza\TM\SENDMail_TEMP");
            tableResult.Add(GetHashCode(ModuleType.DigitalScopePro, MailFTP.Mail, SendReceiveType.Receive),
                @"Minoza\TM\RECVMail_TEMP");
            tableResult.Add(GetHashCode(ModuleType.DigitalScopePro, MailFTP.FTP, SendReceiveType.Send),
                @"Minoza\TM\SENDFTP_TEMP");
            tableResult.Add(GetHashCode(ModuleType.DigitalScopePro, MailFTP.FTP, SendReceiveType.Receive),
                @"Minoza\TM\RECVFTP_TEMP");

            return tableResult;
        }
    }

    /// <summary>
    /// 一時ファイルの操作を行う
    /// </summary>
    internal static class TransferOperationPathAccess
    {
        /// <summary>
        /// 一時フォルダを作成する
        /// </summary>
        /// <param name="myModuleType">当該モジュルティプ</param>
        /// <param name="mailFTP">メールかFTpか</param>
        /// <param name="eSendRecv">送信か受信か</param>
        /// <returns>一時フォルダを作成した場合、作成したフォルダ名．作成しない場合、存在しているフォルダ名</returns>
        internal static string GetTempPath(ModuleType myModuleType, MailFTP mailFTP, SendReceiveType eSendRecv)
        {
            string strTempPath = string.Empty;
            
            // Creation is skipped when the folder exists; CreateDirectory also creates missing
            // parent folders, so the nested relative path needs no separate steps.
            try
            {
                // 一時フォルダ名を取得
                strTempPath = TransferOperationPath.GetTempPathName(myModuleType,mailFTP, eSendRecv);
                // 一時フォルダ作成
                if (false == Directory.Exists(strTempPath))
                {
                    Directory.CreateDirectory(strTempPath);
                }
            }
            catch(Exception ex)
            {
                // The inputs are logged and the exception rethrown, so GetTempFileName and other
                // callers see the original error.
                IDssLog log = DSS.DSSLogger.LogManager.GetFileLogger(ComponentType.DeviceOperation);
                log.Error(
                    MethodBase.GetCurrentMethod().ReflectedType.Name,
                    MethodBase.GetCurrentMethod().Name,"Exception");
                log.Error(
                    MethodBase.GetCurrentMethod().ReflectedType.Name,
                    MethodBase.GetCurrentMethod().Name,"myModuleType:"+myModuleType);
                log.Error(
                    MethodBase.GetCurrentMethod().ReflectedType.Name,
                    MethodBase.GetCurrentMethod().Name,"mailFTP:"+mailFTP);
                log.Error(
                    MethodBase.GetCurrentMethod().ReflectedType.Name,
                    MethodBase.GetCurrentMethod().Name,"eSendRecv:"+eSendRecv);
                log.Error(
                    MethodBase.GetCurrentMethod().ReflectedType.Name,
                    MethodBase.GetCurrentMethod().Name,"Exception",ex);
                // A bare throw keeps the original stack trace.
                throw ;
            }

            return strTempPath;
        }


        /// <summary>
        /// 一時フォルダを削除する
        /// </summary>
        /// <param name="myModuleType">当該モジュルティプ</param>
        /// <param name="mailFTP">メールかFTpか</param>
        /// <param name="eSendRecv">送信か受信か</param>
        internal static void DelTempPath(ModuleType myModuleType, MailFTP mailFTP, SendReceiveType eSendRecv)
        {
            string strTempPath = string.Empty;
            
            // Removes the folder and everything in it recursively. Errors are only logged, so a
            // locked file leaves the folder in place without the caller being told.
            try
            {
                // 一時フォルダ名を取得
                strTempPath = TransferOperationPath.GetTempPathName(myModuleType,mailFTP, eSendRecv);
                // 一時フォルダ削除
                if (true == Directory.Exists(strTempPath))
                {
                    Directory.Delete(strTempPath, true);
                }
            }
            catch(Exception ex)
            {
                // Entries are tagged RemoveTempPath rather than this method's name, and the
                // mail/FTP value is not logged.
                IDssLog log = DSS.DSSLogger.LogManager.GetFileLogger(ComponentType.DeviceOperation);
                log.Error(
                    "TransferOperationPathAccess",
                    "RemoveTempPath","Exception", myModuleType + " / " + eSendRecv);
                log.Error(
                    "TransferOperationPathAccess",
                    "RemoveTempPath", strTempPath);
                log.Error(
                    "TransferOperationPathAccess",
                    "RemoveTempPath","Exception",ex);
            }
        }
    }

    /// <summary>
    /// 一時ファイルの操作を行う
    /// </summary>
    internal static class TransferOperationFileAccess
    {
        /// <summary>
        /// 初期化する時のオブジェクト
        /// </summary>
        private static object _locCreateTemp = new object();
        /// <summary>
        /// 削除処理のリトライの最大回数
        /// </summary>
        private const int _countDeleteRetryMax = 5;
        /// <summary>
        /// 削除処理のリトライのウエイト時間
        /// </summary>
        private const int _timDeleteRetryWait = 100;//Millisecond

        /// <summary>
        /// 一時ファイルを作成する
        /// </summary>
        /// <param name="myModuleType">当該モジュルティプ</param>
        /// <param name="mailFTP">メールかFTpか</param>
        /// <param name="eSendRecv">送信か受信か</param>
        /// <returns>一時ファイルを作成したPath</returns>
        internal static string GetTempFileName(ModuleType myModuleType, MailFTP mailFTP, SendReceiveType eSendRecv)
        {
            // フォルダ生成
            string strTempPath = TransferOperationPathAccess.GetTempPath(myModuleType, mailFTP, eSendRecv);
            // ファイル
            string strTempFileName = "tempDefault.tmp";
            // This default is never returned once the loop runs, because the loop assigns a
            // numbered name on its first pass.
            string strTargetPath = Path.Combine(strTempPath, strTempFileName);
                      
            try
            {
                // Four nested hex digits try TransferOperationTemp0000.tmp through
                // TransferOperationTempFFFF.tmp, 65536 names in order. With 0000 and 0001 present,
                // 0002 is created and returned.
                for (int cntDig0 = 0; 16 > cntDig0; cntDig0++)
                {
                    for (int cntDig1 = 0; 16 > cntDig1; cntDig1++)
                    {
                        for (int cntDig2 = 0; 16 > cntDig2; cntDig2++)
                        {
                            for (int cntDig3 = 0; 16 > cntDig3; cntDig3++)
                            {
                                // {0:X} prints each counter from 0 to 15 as one hex digit, so 10
                                // becomes A.
                                strTempFileName = string.Format("TransferOperationTemp{0:X}{1:X}{2:X}{3:X}.tmp", cntDig0, cntDig1, cntDig2, cntDig3);
                                strTargetPath = Path.Combine(strTempPath, strTempFileName);
                                                                // 以下の処理はスレッド競合が起きる恐れがあるので，同時に実行しないようにストップを利かせる
                                lock (_locCreateTemp)
                                {
                                    // ファイルが無ければファイル生成（ファイルが既にあればやり直し）
                                    if (false == File.Exists(strTargetPath))
                                    {
                                        // Holding the lock across the existence check and the
                                        // create keeps two threads of this process from claiming
                                        // the same name. The stream is disposed at once, so only
                                        // an empty placeholder remains.
                                        System.IO.FileStream fs = File.Create(strTargetPath);
                                        fs.Dispose();
                                        return strTargetPath;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                IDssLog log = DSS.DSSLogger.LogManager.GetFileLogger(ComponentType.DeviceOperation);
                log.Error(
                    MethodBase.GetCurrentMethod().ReflectedType.Name,
                    MethodBase.GetCurrentMethod().Name, "Exception", ex);
                
                // On an error the state of the name being tried is logged, and that name is still
                // returned below without having been created.
                PutlogFileStatus(strTargetPath);
            }
            
            // Reached when all 65536 names exist or an exception occurred. The returned name was
            // not created by this call, for example TransferOperationTempFFFF.tmp after a full
            // pass.
            return Path.Combine(strTempPath, strTempFileName);
        }

        /// <summary>
        /// ファイルをコピーする処理
        /// </summary>
        /// <param name="pathSrcFile">移動元パス名</param>
        /// <param name="pathDstFile">移動先パス名</param>
        /// <param name="flag">上書き可否を指定する</param>
        internal static void Copy(string pathSrcFile, string pathDstFile, bool flag)
        {
            try
            {
                // 以下の処理はスレッド競合が起きる恐れがあるので，同時に実行しないようにストップを利かせる
                lock (_locCreateTemp)
                {
                    // flag is File.Copy's overwrite switch; with false an existing destination
                    // raises an error.
                    File.Copy(pathSrcFile, pathDstFile, flag);
                }
            }
            catch(Exception ex)
            {
                IDssLog log = DSS.DSSLogger.LogManager.GetFileLogger(ComponentType.DeviceOperation);
                log.Error(
                    MethodBase.GetCurrentMethod().ReflectedType.Name,
                    MethodBase.GetCurrentMethod().Name, string.Format("exception Copy({0} , {1} , {2})", pathSrcFile, pathDstFile, flag));
                log.Error(
                    MethodBase.GetCurrentMethod().ReflectedType.Name,
                    MethodBase.GetCurrentMethod().Name, "Exception", ex);

                // The states of both source and destination are logged before the exception goes
                // back to the caller.
                PutlogFileStatus(pathSrcFile);
                PutlogFileStatus(pathDstFile);
                throw;
            }
        }

        /// <summary>
        /// ファイルを削除する処理
        /// </summary>
        /// <param name="pathDeleteFile">削除するファイルパス名</param>
        internal static void Delete(string pathDeleteFile)
        {
            // Counts attempts made so far.
            int count = 0;
            bool retry;
            // 削除がごくたまに起こるため，削除成功するまで100ms間隔で最大回数までリトライ
            do
            {
                try
                {
                    // Each attempt increments count before deleting. The loop repeats while the
                    // last attempt failed and count ≤ 5, so a lasting failure makes six attempts
                    // with a 100 ms sleep after each, about 600 ms in all.
                    count += 1;
                    // 以下の処理はスレッド競合が起きる恐れがあるので，同時に実行しないようにストップを利かせる
                    lock (_locCreateTemp)
                    {
                        // File.Delete does not throw for a missing file, so an absent path
                        // succeeds on the first attempt.
                        File.Delete(pathDeleteFile);
                    }
                    retry = false;
                }
                catch (Exception ex)
                {
                    IDssLog log = DSS.DSSLogger.LogManager.GetFileLogger(ComponentType.DeviceOperation);
                    log.Error(
                        MethodBase.GetCurrentMethod().ReflectedType.Name,
                        MethodBase.GetCurrentMethod().Name, "exception path:" + pathDeleteFile, ex);
                    // Errors are never rethrown, so the caller cannot tell whether the file is
                    // gone.
                    retry = true;
                    System.Threading.Thread.Sleep(_timDeleteRetryWait);
                }

            } while (true == retry && count <= _countDeleteRetryMax);
            
            // After the sixth failed attempt count is 6, and the file's state is logged once for
            // diagnosis.
            if (retry && count > _countDeleteRetryMax)
            {
                PutlogFileStatus(pathDeleteFile);
            }
        }

        /// <summary>
        /// ファイルを移動する処理
        /// </summary>
        /// <param name="src">移動元パス名</param>
        /// <param name="dst">移動先パス名</param>
        internal static void Move(string src, string dst)
        {
            try
            {
                // Copy overwrites the destination and rethrows on failure; in that case Delete is
                // skipped and the source stays.
                Copy(src, dst, true);//上書きは好ましいけど、上書きされるとファイル名がわからない
                // Delete swallows its errors, so a source that cannot be removed leaves both files
                // while Move returns normally. Copy and delete also take the lock separately, not
                // as one step.
                Delete(src);
            }
            catch (Exception)
            {
                IDssLog log = DSS.DSSLogger.LogManager.GetFileLogger(ComponentType.DeviceOperation);
                 log.Error(
                    MethodBase.GetCurrentMethod().ReflectedType.Name,
                    MethodBase.GetCurrentMethod().Name, "exception src:" + src);
                 log.Error(
                   MethodBase.GetCurrentMethod().ReflectedType.Name,
                   MethodBase.GetCurrentMethod().Name, "exception dst:" + dst);
                // Logs both paths, then rethrows the copy exception.
                throw;
            }
        }
                /// <summary>
                /// Diagnostic dump only: logs the file's existence, read-only flag and timestamps,
                /// its drive details and the access rules of the file and its folder. It returns
                /// nothing, and exceptions raised during the dump are caught and logged.
                /// </summary>
                public static void PutlogFileStatus(string pathTargetFile)
        {
                IDssLog log = DSS.DSSLogger.LogManager.GetFileLogger(ComponentType.DeviceOperation);
                string cname = MethodBase.GetCurrentMethod().ReflectedType.Name;
                string mname = MethodBase.GetCurrentMethod().Name;
           
            try
            {
                log.Info(cname,mname, "ファイルチェック");
                log.Info(cname,mname, "チェックファイル名:" + pathTargetFile);
                FileInfo fi = new FileInfo(pathTargetFile);
                // A missing file ends the dump after its name is logged, so drive and permission
                // details are not collected.
                if(fi.Exists==false)
                {
                    log.Info(cname,mname, "該当ファイルなし:");
                    return;
                }
                log.Info(cname,mname, "IsReadOnly:" + fi.IsReadOnly);
                log.Info(cname,mname, "LastAccessTime:" + fi.LastAccessTime);
                log.Info(cname,mname, "LastWriteTime:" + fi.LastWriteTime);
                log.Info(cname,mname, "CreationTime:" + fi.CreationTime);
                
                // フルパスを取得
                string path_full = Path.GetFullPath(pathTargetFile);
                // ルートドライブを取得
                string path_root = Path.GetPathRoot(pathTargetFile);

                // ルートドライブからドライブインフォクラスを取得
                DriveInfo di;
                try
                {
                    // DriveInfo throws ArgumentException for a root that is not a drive letter,
                    // such as a network share path. That case is logged as not a valid drive, and
                    // the dump goes on to the folder rules.
                    di = new DriveInfo(path_root);

                    log.Info(cname,mname, "ドライブチェック:" + path_root);
                    // Format, type and volume label are read only on a ready drive, since reading
                    // them on a drive that is not ready throws.
                    if (true == di.IsReady)
                    {
                        string aa = string.Format("\t{0}\t{1}\t{2}",
                                                  di.DriveFormat,
                                                  di.DriveType,
                                                  di.VolumeLabel);
                        log.Info(cname,mname, aa);

                    }
                    else
                    {
                        log.Info(cname,mname, "\tNot Ready");
                    }

                }
                catch (System.ArgumentNullException)
                {
                    log.Info(cname,mname, "\t有効なドライブではない");
                }
                catch (System.ArgumentException)
                {
                    log.Info(cname,mname, "\t有効なドライブではない");
                }

                //discectory
                string path_dir = System.IO.Path.GetDirectoryName(pathTargetFile);
                log.Info(cname,mname, "ディレクトリインフォ:" + path_dir);
                DirectoryInfo cd = new DirectoryInfo(path_dir);
                DirectorySecurity ds1 = cd.GetAccessControl();
                // Lists explicit and inherited rules alike, with identities translated to account
                // names, one line of identity and rights per rule.
                AuthorizationRuleCollection ac1 = ds1.GetAccessRules(true, true, typeof(System.Security.Principal.NTAccount));
                foreach (FileSystemAccessRule ar in ac1)
                {
                    string aa=string.Format("\t{0}\t{1}",
                                        ar.IdentityReference.Value,
                                        ar.FileSystemRights);
                    log.Info(cname,mname, aa);
                }

                log.Info(cname,mname, "ファイルインフォ:" + pathTargetFile);
                // Repeats the same rule listing for the file itself.
                FileInfo cf = new FileInfo(pathTargetFile);
                FileSecurity cfs = cf.GetAccessControl();
                AuthorizationRuleCollection afs = cfs.GetAccessRules(true, true, typeof(System.Security.Principal.NTAccount));
                foreach (FileSystemAccessRule ar in afs)
                {
                    string aa=string.Format("\t{0}\t{1}",
                                        ar.IdentityReference.Value,
                                        ar.FileSystemRights);
                    log.Info(cname,mname, aa);
                }

            }
            catch(Exception ex)
            {
                log.Error(cname,mname, "Exception", ex);
            }
        }
    }
}
