/*
 * Static logging helper for the library: every call lazily creates one shared IDssLog through
 * Init, then forwards the message tagged with the declaring type name and method name taken from
 * the MethodBase argument. The logger choice depends on the component type reported by
 * AppEnvironment and is fixed after the first successful call. The Failed variants log only when a
 * ResultCode is not True, StackTraceError appends up to five caller frames, and Args builds the
 * argument text used in entry logs.
 */
using System;
using DSS.DSSLogger;
using System.Diagnostics;
using System.Reflection;

namespace DSS.PlayerLib
{
    using ResultCode = DSS.FileOperationLib.ResultCode;
    class PlayerLog
    {
        #region フィールド private

        /// <summary>
        /// Null until the first Init; afterwards every method and the Log property share this one
        /// instance. If LogManager returns null, Init tries again on the next call and messages are
        /// dropped until then.
        /// </summary>
        private static IDssLog logging = null;

        #endregion

        /// <summary>
        /// Private so the class is only used through its static members.
        /// </summary>
        private PlayerLog()
        {
        }

        #region string

        #region public static

        /// <summary>
        /// Every overload reads method.DeclaringType.Name, so method must be non-null and belong to
        /// a type; a null argument throws before anything is written.
        /// </summary>
        internal static void Debug(MethodBase method, String message)
        {
            Init();
            if (logging != null)
            {
                logging.Debug(method.DeclaringType.Name, method.Name, message);
            }
        }

        /// <summary>
        /// A call with a string and an Exception binds here rather than to the params overload, so
        /// the exception reaches the logger as its own argument.
        /// </summary>
        internal static void Debug(MethodBase method, String message, Exception exception)
        {
            Init();
            if (logging != null)
            {
                logging.Debug(method.DeclaringType.Name, method.Name, message, exception);
            }
        }

        /// <summary>
        /// Formatting is left to the logger; a call with only a message string binds to the
        /// two-argument overload instead of this one.
        /// </summary>
        internal static void Debug(MethodBase method, String format, params object[] args)
        {
            Init();
            if (logging != null)
            {
                logging.Debug(method.DeclaringType.Name, method.Name, format, args);
            }
        }

        #endregion public static


        #region public static

        /// <summary>
        /// Same shape as Debug at info level; ConverterBase passes the output of Args() as the
        /// message.
        /// </summary>
        internal static void Info(MethodBase method, String message)
        {
            Init();
            if (logging != null)
            {
                logging.Info(method.DeclaringType.Name, method.Name, message);
            }
        }

        internal static void Info(MethodBase method, String message, Exception exception)
        {
            Init();
            if (logging != null)
            {
                logging.Info(method.DeclaringType.Name, method.Name, message, exception);
            }
        }

        internal static void Info(MethodBase method, String format, params object[] args)
        {
            Init();
            if (logging != null)
            {
                logging.Info(method.DeclaringType.Name, method.Name, format, args);
            }
        }

        #endregion public static


        #region public static

        /// <summary>
        /// Warn level; Stop in ConverterBase uses it to bracket its wait on the worker thread.
        /// </summary>
        internal static void Warn(MethodBase method, String message)
        {
            Init();
            if (logging != null)
            {
                logging.Warn(method.DeclaringType.Name, method.Name, message);
            }
        }

        internal static void Warn(MethodBase method, String message, Exception exception)
        {
            Init();
            if (logging != null)
            {
                logging.Warn(method.DeclaringType.Name, method.Name, message, exception);
            }
        }

        internal static void Warn(MethodBase method, String format, params object[] args)
        {
            Init();
            if (logging != null)
            {
                logging.Warn(method.DeclaringType.Name, method.Name, format, args);
            }
        }

        #endregion public static


        #region public static

        /// <summary>
        /// Error level; Dispose in ConverterBase passes string.Empty with the caught exception.
        /// </summary>
        internal static void Error(MethodBase method, String message)
        {
            Init();
            if (logging != null)
            {
                logging.Error(method.DeclaringType.Name, method.Name, message);
            }
        }

        internal static void Error(MethodBase method, String message, Exception exception)
        {
            Init();
            if (logging != null)
            {
                logging.Error(method.DeclaringType.Name, method.Name, message, exception);
            }
        }


        internal static void Error(MethodBase method, String format, params object[] args)
        {
            Init();
            if (logging != null)
            {
                logging.Error(method.DeclaringType.Name, method.Name, format, args);
            }
        }

        #endregion public static


        #region public static

        /// <summary>
        /// Fatal messages are written through logging.Error, so they appear at error level, unlike
        /// FailedFatal which calls logging.Fatal.
        /// </summary>
        internal static void Fatal(MethodBase method, String message)
        {
            Init();
            if (logging != null)
            {
                logging.Error(method.DeclaringType.Name, method.Name, message);
            }
        }


        internal static void Fatal(MethodBase method, String message, Exception exception)
        {
            Init();
            if (logging != null)
            {
                logging.Error(method.DeclaringType.Name, method.Name, message, exception);
            }
        }


        internal static void Fatal(MethodBase method, String format, params object[] args)
        {
            Init();
            if (logging != null)
            {
                logging.Error(method.DeclaringType.Name, method.Name, format, args);
            }
        }

        #endregion public static

        #endregion


