/*
 * Passes play-bar button actions to the Player owned by a PlayEventOperation, reaching it through
 * the owner so both share one player. Reads fall back to defaults while no player exists. Noise
 * cancellation and speaker listing call GetPlayer, so they create one. The owner calls the
 * internal Raise methods to pass its state changes on to this class's events.
 */
using System;
using System.Windows.Forms;
using DSS.PlayerLib;

namespace DSS.GUIControlLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;

	/// <summary>
	/// 再生バーのボタン操作(停止・先頭/末尾・ノイズキャンセル・スピーカ)をプレーヤへ渡す。
	/// </summary>
	public class PlayButtonEventOperation
	{
		/// <summary>ボタンの表示状態(ノイズキャンセルのレベル 0-3 など)。</summary>
		public class ButtonState
		{
			/// <summary>
			/// Holds the last level set through NoiseCancellation; it is not read back from the
			/// player.
			/// </summary>
			public int NoiseValue;
		}

		private readonly PlayEventOperation owner;
		private readonly ButtonState buttonInterface = new ButtonState();
		private readonly int excuteShortCutMessage;
		private Control parentControl;

		public event EventHandler InformationWindow_Closed;
		public event EventHandler UpdateInstructionCommentPlay;
		public event EventHandler UpdateStateWrapper;

		internal PlayButtonEventOperation(PlayEventOperation owner)
		{
			this.owner = owner;
			// RegisterWindowMessage returns the same number for the same string in every process,
			// so other windows registering this name get a matching message.
			this.excuteShortCutMessage = (int)OptionDialog.Win32Api.RegisterWindowMessage("DSS_EXCUTE_SHORTCUT_MESSAGE");
		}

		public ButtonState ButtonInterface
		{
			get { return this.buttonInterface; }
		}

		/// <summary>録音中の画面からショートカットキーを送るメッセージ番号。</summary>
		public int ExcuteShortCutMessage
		{
			get { return this.excuteShortCutMessage; }
		}

		public Control ParentControl
		{
			get { return this.parentControl; }
			set { this.parentControl = value; }
		}

		public PlayerState State
		{
			// None while no player has been created.
			get { return this.owner.Player == null ? PlayerState.None : this.owner.Player.State; }
		}

		/// <summary>左右チャンネルの分け方。</summary>
		public CSParam Channel
		{
			get { return this.owner.Player == null ? CSParam.Off : this.owner.Player.ChannelSeparatorSetting; }
			set { if (this.owner.Player != null) this.owner.Player.ChannelSeparatorSetting = value; }
		}

		public ResultCode GetSpeakerDevices(out string[] devices, DeviceType type)
		{
			return this.owner.GetPlayer().GetSpeakerDevices(out devices, type);
		}

		/// <summary>ホットキー: ノイズキャンセルを OFF → 1 → 2 → 3 → OFF と回す。</summary>
		public void HotkeyNoiseCancellation()
		{
			// Wraps after 3: 3 gives (3+1)%4 = 0, which is OFF.
			NoiseCancellation((NCParam)((this.buttonInterface.NoiseValue + 1) % 4));
		}

		public void NoiseCancellation(NCParam level)
		{
			this.buttonInterface.NoiseValue = (int)level;
			// GetPlayer creates the player if needed, so the level is always applied.
			this.owner.GetPlayer().NoiseCancelSetting = level;
		}

		public bool IsExecuteAddIndexMark()
		{
			return this.owner.Player != null && this.owner.Player.OpenMode != OpenMode.None;
		}

		public bool IsExecuteRemoveIndexMark()
		{
			// Removing needs an open dictation with at least one index mark.
			return IsExecuteAddIndexMark() && this.owner.Player.IndexMarks != null && this.owner.Player.IndexMarks.Length > 0;
		}

		public void JumpToTop()
		{
			if (this.owner.Player != null) this.owner.Player.MoveTopPosition();
			// The panel refresh runs even without a player; UpdatePanel itself skips when nothing
			// is open.
			this.owner.UpdatePanel();
		}

		public void JumpToEnd()
		{
			if (this.owner.Player != null) this.owner.Player.MoveEndPosition();
			this.owner.UpdatePanel();
		}

		public void Stop()
		{
			this.owner.Stop();
		}

		internal void RaiseState()
		{
			if (this.UpdateStateWrapper != null) this.UpdateStateWrapper(this, EventArgs.Empty);
		}

		internal void RaiseInstructionCommentPlay()
		{
			if (this.UpdateInstructionCommentPlay != null) this.UpdateInstructionCommentPlay(this, EventArgs.Empty);
		}

		internal void RaiseInformationWindowClosed()
		{
			if (this.InformationWindow_Closed != null) this.InformationWindow_Closed(this, EventArgs.Empty);
		}
	}
}
