using System;

namespace DSS.DSSLogger
{
	/// <summary>
	/// The logging components. Each name is the registry subkey under ...\Logging and the log file
	/// name (&lt;name&gt;.log), so the names must stay as the callers and LogTool spell them.
	/// </summary>
	public enum ComponentType
	{
		NONE = 0,
		DictationModule,
		TranscriptionModule,
		NotificationManager,
		PlaybackControlWindow,
		DirectRecordingWindow,
		TranscribeBar,
		EmailFTP,
		OptionManager,
		UpdateManager,
		DeviceDetector,
		DeviceManager,
		AudioProcedure,
		Licensing,
		PlaybackControl,
		Notification,
		LogViewer,
		Common,
		AMControl_CORE,
		DeviceOperation,
		TransferOperation,
		TransferOperationLib,
		UpdateManagerLibrary,
		// mail and FTP libraries (005, 007, 008, 013)
		MailFTP,
		MailSmtp,
		DsCom10,
		MAIN_FORM,
		GroupWise,
	}
}
