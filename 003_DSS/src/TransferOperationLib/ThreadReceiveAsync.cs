namespace DSS.TransferOperationLib
{
    /// <summary>
    /// 自動受信の処理
    /// </summary>
    public delegate void ThreadReceiveAsync();
}
