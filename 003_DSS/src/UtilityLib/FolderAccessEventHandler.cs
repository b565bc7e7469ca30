namespace DSS.UtilityLib
{
    /// <summary>
    /// フォルダのオンライン状態の変化を受けるメソッド。
    /// </summary>
    public delegate void FolderAccessEventHandler(object sender, FolderAccessEventArgs e);
}
