namespace DSS.TransferOperationLib
{
    /// <summary>
    /// 送受信の処理状態
    /// </summary>
    public enum TransferStatusId
    {
        /// <summary>初期状態</summary>
        SEND_INIT,
        /// <summary>開始</summary>
        SEND_START,
        /// <summary>接続中</summary>
        SEND_CONNECTING,
        /// <summary>送信中</summary>
        SEND_SENDING,
        /// <summary>受信中</summary>
        SEND_RECEIVING,
        /// <summary>完了</summary>
        SEND_FINISHED,
        /// <summary>終了</summary>
        SEND_END,
        /// <summary>失敗</summary>
        SEND_FAILED,
        /// <summary>失敗(エラーダイアログを自動で開く)</summary>
        SEND_FAILED_DLG_AUTOOPEN
    }
}
