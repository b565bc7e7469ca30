namespace DSS.UtilityLib
{
    /// <summary>
    /// 音声認識の処理通知を受けるメソッド。false で中止を求める。
    /// </summary>
    public delegate bool UpdateDSProcessEventHandler(object sender, UpdateDSProcessEventArgs e);
}
