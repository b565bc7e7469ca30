/*
 * Shows a standard message box owned by a 1x1 topmost form with no taskbar button, so the box
 * appears above other windows. The owner form is disposed when the box returns.
 */
using System.Windows.Forms;

namespace DSS.CommonGUILib
{
	/// <summary>
	/// 最前面に表示するメッセージボックス
	/// </summary>
	public static class MessageBoxOfTopMost
	{
		public static DialogResult ShowMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			using (Form owner = new Form())
			{
				owner.TopMost = true;
				owner.ShowInTaskbar = false;
				owner.StartPosition = FormStartPosition.CenterScreen;
				owner.Size = new System.Drawing.Size(1, 1);
				return MessageBox.Show(owner, text, caption, buttons, icon);
			}
		}
	}
}
