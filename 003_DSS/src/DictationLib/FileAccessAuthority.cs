/*
 * Guards a dictation file across processes by creating a companion lock file next to it and
 * holding it open with no sharing. While that FileStream stays open, any other attempt to create
 * the same lock file fails. GetAuthority builds the object and retries the lock until it succeeds
 * or the timeout expires, and IsAuthority reports the outcome. Dispose or CloseFile releases the
 * stream and deletes the lock file, so callers should dispose the object when done.
 */
using System;
using System.IO;
using DSS.FileOperationLib;
using DSS.FileOperationLib.Log;

namespace DSS.DictationLib {

    /// <summary>
    /// 文書ファイルの排他アクセス権クラス
    /// </summary>
    internal sealed class FileAccessAuthority : IDisposable {

        #region 短縮定数
        /// <summary>
        /// Suffix appended to the dictation path to name the lock file; for example, a.dss becomes
        /// a.dss.xm_.
        /// </summary>
        private const string ExclusiveExt = ".xm_";
        /// <summary>
        /// Wait in milliseconds used by the one-argument GetAuthority overload.
        /// </summary>
        private const int DefaultTimeout = 5000;
        #endregion

        #region private defined fields
        private FileStream fileStream = null;                        // ファイル生成中の FileStream 排他オブジェクト
        private string exclusivePath = null;                         // ファイル生成中の FileStream 排他オブジェクトのパス
        /// <summary>
        /// Set once the lock file has been opened; IsAuthority reports it.
        /// </summary>
        private bool isAuthority = false;
        #endregion

        #region Internal関数
        /// <summary>
        /// 文書アクセス権の取得
        /// </summary>
        internal static FileAccessAuthority GetAuthority(string dictationPath) {
            return GetAuthority(dictationPath, DefaultTimeout);
        }
        /// <summary>
        /// 文書アクセス権の取得
        /// </summary>
        internal static FileAccessAuthority GetAuthority(string dictationPath, int timeout) {
            FileAccessAuthority fileAccessAuthority = new FileAccessAuthority();
            // A null or empty path returns an object that holds no lock, with IsAuthority false
            // and FilePath empty.
            if (string.IsNullOrEmpty(dictationPath)) {
                return fileAccessAuthority;
            }
            fileAccessAuthority.filePath = dictationPath;
            fileAccessAuthority.CreateExclusiveFile(dictationPath, timeout);
            return fileAccessAuthority;
        }
        #endregion

        #region コンストラクタおよびデストラクタ
        private string filePath = string.Empty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private FileAccessAuthority() {

        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~FileAccessAuthority() {
            Dispose();
        }

        /// <summary>
        /// Releases the lock through CloseFile, then stops the finalizer from running it again.
        /// </summary>
        public void Dispose() {
            CloseFile();
            GC.SuppressFinalize(this);
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// ファイルパス
        /// </summary>
        public string FilePath {
            get { return filePath; }
        }
        /// <summary>
        /// ファイルアクセス権
        /// </summary>
        public bool IsAuthority {
            get { return this.isAuthority; }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// Retries about every 50 ms, so the default 5000 ms allows roughly 100 attempts before
        /// giving up, and a negative timeout retries with no limit. FileMode.Create truncates a
        /// leftover lock file that no one holds open, so only a live holder blocks the lock.
        /// </summary>
        private bool CreateExclusiveFile(string dictationPath, int timeout) {
            if (string.IsNullOrEmpty(dictationPath)) {
                return false;
            }
            DateTime startTime = DateTime.Now;

            while (true) {
                try {
                    this.exclusivePath = dictationPath + ExclusiveExt;
                    // ファイルを作る。
                    this.fileStream = new FileStream(this.exclusivePath, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                    if (this.fileStream != null) {
                        this.isAuthority = true;
                        break;
                    }
                } catch (Exception) {
                    if (this.fileStream != null) {
                        this.fileStream.Dispose();
                        this.fileStream = null;
                    }
                }
                // The elapsed-time check applies only to a non-negative timeout; a timeout of 0
                // makes one attempt and stops.
                if (timeout >= 0) {
                    if ((DateTime.Now - startTime).TotalMilliseconds >= timeout) {
                        break;
                    } else {
                        System.Threading.Thread.Sleep(50);
                    }
                }
            }
            return this.isAuthority;
        }

        /// <summary>
        /// ファイルを閉じる
        /// </summary>
        /// <returns>成功（true）／失敗（false）</returns>
        public bool CloseFile() {
            // The stream is disposed before the delete because on Windows a file opened with
            // FileShare.None cannot be deleted while it is open.
            bool ret = true;
            try {
                if (this.fileStream != null) {
                    this.fileStream.Dispose();
                    this.fileStream = null;
                    // Only an instance that holds the stream deletes the lock file. Closing twice,
                    // or closing a failed lock, never removes a file held by someone else.
                    File.Delete(this.exclusivePath);
                    this.exclusivePath = null;
                }
            } catch (Exception) {
                // Any failure in disposing or deleting is returned as false instead of thrown, so
                // Dispose and the finalizer never throw from here.
                ret = false;
            }
            return ret;
        }
        #endregion
    }
}
