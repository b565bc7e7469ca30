using System;
using DSS.DSSLogger;
using DSS.FileOperationLib.FolderAttributes;

namespace DSS.FileOperationLib.Log
{
    /// <summary>
    /// Static wrapper that sends messages to the file log of the component this process runs as.
    /// </summary>
    class Logging
    {
        //メッセージ関連
        internal const string msgNull = "(null)";
        internal const string msgTab = "\t";
        internal const string msgNoWorkitems = "No Workitems";
        internal const string msgGetSrcFolder = "Get source folder:";
        internal const string msgGetDestFolder = "Get dest folder:";
        internal const string msgGetFolder = "Get folder:";
        internal const string msgGetItem = "Get item:";
        internal const string msgVirtualFolder = "Virtual Folder";
        internal const string msgGetCfgFdFolderList = "GetCfgFdFolderList";
        internal const string msgRemoveCfgFdFolder = "RemoveCfgFdFolder";
        internal const string msgMyPCFolderRootIsNull = "myPCFolderRoot is null";

        /// <summary>
        /// Created once on first use; after that the component type is not read again.
        /// </summary>
        static IDssLog dsslog;

        private Logging()
        {
        }

        /// <summary>
        /// Debula.
        /// </summary>
        /// <param name="className">The name of the class.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="message">A message to log.</param>
        public static void Debug(string className, string methodName, string message)
        {
            // Every entry point calls Init first, so logging works without any setup call. A null
            // logger makes every call do nothing.
            Init();
            if (dsslog != null)
            {
                dsslog.Debug(className, methodName, message);
            }
        }
        /// <summary>
        /// Debula.
        /// </summary>
        /// <param name="className">The name of the class.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="message">A message to log.</param>
        /// <param name="exception">An exception to log.</param>
        public static void Debug(string className, string methodName, string message, Exception exception)
        {
            Init();
            if (dsslog != null)
            {
                dsslog.Debug(className, methodName, message, exception);
            }
        }
        /// <summary>
        /// Debula.
        /// </summary>
        /// <param name="className">The name of the class.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="format">A format.</param>
        /// <param name="args">An array of objects to write using format.</param>
        public static void Debug(string className, string methodName, string format, params object[] args)
        {
            Init();
            if (dsslog != null)
            {
                dsslog.Debug(className, methodName, format, args);
            }
        }

        /// <summary>
        /// Informasyon
        /// </summary>
        /// <param name="className">The name of the class.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="message">A message to log.</param>
        public static void Info(string className, string methodName, string message)
        {
            Init();
            if (dsslog != null)
            {
                dsslog.Info(className, methodName, message);
            }
        }
        /// <summary>
        /// Informasyon
        /// </summary>
        /// <param name="className">The name of the class.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="message">A message to log.</param>
        /// <param name="exception">An exception to log.</param>
        public static void Info(string className, string methodName, string message, Exception exception)
        {
            Init();
            if (dsslog != null)
            {
                dsslog.Info(className, methodName, message, exception);
            }
        }
        /// <summary>
        /// Informasyon
        /// </summary>
        /// <param name="className">The name of the class.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="format">A format.</param>
        /// <param name="args">An array of objects to write using format.</param>
        public static void Info(string className, string methodName, string format, params object[] args)
        {
            Init();
            if (dsslog != null)
            {
                dsslog.Info(className, methodName, format, args);
            }
        }

        /// <summary>
        /// 警告
        /// </summary>
        /// <param name="className">The name of the class.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="message">A message to log.</param>
        public static void Warn(string className, string methodName, string message)
        {
            Init();
            if (dsslog != null)
            {
                dsslog.Warn(className, methodName, message);
            }
        }
        /// <summary>
        /// 警告
        /// </summary>
        /// <param name="className">The name of the class.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="message">A message to log.</param>
        /// <param name="exception">An exception to log.</param>
        public static void Warn(string className, string methodName, string message, Exception exception)
        {
            Init();
            if (dsslog != null)
            {
                dsslog.Warn(className, methodName, message, exception);
            }
        }
        /// <summary>
        /// 警告
        /// </summary>
        /// <param name="className">The name of the class.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="format">A format.</param>
        /// <param name="args">An array of objects to write using format.</param>
        public static void Warn(string className, string methodName, string format, params object[] args)
        {
            Init();
            if (dsslog != null)
            {
                dsslog.Warn(className, methodName, format, args);
            }
        }

