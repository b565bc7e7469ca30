/*
 * Builds a playback and recording bar: one unwrapped row of small flat buttons, a position slider
 * and a time label. Each wired button and the slider re-raise a public event with empty arguments,
 * so listeners read Position or other state afterwards; MIC, tool, ST, FIN, PEN, U and TB get no
 * click handler here. Write-only Show* properties set visibility, and the private ChosenButton
 * records each choice so HideButtonsHiddenIn can copy it onto a second bar built by this same
 * constructor. SetPosition, SetState and SetInsert only change the display, and command keys can
 * be diverted to another handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 再生バー: 録音・停止・再生・巻き戻し・早送りのボタン、位置のスライダと時間。
	/// ボタンは PlayEventOperation がプレーヤへつなぐ。モジュールが使わないボタンは Show* で隠す。
	/// </summary>
	public class ControlPanel : UserControl
	{
		/// <summary>このパネルで押されたキーを画面の ProcessCmdKey へ回す。</summary>
		public delegate bool ProcessCmdKeyToDivertDelegate(ref Message msg, Keys keyData);

		private readonly FlowLayoutPanel panel;
		private readonly Button rewButton;
		private readonly Button playButton;
		private readonly Button stopButton;
		private readonly Button ffButton;
		private readonly Button recButton;
		private readonly Button recVerbalButton;
		private readonly Button insertOverButton;
		private readonly Button micButton;
		private readonly Button toolButton;
		private readonly Button statusButton;
		private readonly Button finishedButton;
		private readonly Button pendingButton;
		private readonly Button userCustomizeButton;
		private readonly Button transcribeBarButton;
		private readonly Button instructionCommentButton;
		private readonly TrackBar position;
		private readonly Label time;
		/// <summary>
		/// When this is set, every command key pressed in the panel goes to it and the base
		/// handling is skipped.
		/// </summary>
		private ProcessCmdKeyToDivertDelegate processCmdKeyToDivert;

		public event EventHandler RewClick;
		public event EventHandler PlayClick;
		public event EventHandler StopClick;
		public event EventHandler FFClick;
		public event EventHandler RecClick;
		public event EventHandler RecVerbalClick;
		public event EventHandler InsertOverClick;
		public event EventHandler InstructionCommentClick;
		/// <summary>スライダで位置が動かされたとき(値はミリ秒)。</summary>
		public event EventHandler PositionChanged;

		public ControlPanel()
		{
			this.Size = new Size(560, 30);
			this.panel = new FlowLayoutPanel();
			this.panel.Dock = DockStyle.Fill;
			this.panel.WrapContents = false;
			this.rewButton = NewButton("<<", delegate { Raise(this.RewClick); });
			this.playButton = NewButton(">", delegate { Raise(this.PlayClick); });
			this.stopButton = NewButton("[]", delegate { Raise(this.StopClick); });
			this.ffButton = NewButton(">>", delegate { Raise(this.FFClick); });
			this.recButton = NewButton("O", delegate { Raise(this.RecClick); });
			this.recVerbalButton = NewButton("VC", delegate { Raise(this.RecVerbalClick); });
			this.insertOverButton = NewButton("INS", delegate { Raise(this.InsertOverClick); });
			this.micButton = NewButton("MIC", null);
			this.toolButton = NewButton("...", null);
			this.statusButton = NewButton("ST", null);
			this.finishedButton = NewButton("FIN", null);
			this.pendingButton = NewButton("PEN", null);
			this.userCustomizeButton = NewButton("U", null);
			this.transcribeBarButton = NewButton("TB", null);
			this.instructionCommentButton = NewButton("IC", delegate { Raise(this.InstructionCommentClick); });
			this.position = new TrackBar();
			this.position.TickStyle = TickStyle.None;
			this.position.Width = 200;
			this.position.AutoSize = false;
			this.position.Height = 24;
			// Scroll fires only when the user moves the slider, so the Value changes made by
			// SetPosition never raise PositionChanged.
			this.position.Scroll += delegate { Raise(this.PositionChanged); };
			this.time = new Label();
			this.time.AutoSize = true;
			this.time.Padding = new Padding(0, 6, 0, 0);
			this.time.Text = "00:00:00 / 00:00:00";
			// This order is the tab and display order, and HideButtonsHiddenIn matches two bars by
			// index into it, so it must stay the same for every instance.
			this.panel.Controls.AddRange(new Control[] { this.recButton, this.recVerbalButton, this.stopButton, this.playButton, this.rewButton, this.ffButton,
				this.insertOverButton, this.micButton, this.instructionCommentButton, this.position, this.time,
				this.statusButton, this.finishedButton, this.pendingButton, this.toolButton, this.userCustomizeButton, this.transcribeBarButton });
			this.Controls.Add(this.panel);
		}

		private Button NewButton(string text, EventHandler click)
		{
			// ChosenButton is used so that each button's last visibility choice can be read back
			// later.
			Button button = new ChosenButton();
			button.Text = text;
			button.Size = new Size(34, 24);
			button.Margin = new Padding(1);
			button.FlatStyle = FlatStyle.Flat;
			if (click != null)
			{
				// A null click leaves the button with no handler, so pressing it does nothing.
				button.Click += click;
			}
			return button;
		}

		private void Raise(EventHandler handler)
		{
			// The lambdas read the event field at click time, so subscribers added after
			// construction are still called.
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		public bool ShowInsertOverButton { set { this.insertOverButton.Visible = value; } }
		public bool ShowMicButton { set { this.micButton.Visible = value; } }
		public bool ShowToolButton { set { this.toolButton.Visible = value; } }
		public bool ShowStatusButton { set { this.statusButton.Visible = value; } }
		public bool ShowRecodeButton { set { this.recButton.Visible = value; } }
		public bool ShowRecodeVerbalButton { set { this.recVerbalButton.Visible = value; } }
		public bool ShowFinifshedButton { set { this.finishedButton.Visible = value; } }
		public bool ShowPendingButton { set { this.pendingButton.Visible = value; } }
		public bool ShowUserCustomizeButton { set { this.userCustomizeButton.Visible = value; } }
		public bool ShowTransciribeBarButton { set { this.transcribeBarButton.Visible = value; } }
		public bool ShowInstructionCommentButton { set { this.instructionCommentButton.Visible = value; } }
		public bool ShowStopButton { set { this.stopButton.Visible = value; } }

		/// <summary>モジュールが Show* で選んだ表示を覚えるボタン(Visible はバーが隠れていると false になる)。</summary>
		private class ChosenButton : Button
		{
			/// <summary>
			/// Defaults to true, so a button that no Show* call ever touched counts as chosen to be
			/// shown.
			/// </summary>
			public bool Chosen = true;

			protected override void SetVisibleCore(bool value)
			{
				// Every direct Visible assignment passes through here, so Chosen keeps the last
				// value set even while a hidden parent makes the Visible getter return false.
				this.Chosen = value;
				base.SetVisibleCore(value);
			}
		}

		/// <summary>
		/// main のモジュールが隠したボタンを、このバーでも隠す。recording なら録音のボタン(録音・VC・停止・INS・IC)は残す:
		/// 編集で開いたディクテーションへは、再生コントロールウィンドウのこれらのボタンで録音する。
		/// </summary>
		public void HideButtonsHiddenIn(ControlPanel main, bool recording)
		{
			// These are the buttons that stay visible while recording.
			Control[] recordingButtons = { this.recButton, this.recVerbalButton, this.stopButton, this.insertOverButton, this.instructionCommentButton };
			for (int i = 0; i < this.panel.Controls.Count; i++)
			{
				// The index into this bar is reused on main, which works only because both panels
				// hold the same controls in the same order. The slider and the label are not
				// ChosenButtons, so they are skipped.
				ChosenButton chosen = main.panel.Controls[i] as ChosenButton;
				// For example, if main hid MIC and recording is true, MIC is hidden here; if main
				// hid REC, REC stays shown here. Buttons that main still shows are left untouched.
				if (chosen != null && !chosen.Chosen) this.panel.Controls[i].Visible = recording && Array.IndexOf(recordingButtons, this.panel.Controls[i]) >= 0;
			}
		}

		public ProcessCmdKeyToDivertDelegate ProcessCmdKeyToDivert
		{
			get { return this.processCmdKeyToDivert; }
			set { this.processCmdKeyToDivert = value; }
		}

		/// <summary>スライダの位置(ミリ秒)。</summary>
		public int Position
		{
			get { return this.position.Value; }
		}

		/// <summary>位置と長さ(ミリ秒)を表示する。</summary>
		public void SetPosition(int positionMs, int durationMs)
		{
			// Negative lengths are clamped to 0, and the maximum is kept at least 1. For example,
			// a duration of -10 gives Maximum 1 and the text 00:00:00.
			durationMs = Math.Max(0, durationMs);
			this.position.Maximum = Math.Max(1, durationMs);
			// Value is clamped into 0..Maximum because TrackBar throws for out-of-range values.
			// The label below uses the unclamped position: 5000 ms against a 3000 ms length sets
			// Value 3000 but shows 00:00:05 / 00:00:03.
			this.position.Value = Math.Max(0, Math.Min(this.position.Maximum, positionMs));
			this.time.Text = Format(positionMs) + " / " + Format(durationMs);
		}

		/// <summary>再生中・録音中は再生ボタンを「停止」の表示にする。</summary>
		public void SetState(DSS.PlayerLib.PlayerState state)
		{
			// Play and Rec both show the pause glyph; every other state shows the play glyph.
			bool running = state == DSS.PlayerLib.PlayerState.Play || state == DSS.PlayerLib.PlayerState.Rec;
			this.playButton.Text = running ? "||" : ">";
			// Only Rec tints the record button; any other state restores the system color.
			this.recButton.BackColor = state == DSS.PlayerLib.PlayerState.Rec ? Color.IndianRed : SystemColors.Control;
		}

		/// <summary>挿入録音(INS)が ON なら押された表示にする。</summary>
		public void SetInsert(bool insert)
		{
			this.insertOverButton.BackColor = insert ? SystemColors.Highlight : SystemColors.Control;
		}

		private static string Format(int ms)
		{
			// The hh field is the hours component only, so a span of 24 hours or more drops its
			// days: 25h 1m 1s shows 01:01:01. Negative values show 00:00:00.
			return TimeSpan.FromMilliseconds(Math.Max(0, ms)).ToString(@"hh\:mm\:ss");
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (this.processCmdKeyToDivert != null)
			{
				return this.processCmdKeyToDivert(ref msg, keyData);
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
