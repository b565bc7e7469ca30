using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DSS.DeviceOperation;
using DSS.FileOperationLib;
using DSS.FolderLib;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 録音機メニュー: 録音機の接続を FileOperation へ知らせ、フォルダごと・全部・選んだファイルのダウンロード、アップロード、日時合わせ。
	/// </summary>
	public class DeviceEventOperation : EventOperation
	{
		private readonly int mainWindowCloseID;
		private readonly int executeAutoDownLoadID;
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
				return;
			}
			if (!this.notifying)
			{
				this.notifying = true;
				controller.DeviceConnectionNotify += this.controller_DeviceConnectionNotify;
				controller.StartDeviceNotify();
			}
			Device[] devices;
			if (controller.GetDeviceList(out devices) == DeviceResult.Success)
			{
				foreach (Device device in devices)
				{
					fileOperation.ConnectedToDevice(device, true, 0);
				}
			}
		}

		private void controller_DeviceConnectionNotify(object sender, DeviceController.DeviceConnectEventArgs e)
		{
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
			if (this.FileOp == null || sources.Count == 0) return;
			List<FolderReference> destinations = new List<FolderReference>();
			foreach (FolderReference source in sources)
			{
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
			Done(this.FileOp.DownloadFilesFromDevice(this.Folder, this.Selected, DestinationOf(this.Folder), out spec), "DownloadSelectedFiles");
		}

		public bool DownloadSelectedFilesCheck()
		{
			return HasSelection && this.Folder.TargetPath != null && FileOperation.IsDeviceFolder(this.Folder.TargetPath.PathIs);
		}

		/// <summary>PC で選んだファイルを、選ばせた録音機のフォルダへアップロードする。</summary>
		public void UploadFiles()
		{
			if (!HasSelection || DeviceFolders.Count == 0) return;
			FolderReference target = this.workArea.FolderSelector != null
				? this.workArea.FolderSelector("Upload", DeviceFolders) : DeviceFolders[0];
			if (target == null) return;
			CommandSpecification spec;
			Done(this.FileOp.UploadToDevice(this.Folder, this.Selected, target, out spec), "UploadFiles");
		}

		public bool UploadSelectedFilesCheck(object device)
		{
			return HasSelection && DeviceFolders.Count > 0 && (this.Folder.TargetPath == null || !FileOperation.IsDeviceFolder(this.Folder.TargetPath.PathIs));
		}

		/// <summary>録音機を読み直す(モード変更・メディア変更のあと)。</summary>
		public void ChangeDevice()
		{
			ConnectDevices();
			this.workArea.RefreshFolders();
		}

		public bool ChangeDeviceModeCheck() { return this.workArea.DeviceTreeObj.HasDevice; }

		public void ChangeStorage()
		{
			Device[] devices;
			if (DeviceController.GetInstance().GetDeviceList(out devices) == DeviceResult.Success)
			{
				foreach (Device device in devices)
				{
					this.FileOp.GetDeviceActiveMedia(device);
				}
			}
			this.workArea.RefreshFolders();
		}

		public bool ChangeStorageMediaCheck() { return this.workArea.DeviceTreeObj.HasDevice; }

		/// <summary>録音機のフォルダ設定を読み直して日時を合わせる。</summary>
		public void Synchronize()
		{
			Device[] devices;
			if (DeviceController.GetInstance().GetDeviceList(out devices) == DeviceResult.Success)
			{
				foreach (Device device in devices)
				{
					this.FileOp.GetDeviceFolderProperty(device);
				}
			}
		}

		public bool SynchronizeDateTimeCheck() { return this.workArea.DeviceTreeObj.HasDevice; }

		public void Deviceset()
		{
			if (!this.workArea.DeviceTreeObj.DeviceSettingsEnable) return;
			Synchronize();
		}

		/// <summary>自動ダウンロードの設定のある録音機をダウンロードする。</summary>
		public void ExecuteAutoDownload()
		{
			Device[] devices;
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
