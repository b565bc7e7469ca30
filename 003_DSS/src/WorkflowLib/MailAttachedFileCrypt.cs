/*
 * Decrypts files whose names end in one of two suffixes, using a CryptoAPI RC4 key derived from an
 * MD5 hash of a password. Decrypt chooses the output path, checks free disk space and looks for a
 * footer marker in the source. It then streams the source through CryptDecrypt in 1024-byte
 * chunks. The first decrypted chunk must pass CheckHeader before any output file is created, so a
 * wrong password is caught early. UpdateProgress reports 0, intermediate values up to 99, and 100
 * on success, while Cancel stops the loop between chunks. IsOLMENC tests the same name suffixes
 * that Decrypt strips to build a default output name.
 */
using System;
using System.IO;
using System.Text;

using DSS.UtilityLib;

namespace DSS.WorkflowLib
{
    using ResultCode = DSS.FileOperationLib.ResultCode;
	/// <summary>
	/// xND
	/// </summary>
	public sealed class MailAttachedFileCrypt 
	{
		// \t@
		private const string FileIdent_Minoza = "_OLMENC";
		// p\@
		private const string FileIdent_ZenvaTix = "_20";

		// \[
		private const string HooterID = "OLMENC";

		// oR Ti@
		private const int CryptProcessSize = 1024;

		/// <summary>
		/// Reset to false at the start of every Decrypt call and polled before each chunk, so
		/// Cancel only has an effect when it is set while a decryption is running, for example from
		/// an UpdateProgress handler or from another thread.
		/// </summary>
		private bool cancelFlag/* = false*/;
		/// <summary>
		/// Raised on the thread that runs Decrypt, with the source path, the chosen output path and
		/// a percentage.
		/// </summary>
		public event DecryptProgressEventHandler UpdateProgress;


		#region CustomMethod

        /// <summary>
        /// w肳ꂽt@CMinozä[tt@C`tĂ邩Ԃ܂B
        /// </summary>
        /// <param name="path">w肷镊pXB</param>
        /// <returns>w肳ꂽtQ[gt@CMinozä[tt@C`tĊmFԂ܂B</returns>
        /// <remarks>
        /// tt@C؂p$S
        /// </remarks>
		public bool IsOLMENC(string path)
		{
			// A null path counts as no match rather than as an error.
			if (path == null)
				return(false);

			bool result = false;

			try
			{
				// Only the name without its extension is tested, and it must be longer than the
				// suffix: rec_OLMENC.dss matches, but _OLMENC.dss does not, because its name
				// length is exactly 7. Any exception from path parsing leaves result false.
				string name = Path.GetFileNameWithoutExtension(path);

				// tt@C`
				if (name.Length > 7 && name.Substring(name.Length - 7, 7) == FileIdent_Minoza)
					result = true;
				// M2COXe
				else if (name.Length > 3 && name.Substring(name.Length - 3, 3) == FileIdent_ZenvaTix)
					result = true;
			}
			catch(Exception)
			{}

			return(result);
		}

		#endregion CustomMethod

		#region Crypt/Decrypt

        /// <summary>
        /// w肳ꂽt@Cw镊pXɍ`Ut@Cɓ܂B
        /// </summary>
        /// <param name="dest">ÍꂽtQ[gt@CXBtõtf֐͏OpXB</param>
        /// <param name="source">`Ut@C̃pX</param>
        /// <param name="password">Ãp[hB</param>
        /// <returns>ÍꂽtQ[gt@CXԂB</returns>
		public ResultCode Decrypt(ref string dest, string source, string password)
		{
            // Uses overwrite false, so an existing file at the output path sends the path through
            // FilenameGenerater.GetSequentialName before anything is written.
            return (Decrypt(ref dest, source, password, false));
		}

