/*
 * Declares, inside the main form, a three-value enum for which file transfer work is under way and
 * a no-argument void delegate type closeDelg.
 */
using System.Windows.Forms;

using DSS.DSSLogger;



namespace DSS.App.DictWnd
{
	public partial class MainWindow : System.Windows.Forms.Form
	{
        private enum WaitProcess
        {
            SendAndReceiving = 0x00,        // ファイルの送受信を行っている
            Uploading = 0x01,               // ファイルのアップロードを行っている
            NonProcess = 0x02,              // 送受信の処理を行っていない
        }
        delegate void closeDelg();
	}
}
