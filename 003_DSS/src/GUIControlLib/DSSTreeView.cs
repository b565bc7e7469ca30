/*
 * Folder tree that keeps its selection highlighted when it loses focus. At construction it
 * registers two named window messages and exposes their IDs for email and FTP requests.
 */
using System.Windows.Forms;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// フォルダツリー。ノードの Tag にフォルダ(FolderReference)を持つ。
	/// メール/FTP 送信を画面へ頼むときのメッセージ番号を持つ。
	/// </summary>
	public class DSSTreeView : TreeView
	{
		private readonly int emailMessage;
		private readonly int ftpMessage;

		public DSSTreeView()
		{
			this.HideSelection = false;
			// RegisterWindowMessage returns the same ID for the same string in every process of
			// the session, so sender and receiver agree on it.
			this.emailMessage = (int)OptionDialog.Win32Api.RegisterWindowMessage("DSS_TREE_EMAIL_MESSAGE");
			this.ftpMessage = (int)OptionDialog.Win32Api.RegisterWindowMessage("DSS_TREE_FTP_MESSAGE");
		}

		public int EMailMessage
		{
			get { return this.emailMessage; }
		}

		public int FTPMessage
		{
			get { return this.ftpMessage; }
		}
	}
}