        /// <summary>
        /// w肳ꂽt@Cw镊pXɍ`UĥtBUڰogɓ܂B
        /// </summary>
        /// <param name="dest">ÍꂽtQ[gt@CXBtõtf֐͏OpXB</param>
        /// <param name="source">`Ut@C̃pX</param>
        /// <param name="password">Ãp[hB</param>
        /// <param name="overwrite">tQ[gt@CɓꍇǱɓĂ邩ǂAvۑsꍇ͂trueB</param>
        /// <returns>ÍꂽtQ[gt@CXԂB</returns>
        public ResultCode Decrypt(ref string dest, string source, string password, bool overwrite)
        {
            // Decrypting a file onto its own path is rejected as an invalid parameter, and a
            // missing source fails before any output is touched.
            if (source == null || password == null || dest == source)
                return (ResultCode.InvalidParameter);
            if (!File.Exists(source))
                return(ResultCode.FileAccessError);

            // Cleared here so that a Cancel left true from an earlier run does not abort this one.
            cancelFlag = false;

            string destPath = dest;
            // With no dest given, the output name comes from the source: C:\a\rec_OLMENC.dss
            // becomes C:\a\rec.dss and C:\a\rec_20.wav becomes C:\a\rec.wav. Any other name gets a
            // name from FilenameGenerater.GetSequentialName based on the source.
            if (destPath == null || destPath.Length == 0)
            {
                // tt@CMINOZAIÌꍇtt@CȊO̓͂ۑ
                string dir, name, ext;
                dir = Path.GetDirectoryName(source);
                name = Path.GetFileNameWithoutExtension(source);
                ext = Path.GetExtension(source);
                if (name.Length > 7 && name.Substring(name.Length - 7, 7) == FileIdent_Minoza)
                    destPath = string.Format("{0}{1}", Path.Combine(dir, name.Substring(0, name.Length - 7)), ext);
                else if (name.Length > 3 && name.Substring(name.Length - 3, 3) == FileIdent_ZenvaTix)
                    destPath = string.Format("{0}{1}", Path.Combine(dir, name.Substring(0, name.Length - 3)), ext);
                else // ʌ`UtBvZbgɕۑ
                    FilenameGenerater.GetSequentialName(out destPath, source);
            }

            // t@CF㏑zAmۂ镔ɃAZX\A㏑֎~[hꍇ͏㏑B
            // t@Cz݂382hf͂݋t@C1000ԂȉB
            if (File.Exists(destPath) && !overwrite)
                FilenameGenerater.GetSequentialName(out destPath, destPath);

            // eʌvZ
            ulong lpFreeBytesAvailable = 0;
            ulong lpTotalNumberOfBytes = 0;
            ulong lpTotalNumberOfFreeBytes = 0;
            FileInfo orgFile = new FileInfo(source);
            // Compares the whole encrypted size with the bytes available to the caller on the
            // destination volume. RC4 keeps the data size and the trailer is only removed, so the
            // output never needs more space than the source.
            Win32.GetDiskFreeSpaceEx(Path.GetDirectoryName(destPath),
                                    out lpFreeBytesAvailable,
                                    out lpTotalNumberOfBytes,
                                    out lpTotalNumberOfFreeBytes);
            if ((ulong)orgFile.Length > lpFreeBytesAvailable)
                return(ResultCode.OutOfDiskSpace);

            // tt@CڂŃtbideBēĂ邩
            bool existsFooterID = false;
            // The last 8 bytes of the encrypted file are examined without decrypting; the first 6
            // of them must read as HooterID in the default ANSI code page. The stream is closed
            // before decryption reopens the file.
            FileStream fsSource = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] rawFooterID;
            if (fsSource != null)
            {
                rawFooterID = new byte[6];
                fsSource.Position = orgFile.Length - 8;
                fsSource.Read(rawFooterID, 0, 6);
                if (Encoding.Default.GetString(rawFooterID) == HooterID)
                    existsFooterID = true;
                fsSource.Close();fsSource.Dispose();fsSource=null;
            }

            // tBCÌś߂̏
            IntPtr hProvider = IntPtr.Zero;
            IntPtr hHash = IntPtr.Zero;
            IntPtr hKey = IntPtr.Zero;
            ResultCode retVal = 0;
            try
            {
                // The provider must exist before the hash and the key are made. A failure in any
                // of these three steps releases what was acquired so far and returns Unknown.
                hProvider = this.CreateProvider();
                if (hProvider != IntPtr.Zero)
                {
                    // An MD5 hash is taken over the bytes MultiByteString produces from the
                    // password, and CryptDeriveKey turns that hash into an RC4 key, so the same
                    // password gives the same key.
                    bool res = Win32.CryptCreateHash(hProvider, CRYPT_ALGORITHM.CALG_MD5, IntPtr.Zero, 0, out hHash);
                    if (res)
                    {
                        MultiByteString pass = new MultiByteString(password);

                        res = Win32.CryptHashData(hHash, pass.String, (uint)pass.Length, CRYPTHASHDATA_FLAG.Zero);
                    }
                    else
                    {
						// nbVĘ句
                        Win32.CryptReleaseContext(hProvider, 0);
                        return (ResultCode.Unknown);
                    }

                    if (res)
                    {
                        // sbLZbg̽²
                        res = Win32.CryptDeriveKey(hProvider, CRYPT_ALGORITHM.CALG_RC4, hHash, CRYPTDERIVEKEY_FLAG.CRYPT_EXPORTABLE, out hKey);
                    }
                    else
                    {
						// nbVꏊ
                        Win32.CryptDestroyHash(hHash);
                        Win32.CryptReleaseContext(hProvider, 0);
                        return (ResultCode.Unknown);
                    }
                }
                else
                    return (ResultCode.Unknown);

                // The first report is 0 percent, sent before the source is opened for reading.
                if (UpdateProgress != null)
                    UpdateProgress(this, new DecryptProgressEventArgs(source, destPath, 0));

                FileStream fsRead = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.Read);
                FileStream fsWrite = null;


