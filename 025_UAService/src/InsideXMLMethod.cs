/*
 * Builds and parses the internal "ua_service" XML messages. Account login, logout and get-info
 * messages carry an account name and a module name, while the LM messages carry an address and a
 * port. The class has no instance fields, only constants, so no state is shared between calls. The
 * private builders wrap the caller's values in a fixed envelope. The private analyzers load the
 * received text, check the declaration, the request or response element and its name attribute,
 * and then copy out the data elements. Public methods fix the message kind and direction and
 * delegate. JudgmentMessage tells the caller which Analyze method fits an incoming request.
 */
namespace UAService
{
    using System;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// 内系XML制御クラス
    /// </summary>
    internal class InsideXMLMethod
    {
        /// <summary>
        /// ノードタイトル・アカウント名取得用
        /// </summary>
        private const string _cNODE_TITLE_OF_NAME = "/ua_service/data/acc/name";

        /// <summary>
        /// ノードタイトル・モジュール名取得用
        /// </summary>
        private const string _cNODE_TITLE_OF_MODULE = "/ua_service/data/acc/module";

        /// <summary>
        /// ノードタイトル・アドレス取得用
        /// </summary>
        private const string _cNODE_TITLE_OF_ADDRESS = "/ua_service/data/lm/address";

        /// <summary>
        /// ノードタイトル・ポート取得用
        /// </summary>
        private const string _cNODE_TITLE_OF_PORT = "/ua_service/data/lm/port";

        /// <summary>
        /// ノードタイトル・リクエスト取得用
        /// </summary>
        private const string _cNODE_TITLE_OF_REQUEST = "/ua_service/request";

        /// <summary>
        /// ノードタイトル・レスポンス取得用
        /// </summary>
        private const string _cNODE_TITLE_OF_RESPONSE = "/ua_service/response";

        /// <summary>
        /// メッセージ名称・ログイン要求（GETINFO）
        /// </summary>
        private const string _cDSSP_MSG_LOGIN = "dssp_msg_login";

        /// <summary>
        /// メッセージ名称・ログアウト要求
        /// </summary>
        private const string _cDSSP_MSG_LOGOUT = "dssp_msg_logout";

        /// <summary>
        /// メッセージ名称・情報取得要求
        /// </summary>
        private const string _cDSSP_MSG_GETINFO = "dssp_msg_get_info";

        /// <summary>
        /// メッセージ名称・DSP状態登録・更新（LM状態変化）
        /// </summary>
        private const string _cDSSP_MSG_REG_LM = "dssp_msg_reg_lm";

        /// <summary>
        /// メッセージ名称・DSP状態確認（LMへのアクセス可否問い合わせ）
        /// </summary>
        private const string _cDSSP_MSG_CHK_LM = "dssp_msg_chk_lm";

