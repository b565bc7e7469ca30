/*
 * Decides which player commands may run now, based on the open mode, the player state, the device
 * counts and the edit positions in progress. It also drives the opening and release of the audio
 * controls behind a dictation. Each IsExecute method is a read-only check that returns false at
 * the first failing condition, and several share helpers such as IsExecuteMovePosition,
 * IsExecuteRec and IsInstructionCommentPlay. Opening runs OpenProcess, which gets controls through
 * OpenPlayControl and, when synchronous, finishes in OpenEndProcess; that step pushes the stored
 * speaker, microphone and sound settings onto the controls and moves the state from Loading to
 * Stop. ReleaseControl frees the COM controls either at once or deferred, and
 * PlayStateChangedProcess updates the LEDs and the temporary speaker after a state change.
 */
namespace DSS.PlayerLib {
    using ResultCode = DSS.FileOperationLib.ResultCode;
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Threading;
    using System.Reflection;
    using Microsoft.Win32;
    using DSS.UtilityLib;
    using DSS.DssFormat;
    using DSS.DeviceOperation;
    using DSS.FileOperationLib;
    using DSS.DictationLib;
    using DSS.WorkflowLib;

    public sealed partial class Player : IDisposable {
        #region constant

        public const int MaxVolume = 100;

        public const double MinSpeedControlValue = 0.5;

        public const double MaxSpeedControlValue = 2.0;

        /// <summary>
        /// Passed as the range argument, together with toneControlValue, to SetToneControlValue on
        /// both the main and the instruction controls.
        /// </summary>
        public const int MaxToneRange = 100;

        public const int MinVcvaLevel = 0;

        public const int MaxVcvaLevel = 9;

        public const int MaxAutoBackSpace = 10000;

        /// <summary>
        /// IsExecuteRec refuses recording once Duration reaches this value, so it is compared in
        /// the same units as Duration.
        /// </summary>
        public const int MaxRecordingTime = 359999000;

        internal const int MaxHistory = 10;

        internal const int IndexMarkInterval = 1050;

        internal const int IndexMarkRemoveThreshold = 200;

        internal const int IndexMarkActiveThreshold = 250;

        internal const int VerbalCommentRemoveThreshold = 100;

        internal const int VerbalCommentActiveThreshold = 250;

        internal const int OpenWaitTime = 3000;

        internal const long DelayOpenThreshold = 7000000;

        internal const string NewRecordFileName = "NewFile";
        #endregion

        #region variable

        private bool disposed;

        private IAudioProcManager objAudioProcMgr;

        /// <summary>
        /// Control for the main voice. OpenProcess sets it, and ReleaseControl releases it or hands
        /// it to deferred release.
        /// </summary>
        private IPlayControl objMainPlayControl;

        /// <summary>
        /// Control for the instruction comment. OpenEndProcess keeps it only if it reached the
        /// opened state; otherwise it releases it and sets it to null.
        /// </summary>
        private IPlayControl objInstructionPlayControl;

        /// <summary>
        /// The control that commands act on. OpenProcess points it at the main control, the undo
        /// and redo checks cast it to IRecControl, and ReleaseControl clears it first.
        /// </summary>
        private IPlayControl objCurrentPlayControl;

        /// <summary>
        /// Holds the record control only for the length of an OpenPlayControl call in a non-Play
        /// mode. It is set back to null before that method returns, on success and on failure.
        /// </summary>
        private IRecControl objProcessRecControl;


        private PlayerNotification objPlayerNotification;

        private AudioProcNotification objApNotification;


        private bool enableVcva;

        private int vcvaLevel;

        private bool loopMovePosition;

        private int autoBackSpace;

        private string speakerName;

        private bool speakerMute;

        private string microphoneName;

        private bool speakerSync;


        private int toneControlValue;

        private NCParam noiseCancelerValue;

        private CSParam channelSeparaterValue;

        private bool insertRecording;


        /// <summary>
        /// None means no dictation is open. Play opens play-only controls and every other mode
        /// opens record controls, but only Edit and EditDirect pass the recording and editing
        /// checks.
        /// </summary>
        private OpenMode openMode;

        /// <summary>
        /// Checked by almost every IsExecute method. OpenEndProcess runs only in Loading and leaves
        /// Stop, NotOpen or Encrypted.
        /// </summary>
        private PlayerState playerState;

        /// <summary>
        /// Position that OpenEndProcess restores once the main control has opened, clamped to the
        /// new duration.
        /// </summary>
        private int tempPotision;
        private int tempDuration;


        private bool verbalCommentOnlyRecording;

        /// <summary>
        /// Zero refuses play, cue and review; fewer than two refuses switching speakers.
        /// </summary>
        private int speakerDeviceCount;

        /// <summary>
        /// Zero refuses recording; fewer than two refuses switching microphones.
        /// </summary>
        private int microphoneDeviceCount;

        private AudioRecSense recSens;


        /// <summary>
        /// Filled in OpenEndProcess from the opened control's AUDIOFORMAT through
        /// AudioFormatTable.FormatToId.
        /// </summary>
        private OptionManagement.AudioFormat audioFormat;



        
        /// <summary>
        /// Copied from the FileType member of the same AUDIOFORMAT in OpenEndProcess.
        /// </summary>
        private FileType fileType;


        /// <summary>
        /// When set and locked, both adding and removing index marks are refused.
        /// </summary>
        private DictationReference objOpenDictation;


        private string pcSpeaker;


        private string backupStandardSpeaker; 


        /// <summary>
        /// Cached answer of IsEnableMicrophoneSensitive for the device named in
        /// checkSensitiveMicrophone.
        /// </summary>
        private bool isEnableMicrophoneSensitive;

        /// <summary>
        /// Microphone name the cached sensitivity answer belongs to; null forces a fresh query.
        /// </summary>
        private string checkSensitiveMicrophone;

