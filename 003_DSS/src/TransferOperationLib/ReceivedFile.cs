using System;

namespace DSS.TransferOperationLib
{
    /// <summary>
    /// 受信済みファイル履歴の1件
    /// </summary>
    public class ReceivedFile
    {
        /// <summary>ファイル名</summary>
        public string name;
        /// <summary>受信日時(サーバー上のファイルの日時)</summary>
        public DateTime time;
    }
}
