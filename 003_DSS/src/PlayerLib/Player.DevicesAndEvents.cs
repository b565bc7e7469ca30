/*
 * Connects the Player to audio devices and to the playback engine's notifications. Microphone
 * sense is read and written by first finding the Device whose microphone name equals
 * microphoneName, then calling its audio device under an AutoCriticalSection lock; the speaker
 * search works the same way. The standard system speaker can be switched to pcSpeaker and later
 * restored, with the earlier name kept in backupStandardSpeaker between the two calls.
 * OnNotification takes engine notifications, refreshes fields such as speakerName, microphoneName,
 * speakerVolume, speakerMute, microphoneLevel and playerState, and forwards changes through the
 * private Call methods, each of which invokes one delegate field and logs any exception instead of
 * throwing. Index mark and verbal comment navigation derive target positions from Position,
 * Duration and mainHistory, and the properties at the end check ranges before storing.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DSS.DeviceOperation;
using DSS.UtilityLib;
using OptionManagement;
using System.Media;

namespace DSS.PlayerLib
{
    using ResultCode = DSS.FileOperationLib.ResultCode;
    public sealed partial class Player : IDisposable
    {
        #region マイク感度操作
        /// <summary>
        /// マイク感度を取得する
        /// </summary>
        /// <param name="sense">[o] マイク感度の値</param>
        /// <returns>処理結果</returns>
        private ResultCode GetMicrophoneSense(out AudioRecSense sense)
        {
            // Starts as SQL_NO_DATA, then takes the device search result, then the code returned
            // by the sense call.
            const ResultCode err = ResultCode.SQL_NO_DATA;
            ResultCode result = err;
            // The out value is preset so that every return path, including a failed search, hands
            // back a defined value.
            sense = (AudioRecSense)250;

            try
            {
                Device device = null;
                // マイクデバイスを取得する
                result = this.FindDeviceFromMicrohpne(out device, this.microphoneName, true);
                if (result == ResultCode.SQL_SUCCESS)
                {
                    // マイクのセンスを取得する
                    using (AutoCriticalSection auto = new AutoCriticalSection(
                        device, DeviceObjectKind.Microphone))
                    {
                        // GetMicSense is called only while the lock reports enabled; the using
                        // block releases the lock on every exit from it.
                        if (auto.IsEnable())
                        {
                            // The device call returns an integer, which is read as a ResultCode by
                            // a direct cast.
                            result = (ResultCode)device.audioDev.GetMicSense(out sense);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(
                    MethodBase.GetCurrentMethod(), string.Empty, e);

                // An exception overrides only a success code; an earlier failure code, such as
                // SQL_NO_DATA from the search, is kept so the first cause is the one reported.
                if (result == ResultCode.SQL_SUCCESS)
                {
                    result = ResultCode.CONTROL_NO_ALL_DOWNLOAD_LYRIC;
                }
            }

            // Reported through the warning variant, whereas the setter and both searches use
            // FailedError.
            PlayerLog.FailedWarn(result,
                MethodBase.GetCurrentMethod(), result.ToString());

            return result;
        }

        /// <summary>
        /// マイク感度設定
        /// </summary>
        /// <returns>処理結果</returns>
        private ResultCode SetMicrophoneSense()
        {
            // Same flow as GetMicrophoneSense: find the microphone device by microphoneName, lock
            // it, then apply the stored sense value.
            const ResultCode err = ResultCode.SQL_NO_DATA;
            ResultCode result = err;

            try
            {
                Device device = null;
                // マイクデバイスを取得する
                result = this.FindDeviceFromMicrohpne(out device, this.microphoneName, true);
                if (result == ResultCode.SQL_SUCCESS)
                {
                    // マイクのセンスを設定する
                    using (AutoCriticalSection auto = new AutoCriticalSection(
                        device, DeviceObjectKind.Microphone))
                    {
                        if (auto.IsEnable())
                        {
                            // Writes the field recSens, so callers set that field before calling;
                            // no sense value is passed in.
                            result = (ResultCode)device.audioDev.SetMicSense(this.recSens);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(
                    MethodBase.GetCurrentMethod(), string.Empty, e);

                // Same override rule as the getter: a caught exception changes only a success into
                // CONTROL_NO_ALL_DOWNLOAD_LYRIC.
                if (result == ResultCode.SQL_SUCCESS)
                {
                    result = ResultCode.CONTROL_NO_ALL_DOWNLOAD_LYRIC;
                }
            }

            PlayerLog.FailedError(result,
                MethodBase.GetCurrentMethod(), result.ToString());

            return result;
        }
        #endregion

        #region デバイスを検索

        /// <summary>
        /// デバイスを検索する。
        /// </summary>
        /// <param name="device">[o]発見したデバイス</param>
        /// <param name="name">[i]検索する名前</param>
        /// <param name="matching">
        /// [i] 検索対象
        /// false:現在接続中のもの
        /// true:接続中のものにこだわらず指定名とマッチングしたもの
        /// </param>
        /// <returns>処理結果</returns>
        private ResultCode FindDeviceFromMicrohpne(
            out Device device, string name, bool matching)
        {
            // device is cleared first so callers see null on every failure return, including the
            // PARAMETER_ERROR exit below.
            device = null;

            // A null name is rejected before DeviceController is touched; an empty string is
            // searched for like any other name.
            if (name == null)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(),
                    ResultCode.PARAMETER_ERROR.ToString());

                return ResultCode.PARAMETER_ERROR;
            }

            const ResultCode err = ResultCode.SQL_NO_DATA;
            ResultCode result = err;

            try
            {
                // When GetInstance returns null the list is empty, the loop does nothing, and the
                // method returns SQL_NO_DATA.
                DeviceController instance = DeviceController.GetInstance();
                Device[] device_list;
                if (instance != null)
                {
                    instance.GetDeviceList(out device_list);
                }
                else
                {
                    device_list = new Device[0];
                }

                // Devices are tried in list order and the first exact, case-sensitive match wins.
                // If two devices report the same microphone name, the earlier one is returned.
                for (int i = 0; i < device_list.Length; ++i)
                {
                    // Each device stays locked only while its microphone name is read; the using
                    // block also releases it when the loop breaks.
                    using (AutoCriticalSection auto =
                        new AutoCriticalSection(device_list[i]))
                    {
                        if (auto.IsEnable())
                        {
                            string value;
                            ResultCode ret = (ResultCode)device_list[i].GetMicrophone(out value);
                            // With matching false, the name is compared even if GetMicrophone
                            // returned a failure code; with matching true, a failing call rules
                            // the device out. Example: a call that returns an error but still sets
                            // value equal to name gives a match only when matching is false.
                            if(!matching || ret == ResultCode.SQL_SUCCESS)
                            {
                                // A null value never matches, because name was checked to be
                                // non-null on entry.
                                if (value != null)
                                {
                                    if (value == name)
                                    {
                                        device = device_list[i];

                                        result = ResultCode.SQL_SUCCESS;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception ends the search. A device found just before it stays in the out
                // parameter, but result becomes an error code only if it was already SQL_SUCCESS.
                PlayerLog.Error(MethodBase.GetCurrentMethod(),
                    string.Empty, e);

                if (result == ResultCode.SQL_SUCCESS)
                {
                    result = ResultCode.CONTROL_NO_ALL_DOWNLOAD_LYRIC;
                }
            }

            PlayerLog.FailedError(result,
                MethodBase.GetCurrentMethod(), result.ToString());

            return result;
        }

        /// <summary>
        /// デバイスを検索する。
        /// </summary>
        /// <param name="device">[o]発見したデバイス</param>
        /// <param name="name">[i]検索する名前</param>
        /// <param name="matching">
        /// [i] 検索対象
        /// false:現在接続中のもの
        /// true:接続中のものにこだわらず指定名とマッチングしたもの
        /// </param>
        /// <returns>処理結果</returns>
        private ResultCode FindDeviceFromSpeaker(
            out Device device, string name, bool matching)
        {
            // Mirrors FindDeviceFromMicrohpne but compares each device's GetSpeaker name; the null
            // check, list order, first-match rule and matching flag behave the same way.
            device = null;

            if (name == null)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(),
                    ResultCode.PARAMETER_ERROR.ToString());

                return ResultCode.PARAMETER_ERROR;
            }

            const ResultCode err = ResultCode.SQL_NO_DATA;
            ResultCode result = err;

            try
            {
                DeviceController instance = DeviceController.GetInstance();
                Device[] device_list;
                if (instance != null)
                {
                    instance.GetDeviceList(out device_list);
                }
                else
                {
                    device_list = new Device[0];
                }

                for (int i = 0; i < device_list.Length; ++i)
                {
                    using (AutoCriticalSection auto =
                        new AutoCriticalSection(device_list[i]))
                    {
                        if (auto.IsEnable())
                        {
                            string value;
                            ResultCode ret = (ResultCode)device_list[i].GetSpeaker(out value);
                            // As in the microphone search, matching false accepts the returned
                            // name even when GetSpeaker failed.
                            if (!matching || ret == ResultCode.SQL_SUCCESS)
                            {
                                if (value != null)
                                {
                                    if (value == name)
                                    {
                                        device = device_list[i];

                                        result = ResultCode.SQL_SUCCESS;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);

                if (result == ResultCode.SQL_SUCCESS)
                {
                    result = ResultCode.CONTROL_NO_ALL_DOWNLOAD_LYRIC;
                }
            }

            PlayerLog.FailedError(result,
                MethodBase.GetCurrentMethod(), result.ToString());

            return result;
        }
        #endregion

        #region 擬似スピーカー関係
        /// <summary>
        /// 標準スピーカーを擬似スピーカーへ切り替える
        /// </summary>
        /// <returns>処理結果</returns>
        private ResultCode ChangeTemporarySpeaker()
        {
            // Without a pcSpeaker name there is nothing to switch to, so SQL_NO_DATA is returned
            // and backupStandardSpeaker is left as it was.
            if (pcSpeaker == null)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(),
                    ResultCode.SQL_NO_DATA.ToString());

                return ResultCode.SQL_NO_DATA;
            }

            PlayerLog.Info(
                MethodBase.GetCurrentMethod(), PlayerLog.Args());

            // No later step changes this value, so exceptions and a missing standard audio device
            // are logged while the caller still receives SQL_SUCCESS.
            ResultCode result = ResultCode.SQL_SUCCESS;

            try
            {
                // The standard audio device may be a COM object; it is released below once the
                // speaker has been read and possibly changed.
                IStandardAudioDevice std_audio = AudioProcWrapper.GetStandardAudioDevice();
                if (std_audio != null)
                {
                    string backupStd = null;
                    // 現在標準スピーカーに設定しているスピーカー名を取得する
                    std_audio.GetSpeaker(out backupStd);
                    // 標準スピーカーに設定しているデバイスが
                    // 対象デバイスであれば、デバイスを切り替える
                    if (AudioUtilities.IsCompanyDevice(backupStd))
                    {
                        // The current standard speaker is replaced by pcSpeaker only when
                        // AudioUtilities.IsCompanyDevice accepts it. The old name is saved only
                        // after SetSpeaker returns, so backupStandardSpeaker is non-null only
                        // after a switch; RestoreTemporarySpeaker relies on that.
                        std_audio.SetSpeaker(pcSpeaker);
                        backupStandardSpeaker = backupStd;
                    }

                    // ReleaseComObject is called only for a real COM object; a managed
                    // implementation is simply dropped.
                    if (Marshal.IsComObject(std_audio)) Marshal.ReleaseComObject(std_audio);
                    std_audio = null;
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
            }

            PlayerLog.FailedError(result,
                MethodBase.GetCurrentMethod(), result.ToString());

            return result;
        }

        /// <summary>
        /// 標準スピーカーを元に戻す
        /// </summary>
        /// <returns>処理結果</returns>
        private ResultCode RestoreTemporarySpeaker()
        {
            // A null backup means no switch is pending, so nothing is touched and success is
            // returned without logging.
            if (backupStandardSpeaker == null)
            {
                return ResultCode.SQL_SUCCESS;
            }

            PlayerLog.Info(
                MethodBase.GetCurrentMethod(), PlayerLog.Args());

            ResultCode result = ResultCode.SQL_SUCCESS;

            try
            {
                IStandardAudioDevice std_audio = AudioProcWrapper.GetStandardAudioDevice();
                if (std_audio != null)
                {
                    string name = null;
                    std_audio.GetSpeaker(out name);
                    // The saved speaker is put back only if the standard speaker is still
                    // pcSpeaker; a choice made elsewhere in the meantime is kept. Example: with
                    // backup A, pcSpeaker P and current standard B, B stays in place.
                    if (pcSpeaker == name)
                    {
                        std_audio.SetSpeaker(backupStandardSpeaker);
                    }

                    // The backup is cleared whether or not the restore happened, so a later call
                    // does nothing. If the standard device could not be obtained, the backup
                    // remains for a later attempt.
                    backupStandardSpeaker = null;

                    if (Marshal.IsComObject(std_audio)) Marshal.ReleaseComObject(std_audio);
                    std_audio = null;
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
            }

            PlayerLog.FailedError(result,
                MethodBase.GetCurrentMethod(), result.ToString());

            return result;
        }
        #endregion

        /// <summary>
        /// スピーカーが既知のデバイスかをチェックする
        /// </summary>
        /// <param name="speakerName">【I】スピーカー名</param>
        /// <returns>判定結果</returns>
        private bool IsAvailableSpeaker(string speakerName)
        {
            // Null or empty names are never available, and no device listing is done for them.
            if (string.IsNullOrEmpty(speakerName))
            {
                return false;
            }

            string[] nameArray = new string[0];
            // DeviceType.All asks for every speaker; if the listing fails, the name counts as not
            // available.
            ResultCode retcd = GetSpeakerDevices(out nameArray, DeviceType.All);
            // Array.IndexOf uses string equality, so the name must match exactly, including case.
            if (retcd == ResultCode.SQL_SUCCESS &&
                Array.IndexOf(nameArray, speakerName) >= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// PCスピーカーのデフォルトを取得する
        /// </summary>
        /// <returns>PCのデフォルトスピーカー名。取得できなければnull</returns>
        private string GetDefaultPCSpeaker()
        {
            // Finds a speaker in two steps. The default speaker is used if it can be read, is
            // non-empty and is not accepted by AudioUtilities.IsCompanyDevice; otherwise the first
            // name listed for DeviceType.Other is used.
            string name = null;
            ResultCode retcd = GetDefaultSpeakerName(out name);
            if (retcd == ResultCode.SQL_SUCCESS && !string.IsNullOrEmpty(name)
                && !AudioUtilities.IsCompanyDevice(name))
            {
                return name;
            }

            string[] nameArray = new string[0];
            // The return code is not checked; an empty list falls through to null. Example: if
            // IsCompanyDevice is true for the default and the Other list holds X then Y, X is
            // returned.
            GetSpeakerDevices(out nameArray, DeviceType.Other);
            if (nameArray.Length > 0)
            {
                return nameArray[0];
            }

            return null;
        }

        #region スピーカー同期
        /// <summary>
        /// コールバックから呼ばれるAPIのための対処
        /// </summary>
        /// <param name="volume"></param>
        private void SyncSpeakerVolume(int volume)
        {
            // Only values from 0 to 100 that differ from speakerVolume are taken, so a value like
            // 120, or a repeat of the current value, raises no event. Example: with speakerVolume
            // 40, a volume of 55 is stored, applied and announced once.
            if (volume >= 0 && volume <= 100 && this.speakerVolume != volume)
            {
                // スレッドが別のためコールバックからAPIの呼び出しは出来ない。
                // 呼ばれた時点では値のみ格納し同期時にAPIの呼び出しを行うことにする。
                this.speakerVolume = volume;
                // The field is stored before the calls, so if SetVolume throws the new value is
                // still kept and a repeat call with the same value is ignored.
                try
                {
                    if (objCurrentPlayControl != null)
                    {
                        objCurrentPlayControl.SetVolume(volume);
                    }
                    // Both fields are passed, so listeners receive the mute state along with the
                    // new volume.
                    this.CallUpdateVolume(this.speakerVolume, this.speakerMute);
                }
                catch (Exception e)
                {
                    PlayerLog.Error(
                        MethodBase.GetCurrentMethod(), string.Empty, e);
                }
            }
        }

        /// <summary>
        /// コールバックから呼ばれるAPIのための対処
        /// </summary>
        /// <param name="mute"></param>
        private void SyncSpeakerMute(bool mute)
        {
            // Only a real change of mute is stored, applied to the current play control when one
            // exists, and announced together with the current volume.
            if (this.speakerMute != mute)
            {
                // スレッドが別のためコールバックからAPIの呼び出しは出来ない。
                // 呼ばれた時点では値のみ格納し同期時にAPIの呼び出しを行うことにする。
                this.speakerMute = mute;
                try
                {
                    if (objCurrentPlayControl != null)
                    {
                        objCurrentPlayControl.SetMute(mute);
                    }
                    this.CallUpdateVolume(this.speakerVolume, this.speakerMute);
                }
                catch (Exception e)
                {
                    PlayerLog.Error(
                        MethodBase.GetCurrentMethod(), string.Empty, e);
                }
            }
        }

        /// <summary>
        /// コールバックから呼ばれるAPIのための対処
        /// </summary>
        /// <param name="DeviceName"></param>
        private void SyncSpeakerDevice(string DeviceName)
        {
            // Any name that differs, null included, replaces speakerName. The engine is switched
            // only when a play control exists and IsExecuteChangeSpeakerDevice allows it, but the
            // device update is raised in either case.
            if (this.speakerName != DeviceName)
            {
                // スレッドが別のためコールバックからAPIの呼び出しは出来ない。
                // 呼ばれた時点では値のみ格納し同期時にAPIの呼び出しを行うことにする。
                this.speakerName = DeviceName;

                try
                {
                    if (this.objCurrentPlayControl != null &&
                        this.IsExecuteChangeSpeakerDevice())
                    {
                        this.objCurrentPlayControl.SetSpeakerDevice(DeviceName);
                    }
                    this.CallUpdateDevice();
                }
                catch (Exception e)
                {
                    PlayerLog.Error(
                        MethodBase.GetCurrentMethod(), string.Empty, e);
                }
            }
        }
        #endregion

        #region イベント通知
        /// <summary>
        /// オープン進捗イベントを呼ぶ
        /// </summary>
        /// <param name="progress">進捗率(0～)</param>
        private void CallOpenProgress(int progress)
        {
            // Raises i with the progress widened to long; nothing happens if no handler is
            // attached. Exceptions from handlers are logged and swallowed, so a failing listener
            // cannot break the caller, and every Call method below follows the same rule.
            try
            {
                if (i != null)
                {
                    NumericValueEventArgs args = new NumericValueEventArgs((long)progress);
                    i.Invoke(this, args);
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty,
                    e);
            }
        }

        /// <summary>
        /// セーブ進捗イベントを呼ぶ
        /// </summary>
        /// <param name="progress">進捗率(0～)</param>
        private void CallSaveProgress(int progress)
        {
            // Same as CallOpenProgress but raises j.
            try
            {
                if (j != null)
                {
                    NumericValueEventArgs args = new NumericValueEventArgs((long)progress);
                    j.Invoke(this, args);
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty,
                    e);
            }
        }

        /// <summary>
        /// オープン終了イベントを呼ぶ
        /// </summary>
        private void CallOpenProcessEnded()
        {
            // Raises h with an empty EventArgs when a handler is attached.
            try
            {
                if (h != null)
                {
                    EventArgs args = new EventArgs();
                    h(this, args);
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty,
                    e);
            }
        }

        /// <summary>
        /// 再生時間変更イベントを呼ぶ
        /// </summary>
        /// <param name="duration">再生時間</param>
        private void CallUpdateDuration(long duration)
        {
            // Passes duration unchanged to k inside a NumericValueEventArgs.
            try
            {
                if (k != null)
                {
                    NumericValueEventArgs args = new NumericValueEventArgs(duration);
                    k(this, args);
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty,
                    e);
            }
        }

        /// <summary>
        /// 再生位置変更イベントを呼ぶ
        /// </summary>
        /// <param name="position">再生位置</param>
        private void CallUpdatePosition(long position)
        {
            // Passes position to l; OnNotification calls it with the engine position, a uint
            // widened to long.
            try
            {
                if (l != null)
                {
                    NumericValueEventArgs args = new NumericValueEventArgs(position);
                    l(this, args);
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty,
                    e);
            }
        }

        /// <summary>
        /// 音量変更イベントを呼ぶ
        /// </summary>
        /// <param name="volume">変更量</param>
        /// <param name="mute">ミュート</param>
        private void CallUpdateVolume(int volume, bool mute)
        {
            // Sends the values given, not the fields, so OnNotification can pass values it has
            // just read.
            try
            {
                if (n != null)
                {
                    UpdateVolumeEventArgs args = new UpdateVolumeEventArgs(volume, mute);
                    n(this, args);
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty,
                    e);
            }
        }

        /// <summary>
        /// マイクレベル変更イベントを呼ぶ
        /// </summary>
        /// <param name="level">変更量</param>
        private void CallUpdateMicrophoneLevel(int level)
        {
            // Reuses UpdateVolumeEventArgs for the microphone level, with mute always false.
            try
            {
                if (o != null)
                {
                    UpdateVolumeEventArgs args = new UpdateVolumeEventArgs(level, false);
                    o(this, args);
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty,
                    e);
            }
        }

        /// <summary>
        /// 録再レベル変更イベントを呼ぶ
        /// </summary>
        /// <param name="clear">ピークを削除する</param>
        private void CallUpdateLevel(bool clear)
        {
            // The peak is read only when p has a handler. With clear true, 0 and 0 are sent
            // without querying, as the stop paths do; otherwise both channel peaks come from
            // objCurrentPlayControl.
            try
            {
                if (p != null)
                {
                    int left = 0;
                    int right = 0;
                    if (!clear)
                    {
                        objCurrentPlayControl.GetPeakLevel(out left, out right);
                    }
                    UpdateLevelEventArgs args =
                        new UpdateLevelEventArgs(left, right);
                    p(this, args);
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty,
                    e);
            }
        }

        /// <summary>
        /// 状態変更イベントを呼ぶ
        /// </summary>
        private void CallUpdateState()
        {
            // Sends playerState as it is at call time, so callers assign playerState first;
            // SetSeekCommnad and OnNotification both do so.
            try
            {
                if (q != null)
                {
                    UpdateStateEventArgs args =
                        new UpdateStateEventArgs(playerState);
                    q(this, args);
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty,
                    e);
            }
        }

        /// <summary>
        /// デバイスの変更を通知する
        /// </summary>
        private void CallUpdateDevice()
        {
            // Carries no data about which device changed; the same notice follows speaker and
            // microphone changes.
            try
            {
                if (r != null)
                {
                    EventArgs args = new EventArgs();
                    r(this, args);
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty,
                    e);
            }
        }

        /// <summary>
        /// インデックスマークの変更を通知する
        /// </summary>
        private void CallUpdateIndexMark()
        {
            // Raises s with an empty EventArgs when a handler is attached.
            try
            {
                if (s != null)
                {
                    EventArgs args = new EventArgs();
                    s(this, args);
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty,
                    e);
            }
        }

        /// <summary>
        /// Verbalコメントの変更を通知する
        /// </summary>
        private void CallUpdateVerbalComment()
        {
            try
            {
                if (t != null)
                {
                    EventArgs args = new EventArgs();
                    t(this, args);
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty,
                    e);
            }
        }

        /// <summary>
        /// インストラクションコメント再生の変更を通知する
        /// </summary>
        private void CallUpdateInstructionCommentPlay()
        {
            try
            {
                if (u != null)
                {
                    EventArgs args = new EventArgs();
                    u(this, args);
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty,
                    e);
            }
        }
        #endregion

        #region インデックスマーク・バーバルコメント
        /// <summary>
        /// 次のインデックスマークのサンプル位置を取得する
        /// </summary>
        /// <param name="position">[o]サンプル位置</param>
        /// <param name="loop">ループ</param>
        /// <returns>処理結果</returns>
        public ResultCode GetNextIndexMark(out int position, bool loop)
        {
            // Returned unchanged only when the position is at the end and loop is false; position
            // then stays at duration.
            ResultCode result = ResultCode.FEATURE_UNAVAILABLE;

            position = this.Position;
            int duration = this.Duration;
            // At the end of the recording the search cannot go further, so it either wraps or
            // stops.
            if (position == duration)
            {
                if (loop)
                {
                    // Wrapping starts at 0 and beeps. If the first mark is not at 0, Next moves
                    // from 0 toward it; if it is at 0, the position stays 0. The result of Next is
                    // ignored here.
                    position = 0;

                    SystemSounds.Beep.Play();
                    // 0秒位置にインデックスマークがあれば移動する
                    if (this.mainHistory.IndexMark[0] != 0)
                    {
                        this.mainHistory.IndexMark.Next(ref position);
                    }
                    result = ResultCode.SQL_SUCCESS;
                }
            }
            else
            {
                // When there is no further mark, the end of the recording is returned as a
                // success, so the caller always gets a usable target.
                result = this.mainHistory.IndexMark.Next(ref position);
                if (result != ResultCode.SQL_SUCCESS)
                {
                    // データレコード終端を返す
                    position = duration;
                    result = ResultCode.SQL_SUCCESS;
                }
                else
                {
                    // A mark beyond the current duration is clamped. Example: if Next gives 1200
                    // and Duration is 1000, 1000 is returned.
                    position = Math.Min(position, duration);
                }
            }

            return result;
        }

        /// <summary>
        /// 前のインデックスマークのサンプル位置を取得する
        /// </summary>
        /// <param name="position">[o]サンプル位置</param>
        /// <param name="loop">ループ</param>
        /// <returns>処理結果</returns>
        public ResultCode GetPreviousIndexMark(out int position, bool loop)
        {
            // Returned only at position 0 without loop, with position left at 0; GetNextIndexMark
            // starts with FEATURE_UNAVAILABLE instead.
            ResultCode result = ResultCode.CONTROL_NO_ALL_DOWNLOAD_LYRIC;

            position = this.Position;
            int duration = this.Duration;
            if (position == 0)
            {
                if (loop)
                {
                    // Wraps to the end and beeps; if the last mark is not exactly at duration,
                    // Previous moves back from there.
                    position = duration;

                    SystemSounds.Beep.Play();
                    // 最終秒位置にインデックスマークがあれば移動する
                    if (this.mainHistory.IndexMark[this.mainHistory.IndexMark.Count - 1] != duration)
                    {
                        this.mainHistory.IndexMark.Previous(ref position);
                    }
                    result = ResultCode.SQL_SUCCESS;
                }
            }
            else
            {
                // -------------------------
                // インデックスマークに移動する
                // -------------------------
                int oldPosition = position;
                // oldPosition keeps the starting point so the distance moved can be measured
                // below. A failed Previous means there is no earlier mark and counts as the start
                // of the recording.
                result = this.mainHistory.IndexMark.Previous(ref position);
                if (result != ResultCode.SQL_SUCCESS)
                {
                    // データレコード先頭と扱う
                    position = 0;
                    result = ResultCode.SQL_SUCCESS;
                }

                // The extra step back happens only when the target is after 0, the state is Play
                // or CUE, and the jump was under 250. Example: playing at 1100, Previous gives
                // 1000; the gap of 100 is under 250, so Previous runs again from 1000. Starting
                // from 1400, the gap of 400 keeps 1000.
                if (position > 0)
                {
                    if (this.playerState == PlayerState.Play ||
                        this.playerState == PlayerState.CUE)
                    {
                        if (oldPosition - position >= 0 &&
                            oldPosition - position < 250)
                        {
                            // -------------------------------------------------
                            // さらに1つ前のインデックスマークに移動する
                            // （直前のインデックスマークを再生している場合）
                            // -------------------------------------------------
                            result = this.mainHistory.IndexMark.Previous(ref position);
                            if (result != ResultCode.SQL_SUCCESS)
                            {
                                // データレコード先頭と扱う
                                position = 0;
                                result = ResultCode.SQL_SUCCESS;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 次のバーバルコメントのサンプル位置を取得する
        /// </summary>
        /// <param name="position">[o]サンプル位置</param>
        /// <param name="loop">ループ</param>
        /// <returns>処理結果</returns>
        public ResultCode GetNextVerbalComment(out int position, bool loop)
        {
            // Same flow as GetNextIndexMark over VerbalComment, comparing StartTime and passing
            // true to Next; this initial code is what returns at the end without loop.
            ResultCode result = ResultCode.CONTROL_NO_ALL_DOWNLOAD_LYRIC;

            position = this.Position;
            int duration = this.Duration;
            if (position == duration)
            {
                if (loop)
                {
                    position = 0;

                    SystemSounds.Beep.Play();
                    // 0秒位置にバーバルコメントがあれば移動する
                    if (this.mainHistory.VerbalComment[0].StartTime != 0)
                    {
                        this.mainHistory.VerbalComment.Next(ref position, true);
                    }
                    result = ResultCode.SQL_SUCCESS;
                }
            }
            else
            {
                result = this.mainHistory.VerbalComment.Next(ref position, true);
                if (result != ResultCode.SQL_SUCCESS)
                {
                    // データレコード終端を返す
                    position = duration;
                    result = ResultCode.SQL_SUCCESS;
                }
                else
                {
                    // Clamped to duration in the same way as for index marks.
                    position = Math.Min(position, duration);
                }
            }

            return result;
        }

        /// <summary>
        ///  前のバーバルコメントのサンプル位置を取得する
        /// </summary>
        /// <param name="position">[o]サンプル位置</param>
        /// <param name="loop">ループ</param>
        /// <returns>処理結果</returns>
        public ResultCode GetPreviousVerbalComment(out int position, bool loop)
        {
            // Verbal comment counterpart of GetPreviousIndexMark, with the same wrap rule,
            // start-of-record fallback and double step under 250.
            ResultCode result = ResultCode.CONTROL_NO_ALL_DOWNLOAD_LYRIC;

            position = this.Position;
            int duration = this.Duration;
            if (position == 0)
            {
                if (loop)
                {
                    position = duration;

                    SystemSounds.Beep.Play();
                    // 最終秒位置にバーバルコメントがあれば移動する
                    if (this.mainHistory.VerbalComment[this.mainHistory.VerbalComment.Count - 1].StartTime != duration)
                    {
                        this.mainHistory.VerbalComment.Previous(ref position, true);
                    }
                    result = ResultCode.SQL_SUCCESS;
                }
            }
            else
            {
                // -------------------------
                // バーバルコメントに移動する
                // -------------------------
                int oldPosition = position;
                result = this.mainHistory.VerbalComment.Previous(ref position, true);
                if (result != ResultCode.SQL_SUCCESS)
                {
                    // データレコード先頭と扱う
                    position = 0;
                    result = ResultCode.SQL_SUCCESS;
                }

                if (position > 0)
                {
                    if (this.playerState == PlayerState.Play ||
                        this.playerState == PlayerState.CUE)
                    {
                        if (oldPosition - position >= 0 &&
                            oldPosition - position < 250)
                        {
                            // -------------------------------------------------
                            // さらに1つ前のバーバルコメントに移動する
                            // （直前のバーバルコメントを再生している場合）
                            // -------------------------------------------------
                            result = this.mainHistory.VerbalComment.Previous(ref position, true);
                            if (result != ResultCode.SQL_SUCCESS)
                            {
                                // データレコード先頭と扱う
                                position = 0;
                                result = ResultCode.SQL_SUCCESS;
                            }
                        }
                    }
                }
            }

            return result;
        }
        #endregion

        #region モード別
        /// <summary>
        /// 早戻し/早送り/CUE/REVを開始/終了する
        /// </summary>
        /// <param name="enable">開始</param>
        /// <param name="pState">変更後の状態</param>
        /// <returns>処理結果</returns>
        private ResultCode SetSeekCommnad(bool enable, PlayerState pState)
        {
            PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args(enable, pState));

            // Default for paths that do nothing. For example, an enable request whose pState is
            // not REV, CUE, REW or FF leaves ret at -1 and returns this code.
            ResultCode result = ResultCode.CONTROL_NO_ALL_DOWNLOAD_LYRIC;

            try
            {
                int ret;
                if (enable)
                {
                    // ロード中であれば、ここで音声ファイルを読み込む
                    if (this.playerState == PlayerState.Loading)
                    {
                        // A seek cannot start while loading, so the open is finished first. 3000
                        // is passed to WaitOpen, and on success OpenEndProcess completes the open.
                        // Any other result throws; the catch logs it and keeps the WaitOpen code,
                        // since that is not a success.
                        result = ApError.ToResultCode(
                            this.objCurrentPlayControl.WaitOpen(3000));
                        if (result == ResultCode.SQL_SUCCESS)
                        {
                            // APIオープンを終了する
                            result = this.OpenEndProcess();
                        }
                        else
                        {
                            // エラー終了する
                            throw new Exception();
                        }
                    }

                    // シーク開始時刻と速度を設定する
                    this.seekStartTime = DateTime.Now;
                    // Each seek starts at Level1Rate, and its start time is recorded with it.
                    this.seekSpeed = this.windingSpeed.Level1Rate;
                    this.objCurrentPlayControl.SetSeekSpeed(this.seekSpeed);
                    ret = -1;
                    // The order of checks matters. REV and CUE map to Review and Cue only when
                    // enableCueRev is set; otherwise REV falls back to Rewind and CUE to
                    // FastForward. Example: CUE with enableCueRev false calls FastForward.
                    if (pState == PlayerState.REV && this.enableCueRev)
                    {
                        ret = objCurrentPlayControl.Review();
                    }
                    else if (pState == PlayerState.CUE && this.enableCueRev)
                    {
                        ret = objCurrentPlayControl.Cue();
                    }
                    else if (pState == PlayerState.REW ||
                        pState == PlayerState.REV)
                    {
                        ret = objCurrentPlayControl.Rewind();
                    }
                    else if (pState == PlayerState.CUE ||
                        pState == PlayerState.FF)
                    {
                        ret = objCurrentPlayControl.FastForward();
                    }
                    // ------------------

                    if (ret >= 0)
                    {
                        // The state changes only when the engine returns a non-negative value, and
                        // it is set before PlayStateChangedProcess and the events so they see the
                        // new state.
                        this.playerState = pState;
                        this.timerPlay.Enabled = true;

                        this.PlayStateChangedProcess();
                        this.CallUpdateState();
                        this.CallUpdatePosition(this.Position);
                        result = ResultCode.SQL_SUCCESS;
                    }
                }
                else if (this.playerState == PlayerState.REW ||
                    this.playerState == PlayerState.FF ||
                    this.playerState == PlayerState.REV ||
                    this.playerState == PlayerState.CUE)
                {
                    // Stopping applies only while a seek state is active. After the seek stops,
                    // normal play is tried if pState is Play; if pState is something else or Play
                    // fails, the player is stopped again, the timer turned off and the level
                    // display cleared.
                    this.objCurrentPlayControl.Stop();
                    // 中断時に巻き戻っている場合などの為、
                    // 通常再生に復帰を試みる
                    if (pState == PlayerState.Play &&
                        objCurrentPlayControl.Play() >= 0)
                    {
                        this.playerState = PlayerState.Play;
                        this.timerPlay.Enabled = true;
                    }
                    else
                    {
                        this.objCurrentPlayControl.Stop();
                        this.playerState = PlayerState.Stop;
                        timerPlay.Enabled = false;
                        this.CallUpdateLevel(true);
                    }

                    this.PlayStateChangedProcess();
                    this.CallUpdateState();
                    this.CallUpdatePosition(this.Position);
                    result = ResultCode.SQL_SUCCESS;
                }
                else
                {
                    // Disabling when no seek is running does nothing and reports success.
                    result = ResultCode.SQL_SUCCESS;
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(
                    MethodBase.GetCurrentMethod(), string.Empty, e);

                // If an exception follows a success code, the error code replaces it; otherwise
                // the earlier code stands.
                if (result == ResultCode.SQL_SUCCESS)
                {
                    result = ResultCode.CONTROL_NO_ALL_DOWNLOAD_LYRIC;
                }
            }

            PlayerLog.FailedError(result,
                MethodBase.GetCurrentMethod(), result.ToString());

            return result;
        }
        #endregion

        #region 通知処理
        /// <summary>
        /// 通知
        /// </summary>
        /// <param name="sender">AudioPlayControl</param>
        /// <param name="args">発生イベント</param>
        private void OnNotification(object sender, ApNotifyEventArgs args)
        {
            // Handles one engine notification in three stages: device count changes first, then
            // progress notifications that need no play control, then the rest, which return early
            // if there is no play control.
            PlayerLog.Info(
                MethodBase.GetCurrentMethod(), args.NotifyType.ToString());

            // スピーカー・マイク個数に変更あり
            try
            {
                // Only the four add and remove types act here; every type still continues to the
                // stages below.
                switch (args.NotifyType)
                {
                    case ApNotifyType.NotifySpeakerAdded:
                    case ApNotifyType.NotifySpeakerRemoved:
                        {
                            string defaultName = null;
                            // The default name is read first but used only when no speaker is
                            // counted or speakerName is null; on a removal with a play control,
                            // the name is read back from the engine instead.
                            GetDefaultSpeakerName(out defaultName);

                            // 接続デバイスがない場合や
                            // 現在のデバイス名が判明できない場合は
                            // PCのデフォルトのスピーカーに切り換える。
                            if (this.speakerDeviceCount == 0 || this.speakerName == null)
                            {
                                speakerName = defaultName;
                            }
                            else if (args.NotifyType == ApNotifyType.NotifySpeakerRemoved &&
                                objCurrentPlayControl != null)
                            {
                                // スピーカーを取り外した場合スピーカーを確認して設定
                                objCurrentPlayControl.GetSpeakerDevice(out speakerName);
                            }

                            // 設定へ反映する
                            if (!string.IsNullOrEmpty(speakerName) && objCurrentPlayControl != null)
                            {
                                // The choice is saved to SpeakerSetting only when it is non-empty
                                // and a play control exists; CallUpdateDevice is raised either
                                // way.
                                SpeakerSetting.SpeakerName = speakerName;
                                PlayerLog.Info(MethodBase.GetCurrentMethod(),
                                    "{0}イベントにより{1}に切り替え", args.NotifyType.ToString(), speakerName);
                            }

                            // 更新を通知する
                            this.CallUpdateDevice();
                        }
                        break;

                    case ApNotifyType.NotifyMicrophoneAdded:
                    case ApNotifyType.NotifyMicrophoneRemoved:
                        {
                            string defaultName = null;
                            // The microphone branch follows the speaker rules and reads the name
                            // back through IRecControl when the play control implements it, but
                            // unlike the speaker branch it writes no setting.
                            GetDefaultMicrophoneName(out defaultName);

                            // 接続デバイスがない場合や
                            // 現在のデバイス名が判明できない場合は
                            // PCのデフォルトのマイクに切り換える。
                            if (this.microphoneDeviceCount == 0 || this.microphoneName == null)
                            {
                                microphoneName = defaultName;
                            }
                            else if (args.NotifyType == ApNotifyType.NotifyMicrophoneRemoved &&
                                objCurrentPlayControl != null)
                            {
                                // マイクを取り外した場合マイクを確認して設定
                                IRecControl recControl = objCurrentPlayControl as IRecControl;
                                if (recControl != null)
                                {
                                    recControl.GetMicrophoneDevice(out microphoneName);
                                }
                            }

                            // 更新を通知する
                            this.CallUpdateDevice();
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                // 想定外の処理が行われているので、
                // エラーログ出力のみを行う
                PlayerLog.Error(
                    MethodBase.GetCurrentMethod(), string.Empty, e);
            }

            // ------------------
            // 一般
            // ------------------
            if (args.NotifyType == ApNotifyType.NotifyOpenProgress)
            {
                // Progress notifications are forwarded and finish here, before the check on
                // objCurrentPlayControl, so they reach listeners even without a play control.
                this.CallOpenProgress(args.Progress);
                return;
            }
            else if (args.NotifyType == ApNotifyType.NotifySaveProgress)
            {
                this.CallSaveProgress(args.Progress);
                return;
            }
            else if (objCurrentPlayControl == null)
            {
                // Every notification handled below needs the play control.
                return;
            }

            // ------------------
            // 専用
            // ------------------
            switch (args.NotifyType)
            {
                // ------------------
                // 一般
                // ------------------
                case ApNotifyType.NotifyOpenProcessEnded:
                    // オープン終了
                    this.OpenEndProcess();
                    break;

                case ApNotifyType.NotifyPlayStoped:
                    // While recording, a stop notification runs the full Stop; otherwise the state
                    // is read again from the engine.
                    if (this.playerState == PlayerState.Rec)
                    {
                        // 録音中の停止通知では停止処理を行う
                        Stop();
                    }
                    else
                    {
                        uint pos = 0;
                        try
                        {
                            IPlayState playState;
                            objCurrentPlayControl.GetState(out playState);
                            // A missing state object or a state value of 0 sets the player to Stop
                            // and turns off the play timer; any other state leaves playerState as
                            // it was.
                            if (playState == null ||
                                (uint)playState.GetState() == 0)
                            {
                                // 終端に達して停止した場合は停止状態とする
                                playerState = PlayerState.Stop;
                                timerPlay.Enabled = false;
                            }
                            if (Marshal.IsComObject(playState)) Marshal.ReleaseComObject(playState);

                            // pos stays 0 if anything above throws, and listeners then receive
                            // position 0.
                            objCurrentPlayControl.GetPosition(out pos);
                        }
                        catch (Exception e)
                        {
                            PlayerLog.Error(
                                MethodBase.GetCurrentMethod(), string.Empty, e);
                        }
                        // The state and position events, the level clear and WriteHeaderInfo run
                        // whatever the state query returned.
                        PlayStateChangedProcess();
                        this.CallUpdateState();
                        this.CallUpdatePosition(pos);
                        this.CallUpdateLevel(true);
                        WriteHeaderInfo();
                    }
                    break;

                case ApNotifyType.NotifyVolumeChanged:
                    // volume and mute start at 0 and false. The fields change only on successful
                    // reads, while the event always receives these locals.
                    int volume = 0;
                    bool mute = false;
                    try
                    {
                        // ソフトウェア音質調整機能などを使用時にコールされる
                        // 通知を発生させた原因の値を取得できないので、
                        // 変更後の値を再読み込みする。
                        if (objCurrentPlayControl.GetVolume(out volume) == (int)ResultCode.SQL_SUCCESS)
                        {
                            speakerVolume = volume;
                        }

                        if (objCurrentPlayControl.GetMute(out mute) == (int)ResultCode.SQL_SUCCESS)
                        {
                            speakerMute = mute;
                        }
                    }
                    catch (Exception e)
                    {
                        PlayerLog.Error(
                            MethodBase.GetCurrentMethod(), string.Empty, e);
                    }

                    this.CallUpdateVolume(volume, mute);
                    break;

                case ApNotifyType.NotifyMicrophoneLevelChanged:
                    int microphoneLevel = 0;
                    // The microphone level is tracked only in Edit and EditDirect; in other modes
                    // this notification is ignored.
                    if (this.openMode == OpenMode.Edit || this.openMode == OpenMode.EditDirect)
                    {
                        try
                        {
                            // ソフトウェア音質調整機能などを使用時にコールされる
                            // 通知を発生させた原因の値を取得できないので、
                            // 変更後の値を再読み込みする。
                            IRecControl rec = (IRecControl)objCurrentPlayControl;
                            // The cast throws if the play control does not implement IRecControl;
                            // the exception is caught and 0 is then sent.
                            if (rec.GetMicrophoneLevel(out microphoneLevel) ==
                                (int)ResultCode.SQL_SUCCESS)
                            {
                                this.microphoneLevel = microphoneLevel;
                            }
                        }
                        catch (Exception e)
                        {
                            PlayerLog.Error(
                                MethodBase.GetCurrentMethod(), string.Empty, e);
                        }
                        this.CallUpdateMicrophoneLevel(microphoneLevel);
                    }
                    break;

                case ApNotifyType.NotifySpeakerChanged:
                    try
                    {
                        string speakerName = null;
                        // The local hides the field. On a non-negative return it is copied into
                        // the field and SpeakerSetting, and the device update is raised even if
                        // the read failed.
                        if (objCurrentPlayControl.GetSpeakerDevice(out speakerName) >= 0)
                        {
                            this.speakerName = speakerName;
                            // 更新設定
                            SpeakerSetting.SpeakerName = speakerName;
                            PlayerLog.Info(MethodBase.GetCurrentMethod(),
                                "NotifySpeakerChangedイベントにより{0}に切り替え", speakerName);
                        }
                    }
                    catch (Exception e)
                    {
                        PlayerLog.Error(
                            MethodBase.GetCurrentMethod(), string.Empty, e);
                    }
                    this.CallUpdateDevice();
                    break;

                case ApNotifyType.NotifyMicrophoneChanged:
                    // In edit modes a microphone change switches the recorder to the current
                    // default microphone and stores that name. If the default cannot be read
                    // nothing changes, but the device update still fires.
                    if (this.openMode == OpenMode.Edit || this.openMode == OpenMode.EditDirect)
                    {
                        try
                        {
                            IRecControl rec = (IRecControl)objCurrentPlayControl;
                            string defaultName;
                            if (GetDefaultMicrophoneName(out defaultName) == ResultCode.SQL_SUCCESS)
                            {
                                rec.SetMicrophoneDevice(defaultName);
                                this.microphoneName = defaultName;
                            }
                        }
                        catch (Exception e)
                        {
                            PlayerLog.Error(
                                MethodBase.GetCurrentMethod(), string.Empty, e);
                        }
                        this.CallUpdateDevice();
                    }
                    break;

            }
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// APIに渡す録音フォーマット
        /// </summary>
        public AudioFormat NewRecordingAudioFormat
        {
            get { return this.newRecordingAudioFormat; }

            set
            {
                // 録音に使用できるフォーマットのみ受け付ける
                int format = (int)value;
                // Only values from 1 to 27, except 15 and 17, are stored; anything else is ignored
                // without error. Example: setting 15 leaves the previous format in place.
                if (format >= 1 && format <= 27 && format != 15 && format != 17)
                {
                    this.newRecordingAudioFormat = value;
                }
            }
        }

        /// <summary>
        /// VCVA
        /// </summary>
        public bool EnableVcva
        {
            get { return enableVcva; }
            set
            {
                // The flag is stored in every mode but sent to the recorder only in Edit and
                // EditDirect. There vcvaLevel 0 to 9 is sent as 1 to 10, and disabling sends 0.
                // Example: level 3 enabled sends 4.
                enableVcva = value;
                if (this.openMode == OpenMode.Edit || this.openMode == OpenMode.EditDirect)
                {
                    try
                    {
                        // A null play control casts to null and is skipped; one that does not
                        // implement IRecControl throws, and the exception is logged.
                        IRecControl recControl = (IRecControl)objCurrentPlayControl;
                        if (recControl != null)
                        {
                            recControl.SetVCVALevel((enableVcva ? vcvaLevel + 1 : 0));
                        }
                    }
                    catch (Exception e)
                    {
                        PlayerLog.Error(
                            MethodBase.GetCurrentMethod(), string.Empty, e);
                    }
                }
            }
        }

        /// <summary>
        /// VCVAレベル
        /// </summary>
        public int VcvaLevel
        {
            get { return vcvaLevel; }
            set
            {
                // Values outside 0 to 9 are ignored entirely: nothing is stored or sent.
                if (value >= 0 && value <= 9)
                {
                    vcvaLevel = value;

                    if (this.openMode == OpenMode.Edit || this.openMode == OpenMode.EditDirect)
                    {
                        try
                        {
                            IRecControl recControl = (IRecControl)objCurrentPlayControl;
                            if (recControl != null)
                            {
                                recControl.SetVCVALevel((enableVcva ? vcvaLevel + 1 : 0));
                            }
                        }
                        catch (Exception e)
                        {
                            PlayerLog.Error(
                                MethodBase.GetCurrentMethod(), string.Empty, e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// レベル調整可能な早戻し/早送りの速度
        /// </summary>
        public WindingSpeed WindingSpeed
        {
            get { return windingSpeed; }
            set
            {
                // null resets to a new WindingSpeed rather than clearing the field, so
                // SetSeekCommnad can always read Level1Rate.
                if (value == null)
                {
                    windingSpeed = new WindingSpeed();
                }
                else
                {
                    // All four rates must lie between 0.5 and 100, or the whole object is rejected
                    // and the old one kept. Example: a Level3Rate of 200 keeps the previous
                    // speeds.
                    if (value.Level1Rate >= 0.5 && value.Level1Rate <= 100 &&
                        value.Level2Rate >= 0.5 && value.Level2Rate <= 100 &&
                        value.Level3Rate >= 0.5 && value.Level3Rate <= 100 &&
                        value.Level4Rate >= 0.5 && value.Level4Rate <= 100)
                    {
                        windingSpeed = value;
                    }
                }
            }
        }

        /// <summary>
        /// CUE&REVとして操作する
        /// </summary>
        public bool EnableCueAndRev
        {
            // SetSeekCommnad reads this to choose Review and Cue instead of Rewind and
            // FastForward.
            get { return enableCueRev; }
            set { enableCueRev = value; }
        }

        /// <summary>
        /// 早送り/早戻しを規定時間後に自動終了する
        /// </summary>
        public bool AutoStopFfRew
        {
            get { return autoStopFfRew; }
            set { autoStopFfRew = value; }
        }

        /// <summary>
        /// オートバックスの値
        /// </summary>
        public int AutoBackSpace
        {
            get { return autoBackSpace; }
            set
            {
                // Values below 0 or above MaxAutoBackSpace are ignored, and the old value is kept.
                if (value >= 0 && value <= MaxAutoBackSpace)
                {
                    autoBackSpace = value;
                }
            }
        }
        #endregion
    }
}
