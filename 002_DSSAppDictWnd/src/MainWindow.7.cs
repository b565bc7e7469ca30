using System.Windows.Forms;

using DSS.Data.TypistTable;
using DSS.DSSLogger;
using DSS.Data.FileTable;
using DSS.Data;
using DSS.Data.StubFileTable;
using DSS.Data.GroupTable;
using DSS.Data.InstructionTable;
using DSS.Data.JobTable;
using DSS.Data.Notification;
using DSS.Data.TypistGroupTable;
using DSS.Users;
using DSS.Data.SchedulingLogTable;
using DSS.Data.OptionTable;
using DSS.Data.PriorityTable;
using DSS.Data.LoginHistoryTable;
using DSS.Data.CommentsTable;
using DSS.Data.BookMarksTable;
using DSS.Data.IndexWordsTable;
using DSS.Data.VersionFilesTable;
using DSS.Transcription.TextCommands;
using DSS.Data.AuthLicenseTable;

using DSS.Transcription;
using DSS.Transcription.IFServer;
using DSS.Transcription.DialogBar;


namespace DSS.App.DictWnd
{
	public partial class MainWindow : System.Windows.Forms.Form
	{
        /// <summary>
        /// Tracks which transfer work is in progress. The numeric values are explicit, so code that
        /// stores or compares them as numbers keeps working if members are reordered.
        /// </summary>
        private enum WaitProcess
        {
            SendAndReceiving = 0x00,        // ファイルの送受信を行っている
            Uploading = 0x01,               // ファイルのアップロードを行っている
            NonProcess = 0x02,              // 送受信の処理を行っていない
        }
        /// <summary>
        /// Parameterless delegate, suitable for marshalling a close request onto the UI thread with
        /// Invoke.
        /// </summary>
        delegate void closeDelg();
	}
}
