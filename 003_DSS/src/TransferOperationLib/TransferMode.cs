namespace DSS.TransferOperationLib
{
    /// <summary>
    /// 送受信のモード
    /// </summary>
    public enum TransferMode
    {
        /// <summary>送信</summary>
        Send,
        /// <summary>受信</summary>
        Recv,
        /// <summary>送受信</summary>
        All,
        /// <summary>送受信(TranscriptionModule での呼び名)</summary>
        ALL = All,
        /// <summary>未使用</summary>
        NoUse
    }
}
