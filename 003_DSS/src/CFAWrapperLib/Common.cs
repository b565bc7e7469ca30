/*
 * Holds the shared helpers behind the client device classes: a directory listing that runs the
 * native find-first, find-next and find-close sequence, a disk-space query, and routines that zero
 * an FA_FileStatus before it is sent to the native side. Failures are logged and raised as a plain
 * Exception.
 */
using System;
using System.Collections;
using System.Text;

namespace DSS.CFAWrapperLib {
	internal class Common {
		#region 定数
		private const string CLASS = "CFAWrapper.Common";
		#endregion

		#region コンストラクタ
		private Common() {
		}
		#endregion

		#region メソッド
		/// <summary>
		/// Returns full paths built as path + separator + name; for example, path C:\work with name
		/// a.txt gives C:\work\a.txt. Any failure clears the partial list and rethrows, so callers
		/// get either the whole listing or an exception.
		/// </summary>
		internal static string[] GetList(string path, uint serchType) {
			ArrayList list = new ArrayList();
			IntPtr handle = new IntPtr();
			try {
				ClientFileAccesserWrapper.FA_HRESULT ret = ClientFileAccesserWrapper.FA_FindFirstFile(out handle, path, serchType);
				if (ret != ClientFileAccesserWrapper.FA_HRESULT.S_OK) {
					string txt = string.Format("ret = {0}, path = {1}, type = {2}", ret.ToString("G"), path, serchType);
					FileOperationLib.Log.Logging.Warn(CLASS, "GetList-FA_FindFirstFile", txt);
					throw new Exception();
				} else {
					while (true) {
						StringBuilder fileName = new StringBuilder(ClientFileAccesserWrapper.MAX_PATH);
						// Any non-success code ends the loop; the check after the loop decides
						// whether it was the normal end.
						ret = ClientFileAccesserWrapper.FA_FindNextFile(handle, ClientFileAccesserWrapper.MAX_PATH, fileName);
						if (ret != ClientFileAccesserWrapper.FA_HRESULT.S_OK) {
							break;
						}
						list.Add(path + System.IO.Path.DirectorySeparatorChar + fileName.ToString());
					}
					// Only FA_E_NOMORE_DATA counts as a finished listing. Any other stop code
					// throws, even if some names were already collected.
					if (ret != ClientFileAccesserWrapper.FA_HRESULT.FA_E_NOMORE_DATA) {
						string txt = string.Format("ret = {0}, path = {1}, type = {2}, handle = {3}", ret.ToString("G"), path, serchType, handle);
						FileOperationLib.Log.Logging.Warn(CLASS, "GetList-FA_FindNextFile", txt);
						throw new Exception();
					}
				}
			} catch (Exception) {
				list.Clear();
				throw;
			} finally {
				try {
					ClientFileAccesserWrapper.FA_FindClose(handle);
				} catch (Exception) {
					string txt = string.Format("path = {0}, type = {1}, handle = {2}", path, serchType, handle);
					FileOperationLib.Log.Logging.Warn(CLASS, "GetList-FA_FindClose", txt);
				}
			}

			string[] names = (string[])list.ToArray(typeof(string));
			return names;
		}

		/// <summary>
		/// Throws when the native query fails, so the out values are meaningful only after a normal
		/// return; the failure is logged at Info level.
		/// </summary>
		internal static void GetDiskInfo(string path, out ulong available, out ulong total, out ulong free) {
			ClientFileAccesserWrapper.FA_HRESULT ret = ClientFileAccesserWrapper.FA_GetDiskFreeSpace(path, out available, out total, out free);
			if (ret != ClientFileAccesserWrapper.FA_HRESULT.S_OK) {
				FileOperationLib.Log.Logging.Info(CLASS, "GetDiskInfo", string.Format("ret = {0}, path = {1}", ret.ToString("G"), path));
				throw new Exception();
			}
		}

		/// <summary>
		/// Sets every field, including each SYSTEMTIME, to zero, so SetAttributes sends nothing but
		/// the attribute value it assigns afterwards.
		/// </summary>
		internal static void InitializeFileStatus(ref ClientFileAccesserWrapper.FA_FileStatus fileStatus) {
			fileStatus.fileAttribute = 0;
			fileStatus.fileSize = 0;
			fileStatus.fileSizeOnDisk = 0;
			InitializeSYSTEMTIME(ref fileStatus.creationTime);
			InitializeSYSTEMTIME(ref fileStatus.lastAccessTime);
			InitializeSYSTEMTIME(ref fileStatus.lastWriteTime);
		}

		internal static void InitializeSYSTEMTIME(ref ClientFileAccesserWrapper.SYSTEMTIME time) {
			time.day = 0;
			time.dayOfWeek = 0;
			time.hour = 0;
			time.milliseconds = 0;
			time.minute = 0;
			time.month = 0;
			time.second = 0;
			time.year = 0;
		}
		#endregion
	}
}
