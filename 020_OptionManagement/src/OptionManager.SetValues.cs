/*
 * Persists option changes for OptionManager: most public methods here pass the caller's object to
 * the base-class setter of the same name, which updates the in-memory options, then build an
 * OptionXml for strProfileName_ and save odProfileData.XML to file. A retError from the base call,
 * or false from FileSave, makes the method return retError at once and skip every later step; when
 * only the save fails, the in-memory change is not rolled back. The email-profile, FTP-profile and
 * send/receive setters first read the current value, so that after a successful save they can
 * raise pnEvethandler with both the old and the new object. The two folder-add methods raise the
 * same event with no old object, one event per added folder. Callers get retSuccess only when
 * every step has passed.
 */
using System.Diagnostics;
using System.Collections;

namespace OptionManagement {
    public partial class OptionManager : IOptionManager {
        #region ## SetValue
        /// <summary>
        /// Downloadオプション情報を設定
        /// </summary>
        /// <param name="clsObj">Downloadオプション情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgWfDownload(CfgWfDownload clsObj) {
            // Steps run in a fixed order: start log, base update, file save, end log. The save is
            // attempted only after the in-memory set has not reported retError. clsObj is passed
            // through without any check, so what happens with a null argument is decided by
            // base.SetCfgWfDownload.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfDownload, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgWfDownload(clsObj);
            // Only Return.retError counts as failure; any other value lets the method go on to the
            // save. On this path the file is left untouched.
            if (ret == Return.retError) {
                // The method-specific error constant tells a failed memory update apart from a
                // failed save, which logs cstrErrorFailedFileSave instead.
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfDownload, cstrErrorFailedSetCfgWfDownload);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // A new OptionXml tied to strProfileName_ is created on every call and dropped
            // afterwards. If FileSave returns false, the in-memory value set above stays in place,
            // so memory and the saved file can differ until a later setter saves successfully.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                // cstrErrorFailedFileSave is the same text in every setter; the method-name
                // constant logged with it is what shows which setter's save failed.
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfDownload, cstrErrorFailedFileSave);
                return Return.retError;
            }

            // Reached only when both steps succeeded, so a start entry with no matching end entry
            // in the debug log marks a call that returned retError.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfDownload, cstrInfoMethodEnd);

            // The result is the Return enum, not a bool: retSuccess here, and retError from either
            // early exit above.
            return Return.retSuccess;
        }

        /// <summary>
        /// Importオプション情報を設定
        /// </summary>
        /// <param name="clsObj">Importオプション情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgWfImport(CfgWfImport clsObj) {
            // Same memory-then-file sequence as SetCfgWfDownload, differing only in the base
            // setter and the error constant. A change to the save or error handling has to be
            // repeated in each setter of this region to keep them consistent.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfImport, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgWfImport(clsObj);
            // A rejected import value ends the call here, before any OptionXml is created.
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfImport, cstrErrorFailedSetCfgWfImport);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // A save failure after a successful base.SetCfgWfImport leaves the import options
            // changed in memory, while this call still reports retError.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfImport, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfImport, cstrInfoMethodEnd);

            return Return.retSuccess;            
        }

        /// <summary>
        /// Author Routingオプション情報を設定
        /// </summary>
        /// <param name="clsObj">Author Routingオプション情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgWfRouting(CfgWfRouting clsObj) {
            // Like the other workflow setters, this raises no pnEvethandler event, so listeners
            // are not told of routing changes; only the profile, send/receive and folder methods
            // further down notify them.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfRouting, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgWfRouting(clsObj);
            // The base result is checked before the save so that a failed routing update never
            // reaches the file.
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfRouting, cstrErrorFailedSetCfgWfRouting);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // The file save is the last step that can fail; nothing after it can turn a successful
            // save into retError.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfRouting, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfRouting, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// Direct Recordingオプション情報を設定
        /// </summary>
        /// <param name="clsObj">Direct Recordingオプション情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgWfDirectRecording(CfgWfDirectRecording clsObj) {
            // Start and end debug entries carry cstrMethodNameSetCfgWfDirectRecording, so the pair
            // can be matched in the log when tracing one call.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfDirectRecording, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgWfDirectRecording(clsObj);
            // Returning here skips the save, so a rejected direct-recording value is never written
            // to the file.
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfDirectRecording, cstrErrorFailedSetCfgWfDirectRecording);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfDirectRecording, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfDirectRecording, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// Hands Free Recordingオプション情報を設定
        /// </summary>
        /// <param name="clsObj">Hands Free Recordingオプション情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgWfHandsFreeRecording(CfgWfHandsFreeRecording clsObj) {
            // Same two-step pattern. A retError result does not say which step failed, so callers
            // cannot tell from it whether the memory update already took effect; the error log
            // entry is what shows that.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfHandsFreeRecording, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgWfHandsFreeRecording(clsObj);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfHandsFreeRecording, cstrErrorFailedSetCfgWfHandsFreeRecording);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // Because the save happens inside each setter, updating several option groups one
            // after another saves the file once per call.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfHandsFreeRecording, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfHandsFreeRecording, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// VoiceRecognitionオプション情報を設定
        /// </summary>
        /// <param name="clsObj">VoiceRecognitionオプション情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgWfVoiceRecognition(CfgWfVoiceRecognition clsObj) {
            // No argument checks are made here. Validation, if any, is left to
            // base.SetCfgWfVoiceRecognition, and its retError is the only way this method rejects
            // a value before saving.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfVoiceRecognition, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgWfVoiceRecognition(clsObj);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfVoiceRecognition, cstrErrorFailedSetCfgWfVoiceRecognition);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // Reached only after the voice-recognition value has been accepted in memory.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfVoiceRecognition, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfVoiceRecognition, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// Receiveオプション情報を設定
        /// </summary>
        /// <param name="clsObj">Receiveオプション情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgWfReceive(CfgWfReceive clsObj) {
            // Separate from SetCfgMfSendReceive further down, which also saves but raises an
            // event; this one only updates memory and the file.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfReceive, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgWfReceive(clsObj);
            // On retError the receive options are neither saved nor reported to listeners.
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfReceive, cstrErrorFailedSetCfgWfReceive);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfReceive, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfReceive, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// Notificationオプション情報を設定
        /// </summary>
        /// <param name="clsObj">Notificationオプション情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgWfNotification(CfgWfNotification clsObj) {
            // Same pattern. cstrErrorFailedSetCfgWfNotification is logged only for the memory
            // step; a save failure logs the shared file-save text.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfNotification, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgWfNotification(clsObj);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfNotification, cstrErrorFailedSetCfgWfNotification);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // Save failure leaves the notification options set in memory but not on file.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfNotification, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfNotification, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// Author Ruleオプション情報を設定
        /// </summary>
        /// <param name="clsObj">Author Ruleオプション情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgWfAuthorRule(CfgWfAuthorRule clsObj) {
            // Same flow. The object reaches base.SetCfgWfAuthorRule unchanged, so any field rules
            // for author-rule settings are applied there rather than here.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfAuthorRule, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgWfAuthorRule(clsObj);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfAuthorRule, cstrErrorFailedSetCfgWfAuthorRule);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // Persisting right after the base call keeps the saved file in step with each accepted
            // author-rule change.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfAuthorRule, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfAuthorRule, cstrInfoMethodEnd);

            return Return.retSuccess;            
        }

        /// <summary>
        /// Transctiptionオプション情報を設定
        /// </summary>
        /// <param name="clsObj">Transctiptionオプション情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgWfTransctiption(CfgWfTransctiption clsObj) {
            // Same memory-then-save sequence as the workflow setters above; it returns retError
            // from whichever of the two steps fails first.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfTransctiption, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgWfTransctiption(clsObj);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfTransctiption, cstrErrorFailedSetCfgWfTransctiption);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // The XML save uses the profile name held in strProfileName_ at the time of the call.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfTransctiption, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfTransctiption, cstrInfoMethodEnd);

            return Return.retSuccess;    
        }

        /// <summary>
        /// Auto Collectionオプション情報を設定
        /// </summary>
        /// <param name="clsObj">Auto Collectionオプション情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgWfAutoCollection(CfgWfAutoCollection clsObj) {
            // Saving happens inside the call, so a caller does not need a separate commit step
            // after setting auto-collection options.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfAutoCollection, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgWfAutoCollection(clsObj);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfAutoCollection, cstrErrorFailedSetCfgWfAutoCollection);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // FileSave's bool result is the only failure signal checked at this step; false maps
            // to retError.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfAutoCollection, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfAutoCollection, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// Work Typeオプション情報を設定
        /// </summary>
        /// <param name="clsObj">Work Typeオプション情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgWfWorktype(CfgWfWorktype clsObj) {
            // Same pattern as the other workflow setters. retError carries no detail, so the log
            // entry written just before it is the only record of which step failed.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfWorktype, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgWfWorktype(clsObj);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfWorktype, cstrErrorFailedSetCfgWfWorktype);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // As elsewhere, a save failure does not undo the work-type value already set by the
            // base call.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfWorktype, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfWorktype, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// Loggingオプション情報を設定
        /// </summary>
        /// <param name="clsObj">Loggingオプション情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgWfLogging(CfgWfLogging clsObj) {
            // The logging option group goes through the same steps, and its start and end entries
            // are written through iDssLog_.Debug like those of the other setters.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfLogging, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgWfLogging(clsObj);
            // A retError from base.SetCfgWfLogging returns before the save, so the file keeps its
            // earlier logging options.
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfLogging, cstrErrorFailedSetCfgWfLogging);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfLogging, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfLogging, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// 共通設定 General画面
        /// </summary>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgUsGeneral(CfgUsGeneral clsObj) {
            // The common-settings setters (General, Keyboard, PlaybackControl, TranscribeBar) use
            // the same memory-then-save steps as the workflow ones and raise no event.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgUsGeneral, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgUsGeneral(clsObj);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgUsGeneral, cstrErrorFailedSetCfgUsGeneral);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // The General settings share the same OptionXml save as every other group.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgUsGeneral, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgUsGeneral, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// 共通設定 Keyboard画面
        /// </summary>
        public Return SetCfgUsKeyboard(CfgUsKeyboard clsObj) {
            // Keyboard settings follow the same steps; cstrErrorFailedSetCfgUsKeyboard identifies
            // a rejected memory update in the log.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgUsKeyboard, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgUsKeyboard(clsObj);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgUsKeyboard, cstrErrorFailedSetCfgUsKeyboard);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // Save failure returns retError with the keyboard settings already changed in memory.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgUsKeyboard, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgUsKeyboard, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// 共通設定 PlaybackControl画面
        /// </summary>
        public Return SetCfgUsPlaybackControl(CfgUsPlaybackControl clsObj) {
            // Playback-control settings follow the same memory-then-save steps with no listener
            // notification.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgUsPlaybackControl, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgUsPlaybackControl(clsObj);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgUsPlaybackControl, cstrErrorFailedSetCfgUsPlaybackControl);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // The file is written only when the base update did not return retError.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgUsPlaybackControl, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgUsPlaybackControl, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// 共通設定 TranscribeBar画面
        /// </summary>
        public Return SetCfgUsTranscribeBar(CfgUsTranscribeBar clsObj) {
            // Transcribe-bar settings follow the same steps; the two early returns are the only
            // failure exits.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgUsTranscribeBar, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgUsTranscribeBar(clsObj);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgUsTranscribeBar, cstrErrorFailedSetCfgUsTranscribeBar);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // Same save step; false from FileSave becomes retError.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgUsTranscribeBar, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgUsTranscribeBar, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// EMailオプション情報を設定
        /// </summary>
        /// <param name="clsObj">EMailオプション情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgMfEmail(CfgMfEmail clsObj) {
            // Sets the general email options with no event, unlike SetCfgMfEmailProfile next,
            // which reports the old and new profile objects to pnEvethandler.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMfEmail, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgMfEmail(clsObj);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMfEmail, cstrErrorFailedSetCfgMfEmail);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // A save failure here returns retError before anything further happens.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMfEmail, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMfEmail, cstrInfoMethodEnd);
            
            return Return.retSuccess;
        }

        /// <summary>
        /// EMailプロフィール情報を設定
        /// </summary>
        /// <param name="clsObj">EMailプロフィール情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgMfEmailProfile(CfgMfEmailProfile clsObj) {
            // Adds two steps to the usual pattern: the stored profile with the same uiProfileId is
            // read before the update, and after a successful save an event carries it together
            // with the new object.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMfEmailProfile, cstrInfoMethodStart);

            //*******************************
            //プレ情報の取得
            //*******************************
            CfgMfEmailProfile clsPreData;
            // The old value is read first so the event can report it as it was before this call
            // changed memory. clsObj is dereferenced for uiProfileId, so a null argument throws
            // here. A retError from the lookup stops the method before memory or file are touched.
            Return ret = GetCfgMfEmailProfile(clsObj.uiProfileId, out clsPreData);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMfEmailProfile, cstrErrorFailedGetCfgMfEmailProfile);
                return Return.retError;
            }

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            ret = base.SetCfgMfEmailProfile(clsObj);
            // Failing here after the lookup simply discards clsPreData; no event is raised.
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMfEmailProfile, cstrErrorFailedSetCfgMfEmailProfile);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // No event is raised when the save fails, so listeners only hear about profile changes
            // that reached the file.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMfEmailProfile, cstrErrorFailedFileSave);
                return Return.retError;
            }

            //*******************************
            //イベントの通知
            //*******************************
            if (pnEvethandler != null) {
                // The event is built only when pnEvethandler has subscribers. Within this file,
                // operation 1 with data type 2 is used only by the email-profile setter; the FTP
                // profile uses 3, send/receive uses 4, and folder adds use operation 2 with type
                // 1.
                OptionManagerEventArgs clsOptionManagerEventArgs = new OptionManagerEventArgs();
                clsOptionManagerEventArgs.uiOperation = 1u;
                clsOptionManagerEventArgs.uiDataType = 2u;
                clsOptionManagerEventArgs.clsPreObj = clsPreData;
                // clsPostObj is the caller's own object reference. Handlers run synchronously
                // before the method returns, and an exception thrown by one propagates out after
                // the file has already been saved.
                clsOptionManagerEventArgs.clsPostObj = clsObj;
                //クラスハンドラのイベント発行処理呼び出し
                pnEvethandler(this, clsOptionManagerEventArgs);
            }


            // The end entry is written only after the handlers have returned.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMfEmailProfile, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// FTPオプション情報を設定
        /// </summary>
        /// <param name="clsObj">FTPオプション情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgMfFTP(CfgMfFTP clsObj) {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMfFTP, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgMfFTP(clsObj);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMfFTP, cstrErrorFailedSetCfgMfFTP);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMfFTP, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMfFTP, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// FTPプロフィール情報を設定
        /// </summary>
        /// <param name="clsObj">FTPプロフィール情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgMfFTPProfile(CfgMfFTPProfile clsObj) {
            // Mirrors SetCfgMfEmailProfile step for step with the FTP types; keep the two in line
            // when changing the lookup or event logic.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMfFTPProfile, cstrInfoMethodStart);

            //*******************************
            //プレ情報の取得
            //*******************************
            CfgMfFTPProfile clsPreData;
            // Looks up the stored FTP profile by clsObj.uiProfileId before the update. A retError
            // here stops the call with nothing changed.
            Return ret = GetCfgMfFTPProfile(clsObj.uiProfileId, out clsPreData);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMfFTPProfile, cstrErrorFailedGetCfgMfFTPProfile);
                return Return.retError;
            }

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            ret = base.SetCfgMfFTPProfile(clsObj);
            // After this failure the fetched clsPreData goes unused.
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMfFTPProfile, cstrErrorFailedSetCfgMfFTPProfile);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // The event below depends on this save succeeding.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMfFTPProfile, cstrErrorFailedFileSave);
                return Return.retError;
            }

            //*******************************
            //イベントの通知
            //*******************************
            if (pnEvethandler != null) {
                OptionManagerEventArgs clsOptionManagerEventArgs = new OptionManagerEventArgs();
                clsOptionManagerEventArgs.uiOperation = 1u;
                // Data type 3 separates FTP-profile updates from email-profile (2) and
                // send/receive (4) events, all of which use operation 1.
                clsOptionManagerEventArgs.uiDataType = 3u;
                clsOptionManagerEventArgs.clsPreObj = clsPreData;
                // Handlers receive the stored profile read before the update as clsPreObj and the
                // caller's object as clsPostObj.
                clsOptionManagerEventArgs.clsPostObj = clsObj;
                //クラスハンドラのイベント発行処理呼び出し
                pnEvethandler(this, clsOptionManagerEventArgs);
            }


            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMfFTPProfile, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// Send&Receiveオプション情報を設定
        /// </summary>
        /// <param name="clsObj">Send&Receiveオプション情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgMfSendReceive(CfgMfSendReceive clsObj) {
            // Send/receive options are read with no id, so GetCfgMfSendReceive returns a single
            // stored instance as the previous value; the usual update, save and event follow.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMfSendReceive, cstrInfoMethodStart);

            //*******************************
            //プレ情報の取得
            //*******************************
            CfgMfSendReceive clsPreData;
            // Reading the old value before base.SetCfgMfSendReceive lets the event show what this
            // call replaced.
            Return ret = GetCfgMfSendReceive(out clsPreData);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMfSendReceive, cstrErrorFailedGetCfgMfSendReceive);
                return Return.retError;
            }

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            ret = base.SetCfgMfSendReceive(clsObj);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMfSendReceive, cstrErrorFailedSetCfgMfSendReceive);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // A failed save exits before notification, as in the profile setters.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMfSendReceive, cstrErrorFailedFileSave);
                return Return.retError;
            }

            //*******************************
            //イベントの通知
            //*******************************
            if (pnEvethandler != null) {
                OptionManagerEventArgs clsOptionManagerEventArgs = new OptionManagerEventArgs();
                clsOptionManagerEventArgs.uiOperation = 1u;
                // uiDataType 4 marks send/receive changes; clsPreData is the value read at the top
                // of the method.
                clsOptionManagerEventArgs.uiDataType = 4u;
                clsOptionManagerEventArgs.clsPreObj = clsPreData;
                clsOptionManagerEventArgs.clsPostObj = clsObj;
                //クラスハンドラのイベント発行処理呼び出し
                pnEvethandler(this, clsOptionManagerEventArgs);
            }


            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMfSendReceive, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// Proxyオプション情報を設定
        /// </summary>
        /// <param name="clsObj">Proxyオプション情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgMfProxy(CfgMfProxy clsObj) {
            // Proxy options follow the plain memory-then-save steps with no event.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMfProxy, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgMfProxy(clsObj);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMfProxy, cstrErrorFailedSetCfgMfProxy);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // A save failure leaves the proxy settings changed only in memory.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMfProxy, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMfProxy, cstrInfoMethodEnd);
            
            return Return.retSuccess;
        }

        /// <summary>
        /// Speech デバイス情報を設定
        /// </summary>
        /// <param name="clsObj">Speech デバイス情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgDvDevice(CfgDvDevice clsObj) {
            // Device settings follow the same steps; clsObj goes to base.SetCfgDvDevice unchecked.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgDvDevice, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgDvDevice(clsObj);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgDvDevice, cstrErrorFailedSetCfgDvDevice);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // Save is attempted only after the device data was accepted in memory.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgDvDevice, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgDvDevice, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// SpeechモジュールTranscribeオプション情報を設定
        /// </summary>
        /// <param name="clsObj">SpeechモジュールTranscribeオプション情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgUdDictationModule(CfgUdDictationModule clsObj) {
            // Dictation-module settings follow the same memory-then-save steps with no event.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgUdDictationModule, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgUdDictationModule(clsObj);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgUdDictationModule, cstrErrorFailedSetCfgUdDictationModule);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // Same save step, logged under cstrMethodNameSetCfgUdDictationModule when it fails.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgUdDictationModule, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgUdDictationModule, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// Device Firmwareオプション情報を設定
        /// </summary>
        /// <param name="clsObj">Device Firmwareオプション情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgUdDeviceFirmware(CfgUdDeviceFirmware clsObj) {
            // Firmware option settings follow the same steps; both failure exits return retError.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgUdDeviceFirmware, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgUdDeviceFirmware(clsObj);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgUdDeviceFirmware, cstrErrorFailedSetCfgUdDeviceFirmware);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // The file reflects the firmware options only when this save succeeds.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgUdDeviceFirmware, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgUdDeviceFirmware, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// Text Transcribersオプション情報を設定
        /// </summary>
        /// <param name="clsObj">Text Transcribersオプション情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return SetCfgUdTranscriptionModule(CfgUdTranscriptionModule clsObj) {
            // Transcription-module settings close the setter region with the same memory-then-save
            // steps.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgUdTranscriptionModule, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.SetCfgUdTranscriptionModule(clsObj);
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgUdTranscriptionModule, cstrErrorFailedSetCfgUdTranscriptionModule);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // As in every setter above, a false result from FileSave is the only failure signal at
            // this step.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgUdTranscriptionModule, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgUdTranscriptionModule, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        #endregion

        #region ## FolderData
        /// <summary>
        /// 監視フォルダ情報追加
        /// </summary>
        /// <param name="clsObj">監視フォルダ情報</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return AddCfgFdFolder(CfgFdFolder clsObj) {
            // Adds one watched folder: base.AddCfgFdFolder updates memory, the file is saved, and
            // listeners get an add event.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameAddCfgFdFolder, cstrInfoMethodStart);

            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.AddCfgFdFolder(clsObj);
            // A rejected folder is neither saved nor announced.
            if (ret == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameAddCfgFdFolder, cstrErrorFailedAddCfgFdFolder);
                return Return.retError;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // Save failure returns retError with the folder already added in memory and no event
            // raised.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameAddCfgFdFolder, cstrErrorFailedFileSave);
                return Return.retError;
            }

            //*******************************
            //イベントの通知
            //*******************************
            if (pnEvethandler != null) {
                OptionManagerEventArgs clsOptionManagerEventArgs = new OptionManagerEventArgs();
                // Operation 2 with data type 1 is used only for folder additions in this file.
                clsOptionManagerEventArgs.uiOperation = 2u;
                clsOptionManagerEventArgs.uiDataType = 1u;
                // An addition has no previous object, so clsPreObj is null; handlers must allow
                // for that when uiOperation is 2.
                clsOptionManagerEventArgs.clsPreObj = null;
                clsOptionManagerEventArgs.clsPostObj = clsObj;
                //クラスハンドラのイベント発行処理呼び出し
                pnEvethandler(this, clsOptionManagerEventArgs);
            }

            // Written after the handlers have run.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameAddCfgFdFolder, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// 監視フォルダ情報複数追加
        /// </summary>
        /// <param name="arrFolderList">監視フォルダ情報リスト</param>
        /// <returns>true=正常 / false=異常</returns>
        public Return AddCfgFdFolders(ArrayList arrFolderList) {
            //*******************************
            //メモリ情報 셋팅
            //*******************************
            Return ret = base.AddCfgFdFolders(arrFolderList);
            // Unlike the other methods, nothing is logged on any path here; a retError from the
            // base call is returned as it is.
            if (ret == Return.retError) {
                return ret;
            }

            //*******************************
            //XMLファイル保存
            //*******************************
            OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strProfileName_);
            // One save covers the whole list, so adding several folders writes the file once. A
            // save failure returns retError with every folder already added in memory and no
            // events raised.
            if (!clsOptionXml.FileSave(odProfileData.XML)) {
                return Return.retError;
            }

            //*******************************
            //イベントの通知
            //*******************************
            if (pnEvethandler != null) {
                // Events go out one per list entry, in list order, after the single save. An empty
                // list still saves the file but raises nothing. foreach casts each ArrayList
                // element to CfgFdFolder, so an element of another type throws
                // InvalidCastException partway through, after the earlier events have already been
                // raised.
                foreach (CfgFdFolder clsFolder in arrFolderList) {
                    OptionManagerEventArgs clsOptionManagerEventArgs = new OptionManagerEventArgs();
                    clsOptionManagerEventArgs.uiOperation = 2u;
                    clsOptionManagerEventArgs.uiDataType = 1u;
                    clsOptionManagerEventArgs.clsPreObj = null;
                    // Each event carries the list element itself as clsPostObj, with no previous
                    // object.
                    clsOptionManagerEventArgs.clsPostObj = clsFolder;
                    //クラスハンドラのイベント発行処理呼び出し
                    pnEvethandler(this, clsOptionManagerEventArgs);
                }
            }
            
            // retSuccess means the memory update and the save both passed; it says nothing about
            // the handlers, whose outcomes are not collected.
            return Return.retSuccess;
        }
        #endregion
        
    }

}
