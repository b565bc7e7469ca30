/*
 * Builds and parses the external "dss_service" XML messages: outgoing account registration
 * requests, incoming query requests with their responses, and an LM state probe. MakeMessage wraps
 * an account record together with this host's name, IP address and port taken from UAService.
 * AnalyzeMessage checks the declaration, the root path and the name attribute. It then reads
 * either a request's account fields or a response's integer result into an AnalyzeResult. The
 * public methods fix the kind and direction and return only the part their caller needs. Failure
 * shows as null account fields and a result of -1.
 */
namespace UAService
{
    using System;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// 外系XML制御クラス
    /// </summary>
    internal class OutsideXMLMethod
    {
        /// <summary>
        /// ノードタイトル・リクエスト取得用
        /// </summary>
        private const string _cNODE_TITLE_OF_REQUEST = @"/dss_service/request";

        /// <summary>
        /// ノードタイトル・レスポンス取得用
        /// </summary>
        private const string _cNODE_TITLE_OF_RESPONSE = @"/dss_service/response";

        /// <summary>
        /// ノードタイトル・アカウント名取得用
        /// </summary>
        private const string _cNODE_TITLE_OF_NAME = @"/dss_service/data/acc/name";

        /// <summary>
        /// ノードタイトル・モジュール名取得用
        /// </summary>
        private const string _cNODE_TITLE_OF_MODULE = @"/dss_service/data/acc/module";

        /// <summary>
        /// ノードタイトル・ステータス取得用
        /// </summary>
        private const string _cNODE_TITLE_OF_STATUS = @"/dss_service/data/acc/status";

        /// <summary>
        /// ノードタイトル・リジェクト取得用
        /// </summary>
        private const string _cNODE_TITLE_OF_RESULT = @"/dss_service/result";

        /// <summary>
        /// メッセージ名称・情報登録要求
        /// </summary>
        private const string _cDSSMSG_SEND_REG = @"send_reg_account";

        /// <summary>
        /// メッセージ名称・情報取得要求
        /// </summary>
        private const string _cDSSMSG_QUERY_REG = @"query_reg_account";

        /// <summary>
        /// 未受信結果コード
        /// </summary>
        private const int _cUNKNOWN_RESULT = -1;

