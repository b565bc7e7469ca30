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
	}
}
