namespace DSS.UtilityLib
{
    /// <summary>
    /// OLE の貼り付け方法 (レジストリの OLEType: 0 リンク、1 埋め込み)。
    /// </summary>
    public enum OLELinkParam : uint
    {
        Linked = 0,
        Embedded = 1,

        // 001 の呼び方
        OLELINK_ON = Linked
    }
}
