/*
 * Builds the text shown in a grid row when a mail or FTP transfer fails. A caller first sets the
 * mode properties (SendRecv, AutoManual or one of its two write-only variants, and ProfileName),
 * then calls GetR5TransferErrorText with the transfer result code and any application error. The
 * constructor fills a Hashtable once, mapping Transfer, FTP and Mail result enum values to message
 * resource ids. GetR5TransferErrorMessage looks codes up in that table and resolves them through
 * GUIResourceLib.Glossary, logging any code it cannot find and falling back to id 0. MailFtp,
 * IsErrorOccured and r5errorcode are only stored for callers; neither text-building method reads
 * them.
 */
using System;
using System.Text;
using System.Collections;

using GUIResourceLib = DSS.GUIResourceLib;

using Logger = DSS.DSSLogger.LogManager;
using ComponentType = DSS.DSSLogger.ComponentType;
using MethodBase = System.Reflection.MethodBase;
using Mail = DSS.Mail;
using FTP = DSS.FTP;

namespace DSS.TransferOperationLib
{
    /// <summary>
    /// 通信処理エラーメッセージの作成クラス
    /// </summary>
    internal class TransferOperationGuiTxtTank
    {
        #region Private Field

        // R5Transferエラーコードとエラーメッセージのハッシュテーブル
        private Hashtable _R5TransferErrorMessage;

        // 送受信モード(送信,受信)
        private eSendRecv _SendRecv;

        // 実行モード (Auto,Manual)
        private eAutoManual _AutoManual;

        // プロファイル名
        private string _ProfileName;

        // メールもしくはFTPのどちらか
        private eMailFtp _MailFtp;

        // 通信のエラー判定
        private bool _isErrorOccured;

        // R5Transferエラーコード
        private uint _r5errorcode;

        #endregion

        /// <summary>
        /// The table is built here, before any other member can run, so GetR5TransferErrorMessage
        /// always has a filled table. _SendRecv and _AutoManual keep their enum defaults (send,
        /// auto) until a caller sets them, so the header wording depends on those setters being
        /// called first.
        /// </summary>
        public TransferOperationGuiTxtTank()
        {
            // InitTable uses Hashtable.Add, which throws ArgumentException on a key that is
            // already present, so construction fails if one enum member is listed twice. Boxed
            // enums of different types are never equal, so an FTP code and a Mail code with the
            // same number can both be keys.
            InitTable();
        }
        #region Internal Method

