/*
 * Carries status-bar update data from a transfer to a handler. It holds a status ID, a progress
 * value and a sub-dialog message, plus flags for automatic run, mail, transfer mode, overall
 * success and an extra status word. Both constructors seed the display fields with SEND_INIT, 0
 * and an empty string. A sender can then reuse one instance, calling UpdatedEventArgs or setting
 * properties before each raise.
 */
using System;

namespace DSS.TransferOperationLib
{
    /// <summary>
    /// ステータスバーの表示文字列を変更するためのアプリケーション独自のイベント引数
    /// TransferOperation本体ではイベント処理はしない
    /// </summary>
    public class ChangeStatusbarSettingEventArgs : System.EventArgs
    {
        /// <summary>
        /// ステータスの表示を変更する為のIDを自身の中に保持する
        /// </summary>
        private TransferStatusId status = TransferStatusId.SEND_INIT;

        /// <summary>
        /// ステータスの表示の進捗を変更する為の値を自身の中に保持する
        /// </summary>
        private int progress = 0;

        /// <summary>
        /// ステータスの表示のサブダイアログに表示する為の文字列を自身の中に保持する
        /// </summary>
        private string dialogMessage = string.Empty;

        /// <summary>
        /// Automatic versus manual run flag; false until the first constructor, UpdatedEventArgs or
        /// IsExecAutomatic sets it.
        /// </summary>
        private bool _IsExecAutomatic;

        /// <summary>
        /// Stays false after either constructor; only UpdatedEventArgs or the IsMail setter changes
        /// it.
        /// </summary>
        private bool _isMail;

        private TransferMode _eSendAndRecv;

        /// <summary>
        /// No constructor or UpdatedEventArgs touches this, so a reused instance keeps the last
        /// value set through IsAllSuccess.
        /// </summary>
        private bool _isAllSuccess = false;

        /// <summary>
        /// Extra status word, also untouched by UpdatedEventArgs; a reused instance carries it
        /// across updates until extendstatus is assigned again.
        /// </summary>
        private uint _extendstatus = 0;

        /// <summary>
        /// TransferOperation本体のイベントハンドラでTransferOperation本体のメンバを初期化する為のパラメータが有る物
        /// フィールドの初期化用コンストラクタ
        /// </summary>
        public ChangeStatusbarSettingEventArgs(bool isExecAutomatic, TransferMode eSendAndRecv)
        {
            // Re-applies the field initializer values, so both constructors start from the same
            // display state.
            status = TransferStatusId.SEND_INIT;
            progress = 0;
            dialogMessage = string.Empty;
            
            // Goes through the property setter, which writes the same field that UpdatedEventArgs
            // writes directly.
            this.IsExecAutomatic = isExecAutomatic;
            _eSendAndRecv = eSendAndRecv;
        }

        /// <summary>
        /// TransferOperation本体のイベントハンドラでTransferOperation本体のメンバを初期化する為のパラメータが無い物
        /// フィールドの初期化用コンストラクタ
        /// </summary>
        public ChangeStatusbarSettingEventArgs()
        {
            // Leaves the automatic flag false, the mail flag false and the transfer mode at its
            // enum's zero value.
            status = TransferStatusId.SEND_INIT;
            progress = 0;
            dialogMessage = string.Empty;
        }

        /// <summary>
        /// ステータスバーの表示を変更する為のIDを設定する
        /// </summary>
        /// <param name="changeStatus">ステータスの表示を変更する為のID</param>
        /// <param name="changeProgress">ステータスの表示の進捗を変更する為の値</param>
        /// <param name="changeDialogMessage">ステータスの表示のサブダイアログに表示する為の文字列</param>
        public void UpdatedEventArgs(TransferStatusId changeStatus, int changeProgress, string changeDialogMessage, bool isExecAutomatic, TransferMode eMode, bool isMail)
        {
            // Overwrites six of the eight stored values in one call; IsAllSuccess and extendstatus
            // keep whatever they held before.
            this.status = changeStatus;
            this.progress = changeProgress;
            this.dialogMessage = changeDialogMessage;
            this._IsExecAutomatic = isExecAutomatic;
            _eSendAndRecv = eMode;
            _isMail = isMail;
        }

        // 自動/手動送信受信フラグを追加
        public bool IsExecAutomatic
        {
            get { return _IsExecAutomatic; }
            set { _IsExecAutomatic = value; }
        }

        // 送受信フラグを追加
        public TransferMode eSendAndRecv
        {
            get { return _eSendAndRecv; }
            set { _eSendAndRecv = value; }
        }

        public bool IsMail
        {
            get { return _isMail; }
            set { _isMail = value; }
        }

        /// <summary>
        /// ステータスの表示を変更する為のID
        /// </summary>
        public TransferStatusId changeStatus
        {
            get { return this.status; }
            set { this.status = value; }
        }

        /// <summary>
        /// ステータスの表示の進捗を変更する為の値
        /// </summary>
        public int changeProgress
        {
            get { return this.progress; }
            set { this.progress = value; }
        }

        /// <summary>
        /// ステータスの表示を変更する為の文字列
        /// </summary>
        public string changeDialogMessage
        {
            get { return this.dialogMessage; }
            set { this.dialogMessage = value; }
        }

        public bool IsAllSuccess
        {
            get { return this._isAllSuccess; }
            set { this._isAllSuccess = value; }
        }
        /// <summary>
        /// メッセージの付加情報
        /// </summary>
        public uint extendstatus
        {
            get { return this._extendstatus; }
            set { this._extendstatus = value; }
        }
    }
}
