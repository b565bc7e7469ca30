/*
 * Adds transcription-module File-menu actions to FileEventOperation as extension methods. Each
 * action finds its WorkArea by climbing the parent chain from the content list, and the WorkArea
 * supplies the selection, folder and player. StartTranscription runs its check, asks the file
 * operation layer to prepare and open the document, and shows a warning on failure. On success it
 * refreshes the list and starts the player if it is not already playing. StartAudioCapture toggles
 * recording into the folder given by RecordingFolder.
 */
using System;
using System.Windows.Forms;
using DSS.FileOperationLib;
using DSS.DictationLib;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 文書化モジュールだけのファイルメニュー: 文書化開始(Word 文書を開いて再生する)と録音取り込み。
	/// FileEventOperation の拡張メソッドとして置く(そのクラスは partial でないため)。
	/// </summary>
	public static class FileEventTranscription
	{
		/// <summary>このファイル操作を持つ WorkArea (一覧ペインの親をたどる)。</summary>
		private static WorkArea Owner(FileEventOperation fileEvent)
		{
			Control control = fileEvent.ContentList;
			// Returns null when no WorkArea ancestor exists; casting null is allowed.
			while (control != null && !(control is WorkArea))
			{
				control = control.Parent;
			}
			return (WorkArea)control;
		}

		/// <summary>
		/// 選んだディクテーションの文書化を始める: 文書を用意して開き(FileOperation)、再生する。
		/// speakerIsCompany は呼び出し側が選んでいるスピーカ(録音機側なら true)で、ログに残す。
		/// </summary>
		public static void StartTranscription(this FileEventOperation fileEvent, bool speakerIsCompany)
		{
			WorkArea workArea = Owner(fileEvent);
			// The check also fails for a null WorkArea or anything but exactly one selection, so
			// index 0 below is always valid.
			if (!fileEvent.StartTranscriptionCheck())
			{
				return;
			}
			DictationReference dictation = workArea.SelectedDictations[0];
			string docPassword = string.Empty;
			CommandSpecification spec;
			// docPassword starts empty and is passed by reference, so the file operation layer can
			// fill it in.
			DSS.FileOperationLib.ResultCode result = AppCoreModule.GetFileOperation().StartTranscription(dictation, out spec, ref docPassword);
			Log.Output(Log.LogType.INFO, "FileEventOperation", "StartTranscription", result.ToString() + (speakerIsCompany ? " (recorder speaker)" : " (PC speaker)"));
			if (result != DSS.FileOperationLib.ResultCode.Success)
			{
				MessageBox.Show(workArea.ParentFormMain, "StartTranscription: " + result.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			workArea.RefreshList();
			// PlayStop is called only when there is no player or it is not in Play state, so
			// running playback is left alone.
			if (workArea.PlayEvent.Player == null || workArea.PlayEvent.Player.State != DSS.PlayerLib.PlayerState.Play)
			{
				workArea.PlayEvent.PlayStop();
			}
		}

		public static bool StartTranscriptionCheck(this FileEventOperation fileEvent)
		{
			WorkArea workArea = Owner(fileEvent);
			return workArea != null && AppCoreModule.GetFileOperation() != null && workArea.CurrentFolder != null
				&& workArea.SelectedDictations.Count == 1 && !workArea.PlayEvent.IsRecording;
		}

		/// <summary>録音取り込み: 止まっていれば新規口述と同じフォルダへ録音を始め、録音中なら止めて保存する。</summary>
		public static void StartAudioCapture(this FileEventOperation fileEvent)
		{
			WorkArea workArea = Owner(fileEvent);
			// Stopping needs no check; only starting a new recording goes through
			// StartAudioCaptureCheck.
			if (workArea.PlayEvent.IsRecording)
			{
				workArea.PlayEvent.StopRecording();
			}
			else if (fileEvent.StartAudioCaptureCheck())
			{
				workArea.PlayEvent.StartRecording(fileEvent.RecordingFolder());
			}
		}

		public static bool StartAudioCaptureCheck(this FileEventOperation fileEvent)
		{
			WorkArea workArea = Owner(fileEvent);
			// A null RecordingFolder disables capture.
			return workArea != null && AppCoreModule.GetFileOperation() != null && fileEvent.RecordingFolder() != null;
		}
	}
}