        /// <summary>
        /// グリッドに表示するメッセージを作成する
        /// </summary>
        /// <param name="r5errorcode">R5Transferエラーコード</param>
        /// <param name="liberrorcode">アプリケーションのエラーコード</param>
        /// <param name="liberrormessage">アプリケーションのエラーメッセージ</param>
        /// <param name="obj">未使用</param>
        /// <returns>グリッドに表示するメッセージ</returns>
        internal string GetR5TransferErrorText(object r5errorcode, uint liberrorcode, string liberrormessage, object obj)
        {
            // Collects up to three lines: a header with time, profile and mode, the transfer code
            // line, and the application error line.
            StringBuilder builder = new StringBuilder();

            // Read once so that the header uses a single timestamp. The "t" format below prints
            // only the culture's short time, for example "14:05", with no date.
            DateTime time = DateTime.Now;

            // 内容不正を除く
            // 内容不正の場合、再取得でエラーにならないが、最終ステータスがエラーだといまいちのので出さない
            if (r5errorcode != null && (EnumDSSTransfer)r5errorcode == EnumDSSTransfer.ETraFailedXMLCaution)
            {
                // The caution code skips the header and the code lines entirely and returns only
                // the looked-up message, because a re-fetch does not fail in this case and a final
                // error status would mislead. The cast to EnumDSSTransfer throws if
                // r5errorcode is boxed as a different enum or integer type.
                return GetR5TransferErrorMessage(r5errorcode);// R5TransferFTPエラーメッセージ
            }

            // 送受信モード
            string send_modeMessage = string.Empty;
            // Picks one of four mode phrases from the two flags. Any value other than auto takes
            // the manual branch, and any value other than send is treated as receiving; for
            // example, manu with recv gives SendFileGetting.
            if (_AutoManual == eAutoManual.auto)
            {
                // Automatic run: the phrase is chosen by the send or receive direction.
                if (_SendRecv == eSendRecv.send)
                {
                    send_modeMessage = GUIResourceLib.Glossary.GetString(GUIResourceLib.Message.OutFileSending);
                }
                else
                {
                    send_modeMessage = GUIResourceLib.Glossary.GetString(GUIResourceLib.Message.OutFileGetting);
                }
            }
            else
            {
                // Manual run: same split by direction, using the SendFile resource phrases instead
                // of the OutFile ones.
                if (_SendRecv == eSendRecv.send)
                {
                    send_modeMessage = GUIResourceLib.Glossary.GetString(GUIResourceLib.Message.SendFileSending);
                }
                else
                {
                    send_modeMessage = GUIResourceLib.Glossary.GetString(GUIResourceLib.Message.SendFileGetting);
                }
            }

            // 送受信エラー...{0}モードで失敗しました。
            string sendfailure = GUIResourceLib.Glossary.GetString(GUIResourceLib.Message.Sendfailure);

            // 送受信モードの文字列を埋め込み
            string ErrorMessage = string.Format(sendfailure, send_modeMessage);

            // 時間は短めで送信完了したプロファイル名、ステータス1行追加２行にエラーメッセージ出すように
            builder.AppendFormat("{0} {1} {2}", time.ToString("t"), _ProfileName, ErrorMessage);
            // Ends the header line with Environment.NewLine so the transfer message starts on the
            // second grid line.
            builder.AppendLine(); 

            // With a null code the result is the header line alone, and liberrormessage is dropped
            // even when it has text. Otherwise the line shows the looked-up message with the code
            // in uppercase hex and no padding, for example 255 as "(FF)".
            if (r5errorcode != null)
            {
                // R5TransferFTPエラーコード
                builder.AppendFormat("{0}({1})", GetR5TransferErrorMessage(r5errorcode), ((UInt32)r5errorcode).ToString("X"));
                // Ends the transfer code line so that the optional application error gets its own
                // line.
                builder.AppendLine();


                // アプリケーションのエラーメッセージ
                // 追加の情報がある場合にメッセージに
                if (!String.IsNullOrEmpty(liberrormessage))
                {
                    // The application code is also printed in hex, for example 26 as "(1A)". It
                    // appears only next to a non-empty message; an empty or null message drops the
                    // whole line, code included.
                    builder.AppendFormat("{0}({1})", liberrormessage, liberrorcode.ToString("X"));
                    builder.AppendLine();
                }
            }

            // Every path through here ends with a line break. The caution early return above gives
            // only the bare message, with no header, code or trailing newline.
            return builder.ToString();
        }

        #endregion

        #region Private Method
        /// <summary>
        /// R5TransferFTPエラーを文字列に変換
        /// </summary>
        /// <param name="r5errorcode">R5TransferFTPエラーコード</param>
        /// <returns>エラーメッセージ</returns>
        private string GetR5TransferErrorMessage(object r5errorcode)
        {
            // Always overwritten below. The lookup failure path still reaches the Glossary call,
            // so this method returns a string rather than throwing.
            string errroMessage = string.Empty;

            // Stays 0 when the lookup fails, so an unknown code is shown with whatever Glossary
            // returns for id 0.
            int messageCode = 0;

            try
            {
                // The key must be boxed as the same enum type that InitTable used. The same number
                // boxed as a plain uint or as another enum finds nothing. A missing key yields
                // null from the Hashtable indexer, and unboxing null to int throws, which the
                // catch below turns into a log entry.
                messageCode = (int)_R5TransferErrorMessage[r5errorcode];
            }
            catch (Exception ex)
            {

                // Logs the code that has no entry together with the type name and the current
                // method signature, then continues with messageCode 0 instead of rethrowing. The
                // only caller in this class checks the code for null before calling.
                Logger.GetFileLogger(ComponentType.TransferOperation).Error(ToString(), MethodBase.GetCurrentMethod().ToString(), "未定義のエラー:" + r5errorcode.ToString(), ex);

            }

            // Resolves the numeric id through the shared glossary. Table values added as Message
            // members and those added as bare numbers both reach this call as plain ints.
            errroMessage = GUIResourceLib.Glossary.GetString(messageCode);
            return errroMessage;
        }

