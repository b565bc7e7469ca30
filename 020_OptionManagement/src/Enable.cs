namespace OptionManagement
{
    /// <summary>
    /// 有効/無効（Author/Transcriptionist の enable 属性）
    /// </summary>
    public enum Enable
    {
        UiOff = 0,
        UiOn = 1
    }
}