        /// <summary>
        /// エラー
        /// </summary>
        /// <param name="className">The name of the class.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="message">A message to log.</param>
        public static void Error(string className, string methodName, string message)
        {
            Init();
            if (dsslog != null)
            {
                dsslog.Error(className, methodName, message);
            }
        }
        /// <summary>
        /// エラー
        /// </summary>
        /// <param name="className">The name of the class.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="message">A message to log.</param>
        /// <param name="exception">An exception to log.</param>
        public static void Error(string className, string methodName, string message, Exception exception)
        {
            Init();
            if (dsslog != null)
            {
                dsslog.Error(className, methodName, message, exception);
            }
        }
        /// <summary>
        /// エラー
        /// </summary>
        /// <param name="className">The name of the class.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="format">A format.</param>
        /// <param name="args">An array of objects to write using format.</param>
        public static void Error(string className, string methodName, string format, params object[] args)
        {
            Init();
            if (dsslog != null)
            {
                dsslog.Error(className, methodName, format, args);
            }
        }

        /// <summary>
        /// 致命的
        /// </summary>
        /// <param name="className">The name of the class.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="message">A message to log.</param>
        public static void Fatal(string className, string methodName, string message)
        {
            Init();
            if (dsslog != null)
            {
                dsslog.Fatal(className, methodName, message);
            }
        }
        /// <summary>
        /// 致命的
        /// </summary>
        /// <param name="className">The name of the class.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="message">A message to log.</param>
        /// <param name="exception">An exception to log.</param>
        public static void Fatal(string className, string methodName, string message, Exception exception)
        {
            Init();
            if (dsslog != null)
            {
                dsslog.Fatal(className, methodName, message, exception);
            }
        }
        /// <summary>
        /// 致命的
        /// </summary>
        /// <param name="className">The name of the class.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="format">A format.</param>
        /// <param name="args">An array of objects to write using format.</param>
        public static void Fatal(string className, string methodName, string format, params object[] args)
        {
            Init();
            if (dsslog != null)
            {
                dsslog.Fatal(className, methodName, format, args);
            }
        }

        /// <summary>
        /// Logging a debug when the error occurs
        /// </summary>
        /// <param name="result">process result</param>
        /// <param name="className">The name of the class.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="format">A format.</param>
        /// <param name="args">An array of objects to write using format.</param>
        internal static void FailedDebug(ResultCode result, string className, string methodName, string format, params object[] args)
        {
            // Writes only on failure, so callers can log a result without checking it first;
            // Success writes nothing.
            if (result != ResultCode.Success)
            {
                Init();
                if (dsslog != null)
                {
                    dsslog.Debug(className, methodName, format, args);
                }
            }
        }

        /// <summary>
        /// Logging a Information when the error occurs
        /// </summary>
        /// <param name="result">process result</param>
        /// <param name="className">The name of the class.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="format">A format.</param>
        /// <param name="args">An array of objects to write using format.</param>
        internal static void FailedInfo(ResultCode result, string className, string methodName, string format, params object[] args)
        {
            if (result != ResultCode.Success)
            {
                Init();
                if (dsslog != null)
                {
                    dsslog.Info(className, methodName, format, args);
                }
            }
        }

        /// <summary>
        /// Logging a warn when the error occurs
        /// </summary>
        /// <param name="result">process result</param>
        /// <param name="className">The name of the class.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="format">A format.</param>
        /// <param name="args">An array of objects to write using format.</param>
        internal static void FailedWarn(ResultCode result, string className, string methodName, string format, params object[] args)
        {
            if (result != ResultCode.Success)
            {
                Init();
                if (dsslog != null)
                {
                    dsslog.Warn(className, methodName, format, args);
                }
            }
        }

