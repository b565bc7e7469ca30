/*
 * Lets the user edit the workgroup settings in a dialog and then applies them. EditWorkgroup reads
 * the current settings, shows them for editing, stamps the time and writes them back.
 * ChangeRepository then reloads option settings and folders, and ChangeLicenseServer registers the
 * new server locally; both Check methods gate the menu on the same condition.
 */
using System;
using System.Windows.Forms;
using OptionManagement;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// ワークグループメニュー(ライセンスマネージャ使用時): リポジトリとライセンスサーバの変更。
	/// </summary>
	public class WorkGroupEventOperation : EventOperation
	{
		public WorkGroupEventOperation(WorkArea workArea)
			: base(workArea)
		{
		}

		/// <summary>
		/// Returns false without saving when the manager or stored settings are missing or the
		/// dialog is cancelled, so callers act only on an accepted edit.
		/// </summary>
		private bool EditWorkgroup(int titleID)
		{
			UtilDataManager manager = UtilDataManager.GetInstance();
			CfgMnWorkgroup workgroup;
			if (manager == null || manager.OptionManager.GetCfgMnWorkgroup(out workgroup) != Return.retSuccess || workgroup == null)
			{
				return false;
			}
			if (!SettingsDialog.Edit(this.Owner, DSS.GUIResourceLib.Glossary.GetString(titleID), workgroup))
			{
				return false;
			}
			workgroup.dtLicenseServerTime = DateTime.Now;
			manager.OptionManager.SetCfgMnWorkgroup(workgroup);
			return true;
		}

		public void ChangeRepository()
		{
			// Settings are saved even when FileOp is null; only the reload and folder refresh are
			// skipped.
			if (EditWorkgroup(2804) && this.FileOp != null)
			{
				this.FileOp.ApplyOptionSetting();
				this.workArea.RefreshFolders();
			}
		}

		/// <summary>ライセンスサーバを変え、ローカルマシンの登録も合わせる。</summary>
		public void ChangeLicenseServer()
		{
			if (EditWorkgroup(2804))
			{
				CfgMnWorkgroup workgroup;
				// Re-reads the settings just written by EditWorkgroup so the registry gets the
				// saved address and port.
				UtilDataManager.GetInstance().OptionManager.GetCfgMnWorkgroup(out workgroup);
				CommonMethods.GetLMWrapper().SetRegistry(workgroup.strLicenseServerAddress, (int)workgroup.uiLicenseServerPort);
			}
		}

		public bool ChangeRepositoryCheck() { return CommonMethods.LicenseType == CommonMethods.LicenseCheckType.LicenseManager && !CommonMethods.IsOptionDisable(); }
		public bool ChangeLicenseServerCheck() { return ChangeRepositoryCheck(); }
	}
}
