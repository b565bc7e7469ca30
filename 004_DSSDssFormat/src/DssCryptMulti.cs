using System;
using System.IO;

namespace DSS.DssFormat
{
    /// <summary>
    /// Password encryption of dictation files through the DSS library (DssEncryptW / DssDecryptW),
    /// locally or, in VPN mode, on the remote side. The library marks the header of an encrypted
    /// file, so EncryptionStatus tells an encrypted file.
    /// </summary>
    public static class DssCryptMulti
    {
        /// <summary>
        /// Whether the header of the file says it is encrypted. A file that cannot be opened is
        /// not.
        /// </summary>
        public static bool IsEncrypted(string filePath, bool isVpnMode)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            using (DssHeaderControl header = DssHeaderControl.GetHeaderControl(filePath, isVpnMode))
            {
                return header != null && header.EncryptionStatus == DssEncryptStatus.Encrypt;
            }
        }

        /// <summary>
        /// Whether the password decrypts the file: it is decrypted into a temporary file, which is
        /// removed again. The file itself is not changed.
        /// </summary>
        public static DssHeaderResult DecryptTest(string filePath, string password, bool isVpnMode)
        {
            if (string.IsNullOrEmpty(filePath) || password == null)
            {
                return DssHeaderResult.ErrorInvalidParam;
            }
            string work = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Path.GetExtension(filePath));
            try
            {
                return DecryptFile(work, filePath, password, null, 0, isVpnMode);
            }
            finally
            {
                if (File.Exists(work))
                {
                    File.Delete(work);
                }
            }
        }

        /// <summary>
        /// Encrypts source into dest (the same path encrypts in place).
        /// </summary>
        /// <param name="callback">progress 0-100; a nonzero return stops</param>
        /// <param name="encryptionFormat">the format chosen by the user; the library has one</param>
        public static DssHeaderResult EncryptFile(string dest, string source, string password, DssProgressFunc callback, int param, bool isVpnMode, Enum encryptionFormat)
        {
            if (string.IsNullOrEmpty(dest) || string.IsNullOrEmpty(source) || string.IsNullOrEmpty(password))
            {
                return DssHeaderResult.ErrorInvalidParam;
            }
            return isVpnMode
                ? DssFormatWrapper.DssEncryptW_VPN(dest, source, password, callback, param)
                : DssFormatWrapper.DssEncryptW(dest, source, password, callback, param);
        }

        /// <summary>
        /// Decrypts source into dest (the same path decrypts in place).
        /// </summary>
        public static DssHeaderResult DecryptFile(string dest, string source, string password, DssProgressFunc callback, int param, bool isVpnMode)
        {
            if (string.IsNullOrEmpty(dest) || string.IsNullOrEmpty(source) || password == null)
            {
                return DssHeaderResult.ErrorInvalidParam;
            }
            return isVpnMode
                ? DssFormatWrapper.DssDecryptW_VPN(dest, source, password, callback, param)
                : DssFormatWrapper.DssDecryptW(dest, source, password, callback, param);
        }
    }
}
