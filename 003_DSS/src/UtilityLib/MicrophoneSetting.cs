/*
 * Keeps the PC microphone name and the recording device type as two values under one key in the
 * current user's registry, behind static properties. Each accessor opens the key, or creates it
 * when writing, handles one value and closes the key in finally. Failures are logged through
 * PlayerLog and are not passed on to the caller.
 */
using System;
using Microsoft.Win32;
using System.Reflection;
using DSS.PlayerLib;


namespace DSS.UtilityLib
{
    /// <summary>
    /// MicrophoneSetting の概要の説明です。
    /// </summary>
    public class MicrophoneSetting
    {
        /// <summary>
        /// 再生レジストリのキー
        /// </summary>
        private const string RegKey = @"Software\Minoza\DSSPlayerPro\Audio";

        /// <summary>
        /// PCマイク名レジストリのバリュー
        /// </summary>
        private const string RegPCMicrophoneName = "PCMicrophone";

        /// <summary>
        /// 録音デバイスタイプレジストリのバリュー
        /// </summary>
        private const string RegMicrophoneType = "MicrophoneType";

        /// <summary>
        /// 録音デバイスタイプ
        /// </summary>
        public enum MicType : uint
        {
            /// <summary>PCマイク</summary>
            Mic_PC = 0x0001,
            /// <summary>ポータブル機器のマイク</summary>
            Mic_Device = 0x0002,
            /// <summary>不明デバイス</summary>
            Mic_Unknown = 0x0000
        }

        #region プロパティ

        /// <summary>
        /// PCマイク名プロパティ
        /// </summary>
        public static string MicrophoneName
        {

            get
            {
                // Returns null when the key or the value is absent, but "" when the read throws,
                // so callers can get either.
                string strMicName = null;

                RegistryKey objKey = null;

                try
                {
                    // OpenSubKey opens the key read-only and returns null if it does not exist.
                    objKey = Registry.CurrentUser.OpenSubKey(MicrophoneSetting.RegKey);
                    if (objKey != null)
                    {
                        // レジストリから値の取得
                        strMicName = (string)objKey.GetValue(MicrophoneSetting.RegPCMicrophoneName);
                    }
                }
                catch (System.Exception ex)
                {
                    PlayerLog.Error(MethodBase.GetCurrentMethod(), "Microphone設定用レジストリの読み出しに失敗", ex);
                    strMicName = "";
                }
                finally
                {
                    if (objKey != null)
                    {
                        // Runs whether the read succeeded or threw, so the handle is closed on
                        // every path.
                        objKey.Close();
                    }
                }

                return strMicName;
            }

            set
            {

                RegistryKey objKey = null;
                try
                {
                    // CreateSubKey creates the key when it is missing, so the first write builds
                    // it.
                    objKey = Registry.CurrentUser.CreateSubKey(MicrophoneSetting.RegKey);
                    if (objKey != null)
                    {
                        // レジストリへ値の書き込み
                        objKey.SetValue(MicrophoneSetting.RegPCMicrophoneName, value, RegistryValueKind.String);
                    }
                }
                catch (System.Exception ex)
                {
                    // The error is only logged; the caller cannot tell that the name was not
                    // stored.
                    PlayerLog.Error(MethodBase.GetCurrentMethod(), "Microphone設定用レジストリの書き込みに失敗", ex);
                }
                finally
                {
                    if (objKey != null)
                    {
                        objKey.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 録音デバイスタイププロパティ
        /// </summary>
        public static MicType MicrophoneType
        {

            get
            {
                MicType eMicType = MicType.Mic_Unknown;

                RegistryKey objKey = null;

                try
                {
                    objKey = Registry.CurrentUser.OpenSubKey(MicrophoneSetting.RegKey);
                    if (objKey != null)
                    {
                        // A missing value makes this unboxing cast throw, and so does a value
                        // stored as another kind; both are caught and yield Mic_Unknown with an
                        // error logged.
                        int nData = (int)objKey.GetValue(MicrophoneSetting.RegMicrophoneType);
                        // Only 1 and 2 map to members; a stored 3, for example, yields
                        // Mic_Unknown.
                        if (nData == 0x0001)
                        {
                            eMicType = MicType.Mic_PC;
                        }
                        else if (nData == 0x0002)
                        {
                            eMicType = MicType.Mic_Device;
                        }
                        else
                        {
                            eMicType = MicType.Mic_Unknown;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    PlayerLog.Error(MethodBase.GetCurrentMethod(), "MicrophoneType設定用レジストリの読み出しに失敗", ex);
                    eMicType = MicType.Mic_Unknown;
                }
                finally
                {
                    if (objKey != null)
                    {
                        objKey.Close();
                    }
                }

                return eMicType;
            }

            set
            {

                RegistryKey objKey = null;
                try
                {
                    objKey = Registry.CurrentUser.CreateSubKey(MicrophoneSetting.RegKey);
                    if (objKey != null)
                    {
                        // Stored as a DWORD holding the enum's number, for example Mic_Device as
                        // 2, which is what the getter decodes.
                        objKey.SetValue(MicrophoneSetting.RegMicrophoneType, (int)value, RegistryValueKind.DWord);
                    }
                }
                catch (System.Exception ex)
                {
                    PlayerLog.Error(MethodBase.GetCurrentMethod(), "MicrophoneType設定用レジストリの書き込みに失敗", ex);
                }
                finally
                {
                    if (objKey != null)
                    {
                        objKey.Close();
                    }
                }

            }
        }
        #endregion
    }
}
