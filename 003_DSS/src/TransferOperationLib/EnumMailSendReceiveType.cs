namespace DSS.TransferOperationLib
{
    /// <summary>
    /// メール送受信プロトコル (CfgMfEmailProfile.uiProtocol の値, OptionManagement.Protocol と同じ番号)
    /// </summary>
    public enum EnumMailSendReceiveType : uint
    {
        /// <summary>POP3/SMTP (Protocol.POP3SMTP)</summary>
        POP_IMAP_SMTP = 1,
        /// <summary>IMAP/SMTP (Protocol.IMAP)</summary>
        IMAP_SMTP = 2,
        /// <summary>Exchange (拡張 MAPI, Protocol.ExtendedMAPI)</summary>
        Exchange_MAPI = 3,
        /// <summary>Exchange (Web, 設定画面に番号なし)</summary>
        Exchange_Web = 7,
        /// <summary>Exchange (Web サービス, 設定画面に番号なし)</summary>
        Exchange_WebService = 8,
        /// <summary>Exchange (WebDAV, 設定画面に番号なし)</summary>
        Exchange_WebDAV = 9
    }
}
