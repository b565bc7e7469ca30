/*
 * Defines the states the main window uses to track which background operation, if any, is running.
 */
using System.Windows.Forms;
using DSS.DSSLogger;
using DSS.WorkflowLib;
using DSS.GUIControlLib;

namespace DSS.App.DictationModule
{
	public partial class MainWindow : Form
	{
		private enum WaitProcess
		{
			SendAndReceiving,
			Uploading,
			NonProcess,
		}
	}
}
