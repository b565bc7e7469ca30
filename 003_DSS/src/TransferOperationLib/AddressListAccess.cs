/*
 * Builds the address book for the default mail profile in the options. GetAddressList first asks
 * GetEmailDefaultProfile for the profile flagged as default, then fills connection data through
 * GetMailServerConfig. For the four Exchange protocols it connects through DSSMail, fetches the
 * server's address list and disconnects. For any other protocol it copies the addresses held in
 * the options instead and makes no server connection. Both paths return through the out list,
 * which stays null when nothing was found, and every call reads the options through the
 * OptionManager given to the constructor.
 */
using System;
using System.Collections;
using OptionManagement;
using DSS.Mail;

namespace DSS.TransferOperationLib
{
    /// <summary>
    /// AddressListAccessクラス
    /// </summary>
    public class AddressListAccess
    {
        ///<summary>OptionManagerクラスのオブジェクトを格納する変数</summary>
        OptionManager optionManagerObject = null;


        /// <summary>コンストラクタ</summary>
        /// <param name="optionManager">OptionManager</param>
        public AddressListAccess(OptionManager optionManager)
        {
            // Every method here reads options through this field; a null manager passes the
            // constructor and only fails later, when GetAddressList calls through it.
            this.optionManagerObject = optionManager;
        }


