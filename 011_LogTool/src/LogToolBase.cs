/*
 * Lets a user turn logging on or off for each component through a DWORD EnableLogging value under
 * per-user registry subkeys. It also lets the user choose the log output folder, zip and mail the
 * logs, and copy configuration profiles. On load, createNewRegistory makes sure every component
 * key exists and reads its state, and the grid then lists the components whose module is
 * installed. Set, Reset All and Close write the grid's checkboxes back to the registry; Set and
 * Close first check for running module processes through getDSSProcess. The grid cells and the
 * oldPath field hold the state last applied, and Copy Profiles copies files into the Profiles
 * subfolder of the output path.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;
using DSS.GUIResourceLib;
using DSS.Log;

namespace LogTool
{
	/// <summary>
	/// Form that switches per-component logging under HKCU Software\Minoza\DSSPlayerPro\Logging,
	/// sets the log folder, mails zipped logs and copies user profiles.
	/// </summary>
	public class LogToolBase : System.Windows.Forms.Form
	{
		/// <summary>
		/// Machine-wide install keys: the Load handler checks whether the first two exist to decide
		/// which module-specific rows to show, and the last one holds the ConfigManagementMode
		/// value read by GetConfigManagementMode.
		/// </summary>
		private const string cREGISTORY_DICTATION_MODULE = "SOFTWARE\\Minoza\\DSSPlayerPro\\Dictation Module\\Install";
		private const string cREGISTORY_TRANSCRIPTION_MODULE = "SOFTWARE\\Minoza\\DSSPlayerPro\\Transcription Module\\Install";
		/// <summary>
		/// Per-user logging root. It holds the OutputPath string, and each component has a subkey
		/// under it named by convertComponentToRegistryName.
		/// </summary>
		private const string cREGISTORY_LOGGING = @"Software\Minoza\DSSPlayerPro\Logging";
		private const string cOUTPUTPATH_PATH = "OutputPath";
		private const string cREGISTORY_R5_INSTALL = @"SOFTWARE\Minoza\DSSPlayerPro\Install";

		/// <summary>
		/// Registry subkey names for each component, also used as the log file base name when Set
		/// deletes an old log (for example DictationModule.log).
		/// </summary>
		private const string cCOMPONENT_DICTATIONMODULE = "DictationModule";	
		private const string cCOMPONENT_TRANSCRIPTIONMODULE = "TranscriptionModule";
		private const string cCOMPONENT_DEVICEDETECTOR = "DeviceDetector";
		private const string cCOMPONENT_DIRECTRECORDINGWINDOW = "DirectRecordingWindow";
		private const string cCOMPONENT_PLAYBACKCONTROLWINDOW = "PlaybackControlWindow";
		private const string cCOMPONENT_TRANSCRIBEBAR = "TranscribeBar";
		private const string cCOMPONENT_DEVICEMANAGER = "DeviceManager";
		private const string cCOMPONENT_AUDIOPROCEDURE = "AudioProcedure";
		private const string cCOMPONENT_OPTIONMANAGER = "OptionManager";
		private const string cCOMPONENT_NOTIFICATIONMANAGER = "NotificationManager";
		private const string cCOMPONENT_EMAILFTP = "EMailFTP";
		private const string cCOMPONENT_LICENSING = "Licensing";
		private const string cCOMPONENT_UPDATE_MANAGER = "UpdateManager";
		private const string cENABLELOGGING = "EnableLogging";
		private const string cLEVEL = "Level";
		private const string cENABLETRACE = "EnableTrace";
		private const string cLOCKINGMODEL = "LockingModel";
		private const string cIMAGE = "LoggingOn";
		private const string cCONFIGMANAGEMENTMODE = "ConfigManagementMode";


		/// <summary>
		/// Display names shown in the grid's Component column; convertComponentToRegistryName and
		/// the switches in Load and Set compare cell text against these exact strings.
		/// </summary>
		internal const string cDICTATION_MODULE = "Dictation Module";
		internal const string cTRANSCRIPTION_MODULE = "Transcription Module";
		internal const string cDEVICE_DETECTOR_4E = "Device Detector 4";
		internal const string cDIRECT_RECORDING_WINDOW = "Direct Recording Window";
		internal const string cPLAYBACK_CONTROL_WINDOW = "Playback Control Window";
		internal const string cTRANSCRIBE_BAR = "Transcribe Bar";
		internal const string cDEVICE_MANAGER = "Device Manager";
		internal const string cAUDIO_PROCEDURE = "Audio Procedure";
		internal const string cOPTION_MANAGER = "Option Manager"; 
		internal const string cCTRIX_DRIVER = "Citrix Driver";
		internal const string cNOTIFICATION_MANAGER = "Notification Manager";
		internal const string cEMAIL_FTP = "Email/FTP";
		internal const string cLICENSING = "Licensing";
		internal const string cUPDATE_MANAGER = "Update Manager";

		/// <summary>
		/// Grid column names; they must equal the Name given to each column in InitializeComponent,
		/// because every cell lookup goes through them.
		/// </summary>
		private const string cGRIDCELLTRACE = "Trace";
		private const string cGRIDCELLCOMPONENT = "Component";
		private const string cGRIDCELLLOGICON = "LogIcon";

		/// <summary>
		/// The log search pattern, the default folder under My Documents, and the zip name, which
		/// is created in the output folder itself.
		/// </summary>
		private const string cLOGEXTENSION = "*.log";
		private const string cLOGPATH = @"DSSPlayer\Log";
		private const string cZIPFILENAME = "DSSProLog.ZIP";

		/// <summary>
		/// Process names passed to getDSSProcess; a match with either one counts as that module
		/// running.
		/// </summary>
		private const string cPROCESS_TRANSCRIPTIONMODULE = "TranscriptionModule";
		private const string cPROCESS_DICTATIONMODULE = "DictationModule";

		private static string cINFOBOOTMESSAGE = "Start the application and continue to operate until a problem occurs.";
		private static string cINFOSTOPMESSAGE = "Are you sure you want to stop outputting the component log? ";
		private static string cINFOSTARTMESSAGE = "Log output will start. Please continue to operate until a problem occurs.";
		private static string cINFOALLSTOPMESSAGE = "Are you sure you want to stop outputting all of the component logs?";
		private static string cWARNCREATEMAIL = "Send {0}, which is stored in the folder set in Output Path via e-mail.";
		private static string cERRORSAVEREG = "Failed to save the settings.";
		private static string cERRORREADREG = "Failed to read the settings.";

		/// <summary>
		/// Output path as last loaded or applied. btnSet compares the text box against it to tell
		/// whether the user changed the folder since then.
		/// </summary>
		private string oldPath;
		
		private const string cPROFILE_COPY_FOLDER = "Profiles";

		/// <summary>
		/// Preference file name plus the companion extensions that btnCopyProfiles copies next to
		/// each profile and preference file.
		/// </summary>
		private const string cPREFERENCE_FILE = "Preference.xml";
		private const string cEXT_REPO = ".repo";
		private const string cEXT_BACKUPXML = ".BackupXML";
		private const string cEXT_ERROR = ".Error";
		private const string cEXT_ERROR2 = ".Error2";

		/// <summary>
		/// Values match the machine-registry DWORD read by GetConfigManagementMode; any other
		/// stored number, or a missing or unreadable value, maps to CONFIG_NONE.
		/// </summary>
		private enum ConfigManagementMode
		{
			CONFIG_NONE = -1,		// for DSS Desktop Application
			CONFIG_INDIVIDUAL = 0,
			CONFIG_ALLUSERS = 1,
			CONFIG_REPOSITORY = 10
		};

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Grid with three columns, in order LogIcon, Component and Trace. Every row's Trace cell
		/// holds a bool once Load fills it, which the (bool) casts elsewhere rely on.
		/// </summary>
		private System.Windows.Forms.DataGridView grdComponent;
		private System.Windows.Forms.Button close;
		private System.Windows.Forms.Button btnFolderDialogOpen;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtOutputPath;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.Label labelBoder;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Button btnSet;
		private System.Windows.Forms.Button btnResetAll;
		private System.Windows.Forms.Button btnSendLog;
		private System.Data.DataSet grdComponentDataSet;
		private System.Windows.Forms.DataGridViewImageColumn LogIcon;
		private System.Windows.Forms.DataGridViewTextBoxColumn Component;
		private System.Windows.Forms.DataGridViewCheckBoxColumn Trace;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtProfileOutputPath;
		private System.Windows.Forms.Button btnCopyProfiles;

		public LogToolBase()
		{
			InitializeComponent();
		}
		
		private void close_Click(object sender, System.EventArgs e)
		{
			//停止確認
			Boolean trancriptionfound = false;
			Boolean dictationfound = false;
			// Reset-all is offered only while a module process is running; the form closes either
			// way.
			trancriptionfound = getDSSProcess(cPROCESS_TRANSCRIPTIONMODULE);	//TranscriptionModuleがあるかどうか見にいく
			dictationfound = getDSSProcess(cPROCESS_DICTATIONMODULE);			//dictationModuleがあるかどうか見にいく
			if( trancriptionfound || dictationfound){
				DialogResult dlgresult;
				dlgresult = MessageBox.Show(cINFOALLSTOPMESSAGE, Glossary.GetString(2804), MessageBoxButtons.YesNo);
				if (dlgresult == DialogResult.Yes) {
					// setResetAllRegistry clears the grid and writes 0 for every component that is
					// on, and it reports false if any key failed.
					if (!this.setResetAllRegistry()) {
						MessageBox.Show(cERRORSAVEREG, Glossary.GetString(2804), MessageBoxButtons.OK);
					}
				}
			}
			Close();

		}

		private void LogToolBase_Load(object sender, System.EventArgs e)
		{
			//初期表示
			GridDataList dataList = new GridDataList();

			//初期値作成
			if( this.createNewRegistory(ref dataList) == false){
				//初期化読込み失敗
				MessageBox.Show(cERRORREADREG, Glossary.GetString(2804), MessageBoxButtons.OK);
				return;
			}

			string preOutputPath = String.Empty;
			RegistryKey key = null;

			// 出力パスの取得
			try{
				// Opened writable because a missing OutputPath value is created as an empty string
				// below.
				key = Registry.CurrentUser.OpenSubKey(cREGISTORY_LOGGING, RegistryKeyPermissionCheck.ReadWriteSubTree);
				if(key != null){
					preOutputPath = (string)key.GetValue(cOUTPUTPATH_PATH);
					//空欄だったらDefaultパスをつける
					if(preOutputPath == null){
						key.SetValue(cOUTPUTPATH_PATH, String.Empty, RegistryValueKind.String);
						preOutputPath = String.Empty;
					}
				}
				// An empty stored path, or one that could not be read, falls back to My
				// Documents\DSSPlayer\Log, which is created if absent. The registry value itself
				// stays empty until Set writes the path.
				if(preOutputPath == String.Empty){
					preOutputPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
					preOutputPath = Path.Combine(preOutputPath, cLOGPATH);
					if(!Directory.Exists(preOutputPath)){
						Directory.CreateDirectory(preOutputPath);		//無かったら作る
					}
				}
				txtOutputPath.Text = preOutputPath;
				// The profile copy target is always the Profiles subfolder of the output path; the
				// folder dialog keeps the two in step.
				txtProfileOutputPath.Text = Path.Combine(preOutputPath, cPROFILE_COPY_FOLDER);
				oldPath = preOutputPath; //RegistryからOutputPath見につけてくる
			}

			catch(Exception){
				MessageBox.Show(cERRORREADREG, Glossary.GetString(2804), MessageBoxButtons.OK);			
			}
			finally
			{
				if(key != null){
					key.Close();
					key = null;
				}
			}

		
			// データの取得表示
			DataGridViewImageColumn LogIconColumn = (DataGridViewImageColumn)grdComponent.Columns[cGRIDCELLLOGICON];
			// Replaces the designer's NullValue so that cells whose Value is null show no image.
			LogIconColumn.DefaultCellStyle.NullValue = null;

			DataGridViewRowCollection rowCollection = grdComponent.Rows;
			int index = 0;
			//ソフトウェアが入っているか調べる

			bool makeListFlag;
			Bitmap loggingOnImage;
			RegistryKey softwareKey = null;

			foreach (GridData data in dataList)
			{
				makeListFlag = false;
				softwareKey = null;

				try
				{
					//これを入れるかチェック
					//NTリモートデスクトップ用Logging プロファイル制御はConfigファイルで行われて、
					//既に廃止されたレジストリは参照しないようにする（2008/06/02追記）
					switch (data.ComponentName)
					{
						case cDICTATION_MODULE:
						case cDIRECT_RECORDING_WINDOW:	
							//Dictationのものであり、Dictationがなかったら
							softwareKey = Registry.LocalMachine.OpenSubKey(cREGISTORY_DICTATION_MODULE);
							if (softwareKey != null)	//あったらリストにいれる
							{
								makeListFlag = true;
							}
							break;
						case cTRANSCRIPTION_MODULE:
						case cTRANSCRIBE_BAR:	
							//Transcriptionのものであり、TranscriptionModuleがなかったら
							softwareKey = Registry.LocalMachine.OpenSubKey(cREGISTORY_TRANSCRIPTION_MODULE);
							if (softwareKey != null)	//あったらリストにいれる
							{
								makeListFlag = true;
							}
							break;
						default:
							makeListFlag = true;
							break;
					}

					if (makeListFlag)
					{
						//新しい行を追加し、そのインデックスを取得
						index = rowCollection.Add();

						//状態を見に行く
						if (data.TraceStatus == true)
						{
							//ログがONならビットマップを張り付ける
							loggingOnImage = new Bitmap(Accessor.GetImage(cIMAGE));
							grdComponent.Rows[index].Cells[cGRIDCELLLOGICON].Value = loggingOnImage;
						}
						else
						{	//公式にはNull
							grdComponent.Rows[index].Cells[cGRIDCELLLOGICON].Value = null;
						}
						//コンポーネントを書く
						grdComponent.Rows[index].Cells[cGRIDCELLCOMPONENT].Value = data.ComponentName;
						//スイッチを書く
						grdComponent.Rows[index].Cells[cGRIDCELLTRACE].Value = data.TraceStatus;
					}
				}
				catch (Exception)
				{
					MessageBox.Show(cERRORREADREG, Glossary.GetString(2804), MessageBoxButtons.OK);
				}
			}
			grdComponent.SelectionMode = DataGridViewSelectionMode.FullRowSelect;	//セル全体を選択状態にする

		}

		private void txtOutputPath_TextChanged(object sender, System.EventArgs e)
		{
		}
		//フォルダ選択ダイアログ表示
		private void btnFolderDialogOpen_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog fb = new FolderBrowserDialog();
			// Starts the dialog at the current path; a chosen folder updates both the output and
			// profile text boxes but is only stored by Set.
			fb.SelectedPath = txtOutputPath.Text;
			if (fb.ShowDialog() == DialogResult.OK)
			{
				txtOutputPath.Text = fb.SelectedPath;
				txtProfileOutputPath.Text = Path.Combine(fb.SelectedPath, cPROFILE_COPY_FOLDER);
			}
		}

		private void btnResetAll_Click(object sender, System.EventArgs e)
		{
			//ログ出力停止確認
			DialogResult dlgresult;
			dlgresult = MessageBox.Show(cINFOALLSTOPMESSAGE, Glossary.GetString(2804), MessageBoxButtons.YesNo);
			if(dlgresult == DialogResult.Yes){
				if(!this.setResetAllRegistry()){
					MessageBoxButtons buttons = MessageBoxButtons.OK;
					MessageBox.Show(cERRORSAVEREG, Glossary.GetString(2804), buttons );
				}
			}
		}

		private void btnSet_Click(object sender, System.EventArgs e)
		{
			bool startOKFlag = false;
			bool startStopFlag = false;
			bool OutPutPathChange = false;
			bool transcriptionfound = false;
			bool dictationfound = false; 
			bool registryNG = false;

			transcriptionfound = getDSSProcess(cPROCESS_TRANSCRIPTIONMODULE);	//TranscriptionModuleがあるかどうか見にいく
			dictationfound = getDSSProcess(cPROCESS_DICTATIONMODULE);			//dictationModuleがあるかどうか見にいく

			//OutPutPathの変更があり、全て反映されていたらOutPutPathの変更のみ許可
			//それ以外は起動中は証跡変更禁止
			if (this.oldPath != this.txtOutputPath.Text) {
				//パスが異なる
				OutPutPathChange = true;
			} else {
				for (int i = 0; i < grdComponent.Rows.Count; i++){
					//チェックが外れていて下にビットマップ入ってたらおかしい
					if ((bool)grdComponent.Rows[i].Cells[cGRIDCELLTRACE].Value == false  && grdComponent.Rows[i].Cells[cGRIDCELLLOGICON].Value != null)
					{	//No
						OutPutPathChange = true;
					}
				}
			}
			if (OutPutPathChange == true) {
				System.Windows.Forms.DialogResult messageBoxResult;
				messageBoxResult = MessageBox.Show(cINFOSTOPMESSAGE, Glossary.GetString(2804), MessageBoxButtons.YesNo);
				// Answering No leaves both the grid and the registry untouched.
				if (messageBoxResult == DialogResult.No) {
					return;
				}
			}

			for(int i = 0; i < grdComponent.Rows.Count; i++)
			{
				if( (bool)grdComponent.Rows[i].Cells[cGRIDCELLTRACE].Value == true){
					//チェックが付いているのとビットマップを張る
					//これが別々だと多重起動もできてしまいNotificationManagerが証跡消してしまうので、こうするしかない
					switch(grdComponent.Rows[i].Cells[cGRIDCELLCOMPONENT].Value.ToString()){
						case cDICTATION_MODULE:
						case cDIRECT_RECORDING_WINDOW:
							if(dictationfound){
								//Dictation起動中のやつ
								startStopFlag = true;
								break;	//もうやめて次へ
							}else{
								//Dictation起動中でないので起動依頼
								startOKFlag = true;
								break;	//次へ
							}
	 					
						case cTRANSCRIPTION_MODULE:
						case cTRANSCRIBE_BAR:
							if(!transcriptionfound){
								//Transcription起動中でないので起動依頼
								startOKFlag = true;
								break;
							}else{
								//Transcription起動中のやつ
								startStopFlag = true;
								break;
							}
						default:
							//上記以外	(基本的にNotificationがここに来る)
							if(transcriptionfound || dictationfound){
								//Dictation か TranscriptionどちらかのModuleが起動中
								startStopFlag = true;
							}
							else{
								//Dictation も TranscriptionもModuleが起動していない
								startOKFlag = true;
							}
							break;

					}
					
					//ビットマップ取得
					Bitmap loggingOnImage = new Bitmap(Accessor.GetImage(cIMAGE));
					grdComponent.Rows[i].Cells[cGRIDCELLLOGICON].Value = loggingOnImage;
				}else{
					//ビットマップ無し
					grdComponent.Rows[i].Cells[cGRIDCELLLOGICON].Value=null;	
				}
			}
			//メッセージボックス表示
			
			if(startOKFlag)//起動OK
			{
				MessageBox.Show( cINFOBOOTMESSAGE, Glossary.GetString(2804), MessageBoxButtons.OK);
			} 
			else if(startStopFlag)//起動OKで起動停止OK
			{
				MessageBox.Show(cINFOSTARTMESSAGE, Glossary.GetString(2804), MessageBoxButtons.OK);
			}

			//ここからレジストリを入れる
			RegistryKey key = null;
			string componentEN = string.Empty;

			// First pass only turns logging off: a key whose EnableLogging reads "1" gets 0 when
			// its row is unchecked. Missing keys are skipped here.
			for (int i = 0; i < grdComponent.Rows.Count; i++)
			{
				//レジストリ用英語名を調べる
				componentEN = convertComponentToRegistryName(grdComponent.Rows[i].Cells[cGRIDCELLCOMPONENT].Value.ToString());

				if (componentEN != string.Empty)
				{
					key = null;
					//コンポーネント別のレジストリを使う
					try
					{
						key = Registry.CurrentUser.OpenSubKey(@"Software\Minoza\DSSPlayerPro\Logging\" + componentEN, RegistryKeyPermissionCheck.ReadWriteSubTree);
						if (key != null)
						{
							// A DWORD read back through GetValue is an int, so ToString yields "1"
							// or "0"; the value is written from a string, and the DWord kind
							// stores it as a number.
							if (key.GetValue(cENABLELOGGING).ToString() == "1")
							{
								if ((bool)grdComponent.Rows[i].Cells[cGRIDCELLTRACE].Value == false)
								{
									//Displayと違ってたら反転
									key.SetValue(cENABLELOGGING, "0", RegistryValueKind.DWord);
								}
							}
						}
					}

					catch (Exception ex)
					{
						//レジストリ読込み失敗
						ex.Message.ToString();
						registryNG = true;
					}
					finally
					{
						if (key != null)
						{
							key.Close();
							key = null;
						}
					}
				}
			}

			//変更したところだけに対して処理する
			
			oldPath = txtOutputPath.Text; //OutPut即時反映用に記憶
			//Output変更(変更してなきゃ変えてるかもしれないから無条件で変えちゃう)
			key = null;
			try
			{
				// The path is written unconditionally, and the logging root is created if it was
				// removed while the form was open.
				key = Registry.CurrentUser.OpenSubKey(cREGISTORY_LOGGING, RegistryKeyPermissionCheck.ReadWriteSubTree);
				if (key == null)
				{
					//無かったら
					key = Registry.CurrentUser.CreateSubKey(cREGISTORY_LOGGING);
				}
				//PathのKey上書き
				key.SetValue(cOUTPUTPATH_PATH, this.txtOutputPath.Text, RegistryValueKind.String);
			}
			catch (Exception ex)
			{
				//レジストリ読込み失敗
				ex.Message.ToString();
				registryNG = true;
			}
			finally
			{
				if (key != null)
				{
					key.Close();
					key = null;
				}
			}
			
			//フォルダ削除
			string componentJP = string.Empty;
			RegistryKey outputkey = null;

			// Third pass turns logging on for each checked row, creating the component key when it
			// is missing.
			for(int i = 0; i<grdComponent.Rows.Count; i++){
				outputkey = null;	//初期化, TypeInitializationException 防止
				if((bool)grdComponent.Rows[i].Cells[cGRIDCELLTRACE].Value == true ){
					try
					{
						componentJP = grdComponent.Rows[i].Cells[cGRIDCELLCOMPONENT].Value.ToString();

						//コンポーネント名をレジストリ用の名前に変換します。
						componentEN = convertComponentToRegistryName(componentJP);
						if (componentEN != string.Empty)
						{
							//コンポーネント別のため
							outputkey = Registry.CurrentUser.OpenSubKey(@"Software\Minoza\DSSPlayerPro\Logging\" + componentEN, RegistryKeyPermissionCheck.ReadWriteSubTree);
							if (outputkey == null)
							{
								//無かったら新規に作成；レジストリの機種名に変換
								outputkey = Registry.CurrentUser.CreateSubKey(@"Software\Minoza\DSSPlayerPro\Logging\" + componentEN);
							}
							//OFF→ONに変えられたら既存ログ削除
							if (outputkey.GetValue(cENABLELOGGING).ToString() == "0")
							{
								if ((bool)grdComponent.Rows[i].Cells[cGRIDCELLTRACE].Value == true && File.Exists(Path.Combine(this.txtOutputPath.Text.ToString(), componentEN + ".log")))
								{
									//ファイルがあったら消す
									File.Delete(Path.Combine(this.txtOutputPath.Text.ToString(), componentEN + ".log"));
								} 
							}
							//PathのKey上書き
							outputkey.SetValue(cENABLELOGGING, "1", RegistryValueKind.DWord);
						}
					}
					catch (Exception ex)
					{
						//レジストリ読込み失敗
						ex.Message.ToString();
						registryNG = true;
					}
					finally
					{
						if (outputkey != null)
						{
							outputkey.Close();
							outputkey = null;
						}
					}
				}
			}

		
			//レジストリに書き込めなかった場合に反映
			if(registryNG == true)
			{
				MessageBoxButtons buttons = MessageBoxButtons.OK;
				MessageBox.Show(cERRORSAVEREG, Glossary.GetString(2804), buttons );
			}

		}

		private void btnSendLog_Click(object sender, System.EventArgs e)
		{
			//ファイルがあるかどうかチェック
			if(String.IsNullOrEmpty(this.txtOutputPath.Text)){
				return;
			}
			string[] files;
			try{
				files = Directory.GetFiles(this.txtOutputPath.Text, cLOGEXTENSION, SearchOption.TopDirectoryOnly);
			}
			catch(Exception){
				//ファイルがなかった場合は何もしない
				return;
			}

			// プロファイルがあるか確認
			string[] profiles = null;
			try{
				// A missing or unreadable profile folder is ignored and leaves profiles null, so
				// logs alone can still be sent.
				profiles = Directory.GetFiles(this.txtProfileOutputPath.Text, "*", SearchOption.TopDirectoryOnly);
			}
			catch{
			}

			// A zip is built only when there is at least one log file or one profile file.
			if(files.Length > 0 || (profiles != null && profiles.Length > 0)){
				//あったら

				//そのファイルを格納したZipファイルを作成（ZIPControl）
				CDZipNET zipControl = new CDZipNET();
				//OutPut Pathに既にZIP存在したら消す
				if(File.Exists(Path.Combine(this.txtOutputPath.Text, cZIPFILENAME))){
					try{
						File.Delete(Path.Combine(this.txtOutputPath.Text, cZIPFILENAME));
					}
					catch(Exception){
					}
				}
				
				zipControl.ZIPFile = Path.Combine(this.txtOutputPath.Text, cZIPFILENAME);	//DSSProLog.ZIPにする
				//メモリ設定
				zipControl.MemoryBlockSize = 256;
				zipControl.MemoryBlockSizeH = 0;

				//ディレクトリ上の直下に固定ファイルを一つしか許さない関係でここにファイルを圧縮に入れる
				foreach(string targetFile in files){
					zipControl.ItemList = "\"" + targetFile + "\"";
					zipControl.ActionDZ = CDZipNET.DZACTION.dzADD_ADD;	//圧縮にファイルをいれる
				}

				// プロファイルを追加
				if (profiles != null) {
					foreach (string targetFile in profiles) {
						zipControl.ItemList = "\"" + targetFile + "\"";
						zipControl.ActionDZ = CDZipNET.DZACTION.dzADD_ADD;	//圧縮にファイルをいれる
					}
				}

				if(zipControl != null)
				{
					zipControl = null;
				}
				
				//メールの送信Windowで見える化
				if(File.Exists(Path.Combine(this.txtOutputPath.Text, cZIPFILENAME)))		//DSSProLogがなかったら取り止めます
				{
					String[] Attatchfilepath = {Path.Combine(this.txtOutputPath.Text, cZIPFILENAME)};	//DSSProLogを含むパスをDSSProLogのパスを含むStringの配列に入れる
					DSSLogMailParam MailParam = new DSSLogMailParam();									//DSSProLogMailParamのパラメータをいれるクラス
					DSSLogMailMapi MailOutLook = new DSSLogMailMapi();									//Mapiを使用し、Attatchfilepathを添付したメーラーをたちあげ
					MailParam.attachFileList = Attatchfilepath;											//添付ファイルをDLLに渡す

					//メーラ―起動
					int sendMailResult = (int)MailOutLook.SendMail(MailParam);


					//以下、エラー処理
					if(sendMailResult != 0){

						string warnCreateMail = string.Format(cWARNCREATEMAIL, cZIPFILENAME);
						MessageBoxButtons MessageButton = MessageBoxButtons.OK;
						MessageBox.Show(warnCreateMail, Glossary.GetString(2804), MessageButton );
					}

				}
			}
		}

		//テーブルの初期化
		private bool createNewRegistory(ref GridDataList dataList)
		{
			bool returnValue = false;
			RegistryKey key = null;
			
			try {
				//Loggingキーがない場合の処理
				key = Registry.CurrentUser.OpenSubKey(cREGISTORY_LOGGING);
				if (key == null) {
					// A newly created root gets an empty OutputPath, which the Load handler turns
					// into the default folder.
					key = Registry.CurrentUser.CreateSubKey(cREGISTORY_LOGGING);
					key.SetValue(cOUTPUTPATH_PATH, String.Empty, RegistryValueKind.String);
				}
				key.Close();
				key = null;
				

				string componentName = string.Empty;

				//LoggingのKeyはcomponentがない場合の処理
				for (int i = 0; i < dataList.Count; i++)
				{
					//英語にコンポーネント名を変換
					componentName = convertComponentToRegistryName(dataList[i].ComponentName);

					// Components with no registry name are skipped and keep their default
					// TraceStatus.
					if (componentName != string.Empty)
					{

						key = Registry.CurrentUser.OpenSubKey(@"Software\Minoza\DSSPlayerPro\Logging\" + componentName);
						if (key == null)
						{
							key = Registry.CurrentUser.CreateSubKey(@"Software\Minoza\DSSPlayerPro\Logging\" + componentName);
							key.SetValue(cENABLELOGGING, "0", RegistryValueKind.DWord); //デフォルトはOFF				
						}
						else
						{
							//トレースダイアログ初期チェック
							if (key.GetValue(cENABLELOGGING).ToString() == "0")
							{
								dataList[i].TraceStatus = false;
							}
							else if (key.GetValue(cENABLELOGGING).ToString() == "1")
							{
								dataList[i].TraceStatus = true;
							}
						}
						key.Close();
						key = null;
					}
				}

				returnValue = true;
				return returnValue;

			}
			catch (Exception) {
				return returnValue;
			}
			finally {
				if (key != null) {
					key.Close();
					key = null;
				}
			}
		}

		/// <summary>
		/// Clears the checkbox and icon of every row first, then writes 0 to each mapped key whose
		/// EnableLogging reads "1". The cell was just set to false, so the inner check always
		/// passes. A failing key sets the result to false but the loop continues.
		/// </summary>
		private bool setResetAllRegistry()
		{
			bool returnValue = true;

			RegistryKey key = null;
			string componentEnglish = string.Empty;

			for (int i = 0; i < grdComponent.Rows.Count; i++)
			{	
				grdComponent.Rows[i].Cells[cGRIDCELLTRACE].Value = false;
				grdComponent.Rows[i].Cells[cGRIDCELLLOGICON].Value = null;	
				
				//コンポーネントから英語名を取得
				componentEnglish = convertComponentToRegistryName(grdComponent.Rows[i].Cells[cGRIDCELLCOMPONENT].Value.ToString());

				if (componentEnglish != string.Empty)
				{
					key = null;

					//コンポーネント別のレジストリを使う
					try
					{
						key = Registry.CurrentUser.OpenSubKey(@"Software\Minoza\DSSPlayerPro\Logging\" + componentEnglish, RegistryKeyPermissionCheck.ReadWriteSubTree);
						if (key != null)
						{
							if (key.GetValue(cENABLELOGGING).ToString() == "1")
							{
								if ((bool)grdComponent.Rows[i].Cells[cGRIDCELLTRACE].Value == false)
								{
									//Displayと違ってたら反転
									key.SetValue(cENABLELOGGING, "0", RegistryValueKind.DWord);
								}
							}
						}
					}

					catch (Exception ex)
					{
						//レジストリ読込み失敗
						ex.Message.ToString();
						returnValue = false;
					}
					finally
					{
						if (key != null)
						{
							key.Close();
							key = null;
						}
					}
				}
			}

			return returnValue;
		}

		//Processの調査
		private Boolean getDSSProcess(String type)
		{
			//プロセスがでてくるかをチェック
			bool returnValue = false;
			try {
				Process[] ps = Process.GetProcessesByName(type);
				if(ps.Length > 0){
					returnValue = true;
				}
				// Mono names a running module's process mono(-sgen): also a mono process whose command line runs <type>.exe
				foreach(Process p in Process.GetProcesses()){
					try {
						// /proc/<id>/cmdline holds NUL-separated arguments. For example,
						// "mono\0/opt/app/DictationModule.exe\0" splits into "mono",
						// "/opt/app/DictationModule.exe" and "". The second argument's file name
						// matches "DictationModule" + ".exe". Where the file does not exist, the
						// check is skipped.
						string cmdline = "/proc/" + p.Id + "/cmdline";
						if(p.ProcessName.StartsWith("mono") && File.Exists(cmdline)
							&& Array.Exists(File.ReadAllText(cmdline).Split('\0'), arg => Path.GetFileName(arg) == type + ".exe")){
							returnValue = true;
						}
					}catch(Exception){
						//調べる間に終わったプロセスは数えない
					}
				}
				// If listing processes throws, the value found so far is returned, which is false
				// when the name lookup itself failed.
				return returnValue;
			}catch(Exception ex){
				ex.Message.ToString();
			}
			//問題が発生してもFalseが帰ってくるように修正します
			return returnValue;
		}

		//日本語名から英語名
		private string convertComponentToRegistryName(string Component)
		{
			// Maps a grid display name to its registry subkey name. Any name without a case here,
			// including the one in cCTRIX_DRIVER, returns an empty string, and every caller skips
			// such rows.
			switch (Component)
			{
				//Dictation
				case cDICTATION_MODULE:
					//Dictation Module
					return cCOMPONENT_DICTATIONMODULE;
				//Transcription
				case cTRANSCRIPTION_MODULE:
					//Transcription Module
					return cCOMPONENT_TRANSCRIPTIONMODULE;
				//コンポーネント
				case cDEVICE_DETECTOR_4E:
					//Device Detector 4
					return cCOMPONENT_DEVICEDETECTOR;
				case cDIRECT_RECORDING_WINDOW:
					//Direct Recording Window
					return cCOMPONENT_DIRECTRECORDINGWINDOW;
				case cPLAYBACK_CONTROL_WINDOW:
					//Playback Control Window
					return cCOMPONENT_PLAYBACKCONTROLWINDOW;
				case cTRANSCRIBE_BAR:
					//Transcribe Bar
					return cCOMPONENT_TRANSCRIBEBAR;
				case cDEVICE_MANAGER:
					//Device Manager
					return cCOMPONENT_DEVICEMANAGER;
				case cAUDIO_PROCEDURE:
					//Audio Procedure
					return cCOMPONENT_AUDIOPROCEDURE;
				case cOPTION_MANAGER:
					//Option Manager
					return cCOMPONENT_OPTIONMANAGER;
				case cNOTIFICATION_MANAGER:
					//Notification Manager
					return cCOMPONENT_NOTIFICATIONMANAGER;
				case cEMAIL_FTP:
					//Email/FTP
					return cCOMPONENT_EMAILFTP;
				case cLICENSING:
					//Licensing
					return cCOMPONENT_LICENSING;
				case cUPDATE_MANAGER:
					//Update Manager
					return cCOMPONENT_UPDATE_MANAGER;

				default:
					string empty = string.Empty;
					return empty;
			}
		}

		/// <summary>
		/// ユーザーのプロファイルをコピーします。
		/// </summary>
		private void btnCopyProfiles_Click(object sender, EventArgs e) {
			// 宛先プロファイルのディレクトリを作成
			string dstDir = txtProfileOutputPath.Text;
			try {
				// The destination folder is created first; if that fails nothing else runs.
				if (!Directory.Exists(dstDir)) {
					Directory.CreateDirectory(dstDir);
				}
			}
			catch {
				MessageBox.Show("Failed to create a folder.", Glossary.GetString(2804), MessageBoxButtons.OK);
				return;
			}

			// プロファイル管理モードを取得
			ConfigManagementMode mode = GetConfigManagementMode();
			// With no usable mode the method returns without a message.
			if (mode == ConfigManagementMode.CONFIG_NONE) {
				// DSS Desktop Player
				return;
			}

			// プロファイル名を取得
			string fileName = GetProfileName(mode);
			string dstPath = Path.Combine(dstDir, fileName);

			// 上書き確認
			if( File.Exists(dstPath) ) {
				DialogResult result = MessageBox.Show("The user profile already exists. Do you wish to overwrite it?", Glossary.GetString(2804), MessageBoxButtons.YesNo);
				if(result == DialogResult.No) {
					return;
				}
			}

			// 既存ファイルを削除
			{
				// プロファイルのディレクトリのファイルを削除
				DeleteFilesInFolder(dstDir, "*.xml");
				DeleteFilesInFolder(dstDir, "*.repo");
				DeleteFilesInFolder(dstDir, "*.BackupXML");
				DeleteFilesInFolder(dstDir, "*.Error");
				DeleteFilesInFolder(dstDir, "*.Error2");
			}

			try {
				// プロファイルをコピー
				{
					// Profile files come from the per-user or machine-wide folder chosen by mode.
					// Missing source files are skipped by CopyProfile. An exception on any copy
					// stops the rest and shows the failure message.
					string baseDir = GetProfileBasePath(mode);
					CopyProfile(baseDir, dstDir, fileName);
					CopyProfile(baseDir, dstDir, fileName + cEXT_REPO);
					CopyProfile(baseDir, dstDir, fileName + cEXT_BACKUPXML);
					CopyProfile(baseDir, dstDir, fileName + cEXT_ERROR);
					CopyProfile(baseDir, dstDir, fileName + cEXT_ERROR2);
				}
				// 環境設定（プロファイル設定）をコピー
				{
					// Preference files are always read from the per-user folder, whatever the
					// mode.
					string baseDir = GetPreferenceBasePath(mode);
					CopyProfile(baseDir, dstDir, cPREFERENCE_FILE);
					CopyProfile(baseDir, dstDir, cPREFERENCE_FILE + cEXT_BACKUPXML);
					CopyProfile(baseDir, dstDir, cPREFERENCE_FILE + cEXT_ERROR);
					CopyProfile(baseDir, dstDir, cPREFERENCE_FILE + cEXT_ERROR2);
				}
				MessageBox.Show("The user profile was successfully copied.");
			}
			catch(Exception ex) {
				ex.Message.ToString();
				MessageBox.Show("Failed to copy the profiles.", Glossary.GetString(2804), MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// プロファイルのモードを取得します。
		/// </summary>
		private ConfigManagementMode GetConfigManagementMode() {
			ConfigManagementMode mode = ConfigManagementMode.CONFIG_NONE;
			RegistryKey softwareKey = null;
			try {
				// Reads the mode from the machine install key. A missing key or missing value
				// gives CONFIG_NONE, and so does a value that is not a DWORD, because the int cast
				// throws and the exception is swallowed.
				softwareKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(cREGISTORY_R5_INSTALL);
				if (softwareKey != null) {
					int modeValue = (int)softwareKey.GetValue(cCONFIGMANAGEMENTMODE);
					if (modeValue == 0) {
						mode = ConfigManagementMode.CONFIG_INDIVIDUAL;
					}
					else if (modeValue == 1) {
						mode = ConfigManagementMode.CONFIG_ALLUSERS;
					}
					else if (modeValue == 10) {
						mode = ConfigManagementMode.CONFIG_REPOSITORY;
					}
				}
			}
			catch {
				// レジスト読み込み失敗
			}
			finally {
				if (softwareKey != null) {
					softwareKey.Close();
				}
			}
			return mode;
		}

		/// <summary>
		/// プロファイル管理モードに対応したプロファイル名を取得します。
		/// </summary>
		private string GetProfileName(ConfigManagementMode mode) {
			string profileName = null;
			// Individual and repository modes name the profile after the signed-in user, for
			// example user1.xml. All-users mode names it after the computer, and any other mode
			// yields an empty name.
			if (mode == ConfigManagementMode.CONFIG_INDIVIDUAL || mode == ConfigManagementMode.CONFIG_REPOSITORY) {
				profileName = System.Environment.UserName + ".xml";
			}
			else if (mode == ConfigManagementMode.CONFIG_ALLUSERS) {
				profileName = System.Environment.MachineName + ".xml";
			}
			else {
				profileName = "";
			}
			return profileName;
		}

		/// <summary>
		/// プロファイルのパスを取得します。
		/// </summary>
		private string GetProfileBasePath(ConfigManagementMode mode) {
			string profileName = null;
			if (mode == ConfigManagementMode.CONFIG_INDIVIDUAL || mode == ConfigManagementMode.CONFIG_REPOSITORY) {
				// Per-user modes use the roaming application data folder, and all-users mode uses
				// the common application data folder, each with the same fixed subfolder.
				// CONFIG_NONE gives an empty path, which CopyProfile treats as nothing to copy.
				profileName = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), @"Minoza\DSSPlayerProR5");
			}
			else if (mode == ConfigManagementMode.CONFIG_ALLUSERS) {
				profileName = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), @"Minoza\DSSPlayerProR5");
			}
			else {
				profileName = "";
			}
			return profileName;
		}

		private string GetPreferenceBasePath(ConfigManagementMode mode) {
			// The mode argument is ignored; the per-user path is always returned.
			return GetProfileBasePath(ConfigManagementMode.CONFIG_INDIVIDUAL);
		}

		/// <summary>
		/// フォルダ内のファイルを削除します。
		/// </summary>
		private void DeleteFilesInFolder(string path, string pattern) {
			try {
				// Deletes top-level matches only. The first failure ends the loop silently and
				// leaves the remaining files in place.
				string[] files = Directory.GetFiles(path, pattern);
				foreach( string file in files) {
					File.Delete(file);
				}
			}
			catch {
			}
		}

		/// <summary>
		/// プロファイルをコピーします。（同名のファイルがあった場合は、ファイルを上書きします）
		/// </summary>
		private void CopyProfile(string srcPath, string dstPath, string targetFile) {
			// Any empty argument makes the call a no-op, which covers the empty name and path
			// returned for CONFIG_NONE.
			if(string.IsNullOrEmpty(srcPath) || string.IsNullOrEmpty(dstPath) || string.IsNullOrEmpty(targetFile)) {
				return;
			}
			// 宛先
			string srcFile = Path.Combine(srcPath, targetFile);
			string dstFile = Path.Combine(dstPath, targetFile);
			if( File.Exists(srcFile) ) {
				// The third argument lets an existing destination file be overwritten.
				File.Copy(srcFile, dstFile, true);
			}
		}


		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases designer-owned components only on an explicit dispose, then lets the base
			// form release its own resources.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.grdComponent = new System.Windows.Forms.DataGridView();
			this.LogIcon = new System.Windows.Forms.DataGridViewImageColumn();
			this.Component = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Trace = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.close = new System.Windows.Forms.Button();
			this.btnFolderDialogOpen = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.txtOutputPath = new System.Windows.Forms.TextBox();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.labelBoder = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.btnCopyProfiles = new System.Windows.Forms.Button();
			this.txtProfileOutputPath = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btnSendLog = new System.Windows.Forms.Button();
			this.btnResetAll = new System.Windows.Forms.Button();
			this.btnSet = new System.Windows.Forms.Button();
			this.grdComponentDataSet = new System.Data.DataSet();
			((System.ComponentModel.ISupportInitialize)(this.grdComponent)).BeginInit();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdComponentDataSet)).BeginInit();
			this.SuspendLayout();
			// 
			// grdComponent
			// 
			this.grdComponent.AllowUserToAddRows = false;
			this.grdComponent.AllowUserToDeleteRows = false;
			this.grdComponent.AllowUserToResizeRows = false;
			this.grdComponent.BackgroundColor = System.Drawing.SystemColors.Window;
			this.grdComponent.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.grdComponent.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.grdComponent.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.LogIcon,
            this.Component,
            this.Trace});
			this.grdComponent.Location = new System.Drawing.Point(12, 12);
			this.grdComponent.Name = "grdComponent";
			this.grdComponent.RowHeadersVisible = false;
			this.grdComponent.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.grdComponent.RowTemplate.Height = 21;
			this.grdComponent.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.grdComponent.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.grdComponent.Size = new System.Drawing.Size(342, 295);
			this.grdComponent.TabIndex = 3;
			// 
			// LogIcon
			// 
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.NullValue = "null";
			this.LogIcon.DefaultCellStyle = dataGridViewCellStyle1;
			this.LogIcon.HeaderText = "";
			this.LogIcon.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
			this.LogIcon.Name = "LogIcon";
			this.LogIcon.ReadOnly = true;
			this.LogIcon.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.LogIcon.Width = 25;
			// 
			// Component
			// 
			this.Component.HeaderText = "Component";
			this.Component.Name = "Component";
			this.Component.ReadOnly = true;
			this.Component.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Component.Width = 220;
			// 
			// Trace
			// 
			this.Trace.HeaderText = "Trace";
			this.Trace.Name = "Trace";
			this.Trace.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Trace.Width = 95;
			// 
			// close
			// 
			this.close.Location = new System.Drawing.Point(369, 410);
			this.close.Name = "close";
			this.close.Size = new System.Drawing.Size(107, 24);
			this.close.TabIndex = 6;
			this.close.Text = "Close";
			this.close.UseVisualStyleBackColor = true;
			this.close.Click += new System.EventHandler(this.close_Click);
			// 
			// btnFolderDialogOpen
			// 
			this.btnFolderDialogOpen.Location = new System.Drawing.Point(369, 326);
			this.btnFolderDialogOpen.Name = "btnFolderDialogOpen";
			this.btnFolderDialogOpen.Size = new System.Drawing.Size(34, 24);
			this.btnFolderDialogOpen.TabIndex = 4;
			this.btnFolderDialogOpen.Text = "...";
			this.btnFolderDialogOpen.UseVisualStyleBackColor = true;
			this.btnFolderDialogOpen.Click += new System.EventHandler(this.btnFolderDialogOpen_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 314);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(68, 12);
			this.label1.TabIndex = 7;
			this.label1.Text = "Output Path:";
			// 
			// txtOutputPath
			// 
			this.txtOutputPath.Location = new System.Drawing.Point(12, 329);
			this.txtOutputPath.Name = "txtOutputPath";
			this.txtOutputPath.ReadOnly = true;
			this.txtOutputPath.Size = new System.Drawing.Size(342, 19);
			this.txtOutputPath.TabIndex = 6;
			this.txtOutputPath.TabStop = false;
			this.txtOutputPath.TextChanged += new System.EventHandler(this.txtOutputPath_TextChanged);
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.HeaderText = "Component";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.Width = 250;
			// 
			// labelBoder
			// 
			this.labelBoder.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelBoder.Location = new System.Drawing.Point(6, 399);
			this.labelBoder.Name = "labelBoder";
			this.labelBoder.Size = new System.Drawing.Size(480, 3);
			this.labelBoder.TabIndex = 8;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.btnCopyProfiles);
			this.panel3.Controls.Add(this.txtProfileOutputPath);
			this.panel3.Controls.Add(this.label2);
			this.panel3.Controls.Add(this.btnSendLog);
			this.panel3.Controls.Add(this.labelBoder);
			this.panel3.Controls.Add(this.btnResetAll);
			this.panel3.Controls.Add(this.close);
			this.panel3.Controls.Add(this.btnSet);
			this.panel3.Controls.Add(this.txtOutputPath);
			this.panel3.Controls.Add(this.label1);
			this.panel3.Controls.Add(this.btnFolderDialogOpen);
			this.panel3.Controls.Add(this.grdComponent);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(491, 446);
			this.panel3.TabIndex = 11;
			// 
			// btnCopyProfiles
			// 
			this.btnCopyProfiles.Location = new System.Drawing.Point(369, 365);
			this.btnCopyProfiles.Name = "btnCopyProfiles";
			this.btnCopyProfiles.Size = new System.Drawing.Size(107, 24);
			this.btnCopyProfiles.TabIndex = 5;
			this.btnCopyProfiles.Text = "Copy Profiles";
			this.btnCopyProfiles.UseVisualStyleBackColor = true;
			this.btnCopyProfiles.Click += new System.EventHandler(this.btnCopyProfiles_Click);
			// 
			// txtProfileOutputPath
			// 
			this.txtProfileOutputPath.Location = new System.Drawing.Point(12, 368);
			this.txtProfileOutputPath.Name = "txtProfileOutputPath";
			this.txtProfileOutputPath.ReadOnly = true;
			this.txtProfileOutputPath.Size = new System.Drawing.Size(342, 19);
			this.txtProfileOutputPath.TabIndex = 10;
			this.txtProfileOutputPath.TabStop = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 353);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(105, 12);
			this.label2.TabIndex = 9;
			this.label2.Text = "Profile Output Path:";
			// 
			// btnSendLog
			// 
			this.btnSendLog.Location = new System.Drawing.Point(369, 72);
			this.btnSendLog.Name = "btnSendLog";
			this.btnSendLog.Size = new System.Drawing.Size(107, 24);
			this.btnSendLog.TabIndex = 2;
			this.btnSendLog.Text = "Send Log Files";
			this.btnSendLog.UseVisualStyleBackColor = true;
			this.btnSendLog.Click += new System.EventHandler(this.btnSendLog_Click);
			// 
			// btnResetAll
			// 
			this.btnResetAll.Location = new System.Drawing.Point(369, 42);
			this.btnResetAll.Name = "btnResetAll";
			this.btnResetAll.Size = new System.Drawing.Size(107, 24);
			this.btnResetAll.TabIndex = 1;
			this.btnResetAll.Text = "Reset All";
			this.btnResetAll.UseVisualStyleBackColor = true;
			this.btnResetAll.Click += new System.EventHandler(this.btnResetAll_Click);
			// 
			// btnSet
			// 
			this.btnSet.Location = new System.Drawing.Point(369, 12);
			this.btnSet.Name = "btnSet";
			this.btnSet.Size = new System.Drawing.Size(107, 24);
			this.btnSet.TabIndex = 0;
			this.btnSet.Text = "Set";
			this.btnSet.UseVisualStyleBackColor = true;
			this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
			// 
			// grdComponentDataSet
			// 
			this.grdComponentDataSet.DataSetName = "grdComponentDataSet";

			// 
			// LogToolBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(491, 446);
			this.Controls.Add(this.panel3);
			this.MaximizeBox = false;
			this.Name = "LogToolBase";
			this.Text = "DSS Player Pro Log Tool";
			this.Load += new System.EventHandler(this.LogToolBase_Load);
			((System.ComponentModel.ISupportInitialize)(this.grdComponent)).EndInit();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdComponentDataSet)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
