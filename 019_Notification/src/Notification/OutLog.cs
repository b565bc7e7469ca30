/*
 * Static front end to one shared file logger for the NotificationManager component. Every method
 * first calls Init, which creates the logger on first use. It then passes on the declaring type
 * name and method name of the given MethodBase, together with the message, exception or format
 * arguments. If the logger could not be created, the call is dropped silently and creation is
 * tried again on the next call. The level methods map one to one onto the logger's levels, except
 * Fatal, which writes at Error level.
 */
using System;
using System.Reflection;
using DSS.DSSLogger;

namespace Notification
{
	/// <summary>
	/// ログ出力クラス
	/// </summary>
	class OutLog
	{
		/// <summary>
		/// ログ出力オブジェクト
		/// </summary>
		private static DSS.DSSLogger.IDssLog logging;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <remarks>呼び出し不可</remarks>
		private OutLog()
		{
		}

		#region ログ出力メソッド
		/// <summary>
		/// Callers pass MethodBase.GetCurrentMethod(), so entries carry the calling class and
		/// method names, such as NotificationMain and CheckFolder.
		/// </summary>
		internal static void Debug(MethodBase method, string message)
		{
			Init();
			if (logging != null)
			{
				logging.Debug(method.DeclaringType.Name, method.Name, message);
			}
		}

		internal static void Debug(MethodBase method, string message, Exception exception)
		{
			Init();
			if (logging != null)
			{
				logging.Debug(method.DeclaringType.Name, method.Name, message, exception);
			}
		}

		/// <summary>
		/// A call with only a string binds to the message overload, and an Exception as the third
		/// argument binds to the exception overload; this one applies when other arguments follow
		/// the format.
		/// </summary>
		internal static void Debug(MethodBase method, string format, params object[] args)
		{
			Init();
			if (logging != null)
			{
				logging.Debug(method.DeclaringType.Name, method.Name, format, args);
			}
		}

		internal static void Info(MethodBase method, string message)
		{
			Init();
			if (logging != null)
			{
				logging.Info(method.DeclaringType.Name, method.Name, message);
			}
		}

		internal static void Info(MethodBase method, string message, Exception exception)
		{
			Init();
			if (logging != null)
			{
				logging.Info(method.DeclaringType.Name, method.Name, message, exception);
			}
		}

		internal static void Info(MethodBase method, string format, params object[] args)
		{
			Init();
			if (logging != null)
			{
				logging.Info(method.DeclaringType.Name, method.Name, format, args);
			}
		}

		internal static void Warn(MethodBase method, string message)
		{
			Init();
			if (logging != null)
			{
				logging.Warn(method.DeclaringType.Name, method.Name, message);
			}
		}

		internal static void Warn(MethodBase method, string message, Exception exception)
		{
			Init();
			if (logging != null)
			{
				logging.Warn(method.DeclaringType.Name, method.Name, message, exception);
			}
		}

		internal static void Warn(MethodBase method, string format, params object[] args)
		{
			Init();
			if (logging != null)
			{
				logging.Warn(method.DeclaringType.Name, method.Name, format, args);
			}
		}

        internal static void Error(MethodBase method, string message)
		{
			Init();
			if (logging != null)
			{
				logging.Error(method.DeclaringType.Name, method.Name, message);
			}
		}

        internal static void Error(MethodBase method, string message, Exception exception)
		{
			Init();
			if (logging != null)
			{
				logging.Error(method.DeclaringType.Name, method.Name, message, exception);
			}
		}

        internal static void Error(MethodBase method, string format, params object[] args)
		{
			Init();
			if (logging != null)
			{
				logging.Error(method.DeclaringType.Name, method.Name, format, args);
			}
		}

        /// <summary>
        /// Fatal entries are written through logging.Error, so they are recorded at Error level.
        /// </summary>
        internal static void Fatal(MethodBase method, string message)
        {
            Init();
            if (logging != null)
            {
                logging.Error(method.DeclaringType.Name, method.Name, message);
            }
        }

        internal static void Fatal(MethodBase method, string message, Exception exception)
        {
            Init();
            if (logging != null)
            {
                logging.Error(method.DeclaringType.Name, method.Name, message, exception);
            }
        }

        internal static void Fatal(MethodBase method, string format, params object[] args)
        {
            Init();
            if (logging != null)
            {
                logging.Error(method.DeclaringType.Name, method.Name, format, args);
            }
        }
		#endregion

		/// <summary>
		/// Gives direct access to the same shared logger, creating it if needed; it is null when
		/// creation fails.
		/// </summary>
		internal static DSS.DSSLogger.IDssLog Log
		{
			get
			{
				Init();
				return logging;
			}
		}

		/// <summary>
		/// ログ出力オブジェクトにインスタンス生成
		/// </summary>
		private static void Init()
		{
			// A null result leaves logging null, so the next call tries GetFileLogger again.
			if (logging == null)
			{
				logging = LogManager.GetFileLogger(ComponentType.NotificationManager);
			}
		}
	}
}
