/*
 * Writes timestamped lines to a per-day log file in a Log subfolder of the user's documents
 * folder, guarded by a static on/off switch. EnableLogging must be called with true before
 * WriteLog does anything. The first enabling call fixes the file path, and later calls only toggle
 * the flag. Each WriteLog call opens the file for append, writes one line and closes it.
 */
using System;

namespace DSS.UtilityLib
{
    using ResultCode = DSS.FileOperationLib.ResultCode;
    /// <summary>アプリケーションのログ出力用クラス</summary>
    public class ApplicationLog
    {
        #region メンバノード

        /// <summary>ログ出力のON/OFF</summary>
        private static bool logEnable;

        /// <summary>ログ出力先</summary>
        private static string logFilePath;

        #endregion メンバノード

        #region メソッド定義部

        /// <summary>アプリケーションのログ出力の有効化・無効化を行います</summary>
        /// <param name="enable">trueなら出力・falseなら停止</param>
        public static ResultCode EnableLogging(bool enable)
        {
            ResultCode result = ResultCode.OK;

            try
            {
                // The path is computed once per process, so a process running past midnight keeps
                // writing to the file named for the day logging was first enabled; the name is
                // DSSR5_ followed by year, month and day as 4, 2 and 2 digits.
                if (enable && logFilePath == null)
                {
                    // ログファイルの保存先を生成 
                    string folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                    folderPath = System.IO.Path.Combine(folderPath, @"DSSPlayer\Log");
                    System.IO.Directory.CreateDirectory(folderPath);

                    // 日付のフォーマット
                    System.DateTime now = System.DateTime.Now;
                    string logFileName = string.Format(@"DSSR5_{0:d4}{1:d2}{2:d2}.log", now.Year, now.Month, now.Day);

                    // ログファイルの保存先を生成
                    string fPath = System.IO.Path.Combine(folderPath, logFileName);
                    logFilePath = fPath;
                }
                logEnable = enable;
            }
            catch
            {
                // A failure such as being unable to create the folder is reported as
                // FunctionArgsError, and the flag keeps its previous value because the assignment
                // is skipped.
                result = ResultCode.FunctionArgsError;
            }

            return result;
        }

        /// <summary>アプリケーションのログ出力を行います</summary>
        /// <param name="format">ログファイルのフォーマット形式</param>
        /// <param name="args">出力データ</param>
        public static ResultCode WriteLog(string format, params object[] args)
        {
            if (format == null || args == null)
            {
                return ResultCode.FunctionArgsError;
            }

            // Disabled logging returns the same FunctionArgsError code as bad arguments.
            if (!logEnable)
            {
                return ResultCode.FunctionArgsError;
            }

            ResultCode result = ResultCode.OK;
            // C# ではファイルストリームを使う場合 using で書く
            try
            {
                using (System.IO.StreamWriter file = new System.IO.StreamWriter(logFilePath, true))
                {
                    string logMessage = string.Format(format, args);
                    // 時刻のフォーマット
                    System.DateTime now = System.DateTime.Now;
                    // Each line is prefixed with the local time as [HH:mm:ss]; for example, format
                    // "saved {0}" with argument 3 at 9:05:07 writes "[09:05:07] saved 3".
                    file.WriteLine(string.Format("[{0:d2}:{1:d2}:{2:d2}] {3}", now.Hour, now.Minute, now.Second, logMessage));
                }
            }
            catch
            {
                result = ResultCode.FunctionArgsError;
            }

            return result;
        }

        #endregion メソッド定義部
    }
}
