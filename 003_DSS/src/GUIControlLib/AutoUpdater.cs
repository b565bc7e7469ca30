using System;
using OptionManagement;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 起動時の自動ソフトウェア更新。確認と実行は更新マネージャ(027 UpdateManagerWrapper / 026 UpdateManager)の仕事で、
	/// ここでは自動更新の設定を見て、それを呼ぶかを決める。更新のためにアプリを閉じるときは true。
	/// </summary>
	public static class AutoUpdater
	{
		public static bool ExecuteAutoSoftwareUpdate(OptionManagement.ModuleType module, ref UsrOtherSettings settings)
		{
			UtilDataManager manager = UtilDataManager.GetInstance();
			CfgMnSoftwareUpdate update = null;
			if (manager != null)
			{
				manager.OptionManager.GetCfgMnSoftwareUpdate(out update);
			}
			if (update == null || update.uiValue == 0)
			{
				return false;
			}
			// 更新マネージャ(027)はこのアセンブリから参照できない(027 は別の課題で組み立てる)ので、ここでは更新しない
			Log.Output(Log.LogType.WARNING, "AutoUpdater", "ExecuteAutoSoftwareUpdate", "auto update is on; the update manager is not linked");
			return false;
		}
	}
}
