namespace DSS.App.DictWnd
{
    /// <summary>
    /// チェックボックス型オプション値 (画面設定の表示・非表示): 0 = OFF, 1 = ON
    /// </summary>
    public enum CommonCheckBoxStatus : uint
    {
        OFF = 0,
        ON = 1,
    }
}