        /// <summary>
        /// Init is deferred until a failure, so a True result costs only the comparison;
        /// ConverterBase passes its result to FailedError so only failures reach the log.
        /// </summary>
        internal static void FailedDebug(ResultCode result, MethodBase method, String format, params object[] args)
        {
            if (result != ResultCode.True)
            {
                Init();
                if (logging != null)
                {
                    logging.Debug(method.DeclaringType.Name, method.Name, format, args);
                }
            }
        }

        internal static void FailedInfo(ResultCode result, MethodBase method, String format, params object[] args)
        {
            if (result != ResultCode.True)
            {
                Init();
                if (logging != null)
                {
                    logging.Info(method.DeclaringType.Name, method.Name, format, args);
                }
            }
        }

        internal static void FailedWarn(ResultCode result, MethodBase method, String format, params object[] args)
        {
            if (result != ResultCode.True)
            {
                Init();
                if (logging != null)
                {
                    logging.Warn(method.DeclaringType.Name, method.Name, format, args);
                }
            }
        }

        internal static void FailedError(ResultCode result, MethodBase method, String format, params object[] args)
        {
            if (result != ResultCode.True)
            {
                Init();
                if (logging != null)
                {
                    logging.Error(method.DeclaringType.Name, method.Name, format, args);
                }
            }
        }

        /// <summary>
        /// The only method here that calls logging.Fatal.
        /// </summary>
        internal static void FailedFatal(ResultCode result, MethodBase method, String format, params object[] args)
        {
            if (result != ResultCode.True)
            {
                Init();
                if (logging != null)
                {
                    logging.Fatal(method.DeclaringType.Name, method.Name, format, args);
                }
            }
        }


        #region public static

        /// <summary>
        /// Frame 0 of the captured trace is this method and frame 1 its caller, so starting at
        /// depth 2 skips both and logs at most five further frames, numbered from 0. With
        /// FrameCount 4, frames 2 and 3 are logged as [0] and [1].
        /// </summary>
        internal static void StackTraceError(MethodBase method)
        {
            Init();
            if (logging != null)
            {
                StackTrace st = new StackTrace();
                for (int depth = 2, stack = 0; (depth < st.FrameCount) && (stack < 5); depth++, stack++)
                {
                    StackFrame sfrm = st.GetFrame(depth);
                    MethodBase mtd = sfrm.GetMethod();
                    // Each frame becomes a separate error entry tagged with the caller's type and
                    // method, not with the frame's own.
                    String frame = String.Format("StackTrace: [{0}] {1}.{2}()", 
                                                    stack, mtd.DeclaringType.FullName, mtd.Name);
                    logging.Error(method.DeclaringType.Name, method.Name, frame);
                }
            }
        }

        internal static void StackTraceError(MethodBase method, String format, params object[] args)
        {
            Init();
            if (logging != null)
            {
                // The message is written first, then the same frame walk as the overload above.
                logging.Error(method.DeclaringType.Name, method.Name, format, args);

                StackTrace st = new StackTrace();
                for (int depth = 2, stack = 0; (depth < st.FrameCount) && (stack < 5); depth++, stack++)
                {
                    StackFrame sfrm = st.GetFrame(depth);
                    MethodBase mtd = sfrm.GetMethod();
                    String frame = String.Format("StackTrace: [{0}] {1}.{2}()",
                                                    stack, mtd.DeclaringType.FullName, mtd.Name);
                    logging.Error(method.DeclaringType.Name, method.Name, frame);
                }
            }
        }

        #endregion public static


        #region 引数
        /* 引数 */ 
        internal static String Args(params object[] args)
        {
            // Joins arguments with commas and writes (null) for null items: Args(1, null, "a")
            // gives "Args: 1, (null), a". No arguments, or a null array, gives just "Args: ".
            String str = String.Empty;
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
                        str += "(null)";
                    }
                }
            }
            // The prefix is added after the loop so the comma check on str.Length sees only
            // argument text.
            str = str.Insert(0, "Args: ");

            return str;
        }
        #endregion

        /* ログ */
        internal static IDssLog Log
        {
            // Exposes the shared logger for direct use; it can be null if Init could not get one.
            get 
            {
                Init();
                return logging; 
            }
        }

        
        private static void Init()
        {
            if (logging == null)
            {
                // Maps the component type to a logger kind; Notification uses the LogViewer logger
                // and any unmatched type uses Common.
                DSS.UtilityLib.ComponentType component = DSS.UtilityLib.AppEnvironment.GetComponentType();

                switch (component)
                {
                case DSS.UtilityLib.ComponentType.DictationModule:
                    logging = LogManager.GetFileLogger(DSS.DSSLogger.ComponentType.DictationModule);
                    break;
                case DSS.UtilityLib.ComponentType.TranscriptionModule:
                    logging = LogManager.GetFileLogger(DSS.DSSLogger.ComponentType.TranscriptionModule);
                    break;
                case DSS.UtilityLib.ComponentType.PlaybackControl:
                    logging = LogManager.GetFileLogger(DSS.DSSLogger.ComponentType.PlaybackControl);
                    break;
                case DSS.UtilityLib.ComponentType.Notification:
                    logging = LogManager.GetFileLogger(DSS.DSSLogger.ComponentType.LogViewer);
                    break;
                default:
                    logging = LogManager.GetFileLogger(DSS.DSSLogger.ComponentType.Common);
                    break;
                }
            }
        }
    }
}
