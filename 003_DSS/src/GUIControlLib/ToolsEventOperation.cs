using System;
using System.Collections;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using DSS.DictationLib;
using DSS.FileOperationLib;
using DSS.TransferOperationLib;
using DSS.UtilityLib;
using OptionManagement;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// ツールメニュー: メール/FTP 送信の予約(送信トレイへ)、送受信(TransferOperation)、ホットキー、OLE、スピーカ、オプション。
	/// </summary>
	public class ToolsEventOperation : EventOperation
	{
		public delegate void MailEvent();
		public delegate void ToolItemEvent();

		/// <summary>ホットキー(グローバルなキー割り当て)。</summary>
		public class HotkeyHolder : IDisposable
		{
			private bool enabled = true;

			public bool Enabled
			{
				get { return this.enabled; }
				set { this.enabled = value; }
			}

			public void Dispose()
			{
				this.enabled = false;
			}
		}

		private readonly HotkeyHolder guiHotkey = new HotkeyHolder();
		private TransferOperation transferOperation;
		private TransferMode sendMode = TransferMode.All;

		public event EventOperation.HotkeyRefreshEvent HotkeyRefresh;
		public event MailEvent MailStart;
		public event MailEvent MailEnd;
		public event MailEvent ProfileRefresh;
		public event ToolItemEvent toolItemRefreshEvent;
		public event ToolItemEvent SelectProfileChange;
		public event ToolItemEvent SendAndreceiveCompEvent;

		public ToolsEventOperation(WorkArea workArea)
			: base(workArea)
		{
		}

		public HotkeyHolder GuiHotkey
		{
			get { return this.guiHotkey; }
		}

		#region 送受信
		private TransferOperation Transfer
		{
			get
			{
				if (this.transferOperation == null && UtilDataManager.GetInstance() != null)
				{
					OptionManager option = UtilDataManager.GetInstance().OptionManager;
					TransferOperation transfer = new TransferOperation(option);
					TransferOperationExec exec;
					TransferResult result = transfer.Initialize(UtilDataManager.GetInstance().Module, SystemType.Standalone, option, out exec);
					Log.Output(Log.LogType.INFO, "ToolsEventOperation", "Transfer", result.ToString());
					this.transferOperation = transfer;
				}
				return this.transferOperation;
			}
		}

		/// <summary>送信か受信をしている最中か。</summary>
		public bool IsProcessing
		{
			get { return this.transferOperation != null && this.transferOperation.IsProcessing; }
		}

		private void StartTransfer(TransferMode mode)
		{
			if (this.Transfer == null) return;
			if (this.MailStart != null) this.MailStart();
			TransferResult result = this.Transfer.StartTransferOperation(mode);
			Log.Output(Log.LogType.INFO, "ToolsEventOperation", "StartTransfer", "{0}: {1}", mode, result);
			if (this.MailEnd != null) this.MailEnd();
			if (this.SendAndreceiveCompEvent != null) this.SendAndreceiveCompEvent();
			this.workArea.RefreshList();
		}

		public void SendAndReceive() { StartTransfer(TransferMode.All); }
		public void Send() { StartTransfer(TransferMode.Send); }
		public void Receive() { StartTransfer(TransferMode.Recv); }

		public bool SendAndReceiveCheck() { return !IsProcessing && UtilDataManager.GetInstance() != null; }

		/// <summary>分割ボタンの面: 次に押したときの送受信の種類を決める。</summary>
		public void SetSendMode()
		{
			this.sendMode = TransferMode.All;
		}

		public TransferMode SendMode
		{
			get { return this.sendMode; }
		}

		public void StopTransferOperation(TransferMode mode)
		{
			if (this.transferOperation != null)
			{
				this.transferOperation.StopTransferOperation(mode);
			}
		}
		#endregion

		#region メール/FTP 送信の予約
		/// <summary>選んだディクテーションを、メールプロファイルで送るよう送信トレイへ入れる。</summary>
		public void SubmitForEmail(string profileName)
		{
			if (!HasSelection) return;
			CommandSpecification spec;
			Done(this.FileOp.ReservationOfEMail(this.Folder, this.Selected, profileName, out spec), "SubmitForEmail");
		}

		/// <summary>既定(一覧の先頭)のメールプロファイルで送信トレイへ入れる。</summary>
		public void SubmitForEmail()
		{
			SubmitForEmail(DefaultProfile());
		}

		private static string DefaultProfile()
		{
			UtilDataManager manager = UtilDataManager.GetInstance();
			ArrayList profiles = manager == null ? new ArrayList() : manager.CfgMfEmailProfileList;
			foreach (object item in profiles)
			{
				CfgMfEmailProfile profile = item as CfgMfEmailProfile;
				if (profile != null)
				{
					return profile.strProfileName;
				}
			}
			return string.Empty;
		}

		public bool SubmitForEmailCheck() { return HasSelection; }

		public void SubmitForFTP()
		{
			if (!HasSelection) return;
			CommandSpecification spec;
			Done(this.FileOp.ReservationOfFTP(this.Folder, this.Selected, out spec), "SubmitForFTP");
		}

		public bool SubmitForFTPCheck() { return HasSelection; }
		#endregion

		#region ホットキー
		public void SetStartHotkey()
		{
			this.guiHotkey.Enabled = true;
			HotkeyReadXMLData();
		}

		/// <summary>キーボード設定のコマンドごとの割り当て(コマンド番号, キー)を画面のメニューへ知らせる。</summary>
		public void HotkeyReadXMLData()
		{
			UtilDataManager manager = UtilDataManager.GetInstance();
			CfgUsKeyboard keyboard = null;
			if (manager != null)
			{
				manager.OptionManager.GetCfgUsKeyboard(out keyboard);
			}
			if (keyboard == null)
			{
				return;
			}
			foreach (DictionaryEntry category in keyboard.cntCategory)
			{
				foreach (object item in (ArrayList)category.Value)
				{
					CfgUsKeyboardCommand command = item as CfgUsKeyboardCommand;
					if (command != null && command.uiStorake != 0)
					{
						RaiseHotkeyRefresh(command.uiName, command.uiStorake);
					}
				}
			}
		}

		internal void RaiseHotkeyRefresh(uint name, uint stroke)
		{
			if (this.HotkeyRefresh != null) this.HotkeyRefresh(name, stroke);
		}

		/// <summary>ホットキーの ON/OFF: 画面が読むオプション(uiHotKey)を切り替える。</summary>
		public void HotkeysOnOff()
		{
			UtilDataManager manager = UtilDataManager.GetInstance();
			UsrOtherSettings settings = manager == null ? null : manager.UserOtherSettings;
			this.guiHotkey.Enabled = settings == null ? !this.guiHotkey.Enabled : settings.uiHotKey == 0;
			if (settings != null) settings.uiHotKey = this.guiHotkey.Enabled ? 1u : 0u;
		}

		public bool hotKeysOnOffCheck() { return true; }

		public void KeyboardSettings()
		{
			UtilDataManager manager = UtilDataManager.GetInstance();
			CfgUsKeyboard keyboard;
			if (manager == null || manager.OptionManager.GetCfgUsKeyboard(out keyboard) != Return.retSuccess || keyboard == null) return;
			if (SettingsDialog.Edit(this.Owner, DSS.GUIResourceLib.Glossary.GetString(1090), keyboard))
			{
				manager.OptionManager.SetCfgUsKeyboard(keyboard);
				HotkeyReadXMLData();
			}
		}

		public bool KeyboardSettingsCheck() { return !CommonMethods.IsOptionDisable(); }
		#endregion

		#region OLE・スピーカ・オプション
		/// <summary>文書の OLE をリンク/埋め込みで切り替える(選んでいない方が押されたとき)。リンクになったら true。</summary>
		public bool OLESettings()
		{
			OLESetting.Value = OLESetting.Value == OLELinkParam.Linked ? OLELinkParam.Embedded : OLELinkParam.Linked;
			return OLESetting.Value == OLELinkParam.Linked;
		}

		public bool OLEsettinsCheck() { return true; }

		public void SelectSpeaker(DSS.PlayerLib.DeviceType type)
		{
			this.workArea.PlayEvent.GetPlayer().ChangeSpeakerDevice(type);
			this.workArea.FileEvent.RaiseSelectSpeaker();
		}

		public DSS.PlayerLib.DeviceType SelectSpearkerCheck()
		{
			return this.workArea.PlayEvent.GetPlayer().SpeakerDeviceType;
		}

		/// <summary>オプション: 全般・ダウンロードの設定を編集し、書き戻す。</summary>
		public void Options()
		{
			UtilDataManager manager = UtilDataManager.GetInstance();
			if (manager == null) return;
			CfgUsGeneral general = manager.CfgGeneral;
			CfgWfDownload download = manager.CfgDownload;
			if (general == null || download == null) return;
			if (SettingsDialog.Edit(this.Owner, DSS.GUIResourceLib.Glossary.GetString(2804), general, download))
			{
				manager.OptionManager.SetCfgUsGeneral(general);
				manager.OptionManager.SetCfgWfDownload(download);
				if (this.FileOp != null) this.FileOp.ApplyOptionSetting();
				this.workArea.RaiseXMLChange();
				if (this.ProfileRefresh != null) this.ProfileRefresh();
				this.workArea.RefreshFolders();
			}
		}

		public bool OptionCheck() { return !CommonMethods.IsOptionDisable(); }

		/// <summary>ネットワークのフォルダが使えるか。</summary>
		public bool FolderNetWorkCheck(bool check)
		{
			return !check || NetworkInterface.GetIsNetworkAvailable();
		}

		/// <summary>ネットワークがつながった/切れた: フォルダを読み直す。</summary>
		public void ChangeNetWork(object sender, NetworkAvailabilityEventArgs e)
		{
			MethodInvoker action = delegate
			{
				this.workArea.RefreshFolders();
				if (this.toolItemRefreshEvent != null) this.toolItemRefreshEvent();
			};
			if (this.workArea.IsHandleCreated)
			{
				this.workArea.BeginInvoke(action);
			}
		}
		#endregion
	}
}