        /// <summary>
        /// Logging a error when the error occurs
        /// </summary>
        /// <param name="result">process result</param>
        /// <param name="className">The name of the class.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="format">A format.</param>
        /// <param name="args">An array of objects to write using format.</param>
        internal static void FailedError(ResultCode result, string className, string methodName, string format, params object[] args)
        {
            if (result != ResultCode.Success)
            {
                Init();
                if (dsslog != null)
                {
                    dsslog.Error(className, methodName, format, args);
                }
            }
        }

        /// <summary>
        /// Logging a fatal when the error occurs
        /// </summary>
        /// <param name="result">process result</param>
        /// <param name="className">The name of the class.</param>
        /// <param name="methodName">The name of the method.</param>
        /// <param name="format">A format.</param>
        /// <param name="args">An array of objects to write using format.</param>
        internal static void FailedFatal(ResultCode result, string className, string methodName, string format, params object[] args)
        {
            if (result != ResultCode.Success)
            {
                Init();
                if (dsslog != null)
                {
                    dsslog.Fatal(className, methodName, format, args);
                }
            }
        }

        /// <summary>
        /// Get the log.
        /// </summary>
        internal static IDssLog Instance
        {
            get 
            {
                Init();
                return dsslog; 
            }
        }

        /// <summary>
        /// Logging String
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        internal static string Str(string str)
        {
            if (str == null)
            {
                return msgNull;
            }
            return str;
        }

        /// <summary>
        /// Logging Path
        /// </summary>
        /// <param name="path">Path</param>
        /// <returns>string</returns>
        internal static string Str(Path path)
        {
            // A Path whose PathIs is null logs the same as a null Path.
            if (null == path || null == path.PathIs)
            {
                return msgNull;
            }
            return path.PathIs;
        }
     /// <summary>
        /// Logging Args
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        internal static string Args(params object[] args)
        {
            // Example: Args("a", null, 3) gives "Args: a, (null), 3"; with no arguments it gives
            // "Args: ".
            string str = string.Empty;
            if (args != null)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    if (str.Length > 0)
                    {
                        str += ", ";
                    }
                    if (args[i] != null)
                    {
                        str += args[i].ToString();
                    }
                    else
                    {
                        str += msgNull;
                    }
                }
            }
            str = str.Insert(0, "Args: ");

            return str;
        }

        /// <summary>
        /// process result Argument
        /// </summary>
        /// <param name="result">process result</param>
        /// <param name="args">Information about the arguments</param>
        /// <returns></returns>
        internal static string ResArgs(object result, params object[] args)
        {
            string str = string.Empty;
            // A null result adds nothing, so the text starts with the tab, then the Args text.
            if (result != null)
            {
                str += result.ToString();
            }
            str += msgTab;
            str += Args(args);

            return str;
        }
 
        private static void Init()
        {
            // This check is not locked, so two threads logging at the same moment may each create
            // a logger; the last one assigned is kept.
            if (dsslog == null)
            {
                UtilityLib.ComponentType cType = UtilityLib.AppEnvironment.GetComponentType();
                switch (cType)
                {
                    case UtilityLib.ComponentType.DictationModule:
                        dsslog = LogManager.GetFileLogger(ComponentType.DictationModule);
                        break;
                    case UtilityLib.ComponentType.TranscriptionModule:
                        dsslog = LogManager.GetFileLogger(ComponentType.TranscriptionModule);
                        break;
                    case UtilityLib.ComponentType.PlaybackControl:
                        dsslog = LogManager.GetFileLogger(ComponentType.PlaybackControl);
                        break;
                    case UtilityLib.ComponentType.Notification:
                        dsslog = LogManager.GetFileLogger(ComponentType.Notification);                        
                        break;
                    // Any component type not listed here, including unknown ones, logs to the
                    // AMControl_CORE file.
                    default:
                        dsslog = LogManager.GetFileLogger(ComponentType.AMControl_CORE);                        
                        break;
                }
            }
        }
    }
}
