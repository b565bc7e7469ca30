using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace DSS.UtilityLib
{
    using ResultCode = DSS.FileOperationLib.ResultCode;
    /// <summary>
    /// 拡張子からファイル名を取得クラス
    /// </summary>
    public class ExtensionTypeName
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private ExtensionTypeName()
        {
        }

        /// <summary>
        /// ファイルの拡張子から、ファイル名を取得する
        /// </summary>
        /// <remarks>
        /// ファイルの関連付けを行っていない場合、「ファイル」となる。
        /// </remarks>
        public static ResultCode GetExtensionTypeName(out string strTypeName, string strExtension)
        {
            ResultCode eRes = ResultCode.E_FAIL;
            strTypeName = null;

            if (string.IsNullOrEmpty(strExtension))
            {
                return ResultCode.E_FAIL;
            }

            string strExt;
            // Accepts "wav" or ".wav"; both become ".WAV" before the lookup.
            if (strExtension.Substring(0, 1) != ".")
            {
                strExt = string.Format(".{0}", strExtension);
            }
            else
            {
                strExt = strExtension;
            }
            strExt = strExt.ToUpper();

            try
            {
                // USEFILEATTRIBUTES lets the shell answer from the extension alone, so no file
                // needs to exist. No icon handle is requested, so none has to be released.
                SHGFI fi = (SHGFI.TYPENAME | SHGFI.SMALLICON | SHGFI.USEFILEATTRIBUTES);
                SHFILEINFO shfi = new SHFILEINFO();
                Win32.SHGetFileInfo(strExt, 0, ref shfi, (uint)Marshal.SizeOf(shfi), fi);

                // An empty type name is reported as a failure, not as a name.
                if (string.IsNullOrEmpty(shfi.szTypeName))
                {
                    return ResultCode.E_FAIL;
                }

                strTypeName = shfi.szTypeName;

                eRes = ResultCode.Success;

            }
            catch (Win32Exception)
            {

            }

            return eRes;
        }
    }
}
