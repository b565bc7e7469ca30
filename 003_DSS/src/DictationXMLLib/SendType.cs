namespace DSS.DictationXMLLib
{
    /// <summary>
    /// 送信履歴の宛先の種類。値は履歴文字列の見出し "[TO;" "[CC;" "[BCC;" "[FROM;" "[FTP;" の並びの位置。
    /// </summary>
    internal enum SendType
    {
        To = 0,
        Cc = 1,
        Bcc = 2,
        From = 3,
        Ftp = 4
    }
}
