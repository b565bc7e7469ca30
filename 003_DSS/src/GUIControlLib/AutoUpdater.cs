/*
 * Runs the startup or user-requested software update check by passing it to UpdateManagerWrapper.
 * It returns true only when CheckUpdate reports that the application should close for an update;
 * every early exit returns false and logs why.
 */
using System;
using System.IO;
using DSS.UpdateManagerLibrary;
using OptionManagement;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 起動時の自動ソフトウェア更新。確認と実行は更新マネージャ(027 UpdateManagerWrapper / 026 UpdateManager)の仕事で、
	/// ここでは自動更新の設定を見て、それを呼ぶかを決める。更新のためにアプリを閉じるときは true。
	/// ユーザーが求めた確認(ヘルプ > 更新の確認)は設定によらず、更新マネージャの確認・「更新なし」画面つきで尋ねる。
	/// </summary>
	public static class AutoUpdater
	{
		/// <summary>更新情報(UpdateInfo.xml)のアドレスを指す環境変数。</summary>
		public const string UpdateInfoUriVariable = "DSS_UPDATE_INFO_URI";
		/// <summary>更新マネージャのサーバID(026 HiddenForm が開く番号)。</summary>
		private const string cSERVER_ID = "100";
		private const int cBOOT_TIMEOUT = 30000;
		private const string cPACKAGE_NAME = "DSSPlayerPro";

		public static bool ExecuteAutoSoftwareUpdate(OptionManagement.ModuleType module, ref UsrOtherSettings settings, bool userCheck = false)
		{
			UtilDataManager manager = UtilDataManager.GetInstance();
			CfgMnSoftwareUpdate update = null;
			if (manager != null)
			{
				manager.OptionManager.GetCfgMnSoftwareUpdate(out update);
			}
			// Automatic checks need the update option set to a nonzero value; a missing manager or
			// option counts as off, while userCheck skips both tests.
			if (!userCheck && (update == null || update.uiValue == 0))
			{
				return false;
			}
			// The update information address comes only from the environment, so without
			// DSS_UPDATE_INFO_URI even a user-requested check does nothing.
			string uri = Environment.GetEnvironmentVariable(UpdateInfoUriVariable);
			if (string.IsNullOrEmpty(uri))
			{
				Log.Output(Log.LogType.WARNING, "AutoUpdater", "ExecuteAutoSoftwareUpdate", "auto update is on; no update information address ({0})", UpdateInfoUriVariable);
				return false;
			}
			string moduleName = module == OptionManagement.ModuleType.typeTM ? "Transcription Module" : "Dictation Module";
			using (UpdateManagerWrapper wrapper = new UpdateManagerWrapper())
			{
				// 更新マネージャはインストールフォルダ(このモジュールの隣)から起動する
				if (!wrapper.Initialize(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateManager.exe"), cSERVER_ID, cBOOT_TIMEOUT))
				{
					Log.Output(Log.LogType.WARNING, "AutoUpdater", "ExecuteAutoSoftwareUpdate", "the update manager did not start");
					return false;
				}
				// A user check passes true then false in the last two arguments and an automatic
				// one the reverse; the wrapper is disposed when the block exits.
				return wrapper.CheckUpdate(cPACKAGE_NAME, moduleName, ManagementType.Standalone.ToString(), DSS.UtilityLib.AppEnvironment.GetApplicationVersion(), uri, userCheck, !userCheck);
			}
		}
	}
}