        private Container components;

        private System.Windows.Forms.Timer timerPlay;

        private System.Windows.Forms.Timer timerOpen;

        private Control invokeControl;

        private EventHandler h;

        private NumericValueEventHandler i;

        private NumericValueEventHandler j;

        private NumericValueEventHandler k;

        private NumericValueEventHandler l;

        private UpdateVolumeEventHandler n;

        private UpdateVolumeEventHandler o;

        private UpdateLevelEventHandler p;

        private UpdateStateEventHandler q;

        private EventHandler r;

        private EventHandler s;

        private EventHandler t;

        private EventHandler u;

        private bool bMutexError;

        private int nPositionAtMutexE;

        private DictationReference mutexEDictation;
        #endregion

        /// <summary>
        /// Opening another dictation is refused only while a dictation is open and recording; every
        /// other state allows it.
        /// </summary>
        public bool IsExecuteOpenDictation() {
            bool ret = false;

            if((openMode != OpenMode.None)&&(playerState == PlayerState.Rec)) {
                return ret;
            }

            ret = true;
            return ret;
        }

        /// <summary>
        /// A new dictation needs, on an open dictation, no recording and no partial erase in
        /// progress.
        /// </summary>
        public bool IsExecuteNewDictation() {
            bool ret = false;

            if (openMode != OpenMode.None) {
                if (playerState == PlayerState.Rec) {
                    return ret;
                }

                if (IsStartPartialErase) {
                    return ret;
                }
            }

            // These three format values refuse a new dictation even when nothing is open, because
            // this test runs regardless of openMode.
            if ((newRecordingAudioFormat == default(OptionManagement.AudioFormat))
                || (newRecordingAudioFormat == OptionManagement.AudioFormat.AF_WAV)
                || (newRecordingAudioFormat == OptionManagement.AudioFormat.AF_DS2QP8)) {
                return ret;
            }

            ret = true;
            return ret;
        }

        /// <summary>
        /// Saving is allowed only in Edit mode (EditDirect is refused), with no partial erase
        /// started, while stopped, and with a main voice longer than zero.
        /// </summary>
        public bool IsExecuteSaveDictation() {
            bool ret = false;

            if (openMode != OpenMode.Edit) {
                return ret;
            }

            if (IsStartPartialErase) {
                return ret;
            }

            uint duration = 0;

            // If there is no main control or GetDuration throws, duration stays 0, so the check
            // below returns false.
            try {
                if (objMainPlayControl != null) {
                    objMainPlayControl.GetDuration(out duration);
                }
            } catch (System.Exception e) {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
            }

            if ((duration == 0) || (playerState != PlayerState.Stop)) {
                return ret;
            }

            ret = true;
            return ret;
        }

        /// <summary>
        /// Offered only for an open dictation whose state is Encrypted, which OpenProcess or
        /// OpenEndProcess set when the file opened as encrypted.
        /// </summary>
        public bool IsExecuteDecrypt() {
            bool ret = false;

            if ((openMode == OpenMode.None) || (playerState != PlayerState.Encrypted)) {
                return ret;
            }

            ret = true;
            return ret;
        }

        /// <summary>
        /// Play needs an open, decrypted dictation that is not recording, at least one speaker, and
        /// a non-zero Duration.
        /// </summary>
        public bool IsExecutePlay() {
            bool ret = false;

            if ((openMode == OpenMode.None)
                || (playerState == PlayerState.NotOpen)
                || (playerState == PlayerState.Encrypted)
                || (playerState == PlayerState.Rec)) {
                return ret;
            }

            if (speakerDeviceCount <= 0) {
                return ret;
            }

            if (Duration <= 0) {
                return ret;
            }

            ret = true;
            return ret;
        }

        /// <summary>
        /// Recording needs an edit mode, a format that supports it, room under MaxRecordingTime, an
        /// opened and unencrypted file that is not already recording, no partial erase pending, and
        /// at least one microphone.
        /// </summary>
        public bool IsExecuteRec() {
            bool ret = false;

            if ((openMode != OpenMode.Edit) && (openMode != OpenMode.EditDirect)) {
                return ret;
            }

            if (IsSupportRecording == false) {
                return ret;
            }

            if (Duration >= MaxRecordingTime) {
                return ret;
            }

            if ((playerState == PlayerState.NotOpen)
                || (playerState == PlayerState.Encrypted)
                || (playerState == PlayerState.Rec)) {
                return ret;
            }

            // A non-negative erasePosition marks a partial erase that has started and not ended;
            // the start and end erase checks use the same test.
            if (erasePosition >= 0) {
                return ret;
            }

            if (microphoneDeviceCount <= 0) {
                return ret;
            }

            ret = true;
            return ret;
        } //IsExecuteRec

        /// <summary>
        /// Stop is allowed in every state of an open, decrypted dictation, including Rec and
        /// Loading.
        /// </summary>
        public bool IsExecuteStop() {
            bool ret = false;

            if ((openMode == OpenMode.None) || (playerState == PlayerState.NotOpen) || (playerState == PlayerState.Encrypted)) {
                return ret;
            }

            ret = true;
            return ret;
        } //IsExecuteStop

        /// <summary>
        /// Pause is offered only while playing, not during fast forward, rewind or recording.
        /// </summary>
        public bool IsExecutePause() {            
            bool ret = false;

            if ((openMode != OpenMode.None) && (playerState == PlayerState.Play)) {
                ret = true;
            }

            return ret;
        } //IsExecutePause
        
        /// <summary>
        /// Passes Auto, which falls to the default case and needs no speaker.
        /// </summary>
        public bool IsExecuteFastForward() {
            return (IsExecuteFastForward(FastForwardAction.Auto));
        }

