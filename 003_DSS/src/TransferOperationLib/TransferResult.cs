/*
 * Result codes returned by the transfer operations. Success and Successful share the value 0, so
 * either spelling compares equal. Every other member is nonzero, so a caller can test for success
 * with one comparison against zero.
 */
namespace DSS.TransferOperationLib
{
    /// <summary>
    /// 送受信処理の結果
    /// </summary>
    public enum TransferResult
    {
        /// <summary>正常終了</summary>
        Success = 0,
        /// <summary>正常終了(FileOperationLib での呼び名)</summary>
        Successful = Success,
        /// <summary>エラー</summary>
        Error,
        /// <summary>
        /// The E_ members take consecutive values after Error: Error is 1, E_Invalid is 2 and
        /// E_InvalidArgument is 3. Inserting a member anywhere in this list shifts every code below
        /// it.
        /// </summary>
        E_Invalid,
        E_InvalidArgument,
        E_EmptyArgument,
        E_StartingThread,
        E_StoppingThread,
        E_Encrypt,
        E_OverSizeTempFile,
        E_Invalid_OptionManager_SendReceive,
        E_Invalid_OptionManager_EmailProfileList,
        E_Invalid_OptionManager_FTPProfileList,
        E_Invalid_OptionManager_Folder,
        E_Invalid_OptionManager_Receive,
        E_Invalid_OptionManager_EmailProfile,
        E_Invalid_OptionManager_AuthorRule,
        E_Invalid_Ftp_Upload,
        E_Invalid_Ftp_Connect,
        E_Invalid_Ftp_FileList,
        E_Invalid_Ftp_Download,
        E_Invalid_Mail_Connect,
        E_Invalid_Mail_Send,
        E_Invalid_Mail_RecvList,
        E_Invalid_Mail_RecvFile,
        E_Invalid_GetFileSize,
        E_Invalid_FileOperation_GetSendItems,
        E_Invalid_EmptyEmailProfile,
        E_Invalid_EmptyDefaultEmailProfile,
        E_Empty_SendReceiveSetting,
        E_Empty_EmailSetting,
        /// <summary>該当なし</summary>
        A_NoMatching,
        /// <summary>処理中</summary>
        A_Processing,
        /// <summary>初期化済み</summary>
        A_AlmostInitialize
    }
}