                // vZp
                byte[] rawBase = new byte[CryptProcessSize + 64];
                // Holds the last percentage sent, so the event fires only when the integer value
                // changes.
                int reportStorage = 0;

                // A short read marks the last chunk, which is decrypted with Final set to true,
                // and a read of 0 bytes ends the loop without a decrypt call. For a 2500-byte file
                // the reads are 1024, 1024 and 452 bytes, and only the third one is final.
                bool IsFinal = false;
                while (!IsFinal)
                {
                    // Cancellation is checked before each read, so a chunk already being processed
                    // completes. The result is then Unknown, and the partial output is deleted
                    // below.
                    if (cancelFlag)
                    {
                        retVal = ResultCode.Unknown;
                        break;
                    }

                    // ǂݍ֖
                    int rawSize = fsRead.Read(rawBase, 0, CryptProcessSize);
                    // ǂݍ݃TCYCryptProcessGXĂ̂ŏIf[^
                    if (rawSize < CryptProcessSize)
                        IsFinal = true;
                    // ǂݍsȂ
                    if (rawSize == 0)
                        break;

                    // size goes in as the ciphertext length and comes back as the number of
                    // plaintext bytes written into rawBase.
                    uint size = (uint)rawSize;
                    // f[^
                    if (!Win32.CryptDecrypt(hKey, IntPtr.Zero, IsFinal, 0, rawBase, ref size))
                    {
                        retVal = ResultCode.Unknown;
                        break;
                    }
                    else
                    {
                        // 񕜌tt@Cɏ\
                        if (fsWrite == null)
                        {
                            // tt@CذĂ֐ΔK\v@ς̓WJ\ɌĂяoKv
                            if (CheckHeader(source, rawBase) != ResultCode.Success)
                            {
                                // The output file is only created after the first decrypted chunk
                                // passes CheckHeader. A wrong password, or a file that is not of
                                // the expected format, therefore ends with AuthenticationFailed
                                // and nothing written. FileMode.Create replaces a file at
                                // destPath, which can only still exist there when overwrite is
                                // true.
                                retVal = ResultCode.AuthenticationFailed;
                                break;
                            }

                            // ݌
                            fsWrite = new FileStream(destPath, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                        }

                        // Writes only the decrypted length, not the whole buffer.
                        fsWrite.Write(rawBase, 0, (int)size);

                        // vOXXe
                        if (UpdateProgress != null)
                        {
                            // The percentage is based on encrypted bytes read and capped at 99, so
                            // 100 is sent only after success: 512 of 2048 bytes gives 25, and the
                            // final read gives 100, which is reported as 99.
                            int progress = (int)Math.Min(fsRead.Position * 100 / orgFile.Length, 99);
                            if (progress != reportStorage)
                            {
                                UpdateProgress(this, new DecryptProgressEventArgs(source, destPath, progress));
                                reportStorage = progress;
                            }
                        }
                    }
                }

                // The source stream is closed before the trailer check and the clean-up of the
                // output.
                fsRead.Close();fsRead.Dispose();fsRead=null;

                // ftID폜
                if (fsWrite != null)
                {
                    // The decrypted data ends in a 16-byte trailer whose first 6 bytes must again
                    // read as HooterID; the output stream was opened ReadWrite so it can be read
                    // back here. For a 10016-byte output the ID is read at offset 10000 and the
                    // file is cut to 10000 bytes. A mismatch leads to AuthenticationFailed, and
                    // the file is then deleted below.
                    if (existsFooterID)
                    {
                        rawFooterID = new byte[6];
                        fsWrite.Position = fsWrite.Length - 8 - 8;
                        fsWrite.Read(rawFooterID, 0, 6);
                        if (Encoding.Default.GetString(rawFooterID) != HooterID)
                        {
                            retVal = ResultCode.AuthenticationFailed;
                        }
                        else
                            fsWrite.SetLength(fsWrite.Length - 8 - 8);
                    }
                }

                if (fsWrite != null)
                {
                    fsWrite.Close();fsWrite.Dispose();fsWrite=null;

                    // Any non-zero result, including a cancel, a decrypt error or a trailer
                    // mismatch, removes the partial output; a failed delete is ignored.
                    if (retVal != 0)
                    {
                        try
                        {
                            File.Delete(destPath);
                        }
                        catch(Exception)
                        {}
                    }
                }

            }
            catch(Exception)
            {
                // Exceptions from file access, or thrown by UpdateProgress handlers, end up here
                // as FileAccessError. The crypto handles are still released below.
                retVal = ResultCode.FileAccessError;
                // V(ETC)OɎ^
            }

