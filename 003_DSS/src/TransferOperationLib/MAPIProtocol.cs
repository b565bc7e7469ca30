namespace DSS.TransferOperationLib
{
    /// <summary>
    /// MAPI プロファイルのサービスの種類
    /// </summary>
    public enum MAPIProtocol
    {
        /// <summary>未判別</summary>
        InitialValue,
        /// <summary>Exchange Server</summary>
        ExchangeServer,
        /// <summary>インターネット電子メール</summary>
        InternetEmail,
        /// <summary>Notes</summary>
        Notes,
        /// <summary>GroupWise</summary>
        GroupWise,
        /// <summary>判別できない種類</summary>
        ErrorValue
    }
}
