using System;
using System.Text;
using System.Collections;

using GUIResourceLib = SOLLATRA.GUIResourceLib;

using Logger = SOLLATRA.SOLLATRALogger.LogManager;
using ComponentType = SOLLATRA.SOLLATRALogger.ComponentType;
using MethodBase = System.Reflection.MethodBase;
using Mail = SOLLATRA.Mail;
using FTP = SOLLATRA.FTP;

namespace SOLLATRA.TransferOperationLib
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
        /// The table is filled once per instance, so lookups later in GetR5TransferErrorText never
        /// see an empty map; build a new instance to pick up table changes.
        /// </summary>
        public TransferOperationGuiTxtTank()
        {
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
            // The result is a multi-line block: a header line with time, profile and failed mode,
            // then optional lines for the transfer code and the application error, each ending in
            // a line break.
            StringBuilder builder = new StringBuilder();

            // Local time is read once at the start, so the header shows when the text was built
            // rather than when the transfer failed.
            DateTime time = DateTime.Now;

            // 内容不正を除く
            // 内容不正の場合、再取得でエラーにならないが、最終ステータスがエラーだといまいちのので出さない
            if (r5errorcode != null && (EnumSOLLATRATransfer)r5errorcode == EnumSOLLATRATransfer.ETraFailedXMLCaution)
            {
                // The caution code skips the header and the code lines entirely and returns only
                // the looked-up message, because a re-fetch does not fail in this case and a final
                // error status would mislead. The cast to EnumSOLLATRATransfer throws if
                // r5errorcode is boxed as a different enum or integer type.
                return GetR5TransferErrorMessage(r5errorcode);// R5TransferFTPエラーメッセージ
            }

            // 送受信モード
            string send_modeMessage = string.Empty;
            // Any value other than auto, including manu, takes the manual branch, and any value
            // other than send counts as receiving, so new enum members silently fall into the
            // second branch of each pair.
            if (_AutoManual == eAutoManual.auto)
            {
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
            // This line break separates the header from the error detail lines; the caller gets it
            // even when no code follows.
            builder.AppendLine(); 

            // With a null code only the header line is returned, and the application error message
            // is dropped too, since its output sits inside this block.
            if (r5errorcode != null)
            {
                // R5TransferFTPエラーコード
                builder.AppendFormat("{0}({1})", GetR5TransferErrorMessage(r5errorcode), ((UInt32)r5errorcode).ToString("X"));
                // The code is shown in upper-case hex without a prefix, e.g. 240 becomes F0. The
                // unboxing cast to UInt32 throws unless the boxed value is exactly uint; an enum
                // or int boxed value would fail here.
                builder.AppendLine();


                // アプリケーションのエラーメッセージ
                // 追加の情報がある場合にメッセージに
                if (!String.IsNullOrEmpty(liberrormessage))
                {
                    // liberrorcode is printed in hex in the same way, e.g. 4096 shows as 1000; an
                    // empty or null message suppresses this line even when the code is nonzero.
                    builder.AppendFormat("{0}({1})", liberrormessage, liberrorcode.ToString("X"));
                    builder.AppendLine();
                }
            }

            // An empty string is never returned, because the header is always appended unless the
            // caution branch returned earlier.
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
            // The lookup never throws to the caller: an unknown code is logged and falls back to
            // resource id 0.
            string errroMessage = string.Empty;

            int messageCode = 0;

            try
            {
                // Hashtable keys compare by type and value, so an int or uint boxed with the same
                // number as an enum key does not match; a missing key yields null, and unboxing
                // null to int throws, which leads into the catch below. The stored value must box
                // as int, which an int-based enum such as GUIResourceLib.Message can only satisfy
                // if it unboxes to int.
                messageCode = (int)_R5TransferErrorMessage[r5errorcode];
            }
            catch (Exception ex)
            {

                // r5errorcode.ToString() throws if r5errorcode is null, which would escape from
                // the catch; the caller only reaches this with non-null codes.
                Logger.GetFileLogger(ComponentType.Transfer).Error(ToString(), MethodBase.GetCurrentMethod().ToString(), "未定義のエラー:" + r5errorcode.ToString(), ex);

            }

            // messageCode stays 0 after a failed lookup, so the glossary entry for id 0 is shown
            // for every unmapped code.
            errroMessage = GUIResourceLib.Glossary.GetString(messageCode);
            return errroMessage;
        }

        /// <summary>
        /// Keys come from three enum types (transfer, FTP result, mail result), and Hashtable keys
        /// of different enum types never collide even when their numeric values are equal. Add
        /// throws ArgumentException on a duplicate key, so each enum member may appear only once,
        /// or the constructor fails. Many distinct codes share one message on purpose, so the
        /// mapping is many-to-one.
        /// </summary>
        private void InitTable()
        {
            _R5TransferErrorMessage = new Hashtable();
            _R5TransferErrorMessage.Add(EnumSOLLATRATransfer.ETraOptionmanagerAccessError, GUIResourceLib.Message.OptionManagerFailureMessage);          //OptionManager処理に失敗
            _R5TransferErrorMessage.Add(EnumSOLLATRATransfer.ETraTemporaryFolderAccessError, GUIResourceLib.Message.TemporaryFolderFailureMessage);      //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(EnumSOLLATRATransfer.ETraExceptionError, GUIResourceLib.Message.TemporaryFolderFailureMessage);      //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(EnumSOLLATRATransfer.ETraUserCansel, GUIResourceLib.Message.EnumCancelMessage);                         //キャンセルした
            _R5TransferErrorMessage.Add(EnumSOLLATRATransfer.ETraRoutingAccessError, GUIResourceLib.Message.OptionManagerFailureMessage);        //ルーティングに失敗
            _R5TransferErrorMessage.Add(EnumSOLLATRATransfer.ETraAnalyzeFileFormatError, GUIResourceLib.Message.TemporaryFolderFailureMessage);  //ファイルフォーマット解析失敗
            _R5TransferErrorMessage.Add(EnumSOLLATRATransfer.ETraAttachOverSizeError, GUIResourceLib.Message.MessageTooBig);  //送信ファイルの制限サイズ オーバー
            // This entry must stay, because the early return in GetR5TransferErrorText shows only
            // this message for the caution code.
            _R5TransferErrorMessage.Add(EnumSOLLATRATransfer.ETraFailedXMLCaution, GUIResourceLib.Message.R5TransferFailedXMLCaution);  //240　通常は登録内容に不備が有るが指定したフォルダの直下に配置する場合がある
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EFTPBufferAllocFailedError, GUIResourceLib.Message.TemporaryFolderFailureMessage);//特定のエラー以外はまとめて作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EFTPIpAddressSolve, GUIResourceLib.Message.IpAddressSolve);                           //IPアドレスの解決に失敗した
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EFTPGetFileSizeError, GUIResourceLib.Message.GetFileSizeFailureMessage);               //ファイルサイズ取得に失敗
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EFTPParameterError, GUIResourceLib.Message.TemporaryFolderFailureMessage);           //パラメータ異常
            // Numeric values are boxed as int, the same type the lookup unboxes to, so they stay
            // compatible with the enum-valued entries only if GUIResourceLib.Message is int-based.
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EMFTPGetDataFileSizeError, 3386);
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EDRemoteFileNameError, 3386);
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EDRemoteAccessError, 3386);
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EDlocalFileNameError, 3387);
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EDlocalFileLocateError, 3387);
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EUSendProgramInternalError, GUIResourceLib.Message.TemporaryFolderFailureMessage);    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EDGetDataFileCountError, 3386);
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EDCreateDatabaseAccessError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(FTP.EnumRALROVELResult.EDSearchDatabaseAccessError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗


            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EInfoFileMerge, GUIResourceLib.Message.TemporaryFolderFailureMessage);               //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EToFoldMake, GUIResourceLib.Message.TemporaryFolderFailureMessage);                  //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EGzipEncode, GUIResourceLib.Message.TemporaryFolderFailureMessage);                  //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EFileCut, GUIResourceLib.Message.TemporaryFolderFailureMessage);                     //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EMessageMake, GUIResourceLib.Message.TemporaryFolderFailureMessage);                  //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EFileMerge, GUIResourceLib.Message.TemporaryFolderFailureMessage);                    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EPackMake, GUIResourceLib.Message.TemporaryFolderFailureMessage);                    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EPasswordEnc, GUIResourceLib.Message.IpAddressSolve);                               //IPアドレスの解決に失敗した
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EPasswordEncMemory, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EPackParse, GUIResourceLib.Message.TemporaryFolderFailureMessage);                   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ECarryUse, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ESendAndParse, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EParseCut, GUIResourceLib.Message.TemporaryFolderFailureMessage);                     //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EClearFile, GUIResourceLib.Message.TemporaryFolderFailureMessage);                    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ECollectMake, GUIResourceLib.Message.TemporaryFolderFailureMessage);                  //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ECollectMove, GUIResourceLib.Message.TemporaryFolderFailureMessage);                  //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ECollectMerge, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EGzipDecode, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ECollectMov, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EPackMod, GUIResourceLib.Message.TemporaryFolderFailureMessage);                      //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EPackMov, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ECompFileDel, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EPasswordDec, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ERecordParse, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EInfoZeroFile, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EMessageParse, GUIResourceLib.Message.TemporaryFolderFailureMessage);                 //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EMessageCut, GUIResourceLib.Message.TemporaryFolderFailureMessage);                   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EAttachMove, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EAttachMerge, GUIResourceLib.Message.TemporaryFolderFailureMessage);                  //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EGzipDecodeFile, GUIResourceLib.Message.TemporaryFolderFailureMessage);               //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EParseOpen, GUIResourceLib.Message.TemporaryFolderFailureMessage);                    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EParseMake, GUIResourceLib.Message.TemporaryFolderFailureMessage);                    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EAttachInfoFile, GUIResourceLib.Message.TemporaryFolderFailureMessage);               //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EInfoFileUse, GUIResourceLib.Message.TemporaryFolderFailureMessage);                  //作業用フォルダアクセス失敗

            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EPackMake2, GUIResourceLib.Message.TemporaryFolderFailureMessage);                    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EPackMove, GUIResourceLib.Message.GetFileSizeFailureMessage);                        //ファイルサイズ取得に失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EMessageCenterDelete, GUIResourceLib.Message.IpAddressSolve);                        //IPアドレスの解決に失敗した
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EParseDelete, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EPropertyNull, GUIResourceLib.Message.TemporaryFolderFailureMessage);                 //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EPropertyNum, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EPropertyPath, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EPropertyOpen, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EAttachMake, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EArrivalMove, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EParseMove, GUIResourceLib.Message.TemporaryFolderFailureMessage);                    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EArrivalPack, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EArrivalMerge, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EArrivalMov, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EParseDel, GUIResourceLib.Message.TemporaryFolderFailureMessage);                     //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EArrivalPack2, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EArrivalMov2, GUIResourceLib.Message.IpAddressSolve);                                //IPアドレスの解決に失敗した
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EArrivalSend, GUIResourceLib.Message.GetFileSizeFailureMessage);                     //ファイルサイズ取得に失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EFileMove, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EMaiToVolAreaParam, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EMaiToVolAreaBufSize, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EMaiToVolAreaAllocation, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EMaiToVolAreaPackCreate, GUIResourceLib.Message.TemporaryFolderFailureMessage);      //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EMaiForVolAreaParam, GUIResourceLib.Message.IpAddressSolve);                         //IPアドレスの解決に失敗した
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EMaiForVolAreaBufSize, GUIResourceLib.Message.GetFileSizeFailureMessage);            //ファイルサイズ取得に失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EMaiForVolAreaAllocation, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EMaiForInfoDec, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EMaiForArrCreate, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EMaiForArrUncomp, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EFileName, 3389);

            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EMemory, GUIResourceLib.Message.TemporaryFolderFailureMessage);                      //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EFileOpen, GUIResourceLib.Message.TemporaryFolderFailureMessage);                    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EOutFolderClear, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EArrivalFileOpen, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EArrivalFmtRead, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EArrivalFmtCreate, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EArrivalFolderCreate, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EOutFolderClear2, GUIResourceLib.Message.TemporaryFolderFailureMessage);            //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ERecipientInput, GUIResourceLib.Message.TemporaryFolderFailureMessage);             //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EArrivalPackClose, GUIResourceLib.Message.TemporaryFolderFailureMessage);           //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EArrivalInfoDec, GUIResourceLib.Message.TemporaryFolderFailureMessage);             //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EArrivalArrCreate, GUIResourceLib.Message.TemporaryFolderFailureMessage);           //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EArrivalArrUncomp, GUIResourceLib.Message.TemporaryFolderFailureMessage);           //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EArrivalClear, GUIResourceLib.Message.IpAddressSolve);                              //IPアドレスの解決に失敗した
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.SPasswordOut, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ESMappingPackClose, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ESMappingArc, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ESMappingArcUnnecessary, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ESMappingPackOpen, GUIResourceLib.Message.TemporaryFolderFailureMessage);         //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ESComposingPackOpen, GUIResourceLib.Message.TemporaryFolderFailureMessage);       //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ESComposingArcUnnecessary, GUIResourceLib.Message.TemporaryFolderFailureMessage); //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ESComposingArcCreate, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ESDecompositionPackOpen, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ESDecompositionLoad, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ESDecompositionMake, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ESDecompositionMerge, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ESDecompositionMov, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.SDeleteCompositionFile, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.SExInfoCompositionFile, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.SExInfoArcCreate, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.SExInfoArcUnnecessary, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.SExInfoNonzipUnnecessary, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.SExInfoArcDecoding, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.SExInfoArcAbnormal, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.InfoFileMergeError, GUIResourceLib.Message.TemporaryFolderFailureMessage); //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ToFoldMakeError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.AttachFileNumberError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.MailAccessError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.FileNameError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.FilenumberError, 3389);

            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.MemoryError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.FileCreateError, GUIResourceLib.Message.GetFileSizeFailureMessage);  //ファイルサイズ取得に失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.SendTimeError, GUIResourceLib.Message.TemporaryFolderFailureMessage);    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.SendSizeSmallError, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.FileOpenError, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.WriteSizeSmallError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.MappingError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ParseFileNullError, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.PropertyNullError, GUIResourceLib.Message.TemporaryFolderFailureMessage);    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ExecuteModuleCountError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.DuplicateExecuteModuleError, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.FileNameExecuteError, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.PropertyOpenError, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.AttachFileMakeError, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ReceiptCreateError, 3388);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.FileNameCreateError, 3335);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EnterFilePasswordError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.PackFileParseError, GUIResourceLib.Message.TemporaryFolderFailureMessage);    //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.FileCreateOpenError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.FileDeleteError, GUIResourceLib.Message.TemporaryFolderFailureMessage);  //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EnterReceiptPasswordError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ParseFileNameError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ParseFileDeleteError, GUIResourceLib.Message.TemporaryFolderFailureMessage); //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.AttachFileNameError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.AttachMoveError, GUIResourceLib.Message.TemporaryFolderFailureMessage);   //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.MailBodyNameError, GUIResourceLib.Message.TemporaryFolderFailureMessage); //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.PropertyFileError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.FileNameMoveError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.FileMoveError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.PackFileMakeError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.PackFileMoveError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ExistArrivalError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ArrivalDeleteError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.MailArrivalError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.DateToReceiptError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.PasswordError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ArrivalDateMoveError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.PropertyFormatError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.MailArrivalMoveError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ArrivalDateAttachError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.FileNameInsertError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ParseCreateError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ArrivalFileMoveError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.PackFileCreateError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.ArrivalFileMergeError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.PassToArchiveError, 3389);
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.CharCodeToArchiveError, 3389);

            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EInfoFileLDMerge, GUIResourceLib.Message.TemporaryFolderFailureMessage);  //作業用フォルダアクセス失敗
            _R5TransferErrorMessage.Add(Mail.EnumSOLLATRAMailResult.EInfoFileLDParse, GUIResourceLib.Message.TemporaryFolderFailureMessage);  //作業用フォルダアクセス失敗

        }

        #endregion
        #region Properties

        /// <summary>
        /// 送受信
        /// </summary>
        internal eSendRecv SendRecv
        {
            get { return _SendRecv; }
            set { _SendRecv = value; }
        }

        /// <summary>
        /// 自立・手動
        /// </summary>
        internal eAutoManual AutoManual
        {
            get { return _AutoManual; }
            set { _AutoManual = value; }
        }

        /// <summary>
        /// Every option except NoUse is treated as automatic mode.
        /// </summary>
        internal SendReceiveOption AutoManual_SendReceiveOption
        {
            set { _AutoManual = (value != SendReceiveOption.NoUse ? eAutoManual.auto : eAutoManual.manu); }
        }

        /// <summary>
        /// true selects automatic mode, false manual; both write-only setters overwrite the same
        /// field as AutoManual, so the last one set wins.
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
            // Write-only; a null name leaves a blank gap in the header because AppendFormat prints
            // null as empty.
            set { _ProfileName = value; }
        }

        /// <summary>
        /// 通信のエラー判定
        /// </summary>
        internal bool IsErrorOccured
        {
            // Neither this flag nor MailFtp nor r5errorcode is read when the text is built; the
            // error code passed to GetR5TransferErrorText is used instead.
            get { return _isErrorOccured; }
            set { _isErrorOccured = value; }
        }

        /// <summary>
        /// メールもしくはFTPの判断
        /// </summary>
        internal eMailFtp MailFtp
        {
            get { return _MailFtp; }
            set { _MailFtp = value; }
        }

        // R5Transferのエラーコードのゲッタ、セッタ
        internal uint r5errorcode
        {
            get { return _r5errorcode; }
            set { _r5errorcode = value; }

        }

        #endregion

        internal enum eSendRecv
        {
            send,
            recv
        }
        internal enum eAutoManual
        {
            auto,
            manu
        }

        internal enum eMailFtp
        {
            mail,
            ftp,
        }
    }
}
