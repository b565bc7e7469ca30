/*
 * Holds the status shown for a transfer: a status id, a dialog message and icon, a list of detail
 * messages, and an apply flag. Each Add overload sets the apply flag to mark that the display
 * should refresh. Clear resets everything, while Stop resets only the id and the dialog message.
 * Messages read back through the getters have their line endings turned into CRLF.
 */
using System;
using System.Collections;

namespace DSS.TransferOperationLib
{
    /// <summary>
    /// TransferStatusクラス
    /// </summary>
    public class TransferStatus
    {
        /// <summary>状態表示を更新するかどうか</summary>
        private bool apply;

        /// <summary>状態表示id</summary>
        private TransferStatusId statusId;

        /// <summary>ダイアログメッセージ</summary>
        private string dialogMessage;

        /// <summary>ダイアログアイコン</summary>
        private string dialogIcon;

        /// <summary>詳細メッセージ</summary>
        private ArrayList detailMessage;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TransferStatus()
        {
            //初期化
            statusId = TransferStatusId.SEND_INIT;
            apply = false;
            // The detail list is created here and only ever cleared later, so GetDetailMessage
            // always returns the same non-null list.
            detailMessage = new ArrayList();
            dialogMessage = string.Empty;
            dialogIcon = string.Empty;
        }

        /// <summary>状態表示を全てクリアする</summary>
        public void Clear()
        {
            statusId = TransferStatusId.SEND_INIT;
            apply = false;
            detailMessage.Clear();
            dialogMessage = string.Empty;
            dialogIcon = string.Empty;
        }

        /// <summary>状態を追加する(通常用)</summary>
        public void Add(TransferStatusId status)
        {
            statusId = status;

            apply = true;
        }

        /// <summary>状態を追加する(エラー用)</summary>
        public void Add(string error)
        {
            dialogMessage = error;

            apply = true;
        }

        /// <summary>状態を追加する(エラー用)</summary>
        public void Add(TransferStatusId status, string error, string errorDetail)
        {
            if (status == TransferStatusId.SEND_FINISHED)
            {
                // SEND_FINISHED first calls UpdateMaxProgress on the shared status object held by
                // TransferOperationExec, before the id is stored.
                TransferOperationExec.sendReceiveStatusObject.UpdateMaxProgress();
            }

            statusId = status;

            // A null error keeps the previous dialog message, while an empty string replaces it.
            if (error != null)
            {
                dialogMessage = error;
            }

            if (errorDetail != null)
            {
                this.AddDetailMessage(errorDetail);
            }

            apply = true;
        }

        /// <summary>処理停止時の状態</summary>
        public void Stop()
        {
            // Stop leaves the apply flag, the icon and the detail messages as they were.
            statusId = TransferStatusId.SEND_INIT;
            dialogMessage = string.Empty;
        }

        /// <summary>
        /// 状態表示を更新するかどうか
        /// </summary>
        public bool Apply
        {
            set
            {
                apply = value;
            }
            get
            {
                return apply;
            }
        }

        /// <summary>
        /// 状態表示Id
        /// </summary>
        public TransferStatusId StatusId
        {
            set
            {
                statusId = value;
            }
            get
            {
                return statusId;
            }
        }

        /// <summary>
        /// ダイアログメッセージ
        /// </summary>
        public string DialogMessage
        {
            set
            {
                dialogMessage = value;
            }
            get
            {
                if (dialogMessage == null)
                {
                    return dialogMessage;
                }
                // The second Replace undoes the doubling of CRLF that the first one causes.
                // Example: "a\nb\r\nc" becomes "a\r\nb\r\r\nc" and then "a\r\nb\r\nc".
                return dialogMessage.Replace("\n", "\r\n").Replace("\r\r\n", "\r\n");
            }
        }

        /// <summary>
        /// ダイアログアイコン
        /// </summary>
        public string DialogIcon
        {
            set { dialogIcon = value; }
            get { return dialogIcon; }
        }

        /// <summary>
        /// 詳細メッセージの取得
        /// </summary>
        /// <returns>詳細メッセージ</returns>
        public ArrayList GetDetailMessage()
        {
            return detailMessage;
        }

        /// <summary>
        /// 詳細メッセージの取得
        /// </summary>
        /// <returns>詳細メッセージ</returns>
        public string GetDetailMessageString()
        {
            string retMessage = string.Empty;
            foreach (string message in detailMessage)
            {
                // An empty first message leaves the result empty, so the next message gets no
                // separator; for example ["", "x"] yields "x". Lines are joined with a bare "\n".
                if (retMessage != string.Empty)
                {
                    retMessage = retMessage + "\n" + message;
                }
                else
                {
                    retMessage = message;
                }
            }
            return retMessage;
        }
        
        /// <summary>
        /// 詳細メッセージの追加(null時はメッセージを空で作成する、instructionがあるので)
        /// </summary>
        /// <param name="message">詳細メッセージ</param>
        public void AddDetailMessage(string message)
        {
            // A null message is dropped and adds no entry.
            if (message == null)
            {
                return;
            }
            // Stored messages get the same CRLF normalization as DialogMessage.
            string willMessage = message.Replace("\n", "\r\n").Replace("\r\r\n", "\r\n");
            detailMessage.Add(willMessage);
        }
    }
}
