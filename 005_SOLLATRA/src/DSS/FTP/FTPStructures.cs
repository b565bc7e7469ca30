/*
 * Defines the result codes of the FTP transfer layer and a set of Unix-style file permission bit
 * masks.
 */
namespace DSS.FTP
{
    /// <summary>
    /// Backed by uint because the error codes exceed int.MaxValue, so casting one to int gives a
    /// negative number; each error code after the success value is 0x10 above the one before it,
    /// and DFTP_SUCCESS is a second name for zero rather than a new code.
    /// </summary>
    public enum  EnumRALROVELResult : uint
        {
	        /// <summary>
            /// FtpClient.dllからのサポート  
	        /// </summary>
            EFTPNormal = 0x0,

            EFTPOpenDirectoryError      = 0xe2000010,
            EFTPConnectError            = 0xe2000020,
            EFTPLoginError              = 0xe2000030,
            EFTPCreateDirectoryError    = 0xe2000040,
            EFTPPutFileError            = 0xe2000050,
            EFTPPutFileDisconnectError  = 0xe2000060,
            EFTPPutFileTmpRenameError   = 0xe2000070,
            EFTPGetFileError            = 0xe2000080,
            EFTPDeleteFileError         = 0xe2000090,
            EFTPCloseDirectoryError     = 0xe20000a0,
            EFTPPutFileRenameError      = 0xe20000b0,
            /// <summary>
            /// 例外が発生（コードが足りないので、FtpClient.dllからのサポートと見分けるため、リターンでは使えません。
            /// </summary>
            EFTPExceptionError    　　  = 0xe20000c0,
            EFTPUnknownError    　　      = 0xe20000d0,

            /// <summary>
            /// 成功の別名（TransferOperationExec の呼び方）
            /// </summary>
            DFTP_SUCCESS = EFTPNormal,

            /// <summary>
            /// Codes the transfer status texts (TransferOperationGuiTxtTank) name; each takes the next free step.
            /// </summary>
            EFTPBufferAllocFailedError = 0xe20000e0,
            EFTPIpAddressSolve = 0xe20000f0,
            EFTPGetFileSizeError = 0xe2000100,
            EFTPParameterError = 0xe2000110,
            EMFTPGetDataFileSizeError = 0xe2000120,
            EDRemoteFileNameError = 0xe2000130,
            EDRemoteAccessError = 0xe2000140,
            EDlocalFileNameError = 0xe2000150,
            EDlocalFileLocateError = 0xe2000160,
            EUSendProgramInternalError = 0xe2000170,
            EDGetDataFileCountError = 0xe2000180,
            EDCreateDatabaseAccessError = 0xe2000190,
            EDSearchDatabaseAccessError = 0xe20001a0,
        }

    //'******************************************************
    //' File permission constants
    //'******************************************************
    public struct ftpPermissions
    {
        /// <summary>
        /// Owner, group and world each take one hex digit, with read, write and execute as 4, 2 and
        /// 1 inside it; for example owner read and write plus group and world read is
        /// 0x400|0x200|0x40|0x4 = 0x644, the same digits as the octal mode 644.
        /// </summary>
        public const uint fileOwnerRead = 0x00000400;
        public const uint fileOwnerWrite = 0x00000200;
        public const uint fileOwnerExecute = 0x00000100;

        /// <summary>
        /// These values are identical to the like-named constants in FtpClient, so masks from
        /// either type combine the same way.
        /// </summary>
        public const uint fileGroupRead = 0x00000040;
        public const uint fileGroupWrite = 0x00000020;
        public const uint fileGroupExecute = 0x00000010;

        public const uint fileWorldRead = 0x00000004;
        public const uint fileWorldWrite = 0x00000002;
        public const uint fileWorldExecute = 0x00000001;
    };


}
