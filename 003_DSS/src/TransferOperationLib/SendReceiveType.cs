namespace DSS.TransferOperationLib
{
    /// <summary>
    /// 送信か受信か (TransferOperationPath のキーに使うので 4 未満)
    /// </summary>
    public enum SendReceiveType
    {
        /// <summary>送信</summary>
        Send = 0,
        /// <summary>受信</summary>
        Receive = 1
    }
}
