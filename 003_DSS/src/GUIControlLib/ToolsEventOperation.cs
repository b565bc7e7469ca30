/*
 * Handles the Tools menu for a WorkArea. It creates the send/receive engine lazily, reserves
 * selected dictations or documents for e-mail or FTP delivery, reloads and toggles hotkeys,
 * switches OLE mode and speaker, and opens the options editor. Each action has a matching Check
 * method that the menu uses to enable the item. Results reach the screen through the events
 * declared here: MailStart and MailEnd bracket a transfer, and HotkeyRefresh carries each command
 * and key pair. ProfileRefresh and toolItemRefreshEvent follow settings and network changes. Most
 * actions read settings from the UtilDataManager singleton and do nothing when it is absent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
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
		/// <summary>
		/// Creates the engine on first use; it can still be null when UtilDataManager is
		/// unavailable.
		/// </summary>
		private TransferOperation Transfer
		{
			get
			{
				InitializeTransfer();
				return this.transferOperation;
			}
		}

		/// <summary>送受信エンジンを作る(画面の起動時: 自動受信・自動送信はここから動く)。</summary>
		internal void InitializeTransfer()
		{
			// Builds the engine at most once; if UtilDataManager is missing it stays null and the
			// next access tries again.
			if (this.transferOperation == null && UtilDataManager.GetInstance() != null)
			{
				OptionManager option = UtilDataManager.GetInstance().OptionManager;
				TransferOperation transfer = new TransferOperation(option);
				TransferOperationExec exec;
				// Whatever Initialize returns, the result is only logged and the engine is stored.
				TransferResult result = transfer.Initialize(UtilDataManager.GetInstance().Module, SystemType.Standalone, option, out exec);
				Log.Output(Log.LogType.INFO, "ToolsEventOperation", "Transfer", result.ToString());
				if (exec != null)
				{
					// Subscribed once, because the engine is created only once.
					exec.ChangeStatusbarSetting += TransferStatusChanged;
				}
				this.transferOperation = transfer;
			}
		}

		/// <summary>送受信の状態と失敗の文をステータスバーに出す(自動で開く失敗は画面でも知らせる)。</summary>
		private void TransferStatusChanged(object sender, ChangeStatusbarSettingEventArgs e)
		{
			string text;
			// 失敗があった送受信は、その後の段階の進捗と終わりで失敗の文を消さない
			if (!e.IsAllSuccess && e.changeStatus != TransferStatusId.SEND_FAILED && e.changeStatus != TransferStatusId.SEND_FAILED_DLG_AUTOOPEN) return;
			// Connecting and finished show fixed texts, sending and receiving show a percentage
			// such as "<text> 45%", and failures show the message carried by the event.
			switch (e.changeStatus)
			{
				case TransferStatusId.SEND_CONNECTING: text = DSS.GUIResourceLib.Glossary.GetString(1334); break;
				case TransferStatusId.SEND_SENDING:
				case TransferStatusId.SEND_RECEIVING: text = string.Format("{0} {1}%", DSS.GUIResourceLib.Glossary.GetString(3073), e.changeProgress); break;
				case TransferStatusId.SEND_FINISHED: text = DSS.GUIResourceLib.Glossary.GetString(1158); break;
				case TransferStatusId.SEND_FAILED:
				case TransferStatusId.SEND_FAILED_DLG_AUTOOPEN: text = e.changeDialogMessage; break;
				default: return;
			}
			if (this.workArea.StatusStripBar != null)
			{
				this.workArea.StatusStripBar.SetTransferStatus(text);
			}
			// Only the auto-open failure also raises a modal error box; a plain SEND_FAILED
			// reaches the status bar only.
			if (e.changeStatus == TransferStatusId.SEND_FAILED_DLG_AUTOOPEN)
			{
				MessageBox.Show(this.Owner, text, DSS.GUIResourceLib.Glossary.GetString(1451), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>送信か受信をしている最中か。</summary>
		public bool IsProcessing
		{
			// Reads the field directly rather than Transfer, so it never creates the engine and is
			// false before one exists.
			get { return this.transferOperation != null && this.transferOperation.IsProcessing; }
		}

		/// <summary>
		/// Order: MailStart, the transfer call, MailEnd, the completion event, then a list refresh;
		/// all of them follow StartTransferOperation returning.
		/// </summary>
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

		/// <summary>
		/// Does nothing before the engine exists.
		/// </summary>
		public void StopTransferOperation(TransferMode mode)
		{
			if (this.transferOperation != null)
			{
				this.transferOperation.StopTransferOperation(mode);
			}
		}
		#endregion

		#region メール/FTP 送信の予約
		/// <summary>選んだ文書。文書の送信箱(文書トレイのメール・FTP)を持つ TM だけが文書を送る(DM では空)。</summary>
		private List<DocumentReference> SubmitDocuments
		{
			// Outside the transcription module this is always an empty list, so only dictations
			// are submitted there.
			get
			{
				UtilDataManager manager = UtilDataManager.GetInstance();
				return manager != null && manager.Module == OptionManagement.ModuleType.typeTM ? this.SelectedDocuments : new List<DocumentReference>();
			}
		}

		/// <summary>選んだディクテーション(TM の文書フォルダなら文書)を、メールプロファイルと宛先(聞く)で送るよう送信トレイへ入れる。</summary>
		public void SubmitForEmail(string profileName)
		{
			if (!SubmitForEmailCheck()) return;
			UtilDataManager manager = UtilDataManager.GetInstance();
			CfgMfEmailProfile profile = null;
			// Resolves the profile name to an id and then to the profile; any failure ends
			// silently.
			if (manager == null || manager.OptionManager.GetCfgMfEmailProfile(manager.OptionManager.GetCfgMfEmailProfileNameToId(profileName), out profile) != Return.retSuccess || profile == null) return;
			TextBox to = new TextBox();
			to.Dock = DockStyle.Top;
			// Cancelling the prompt or leaving the recipient blank ends without reserving
			// anything.
			if (!AskOk(DSS.GUIResourceLib.Glossary.GetStringReplace(1102) + " (" + profileName + ")", 360, 100, to) || to.Text.Trim().Length == 0) return;
			List<DictationReference> selected = this.Selected;
			List<DocumentReference> documents = this.SubmitDocuments;
			// When any documents are selected they take precedence over dictations.
			IEnumerable<WorkItemProperties> items = documents.Count > 0 ? (IEnumerable<WorkItemProperties>)documents : selected;
			List<string> names = new List<string>();
			foreach (WorkItemProperties d in items) names.Add(d.FileName);
			// Recipients are split on commas and semicolons with empty entries dropped: "one;
			// two,," gives "one" and " two". The file names joined with ", " and a new Guid are
			// also passed.
			EMailData mail = new EMailData(profile.uiProfileId, profile.strProfileName, new List<string>(to.Text.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)),
				new List<string>(), new List<string>(), profile.strAddress, string.Join(", ", names.ToArray()), string.Empty, Guid.NewGuid());
			// Every item gets its delivery info before the reservation call, and all of them share
			// one EMailData.
			foreach (WorkItemProperties d in items) d.SendReservationInfo = new Delivery(mail, null, DateTime.Now, d.FolderPath);
			CommandSpecification spec;
			Done(documents.Count > 0 ? this.FileOp.ReservationOfEMail(this.Folder, documents, profileName, out spec)
				: this.FileOp.ReservationOfEMail(this.Folder, selected, profileName, out spec), "SubmitForEmail");
		}

		/// <summary>既定(一覧の先頭)のメールプロファイルで送信トレイへ入れる。</summary>
		public void SubmitForEmail()
		{
			SubmitForEmail(DefaultProfile());
		}

		/// <summary>
		/// Returns the name of the first e-mail profile in the list, or an empty string when there
		/// is none or no manager.
		/// </summary>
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

		/// <summary>
		/// Enabled by any selected dictation or, in the transcription module, any selected
		/// document.
		/// </summary>
		public bool SubmitForEmailCheck() { return HasSelection || this.SubmitDocuments.Count > 0; }

		/// <summary>選んだディクテーション(TM の文書フォルダなら文書)を、選ばせた FTP プロファイルで送るよう送信トレイへ入れる。</summary>
		public void SubmitForFTP()
		{
			if (!SubmitForFTPCheck()) return;
			UtilDataManager manager = UtilDataManager.GetInstance();
			ArrayList profiles;
			// With no FTP profiles, or if reading them fails, nothing happens.
			if (manager == null || manager.OptionManager.GetCfgMfFTPProfileList(out profiles) != Return.retSuccess || profiles == null || profiles.Count == 0) return;
			ComboBox names = new ComboBox();
			names.Dock = DockStyle.Top;
			foreach (CfgMfFTPProfile item in profiles) names.Items.Add(item.strProfileName);
			// The first profile is preselected so the prompt always carries a name.
			names.SelectedIndex = 0;
			if (!AskOk(DSS.GUIResourceLib.Glossary.GetStringReplace(1212), 360, 100, names)) return;
			CfgMfFTPProfile profile = null;
			// Matched by displayed name; if two profiles share a name, the later one wins.
			foreach (CfgMfFTPProfile item in profiles) if (item.strProfileName == names.Text) profile = item;
			if (profile == null) return;
			List<DictationReference> selected = this.Selected;
			List<DocumentReference> documents = this.SubmitDocuments;
			foreach (WorkItemProperties d in documents.Count > 0 ? (IEnumerable<WorkItemProperties>)documents : selected) d.SendReservationInfo = new Delivery(null, new FTPData(profile.uiProfileId, profile.strProfileName), DateTime.Now, d.FolderPath);
			CommandSpecification spec;
			Done(documents.Count > 0 ? this.FileOp.ReservationOfFTP(this.Folder, documents, out spec) : this.FileOp.ReservationOfFTP(this.Folder, selected, out spec), "SubmitForFTP");
		}

		public bool SubmitForFTPCheck() { return HasSelection || this.SubmitDocuments.Count > 0; }
		#endregion

		#region ホットキー
		/// <summary>
		/// Re-enables hotkeys and publishes the current assignments again.
		/// </summary>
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
			// Each category value is a list of commands; a stroke of 0 means no key is assigned,
			// so it is skipped.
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
			// With stored settings the new state comes from uiHotKey: 0 becomes enabled and stores
			// 1, nonzero becomes disabled and stores 0. Without settings the flag simply flips.
			this.guiHotkey.Enabled = settings == null ? !this.guiHotkey.Enabled : settings.uiHotKey == 0;
			if (settings != null) settings.uiHotKey = this.guiHotkey.Enabled ? 1u : 0u;
		}

		public bool hotKeysOnOffCheck() { return true; }

		public void KeyboardSettings()
		{
			UtilDataManager manager = UtilDataManager.GetInstance();
			CfgUsKeyboard keyboard;
			if (manager == null || manager.OptionManager.GetCfgUsKeyboard(out keyboard) != Return.retSuccess || keyboard == null) return;
			// The dialog edits the keyboard object in place; it is saved and the assignments
			// republished only on OK.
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
			// Flips between Linked and Embedded and returns true when the new value is Linked.
			OLESetting.Value = OLESetting.Value == OLELinkParam.Linked ? OLELinkParam.Embedded : OLELinkParam.Linked;
			return OLESetting.Value == OLELinkParam.Linked;
		}

		public bool OLEsettinsCheck() { return true; }

		public void SelectSpeaker(DSS.PlayerLib.DeviceType type)
		{
			this.workArea.PlayEvent.GetPlayer().ChangeSpeakerDevice(type);
			// Tells the file event operation that the speaker changed, so screens can update the
			// speaker button.
			this.workArea.FileEvent.RaiseSelectSpeaker();
		}

		public DSS.PlayerLib.DeviceType SelectSpearkerCheck()
		{
			return this.workArea.PlayEvent.GetPlayer().SpeakerDeviceType;
		}

		/// <summary>
		/// オプション: 全般・ダウンロード・メールプロファイル(と詳細)・FTP プロファイル・送受信・ソフトウェア更新・通知、文字起こしモジュールでは文字起こし(Word テンプレート)の設定を編集し、
		/// それぞれ書き戻す。プロファイルは既存のものと新しい一つ(名前を入れたら登録する)を出す。
		/// </summary>
		public void Options()
		{
			UtilDataManager manager = UtilDataManager.GetInstance();
			if (manager == null) return;
			OptionManager option = manager.OptionManager;
			CfgUsGeneral general = manager.CfgGeneral;
			CfgWfDownload download = manager.CfgDownload;
			CfgWfDirectRecording directRecording = manager.CfgDirectRecording;
			// General and download settings are required; the other groups are added only when
			// they exist.
			if (general == null || download == null) return;
			ArrayList mails, ftps;
			option.GetCfgMfEmailProfileList(out mails);
			option.GetCfgMfFTPProfileList(out ftps);
			CfgMfEmailProfile newMail;
			CfgMfFTPProfile newFtp;
			// A blank new profile is created each time so the user can fill one in; it is
			// registered only if given a name.
			option.CreateCfgMfEmailProfile(out newMail);
			option.CreateCfgMfFTPProfile(out newFtp);
			CfgMfSendReceive sendReceive;
			option.GetCfgMfSendReceive(out sendReceive);
			CfgWfTransctiption transcription = null;
			if (manager.Module == OptionManagement.ModuleType.typeTM) option.GetCfgWfTransctiption(out transcription);
			CfgMnSoftwareUpdate softwareUpdate;
			option.GetCfgMnSoftwareUpdate(out softwareUpdate);
			CfgWfNotification notification;
			option.GetCfgWfNotification(out notification);
			ArrayList settings = new ArrayList();
			settings.Add(general);
			settings.Add(download);
			settings.Add(directRecording);
			List<CfgMfEmailProfile> mailList = new List<CfgMfEmailProfile>();
			List<CfgMfEmailProfileDetail> details = new List<CfgMfEmailProfileDetail>();
			// A null profile list counts as empty.
			foreach (CfgMfEmailProfile profile in mails ?? new ArrayList()) mailList.Add(profile);
			if (newMail != null) mailList.Add(newMail);
			// Each mail profile is followed by its detail as a separate tab. The details list
			// stays parallel to mailList, so index i pairs them when saving.
			foreach (CfgMfEmailProfile profile in mailList)
			{
				details.Add(profile.clsDetail);
				settings.Add(profile);
				settings.Add(details[details.Count - 1]);
			}
			List<CfgMfFTPProfile> ftpList = new List<CfgMfFTPProfile>();
			foreach (CfgMfFTPProfile profile in ftps ?? new ArrayList()) ftpList.Add(profile);
			if (newFtp != null) ftpList.Add(newFtp);
			settings.AddRange(ftpList);
			if (sendReceive != null) settings.Add(sendReceive);
			if (transcription != null) settings.Add(transcription);
			if (softwareUpdate != null) settings.Add(softwareUpdate);
			if (notification != null) settings.Add(notification);
			// The automatic-submit entries become tabs too and are saved through their own Set.
			ArrayList autoSubmits = FolderAutoSubmit.GetList(option);
			settings.AddRange(autoSubmits);
			// Every object is edited in place. Only on OK is each one written back; on Cancel the
			// edits stay in memory but are not saved.
			if (SettingsDialog.Edit(this.Owner, DSS.GUIResourceLib.Glossary.GetString(2804), settings.ToArray()))
			{
				option.SetCfgUsGeneral(general);
				option.SetCfgWfDownload(download);
				option.SetCfgWfDirectRecording(directRecording);
				for (int i = 0; i < mailList.Count; i++)
				{
					// Reattaches each edited detail to the profile at the same index.
					mailList[i].clsDetail = details[i];
					// Existing profiles are updated. The new profile is added only when it has a
					// name; otherwise it is discarded.
					if (mailList[i] != newMail) option.SetCfgMfEmailProfile(mailList[i]);
					else if (!string.IsNullOrEmpty(newMail.strProfileName)) option.AddCfgMfEmailProfile(newMail);
				}
				foreach (CfgMfFTPProfile profile in ftpList)
				{
					if (profile != newFtp) option.SetCfgMfFTPProfile(profile);
					else if (!string.IsNullOrEmpty(newFtp.strProfileName)) option.AddCfgMfFTPProfile(newFtp);
				}
				if (sendReceive != null) option.SetCfgMfSendReceive(sendReceive);
				if (transcription != null) option.SetCfgWfTransctiption(transcription);
				if (softwareUpdate != null) option.SetCfgMnSoftwareUpdate(softwareUpdate);
				if (notification != null) option.SetCfgWfNotification(notification);
				foreach (FolderAutoSubmit autoSubmit in autoSubmits) autoSubmit.Set();
				// After saving, the options are applied to file operations, listeners are told the
				// settings changed, and profiles and folders are reloaded.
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
			// When check is false this is always true, so only a requested check can fail.
			return !check || NetworkInterface.GetIsNetworkAvailable();
		}

		/// <summary>ネットワークがつながった/切れた: フォルダを読み直す。</summary>
		public void ChangeNetWork(object sender, NetworkAvailabilityEventArgs e)
		{
			// The refresh runs on the WorkArea's UI thread through BeginInvoke, because the change
			// notice can arrive on another thread. Before the handle exists the change is ignored.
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