        ///<summary>
        /// メールアドレス一覧の取得処理
        /// </summary>
        /// <param name="moduleType">モジュールタイプ</param>
        /// <param name="arrayAddressList">メールアドレス一覧</param>
        ///<returns>処理結果</returns>
        public AddressBookResult GetAddressList(ModuleType moduleType, out AddressList arrayAddressList)
        {
            // Logging goes through the shared TransferOperationExec instance, so that instance
            // must exist before this method runs.
            TransferOperationExec.myInstance.LogObject.Info(StaticValues.TO_ADDRESSLIST_CLASSNAME,
                                                            "GetAddressList",
                                                            StaticValues.INFO_TO_METHOD_START);

            // Error is only a starting value; each path below either returns a specific error code
            // or sets Success.
            AddressBookResult  result      = AddressBookResult.Error;
            // The out list is cleared first so that every early return leaves the caller with
            // null. It is replaced only when at least one address was collected.
            arrayAddressList       = null;
            string             id          = string.Empty;
            
            System.Collections.ArrayList arrEmailProfileList = new System.Collections.ArrayList();
            
            // 管理ファイル（Config）より、デフォルト設定されているプロファイル情報を取得する
            // 管理ファイル（Config）よりメール関係のオプション情報を取得する
            CfgMfEmailProfile optionEmailProfile = null;

            // 取得したメールアドレスを格納するリスト
            AddressList mailDocAddressList = new AddressList();
            
            // OptionManager のEmailProfile情報を取得して、プロファイルのリストに設定する
            result = this.GetEmailDefaultProfile(optionManagerObject, out optionEmailProfile);
            // Any failure from the profile lookup, such as an empty profile list or no default
            // profile, goes back to the caller unchanged, before any connection data is built.
            if (result != AddressBookResult.Success)
            {
                return result;
            }
            
            // 共通部分：送受信に必要なデータをDSSMailIFに設定する
            // メール送受信　送受信共通設定------------------------------
            DSS.Mail.MailConnect mailConnectionData = new DSS.Mail.MailConnect();
            // メール送受信　送受信共通設定
            this.GetMailServerConfig(optionEmailProfile, SendReceiveType.Send, ref mailConnectionData);
            // ユーザー名
            mailConnectionData.userName         = optionEmailProfile.strAccountName;
            // パスワード
            mailConnectionData.password         = optionEmailProfile.strPassword;
            // ------------メール受信プロトコルでの受信処理-------------------------
            // 選択されたメールプロトコルが「Exchange_Web」、「Exchange_WebDAV」、
            // 「Exchange_WebServices」、「Exchange_MAPI」、の場合
            switch (optionEmailProfile.uiProtocol)
            {
                // ------------メール送受信プロトコルが「Exchange系」の場合-------------------------
                case (uint)EnumMailSendReceiveType.Exchange_Web:
                case (uint)EnumMailSendReceiveType.Exchange_WebService:
                case (uint)EnumMailSendReceiveType.Exchange_WebDAV:
                // The four Exchange values share one branch. The host, port and SSL values from
                // GetMailServerConfig are then reset to empty, PORT_DEFAULT and 0.
                case (uint)EnumMailSendReceiveType.Exchange_MAPI:
                    // Exchangeサーバr名を設定する
                    mailConnectionData.hostName = string.Empty;
                    // ポートを設定する
                    mailConnectionData.port = (uint)StaticValues.PORT_DEFAULT;
                    // SMTPのSSL設定を設定する
                    mailConnectionData.eSSL_Type = 0;
                    // Because host, port and SSL were just reset, only the user name and password
                    // from the profile reach Connect. The user name is strAccountName even for
                    // Exchange_Web, where GetMailServerConfig had set the profile name.
                    DSSMail clsMail = new DSSMail();
                    // The inner switch covers the same four values as the outer cases, so each one
                    // is mapped. This initial value only gives the variable a definite assignment
                    // before Connect.
                    EnumMailType eEnumMailType = EnumMailType.Exchange_WebDAV;
                    // Maps the options' protocol enum onto the mail library's enum. The names
                    // differ in one case: Exchange_WebService becomes Exchange_WebServices.
                    switch (optionEmailProfile.uiProtocol)
                    {
                        case (uint)EnumMailSendReceiveType.Exchange_Web:
                            eEnumMailType = EnumMailType.Exchange_Web;
                            break;
                        case (uint)EnumMailSendReceiveType.Exchange_WebService:
                            eEnumMailType = EnumMailType.Exchange_WebServices;
                            break;
                        case (uint)EnumMailSendReceiveType.Exchange_WebDAV:
                            eEnumMailType = EnumMailType.Exchange_WebDAV;
                            break;
                        case (uint)EnumMailSendReceiveType.Exchange_MAPI:
                            eEnumMailType = EnumMailType.Exchange_MAPI;
                            break;
                    }

                    // This return comes before the try/finally, so Disconnect runs only after
                    // Connect has succeeded.
                    if ((clsMail.Connect(eEnumMailType, mailConnectionData)) != EnumDSSMailResult.Success)
                    {
                        result = AddressBookResult.E_Invalid_Mail_Connect;
                        TransferOperationExec.myInstance.LogObject.Error(StaticValues.TO_ADDRESSLIST_CLASSNAME,
                                                                         "GetAddressList",
                                                                         StaticValues.ERROR_TO_21);  // メールサーバへのConnectに失敗
                        return result;
                    }
                    
                    // Addrlist fills this collection through its ref parameter; the loop below
                    // reads it after the connection is closed.
                    MailAddresses clsMailAddresses = new MailAddresses();

                    // The finally block disconnects after Addrlist whether it succeeds, returns
                    // early on failure or throws.
                    try
                    {
                        // On failure the method returns E_Invalid_Mail_AddrList, and the finally
                        // block still runs Disconnect before the return completes.
                        if (((clsMail.Addrlist(ref clsMailAddresses)) != EnumDSSMailResult.Success))
                        {
                            result = AddressBookResult.E_Invalid_Mail_AddrList;
                            TransferOperationExec.myInstance.LogObject.Error(StaticValues.TO_ADDRESSLIST_CLASSNAME,
                                                                             "GetAddressList",
                                                                             StaticValues.ERROR_TO_68);  // メールアドレス一覧の取得処理失敗
                            return result;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception from Addrlist is logged twice: once at Error level with the
                        // message only, and once at Fatal level with the exception object
                        // attached.
                        TransferOperationExec.myInstance.LogObject.Error(StaticValues.TO_ADDRESSLIST_CLASSNAME,
                                                                         "GetAddressList",
                                                                         StaticValues.ERROR_TO_67);  // メールサーバ接続時の例外
                        TransferOperationExec.myInstance.LogObject.Fatal(StaticValues.TO_ADDRESSLIST_CLASSNAME,
                                                                         "GetAddressList",
                                                                         StaticValues.FATAL_TO_20,
                                                                         ex);  // メールサーバ接続時：
                        result = AddressBookResult.E_Invalid;
                    }
                    finally
                    {
                        // メールサーバ接続の切断処理
                        if ((clsMail.Disconnect()) != EnumDSSMailResult.Success)
                        {
                            // A failed disconnect is only logged; it does not change the result or
                            // stop the copy below.
                            TransferOperationExec.myInstance.LogObject.
                            Error(StaticValues.TO_ADDRESSLIST_CLASSNAME,
                                  "GetAddressList",
                                  StaticValues.ERROR_TO_22);  // メールサーバ接続の切断処理失敗
                        }
                    }

                    AddressData addressData = new AddressData();
                    foreach (MailAddress tMailAddrs in clsMailAddresses)
                    {
                        // A new object is made for each entry. If one instance were reused, every
                        // slot in the list would refer to the same object and show the last name
                        // and address.
                        addressData = new AddressData();
                        addressData.Name    = tMailAddrs.Name;
                        addressData.Address = tMailAddrs.Address;
                        mailDocAddressList.Add(addressData);
                    }
                    // An empty server list still ends in Success with arrayAddressList left null,
                    // so callers must test for null rather than for Count 0.
                    if (mailDocAddressList.Count > 0)
                    {
                        arrayAddressList = mailDocAddressList;
                    }

                    result = AddressBookResult.Success;
                    break;


                // ------------受信プロトコルが「SMTP」系の場合-------------------------
                default:
                    // Any protocol outside the four Exchange values, for example POP_IMAP_SMTP or
                    // IMAP_SMTP, ends up here. It reads the addresses saved in the options, and
                    // the connection data built above is not passed on.
                    CfgMfPopSmtpAddress clsCfgMfPopSmtpAddress = null;

                    if (((((IOptionManager)optionManagerObject).GetCfgMfPopSmtpAddress(out clsCfgMfPopSmtpAddress))
                        != Return.NoError))
                    {
                        // A failed options read returns E_Invalid_Mail_AddrList, the same code the
                        // Exchange branch uses when Addrlist fails.
                        result = AddressBookResult.E_Invalid_Mail_AddrList;
                        TransferOperationExec.myInstance.LogObject.Error(StaticValues.TO_ADDRESSLIST_CLASSNAME,
                                                                         "GetAddressList",
                                                                         StaticValues.ERROR_TO_66);  // OptionManagerのPopSmtpAddress取得処理失敗
                        return result;
                    }

                    ArrayList arrayCfgMfMailAddress = new ArrayList();
                    // The list from the options is iterated directly, so a null arrMailAddress
                    // throws NullReferenceException at the foreach.
                    arrayCfgMfMailAddress = clsCfgMfPopSmtpAddress.arrMailAddress;
                    AddressData addressDataEmail = new AddressData();
                    // Each element is cast to CfgMfMailAddress, and an element of another type
                    // throws InvalidCastException. strName and strAddress map to Name and Address.
                    foreach (CfgMfMailAddress tMailAddrs in arrayCfgMfMailAddress)
                    {
                        addressDataEmail = new AddressData();
                        addressDataEmail.Name = tMailAddrs.strName;
                        addressDataEmail.Address = tMailAddrs.strAddress;
                        mailDocAddressList.Add(addressDataEmail);
                    }
                    // As in the Exchange branch, no stored addresses means Success with a null out
                    // list.
                    if (mailDocAddressList.Count > 0)
                    {
                        arrayAddressList = mailDocAddressList;
                    }
                    result = AddressBookResult.Success;
                    break;
            }
            
            TransferOperationExec.myInstance.LogObject.Info(StaticValues.TO_ADDRESSLIST_CLASSNAME,
                                                            "GetAddressList",
                                                            StaticValues.INFO_TO_METHOD_START);
            return result;
        }

        ///<summary>
        /// GetEmailDefaultProfile処理処理
        /// </summary>
        /// <param name="optionManagerObject">OptionManagerクラスのオブジェクト</param>
        /// <param name="optionEmailProfile">管理ファイル（Config）よりメール関係のオプション情報を取得結果を設定する</param>
        /// <returns>処理結果</returns>
        private AddressBookResult GetEmailDefaultProfile(OptionManager optionManagerObject, out CfgMfEmailProfile optionEmailProfile)
        {
            TransferOperationExec.myInstance.LogObject.Info(StaticValues.TO_ADDRESSLIST_CLASSNAME,
                                                            "GetEmailDefaultProfile",
                                                            StaticValues.INFO_TO_METHOD_START);
            
            // Error works as a marker: it survives only when the loop below finds no default
            // profile, which the check after the loop relies on.
            AddressBookResult result = AddressBookResult.Error;
            System.Collections.ArrayList arrEmailProfileList = new System.Collections.ArrayList();
            // 初期化
            optionEmailProfile = null;
            // -----------------管理ファイル（Config）よりメール関係のオプション情報を取得する-----------------
            if (((IOptionManager)optionManagerObject).GetCfgMfEmailProfileList(out arrEmailProfileList) != Return.NoError)
            {
                // A failed read of the profile list gets its own code, so callers can tell it
                // apart from an empty list or a missing default.
                result = AddressBookResult.E_Invalid_OptionManager_EmailProfileList;
                TransferOperationExec.myInstance.LogObject.Error(StaticValues.TO_ADDRESSLIST_CLASSNAME,
                                                                 "GetEmailDefaultProfile",
                                                                 StaticValues.ERROR_TO_37);  // OptionManagerのEmailProfileList情報取得処理失敗
                return result;
            }
            // An empty list returns E_Invalid_EmptyEmailProfile, which is kept apart from a list
            // that has entries but no default.
            if (arrEmailProfileList.Count == 0)
            {
                result = AddressBookResult.E_Invalid_EmptyEmailProfile;
                TransferOperationExec.myInstance.LogObject.Error(StaticValues.TO_ADDRESSLIST_CLASSNAME,
                                                                 "GetEmailDefaultProfile",
                                                                 StaticValues.ERROR_TO_60);  // OptionManagerのEmailProfileList情報のデータが存在しない
                return result;
            }
            // 管理ファイル（Config）よみプロファイル名、ユーザーIDを取得する
            foreach (CfgMfEmailProfile cfgMfEmailProfile in arrEmailProfileList)
            {
                // The first profile whose uiProfileDefault equals 1 wins, and any other value
                // counts as not default. Example: flags [0, 1, 1] return the second profile and
                // ignore the third.
                if (1 == cfgMfEmailProfile.uiProfileDefault)
                {
                    optionEmailProfile = cfgMfEmailProfile;
                    result = AddressBookResult.Success;
                    return result;
                }
            }
            if (result == AddressBookResult.Error)
            {
                // Reaching here means no entry had uiProfileDefault 1. The out profile stays null
                // and the caller gets E_Invalid_EmptyDefaultEmailProfile.
                result = AddressBookResult.E_Invalid_EmptyDefaultEmailProfile;
                TransferOperationExec.myInstance.LogObject.Error(StaticValues.TO_ADDRESSLIST_CLASSNAME,
                                                                 "GetEmailDefaultProfile",
                                                                 StaticValues.ERROR_TO_61); // デフォルト設定されているプロファイルが存在しない
            }
            TransferOperationExec.myInstance.LogObject.Info(StaticValues.TO_ADDRESSLIST_CLASSNAME,
                                                            "GetEmailDefaultProfile",
                                                            StaticValues.INFO_TO_METHOD_START);
            return result;
        }

        ///<summary>
        /// メール送受信　送受信
        /// </summary>
        /// <param name="optionEmailProfile">管理ファイル（Config）設定されているEmailProfile情報</param>
        /// <param name="mailConnectionData">mailConnectionData</param>
        private void GetMailServerConfig(CfgMfEmailProfile optionEmailProfile, SendReceiveType type, ref DSS.Mail.MailConnect mailConnectionData)
        {
            TransferOperationExec.myInstance.LogObject.Info(StaticValues.TO_ADDRESSLIST_CLASSNAME,
                                                            "GetMailServerConfig",
                                                            StaticValues.INFO_TO_METHOD_START);
            // These defaults stay in place for any protocol value not matched below: empty name
            // and host, PORT_DEFAULT and no SSL.
            string          name        = string.Empty;
            string          hostName    = string.Empty;
            uint            port        = StaticValues.PORT_DEFAULT;
            enumSSLType     sslType     = DSS.Mail.enumSSLType.NONE;

            // ------------ POP_IMAP_SMTPプロトコルで作成された共通データ-------------------------
            if (((uint)EnumMailSendReceiveType.POP_IMAP_SMTP) == optionEmailProfile.uiProtocol)
            {
                // （SMTP）ユーザー名/（サーバー情報_送信用）
                name            = optionEmailProfile.strAccountName;
                // Under POP_IMAP_SMTP the host is the outgoing server for both directions, and
                // only the port and SSL setting depend on Send or Receive.
                hostName        = optionEmailProfile.strServerInformationOutgoing;
                
                // （送信）
                if (type == SendReceiveType.Send)
                {
                    //（送信用メール情報_SMTPポート）
                    port          = optionEmailProfile.clsDetail.uiPortSettingSMTPPort;
                        // 送信用ポート情報
                    if (0 == optionEmailProfile.clsDetail.uiPortSettingSMTPSSL)
                    {
                        // An SSL flag of 0 means NONE and 1 means REQUIRED. Any other value keeps
                        // the initial NONE. Example: SMTP port 465 with flag 1 for Send gives port
                        // 465 and REQUIRED.
                        sslType   = DSS.Mail.enumSSLType.NONE;
                    }
                    else if (1 == optionEmailProfile.clsDetail.uiPortSettingSMTPSSL)
                    {
                        sslType   = DSS.Mail.enumSSLType.REQUIRED;
                    }
                }
                    // （受信）
                else if (type == SendReceiveType.Receive)
                {
                    // （受信用メール情報_POPポート）
                    port          = optionEmailProfile.clsDetail.uiPortSettingPOPPort;
                        // 受信用ポート情報
                    if (0 == optionEmailProfile.clsDetail.uiPortSettingPOPSSL)
                    {
                        // On Receive the POP port and POP SSL flag apply, with the same mapping: 0
                        // is NONE, 1 is REQUIRED, anything else stays NONE.
                        sslType   = DSS.Mail.enumSSLType.NONE;
                    }
                    else if (1 == optionEmailProfile.clsDetail.uiPortSettingPOPSSL)
                    {
                        sslType   = DSS.Mail.enumSSLType.REQUIRED;
                    }
                }
            }
            else
            {
                // ------------ IMAP_SMTPプロトコルで作成された共通データ-------------------------
                if (((uint)EnumMailSendReceiveType.IMAP_SMTP) == optionEmailProfile.uiProtocol)
                {
                    // （SMTP）ユーザー名/（サーバー情報_送信用）
                    name            = optionEmailProfile.strAccountName;
                    // The IMAP_SMTP branch fills the same fields as POP_IMAP_SMTP, including the
                    // POP port and SSL settings on Receive.
                    hostName        = optionEmailProfile.strServerInformationOutgoing;

                    // （送信）
                    if (type == SendReceiveType.Send)
                    {
                        //（送信用メール情報_SMTPポート）
                        port          = optionEmailProfile.clsDetail.uiPortSettingSMTPPort;
                            // 送信用ポート情報
                        if (0 == optionEmailProfile.clsDetail.uiPortSettingSMTPSSL)
                        {
                            sslType   = DSS.Mail.enumSSLType.NONE;
                        }
                        else if (1 == optionEmailProfile.clsDetail.uiPortSettingSMTPSSL)
                        {
                            sslType   = DSS.Mail.enumSSLType.REQUIRED;
                        }
                    }
                        // （受信）
                    else if (type == SendReceiveType.Receive)
                    {
                        // （受信用メール情報_POPポート）
                        port          = optionEmailProfile.clsDetail.uiPortSettingPOPPort;
                            // 受信用ポート情報
                        if (0 == optionEmailProfile.clsDetail.uiPortSettingPOPSSL)
                        {
                            sslType   = DSS.Mail.enumSSLType.NONE;
                        }
                        else if (1 == optionEmailProfile.clsDetail.uiPortSettingPOPSSL)
                        {
                            sslType   = DSS.Mail.enumSSLType.REQUIRED;
                        }
                    }
                }
                else
                {
                    // メール送受信プロトコルは、「Exchange_Web」、「Exchange_WebDAV」、「Exchange_WebServices」、「Exchange_MAPI」の場合
                     // （Exchangeサーバ_データ送受信用）
                    if (((uint)EnumMailSendReceiveType.Exchange_Web) == optionEmailProfile.uiProtocol)
                    {
                        // Exchange_Web uses the profile name for both the user name and the host.
                        name            = optionEmailProfile.strProfileName;
                        hostName        = optionEmailProfile.strProfileName;
                        port            = StaticValues.PORT_DEFAULT;
                        sslType         = DSS.Mail.enumSSLType.NONE;
                    }
                    else
                    {
                        // （Exchangeサーバ_プロファイル）
                        if ((((uint)EnumMailSendReceiveType.Exchange_WebService) == optionEmailProfile.uiProtocol))
                        {
                            // Exchange_WebService, Exchange_WebDAV and Exchange_MAPI all give the
                            // account name, an empty host, PORT_DEFAULT and no SSL.
                            name            = optionEmailProfile.strAccountName;
                            hostName        = string.Empty;
                            port            = StaticValues.PORT_DEFAULT;
                            sslType         = DSS.Mail.enumSSLType.NONE;
                        }
                        else
                        {
                            // （Exchangeサーバ_プロファイル）
                            if ((((uint)EnumMailSendReceiveType.Exchange_WebDAV) == optionEmailProfile.uiProtocol))
                            {
                                name            = optionEmailProfile.strAccountName;
                                hostName        = string.Empty;
                                port            = StaticValues.PORT_DEFAULT;
                                sslType         = DSS.Mail.enumSSLType.NONE;
                            }
                            else if (optionEmailProfile.uiProtocol == (uint)EnumMailSendReceiveType.Exchange_MAPI)
                            {
                                name            = optionEmailProfile.strAccountName;
                                hostName        = string.Empty;
                                port            = StaticValues.PORT_DEFAULT;
                                sslType         = DSS.Mail.enumSSLType.NONE;
                            }
                        }
                    }
                }
            }
            // All five fields are written through the ref parameter at once, and the password
            // comes from the profile whatever the protocol. The caller may overwrite some of them
            // afterwards.
            mailConnectionData.userName         = name;
            mailConnectionData.hostName         = hostName;
            mailConnectionData.eSSL_Type        = sslType;
            mailConnectionData.port             = port;
            mailConnectionData.password         = optionEmailProfile.strPassword;
            TransferOperationExec.myInstance.LogObject.Info(StaticValues.TO_ADDRESSLIST_CLASSNAME,
                                                            "GetMailServerConfig",
                                                            StaticValues.INFO_TO_METHOD_START);
        }
    }
}