            // NvMe[
            if (hKey != IntPtr.Zero)
                Win32.CryptDestroyKey(hKey);
            // The key has already been released; the hash and then the provider follow, the
            // reverse of the order in which they were created.
            if (hHash != IntPtr.Zero)
                Win32.CryptDestroyHash(hHash);
            if (hProvider != IntPtr.Zero)
                Win32.CryptReleaseContext(hProvider, 0);

            // Only on success is dest replaced with the path actually written and 100 percent
            // reported; on failure the caller's dest keeps its value.
            if (retVal == 0)
			{
                dest = destPath;

                // vOXXe
                if (UpdateProgress != null)
                    UpdateProgress(this, new DecryptProgressEventArgs(source, destPath, 100));
			}
		
            return (retVal);
        }

        /// <summary>
        /// Decrypt֐̏\~LwɌ͂܂B
        /// Ǎђʃt@Cɂ鏜\\Ɏgp܂B
        /// </summary>
        public bool Cancel
        {
            get { return(cancelFlag); }
            // Setting true stops a running Decrypt before its next chunk; the value is reset to
            // false when the next Decrypt begins.
            set { cancelFlag = value; }
        }

		/// <summary>
		/// zf[^ւ̕At@Cp擪f[^
		/// Lwɏ]ĕtԂ܂B
		/// </summary>
		private ResultCode CheckHeader(string filename, byte[] buffer)
		{
			// Checks the first decrypted chunk against the leading bytes expected for the source's
			// extension, compared case-insensitively. Extensions other than .dss, .wma, .mp3 and
			// .wav pass unchecked with result 0.
			if (filename == null || buffer == null)
				return(ResultCode.InvalidParameter);

            ResultCode result = 0;
			// fBONOvtt
			string ext = Path.GetExtension(filename);
			ext = ext.ToLower();
			if (ext == ".dss")
			{
				byte[] ident = new byte[3];
				// For .dss, bytes 1 to 3 must read dss; byte 0 is not checked.
				Array.Copy(buffer, 1, ident, 0, 3);
				if (Encoding.Default.GetString(ident) != "dss")
					result = ResultCode.NotDssFormat;
			}
			else if (ext == ".wma")
			{
				byte[] ident = new byte[16];
				Array.Copy(buffer, 0, ident, 0, 16);
				// For .wma, the first 16 bytes, read as a Guid in its byte order, must equal this
				// fixed value.
				Guid header = new Guid(ident);
				Guid wmaGuid = new Guid("75B22630-668E-11CF-A6D9-00AA0062CE6C");
				if (header != wmaGuid)
					result = ResultCode.NotDssFormat;
			}
			else if (ext == ".mp3")
			{
                byte[] ident = new byte[3];
                Array.Copy(buffer, 0, ident, 0, 3);
                // For .mp3, data starting with an ID3 tag is accepted. Otherwise byte 0 must be
                // 0xFF and the top three bits of byte 1 must be set, as in an MPEG audio frame
                // header.
                if (Encoding.Default.GetString(ident) != "ID3")
                {
                    // AuXL[̃w
                    if (buffer[0] == 0xff && (buffer[1] & 0xe0) == 0xe0)
                    {
                        // The fields come from header bits. For bytes FF FB 90, the version is
                        // (0xFB & 0x18) >> 3 = 3, the layer is (0xFB & 0x06) >> 1 = 1 and the
                        // sample-rate field is (0x90 & 0x0C) >> 2 = 0, so the data passes. A
                        // version of 1, a layer of 0 or a sample-rate field of 3 rejects it.
                        byte byVer = (byte)((buffer[1] & 0x18) >> 3);
                        byte byLayer = (byte)((buffer[1] & 0x06) >> 1);
                        byte byBit = (byte)((buffer[2] & 0xf0) >> 4);
                        byte byHz = (byte)((buffer[2] & 0x0c) >> 2);

                        // OSƂėL̂̓AEgƂB
                        if (byVer == 0x01 || byLayer == 0 || byBit == 0xff || byHz == 3)
                            result = ResultCode.NotDssFormat;
                    }
                    else
                    {
                        result = ResultCode.NotDssFormat;                        
                    }
                }
			}
			else if (ext == ".wav")
			{
				// For .wav, RIFF must be at offset 0 and WAVE at offset 8; the size field at
				// offset 4 is skipped.
				byte[] ident1 = new byte[4];
				byte[] ident2 = new byte[4];
				Array.Copy(buffer, 0, ident1, 0, 4);
				Array.Copy(buffer, 8, ident2, 0, 4);
				if (Encoding.Default.GetString(ident1) != "RIFF" ||
					Encoding.Default.GetString(ident2) != "WAVE")
					result = ResultCode.NotDssFormat;
			}
			return(result);
		}

