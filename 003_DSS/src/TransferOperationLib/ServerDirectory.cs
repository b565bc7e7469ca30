namespace DSS.TransferOperationLib
{
    /// <summary>
    /// 受信済みファイル履歴(ftpidx.xml)の server 要素の下の file 要素
    /// (AppendReceivedFile が書く形 file[@name,@time])
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ServerDirectory
    {
        /// <summary>ファイル名</summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name;

        /// <summary>受信日時(AppendReceivedFile と同じ DateTime.ToString() の文字列)</summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string time;
    }
}
