/*
 * Backs the Help menu. It locates the language-specific help file, shows version boxes for both
 * modules, starts an update check through AutoUpdater, and hands firmware updates to the device
 * event. Each *Check method enables its item only when the object that command needs is present.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DSS.GUIResourceLib;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// ヘルプメニュー: ヘルプファイル、バージョン情報、更新の確認。
	/// </summary>
	public class HelpEventOperation : EventOperation
	{
		private string helpTextPath;

		public HelpEventOperation(WorkArea workArea)
			: base(workArea)
		{
		}

		/// <summary>表示言語のヘルプファイル(i18n/言語/Help.chm)のパス。</summary>
		public string GetHelpTextPath()
		{
			// Built once and cached, so a later change of CommonData.DefaultLanguage does not
			// change the path. The result has the form StartupPath\i18n\<language>\Help.chm.
			if (this.helpTextPath == null)
			{
				this.helpTextPath = Path.Combine(Path.Combine(Path.Combine(Application.StartupPath, "i18n"), CommonData.DefaultLanguage), "Help.chm");
			}
			return this.helpTextPath;
		}

		public void AboutDictationModule()
		{
			MessageBox.Show(this.Owner, Glossary.GetString(2804) + "\r\nDictation Module " + Application.ProductVersion, Glossary.GetString(2804));
		}

		public void AboutTranscriptionModule()
		{
			MessageBox.Show(this.Owner, Glossary.GetString(2804) + "\r\nTranscription Module " + Application.ProductVersion, Glossary.GetString(2804));
		}

		/// <summary>ソフトウェアの更新を確かめる(自動更新の設定によらず、確認画面つき)。</summary>
		public void UpdatesDictationModule()
		{
			UtilDataManager manager = UtilDataManager.GetInstance();
			if (manager == null) return;
			OptionManagement.UsrOtherSettings settings = manager.UserOtherSettings;
			// When the update call returns true and a main form exists, the main form is closed.
			if (AutoUpdater.ExecuteAutoSoftwareUpdate(manager.Module, ref settings, true) && this.workArea.ParentFormMain != null)
			{
				this.workArea.ParentFormMain.Close();
			}
		}

		public bool UpdatesDictationModuleCheck() { return UtilDataManager.GetInstance() != null; }

		public void UpdatesDeviceFirmware()
		{
			this.workArea.DeviceEvent.Synchronize();
		}

		/// <summary>
		/// Firmware updates are offered only while a device is connected.
		/// </summary>
		public bool UpdatesDeviceFirmwareCheck() { return IsConnectedDevice(); }

		public bool IsConnectedDevice()
		{
			return this.workArea.DeviceTreeObj.HasDevice;
		}
	}
}
