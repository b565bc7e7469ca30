using System;


namespace DSS.UtilityLib
{
    /// <summary>
    /// FolderAccess用イベント引数
    /// </summary>
    public class FolderAccessEventArgs : EventArgs
    {
        #region Private Field

        /// <summary>
        ///フォルダーパス
        /// </summary>
        private string folderPath = string.Empty;

        /// <summary>
        ///オンライン状態フラグ
        /// </summary>
        private bool isOnline;

        #endregion

        #region ctor

        /// <summary>
        /// イベント引数
        /// </summary> 
        /// <param name="folderPath">フォルダーパス</param>
        /// <param name="online">オンライン状態フラグ</param>
        internal FolderAccessEventArgs(string folderPath, bool online)
        {
            // A null path is stored as an empty string, so FolderPath never returns null to
            // handlers.
            this.folderPath = folderPath != null ? folderPath : string.Empty;
            isOnline = online;
        }
        #endregion

        #region Property

        /// <summary>
        /// フォルダパスのゲッタ
        /// </summary>
        public string FolderPath
        {
            get { return folderPath; }
        }

        /// <summary>
        /// オンライン状態フラグのゲッタ
        /// </summary>
        public bool IsOnline
        {
            get { return isOnline; }

        }

        #endregion

    }
}
