using System.Runtime.InteropServices;

namespace DSS.GUIControlLib.OptionDialog
{
	/// <summary>
	/// オプション画面まわりで使う Windows API。
	/// </summary>
	public static class Win32Api
	{
		/// <summary>名前からシステム一意のウィンドウメッセージ番号を得る。</summary>
		[DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "RegisterWindowMessageW")]
		public static extern uint RegisterWindowMessage(string message);
	}
}
