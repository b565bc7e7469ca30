/*
 * Keeps one lazily created OptionManager initialized for the notification module, hands it to
 * callers, and reads the display language from its general user settings. A failed initialization
 * is not stored, so every later GetOptionManager call tries again. Terminate shuts the shared
 * manager down and clears it, so the next call builds a fresh one that rereads the settings.
 */
using System.Reflection;
using OptionManagement;

namespace Notification
{
	/// <summary>
	/// OptionManagerラッパクラス（通知サービスとして初期化したインスタンスを一つ保持する）
	/// </summary>
	internal static class OptionManagerWrapper
	{
		/// <summary>
		/// OptionManagerのインスタンス
		/// </summary>
		private static OptionManager instance;

		/// <summary>
		/// OptionManagerを取得（未生成なら通知サービスとして初期化、失敗時はnull）
		/// </summary>
		internal static OptionManager GetOptionManager()
		{
			if (instance == null)
			{
				OptionManager optMgr = new OptionManager();
				Return ret = optMgr.Initialize(ModuleType.typeNotification);
				if (ret != Return.retSuccess)
				{
					OutLog.Error(MethodBase.GetCurrentMethod(), "OptionManager Initialize: {0}", ret);
					// Returning before the assignment leaves instance null, so GetLanguage also
					// yields null in this case.
					return null;
				}
				instance = optMgr;
			}
			return instance;
		}

		/// <summary>
		/// 表示言語を取得（取得できなければnull）
		/// </summary>
		internal static string GetLanguage()
		{
			OptionManager optMgr = GetOptionManager();
			if (optMgr == null)
			{
				return null;
			}
			CfgUsGeneral general = null;
			((IOptionManager)optMgr).GetCfgUsGeneral(out general);
			return general != null ? general.strLanguageSelectionLanguage : null;
		}

		/// <summary>
		/// OptionManagerの終了（次のGetOptionManagerで最新の設定を読み直す）
		/// </summary>
		internal static void Terminate()
		{
			if (instance != null)
			{
				instance.Terminate();
				instance = null;
			}
		}
	}
}
