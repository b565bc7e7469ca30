namespace DSS.TransferOperationLib
{
    /// <summary>
    /// 送受信処理自体のエラーコード
    /// (uint として取り出されるので : uint)
    /// </summary>
    public enum EnumDSSTransfer : uint
    {
        /// <summary>OptionManager 処理に失敗</summary>
        ETraOptionmanagerAccessError = 1,
        /// <summary>作業用フォルダアクセス失敗</summary>
        ETraTemporaryFolderAccessError = 2,
        /// <summary>例外</summary>
        ETraExceptionError = 3,
        /// <summary>キャンセルした</summary>
        ETraUserCansel = 4,
        /// <summary>ルーティングに失敗</summary>
        ETraRoutingAccessError = 5,
        /// <summary>ファイルフォーマット解析失敗</summary>
        ETraAnalyzeFileFormatError = 6,
        /// <summary>送信ファイルの制限サイズ オーバー</summary>
        ETraAttachOverSizeError = 7,
        /// <summary>管理ファイルの内容不正 (240)</summary>
        ETraFailedXMLCaution = 240
    }
}
