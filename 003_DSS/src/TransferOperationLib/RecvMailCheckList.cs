/*
 * Keeps, for each mail profile, the identity of the last received mail and a count of consecutive
 * failed receives of that same mail. The data lives in an XML file under the profile base path.
 * MailRecvListFile is the entry point: each call reads the whole list through
 * MailRecvListFileAccess and changes or queries it, and SetLastMail then writes the whole list
 * back. RecvMailCheck holds one profile's record and decides whether a result resets, increments
 * or restarts its counter. RecvMailCheckList is the serializable root that wraps the array.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using OptionManagement;
using DSS.Mail;

namespace DSS.TransferOperationLib
{
    /// <summary>
    /// 受信済みメールのプロフィール情報リスト
    /// </summary>
    public class RecvMailCheckList
    {
        /// <summary>
        /// Null when the file held no entries, which is why callers test for null before looping or
        /// resizing.
        /// </summary>
        private RecvMailCheck[] _recvMailCheck;
        /// <summary>
        /// 受信済みメールの情報
        /// </summary>
        public RecvMailCheck[] recvMailCheck
        { get { return _recvMailCheck; } set { _recvMailCheck = value; } }
    }

    /// <summary>
    /// 受信済みメールのプロフィール情報
    /// </summary>
    public class RecvMailCheck
    {
        /// <summary>
        /// プロフィールコード
        /// </summary>
        private uint _profile = 0;
        /// <summary>
        /// エラーカウンター
        /// 0　：受信成功
        /// 1～：受信不能を検出した回数
        /// </summary>
        private uint _counter = 0;
        /// <summary>
        /// メール受信日付
        /// </summary>
        private System.DateTime _date;
        /// <summary>
        /// 送信者
        /// </summary>
        private string _sender;
        /// <summary>
        /// サブジェクト
        /// </summary>
        private string _subject;
        /// <summary>
        /// メッセージID
        /// </summary>
        private string _messageID;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to build each element before
        /// filling its properties from the file.
        /// </summary>
        public RecvMailCheck()
        { 
        }

        /// <summary>
        /// 受信結果の保存
        /// </summary>
        /// <param name="profile">プロフィールコード</param>
        /// <param name="isError">エラーが発生しているかどうか</param>
        /// <param name="mail">メール</param>
        public RecvMailCheck(uint profile, bool isError, RecvMailParams mail)
        {
            this.Profile = profile;
            // A first result starts the counter at 1 for a failure and at 0 for a success,
            // matching the meaning of Counter.
            this.Counter = (isError == true ? (uint)1 : (uint)0);
            GetMailData(mail);
        }

        /// <summary>
        /// 指定されたプロフィールと保存内容のプロフィールが一致するかを調べる
        /// </summary>
        /// <param name="profile">プロフィールコード</param>
        /// <returns>判定結果</returns>
        public bool IsSameProfile(uint profile)
        {
            //プロファイルが一致しない場合は、同じメールではない→同じ受信不能メールではない
            if (_profile != profile)
                return false;
            // Compares the profile only, so SetLastMail treats the first record with this profile
            // as the one slot to update.
            return true;
        }

        /// <summary>
        /// 指定したメールが保存内容と一致するかどうかを調べる
        /// </summary>
        /// <param name="profile">プロフィールコード</param>
        /// <param name="mail">メール</param>
        /// <returns>判定結果</returns>
        public bool IsSameMail(uint profile, RecvMailParams mail)
        {
            //プロファイルが一致しない場合は、同じメールではない
            if (IsSameProfile(profile) == false)
                return false;

            //メッセージIDが一致した場合は、同じ受信不能メール
            if (this.MessageID == GetMsgID(mail))
                return true;

            // Reached when the profile matches but the stored ID differs, for example after a
            // newer mail replaced the record.
            return false;
        }

        /// <summary>
        /// 受信結果を更新する
        /// </summary>
        /// <param name="Success">TRUE:成功　FALSE:失敗</param>
        /// <param name="mail">メール</param>
        public void Update(bool Success, RecvMailParams mail)
        {
            //受信成功の場合は、0を設定
            if (Success == true)
            {
                // A success clears the failure count and records this mail as the last one seen.
                _counter = 0;
                GetMailData(mail);
            }
            else
            {     //前回と同じメッセージIDの場合、カウンタを増やす
                //メールの連番が変わっていた場合、カウンタを１に戻す
                if (this.MessageID == GetMsgID(mail)) 
                    _counter = _counter + 1;
                else 
                {
                    // A failure on a different mail restarts at 1 and stores that mail, while a
                    // failure on the stored ID only increments. Example: stored ID A with counter
                    // 0, then failures on A, A and B give 1, 2, then 1 with B's data.
                    _counter = 1;
                    GetMailData(mail);
                }
            }
        }

        /// <summary>
        /// メッセージIDを取得する
        /// </summary>
        /// <param name="mail"></param>
        /// <returns></returns>
        private string GetMsgID(RecvMailParams mail)
        {
            string msgID;

            // Prefers the UID string; when it is null the numeric nMessageID is turned into text,
            // so both kinds of ID compare as strings.
            if (mail.UID != null)
                msgID = mail.UID;
            else
                msgID = mail.nMessageID.ToString();

            return msgID;
        }

        /// <summary>
        /// 指定のメールのデータを保存する
        /// </summary>
        /// <param name="mail"></param>
        private void GetMailData(RecvMailParams mail)
        {
            // Copies date, subject, ID and the sender's display name; mail.From is dereferenced,
            // so it must not be null.
            this.Date = mail.date;
            this.Subject = mail.subject;
            this.MessageID = GetMsgID(mail);
            this.Sender = mail.From.Name;
        }
        /// <summary>
        /// プロフィールコード
        /// </summary>
        public uint Profile
        {
            get { return _profile; }
            set { _profile = value; }
        }
        /// <summary>
        /// エラーカウンター
        /// 0　：受信成功
        /// 1～：受信不能を検出した回数
        /// </summary>
        public uint Counter
        {
            get { return _counter; }
            set { _counter = value; }
        }
        /// <summary>
        /// 送信者
        /// </summary>
        public string Sender
        {
            get { return _sender; }
            set { _sender = value; }
        }
        /// <summary>
        /// メール受信日付
        /// </summary>
        public System.DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }
        /// <summary>
        /// サブジェクト
        /// </summary>
        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }
        /// <summary>
        /// メッセージID
        /// </summary>
        public string MessageID
        {
            get { return _messageID; }
            set { _messageID = value; }
        }
    }

    /// <summary>
    /// 受信済みメールのプロフィール情報リスト
    /// </summary>
    public class MailRecvListFile
	{
        /// <summary>
        /// 最後に受信した時刻を保存する
        /// </summary>
        public void SetLastMail(uint profile, bool isSuccess, RecvMailParams mail)
        {
            // A new accessor per call keeps no state between calls; the XML file is the only
            // storage.
            MailRecvListFileAccess mrlfa = new MailRecvListFileAccess();
            //ファイルの読み込み
            RecvMailCheckList listFile = mrlfa.read();

            // Only the first record whose profile matches is updated, after which the whole list
            // is written and the method returns.
            if (listFile.recvMailCheck != null)
            {
                foreach (RecvMailCheck checkList in listFile.recvMailCheck)
                {
                    //プロフィールが登録されていた場合は、その値を更新する
                    if (checkList.IsSameProfile(profile) == true)
                    {
                        checkList.Update(isSuccess, mail);
                        //ファイルの書き込み
                        mrlfa.write(listFile);
                        return;
                    }
                }
            }
            //新規登録
            int listCnt = (listFile.recvMailCheck == null ? 0 : listFile.recvMailCheck.Length);
            // Array.Resize accepts a null reference and then allocates a new array, so an empty
            // file yields a one-element list. With two records the array grows to three and the
            // new record lands at index 2.
            RecvMailCheck[] list = listFile.recvMailCheck;
            Array.Resize<RecvMailCheck>(ref list, listCnt + 1);
            // isSuccess is inverted because the constructor takes an error flag.
            RecvMailCheck addList = new RecvMailCheck(profile, !isSuccess, mail);
            list[listCnt] = addList;
            listFile.recvMailCheck = list;

            //ファイルの書き込み
            mrlfa.write(listFile);
        }

        /// <summary>
        /// 最後に受信したときのカウントを取得する
        /// </summary>
        /// <param name="profile">プロフィールコード</param>
        /// <param name="mail">メール</param>
        /// <returns></returns>
        public uint GetLastMailCount(uint profile, RecvMailParams mail)
        {
            MailRecvListFileAccess mrlfa = new MailRecvListFileAccess();
            //ファイルの読み込み
            RecvMailCheckList listFile = mrlfa.read();

            if (listFile.recvMailCheck != null)
            {
                // Unlike SetLastMail, a record counts only when profile and message ID both match,
                // so a new mail for a known profile reads as 0.
                foreach (RecvMailCheck checkList in listFile.recvMailCheck)
                {
                    //同じメールが登録されていた場合のみ、カウントを返す
                    if (checkList.IsSameMail(profile, mail) == true)
                    {
                        return checkList.Counter;
                    }
                }
            }
            // No record for this profile and mail is treated as no earlier failures.
            return 0;
        }
	}

	/// <summary>
	/// 送受信エラーメーリングのファイルIO
	/// </summary>
	internal class MailRecvListFileAccess
	{
		/// <summary>
		/// メールプロフィール情報リストへのパス
		/// </summary>
		private string _fileTargetName = OptionManagement.OptionManager.GetMinozaProfileBasePath("DSSPlayerProR5") + "mailrecv.xml";

		/// <summary>
		/// ファイルを読み込む
		/// </summary>
		/// <returns>読み込んだファイルの内容</returns>
		public RecvMailCheckList read()
		{
            RecvMailCheckList recvMailCheckList = null;
			// Any failure to open or deserialize, including a missing file, lands in the catch.
			// There an empty list is written to the file and returned, so read never returns null.
			try
			{
				// ファイルストリームを開く
				using(System.IO.FileStream fileStream = new System.IO.FileStream(_fileTargetName, FileMode.Open))
				{
					XmlSerializer serializer = new XmlSerializer(typeof(RecvMailCheckList));
					recvMailCheckList = (RecvMailCheckList)serializer.Deserialize(fileStream);
				}
			}
			catch(Exception)
			{
				// The empty list has a null array, which both MailRecvListFile methods handle.
				recvMailCheckList = new RecvMailCheckList();
				this.write(recvMailCheckList);
			}
			return recvMailCheckList;
		}

		/// <summary>
		/// ファイルを書き込む
		/// </summary>
		/// <param name="cls">書き込む内容</param>
		public void write(RecvMailCheckList cls)
		{
			// FileMode.Create truncates any existing file, so each write replaces the whole list.
			// Exceptions are swallowed, so a failed save is not reported to the caller.
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(RecvMailCheckList));
				FileStream fileStream = new System.IO.FileStream(_fileTargetName, FileMode.Create);
				serializer.Serialize(fileStream, cls);
				fileStream.Close();
			}
			catch (Exception)
			{
			}
		}
	}
}
