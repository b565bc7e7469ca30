/*
 * Edits the author ID, work type ID and notes of the first job in JobDataList while letting the
 * user listen to the dictation. Playback and the transponder are driven by the host. The dialog
 * raises OpenDictation when shown, Play, Stop, TransponderOpen and TransponderClose on user
 * actions, and CloseDictation when closed. The host reports back through PlayerUpdateState,
 * PlayerOpenProcessEnded, TransponderUpdateUId and ExcuteButtonAction. JobDataList must be set
 * before showing so OpenDictation receives a file path; OK copies the edited fields into that same
 * JobData object, and Cancel leaves it untouched.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DSS.GUIResourceLib;
using DSS.PlayerLib;

namespace DSS.CommonGUILib
{
	/// <summary>
	/// ジョブデータ(AuthorID、WorkTypeID、Notes)編集ダイアログ。
	/// 表示時に口述を開き(OpenDictation)、再生・停止ボタンとレコーダーのボタンで試聴できる。
	/// </summary>
	public class EditJobDataCommonDialog : Form
	{
		/// <summary>呼び出し元の種類</summary>
		public enum StyleType
		{
			/// <summary>レコーダーからのダウンロード</summary>
			DeviceDownload,
			/// <summary>取り込んだ口述の編集</summary>
			ImportedJobDataEdit
		}

		public delegate void OpenDictationEventHandler(object sender, OpenDictationEventArgs e);

		public event OpenDictationEventHandler OpenDictation;
		public event EventHandler CloseDictation;
		public event EventHandler Play;
		public event EventHandler Stop;
		public event EventHandler TransponderOpen;
		public event EventHandler TransponderClose;

		private readonly Label labelFile = new Label();
		private readonly Label labelAuthor = new Label();
		private readonly Label labelWorkType = new Label();
		private readonly Label labelNotes = new Label();
		private readonly ComboBox comboAuthor = new ComboBox();
		private readonly ComboBox comboWorkType = new ComboBox();
		private readonly TextBox textNotes = new TextBox();
		private readonly Button buttonPlay = new Button();
		private readonly Button buttonStop = new Button();
		private readonly CheckBox checkTransponder = new CheckBox();
		private readonly Button buttonOK = new Button();
		private readonly Button buttonCancel = new Button();
		private readonly StatusStrip statusBar = new StatusStrip();
		private readonly ToolStripStatusLabel statusLabel = new ToolStripStatusLabel();

		private List<JobData> jobDataList = new List<JobData>();
		private List<string> deviceWorkTypeLists = new List<string>();
		private StyleType style;
		/// <summary>
		/// True while TransponderChecked is assigned from code, so the CheckedChanged handler does
		/// not raise TransponderOpen or TransponderClose for that change.
		/// </summary>
		private bool transponderChanging;

		public EditJobDataCommonDialog(OptionManagement.OptionManager optionManager)
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(400, 270);
			Text = "Job Data";

			labelFile.SetBounds(10, 10, 380, 18);
			labelAuthor.SetBounds(10, 38, 100, 20);
			labelAuthor.Text = Glossary.GetString(8002);
			comboAuthor.SetBounds(110, 35, 280, 20);
			labelWorkType.SetBounds(10, 68, 100, 20);
			labelWorkType.Text = Glossary.GetString(8003);
			comboWorkType.SetBounds(110, 65, 280, 20);
			labelNotes.SetBounds(10, 98, 100, 20);
			labelNotes.Text = Glossary.GetString(8009);
			textNotes.SetBounds(110, 95, 280, 60);
			textNotes.Multiline = true;
			buttonPlay.SetBounds(10, 165, 80, 25);
			buttonPlay.Text = "Play";
			buttonPlay.Click += delegate { Raise(Play); };
			buttonStop.SetBounds(100, 165, 80, 25);
			buttonStop.Text = "Stop";
			buttonStop.Click += delegate { Raise(Stop); };
			checkTransponder.SetBounds(200, 165, 190, 25);
			checkTransponder.Text = "Transponder";
			checkTransponder.CheckedChanged += new EventHandler(checkTransponder_CheckedChanged);
			buttonOK.SetBounds(220, 205, 80, 25);
			buttonOK.Text = "OK";
			// OK uses a click handler instead of a DialogResult so the edited fields are written
			// back before the dialog closes.
			buttonOK.Click += new EventHandler(buttonOK_Click);
			buttonCancel.SetBounds(310, 205, 80, 25);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			statusBar.Items.Add(statusLabel);
			// Hidden until StatusBarEnabled is set; ModelName is the text it shows.
			statusBar.Visible = false;
			Controls.AddRange(new Control[] { labelFile, labelAuthor, comboAuthor, labelWorkType, comboWorkType, labelNotes, textNotes, buttonPlay, buttonStop, checkTransponder, buttonOK, buttonCancel, statusBar });

			// Loads the user's other settings into UsrOtherData only when a manager is given and
			// the read returns retSuccess; otherwise whatever UsrOtherData already holds is kept.
			if (optionManager != null)
			{
				OptionManagement.UsrOtherSettings settings;
				if (optionManager.GetUsrOtherSettings(out settings) == OptionManagement.Return.retSuccess)
				{
					UsrOtherData.UsrOtherSettings = settings;
				}
			}
		}

		/// <summary>編集するジョブデータ (先頭を編集し、OKで書き戻す)</summary>
		public List<JobData> JobDataList
		{
			get { return jobDataList; }
			set
			{
				// Null becomes an empty list, so later code can use Count without a null check;
				// only the first entry fills the controls.
				jobDataList = value ?? new List<JobData>();
				if (jobDataList.Count > 0)
				{
					JobData data = jobDataList[0];
					labelFile.Text = data.FileName;
					comboAuthor.Text = data.AuthorID;
					comboWorkType.Text = data.WorkTypeID;
					textNotes.Text = data.Notes;
				}
			}
		}

		/// <summary>レコーダーのWorkType一覧</summary>
		public List<string> DeviceWorkTypeLists
		{
			get { return deviceWorkTypeLists; }
			set
			{
				// Null becomes an empty list, and the work type choices are rebuilt from it.
				deviceWorkTypeLists = value ?? new List<string>();
				comboWorkType.Items.Clear();
				foreach (string workType in deviceWorkTypeLists)
				{
					comboWorkType.Items.Add(workType);
				}
			}
		}

		public StyleType Style
		{
			get { return style; }
			set { style = value; }
		}

		/// <summary>口述を開く時のパスワード</summary>
		public string Password { get; set; }

		public string ModelName
		{
			get { return statusLabel.Text; }
			set { statusLabel.Text = value; }
		}

		/// <summary>レコーダーの保存ボタンの表示名</summary>
		public string ButtonString { get; set; }
		public string SaveButton1 { get; set; }
		public string SaveButton2 { get; set; }
		public string SaveButton3 { get; set; }

		public bool StatusBarEnabled
		{
			get { return statusBar.Visible; }
			set { statusBar.Visible = value; }
		}

		public bool TransponderChecked
		{
			get { return checkTransponder.Checked; }
			set
			{
				transponderChanging = true;
				checkTransponder.Checked = value;
				transponderChanging = false;
			}
		}

		/// <summary>読み取ったトランスポンダのUIDをAuthorIDにする</summary>
		public void TransponderUpdateUId(string uid)
		{
			comboAuthor.Text = uid;
		}

		/// <summary>プレーヤーの状態を表示に反映する</summary>
		public void PlayerUpdateState(PlayerState state)
		{
			// Play is enabled except while playing, and Stop only while playing.
			buttonPlay.Enabled = state != PlayerState.Play;
			buttonStop.Enabled = state == PlayerState.Play;
		}

		/// <summary>口述を開き終えた</summary>
		public void PlayerOpenProcessEnded()
		{
			// Only Play is enabled here; Stop keeps its state until PlayerUpdateState changes it.
			buttonPlay.Enabled = true;
		}

		/// <summary>
		/// レコーダーのボタン操作: 押したボタンが保存ボタンなら保存(OK)、再生・停止はそのまま
		/// </summary>
		public void ExcuteButtonAction(string button, string buttonEvent)
		{
			// Save buttons are checked first, so a name matching a save button saves even if it is
			// also Play or Stop; PerformClick runs the same handlers as a mouse click, including
			// the write-back on OK.
			if (button == SaveButton1 || button == SaveButton2 || button == SaveButton3)
			{
				buttonOK.PerformClick();
			}
			else if (button == "Play")
			{
				buttonPlay.PerformClick();
			}
			else if (button == "Stop")
			{
				buttonStop.PerformClick();
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Raised after base.OnShown, once the form is visible, and not at all when the list is
			// empty; copying the delegate to a local keeps the null check and the call on the same
			// value.
			OpenDictationEventHandler handler = OpenDictation;
			if (handler != null && jobDataList.Count > 0)
			{
				handler(this, new OpenDictationEventArgs(jobDataList[0].FilePath));
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Raised on every close, whether by OK, Cancel or the window's close box, before the
			// base class raises FormClosed.
			Raise(CloseDictation);
			base.OnFormClosed(e);
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Only the first job is written back; other entries in the list are returned
			// unchanged.
			if (jobDataList.Count > 0)
			{
				JobData data = jobDataList[0];
				data.AuthorID = comboAuthor.Text;
				data.WorkTypeID = comboWorkType.Text;
				data.Notes = textNotes.Text;
			}
			// Setting DialogResult on a modal form closes it.
			DialogResult = DialogResult.OK;
		}

		private void checkTransponder_CheckedChanged(object sender, EventArgs e)
		{
			if (!transponderChanging)
			{
				Raise(checkTransponder.Checked ? TransponderOpen : TransponderClose);
			}
		}

		/// <summary>
		/// Skips events that have no subscribers.
		/// </summary>
		private void Raise(EventHandler handler)
		{
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
	}
}
