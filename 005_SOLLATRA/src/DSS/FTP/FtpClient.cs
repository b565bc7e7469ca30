/*
 * Declares managed signatures for a native FTP client library so C# code can call it through
 * platform invoke, together with the structures and flag constants those calls exchange. Connect
 * returns a 32-bit client handle, and every import except the error functions, Initialize,
 * CreateSecurityCredentials and Connect itself takes that handle as its first argument, so one
 * value is threaded through a whole session. CreateSecurityCredentials writes a UInt32 through its
 * ref parameter, the same type Connect takes as lpCredentials. Strings cross the boundary as
 * single-byte ANSI text in the system code page, text results come back by filling a
 * caller-supplied StringBuilder, and FileStatus and TransferStatus are filled in place through ref
 * parameters.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DSS.FTP
{
	/// <summary>
	/// Holds only static extern imports and constants, so no instance is ever needed. Each
	/// StringBuilder passed for text output becomes a native buffer sized from its Capacity, so the
	/// count argument (cbError or nMaxCount) must not exceed that capacity; for example new
	/// StringBuilder(256) goes with a count of 256. No import sets DllImport's SetLastError, so the
	/// library's error code is read through this class's GetLastError, bound to the library's own
	/// entry point, and not through Marshal.GetLastWin32Error; GetErrorString then turns such a
	/// code into text.
	/// </summary>
	public class FtpClient 
	{
		//'******************************************************
		//' Structures
		//'******************************************************

		//'------------------------------------------------------
		//' SystemTime - Structure used to return date/time
		//'------------------------------------------------------
		public struct SystemTime {
	      /// <summary>
	      /// Eight 16-bit fields in the order of the Win32 SYSTEMTIME layout; with no layout
	      /// attribute the struct uses sequential layout, so declaration order is the native field
	      /// order and must not be rearranged.
	      /// </summary>
	      public UInt16 wYear;
	      public UInt16 wMonth;
	      public UInt16 wDayOfWeek;
	      public UInt16 wDay;
	      public UInt16 wHour;
	      public UInt16 wMinute;
	      public UInt16 wSecond;
	      public UInt16 wMilliseconds;
	   };

		//'------------------------------------------------------
		//' FileStatus - Structure used to enumerate directory
		//'------------------------------------------------------
		public struct FileStatus { 
	      /// <summary>
	      /// ByValTStr places fixed inline character buffers in the struct, 512 here and 64 for
	      /// owner and group, converted as ANSI because the struct uses the default charset; these
	      /// sizes must match the native layout, or every later field is read at the wrong offset.
	      /// </summary>
	      [MarshalAs(UnmanagedType.ByValTStr, SizeConst=512)]
	      public string szFileName;
	      [MarshalAs(UnmanagedType.ByValTStr, SizeConst=64)]
	      public string szFileOwner;
	      [MarshalAs(UnmanagedType.ByValTStr, SizeConst=64)]
	      public string szFileGroup;
	      public int bIsDirectory;
	     /// <summary>
	     /// Unsigned 32-bit, so the largest size it can carry is 4,294,967,295 bytes.
	     /// </summary>
	     public UInt32  dwFileSize;
	     public UInt32  dwFileLinks;
	     public UInt32  dwFileVersion;
	     public UInt32  dwFilePerms;
	      /// <summary>
	      /// Embedded by value, so all eight SystemTime fields are laid out inline right after
	      /// dwFilePerms rather than behind a pointer.
	      /// </summary>
	      public SystemTime  stFileDate;
	   };

		//'------------------------------------------------------
		//' TransferStatus - Structure used to return transfer
		//'                  information
		//'------------------------------------------------------
		public struct TransferStatus { 
	     /// <summary>
	     /// All counters are unsigned 32-bit and the struct is filled through GetTransferStatus's
	     /// ref argument, so the caller passes a variable and reads it afterwards. To get a
	     /// percentage, widen before multiplying and check for a zero total first: dwBytesCopied
	     /// 250000 of dwBytesTotal 1000000 gives 250000L * 100 / 1000000 = 25.
	     /// </summary>
	     public UInt32  dwBytesTotal;
	     public UInt32  dwBytesCopied;
	     public UInt32  dwBytesPerSecond;
	     public UInt32  dwTimeElapsed;
	     public UInt32  dwTimeEstimated;
		};

		//'******************************************************
		//' Constants
		//'******************************************************

		public const int ftpError             = (-1);

		/// <summary>
		/// Sits above the nine permission bits, so it never overlaps them and can share one value
		/// with them.
		/// </summary>
		public const uint fileSymbolicLink     = 0x00001000;

		/// <summary>
		/// Same values as the ftpPermissions masks, one hex digit each for owner, group and world.
		/// </summary>
		public const uint fileOwnerRead       = 0x00000400;
		public const uint fileOwnerWrite      = 0x00000200;
		public const uint fileOwnerExecute    = 0x00000100;

		public const uint fileGroupRead       = 0x00000040;
		public const uint fileGroupWrite      = 0x00000020;
		public const uint fileGroupExecute    = 0x00000010;

		public const uint fileWorldRead       = 0x00000004;
		public const uint fileWorldWrite      = 0x00000002;
		public const uint fileWorldExecute    = 0x00000001;

		//' Default TCP port if none specified
		//'------------------------------------------------------
		public const int ftpPortDefault     = 21;

		//' Default TCP port for SSL secure sessions
		//'------------------------------------------------------
		public const int ftpPortSecure      = 990;

		//'------------------------------------------------------
		//' Connect() flags used in the dwOptions argument
		//'------------------------------------------------------
		public const uint ftpOptionNone      = 0x00000000;
		/// <summary>
		/// Connection options are distinct bits combined with | into Connect's dwOptions; for
		/// example passive plus secure is 0x00000001 | 0x00001000 = 0x00001001.
		/// </summary>
		public const uint ftpOptionPassive   = 0x00000001;
		public const uint ftpOptionNATRouter = 0x00000002;
		public const uint ftpOptionNoAuth    = 0x00000004;

		/// <summary>
		/// The three secure flags use a separate hex digit from the connection flags above, so
		/// neither group's bits collide with the other's.
		/// </summary>
		public const uint ftpOptionSecure     = 0x00001000;
		public const uint ftpOptionSecureAuth = 0x00002000;
		public const uint ftpOptionSecureShell = 0x00004000;

		/// <summary>
		/// An alias for passive mode, so passing the default sets exactly the same bit as
		/// ftpOptionPassive alone.
		/// </summary>
		public const uint ftpOptionDefault    = ftpOptionPassive;

		//'------------------------------------------------------
		//' FtpPutFile Options Constants
		//'------------------------------------------------------
		public const uint fileTypeAscii      = 0x00000000;
		public const uint fileTypeEbcdic     = 0x00000001;
		public const uint fileTypeImage      = 0x00000002;

		/// <summary>
		/// Text and Binary are aliases for Ascii and Image, not separate codes, so either name of a
		/// pair sends the same number.
		/// </summary>
		public const uint fileTypeText       = fileTypeAscii;
		public const uint fileTypeBinary     = fileTypeImage;
		public const uint ftpTransferDefault = 0x00000000;
		/// <summary>
		/// Append is 1, the same number as fileTypeEbcdic, and ftpTransferDefault is 0 like
		/// fileTypeAscii, so a file type value and a transfer option value can't be told apart and
		/// only the parameter they are passed to gives them meaning.
		/// </summary>
		public const uint ftpTransferAppend  = 0x00000001;
	
		//'------------------------------------------------------
		//' Global timeout constant, used in Connect() API call
		//'------------------------------------------------------
		public const int ftpTimeout = 60;	//' TimeOut value

		/// <summary>
		/// Consecutive values 0 through 10 rather than bit flags, so a status holds exactly one of
		/// them and they can't be combined with |.
		/// </summary>
		public const int ftpStatusUnused   = 0;
		public const int ftpStatusIdle     = 1;
		public const int ftpStatusConnect  = 2;
		public const int ftpStatusRead     = 3;
		public const int ftpStatusWrite    = 4;
		public const int ftpStatusDisconnect = 5;
		public const int ftpStatusOpenfile = 6;
		public const int ftpStatusClosefile = 7;
		public const int ftpStatusGetfile  = 8;
		public const int ftpStatusPutfile  = 9;
		public const int ftpStatusFilelist = 10;

		//******************************************************
		//' Functions
		//'******************************************************

		//'******************************************************
		//' FtpGetLastError
		//'******************************************************
		[ DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpGetLastError" ) ]
		public static extern UInt32 GetLastError();
		

		//'******************************************************
		//' FtpSetLastError
		//'******************************************************
		[ DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpSetLastError" ) ]
		public static extern UInt32 SetLastError(UInt32 dwError);
	
	
		//'******************************************************
		//' FtpGetErrorString
		//'******************************************************
		//' int WINAPI FtpGetErrorString( uint dwError, LPTSTR lpszMessage, int nMaxCount );	
		[ DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpGetErrorStringA" ) ]
		public static extern int GetErrorString(UInt32 dwError,
			[ MarshalAs( UnmanagedType.LPStr ) ] StringBuilder lpszError,
			int cbError);
	
		//'******************************************************
		//' FtpInitialize
		//'******************************************************
		//' HINTERNET WINAPI FtpInitialize( LPCTSTR lpszRuntimeKey, uint dwReserved );
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpInitializeA")]
		public static extern int Initialize(				
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszRuntimeKey,
			UInt32 dwReserved);

		//'******************************************************
		//' FtpCreateSecurityCredentials
		//'******************************************************
		//' int WINAPI FtpCreateSecurityCredentials( uint dwProtocol, uint dwOptions, 
		//' 	                           LPCSTR lpszUserName, LPCSTR lpszPassword,
		//' 	                           LPCSTR lpszCertStore, LPCSTR lpszCertName,
		//'	                           uint    lpvReserved, HSECCRED *lppCredentials );
		[ DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpCreateSecurityCredentialsA" ) ]
		public static extern int CreateSecurityCredentials(UInt32 dwProtocol, 
			UInt32 dwOptions,
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszUserName, 
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszPassword,
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszCertStore, 
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszCertName,
			UInt32 lpvReserved, 
			ref UInt32 lppCredentials );
	
		//'******************************************************
		//' FtpLogin
		//'******************************************************
		//' int WINAPI FtpLogin( HINTERNET hClient, LPTSTR lpszUserName, LPTSTR lpszPassword, LPTSTR lpszAccount );
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpLoginA")]
		public static extern int Login(UInt32 hClient,
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszUserName,
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszPassword,
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszAccount);
	
		//'******************************************************
		//' FtpConnect
		//'******************************************************
		//' HINTERNET WINAPI FtpConnect( LPCTSTR lpszHostName, uint nRemotePort, LPCTSTR lpszUserName,
		//'		                  LPCTSTR lpszPassword, uint nTimeout, uint dwOptions,
		//'		                  HSECCRED hCredentials);
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpConnectA")]
		public static extern UInt32 Connect([ MarshalAs( UnmanagedType.LPStr ) ] string lpszHostName,
			UInt32 nRemotePort,
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszUserName,
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszPassword,
			UInt32 nTimeout,
			UInt32 dwOptions,
			UInt32 lpCredentials);

		//'******************************************************
		//' FtpCommand
		//'******************************************************
		//' int WINAPI FtpCommand( HINTERNET hClient, LPCTSTR lpszCommand, LPCTSTR lpszParam);
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpCommandA")]
		public static extern int Command(UInt32 hClient,
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszCommand,
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszParam);
	
		//'******************************************************
		//' FtpSetFileType
		//'******************************************************
		//' int WINAPI FtpSetFileType( HINTERNET hClient, uint fuType );
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpSetFileType")]
		public static extern int SetFileType(UInt32 hClient, UInt32 fuType);
	
		//'******************************************************
		//' FtpIsConnected
		//'******************************************************
		//' int WINAPI FtpIsConnected( HINTERNET hClient);
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpIsConnected")]
		public static extern int IsConnected(UInt32 hClient);
	
		//'******************************************************
		//' FtpLogout
		//'******************************************************
		//' FtpLogout( HINTERNET hClient);
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpLogout")]
		public static extern int Logout(UInt32 hClient);
	
		//'******************************************************
		//' FtpDisconnect
		//'******************************************************
		//' FtpDisconnect( HINTERNET hClient );
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpDisconnect")]
		public static extern int Disconnect(UInt32 hClient);
	
		//'******************************************************
		//' FtpPutFile
		//'******************************************************
		//' FtpPutFile( HINTERNET hClient, LPTSTR lpszLocalFile,
		//'				LPTSTR lpszRemoteFile, uint dwOption );
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpPutFileA")]
		public static extern int PutFile(uint hClient,
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszLocalFile,
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszRemoteFile,
			UInt32 dwOptions,
			UInt32 dwReserved);
	
		//'******************************************************
		//' FtpGetTransferStatus
		//'******************************************************
		//' FtpGetTransferStatus( HINTERNET hClient, DWORD lpStatus);
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpGetTransferStatusA")]
		public static extern int GetTransferStatus(uint hClient, ref TransferStatus lpStatus);
	
		//'******************************************************
		//' FtpGetStatus
		//'******************************************************
		//' FtpGetStatus( HINTERNET hClient);
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpGetStatus")]
		public static extern int GetStatus(uint hClient);
	
		//'******************************************************
		//' FtpGetFile
		//'******************************************************
		//' FtpGetFile( HINTERNET hClient, LPTSTR lpszLocalFile,
		//'				LPTSTR lpszRemoteFile, uint dwOption,dwOffset );
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpGetFileA")]
		public static extern int GetFile(uint hClient, 
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszLocalFile,
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszRemoteFile,
			UInt32 dwOptions, 
			UInt32 dwOffset);
	
		//'******************************************************
		//' FtpDeleteFile
		//'******************************************************
		//' FtpDeleteFile( HINTERNET hClient, LPTSTR lpszFileName);
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpDeleteFileA")]
		public static extern int DeleteFile(uint hClient,
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszFileName);
	
		//'******************************************************
		//' FtpChangeDirectory
		//'******************************************************
		//' FtpChangeDirectory( HINTERNET hClient, LPTSTR lpszDirectory );
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpChangeDirectoryA")]
		public static extern int ChangeDirectory(uint hClient,
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszPathName);
	
		//'******************************************************
		//' FtpOpenDirectory
		//'******************************************************
		//' FtpOpenDirectory( HINTERNET hClient, LPTSTR lpszDirectory );
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpOpenDirectoryA")]
		public static extern int OpenDirectory(uint hClient,
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszDirectory);
	
		//'******************************************************
		//' FtpCloseDirectory
		//'******************************************************
		//' FtpCloseDirectory( HINTERNET hClient );
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpCloseDirectory")]
		public static extern int CloseDirectory(uint hClient);
	
		//'******************************************************
		//' FtpGetNextFile
		//'******************************************************
		//' FtpGetNextFile( HINTERNET hClient,FILESTATUS lpFileStatus );
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpGetNextFileA")]
		public static extern int GetNextFile(uint hClient, ref FileStatus lpFileStatus);
	
		//'******************************************************
		//' FtpGetFirstFile
		//******************************************************
		//' FtpGetFirstFile( HINTERNET hClient,FILESTATUS lpFileStatus );
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpGetFirstFileA")]
		public static extern int GetFirstFile(uint hClient, ref FileStatus lpFileStatus);
	
		//'******************************************************
		//' FtpRenameFile
		//'******************************************************
		//' FtpRenameFile( HINTERNET hClient, LPTSTR lpszOldFileName, LPTSTR lpszNewFileName);
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpRenameFileA")]
		public static extern int RenameFile(uint hClient,
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszOldFileName,
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszNewFileName);
	
		//'******************************************************
		//' FtpGetFilePermissions
		//'******************************************************
		//' int WINAPI FtpGetFilePermissions( HINTERNET hClient, LPTSTR lpszOldFileName, uint *lppCredentials);
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpGetFilePermissions")]
		public static extern int GetFilePermissions(uint hClient,
			[ MarshalAs( UnmanagedType.LPStr ) ] string lpszOldFileName,
			ref UInt32 lppCredentials);
	
		//'******************************************************
		//' FtpGetServerInformation
		//'******************************************************
		//' FtpGetServerInformation( HINTERNET hClient, LPTSTR lpszServerInformation );
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpGetServerInformationA")]
		public static extern int GetServerInformation(uint hClient,					
			StringBuilder s,
			int nMaxCount);
	
		//'******************************************************
		//' FtpGetResultString
		//'******************************************************
		//' FtpGetResultString( HINTERNET hClient, LPTSTR lpszResult );
		[DllImport( "csftpav6.dll", CharSet = CharSet.Ansi, EntryPoint = "FtpGetResultStringA")]
		public static extern int GetResultString(UInt32 hClient,
			StringBuilder s,
			int nMaxCount);
	}

}
