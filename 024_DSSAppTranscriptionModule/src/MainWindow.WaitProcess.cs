using System.Windows.Forms;

using DSS.WorkflowLib;
using DSS.DeviceOperation;

using DSS.GUIControlLib;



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
