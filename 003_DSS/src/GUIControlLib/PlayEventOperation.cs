/*
 * Drives playback and recording of dictations through one lazily created Player. GetPlayer makes
 * the player and hooks its events once, and on every call takes the recording format from the
 * direct recording options. Opening a dictation always closes the current one first, saving any
 * running recording. openedPath and recordingFolder track what is open and whether it is a new
 * recording: SaveRecording closes a new recording after saving, while an Edit-mode dictation stays
 * open. Every state change goes through OnStateChanged, which updates the panel, starts or stops
 * the position timer and raises the state and resetCheck events.
 */
using System;
using System.Text;
using System.Windows.Forms;
using DSS.DictationLib;
using DSS.FileOperationLib;
using DSS.FolderLib;
using DSS.PlayerLib;

namespace DSS.GUIControlLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;

	/// <summary>
	/// 再生メニューと再生バー: 一覧で選んだディクテーションをプレーヤ(003 Player)で開いて再生し、
	/// 新規口述の録音もここで受け持つ。
	/// </summary>
	public class PlayEventOperation : EventOperation
	{
		public delegate void resetCommandCheck();

		/// <summary>
		/// Volume moves 10 units per press, speed 0.1 and tone 1.
		/// </summary>
		private const int cVOLUME_STEP = 10;
		private const double cSPEED_STEP = 0.1;
		private const int cTONE_STEP = 1;

		private readonly PlayButtonEventOperation playButtonEventOperation;
		private readonly Timer positionTimer;
		private Player player;
		private string openedPath;
		/// <summary>
		/// Set only while a new dictation made by StartRecording is open; null means any open file
		/// came from Open.
		/// </summary>
		private FolderReference recordingFolder;
		private bool introScanFlag;
		/// <summary>
		/// Set when play is pressed while the player is still loading; OpenProcessEnded consumes
		/// it.
		/// </summary>
		private bool playAfterOpen;

		public event resetCommandCheck resetCheck;

		public PlayEventOperation(WorkArea workArea)
			: base(workArea)
		{
			this.playButtonEventOperation = new PlayButtonEventOperation(this);
			this.positionTimer = new Timer();
			// A Windows Forms timer, so ticks run on the UI thread; 200 ms refreshes the position
			// five times a second.
			this.positionTimer.Interval = 200;
			this.positionTimer.Tick += delegate { UpdatePanel(); };
		}

		public new ControlPanel ControlPanel
		{
			get { return base.ControlPanel; }
			set
			{
				base.ControlPanel = value;
				if (value != null)
				{
					// The INS indicator shows the player's setting, or off while no player exists.
					value.SetInsert(this.player != null && this.player.InsertRecording);
					// The handlers are added on each assignment and never removed, so a panel is
					// meant to be assigned once.
					value.PlayClick += delegate { PlayStop(); };
					value.StopClick += delegate { Stop(); };
					value.RecClick += delegate
					{
						// 編集で開いたディクテーションにはそのまま録音する
						if (this.player != null && this.player.OpenMode == OpenMode.Edit && !IsRecording) RecordIntoOpened();
						else this.workArea.FileEvent.NewDictation();
					};
					value.RecVerbalClick += delegate { VerbalComment(); };
					value.InsertOverClick += delegate { InsertOver(); };
					value.InstructionCommentClick += delegate { DictationInstructionCommentMode(); };
					value.RewClick += delegate { Rewind(); };
					value.FFClick += delegate { FastForward(); };
					// Seeking is ignored while nothing is open.
					value.PositionChanged += delegate { if (this.player != null && this.player.OpenMode != OpenMode.None) { this.player.Position = value.Position; UpdatePanel(); } };
				}
			}
		}

		public PlayButtonEventOperation PlayButtonEventOperation
		{
			get { return this.playButtonEventOperation; }
		}

		/// <summary>いまのプレーヤ(まだ作っていなければ null)。</summary>
		public Player Player
		{
			get { return this.player; }
		}

		internal Player GetPlayer()
		{
			// The player and its event subscriptions are made once. Close disposes the player, and
			// the next call makes a new one.
			if (this.player == null)
			{
				this.player = new Player();
				this.player.UpdateState += delegate { OnStateChanged(); };
				this.player.OpenProcessEnded += delegate
				{
					// 読み込み中に押された再生は、読み込みが終わってから始める
					if (this.playAfterOpen)
					{
						this.playAfterOpen = false;
						this.player.Play();
					}
					OnStateChanged();
				};
				this.player.UpdateInstructionCommentPlay += delegate { UpdatePanel(); this.playButtonEventOperation.RaiseInstructionCommentPlay(); };
			}
			// Options で変えた形式を、新規録音・分割・結合・変換が読む前に取り込む
			TakeRecordingFormat(this.player);
			return this.player;
		}

		/// <summary>新しい録音の形式(分割・結合・変換の出力形式にもなる)は直接録音の設定のもの。</summary>
		private static void TakeRecordingFormat(Player p)
		{
			OptionManagement.CfgWfDirectRecording direct = UtilDataManager.GetInstance() == null ? null : UtilDataManager.GetInstance().CfgDirectRecording;
			// The values 0 and int.MaxValue leave the player's format as it is.
			if (direct != null && direct.uiAudioFormat != 0 && direct.uiAudioFormat != int.MaxValue)
			{
				p.NewRecordingAudioFormat = (OptionManagement.AudioFormat)direct.uiAudioFormat;
			}
		}

		public bool IntroScanFlag
		{
			get { return this.introScanFlag; }
			set { this.introScanFlag = value; }
		}

		/// <summary>開いているファイル(なければ null)。</summary>
		public string OpenedPath
		{
			get { return this.openedPath; }
		}

		public bool IsRecording
		{
			get { return this.player != null && this.player.State == PlayerState.Rec; }
		}

		#region 録音
		/// <summary>フォルダに新しいディクテーションを作り、録音を始める。</summary>
		internal bool StartRecording(FolderReference folder)
		{
			Player p = GetPlayer();
			// GetPlayer comes first so that CloseCurrent can close whatever the existing player
			// holds.
			CloseCurrent();
			ResultCode result = p.NewDictation(folder, null);
			if (result == ResultCode.Success)
			{
				result = p.Rec();
			}
			Log.Output(Log.LogType.INFO, "PlayEventOperation", "StartRecording", result.ToString());
			// On failure the half-made dictation is closed and recordingFolder stays null.
			if (result != ResultCode.Success)
			{
				p.CloseDictation();
				return false;
			}
			// recordingFolder marks this as a new dictation, which saving will close.
			this.recordingFolder = folder;
			this.openedPath = p.FilePath;
			OnStateChanged();
			return true;
		}

		/// <summary>編集で開いたディクテーションの位置から録音する(INS が ON なら挿入、OFF なら上書き)。</summary>
		internal bool RecordIntoOpened()
		{
			// Assumes a player exists; the RecClick handler checks this before calling.
			ResultCode result = this.player.Rec();
			Log.Output(Log.LogType.INFO, "PlayEventOperation", "RecordIntoOpened", result.ToString());
			OnStateChanged();
			return result == ResultCode.Success;
		}

		/// <summary>INS: 挿入録音と上書き録音を切り替える。</summary>
		public void InsertOver()
		{
			// Creates the player if needed, so the setting holds for the next recording.
			GetPlayer().InsertRecording = !GetPlayer().InsertRecording;
			if (this.ControlPanel != null)
			{
				this.ControlPanel.SetInsert(GetPlayer().InsertRecording);
			}
		}

		/// <summary>VC: 音声コメントを始め、もう一度押すと終える。コメントだけの録音が終わればディクテーションを保存する。</summary>
		public void VerbalComment()
		{
			if (this.player == null)
			{
				return;
			}
			// The first press starts the comment and the second press ends it.
			if (!this.player.IsStartVerbalComment)
			{
				this.player.StartVerbalComment();
				OnStateChanged();
				return;
			}
			this.player.EndVerbalComment();
			// A comment made during a recording only refreshes the state; otherwise the
			// comment-only recording is saved now.
			if (IsRecording)
			{
				OnStateChanged();
			}
			else
			{
				SaveRecording();
			}
		}

		/// <summary>録音を止めて保存する(編集で開いたものは開いたまま)。</summary>
		internal bool StopRecording()
		{
			Player p = this.player;
			// Nothing is saved, and false is returned, unless a new recording or an Edit-mode
			// dictation is open.
			if (p == null || (this.recordingFolder == null && p.OpenMode != OpenMode.Edit))
			{
				return false;
			}
			p.Stop();
			return SaveRecording();
		}

		/// <summary>録音・編集したディクテーションを保存する。新規口述なら閉じる。</summary>
		private bool SaveRecording()
		{
			Player p = this.player;
			// recordingFolder is null for an Edit-mode dictation, so that dictation is saved in
			// place.
			ResultCode result = p.SaveDictation(this.recordingFolder, true);
			Log.Output(Log.LogType.INFO, "PlayEventOperation", "SaveRecording", result.ToString());
			// recordingFolder tells the two cases apart; clearing it and openedPath returns to the
			// idle state.
			if (this.recordingFolder != null)
			{
				p.CloseDictation();
				this.recordingFolder = null;
				this.openedPath = null;
			}
			OnStateChanged();
			if (FileOp != null)
			{
				// The folder is reread so the list shows the saved file.
				FileOp.RefreshFolder(this.workArea.CurrentFolder);
			}
			this.workArea.RefreshList();
			// The save's own result is returned, even when the dictation has already been closed.
			return result == ResultCode.Success;
		}
		#endregion

		#region 再生
		/// <summary>再生中・録音中なら止め(録音は保存)、止まっていれば選んだディクテーションを再生する。</summary>
		public void PlayStop()
		{
			// Order matters: a recording is saved first, playback toggles to stop, and only an
			// idle player opens and plays.
			if (IsRecording)
			{
				StopRecording();
				return;
			}
			if (this.player != null && this.player.State == PlayerState.Play)
			{
				Stop();
				return;
			}
			DictationReference dictation = this.workArea.SelectedDictation;
			// With nothing selected, the already opened dictation is played.
			if (dictation == null && this.openedPath == null)
			{
				return;
			}
			// Paths compare case-insensitively, so the same file in different case is not
			// reopened.
			if (dictation != null && !string.Equals(dictation.FilePath, this.openedPath, StringComparison.OrdinalIgnoreCase))
			{
				if (!Open(dictation))
				{
					return;
				}
			}
			// The player is not null here: either openedPath was set, which needs a player, or
			// Open has just created one.
			if (this.player.State == PlayerState.Loading)
			{
				// Play is deferred to OpenProcessEnded instead of being attempted during the load.
				this.playAfterOpen = true;
				return;
			}
			ResultCode result = this.player.Play();
			Log.Output(Log.LogType.INFO, "PlayEventOperation", "PlayStop", result.ToString());
			OnStateChanged();
		}

		/// <summary>止まっていて、選んだディクテーションとは別のものを開いていれば、選んだものを開く(ボタンが働くものをそろえる)。</summary>
		internal void OpenSelected()
		{
			DictationReference dictation = this.workArea.SelectedDictation;
			// A non-null openedPath guarantees a player for the state test.
			if (dictation != null && this.openedPath != null && !IsRecording && this.player.State != PlayerState.Play
				&& !string.Equals(dictation.FilePath, this.openedPath, StringComparison.OrdinalIgnoreCase))
			{
				Open(dictation);
			}
		}

		internal bool Open(DictationReference dictation)
		{
			return Open(dictation, OpenMode.Play);
		}

		/// <summary>ディクテーションを開く(編集 Edit なら録音で書き換え、停止で保存する)。</summary>
		internal bool Open(DictationReference dictation, OpenMode mode)
		{
			Player p = GetPlayer();
			CloseCurrent();
			string password;
			// With no FileOp, or when the lookup fails, the file is opened without a password.
			if (FileOp == null || FileOp.GetDefaultDecryptPassword(dictation, out password) != DSS.FileOperationLib.ResultCode.Sucess)
			{
				password = null;
			}
			DSS.FileOperationLib.ResultCode result = p.OpenDictation(dictation, password, mode, true);
			Log.Output(Log.LogType.INFO, "PlayEventOperation", "Open", result.ToString());
			if (result != DSS.FileOperationLib.ResultCode.Success)
			{
				// On failure openedPath stays null, as CloseCurrent left it.
				return false;
			}
			this.openedPath = dictation.FilePath;
			UpdatePanel();
			return true;
		}

		private void CloseCurrent()
		{
			if (this.player != null && this.player.OpenMode != OpenMode.None)
			{
				// A running recording is saved before the dictation is closed.
				if (IsRecording)
				{
					StopRecording();
				}
				this.player.Stop();
				this.player.CloseDictation();
			}
			// Cleared even when nothing was open, so a deferred play can't fire for an earlier
			// file.
			this.openedPath = null;
			this.playAfterOpen = false;
		}

		public void Stop()
		{
			if (IsRecording)
			{
				StopRecording();
			}
			else if (this.player != null)
			{
				this.player.Stop();
				// 編集で開いたものは、止めたとき変更(インデックスマークなど)を保存する
				if (this.player.OpenMode == OpenMode.Edit && this.player.IsEdited) SaveRecording();
				else OnStateChanged();
			}
		}

		/// <summary>プレーヤを閉じて捨てる(メイン画面を閉じたとき)。</summary>
		internal void Close()
		{
			CloseCurrent();
			// The timer is stopped so that no tick reaches a disposed player.
			this.positionTimer.Stop();
			if (this.player != null)
			{
				this.player.Dispose();
				this.player = null;
			}
		}

		public void FastForward()
		{
			// 再生中の早送りは CUE: もう一度押すと終える
			if (this.player != null) this.player.FastForward(this.player.State != PlayerState.FF && this.player.State != PlayerState.CUE);
			OnStateChanged();
		}

		public void Rewind()
		{
			// true starts rewinding; a second press while already in REW or REV passes false.
			if (this.player != null) this.player.Rewind(this.player.State != PlayerState.REW && this.player.State != PlayerState.REV);
			OnStateChanged();
		}

		public void NextIndexMark() { if (this.player != null) this.player.MoveNextIndexMark(); UpdatePanel(); }
		public void PreviousIndexMark() { if (this.player != null) this.player.MovePreviousIndexMark(); UpdatePanel(); }
		public void NextVerbalComment() { if (this.player != null) this.player.MoveNextVerbalComment(); UpdatePanel(); }
		public void PreviousVerbalComment() { if (this.player != null) this.player.MovePreviousVerbalComment(); UpdatePanel(); }
		public void InsertIndexMark() { if (this.player != null) this.player.AddIndexMark(); RaiseReset(); }
		public void DeleteIndexMark() { if (this.player != null) this.player.RemoveIndexMark(); RaiseReset(); }

		/// <summary>
		/// Clamped to 0..Player.MaxVolume: at 5, VolumeDown gives 0.
		/// </summary>
		public void VolumeUp() { GetPlayer().SpeakerVolume = Math.Min(Player.MaxVolume, GetPlayer().SpeakerVolume + cVOLUME_STEP); }
		public void VolumeDown() { GetPlayer().SpeakerVolume = Math.Max(0, GetPlayer().SpeakerVolume - cVOLUME_STEP); }
		/// <summary>
		/// Speed has only the lower bound MinSpeedControlValue here; tone is not clamped here.
		/// </summary>
		public void SpeedUp() { GetPlayer().SpeedFilterSetting = GetPlayer().SpeedFilterSetting + cSPEED_STEP; }
		public void SpeedDown() { GetPlayer().SpeedFilterSetting = Math.Max(Player.MinSpeedControlValue, GetPlayer().SpeedFilterSetting - cSPEED_STEP); }
		public void ToneUp() { GetPlayer().ToneControlSetting = GetPlayer().ToneControlSetting + cTONE_STEP; }
		public void ToneDown() { GetPlayer().ToneControlSetting = GetPlayer().ToneControlSetting - cTONE_STEP; }

		/// <summary>開いているディクテーションのインデックスマークの位置を一覧で出す。</summary>
		public void ViewAllIndexMark()
		{
			if (this.player == null || this.player.IndexMarks == null)
			{
				return;
			}
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < this.player.IndexMarks.Length; i++)
			{
				// Marks are numbered from 1, and their millisecond positions are shown as
				// hh:mm:ss: 83000 at index 1 gives "2: 00:01:23".
				text.AppendFormat("{0}: {1}\r\n", i + 1, TimeSpan.FromMilliseconds(this.player.IndexMarks[i]).ToString(@"hh\:mm\:ss"));
			}
			MessageBox.Show(this.Owner, text.ToString(), DSS.GUIResourceLib.Glossary.GetString(2804));
		}

		/// <summary>口述指示コメントの再生と本文の再生を切り替える(編集中ならコメントがなくても切り替え、コメントを録音できる)。</summary>
		public void DictationInstructionCommentMode()
		{
			if (this.player != null && this.player.IsExecuteChangeInstructionCommentPlay())
			{
				this.player.ChangeInstructionCommentPlay(!this.player.IsInstructionCommentPlay());
			}
		}

		/// <summary>イントロスキャン(選択を移すたびに頭だけ聞く)の ON/OFF。</summary>
		public void IntroScan()
		{
			// Turning it on plays the current selection at once; turning it off only clears the
			// flag.
			this.introScanFlag = !this.introScanFlag;
			IntroScanSelected();
		}

		/// <summary>イントロスキャン中に選択が移った: 選んだディクテーションを頭から聞く。</summary>
		internal void IntroScanSelected()
		{
			if (this.introScanFlag && !IsRecording && this.workArea.SelectedDictation != null)
			{
				// Closing first makes PlayStop reopen the selected dictation and play it from the
				// start, even if it was already open.
				CloseCurrent();
				PlayStop();
			}
		}
		#endregion

		#region 有効/無効
		private bool Opened { get { return this.player != null && this.player.OpenMode != OpenMode.None; } }

		/// <summary>
		/// Play is offered while recording, while something is open, or when exactly one dictation
		/// is selected.
		/// </summary>
		public bool PlayStopCheck() { return IsRecording || Opened || this.workArea.SelectedDictations.Count == 1; }
		public bool FastForwardCheck() { return Opened && !IsRecording; }
		public bool RewindCheck() { return Opened && !IsRecording; }
		public bool NextIndexMarkCheck() { return Opened; }
		public bool PreviousIndexMarkCheck() { return Opened; }
		public bool NextVerbalCommentCheck() { return Opened; }
		public bool PreviousVerbalCommentCheck() { return Opened; }
		public bool InsertIndexMarkCheck() { return this.playButtonEventOperation.IsExecuteAddIndexMark(); }
		public bool DeleteIndexMarkCheck() { return this.playButtonEventOperation.IsExecuteRemoveIndexMark(); }
		public bool ViewAllIndexMarkCheck() { return Opened; }
		public bool DictationInstructionCheck() { return Opened && this.player.IsExecuteChangeInstructionCommentPlay(); }
		public bool IntroScanCheck() { return this.workArea.ContentsListsGridlines.CurrentView.Rows.Count > 0; }
		public bool VolumeUpCheck() { return true; }
		public bool VolumeDownCheck() { return true; }
		public bool SpeedUpCheck() { return true; }
		public bool SpeedDownCheck() { return true; }
		public bool ToneUpCheck() { return true; }
		public bool ToneDownCheck() { return true; }
		/// <summary>
		/// Noise levels run from 0 to 3, matching HotkeyNoiseCancellation.
		/// </summary>
		public bool NoiseUpCheck() { return this.playButtonEventOperation.ButtonInterface.NoiseValue < 3; }
		public bool NoiseDownCheck() { return this.playButtonEventOperation.ButtonInterface.NoiseValue > 0; }
		#endregion

		internal void UpdatePanel()
		{
			// Nothing is drawn while no dictation is open.
			if (this.ControlPanel != null && this.player != null && this.player.OpenMode != OpenMode.None)
			{
				this.ControlPanel.SetPosition(this.player.Position, this.player.Duration);
				this.ControlPanel.SetState(this.player.State);
			}
		}

		private void OnStateChanged()
		{
			PlayerState state = this.player == null ? PlayerState.None : this.player.State;
			if (this.ControlPanel != null)
			{
				this.ControlPanel.SetState(state);
			}
			// The timer runs only in the moving states; otherwise the shown position stays until
			// the next change.
			if (state == PlayerState.Play || state == PlayerState.Rec || state == PlayerState.FF || state == PlayerState.REW || state == PlayerState.CUE || state == PlayerState.REV)
			{
				this.positionTimer.Start();
			}
			else
			{
				this.positionTimer.Stop();
			}
			UpdatePanel();
			// Button listeners and resetCheck are raised last, after the panel already shows the
			// new state.
			this.playButtonEventOperation.RaiseState();
			RaiseReset();
		}

		private void RaiseReset()
		{
			if (this.resetCheck != null)
			{
				this.resetCheck();
			}
		}
	}
}
