/*
 * Declares the managed view of the native client file-access library: constants for its modes and
 * flags, the result-code enum its calls return, the status and time structs it fills, the P/Invoke
 * entry points and the progress callback type. The other CFAWrapperLib classes reach the native
 * side only through these members. Their switch statements depend on the enum values defined here.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace DSS.CFAWrapperLib {
	internal class ClientFileAccesserWrapper {
		#region 定数
		/// <summary>
		/// Every DllImport below loads from this one library name, so changing it retargets all
		/// entry points.
		/// </summary>
		internal const string OLYCFASV_DLL = "olycfasv.dll";
		/// <summary>
		/// Search type passed to FA_FindFirstFile through Common.GetList: 0 lists files and 1 lists
		/// folders.
		/// </summary>
		internal const uint FA_SERCH_FILE = 0;
		internal const uint FA_SERCH_FOLDER = 1;
		internal const uint FILE_BEGIN = 0;
		internal const uint FILE_CURRENT = 1;
		internal const uint FILE_END = 2;
		/// <summary>
		/// Values for the failIfExists argument of the transfer calls; ClientDeviceFile picks
		/// between them from its overwrite flag.
		/// </summary>
		internal const uint FM_CANCEL = 0;
		internal const uint FM_OVERWRITE = 1;
		internal const uint FA_PROGRESS_CONTINUE = 0;
		internal const uint FA_PROGRESS_CANCEL = 1;
		internal const uint OPEN_EXISTING = 3;
		internal const uint FILE_ATTRIBUTE_NORMAL = 0x00000080;
		internal const uint FILE_SHARE_READ = 0x00000001;
		/// <summary>
		/// Character capacity of the StringBuilder given to FA_FindNextFile, also passed as its
		/// maxLength.
		/// </summary>
		internal const int MAX_PATH = 300;
		#endregion

		#region 列挙型
		/// <summary>
		/// Result code of the native calls. S_OK is zero and the error codes start at 0x80040200,
		/// with each later member taking the next value by enum rules. Inserting or reordering
		/// members therefore shifts the codes of every member after them.
		/// </summary>
		internal enum FA_HRESULT : uint {
			S_OK = 0x00000000,
			FA_E_NOT_EXISTS = 0x80040200,
			FA_E_ALREADY_EXISTS,
			FA_E_NOMORE_DATA,
			FA_E_NOT_OPEN,
			FA_E_ACCESS,
			FA_E_LOST_PACKET,
			FA_E_INVALID_HANDLE,
			FA_E_VIRTUALCHANNEL_ACCESS,
			FA_E_VIRTUALCHANNEL_TIMEOUT,
			FA_E_STANDALONE_MODE,
			FA_E_VIRTUALCHANNEL_OPEN,
			FA_E_GET_MUTEX,
			FA_E_INVALID_ARGUMENT,
			FA_E_DEFICIENT_DISK_SPACE,
			FA_E_OPERATION_CANCELED,
			FA_E_DISACCORD_COMMAND_ID,
			FA_E_INSUFFICIENT_BUFFER,
			FA_E_WINDOWS_API,
			FA_E_FILE_OPEN
		};
		#endregion

		#region 構造体
		/// <summary>
		/// Filled by FA_GetFileStatus and sent by FA_SetFileStatus. Without a StructLayout
		/// attribute a C# struct is marshaled sequentially in declaration order, so the field order
		/// here must not change.
		/// </summary>
		internal struct FA_FileStatus {
			public SYSTEMTIME creationTime;
			public SYSTEMTIME lastWriteTime;
			public SYSTEMTIME lastAccessTime;
			public ulong fileSize;
			public ulong fileSizeOnDisk;
			public uint fileAttribute;
		};

		/// <summary>
		/// Eight 16-bit fields in the order of the Win32 SYSTEMTIME; CommonConvert maps it to and
		/// from DateTime.
		/// </summary>
		internal struct SYSTEMTIME {
			public ushort year;
			public ushort month;
			public ushort dayOfWeek;
			public ushort day;
			public ushort hour;
			public ushort minute;
			public ushort second;
			public ushort milliseconds;
		};
		#endregion

		#region DLLImport
		/// <summary>
		/// Opens a search. In GetList it yields only the handle; every name comes from later
		/// FA_FindNextFile calls.
		/// </summary>
		[DllImport(OLYCFASV_DLL, CharSet = CharSet.Unicode)]
		internal static extern FA_HRESULT FA_FindFirstFile(out IntPtr handle, string searchPath, uint searchFile);

		/// <summary>
		/// Writes the next name into fileName, up to maxLength characters. FA_E_NOMORE_DATA marks
		/// the normal end of a listing.
		/// </summary>
		[DllImport(OLYCFASV_DLL, CharSet = CharSet.Unicode)]
		internal static extern FA_HRESULT FA_FindNextFile(IntPtr handle, uint maxLength, StringBuilder fileName);

		[DllImport(OLYCFASV_DLL)]
		internal static extern FA_HRESULT FA_FindClose(IntPtr handle);

		[DllImport(OLYCFASV_DLL, CharSet = CharSet.Unicode)]
		internal static extern FA_HRESULT FA_CreateFile(out IntPtr fileHandle, string fileName, uint desiredAccess, uint shareMode, uint creationDisposition, uint flagsAndAttributes);

		/// <summary>
		/// buffer is the first byte of a managed array passed by reference, so the native side
		/// writes into the array itself.
		/// </summary>
		[DllImport(OLYCFASV_DLL)]
		internal static extern FA_HRESULT FA_ReadFile(IntPtr fileHandle, ref byte buffer, uint bytesToRead, out uint readLength);

		[DllImport(OLYCFASV_DLL)]
		internal static extern FA_HRESULT FA_SetFilePointer(IntPtr fileHandle, int distanceToMove, ref int distanceToMoveHigh, uint moveMethod);

		[DllImport(OLYCFASV_DLL)]
		internal static extern FA_HRESULT FA_CloseHandle(IntPtr fileHandle);

		[DllImport(OLYCFASV_DLL, CharSet = CharSet.Unicode)]
		internal static extern FA_HRESULT FA_DeleteFile(string fileName);

		[DllImport(OLYCFASV_DLL, CharSet = CharSet.Unicode)]
		internal static extern FA_HRESULT FA_MoveFile(string existingFileName, string newFileName, uint failIfExists, PROGRESSNOTIFYFUNC progress, uint userParam);

		[DllImport(OLYCFASV_DLL, CharSet = CharSet.Unicode)]
		internal static extern FA_HRESULT FA_CopyFile(string existingFileName, string newFileName, uint failIfExists, PROGRESSNOTIFYFUNC progress, uint userParam);

		[DllImport(OLYCFASV_DLL, CharSet = CharSet.Unicode)]
		internal static extern FA_HRESULT FA_DownloadFile(string existingFileName, string newFileName, uint failIfExists, PROGRESSNOTIFYFUNC progress, uint userParam);

		[DllImport(OLYCFASV_DLL, CharSet = CharSet.Unicode)]
		internal static extern FA_HRESULT FA_UploadFile(string existingFileName, string newFileName, uint failIfExists, PROGRESSNOTIFYFUNC progress, uint userParam);

		[DllImport(OLYCFASV_DLL, CharSet = CharSet.Unicode)]
		internal static extern FA_HRESULT FA_GetFileStatus(string fileName, out FA_FileStatus fileStatus);

		[DllImport(OLYCFASV_DLL, CharSet = CharSet.Unicode)]
		internal static extern FA_HRESULT FA_SetFileStatus(string fileName, ref FA_FileStatus fileStatus); 

		[DllImport(OLYCFASV_DLL, CharSet = CharSet.Unicode)]
		internal static extern FA_HRESULT FA_FileExists(string filePath);

		[DllImport(OLYCFASV_DLL, CharSet = CharSet.Unicode)]
		internal static extern FA_HRESULT FA_GetDiskFreeSpace(string folderPath, out ulong available, out ulong total, out ulong free);
		#endregion

		#region デリゲート
		/// <summary>
		/// Callback type passed to the move, copy, download and upload calls, together with the
		/// caller's userParam.
		/// </summary>
		internal delegate uint PROGRESSNOTIFYFUNC(ulong totalFileSize, ulong totalBytesTransferred, uint userParam);
		#endregion

		#region コンストラクタ
		private ClientFileAccesserWrapper() {
		}
		#endregion
	}
}
