namespace DSS.TransferOperationLib
{
    /// <summary>
    /// 送受信の起動方法
    /// </summary>
    public enum SendReceiveOption
    {
        /// <summary>自動送受信</summary>
        Auto,
        /// <summary>送受信間隔のタイマー</summary>
        Timer,
        /// <summary>手動</summary>
        NoUse
    }
}
