using System.Windows.Forms;

using DSS.Define;
using DSS.Utility;
using DSS.WorkflowLib;
using DSS.COMLib;
using DSS.DeviceOperation;
using DSS.DataFileLib;

using DSS.GUIControlLib;

using Minoza.DSS.DigitalProcessUnit;
using Minoza.DSS.DigitalProcessUnit.HardwareFacade.DevInputOutput;
using Minoza.DSS.DigitalProcessUnit.HardwareFacade.Log;
using Minoza.DSS.DigitalProcessUnit.HardwareFacade.DevStorage;
using Minoza.DSS.DigitalProcessUnit.HardwareFacade.Definition;
using Minoza.DSS.DigitalProcessUnit.HardwareFacade.InputOutputLibrary;
using Minoza.DSS.DigitalProcessUnit.HardwareFacade.BasicOperation;

using Minoza.DSS.DigitalDevice.DRM.Library;
using Minoza.DSS.DigitalDevice.DRM.Exception;
using Minoza.DSS.DigitalDevice.DRM.Common.EncryptionInterface;

namespace DSS.App.TranscriptionModule
{
	/// <summary>
	/// MainWindow の概要の説明です。
	/// </summary>
	public partial class MainWindow : System.Windows.Forms.Form
	{
		#region 列挙型

		/// <summary>
		/// メインスレッド待機させるか否かを取る
		/// </summary>
		private enum WaitProcess
		{ 
			/// <summary>
			/// 送受信中にメインスレッドを待機させる
			/// </summary>
			SendAndReceiving = 0, 

			/// <summary>
			/// アップロード中にメインスレッドを待機させる
			/// </summary>
			Uploading = 1, 

			/// <summary>
			/// メインスレッドを待機させない
			/// </summary>
			NonProcess = 2
		};

		#endregion
	}
}
