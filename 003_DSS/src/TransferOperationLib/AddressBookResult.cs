/*
 * Result codes of an address-book fetch: zero for success, a general error, and specific invalid
 * states for mail connection, address list and email profiles.
 */
namespace DSS.TransferOperationLib
{
    /// <summary>
    /// アドレス帳取得の結果
    /// </summary>
    public enum AddressBookResult
    {
        /// <summary>正常終了</summary>
        Success = 0,
        /// <summary>エラー</summary>
        Error,
        E_Invalid,
        E_Invalid_Mail_Connect,
        E_Invalid_Mail_AddrList,
        E_Invalid_OptionManager_EmailProfileList,
        E_Invalid_EmptyEmailProfile,
        E_Invalid_EmptyDefaultEmailProfile
    }
}
