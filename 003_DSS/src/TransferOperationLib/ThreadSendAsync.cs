namespace DSS.TransferOperationLib
{
    /// <summary>
    /// 自動送信の処理
    /// </summary>
    public delegate void ThreadSendAsync();
}
