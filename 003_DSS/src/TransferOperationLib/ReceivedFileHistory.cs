/*
 * Keeps a record of received files in an XML file at FilePath, grouped by module type and then by
 * server name and port. The static fields ModuleType, ServerName and PortNumber pick the server
 * entry that AppendReceivedFile, GetFileInformation, RemoveReceivedFile and IsReceived work on, so
 * they must be set before those calls. WriteReceivedFileHistory and ReadReceivedFileHistory move
 * the whole object through XmlSerializer and swallow errors. The other four methods load the file
 * into an XmlDocument on each call, query it with XPath built from the static fields, and
 * AppendReceivedFile and RemoveReceivedFile save it back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;

using OptionManagement;

namespace DSS.TransferOperationLib
{
    /// <summary>
    /// 受信済みファイルの情報を扱うクラス。
    /// </summary>
    public partial class ReceivedFileHistory
    {
        #region delegate/定数/列挙型
        #endregion

        #region クラス定数
        /// <summary>
        /// モジュールの種類の数
        /// </summary>
        private const int NumberOfModuleTypes = 2;

        #endregion

        #region ユーザー定義プロパティ/フィールド
        /// <summary>
        /// 受信済みファイル履歴ファイルのファイルパス
        /// </summary>
        public static string FilePath = OptionManager.GetMinozaProfileBasePath("DSSPlayerProR5") + "ftpidx.xml";
        /// <summary>
        /// 受信済みファイル履歴ファイルのバージョン
        /// </summary>
        public static string VersionString = "1.0.0.0";
        /// <summary>
        /// サーバーのタイプ
        /// </summary>
        public static ModuleTypes ModuleType = ModuleTypes.NONE;
        /// <summary>
        /// サーバー名
        /// </summary>
        public static string ServerName = string.Empty;
        /// <summary>
        /// ディレクトリ名
        /// </summary>
        //NOTE: 変数名の付け方がわからないので既存のまま・・・
        public static string DirectoryName = string.Empty;

        /// <summary>
        /// ポート番号
        /// </summary>
        //NOTE: 変数名の付け方がわからないので既存のまま・・・
        public static uint PortNumber = 0;
        #endregion

        #region ユーザー定義メソッド

        /// <summary>
        /// Builds the default document with the version string and one module each for TM and DM,
        /// in that order; AppendReceivedFile finds its module by type, so in a file made from this
        /// constructor only those two types match.
        /// </summary>
        public ReceivedFileHistory()
        {
            this.file = new FileVersion();
            this.file.version = VersionString;
            this.module = new FunctionModule[NumberOfModuleTypes];
            this.module[0] = new FunctionModule();
            this.module[0].type = ModuleTypes.TM;
            this.module[1] = new FunctionModule();
            this.module[1].type = ModuleTypes.DM;
        }

        /// <summary>
        /// 文字列をXPathのリテラルに変換します
        /// </summary>
        /// <param name="value">変換する文字列</param>
        /// <returns>XPathのリテラル</returns>
        private static string ToXPathLiteral(string value)
        {
            // A null value becomes the empty literal, so it matches only empty attributes.
            if (value == null)
            {
                return "''";
            }
            // With no single quote the value can sit in single quotes, e.g. abc gives 'abc'.
            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }
            // With single quotes but no double quotes it can sit in double quotes, e.g. it's gives
            // "it's".
            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }
            // With both kinds, each single quote is split out as its own double-quoted piece, e.g.
            // a'b"c gives concat('a', "'", 'b"c').
            return "concat('" + value.Replace("'", "', \"'\", '") + "')";
        }

        /// <summary>
        /// 受信済みファイルを書き込みます
        /// </summary>
        /// <param name="history">書き込みます情報を含んだReceivedFileHistory</param>
        public static void WriteReceivedFileHistory(ReceivedFileHistory history)
        {
            // Any failure, such as an unwritable path, is swallowed, so the caller gets no sign
            // that nothing was written.
            try
            {
                System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(ReceivedFileHistory));

                // Output is indented and encoded as UTF-8.
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                //Shift-JIS → UTF-8
                settings.Encoding = Encoding.UTF8;
                
                //UTF-8へ変更
                using (XmlWriter writer = XmlWriter.Create(FilePath, settings))
                {
                    xmlSerializer.Serialize(writer, history);
                }

            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// 受信済みファイルを読み込みます。
        /// </summary>
        /// <returns>読み込んだReceivedFileHistory</returns>
        public static ReceivedFileHistory ReadReceivedFileHistory()
        {
            ReceivedFileHistory history = null;

            try
            {
                // FileMode.Open throws if the file is missing; that is caught below, leaving
                // history null.
                using (FileStream fs = new FileStream(FilePath, FileMode.Open))
                {
                    System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(ReceivedFileHistory));
                    history = (ReceivedFileHistory)xmlSerializer.Deserialize(fs);
                }
            }
            catch (Exception)
            {
            }

            // Null when the file is missing, unreadable or not in the expected shape.
            return history;
        }

        /// <summary>
        /// サーバーから受信したファイルを受信済みファイル履歴ファイルに記述します
        /// </summary>
        /// <param name="file">ファイル名</param>
        /// <param name="time">受信日時</param>
        public static void AppendReceivedFile(string file, DateTime time)
        {

            // Creates the default file first so that the module elements looked up below exist.
            if (!System.IO.File.Exists(FilePath))
            {
                WriteReceivedFileHistory(new ReceivedFileHistory());
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(FilePath);
            // The module is matched by comparing its type attribute with the name of the current
            // ModuleType.
            string xpath = "/root/module[@type='" + ModuleType.ToString() + "']";
            XmlNodeList modules = doc.SelectNodes(xpath);
            // The server name goes through ToXPathLiteral so quotes in it cannot break the
            // expression; the port is compared as its decimal text.
            xpath += "/server[@name=" + ToXPathLiteral(ServerName) + " and @port='" + PortNumber.ToString() + "' ]";
            XmlNodeList servers = doc.SelectNodes(xpath);

            XmlNode serverNode;

            // With no matching server, a new server element with name and port is added under the
            // first matching module.
            if (servers.Count == 0)
            {

                XmlElement serverElem = doc.CreateElement("server");

                XmlAttribute serverAttr = doc.CreateAttribute("name");

                serverAttr.Value = ServerName;

                XmlAttribute portAttr = doc.CreateAttribute("port");

                portAttr.Value = PortNumber.ToString();

                serverElem.Attributes.Append(serverAttr);
                serverElem.Attributes.Append(portAttr);

                modules[0].AppendChild(serverElem);

                serverNode = serverElem;

            }
            else
            {
                // If several servers match, only the first receives the new entry.
                serverNode = servers[0];
            }


            XmlElement fileElem = doc.CreateElement("file");

            XmlAttribute nameAttr = doc.CreateAttribute("name");
            nameAttr.Value = file;
            XmlAttribute timeAttr = doc.CreateAttribute("time");
            // The time is stored with DateTime.ToString(), which follows the current culture;
            // IsReceived and RemoveReceivedFile match it with the same call and GetFileInformation
            // reads it back with DateTime.Parse, so they agree only under the same culture.
            timeAttr.Value = time.ToString();

            fileElem.Attributes.Append(nameAttr);
            fileElem.Attributes.Append(timeAttr);

            // No duplicate check is made, so the same name and time can be recorded more than
            // once.
            serverNode.AppendChild(fileElem);

            // The whole document is rewritten on every append.
            doc.Save(FilePath);

        }

        /// <summary>
        /// 受信済みファイルの情報を取得します
        /// </summary>
        /// <returns>ReceivedFileの配列</returns>
        public static ReceivedFile[] GetFileInformation()
        {

            List<ReceivedFile> list = new List<ReceivedFile>();
            // A missing history file yields an empty array rather than null.
            if (!System.IO.File.Exists(FilePath))
            {
                return list.ToArray();
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(FilePath);

            string xpath = "/root/module[@type='" + ModuleType.ToString() + "']";

            xpath += "/server[@name=" + ToXPathLiteral(ServerName) + " and @port='" + PortNumber.ToString() + "' ]";

            XmlNodeList servers = doc.SelectNodes(xpath);
            if (servers.Count != 0)
            {
                // The file path extends the server path, so entries from every matching server are
                // collected.
                xpath += "/file";

                XmlNodeList files = doc.SelectNodes(xpath);

                foreach (XmlNode node in files)
                {
                    // An entry without a name or time attribute, or with a time that does not
                    // parse, is skipped on its own without stopping the loop.
                    try
                    {
                        ReceivedFile file = new ReceivedFile();

                        file.name = node.Attributes["name"].Value;
                        file.time = DateTime.Parse(node.Attributes["time"].Value);


                        list.Add(file);
                    }
                    catch (Exception)
                    {
                    }

                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// 指定されたサーバーから受信したファイルの受信済みの情報を削除します
        /// </summary>
        /// <param name="file">更新対象のファイル名</param>
        /// <param name="time">更新するファイルの受信日時</param>
        public static void RemoveReceivedFile(string file, DateTime time)
        {
            if (!System.IO.File.Exists(FilePath))
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(FilePath);

            string xpath = "/root/module[@type='" + ModuleType.ToString() + "']";

            xpath += "/server[@name=" + ToXPathLiteral(ServerName) + " and @port='" + PortNumber.ToString() + "' ]";

            // A file matches only if both its name and its time text equal the given values
            // exactly.
            xpath += "/file[@name=" + ToXPathLiteral(file) + " and @time='" + time.ToString() + "' ]";

            XmlNodeList files = doc.SelectNodes(xpath);

            // Every match is removed, including duplicates left by AppendReceivedFile; the file is
            // saved even when nothing matched.
            foreach (XmlNode node in files)
            {
                node.ParentNode.RemoveChild(node);
            }

            doc.Save(FilePath);

        }



        /// <summary>
        /// 受信済みかどうかを判定します。
        /// </summary>
        /// <param name="file">ファイル名</param>
        /// <param name="time">指定したファイルの受信時間</param>
        /// <returns>受信済みならばTrue、未受信ならばFalse</returns>
        public static bool IsReceived(string file, DateTime time)
        {
            if (!System.IO.File.Exists(FilePath))
            {
                return false;
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(FilePath);

            string xpath = "/root/module[@type='" + ModuleType.ToString() + "']";

            xpath += "/server[@name=" + ToXPathLiteral(ServerName) + " and @port='" + PortNumber.ToString() + "' ]";

            xpath += "/file[@name=" + ToXPathLiteral(file) + " and @time='" + time.ToString() + "' ]";

            XmlNodeList files = doc.SelectNodes(xpath);

            // Any single exact match of name and time counts as received.
            if (files.Count == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion
    }
}
