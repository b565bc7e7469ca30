/*
 * Writes the service's messages to the Windows Application event log under the UAService source.
 * Each public method handles one kind of message: it formats the text and picks Information or
 * Error. Every write goes through LogWrite, which prefixes the application name and swallows any
 * failure, so logging never throws into the caller.
 */
#region
using System;
using System.Diagnostics;
using System.ComponentModel;
#endregion

namespace UAService
{
    internal static class ApplicationLog
    {
        //ログの種類
        private const string _cLOG_TYPE = "Application";
        //アプリケーション名
        private const string _cAPP_NAME = "UAService";
        
        /// <summary>
        /// Opens a fresh EventLog for each entry and disposes it afterwards. If writing fails, the
        /// entry is lost without notice, and Dispose is skipped because WriteEntry threw first.
        /// </summary>
        private static void LogWrite(string strComment, EventLogEntryType IconTypeEnum)
        {
            try
            {
                EventLog elog = new EventLog();
                elog.Log = _cLOG_TYPE;
                elog.Source = _cAPP_NAME;
                elog.WriteEntry(_cAPP_NAME + " " + strComment, IconTypeEnum);
                elog.Dispose();
            }
            catch (Win32Exception)
            {
                //何もしない
            }
            catch (Exception)
            {
                //何もしない
            }
        }
        public static void AppStart()
        {
            LogWrite("Start", EventLogEntryType.Information);
        }

        public static void AppStop()
        {
            LogWrite("Stop", EventLogEntryType.Information);
        }

        public static void Error(string strFuncName, string strContents)
        {
            // Example: Error(this.ToString(), "Send error") called from AccountManager writes
            // "UAService Error:UAService.AccountManager", a blank line, then "Send error".
            LogWrite(String.Format("Error:{0}\n\n{1}", strFuncName, strContents), EventLogEntryType.Error);
        }

        public static void Info(string strFuncName, string strContents)
        {
            LogWrite(String.Format("Information:{0}\n\n{1}", strFuncName, strContents), EventLogEntryType.Information);
        }

        public static void SendRegLog(string strContents)
        {
            LogWrite(String.Format("SEND_REG_ACCOUNT Sended\n\n{0}", strContents), EventLogEntryType.Information);
        }

        public static void BadResultReceive(string strContents)
        {
            // Logged as Error; the content may be null when no reply was read, and String.Format
            // renders a null argument as empty text.
            LogWrite(String.Format("Bad result received\n\n{0}", strContents), EventLogEntryType.Error);
        }

        public static void SendGetLmStateLog(string strContents)
        {
            LogWrite(String.Format("GET_LM_STATE Sended\n\n{0}", strContents), EventLogEntryType.Information);
        }
        public static void RecvGetLmStateLog(string strContents)
        {
            LogWrite(String.Format("GET_LM_STATE Received\n\n{0}", strContents), EventLogEntryType.Information);
        }

        public static void AccessCheck()
        {
            LogWrite("Access Check", EventLogEntryType.Information);
        }
    }
}
