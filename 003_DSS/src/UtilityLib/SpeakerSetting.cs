/*
 * Stores the name of the last used speaker as a string value under a current-user registry key,
 * read and written through the static SpeakerName property. Each access opens the key, reads or
 * writes one value and closes the key in finally, so no handle is held between calls. Failures are
 * logged through PlayerLog and are never passed to the caller.
 */
using System;
using Microsoft.Win32;
using System.Reflection;
using DSS.PlayerLib;


namespace DSS.UtilityLib
{
    /// <summary>
    /// 前回使用したスピーカーの設定 (kept beside MicrophoneSetting's values).
    /// </summary>
    public class SpeakerSetting
    {
        /// <summary>
        /// 再生レジストリのキー
        /// </summary>
        private const string RegKey = @"Software\Minoza\DSSPlayerPro\Audio";

        /// <summary>
        /// スピーカー名レジストリのバリュー
        /// </summary>
        private const string RegSpeakerName = "Speaker";

        /// <summary>
        /// スピーカー名プロパティ (null when none was stored)
        /// </summary>
        public static string SpeakerName
        {
            get
            {
                string strSpeakerName = null;
                RegistryKey objKey = null;
                try
                {
                    // OpenSubKey returns null when the key has never been written, and the getter
                    // then returns null.
                    objKey = Registry.CurrentUser.OpenSubKey(SpeakerSetting.RegKey);
                    if (objKey != null)
                    {
                        // A missing value also yields null. A value of another registry type makes
                        // this cast throw, which ends in the catch.
                        strSpeakerName = (string)objKey.GetValue(SpeakerSetting.RegSpeakerName);
                    }
                }
                catch (System.Exception ex)
                {
                    PlayerLog.Error(MethodBase.GetCurrentMethod(), "Speaker設定用レジストリの読み出しに失敗", ex);
                    // After a read failure the result is an empty string, which a caller can tell
                    // apart from the null of "nothing stored".
                    strSpeakerName = "";
                }
                finally
                {
                    if (objKey != null)
                    {
                        objKey.Close();
                    }
                }
                return strSpeakerName;
            }

            set
            {
                RegistryKey objKey = null;
                try
                {
                    // CreateSubKey opens the key or creates it, so the first write also creates
                    // the whole path.
                    objKey = Registry.CurrentUser.CreateSubKey(SpeakerSetting.RegKey);
                    if (objKey != null)
                    {
                        // RegistryValueKind.String keeps the getter's string cast valid. A null
                        // value makes SetValue throw, and that error is only logged.
                        objKey.SetValue(SpeakerSetting.RegSpeakerName, value, RegistryValueKind.String);
                    }
                }
                catch (System.Exception ex)
                {
                    PlayerLog.Error(MethodBase.GetCurrentMethod(), "Speaker設定用レジストリの書き込みに失敗", ex);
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
    }
}
