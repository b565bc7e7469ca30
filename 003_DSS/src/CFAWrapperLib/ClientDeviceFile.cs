/*
 * Performs single-file operations on a client device by calling the native file-access functions
 * and mapping each result code to a return value, a fallback value or an exception. The status
 * getters share one pattern: FA_GetFileStatus fills an FA_FileStatus, success picks one field, a
 * missing file gives a fallback value, and other codes are logged at Warn and thrown as a plain
 * Exception. The transfer methods turn the overwrite flag into a native mode and report a cancel
 * as false. OpenFile, ReadFile and CloseFile work in sequence on one native handle, which the
 * caller opens, reads through and must close.
 */
using System;
using System.IO;

namespace DSS.CFAWrapperLib {
	internal class ClientDeviceFile {
		#region 定数
		private const string CLASS = "CFAWrapper.ClientDeviceFile";
		#endregion

		#region コンストラクタ
		private ClientDeviceFile() {
		}
		#endregion

		#region メソッド
		/// <summary>
		/// Every non-success code is treated as absent and logged at Info level, not only a missing
		/// file.
		/// </summary>
		public static bool Exists(string path) {
			ClientFileAccesserWrapper.FA_HRESULT ret = ClientFileAccesserWrapper.FA_FileExists(path);
			switch (ret) {
				case ClientFileAccesserWrapper.FA_HRESULT.S_OK:
					return true;
				default:
					FileOperationLib.Log.Logging.Info(CLASS, "Exists", string.Format("ret = {0}, path = {1}", ret.ToString("G"), path));
					return false;
			}
		}

		/// <summary>
		/// Deleting a file that is already gone counts as success, so repeating the call does not
		/// throw. Only other failures throw.
		/// </summary>
		public static void Delete(string path) {
			ClientFileAccesserWrapper.FA_HRESULT ret = ClientFileAccesserWrapper.FA_DeleteFile(path);
			switch (ret) {
				case ClientFileAccesserWrapper.FA_HRESULT.S_OK:
					break;
				case ClientFileAccesserWrapper.FA_HRESULT.FA_E_NOT_EXISTS:
					break;
				default:
					FileOperationLib.Log.Logging.Warn(CLASS, "Delete", string.Format("ret = {0}, path = {1}", ret.ToString("G"), path));
					throw new Exception();
			}
		}

		/// <summary>
		/// overwrite true sends FM_OVERWRITE (1) and false sends FM_CANCEL (0). progress and
		/// userParam are passed unchanged to the native call. Returns true on success and false on
		/// a cancel, and throws for any other code.
		/// </summary>
		public static bool Move(string sourceFileName, string destFileName, bool overwrite, ClientFileAccesserWrapper.PROGRESSNOTIFYFUNC progress, uint userParam) {
			uint failIfExists = overwrite ? ClientFileAccesserWrapper.FM_OVERWRITE : ClientFileAccesserWrapper.FM_CANCEL;
			ClientFileAccesserWrapper.FA_HRESULT ret = ClientFileAccesserWrapper.FA_MoveFile(sourceFileName, destFileName, failIfExists, progress, userParam);
			switch (ret) {
				case ClientFileAccesserWrapper.FA_HRESULT.S_OK:
					return true;
				// FA_E_OPERATION_CANCELED is the only non-success code that does not throw; it is
				// logged at Info and reported as false.
				case ClientFileAccesserWrapper.FA_HRESULT.FA_E_OPERATION_CANCELED:
					FileOperationLib.Log.Logging.Info(CLASS, "Move", string.Format("ret = {0}, src = {1}, dest = {2}, overwrite = {3}", ret.ToString("G"), sourceFileName, destFileName, overwrite));
					return false;
				default:
					FileOperationLib.Log.Logging.Warn(CLASS, "Move", string.Format("ret = {0}, src = {1}, dest = {2}, overwrite = {3}", ret.ToString("G"), sourceFileName, destFileName, overwrite));
					throw new Exception();
			}
		}

