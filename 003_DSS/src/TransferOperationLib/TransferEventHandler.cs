namespace DSS.TransferOperationLib
{
    /// <summary>
    /// ステータスバー更新イベントのハンドラ
    /// </summary>
    public delegate void TransferEventHandler(object sender, ChangeStatusbarSettingEventArgs e);
}
