/*
 * Answers directory questions on a client device by calling the native file-access functions and
 * turning their result codes into C# results. Exists reports any non-success code as false.
 * GetFiles and GetDirectories share one listing routine and differ only in the search type they
 * pass. GetCreationTime converts the native time stamp. Failures other than a missing path are
 * logged and raised as a plain Exception.
 */
using System;

namespace DSS.CFAWrapperLib {
	public class ClientDeviceDirectory {
		#region 定数
		private const string CLASS = "CFAWrapper.ClientDeviceDirectory";
		#endregion

		#region コンストラクタ
		private ClientDeviceDirectory() {
		}
		#endregion

		#region メソッド
		/// <summary>
		/// Any result other than S_OK yields false and an Info log entry, including errors that
		/// have nothing to do with the path being absent.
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

		public static string[] GetFiles(string path) {
			string[] list = Common.GetList(path, ClientFileAccesserWrapper.FA_SERCH_FILE);
			return list;
		}

		public static string[] GetDirectories(string path) {
			string[] list = Common.GetList(path, ClientFileAccesserWrapper.FA_SERCH_FOLDER);
			return list;
		}

		public static DateTime GetCreationTime(string path) {
			DateTime creationTime;
			ClientFileAccesserWrapper.FA_FileStatus sts;
			ClientFileAccesserWrapper.FA_HRESULT ret = ClientFileAccesserWrapper.FA_GetFileStatus(path, out sts);
			switch (ret) {
				case ClientFileAccesserWrapper.FA_HRESULT.S_OK:
					creationTime = CommonConvert.ToDateTime(sts.creationTime);
					break;
				// A missing path is not an error here; it returns DateTime.MinValue so callers can
				// test for that value.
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
		#endregion
	}
}
