/*
 * Declares int ids 3600 through 3614 as public constants, one for each folder label listed below,
 * in a class that cannot be instantiated.
 */
namespace DSS.GUIResourceLib
{
    /// <summary>
    /// Glossary ids of the work folder names ("app") shown in folder messages.
    /// </summary>
    public class SID
    {
        /// <summary>CVOファイルフォルダ</summary>
        public const int ID_MSG_CVSOURCE = 3600;
        /// <summary>CVIファイルフォルダ</summary>
        public const int ID_MSG_CVINFOLDER = 3601;
        /// <summary>トランスコードファイルフォルダ</summary>
        public const int ID_MSG_TRANCODETARGETFOLDER = 3602;
        /// <summary>トランスコード一時作業フォルダ</summary>
        public const int ID_MSG_TRANSCODEWORKINGFOLDER = 3603;
        /// <summary>トランスコードサポートサーバ一時作業フォルダ</summary>
        public const int ID_MSG_TCSUPPORTSERVERTEMP = 3604;
        /// <summary>一時作業フォルダ（結合処理用）</summary>
        public const int ID_MSG_MERGEWORKINGFOLDER = 3605;
        /// <summary>中間目標ファイル作成用一時作業フォルダ</summary>
        public const int ID_MSG_PREVIEW_WORKFOLDER = 3606;
        /// <summary>中間プレビュー作成用一時作業フォルダ</summary>
        public const int ID_MSG_PREVIEW_WORKFOLDER2 = 3607;
        /// <summary>差し戻し時中間プレビュー作成用一時作業フォルダ</summary>
        public const int ID_MSG_PREVIEW_WORKFOLDER3 = 3608;
        /// <summary>分割一時確保フォルダ</summary>
        public const int ID_MSG_DIVIDEFOLDER = 3609;
        /// <summary>設定変更再実行用確保フォルダ</summary>
        public const int ID_MSG_RESULTBACKUPFOLDER = 3610;
        /// <summary>監視用フォルダ</summary>
        public const int ID_MSG_INWATCHFOLDER = 3611;
        /// <summary>対象フォルダ</summary>
        public const int ID_MSG_INWATCHTARGETFOLDER = 3612;
        /// <summary>監視用率フォルダ</summary>
        public const int ID_MSG_OUTWATCHFOLDER = 3613;
        /// <summary>対象率フォルダ</summary>
        public const int ID_MSG_OUTWATCHTARGETFOLDER = 3614;

        /// <summary>
        /// The constructor is private so SID is never created; its members are read as static
        /// constants.
        /// </summary>
        private SID() { }
    }
}
