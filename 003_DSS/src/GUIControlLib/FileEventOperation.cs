/*
 * Carries out the File menu for the work area: new dictation recording, editing, format
 * conversion, voice recognition, import and export, split and join, encryption, document links,
 * job data, status and exit. Almost every action checks its selection precondition, gathers any
 * extra input through a small modal dialog, calls one FileOperation command and passes the result
 * to Done. Recording, opening and splitting go through the work area's PlayEventOperation. Decrypt
 * instead leaves the list reload to the asynchronous completion event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DSS.DictationLib;
using DSS.FileOperationLib;
using DSS.FolderLib;
using DSS.GUIResourceLib;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// ファイルメニュー: 新規口述(録音)・編集・変換・インポート/エクスポート・分割/結合・暗号化・文書・ジョブデータ・状態・終了。
	/// </summary>
	public class FileEventOperation : EventOperation
	{
		public delegate void EnableCheck(bool enable);
		public delegate void closeDelegate();

		private readonly int mainWindowActiveID;

		public event EventHandler SelectSpeaekerEvent;
		public event EnableCheck DragonNaturaly;
		public event EnableCheck DragonNaturalyForTraining;
		public event closeDelegate CloseEvent;

		public FileEventOperation(WorkArea workArea)
			: base(workArea)
		{
			// RegisterWindowMessage returns the same number for the same string in every process,
			// so other processes can address this window with it.
			this.mainWindowActiveID = (int)OptionDialog.Win32Api.RegisterWindowMessage("DSS_MAINWINDOW_ACTIVE");
		}

		/// <summary>メイン画面を前に出すよう頼むメッセージ番号。</summary>
		public int MainWindowActiveID
		{
			get { return this.mainWindowActiveID; }
		}

		#region 新規口述
		/// <summary>新規口述の保存先: 選んだ PC のフォルダ(フォルダ A-G・録音トレイ)、それ以外ならフォルダ A。</summary>
		internal FolderReference RecordingFolder()
		{
			FolderReference folder = this.workArea.DictationTreeObj.SelectedFolder;
			// Only the recording tray and any FolderType from FolderA through FolderG inclusive
			// take new recordings, and only when the folder has a path. Any other selection falls
			// back to what FileOperation returns for FolderA, which may be null.
			if (folder != null && folder.TargetPath != null && (folder.FolderType == FolderType.RecordingTray
				|| (folder.FolderType >= FolderType.FolderA && folder.FolderType <= FolderType.FolderG)))
			{
				return folder;
			}
			return GetFolder(FolderType.FolderA);
		}

		public void NewDictation()
		{
			NewDictation(false);
		}

		/// <summary>新しいディクテーションの録音を始める(録音中なら止めて保存する)。始められたら true。</summary>
		public bool NewDictation(bool directRecording)
		{
			PlayEventOperation play = this.workArea.PlayEvent;
			// Works as a toggle: while recording, the call stops and saves the recording and
			// reports success without starting a new one.
			if (play.IsRecording)
			{
				play.StopRecording();
				return true;
			}
			FolderReference folder = RecordingFolder();
			if (folder == null)
			{
				return false;
			}
			return play.StartRecording(folder);
		}

		public bool NewDictationCheck()
		{
			// The command stays enabled while recording so the same command can stop it.
			return this.FileOp != null && (this.workArea.PlayEvent.IsRecording || RecordingFolder() != null);
		}

		/// <summary>新規口述ができるか。録音に使う録音機があれば device に返す。</summary>
		public bool NewDictationCheck(bool directRecording, out DSS.DeviceOperation.Device device)
		{
			device = null;
			DSS.DeviceOperation.Device[] devices;
			// Takes the first device listed; when the query fails or finds no devices, device
			// stays null. The return value does not depend on the device.
			if (DSS.DeviceOperation.DeviceController.GetInstance().GetDeviceList(out devices) == DSS.DeviceOperation.DeviceResult.Success && devices.Length > 0)
			{
				device = devices[0];
			}
			return NewDictationCheck();
		}
		#endregion

		#region 編集・変換・音声認識
		public void EditDictation()
		{
			if (!HasOneSelection) return;
			DictationReference dictation = this.Selected[0];
			this.workArea.PlayEvent.Open(dictation, DSS.PlayerLib.OpenMode.Edit);
		}

		public bool EditDictationCheck() { return HasOneSelection && !this.workArea.PlayEvent.IsRecording; }

		public void ConvertDictation()
		{
			if (!HasSelection) return;
			// The current format for new recordings is preselected in the chooser.
			OptionManagement.AudioFormat format = AskConvertFormat(this.workArea.PlayEvent.GetPlayer().NewRecordingAudioFormat);
			if (format == OptionManagement.AudioFormat.None) return;
			FolderReference folder = this.Folder;
			CommandSpecification spec;
			// Converts within the current folder, using its path and MoveToRecycleBox as the
			// delete kind.
			Done(this.FileOp.ConvertDictation(folder, DictationTreeView.PathOf(folder), this.Selected, format, false, DSS.FileOperationLib.CommandParams.DeleteKinds.MoveToRecycleBox, out spec), "ConvertDictation");
		}

		/// <summary>変換先の形式を、変換器の形式表にある形式から選ばせる(選ばなければ None)。</summary>
		private OptionManagement.AudioFormat AskConvertFormat(OptionManagement.AudioFormat current)
		{
			ComboBox formats = new ComboBox();
			formats.DropDownStyle = ComboBoxStyle.DropDownList;
			formats.Dock = DockStyle.Top;
			List<OptionManagement.AudioFormat> values = new List<OptionManagement.AudioFormat>();
			// 同じ値の別名は最初の名前で出す
			foreach (System.Reflection.FieldInfo field in typeof(OptionManagement.AudioFormat).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
			{
				// Enum fields are read by reflection, and values that the converter table maps to
				// FileType.Unknown are left out.
				OptionManagement.AudioFormat value = (OptionManagement.AudioFormat)field.GetValue(null);
				if (DSS.PlayerLib.AudioFormatTable.IdToType(value) != DSS.PlayerLib.FileType.Unknown && !values.Contains(value))
				{
					values.Add(value);
					// Items and values are added together, so a combo index is also an index into
					// values.
					formats.Items.Add(field.Name);
				}
			}
			// IndexOf returns -1 when the current format is not offered, which leaves nothing
			// selected; pressing OK then yields None.
			formats.SelectedIndex = values.IndexOf(current);
			if (!AskOk(Glossary.GetString(1071).Replace("&", string.Empty), 320, 100, formats) || formats.SelectedIndex < 0)
			{
				return OptionManagement.AudioFormat.None;
			}
			return values[formats.SelectedIndex];
		}

		public bool ConvertDictationCheck() { return HasSelection; }

		public void StartVoiceRecognition()
		{
			if (!HasSelection) return;
			CommandSpecification spec;
			// In training mode, the selection goes to the training variant of the recognition
			// command.
			Done(CommonMethods.IsTrainingMode ? this.FileOp.StartDNSForTraining(this.Folder, this.Selected, out spec) : this.FileOp.StartDNS(this.Folder, this.Selected, out spec), "StartVoiceRecognition");
		}

		public bool StartVoiceRecognitionCheck() { return HasSelection; }
		#endregion

		#region インポート・エクスポート
		public void ImportDictation(IntPtr owner)
		{
			FolderReference folder = this.Folder;
			if (this.FileOp == null || folder == null) return;
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Multiselect = true;
				// Cancelling the file dialog ends the action without calling Done.
				if (dialog.ShowDialog(this.Owner) != DialogResult.OK) return;
				CommandSpecification spec;
				Done(this.FileOp.ImportFile(new List<string>(dialog.FileNames), folder, false, out spec), "ImportDictation");
			}
		}

		public bool ImportDictationCheck() { return this.FileOp != null && this.Folder != null; }

		/// <summary>選んだディクテーション(文書フォルダなら文書)を、選ばせたフォルダへ書き出す。</summary>
		public void ExportDictation()
		{
			List<DocumentReference> documents = this.SelectedDocuments;
			if (!HasSelection && documents.Count == 0) return;
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				if (dialog.ShowDialog(this.Owner) != DialogResult.OK) return;
				CommandSpecification spec;
				// As in Delete, documents take precedence over dictations; dictations are exported
				// with MoveToRecycleBox as the delete kind.
				Done(documents.Count > 0 ? this.FileOp.ExportFile(this.Folder, documents, dialog.SelectedPath, false, out spec)
					: this.FileOp.ExportFile(this.Folder, this.Selected, dialog.SelectedPath, false, DSS.FileOperationLib.CommandParams.DeleteKinds.MoveToRecycleBox, out spec), "ExportDictation");
			}
		}

		public bool ExportDictationCheck() { return HasSelection || this.SelectedDocuments.Count > 0; }
		#endregion

		#region 分割・結合
		/// <summary>
		/// 選んだディクテーションを二つに分ける。分ける位置は、そのディクテーションを開いていれば再生位置、
		/// そうでなければ尋ねる(秒)。
		/// </summary>
		public void Split()
		{
			if (!HasOneSelection) return;
			DictationReference dictation = this.Selected[0];
			PlayEventOperation play = this.workArea.PlayEvent;
			int position;
			// The play position is used only when the player has this same file open (paths
			// compared ignoring case) and the position lies strictly inside it. The player is then
			// stopped and closed before the split command runs.
			if (play.Player != null && string.Equals(play.OpenedPath, dictation.FilePath, StringComparison.OrdinalIgnoreCase) && play.Player.Position > 0 && play.Player.Position < play.Player.Duration)
			{
				position = play.Player.Position;
				play.Stop();
				play.Close();
			}
			else
			{
				// A provider set on the work area replaces the prompt; a value of zero or less
				// from either source cancels.
				position = this.workArea.SplitPositionProvider != null ? this.workArea.SplitPositionProvider(dictation) : AskSplitPosition(dictation);
				if (position <= 0) return;
			}
			// The parts are named from the file name without its extension, e.g. memo.wav gives
			// memo_1 and memo_2.
			string name = Path.GetFileNameWithoutExtension(dictation.FileName);
			Queue<string> names = new Queue<string>();
			names.Enqueue(name + "_1");
			names.Enqueue(name + "_2");
			CommandSpecification spec;
			Done(this.FileOp.SplitDictation(this.Folder, dictation, names, position, play.GetPlayer().NewRecordingAudioFormat, out spec), "Split");
		}

		private int AskSplitPosition(DictationReference dictation)
		{
			Label label = new Label();
			label.Text = Glossary.GetString(8011);
			label.Dock = DockStyle.Top;
			NumericUpDown seconds = new NumericUpDown();
			seconds.Dock = DockStyle.Top;
			// RecordingTime and the result are in thousandths of a second. For 10000 the maximum
			// is 9 s and the start value 5 s, giving 5000 on OK; for 500 both are clamped to 1 s.
			seconds.Maximum = Math.Max(1, (dictation.RecordingTime - 1) / 1000);
			seconds.Value = Math.Max(1, dictation.RecordingTime / 2000);
			return AskOk(Glossary.GetString(1309), 300, 120, seconds, label) ? (int)seconds.Value * 1000 : 0;
		}

		public bool SplitCheck() { return HasOneSelection && !this.workArea.PlayEvent.IsRecording; }

		public void Join()
		{
			// At least two dictations must be selected; the new name is the first selected file's
			// name plus _join, e.g. a.wav gives a_join.
			if (this.Selected.Count < 2 || this.FileOp == null) return;
			List<DictationReference> list = this.Selected;
			CommandSpecification spec;
			Done(this.FileOp.JoinDictation(this.Folder, list, Path.GetFileNameWithoutExtension(list[0].FileName) + "_join",
				this.workArea.PlayEvent.GetPlayer().NewRecordingAudioFormat, out spec), "Join");
		}

		public bool joinCheck() { return this.FileOp != null && this.Folder != null && this.Selected.Count >= 2; }
		#endregion

		#region 暗号化
		public void Encrypt()
		{
			if (!HasSelection) return;
			CommandSpecification spec;
			Done(this.FileOp.DoEncryptFile(this.Folder, this.Selected, out spec), "Encrypt");
		}

		public bool EncryptCheck() { return HasSelection; }

		public void Decrypt()
		{
			if (!HasSelection) return;
			CommandSpecification spec;
			// 復号はパスワードを待つ間フォルダを持つので、一覧はここでは読み直さず終わりの通知(ComandSpecEvent)で読み直す
			DSS.FileOperationLib.ResultCode result = this.FileOp.DoDecryptFile(this.Folder, this.Selected, out spec);
			// Unlike Done, this only logs: it shows no message box and does not reload the list.
			Log.Output(result == DSS.FileOperationLib.ResultCode.Sucess ? Log.LogType.INFO : Log.LogType.WARNING, GetType().Name, "Decrypt", result.ToString());
		}

		public bool DecryptCheck()
		{
			if (!HasSelection) return false;
			// The command is enabled when at least one selected dictation is encrypted.
			foreach (DictationReference d in this.Selected)
			{
				if (d.IsEncrypted) return true;
			}
			return false;
		}
		#endregion

		#region 文書
		/// <summary>選んだディクテーションの関連文書、または文書フォルダで選んだ文書を開く。</summary>
		public void OpenDocument()
		{
			CommandSpecification spec;
			List<DocumentReference> documents = this.SelectedDocuments;
			// A single selected document is opened first; otherwise, exactly one selected
			// dictation opens its linked document.
			if (documents.Count == 1)
			{
				Done(this.FileOp.OpenDocument(this.Folder, documents[0], out spec), "OpenDocument");
				return;
			}
			if (!HasOneSelection) return;
			Done(this.FileOp.OpenDocument(this.Folder, this.Selected[0], out spec), "OpenDocument");
		}

		public bool OpenDocumentCheck() { return RemoveAssociationWithDocumentCheck(false) || this.SelectedDocuments.Count == 1; }

		public void AssociateWithDocument()
		{
			if (!HasOneSelection) return;
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				if (dialog.ShowDialog(this.Owner) != DialogResult.OK) return;
				CommandSpecification spec;
				Done(this.FileOp.AssociateDocument(dialog.FileName, this.Folder, this.Selected[0], out spec), "AssociateWithDocument");
			}
		}

		public bool AssociateWithDocumentCheck(bool menu) { return HasOneSelection; }

		public void RemoveAssociationWithDocument()
		{
			if (!HasOneSelection) return;
			CommandSpecification spec;
			Done(this.FileOp.RemoveAssociateDocument(this.Folder, this.Selected[0], out spec), "RemoveAssociationWithDocument");
		}

		/// <summary>
		/// A link counts only when LinkFilePath is non-empty.
		/// </summary>
		public bool RemoveAssociationWithDocumentCheck(bool menu) { return HasOneSelection && !string.IsNullOrEmpty(this.Selected[0].LinkFilePath); }
		#endregion

		#region ジョブデータ・状態
		/// <summary>
		/// 選んだディクテーションのジョブデータ(作成者 ID・ワークタイプ ID・メモ)をジョブデータ画面で編集し、
		/// OK ならディクテーションへ書き込む(FileOperation.EditDictation)。
		/// </summary>
		public void EditJobData()
		{
			if (!HasOneSelection) return;
			DictationReference dictation = this.Selected[0];
			DSS.PlayerLib.JobData jobData = new DSS.PlayerLib.JobData();
			jobData.FilePath = dictation.FilePath;
			jobData.FileName = dictation.FileName;
			// Null fields become empty strings before the dialog sees them.
			jobData.AuthorID = dictation.AuthorID ?? string.Empty;
			jobData.WorkTypeID = dictation.WorkTypeID ?? string.Empty;
			jobData.Notes = dictation.Notes ?? string.Empty;
			UtilDataManager manager = UtilDataManager.GetInstance();
			// When there is no UtilDataManager instance, the dialog receives a null option
			// manager.
			using (DSS.CommonGUILib.EditJobDataCommonDialog dialog = new DSS.CommonGUILib.EditJobDataCommonDialog(manager == null ? null : manager.OptionManager))
			{
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.JobDataList = new List<DSS.PlayerLib.JobData> { jobData };
				// Cancel, or an emptied list, leaves the dictation unchanged and calls nothing.
				if (dialog.ShowDialog(this.Owner) != DialogResult.OK || dialog.JobDataList.Count == 0)
				{
					return;
				}
				jobData = dialog.JobDataList[0];
			}
			// The dictation object is updated in memory before EditDictation writes it.
			dictation.AuthorID = jobData.AuthorID;
			dictation.WorkTypeID = jobData.WorkTypeID;
			dictation.Notes = jobData.Notes;
			CommandSpecification spec;
			Done(this.FileOp.EditDictation(dictation, out spec, false, true), "EditJobData");
		}

		public bool EditJobDataCheck() { return HasOneSelection && !this.workArea.PlayEvent.IsRecording; }

		/// <summary>一覧でその場編集したジョブデータ(作成者 ID・ワークタイプ ID・メモ)を、ジョブデータ編集と同じくディクテーションへ書き込む。</summary>
		public void EditCell(DictationReference dictation, DSSDataGridView.ColumnType column, string value)
		{
			if (this.FileOp == null || dictation == null) return;
			switch (column)
			{
				// A null value is stored as an empty string; any other column returns without
				// writing.
				case DSSDataGridView.ColumnType.AuthorID: dictation.AuthorID = value ?? string.Empty; break;
				case DSSDataGridView.ColumnType.WorkTypeID: dictation.WorkTypeID = value ?? string.Empty; break;
				case DSSDataGridView.ColumnType.Notes: dictation.Notes = value ?? string.Empty; break;
				default: return;
			}
			CommandSpecification spec;
			Done(this.FileOp.EditDictation(dictation, out spec, false, true), "InlineEdit");
		}

		/// <summary>
		/// 選んだディクテーションの工程と状態を、今の工程と状態から状態変更画面で選ばせ、
		/// OK ならディクテーションへ書き込む(FileOperation.EditDictation、状態変更から)。
		/// </summary>
		public void ChangeStatus()
		{
			if (!HasOneSelection) return;
			DictationReference dictation = this.Selected[0];
			UtilDataManager manager = UtilDataManager.GetInstance();
			using (DSS.CommonGUILib.ChangeStatusCommonDialog dialog = new DSS.CommonGUILib.ChangeStatusCommonDialog(manager == null ? null : manager.OptionManager))
			{
				dialog.StartPosition = FormStartPosition.CenterParent;
				// The dialog starts from the dictation's current process and status.
				dialog.SelectProcessStatus = new DSS.CommonGUILib.ChangeStatusCommonDialog.ProcessStatus { Process = dictation.DictationProcess, Status = dictation.DictationStatus };
				if (dialog.ShowDialog(this.Owner) != DialogResult.OK) return;
				dictation.DictationProcess = dialog.SelectProcessStatus.Process;
				dictation.DictationStatus = dialog.SelectProcessStatus.Status;
			}
			CommandSpecification spec;
			Done(this.FileOp.EditDictation(dictation, out spec, true), "ChangeStatus");
		}

		public bool ChangeStatusCheck() { return HasOneSelection; }
		#endregion

		#region 終了
		/// <summary>終了前: 録音中なら保存し、プレーヤを閉じる。</summary>
		public void Exit()
		{
			// The player is closed before the CloseEvent listeners run.
			this.workArea.PlayEvent.Close();
			if (this.CloseEvent != null)
			{
				this.CloseEvent();
			}
		}

		public bool ExitCheck() { return true; }
		#endregion

		/// <summary>同期のファイル操作が失敗したとき、失敗したファイルとその理由を知らせる。</summary>
		public void SyncComandErrorEvent(object sender, SyncCommandErrorEventArgs e)
		{
			Log.Output(Log.LogType.WARNING, "FileEventOperation", "SyncComandErrorEvent", e == null ? string.Empty : e.ToString());
			if (e != null)
			{
				// ShowErrors sets errorShown, so the Done of the same operation does not report
				// the failure a second time.
				ShowErrors(e.ResultCode, e.ErrorDictaions, e.ErrorDocuments);
			}
			this.workArea.RefreshList();
		}

		internal void RaiseSelectSpeaker()
		{
			if (this.SelectSpeaekerEvent != null) this.SelectSpeaekerEvent(this, EventArgs.Empty);
		}

		internal void RaiseDragon(bool enable)
		{
			if (this.DragonNaturaly != null) this.DragonNaturaly(enable);
			// Both subscriber lists receive the same flag.
			if (this.DragonNaturalyForTraining != null) this.DragonNaturalyForTraining(enable);
		}
	}
}
