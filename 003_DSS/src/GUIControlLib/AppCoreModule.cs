/*
 * Hands out one shared FileOperation for the running module, creating it lazily on the first
 * GetFileOperation call and releasing it in Dispose. CommonMethods.IsTrainingMode and
 * ShowMainWindow are read only when it is first created, so they must be set before that call.
 */
using System;
using DSS.FileOperationLib;

namespace DSS.GUIControlLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;

	/// <summary>
	/// モジュールのファイル操作(003 FileOperation)を一つ用意して渡す。
	/// </summary>
	public static class AppCoreModule
	{
		private static FileOperation fileOperation;

		/// <summary>初回に UtilDataManager のオプションで FileOperation を初期化する。</summary>
		public static FileOperation GetFileOperation()
		{
			// A null cache is retried on every call, so a failed start is attempted again later.
			if (fileOperation == null)
			{
				if (FileOperation.Instance != null)
				{
					fileOperation = FileOperation.Instance;
					return fileOperation;
				}
				UtilDataManager manager = UtilDataManager.GetInstance();
				if (manager == null)
				{
					return null;
				}
				// Any module other than typeTM is treated as dictation.
				ModuleType module = manager.Module == OptionManagement.ModuleType.typeTM ? ModuleType.TranscriptionModule : ModuleType.DictationModule;
				FileOperation instance;
				ResultCode result = FileOperation.Initialize(module, SystemType.Standalone, manager.OptionManager,
					CommonMethods.IsTrainingMode, CommonMethods.ShowMainWindow, out instance);
				Log.Output(Log.LogType.INFO, "AppCoreModule", "GetFileOperation", "FileOperation.Initialize: {0}", result);
				fileOperation = instance ?? FileOperation.Instance;
			}
			return fileOperation;
		}

		public static void Dispose()
		{
			if (fileOperation != null)
			{
				fileOperation.Terminate();
				// Clearing the cache lets a later GetFileOperation start a fresh instance.
				fileOperation = null;
			}
		}
	}
}