		/// <summary>
		/// Uses the same overwrite and result mapping as Move, but calls FA_CopyFile.
		/// </summary>
		public static bool Copy(string sourceFileName, string destFileName, bool overwrite, ClientFileAccesserWrapper.PROGRESSNOTIFYFUNC progress, uint userParam) {
			uint failIfExists = overwrite ? ClientFileAccesserWrapper.FM_OVERWRITE : ClientFileAccesserWrapper.FM_CANCEL;
			ClientFileAccesserWrapper.FA_HRESULT ret = ClientFileAccesserWrapper.FA_CopyFile(sourceFileName, destFileName, failIfExists, progress, userParam);
			switch (ret) {
				case ClientFileAccesserWrapper.FA_HRESULT.S_OK:
					return true;
				case ClientFileAccesserWrapper.FA_HRESULT.FA_E_OPERATION_CANCELED:
					FileOperationLib.Log.Logging.Info(CLASS, "Copy", string.Format("ret = {0}, src = {1}, dest = {2}, overwrite = {3}", ret.ToString("G"), sourceFileName, destFileName, overwrite));
					return false;
				default:
					FileOperationLib.Log.Logging.Warn(CLASS, "Copy", string.Format("ret = {0}, src = {1}, dest = {2}, overwrite = {3}", ret.ToString("G"), sourceFileName, destFileName, overwrite));
					throw new Exception();
			}
		}

		/// <summary>
		/// Uses the same overwrite and result mapping as Move, but calls FA_DownloadFile.
		/// </summary>
		public static bool Download(string sourceFileName, string destFileName, bool overwrite, ClientFileAccesserWrapper.PROGRESSNOTIFYFUNC progress, uint userParam) {
			uint failIfExists = overwrite ? ClientFileAccesserWrapper.FM_OVERWRITE : ClientFileAccesserWrapper.FM_CANCEL;
			ClientFileAccesserWrapper.FA_HRESULT ret = ClientFileAccesserWrapper.FA_DownloadFile(sourceFileName, destFileName, failIfExists, progress, userParam);
			switch (ret) {
				case ClientFileAccesserWrapper.FA_HRESULT.S_OK:
					return true;
				case ClientFileAccesserWrapper.FA_HRESULT.FA_E_OPERATION_CANCELED:
					FileOperationLib.Log.Logging.Info(CLASS, "Download", string.Format("ret = {0}, src = {1}, dest = {2}, overwrite = {3}", ret.ToString("G"), sourceFileName, destFileName, overwrite));
					return false;
				default:
					FileOperationLib.Log.Logging.Warn(CLASS, "Download", string.Format("ret = {0}, src = {1}, dest = {2}, overwrite = {3}", ret.ToString("G"), sourceFileName, destFileName, overwrite));
					throw new Exception();
			}
		}

		/// <summary>
		/// On success the native attribute bits are cast straight to FileAttributes, so each bit is
		/// read with the meaning that enum gives it.
		/// </summary>
		public static FileAttributes GetAttributes(string path) {
			FileAttributes fileAttributes;
			ClientFileAccesserWrapper.FA_FileStatus sts;
			ClientFileAccesserWrapper.FA_HRESULT ret = ClientFileAccesserWrapper.FA_GetFileStatus(path, out sts);
			switch (ret) {
				case ClientFileAccesserWrapper.FA_HRESULT.S_OK:
					fileAttributes = (FileAttributes)sts.fileAttribute;
					break;
				case ClientFileAccesserWrapper.FA_HRESULT.FA_E_NOT_EXISTS:
					FileOperationLib.Log.Logging.Info(CLASS, "GetAttributes", string.Format("ret = {0}, path = {1}", ret.ToString("G"), path));
					// A missing file yields (FileAttributes)(-1), which has all bits set. Callers
					// must compare against it before testing flags, because every flag test would
					// succeed on it.
					fileAttributes = (FileAttributes)(-1);
					break;
				default:
					FileOperationLib.Log.Logging.Warn(CLASS, "GetAttributes", string.Format("ret = {0}, path = {1}", ret.ToString("G"), path));
					throw new Exception();
			}
			return fileAttributes;
		}