        public bool IsExecuteFastForward(FastForwardAction action) {
            bool ret = false;

            if ((openMode == OpenMode.None)
                || (playerState == PlayerState.NotOpen)
                || (playerState == PlayerState.Encrypted)
                || (playerState == PlayerState.Rec)) {
                return ret;
            }

            // Only Cue also needs a speaker device; any other action is allowed once the state
            // checks pass.
            switch (action) {
                case FastForwardAction.Cue:
                    if (speakerDeviceCount <= 0) {
                        return ret;
                    }

                    ret = true;
                    break;

                default:
                    ret = true;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Passes Auto, which falls to the default case and needs no speaker.
        /// </summary>
        public bool IsExecuteRewind() {
            return (IsExecuteRewind(RewindAction.Auto));
        }

        public bool IsExecuteRewind(RewindAction action) {
            bool ret = false;

            if ((openMode == OpenMode.None)
                || (playerState == PlayerState.NotOpen)
                || (playerState == PlayerState.Encrypted)
                || (playerState == PlayerState.Rec)) {
                return ret;
            }

            // Only Review also needs a speaker device; any other action is allowed once the state
            // checks pass.
            switch (action) {
                case RewindAction.Review:
                    if (speakerDeviceCount <= 0) {
                        return ret;
                    }

                    ret = true;
                    break;

                default:
                    ret = true;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Unlike recording, Loading also refuses here, and an empty dictation (Duration 0) has
        /// nothing to erase.
        /// </summary>
        public bool IsExecuteStartPartialErase() {
            bool ret = false;

            if ((openMode != OpenMode.Edit) && (openMode != OpenMode.EditDirect)) {
                return ret;
            }

            if (Duration <= 0) {
                return ret;
            }

            if ((playerState == PlayerState.NotOpen)
                || (playerState == PlayerState.Loading)
                || (playerState == PlayerState.Encrypted)
                || (playerState == PlayerState.Rec)) {
                return ret;
            }

            if (erasePosition >= 0) {
                return ret;
            }

            ret = true;
            return ret;
        } //IsExecuteStartPartialErase

        /// <summary>
        /// Ending an erase needs only an edit mode, no recording, and an erase that has started;
        /// duration and devices are not checked.
        /// </summary>
        public bool IsExecuteEndPartialErase() {
            bool ret = false;

            if (playerState == PlayerState.Rec) {
                return ret;
            }

            if ((openMode != OpenMode.Edit) && (openMode != OpenMode.EditDirect)) {
                return ret;
            }

            if (erasePosition < 0) {
                return ret;
            }

            ret = true;
            return ret;
        } //IsExecuteEndPartialErase

        /// <summary>
        /// The main voice must be selected, an edit mode open, no partial erase started and no
        /// verbal comment in progress. The capacity must also allow one more comment.
        /// </summary>
        public bool IsExecuteStartVerbalComment() {
            bool ret = false;

            if (IsInstructionCommentPlay() == true) {
                return ret;
            }

            if ((openMode != OpenMode.Edit) && (openMode != OpenMode.EditDirect)) {
                return ret;
            }

            if (IsStartPartialErase) {
                return ret;
            }

            if (verbalCommentPosition >= 0) {
                return ret;
            }
            
            // Outside recording, the full IsExecuteRec check must pass as well; during recording
            // it is skipped.
            if (playerState != PlayerState.Rec) {
                if (IsExecuteRec() == false) {
                    return ret;
                }
            }

            ret = true;

            // During recording the count comes from recordingInfo.CurrentVerbalComments. Otherwise
            // it is VerbalComments.Length, plus one when Position lies inside an existing comment
            // in mainHistory.
            if (playerState == PlayerState.Rec) {
                if (recordingInfo.CurrentVerbalComments.Count >= VerbalCommentCapacity) {
                    ret = false;
                }
            } else {
                int duration = VerbalComments.Length;

                if (duration >= VerbalCommentCapacity) {
                    ret = false;
                } else {
                    int position = Position;
                    DssVerbalComment[] vcs = mainHistory.VerbalComment.ItemArray;

                    // Example with a capacity of 5: 4 comments exist and Position is inside one,
                    // so duration becomes 5, which is not below 5, and the command is refused.
                    // With 3 comments it becomes 4 and is allowed. Only the first comment covering
                    // Position is counted.
                    for (int i = 0; i < vcs.Length; i++) {
                        if ((position >= vcs[i].StartTime) && (position <= vcs[i].EndTime)) {
                            duration += 1;

                            if (duration < VerbalCommentCapacity) {
                                break;
                            }

                            ret = false;
                            break;
                        }
                    }
                }
            }

            return ret;
        } //IsExecuteStartVerbalComment

        /// <summary>
        /// Ending a verbal comment needs the main voice selected, an edit mode, recording in
        /// progress, and a comment already started.
        /// </summary>
        public bool IsExecuteEndVerbalComment() {
            bool ret = false;

            if (IsInstructionCommentPlay() == true) {
                return ret;
            }

            if ((openMode != OpenMode.Edit) && (openMode != OpenMode.EditDirect)) {
                return ret;
            }

            if (playerState != PlayerState.Rec) {
                return ret;
            }

            // A non-negative verbalCommentPosition marks a verbal comment in progress, the same
            // test the start check uses.
            if (verbalCommentPosition < 0) {
                return ret;
            }

            ret = true;
            return ret;
        } //IsExecuteEndVerbalComment

        /// <summary>
        /// Loading is allowed here, unlike most commands. NotOpen, Encrypted, Rec and any state not
        /// listed refuse.
        /// </summary>
        public bool IsExecuteMovePosition() {
            bool ret = false;

            if (openMode == OpenMode.None) {
                return ret;
            }
            
            switch (playerState) {
                case PlayerState.Loading:
                case PlayerState.Stop:
                case PlayerState.Play:
                case PlayerState.Pause:
                case PlayerState.FF:
                case PlayerState.CUE:
                case PlayerState.REW:
                case PlayerState.REV:
                    ret = true;
                    break;
            }

            return ret;
        } //IsExecuteMovePosition

        /// <summary>
        /// Shared by the next and previous index-mark checks. It needs a movable state, the main
        /// voice selected rather than the instruction comment, and at least one index mark in
        /// mainHistory.
        /// </summary>
        bool IsExecuteMoveIndexMark() {
            bool ret = false;
            if (IsExecuteMovePosition() == false) {
                return ret;
            }

            if (IsInstructionCommentPlay()) {
                return ret;
            }

            if (mainHistory.IndexMark.Count <= 0) {
                return ret;
            }

            ret = true;
                        
            return ret;
        } //IsExecuteMoveIndexMark

        /// <summary>
        /// Asks GetNextIndexMark for a target, honouring loopMovePosition, and uses only its result
        /// code; the found position is discarded.
        /// </summary>
        public bool IsExecuteMoveNextIndexMark() {
            bool ret = false;

            if (IsExecuteMoveIndexMark() == false) {
                return ret;
            }

            int position;

            if (GetNextIndexMark(out position, loopMovePosition) != ResultCode.NO_ERROR) {
                return ret;
            }

            ret = true;
            return ret;
        } //IsExecuteMoveNextIndexMark

        /// <summary>
        /// Same as the next-mark check but through GetPreviousIndexMark, so without looping it
        /// fails when no mark lies before the current position.
        /// </summary>
        public bool IsExecuteMovePreviousIndexMark() {
            bool ret = false;

            if (IsExecuteMoveIndexMark() == false) {
                return ret;
            }

            int position;

            if (GetPreviousIndexMark(out position, loopMovePosition) != ResultCode.NO_ERROR) {
                return ret;
            }
            
            ret = true;
            return ret;
        } //IsExecuteMovePreviousIndexMark

        /// <summary>
        /// Shared by the next and previous verbal-comment checks. It mirrors IsExecuteMoveIndexMark
        /// but counts mainHistory.VerbalComment.
        /// </summary>
        bool IsExecuteMoveVerbalComment() {
            bool ret = false;
            if (IsExecuteMovePosition() == false) {
                return ret;
            }

            if (IsInstructionCommentPlay()) {
                return ret;
            }

            if (mainHistory.VerbalComment.Count <= 0) {
                return ret;
            }

            ret = true;
            
            return ret;
        } //IsExecuteMoveVerbalComment

        /// <summary>
        /// Uses only the result code of GetNextVerbalComment; the found position is discarded.
        /// </summary>
        public bool IsExecuteMoveNextVerbalComment() {
            bool ret = false;

            if (IsExecuteMoveVerbalComment() == false) {
                return ret;
            }

            int position;

            if (GetNextVerbalComment(out position, loopMovePosition) != ResultCode.NO_ERROR) {
                return ret;
            }

            ret = true;
            return ret;
        } //IsExecuteMoveNextVerbalComment

        /// <summary>
        /// Uses only the result code of GetPreviousVerbalComment; the found position is discarded.
        /// </summary>
        public bool IsExecuteMovePreviousVerbalComment() {
            bool ret = false;

            if (IsExecuteMoveVerbalComment() == false) {
                return ret;
            }

            int position;

            if (GetPreviousVerbalComment(out position, loopMovePosition) != ResultCode.NO_ERROR) {
                return ret;
            }

            ret = true;
            return ret;
        } //IsExecuteMovePreviousVerbalComment

        /// <summary>
        /// Undo needs an edit mode, a stopped player and no partial erase. It also needs an undo
        /// entry in the history of the selected voice (icHistory for the instruction comment,
        /// mainHistory otherwise), and finally the control's own CanUndo.
        /// </summary>
        public bool IsExecuteUndo() {
            bool ret = false;

            if ((openMode != OpenMode.Edit) && (openMode != OpenMode.EditDirect)) {
                return ret;
            }

            if (playerState != PlayerState.Stop) {
                return ret;
            }
            
            if (IsStartPartialErase == true) {
                return ret;
            }
            
            bool isInsCmtPlay = IsInstructionCommentPlay();

            if (isInsCmtPlay == true) {
                if (icHistory.UndoEntry <= 0) {
                    return ret;
                }
            } else {
                if (mainHistory.UndoEntry <= 0) {
                    return ret;
                }
            }

            try {
                // Only edit modes reach here, and there the controls were opened as record
                // controls. A null control gives false, and a failing cast or call is logged and
                // gives false.
                IRecControl v = (IRecControl)objCurrentPlayControl;

                if (v == null) {
                    return ret;
                }

                ret = v.CanUndo();
            } catch (System.Exception e) {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
            }

            return ret;
        } //IsExecuteUndo

        /// <summary>
        /// Mirrors IsExecuteUndo using RedoEntry and CanRedo.
        /// </summary>
        public bool IsExecuteRedo() {
            bool ret = false;

            if ((openMode != OpenMode.Edit) && (openMode != OpenMode.EditDirect)) {
                return ret;
            }

            if (playerState != PlayerState.Stop) {
                return ret;
            }
            
            if (IsStartPartialErase == true) {
                return ret;
            }

            bool isInsCmtPlay = IsInstructionCommentPlay();

            if (isInsCmtPlay == true) {
                if (icHistory.RedoEntry <= 0) {
                    return ret;
                }
            } else {
                if (mainHistory.RedoEntry <= 0) {
                    return ret;
                }
            }

            try {
                // A null control gives false, and a failing cast or call is logged and gives
                // false.
                IRecControl v = (IRecControl)objCurrentPlayControl;

                if (v == null) {
                    return ret;
                }

                ret = v.CanRedo();
            } catch (System.Exception e) {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
            }

            return ret;
        } //IsExecuteRedo

        /// <summary>
        /// Adding a mark is allowed in any open mode, but never while the instruction comment is
        /// selected or the dictation is locked.
        /// </summary>
        public bool IsExecuteAddIndexMark() {
            bool ret = false;

            if (openMode == OpenMode.None) {
                return ret;
            }

            if (IsInstructionCommentPlay() == true) {
                return ret;
            }

            if (objOpenDictation != null) {
                if (objOpenDictation.IsLocked) {
                    return ret;
                }
            }

            if ((playerState == PlayerState.NotOpen) || (playerState == PlayerState.Encrypted)) {
                return ret;
            }

            // While recording, marks can be added before any audio exists; otherwise the dictation
            // must have a duration.
            if ((playerState != PlayerState.Rec) && (Duration <= 0)) {
                return ret;
            }
            
            ret = true;

            // During recording, a verbal comment in progress blocks marks and the count comes from
            // recordingInfo.CurrentIndexMarks. Outside recording, mainHistory.IndexMark is
            // counted. Example with a capacity of 10: ten marks already present refuse an
            // eleventh.
            if ((playerState == PlayerState.Rec) && (verbalCommentPosition >= 0)) {
                ret = false;
            } else if ((playerState == PlayerState.Rec) && (recordingInfo.CurrentIndexMarks.Count >= IndexMarkCapacity)) {
                ret = false;
            } else if ((playerState != PlayerState.Rec) && (mainHistory.IndexMark.Count >= IndexMarkCapacity)) {
                ret = false;
            }

            return ret;
        } //IsExecuteAddIndexMark

        /// <summary>
        /// Removing needs the same mode, lock and voice conditions as adding. It is refused while
        /// recording and needs at least one mark in mainHistory.
        /// </summary>
        public bool IsExecuteRemoveIndexMark() {
            bool ret = false;

            if (openMode == OpenMode.None) {
                return ret;
            }
            
            if (IsInstructionCommentPlay() == true) {
                return ret;
            }

            if (objOpenDictation != null) {
                if (objOpenDictation.IsLocked) {
                    return ret;
                }
            }

            if ((playerState == PlayerState.NotOpen)
                || (playerState == PlayerState.Encrypted)
                || (playerState == PlayerState.Rec)) {
                return ret;
            }

            if (mainHistory.IndexMark.Count <= 0) {
                return ret;
            }

            ret = true;
            return ret;
        } //IsExecuteRemoveIndexMark

        /// <summary>
        /// Switching between the main voice and the instruction comment.
        /// </summary>
        public bool IsExecuteChangeInstructionCommentPlay() {
            bool ret = false;
            // In Prepare mode a comment file is always required, and the switch is allowed only
            // when stopped or encrypted.
            if (openMode == OpenMode.Prepare) {
                if ((commentFile != null) && (playerState == PlayerState.Stop)) {
                    ret = true;
                } else if (playerState == PlayerState.Encrypted) {
                    if (commentFile != null) {
                        ret = true;
                    }
                }

                return ret;
            }

            // In these states only the Encrypted case with a comment file allows the switch.
            if ((playerState == PlayerState.NotOpen)
                || (playerState == PlayerState.Loading)
                || (playerState == PlayerState.Encrypted)
                || (playerState == PlayerState.Rec)) {
                if (playerState == PlayerState.Encrypted) {
                    if (commentFile != null) {
                        ret = true;
                    }
                }

                return ret;
            }

            if (IsStartPartialErase) {
                return ret;
            }

            // In Play mode the instruction control must have opened; in the other modes the switch
            // is allowed without it.
            if ((openMode == OpenMode.Play) && (objInstructionPlayControl == null)) {
                return ret;
            }

            ret = true;
            return ret;
        } //IsExecuteChangeInstructionCommentPlay

        /// <summary>
        /// Deleting needs an edit mode, a loaded and unencrypted dictation that is not recording,
        /// no partial erase, and an existing instruction comment.
        /// </summary>
        public bool IsExecuteDeleteInstructionComment() {
            bool ret = false;

            if ((openMode != OpenMode.Edit) && (openMode != OpenMode.EditDirect)) {
                return ret;
            }

            if ((playerState == PlayerState.NotOpen)
                || (playerState == PlayerState.Loading)
                || (playerState == PlayerState.Encrypted)
                || (playerState == PlayerState.Rec)) {
                return ret;
            }

            if (IsStartPartialErase) {
                return ret;
            }

            if (HasInstructionComment() == false) {
                return ret;
            }

            ret = true;
            return ret;
        } //IsExecuteDeleteInstructionComment

        /// <summary>
        /// Setting a device is allowed when nothing is open, or while stopped.
        /// </summary>
        public bool IsExecuteSetSpeakerDevice() {
            bool ret = false;

            if ((openMode == OpenMode.None) || (playerState == PlayerState.Stop)) {
                ret = true;
            }

            return ret;
        }

        public bool IsExecuteSetMicrophoneDevice() {
            bool ret = false;

            if ((openMode == OpenMode.None) || (playerState == PlayerState.Stop)) {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Changing the speaker needs at least two speakers, and on an open dictation a stopped
        /// player.
        /// </summary>
        public bool IsExecuteChangeSpeakerDevice() {
            bool ret = false;

            if ((speakerDeviceCount < 2)) {
                return ret;
            }

            if ((openMode != OpenMode.None) && (playerState != PlayerState.Stop)) {
                return ret;
            }

            ret = true;
            return ret;
        }

        /// <summary>
        /// Changing the microphone needs at least two microphones, and on an open dictation a
        /// stopped player.
        /// </summary>
        public bool IsExecuteChangeMicrophoneDevice() {
            bool ret = false;
            
            if ((microphoneDeviceCount < 2)) {
                return ret;
            }

            if ((openMode != OpenMode.None) && (playerState != PlayerState.Stop)) {
                return ret;
            }

            ret = true;
            return ret;
        }

        /// <summary>
        /// Sensitivity can change only in an edit mode, not while recording, and only when the
        /// current microphone reports a non-mute sense.
        /// </summary>
        public bool IsExecuteChangeRecordingSensitive() {
            bool ret = false;

            if ((openMode != OpenMode.Edit)
                && (openMode != OpenMode.EditDirect)) {
                return ret;
            }

            if (playerState == PlayerState.Rec) {
                return ret;
            }

            if (IsEnableMicrophoneSensitive() == false) {
                return ret;
            }

            ret = true;
            return ret;
        }

        public bool IsEnableMicrophoneSensitive() {
            bool ret = false;

            if ((openMode != OpenMode.Edit)
                && (openMode != OpenMode.EditDirect)) {
                return ret;
            }

            // The device is re-queried only on the first call or after MicrophoneDevice changes;
            // otherwise the cached result is returned. A Mute reading means sensitivity is not
            // available.
            if ((checkSensitiveMicrophone == null)
                || (checkSensitiveMicrophone != MicrophoneDevice)) {
                isEnableMicrophoneSensitive = false;
                AudioRecSense audioRecSense;
                GetMicrophoneSense(out audioRecSense);

                if (audioRecSense != AudioRecSense.Mute) {
                    isEnableMicrophoneSensitive = true;
                }

                checkSensitiveMicrophone = MicrophoneDevice;
            }

            ret = isEnableMicrophoneSensitive;
            
            return ret;
        }

        public static bool IsRecording() {
            bool ret = false;

            // The lock guards playerList across all Player instances, and the scan stops at the
            // first player found recording.
            lock (playerListLock) {
                foreach (Player onePlayer in playerList) {
                    if (onePlayer.State == PlayerState.Rec) {
                        ret = true;
                        break;
                    }
                } //foreach
            } //lock
            
            return ret;
        }

        /// <summary>
        /// True only when a main control exists and reports a duration above zero; a failing call
        /// is logged and gives false.
        /// </summary>
        public bool HasMainVoice() {
            bool ret = false;

            if (objMainPlayControl != null) {
                try {
                    uint duration = 0;

                    objMainPlayControl.GetDuration(out duration);

                    if (duration > 0) {
                        ret = true;
                    }
                } catch (System.Exception e) {
                    PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
                }
            }
            
            return ret;
        } //HasMainVoice

        #region open process

        /// <summary>
        /// Opens the main voice, then the instruction comment if there is one. With sync it also
        /// runs the finishing step or the failure path. Without sync a successful open leaves
        /// OpenEndProcess to a separate call, and that step refuses to run unless the state is
        /// still Loading.
        /// </summary>
        private ResultCode OpenProcess(bool sync) {
            PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args(sync));
            ResultCode ret = ResultCode.NO_ERROR;

            try {
                #region open main voice

                IPlayControl mControl = null;

                // ret keeps the main open result; the comment's result below is not stored.
                ret = OpenPlayControl(out mControl,
                    mainFile.PlayPath,
                    mainFile.OriginalPassword,
                    openMode,
                    sync);

                if (mControl != null) {
                    objMainPlayControl = mControl;
                    objCurrentPlayControl = objMainPlayControl;

                    #region open instruction comment

                    // A failed comment open is ignored here, so the main voice still opens without
                    // it.
                    if (commentFile != null) {
                        IPlayControl cmtControl = null;

                        OpenPlayControl(out cmtControl,
                            commentFile.PlayPath,
                            commentFile.OriginalPassword,
                            openMode,
                            sync);

                        if (cmtControl != null) {
                            objInstructionPlayControl = cmtControl;
                        }
                    }
                    #endregion
                }

                #region open process

                // DEVICE_NOTOPEN_ENCRYPT keeps the dictation, marked Encrypted so decrypt can be
                // offered. Any other failure closes the dictation.
                if (objMainPlayControl == null) {
                    if (ret == ResultCode.DEVICE_NOTOPEN_ENCRYPT) {
                        playerState = PlayerState.Encrypted;
                    } else {
                        playerState = PlayerState.NotOpen;
                        CloseDictation(false);
                    }

                    if (sync) {
                        CallOpenProcessEnded();
                    }
                } else {
                    if (sync) {
                        ret = OpenEndProcess();
                    }
                }
                #endregion

                #endregion
            } catch (System.Exception e) {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);

                // An exception never reports success, but an earlier specific error code is kept.
                if (ret == ResultCode.NO_ERROR) {
                    ret = ResultCode.DEVICE_UNEXPECTED;
                }
            }

            PlayerLog.FailedError(ret, MethodBase.GetCurrentMethod(), ret.ToString());
            
            return ret;
        } //OpenProcess
        
        /// <summary>
        /// Finishes an open once the controls have settled. It applies the stored settings,
        /// restores the position and moves the state to Stop, or it records NotOpen or Encrypted.
        /// It only runs while the state is Loading.
        /// </summary>
        private ResultCode OpenEndProcess() {
            if (playerState != PlayerState.Loading) {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.DEVICE_UNEXPECTED.ToString());
                return ResultCode.DEVICE_UNEXPECTED;
            }

            PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());
            IRecControl recControl = null;
            ApOpenState mState = ApOpenState.NotOpen;
            ApOpenState cmtState = ApOpenState.NotOpen;
            ResultCode ret = ResultCode.NO_ERROR;

            try {
                if (objMainPlayControl != null) {
                    objMainPlayControl.GetOpenState(out mState);
                }

                if (objInstructionPlayControl != null) {
                    objInstructionPlayControl.GetOpenState(out cmtState);
                }

                // The Opend, NotOpen and Encrypt states of the main control are handled; any other
                // leaves everything unchanged and returns NO_ERROR.
                if (mState == ApOpenState.Opend) {
                    // While the comment is still Opening, nothing is done and NO_ERROR is
                    // returned, so the state stays Loading until a later call finds both controls
                    // settled.
                    if ((objInstructionPlayControl == null)
                        || ((objInstructionPlayControl != null) && (cmtState != ApOpenState.Opening))) {
                        // Set playcontrol properties
                        objMainPlayControl.SetSpeakerDevice(speakerName);
                        objMainPlayControl.SetVolume(speakerVolume);
                        objMainPlayControl.SetMute(speakerMute);
                        objMainPlayControl.SetSpeedControlValue(speedControlValue);
                        objMainPlayControl.SetToneControlValue(toneControlValue, MaxToneRange);
                        objMainPlayControl.SetNoiseCancelValue((int)noiseCancelerValue);
                        objMainPlayControl.SetChannelSeparatorValue((int)channelSeparaterValue);

                        AUDIOFORMAT format;

                        objMainPlayControl.GetAudioFormat(out format);

                        audioFormat = AudioFormatTable.FormatToId(format);
                        
                        fileType = (FileType)format.FileType;

                        // Only edit modes opened record controls, so the microphone is set through
                        // IRecControl only here.
                        if ((openMode == OpenMode.Edit) || (openMode == OpenMode.EditDirect)) {
                            recControl = (IRecControl)objMainPlayControl;
                            recControl.SetMicrophoneDevice(microphoneName);
                            recControl = null;
                            
                            SetMicrophoneSense();
                        }

                        // A comment that settled in any state other than Opend is released and
                        // dropped, so the main voice plays without it.
                        if ((objInstructionPlayControl != null) && (cmtState == ApOpenState.Opend)) {
                            // Set Instruction playcontrol properties
                            objInstructionPlayControl.SetSpeakerDevice(speakerName);
                            objInstructionPlayControl.SetVolume(speakerVolume);
                            objInstructionPlayControl.SetMute(speakerMute);
                            objInstructionPlayControl.SetSpeedControlValue(speedControlValue);
                            objInstructionPlayControl.SetToneControlValue(toneControlValue, MaxToneRange);
                            objInstructionPlayControl.SetNoiseCancelValue((int)noiseCancelerValue);
                            objInstructionPlayControl.SetChannelSeparatorValue((int)channelSeparaterValue);

                            if ((openMode == OpenMode.Edit) || (openMode == OpenMode.EditDirect)) {   
                                recControl = (IRecControl)objInstructionPlayControl;
                                recControl.SetMicrophoneDevice(microphoneName);
                                recControl = null;
                            }
                        } else {
                            if (objInstructionPlayControl != null) {
                                if (Marshal.IsComObject(objInstructionPlayControl)) Marshal.ReleaseComObject(objInstructionPlayControl);
                                objInstructionPlayControl = null;
                            }
                        }

                        // Duration is read before and after the switch to Stop. When the two
                        // differ, listeners get the new value and the file processor stores it
                        // further down.
                        int oldDuration = Duration;
                        playerState = PlayerState.Stop;

                        int duration = Duration;

                        if (oldDuration != duration) {
                            CallUpdateDuration(duration);
                        }

                        // Example: tempPotision 5000 and a duration of 3000 set the position to
                        // 3000; tempPotision 1000 keeps 1000.
                        objMainPlayControl.SetPosition((uint)Math.Min(tempPotision, duration));

                        // An unencrypted format needs no password, so the stored passwords for
                        // both the main and the comment files are cleared.
                        if (format.Encrypt == (uint)0) {
                            mainFile.OriginalPassword = null;
                            mainFile.CurrentPassword = null;

                            if (commentFile != null) {
                                commentFile.OriginalPassword = null;
                                commentFile.CurrentPassword = null;
                            }
                        }

                        // State and open-ended events fire before the recording time is saved.
                        CallUpdateState();
                        CallOpenProcessEnded();

                        if ((oldDuration != duration)
                            && (mainFile != null)
                            && (FileOperation.Instance != null)
                            && (FileOperation.Instance.Processor != null)) {
                            FileOperation.Instance.Processor.SaveDictationRecordingTime(mainFile.CurrentPath, duration);
                        }
                    }
                } else if (mState == ApOpenState.NotOpen) {
                    // The main file could not be opened, so the dictation is closed and listeners
                    // learn of NotOpen.
                    CloseDictation(true);
                    playerState = PlayerState.NotOpen;
                    ret = ResultCode.DEVICE_NOTOPEN;
                    CallUpdateState();
                    CallOpenProcessEnded();
                } else if (mState == ApOpenState.Encrypt) {
                    // The controls are released with delay, and the state becomes Encrypted so
                    // that decrypt can be offered.
                    ReleaseControl(true);
                    playerState = PlayerState.Encrypted;
                    ret = ResultCode.DEVICE_NOTOPEN_ENCRYPT;
                    CallUpdateState();
                    CallOpenProcessEnded();
                }
            } catch (System.Exception e) {
                // An exception is logged, and the code set so far is returned.
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
            }

            PlayerLog.FailedError(ret, MethodBase.GetCurrentMethod(), ret.ToString());
            
            return ret;
        } //OpenEndProcess

        /// <summary>
        /// Creates a play-only control for Play mode, or a record control for any other mode. It
        /// attaches the notification sink and opens the file, and hands the control out only on
        /// success. A null control from AudioProcWrapper leaves DEVICE_UNEXPECTED.
        /// </summary>
        private ResultCode OpenPlayControl(out IPlayControl control, string path, string password, OpenMode mode, bool sync) {
            ResultCode ret = ResultCode.DEVICE_UNEXPECTED;
            IPlayControl playControl = null;
            control = null;

            try {
                if (mode == OpenMode.Play) {
                    playControl = AudioProcWrapper.GetPlayControl();
                } else {
                    objProcessRecControl = AudioProcWrapper.GetRecControl();
                    playControl = (IPlayControl)(objProcessRecControl);
                }

                if (playControl != null) {
                    playControl.SetNotification(objPlayerNotification);

                    bool isDeviceFolder = FileOperation.IsDeviceFolder(path);

                    // For a device folder in VPN mode the control is returned without calling
                    // OpenFile, and NO_ERROR is reported.
                    bool isVpn = isDeviceFolder && RemoteSession.IsVpnMode;

                    if (isVpn) {
                        ret = ResultCode.NO_ERROR;
                        control = playControl;
                    } else {
                        // On failure the COM object is released here, so the caller never gets a
                        // half-opened control.
                        ret = ApError.ToResultCode(playControl.OpenFile(path, password, sync));

                        if (ret == ResultCode.NO_ERROR) {
                            control = playControl;
                        } else {
                            if (Marshal.IsComObject(playControl)) Marshal.ReleaseComObject(playControl);
                            playControl = null;
                        }
                    }
                }
            } catch (System.Exception e) {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);

                if (ret == ResultCode.NO_ERROR) {
                    ret = ResultCode.DEVICE_UNEXPECTED;
                }
            }

            // The record control reference is dropped on every path, so the field never outlives
            // this call.
            objProcessRecControl = null;

            PlayerLog.FailedError(ret, MethodBase.GetCurrentMethod(), ret.ToString());

            return ret;
        } //OpenPlayControl

        /// <summary>
        /// Creates a record control for a new file with the given format and path. A non-zero
        /// CreateNew result releases it, and null is returned and logged.
        /// </summary>
        private IRecControl NewRecControl(AUDIOFORMAT format, string path) {
            IRecControl recControl = null;

            try {
                recControl = AudioProcWrapper.GetRecControl();

                if (recControl != null) {
                    recControl.SetNotification(objPlayerNotification);

                    if (recControl.CreateNew(ref format, path) != 0) {
                        if (Marshal.IsComObject(recControl)) Marshal.ReleaseComObject(recControl);
                        recControl = null;
                    }
                }
            } catch (System.Exception e) {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
            }

            if (recControl == null) {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty);
            }

            return recControl;
        } //NewRecControl

