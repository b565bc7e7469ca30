/*
 * Hosts a new ControlPanel on a tool strip at the panel's own size. AutoSize is off and
 * GetPreferredSize ignores the constraint, so the strip never stretches or shrinks it.
 */
using System.Windows.Forms;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 再生バー(ControlPanel)をツールバーに載せる項目。
	/// </summary>
	public class ToolStripControlPanel : ToolStripControlHost
	{
		public ToolStripControlPanel()
			: base(new ControlPanel())
		{
			this.AutoSize = false;
			this.Size = this.Control.Size;
		}

		public ControlPanel ControlPanelControl
		{
			get { return (ControlPanel)this.Control; }
		}

		/// <summary>再生バーは自分の大きさのまま載せる。</summary>
		public override System.Drawing.Size GetPreferredSize(System.Drawing.Size constrainingSize)
		{
			return this.Size;
		}
	}
}
