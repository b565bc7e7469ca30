namespace DSS.PlayerLib
{
	/// <summary>
	/// ディクテーションを開いたモード。The not-open value is spelled None, NotOpen, NotOpened and
	/// UnInitialized by the callers: one value (0).
	/// </summary>
	public enum OpenMode
	{
		None = 0,
		NotOpen = None,
		NotOpened = None,
		UnInitialized = None,
		Play,
		Edit,
		EditDirect,
		Prepare
	}
}