		/// <summary>
		/// The status sent to the native side is first zeroed by Common.InitializeFileStatus, so
		/// only fileAttribute carries a value; the times and sizes go out as zero.
		/// </summary>
		public static void SetAttributes(string path, FileAttributes fileAttributes) {
			ClientFileAccesserWrapper.FA_FileStatus sts = new ClientFileAccesserWrapper.FA_FileStatus();
			Common.InitializeFileStatus(ref sts);
			// Zero is replaced by FileAttributes.Normal, so SetAttributes(path, 0) sends 0x80
			// rather than an empty attribute set.
			if (fileAttributes == 0) {
				fileAttributes = FileAttributes.Normal;
			}
			sts.fileAttribute = (uint)fileAttributes;
			ClientFileAccesserWrapper.FA_HRESULT ret = ClientFileAccesserWrapper.FA_SetFileStatus(path, ref sts);
			// Unlike the getters, this throws on every non-success code, including a missing file.
			if (ret != ClientFileAccesserWrapper.FA_HRESULT.S_OK) {
				FileOperationLib.Log.Logging.Warn(CLASS, "SetAttributes", string.Format("ret = {0}, path = {1}", ret.ToString("G"), path));
				throw new Exception();
			}
		}

		/// <summary>
		/// On success the native time is converted by CommonConvert.ToDateTime, which throws if a
		/// field is outside DateTime's range (for example month 0). A missing file returns
		/// DateTime.MinValue.
		/// </summary>
		public static DateTime GetCreationTime(string path) {
			DateTime creationTime;
			ClientFileAccesserWrapper.FA_FileStatus sts;
			ClientFileAccesserWrapper.FA_HRESULT ret = ClientFileAccesserWrapper.FA_GetFileStatus(path, out sts);
			switch (ret) {
				case ClientFileAccesserWrapper.FA_HRESULT.S_OK:
					creationTime = CommonConvert.ToDateTime(sts.creationTime);
					break;
				case ClientFileAccesserWrapper.FA_HRESULT.FA_E_NOT_EXISTS:
					FileOperationLib.Log.Logging.Info(CLASS, "GetCreationTime", string.Format("ret = {0}, path = {1}", ret.ToString("G"), path));
					creationTime = DateTime.MinValue;
					break;
				default:
					FileOperationLib.Log.Logging.Warn(CLASS, "GetCreationTime", string.Format("ret = {0}, path = {1}", ret.ToString("G"), path));
					throw new Exception();
			}
			return creationTime;
		}

		/// <summary>
		/// Follows the same pattern as GetCreationTime but reads lastAccessTime.
		/// </summary>
		public static DateTime GetLastAccessTime(string path) {
			DateTime lastAccessTime;
			ClientFileAccesserWrapper.FA_FileStatus sts;
			ClientFileAccesserWrapper.FA_HRESULT ret = ClientFileAccesserWrapper.FA_GetFileStatus(path, out sts);
			switch (ret) {
				case ClientFileAccesserWrapper.FA_HRESULT.S_OK:
					lastAccessTime = CommonConvert.ToDateTime(sts.lastAccessTime);
					break;
				case ClientFileAccesserWrapper.FA_HRESULT.FA_E_NOT_EXISTS:
					FileOperationLib.Log.Logging.Info(CLASS, "GetLastAccessTime", string.Format("ret = {0}, path = {1}", ret.ToString("G"), path));
					lastAccessTime = DateTime.MinValue;
					break;
				default:
					FileOperationLib.Log.Logging.Warn(CLASS, "GetLastAccessTime", string.Format("ret = {0}, path = {1}", ret.ToString("G"), path));
					throw new Exception();
			}
			return lastAccessTime;
		}

		/// <summary>
		/// Follows the same pattern as GetCreationTime but reads lastWriteTime.
		/// </summary>
		public static DateTime GetLastWriteTime(string path) {
			DateTime lastWriteTime;
			ClientFileAccesserWrapper.FA_FileStatus sts;
			ClientFileAccesserWrapper.FA_HRESULT ret = ClientFileAccesserWrapper.FA_GetFileStatus(path, out sts);
			switch (ret) {
				case ClientFileAccesserWrapper.FA_HRESULT.S_OK:
					lastWriteTime = CommonConvert.ToDateTime(sts.lastWriteTime);
					break;
				case ClientFileAccesserWrapper.FA_HRESULT.FA_E_NOT_EXISTS:
					FileOperationLib.Log.Logging.Info(CLASS, "GetLastWriteTime", string.Format("ret = {0}, path = {1}", ret.ToString("G"), path));
					lastWriteTime = DateTime.MinValue;
					break;
				default:
					FileOperationLib.Log.Logging.Warn(CLASS, "GetLastWriteTime", string.Format("ret = {0}, path = {1}", ret.ToString("G"), path));
					throw new Exception();
			}
			return lastWriteTime;
		}

