namespace DSS.GUIResourceLib
{
    /// <summary>
    /// Glossary ids of the send/receive messages ("app").  Plain int constants, so that they pass to
    /// Glossary.GetString and box as int beside the numeric ids of the transfer error table.
    /// </summary>
    public class Message
    {
        /// <summary>自動送信</summary>
        public const int OutFileSending = 3376;
        /// <summary>自動受信</summary>
        public const int OutFileGetting = 3377;
        /// <summary>手動送信</summary>
        public const int SendFileSending = 3378;
        /// <summary>手動受信</summary>
        public const int SendFileGetting = 3379;
        /// <summary>送受信エラー...{0}モードで失敗しました。</summary>
        public const int Sendfailure = 3380;
        /// <summary>キャンセルした</summary>
        public const int EnumCancelMessage = 3381;
        /// <summary>ファイルサイズ取得に失敗</summary>
        public const int GetFileSizeFailureMessage = 3382;
        /// <summary>IPアドレスの解決に失敗した</summary>
        public const int IpAddressSolve = 3383;
        /// <summary>送信ファイルの制限サイズ オーバー</summary>
        public const int MessageTooBig = 3384;
        /// <summary>OptionManager処理に失敗</summary>
        public const int OptionManagerFailureMessage = 3385;
        /// <summary>登録内容に不備 (XML)</summary>
        public const int R5TransferFailedXMLCaution = 3390;
        /// <summary>作業用フォルダアクセス失敗</summary>
        public const int TemporaryFolderFailureMessage = 3391;

        private Message() { }
    }
}
