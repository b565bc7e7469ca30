/*
 * Sends one file to the Recycle Bin through the Windows shell and reports the outcome as a bool.
 * Delete runs a retry loop around DeleteFileToRecycleBin. DeleteFileToRecycleBin fills a
 * SHFILEOPSTRUCT, calls SHFileOperation, and turns a nonzero result or any caught exception into
 * false. Each method gets its own file logger for the option manager component. A success is
 * logged once in Delete, and exceptions are logged inside the helper.
 */
using System;
using System.IO;
using System.Security.Cryptography;

using DSS.DSSLogger;

namespace OptionManagement {
    /// <summary>
    /// ファイル削除ユーティリティークラス。
    /// </summary>
    class FileUtilities {
        /// <summary>
        /// 指定したファイルを削除します。
        /// </summary>
        /// <param name="targetFile">削除するファイル。</param>
        /// <returns>ファイルの削除に成功した場合にはtrue、失敗した場合はfalse。</returns>
        internal static bool Delete(string targetFile) {
            // Upper bound on attempts; the loop counts down from this value to 1, so at most ten
            // calls are made, back to back, with no wait between them.
            const int RETRY_COUNT = 10;

            IDssLog log = LogManager.GetFileLogger(
                          ComponentType.OptionManager);

            for (int i = RETRY_COUNT; 0 < i; i--) {
                // A failed attempt is not logged here: exceptions were already logged by the
                // helper, and a nonzero shell result produces no log entry at all.
                if (!DeleteFileToRecycleBin(targetFile)) {
                    continue;
                }

                log.Info("FileUtilities",
                         "Delete", "delete:" + targetFile);

                return true;
            }

            // Reached only after all ten attempts have returned false.
            return false;
        }

        /// <summary>
        /// 指定したファイルをゴミ箱に捨てます。
        /// </summary>
        /// <param name="targetFile">削除するファイル。</param>
        /// <returns>ファイル削除に成功した場合にはtrue、
        ///          失敗した場合はfalse。</returns>
        private static bool DeleteFileToRecycleBin(string targetFile) {
            IDssLog log = LogManager.GetFileLogger(
                          ComponentType.OptionManager);

            try {
                Win32Api.SHFILEOPSTRUCT lpFileOp = new Win32Api.SHFILEOPSTRUCT();
                lpFileOp.hwnd
                    = System.IntPtr.Zero;
                lpFileOp.wFunc
                    = Win32Api.FO.DELETE;
                lpFileOp.pFrom
                    = targetFile + '\0' + '\0';
                lpFileOp.pTo
                    = null;
                // ALLOWUNDO moves the file to the Recycle Bin instead of erasing it; the other
                // three flags stop the shell from showing progress, confirmation or error dialogs,
                // so the call does not wait on the user.
                lpFileOp.fFlags
                    = Win32Api.FOF.SILENT
                    | Win32Api.FOF.NOCONFIRMATION
                    | Win32Api.FOF.ALLOWUNDO
                    | Win32Api.FOF.NOERRORUI;
                lpFileOp.fAnyOperationsAborted
                    = false;
                lpFileOp.hNameMappings
                    = System.IntPtr.Zero;
                lpFileOp.lpszProgressTitle
                    = null;

                int nResult = Win32Api.SHFileOperation(ref lpFileOp);

                // Only the return code decides success; fAnyOperationsAborted is not read after
                // the call.
                if (nResult != 0) {
                    return false;
                }
            }
            catch (DirectoryNotFoundException exception) {
                log.Error("Utilities", "DeleteFileToRecycleBin",
                          exception.ToString());

                return false;
            }
            catch (IOException exception) {
                log.Error("Utilities", "DeleteFileToRecycleBin",
                          exception.ToString());

                return false;
            }
            catch (Exception exception) {
                log.Error("Utilities", "DeleteFileToRecycleBin",
                          exception.ToString());

                return false;
            }

            return true;
        }
    }
}