		/// <summary>
		/// There is no missing-file case here, so a nonexistent path throws like any other failure.
		/// </summary>
		public static long Length(string path) {
			long length;
			ClientFileAccesserWrapper.FA_FileStatus sts;
			ClientFileAccesserWrapper.FA_HRESULT ret = ClientFileAccesserWrapper.FA_GetFileStatus(path, out sts);
			switch (ret) {
				case ClientFileAccesserWrapper.FA_HRESULT.S_OK:
					length = (long)sts.fileSize;
					break;
				default:
					FileOperationLib.Log.Logging.Warn(CLASS, "Length", string.Format("ret = {0}, path = {1}", ret.ToString("G"), path));
					throw new Exception();
			}
			return length;
		}

		/// <summary>
		/// Reads fileSizeOnDisk instead of fileSize; otherwise it matches Length, and a missing
		/// file also throws.
		/// </summary>
		public static long SizeOnDisk(string path) {
			long sizeOnDisk;
			ClientFileAccesserWrapper.FA_FileStatus sts;
			ClientFileAccesserWrapper.FA_HRESULT ret = ClientFileAccesserWrapper.FA_GetFileStatus(path, out sts);
			switch (ret) {
				case ClientFileAccesserWrapper.FA_HRESULT.S_OK:
					sizeOnDisk = (long)sts.fileSizeOnDisk;
					break;
				default:
					FileOperationLib.Log.Logging.Warn(CLASS, "SizeOnDisk", string.Format("ret = {0}, path = {1}", ret.ToString("G"), path));
					throw new Exception();
			}
			return sizeOnDisk;
		}

		/// <summary>
		/// Opens only an existing file (OPEN_EXISTING) and shares read access with others; access
		/// is passed as its numeric value. A failure returns false with an Info log instead of
		/// throwing, so the caller must check the result before using handle. A successfully opened
		/// handle must be released with CloseFile.
		/// </summary>
		public static bool OpenFile(string path, out IntPtr handle, FileAcess_VPN access) {
			ClientFileAccesserWrapper.FA_HRESULT ret = ClientFileAccesserWrapper.FA_CreateFile(out handle, path, (uint)access, ClientFileAccesserWrapper.FILE_SHARE_READ, ClientFileAccesserWrapper.OPEN_EXISTING, ClientFileAccesserWrapper.FILE_ATTRIBUTE_NORMAL);
			switch (ret) {
				case ClientFileAccesserWrapper.FA_HRESULT.S_OK:
					return true;
				default:
					FileOperationLib.Log.Logging.Info(CLASS, "OpenFile", string.Format("ret = {0}, path = {1}", ret.ToString("G"), path));
					return false;
			}
		}

		/// <summary>
		/// buffer[0] is passed by reference, so the native side writes into the array from its
		/// first byte. The array must hold at least bytesToRead bytes, and an empty array throws
		/// IndexOutOfRangeException before the native call. readLength gives the number of bytes
		/// delivered.
		/// </summary>
		public static bool ReadFile(IntPtr handle, ref byte[] buffer, uint bytesToRead, out uint readLength) {
			ClientFileAccesserWrapper.FA_HRESULT ret = ClientFileAccesserWrapper.FA_ReadFile(handle, ref buffer[0], bytesToRead, out readLength);
			switch (ret) {
				case ClientFileAccesserWrapper.FA_HRESULT.S_OK:
					return true;
				default:
					FileOperationLib.Log.Logging.Info(CLASS, "ReadFile", string.Format("ret = {0}, handle = {1}", ret.ToString("G"), handle));
					return false;
			}
		}

		/// <summary>
		/// A failure to close is logged and returned as false rather than thrown.
		/// </summary>
		public static bool CloseFile(IntPtr handle) {
			ClientFileAccesserWrapper.FA_HRESULT ret = ClientFileAccesserWrapper.FA_CloseHandle(handle);
			switch (ret) {
				case ClientFileAccesserWrapper.FA_HRESULT.S_OK:
					return true;
				default:
					FileOperationLib.Log.Logging.Info(CLASS, "CloseFile", string.Format("ret = {0}, handle = {1}", ret.ToString("G"), handle));
					return false;
			}
		}
	#endregion
	}
}
