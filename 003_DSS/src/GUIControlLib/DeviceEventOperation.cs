/*
 * Connects the recorder layer to the FileOperation. ConnectDevices reports the devices already
 * present and subscribes once to connect and disconnect notices; each notice is moved to the UI
 * thread, then updates the FileOperation and refreshes the folders. Downloads pair each device
 * folder with a PC folder of the same FolderType, falling back to the download tray, and uploads
 * go to a device folder the user picks. The mode, media, clock and settings commands loop over
 * every connected device, and each action has a Check method that tells whether its preconditions
 * hold.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DSS.DeviceOperation;
using DSS.FileOperationLib;
using DSS.FolderLib;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 録音機メニュー: 録音機の接続を FileOperation へ知らせ、フォルダごと・全部・選んだファイルのダウンロード、アップロード、
	/// モードと記録メディアの切り替え、日時合わせ、録音機の設定。
	/// </summary>
	public class DeviceEventOperation : EventOperation
	{
		// ストレージモード(ShowEditJob と同じ値)と、録音機として使うモード
		private const uint StorageMode = 1;
		/// <summary>
		/// SetMode receives one of these two values, chosen from the current mode.
		/// </summary>
		private const uint RecorderMode = 0;

		private readonly int mainWindowCloseID;
		private readonly int executeAutoDownLoadID;
		/// <summary>
		/// Guards against subscribing to the notice more than once.
		/// </summary>
		private bool notifying;

		public DeviceEventOperation(WorkArea workArea)
			: base(workArea)
		{
			this.mainWindowCloseID = (int)OptionDialog.Win32Api.RegisterWindowMessage("DSS_MAINWINDOW_CLOSE");
			this.executeAutoDownLoadID = (int)OptionDialog.Win32Api.RegisterWindowMessage("DSS_EXECUTE_AUTODOWNLOAD");
		}

		public int MainWindowCloseID { get { return this.mainWindowCloseID; } }
		public int ExecuteAutoDownLoadID { get { return this.executeAutoDownLoadID; } }

		/// <summary>つながっている録音機を FileOperation へ知らせ、以後の接続/切断の通知を受ける。</summary>
		internal void ConnectDevices()
		{
			FileOperation fileOperation = this.FileOp;
			DeviceController controller = DeviceController.GetInstance();
			if (fileOperation == null || controller == null)
			{
				// Returning early here also means no subscription is made, so a later call must be
				// made once both exist.
				return;
			}
			if (!this.notifying)
			{
				this.notifying = true;
				controller.DeviceConnectionNotify += this.controller_DeviceConnectionNotify;
				// The handler is attached before notification starts, so no early notice is
				// missed.
				controller.StartDeviceNotify();
			}
			Device[] devices;
			if (controller.GetDeviceList(out devices) == DeviceResult.Success)
			{
				foreach (Device device in devices)
				{
					// Devices already present are reported on every call, not only the first one.
					fileOperation.ConnectedToDevice(device, true, 0);
				}
			}
		}

		private void controller_DeviceConnectionNotify(object sender, DeviceController.DeviceConnectEventArgs e)
		{
			// The update runs as one unit so that FileOperation and the refreshed trees are always
			// changed on the same thread.
			MethodInvoker action = delegate
			{
				if (e.connectEvent == DeviceController.DeviceConnectEvent.CONNECTED)
				{
					this.FileOp.ConnectedToDevice(e.targetDevice, true, 0);
				}
				else
				{
					this.FileOp.DisconnectedToDevice(e.targetDevice);
				}
				this.workArea.RefreshFolders();
			};
			// BeginInvoke needs a window handle. Before the handle exists the action runs directly
			// on the thread that raised the notice.
			if (this.workArea.IsHandleCreated && this.workArea.InvokeRequired)
			{
				this.workArea.BeginInvoke(action);
			}
			else
			{
				action();
			}
		}

		/// <summary>録音機のフォルダ(ダウンロード元)の一覧。</summary>
		private List<FolderReference> DeviceFolders
		{
			get { return this.workArea.DeviceTreeObj.DeviceFolders; }
		}

		/// <summary>ダウンロード先: 同じ種類の PC フォルダ(A-G)、なければダウンロードトレイ。</summary>
		private FolderReference DestinationOf(FolderReference source)
		{
			// The first PC folder of the same type wins, and Unknown never matches. For example, a
			// device folder of type B goes to the first PC folder of type B.
			foreach (FolderReference folder in this.workArea.DictationTreeObj.AllFolders)
			{
				if (folder.FolderType == source.FolderType && folder.FolderType != FolderType.Unknown)
				{
					return folder;
				}
			}
			return GetFolder(FolderType.DownloadTray);
		}

		private void Download(List<FolderReference> sources)
		{
			// An empty source list does nothing.
			if (this.FileOp == null || sources.Count == 0) return;
			List<FolderReference> destinations = new List<FolderReference>();
			foreach (FolderReference source in sources)
			{
				// Destinations line up with sources by index.
				destinations.Add(DestinationOf(source));
			}
			CommandSpecification spec;
			Done(this.FileOp.DownloadFromDevice(sources, destinations, out spec), "Download");
		}

		/// <summary>録音機のフォルダ(A-G)をダウンロードする。</summary>
		public void DownloadFolder(FolderType type)
		{
			DownloadFolder(type, null);
		}

		public void DownloadFolder(FolderType type, object device)
		{
			// This collects every device folder of the type, across all connected devices.
			Download(DeviceFolders.FindAll(delegate(FolderReference f) { return f.FolderType == type; }));
		}

		public bool DownloadFolderCheck(FolderType type)
		{
			return this.FileOp != null && DeviceFolders.Exists(delegate(FolderReference f) { return f.FolderType == type; });
		}

		public void DownloadAll()
		{
			DownloadAll(null);
		}

		public void DownloadAll(object device)
		{
			Download(DeviceFolders);
		}

		public bool DownloadAllCheck() { return this.FileOp != null && DeviceFolders.Count > 0; }

		/// <summary>録音機のフォルダで選んだファイルをダウンロードする。</summary>
		public void DownloadSelectedFiles()
		{
			if (!DownloadSelectedFilesCheck()) return;
			CommandSpecification spec;
			// The destination is chosen from the type of the current device folder.
			Done(this.FileOp.DownloadFilesFromDevice(this.Folder, this.Selected, DestinationOf(this.Folder), out spec), "DownloadSelectedFiles");
		}

		public bool DownloadSelectedFilesCheck()
		{
			// This requires a selection in a folder whose path lies on a device.
			return HasSelection && this.Folder.TargetPath != null && FileOperation.IsDeviceFolder(this.Folder.TargetPath.PathIs);
		}

		/// <summary>PC で選んだファイルを、選ばせた録音機のフォルダへアップロードする。</summary>
		public void UploadFiles()
		{
			if (!HasSelection || DeviceFolders.Count == 0) return;
			FolderReference target = SelectFolder(DSS.GUIResourceLib.Glossary.GetStringReplace(1651), DeviceFolders);
			// A null target means the user cancelled, so nothing is sent.
			if (target == null) return;
			CommandSpecification spec;
			Done(this.FileOp.UploadToDevice(this.Folder, this.Selected, target, out spec), "UploadFiles");
		}

		public bool UploadSelectedFilesCheck(object device)
		{
			// Upload is offered only from a folder that is not on a device; a folder without a
			// target path counts as a PC folder.
			return HasSelection && DeviceFolders.Count > 0 && (this.Folder.TargetPath == null || !FileOperation.IsDeviceFolder(this.Folder.TargetPath.PathIs));
		}

		/// <summary>つながっている録音機(なければ空)。</summary>
		private static Device[] Devices()
		{
			Device[] devices;
			// On failure this returns an empty array, so the loops below do nothing.
			return DeviceController.GetInstance().GetDeviceList(out devices) == DeviceResult.Success ? devices : new Device[0];
		}

		private static System3Info System3Of(Device device)
		{
			OdiDevice odi = device.storageDev.odiDev;
			// Null means the device has no system information; callers then skip their media and
			// work-type steps.
			return odi == null || odi.systemInfo == null ? null : odi.systemInfo.system3Info;
		}

		/// <summary>録音機のモードを切り替え(ストレージモード⇔録音機モード)、録音機を読み直す。</summary>
		public void ChangeDevice()
		{
			foreach (Device device in Devices())
			{
				uint mode;
				if (device.GetMode(out mode) == DeviceResult.Success)
				{
					// 1 becomes 0, and every other value, 0 included, becomes 1.
					device.SetMode(mode == StorageMode ? RecorderMode : StorageMode);
					// Folder properties are read again after the mode change, and the trees are
					// refreshed once after the loop.
					this.FileOp.GetDeviceFolderProperty(device);
				}
			}
			this.workArea.RefreshFolders();
		}

		public bool ChangeDeviceModeCheck() { return this.workArea.DeviceTreeObj.HasDevice; }

		/// <summary>録音機の記録メディアを切り替え(本体のメモリ⇔SD カード)、そのメディアのフォルダを読み直す。</summary>
		public void ChangeStorage()
		{
			foreach (Device device in Devices())
			{
				System3Info system = System3Of(device);
				BasicGeneralSetting setting;
				if (system != null && system.GetBasicGeneralSetting(out setting) == DeviceResult.Success)
				{
					// SD becomes MicroSD, and any other value becomes SD.
					setting.activeMediaSetting = setting.activeMediaSetting == MediaSetting.SD ? MediaSetting.MicroSD : MediaSetting.SD;
					system.SetBasicGeneralSetting(setting);
					// The active media is read back before the trees are refreshed.
					this.FileOp.GetDeviceActiveMedia(device);
				}
			}
			this.workArea.RefreshFolders();
		}

		public bool ChangeStorageMediaCheck() { return this.workArea.DeviceTreeObj.HasDevice; }

		/// <summary>録音機の時計を PC の日時に合わせる。</summary>
		public void Synchronize()
		{
			foreach (Device device in Devices())
			{
				// The PC's local time is written to every connected device.
				device.SetDateTime(DateTime.Now);
			}
		}

		public bool SynchronizeDateTimeCheck() { return this.workArea.DeviceTreeObj.HasDevice; }

		/// <summary>録音機の設定(作成者 ID とワークタイプ、カンマ区切り)を見せ、OK なら録音機へ書く。</summary>
		public void Deviceset()
		{
			// When settings are disabled, no device is shown.
			if (!this.workArea.DeviceTreeObj.DeviceSettingsEnable) return;
			foreach (Device device in Devices())
			{
				string authorId = string.Empty;
				// The ID starts empty, so if the call leaves it alone the box shows nothing.
				device.GetAuthorID(ref authorId);
				System3Info system = System3Of(device);
				WorkTypeList workTypes = null;
				if (system != null)
				{
					system.GetWorkTypeList(out workTypes);
				}
				TextBox author = SettingBox(authorId);
				// Work-type names are shown joined by commas for editing.
				TextBox types = SettingBox(workTypes == null ? string.Empty : string.Join(",", workTypes.workTypeNameList));
				// 上に積むので下の欄から渡す
				if (!AskOk(DSS.GUIResourceLib.Glossary.GetString(1546), 320, 170, types, SettingLabel(8003), author, SettingLabel(8002)))
				{
					// Cancel skips only this device; the next one is still asked.
					continue;
				}
				device.SetAuthorID(author.Text.Trim());
				if (system != null)
				{
					workTypes = new WorkTypeList();
					// Empty entries are dropped but spaces are kept: "A,,B," gives A and B, while
					// "A, B" gives "A" and " B".
					workTypes.workTypeNameList = types.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					// The entry count is kept equal to the number of names.
					workTypes.workTypeListEntry = workTypes.workTypeNameList.Length;
					system.SetWorkTypeList(workTypes);
				}
			}
		}

		private static TextBox SettingBox(string text)
		{
			TextBox box = new TextBox();
			box.Dock = DockStyle.Top;
			box.Text = text;
			return box;
		}

		private static Label SettingLabel(int textId)
		{
			Label label = new Label();
			label.Dock = DockStyle.Top;
			label.Text = DSS.GUIResourceLib.Glossary.GetString(textId);
			return label;
		}

		/// <summary>自動ダウンロードの設定のある録音機をダウンロードする。</summary>
		public void ExecuteAutoDownload()
		{
			Device[] devices;
			// Every connected device is handed to FileOperation, and nothing happens when the list
			// cannot be read.
			if (this.FileOp != null && DeviceController.GetInstance().GetDeviceList(out devices) == DeviceResult.Success)
			{
				foreach (Device device in devices)
				{
					this.FileOp.ExecuteAutoDownload(device);
				}
			}
		}
	}
}
