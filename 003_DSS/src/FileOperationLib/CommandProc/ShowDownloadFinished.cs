/*
 * Shows a topmost modal download-finished dialog, centred over the visible form whose caption
 * matches the process main window title, or centred on screen if none matches. When DeviceDrive
 * maps to a device, Show subscribes to the device controller's connection notifications while the
 * dialog is open. If that device is disconnected, the handler closes the dialog through Invoke.
 * Show unsubscribes after the dialog returns.
 */
using System;
using System.Windows.Forms;
using DSS.CommonGUILib;
using DSS.FileOperationLib.Log;
using DSS.DeviceOperation;

namespace DSS.FileOperationLib.CommandProc
{
	/// <summary>
	/// ダウンロード終了ダイアログ 
	/// </summary>
	class ShowDownloadFinished
	{
		private const string className = "ShowDownloadFinished";

		private FinishDownloadDialog dialog;
		/// <summary>
		/// Empty means no device is looked up; the setter ignores null or empty values, so the
		/// property cannot clear it.
		/// </summary>
		private string deviceDrive = String.Empty;
		/// <summary>
		/// Set only for the duration of Show and compared against the disconnected device in the
		/// handler.
		/// </summary>
		private Device device;

		public string DeviceDrive
		{
			get
			{
				return deviceDrive;
			}
			set
			{
				if (value != null && value != String.Empty)
					deviceDrive = value;
			}
		}


		public ShowDownloadFinished()
		{
		}


		public void Show()
		{
			DeviceController.DelegateDeviceConnectionNotify deleg = null;
			DeviceController deviceManager = null;
			if (deviceDrive != null && deviceDrive != String.Empty)
			{
				device = FileOperation.Instance.Processor.GetDeviceFromDrive(deviceDrive);
			}
            
			if (device != null)
			{
				deviceManager = DeviceController.GetInstance();
				if (deviceManager != null)
				{
					// The delegate instance is kept so the same handler can be removed once the
					// dialog has closed.
					deleg = new DeviceController.DelegateDeviceConnectionNotify(deviceManager_DeviceConnectionNotify);
					deviceManager.DeviceConnectionNotify += deleg;
				}
			}

			dialog = new FinishDownloadDialog();
			dialog.TopMost = true;

			System.Diagnostics.Process proc = System.Diagnostics.Process.GetCurrentProcess();
			string mainWindowTitle = proc.MainWindowTitle;
			proc.Close();
			dialog.StartPosition = FormStartPosition.CenterScreen;

			FormCollection openForms = Application.OpenForms;
			for (int i = 0; i < openForms.Count; ++i)
			{
				Form openForm = openForms[i];
				if (openForm.Text == mainWindowTitle && openForm.Visible == true)
				{
					// Integer centring, e.g. form X=100, width 800 and dialog width 400 give 100 +
					// (400 - 200) = 300.
					int ix = openForm.Location.X + (openForm.Size.Width / 2 - dialog.Size.Width / 2);
					int iy = openForm.Location.Y + (openForm.Size.Height / 2 - dialog.Size.Height / 2);
					dialog.Location = new System.Drawing.Point(ix, iy);
					// Manual is required, or the CenterScreen set above would override Location;
					// if several forms match, the last one wins.
					dialog.StartPosition = FormStartPosition.Manual;
				}
			}

			Logging.Debug(className, "Show", "ShowDialog()");

			dialog.ShowDialog();

			dialog.Dispose();
			if (device != null && deviceManager != null && deleg != null)
			{
				deviceManager.DeviceConnectionNotify -= deleg;
			}

			// With dialog cleared, a late disconnect notification skips its Invoke.
			dialog = null;
			device = null;
		}


		/// <summary>
		/// デバイスの取り外しを記録德ダイアログを閉じる
		/// </summary>
		///		<param name="sender">イベントの通知元</param>
		///		<param name="e">イベント情報</param>
		private void deviceManager_DeviceConnectionNotify(Object sender, DeviceController.DeviceConnectEventArgs e)
		{
			if (e.connectEvent == DeviceController.DeviceConnectEvent.DISCONNECTED)
			{
				using (AutoCriticalSection sessAuto = new AutoCriticalSection(e.targetDevice))
				{
					if (sessAuto.IsEnable())
					{
						if (e.targetDevice != null && e.targetDevice.Equals(device))
						{
							Logging.Debug(className, "deviceManager_DeviceConnectionNotify", "Disconnect");

							// Invoke needs a window handle, so a dialog not yet created or already
							// destroyed is left alone.
							if (dialog != null && dialog.IsHandleCreated)
							{
								dialog.Invoke(new MethodInvoker(CloseDloag));
							}
						}
					}
				}			
			}
		}


		private void CloseDloag()
		{
			dialog.Close();
		}


	}
}