        /// <summary>
        /// データを成形してメッセージを作成する
        /// </summary>
        /// <param name="MTypeEnum">作成するメッセージの種類</param>
        /// <param name="DirEnun">メッセージのタイプ（リクエスト／レスポンス）</param>
        /// <param name="AccountStruct">アカウント情報</param>
        /// <returns>DSSPの外系用XMLメッセージ</returns>
        private string MakeMessage(OutsideXML MTypeEnum, OutsideXMLMethod._Direction DirEnun, AccountInfoStruct AccountStruct)
        {
            // 返却用
            string strReturn = null;

            // For an unmapped kind strMessageName stays null, and the concatenation below then
            // writes name="".
            string strMessageName = null;
            string strDirection = null;
            
            // メッセージを生成
            StringBuilder sbSendData = new StringBuilder();

            // メッセージ名称を求める
            switch (MTypeEnum)
            {
                // Registration uses send_reg_account and queries use query_reg_account. The same
                // names are what AnalyzeMessage expects back.
                case OutsideXML.SendReg:         // 情報登録
                    strMessageName = _cDSSMSG_SEND_REG;

                    break;

                case OutsideXML.QueryReg:        // 情報取得
                    strMessageName = _cDSSMSG_QUERY_REG;

                    break;
            }

            // リクエストかレスポンスか
            switch (DirEnun)
            {
                // The direction becomes the element tag, e.g. a query response starts with
                // <response name="query_reg_account"/>.
                case _Direction.Request:        // リクエスト
                    strDirection = @"request";
                    break;

                case _Direction.Response:       // レスポンス
                    strDirection = @"response";
                    break;
            }

            sbSendData.Append(@"<?xml version=""1.0"" encoding=""UTF-8"" ?>");
            sbSendData.Append(@"<dss_service revision=""0001"">");
            sbSendData.Append(@"<" + strDirection + @" name=""" + strMessageName + @"""/>");
            sbSendData.Append(@"<data>");
            sbSendData.Append(@"<acc>");
            sbSendData.Append(@"<name>" + AccountStruct.AccountName + @"</name>");
            // Host name, IP address and port come from UAService rather than from the account
            // structure, so every message from this process carries the same three values.
            sbSendData.Append(@"<pc>" + UAService.ComputerName + @"</pc>");
            sbSendData.Append(@"<ip_address>" + UAService.IPAddress + @"</ip_address>");
            sbSendData.Append(@"<port>" + UAService.Port + @"</port>");
            sbSendData.Append(@"<module>" + AccountStruct.ModuleName + @"</module>");
            // The status is written as given. LMQueryManager sends "10" here for accounts that are
            // not in its table.
            sbSendData.Append(@"<status>" + AccountStruct.Status + @"</status>");
            sbSendData.Append(@"</acc>");
            sbSendData.Append(@"</data>");

            // レスポンスの場合は結果コードを付加する
            if (DirEnun == _Direction.Response)
            {
                // A response always reports 0 here; the method has no way to send any other
                // result.
                sbSendData.Append(@"<result>0</result>");
            }

            sbSendData.Append(@"</dss_service>");

            // 戻り値をセット
            strReturn = sbSendData.ToString();

            // 成形したメッセージを返す
            return strReturn;
        }

        /// <summary>
        /// 受信したメッセージを解釈しアカウント情報管理用構造体を戻す
        /// </summary>
        /// <param name="MTypeEnum">受信したメッセージの種類</param>
        /// <param name="DirEnun">受信したメッセージのタイプ（リクエスト／レスポンス）</param>
        /// <param name="strMessage">受信した外系用XMLメッセージ</param>
        /// <returns>解析結果 解析に失敗していた場合は初期値の構造体を返す</returns>
        private AnalyzeResult AnalyzeMessage(OutsideXML MTypeEnum, OutsideXMLMethod._Direction DirEnun, string strMessage)
        {
            // 返却用構造体
            AnalyzeResult ReadData = new AnalyzeResult(null);

            // XMLデータ
            XmlDocument XmlDoc = new XmlDocument();
            // No external DTD or entity referenced by the received text is fetched during loading.
            XmlDoc.XmlResolver = null;

            // 解析用ノード
            XmlNode ActNode;

            // 解析用アトリビュート
            XmlAttribute ActAttr;

            string strMessageName = null;
            string strNodeTitle = null;
            string resTmp = null;
            // resultCode starts at -1 and reaches ReadData only after a successful parse.
            int resultCode = _cUNKNOWN_RESULT;
            bool bSuccessFlag = true;       // 正常取得フラグ

            // The name and path are chosen only for non-empty input. Null or empty input returns
            // the initial AnalyzeResult, which has the same values as a failure.
            if (!string.IsNullOrEmpty(strMessage))
            {   // NULLではない場合だけ解析

                // メッセージ名称を求める
                switch (MTypeEnum)
                {
                    case OutsideXML.SendReg:         // 情報登録
                        strMessageName = _cDSSMSG_SEND_REG;
                        break;

                    case OutsideXML.QueryReg:        // 情報取得
                        strMessageName = _cDSSMSG_QUERY_REG;
                        break;
                }

                // リクエストかレスポンスか
                switch (DirEnun)
                {
                    case _Direction.Request:        // リクエスト
                        strNodeTitle = _cNODE_TITLE_OF_REQUEST;
                        break;

                    case _Direction.Response:       // レスポンス
                        strNodeTitle = _cNODE_TITLE_OF_RESPONSE;
                        break;
                }

                try
                {
                    // 受信データをセット
                    XmlDoc.LoadXml(strMessage);

                    // 第1の要素名称が"xml"であることを確認
                    if (XmlDoc.FirstChild.Name != "xml")
                    {
                        bSuccessFlag = false;
                    }
                    else
                    {
                        // リクエストノードを取得
                        ActNode = XmlDoc.SelectSingleNode(strNodeTitle);
                        if (ActNode == null)
                        {
                            bSuccessFlag = false;
                        }
                        else
                        {
                            // リクエストメッセージであることを確認する
                            ActAttr = ActNode.Attributes["name"];
                            if (ActAttr == null)
                            {
                                bSuccessFlag = false;
                            }
                            else
                            {
                                // An exact match is required, so a send_reg_account response given
                                // to a query analyzer fails here.
                                if (ActAttr.Value != strMessageName)
                                { // 名称が一致しない
                                    bSuccessFlag = false;
                                }
                                else
                                {
                                    // The two directions need different content: a request needs
                                    // name, module and status all present, and a response needs
                                    // only /dss_service/result.
                                    if (DirEnun == _Direction.Request)
                                    { // リクエストの場合は各要素を取得してデータの管理に使用する
                                        // 各要素を取得して情報を構造体へ格納
                                        ActNode = XmlDoc.SelectSingleNode(_cNODE_TITLE_OF_NAME);    // アカウント名取得
                                        if (ActNode == null)
                                        {
                                            bSuccessFlag = false;
                                        }
                                        else
                                        {
                                            // Fields are filled as found. If a later element is
                                            // missing, the reset at the end clears the earlier
                                            // ones too.
                                            ReadData.AccountInfo.AccountName = ActNode.InnerText;
                                            ActNode = XmlDoc.SelectSingleNode(_cNODE_TITLE_OF_MODULE);  // モジュール名取得
                                            if (ActNode == null)
                                            {
                                                bSuccessFlag = false;
                                            }
                                            else
                                            {
                                                ReadData.AccountInfo.ModuleName = ActNode.InnerText;
                                                ActNode = XmlDoc.SelectSingleNode(_cNODE_TITLE_OF_STATUS);  // ステータス取得
                                                if (ActNode == null)
                                                {
                                                    bSuccessFlag = false;
                                                }
                                                else
                                                {
                                                    // The status text is stored as it stands, with no
                                                    // check of its value.
                                                    ReadData.AccountInfo.Status = ActNode.InnerText;
                                                }
                                            }
                                        }
                                    }

                                    if (DirEnun == _Direction.Response)
                                    { // レスポンスの場合は結果を取得する
                                        ActNode = XmlDoc.SelectSingleNode(_cNODE_TITLE_OF_RESULT);  // リジェクト取得
                                        if (ActNode == null)
                                        {
                                            bSuccessFlag = false;
                                        }
                                        else
                                        {
                                            resTmp = ActNode.InnerText;
                                            // <result>0</result> gives 0 and <result> 3 </result>
                                            // gives 3. "ok" fails, and the whole result then falls
                                            // back to -1.
                                            if (int.TryParse(resTmp, out resultCode))
                                            {
                                                ReadData.Result = resultCode;
                                            }
                                            else
                                            {
                                                bSuccessFlag = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (XmlException)
                {
                    bSuccessFlag = false;
                }
                catch (NullReferenceException)
                {
                    bSuccessFlag = false;
                }
                catch (ArgumentException)
                {
                    bSuccessFlag = false;
                }
                catch (InvalidOperationException)
                {
                    bSuccessFlag = false;
                }
            }

            // データ取得用エラーの場合は要素を空にして戻す
            if (!bSuccessFlag)
            {
                // On any failure the whole structure is rebuilt, so neither partial account fields
                // nor a parsed code survive.
                ReadData = new AnalyzeResult(null);
            }

            // 戻り値を返す
            return ReadData;
        }

        /// <summary>
        /// 受信したメッセージを解析した結果
        /// </summary>
        private struct AnalyzeResult
        {
            /// <summary>
            /// AccountInfo is filled only for requests and Result only for responses; the other
            /// member keeps its initial value.
            /// </summary>
            public AccountInfoStruct AccountInfo;
            public int Result;

            /// <summary>
            /// All three account fields are set to the given value, normally null, and Result to
            /// -1, so an unparsed result stays distinct from a parsed code such as 0.
            /// </summary>
            public AnalyzeResult(string strInitValue)
            {
                // 各メンバ領域を初期化
                AccountInfo.AccountName = strInitValue;
                AccountInfo.ModuleName = strInitValue;
                AccountInfo.Status = strInitValue;
                Result = OutsideXMLMethod._cUNKNOWN_RESULT;
            }
        }

        /// <summary>
        /// メッセージタイプ
        /// </summary>
        private enum _Direction
        {
            /// <summary>
            /// The enum is private, so outside callers choose a direction only through the public
            /// methods.
            /// </summary>
            Request = 0,
            Response
        };

        /// <summary>
        /// 情報登録要求メッセージを作成する
        /// </summary>
        /// <param name="SendDataStruct">アカウント情報</param>
        /// <returns>成形したメッセージ</returns>
        public string MakeSendRequest(AccountInfoStruct SendDataStruct)
        {
            // 返却用
            string strReturn = null;

            // A registration request carries the account and host data but no <result>, since only
            // responses append one.
            strReturn = this.MakeMessage(OutsideXML.SendReg, _Direction.Request, SendDataStruct);

            // 成形したメッセージを返す
            return strReturn;
        }

        /// <summary>
        /// 情報取得要求応答メッセージを作成する
        /// </summary>
        /// <param name="SendDataStruct">アカウント情報</param>
        /// <returns>成形したメッセージ</returns>
        public string MakeQueryResponse(AccountInfoStruct SendDataStruct)
        {
            // 返却用
            string strReturn = null;

            // The reply always carries <result>0</result>. The account fields are whatever the
            // caller passes, found or not.
            strReturn = this.MakeMessage(OutsideXML.QueryReg, _Direction.Response, SendDataStruct);

            // 成形したメッセージを返す
            return strReturn;
        }

        /// <summary>
        /// LM状態取得リクエストメッセージを作成する
        /// </summary>
        /// <returns>成形したメッセージ</returns>
        public string MakeGetLmState()
        {
            // メッセージを生成
            StringBuilder sbSendData = new StringBuilder();

            // This is a fixed request with an empty <data/>. It is built directly because
            // MakeMessage always writes an account block.
            sbSendData.Append(@"<?xml version=""1.0"" encoding=""UTF-8"" ?>");
            sbSendData.Append(@"<dss_service revision=""0001"">");
            sbSendData.Append(@"<request name=""get_lm_state""/>");
            sbSendData.Append(@"<data/>");
            sbSendData.Append(@"</dss_service>");

            // 戻り値をセット
            string strReturn = sbSendData.ToString();

            // 成形したメッセージを返す
            return strReturn;
        }

        /// <summary>
        /// 情報登録要求応答メッセージを解析した結果を戻す
        /// </summary>
        /// <param name="strReadMessage">受信した情報登録要求応答メッセージ</param>
        /// <returns>結果　解析に失敗していた場合は、_cUNKNOWN_RESULTを返す</returns>
        public int AnalyzeSendResponse(string strReadMessage)
        {
            // Only the result code is returned: -1 when parsing failed, otherwise the number found
            // in <result>.
            return this.AnalyzeMessage(OutsideXML.SendReg, _Direction.Response, strReadMessage).Result;
        }

        /// <summary>
        /// 情報取得要求メッセージを解析した結果を戻す
        /// </summary>
        /// <param name="strReadMessage">受信した情報取得要求メッセージ</param>
        /// <returns>アカウント情報　解析に失敗していた場合は要素が空の構造体を返す</returns>
        public AccountInfoStruct AnalyzeQueryRequest(string strReadMessage)
        {
            // 返却用構造体
            AccountInfoStruct ReadData = new AccountInfoStruct(null);

            // On failure the account fields come back null, and LMQueryManager uses a null
            // AccountName as its failure test.
            ReadData = this.AnalyzeMessage(OutsideXML.QueryReg, _Direction.Request, strReadMessage).AccountInfo;

            // 戻り値を返す
            return ReadData;
        }

        /// <summary>
        /// LM状態取得応答信メッセージを解析し、応答であるかどうかを戻す
        /// </summary>
        /// <param name="strReadMessage">受信したLM?状態取得応答信メッセージ</param>
        /// <returns>Trueの場合は応答である Falseの場合は応答でない</returns>
        public bool AnalyzeGetLmStateResponse(string strReadMessage)
        {
            // Unlike AnalyzeMessage, this catches every exception type and returns at the first
            // failed check. Success needs the declaration, a /dss_service/response element and the
            // name get_lm_state; <data> and <result> are never inspected.
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(strReadMessage);

                // 第1の要素名称が"xml"であることを確認
                if (xmlDoc.FirstChild.Name != "xml")
                {
                    return false;
                }

                // リクエストノードを取得
                XmlNode node = xmlDoc.SelectSingleNode(_cNODE_TITLE_OF_RESPONSE);
                if (node == null)
                {
                    return false;
                }

                // リクエストメッセージであることを確認する
                XmlAttribute attr = node.Attributes["name"];
                if (attr == null)
                {
                    return false;
                }

                // The name is compared as a literal here rather than through a constant, and must
                // match exactly.
                if (attr.Value != "get_lm_state")
                {   // 名称が一致しない
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }

            // 戻り値を返す
            return true;
        }
    }
}