        /// <summary>
        /// Keys come from three enum types: EnumDSSTransfer, FTP.EnumRALROVELResult and
        /// Mail.EnumDSSMailResult. Many codes share a few generic messages, so the text shown in
        /// the grid often cannot tell two failures apart; the hex code printed next to it can.
        /// </summary>
        private void InitTable()
        {
            // A fresh table replaces any earlier one; the constructor is the only caller.
            _R5TransferErrorMessage = new Hashtable();
            // Transfer-level codes. OptionManager and routing failures share one message, and
            // several other failure kinds share the working folder message.
            _R5TransferErrorMessage.Add(EnumDSSTransfer.ETraOptionmanagerAccessError, GUIResourceLib.Message.OptionManagerFailureMessage);          //OptionManager処理に失敗
            _R5TransferErrorMessage.Add(EnumDSSTransfer.ETraTemporaryFolderAccessError, GUIResourceLib.Message.TemporaryFolderFailureMessage);      //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(EnumDSSTransfer.ETraExceptionError, GUIResourceLib.Message.TemporaryFolderFailureMessage);      //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(EnumDSSTransfer.ETraUserCansel, GUIResourceLib.Message.EnumCancelMessage);                         //キャンセルした
            _R5TransferErrorMessage.Add(EnumDSSTransfer.ETraRoutingAccessError, GUIResourceLib.Message.OptionManagerFailureMessage);        //ルーティングに失敗
            _R5TransferErrorMessage.Add(EnumDSSTransfer.ETraAnalyzeFileFormatError, GUIResourceLib.Message.TemporaryFolderFailureMessage);  //ファイルフォーマット解析失敗
            _R5TransferErrorMessage.Add(EnumDSSTransfer.ETraAttachOverSizeError, GUIResourceLib.Message.MessageTooBig);  //送信ファイルの制限サイズ オーバー
            // This entry is the message returned by the early exit in GetR5TransferErrorText, so
            // removing it would send that path to the unknown-code fallback.
            _R5TransferErrorMessage.Add(EnumDSSTransfer.ETraFailedXMLCaution, GUIResourceLib.Message.R5TransferFailedXMLCaution);  //240　通常は登録内容に不備が有るが指定したフォルダの直下に配置する場合がある
            // FTP result codes. Codes without a specific message here map to the working folder
            // access message.
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EFTPBufferAllocFailedError, GUIResourceLib.Message.TemporaryFolderFailureMessage);//特定のエラー以外はまとめて作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EFTPIpAddressSolve, GUIResourceLib.Message.IpAddressSolve);                           //IPアドレスの解決に失敗した
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EFTPGetFileSizeError, GUIResourceLib.Message.GetFileSizeFailureMessage);               //ファイルサイズ取得に失敗
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EFTPParameterError, GUIResourceLib.Message.TemporaryFolderFailureMessage);           //パラメータ異常
            // Some values are given as bare numbers rather than Message members; they are passed
            // unchanged to Glossary.GetString as resource ids.
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EMFTPGetDataFileSizeError, 3386);
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EDRemoteFileNameError, 3386);
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EDRemoteAccessError, 3386);
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EDlocalFileNameError, 3387);
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EDlocalFileLocateError, 3387);
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EUSendProgramInternalError, GUIResourceLib.Message.TemporaryFolderFailureMessage);    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EDGetDataFileCountError, 3386);
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EDCreateDatabaseAccessError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EDSearchDatabaseAccessError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗


            // Mail result codes. Most map to the working folder message or to one of two bare ids;
            // a few reuse the IP address, file size or size limit messages.
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EInfoFileMerge, GUIResourceLib.Message.TemporaryFolderFailureMessage);               //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EToFoldMake, GUIResourceLib.Message.TemporaryFolderFailureMessage);                  //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EGzipEncode, GUIResourceLib.Message.TemporaryFolderFailureMessage);                  //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EFileCut, GUIResourceLib.Message.TemporaryFolderFailureMessage);                     //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EMessageMake, GUIResourceLib.Message.TemporaryFolderFailureMessage);                  //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EFileMerge, GUIResourceLib.Message.TemporaryFolderFailureMessage);                    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EPackMake, GUIResourceLib.Message.TemporaryFolderFailureMessage);                    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EPasswordEnc, GUIResourceLib.Message.IpAddressSolve);                               //IPアドレスの解決に失敗した
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EPasswordEncMemory, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EPackParse, GUIResourceLib.Message.TemporaryFolderFailureMessage);                   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ECarryUse, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ESendAndParse, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EParseCut, GUIResourceLib.Message.TemporaryFolderFailureMessage);                     //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EClearFile, GUIResourceLib.Message.TemporaryFolderFailureMessage);                    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ECollectMake, GUIResourceLib.Message.TemporaryFolderFailureMessage);                  //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ECollectMove, GUIResourceLib.Message.TemporaryFolderFailureMessage);                  //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ECollectMerge, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EGzipDecode, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ECollectMov, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EPackMod, GUIResourceLib.Message.TemporaryFolderFailureMessage);                      //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EPackMov, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ECompFileDel, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EPasswordDec, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ERecordParse, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EInfoZeroFile, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EMessageParse, GUIResourceLib.Message.TemporaryFolderFailureMessage);                 //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EMessageCut, GUIResourceLib.Message.TemporaryFolderFailureMessage);                   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EAttachMove, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EAttachMerge, GUIResourceLib.Message.TemporaryFolderFailureMessage);                  //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EGzipDecodeFile, GUIResourceLib.Message.TemporaryFolderFailureMessage);               //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EParseOpen, GUIResourceLib.Message.TemporaryFolderFailureMessage);                    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EParseMake, GUIResourceLib.Message.TemporaryFolderFailureMessage);                    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EAttachInfoFile, GUIResourceLib.Message.TemporaryFolderFailureMessage);               //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EInfoFileUse, GUIResourceLib.Message.TemporaryFolderFailureMessage);                  //作業用フォルダアクセス失敗

            // Further mail codes, added with the same rule: each key may appear only once.
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EPackMake2, GUIResourceLib.Message.TemporaryFolderFailureMessage);                    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EPackMove, GUIResourceLib.Message.GetFileSizeFailureMessage);                        //ファイルサイズ取得に失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EMessageCenterDelete, GUIResourceLib.Message.IpAddressSolve);                        //IPアドレスの解決に失敗した
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EParseDelete, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EPropertyNull, GUIResourceLib.Message.TemporaryFolderFailureMessage);                 //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EPropertyNum, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EPropertyPath, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EPropertyOpen, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EAttachMake, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EArrivalMove, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EParseMove, GUIResourceLib.Message.TemporaryFolderFailureMessage);                    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EArrivalPack, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EArrivalMerge, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EArrivalMov, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EParseDel, GUIResourceLib.Message.TemporaryFolderFailureMessage);                     //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EArrivalPack2, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EArrivalMov2, GUIResourceLib.Message.IpAddressSolve);                                //IPアドレスの解決に失敗した
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EArrivalSend, GUIResourceLib.Message.GetFileSizeFailureMessage);                     //ファイルサイズ取得に失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EFileMove, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EMaiToVolAreaParam, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EMaiToVolAreaBufSize, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EMaiToVolAreaAllocation, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EMaiToVolAreaPackCreate, GUIResourceLib.Message.TemporaryFolderFailureMessage);      //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EMaiForVolAreaParam, GUIResourceLib.Message.IpAddressSolve);                         //IPアドレスの解決に失敗した
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EMaiForVolAreaBufSize, GUIResourceLib.Message.GetFileSizeFailureMessage);            //ファイルサイズ取得に失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EMaiForVolAreaAllocation, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EMaiForInfoDec, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EMaiForArrCreate, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EMaiForArrUncomp, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EFileName, 3389);

            // Memory, file open and arrival folder codes; these mix the generic folder message
            // with bare ids.
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EMemory, GUIResourceLib.Message.TemporaryFolderFailureMessage);                      //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EFileOpen, GUIResourceLib.Message.TemporaryFolderFailureMessage);                    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EOutFolderClear, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EArrivalFileOpen, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EArrivalFmtRead, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EArrivalFmtCreate, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EArrivalFolderCreate, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EOutFolderClear2, GUIResourceLib.Message.TemporaryFolderFailureMessage);            //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ERecipientInput, GUIResourceLib.Message.TemporaryFolderFailureMessage);             //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EArrivalPackClose, GUIResourceLib.Message.TemporaryFolderFailureMessage);           //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EArrivalInfoDec, GUIResourceLib.Message.TemporaryFolderFailureMessage);             //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EArrivalArrCreate, GUIResourceLib.Message.TemporaryFolderFailureMessage);           //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EArrivalArrUncomp, GUIResourceLib.Message.TemporaryFolderFailureMessage);           //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EArrivalClear, GUIResourceLib.Message.IpAddressSolve);                              //IPアドレスの解決に失敗した
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.SPasswordOut, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ESMappingPackClose, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ESMappingArc, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ESMappingArcUnnecessary, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ESMappingPackOpen, GUIResourceLib.Message.TemporaryFolderFailureMessage);         //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ESComposingPackOpen, GUIResourceLib.Message.TemporaryFolderFailureMessage);       //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ESComposingArcUnnecessary, GUIResourceLib.Message.TemporaryFolderFailureMessage); //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ESComposingArcCreate, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ESDecompositionPackOpen, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ESDecompositionLoad, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ESDecompositionMake, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ESDecompositionMerge, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ESDecompositionMov, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.SDeleteCompositionFile, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.SExInfoCompositionFile, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.SExInfoArcCreate, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.SExInfoArcUnnecessary, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.SExInfoNonzipUnnecessary, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.SExInfoArcDecoding, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.SExInfoArcAbnormal, 3388);
            // Codes named with an Error suffix are separate enum members from the E-prefixed ones
            // above, so both sets are needed as keys.
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.InfoFileMergeError, GUIResourceLib.Message.TemporaryFolderFailureMessage); //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ToFoldMakeError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.AttachFileNumberError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.MailAccessError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.FileNameError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.FilenumberError, 3389);

            // Send, file and property error codes; one member here maps to a bare id used nowhere
            // else in the table.
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.MemoryError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.FileCreateError, GUIResourceLib.Message.GetFileSizeFailureMessage);  //ファイルサイズ取得に失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.SendTimeError, GUIResourceLib.Message.TemporaryFolderFailureMessage);    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.SendSizeSmallError, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.FileOpenError, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.WriteSizeSmallError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.MappingError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ParseFileNullError, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.PropertyNullError, GUIResourceLib.Message.TemporaryFolderFailureMessage);    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ExecuteModuleCountError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.DuplicateExecuteModuleError, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.FileNameExecuteError, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.PropertyOpenError, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.AttachFileMakeError, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ReceiptCreateError, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.FileNameCreateError, 3335);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EnterFilePasswordError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.PackFileParseError, GUIResourceLib.Message.TemporaryFolderFailureMessage);    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.FileCreateOpenError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.FileDeleteError, GUIResourceLib.Message.TemporaryFolderFailureMessage);  //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EnterReceiptPasswordError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ParseFileNameError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ParseFileDeleteError, GUIResourceLib.Message.TemporaryFolderFailureMessage); //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.AttachFileNameError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.AttachMoveError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.MailBodyNameError, GUIResourceLib.Message.TemporaryFolderFailureMessage); //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.PropertyFileError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.FileNameMoveError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.FileMoveError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.PackFileMakeError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.PackFileMoveError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ExistArrivalError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ArrivalDeleteError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.MailArrivalError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.DateToReceiptError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.PasswordError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ArrivalDateMoveError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.PropertyFormatError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.MailArrivalMoveError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ArrivalDateAttachError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.FileNameInsertError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ParseCreateError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ArrivalFileMoveError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.PackFileCreateError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.ArrivalFileMergeError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.PassToArchiveError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.CharCodeToArchiveError, 3389);

            // Last mail codes in the table. A mail code missing from this list still produces a
            // row, but through the logged fallback with id 0.
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EInfoFileLDMerge, GUIResourceLib.Message.TemporaryFolderFailureMessage);  //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumDSSMailResult.EInfoFileLDParse, GUIResourceLib.Message.TemporaryFolderFailureMessage);  //作業用フォルダアクセス失敗

        }

        #endregion
        #region Properties

        /// <summary>
        /// 送受信
        /// </summary>
        internal eSendRecv SendRecv
        {
            // Read by GetR5TransferErrorText to choose between the sending and receiving phrases.
            get { return _SendRecv; }
            set { _SendRecv = value; }
        }

        /// <summary>
        /// 自立・手動
        /// </summary>
        internal eAutoManual AutoManual
        {
            // Read by GetR5TransferErrorText to choose between the OutFile and SendFile phrases.
            get { return _AutoManual; }
            set { _AutoManual = value; }
        }

        /// <summary>
        /// Write-only shortcut. Any option other than NoUse counts as automatic; for example, NoUse
        /// sets manu and every other option sets auto.
        /// </summary>
        internal SendReceiveOption AutoManual_SendReceiveOption
        {
            // Overwrites the same field as AutoManual, so whichever setter runs last decides the
            // mode.
            set { _AutoManual = (value != SendReceiveOption.NoUse ? eAutoManual.auto : eAutoManual.manu); }
        }

        /// <summary>
        /// Write-only boolean form of the same setting: true sets auto, false sets manu.
        /// </summary>
        internal bool AutoManual_boolAuto
        {
            set { _AutoManual = (value ? eAutoManual.auto : eAutoManual.manu); }
        }

        /// <summary>
        /// プロファイル名
        /// </summary>
        internal string ProfileName
        {
            // Write-only. If it is never set or set to null, String.Format prints an empty string
            // in its place in the header.
            set { _ProfileName = value; }
        }

        /// <summary>
        /// 通信のエラー判定
        /// </summary>
        internal bool IsErrorOccured
        {
            // Only stored and returned; nothing in this class sets it or reads it.
            get { return _isErrorOccured; }
            set { _isErrorOccured = value; }
        }

        /// <summary>
        /// メールもしくはFTPの判断
        /// </summary>
        internal eMailFtp MailFtp
        {
            // Stored for callers. The message text here comes out the same for mail and FTP,
            // because the lookup table already holds codes of both kinds.
            get { return _MailFtp; }
            set { _MailFtp = value; }
        }

        // R5Transferのエラーコードのゲッタ、セッタ
        internal uint r5errorcode
        {
            // Holds a code separately from the argument passed to GetR5TransferErrorText. Inside
            // that method the parameter of the same name hides this property.
            get { return _r5errorcode; }
            set { _r5errorcode = value; }

        }

        #endregion

        /// <summary>
        /// send is the zero value, so a new instance reports sending until SendRecv is set.
        /// </summary>
        internal enum eSendRecv
        {
            send,
            recv
        }
        /// <summary>
        /// auto is the zero value, so a new instance uses the automatic phrases until one of the
        /// AutoManual setters runs.
        /// </summary>
        internal enum eAutoManual
        {
            auto,
            manu
        }

        /// <summary>
        /// mail is the zero value and is the default until MailFtp is set.
        /// </summary>
        internal enum eMailFtp
        {
            mail,
            ftp,
        }
    }
}
