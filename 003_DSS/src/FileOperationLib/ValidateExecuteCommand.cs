/*
 * Decides whether a main command may run on a selected work item, and whether the user must
 * confirm it first in a dialog. The five-argument ValidateCommnad first rejects items in an
 * unknown state. It then picks a table by folder type, or, for folders outside the listed types,
 * by the item's dictation process and status; each table returns OK or AllProcessError for the
 * command and module type. The four-argument overload runs the same check and replaces any failure
 * with a result code that names the process and status. StatusCheck combines the two IsShowDialog
 * predicates, the typist comparison and message boxes, and returns whether the caller should go
 * on.
 */
#region Using

using System;
using System.Text;
using System.Windows.Forms;

using DSS;
using DSS.DictationLib;
using DSS.FolderLib;
using DSS.GUIResourceLib;
#endregion

namespace DSS.FileOperationLib
{
    /// <summary>
    /// Check the state of the work-item and validate the executable command.
    /// コマンド実行の可否判定
    /// </summary>
    internal static class ValidateExecuteCommand
    {
        /// <summary>
        /// Resource keys that StatusCheck passes to GUIResourceLib.Glossary.GetString for its
        /// message texts and the shared warning caption. Three of the texts are used as
        /// string.Format patterns filled with the file name and either the status or the typist ID.
        /// </summary>
        private const int UnacceptableStatusMessageId = 3057;
        private const int ContinueQuestionMessageId = 3058;
        private const int WarningCaptionId = 2784;
        private const int ValidationByOtherUserMessageId = 3395;
        private const int OthersTranscriptionMessageId = 3056;

