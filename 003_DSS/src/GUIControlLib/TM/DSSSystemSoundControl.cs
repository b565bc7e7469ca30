/*
 * Process-wide singleton that silences system sounds while the program runs. When the general
 * setting's system sound is Off, Start saves the user's current sound scheme name from the
 * registry and sets the silent scheme; Stop writes the saved name back. savedScheme doubles as the
 * switched flag, so a repeated Start cannot overwrite the saved name with .None, and Stop without
 * Start does nothing.
 */
using System;
using Microsoft.Win32;
using OptionManagement;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// システム音の制御: 全般設定のシステム音が Off なら、起動中はユーザーのサウンドスキームを
	/// 無音(.None)に切り替え、終了時に元のスキームへ戻す。
	/// </summary>
	public class DSSSystemSoundControl
	{
		/// <summary>サウンドスキームのキー (既定値が現在のスキーム名)</summary>
		private const string cSCHEME_KEY = @"AppEvents\Schemes";

		/// <summary>無音スキーム名</summary>
		private const string cNONE_SCHEME = ".None";

		private static DSSSystemSoundControl instance;

		/// <summary>切り替える前のスキーム (null = 切り替えていない)</summary>
		private string savedScheme;

		private DSSSystemSoundControl()
		{
		}

		public static DSSSystemSoundControl GetDSSSystemSoundControl()
		{
			if (instance == null)
			{
				instance = new DSSSystemSoundControl();
			}
			return instance;
		}

		/// <summary>設定がシステム音 Off のとき、スキームを無音にする。</summary>
		public void StartControlSystemSound()
		{
			UtilDataManager util = UtilDataManager.GetInstance();
			CfgUsGeneral general = util == null ? null : util.CfgGeneral;
			// Returns early when settings are unavailable, the option is not Off, or the scheme is
			// already switched.
			if (general == null || general.uiSystemSound != (uint)SystemSound.Off || this.savedScheme != null)
			{
				return;
			}
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(cSCHEME_KEY))
			{
				// A missing or non-string default value is saved as an empty string, so
				// savedScheme still becomes non-null and marks the switch.
				this.savedScheme = (key.GetValue(string.Empty) as string) ?? string.Empty;
				key.SetValue(string.Empty, cNONE_SCHEME);
			}
			Log.Output(Log.LogType.INFO, "DSSSystemSoundControl", "StartControlSystemSound", "システム音Off: " + this.savedScheme);
		}

		/// <summary>無音にしていたスキームを元に戻す。</summary>
		public void StopControlSystemSound()
		{
			if (this.savedScheme == null)
			{
				return;
			}
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(cSCHEME_KEY))
			{
				key.SetValue(string.Empty, this.savedScheme);
			}
			// Cleared so a later Start can switch again and a second Stop does nothing.
			this.savedScheme = null;
		}
	}
}
