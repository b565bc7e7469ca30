/*
 * Builds a modal dialog on the fly with one tab per settings object. Each tab holds a PropertyGrid
 * bound directly to that object, and OK and Cancel buttons sit below. The grid edits the objects
 * in place, so callers use the return value to decide whether to write them back.
 */
using System.Windows.Forms;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 設定オブジェクトを項目ごとに編集する画面(オプション・キーボード設定)。
	/// </summary>
	internal static class SettingsDialog
	{
		/// <summary>OK なら true(オブジェクトはその場で書き換わる)。</summary>
		internal static bool Edit(IWin32Window owner, string title, params object[] settings)
		{
			using (Form dialog = new Form())
			{
				dialog.Text = title;
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.Size = new System.Drawing.Size(480, 520);
				TabControl tabs = new TabControl();
				tabs.Dock = DockStyle.Fill;
				foreach (object setting in settings)
				{
					// The tab caption is the runtime type name, so two objects of the same type
					// get identical captions.
					TabPage page = new TabPage(setting.GetType().Name);
					PropertyGrid grid = new PropertyGrid();
					grid.Dock = DockStyle.Fill;
					grid.SelectedObject = setting;
					page.Controls.Add(grid);
					tabs.TabPages.Add(page);
				}
				FlowLayoutPanel buttons = new FlowLayoutPanel();
				buttons.Dock = DockStyle.Bottom;
				buttons.FlowDirection = FlowDirection.RightToLeft;
				buttons.Height = 34;
				Button cancel = new Button();
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				Button ok = new Button();
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				// With RightToLeft flow, Cancel is added first and sits at the right edge, with OK
				// to its left.
				buttons.Controls.Add(cancel);
				buttons.Controls.Add(ok);
				dialog.Controls.Add(tabs);
				dialog.Controls.Add(buttons);
				dialog.AcceptButton = ok;
				dialog.CancelButton = cancel;
				// AcceptButton and CancelButton map Enter and Esc to the buttons. The using block
				// disposes the form and every grid after ShowDialog returns, but the edited
				// objects survive.
				return dialog.ShowDialog(owner) == DialogResult.OK;
			}
		}
	}
}