        /// <summary>
        /// Runs the full check with isCmdCheck false and, if it fails, replaces the failure with a
        /// code that says why. A null item gets OK from the inner call, so the remapping below
        /// never reads a null item.
        /// </summary>
        internal static ResultCode ValidateCommnad(WorkItemProperties targetWorkItem, FolderReference targetFolder, MainCommand command, ModuleType type)
        {
            ResultCode result = ValidateCommnad(targetWorkItem, targetFolder, command, type, false);

            if (result != ResultCode.OK)
            {
                // Default for any failure whose process and status are not matched below,
                // including Recording, Sending and DeleteProcess items and an Unknown process.
                // Example: a transcription item that is NotStarted, in a folder outside the listed
                // types, gets Browse in the player module. It fails in the transcription table,
                // because only Cancel is allowed there, and leaves here as
                // TranscriptionResumableByOtherUserFailure.
                result = ResultCode.AlreadyUsedFailure;
                if (targetWorkItem.DictationProcess == DictationProcess.TranscriptionProcess)
                {
                    // The mapping reads only process and status, never the command or folder, so
                    // the same code comes back whichever table refused the command. A Done
                    // transcription refused in the Finished folder table also becomes
                    // TranscriptionFinishedByOtherUserFailure.
                    switch (targetWorkItem.DictationStatus)
                    {
                        case DictationStatus.ExameInProgress:
                            result = ResultCode.TranscriptionProcessByOtherUserFailure;
                            break;
                        case DictationStatus.NotStarted:
                            result = ResultCode.TranscriptionResumableByOtherUserFailure;
                            break;
                        case DictationStatus.Done:
                            result = ResultCode.TranscriptionFinishedByOtherUserFailure;
                            break;
                    }
                }
                else if (targetWorkItem.DictationProcess == DictationProcess.VoiceRecognition)
                {
                    // Only voice recognition has a code for InTray; a transcription item in InTray
                    // keeps AlreadyUsedFailure.
                    switch (targetWorkItem.DictationStatus)
                    {
                        case DictationStatus.ExameInProgress:
                            result = ResultCode.RecognitionProcessByOtherUserFailure;
                            break;
                        case DictationStatus.NotStarted:
                            result = ResultCode.RecognitionResumableByOtherUserFailure;
                            break;
                        case DictationStatus.Done:
                            result = ResultCode.RecognitionFinishedByOtherUserFailure;
                            break;
                        case DictationStatus.InTray:
                            result = ResultCode.RecognitionResultReceiveUndoneByOtherUserFailure;
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns OK, AllProcessError, or the result of one folder or process table, checked in
        /// this order: null item, document, unknown state, folder type, then process. With
        /// isCmdCheck true the method stops after the folder checks. An item in a
        /// TranscriptionistTray, in a folder of another type, or with a null folder then passes
        /// without the process and status tables.
        /// </summary>
        internal static ResultCode ValidateCommnad(WorkItemProperties targetWorkItem, FolderReference targetFolder, MainCommand command, ModuleType type, bool isCmdCheck)
        {
            // A null item and any DocumentReference pass every command; the status rules below
            // apply only to dictation items.
            if (targetWorkItem == null) return ResultCode.OK;
            // 文書
            if (targetWorkItem is DocumentReference) return ResultCode.OK;
            //不正値チェック
            if (targetWorkItem.DictationStatus == DictationStatus.Unknown || targetWorkItem.DictationProcess == DictationProcess.Unknown)
            {
                //HandleOverWork
                if (command == MainCommand.HandleOverWork)
                {
                    // HandleOverWork is the one command allowed when the process or status is
                    // Unknown. Every other command is refused before any folder is looked at.
                    return ResultCode.OK;
                }
                return ResultCode.AllProcessError;
            }

            //Network recording folder
            if (targetFolder != null && targetFolder.FolderType == FolderType.RecordingTray)
            {
                // In the network recording folder the result depends on module and command only;
                // the item's status is not read.
                return ValidateCommandRecordingFolder(targetWorkItem, command, type);
            }
            // File transmit pane
            else if (targetFolder != null && (targetFolder.FolderType == FolderType.DictationOutBox || targetFolder.FolderType == FolderType.DocumentOutBox))
            {
                // DictationOutBox and DocumentOutBox share one table, while the document and
                // dictation e-mail and FTP folders each have their own.
                return ValidateCommandOutbox(targetWorkItem, command, type);
            }
            // Document mail outbox
            else if (targetFolder != null && (targetFolder.FolderType == FolderType.DocumentEMail || targetFolder.FolderType == FolderType.DocumentFTP))
            {
                // The document e-mail and FTP table refuses every command in the player module.
                return ValidateCommandDocOutbox(targetWorkItem, command, type);
            }
            // Dictation mail outbox
            else if (targetFolder != null && (targetFolder.FolderType == FolderType.DictationEmail || targetFolder.FolderType == FolderType.DictationFTP))
            {
                return ValidateCommandDicOutbox(targetWorkItem, command, type);
            }
            // Sent item pane
            else if (targetFolder != null && (targetFolder.FolderType == FolderType.SentItem || targetFolder.FolderType == FolderType.Forwarded))
            {
                // SentItem and Forwarded share a table that also allows Memorandum, JobInfo and
                // Waves, which the outbox tables refuse.
                return ValidateCommandSentItem(targetWorkItem, command, type);
            }
            //Backup folder
            else if (targetFolder != null && targetFolder.FolderType == FolderType.Backup)
            {
                return ValidateCommandBackup(targetWorkItem, command, type);
            }
            //Finished folder
            else if (targetFolder != null && targetFolder.FolderType == FolderType.Finished)
            {
                // Finished is the only folder table that allows Reproduce.
                return ValidateCommandFinished(targetWorkItem, command, type);
            }
            //RecycleBox
            else if (targetFolder != null && targetFolder.FolderType == FolderType.RecycleBox)
            {
                return ValidateCommandRecycleBox(targetWorkItem, command, type);
            }
            //Transcriptionist Tray
            else if (targetFolder != null && targetFolder.FolderType == FolderType.TranscriptionistTray)
            {
                // A TranscriptionistTray item refuses OpenItem and ReturnItem here. Any other
                // command falls through to the isCmdCheck test and then to the process tables, as
                // for an unlisted folder.
                if (command == MainCommand.OpenItem || command == MainCommand.ReturnItem)
                {
                    return ResultCode.AllProcessError;
                }
            }

            // Reached for a null folder, a TranscriptionistTray, or a folder type not handled
            // above.
            if (isCmdCheck)
            {
                return ResultCode.OK;
            }

            //Others
            return ValidateCommandDownloadFolder(targetWorkItem, command, type);
        }

        /// <summary>
        /// Unlike the other folder tables this one names the refused commands. In the player module
        /// every command except Browse, Send and HandleOverWork gets OK, including commands no
        /// table mentions. In any other module every command is refused.
        /// </summary>
        private static ResultCode ValidateCommandRecordingFolder(WorkItemProperties targetWorkItem, MainCommand command, ModuleType type)
        {
            if (type == ModuleType.DSSPlayerModule)
            {
                switch (command)
                {
                    case MainCommand.Browse:
                    case MainCommand.Send:
                    case MainCommand.HandleOverWork:
                        //Network recording folder : these processes are not allowed
                        return ResultCode.AllProcessError;
                }
                return ResultCode.OK;
            }
            //Transcriptioninst module : all process false
            return ResultCode.AllProcessError;
        }

        /// <summary>
        /// The else branch serves every module type other than DSSPlayerModule, not only the
        /// transcription module; the same holds in the other folder and process tables. Here both
        /// branches allow FileOpen, Rename, Cancel, Delete and Move, and only the player adds
        /// Resume.
        /// </summary>
        private static ResultCode ValidateCommandOutbox(WorkItemProperties targetWorkItem, MainCommand command, ModuleType type)
        {
            if (type == ModuleType.DSSPlayerModule)
            {
                switch (command)
                {
                    case MainCommand.FileOpen:
                    case MainCommand.Rename:
                    case MainCommand.Cancel:
                    case MainCommand.Delete:
                    case MainCommand.Move:
                    case MainCommand.Resume:
                        //Outbox pane : Player Operation Process
                        return ResultCode.OK;
                }
            }
            else
            {
                switch (command)
                {
                    case MainCommand.FileOpen:
                    case MainCommand.Rename:
                    case MainCommand.Cancel:
                    case MainCommand.Delete:
                    case MainCommand.Move:
                        //Outbox pane : Transcriptionist Operation Process
                        return ResultCode.OK;
                }
            }
            return ResultCode.AllProcessError;
        }

        /// <summary>
        /// The player list matches the outbox table. The other branch has no Resume and allows
        /// RelocateTypistProfile instead.
        /// </summary>
        private static ResultCode ValidateCommandDicOutbox(WorkItemProperties targetWorkItem, MainCommand command, ModuleType type)
        {
            if (type == ModuleType.DSSPlayerModule)
            {
                switch (command)
                {
                    case MainCommand.FileOpen:
                    case MainCommand.Rename:
                    case MainCommand.Cancel:
                    case MainCommand.Delete:
                    case MainCommand.Move:
                    case MainCommand.Resume:
                        //Outbox pane : Player Operation Process
                        return ResultCode.OK;
                }
            }
            else
            {
                switch (command)
                {
                    case MainCommand.RelocateTypistProfile:
                    case MainCommand.Rename:
                    case MainCommand.Cancel:
                    case MainCommand.Delete:
                    case MainCommand.Move:
                    case MainCommand.FileOpen:
                        //Outbox pane : Transcriptionist Operation Process
                        return ResultCode.OK;
                }
            }
            return ResultCode.AllProcessError;
        }

        /// <summary>
        /// Outside the player module this allows the same set as the dictation e-mail and FTP
        /// table.
        /// </summary>
        private static ResultCode ValidateCommandDocOutbox(WorkItemProperties targetWorkItem, MainCommand command, ModuleType type)
        {
            //Player module : all process false
            if (type == ModuleType.DSSPlayerModule) return ResultCode.AllProcessError;

            switch (command)
            {
                case MainCommand.FileOpen:
                case MainCommand.Rename:
                case MainCommand.Cancel:
                case MainCommand.Delete:
                case MainCommand.Move:
                case MainCommand.RelocateTypistProfile:
                    //Outbox pane : Transcriptionist Operation Process
                    return ResultCode.OK;
            }
            return ResultCode.AllProcessError;
        }

        /// <summary>
        /// Adds Memorandum, JobInfo and Waves to the outbox lists in both branches; Resume stays
        /// player-only.
        /// </summary>
        private static ResultCode ValidateCommandSentItem(WorkItemProperties targetWorkItem, MainCommand command, ModuleType type)
        {
            if (type == ModuleType.DSSPlayerModule)
            {
                switch (command)
                {
                    case MainCommand.FileOpen:
                    case MainCommand.Rename:
                    case MainCommand.Memorandum:
                    case MainCommand.JobInfo:
                    case MainCommand.Waves:
                    case MainCommand.Cancel:
                    case MainCommand.Delete:
                    case MainCommand.Move:
                    case MainCommand.Resume:
                        //Outbox pane : Player Operation Process
                        return ResultCode.OK;
                }
            }
            else
            {
                switch (command)
                {
                    case MainCommand.FileOpen:
                    case MainCommand.Rename:
                    case MainCommand.Memorandum:
                    case MainCommand.JobInfo:
                    case MainCommand.Waves:
                    case MainCommand.Cancel:
                    case MainCommand.Delete:
                    case MainCommand.Move:
                        //Outbox pane : Transcriptionist Operation Process
                        return ResultCode.OK;
                }
            }
            return ResultCode.AllProcessError;
        }

        /// <summary>
        /// Backup uses the same lists as the DictationOutBox and DocumentOutBox table.
        /// </summary>
        private static ResultCode ValidateCommandBackup(WorkItemProperties targetWorkItem, MainCommand command, ModuleType type)
        {
            if (type == ModuleType.DSSPlayerModule)
            {
                switch (command)
                {
                    case MainCommand.FileOpen:
                    case MainCommand.Rename:
                    case MainCommand.Cancel:
                    case MainCommand.Delete:
                    case MainCommand.Move:
                    case MainCommand.Resume:
                        //Outbox pane : Player Operation Process
                        return ResultCode.OK;
                }
            }
            else
            {
                switch (command)
                {
                    case MainCommand.FileOpen:
                    case MainCommand.Rename:
                    case MainCommand.Cancel:
                    case MainCommand.Delete:
                    case MainCommand.Move:
                        //Outbox pane : Transcriptionist Operation Process
                        return ResultCode.OK;
                }
            }
            return ResultCode.AllProcessError;
        }


        /// <summary>
        /// The same lists as SentItem, with Reproduce added in both branches.
        /// </summary>
        private static ResultCode ValidateCommandFinished(WorkItemProperties targetWorkItem, MainCommand command, ModuleType type)
        {
            if (type == ModuleType.DSSPlayerModule)
            {
                switch (command)
                {
                    case MainCommand.FileOpen:
                    case MainCommand.Reproduce:
                    case MainCommand.Rename:
                    case MainCommand.Memorandum:
                    case MainCommand.JobInfo:
                    case MainCommand.Waves:
                    case MainCommand.Cancel:
                    case MainCommand.Delete:
                    case MainCommand.Move:
                    case MainCommand.Resume:
                        //Finished pane : Player Operation Process
                        return ResultCode.OK;
                }
            }
            else
            {
                switch (command)
                {
                    case MainCommand.FileOpen:
                    case MainCommand.Reproduce:
                    case MainCommand.Rename:
                    case MainCommand.Memorandum:
                    case MainCommand.JobInfo:
                    case MainCommand.Waves:
                    case MainCommand.Cancel:
                    case MainCommand.Delete:
                    case MainCommand.Move:
                        //Finished pane : Transcriptionist Operation Process
                        return ResultCode.OK;
                }
            }
            return ResultCode.AllProcessError;
        }

        /// <summary>
        /// The RecycleBox lists are the same as the outbox and backup lists.
        /// </summary>
        private static ResultCode ValidateCommandRecycleBox(WorkItemProperties targetWorkItem, MainCommand command, ModuleType type)
        {
            if (type == ModuleType.DSSPlayerModule)
            {
                switch (command)
                {
                    case MainCommand.FileOpen:
                    case MainCommand.Rename:
                    case MainCommand.Cancel:
                    case MainCommand.Delete:
                    case MainCommand.Move:
                    case MainCommand.Resume:
                        //RecycleBox : PlayerModule operation Process
                        return ResultCode.OK;
                }
            }
            else
            {
                switch (command)
                {
                    case MainCommand.FileOpen:
                    case MainCommand.Rename:
                    case MainCommand.Cancel:
                    case MainCommand.Delete:
                    case MainCommand.Move:
                        //RecycleBox : TranscriptionModule operation Process
                        return ResultCode.OK;
                }
            }
            return ResultCode.AllProcessError;
        }

        /// <summary>
        /// Chooses a table by the item's process. Unknown never reaches here because
        /// ValidateCommnad rejects it first, and any process not named below is refused at the end.
        /// </summary>
        private static ResultCode ValidateCommandDownloadFolder(WorkItemProperties targetWorkItem, MainCommand command, ModuleType type)
        {
            if (targetWorkItem.DictationProcess == DictationProcess.Recording)
            {
                return ValidateCommandDownloadFolderOfRecording(targetWorkItem, command, type);
            }
            // A recorded item with no workflow process: the list reads the header's Recording word
            // as process None with the proofreading statuses (FileOperationUtilities
            // .ConvertDictationProcessStatus), while the tables here name it Recording with the
            // recording statuses. In 018's joined enum the two are apart, so such an item is taken
            // as a finished recording, open to every command as in the Recording table.
            else if (targetWorkItem.DictationProcess == DictationProcess.None)
            {
                return ResultCode.OK;
            }
            else if (targetWorkItem.DictationProcess == DictationProcess.TranscriptionProcess)
            {
                return ValidateCommandDownloadFolderOfTranscription(targetWorkItem, command, type);
            }
            else if (targetWorkItem.DictationProcess == DictationProcess.VoiceRecognition)
            {
                return ValidateCommandDownloadFolderOfVoiceRecognition(targetWorkItem, command, type);
            }
            else if (targetWorkItem.DictationProcess == DictationProcess.Sending)
            {
                return ValidateCommandDownloadFolderOfSending(targetWorkItem, command, type);
            }
            else if (targetWorkItem.DictationProcess == DictationProcess.DeleteProcess)
            {
                return ValidateCommandDownloadFolderOfDelete(targetWorkItem, command, type);
            }
            return ResultCode.AllProcessError;
        }

        /// <summary>
        /// While the status is Midway, Recoreded, RecordingFile or SendingIntray, a recording
        /// passes any command in any module, because neither command nor module is read. A
        /// recording in any other status is refused. IsShowDialogOfUnacceptableStatus may still ask
        /// the user to confirm some of these.
        /// </summary>
        private static ResultCode ValidateCommandDownloadFolderOfRecording(WorkItemProperties targetWorkItem, MainCommand command, ModuleType type)
        {
            //Recording folder
            if (targetWorkItem.DictationStatus == DictationStatus.Midway ||
                targetWorkItem.DictationStatus == DictationStatus.Recoreded ||
                targetWorkItem.DictationStatus == DictationStatus.RecordingFile ||
                targetWorkItem.DictationStatus == DictationStatus.SendingIntray)
            {
                return ResultCode.OK;
            }
            return ResultCode.AllProcessError;
        }

        /// <summary>
        /// Three status blocks. ExameInProgress and Done return inside their blocks. A NotStarted
        /// command outside its list falls past the Done test to the final AllProcessError. Any
        /// other status, InTray included, is refused.
        /// </summary>
        private static ResultCode ValidateCommandDownloadFolderOfTranscription(WorkItemProperties targetWorkItem, MainCommand command, ModuleType type)
        {
            //Transcription icon view folder
            if (targetWorkItem.DictationStatus == DictationStatus.ExameInProgress)
            {
                // While a transcription is in progress the player may only Cancel. The other
                // module may only take the work over or change validation settings.
                if (type == ModuleType.DSSPlayerModule)
                {
                    switch (command)
                    {
                        case MainCommand.Cancel:
                            return ResultCode.OK;
                    }
                }
                else
                {
                    switch (command)
                    {
                        case MainCommand.HandleOverWork:
                        case MainCommand.ChangingValidationSettings:
                            return ResultCode.OK;
                    }
                }
                return ResultCode.AllProcessError;
            }
            //Transcription icon Intray folder
            if (targetWorkItem.DictationStatus == DictationStatus.NotStarted)
            {
                // For NotStarted the player again may only Cancel. The other module may also
                // inspect the item with Browse, Waves, JobInfo and Memorandum, and may take it
                // over or change validation settings.
                if (type == ModuleType.DSSPlayerModule)
                {
                    switch (command)
                    {
                        case MainCommand.Cancel:
                            return ResultCode.OK;
                    }
                }
                else
                {
                    switch (command)
                    {
                        case MainCommand.Browse:
                        case MainCommand.Waves:
                        case MainCommand.JobInfo:
                        case MainCommand.Memorandum:
                        case MainCommand.Cancel:
                        case MainCommand.HandleOverWork:
                        case MainCommand.ChangingValidationSettings:
                            return ResultCode.OK;
                    }
                }
            }
            if (targetWorkItem.DictationStatus == DictationStatus.Done)
            {
                // A finished transcription allows most file commands in both branches; Resume is
                // player-only and Browse is allowed only in the other module.
                if (type == ModuleType.DSSPlayerModule)
                {
                    switch (command)
                    {
                        case MainCommand.FileOpen:
                        case MainCommand.Rename:
                        case MainCommand.Memorandum:
                        case MainCommand.JobInfo:
                        case MainCommand.Waves:
                        case MainCommand.Delete:
                        case MainCommand.Move:
                        case MainCommand.Resume:
                        case MainCommand.Cancel:
                        case MainCommand.HandleOverWork:
                            return ResultCode.OK;
                    }
                }
                else
                {
                    switch (command)
                    {
                        case MainCommand.Browse:
                        case MainCommand.FileOpen:
                        case MainCommand.Rename:
                        case MainCommand.Memorandum:
                        case MainCommand.JobInfo:
                        case MainCommand.Waves:
                        case MainCommand.Delete:
                        case MainCommand.Move:
                        case MainCommand.Cancel:
                        case MainCommand.HandleOverWork:
                            return ResultCode.OK;
                    }
                }
                return ResultCode.AllProcessError;
            }
            return ResultCode.AllProcessError;
        }

        /// <summary>
        /// ExameInProgress and InTray share one block, and both module branches allow the same two
        /// commands, Cancel and HandleOverWork.
        /// </summary>
        private static ResultCode ValidateCommandDownloadFolderOfVoiceRecognition(WorkItemProperties targetWorkItem, MainCommand command, ModuleType type)
        {
            //SpeechRecognition Intray folder
            if (targetWorkItem.DictationStatus == DictationStatus.ExameInProgress ||
                targetWorkItem.DictationStatus == DictationStatus.InTray)
            {
                if (type == ModuleType.DSSPlayerModule)
                {
                    switch (command)
                    {
                        case MainCommand.Cancel:
                        case MainCommand.HandleOverWork:
                            return ResultCode.OK;
                    }
                }
                else
                {
                    switch (command)
                    {
                        case MainCommand.Cancel:
                        case MainCommand.HandleOverWork:
                            return ResultCode.OK;
                    }
                }
                return ResultCode.AllProcessError;
            }
            //SpeechRecognition not started
            if (targetWorkItem.DictationStatus == DictationStatus.NotStarted)
            {
                // NotStarted: the non-player list is the player's list plus Waves and
                // ChangingValidationSettings.
                if (type == ModuleType.DSSPlayerModule)
                {
                    switch (command)
                    {
                        case MainCommand.Browse:
                        case MainCommand.Memorandum:
                        case MainCommand.JobInfo:
                        case MainCommand.Cancel:
                        case MainCommand.HandleOverWork:
                            return ResultCode.OK;
                    }
                }
                else
                {
                    switch (command)
                    {
                        case MainCommand.Browse:
                        case MainCommand.Waves:
                        case MainCommand.Memorandum:
                        case MainCommand.JobInfo:
                        case MainCommand.Cancel:
                        case MainCommand.HandleOverWork:
                        case MainCommand.ChangingValidationSettings:
                            return ResultCode.OK;
                    }
                }
                return ResultCode.AllProcessError;
            }
            //SpeechRecognition Done folder
            if (targetWorkItem.DictationStatus == DictationStatus.Done)
            {
                // Done: both lists allow Correction, Send and RelocateTypistProfile besides the
                // file commands. The player adds Resume and the other module adds
                // ChangingValidationSettings. A Done command outside its list, and any other
                // status, falls to the final AllProcessError.
                if (type == ModuleType.DSSPlayerModule)
                {
                    switch (command)
                    {
                        case MainCommand.FileOpen:
                        case MainCommand.Waves:
                        case MainCommand.Memorandum:
                        case MainCommand.JobInfo:
                        case MainCommand.Cancel:
                        case MainCommand.Rename:
                        case MainCommand.RelocateTypistProfile:
                        case MainCommand.Correction:
                        case MainCommand.Delete:
                        case MainCommand.Move:
                        case MainCommand.Send:
                        case MainCommand.Resume:
                        case MainCommand.HandleOverWork:
                            return ResultCode.OK;
                    }
                }
                else
                {
                    switch (command)
                    {
                        case MainCommand.FileOpen:
                        case MainCommand.Waves:
                        case MainCommand.Memorandum:
                        case MainCommand.JobInfo:
                        case MainCommand.Cancel:
                        case MainCommand.Rename:
                        case MainCommand.RelocateTypistProfile:
                        case MainCommand.Correction:
                        case MainCommand.Delete:
                        case MainCommand.Move:
                        case MainCommand.Send:
                        case MainCommand.HandleOverWork:
                        case MainCommand.ChangingValidationSettings:
                            return ResultCode.OK;
                    }
                }
            }
            return ResultCode.AllProcessError;
        }

        /// <summary>
        /// Sending items pass any command while Sent, Done, ExameInProgress or InTray; module and
        /// command are not read. In folders outside the listed types, the InTray and
        /// ExameInProgress cases also raise the unacceptable-status dialog.
        /// </summary>
        private static ResultCode ValidateCommandDownloadFolderOfSending(WorkItemProperties targetWorkItem, MainCommand command, ModuleType type)
        {
            //Network dictating folder
            if (targetWorkItem.DictationStatus == DictationStatus.Sent ||
                targetWorkItem.DictationStatus == DictationStatus.Done ||
                targetWorkItem.DictationStatus == DictationStatus.ExameInProgress ||
                targetWorkItem.DictationStatus == DictationStatus.InTray)
            {
                return ResultCode.OK;
            }
            return ResultCode.AllProcessError;
        }

        /// <summary>
        /// A DeleteProcess item passes any command only when Done. In folders outside the listed
        /// types, that case also raises the unacceptable-status dialog.
        /// </summary>
        private static ResultCode ValidateCommandDownloadFolderOfDelete(WorkItemProperties targetWorkItem, MainCommand command, ModuleType type)
        {
            //Network dictating folder
            if (targetWorkItem.DictationStatus == DictationStatus.Done)
            {
                return ResultCode.OK;
            }
            return ResultCode.AllProcessError;
        }

        /// <summary>
        /// When executing the command, whether to execute the command or not with a dialog is determined.
        /// </summary>
        internal static bool IsShowDialogOfUnacceptableStatus(WorkItemProperties targetWorkItem, FolderReference targetFolder, MainCommand command, ModuleType type)
        {
            // Returns true for states the tables accept but the user should confirm. A null item
            // never shows the dialog, and neither does any folder type that has its own table. A
            // TranscriptionistTray, a null folder or another folder type goes on to the process
            // checks.
            if (targetWorkItem == null) return false;
            if (targetFolder != null &&
                    (targetFolder.FolderType == FolderType.RecordingTray ||
                     targetFolder.FolderType == FolderType.DictationOutBox ||
                     targetFolder.FolderType == FolderType.DictationEmail ||
                     targetFolder.FolderType == FolderType.DictationFTP ||
                     targetFolder.FolderType == FolderType.DocumentOutBox ||
                     targetFolder.FolderType == FolderType.DocumentEMail ||
                     targetFolder.FolderType == FolderType.DocumentFTP ||
                     targetFolder.FolderType == FolderType.SentItem ||
                     targetFolder.FolderType == FolderType.Forwarded ||
                     targetFolder.FolderType == FolderType.Backup ||
                     targetFolder.FolderType == FolderType.Backup ||
                     targetFolder.FolderType == FolderType.Finished ||
                     targetFolder.FolderType == FolderType.RecycleBox))
            {
                return false;
            }

            //Dialog display whether the status is not correct or not
            if (targetWorkItem.DictationProcess == DictationProcess.Recording)
            {
                // A Recoreded recording asks for confirmation on every command in every module.
                // Midway and SendingIntray ask on every command outside the player module, but in
                // the player module only on Browse and Send.
                if (targetWorkItem.DictationStatus == DictationStatus.Recoreded)
                {
                    return true;
                }
                if (targetWorkItem.DictationStatus == DictationStatus.Midway ||
                    targetWorkItem.DictationStatus == DictationStatus.SendingIntray)
                {
                    if (type == ModuleType.DSSPlayerModule)
                    {
                        switch (command)
                        {
                            case MainCommand.Browse:
                            case MainCommand.Send:
                                return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            // Sending items in InTray or ExameInProgress ask on any command, and so do
            // DeleteProcess items that are Done. These match states the download-folder tables
            // accept for any command.
            if (targetWorkItem.DictationProcess == DictationProcess.Sending)
            {
                if (targetWorkItem.DictationStatus == DictationStatus.InTray || targetWorkItem.DictationStatus == DictationStatus.ExameInProgress)
                {
                    return true;
                }
            }
            if (targetWorkItem.DictationProcess == DictationProcess.DeleteProcess)
            {
                if (targetWorkItem.DictationStatus == DictationStatus.Done)
                {
                    return true;
                }
            }

            // Transcription and voice recognition items never raise this dialog; their other-user
            // warning comes from IsShowDialogOfOthersTranscription.
            return false;
        }

        /// <summary>
        /// Whether some job is being edited or verified
        /// </summary>
        internal static bool IsShowDialogOfOthersTranscription(WorkItemProperties targetWorkItem, FolderReference targetFolder, MainCommand command, ModuleType type)
        {
            // Returns true when the item belongs to another typist and the command would touch
            // that user's transcription or recognition work.
            if (targetWorkItem == null) return false;
            // A TypistID equal to this session's Windows user name marks the item as the user's
            // own, so no warning is shown. The == comparison is ordinal and case-sensitive.
            if (targetWorkItem.TypistID == Environment.UserName) return false;
            if (targetFolder != null &&
                    (targetFolder.FolderType == FolderType.RecordingTray ||
                     targetFolder.FolderType == FolderType.DictationOutBox ||
                     targetFolder.FolderType == FolderType.DictationEmail ||
                     targetFolder.FolderType == FolderType.DictationFTP ||
                     targetFolder.FolderType == FolderType.DocumentOutBox ||
                     targetFolder.FolderType == FolderType.DocumentEMail ||
                     targetFolder.FolderType == FolderType.DocumentFTP ||
                     targetFolder.FolderType == FolderType.SentItem ||
                     targetFolder.FolderType == FolderType.Forwarded ||
                     targetFolder.FolderType == FolderType.Backup ||
                     targetFolder.FolderType == FolderType.Backup ||
                     targetFolder.FolderType == FolderType.Finished ||
                     targetFolder.FolderType == FolderType.RecycleBox))
            {
                return false;
            }

            //Dialog display whether the status is not correct or not
            if (targetWorkItem.DictationProcess == DictationProcess.TranscriptionProcess)
            {
                // For the transcription process only the transcription module warns.
                // HandleOverWork warns in every listed status, and NotStarted also warns on Browse
                // and ChangingValidationSettings.
                if (targetWorkItem.DictationStatus == DictationStatus.ExameInProgress)
                {
                    // The module is matched by name here. A module type that is neither player nor
                    // transcription gets no warning, while the validation tables put such a type
                    // in their else branch.
                    if (type == ModuleType.TranscriptionModule)
                    {
                        switch (command)
                        {
                            case MainCommand.HandleOverWork:
                                return true;
                        }
                    }
                }
                else if (targetWorkItem.DictationStatus == DictationStatus.NotStarted)
                {
                    if (type == ModuleType.TranscriptionModule)
                    {
                        switch (command)
                        {
                            case MainCommand.Browse:
                            case MainCommand.HandleOverWork:
                            case MainCommand.ChangingValidationSettings:
                                return true;
                        }
                    }
                }
                else if (targetWorkItem.DictationStatus == DictationStatus.Done)
                {
                    if (type == ModuleType.TranscriptionModule)
                    {
                        switch (command)
                        {
                            case MainCommand.HandleOverWork:
                                return true;
                        }
                    }
                }
            }
            else if (targetWorkItem.DictationProcess == DictationProcess.VoiceRecognition)
            {
                // For voice recognition in progress or in the tray, HandleOverWork warns in either
                // module branch, and nothing else does.
                if (targetWorkItem.DictationStatus == DictationStatus.ExameInProgress || targetWorkItem.DictationStatus == DictationStatus.InTray)
                {
                    if (type == ModuleType.DSSPlayerModule)
                    {
                        switch (command)
                        {
                            case MainCommand.HandleOverWork:
                                return true;
                        }
                    }
                    else
                    {
                        switch (command)
                        {
                            case MainCommand.HandleOverWork:
                                return true;
                        }
                    }
                }
                else if (targetWorkItem.DictationStatus == DictationStatus.NotStarted)
                {
                    // NotStarted: HandleOverWork warns in both branches. Browse and
                    // ChangingValidationSettings warn only outside the player module.
                    if (type == ModuleType.DSSPlayerModule)
                    {
                        switch (command)
                        {
                            case MainCommand.HandleOverWork:
                                return true;
                        }
                    }
                    else
                    {
                        switch (command)
                        {
                            case MainCommand.Browse:
                            case MainCommand.HandleOverWork:
                            case MainCommand.ChangingValidationSettings:
                                return true;
                        }
                    }
                }
                else if (targetWorkItem.DictationStatus == DictationStatus.Done)
                {
                    // A finished recognition warns only on HandleOverWork, and only in the
                    // transcription module.
                    if (type == ModuleType.TranscriptionModule)
                    {
                        switch (command)
                        {
                            case MainCommand.HandleOverWork:
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false as soon as the user declines or the action is refused; true means the
        /// caller may go on. A null reference returns false without a dialog. Both dialog
        /// predicates are evaluated as for ChangingValidationSettings whatever command was passed,
        /// while the refusal step below reads the real command.
        /// </summary>
        internal static bool StatusCheck(DictationReference targetDictationRef, FolderReference targetFolderReference, MainCommand command, ModuleType type)
        {
            if (targetDictationRef == null) return false;
            //Open confirmation dialog
            if (IsShowDialogOfUnacceptableStatus(targetDictationRef, targetFolderReference, MainCommand.ChangingValidationSettings, type))
            {
                // The message is formatted with the file name and the status enum's name, then a
                // question is appended on a new line. OK continues and Cancel stops.
                String normalMsg = GUIResourceLib.Glossary.GetString(UnacceptableStatusMessageId);
                String normalMsg1 = string.Format(normalMsg, targetDictationRef.FileName, targetDictationRef.DictationStatus);

                StringBuilder sb1 = new StringBuilder();

                sb1.Append(normalMsg1);
                sb1.Append("\n");
                sb1.Append(GUIResourceLib.Glossary.GetString(ContinueQuestionMessageId));

                if (MessageBox.Show(sb1.ToString(), GUIResourceLib.Glossary.GetString(WarningCaptionId), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                {
                    return false;
                }
            }


            // The typist check runs after the unacceptable-status dialog. The user's own items can
            // still be asked about there, but they skip the other-user refusal and warning below.
            if (targetDictationRef.TypistID == Environment.UserName)
            {
                return true;
            }

            // Changing validation settings on a transcription that another typist is working on is
            // refused outright. A single OK message names the file and that typist.
            if (type == ModuleType.TranscriptionModule && targetDictationRef.DictationProcess == DictationProcess.TranscriptionProcess && targetDictationRef.DictationStatus == DictationStatus.ExameInProgress)
            {
                switch (command)
                {
                    case MainCommand.ChangingValidationSettings:
                        String validationMsg = GUIResourceLib.Glossary.GetString(ValidationByOtherUserMessageId);
                        String validationMsg1 = string.Format(validationMsg, targetDictationRef.FileName.ToString(), targetDictationRef.TypistID);
                        MessageBox.Show(validationMsg1, GUIResourceLib.Glossary.GetString(WarningCaptionId), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                }
            }

            //Open Confirm dialog
            if (IsShowDialogOfOthersTranscription(targetDictationRef, targetFolderReference, MainCommand.ChangingValidationSettings, type))
            {
                // Yes continues and No stops; no other button is offered.
                String normalMsg = GUIResourceLib.Glossary.GetString(OthersTranscriptionMessageId);
                String normalMsg1 = string.Format(normalMsg, targetDictationRef.FileName, targetDictationRef.TypistID);

                if (MessageBox.Show(normalMsg1, GUIResourceLib.Glossary.GetString(WarningCaptionId), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false only when the dictation has an author whose host name and user name both
        /// equal this machine and session user. A null dictation, a null author or any mismatch
        /// returns true; for example, an author on the same machine under another user name still
        /// returns true.
        /// </summary>
        internal static bool IsShowDialogOfOthreDictation(DictationReference targetDictation)
        {
            bool rc = true;
            if (targetDictation != null && targetDictation.Author != null &&
                targetDictation.Author.HostName == Environment.MachineName &&
                targetDictation.Author.UserName == Environment.UserName)
            {
                rc = false;
            }
            return rc;
        }
    }
}
