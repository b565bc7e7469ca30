namespace DSS.PlayerLib
{
	/// <summary>
	/// プレーヤーの状態。NotOpen (0) is the state of a player with nothing open; None, NONE are the
	/// other spellings callers use for it, and PLAY, Playing, PlayerState_Playing those of Play.
	/// </summary>
	public enum PlayerState
	{
		NotOpen = 0,
		None = NotOpen,
		NONE = NotOpen,
		Stop,
		Play,
		PLAY = Play,
		Playing = Play,
		PlayerState_Playing = Play,
		Pause,
		Rec,
		FF,
		REW,
		CUE,
		REV,
		Loading,
		Encrypted
	}
}
