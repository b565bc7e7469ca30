/*
 * Runs the job-data edit dialog for one dictation and returns its DialogResult. ShowDialog copies
 * the dictation's author, worktype, notes and option items into a single JobData, then configures
 * the dialog from the connected device (worktype list, model name, save-button labels). It creates
 * a Player with the user's playback settings and shows the dialog modally. On OK, the edited
 * values are kept for the AuthorID, WorkTypeID, Notes and OptionItemData properties. Dialog events
 * drive a lazily created player and transponder, and device button events are forwarded to the
 * dialog while it is shown. Everything is disposed when the dialog returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DSS.FileOperationLib.Log;
using DSS.DictationLib;
using DSS.DssFormat;
using DSS.CommonGUILib;
using DSS.UtilityLib;
using DSS.DeviceOperation;
using DSS.PlayerLib;

namespace DSS.FileOperationLib.CommandProc
{
	class ShowEditJob
	{
		/// <summary>
		/// Labels for the dialog's save button; cOK_MENU is the initial buttonString and
		/// cOK_MENU_NEW is what GetSaveButtonString returns for unlisted values.
		/// </summary>
		private static string cOK_MENU = "OK/MENU";
		private static string cOK_MENU_NEW = "OK/MENU/NEW";
		private static string cNEW_FOLDER = "NEW/FOLDER";
		private static string cSTOP = "STOP";
		private static string cPLAY = "PLAY";
		private static string cREW = "REW";
		private static string cFF = "FF";
		private static string cREC = "REC";
		private static string cERASE = "ERASE";
		private static string cINDEX = "INDEX";
		private static string cMENU = "MENU";
		private static string cFOLDER = "FOLDER";
		private static string cDISP = "DISP";
		private static string cNEW = "NEW";
		private static string cREV = "REV";
		private static string cVOLUME_DOWN = "VOLUME DOWN";
		private static string cVOLUME_UP = "VOLUME UP";
		private static string cFUNCTION_A = "FUNCTION A";
		private static string cFUNCTION_B = "FUNCTION B";
		private static string cFUNCTION_C = "FUNCTION C";


		private const string className = "ShowEditJob";
		/// <summary>
		/// Device mode value for which the dialog's status bar is disabled.
		/// </summary>
		private const UInt32 StorageMode = 1;

		private EditJobDataCommonDialog editJob;
		private string password = String.Empty;
		private Player player;
		private DictationReference dictation;
		private Transponder transponder;
		private string deviceDrive = String.Empty;
		private string editedAuthorId = String.Empty;
		private string editedWorkTypeId = String.Empty;
		private string editedNotes = String.Empty;
		/// <summary>
		/// These edited values stay at their initial empty values until a ShowDialog call ends with
		/// OK.
		/// </summary>
		private Queue<DssOptionItem> editedOptionItemData = new Queue<DssOptionItem>();
		/// <summary>
		/// They keep the enum's default value unless DeviceSet finds a V3 GT800 device.
		/// </summary>
		private ButtonNotifyButtonKind saveButton1;
		private ButtonNotifyButtonKind saveButton2;
		private ButtonNotifyButtonKind saveButton3;
		private string buttonString = cOK_MENU;
		/// <summary>
		/// DeviceSet only appends to this list; nothing here clears it.
		/// </summary>
		private List<string> workTypeIdList = new List<string>();
		private string modelName = String.Empty;
		private event
			DeviceButtonEventHandler ExcuteButtonActionHander;
		private DeviceController deviceController;
		private Device device;
		private EditJobDataCommonDialog.StyleType styleType;
		/// <summary>
		/// True between the dialog's Shown and FormClosing events; it gates the forwarding of
		/// device buttons.
		/// </summary>
		private bool editShown;

		public ShowEditJob()
		{
			// Device notifications are started once per instance, before any dialog exists.
			deviceController = DeviceController.GetInstance();
			if (deviceController != null)
				deviceController.StartDeviceNotify();

			ExcuteButtonActionHander += new DeviceButtonEventHandler(ExcuteButtonAction);   //ボタンイベントの外部へのフック
		}

		public DictationReference Dictation
		{
			get
			{
				return dictation;
			}
			set
			{
				dictation = value;
			}
		}


		public string Password
		{
			get
			{
				return password;
			}
			set
			{
				password = value;
			}
		}


		public string DeviceDrive
		{
			get
			{
				return deviceDrive;
			}
			set
			{
				// Null or empty is ignored, so once set the drive cannot be cleared through the
				// property.
				if (value != null && value != String.Empty)
					deviceDrive = value;
			}
		}

		
		public string AuthorID
		{
			get
			{
				return editedAuthorId;
			}
		}


		public string WorkTypeID
		{
			get
			{
				return editedWorkTypeId;
			}
		}


		public string Notes
		{
			get
			{
				return editedNotes;
			}
		}


		public Queue<DssOptionItem> OptionItemData
		{
			get
			{
				return editedOptionItemData;
			}
		}


		public EditJobDataCommonDialog.StyleType StyleType
		{
			set
			{
				styleType = value;
			}
		}


		public DialogResult ShowDialog()
		{
			return ShowDialog(null);
		}


		public DialogResult ShowDialog(IWin32Window owner)
		{
			// Dictation is a precondition; without it no dialog is built and Cancel is returned.
			if (dictation == null)
			{
				Logging.Warn(className, "ShowDialog", "dictation is null");
				return DialogResult.Cancel;
			}

			// All handlers are attached before the device and job data are set up, because
			// DeviceSet and the player setup below use editJob.
			editJob = new EditJobDataCommonDialog(FileOperation.Instance.Processor.MyOptionmanager);
			editJob.OpenDictation += new EditJobDataCommonDialog.OpenDictationEventHandler(editJob_OpenDictation);
			editJob.CloseDictation += new EventHandler(editJob_CloseDictation);
			editJob.Play += new EventHandler(editJob_Play);
			editJob.Stop += new EventHandler(editJob_Stop);
			editJob.TransponderOpen += new EventHandler(editJob_TransponderOpen);
			editJob.TransponderClose += new EventHandler(editJob_TransponderClose);
			editJob.Shown += new EventHandler(editJob_Shown);
			editJob.FormClosing += new FormClosingEventHandler(editJob_FormClosing);

			editJob.ShowInTaskbar = true;
			//ShowInTaskbar = true の設定をするだけでコモン起動直後から強制終了まで常時ShowInTaskBar = true になる見込み
			
			
			Device[] deviceList;
			// With a drive, the device on that drive is used, which may be null. Otherwise the
			// first connected device is used, and with none connected DeviceSet is skipped and the
			// defaults remain.
			if (deviceDrive != null && deviceDrive != string.Empty)
				DeviceSet(FileOperation.Instance.Processor.GetDeviceFromDrive(deviceDrive));
			else if (deviceDrive == null || deviceDrive == string.Empty)
			{
				deviceController.GetDeviceList(out deviceList);

				if (deviceList.Length > 0)
					DeviceSet(deviceList[0]);
			}
			editJob.DeviceWorkTypeLists = workTypeIdList;
			editJob.ModelName = modelName;
			editJob.ButtonString = buttonString;
			// The dialog receives the save buttons as enum names.
			editJob.SaveButton1 = saveButton1.ToString();
			editJob.SaveButton2 = saveButton2.ToString();
			editJob.SaveButton3 = saveButton3.ToString();

			JobData jobData = new JobData();
			List<JobData> jobDataList = new List<JobData>();
			jobData.FilePath = dictation.FilePath;
			jobData.FileName = dictation.FileName;
			jobData.AuthorID = dictation.AuthorID;
			jobData.WorkTypeID = dictation.WorkTypeID;
			jobData.Notes = dictation.Notes;
			// The dialog gets its own queue built from the dictation's items, or an empty one when
			// the dictation has none.
			jobData.OptionItemData = new Queue<DssOptionItem>();
			if (dictation.OptionItemData != null)
				jobData.OptionItemData = new Queue<DssOptionItem>(dictation.OptionItemData.ToArray());
			jobDataList.Add(jobData);

			editJob.JobDataList = jobDataList;
			editJob.Style = styleType;
			editJob.Password = password;

			// Player settings are applied here, so the OpenDictation handler is run first when no
			// player exists yet. Speed is stored in percent, e.g. 150 becomes 1.5.
			if (player == null)
				editJob_OpenDictation(editJob, null);
			// Without user settings the player falls back to volume 100, speed 1.0, noise cancel
			// off and tone 0.
			if (UsrOtherData.UsrOtherSettings != null)
			{
				player.SpeakerVolume = (int)UsrOtherData.UsrOtherSettings.uiVolume;
				player.SpeedFilterSetting = (double)UsrOtherData.UsrOtherSettings.uiSpeed / 100;
				player.NoiseCancelSetting = (NCParam)UsrOtherData.UsrOtherSettings.uiNoiseCancellation;
				player.ToneControlSetting = (int)UsrOtherData.UsrOtherSettings.uiTone;
				if (UsrOtherData.UsrOtherSettings.uiEditJobDataDialogAutoPlay == 1
					&& player.Play() != ResultCode.SUCCESS)
					editJob.PlayerUpdateState(PlayerState.PLAY);
			}
			else
			{
				player.SpeakerVolume = 100;
				player.SpeedFilterSetting = 1.0;
				player.NoiseCancelSetting = NCParam.Off;
				player.ToneControlSetting = 0; 
			}
			Logging.Debug(className, "Show", "ShowDialog()");

			DialogResult result = DialogResult.Cancel;

			//常に前面にモーダルダイアログ表示
			editJob.TopMost = true; 
			// With an owner the dialog is modal to that window; otherwise it is modal to the
			// application's active window.
			if (owner != null)
				result = editJob.ShowDialog(owner);
			else
				result = editJob.ShowDialog();

			// Only OK copies back the first JobData entry; any other result leaves earlier edited
			// values untouched.
			if (result == DialogResult.OK)
			{
				editedAuthorId = editJob.JobDataList[0].AuthorID;
				editedWorkTypeId = editJob.JobDataList[0].WorkTypeID;
				editedNotes = editJob.JobDataList[0].Notes;
				editedOptionItemData = new Queue<DssOptionItem>(editJob.JobDataList[0].OptionItemData.ToArray());
			}
			// Teardown order: dispose the dialog, detach the button handler, then dispose
			// transponder and player so the next call starts fresh.
			editJob.Dispose();
			if (device != null)
				device.ButtonEventNotify -= new Device.DelegateButtonEventNotify(device_ButtonEventNotify);

			editJob = null;
			if (transponder != null)
			{
				transponder.Dispose();
				transponder = null;
			}

			if (player != null)
			{
				player.Dispose();
				player = null;
			}

			return result;
		}

		/// <summary>
		/// Stops button forwarding as soon as closing begins.
		/// </summary>
		private void editJob_FormClosing(object sender, FormClosingEventArgs e)
		{
			editShown = false;
		}

		private void editJob_Shown(object sender, EventArgs e)
		{
			editShown = true;
		}

		/// <summary>
		/// The transponder is created at most once while open. If Open fails it is disposed and
		/// cleared so the next request retries, and the result is passed to Logging.FailedError
		/// either way.
		/// </summary>
		private void editJob_TransponderOpen(object sender, EventArgs e)
		{
            if (transponder == null)
            {
                transponder = new Transponder();
                transponder.UpdateUId += new UpdateUIdEventHandler(transponder_UpdateUId);
                ResultCode result = transponder.Open();
                if (result == ResultCode.SUCCESS)
                {
                    editJob.TransponderChecked = true;
                }
                else
                {
                    transponder.Dispose();
                    transponder = null;
                }
                Logging.FailedError(result, className, "editJob_TransponderOpen", result.ToString());
            }		
		}


		/// <summary>
		/// The transponder is disposed whatever Close returns; the dialog's check mark is cleared
		/// only on success.
		/// </summary>
		private void editJob_TransponderClose(object sender, EventArgs e)
		{
			if (transponder != null)
			{
			
				ResultCode result = transponder.Close();
				if (result == ResultCode.SUCCESS)
				{
					editJob.TransponderChecked = false;
				}
				transponder.Dispose();
				transponder = null;
			}
		}


		/// <summary>
		/// The player is created once and reused for later opens; ShowDialog also calls this
		/// directly with null arguments, which are not used here. The dictation opens in play mode
		/// with the stored password.
		/// </summary>
		private void editJob_OpenDictation(object sender, OpenDictationEventArgs e)
		{
			if (player == null)
			{
				player = new Player();
				player.SpeakerSynchronize = true;
				player.OpenProcessEnded += new EventHandler(player_OpenProcessEnded);
				player.UpdateState += new UpdateStateEventHandler(player_UpdateState);
			}

			ResultCode result = player.OpenDictation(dictation, password, OpenMode.Play);
			Logging.FailedError(result, className, "editJob_OpenDictation", result.ToString());
		}


		/// <summary>
		/// Disposing here makes the next OpenDictation build a new Player with fresh handlers.
		/// </summary>
		private void editJob_CloseDictation(object sender, EventArgs e)
		{
			if (player != null)
			{
				player.Dispose();
				player = null;
			}
		}


		private void editJob_Play(object sender, EventArgs e)
		{
			if (player != null)
			{
				// Playback from the dialog always restarts at the top of the dictation.
				player.MoveTopPosition();
				player.Play();
			}
		}


		private void editJob_Stop(object sender, EventArgs e)
		{
			if (player != null)
			{
				player.Stop();
			}
		}

		
		void transponder_UpdateUId(object sender, UpdateUIdEventArgs e)
		{
			// editJob is null after ShowDialog returns, so late events are dropped.
			if (editJob != null)
				editJob.TransponderUpdateUId(e.UIdString);
		}


		private void player_OpenProcessEnded(object sender, EventArgs e)
		{
			// Forwards only while editJob exists.
			if (editJob != null)
			{
				editJob.PlayerOpenProcessEnded();
			}
		}


		private void player_UpdateState(object sender, UpdateStateEventArgs e)
		{
			// Keeps the dialog's playback controls in step with the player.
			if (editJob != null)
			{
				editJob.PlayerUpdateState(e.State);
			}
		}


		/// <summary>
		/// Windowsメッセージを拾い、USBマイクボタンのイベントを取得（副操作）
		/// </summary>
		private void device_ButtonEventNotify(object sender, ButtonEventArgs e)
		{
			// Events arriving before Shown or after closing starts are dropped; Invoke runs the
			// handler on the dialog's thread.
			if (editShown)
			{
				DeviceButtonEventHandler debDeleg = new DeviceButtonEventHandler(ExcuteButtonActionHander);	//コールバック関数の名前をデリゲートに代入
				editJob.Invoke(debDeleg, sender, e);
			}
		}

		/// <summary>
		/// USBマイクボタンのイベントの外部へのフック
		/// </summary>
		private void ExcuteButtonAction(object sender, ButtonEventArgs e)
		{
			// Button and event kind reach the dialog as enum name strings.
			editJob.ExcuteButtonAction(e.eventButton.ToString(), e.buttonEvent.ToString());
		}

		#region USBマイク関連処理

		/// <summary>
		///  各Saveボタンに表示する文字を準備！！
		/// </summary>
		/// <param name="saveButton">セーブボタンの種別</param>
		/// <param name="saveButton1">モデルごとに決められたボタンの文字列</param>
		/// <param name="saveButton2">モデルごとに決められたボタンの文字列</param>
		/// <param name="saveButton3">モデルごとに決められたボタンの文字列</param>
		private
			void ConvertSaveButtonToButtonKind(SaveButton saveButton, out ButtonNotifyButtonKind saveButton1, out ButtonNotifyButtonKind saveButton2, out ButtonNotifyButtonKind saveButton3)
		{
			// A single-button setting fills all three slots with one kind, e.g. SaveButton_Rec
			// gives Rec, Rec, Rec. SaveButton_Folder_New gives New, Folder, Folder, and any other
			// value gives New, Menu, Menu.
			switch (saveButton)
			{
				case SaveButton.SaveButton_Stop:
					saveButton1 = ButtonNotifyButtonKind.Stop;
					break;
				case SaveButton.SaveButton_Play:
					saveButton1 = ButtonNotifyButtonKind.Play;
					break;
				case SaveButton.SaveButton_Rew:
					saveButton1 = ButtonNotifyButtonKind.Rew;
					break;
				case SaveButton.SaveButton_Ff:
					saveButton1 = ButtonNotifyButtonKind.Ff;
					break;
				case SaveButton.SaveButton_Rec:
					saveButton1 = ButtonNotifyButtonKind.Rec;
					break;
				case SaveButton.SaveButton_Erase:
					saveButton1 = ButtonNotifyButtonKind.Erase;
					break;
				case SaveButton.SaveButton_Index:
					saveButton1 = ButtonNotifyButtonKind.Index;
					break;
				case SaveButton.SaveButton_Menu:
					saveButton1 = ButtonNotifyButtonKind.Menu;
					break;
				case SaveButton.SaveButton_Folder:
					saveButton1 = ButtonNotifyButtonKind.Folder;
					break;
				case SaveButton.SaveButton_Disp:
					saveButton1 = ButtonNotifyButtonKind.Disp;
					break;
				case SaveButton.SaveButton_New:
					saveButton1 = ButtonNotifyButtonKind.New;
					break;
				case SaveButton.SaveButton_Rev:
					saveButton1 = ButtonNotifyButtonKind.Rev;
					break;
				case SaveButton.SaveButton_VolDown:
					saveButton1 = ButtonNotifyButtonKind.VolDown;
					break;
				case SaveButton.SaveButton_VolUp:
					saveButton1 = ButtonNotifyButtonKind.VolUp;
					break;
				case SaveButton.SaveButton_FuncA:
					saveButton1 = ButtonNotifyButtonKind.FuncA;
					break;
				case SaveButton.SaveButton_FuncB:
					saveButton1 = ButtonNotifyButtonKind.FuncB;
					break;
				case SaveButton.SaveButton_FuncC:
					saveButton1 = ButtonNotifyButtonKind.FuncC;
					break;
				case SaveButton.SaveButton_Folder_New:
					saveButton1 = ButtonNotifyButtonKind.New;
					saveButton2 = ButtonNotifyButtonKind.Folder;
					saveButton3 = ButtonNotifyButtonKind.Folder;
					return;
				default:
					saveButton1 = ButtonNotifyButtonKind.New;
					saveButton2 = ButtonNotifyButtonKind.Menu;
					saveButton3 = ButtonNotifyButtonKind.Menu;
					return;
			}
			// Reached only from the single-button cases; the two-kind cases return early.
			saveButton2 = saveButton1;
			saveButton3 = saveButton2;
		}

		/// <summary>
		///  各Saveボタンに表示する文字を用意！！
		/// </summary>
		/// <param name="saveButton">USBマイクボタンの機種・機能ごとの呼び方</param>
		/// <returns>SaveボタンのOKボタンに表示する文字列</returns>
        public string GetSaveButtonString(SaveButton saveButton)
        {
            // Values not handled below keep the "OK/MENU/NEW" label.
            string saveButtonString = cOK_MENU_NEW;
            switch (saveButton)
            {
                case SaveButton.SaveButton_Stop:
                    saveButtonString = cSTOP;
                    break;
                case SaveButton.SaveButton_Play:
                    saveButtonString = cPLAY;
                    break;
                case SaveButton.SaveButton_Rew:
                    saveButtonString = cREW;
                    break;
                case SaveButton.SaveButton_Ff:
                    saveButtonString = cFF;
                    break;
                case SaveButton.SaveButton_Rec:
                    saveButtonString = cREC;
                    break;
                case SaveButton.SaveButton_Erase:
                    saveButtonString = cERASE;
                    break;
                case SaveButton.SaveButton_Index:
                    saveButtonString = cINDEX;
                    break;
                case SaveButton.SaveButton_Menu:
                    saveButtonString = cMENU;
                    break;
                case SaveButton.SaveButton_Folder:
                    saveButtonString = cFOLDER;
                    break;
                case SaveButton.SaveButton_Disp:
                    saveButtonString = cDISP;
                    break;
                case SaveButton.SaveButton_New:
                    saveButtonString = cNEW;
                    break;
                case SaveButton.SaveButton_Rev:
                    saveButtonString = cREV;
                    break;
                case SaveButton.SaveButton_VolDown:
                    saveButtonString = cVOLUME_DOWN;
                    break;
                case SaveButton.SaveButton_VolUp:
                    saveButtonString = cVOLUME_UP;
                    break;
                case SaveButton.SaveButton_FuncA:
                    saveButtonString = cFUNCTION_A;
                    break;
                case SaveButton.SaveButton_FuncB:
                    saveButtonString = cFUNCTION_B;
                    break;
                case SaveButton.SaveButton_FuncC:
                    saveButtonString = cFUNCTION_C;
                    break;
                case SaveButton.SaveButton_Folder_New:
                    saveButtonString = cNEW_FOLDER;
                    break;
                default:
                    break;
            }
            return saveButtonString;
        }

		/// <summary>
		/// ダイアログが表示される時点で表示中のドキュメントに対し、
		/// Startの契機はOpen,RecordPause,RecordStop,DeviceChange
		/// Stopの契機はEditJobDataが閉じられた時
		/// </summary>
		/// <param name="setDevice">デバイス</param>
		private void DeviceSet(Device setDevice)
		{
			// The device is stored even when null, and any exception in the setup below is caught
			// and discarded, so the dialog then opens with the defaults.
			device = setDevice;		//今抜かれていれば、取得したデバイスにnullが入る
			try
			{
				using (AutoCriticalSection section = new AutoCriticalSection(device, DeviceObjectKind.ODI))
				{
					if (section.IsEnable())
					{
						// Removing before adding keeps a repeated DeviceSet from attaching the
						// handler twice; delegates to the same target and method compare equal.
						device.ButtonEventNotify -= new Device.DelegateButtonEventNotify(device_ButtonEventNotify);

						//機種ごとのWorkTypeを取得
                        WorkTypeIDTable workTypeIDTable;
                        WorkTypeList workTypeList;
                        // With system3Info, the worktype names come from its work type list;
                        // otherwise they come from the classic table's ID list, if there is one.
                        if (device.storageDev.odiDev != null && device.storageDev.odiDev.systemInfo != null)
                        {
                            if (device.storageDev.odiDev.systemInfo.system3Info == null)
                            {
                                workTypeIDTable = null;
                                if (device.storageDev.odiDev.systemInfo.classicSystemInfo != null)
                                {
                                    device.storageDev.odiDev.systemInfo.classicSystemInfo.GetWorkTypeIDTable(out workTypeIDTable);
                                    if (workTypeIDTable != null)
                                    {
                                        workTypeIdList.AddRange(workTypeIDTable.workTypeIDList);
                                    }
                                }
                            }
                            else
                            {
                                workTypeList = null;
                                device.storageDev.odiDev.systemInfo.system3Info.GetWorkTypeList(out workTypeList);
                                if (workTypeList != null)
                                {
                                    workTypeIdList.AddRange(workTypeList.workTypeNameList);
                                }
                            }      
                        }

                        // とりあえず、Device.SetButtonNotifyKind で全ボタンにチェックがかかっているので、
                        // 必要なボタンだけにチェックを掛け直す
                        device.SetButtonNotifyKind(false);
						// The button handler is attached only after SetButtonNotifyKind(false).
						device.ButtonEventNotify += new Device.DelegateButtonEventNotify(device_ButtonEventNotify);

						//機種を取得
						DeviceTypeKind type = new DeviceTypeKind();
						device.GetType(out type);
						
						//簡易モードかどうか
						UInt32 mode = 0;
						device.GetMode(out mode);
						
						// All bits of TYPE_V3_GT800 must be set; other devices keep the default
						// save buttons and label.
						if ((type & DeviceTypeKind.TYPE_V3_GT800) == (DeviceTypeKind.TYPE_V3_GT800))
						{
							SaveButton saveButton = device.GetSaveButton();
							ConvertSaveButtonToButtonKind(saveButton, out saveButton1, out saveButton2, out saveButton3);		//Saveボタン
							buttonString = GetSaveButtonString(saveButton);	//Saveボタン
						}

						//モデル名を取得
						device.GetModelName(out modelName);

						// The status bar is shown for every mode except StorageMode (1).
						if (mode != StorageMode)		//簡易モードも表示
						{
							editJob.StatusBarEnabled = true;
						}
						else
						{
							editJob.StatusBarEnabled = false;
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}


		#endregion
	}

}