        /// <summary>
        /// First releases controls deferred by an earlier call, then detaches the current ones.
        /// With delay and an audio manager both controls go to AsyncRelease. With delay but no
        /// manager they move to delayReleaseList for the next call. Otherwise they are released at
        /// once.
        /// </summary>
        private ResultCode ReleaseControl(bool delay) {
            ResultCode ret = ResultCode.DEVICE_UNEXPECTED;

            try {
                // Controls deferred by an earlier delayed call are released now and the list is
                // emptied.
                foreach (object onePlayControl in delayReleaseList) {
                    if (Marshal.IsComObject(onePlayControl)) Marshal.ReleaseComObject(onePlayControl);
                }
                delayReleaseList.Clear();
            } catch (System.Exception e) {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), "ReleaseControl", e);
            }

            try {
                objCurrentPlayControl = null;

                if (delay) {
                    // The fields stay set in this branch, so the blocks below still release this
                    // side's references and clear them.
                    if (objAudioProcMgr != null) {                        
                        objAudioProcMgr.AsyncRelease(objMainPlayControl);
                        objAudioProcMgr.AsyncRelease(objInstructionPlayControl);
                    } else {
                        if (objMainPlayControl != null) {
                            delayReleaseList.Add(objMainPlayControl);
                            objMainPlayControl = null;
                        }

                        if (objInstructionPlayControl != null) {
                            delayReleaseList.Add(objInstructionPlayControl);
                            objInstructionPlayControl = null;
                        }

                    }
                }

                // Reached with non-null fields only when no deferral moved them away.
                if (objMainPlayControl != null) {
                    if (Marshal.IsComObject(objMainPlayControl)) Marshal.ReleaseComObject(objMainPlayControl);
                    objMainPlayControl = null;
                }

                if (objInstructionPlayControl != null) {
                    if (Marshal.IsComObject(objInstructionPlayControl)) Marshal.ReleaseComObject(objInstructionPlayControl);
                    objInstructionPlayControl = null;
                }
                // NO_ERROR is returned only when this second block completes; a failure in the
                // first block is just logged.
                ret = ResultCode.NO_ERROR;
            } catch (System.Exception e) {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), "ReleaseControl", e);
            }

            return ret;
        } //ReleaseControl
        #endregion

        /// <summary>
        /// After a state change, lights the speaker LED during play, cue and review and the
        /// microphone LED during recording, and turns the LEDs off otherwise. Recording switches to
        /// a temporary speaker, and every other state restores the saved one.
        /// </summary>
        private ResultCode PlayStateChangedProcess() {
            switch(playerState) {
                case PlayerState.Play:
                case PlayerState.CUE:
                case PlayerState.REV:
                    LedLighting.Lighting(speakerName, false, LEDSwitchCondition.OperationOrBatteryOut);
                    break;

                   case PlayerState.Rec:
                    LedLighting.Lighting(microphoneName, true, LEDSwitchCondition.OperationOrPowerOff);
                    break;

                default:
                    LedLighting.LightOff();
                    break;
            }

            if(playerState == PlayerState.Rec) {
                ChangeTemporarySpeaker();
            } else {
                RestoreTemporarySpeaker();
            }

            return ResultCode.NO_ERROR;
        }
    }
}