		private IntPtr CreateProvider()
		{
			// Acquires the default key container of the base RSA provider. If that fails, it tries
			// a verify-only context, and when that error is NTE_BAD_KEYSET it creates a new keyset
			// instead.
			IntPtr hProvider = IntPtr.Zero;
			bool res = Win32.CryptAcquireContext(out hProvider, null, "Microsoft Base Cryptographic Provider v1.0", CRYPT_PROVIDER.PROV_RSA_FULL, CRYPTACQUIRECONTEXT_FLAG.Zero);
			if (!res)
			{
				res = Win32.CryptAcquireContext(out hProvider, null, "Microsoft Base Cryptographic Provider v1.0", CRYPT_PROVIDER.PROV_RSA_FULL, CRYPTACQUIRECONTEXT_FLAG.CRYPT_VERIFYCONTEXT);
				if (!res && Win32.GetLastError() == 0x80090016 /* NTE_BAD_KEYSET */)
				{
					res = Win32.CryptAcquireContext(out hProvider, null, "Microsoft Base Cryptographic Provider v1.0", CRYPT_PROVIDER.PROV_RSA_FULL, CRYPTACQUIRECONTEXT_FLAG.CRYPT_NEWKEYSET);
					if (!res)
						return(IntPtr.Zero);
				}
			}

			IntPtr hKey = IntPtr.Zero;
			// Makes sure the container holds a signature key and then a key-exchange key,
			// generating each one when CryptGetUserKey reports NTE_NO_KEY. Both key handles are
			// destroyed at once, so only the provider handle is returned. Any other failure
			// returns IntPtr.Zero, which Decrypt turns into Unknown.
			res = Win32.CryptGetUserKey(hProvider, CRYPT_KEYSPEC.AT_SIGNATURE, out hKey);
			if (!res)
			{
				if (Win32.GetLastError() == 0x8009000D /* NTE_NO_KEY */)
				{
					res = Win32.CryptGenKey(hProvider, CRYPT_ALGORITHM.AT_SIGNATURE, 0, out hKey);
					if (!res)
						return(IntPtr.Zero);
				}
				else
					return(IntPtr.Zero);
			}
			if (hKey != IntPtr.Zero)
			{
				Win32.CryptDestroyKey(hKey);
				hKey = IntPtr.Zero;
			}

			res = Win32.CryptGetUserKey(hProvider, CRYPT_KEYSPEC.AT_KEYEXCHANGE, out hKey);
			if (!res)
			{
				if (Win32.GetLastError() == 0x8009000D /* NTE_NO_KEY */)
				{
					res = Win32.CryptGenKey(hProvider, CRYPT_ALGORITHM.AT_KEYEXCHANGE, 0, out hKey);
					if (!res)
						return(IntPtr.Zero);
				}
				else
					return(IntPtr.Zero);
			}
			if (hKey != IntPtr.Zero)
			{
				Win32.CryptDestroyKey(hKey);
				hKey = IntPtr.Zero;
			}

			return(hProvider);
		}

		#endregion Crypt/Decrypt
	}
}