        /// <summary>
        /// データを成形してメッセージを作成する
        /// </summary>
        /// <param name="MTypeEnum">作成するメッセージの種類</param>
        /// <param name="DirEnum">メッセージのタイプ（リクエスト／レスポンス）</param>
        /// <param name="strAccountName">アカウント名</param>
        /// <param name="strModuleName">モジュール名</param>
        /// <param name="strResult">結果コード</param>
        /// <returns>DSSPの内系用XMLメッセージ</returns>
        private string MakeDsspMessage(InsideXML MTypeEnum, InsideXMLMethod._Direction DirEnum,
                                       string strAccountName, string strModuleName, string strResult)
        {
            // 返却用
            string strReturn = null;

            // strMessageName stays null for any kind other than Login, Logout or GetInfo, and
            // concatenating null yields an empty string, so the element would then read name="".
            string strMessageName = null;
            string strDirection = null;

            // メッセージを生成
            StringBuilder sbSendData = new StringBuilder();

            // メッセージ名称を求める
            switch (MTypeEnum)
            {
                // Only the three account kinds are mapped here. RegUpdate and AccessCheck messages
                // are built by MakeDsspResponseMessageForLm, which has a different data block.
                case InsideXML.Login:
                    strMessageName = _cDSSP_MSG_LOGIN;
                    break;

                case InsideXML.Logout:
                    strMessageName = _cDSSP_MSG_LOGOUT;
                    break;

                case InsideXML.GetInfo:
                    strMessageName = _cDSSP_MSG_GETINFO;
                    break;
            }

            // リクエストかレスポンスか
            switch (DirEnum)
            {
                // The direction becomes the element tag itself, e.g. Request with GetInfo gives
                // <request name="dssp_msg_get_info"/>. The element is empty and carries only the
                // message name, and <data> follows as its sibling under the root.
                case _Direction.Request:        // リクエスト
                    strDirection = "request";
                    break;

                case _Direction.Response:       // レスポンス
                    strDirection = "response";
                    break;
            }

            // The declaration goes first because the analyzers in this class reject any document
            // whose first node is not this declaration.
            sbSendData.Append(@"<?xml version=""1.0"" encoding=""UTF-8"" ?>");
            sbSendData.Append(@"<ua_service revision=""0001"">");
            sbSendData.Append("<" + strDirection + @" name=""" + strMessageName + @"""/>");
            sbSendData.Append(@"<data>");
            sbSendData.Append(@"<acc>");
            // A null account or module name produces an empty element such as <name></name> rather
            // than omitting it, so the parsed side still finds the node and reads an empty string.
            sbSendData.Append(@"<name>" + strAccountName + @"</name>");
            sbSendData.Append(@"<module>" + strModuleName + @"</module>");
            sbSendData.Append(@"</acc>");
            sbSendData.Append(@"</data>");

            // レスポンスの場合は<result>を付加する
            if (DirEnum == _Direction.Response)
            {
                // Only responses carry a result. For example, MakeLoginResponse with account "a",
                // module "m" and result "0" yields <response
                // name="dssp_msg_login"/><data><acc><name>a</name><module>m</module></acc></data><result>0</result>
                // inside the root.
                sbSendData.Append(@"<result>" + strResult + @"</result>");
            }

            // The root is closed after the optional result, so <result> sits directly under
            // ua_service beside <data> and the request or response element.
            sbSendData.Append(@"</ua_service>");

            // 戻り値をセット
            strReturn = sbSendData.ToString();

            // 成形したメッセージを返す
            return strReturn;
        }

        /// <summary>
        /// 受信したメッセージを解釈しアカウント情報管理用構造体を戻す（リクエストを受信したときに使用）
        /// </summary>
        /// <param name="MTypeEnum">作成するメッセージの種類</param>
        /// <param name="DirEnum">メッセージのタイプ（リクエスト／レスポンス）</param>
        /// <param name="strReadMessage">受信した内系用XMLメッセージ</param>
        /// <returns>アカウント情報管理用構造体を返す　解析に失敗していた場合は要素が空の構造体を返す</returns>
        private AccountInfoStruct AnalyzeDsspMessage(InsideXML MTypeEnum, InsideXMLMethod._Direction DirEnum, string strReadMessage)
        {
            // 返却用構造体
            AccountInfoStruct ReadData = new AccountInfoStruct(null);

            // 解析用XMLドキュメント
            XmlDocument XmlDoc = new XmlDocument();
            // With no resolver, LoadXml does not fetch any external DTD or entity that the
            // received text refers to.
            XmlDoc.XmlResolver = null;

            // 解析用ノード
            XmlNode ActNode;

            // 解析用アトリビュート
            XmlAttribute ActAttr;

            // strMessageStatus is copied into the result only when every check passes.
            // strNodeTitle picks the absolute path that must exist for the chosen direction.
            string strMessageName = null;
            string strNodeTitle = null;
            string strMessageStatus = null;
            bool bSuccessFlag = true;       // 正常取得フラグ

            // メッセージ名称を求める
            switch (MTypeEnum)
            {
                // Login and GetInfo both report status "01", and Logout reports "10".
                // LMQueryManager assigns that same "10" to accounts it cannot find in its table.
                case InsideXML.Login:
                    strMessageName = _cDSSP_MSG_LOGIN;
                    strMessageStatus = "01";
                    break;

                case InsideXML.Logout:
                    strMessageName = _cDSSP_MSG_LOGOUT;
                    strMessageStatus = "10";
                    break;

                case InsideXML.GetInfo:
                    strMessageName = _cDSSP_MSG_GETINFO;
                    strMessageStatus = "01";
                    break;
            }

            // リクエストかレスポンスか
            switch (DirEnum)
            {
                // The paths are absolute, so the root element must be ua_service. A response
                // handed to a request analyzer fails at the node lookup.
                case _Direction.Request:        // リクエスト
                    strNodeTitle = _cNODE_TITLE_OF_REQUEST;
                    break;

                case _Direction.Response:       // レスポンス
                    strNodeTitle = _cNODE_TITLE_OF_RESPONSE;
                    break;
            }

            // For null or empty input, parsing is skipped but bSuccessFlag stays true, so the
            // structure built from null at the top is returned unchanged, the same as on a
            // failure.
            if (!string.IsNullOrEmpty(strReadMessage))      // NULLではない場合だけ解析
            {
                try
                {
                    // 受信データをセット
                    XmlDoc.LoadXml(strReadMessage);

                    // 第1の要素名称が"xml"であることを確認
                    if (XmlDoc.FirstChild.Name != "xml")
                    {
                        // LoadXml keeps the XML declaration as the first child with the name
                        // "xml", so a well-formed message that lacks the declaration is rejected
                        // here.
                        bSuccessFlag = false;
                    }
                    else
                    {
                        // リクエストノードを取得
                        ActNode = XmlDoc.SelectSingleNode(strNodeTitle);
                        // A missing node means a wrong root or the wrong direction, e.g. a
                        // ua_service message that has <response> but no <request>.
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
                                // The name must match exactly, case included. A dssp_msg_logout
                                // request passed to AnalyzeLoginRequest fails here, even though
                                // its data block has the same shape.
                                if (ActAttr.Value != strMessageName)
                                { // 名称が一致しない
                                    bSuccessFlag = false;
                                }
                                else
                                {
                                    // 各要素を取得して情報を構造体へ格納
                                    ActNode = XmlDoc.SelectSingleNode(_cNODE_TITLE_OF_NAME);    // アカウント名取得
                                    if (ActNode == null)
                                    {
                                        bSuccessFlag = false;
                                    }
                                    else
                                    {
                                        // Fields are written as soon as each is found, so a partly
                                        // filled structure can exist mid-parse. If the module
                                        // lookup then fails, the reset at the end discards the
                                        // name already stored.
                                        ReadData.AccountName = ActNode.InnerText;

                                        ActNode = XmlDoc.SelectSingleNode(_cNODE_TITLE_OF_MODULE);  // モジュール名取得
                                        if (ActNode == null)
                                        {
                                            bSuccessFlag = false;
                                        }
                                        else
                                        {
                                            // InnerText joins all text under the element. An empty
                                            // <module/> yields an empty string and still counts as
                                            // success; only a missing element fails.
                                            ReadData.ModuleName = ActNode.InnerText;
                                            // Status is set last, only after both names were
                                            // found, so a returned status always comes with both
                                            // names filled.
                                            ReadData.Status = strMessageStatus;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (XmlException)
                {
                    // Malformed text makes LoadXml throw XmlException. The other catches turn
                    // unexpected nulls, argument errors and invalid operations into the same
                    // failure flag instead of letting them escape to the caller.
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
                // On any failure a fresh structure replaces the partial one, so callers can test
                // one field such as AccountName to detect failure.
                ReadData = new AccountInfoStruct(null);
            }

            // 戻り値を返す
            return ReadData;
        }

        /// <summary>
        /// Builds the LM reply envelope. Unlike MakeDsspMessage it is always a response, always
        /// carries &lt;result&gt;, and its data block is &lt;lm&gt; with &lt;address&gt; and
        /// &lt;port&gt; instead of an account. Kinds other than RegUpdate and AccessCheck leave
        /// strMessageName empty, giving name="".
        /// </summary>
        private string MakeDsspResponseMessageForLm(InsideXML MTypeEnum, string strAddress, int nPort, string strResult)
        {
            // 返却用
            string strReturn = string.Empty;

            string strMessageName = string.Empty;

            // メッセージを生成
            StringBuilder sbSendData = new StringBuilder();

            // メッセージ名称を求める
            switch (MTypeEnum)
            {
                case InsideXML.RegUpdate:
                    strMessageName = _cDSSP_MSG_REG_LM;
                    break;

                case InsideXML.AccessCheck:
                    strMessageName = _cDSSP_MSG_CHK_LM;
                    break;
            }

            sbSendData.Append(@"<?xml version=""1.0"" encoding=""UTF-8"" ?>");
            sbSendData.Append(@"<ua_service revision=""0001"">");
            sbSendData.Append(@"<response name=""" + strMessageName + @"""/>");
            sbSendData.Append(@"<data>");
            sbSendData.Append(@"<lm>");
            sbSendData.Append(@"<address>" + strAddress + @"</address>");
            // The port is written as plain digits, e.g. 8080 gives <port>8080</port>, which is the
            // form AnalyzeDsspRequestMessageForLm reads back with int.TryParse.
            sbSendData.Append(@"<port>" + System.Convert.ToString(nPort) + @"</port>");
            sbSendData.Append(@"</lm>");
            sbSendData.Append(@"</data>");
            // The result is written whatever its value; a null strResult produces
            // <result></result>.
            sbSendData.Append(@"<result>" + strResult + @"</result>");
            sbSendData.Append(@"</ua_service>");

            // 戻り値をセット
            strReturn = sbSendData.ToString();

            // 成形したメッセージを返す
            return strReturn;
        }

        /// <summary>
        /// リクエストを受信したときに使用
        /// </summary>
        private LmInfoStruct AnalyzeDsspRequestMessageForLm(InsideXML MTypeEnum, string strReadMessage)
        {
            // 返却用構造体
            LmInfoStruct ReadData = new LmInfoStruct();

            // 解析用XMLドキュメント
            XmlDocument XmlDoc = new XmlDocument();
            // As in the account analyzer, no external DTD or entity is fetched while the text is
            // loaded.
            XmlDoc.XmlResolver = null;

            // 解析用ノード
            XmlNode ActNode;

            // 解析用アトリビュート
            XmlAttribute ActAttr;

            // Starts empty rather than null because only RegUpdate and AccessCheck are mapped
            // below.
            string strMessageName = string.Empty;
            bool bSuccessFlag = true;       // 正常取得フラグ

            // メッセージ名称を求める
            switch (MTypeEnum)
            {
                case InsideXML.RegUpdate:
                    strMessageName = _cDSSP_MSG_REG_LM;
                    break;

                case InsideXML.AccessCheck:
                    strMessageName = _cDSSP_MSG_CHK_LM;
                    break;
            }

            // Null or empty input skips parsing and returns the freshly constructed LmInfoStruct
            // from the top.
            if (!string.IsNullOrEmpty(strReadMessage))      // NULLではない場合だけ解析
            {
                try
                {
                    // 受信データをセット
                    XmlDoc.LoadXml(strReadMessage);

                    // 第1の要素名称が"xml"であることを確認
                    if (XmlDoc.FirstChild.Name != "xml")
                    {
                        // A message without the leading XML declaration is rejected even if it is
                        // otherwise well formed.
                        bSuccessFlag = false;
                    }
                    else
                    {
                        // リクエストノードを取得
                        ActNode = XmlDoc.SelectSingleNode(_cNODE_TITLE_OF_REQUEST);
                        // There is no direction parameter: LM messages are only ever parsed as
                        // requests under /ua_service/request.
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
                                // The exact name separates the two LM kinds, so an access-check
                                // request given to AnalyzeRegistryUpdateRequest fails here.
                                if (ActAttr.Value != strMessageName)
                                { // 名称が一致しない
                                    bSuccessFlag = false;
                                }
                                else
                                {
                                    // 各要素を取得してメンバにセットする
                                    // アドレス
                                    ActNode = XmlDoc.SelectSingleNode(_cNODE_TITLE_OF_ADDRESS);
                                    if (ActNode == null)
                                    {
                                        bSuccessFlag = false;
                                    }
                                    else
                                    {
                                        // The address is stored as raw text with no format check;
                                        // only the port is validated below.
                                        ReadData.strAddress = ActNode.InnerText;

                                        // ポート
                                        ActNode = XmlDoc.SelectSingleNode(_cNODE_TITLE_OF_PORT);
                                        if (ActNode == null)
                                        {
                                            bSuccessFlag = false;
                                        }
                                        else
                                        {
                                            int nPortValue;
                                            // int.TryParse allows surrounding whitespace and a
                                            // sign, so " 8080 " gives 8080, while "80a" or an
                                            // empty <port/> fails. Any value inside the int range,
                                            // such as 70000, is stored as it stands.
                                            if (int.TryParse(ActNode.InnerText, out nPortValue))
                                            {
                                                ReadData.nPort = nPortValue;
                                            }
                                            else
                                            {
                                                // An unparsable port fails the whole message, and
                                                // the address already stored is discarded by the
                                                // reset below.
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
                    // Each caught exception type only clears the flag, so every parse error ends
                    // in the same empty result.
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
                // On failure a new LmInfoStruct replaces the partly filled one, so a stored
                // address never comes back without a valid port.
                ReadData = new LmInfoStruct();
            }

            // 戻り値を返す
            return ReadData;
        }

        /// <summary>
        /// 情報取得リクエストメッセージを作成する
        /// </summary>
        /// <param name="SendDataStruct">アカウント情報</param>
        /// <returns>成形したメッセージ</returns>
        public string MakeGetInfoRequest(AccountInfoStruct SendDataStruct)
        {
            // 返却用
            string strReturn = null;

            // Requests never include <result>, so null is passed and ignored by MakeDsspMessage.
            strReturn = this.MakeDsspMessage(
                InsideXML.GetInfo,
                _Direction.Request,
                SendDataStruct.AccountName,
                SendDataStruct.ModuleName,
                null);

            // 成形したメッセージを返す
            return strReturn;
        }

        /// <summary>
        /// ログイン要求応答メッセージを作成する
        /// </summary>
        /// <param name="SendDataStruct">アカウント情報</param>
        /// <param name="strResult">処理結果</param>
        /// <returns>成形したメッセージ</returns>
        public string MakeLoginResponse(AccountInfoStruct SendDataStruct, string strResult)
        {
            // 返却用
            string strReturn = null;

            // The caller's result string is placed as it stands inside <result> after the account
            // data.
            strReturn = this.MakeDsspMessage(
                InsideXML.Login,
                _Direction.Response,
                SendDataStruct.AccountName,
                SendDataStruct.ModuleName,
                strResult);

            // 成形したメッセージを返す
            return strReturn;
        }

        /// <summary>
        /// ログアウト要求応答メッセージを作成する
        /// </summary>
        /// <param name="SendDataStruct">アカウント情報</param>
        /// <param name="strResult">処理結果</param>
        /// <returns>成形したメッセージ</returns>
        public string MakeLogoutResponse(AccountInfoStruct SendDataStruct, string strResult)
        {
            // 返却用
            string strReturn = null;

            // Same shape as the login response, except that the element name is dssp_msg_logout.
            strReturn = this.MakeDsspMessage(
                InsideXML.Logout,
                _Direction.Response,
                SendDataStruct.AccountName,
                SendDataStruct.ModuleName,
                strResult);

            // 成形したメッセージを返す
            return strReturn;
        }


        /// <summary>
        /// ログイン要求メッセージを解析したデータを戻す
        /// </summary>
        /// <param name="strReadMessage">受信したログイン要求メッセージ</param>
        /// <returns>アカウント情報　解析に失敗していた場合は要素が空の構造体を返す</returns>
        public AccountInfoStruct AnalyzeLoginRequest(string strReadMessage)
        {
            // 返却用構造体
            AccountInfoStruct ReadData = new AccountInfoStruct(null);

            // The initial value is overwritten. The analyzer already returns an empty structure on
            // any failure, so no extra check is needed here.
            ReadData = this.AnalyzeDsspMessage(
                InsideXML.Login,
                _Direction.Request,
                strReadMessage);

            // 戻り値を返す
            return ReadData;
        }

        /// <summary>
        /// ログアウト要求メッセージを解析したデータを戻す
        /// </summary>
        /// <param name="strReadMessage">受信したログアウト要求メッセージ</param>
        /// <returns>アカウント情報　解析に失敗していた場合は要素が空の構造体を返す</returns>
        public AccountInfoStruct AnalyzeLogoutRequest(string strReadMessage)
        {
            // 返却用構造体
            AccountInfoStruct ReadData = new AccountInfoStruct(null);

            // On success the returned Status is "10", the logout status set by AnalyzeDsspMessage.
            ReadData = this.AnalyzeDsspMessage(
                InsideXML.Logout,
                _Direction.Request,
                strReadMessage);

            // 戻り値を返す
            return ReadData;
        }

        /// <summary>
        /// Produces a response named dssp_msg_reg_lm that echoes the address and port from
        /// SendDataStruct together with the given result.
        /// </summary>
        public string MakeRegistryUpdateResponse(LmInfoStruct SendDataStruct, string strResult)
        {
            string strResponse = this.MakeDsspResponseMessageForLm(InsideXML.RegUpdate, SendDataStruct.strAddress, SendDataStruct.nPort, strResult);

            return strResponse;
        }

        /// <summary>
        /// Same envelope as the registry-update response, named dssp_msg_chk_lm.
        /// </summary>
        public string MakeAccessCheckResponse(LmInfoStruct SendDataStruct, string strResult)
        {
            string strResponse = this.MakeDsspResponseMessageForLm(InsideXML.AccessCheck, SendDataStruct.strAddress, SendDataStruct.nPort, strResult);

            return strResponse;
        }

        /// <summary>
        /// Accepts only a request named dssp_msg_reg_lm. Any other message yields an empty
        /// LmInfoStruct.
        /// </summary>
        public LmInfoStruct AnalyzeRegistryUpdateRequest(string strReadMessage)
        {
            LmInfoStruct ReadData = this.AnalyzeDsspRequestMessageForLm(InsideXML.RegUpdate, strReadMessage);

            return ReadData;
        }

        /// <summary>
        /// Accepts only a request named dssp_msg_chk_lm, so a registry-update request yields an
        /// empty LmInfoStruct.
        /// </summary>
        public LmInfoStruct AnalyzeAccessCheckRequest(string strReadMessage)
        {
            LmInfoStruct ReadData = this.AnalyzeDsspRequestMessageForLm(InsideXML.AccessCheck, strReadMessage);

            return ReadData;
        }

        /// <summary>
        /// Classifies an incoming request by the name attribute of /ua_service/request. Unlike the
        /// analyzers it does not check the declaration. A missing request element or name attribute
        /// raises NullReferenceException, which is caught and leaves MessageBroken.
        /// </summary>
        public InsideXML JudgmentMessage(string strReadMessage)
        {
            // MessageBroken is kept for empty input, parse errors, response messages and unknown
            // names.
            InsideXML ret = InsideXML.MessageBroken;

            // 解析用XMLドキュメント
            XmlDocument XmlDoc = new XmlDocument();
            XmlDoc.XmlResolver = null;

            if (!string.IsNullOrEmpty(strReadMessage))      // NULLではない場合だけ解析
            {
                try
                {
                    // 受信データをセット
                    XmlDoc.LoadXml(strReadMessage);

                    // リクエストノードを取得
                    XmlNode ActNode = XmlDoc.SelectSingleNode(_cNODE_TITLE_OF_REQUEST);

                    // リクエストメッセージであることを確認する
                    XmlAttribute ActAttr = ActNode.Attributes["name"];

                    // Matching is exact, so "dssp_msg_reg_lm" gives RegUpdate while
                    // "DSSP_MSG_LOGIN" matches no case and stays MessageBroken.
                    switch (ActAttr.Value)
                    {
                        case _cDSSP_MSG_LOGIN:
                            ret = InsideXML.Login;
                            break;

                        case _cDSSP_MSG_LOGOUT:
                            ret = InsideXML.Logout;
                            break;

                        case _cDSSP_MSG_GETINFO:
                            ret = InsideXML.GetInfo;
                            break;

                        case _cDSSP_MSG_REG_LM:
                            ret = InsideXML.RegUpdate;
                            break;

                        case _cDSSP_MSG_CHK_LM:
                            ret = InsideXML.AccessCheck;
                            break;
                    }
                }
                catch (NullReferenceException)
                {
                }
                catch (ArgumentException)
                {
                }
                catch (InvalidOperationException)
                {
                }
                catch (XmlException)
                {
                }
            }

            // The result only names the message kind; the caller still has to call the matching
            // Analyze method to validate and read the data.
            return ret;
        }
        
        /// <summary>
        /// メッセージタイプ
        /// </summary>
        private enum _Direction
        {
            /// <summary>
            /// The enum is private, so outside callers pick a direction only through the public
            /// Make and Analyze methods.
            /// </summary>
            Request = 0,
            Response
        };
    }
}
