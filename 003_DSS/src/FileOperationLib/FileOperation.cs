/*
 * A single shared FileOperation object sits in front of FileOperationProcessor. The static
 * Initialize creates that object and initialises DssHeaderControl, including its VPN variant in
 * VPN mode. For a Standalone system only, Initialize also builds the processor that most public
 * methods forward to, often stamping the request with DateTime.Now. Some methods check first for
 * null arguments, a missing instance or processor, or the folder type, as RemoveFolder and
 * RefreshFolder do. For each public event, an internal IsEnable/Invoke/Mediator trio moves the
 * notification onto the thread that built a hidden Control and raises it there. Terminate stops
 * the processor, disposes that Control and finalises the header library, but leaves the instance
 * set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;                         // DragDropEffects
using DSS.DictationLib;                             // DictationReference
using DSS.DeviceOperation;
using DSS.DssFormat;                                // DssHeader
using DSS.FolderLib;                                // FolderReference
using DSS.TransferOperationLib;
using DSS.WorkflowLib;
using DSS.FileOperationLib.CommandParams;
using DSS.FileOperationLib.Log;

namespace DSS.FileOperationLib
{
    using AudioFormat = OptionManagement.AudioFormat;

    /// <summary>
    /// ファイル操作コントロールクラス
    /// </summary>
    public class FileOperation
    {
        /// <summary>
        /// Source name passed first to every Logging call in this class, so entries written by
        /// these methods can be told apart in the log.
        /// </summary>
        private const string className = "FileOperation";

        /// <summary>起動オプション(DirectRecording/StartOption/WithoutMainWindow の値)</summary>
        public enum StartOptionType : uint
        {
            /// <summary>メインウィンドウを開いて起動</summary>
            Normal = 0,
            /// <summary>メインウィンドウなしで直接録音</summary>
            CliRec = 1
        }
        /// <summary>
        /// The processor that does the real work for the forwarding methods. It is assigned only
        /// inside Initialize on the Standalone path, so it stays null for any other system type.
        /// </summary>
        private FileOperationProcessor myProcessor;                       // プロセッサクラス
        /// <summary>
        /// The single shared instance. Only Initialize writes it, and it does so before the
        /// processor is built. Nothing in this class clears it, so after Terminate it still points
        /// at the old object. Static helpers such as IsDeviceFolder and GetDictationFromPath choose
        /// their path by whether it is null.
        /// </summary>
        private static FileOperation myInstance = null;                     // インスタンス保持

        /// <summary>非同期通知用オブジェクト</summary>
        private readonly System.Windows.Forms.Control invokeControl;

        /// <summary>Deviceマネージャフォルダ用フォルダリファレンス取得(Getのみ)</summary>
        private static readonly FolderReference folderReference = new FolderReference(FolderType.DeviceManager);

        /// <summary>インスタンス取得メソッド</summary>
        public static FileOperation Instance
        {
            // Null until Initialize has run. Every member that goes through Processor depends on
            // this being set.
            get
            {
                return myInstance;
            }
        }

        /// <summary>プロセッサクラス参照プロパティ</summary>
        internal FileOperationProcessor Processor
        {
            get
            {
                // Reads the processor of the shared instance, not this object's own field. Reading
                // it before Initialize has set Instance dereferences null. After a non-Standalone
                // Initialize it returns null.
                return FileOperation.Instance.myProcessor;
            }
        }

        #region 非同期通知用プロパティ
        /// <summary>非同期通知用オブジェクト取得</summary>
        protected System.Windows.Forms.Control InvokeControl { get { return invokeControl; } }

        #endregion

        /// <summary>Deviceマネージャフォルダ用フォルダリファレンス取得(Getのみ)</summary>
        public static FolderReference DeviceManagerFolder { get { return folderReference; } }

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private FileOperation()
        {
            // The hidden Control is the marshalling target for every Invoke method in the
            // notification region. It is created in the constructor, and so on the thread that
            // calls Initialize.
            this.invokeControl = new Control();
            // CreateControl makes the window handle exist now. Control.Invoke needs that handle
            // and runs delegates on the thread that created it, so notifications end up on
            // whichever thread ran Initialize.
            this.InvokeControl.CreateControl();
        }

        #endregion

        #region ディクテーションファイル操作

        /// <summary>
        /// ディクテーションを削除する
        /// </summary>
        /// <param name="parentFolder">親フォルダ</param>
        /// <param name="dictationList">対象ディクテーション</param>
        /// <param name="keyStatus">削除可能状態を持っているかのフラグ</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>実行結果</returns>
        public ResultCode DeleteDictation(FolderReference parentFolder,
                                          List<DictationReference> dictationList,
                                          bool keyStatus, out CommandSpecification commandSpec)
        {
            // Forwards to the shared DeleteItems routine with DateTime.Now taken at the moment of
            // this call. keyStatus and commandSpec pass through unchanged.
            return this.Processor.DeleteItems(parentFolder, dictationList, keyStatus, DateTime.Now, out commandSpec);
        }
        #endregion

        #region ドキュメントファイル操作
        /// <summary>
        /// ドキュメントを削除する
        /// </summary>
        /// <param name="parentFolder">親フォルダ</param>
        /// <param name="documentionList">対象ドキュメント</param>
        /// <param name="keyStatus">削除可能状態を持っているかのフラグ</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>実行結果</returns>
        public ResultCode DeleteDocument(FolderReference parentFolder,
                                          List<DocumentReference> documentionList,
                                          bool keyStatus, out CommandSpecification commandSpec)
        {
            // Calls the same DeleteItems routine as DeleteDictation but with a
            // List<DocumentReference>, so both item kinds go down one processor path with the time
            // of this call.
            return this.Processor.DeleteItems(parentFolder, documentionList, keyStatus, DateTime.Now, out commandSpec);
        }
        #endregion

        #region フォルダ操作

        /// <summary>
        /// フォルダを削除する
        /// </summary>
        /// <param name="targetFolder">対象フォルダ</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>実行結果</returns>
        public ResultCode DeleteFolder(FolderReference targetFolder, out CommandSpecification commandSpec)
        {
            // The processor's flag is fixed to false. RemoveFolder further down reaches this same
            // DeleteFolder routine for sub folders.
            return this.Processor.DeleteFolder(targetFolder, false, out commandSpec);
        }

        /// <summary>
        /// フォルダを追加する
        /// </summary>
        /// <param name="parentFolder">親フォルダ</param>
        /// <param name="folderPath">追加するフォルダのパス</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>実行結果</returns>
        public ResultCode AddFolder(FolderReference parentFolder, string folderPath, out CommandSpecification commandSpec)
        {
            // Forwards the parent folder and the path with the boolean argument fixed to false, as
            // the other folder wrappers in this region do.
            return this.Processor.AddFolder(parentFolder, folderPath, false, out commandSpec);
        }

        /// <summary>
        /// フォルダ名を変更する
        /// </summary>
        /// <param name="targetFolder">対象フォルダ</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>実行結果</returns>
        public ResultCode RenameFolder(FolderReference targetFolder, out CommandSpecification commandSpec)
        {
            // Only the target folder and a fixed false flag are passed on. No new name travels
            // through this wrapper.
            return this.Processor.RenameFolder(targetFolder, false, out commandSpec);
        }

        public ResultCode ChangeFolderPath(FolderReference targetFolder, bool shiftFiles, out CommandSpecification commandSpec)
        {
            // Uses the processor's WithProgress variant of the path change. shiftFiles is
            // forwarded exactly as given.
            return this.Processor.ChangeFolderPathWithProgress(targetFolder, shiftFiles, out commandSpec);
        }

        public void MoveFileOnPathChange(bool isMove)
        {
            // Hands the caller's move decision straight to the processor. Nothing is returned, so
            // this wrapper cannot report a failure.
            this.Processor.MoveFileOnPathChange(isMove);
        }

        /// <summary>
        /// フォルダ登録解除
        /// </summary>
        /// <param name="targetFolder">削除対象フォルダ</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>実行結果</returns>
        public ResultCode RemoveFolder(FolderReference targetFolder, out CommandSpecification commandSpec)
        {
            // commandSpec is cleared first, so the null-argument path and the unknown-type path
            // both hand back null.
            commandSpec = null;
            ResultCode result;

            // A null folder is logged and rejected here, before its FolderType is read below.
            if (targetFolder == null)
            {
                // 引数エラー
                Logging.Error(FileOperation.className, "RemoveFolder", ResultCode.InvalidArgument.ToString());
                return FileOperationLib.ResultCode.InvalidArgument;
            }

            // The choice depends on the folder type. A CustomFolder is only unregistered through
            // the processor's RemoveFolder, while a SubFolder is actually deleted through
            // DeleteFolder. Any other type falls through to InvalidOperation without calling the
            // processor at all.
            if (targetFolder.FolderType == FolderType.CustomFolder)
            {
                // カスタムフォルダの場合
                result = this.Processor.RemoveFolder(targetFolder, false, out commandSpec);
            }
            else if (targetFolder.FolderType == FolderType.SubFolder)
            {
                //サブフォルダの場合
                result = this.Processor.DeleteFolder(targetFolder, false, out commandSpec);
            }
            else
            {
                // カスタムフォルダでもサブフォルダでもない場合
                // ----> 普通こんな場合はない
                result = FileOperationLib.ResultCode.InvalidOperation;
            }
            return result;

        }

        /// <summary>
        /// フォルダ新規作成
        /// </summary>
        /// <param name="parentFolder">親フォルダ</param>
        /// <param name="folderName">フォルダ名(Null=確認をユーザに促す)</param>
        /// <param name="folderPath">作成パス</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>実行結果</returns>
        public ResultCode NewFolder(FolderReference parentFolder, string folderName, string folderPath, out CommandSpecification commandSpec)
        {
            // folderName may be null. It goes to the processor unchanged, together with folderPath
            // and the fixed false flag used by the other folder wrappers.
            return this.Processor.NewFolder(parentFolder, folderName, folderPath, false, out commandSpec);
        }
        /// <summary>
        /// オプションからサブフォルダ処理
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public ResultCode SubFolderCommandFromOption(SubFolderCommandRequest request)
        {
            // The request object carries every input. The result code comes straight from the
            // processor.
            return this.Processor.SubFolderCommandFromOption(request);
        }

        ///<summary>
        /// オプションからサブフォルダ処理
        /// フォルダ郡の操作とCabinetのオプションの操作のみ存在するプロセッサ用
        ///</summary>
        ///<returns>実行結果</returns>
        public ResultCode ApplyOptionSetting()
        {
            // Takes no arguments. The processor works from its own state, and this wrapper adds no
            // checks of its own.
            return this.Processor.ApplyOptionSetting();
        }
        #endregion

        #region インポート／エクスポート

        /// <summary>
        /// ディクテーションファイルをインポートする
        /// </summary>
        /// <param name="srcFileList">インポートするパスを指定</param>
        /// <param name="destFolder">インポート先のフォルダ</param>
        /// <param name="deleteOption">インポート元を削除するかどうか</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>実行結果</returns>
        public ResultCode ImportFile(List<string> srcFileList, FolderReference destFolder, bool deleteOption, out CommandSpecification commandSpec)
        {
            // The argument order changes here. The destination folder goes first, then the source
            // path list, then deleteOption and the time of this call.
            return this.Processor.ImportItems(destFolder, srcFileList, deleteOption, DateTime.Now, out commandSpec);
        }

        /// <summary>
        /// ディクテーションファイルをエクスポートする
        /// </summary>
        /// <param name="srcFolder">エクスポート元のフォルダリファレンス</param>
        /// <param name="destFolderPath">エクスポート先フォルダのディレクトリパス</param>
        /// <param name="srcDictationList">エクスポート元のディクテーションファイル</param>
        /// <param name="isDelete">削除するかどうか</param>
        /// <param name="deleteOption">削除オプション</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>実行結果</returns>
        public ResultCode ExportFile(FolderReference srcFolder, List<DictationReference> srcDictationList, string destFolderPath, bool isDelete, DeleteKinds deleteOption, out CommandSpecification commandSpec)
        {
            // Dictation export fills the dictation-list slot and passes null for the document
            // list. isDelete and deleteOption decide what the processor does with the sources
            // afterwards.
            return this.Processor.ExportItems(AsyncCommand.ExportDictationFile, srcFolder, srcDictationList, null, destFolderPath, isDelete, deleteOption, DateTime.Now, out commandSpec);
        }

        /// <summary>
        /// ドキュメントファイルをエクスポートする
        /// </summary>
        /// <param name="srcFolder">エクスポート元のフォルダリファレンス</param>
        /// <param name="destFolderPath">エクスポート先フォルダのディレクトリパス</param>
        /// <param name="srcDocumentList">エクスポート元のドキュメントファイル</param>
        /// <param name="isDelete">削除するかどうか</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns></returns>
        public ResultCode ExportFile(FolderReference srcFolder, List<DocumentReference> srcDocumentList, string destFolderPath, bool isDelete, out CommandSpecification commandSpec)
        {
            // Document export passes null in the dictation slot and the documents in the next
            // slot. The deletion kind is fixed to Deletecompletely because this overload takes no
            // DeleteKinds.
            return this.Processor.ExportItems(AsyncCommand.ExportDictationFile, srcFolder, null, srcDocumentList, destFolderPath, isDelete, DeleteKinds.Deletecompletely, DateTime.Now, out commandSpec);
        }
        #endregion

        #region アソシエイト操作

        /// <summary>
        /// 文書ファイルの関連付け
        /// </summary>
        /// <param name="documentFile">ドキュメントファイルパス</param>
        /// <param name="dictationFolder">ディクテーションフォルダ</param>
        /// <param name="dictation">ディクテーション</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns></returns>
        public ResultCode AssociateDocument(string documentFile, FolderReference dictationFolder, DictationReference dictation, out CommandSpecification commandSpec)
        {
            // Links the document file path to the dictation inside its folder. The fixed false
            // flag is forwarded as in the folder wrappers.
            return this.Processor.AssociateDocument(documentFile, dictationFolder, dictation, false, out commandSpec);
        }


        /// <summary>
        /// 文書ファイルの関連付けの解除
        /// </summary>
        /// <param name="parentFolder">ディクテーションフォルダ</param>
        /// <param name="dictation">ディクテーション</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns></returns>
        public ResultCode RemoveAssociateDocument(FolderReference parentFolder, DictationReference dictation, out CommandSpecification commandSpec)
        {
            // Unlike AssociateDocument, no flag is added. Only the folder, the dictation and the
            // out result go to the processor.
            return this.Processor.RemoveAssociateDocument(parentFolder, dictation, out commandSpec);
        }

        /// <summary>
        /// 文書ファイルを開く
        /// </summary>
        /// <param name="parentFolder">ディクテーションフォルダ</param>
        /// <param name="dictation">ディクテーション</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>実行結果</returns>
        public ResultCode OpenDocument(FolderReference parentFolder, DictationReference dictation, out CommandSpecification commandSpec)
        {
            // This is the dictation overload. The document overload below shares the name, and the
            // compiler picks between them by the static type of the second argument.
            return this.Processor.OpenDocument(parentFolder, dictation, out commandSpec);
        }

        /// <summary>
        /// Open Document File with Dictation
        /// </summary>
        /// <param name="parentFolder">DictationFolder</param>
        /// <param name="document">Dictation</param>
        /// <param name="commandSpec">Result Status</param>
        /// <returns>Opret Result</returns>
        public ResultCode OpenDocument(FolderReference parentFolder, DocumentReference document, out CommandSpecification commandSpec)
        {
            // Both OpenDocument overloads return the processor's ResultCode unchanged and add no
            // checks of their own.
            return this.Processor.OpenDocument(parentFolder, document, out commandSpec);
        }
        #endregion

        #region タスク処理

        /// <summary>
        /// 文書化開始
        /// </summary>
        /// <param name="targetDictation">対象ディクテーション(->子にコピー先ディクテーションが代入される）</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>実行結果</returns>
        public ResultCode StartTranscription(DictationReference targetDictation, out CommandSpecification commandSpec, ref string docPassword)
        {
            // docPassword is passed by reference, so the processor may replace the caller's
            // string. The four-argument overload below also takes the update flag explicitly.
            return this.Processor.StartTranscription(targetDictation, out commandSpec, ref docPassword);
        }

        /// <summary>
        /// 文書化開始
        /// </summary>
        /// <param name="targetDictation">対象ディクテーション(->子にコピー先ディクテーションが代入される）</param>
        /// <param name="commandSpec">結果情報</param>
        /// <param name="docPassword">　コピー関数</param>
        /// <param name="update">文書化ステータスDBを更新するかどうかのフラグ</param>
        /// <returns>処理結果</returns>
        public ResultCode StartTranscription(DictationReference targetDictation, out CommandSpecification commandSpec, ref string docPassword, bool update)
        {
            // update is forwarded as given. Otherwise the call is the same as the three-argument
            // StartTranscription.
            return this.Processor.StartTranscription(targetDictation, out commandSpec, ref docPassword, update);
        }

        /// <summary>
        /// 文書化終了
        /// </summary>
        /// <param name="targetDictation">対象ディクテーション</param>
        /// <param name="status">完了ステータス</param>
        /// <param name="dictationPassword">ディクテーションの暗号化パスワード</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>実行結果</returns>
        public ResultCode EndTranscription(DictationReference targetDictation, DictationStatus status, string dictationPassword, out CommandSpecification commandSpec)
        {
            // The status to finish with and the password go to the processor together, in one
            // call.
            return this.Processor.EndTranscription(targetDictation, status, dictationPassword, out commandSpec);
        }

        /// <summary>
        /// ファイルの貼り付け
        /// </summary>
        /// <param name="targetFolder">フォルダリファレンス</param>
        /// <param name="srcFileList">貼り付ける対象のファイルパス</param>
        /// <param name="effect">貼り付けの挙動</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns></returns>
        public ResultCode PasteFile(FolderReference targetFolder, List<string> srcFileList, CopyEffect effect, out CommandSpecification commandSpec)
        {
            //srcFile, targetFolder が参照渡しの場合関数内でshallowコピーしないと参照されたものが処理後に書き換わる
            return this.Processor.CopyItems(AsyncCommand.PasteFile, targetFolder, srcFileList, effect, DateTime.Now, out commandSpec);
        }

        /// <summary>
        /// ドラッグ＆ドロップ
        /// </summary>
        /// <param name="destFolder">ドロップ先のフォルダ</param>
        /// <param name="srcFileList">ドロップするファイル</param>
        /// <param name="effect">エフェクト</param>
        /// <returns>実行結果</returns>
        public ResultCode FileDrop(FolderReference destFolder, List<string> srcFileList, CopyEffect effect, out CommandSpecification commandSpec)
        {
            // Paste and drop share CopyItems and differ only in the AsyncCommand value passed as
            // the first argument. Both stamp the request with the time of the call.
            return this.Processor.CopyItems(AsyncCommand.FileDrop, destFolder, srcFileList, effect, DateTime.Now, out commandSpec);
        }

        /// <summary>
        /// デバイス転送
        /// </summary>
        /// <param name="srcFolder">転送元フォルダのリファレンス</param>
        /// <param name="dictationList">転送元のディクテーションファイル</param>
        /// <param name="destFolder">転送先のフォルダリファレンス</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>実行結果</returns>
        public ResultCode UploadToDevice(FolderReference srcFolder, List<DictationReference> dictationList, FolderReference destFolder, out CommandSpecification commandSpec)
        {
            // Upload passes null for the document list and EFFECT_NONE, so only the given
            // dictations are sent toward destFolder.
            return this.Processor.UploadItems(srcFolder, dictationList, null, destFolder, CopyEffect.EFFECT_NONE, DateTime.Now, out commandSpec);
        }

        /// <summary>
        /// デバイスから転送
        /// </summary>
        /// <param name="srcFolderList">転送元フォルダのリファレンス</param>
        /// <param name="destFolderList">転送先のフォルダリファレンス</param>
        /// <returns>実行結果</returns>
        public ResultCode DownloadFromDevice(List<FolderReference> srcFolderList, List<FolderReference> destFolderList, out CommandSpecification commandSpec)
        {
            // Whole-folder download passes a null dictation filter and EFFECT_NONE. The two
            // boolean arguments are fixed at false and true, the same values
            // DownloadFilesFromDevice uses.
            return this.Processor.DownloadItems(AsyncCommand.DownloadFromDevice, srcFolderList, destFolderList, null, CopyEffect.EFFECT_NONE, false, true, DateTime.Now, out commandSpec);
        }

        /// <summary>
        /// デバイス転送
        /// </summary>
        /// <param name="srcFolder">転送元フォルダのリファレンス</param>
        /// <param name="dictationList">転送対象ディクテーション情報</param>
        /// <param name="destFolder">転送先のフォルダリファレンス</param>
        /// <returns>実行結果</returns>
        public ResultCode DownloadFilesFromDevice(FolderReference srcFolder, List<DictationReference> dictationList, FolderReference destFolder, out CommandSpecification commandSpec)
        {
            // Single folders are wrapped into one-element lists for DownloadItems. A null folder
            // stays a null list rather than becoming a list that holds null.
            List<FolderReference> srcFolderList = null;
            List<FolderReference> destFolderList = null;
            if (srcFolder != null)
            {
                srcFolderList = new List<FolderReference>();
                srcFolderList.Add(srcFolder);
            }
            if (destFolder != null)
            {
                destFolderList = new List<FolderReference>();
                destFolderList.Add(destFolder);
            }

            // Differs from DownloadFromDevice only in the AsyncCommand value and in passing the
            // chosen dictations. For example, one source folder and two dictations become a
            // one-element folder list plus that two-item list.
            return this.Processor.DownloadItems(AsyncCommand.DownloadFilesFromDevice, srcFolderList, destFolderList, dictationList, CopyEffect.EFFECT_NONE, false, true, DateTime.Now, out commandSpec);
        }
        #endregion

        #region 編集操作

        /// <summary>
        /// ディクテーション情報編集
        /// </summary>
        /// <param name="targetDictation">対象ディクテーション</param>
        /// <param name="commandSpec">結果情報</param>
        /// <param name="calledFromChangeStatus">ステータス変更コマンドから呼ばれた場合true、それ以外はfalse</param>
        /// <returns>実行結果</returns>
        public ResultCode EditDictation(DictationReference targetDictation, out CommandSpecification commandSpec, bool calledFromChangeStatus)
        {
            // The three-argument form fixes calledFromEditJobData to false. Use the four-argument
            // overload when the edit is made from job data editing.
            return this.Processor.EditDictation(targetDictation, out commandSpec, calledFromChangeStatus, false);
        }

        public ResultCode EditDictation(DictationReference targetDictation, out CommandSpecification commandSpec, bool calledFromChangeStatus, bool calledFromEditJobData)
        {
            // Both flags are forwarded unchanged to the processor.
            return this.Processor.EditDictation(targetDictation, out commandSpec, calledFromChangeStatus, calledFromEditJobData);
        }


        /// <summary>
        /// ドキュメント情報編集
        /// </summary>
        /// <param name="targetDocument">対象ドキュメント</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>実行結果</returns>
        public ResultCode EditDocument(DocumentReference targetDocument, out CommandSpecification commandSpec)
        {
            // Document editing takes no caller flags, so this call needs only the reference and
            // the out result.
            return this.Processor.EditDocument(targetDocument, out commandSpec);
        }
        /// <summary>
        /// ファイル名の編集
        /// </summary>
        /// <param name="targetDictation">ディクテーション</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>実行結果</returns>
        public ResultCode ChangeFileName(DictationReference targetDictation, out CommandSpecification commandSpec)
        {
            // Both ChangeFileName overloads end in the processor's ChangeFileName, chosen by the
            // reference type passed in.
            return this.Processor.ChangeFileName(targetDictation, out commandSpec);
        }

        /// <summary>
        /// ファイル名の編集
        /// </summary>
        /// <param name="targetDocument">Document</param>
        /// <param name="commandSpec">Result info</param>
        /// <returns>成功したかどうか</returns>
        public ResultCode ChangeFileName(DocumentReference targetDocument, out CommandSpecification commandSpec)
        {
            return this.Processor.ChangeFileName(targetDocument, out commandSpec);
        }

        /// <summary>
        /// 暗号化
        /// </summary>
        /// <param name="targetFolder">対象フォルダ</param>
        /// <param name="dictationList">ディクテーション</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>結果</returns>
        public ResultCode DoEncryptFile(FolderReference targetFolder, List<DictationReference> dictationList, out CommandSpecification commandSpec)
        {
            // Each encryption or decryption wrapper fills the list for its own item kind and
            // passes null for the other. Each uses its own AsyncCommand value and the time of the
            // call.
            return this.Processor.EncryptItems(AsyncCommand.DoEncryptDictationFile, targetFolder, dictationList, null, DateTime.Now, out commandSpec);
        }

        /// <summary>
        /// 暗号化
        /// </summary>
        /// <param name="targetFolder">対象フォルダ</param>
        /// <param name="documentList">ドキュメント</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>処理結果</returns>
        public ResultCode DoEncryptFile(FolderReference targetFolder, List<DocumentReference> documentList, out CommandSpecification commandSpec)
        {
            // Document encryption passes a null dictation list and the documents in the fourth
            // argument.
            return this.Processor.EncryptItems(AsyncCommand.DoEncryptDocumentFile, targetFolder, null, documentList, DateTime.Now, out commandSpec);
        }

        /// <summary>
        /// 復号
        /// </summary>
        /// <param name="targetFolder">対象フォルダ</param>
        /// <param name="dictationList">ディクテーション</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>処理結果</returns>
        public ResultCode DoDecryptFile(FolderReference targetFolder, List<DictationReference> dictationList, out CommandSpecification commandSpec)
        {
            // Decryption mirrors DoEncryptFile, but calls DecryptItems with the DoDecrypt command
            // values.
            return this.Processor.DecryptItems(AsyncCommand.DoDecryptDictationFile, targetFolder, dictationList, null, DateTime.Now, out commandSpec);
        }

        /// <summary>
        /// 復号
        /// </summary>
        /// <param name="targetFolder">対象フォルダ</param>
        /// <param name="documentList">ドキュメント</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>処理結果</returns>
        public ResultCode DoDecryptFile(FolderReference targetFolder, List<DocumentReference> documentList, out CommandSpecification commandSpec)
        {
            // Document decryption leaves the dictation slot null, matching the document encryption
            // overload.
            return this.Processor.DecryptItems(AsyncCommand.DoDecryptDocumentFile, targetFolder, null, documentList, DateTime.Now, out commandSpec);
        }

        /// <summary>
        /// ディクテーションＦを結合する
        /// </summary>
        /// <param name="dictationList">結合対象のディクテーションリスト</param>
        /// <param name="parentFolder">対象フォルダ</param>
        /// <returns></returns>
        public ResultCode JoinDictation(FolderReference parentFolder, List<DictationReference> dictationList,
            string fileName, AudioFormat audioFormat, out CommandSpecification commandSpec)
        {
            // fileName and audioFormat describe the joined output. The dictation list is handed on
            // exactly as the caller built it.
            return this.Processor.JoinItems(parentFolder, dictationList, fileName, audioFormat, DateTime.Now, out commandSpec);
        }

        /// <summary>
        /// ディクテーションを分割する
        /// </summary>
        /// <param name="targetDictation">分割対象のディクテーション</param>
        /// <param name="parentFolder">対象フォルダ</param>
        /// <param name="splitPosition">分割をする位置</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>処理結果</returns>
        public ResultCode SplitDictation(FolderReference parentFolder, DictationReference targetDictation,
            Queue<string> fileNames, int splitPosition, AudioFormat audioFormat, out CommandSpecification commandSpec)
        {
            // fileNames is passed as the caller's Queue. This wrapper does no range check on
            // splitPosition.
            return this.Processor.SplitItems(parentFolder, targetDictation, fileNames, splitPosition, audioFormat, DateTime.Now, out commandSpec);
        }

        /// <summary>
        /// ディクテーションファイルを復元する
        /// </summary>
        /// <param name="dictationList">ディクテーションリスト</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>実行結果</returns>
        public ResultCode Restore(FolderReference parentFolder, List<DictationReference> dictationList, out CommandSpecification commandSpec)
        {
            // Restores dictations. Documents go through RestoreForDocuments, which calls a
            // separate processor routine.
            return this.Processor.RestoreItems(parentFolder, dictationList, DateTime.Now, out commandSpec);
        }
        /// <summary>
        /// ドキュメントを復元する
        /// </summary>
        /// <param name="parentFolder">フォルダ</param>
        /// <param name="documentList">drcuments</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>実行結果</returns>
        public ResultCode RestoreForDocuments(FolderReference parentFolder, List<DocumentReference> documentList, out CommandSpecification commandSpec)
        {
            // The document counterpart of Restore. It takes the same folder and timestamp
            // arguments.
            return this.Processor.RestoreItemsForDocuments(parentFolder, documentList, DateTime.Now, out commandSpec);
        }

        /// <summary>
        /// 音声認識処理を開始する
        /// </summary>
        /// <param name="parentFolder">親フォルダ</param>
        /// <param name="dictationList">音声認識対象のディクテーショー＝ンリスト</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>処理結果</returns>
        public ResultCode StartDNS(FolderReference parentFolder, List<DictationReference> dictationList, out CommandSpecification commandSpec)
        {
            // Starts speech recognition through DNSItems. IsVoiceRecognitionProsess reports
            // whether the StartDNS command is working.
            return this.Processor.DNSItems(parentFolder, dictationList, DateTime.Now, out commandSpec);
        }

        /// <summary>
        /// 音声認識用音声ファイル作成処理を開始する
        /// </summary>
        /// <param name="parentFolder">親フォルダ</param>
        /// <param name="dictationList">音声認識対象のディクテーショー＝ンリスト</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>処理結果</returns>
        public ResultCode StartDNSForTraining(FolderReference parentFolder, List<DictationReference> dictationList, out CommandSpecification commandSpec)
        {
            // The training variant calls DNSItemsForTraining. IsVoiceRecognitionProsessForTraining
            // checks the StartDNSforTraining command.
            return this.Processor.DNSItemsForTraining(parentFolder, dictationList, DateTime.Now, out commandSpec);
        }

        /// <summary>
        /// ディクテーションファイル回復
        /// </summary>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>処理結果</returns>
        public ResultCode RecoveryDictation(out CommandSpecification commandSpec)
        {
            // Takes no target. The processor decides which dictations to recover and fills
            // commandSpec.
            return this.Processor.RecoveryDictation(out commandSpec);
        }

        /// <summary>
        /// ディクテーションファイル形式変換
        /// </summary>
        /// <param name="tagetPath">出力先のディレクトリパス</param>
        /// <param name="dictationList">変換元ディクテーション</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>処理結果</returns>
        public ResultCode ConvertDictation(FolderReference parentFolder, string tagetPath, List<DictationReference> dictationList, AudioFormat audioFormat, bool isDelete, DeleteKinds deleteOption, out CommandSpecification commandSpec)
        {
            // tagetPath is the output directory. isDelete and deleteOption are forwarded the same
            // way ExportFile forwards them.
            return this.Processor.ConvertItems(parentFolder, tagetPath, dictationList, audioFormat, isDelete, deleteOption, DateTime.Now, out commandSpec);
        }
        #endregion

        #region アウトボックス操作

        /// <summary>
        /// メール送信予約
        /// </summary>
        /// <param name="parentFolder">親フォルダ</param>
        /// <param name="dictationList">転送対象ディクテーション情報(戻り値にも使用する)</param>
        /// <param name="profileName">指定されたプロファイル名(nullならば、デフォルトプロファイルを使用し、ディクテーションにプロファイル名を代入する」)</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>処理結果</returns>
        public ResultCode ReservationOfEMail(FolderReference parentFolder, List<DictationReference> dictationList, string profileName, out CommandSpecification commandSpec)
        {
            // Reserves dictations for e-mail sending by calling ReservationDictation with
            // FolderType.DictationEmail as the target outbox type.
            return this.Processor.ReservationDictation(parentFolder, dictationList, FolderType.DictationEmail, out commandSpec);
        }
        public ResultCode ReservationOfEMail(FolderReference parentFolder, List<DocumentReference> documentList, string profileName, out CommandSpecification commandSpec)
        {
            // The document overload targets FolderType.DocumentEMail through ReservationDocument
            // instead.
            return this.Processor.ReservationDocument(parentFolder, documentList, FolderType.DocumentEMail, out commandSpec);
        }

        /// <summary>
        /// FTP送信予約
        /// </summary>
        /// <param name="parentFolder">親フォルダ</param>
        /// <param name="dictationList">転送対象ディクテーション情報</param>
        /// <param name="commandSpec">結果情報</param>
        /// <returns>処理結果</returns>
        public ResultCode ReservationOfFTP(FolderReference parentFolder, List<DictationReference> dictationList, out CommandSpecification commandSpec)
        {
            // FTP reservation uses the same ReservationDictation call as e-mail, but with
            // FolderType.DictationFTP.
            return this.Processor.ReservationDictation(parentFolder, dictationList, FolderType.DictationFTP, out commandSpec);
        }

        public ResultCode ReservationOfFTP(FolderReference parentFolder, List<DocumentReference> documentList, out CommandSpecification commandSpec)
        {
            // Documents go to FolderType.DocumentFTP through ReservationDocument.
            return this.Processor.ReservationDocument(parentFolder, documentList, FolderType.DocumentFTP, out commandSpec);
        }

        public ResultCode ChangeDictationPriorityLevel(DictationReference targetDictationRef, int priorityLevel, out CommandSpecification commandSpec)
        {
            // priorityLevel is a plain int passed without a range check here.
            // ChangeDictationPriority below takes the DssPriorityStatus enum instead.
            return this.Processor.ChangeDictationPriorityLevel(targetDictationRef, priorityLevel, out commandSpec);
        }

        public ResultCode ChangeDictationPriority(DictationReference targetDictationRef, DssPriorityStatus priority, out CommandSpecification commandSpec)
        {
            // The enum-based priority change. Both priority wrappers return the processor's result
            // unchanged.
            return this.Processor.ChangeDictationPriority(targetDictationRef, priority, out commandSpec);
        }

        public ResultCode ChangeDictationProcessStatus(DictationReference targetDictationRef, DictationProcess process, DictationStatus status, out CommandSpecification commandSpec)
        {
            // process and status go to the processor together in one call, so both reach it at
            // once.
            return this.Processor.ChangeDictationProcessStatus(targetDictationRef, process, status, out commandSpec);
        }

        public ResultCode ChangeDictationAuthorID(DictationReference targetDictationRef, string authorId, out CommandSpecification commandSpec)
        {
            // authorId is forwarded as given, with no null or empty check in this wrapper.
            return this.Processor.ChangeDictationAuthorID(targetDictationRef, authorId, out commandSpec);
        }

        public ResultCode ChangeDictationWorkTypeID(DictationReference targetDictationRef, string workTypeId, out CommandSpecification commandSpec)
        {
            // The work type ID is forwarded unchanged, like the author ID above.
            return this.Processor.ChangeDictationWorkTypeID(targetDictationRef, workTypeId, out commandSpec);
        }

        public ResultCode ChangeDictationIndexMarks(DictationReference targetDictationRef, int[] indexmarks, out CommandSpecification commandSpec)
        {
            // The caller's index mark array is handed to the processor as it is.
            return this.Processor.ChangeDictationIndexMarks(targetDictationRef, indexmarks, out commandSpec);
        }

        public ResultCode ChangeDictationVerbalComments(DictationReference targetDictationRef, DssVerbalComment[] verbalComments, out CommandSpecification commandSpec)
        {
            // The verbal comment array is forwarded in the same way as the index marks.
            return this.Processor.ChangeDictationVerbalComments(targetDictationRef, verbalComments, out commandSpec);
        }

        public ResultCode ChangeDictationOptionItems(DictationReference targetDictationRef, DssOptionItem[] optionItems, out CommandSpecification commandSpec)
        {
            // Option items are handed over as an array of DssOptionItem.
            return this.Processor.ChangeDictationOptionItems(targetDictationRef, optionItems, out commandSpec);
        }

        public ResultCode ChangeDictationNotes(DictationReference targetDictationRef, string notes, out CommandSpecification commandSpec)
        {
            // notes is forwarded unchanged to the processor.
            return this.Processor.ChangeDictationNotes(targetDictationRef, notes, out commandSpec);
        }

        public ResultCode ChangeDictationPlaybackPosition(DictationReference targetDictationRef, int position, out CommandSpecification commandSpec)
        {
            // position is forwarded as an int, with no unit conversion in this wrapper.
            return this.Processor.ChangeDictationPlaybackPosition(targetDictationRef, position, out commandSpec);
        }
        #endregion

        /// <summary>
        /// フォルダ情報の更新
        /// </summary>
        /// <param name="targetFolder">フォルダリファレンス</param>
        /// <returns>実行結果</returns>
        public ResultCode UpdateFolderAttributes(FolderReference targetFolder)
        {
            // Unlike RefreshFolder, this makes no Instance or null checks before calling the
            // processor.
            return this.Processor.UpdateFolderAttributes(targetFolder);
        }

        #region Serviceのみでしか呼ばれることのないメソッド

        /// <summary>
        /// ファイル操作コントロールクラスの初期化
        /// </summary>
        /// <param name="moduleType">モジュールタイプ</param>
        /// <param name="systemType">システムタイプ</param>
        /// <param name="optionManager">オプションマネージャー</param>
        /// <param name="isTraining">教育用アプリケーションフラグ</param>
        /// <param name="isShowMainWindow">メインウィンドウを表示するか</param>
        /// <param name="fileopeInstance">ファイル操作クラスのインスタンス(OUT)</param>
        public static ResultCode Initialize(
            ModuleType moduleType, SystemType systemType,
            OptionManagement.OptionManager optionManager, bool isTraining, bool isShowMainWindow,
            out FileOperation fileopeInstance)
        {
            // The module and system types are logged before any check, so duplicate calls are
            // recorded as well.
            Logging.Info(FileOperation.className, "Initialize", Logging.Args(moduleType, systemType));

            // result starts as InvalidOperation and only becomes Sucess on the Standalone path
            // when the processor initialises. Every other system type returns InvalidOperation.
            ResultCode result = FileOperationLib.ResultCode.InvalidOperation;
            fileopeInstance = null;

            // A second call is rejected and its out parameter stays null. This holds even if the
            // first call failed, because nothing in this class clears myInstance.
            if (FileOperation.myInstance != null)
            {
                Logging.Warn(FileOperation.className, "Initialize", "Initialized");
                return ResultCode.InvalidOperation;
            }

            // Constructing the object here creates the notification Control on the calling thread.
            fileopeInstance = new FileOperation();

            // A failure to initialise the header library is only logged. Startup continues.
            if (DssHeaderControl.DssHeaderInitialize() != DSS.DssFormat.DssHeaderResult.Success)
            {
                Logging.Error(FileOperation.className, "Initialize", "DssHeaderInitialize Error");
            }

            // The VPN initialisation runs only in VPN mode, after the normal header
            // initialisation. Its failure is also only logged.
            if (RemoteSession.IsVpnMode && DssHeaderControl.DssHeaderInitialize_VPN() != DSS.DssFormat.DssHeaderResult.Success)
            {
                Logging.Error(FileOperation.className, "Initialize", "DssHeaderFinalize_VPN Error");
            }

            if (fileopeInstance != null)
            {
                // The instance is stored before the processor is built, so Instance and Processor
                // see this object even if processor initialisation later fails.
                FileOperation.myInstance = fileopeInstance;
                // Only Standalone creates a processor. Other system types leave myProcessor null,
                // which IsEndProcess and the path helpers check for.
                if (systemType == SystemType.Standalone)
                {
                    FileOperation.Instance.myProcessor = new FileOperationProcessor(optionManager, moduleType, systemType);
                    // isTraining and isShowMainWindow are used only for processor initialisation.
                    // If it returns false, the result stays InvalidOperation while the instance
                    // remains registered.
                    if (FileOperation.Instance.Processor.Initialize(isTraining, isShowMainWindow) == true)
                    {
                        result = FileOperationLib.ResultCode.Sucess;
                    }
                }
            }

            Logging.Info(FileOperation.className, "Initialize", result.ToString());
            return result;
        }

        /// <summary>
        /// Terminate
        /// </summary>
        public void Terminate()
        {
            // Terminate does nothing beyond logging when Initialize never stored an instance.
            Logging.Info(FileOperation.className, "Terminate", "Start...");
            if (FileOperation.Instance == null)
            {
                Logging.Info(FileOperation.className, "Terminate", "Complete (Instance is null)");
                return;
            }

            // プロセッサクラスの終了処理
            if (FileOperation.Instance.Processor != null)
            {
                // The processor is stopped first. Any Invoke call made during its shutdown still
                // finds the notification Control undisposed.
                FileOperation.Instance.Processor.Terminate();
            }

            // 非同期通知用 Control の Dispose
            FileOperation.Instance.InvokeControl.Dispose();

            // Once the Control has been disposed, every IsEnable check returns false, so later
            // Invoke calls return false without marshalling. The header library is then finalised
            // to match Initialize.
            DssHeaderControl.DssHeaderFinalize();

            // VPN finalisation runs under the same VPN-mode condition as the VPN initialisation.
            // myInstance stays set, so Initialize cannot succeed again in this process.
            if (RemoteSession.IsVpnMode)
            {
                DssHeaderControl.DssHeaderFinalize_VPN();
            }

            Logging.Info(FileOperation.className, "Terminate", "Complete");
        }

        /// <summary>
        /// デスクトップファイルから、フォルダリファレンス情報を読み出す
        /// </summary>
        /// <param name="folderList">フォルダリスト対象（範囲）</param>
        /// <returns>成功すれば、Success 失敗時理由付きエラー</returns>
        public ResultCode GetAllFolders(out List<FolderReference> folderList)
        {
            // folderList stays null on the early-return path.
            folderList = null;

            // Without an instance, InvalidOperation is logged and returned.
            if (FileOperation.Instance == null)
            {

                Logging.Error(FileOperation.className, "GetAllFolders", ResultCode.InvalidOperation.ToString());
                return ResultCode.InvalidOperation;
            }

            FileOperation.Instance.Processor.GetAllPCFolderReferences(out folderList);

            // Sucess is returned once an instance exists. folderList holds whatever the processor
            // wrote to it.
            return ResultCode.Sucess;
        }

        /// <summary>
        /// 追加されたフォルダ情報を読み出す
        /// </summary>
        /// <param name="folder">フォルダ(OUT)</param>
        /// <param name="folderType">フォルダタイプ</param>
        /// <returns>成功すれば、Success 失敗時理由付きエラー</returns>
        public ResultCode GetFolder(out FolderReference folder, FolderType folderType)
        {
            // folder stays null if there is no instance.
            folder = null;

            if (FileOperation.Instance == null)
            {
                Logging.Error(FileOperation.className, "GetFolder", ResultCode.InvalidOperation.ToString());
                return ResultCode.InvalidOperation;
            }
            // The false third argument is passed as is. The method reports Sucess whatever the
            // processor put into folder.
            FileOperation.Instance.Processor.GetPCFolderReference(out folder, folderType, false);

            return ResultCode.Sucess;
        }

        /// <summary>
        /// フォルダ内のディクテーションファイルを取得する
        /// </summary>
        /// <param name="targetFolder">フォルダリファレンス</param>
        /// <param name="filterSetting"></param>
        /// <param name="dictationList">取得したディクテーションファイルのリスト（参照）</param>
        /// <returns>成功ならResultCode.Success 失敗ならばエラーコードが返る</returns>
        public ResultCode GetAllDictations(FolderReference targetFolder, OptionManagement.UsrWcMainWindowListView filterSetting, out List<DictationReference> dictationList)
        {
            dictationList = null;

            if (FileOperation.Instance == null)
            {
                Logging.Error(FileOperation.className, "GetAllDictations", ResultCode.InvalidOperation.ToString());
                return ResultCode.InvalidOperation;
            }

            // Unlike the two folder getters above, this returns the processor's own result code.
            // RefreshFolder calls it with a null filterSetting.
            return FileOperation.Instance.Processor.GetDictationReferenceList(targetFolder, filterSetting, out dictationList);
        }

        /// <summary>
        /// フォルダ内のドキュメントファイルを取得する
        /// </summary>
        /// <param name="targetFolder">フォルダリファレンス</param>
        /// <param name="documentList">取得したドキュメントファイルのリスト（参照）</param>
        /// <returns>成功ならResultCode.Success 失敗ならばエラーコードが返る</returns>
        public ResultCode GetAllDocuments(FolderReference targetFolder, OptionManagement.UsrWcMainWindowListView filterSetting, out List<DocumentReference> documentList)
        {
            documentList = null;

            if (FileOperation.Instance == null)
            {
                Logging.Error(FileOperation.className, "GetAllDocuments", ResultCode.InvalidOperation.ToString());
                return ResultCode.InvalidOperation;
            }

            // Reads through GetDocumentReferenceFromCache, the document counterpart of
            // GetDictationReferenceList.
            return FileOperation.Instance.Processor.GetDocumentReferenceFromCache(targetFolder, filterSetting, out documentList);
        }

        /// <summary>
        /// 文書化フォルダ内を更新する
        /// </summary>
        /// <param name="targetFolder">フォルダリファレンス</param>
        /// <returns>成功ならResultCode.Success 失敗ならばエラーコードが返る</returns>
        public ResultCode RefreshFolder(FolderReference targetFolder)
        {
            // This overload has no cancellation, so it passes a null canceler.
            return this.RefreshFolder(targetFolder, null);
        }

        /// <summary>
        /// 文書化フォルダ内を更新する
        /// </summary>
        /// <param name="targetFolder">フォルダリファレンス</param>
        /// <param name="cancelFunc">処理を中止させるコールバック関数</param>
        /// <returns>成功ならResultCode.Success 失敗ならばエラーコードが返る</returns>
        public ResultCode RefreshFolder(FolderReference targetFolder, ProcessCanceler cancelFunc)
        {
            // The checks run in order. A missing instance is logged and gives InvalidOperation. A
            // null folder then gives InvalidArgument without a log entry.
            if (FileOperation.Instance == null)
            {
                Logging.Error(FileOperation.className, "RefreshFolder", ResultCode.InvalidOperation.ToString());
                return ResultCode.InvalidOperation;
            }

            if (targetFolder == null)
            {
                return ResultCode.InvalidArgument;
            }

            // result starts at Sucess. If an exception is caught below, result keeps whatever
            // value it held at that moment.
            ResultCode result = ResultCode.Sucess;
            // The current cursor is saved and replaced with the wait cursor for the whole refresh.
            // It is restored after the try/catch, which is reached on both the normal path and the
            // caught-exception path.
            Cursor originalCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Dictations in a transcriptionist tray carry their own FolderPath. The move step
                // therefore runs once for each distinct source path, instead of once for the tray
                // itself.
                if (targetFolder.FolderType == FolderType.TranscriptionistTray)
                {
                    // 文書化トレイの削除処理
                    List<DictationReference> list = new List<DictationReference>();
                    // If the lookup fails or the list is null, the per-folder step is skipped, but
                    // the tray refresh below still runs.
                    if (this.GetAllDictations(targetFolder, null, out list) == ResultCode.Sucess && list != null)
                    {
                        // Tracks the folder paths already handled. For example, dictations from A,
                        // A and B lead to two calls, one for A and one for B.
                        List<string> outFilter = new List<string>();
                        foreach (DictationReference filter in list)
                        {
                            // 一回処理すれば十分なので、制限フォルダと重複しないように郡の元となっているフォルダが重複したら
                            // スルーする
                            if (!outFilter.Contains(filter.FolderPath))
                            {
                                //2014/10/10 no7重大13番問題への対応
                                FileOperation.Instance.Processor.MoveDictationArrayOnStatusChanged(filter.FolderPath, null, true);
                                // Recording the path here is what stops the second A dictation
                                // from repeating the move for A.
                                outFilter.Add(filter.FolderPath);
                            }
                        }
                    }
                }
                else
                {
                    // フォルダ更新
                    FileOperation.Instance.Processor.MoveDictationArrayOnStatusChanged(targetFolder.IDString, null, true);
                }
                // Other folders passed the folder's IDString to the move step instead of a
                // FolderPath. The refresh splits the same way: trays use the tray-wide refresh
                // with cancelFunc, and other folders are refreshed by their reference.
                if (targetFolder.FolderType == FolderType.TranscriptionistTray)
                {
                    result = FileOperation.Instance.Processor.RefreshFolderOnTranscriptionTray(cancelFunc);
                }
                else
                {
                    result = FileOperation.Instance.Processor.RefreshFolder(targetFolder, cancelFunc);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed. The cursor is restored next and result is
                // returned.
                Logging.Error(FileOperation.className, "RefreshFolder", string.Empty, ex);
            }
            Cursor.Current = originalCursor;
            return result;
        }

        /// <summary>
        /// 自動更新を開始する
        /// </summary>
        public void StartAutoRefresh()
        {
            // Switches the processor's auto-refresh timer on, with the fixed second argument 3.
            this.Processor.UpdateAutoRefreshTimer(true, 3);
        }

        /// <summary>
        /// 指定されたファイルパスからディクテーションリファレンスを作成した結果を返す
        /// </summary>
        /// <param name="filePath">対象ファイルのパス</param>
        /// <param name="dictationReference">ディクテーションリファレンス</param>
        /// <returns>Success：成功、失敗したら理由付きのエラーが返る</returns>
        public static ResultCode GetDictationFromPath(string filePath, out DictationReference dictationReference)
        {
            // The default license check is DSSLicenseIDCheck.MinozaOnly.
            return FileOperation.GetDictationFromPath(filePath, out dictationReference, DSSLicenseIDCheck.MinozaOnly);
        }

        /// <summary>
        /// A static helper that runs only without an initialised instance. When one exists, it logs
        /// and returns InvalidOperation. Otherwise it wraps the processor's static reader in its
        /// own header initialise/finalise pair.
        /// </summary>
        public static ResultCode GetDictationFromPath(string filePath, out DictationReference dictationReference, DSSLicenseIDCheck licenseIDCheck)
        {
            ResultCode result = ResultCode.Sucess;
            dictationReference = null;
            if (FileOperation.Instance != null)
            {
                Logging.Error(FileOperation.className, "GetDictationFromPath", ResultCode.InvalidOperation.ToString());
                return ResultCode.InvalidOperation;
            }
            // The header library is set up for this single call because on this path Initialize
            // has not run.
            DssHeaderControl.DssHeaderInitialize();
            // licenseIDCheck decides which license IDs the processor accepts. The one-argument
            // overload passes its default.
            result = FileOperationProcessor.GetDictationFromPath(filePath, out dictationReference, licenseIDCheck);
            // The header library is finalised after the read, which matches the initialisation
            // just above.
            DssHeaderControl.DssHeaderFinalize();
            return result;
        }

        /// <summary>
        /// 開始走行用のファイルを取得する
        /// </summary>
        /// <param name="targetDictation">対象ディクテーション</param>
        /// <param name="editableDictation">ディクテーションリファレンス(戻り値)</param>
        /// <param name="defaultSaveFolder">schedule;にパスが設定してある場合 その指定されたフォルダのパス。　schedule;が設定してない場合、NULL</param>
        /// <returns>成功ならResultCode.Success 失敗ならばエラーコードが返る</returns>
        public ResultCode GetEditableDictation(DictationReference targetDictation, out DictationReference editableDictation, out FolderReference defaultSaveFolder)
        {
            // Delegates entirely. Both out references are the ones the processor sets.
            return this.Processor.GetEditableDictation(targetDictation, out editableDictation, out defaultSaveFolder);
        }
        public ResultCode GetEditableDictationForCapture(FolderReference targetFolder, string fileName, out DictationReference editableDictation)
        {
            // Takes a folder and a file name rather than an existing dictation reference, and
            // returns the editable dictation through the out parameter.
            return this.Processor.GetEditableDictationForCapture(targetFolder, fileName, out editableDictation);
        }

        /// <summary>
        /// 走行用編集終了時処理
        /// </summary>
        /// <param name="targetDictationRef">対象ディクテーション情報</param>
        /// <param name="status">変更するステータス</param>
        /// <param name="originalStatus">workバックアップステータス</param>
        /// <returns>実行結果</returns>
        public ResultCode EndEditDictation(DictationReference targetDictationRef, DictationStatus status, FolderReference saveFolderRef, string saveFileName, bool newDictation, DictationStatus originalStatus, bool autoSend)
        {
            // All seven arguments go straight to the processor, in the same order.
            return this.Processor.EndEditDictation(targetDictationRef, status, saveFolderRef, saveFileName, newDictation, originalStatus, autoSend);
        }


        /// <summary>
        /// 文書化ステータスがNeedToTranscribeになっているファイルの数を取得する
        /// </summary>
        /// <param name="targetFolder">フォルダリファレンス</param>
        /// <returns>文書化ステータスがNeedToTranscribeになっているファイルの数</returns>
        public int GetDictationCountOfNeedToTranscribe(FolderReference targetFolder)
        {
            // With no instance this returns 0. A caller cannot tell that apart from a folder that
            // holds no NeedToTranscribe dictations.
            if (FileOperation.Instance == null)
            {
                Logging.Error(FileOperation.className, "GetDictationCountOfProcessStatus", ResultCode.InvalidOperation.ToString());
                return 0;
            }

            // The count comes entirely from the processor for targetFolder.
            return FileOperation.Instance.Processor.GetDictationCountOfNeedToTranscribe(targetFolder);
        }

        /// <summary>
        /// 復号鍵作成日を指定したフォーマットで取得する
        /// </summary>
        /// <param name="dictation">復号鍵を持ったディクテーション</param>
        /// <param name="password">復号鍵 (OUT)</param>
        /// <returns>ResultCode.Success or ResultCode.AccessError</returns>
        public ResultCode GetDefaultDecryptPassword(DictationReference dictation, out string password)
        {
            // Goes through Instance with no null check, so it needs Initialize to have run first.
            return FileOperation.Instance.Processor.GetDefaultDecryptPassword(dictation, out password);
        }

        /// <summary>
        /// 復号鍵作成日を指定したフォーマットで取得する
        /// </summary>
        /// <param name="document">ドキュメント</param>
        /// <param name="password">復号鍵 (OUT)</param>
        /// <returns>処理結果</returns>
        public ResultCode GetDefaultDecryptPassword(DocumentReference document, out string password)
        {
            // The document overload has the same precondition: Instance must be set.
            return FileOperation.Instance.Processor.GetDefaultDecryptPassword(document, out password);
        }

        /// <summary>
        /// 別のプロセスが動いているかどうかを確認する
        /// </summary>
        /// <returns>動いているならTrue、動いていないのならFalse</returns>
        public bool IsEndProcess()
        {
            // A missing processor counts as ended, so the result is true. Reading Processor still
            // needs Instance to be set.
            return (Processor == null) ? true : Processor.IsEndProcess();
        }

        /// <summary>
        /// デバイス接続通知受信
        /// </summary>
        /// <param name="connectedDevice">転送するデバイス</param>
        /// <param name="downloadEnable">自動転送出来るかどうか</param>
        /// <param name="evnttype">接続したタイプ</param>
        /// <returns>実行結果</returns>
        public ResultCode ConnectedToDevice(Device connectedDevice, bool downloadEnable, uint evnttype)
        {
            // Bit test on the event type. Zero passes, and a nonzero value passes only if it has
            // the PAE_CONNECT bit. Anything else returns UnknownEvent without touching the
            // processor.
            if ((evnttype & (uint)PortAudioDevice.PAE_CONNECT) == 0 && evnttype != 0)
            {
                return ResultCode.UnknownEvent;
            }

            // downloadEnable is forwarded with the last flag false. GetDeviceFolderProperty calls
            // the same method with false and true.
            return this.Processor.ConnectedToDevice(connectedDevice, downloadEnable, false);
        }

        /// <summary>
        /// デバイス切断通知受信
        /// </summary>
        /// <param name="disconnectedDevice">切断したデバイス</param>
        /// <returns>実行結果</returns>
        public ResultCode DisconnectedToDevice(Device disconnectedDevice)
        {
            return this.Processor.DisconnectedToDevice(disconnectedDevice);
        }

        /// <summary>
        /// デバイスフォルダ情報を取得して登録/更新する
        /// </summary>
        /// <param name="targetDevice">情報取得対象デバイス</param>
        /// <returns>ResultCode Success:取得成功、それ以外:失敗</returns>
        public ResultCode GetDeviceFolderProperty(Device targetDevice)
        {
            // Reuses the connect handling, with downloadEnable false and the last flag true.
            return this.Processor.ConnectedToDevice(targetDevice, false, true);
        }

        /// <summary>
        /// デバイスの現在のメディアを識別し格納する
        /// </summary>
        /// <param name="targetDevice">情報取得対象デバイス</param>
        /// <returns>ResultCode Success:取得成功、それ以外:失敗</returns>
        public ResultCode GetDeviceActiveMedia(Device targetDevice)
        {
            // 前回切断時に保存した情報のある環境で、
            // 操作ログからデバイスを起動した場合を想定
            // その後にこのメソッドは呼び出されているが、
            // 現在のメディアを切り替えるために実行している
            if (this.Processor.SetActiveMedia(targetDevice) != ResultCode.Sucess)
            {
                // Any SetActiveMedia failure is reported as UndefinedError, so the processor's
                // specific code is lost. The connect handling below runs only after the media
                // switch succeeded.
                return ResultCode.UndefinedError;
            }
            // 現在のメディア変更によるフォルダ変更をもう一度実行
            return this.Processor.ConnectedToDevice(targetDevice, false, true);
        }

        /// <summary>デバイスの自動転送を実行</summary>
        public ResultCode ExecuteAutoDownload(Device device)
        {
            // IsDownloading counts AutoDownloadFromDevice among the commands it checks.
            return this.Processor.ExecuteAutoDownload(device);
        }

        /// <summary>
        /// 指定したパスがデバイスフォルダ配下かどうか
        /// </summary>
        /// <param name="path">確認対象のパス</param>
        /// <returns>デバイスフォルダ配下：Treu、それ以外：False</returns>
        public static bool IsDeviceFolder(string path)
        {
            // Being static, this checks Instance and then Processor. If either is missing, it
            // answers false with a warning instead of throwing.
            if (FileOperation.Instance == null)
            {
                Logging.Warn(FileOperation.className, "IsDeviceFolder", "インスタンスがありません。 falseを返します。");
                return false;
            }
            if (FileOperation.Instance.Processor == null)
            {
                Logging.Warn(FileOperation.className, "IsDeviceFolder", "Processorがありません。 falseを返します。");
                return false;
            }
            return FileOperation.Instance.Processor.IsDeviceFolder(path);
        }

        ///<summary>
        /// そのファイルをDrogできるかどうかを調べるメソッド
        ///</summary>
        ///<param name="dropTargetFolder">ファイルをDropするフォルダ</param>
        ///<param name="dropItems">Dropするアイテム</param>
        ///<returns>Dropできるのならtrue Dropできないならfalse</returns>
        public bool IsAvailableDropFiles(FolderReference dropTargetFolder, List<string> dropItems)
        {
            // The default drop check assumes a move, EFFECT_MOVE.
            return this.IsAvailableDropFiles(dropTargetFolder, dropItems, CopyEffect.EFFECT_MOVE);
        }

        ///<summary>
        /// そのファイルをDrogできるかどうかを調べるメソッド
        ///</summary>
        ///<param name="targetFolder">ファイルをDropするフォルダ</param>
        ///<param name="items">Dropするアイテム</param>
        ///<returns>Dropできるのならtrue Dropできないならfalse</returns>
        public bool IsAvailableDropFiles(FolderReference targetFolder, List<string> items, CopyEffect effect)
        {
            List<string> availableDropFiles;
            // The processor filters the items into availableDropFiles. The drop is allowed if at
            // least one item survives: for example, three items with one acceptable gives true.
            // The list must come back non-null for Count to be read.
            this.Processor.GetAvailableDropFiles(targetFolder, items, effect, out availableDropFiles);
            return availableDropFiles.Count > 0;
        }

        /// <summary>
        /// Drag-Dropする時の効果を取得する
        /// </summary>
        /// <param name="srcPath">Dropしたパス</param>
        /// <param name="destPath">Drag元のパス </param>
        /// <param name="option">シフトキーの設定</param> 
        /// <returns>DragDropOption</returns>
        public DragDropEffects GetDropEffects(string srcPath, string destPath, uint option)
        {
            // option is passed as the raw uint. The DragDropEffects value comes entirely from the
            // processor.
            return this.Processor.GetDropEffects(srcPath, destPath, option);
        }

        public bool IsDictationFiltering(FolderReference folder, DictationReference dictation, OptionManagement.UsrWcMainWindowListView filterSetting)
        {
            // Any null argument short-circuits to false without calling the processor.
            if (folder == null || dictation == null || filterSetting == null)
            {
                return false;
            }

            // Dictations and documents share the processor's IsWorkItemFiltering check.
            return this.Processor.IsWorkItemFiltering(folder, dictation, filterSetting);
        }

        public bool IsDocumentFiltering(FolderReference folder, DocumentReference document, OptionManagement.UsrWcMainWindowListView filterSetting)
        {
            // The same null short-circuit as IsDictationFiltering, applied to a document.
            if (folder == null || document == null || filterSetting == null)
            {
                return false;
            }

            return this.Processor.IsWorkItemFiltering(folder, document, filterSetting);
        }

        /// <summary>
        /// 音声認識処理が進行中かどうか
        /// </summary>
        /// <returns>進行中ならTrue　進行中でないのならFalse</returns>
        public bool IsVoiceRecognitionProsess()
        {
            // Answers by asking whether the StartDNS command is currently working.
            return this.Processor.IsWorking(AsyncCommand.StartDNS);
        }

        /// <summary>
        /// 音声認識処理が進行中かどうか　辞書学習用
        /// </summary>
        /// <returns>進行中ならTrue　進行中でないのならFalse</returns>
        public bool IsVoiceRecognitionProsessForTraining()
        {
            // Asks the same question for the StartDNSforTraining command.
            return this.Processor.IsWorking(AsyncCommand.StartDNSforTraining);
        }

        /// <summary>
        /// サーバーへのアップロードが進行中かどうか
        /// </summary>
        public bool IsUploadingToServer()
        {
            // Whether an upload to the server is in progress is read from the
            // RestorationNetwokStatus command.
            return this.Processor.IsWorking(AsyncCommand.RestorationNetwokStatus);
        }

        /// <summary>
        /// ダウンロードの処理がしているかどうかを調べるメソッド
        /// </summary>
        public bool IsDownloading
        {
            get
            {
                // True if any of the three device download commands is working: automatic,
                // selected files or whole folders. The || stops at the first true.
                bool result = this.Processor.IsWorking(AsyncCommand.AutoDownloadFromDevice)
                    || this.Processor.IsWorking(AsyncCommand.DownloadFilesFromDevice)
                    || this.Processor.IsWorking(AsyncCommand.DownloadFromDevice);
                return result;
            }
        }

        /// <summary>
        /// フォルダへのアクセス権限をチェック
        /// </summary>
        /// <param name="targetFolder">フォルダリファレンス</param>
        /// <returns>処理結果</returns>
        public ResultCode FolderAccessCheck(FolderReference targetFolder)
        {
            // The access check result comes straight from the processor for the given folder.
            return this.Processor.FolderAccessCheck(targetFolder);
        }

        /// <summary>
        /// 渡されたディクテーションの作成元フォルダのタイプ・ネットワーク状況・オンライン状況を取得する
        /// </summary>
        /// <param name="dictation">作成元フォルダのタイプ・ネットワーク状況・オンライン状況を取得するディクテーション</param>
        /// <param name="folderType">作成元フォルダのタイプ</param>
        /// <param name="isNetwork">作成元フォルダのネットワーク状況(OUT)</param>
        /// <param name="isOnline">作成元フォルダのオンライン状況(OUT)</param>
        /// <returns>処理結果</returns>
        public ResultCode GetFolderStatus(DictationReference dictation, out FolderType folderType, out bool isNetwork, out bool isOnline)
        {
            // The processor fills all three out values in one call.
            return this.Processor.GetFolderStatus(dictation, out folderType, out isNetwork, out isOnline);
        }

        /// <summary>
        /// フォルダ情報の取得
        /// </summary>
        /// <param name="folderRef">取り出したフォルダリファレンス</param>
        /// <param name="folderType">Device内のフォルダタイプマスク</param>
        /// <returns>処理結果</returns>
        public ResultCode GetFolderReferenceFromOption(out FolderReference folderRef, uint folderType)
        {
            // Uses the uint overload of CreateFolderReference. GetFolderReferenceFromPath uses the
            // string overload.
            return Processor.CreateFolderReference(out folderRef, folderType);
        }

        /// <summary>
        /// フォルダ情報の取得 
        /// Outlook-AddInからPathのみ指定で、FolderReferenceを取得したい場合に使用
        /// subFolder : 対象Pathの情報を取得したい場合は true、リスト取得対象となるフォルダ情報を取得したい場合は falseを指定
        /// </summary>
        /// <param name="folderRef">取り出したフォルダリファレンス</param>
        /// <param name="folderPath">FolderPath</param>
        /// <param name="subFolder">取得したいのが登録済みのフォルダ情報か、登録前のリスト情報かの選択</param>
        /// <returns>処理結果</returns>
        public ResultCode GetFolderReferenceFromPath(out FolderReference folderRef, string folderPath, bool subFolder)
        {
            // folderRef is null on the early-return path.
            folderRef = null;

            if (Processor == null)
            {
                return ResultCode.UndefinedError;
            }

            // First builds a reference from the path. When subFolder is false, that built
            // reference is what the caller receives.
            ResultCode result = Processor.CreateFolderReference(out folderRef, folderPath);

            if (result == ResultCode.Sucess)
            {
                if (subFolder)
                {
                    // When subFolder is true, the built reference is replaced by the processor's
                    // registered one. If that lookup gives null, the result becomes
                    // UndefinedError.
                    Processor.GetPCFolderReference(out folderRef, folderRef, subFolder);
                    result = (folderRef != null) ? ResultCode.Sucess : ResultCode.UndefinedError;
                }
            }

            return result;
        }

        /// <summary>
        /// 渡されたフォルダのフォルダタイプからオプションのフォルダタイプを取得する
        /// </summary>
        /// <param name="folderType">オプションのフォルダタイプ（取得したい変数を入れてください）</param>
        /// <param name="folderRef">フォルダ</param>
        /// <returns>処理結果</returns>
        public ResultCode GetOptionFolderType(out uint folderType, FolderReference folderRef)
        {
            return this.Processor.GetOptionFolderType(out folderType, folderRef);
        }

        /// <summary>
        /// 渡されたフォルダリファレンス内情報が最新になるよう情報を更新する
        /// </summary>
        /// <param name="folder">情報更新したいフォルダリファレンス</param>
        /// <returns>処理結果</returns>
        public ResultCode GetLatestFolder(ref FolderReference folder)
        {
            // A null input is rejected before the processor check.
            if (folder == null)
            {
                return ResultCode.InvalidArgument;
            }

            if (Processor == null)
            {
                return ResultCode.UndefinedError;
            }

            ResultCode result = ResultCode.UndefinedError;
            FolderReference latestFolder = null;

            // プロセッサから toFolder と同じFolderPathを持つリファレンス情報取得
            Processor.GetPCFolderReference(out latestFolder, folder, true);
            // Only a found reference replaces the caller's. Otherwise the caller keeps its old
            // object and gets UndefinedError.
            if (latestFolder != null)
            {
                // フォルダリファレンスの情報更新
                folder = latestFolder;
                result = ResultCode.Sucess;
            }

            return result;
        }

        /// <summary>
        /// 渡されたディクテーションリファレンス内情報が最新になるよう情報を更新する
        /// </summary>
        /// <param name="dictation">情報更新したいディクテーションリファレンス</param> 
        /// <returns>処理結果</returns>
        public ResultCode GetLatestDictation(ref DictationReference dictation)
        {
            if (Processor == null)
            {
                return ResultCode.UndefinedError;
            }

            // The true flag is forwarded. dictation is passed by ref, so the processor can hand
            // back a different object.
            return Processor.GetLatestDictation(ref dictation, true);
        }

        /// <summary>
        /// 渡されたWin32の完全パスからOLEへの仮パスを取得する
        /// </summary>
        /// <param name="fullPath">Win32の完全パス</param>
        /// <param name="virtualPath">OLEへの仮パス(OUT)</param>
        /// <returns>処理結果</returns>
        public ResultCode GetVirtualPathFromFullPath(string fullPath, out string virtualPath)
        {
            // virtualPath starts as an empty string, so the no-processor path still returns a
            // defined value.
            virtualPath = string.Empty;
            if (Processor == null)
            {
                return ResultCode.UndefinedError;
            }

            return Processor.GetVirtualPathFromFullPath(fullPath, out virtualPath);
        }


        /// <summary>
        /// 渡されたフォルダ・情報に対し、専用PCソフトからコマンドを実行して良いかどうかを判定する
        /// </summary>
        /// <param name="targetWorkItem">情報を判定したいワークアイテムの情報</param>
        /// <param name="targetFolder">専用PCソフトで表示しているファイル一覧の大本となるフォルダリファレンス</param>
        /// <param name="command">判定をしたいコマンド</param>
        /// <param name="type">専用PCソフトのモジュールタイプ</param>
        /// <returns>処理結果</returns>
        public ResultCode ValidateCommnad(WorkItemProperties targetWorkItem, FolderReference targetFolder, MainCommand command, ModuleType type)
        {
            // Static validation with the update flag fixed to true. ValidateCommnad2 runs
            // validation through the processor instead.
            return ValidateExecuteCommand.ValidateCommnad(targetWorkItem, targetFolder, command, type, true);
        }

        /// <summary>
        /// 指示コメントステータスの変更コマンドがコマンドを実行して良いかどうかを判定する
        /// </summary>
        /// <param name="targetWorkItem">情報を判定したいワークアイテムの情報</param>
        /// <param name="targetFolder">専用PCソフトで表示しているファイル一覧の大本となるフォルダリファレンス</param>
        /// <param name="command">判定をしたいコマンド</param>
        /// <returns>処理結果</returns>
        public ResultCode ValidateCommandFromInstructionComment(WorkItemProperties targetWorkItem, FolderReference targetFolder, MainCommand command)
        {
            // Uses Instance directly, so it needs the shared instance to be initialised.
            return Instance.Processor.ValidateCommandFromInstructionComment(targetWorkItem, targetFolder, command);
        }

        /// <summary>
        /// 各コントロールにて行われる処理
        /// 専用PCソフトにおけるリストのコンテキストメニューでの処理
        /// リスト上部のツールバーにおける処理
        /// オプションの使用するフォルダ一覧における処理
        /// Messageな再生コントロールでの処理
        /// それぞれについて処理を行えるタイミングか行えないタイミングかの判定を行う
        /// </summary>
        /// <param name="targetDictationRef"></param>
        /// <param name="targetFolderReference"></param>
        /// <param name="command"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool StatusCheck(DictationReference targetDictationRef, FolderReference targetFolderReference, MainCommand command, ModuleType type)
        {
            // Static. It returns the bool from ValidateExecuteCommand.StatusCheck rather than a
            // ResultCode.
            return ValidateExecuteCommand.StatusCheck(targetDictationRef, targetFolderReference, command, type);
        }
        public ResultCode ValidateCommnad2(WorkItemProperties targetWorkItem, FolderReference targetFolder, MainCommand command, ModuleType type)
        {
            // update defaults to true, the same value ValidateCommnad uses.
            return ValidateCommnad2(targetWorkItem, targetFolder, command, type, true);
        }
        public ResultCode ValidateCommnad2(WorkItemProperties targetWorkItem, FolderReference targetFolder, MainCommand command, ModuleType type, bool update)
        {
            // Returns UndefinedError when there is no processor, for example after a
            // non-Standalone Initialize.
            if (this.Processor == null)
            {
                return ResultCode.UndefinedError;
            }

            return this.Processor.ValidateCommnad(targetWorkItem, targetFolder, command, type, update);
        }

        /// <summary>
        /// Dialog of Status is unacceptable.
        /// </summary>
        /// <param name="targetWorkItem"></param>
        /// <param name="targetFolder"></param>
        /// <param name="command"></param>
        /// <param name="type"></param>
        /// <returns>True:Dialog(Unacceptable), Fals:last list</returns>
        public bool isShowDialogOfUnacceptableStatus(WorkItemProperties targetWorkItem, FolderReference targetFolder, MainCommand command, ModuleType type)
        {
            // This dialog check and the two below are static and need no processor.
            return ValidateExecuteCommand.IsShowDialogOfUnacceptableStatus(targetWorkItem, targetFolder, command, type);
        }

        /// <summary>
        /// Dialog of Transcribed by others.
        /// </summary>
        /// <param name="targetWorkItem"></param>
        /// <param name="targetFolder"></param>
        /// <param name="command"></param>
        /// <param name="type"></param>
        /// <returns>True:Dialog(others), Fals:last list</returns>
        public bool isShowDialogOfOtersTranscription(WorkItemProperties targetWorkItem, FolderReference targetFolder, MainCommand command, ModuleType type)
        {
            // Returns the static check's answer for the others-transcription case unchanged.
            return ValidateExecuteCommand.IsShowDialogOfOthersTranscription(targetWorkItem, targetFolder, command, type);
        }

        /// <summary>
        /// Dialog of Other Dictation with No Right"
        /// </summary>
        /// <param name="targetDictation"></param>
        /// <returns>True:Dialog(others), Fals:last list</returns>
        public bool IsShowDialogOfOtherDictation(DictationReference targetDictation)
        {
            // The single-dictation check takes only the dictation, no folder or command.
            return ValidateExecuteCommand.IsShowDialogOfOthreDictation(targetDictation);
        }

        /// <summary>
        /// 渡されたプロファイル名が
        /// メール送信予約リスト内の使用プロファイルリスト内にあるかどうかを取得する
        /// </summary>
        /// <param name="profileName">確認したいプロファイル名</param>
        /// <returns>処理結果</returns>
        public bool IsEMailOutBoxUseProfile(string profileName)
        {
            // The list allocated here is replaced by the out argument. GetSendItems must hand back
            // a non-null list for the loop below.
            List<SendItem> sendItems = new List<SendItem>();
            Instance.Processor.GetSendItems(SendReceiveMethod.EMail, out sendItems);

            bool flag = false;

            foreach (SendItem item in sendItems)
            {
                // String == is an ordinal, case-sensitive comparison, so "Work" and "work" count
                // as different profiles. The loop stops at the first match.
                if (profileName == item.SendTargetInfo.EMail.Profile)
                {
                    flag = true;
                    break;
                }
            }

            return flag;
        }

        /// <summary>
        /// 渡されたプロファイル名が
        /// FTP送信予約リスト内の使用プロファイルリスト内にあるかどうかを取得する
        /// </summary>
        /// <param name="profileName">確認したいプロファイル名</param>
        /// <returns>処理結果</returns>
        public bool IsFTPOutBoxUseProfile(string profileName)
        {
            List<SendItem> sendItems = new List<SendItem>();
            Instance.Processor.GetSendItems(SendReceiveMethod.FTP, out sendItems);

            bool flag = false;

            foreach (SendItem item in sendItems)
            {
                // Each FTP send item can list several profiles. The inner break leaves only the
                // inner loop, so the flag check below is what ends the outer loop.
                foreach (FTPProfile targetProfile in item.SendTargetInfo.FTP.Profiles)
                {
                    if (profileName == targetProfile.Name)
                    {
                        flag = true;
                        break;
                    }
                }

                if (flag)
                {
                    break;
                }
            }

            return flag;
        }

        #endregion

        #region 非同期通知用イベント
        /// <summary>製品WS：PCフォルダが追加されたことを通知</summary>
        public event FolderStatusChangedEventHandler PCFolderAdded;

        /// <summary>製品WS：PCフォルダが削除されたことを通知</summary>
        public event FolderStatusChangedEventHandler PCFolderDeleted;

        /// <summary>製品WS：PCフォルダが変更されたことを通知</summary>
        public event FolderStatusChangedEventHandler PCFolderChanged;

        /// <summary>製品WS：デバイスにフォルダが追加されたことを通知</summary>
        public event DeviceFolderStatusChangedEventHandler DeviceFolderAdded;

        /// <summary>製品WS：デバイスにフォルダが削除されたことを通知</summary>
        public event DeviceFolderStatusChangedEventHandler DeviceFolderDeleted;

        /// <summary>製品WS：デバイスの現在のメディアが切り替わったことを通知</summary>
        public event DeviceStatusChangedEventHandler DeviceChangeMedia;

        /// <summary>製品WS：デバイスにフォルダが変更されたことを通知</summary>
        public event DeviceFolderStatusChangedEventHandler DeviceFolderChanged;

        /// <summary>製品WS：PCフォルダにアイテムが追加されたことを通知</summary>
        public event ItemStatusChangedEventHandler ItemAdded;

        /// <summary>製品WS：PCフォルダからアイテムが削除されたことを通知</summary>
        public event ItemStatusChangedEventHandler ItemDeleted;

        /// <summary>製品WS：PCフォルダのアイテムが変更されたことを通知</summary>
        public event ItemStatusChangedEventHandler ItemChanged;

        /// <summary>製品WS：非同期処理が開始したことを通知</summary>
        public event AsyncCommandStartedEventHandler AsyncCommandStarted;

        /// <summary>製品WS：非同期処理が終了したことを通知</summary>
        public event AsyncCommandCompletedEventHandler AsyncCommandConmpleted;

        /// <summary>製品WS：非同期処理でエラーが発生したことを通知</summary>
        public event SyncCommandErrorEventHandler SyncCommandError;

        /// <summary>製品WS：職種GUIDと優先順位が未設定であることを通知</summary>
        public event RequestEditJobDataEventHandler RequestEditJobData;

        /// <summary>製品WS：デバイス転送対象を選択するダイアログを表示を通知</summary>
        public event RequestDownloadSelectionEventHandler RequestDownloadSelection;

        /// <summary>製品WS：ディクテーション削除（1ファイルを同期処理）の進捗を通知</summary>
        public event UpdateProgressEventHandler UpdateProgressDeleteDictation;

        /// <summary>製品WS：フォルダ削除の進捗を通知</summary>
        public event UpdateProgressEventHandler UpdateProgressDeleteFolder;

        /// <summary>製品WS：ディクテーションのインポート（1ファイルを同期処理）の進捗を通知</summary>
        public event UpdateProgressEventHandler UpdateProgressImportFile;

        /// <summary>製品WS：ディクテーションファイルのエクスポート（1ファイルを同期処理）の進捗を通知</summary>
        public event UpdateProgressEventHandler UpdateProgressExportDictationFile;

        /// <summary>製品WS：ドキュメントファイルのエクスポート（1ファイルを同期処理）の進捗を通知</summary>
        public event UpdateProgressEventHandler UpdateProgressExportDocumentFile;

        /// <summary>製品WS：コピー操作（1ファイルを同期処理）の進捗を通知</summary>
        public event UpdateProgressEventHandler UpdateProgressPasteFile;

        /// <summary>製品WS：ドラッグ＆ドロップ操作（1ファイルを同期処理）の進捗を通知</summary>
        public event UpdateProgressEventHandler UpdateProgressFileDrop;

        /// <summary>製品WS：デバイスへ転送（1ファイルを同期処理）の進捗を通知</summary>
        public event UpdateProgressEventHandler UpdateProgressUploadToDevice;

        /// <summary>製品WS：デバイスからダウンロード（1ファイルを同期処理）の進捗を通知</summary>
        public event UpdateProgressEventHandler UpdateProgressDownloadFromDevice;

        /// <summary>製品WS：デバイスからのダウンロードの進捗を通知</summary>
        public event UpdateProgressEventHandler UpdateProgressDownloadFilesFromDevice;

        /// <summary>製品WS：ディクテーションファイルの暗号化（1ファイルを同期処理）の進捗を通知</summary>
        public event UpdateProgressEventHandler UpdateProgressEncryptDictationFile;

        /// <summary>製品WS：ドキュメントの暗号化（1ファイルを同期処理）の進捗を通知</summary>
        public event UpdateProgressEventHandler UpdateProgressEncryptDocumentFile;

        /// <summary>製品WS：ディクテーションファイルの復号（1ファイルを同期処理）の進捗を通知</summary>
        public event UpdateProgressEventHandler UpdateProgressDecryptDictationFile;

        /// <summary>製品WS：ドキュメントの復号（1ファイルを同期処理）の進捗を通知</summary>
        public event UpdateProgressEventHandler UpdateProgressDecryptDocumentFile;

        /// <summary>製品WS：ディクテーションファイルの結合の進捗を通知</summary>
        public event UpdateProgressEventHandler UpdateProgressJoinDictation;

        /// <summary>製品WS：ディクテーションファイルの分割の進捗を通知</summary>
        public event UpdateProgressEventHandler UpdateProgressSplitDictation;

        /// <summary>製品WS：ディクテーションファイル変換（1ファイルを同期処理）の進捗を通知</summary>
        public event UpdateProgressEventHandler UpdateProgressConvertDictation;

        /// <summary>製品WS：音声認識処理を開始（1ファイルを同期処理）の進捗を通知</summary>
        public event UpdateProgressEventHandler UpdateProgressStartDNS;

        /// <summary>製品WS：サーバーへのアップロードの進捗を通知</summary>
        public event UpdateProgressEventHandler UpdateProgressUploadToServer;

        /// <summary>製品WS：更新ボタンによるフォルダ更新通知</summary>
        public event RefreshFolderEventHandler ManualRefreshFolderNotice;

        /// <summary>製品WS：自動更新タイマーによるフォルダ更新通知</summary>
        public event RefreshFolderEventHandler AutoRefreshFolderNotice;

        /// <summary>製品WS：指示コメントによる強制的なジョブデータ編集通知</summary>
        public event EditJobDataShowEventHandler EditJobDataShow;

        #endregion

        #region 非同期通知用 Invoke, Mediator

        /// <summary>製品WS：PCフォルダが追加されたことを通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnablePCFolderAddedEvent()
        {
            // Raising is possible only while the Control exists, is not disposed and has at least
            // one handler subscribed. Once Terminate has disposed the Control, this returns false.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.PCFolderAdded != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>製品WS：PCフォルダが追加されたことを通知</summary>
        internal bool PCFolderAddedInvoke(FolderStatusChangedEventArgs param)
        {
            // Returning false tells the caller that nothing was raised.
            if (!IsEnablePCFolderAddedEvent()) { return false; }

            try
            {
                // Control.Invoke runs the mediator synchronously on the thread that created the
                // Control, and blocks this thread until the handlers finish. The sender is this
                // instance.
                this.InvokeControl.Invoke(new FolderStatusChangedEventHandler(this.PCFolderAddedInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            // True means delivery was attempted. An exception from Invoke, or from a handler that
            // Invoke rethrows here, is swallowed, and true is still returned.
            return true;
        }

        /// <summary>製品WS：PCフォルダが追加されたことを通知メディエーター</summary>
        internal void PCFolderAddedInvokeMediator(object sender, FolderStatusChangedEventArgs param)
        {
            // Raised without a null check. If a handler is removed after the IsEnable check, this
            // throws, and the exception comes back through Invoke into the empty catch.
            this.PCFolderAdded(sender, param);
        }

        /// <summary>製品WS：PCフォルダが削除されたことを通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnablePCFolderDeletedEvent()
        {
            // The same three-part gate as PCFolderAdded, but for PCFolderDeleted subscribers.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.PCFolderDeleted != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>製品WS：PCフォルダが削除されたことを通知</summary>
        internal bool PCFolderDeletedInvoke(FolderStatusChangedEventArgs param)
        {
            if (!IsEnablePCFolderDeletedEvent()) { return false; }

            try
            {
                // Marshals the deletion notice to the Control's thread and waits for the handlers
                // to return.
                this.InvokeControl.Invoke(new FolderStatusChangedEventHandler(this.PCFolderDeletedInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：PCフォルダが削除されたことを通知メディエーター</summary>
        internal void PCFolderDeletedInvokeMediator(object sender, FolderStatusChangedEventArgs param)
        {
            // Runs on the Control's thread. An exception here ends up in the catch of
            // PCFolderDeletedInvoke.
            this.PCFolderDeleted(sender, param);
        }

        /// <summary>製品WS：PCフォルダが変更されたことを通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnablePCFolderChangedEvent()
        {
            // The gate for PCFolderChanged. It is false with no subscriber, even while the Control
            // is alive.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.PCFolderChanged != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>製品WS：PCフォルダが変更されたことを通知</summary>
        internal bool PCFolderChangedInvoke(FolderStatusChangedEventArgs param)
        {
            if (!IsEnablePCFolderChangedEvent()) { return false; }

            try
            {
                // Same synchronous marshal as the other folder notices, with
                // FolderStatusChangedEventArgs as the payload.
                this.InvokeControl.Invoke(new FolderStatusChangedEventHandler(this.PCFolderChangedInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：PCフォルダが変更されたことを通知メディエーター</summary>
        internal void PCFolderChangedInvokeMediator(object sender, FolderStatusChangedEventArgs param)
        {
            // Raises PCFolderChanged with this instance as the sender.
            this.PCFolderChanged(sender, param);
        }

        /// <summary>製品WS：デバイスにフォルダが追加されたことを通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableDeviceFolderAddedEvent()
        {
            // The gate for device folder additions. It uses a different handler type from the PC
            // folder events.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.DeviceFolderAdded != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>製品WS：デバイスにフォルダが追加されたことを通知</summary>
        internal bool DeviceFolderAddedInvoke(DeviceFolderStatusChangedEventArgs param)
        {
            if (!IsEnableDeviceFolderAddedEvent()) { return false; }

            try
            {
                // The DeviceFolderStatusChangedEventHandler delegate wraps the mediator, matching
                // the event's own signature.
                this.InvokeControl.Invoke(new DeviceFolderStatusChangedEventHandler(this.DeviceFolderAddedInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：デバイスにフォルダが追加されたことを通知メディエーター</summary>
        internal void DeviceFolderAddedInvokeMediator(object sender, DeviceFolderStatusChangedEventArgs param)
        {
            // Raises DeviceFolderAdded on the Control's thread.
            this.DeviceFolderAdded(sender, param);
        }

        /// <summary>製品WS：デバイスにフォルダが削除されたことを通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableDeviceFolderDeletedEvent()
        {
            // The gate for DeviceFolderDeleted subscribers.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.DeviceFolderDeleted != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>製品WS：デバイスにフォルダが削除されたことを通知</summary>
        internal bool DeviceFolderDeletedInvoke(DeviceFolderStatusChangedEventArgs param)
        {
            if (!IsEnableDeviceFolderDeletedEvent()) { return false; }

            try
            {
                // Blocks until the device folder deletion handlers finish. Their exceptions are
                // dropped.
                this.InvokeControl.Invoke(new DeviceFolderStatusChangedEventHandler(this.DeviceFolderDeletedInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：デバイスにフォルダが削除されたことを通知メディエーター</summary>
        internal void DeviceFolderDeletedInvokeMediator(object sender, DeviceFolderStatusChangedEventArgs param)
        {
            // Raises DeviceFolderDeleted without a null check, like every mediator in this region.
            this.DeviceFolderDeleted(sender, param);
        }

        /// <summary>製品WS：デバイスにフォルダが変更されたことを通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableDeviceFolderChangedEvent()
        {
            // The gate for DeviceFolderChanged subscribers.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.DeviceFolderChanged != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>製品WS：デバイスにフォルダが変更されたことを通知</summary>
        internal bool DeviceFolderChangedInvoke(DeviceFolderStatusChangedEventArgs param)
        {
            if (!IsEnableDeviceFolderChangedEvent()) { return false; }

            try
            {
                // Marshals the device folder change with its DeviceFolderStatusChangedEventArgs.
                this.InvokeControl.Invoke(new DeviceFolderStatusChangedEventHandler(this.DeviceFolderChangedInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：デバイスにフォルダが変更されたことを通知メディエーター</summary>
        internal void DeviceFolderChangedInvokeMediator(object sender, DeviceFolderStatusChangedEventArgs param)
        {
            // Raises DeviceFolderChanged with this instance as the sender.
            this.DeviceFolderChanged(sender, param);
        }

        /// <summary>製品WS：デバイスの現在のメディアが切り替わったことを通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableDeviceChangeMediaEvent()
        {
            // The gate for the media-switch notice. It needs a live Control and at least one
            // DeviceChangeMedia handler.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.DeviceChangeMedia != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>製品WS：デバイスの現在のメディアが切り替わったことを通知</summary>
        internal bool DeviceChangeMediaInvoke(DeviceStatusChangeEventArgs param)
        {
            if (!IsEnableDeviceChangeMediaEvent()) { return false; }

            try
            {
                // Wraps the mediator in DeviceStatusChangedEventHandler and passes
                // DeviceStatusChangeEventArgs as the payload.
                this.InvokeControl.Invoke(new DeviceStatusChangedEventHandler(this.DeviceChangeMediaInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：デバイスの現在のメディアが切り替わったことを通知メディエーター</summary>
        internal void DeviceChangeMediaInvokeMediator(object sender, DeviceStatusChangeEventArgs param)
        {
            // Raises DeviceChangeMedia on the Control's thread.
            this.DeviceChangeMedia(sender, param);
        }

        /// <summary>製品WS：PCフォルダにアイテムが追加されたことを通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableItemAddedEvent()
        {
            // The gate for item additions in PC folders.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.ItemAdded != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：PCフォルダにアイテムが追加されたことを通知</summary>
        internal bool ItemAddedInvoke(ItemStatusChangedEventArgs param)
        {
            if (!IsEnableItemAddedEvent()) { return false; }

            try
            {
                // The item notices use ItemStatusChangedEventHandler. The call blocks until the
                // ItemAdded handlers finish.
                this.InvokeControl.Invoke(new ItemStatusChangedEventHandler(this.ItemAddedInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：PCフォルダにアイテムが追加されたことを通知メディエーター</summary>
        internal void ItemAddedInvokeMediator(object sender, ItemStatusChangedEventArgs param)
        {
            // Raises ItemAdded. Because the call is synchronous, the caller resumes only after
            // this returns.
            this.ItemAdded(sender, param);
        }

        /// <summary>製品WS：PCフォルダからアイテムが削除されたことを通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableItemDeletedEvent()
        {
            // The gate for ItemDeleted subscribers.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.ItemDeleted != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：PCフォルダからアイテムが削除されたことを通知</summary>
        internal bool ItemDeletedInvoke(ItemStatusChangedEventArgs param)
        {
            if (!IsEnableItemDeletedEvent()) { return false; }

            try
            {
                // Marshals the item deletion to the Control's thread, dropping any exception.
                this.InvokeControl.Invoke(new ItemStatusChangedEventHandler(this.ItemDeletedInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：PCフォルダからアイテムが削除されたことを通知メディエーター</summary>
        internal void ItemDeletedInvokeMediator(object sender, ItemStatusChangedEventArgs param)
        {
            // Raises ItemDeleted with this instance as the sender.
            this.ItemDeleted(sender, param);
        }

        /// <summary>製品WS：PCフォルダのアイテムが変更されたことを通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableItemChangedEvent()
        {
            // The gate for ItemChanged subscribers.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.ItemChanged != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：PCフォルダのアイテムが変更されたことを通知</summary>
        internal bool ItemChangedInvoke(ItemStatusChangedEventArgs param)
        {
            if (!IsEnableItemChangedEvent()) { return false; }

            try
            {
                // Same synchronous marshal as the other item notices.
                this.InvokeControl.Invoke(new ItemStatusChangedEventHandler(this.ItemChangedInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：PCフォルダのアイテムが変更されたことを通知メディエーター</summary>
        internal void ItemChangedInvokeMediator(object sender, ItemStatusChangedEventArgs param)
        {
            // Raises ItemChanged on the Control's thread.
            this.ItemChanged(sender, param);
        }

        /// <summary>製品WS：非同期処理が開始したことを通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableAsyncCommandStartedEvent()
        {
            // The gate for the start-of-async-command notice.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.AsyncCommandStarted != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：非同期処理が開始したことを通知</summary>
        internal bool AsyncCommandStartedInvoke(AsyncCommandStartedEventArgs param)
        {
            if (!IsEnableAsyncCommandStartedEvent()) { return false; }

            try
            {
                // Wraps the mediator in AsyncCommandStartedEventHandler. Subscribers see the start
                // before this Invoke call returns.
                this.InvokeControl.Invoke(new AsyncCommandStartedEventHandler(this.AsyncCommandStartedInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：非同期処理が開始したことを通知メディエーター</summary>
        internal void AsyncCommandStartedInvokeMediator(object sender, AsyncCommandStartedEventArgs param)
        {
            // Raises AsyncCommandStarted with the caller's AsyncCommandStartedEventArgs.
            this.AsyncCommandStarted(sender, param);
        }

        /// <summary>製品WS：非同期処理が終了したことを通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableAsyncCommandConmpletedEvent()
        {
            // The gate for the completion notice, under the name AsyncCommandConmpleted as spelled
            // in the event.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.AsyncCommandConmpleted != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：非同期処理が終了したことを通知</summary>
        internal bool AsyncCommandConmpletedInvoke(AsyncCommandCompletedEventArgs param)
        {
            if (!IsEnableAsyncCommandConmpletedEvent()) { return false; }

            try
            {
                // The completion payload type is AsyncCommandCompletedEventArgs. The call blocks
                // until the completion handlers return.
                this.InvokeControl.Invoke(new AsyncCommandCompletedEventHandler(this.AsyncCommandConmpletedInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：非同期処理が終了したことを通知メディエーター</summary>
        internal void AsyncCommandConmpletedInvokeMediator(object sender, AsyncCommandCompletedEventArgs param)
        {
            // Raises AsyncCommandConmpleted on the Control's thread.
            this.AsyncCommandConmpleted(sender, param);
        }

        /// <summary>製品WS：非同期処理でエラーが発生したことを通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableSyncCommandErrorEvent()
        {
            // The gate for SyncCommandError subscribers.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.SyncCommandError != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：非同期処理でエラーが発生したことを通知</summary>
        internal bool SyncCommandErrorInvoke(SyncCommandErrorEventArgs param)
        {
            if (!IsEnableSyncCommandErrorEvent()) { return false; }

            try
            {
                // Error notices use SyncCommandErrorEventHandler. An exception thrown by a handler
                // is dropped here as well.
                this.InvokeControl.Invoke(new SyncCommandErrorEventHandler(this.SyncCommandErrorInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：非同期処理でエラーが発生したことを通知メディエーター</summary>
        internal void SyncCommandErrorInvokeMediator(object sender, SyncCommandErrorEventArgs param)
        {
            // Raises SyncCommandError with this instance as the sender.
            this.SyncCommandError(sender, param);
        }

        /// <summary>製品WS：職種GUIDと優先順位が未設定であることを通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableRequestEditJobDataEvent()
        {
            // The gate for the job data edit request.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.RequestEditJobData != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：職種GUIDと優先順位が未設定であることを通知</summary>
        internal bool RequestEditJobDataInvoke(RequestEditJobDataEventArgs param)
        {
            if (!IsEnableRequestEditJobDataEvent()) { return false; }

            try
            {
                // Because Invoke blocks until the handlers return, the caller can read whatever
                // they leave in param once this method returns.
                this.InvokeControl.Invoke(new RequestEditJobDataEventHandler(this.RequestEditJobDataInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：職種GUIDと優先順位が未設定であることを通知メディエーター</summary>
        internal void RequestEditJobDataInvokeMediator(object sender, RequestEditJobDataEventArgs param)
        {
            // Raises RequestEditJobData on the Control's thread.
            this.RequestEditJobData(sender, param);
        }

        /// <summary>製品WS：デバイス転送対象を選択するダイアログを表示を通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableRequestDownloadSelectionEvent()
        {
            // The gate for the download selection request.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.RequestDownloadSelection != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：デバイス転送対象を選択するダイアログを表示を通知</summary>
        internal bool RequestDownloadSelectionInvoke(RequestDownloadSelectionEventArgs param)
        {
            if (!IsEnableRequestDownloadSelectionEvent()) { return false; }

            try
            {
                // The call is synchronous, so the caller waits here while the handlers run,
                // including any dialog they show.
                this.InvokeControl.Invoke(new RequestDownloadSelectionEventHandler(this.RequestDownloadSelectionInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：デバイス転送対象を選択するダイアログを表示を通知メディエーター</summary>
        internal void RequestDownloadSelectionInvokeMediator(object sender, RequestDownloadSelectionEventArgs param)
        {
            // Raises RequestDownloadSelection with the caller's RequestDownloadSelectionEventArgs.
            this.RequestDownloadSelection(sender, param);
        }

        /// <summary>製品WS：ディクテーション削除（1ファイルを同期処理）の進捗を通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableUpdateProgressDeleteDictationEvent()
        {
            // The gate for the dictation deletion progress event.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.UpdateProgressDeleteDictation != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：ディクテーション削除（1ファイルを同期処理）の進捗を通知</summary>
        internal bool UpdateProgressDeleteDictationInvoke(UpdateProgressEventArgs param)
        {
            if (!IsEnableUpdateProgressDeleteDictationEvent()) { return false; }

            try
            {
                // Every progress event uses UpdateProgressEventHandler. Each report blocks the
                // reporting thread until the handlers finish.
                this.InvokeControl.Invoke(new UpdateProgressEventHandler(this.UpdateProgressDeleteDictationInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：ディクテーション削除（1ファイルを同期処理）の進捗を通知メディエーター</summary>
        internal void UpdateProgressDeleteDictationInvokeMediator(object sender, UpdateProgressEventArgs param)
        {
            // Raises UpdateProgressDeleteDictation on the Control's thread.
            this.UpdateProgressDeleteDictation(sender, param);
        }

        /// <summary>製品WS：フォルダ削除の進捗を通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableUpdateProgressDeleteFolderEvent()
        {
            // The gate for folder deletion progress.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.UpdateProgressDeleteFolder != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：フォルダ削除の進捗を通知</summary>
        internal bool UpdateProgressDeleteFolderInvoke(UpdateProgressEventArgs param)
        {
            if (!IsEnableUpdateProgressDeleteFolderEvent()) { return false; }

            try
            {
                // Marshals one folder deletion progress report.
                this.InvokeControl.Invoke(new UpdateProgressEventHandler(this.UpdateProgressDeleteFolderInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：フォルダ削除の進捗を通知メディエーター</summary>
        internal void UpdateProgressDeleteFolderInvokeMediator(object sender, UpdateProgressEventArgs param)
        {
            // Raises UpdateProgressDeleteFolder with this instance as the sender.
            this.UpdateProgressDeleteFolder(sender, param);
        }

        /// <summary>製品WS：ディクテーションのインポート（1ファイルを同期処理）の進捗を通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableUpdateProgressImportFileEvent()
        {
            // The gate for import progress.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.UpdateProgressImportFile != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：ディクテーションのインポート（1ファイルを同期処理）の進捗を通知</summary>
        internal bool UpdateProgressImportFileInvoke(UpdateProgressEventArgs param)
        {
            if (!IsEnableUpdateProgressImportFileEvent()) { return false; }

            try
            {
                // Marshals one import progress report and swallows handler exceptions.
                this.InvokeControl.Invoke(new UpdateProgressEventHandler(this.UpdateProgressImportFileInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：ディクテーションのインポート（1ファイルを同期処理）の進捗を通知メディエーター</summary>
        internal void UpdateProgressImportFileInvokeMediator(object sender, UpdateProgressEventArgs param)
        {
            // Raises UpdateProgressImportFile.
            this.UpdateProgressImportFile(sender, param);
        }

        /// <summary>製品WS：ディクテーションファイルのエクスポート（1ファイルを同期処理）の進捗を通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableUpdateProgressExportDictationFileEvent()
        {
            // The gate for dictation export progress. Document export has its own separate event.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.UpdateProgressExportDictationFile != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：ディクテーションファイルのエクスポート（1ファイルを同期処理）の進捗を通知</summary>
        internal bool UpdateProgressExportDictationFileInvoke(UpdateProgressEventArgs param)
        {
            if (!IsEnableUpdateProgressExportDictationFileEvent()) { return false; }

            try
            {
                // Marshals one dictation export progress report.
                this.InvokeControl.Invoke(new UpdateProgressEventHandler(this.UpdateProgressExportDictationFileInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：ディクテーションファイルのエクスポート（1ファイルを同期処理）の進捗を通知メディエーター</summary>
        internal void UpdateProgressExportDictationFileInvokeMediator(object sender, UpdateProgressEventArgs param)
        {
            // Raises UpdateProgressExportDictationFile.
            this.UpdateProgressExportDictationFile(sender, param);
        }

        /// <summary>製品WS：ドキュメントファイルのエクスポート（1ファイルを同期処理）の進捗を通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableUpdateProgressExportDocumentFileEvent()
        {
            // The gate for document export progress.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.UpdateProgressExportDocumentFile != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：ドキュメントファイルのエクスポート（1ファイルを同期処理）の進捗を通知</summary>
        internal bool UpdateProgressExportDocumentFileInvoke(UpdateProgressEventArgs param)
        {
            if (!IsEnableUpdateProgressExportDocumentFileEvent()) { return false; }

            try
            {
                // Marshals one document export progress report.
                this.InvokeControl.Invoke(new UpdateProgressEventHandler(this.UpdateProgressExportDocumentFileInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：ドキュメントファイルのエクスポート（1ファイルを同期処理）の進捗を通知メディエーター</summary>
        internal void UpdateProgressExportDocumentFileInvokeMediator(object sender, UpdateProgressEventArgs param)
        {
            // Raises UpdateProgressExportDocumentFile.
            this.UpdateProgressExportDocumentFile(sender, param);
        }

        /// <summary>製品WS：コピー操作（1ファイルを同期処理）の進捗を通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableUpdateProgressPasteFileEvent()
        {
            // The gate for paste progress.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.UpdateProgressPasteFile != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：コピー操作（1ファイルを同期処理）の進捗を通知</summary>
        internal bool UpdateProgressPasteFileInvoke(UpdateProgressEventArgs param)
        {
            if (!IsEnableUpdateProgressPasteFileEvent()) { return false; }

            try
            {
                // Marshals one paste progress report to the Control's thread.
                this.InvokeControl.Invoke(new UpdateProgressEventHandler(this.UpdateProgressPasteFileInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：コピー操作（1ファイルを同期処理）の進捗を通知メディエーター</summary>
        internal void UpdateProgressPasteFileInvokeMediator(object sender, UpdateProgressEventArgs param)
        {
            // Raises UpdateProgressPasteFile.
            this.UpdateProgressPasteFile(sender, param);
        }

        /// <summary>製品WS：ドラッグ＆ドロップ操作（1ファイルを同期処理）の進捗を通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableUpdateProgressFileDropEvent()
        {
            // The gate for drag-and-drop progress. It is kept separate from paste progress even
            // though both operations share CopyItems.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.UpdateProgressFileDrop != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：ドラッグ＆ドロップ操作（1ファイルを同期処理）の進捗を通知</summary>
        internal bool UpdateProgressFileDropInvoke(UpdateProgressEventArgs param)
        {
            if (!IsEnableUpdateProgressFileDropEvent()) { return false; }

            try
            {
                // Marshals one drop progress report.
                this.InvokeControl.Invoke(new UpdateProgressEventHandler(this.UpdateProgressFileDropInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：ドラッグ＆ドロップ操作（1ファイルを同期処理）の進捗を通知メディエーター</summary>
        internal void UpdateProgressFileDropInvokeMediator(object sender, UpdateProgressEventArgs param)
        {
            // Raises UpdateProgressFileDrop.
            this.UpdateProgressFileDrop(sender, param);
        }

        /// <summary>製品WS：デバイスへ転送（1ファイルを同期処理）の進捗を通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableUpdateProgressUploadToDeviceEvent()
        {
            // The gate for upload-to-device progress.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.UpdateProgressUploadToDevice != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：デバイスへ転送（1ファイルを同期処理）の進捗を通知</summary>
        internal bool UpdateProgressUploadToDeviceInvoke(UpdateProgressEventArgs param)
        {
            if (!IsEnableUpdateProgressUploadToDeviceEvent()) { return false; }

            try
            {
                // Marshals one device upload progress report.
                this.InvokeControl.Invoke(new UpdateProgressEventHandler(this.UpdateProgressUploadToDeviceInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：デバイスへ転送（1ファイルを同期処理）の進捗を通知メディエーター</summary>
        internal void UpdateProgressUploadToDeviceInvokeMediator(object sender, UpdateProgressEventArgs param)
        {
            // Raises UpdateProgressUploadToDevice.
            this.UpdateProgressUploadToDevice(sender, param);
        }

        /// <summary>製品WS：デバイスからダウンロード（1ファイルを同期処理）の進捗を通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableUpdateProgressDownloadFromDeviceEvent()
        {
            // The gate for whole-folder device download progress.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.UpdateProgressDownloadFromDevice != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：デバイスからダウンロード（1ファイルを同期処理）の進捗を通知</summary>
        internal bool UpdateProgressDownloadFromDeviceInvoke(UpdateProgressEventArgs param)
        {
            if (!IsEnableUpdateProgressDownloadFromDeviceEvent()) { return false; }

            try
            {
                // Marshals one progress report for a whole-folder download.
                this.InvokeControl.Invoke(new UpdateProgressEventHandler(this.UpdateProgressDownloadFromDeviceInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：デバイスからダウンロード（1ファイルを同期処理）の進捗を通知メディエーター</summary>
        internal void UpdateProgressDownloadFromDeviceInvokeMediator(object sender, UpdateProgressEventArgs param)
        {
            // Raises UpdateProgressDownloadFromDevice.
            this.UpdateProgressDownloadFromDevice(sender, param);
        }

        /// <summary>製品WS：デバイスからのダウンロードの進捗を通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableUpdateProgressDownloadFilesFromDeviceEvent()
        {
            // The gate for progress on selected-file device downloads.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.UpdateProgressDownloadFilesFromDevice != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：デバイスからのダウンロードの進捗を通知</summary>
        internal bool UpdateProgressDownloadFilesFromDeviceInvoke(UpdateProgressEventArgs param)
        {
            if (!IsEnableUpdateProgressDownloadFilesFromDeviceEvent()) { return false; }

            try
            {
                // Marshals one progress report for a selected-file download.
                this.InvokeControl.Invoke(new UpdateProgressEventHandler(this.UpdateProgressDownloadFilesFromDeviceInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：デバイスからのダウンロードの進捗を通知メディエーター</summary>
        internal void UpdateProgressDownloadFilesFromDeviceInvokeMediator(object sender, UpdateProgressEventArgs param)
        {
            // Raises UpdateProgressDownloadFilesFromDevice.
            this.UpdateProgressDownloadFilesFromDevice(sender, param);
        }

        /// <summary>製品WS：ディクテーションファイルの暗号化（1ファイルを同期処理）の進捗を通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableUpdateProgressEncryptDictationFileEvent()
        {
            // The gate for dictation encryption progress.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.UpdateProgressEncryptDictationFile != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：ディクテーションファイルの暗号化（1ファイルを同期処理）の進捗を通知</summary>
        internal bool UpdateProgressEncryptDictationFileInvoke(UpdateProgressEventArgs param)
        {
            if (!IsEnableUpdateProgressEncryptDictationFileEvent()) { return false; }

            try
            {
                // Marshals one dictation encryption progress report.
                this.InvokeControl.Invoke(new UpdateProgressEventHandler(this.UpdateProgressEncryptDictationFileInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：ディクテーションファイルの暗号化（1ファイルを同期処理）の進捗を通知メディエーター</summary>
        internal void UpdateProgressEncryptDictationFileInvokeMediator(object sender, UpdateProgressEventArgs param)
        {
            // Raises UpdateProgressEncryptDictationFile.
            this.UpdateProgressEncryptDictationFile(sender, param);
        }

        /// <summary>製品WS：ドキュメントの暗号化（1ファイルを同期処理）の進捗を通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableUpdateProgressEncryptDocumentFileEvent()
        {
            // The gate for document encryption progress.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.UpdateProgressEncryptDocumentFile != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：ドキュメントの暗号化（1ファイルを同期処理）の進捗を通知</summary>
        internal bool UpdateProgressEncryptDocumentFileInvoke(UpdateProgressEventArgs param)
        {
            if (!IsEnableUpdateProgressEncryptDocumentFileEvent()) { return false; }

            try
            {
                // Marshals one document encryption progress report.
                this.InvokeControl.Invoke(new UpdateProgressEventHandler(this.UpdateProgressEncryptDocumentFileInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：ドキュメントの暗号化（1ファイルを同期処理）の進捗を通知メディエーター</summary>
        internal void UpdateProgressEncryptDocumentFileInvokeMediator(object sender, UpdateProgressEventArgs param)
        {
            // Raises UpdateProgressEncryptDocumentFile.
            this.UpdateProgressEncryptDocumentFile(sender, param);
        }

        /// <summary>製品WS：ディクテーションファイルの復号（1ファイルを同期処理）の進捗を通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableUpdateProgressDecryptDictationFileEvent()
        {
            // The gate for dictation decryption progress.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.UpdateProgressDecryptDictationFile != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：ディクテーションファイルの復号（1ファイルを同期処理）の進捗を通知</summary>
        internal bool UpdateProgressDecryptDictationFileInvoke(UpdateProgressEventArgs param)
        {
            if (!IsEnableUpdateProgressDecryptDictationFileEvent()) { return false; }

            try
            {
                // Marshals one dictation decryption progress report.
                this.InvokeControl.Invoke(new UpdateProgressEventHandler(this.UpdateProgressDecryptDictationFileInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：ディクテーションファイルの復号（1ファイルを同期処理）の進捗を通知メディエーター</summary>
        internal void UpdateProgressDecryptDictationFileInvokeMediator(object sender, UpdateProgressEventArgs param)
        {
            // Raises UpdateProgressDecryptDictationFile.
            this.UpdateProgressDecryptDictationFile(sender, param);
        }

        /// <summary>製品WS：ドキュメントの復号（1ファイルを同期処理）の進捗を通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableUpdateProgressDecryptDocumentFileEvent()
        {
            // The gate for document decryption progress.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.UpdateProgressDecryptDocumentFile != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：ドキュメントの復号（1ファイルを同期処理）の進捗を通知</summary>
        internal bool UpdateProgressDecryptDocumentFileInvoke(UpdateProgressEventArgs param)
        {
            if (!IsEnableUpdateProgressDecryptDocumentFileEvent()) { return false; }

            try
            {
                // Marshals one document decryption progress report.
                this.InvokeControl.Invoke(new UpdateProgressEventHandler(this.UpdateProgressDecryptDocumentFileInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：ドキュメントの復号（1ファイルを同期処理）の進捗を通知メディエーター</summary>
        internal void UpdateProgressDecryptDocumentFileInvokeMediator(object sender, UpdateProgressEventArgs param)
        {
            // Raises UpdateProgressDecryptDocumentFile.
            this.UpdateProgressDecryptDocumentFile(sender, param);
        }

        /// <summary>製品WS：ディクテーションファイルの結合の進捗を通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableUpdateProgressJoinDictationEvent()
        {
            // The gate for join progress.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.UpdateProgressJoinDictation != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：ディクテーションファイルの結合の進捗を通知</summary>
        internal bool UpdateProgressJoinDictationInvoke(UpdateProgressEventArgs param)
        {
            if (!IsEnableUpdateProgressJoinDictationEvent()) { return false; }

            try
            {
                // Marshals one join progress report.
                this.InvokeControl.Invoke(new UpdateProgressEventHandler(this.UpdateProgressJoinDictationInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：ディクテーションファイルの結合の進捗を通知メディエーター</summary>
        internal void UpdateProgressJoinDictationInvokeMediator(object sender, UpdateProgressEventArgs param)
        {
            // Raises UpdateProgressJoinDictation.
            this.UpdateProgressJoinDictation(sender, param);
        }

        /// <summary>製品WS：ディクテーションファイルの分割の進捗を通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableUpdateProgressSplitDictationEvent()
        {
            // The gate for split progress.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.UpdateProgressSplitDictation != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：ディクテーションファイルの分割の進捗を通知</summary>
        internal bool UpdateProgressSplitDictationInvoke(UpdateProgressEventArgs param)
        {
            if (!IsEnableUpdateProgressSplitDictationEvent()) { return false; }

            try
            {
                // Marshals one split progress report.
                this.InvokeControl.Invoke(new UpdateProgressEventHandler(this.UpdateProgressSplitDictationInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：ディクテーションファイルの分割の進捗を通知メディエーター</summary>
        internal void UpdateProgressSplitDictationInvokeMediator(object sender, UpdateProgressEventArgs param)
        {
            // Raises UpdateProgressSplitDictation.
            this.UpdateProgressSplitDictation(sender, param);
        }

        /// <summary>製品WS：ディクテーションファイル変換（1ファイルを同期処理）の進捗を通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableUpdateProgressConvertDictationEvent()
        {
            // The gate for format conversion progress.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.UpdateProgressConvertDictation != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：ディクテーションファイル変換（1ファイルを同期処理）の進捗を通知</summary>
        internal bool UpdateProgressConvertDictationInvoke(UpdateProgressEventArgs param)
        {
            if (!IsEnableUpdateProgressConvertDictationEvent()) { return false; }

            try
            {
                // Marshals one conversion progress report.
                this.InvokeControl.Invoke(new UpdateProgressEventHandler(this.UpdateProgressConvertDictationInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：ディクテーションファイル変換（1ファイルを同期処理）の進捗を通知メディエーター</summary>
        internal void UpdateProgressConvertDictationInvokeMediator(object sender, UpdateProgressEventArgs param)
        {
            // Raises UpdateProgressConvertDictation.
            this.UpdateProgressConvertDictation(sender, param);
        }

        /// <summary>製品WS：音声認識処理を開始（1ファイルを同期処理）の進捗を通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableUpdateProgressStartDNSEvent()
        {
            // The gate for speech recognition progress. There is no separate training progress
            // event in this region.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.UpdateProgressStartDNS != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：音声認識処理を開始（1ファイルを同期処理）の進捗を通知</summary>
        internal bool UpdateProgressStartDNSInvoke(UpdateProgressEventArgs param)
        {
            if (!IsEnableUpdateProgressStartDNSEvent()) { return false; }

            try
            {
                // Marshals one speech recognition progress report.
                this.InvokeControl.Invoke(new UpdateProgressEventHandler(this.UpdateProgressStartDNSInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：音声認識処理を開始（1ファイルを同期処理）の進捗を通知メディエーター</summary>
        internal void UpdateProgressStartDNSInvokeMediator(object sender, UpdateProgressEventArgs param)
        {
            // Raises UpdateProgressStartDNS.
            this.UpdateProgressStartDNS(sender, param);
        }

        /// <summary>製品WS：サーバーへのアップロードの進捗を通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableUpdateProgressUploadToServerEvent()
        {
            // The gate for server upload progress.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.UpdateProgressUploadToServer != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：サーバーへのアップロードの進捗を通知</summary>
        internal bool UpdateProgressUploadToServerInvoke(UpdateProgressEventArgs param)
        {
            if (!IsEnableUpdateProgressUploadToServerEvent()) { return false; }

            try
            {
                // Marshals one server upload progress report.
                this.InvokeControl.Invoke(new UpdateProgressEventHandler(this.UpdateProgressUploadToServerInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：サーバーへのアップロードの進捗を通知メディエーター</summary>
        internal void UpdateProgressUploadToServerInvokeMediator(object sender, UpdateProgressEventArgs param)
        {
            // Raises UpdateProgressUploadToServer.
            this.UpdateProgressUploadToServer(sender, param);
        }

        /// <summary>製品WS：更新ボタンによるフォルダ更新通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableManualRefreshFolderNoticeEvent()
        {
            // The gate for the manual refresh notice. Manual and timer-driven refreshes are
            // separate events sharing RefreshFolderEventHandler.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.ManualRefreshFolderNotice != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：更新ボタンによるフォルダ更新通知</summary>
        internal bool ManualRefreshFolderNoticeInvoke(RefreshFolderEventArgs param)
        {
            if (!IsEnableManualRefreshFolderNoticeEvent()) { return false; }

            try
            {
                // Marshals the manual refresh notice with its RefreshFolderEventArgs.
                this.InvokeControl.Invoke(new RefreshFolderEventHandler(this.ManualRefreshFolderNoticeInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：更新ボタンによるフォルダ更新通知メディエーター</summary>
        internal void ManualRefreshFolderNoticeInvokeMediator(object sender, RefreshFolderEventArgs param)
        {
            // Raises ManualRefreshFolderNotice.
            this.ManualRefreshFolderNotice(sender, param);
        }

        /// <summary>製品WS：自動更新タイマーによるフォルダ更新通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableAutoRefreshFolderNoticeEvent()
        {
            // The gate for the timer-driven refresh notice.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.AutoRefreshFolderNotice != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：自動更新タイマーによるフォルダ更新通知</summary>
        internal bool AutoRefreshFolderNoticeInvoke(RefreshFolderEventArgs param)
        {
            if (!IsEnableAutoRefreshFolderNoticeEvent()) { return false; }

            try
            {
                // Marshals the automatic refresh notice. The timer's thread waits here until the
                // handlers return.
                this.InvokeControl.Invoke(new RefreshFolderEventHandler(this.AutoRefreshFolderNoticeInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：自動更新タイマーによるフォルダ更新通知メディエーター</summary>
        internal void AutoRefreshFolderNoticeInvokeMediator(object sender, RefreshFolderEventArgs param)
        {
            // Raises AutoRefreshFolderNotice.
            this.AutoRefreshFolderNotice(sender, param);
        }

        /// <summary>製品WS：指示コメントによる強制的なジョブデータ編集通知が呼ばれているかどうかを返す</summary>
        internal bool IsEnableEditJobDataShowEvent()
        {
            // The gate for the forced job data edit. Its Invoke and mediator methods carry an
            // Enable prefix that the other trios lack.
            if (this.InvokeControl != null && !this.InvokeControl.IsDisposed && this.EditJobDataShow != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>製品WS：指示コメントによる強制的なジョブデータ編集通知</summary>
        internal bool EnableEditJobDataShowInvoke(EditJobDataShowEventArgs param)
        {
            if (!IsEnableEditJobDataShowEvent()) { return false; }

            try
            {
                // Marshals the EditJobDataShowEventArgs to the Control's thread and waits for the
                // handlers.
                this.InvokeControl.Invoke(new EditJobDataShowEventHandler(this.EnableEditJobDataShowInvokeMediator), new object[] { this, param });
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>製品WS：指示コメントによる強制的なジョブデータ編集通知メディエーター</summary>
        internal void EnableEditJobDataShowInvokeMediator(object sender, EditJobDataShowEventArgs param)
        {
            // Raises EditJobDataShow with this instance as the sender.
            this.EditJobDataShow(sender, param);
        }

        #endregion

        #region プロセッサーへのラッパー関数
        /// <summary>
        /// 送信予約の取得
        /// </summary>
        /// <param name="method">送信方法</param>
        /// <param name="sendItems">送信予約のリスト(参照)</param>
        /// <returns>実行結果</returns>
        internal ResultCode GetSendItems(SendReceiveMethod method, out List<SendItem> sendItems)
        {
            // Reads myProcessor directly rather than through Processor, so it uses this object's
            // own field.
            return this.myProcessor.GetSendItems(method, out sendItems);
        }

        /// <summary>
        /// *.tm* 送信予約の取得
        /// </summary>
        /// <param name="method">送信方法</param>
        /// <param name="sendItems">送信予約のリスト(参照)</param>
        /// <returns>実行結果</returns>
        internal ResultCode GetSendItemsForTmDictation(SendReceiveMethod method, out List<SendItem> sendItems)
        {
            // The same GetSendItems call, narrowed with ItemParam.ITEM_DICTATION.
            return this.myProcessor.GetSendItems(method, out sendItems, FileOperationProcessor.ItemParam.ITEM_DICTATION);
        }

        /// <summary>
        /// 送信完了の保存
        /// </summary>
        /// <param name="sentItems">送信完了アイテムのリスト</param>
        /// <param name="method">送信方法</param>
        /// <returns>実行結果</returns>
        internal ResultCode SaveSentItem(List<SentItemSet> sentItems, SendReceiveMethod method)
        {
            // The argument order changes: the processor takes the method first, then the list.
            return this.myProcessor.SaveSentItem(method, sentItems);
        }

        /// <summary>
        /// 受信済みファイルの保存
        /// </summary>
        /// <param name="receivedFileInfo">保存対象ファイル情報</param>
        /// <param name="arySaveFile">保存したファイル情報(参照)</param>
        /// <param name="aryErrorFile">保存しなかったファイル情報(参照)</param>
        /// <returns>実行結果</returns>
        internal ResultCode SaveReceiveFile(bool isMail, List<ReceivedFiles> receivedFileInfo, out string[] arySaveFile, ref List<TransferErrorData> aryErrorFile)
        {
            // arySaveFile is an out parameter, while aryErrorFile is ref: the caller supplies the
            // error list, and it may come back with entries added.
            return this.myProcessor.SaveReceiveFile(isMail, receivedFileInfo, out arySaveFile, ref aryErrorFile);
        }

        /// <summary>
        /// 受信完了通知の送信
        /// </summary>
        internal void ExecuteNotifcation()
        {
            // Takes no arguments and returns no result. The processor works entirely from its own
            // state.
            this.myProcessor.ExecuteNotifcation();
        }

        /// <summary>
        /// ディクテーションを作成する前処理
        /// </summary>
        /// <param name="newFilePath">作成することが予測されるファイルのフルパス</param>
        /// <returns>成功ならtrue 失敗ならfalse</returns>
        internal bool ReadyForMakeDictationFile(string newFilePath)
        {
            // The step before a new dictation file is created. AfterMakeDictationFile is the
            // matching step afterwards, called with the same path.
            return this.Processor.ReadyForMakeDictationFile(newFilePath);
        }

        /// <summary>
        /// ディクテーションを作成した後処理
        /// </summary>
        /// <param name="newFilePath">作成するはずだったファイルのフルパス</param>
        /// <param name="success">ファイルの作成が成功していればtrue、失敗していたらfalse</param>
        /// <param name="newDictationRef">作成されたディクテーションリファレンス</param>
        /// <returns>成功ならtrue 失敗ならfalse</returns>
        internal bool AfterMakeDictationFile(string newFilePath, bool success, out DictationReference newDictationRef)
        {
            // success tells the processor whether creation worked. newDictationRef is whatever the
            // processor sets.
            return this.Processor.AfterMakeDictationFile(newFilePath, success, out newDictationRef);
        }

        /// <summary>
        /// ディクテーションファイルの削除処理
        /// </summary>
        /// <param name="filePath">削除するファイルのパス</param>
        /// <returns></returns>
        internal ResultCode DeleteDictationFile(string filePath)
        {
            // Deletes by file path rather than by reference, unlike DeleteDictation.
            return this.Processor.DeleteDictationFile(filePath);
        }

        /// <summary>
        /// ディクテーションファイルの更新処理（録音終了時）
        /// </summary>
        /// <param name="filePath">更新するファイルのパス</param>
        /// <param name="newDictationRef">新規ディクテーションリファレンス</param>
        /// <returns></returns>
        internal ResultCode UpdateDictationFileAfterRecording(string filePath, out DictationReference newDictationRef)
        {
            // Called with the path of a file whose recording has just ended. The processor hands
            // back a new reference through newDictationRef.
            return this.Processor.UpdateDictationFileAfterRecording(filePath, out newDictationRef);
        }

        /// <summary>
        /// ディクテーションコピー時の管理情報引継ぎメソッド
        /// コピー時のみ、DSS管理情報取得
        /// </summary>
        /// <param name="srcDictation">ディクテーションリファレンス(コピー元)</param>
        /// <param name="destDictation">ディクテーションリファレンス(コピー先)</param>
        /// <returns>SUCCESE:成功　FAILED:失敗</returns>
        internal ResultCode CopyDictationManagedInfo(DictationReference srcDictation, DictationReference destDictation)
        {
            // Copies managed information from srcDictation to destDictation through the processor,
            // in that direction.
            return this.Processor.CopyDictationManagedInfo(srcDictation, destDictation);
        }

        /// <summary>
        /// 選択された音声データに対し、指示コメントを関連付ける
        /// </summary>
        /// <param name="dictation"></param>
        /// <returns></returns>
        internal ResultCode AssociateInstructionComment(DictationReference dictation)
        {
            // Takes only the dictation. The processor finds the comment to associate.
            return this.Processor.AssociateInstructionComment(dictation);
        }

        /// <summary>
        /// 音声データに対するトランスクリプションスクリプトファイルの関連付け解除を行う
        /// </summary>
        /// <param name="dictation"></param>
        /// <returns></returns>
        internal ResultCode RemoveAssociateInstructionComment(DictationReference dictation)
        {
            // The reverse of AssociateInstructionComment for the same dictation.
            return this.Processor.RemoveAssociateInstructionComment(dictation);
        }
        #endregion
    }
}
