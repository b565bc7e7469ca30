/*
 * Copies or moves one work item, meaning a dictation or document file with its instruction-comment
 * file, linked work document and management file, into a destination folder. On the way it can
 * decrypt the file, convert it to another audio format and encrypt it, as the folder settings or
 * the caller ask. The constructor reads the folder's encryption and conversion settings. Callers
 * may then set passwords, rename options and a progress callback before calling Execute. Execute
 * builds the output path through a chain of rename steps, turns the needed stages into a bit mask,
 * and either copies the file set directly or runs the stages on temporary copies before moving the
 * result into place. All stages report progress through one shared sub-range and one cancel flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using DSS.FolderLib;
using DSS.DictationLib;
using DSS.UtilityLib;
using DSS.PlayerLib;
using DSS.WorkflowLib;
using OptionManagement;


using DssFileFormat = DSS.DssFormat.DssFileFormat;
using DSS.FileOperationLib.Log;


namespace DSS.FileOperationLib
{
  /// <summary>
  /// Each instance serves one work item and one destination. OutputPath is recomputed on every
  /// read, and with AutoRename its result depends on which files exist at that moment. Execute and
  /// the staged helpers therefore read it more than once.
  /// </summary>
  internal class FileCopyAutoConvert
  {
    private const string className = "FileCopyAutoConvert";
    private const bool NonVPN = false;
    /// <summary>
    /// Upper bound for both the output path and its management-file path; a longer path makes
    /// Execute return NotNetPath before any file is touched.
    /// </summary>
    private const uint MAX_PATH = 259;

    /// <summary>
    /// Filled in only after a successful Execute and read back through IsEncrypted; it stays
    /// Unknown until then.
    /// </summary>
    internal enum EncryptType : int
    {
      Unknown = 0,
      None,                     //非暗号ファイル
      Manual,                   //手動設定のパスワードで暗号化された
      Auto,                     //自動設定のパスワードで暗号化された
    }

    /// <summary>
    /// Receives overall progress from 0 to 100. Returning true asks for cancellation, and
    /// CallUpdateProgress latches that answer in the cancel field.
    /// </summary>
    internal delegate bool ProgressCallback(int progress);

    /// <summary>
    /// Bit flags that Execute combines into the process mask. FileCopyWithProcess counts stages by
    /// testing bits 0 to 2 with 1u &lt;&lt; i, so these values must stay the three lowest bits.
    /// </summary>
    protected const uint PROCESSJOB_DECRYPT = 0x01;
    protected const uint PROCESSJOB_CONVERT = 0x02;
    protected const uint PROCESSJOB_ENCRYPT = 0x04;

    //処理用フィールド
    private bool enableOffline = true;
    /// <summary>
    /// Destination settings. When this is null, Execute returns InvalidParam and the path
    /// properties return an empty string.
    /// </summary>
    private FolderReference destFolder = null;
    private WorkItemProperties workItem = null;
    private string decryptPassword = null;
    private string encryptPassword = null;
    /// <summary>
    /// Password taken from folder auto-encryption. SetEncryptInfo and FileCopyWithProcess compare
    /// encryptPassword with it to tell automatic encryption from manual encryption.
    /// </summary>
    private string autoEncryptPassword = null;
    private string newName = null;
    /// <summary>
    /// Target audio format. None means there is no convert stage and ConvertRename leaves the
    /// extension unchanged.
    /// </summary>
    private AudioFormat convertFormat = AudioFormat.None;
    private System.Collections.ArrayList renameFormat = null;
    private uint renameFormatSeparator = 0;
    private bool autoRename = false;
    private bool isImportExportProcess = false;
    private ProgressCallback callbackFunc = null;
    /// <summary>
    /// Current sub-range of overall progress. Each stage sets it before starting work that reports
    /// through EncDecCallback or the converter loop. Those reporters scale their own 0–100 into
    /// this range and cap the result at 99.
    /// </summary>
    private int progressMax = 99;
    private int progressMin = 0;
    /// <summary>
    /// Set by CallUpdateProgress when the callback returns true and never reset. Once cancelled,
    /// every later progress call on this instance also reports cancel.
    /// </summary>
    private bool cancel = false;
    /// <summary>
    /// Cached online state of the destination: -1 means not checked yet, 1 online, 0 offline. The
    /// first GetDestFolderPath call fills it, and later calls reuse it.
    /// </summary>
    private int onlineFolder = -1;
    /// <summary>
    /// True only when the password comes from the folder's auto-encryption. CheckEncryptPassword
    /// prompts only in that case, and FileCopyWithProcess marks the location encrypted only then.
    /// </summary>
    private bool bEncryptFolder = false;
    private bool isPermitEncryption = true; //暗号化出来るものかどうか
    /// <summary>
    /// Set to High by the constructor only for DS2 items going to a High-format folder; otherwise
    /// it keeps the enum default unless the dialog or the setter changes it.
    /// </summary>
    private EncryptionFormatType encryptionFormat;
    /// <summary>
    /// Result of the last successful Execute; SetEncryptInfo writes both fields together.
    /// </summary>
    private EncryptType encryptedInfo_Type = EncryptType.Unknown;
    private string encryptedInfo_Password = null;

    #region 拡張機能追加(振り分けで上書きする)
    // 拡張機能追加(このクラスの使用元でファイルフォーマット文字列が決まっているので、ファイル名を使わない文字列で上書きする)
    private bool bForceRename = false;
    #endregion
 

    
    //入力用フィールド
    private TrashDictationInfo trashInfo = null;

    /// <summary>
    /// [DWSU-348]_テキストデータ自動暗号化オプションが選択されていると、校正者キューにログインした時に、使用していない暗号化パスワードの入力ダイアログが表示される不具合の修正。
    /// </summary>
    internal delegate bool DisplayEnprypDialogEventHandler(out string passward, out EncryptionFormatType encryptFormat, string name, DssFileFormat fileFormat);
    /// <summary>
    /// Raised by CheckEncryptPassword. The handler's out values overwrite encryptPassword and
    /// encryptionFormat directly.
    /// </summary>
    internal event DisplayEnprypDialogEventHandler displayEncryptDialog;


    /// <summary>
    /// Derives encryption and conversion settings from the destination. Reply encryption with a
    /// user password wins over folder auto-encryption for document e-mail or FTP folders. Otherwise
    /// auto-encryption applies when it is enabled with a non-null password. Conversion is taken
    /// from the folder only when the item has a file format and auto-conversion names a format.
    /// </summary>
    internal FileCopyAutoConvert(FolderReference destFolder, WorkItemProperties workItem)
    {
      string mN = className;
      string mF = "Constructor";
      object[] args = new object[] { (destFolder != null) ? Logging.Str(destFolder.TargetPath) : "(null)", (workItem != null) ? workItem.FileName : "(null)" };
      DSS.FileOperationLib.Log.Logging.Info(mN, mF, Logging.Args(args));

      this.destFolder = destFolder;
      this.workItem = workItem;
      if (this.destFolder != null && this.workItem != null)
      {
        // Evaluated before any password setup. A false result skips the whole block below, leaving
        // encryptPassword null, so IsProcessEncrypt stays false.
        isPermitEncryption = IsPermitEncryption(workItem.ObjectKind, this.destFolder.FolderType);
        // High format is chosen only for DS2 items; other formats keep the default even if the
        // folder asks for High.
        if ((this.destFolder.EncryptionFormat != null) && (this.workItem.FileFormat == DssFileFormat.DS2) &&
           (this.destFolder.EncryptionFormat.EncryptionFormatIs == EncryptionFormatType.High))  
        {
          encryptionFormat = EncryptionFormatType.High;
        }
        if (isPermitEncryption)
        {
          bool isReplyEncryption = false;
          if (this.destFolder.FolderType == FolderType.DocumentEMail || this.destFolder.FolderType == FolderType.DocumentFTP)
          {
            // Example: a document going to an FTP folder whose item carries a non-empty user reply
            // password is encrypted with that password, bEncryptFolder stays false, and folder
            // auto-encryption is skipped.
            if ((workItem.ReplyEncryption != null) && (workItem.ReplyEncryption.EncryptionType==ReplyEncryption.EncryptionPlace.User) &&
              (workItem.ReplyEncryption.Password != null) && (workItem.ReplyEncryption.Password.Length > 0))
            {
              bEncryptFolder = false;
              encryptPassword = workItem.ReplyEncryption.Password;
              isReplyEncryption = true;
            }
          }
          if (!isReplyEncryption &&
               (this.destFolder.AutoEncryption != null) && (this.destFolder.AutoEncryption.Enabled == true) &&
               (this.destFolder.Password != null) && (this.destFolder.Password.Enabled == true) &&
               (this.destFolder.Password.PasswordIs != null))
          {
            // Enabled is already known to be true here, so this always sets bEncryptFolder to
            // true.
            bEncryptFolder = destFolder.AutoEncryption.Enabled;
            autoEncryptPassword = this.destFolder.Password.PasswordIs;
            encryptPassword = autoEncryptPassword;
            if (this.destFolder.FolderType == FolderType.DocumentEMail || this.destFolder.FolderType == FolderType.DocumentFTP)
            {
              // Writes into the caller's work item rather than a copy, so the system password
              // travels with that item from now on.
              workItem.ReplyEncryption= new ReplyEncryption(ReplyEncryption.EncryptionPlace.System, encryptPassword);
            }

			//原稿校正 編集（[FNFT-635]）
			if (FileOperation.Instance.Processor.MyModuleType == ModuleType.TranscriptionModule)
			{
				// In the transcription module the same system reply entry is also attached for
				// dictation e-mail and FTP destinations.
				if (this.destFolder.FolderType == FolderType.DictationEmail || this.destFolder.FolderType == FolderType.DictationFTP)
				{
					workItem.ReplyEncryption = new ReplyEncryption(ReplyEncryption.EncryptionPlace.System, encryptPassword);
				}
			}

		  }
        }
        // A NON-format item never gets a convert stage; otherwise the folder's format is used as
        // it is.
        if ((this.workItem.FileFormat != DssFileFormat.NON) && (this.destFolder.AutoConversion != null) &&
            (this.destFolder.AutoConversion.Enabled == true) &&
            (this.destFolder.AutoConversion.Format != AudioFormat.None))
        {
          convertFormat = this.destFolder.AutoConversion.Format;
        }
      }
    }

    /// <summary>
    /// Returns false only in the transcription module, for dictation items whose destination is not
    /// a dictation e-mail or FTP folder. Every other combination permits encryption.
    /// </summary>
    private bool IsPermitEncryption(DSS.DictationXMLLib.WorkItemKind workItemKind, FolderType myFolderType)
    {
      bool bRet = true;

      //校正編集以外はすべて暗号化できるが、校正編集時は、音声ファイルはSubFolderにのみ複写できる（暗号化できない）
      if ( FileOperation.Instance.Processor.MyModuleType == ModuleType.TranscriptionModule )
      {
        if (workItemKind == DSS.DictationXMLLib.WorkItemKind.Dictation)
        {
          if (myFolderType == FolderType.DictationEmail || myFolderType == FolderType.DictationFTP)
          {
            //校正編集の定型文交付（[FNFT-635]）が音声を暗号化候補にあげる
            bRet = true;
          }
          else
          {
            bRet = false; //校正編集の原稿作成交付では文書ファイルのみ暗号化候補にあげる
          }
        }
      }
      return bRet;
    }
    
    /// <summary>
    /// Password for opening an encrypted source. A non-empty value on an encrypted item turns on
    /// the decrypt stage, and the converter receives it as well.
    /// </summary>
    internal string DecryptPassword 
    {
      get
      {
        return decryptPassword;
      }
      set
      {	
        decryptPassword = value;
      }
    }


    /// <summary>
    /// Setting this replaces any password the constructor chose. A non-empty value turns on the
    /// encrypt stage while isPermitEncryption holds.
    /// </summary>
    internal string EncryptPassword
    {
      get { return encryptPassword; }
      set { encryptPassword = value; }
    }

    /// <summary>
    /// Changing this after construction affects both IsProcessConvert and the extension chosen by
    /// ConvertRename.
    /// </summary>
    internal AudioFormat ConvertFormat
    {
      get
      {
        return convertFormat;
      }
      set
      {
        convertFormat = value;
      }
    }

    /// <summary>
    /// When non-null, SpecifiedRename keeps only its base name and adds the extension produced by
    /// the earlier rename steps.
    /// </summary>
    internal string NewName
    {
      get { return newName; }
      set { newName = value; }
    }

    /// <summary>
    /// Rule list that CustomRename hands to DictationRename together with RenameFormatSeparator.
    /// </summary>
    internal System.Collections.ArrayList RenameFormat
    {
      get
      {
        return renameFormat;
      }
      set
      {
        renameFormat = value;
      }
    }

    internal uint RenameFormatSeparator
    {
      get
      {
        return renameFormatSeparator;
      }
      set
      {
        renameFormatSeparator = value;
      }
    }

    /// <summary>
    /// 同一ファイル存在時の自動リネームフラグ
    /// true：自動リネーム   false：上書き保存
    /// </summary>
    internal bool AutoRename
    {
      get
      {
        return autoRename;
      }
      set
      {
        autoRename = value;
      }
    }

    /// <summary>
    /// When true and the destination is offline, GetDestFolderPath substitutes the processor's
    /// offline path.
    /// </summary>
    internal bool EnableOffline
    {
      get { return enableOffline; }
      set { enableOffline = value; }
    }

    //WorkItemProperties.LinkFilePathの設定
    internal bool IsImportExportProcess
    {
      get
      {
        return isImportExportProcess;
      }
      set
      {
        // Setting true clears the work item's link path and VR work document at once, so those
        // references are not carried to the destination. Setting false leaves them unchanged.
        isImportExportProcess = value;
        if (workItem != null)
        {
          if (isImportExportProcess == true)
          {
            workItem.LinkFilePath = string.Empty;
            //ワークフローサーバー: リンクデータファイルを含むタスクをエクスポート、インポートすると編集ソフトでリンクされている音声が変わってしまう。
            workItem.VRWorkDoc= string.Empty;
          }
        }
      }
    }


    #region 拡張機能追加(振り分けで上書きする)
    // 拡張機能追加(振り分けでファイルフォーマットが決まっていて、文字列を上書きする必要があるとき)
    internal bool ForceRename
    {
      // When true, OutputPath calls FileRename, which asks for a sequential name whenever
      // AutoRename is on, even if no file exists. Otherwise FileExistRename renames only over an
      // existing file.
      get { return bForceRename; }
      set { bForceRename = value; }
    }
    #endregion
    

    internal string OutputPath
    {
      get
      {
        string name = "";
        // Builds folder plus source name, then applies the decrypt, convert, encrypt, specified,
        // custom and existing-file renames in that order. Example: rec.wav with encryption only
        // becomes rec.$wav. rec.$dss with decryption and DS2 conversion becomes rec.dss, then
        // rec.ds2, and the encrypt step adds no marker for DS2.
        if ((destFolder != null) && (workItem != null))
        {
          try
          {
            name = Path2.Combine(GetDestFolderPath(), workItem.FileName);
            name = DecryptRename(name);
            name = ConvertRename(name);
            name = EncryptRename(name);
            name = SpecifiedRename(name);
          }
          catch (Exception)
          {
            // An exception in the first four steps empties the name, and Execute treats an empty
            // name as an error.
            name = string.Empty;
          }

          // Failures in the custom or sequential rename are swallowed and leave the name from the
          // earlier steps.
          try
          {
            name = CustomRename(name);
            #region 拡張機能追加(振り分け)
            if (true == bForceRename)
            {
              name = FileRename(name);
            }
            else
            {
              name = FileExistRename(name);
            }
            #endregion
          }
          catch (Exception)
          {
          }
        }
        return name;
      }
    }

    /// <summary>
    /// This and the next two properties return file names only, with no folder, after the first
    /// one, two or three rename steps. Unlike OutputPath, they skip the specified, custom and
    /// existing-file renames and catch no exceptions.
    /// </summary>
    internal string DecryptedFileName
    {
      get
      {
        string name = "";
        if ((destFolder != null) && (workItem != null))
        {
          name = Path2.Combine(GetDestFolderPath(), workItem.FileName);
          name = DecryptRename(name);
          name = Path.GetFileName(name);
        }
        return name;
      }
    }

    internal string ConvertedFileName
    {
      get
      {
        string name = "";
        if ((destFolder != null) && (workItem != null))
        {
          name = Path2.Combine(GetDestFolderPath(), workItem.FileName);
          name = DecryptRename(name);
          name = ConvertRename(name);
          name = Path.GetFileName(name);
        }
        return name;
      }
    }

    internal string EncryptedFileName
    {
      get
      {
        string name = "";
        if ((destFolder != null) && (workItem != null))
        {
          name = Path2.Combine(GetDestFolderPath(), workItem.FileName);
          name = DecryptRename(name);
          name = ConvertRename(name);
          name = EncryptRename(name);
          name = Path.GetFileName(name);
        }
        return name;
      }
    }

    /// <summary>
    /// Write-only. CallUpdateProgress checks it for null, so leaving it unset just disables
    /// reporting and cancellation.
    /// </summary>
    internal ProgressCallback UpdateProgress
    {
      set { callbackFunc = value; }
    }

    //暗号化フォーマットの情報
    internal EncryptionFormatType EncryptionFormat
    {
      get
      {
        return this.encryptionFormat;
      }
      set
      {
        // Values are kept only for DS2 items; other formats ignore the assignment.
        if (workItem.FileFormat == DssFileFormat.DS2)
        {
          encryptionFormat = value;
        }
      }
    }

    //ゴミ箱情報
    internal TrashDictationInfo TrashInfo
    {
      // Passed to CopyItemFileSet on the non-retry direct path only. CopyWithProcessHelper builds
      // its own local trash record instead.
      get { return trashInfo; }
      set { trashInfo = value; }
    }

    #region 【ユーティリティー】
    /// <summary>
    /// Tests a masked bit value: any non-zero result counts as set.
    /// </summary>
    internal bool IsTrue(uint ui)
    {
      if (ui != 0)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Prompts only when encryption is permitted, the password comes from folder auto-encryption,
    /// no password is set yet and the item is not already encrypted. With no handler attached
    /// nothing changes. The answer only affects an Execute that is started after this call.
    /// </summary>
    internal void CheckEncryptPassword()
    {
      if ((isPermitEncryption == true) && (bEncryptFolder == true)&&(string.IsNullOrEmpty(encryptPassword))&&(workItem.IsEncrypted != true))
      {
        if (this.displayEncryptDialog != null)
        {
          this.displayEncryptDialog(out encryptPassword, out encryptionFormat, workItem.FileName, workItem.FileFormat);
        }
      }
    }

    /// <summary>
    /// Decryption runs only for an encrypted item that has a non-empty DecryptPassword.
    /// </summary>
    private bool IsProcessDecrypt()
    {
      bool b = false;
      if (workItem.IsEncrypted == true && !string.IsNullOrEmpty(decryptPassword))
      {
        b = true;
      }
      return b;
    }

    /// <summary>
    /// An encrypted item without a decrypt password is never converted, so it is copied unchanged.
    /// </summary>
    private bool IsProcessConvert()
    {
      bool b = false;
      if (convertFormat != AudioFormat.None)
      {
        if (!workItem.IsEncrypted || IsProcessDecrypt())
        {
          b = true;
        }
      }
      return b;
    }

    /// <summary>
    /// An already encrypted item is encrypted again only if it is also being decrypted, so no file
    /// is encrypted on top of existing encryption.
    /// </summary>
    private bool IsProcessEncrypt()
    {
      bool b = false;
      if (isPermitEncryption == true && !string.IsNullOrEmpty(encryptPassword))
      {
        if (!workItem.IsEncrypted || IsProcessDecrypt())
        {
          b = true;
        }
      }
      return b;
    }

    /// <summary>
    /// Returns false with Unknown before any successful Execute, and false with None when the last
    /// Execute ran no encrypt stage.
    /// </summary>
    internal bool IsEncrypted(out EncryptType type, out string pass)
    {
      type = encryptedInfo_Type;
      pass = encryptedInfo_Password;

      bool b = false;
      if ((type != EncryptType.Unknown) && (type != EncryptType.None))
      {
        b = true;
      }
      return b;
    }

    /// <summary>
    /// Type is Auto when the password used equals the folder auto password and Manual otherwise.
    /// Example: the folder has an auto password but the caller set a different EncryptPassword,
    /// which gives Manual. With no auto password at all, any encryption is also Manual.
    /// </summary>
    private void SetEncryptInfo()
    {
      encryptedInfo_Password = null;
      encryptedInfo_Type = EncryptType.None;

      if (IsProcessEncrypt() == true)
      {
        if (autoEncryptPassword != encryptPassword)
        {
          encryptedInfo_Type = EncryptType.Manual;
        }
        else
        {
          encryptedInfo_Type = EncryptType.Auto;
        }
        encryptedInfo_Password = encryptPassword;
      }

    }
    #endregion

    #region 【Execute(source data)】
    /// <summary>
    /// Checks the inputs and path lengths, builds the stage mask, makes sure the destination folder
    /// exists, finds the companion files and any cached item the output will overwrite, then hands
    /// off to the direct-copy or staged path. On success it records the encryption info, updates
    /// original location and management data for items leaving ordinary folders, and copies the
    /// voice folder entry.
    /// </summary>
    internal ResultCode Execute(bool copy, out WorkItemProperties newWorkItem, out WorkItemProperties overwriteItem,
                                                   bool isEndTranscription)
    {
      string mN = className;
      string mF = "Execute";
      DSS.FileOperationLib.Log.Logging.Info(mN, mF, Logging.Args(new object[] { copy }));

      newWorkItem = null;
      overwriteItem = null;
      if (destFolder == null || workItem == null)
      {
        DSS.FileOperationLib.Log.Logging.Error(className, "Execute", "no item");
        return FileOperationResult.InvalidParam;
      }

      // An empty path means a rename step threw.
      string orgPath = OutputPath;
      if (orgPath == string.Empty)
      {
        return FileOperationResult.Error;
      }
      if (orgPath.Length > MAX_PATH)
      {
        #region 【コメント】
        //MAX_PATH = 259
        //.NETのパス最大文字数は260文字。改行は無くカウント内。str\0になるので実質最大259までが入れられるみたい。
        #endregion
        return FileOperationResult.NotNetPath;
      }
      // The management file next to the output must fit the limit as well.
      string orgManagementPath = DSS.DictationXMLLib.DictationXML.GetManagementFileName(orgPath);
      if (orgManagementPath.Length > MAX_PATH)
      {
        return FileOperationResult.NotNetPath;
      }
      // Example: an encrypted source with DecryptPassword and ConvertFormat set but no encrypt
      // password gives process = 0x01 | 0x02 = 0x03.
      uint process = 0;
      if (IsProcessDecrypt())
      {
        process |= PROCESSJOB_DECRYPT;
      }
      if (IsProcessConvert())
      {
        process |= PROCESSJOB_CONVERT;
      }
      if (IsProcessEncrypt())
      {
        process |= PROCESSJOB_ENCRYPT;
      }

      try
      {
        // Any failure while checking or creating the destination folder returns CopyFail.
        if (!System.IO.Directory.Exists(GetDestFolderPath()))
        {
          System.IO.Directory.CreateDirectory(GetDestFolderPath());
        }
      }
      catch (Exception e)
      {
        DSS.FileOperationLib.Log.Logging.Error(className, "Execute", string.Empty, e);

        return unchecked(ResultCode.CopyFail);
      }

      // The cancel result is ignored here; cancellation takes effect only where the copy, convert
      // or crypt loops read the latched flag.
      CallUpdateProgress(0);

      ResultCode result = 0;

      // Full source path. It is used as the copy source, as the file set removed on a move, and as
      // OriginalLocation.
      string deleteOrgPath = Path2.Combine(workItem.FolderPath, workItem.FileName);
      // Read again now that the folder exists, because with AutoRename the name depends on what
      // the folder contains.
      string destPath = OutputPath;
      string orgICPath = null;
      string destICPath = null;
      string destVRTempDocPath = null;

      string orgVRTempDocPath = null;

      // A companion path stays null when the source has no such file, and both copy paths skip
      // null companions.
      if (!string.IsNullOrEmpty(workItem.InstructionCommentName))
      {
        orgICPath = Path2.Combine(workItem.FolderPath, workItem.InstructionCommentName);
        if (File.Exists(orgICPath))
        {
          destICPath = FileOperationUtilities.GetInstructionCommentFileName(destPath);
        }
        else
        {
          orgICPath = null;
        }
      }
      if (!string.IsNullOrEmpty(workItem.VRWorkDoc))
      {
        orgVRTempDocPath = workItem.VRWorkDoc;
        if (File.Exists(orgVRTempDocPath))
        {
          // The destination linked-document name keeps the source document's own extension.
          destVRTempDocPath = FileOperationUtilities.GetVRTempDocFileName(destPath, Path.GetExtension(orgVRTempDocPath));
        }
        else
        {
          orgVRTempDocPath = null;
        }
      }

      // Snapshot of the item before any change, handed to CopyVoiceFolderItem after success.
      WorkItemProperties orgItem = new WorkItemProperties(workItem);
      WorkItemProperties deleteItem = null;

      DSS.FolderLib.Folder destFolderImpl = null;

      destFolderImpl = FileOperation.Instance.Processor.GetFolder(destFolder.IDString);
       
      if (destFolderImpl != null)
      {
        // A cached item already at the output path is deleted as a whole file set before writing
        // and is returned as overwriteItem.
        deleteItem = FileOperationProcessor.GetWorkItemPropertiesFromCache(destFolderImpl, OutputPath);
      }

      DSS.FolderLib.Folder sourceFolderInfo = FileOperation.Instance.Processor.GetFolder(workItem.FolderPath);

      if (process == 0)
      {
        result = FileCopyWithNoProcess(destPath, deleteOrgPath, orgICPath, destICPath,
                                        orgVRTempDocPath, destVRTempDocPath,
                                          deleteItem, destFolderImpl, copy, ref newWorkItem, ref overwriteItem, 
                                            isEndTranscription);
      }
      else
      {
        if (isEndTranscription)
        {
          DSS.FileOperationLib.Log.Logging.Error(className, "Execute", "FileCopyWithProcessに対し、isEndTranscriptionがtrueとなることは想定していません");
        }
        result = FileCopyWithProcess(process, deleteOrgPath, ref destPath, orgICPath, ref destICPath,
                                          orgVRTempDocPath, ref destVRTempDocPath,
                                            deleteItem, destFolderImpl, copy, ref newWorkItem, ref overwriteItem);
      }

      if (result == FileOperationResult.Success)
      {
        // Recorded only on success, so a failed Execute leaves the previous encryption info as it
        // was.
        SetEncryptInfo();

        bool isDeviceFolder = FileOperation.Instance.Processor.IsDeviceFolder(deleteOrgPath);

        // Only items leaving the listed ordinary, tray or user folders, and not device folders,
        // get OriginalLocation updated and their management file saved again.
        if (sourceFolderInfo != null && newWorkItem != null && isDeviceFolder == false)
        {
          if (sourceFolderInfo.MyFolderType == FolderType.CustomFolder ||
              sourceFolderInfo.MyFolderType == FolderType.Finished ||
              sourceFolderInfo.MyFolderType == FolderType.FolderA ||
              sourceFolderInfo.MyFolderType == FolderType.FolderB ||
              sourceFolderInfo.MyFolderType == FolderType.FolderC ||
              sourceFolderInfo.MyFolderType == FolderType.FolderD ||
              sourceFolderInfo.MyFolderType == FolderType.FolderE ||
              sourceFolderInfo.MyFolderType == FolderType.FolderF ||
              sourceFolderInfo.MyFolderType == FolderType.FolderG ||
              sourceFolderInfo.MyFolderType == FolderType.MyDocument ||
              sourceFolderInfo.MyFolderType == FolderType.RecordingTray ||
              sourceFolderInfo.MyFolderType == FolderType.SubFolder ||
              sourceFolderInfo.MyFolderType == FolderType.TranscriptionistTray)
          {
            // Compares the two looked-up folder objects by reference. A move inside the same
            // folder keeps the item's previous OriginalLocation.
            if (copy == true || destFolderImpl != sourceFolderInfo)
            {
              newWorkItem.OriginalLocation  = deleteOrgPath;
            }
            DSS.DictationXMLLib.DictationXML managedInfoImpl = new DSS.DictationXMLLib.DictationXML(newWorkItem.FilePath, newWorkItem.ObjectKind);
            managedInfoImpl.SaveAllLocked(newWorkItem);
          }
        }

        // Runs after every success, whatever the source folder type.
        FileOperation.Instance.Processor.CopyVoiceFolderItem(orgItem, newWorkItem, copy);

        CallUpdateProgress(100);
      }
      DSS.FileOperationLib.Log.Logging.FailedError(result, className, "Execute", result.ToString());
      return result;

    }
    //暗号化には暗号化と暗号化前の削除パスを渡す
    internal ResultCode Execute(bool copy, out WorkItemProperties newWorkItem, out WorkItemProperties overwriteItem)
    {
      // Equivalent to the four-argument form with isEndTranscription false, so the direct path
      // uses the non-retry copy that takes trashInfo.
      string mN = className;
      string mF = "Execute";
      object[] args = new object[] { copy };
      DSS.FileOperationLib.Log.Logging.Info(mN, mF, Logging.Args(args));

      return Execute(copy, out newWorkItem, out overwriteItem, false);
    }

    /// <summary>
    /// Used when no stage is needed. It clears whatever sits at the destination, copies the file
    /// set, and then builds newWorkItem in one of three ways: from the copied management file if
    /// there is one, from workItem with the destination names, or from the file alone when no
    /// folder object exists. A null newWorkItem at the end turns success into Error.
    /// </summary>
    private ResultCode FileCopyWithNoProcess(string destPath, string orgPath, string orgICPath, string destICPath,
                                              string orgVRTempDocPath, string destVRTempDocPath,
                                                WorkItemProperties deleteItem, FolderLib.Folder folder, bool copy, 
                                                  ref WorkItemProperties newWorkItem, ref WorkItemProperties overwriteItem,
                                                  bool isEndTranscription)
    {
      ResultCode result = FileOperationResult.Success;
      DSS.FileOperationLib.Log.Logging.Info(className, "Execute", "Direct Copy");

      // Source and destination are the same path when compared case-insensitively. Going on would
      // delete the source in the next step, so this returns Error instead.
      if (string.Compare(destPath, orgPath, true) == 0)
      {
        DSS.FileOperationLib.Log.Logging.Info(className, "FileCopyWithNoProcess", "パスが同じなのでコピー処理しません");
        return FileOperationResult.Error; //移動先フォルダと移動元フォルダが同一の場合には、エラーを返す
      }

      string destDmanPath = DSS.DictationXMLLib.DictationXML.GetManagementFileName(destPath);

      // A cached item is removed through DeleteItemFileSet; otherwise each expected destination
      // file is deleted directly. File.Delete does not throw for a missing file, so only locked or
      // inaccessible files fail here.
      if (deleteItem != null)
      {
        result = FileOperationUtilities.DeleteItemFileSet(deleteItem);
        if (result != FileOperationResult.Success)
        {
          DSS.FileOperationLib.Log.Logging.Error(className, "FileCopyWithNoProcess", "上書きされるファイルの削除に失敗①");
          return result;
        }
      }
      else
      {
        try
        {
          File.Delete(destPath);
          if (destICPath != null)
          {
            File.Delete(destICPath);
          }
          if (destVRTempDocPath != null)
          {
            File.Delete(destVRTempDocPath);
          }
          File.Delete(destDmanPath);
        }
        catch (Exception e)
        {
          DSS.FileOperationLib.Log.Logging.Error(className, "FileCopyWithNoProcess", "上書きされるファイルの削除に失敗②",e);
          return FileOperationResult.PossibleFileOperation;
        }
      }

      // The end-of-transcription path uses the retry copy, which takes no trash record.
      if (isEndTranscription)
      {
        result = FileOperationUtilities.CopyItemFileSet_Retry(workItem, Path.GetDirectoryName(destPath), Path.GetFileName(destPath), CallUpdateProgressHelper, !copy);
      }
      else
      {
        result = FileOperationUtilities.CopyItemFileSet(workItem, Path.GetDirectoryName(destPath), Path.GetFileName(destPath), CallUpdateProgressHelper, !copy, trashInfo);
      }

      if (result != FileOperationResult.Success)
      {
        return result;
      }
      // overwriteItem is reported only once the copy has succeeded.
      overwriteItem = deleteItem;

      // A management file at the destination means the copy brought one along, so properties are
      // read from it, falling back to the copied file itself.
      if (System.IO.File.Exists(destDmanPath))
      {
        // 移動先に .dman があれば、それを読んで属性を得る
        DSS.FileOperationLib.FileOperationProcessor.MakeNewWorkItemPropertyFromManageInfo(
          destPath, (workItem.ObjectKind == DSS.DictationXMLLib.WorkItemKind.Dictation) ? FoldersTargetFile.Voice : FoldersTargetFile.Contents, out newWorkItem);

        if (newWorkItem == null)
        {
          List<string> extList = new List<string>();
          extList.Add(System.IO.Path.GetExtension(destPath).ToUpper());
          DSS.FileOperationLib.FileOperationProcessor.MakeNewWorkItemPropertyFromOriginalFile(
            destPath, (workItem.ObjectKind == DSS.DictationXMLLib.WorkItemKind.Dictation) ? FoldersTargetFile.Voice : FoldersTargetFile.Contents, extList, true, out newWorkItem);
        }

        // A copy gets a new job number, except in Backup folders, which keep the original number.
        if (copy == true && folder != null)
        {
          if (folder.MyFolderType != FolderType.Backup)
          {
            DSS.FileOperationLib.FileOperationUtilities.SetNewJobNumber(newWorkItem, true, true);
          }
        }
      }
      else if (folder != null)
      {
        // With a known folder but no management file, the new item is cloned from the source and a
        // management file is written for it.
        newWorkItem = new WorkItemProperties(workItem);
        newWorkItem.FolderPath = Path.GetDirectoryName(destPath);
        newWorkItem.FileName = Path.GetFileName(destPath);
        newWorkItem.InstructionCommentName = (destICPath != null) ? Path.GetFileName(destICPath) 
                                                                        : "";
        #region 共同開発（ワークフローサーバー: リンクデータファイルを含むタスクをエクスポート、インポートすると
        //編集ソフトでリンクされている音声が変わってしまう。）
        newWorkItem.VRWorkDoc = string.IsNullOrEmpty(destVRTempDocPath) ? "" : destVRTempDocPath;
        #endregion

        if (copy == true)
        {
          // A copy gets a fresh GUID so it does not share one with the source; a move keeps the
          // original.
          newWorkItem.GUID = System.Guid.NewGuid();
        }
        if (FolderLib.Folder.IsNetworkFolder(newWorkItem.FolderPath))
        {
          newWorkItem.Location = LocationStatus.ServerExInfo;
        }
        newWorkItem.LastMovedDate = DateTime.Now;
        if (folder.MyFolderType != FolderType.Backup)
        {
          FileOperationUtilities.SetNewJobNumber(newWorkItem, false, true);
        }

        // A copy drops its link path and VR document, overriding the value assigned a few lines
        // above.
        if (copy == true)
        {
          newWorkItem.LinkFilePath = string.Empty;
          newWorkItem.VRWorkDoc = string.Empty;
        }
        DSS.DictationXMLLib.DictationXML managedInfoImpl = new DSS.DictationXMLLib.DictationXML(newWorkItem.FilePath, newWorkItem.ObjectKind);
        managedInfoImpl.SaveAllLocked(newWorkItem);
      }
      else
      {
        // With no folder object, properties are derived from the copied file only and no
        // management file is written here.
        List<string> extList = new List<string>();
        extList.Add(System.IO.Path.GetExtension(destPath).ToUpper());
        DSS.FileOperationLib.FileOperationProcessor.MakeNewWorkItemPropertyFromOriginalFile(
          destPath,(workItem.ObjectKind == DSS.DictationXMLLib.WorkItemKind.Dictation)? FoldersTargetFile.Voice: FoldersTargetFile.Contents, extList, false, out newWorkItem);
      }

      FileOperationUtilities.DeviceFlush(Path2.GetDrivePath(destPath));

      // Every branch may leave newWorkItem null, and that case is reported as Error even after a
      // successful copy.
      if (newWorkItem == null)
      {
        result = FileOperationResult.Error;
      }
      return result;
      
    }

    /// <summary>
    /// Works on temporary copies. The source files are copied to the temp folder, then either
    /// convert or decrypt runs, then encrypt. Each stage writes a new temp file that becomes the
    /// next stage's source, and CopyWithProcessHelper moves the final result into the destination.
    /// The finally block deletes every listed temp path that still exists, whatever the outcome.
    /// </summary>
    private ResultCode FileCopyWithProcess(uint process, string orgPath, ref string destPath,
                                            string orgICPath, ref string destICPath,
                                              string orgVRTempDocPath, ref string destVRTempDocPath,
                                                WorkItemProperties deleteItem, FolderLib.Folder folder, bool copy,
                                                   ref WorkItemProperties newWorkItem, ref WorkItemProperties overwriteItem)
    {
      ResultCode result = FileOperationResult.Success;

      WorkItemProperties convertItem = null;

      // currentProcess becomes 1, plus one per set bit, plus 3 for the copy steps, and progRange
      // splits 90 points across that count minus one. Example: decrypt plus encrypt (0x05) gives 1
      // + 2 + 3 = 6 and progRange = 90 / 5 = 18; the final move then takes 90 to 99.
      int currentProcess = 1;
      int progRange = 0, progress = 0;
      int i = 0;
      for (i = 0; i < 3; i++)
      {
        if (IsTrue(process & (1u << i)))
        {
          currentProcess++;
        }
      }
      currentProcess += 3;
      progRange = (90 / (currentProcess - 1));

      string srcPath = null;
      string srcICPath = null;
      string srcVRTempDocPath = null;

      // All temporary files share one folder under the system temp path and keep their original
      // file names.
      srcPath = GetTempPath(orgPath);
      srcICPath = string.IsNullOrEmpty(orgICPath) ? null : GetTempPath(orgICPath);

      srcVRTempDocPath = string.IsNullOrEmpty(orgVRTempDocPath) ? null : GetTempPath(orgVRTempDocPath);


      string destTempPath = GetTempPath(destPath);
      string destICTempPath = string.IsNullOrEmpty(destICPath) ? null : GetTempPath(destICPath);
      string destVRTempDoctTempPath = string.IsNullOrEmpty(destVRTempDocPath) ? null : GetTempPath(destVRTempDocPath);

      // Collected up front so the finally block can remove them. Null entries are harmless because
      // File.Exists returns false for null.
      string[] deleteTempPaths = {srcPath, srcICPath, destTempPath, destICTempPath,
        srcVRTempDocPath, destVRTempDoctTempPath};

      try
      {
        // OutputPath is read again here and once more in the helper.
        result = FileOperationUtilities.DirectoryAccessCheck(Path.GetDirectoryName(OutputPath));
        if (result != FileOperationResult.Success)
        {
          return result;
        }


        // The original is never processed in place; it is first copied to srcPath.
        result = FileOperationUtilities.CopyFile(new FileInfo(orgPath), srcPath);
        if (result != FileOperationResult.Success)
        {
          return result;
        }
        // progress counts finished units. Each of the three copy steps adds one even when its
        // companion file is absent, so the stages always start at unit 3.
        progress++;

        // Checked through the destination temp name, which exists only when Execute found an
        // instruction-comment file.
        if (destICTempPath != null)
        {
          result = FileOperationUtilities.CopyFile(new FileInfo(orgICPath), srcICPath);
          if (result != FileOperationResult.Success)
          {
            return result;
          }
        }
        progress++;
        //追加：ワークフロー　文書ファイル
        if (destVRTempDoctTempPath != null)
        {
          result = FileOperationUtilities.CopyFile(new FileInfo(orgVRTempDocPath), srcVRTempDocPath);
          if (result != FileOperationResult.Success)
          {
            return result;
          }
        }
        progress++;

        //変換処理
        if (IsTrue(process & PROCESSJOB_CONVERT))
        {
          result = ConvertExec(progress, progRange, ref destTempPath, orgPath, destICTempPath,
                                        ref srcPath, ref srcICPath, out convertItem);
          if (result != FileOperationResult.Success)
          {
            return result;
          }
          progress++;

          // Decryption already happened inside the conversion; only its progress unit is counted.
          if (IsTrue(process & PROCESSJOB_DECRYPT))
          {
            progress++;
          }
        }
        else if (IsTrue(process & PROCESSJOB_DECRYPT))
        {
          result = DecryptExec(progress, progRange, ref destTempPath, ref destICTempPath,
                                          ref srcPath, ref srcICPath);
          if (result != FileOperationResult.Success)
          {
            return result;
          }

          progress++;
        }

        if (IsTrue(process & PROCESSJOB_ENCRYPT))
        {
          result = EncryptExec(progress, progRange, ref destTempPath, orgPath, destICTempPath,
                                        ref srcPath, ref srcICPath);
          if (result != FileOperationResult.Success)
          {
            return result;
          }
          progress++;
        }

        // The helper replaces destPath with a freshly computed OutputPath.
        result = CopyWithProcessHelper(process, orgPath, ref destPath, orgICPath, destICPath,
                                        orgVRTempDocPath, destVRTempDocPath,
                                          srcPath, srcICPath, srcVRTempDocPath, folder, copy, ref newWorkItem,
                                            ref deleteItem, convertItem);
        if (result != FileOperationResult.Success)
        {
          return result;
        }

        // On a move to a different path, the whole source file set is deleted once the result is
        // in place. Otherwise, if a conversion ran, the new item drops its link path.
        if (copy != true && orgPath.ToUpper() != destPath.ToUpper())
        {
          FileOperationUtilities.DeleteItemFileSet(workItem);
        }
        else if (IsTrue(process & PROCESSJOB_CONVERT))
        {
          newWorkItem.LinkFilePath = string.Empty;
        }

        // The location is marked encrypted only for folder auto-encryption with the auto password;
        // a manual password leaves it untouched. Decryption without encryption marks it
        // unencrypted.
        if (IsTrue(process & PROCESSJOB_ENCRYPT))
        {
          if((bEncryptFolder == true) && (encryptPassword==autoEncryptPassword))
          {
            FileOperation.Instance.Processor.SetEncryptedLocation (newWorkItem, true);
          }
        }
        else if (IsTrue(process & PROCESSJOB_DECRYPT))
        {
          FileOperation.Instance.Processor.SetEncryptedLocation (newWorkItem, false);
        }

     
        #region 【ここでリンク情報（共同開発）】
        //ワークフローサーバー: リンクデータファイルを含むタスクをエクスポート、インポートすると
        //編集ソフトでリンクされている音声が変わってしまう。
        newWorkItem.VRWorkDoc = string.IsNullOrEmpty(destVRTempDocPath) ? string.Empty : destVRTempDocPath;
        #endregion
        // overwriteItem is reported only after every step has succeeded.
        overwriteItem = deleteItem;

        FileOperationUtilities.DeviceFlush(Path2.GetDrivePath(destPath));
      }
      finally
      {
        foreach (string path in deleteTempPaths)
        {
          if (File.Exists(path))
          {
            FileOperationUtilities.DeleteFile(new FileInfo(path));
          }
        }
      }

      return result;
    }

    //FileCopyWithProcessの後続処理：
    private ResultCode CopyWithProcessHelper(uint process, string orgPath, ref string destPath,
                                              string orgICPath, string destICPath,
                                                string orgVRTempDocPath, string destVRTempDocPath,
                                                  string srcPath, string srcICPath, string srcVRTempDocPath,
                                                    FolderLib.Folder folder,  bool copy,
                                                      ref WorkItemProperties newWorkItem,
                                                        ref WorkItemProperties deleteItem,
                                                          WorkItemProperties convertItem)
    {
      // Moves the processed temp files into the destination and builds the new item, with progress
      // fixed to 90–99. With a folder object it checks write authority, moves the comment, the
      // linked document and the main file in that order, copies or moves the management file and
      // saves the properties. Every destination file that failed is collected in a trash record
      // that is cleaned at the end. Without a folder object it just moves the files.
      ResultCode result = FileOperationResult.Success;

      progressMin = 90;
      progressMax = 99;

      // The output name is recomputed after processing, so with AutoRename it reflects the
      // destination as it is now.
      destPath = OutputPath;
      if (srcICPath != null)
      {
        destICPath = FileOperationUtilities.GetInstructionCommentFileName(destPath);
      }

      if (srcVRTempDocPath != null)
      {
        destVRTempDocPath = FileOperationUtilities.GetVRTempDocFileName(destPath, Path.GetExtension(srcVRTempDocPath));
      }

      result = FileOperationUtilities.DirectoryAccessCheck(Path.GetDirectoryName(destPath));
      if (result != FileOperationResult.Success)
      {
        return result;
      }

      // Whether the source had a management file decides whether a move keeps its job number.
      bool bManaged = File.Exists(DSS.DictationXMLLib.DictationXML.GetManagementFileName(orgPath));

      // Failures while clearing the destination are ignored or only logged here, unlike on the
      // direct path.
      if (deleteItem != null)
      {
        FileOperationUtilities.DeleteItemFileSet(deleteItem);
      }
      else
      {
        try
        {
          File.Delete(destPath);
          if (destICPath != null)
          {
            File.Delete(destICPath);
          }
          if (destVRTempDocPath != null)
          {
            File.Delete(destVRTempDocPath);
          }
          File.Delete(DSS.DictationXMLLib.DictationXML.GetManagementFileName(destPath));
        }
        catch (Exception e)
        {
          DSS.FileOperationLib.Log.Logging.Error(className, "Execute", string.Empty, e);
        }
      }

      // Starts from the converter's properties when a conversion ran, so format-dependent fields
      // follow the new file.
      DSS.DictationLib.WorkItemProperties newWorkItemTemp 
          = (convertItem != null) ? new DSS.DictationLib.WorkItemProperties(convertItem) : new WorkItemProperties(workItem);

      newWorkItemTemp.FolderPath = Path.GetDirectoryName(destPath);

      if (FolderLib.Folder.IsNetworkFolder(destPath))
      {
        newWorkItemTemp.Location = LocationStatus.ServerExInfo;
      }

      newWorkItemTemp.FileName = Path.GetFileName(destPath);

      newWorkItemTemp.InstructionCommentName = (destICPath != null) ? Path.GetFileName(destICPath)
                                                                        : "";
      #region 共同開発
      newWorkItemTemp.VRWorkDoc = string.IsNullOrEmpty(destVRTempDocPath) ? string.Empty : destVRTempDocPath;
      #endregion

      if (IsTrue(process & PROCESSJOB_ENCRYPT))
      {
        newWorkItemTemp.IsEncrypted = true;
      }
      else if (IsTrue(process & PROCESSJOB_DECRYPT))
      {
        newWorkItemTemp.IsEncrypted = false;
      }

      if (copy == true)
      {
        newWorkItemTemp.GUID = System.Guid.NewGuid();
      }
      // RecordingTime falls back first to the source item's value, then to the DSS header of the
      // processed temp file when it is not encrypted. Any header error leaves it at zero.
      if (newWorkItemTemp.RecordingTime == 0)
      {
        if (workItem.RecordingTime > 0)
        {
          newWorkItemTemp.RecordingTime = workItem.RecordingTime;
        }
        else if (!newWorkItemTemp.IsEncrypted)
        {
          //RecordingTimeが未設定かつ、暗号化解除でない場合は、タイマを読む
          try
          {
            bool isDevice = FileOperation.Instance.Processor.IsDeviceFolder(srcPath);
            bool isNonVpnDevice = isDevice && DSS.WorkflowLib.RemoteSession.IsVpnMode;
            DSS.DssFormat.DssHeaderControl dssHeader 
              = DSS.DssFormat.DssHeaderControl.GetHeaderControl(srcPath, isNonVpnDevice);

            if (dssHeader != null)
            {
              newWorkItemTemp.RecordingTime = dssHeader.RecTimeLength;
              dssHeader.Dispose();
            }
          }
          catch (Exception)
          {
          }
        }
      }

      if (folder != null)
      {

        string srcDmanFilePath 
            = DSS.DictationXMLLib.DictationXML.GetManagementFileName(orgPath);
        string destDmanFilePath 
            = DSS.DictationXMLLib.DictationXML.GetManagementFileName(destPath);

        // Both authority objects are disposed in the finally block. A failed CloseFile on the main
        // file also puts it in the trash record.
        FileAccessAuthority destAuthority 
            = FileAccessAuthority.GetAuthority(destPath);

        FileAccessAuthority destICAuthority 
            = FileAccessAuthority.GetAuthority(destICPath);

        // This local hides the trashInfo field for the rest of the method.
        TrashDictationInfo trashInfo = null;   // 存在するファイルで、移動またはコピーに失敗した場合にセットする

        try
        {
          if (srcICPath != null)
          {
            // A missing authority counts as failure without any move being tried, and the later
            // moves are then skipped.
            result = ((destICAuthority.IsAuthority) ?
              FileOperationUtilities.MoveFile(new FileInfo(srcICPath), destICPath) :
              FileOperationResult.Error);
            if (result != FileOperationResult.Success)
            {
              trashInfo = new TrashDictationInfo();
              trashInfo.RecordDate = System.DateTime.Now;
              trashInfo.FolderPath = Path.GetDirectoryName(destPath);
              trashInfo.InstructionCommentName = Path.GetFileName(destICPath);
              // The temp comment file is deleted on failure unless it is the original file.
              if (orgICPath.ToUpper() != srcICPath.ToUpper())
              {
                FileOperationUtilities.DeleteFile(new FileInfo(srcICPath));
              }
            }
          }

          //移動処理：
          if (result == FileOperationResult.Success && srcVRTempDocPath != null)
          {
            result = FileOperationUtilities.MoveFile(new FileInfo(srcVRTempDocPath), destVRTempDocPath);
            if (result != FileOperationResult.Success)
            {
              if (trashInfo == null)
              {
                trashInfo = new TrashDictationInfo();
                trashInfo.RecordDate = System.DateTime.Now;
                trashInfo.FolderPath = Path.GetDirectoryName(destPath);
              }
              trashInfo.VRWorkDocName = Path.GetFileName(destVRTempDocPath);
              if (orgVRTempDocPath.ToUpper() != srcVRTempDocPath.ToUpper())
              {
                FileOperationUtilities.DeleteFile(new FileInfo(srcVRTempDocPath));
              }
            }
          }

          if (result == FileOperationResult.Success)
          {
            result = ((destAuthority.IsAuthority) ?
            FileOperationUtilities.MoveFile(new FileInfo(srcPath), destPath) :
              FileOperationResult.Error);
            if (result == FileOperationResult.Success)
            {
              if (System.IO.File.Exists(srcDmanFilePath))
              {
                // A copy leaves the source management file in place; a move takes it along.
                if (copy)
                {
                  result = FileOperationUtilities.CopyFile(new FileInfo(srcDmanFilePath), destDmanFilePath);
                }
                else
                {
                  result = FileOperationUtilities.MoveFile(new FileInfo(srcDmanFilePath), destDmanFilePath);
                }
              }
            }
            else if (orgPath.ToUpper() != srcPath.ToUpper())
            {
              FileOperationUtilities.DeleteFile(new FileInfo(srcPath));
            }
            if (result != FileOperationResult.Success)
            {
              if (trashInfo == null)
              {
                trashInfo = new TrashDictationInfo();
                trashInfo.RecordDate = System.DateTime.Now;
                trashInfo.FolderPath = Path.GetDirectoryName(destPath);
              }
              trashInfo.DictationFileName = Path.GetFileName(destPath);
            }
          }
          
          if (result == FileOperationResult.Success)
          {
            newWorkItem = newWorkItemTemp;
            newWorkItem.LastMovedDate = System.DateTime.Now;
            // New job numbers are issued for copies and for items that had no management file,
            // except in Backup folders.
            if (bManaged == false || copy)
            {

              if (folder.MyFolderType != FolderType.Backup)
              {
                FileOperationUtilities.SetNewJobNumber(newWorkItem, false, true);
              }
            }

            DSS.DictationXMLLib.DictationXML managedInfoImpl = new DSS.DictationXMLLib.DictationXML(destPath, newWorkItem.ObjectKind);
            bool saveFlag = managedInfoImpl.SaveAllLocked(newWorkItem);
            // A failed save does not change result by itself. The main file goes into the trash
            // record, and only a failed cleanup changes the result.
            if (saveFlag == false)
            {
              if (trashInfo == null)
              {
                trashInfo = new TrashDictationInfo();
                trashInfo.RecordDate = System.DateTime.Now;
                trashInfo.FolderPath = Path.GetDirectoryName(destPath);
              }
              trashInfo.DictationFileName = Path.GetFileName(destPath);
            }
          }
        }
        catch (Exception e)
        {
          DSS.FileOperationLib.Log.Logging.Error(className, "CopyWithProcessHelper", "to management folder", e);
          result = FileOperationResult.Error;
        }
        finally
        {
          if (destAuthority.CloseFile() == false)
          {
            if (trashInfo == null)
            {
              trashInfo = new TrashDictationInfo();
              trashInfo.RecordDate = System.DateTime.Now;
              trashInfo.FolderPath = Path.GetDirectoryName(destPath);
            }
            trashInfo.DictationFileName = Path.GetFileName(destPath);
          }
          destAuthority.Dispose();
          destICAuthority.Dispose();

          // The trash record lists destination files that were left incomplete. A failed cleanup
          // returns TrashCleanUpFailed even if the moves succeeded.
          if (trashInfo != null)
          {
            if (!FileOperationTrashCleaner.CleanTrash(trashInfo))
            {
              result = FileOperationResult.TrashCleanUpFailed;
            }
          }
        }
      }
      else
      {
        // Without a folder object there is no authority check, no linked-document move and no
        // trash record. The source management file, if any, is moved next to the output.
        string srcDmanFilePath = DSS.DictationXMLLib.DictationXML.GetManagementFileName(orgPath);
        string destDmanFilePath = DSS.DictationXMLLib.DictationXML.GetManagementFileName(destPath);
        try
        {
          result = FileOperationUtilities.MoveFile(new FileInfo(srcPath), destPath);
          if (result == FileOperationResult.Success && srcICPath != null)
          {
            result = FileOperationUtilities.MoveFile(new FileInfo(srcICPath), destICPath);
          }
          if (result == FileOperationResult.Success && System.IO.File.Exists(srcDmanFilePath))
          {
            // 管理ファイルがあれば、それも移動する
            result = FileOperationUtilities.MoveFile(new FileInfo(srcDmanFilePath), destDmanFilePath);
          }
          if (result == FileOperationResult.Success)
          {
            newWorkItem = newWorkItemTemp;
            newWorkItem.LastMovedDate = System.DateTime.Now;
            if (System.IO.File.Exists(destDmanFilePath))
            {
              DSS.DictationXMLLib.DictationXML managedInfoImpl = new DSS.DictationXMLLib.DictationXML(destPath, newWorkItem.ObjectKind);
              managedInfoImpl.SaveAllLocked(newWorkItem);
            }
          }
        }
        catch (Exception e)
        {
          DSS.FileOperationLib.Log.Logging.Error(className, "CopyWithProcessHelper", "to unmanaged folder", e);
          result = FileOperationResult.Error;
        }
      }

      return result;
    }
    #endregion

    #region Execute(junp part)
    /// <summary>
    /// Decrypts srcPath into destPath after removing the '$' marker from the name, then does the
    /// same for the comment file; afterwards the source paths point at the decrypted files.
    /// Example: currentProcess 3 and progRange 18 give the main file 54–63 and the comment 64–71,
    /// or 54–71 when there is no comment.
    /// </summary>
    private ResultCode DecryptExec(int currentProcess, int progRange, ref string destPath,
                                          ref string destICPath, ref string srcPath, ref string srcICPath)
    {
      ResultCode result = 0;

      DSS.FileOperationLib.Log.Logging.Info(className, "Execute", "Decrypt");

      destPath = DecryptRename(destPath);

      progressMin = Math.Min(currentProcess * progRange, 99);
      progressMax = (srcICPath != null) ? Math.Min(progressMin + progRange / 2, 99) :
                                          Math.Min(progressMin + progRange - 1, 99);

      result  = FileOperationUtilities.ConvertHeaderResult(
        DSS.DssFormat.DssCryptMulti.DecryptFile(destPath, srcPath, decryptPassword,
                                                EncDecCallback, 0, false));
      if (result == FileOperationResult.Success && srcICPath != null)
      {
        // The comment file gets the rest of the unit after the main file's share.
        progressMin = progressMax + 1;
        progressMax = Math.Min((currentProcess + 1) * progRange - 1, 99);
        destICPath = DecryptRename(destICPath);
        result = FileOperationUtilities.ConvertHeaderResult(
        DSS.DssFormat.DssCryptMulti.DecryptFile(destICPath, srcICPath, decryptPassword,
                                                EncDecCallback, 0, false));
      }

      // The earlier temp copy is left in place; the finally block in FileCopyWithProcess deletes
      // it.
      srcPath = destPath;
      srcICPath = destICPath;

      // On failure the partial outputs are removed.
      if (result != FileOperationResult.Success)
      {
        FileOperationUtilities.DeleteFile(new FileInfo(destPath));
        if (destICPath != null)
        {
          FileOperationUtilities.DeleteFile(new FileInfo(destICPath));
        }
      }
      return result;
    }

    /// <summary>
    /// Converts srcPath into destPath, renamed to the target extension, with FormatConverter, which
    /// also receives the decrypt password. It polls every 100 ms. Interruption ends with
    /// InvalidParam, and Complete hands back the converter's first assumed destination item as
    /// convertItem. A cancel from the callback calls Stop, and polling goes on until one of those
    /// two states is reported.
    /// </summary>
    private ResultCode ConvertExec(int currentProcess, int progRange, ref string destPath,
                                      string orgPath, string destICPath, ref string srcPath,
                                        ref string srcICPath, out WorkItemProperties convertItem)
    {
      ResultCode result = FileOperationResult.Success;
      convertItem = null;

      DSS.FileOperationLib.Log.Logging.Info(className, "Execute", "Convert");

      destPath = ConvertRename(destPath);

      progressMin = Math.Min(currentProcess * progRange, 99);
      progressMax = Math.Min(progressMin + progRange - 1, 99);

      DSS.PlayerLib.FormatConverter converter = new FormatConverter();

      WorkItemProperties itemProperty = new WorkItemProperties(workItem);
      itemProperty.FolderPath = Path.GetDirectoryName(srcPath);
      itemProperty.FileName = Path.GetFileName(srcPath);
      itemProperty.InstructionCommentName = (srcICPath != null) ? Path.GetFileName(srcICPath) : "";
      DictationReference src = new DictationReference(itemProperty);

      WorkItemProperties insWorkItem = new WorkItemProperties();
      insWorkItem.FolderPath = Path.GetDirectoryName(destPath);
      insWorkItem.FileName = Path.GetFileName(destPath);
      insWorkItem.InstructionCommentName = (destICPath != null) ? Path.GetFileName(destICPath) : "";
      DictationReference dest = new DictationReference(insWorkItem);

      result = converter.Preparation(dest, src, decryptPassword, convertFormat);
      if (result == FileOperationResult.Success)
      {
        ConverterStatus converterStatus = ConverterStatus.Unprocessing;
        int progressTemp = 0;
        result = converter.Start(false);
        while (true)
        {
          converter.GetStatus(out converterStatus);
          if (converterStatus == ConverterStatus.Interruption)
          {
            result = FileOperationResult.InvalidParam;
            break;
          }
          else if (converterStatus == ConverterStatus.Complete)
          {
            convertItem = converter.assumedDestDictations[0];
            break;
          }

          converter.GetProgress(out progressTemp);
          // Example: range 54–71 with the converter at 50% gives 50 * 17 / 100 + 54 = 62.
          int progress = Math.Min(progressTemp * (progressMax - progressMin) / 100 + progressMin, 99);
          if (CallUpdateProgress(progress))
          {
            converter.Stop();
          }
          Thread.Sleep(100);
        }
      }
      converter.Dispose();
      converter = null;
      // Removes the previous intermediate file unless it is the original or the same path as the
      // new output.
      if (srcPath.ToUpper() != orgPath.ToUpper() && srcPath.ToUpper() != destPath.ToUpper())
      {
        FileOperationUtilities.DeleteFile(new FileInfo(srcPath));
        if (srcICPath != null)
        {
          FileOperationUtilities.DeleteFile(new FileInfo(srcICPath));
        }
      }
      srcPath = destPath;
      // The next source comment path is derived from the new output with
      // GetInstructionCommentFileName rather than copied from destICPath.
      srcICPath = (destICPath != null) ? FileOperationUtilities.GetInstructionCommentFileName(destPath) : null;

      if (result != FileOperationResult.Success)
      {
        FileOperationUtilities.DeleteFile(new FileInfo(destPath));
        if (destICPath != null)
        {
          FileOperationUtilities.DeleteFile(new FileInfo(destICPath));
        }
      }
      return result;
    }

    /// <summary>
    /// Same shape as DecryptExec, but it uses EncryptFile with encryptionFormat. EncryptRename adds
    /// the '$' marker except for DS2, and the earlier intermediate is deleted here unless it is the
    /// original.
    /// </summary>
    private ResultCode EncryptExec(int currentProcess, int progRange, ref string destPath,
                                        string orgPath, string destICPath, ref string srcPath,
                                          ref string srcICPath)
    {
      ResultCode result = 0;

      DSS.FileOperationLib.Log.Logging.Info(className, "Execute", "Encrypt");
      destPath = EncryptRename(destPath);

      progressMin = Math.Min(currentProcess * progRange, 99);
      progressMax = (srcICPath != null) ? Math.Min(progressMin + progRange / 2, 99) :
                                          Math.Min(progressMin + progRange - 1, 99);

      result = FileOperationUtilities.ConvertHeaderResult(
        DSS.DssFormat.DssCryptMulti.EncryptFile(destPath, srcPath, encryptPassword,
                                                EncDecCallback, 0, false, encryptionFormat));
      if (result == FileOperationResult.Success && srcICPath != null)
      {
        progressMin = progressMax + 1;
        progressMax = Math.Min((currentProcess + 1) * progRange - 1, 99);
        destICPath = EncryptRename(destICPath);
        result = FileOperationUtilities.ConvertHeaderResult(
          DSS.DssFormat.DssCryptMulti.EncryptFile(destICPath, srcICPath, 
                                                  encryptPassword, EncDecCallback, 0, false, encryptionFormat));
      }
      if (srcPath.ToUpper() != orgPath.ToUpper() && srcPath.ToUpper() != destPath.ToUpper())
      {
        FileOperationUtilities.DeleteFile(new FileInfo(srcPath));
        if (srcICPath != null)
        {
          FileOperationUtilities.DeleteFile(new FileInfo(srcICPath));
        }
      }
      srcPath = destPath;
      srcICPath = destICPath;
      if (result != FileOperationResult.Success)
      {
        FileOperationUtilities.DeleteFile(new FileInfo(destPath));
        if (destICPath != null)
        {
          FileOperationUtilities.DeleteFile(new FileInfo(destICPath));
        }
      }
      return result;
    }
    #endregion

    #region 【OutputPath】
    
    //特別：リネーム
    private string SpecifiedRename(string path)
    {
      // Example: dir/rec.ds2 with NewName "memo.txt" gives dir/memo.ds2.
      string n = path;
      if (workItem == null)
      {
        return n;
      }
      if (newName != null)
      {
        n = Path2.Combine(Path.GetDirectoryName(n), Path.GetFileNameWithoutExtension(newName) + Path.GetExtension(n));
      }
      return n;
    }

    private string DecryptRename(string path)
    {
      string n = path;
      if (workItem == null)
      {
        return n;
      }

      // Example: rec.$dss becomes rec.dss. Only a '.$' in the extension is replaced, so names
      // without the marker pass through unchanged.
      if (IsProcessDecrypt())
      {
        string ext = Path.GetExtension(n);
        ext = ext.Replace(".$", ".");
        n = Path2.Combine(Path.GetDirectoryName(n), Path.GetFileNameWithoutExtension(n) + ext);
      }
      return n;
    }

    private string ConvertRename(string path)
    {
      string n = path;
      if (workItem == null)
      {
        return n;
      }
      // Replaces only the extension, using the file format that the target audio format maps to.
      if (IsProcessConvert())
      {
        n = Path2.Combine(Path.GetDirectoryName(path),
                          Path.GetFileNameWithoutExtension(path) + GetExtention(ToFileFormat(convertFormat)));
      }
      return n;
    }

    private string EncryptRename(string path)
    {
      DSS.DssFormat.DssFileFormat format = 0;
      string n = path;
      if (workItem == null)
      {
        return n;
      }
      // Uses the converted format when a conversion is set, otherwise the item's own format. DS2
      // keeps its extension; every other format gets '$' after the dot unless it already has one.
      // Example: rec.wav becomes rec.$wav, and rec.$wav stays as it is.
      if (IsProcessEncrypt())
      {
        if (workItem != null)
        {
          format = workItem.FileFormat;
        }
        if (convertFormat != AudioFormat.None)
        {
          format = ToFileFormat(convertFormat);
        }
        if (format != DssFileFormat.DS2)
        {
          string ext = Path.GetExtension(n);
          if (!IsEncryptExtension(ext))
          {
            // An empty extension gets no marker, and the name is rebuilt unchanged.
            if (ext.Length >= 1)
            {
              ext = ext.Insert(1, "$");
            }
            n = Path2.Combine(Path.GetDirectoryName(n), Path.GetFileNameWithoutExtension(n) + ext);
          }
        }
      }
      return n;
    }

    private bool IsEncryptExtension(string ext)
    {
      // True when the second character is '$', as in ".$dss".
      if (!string.IsNullOrEmpty(ext))
      {
        if (ext.Length >= 2 && ext[1] == '$')
        {
          return true;
        }
      }
      return false;
    }

    //リネーム処理（機能）
    private string CustomRename(string path)
    {
      // Lets DictationRename build a name from renameFormat and the item, keeps only its base
      // name, and restores the folder and extension of the incoming path. Any exception leaves the
      // path unchanged.
      string name = path;
      try
      {
        DictationRename rename = new DictationRename(renameFormat, renameFormatSeparator);

        DictationReference workItemRef = new DictationReference(workItem);
        workItemRef.FileName = Path.GetFileName(path);

        string temp = Path.GetFileNameWithoutExtension(rename.GetFileName(workItemRef));
        name = Path2.Combine(Path.GetDirectoryName(path), temp + Path.GetExtension(path));
      }
      catch (Exception)
      {
        name = path;
      }
      return name;
    }

    //リネーム処理（既存）
    private string FileExistRename(string path)
    {
      // FilenameGenerater produces a sequential name only when AutoRename is on and the file
      // already exists; otherwise the existing file is overwritten later.
      string name = path;
      if (autoRename && File.Exists(path))
      {
        FilenameGenerater.GetSequentialName(out name, name);
      }
      return name;
    }

    #region 拡張機能拡張対応
    /// <summary>
    /// 必ずリネームする
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    private string FileRename(string path)
    {
      // Asks for a sequential name without checking whether the file exists; with AutoRename off
      // the path passes through unchanged.
      string name = path;
      if (autoRename )
      {
        FilenameGenerater.GetSequentialName(out name, name);
      }
      return name;
    }
    #endregion

    #endregion

    #region 【Callback】
    /// <summary>
    /// Returns the latched flag, so a true answer from any earlier call keeps being reported.
    /// </summary>
    private bool CallUpdateProgress(int progress)
    {
      if (callbackFunc != null)
      {
        if (callbackFunc(progress))
        {
          cancel = true;
        }
      }
      return cancel;
    }

    private bool CallUpdateProgressHelper(long copySize, long totalSize)
    {
      // Example: 3 MB copied out of 4 MB gives 75.
      int progress = (int)(((double)copySize / (double)totalSize) * 100.0);
      return CallUpdateProgress(progress);
    }
    #endregion

    #region 【FileFormat】
    /// <summary>
    /// Any format not listed here, including the PCM ones, maps to WAV.
    /// </summary>
    private DSS.DssFormat.DssFileFormat ToFileFormat(AudioFormat format)
    {
      DSS.DssFormat.DssFileFormat f = 0;
      switch (format)
      {
        // The stored codes of 020's AudioFormat: 15-16 are DSS, 17-19 DSS Pro (DS2), 20-28 WMA,
        // 1-14 PCM (WAV). The code once named DSS, DSSPro, DS2SP, DS2QP, WMA_32Kbps ...
        case AudioFormat.None:
          f = DssFileFormat.NON;
          break;

        case AudioFormat.DSS63kbps8kHzMonoLP:
        case AudioFormat.DSS137kbps12kHzMonoSP:
          f = DssFileFormat.DSS;
          break;

        case AudioFormat.DSSPro63kbps8kHzMonoLP:
        case AudioFormat.DSSPro137kbps12kHzMonoSP:
        case AudioFormat.DSSPro28kbps16kHzMonoQP:
          f = DssFileFormat.DS2;
          break;

        case AudioFormat.WMA8kbps800kHzMonoCBR:
        case AudioFormat.WMA16kbps2205kHzMonoCBR:
        case AudioFormat.WMA32kbps4410kHzMonoCBR:
        case AudioFormat.WMA48kbps4410kHzMonoCBR:
        case AudioFormat.WMA12kbps800kHzStereoCBR:
        case AudioFormat.WMA32kbps2250kHzStereoCBR:
        case AudioFormat.WMA64kbps4410kHzStereoCBR:
        case AudioFormat.WMA128kbps4410kHzStereoCBR:
        case AudioFormat.WMA64kbps4410kHzMonoCBR:
        case AudioFormat.WMA:
          f = DssFileFormat.WMA;
          break;

        default:
          f = DssFileFormat.WAV;
          break;
      }
      return f;
    }

    private string GetExtention(DSS.DssFormat.DssFileFormat fileFormat)
    {
      // Formats without a case here, such as NON, give an empty extension.
      string ext = "";
      switch (fileFormat)
      {
        case DssFileFormat.DSS:
          ext = ".dss";
          break;

        case DssFileFormat.DS2:
          ext = ".ds2";
          break;

        case DssFileFormat.WMA:
        case DssFileFormat.WMA_EX:
          ext = ".wma";
          break;

        case DssFileFormat.WAV:
          ext = ".wav";
          break;
      }
      return ext;
    }
    #endregion

    /// <summary>
    /// Returns the destination's target path, or the processor's offline path when the folder is
    /// known, offline and EnableOffline is true. Online state is checked once per instance; a
    /// destination the processor does not know counts as online.
    /// </summary>
    private string GetDestFolderPath()
    {
      string path = "";
      if (destFolder != null && destFolder.TargetPath != null)
      {
        path = destFolder.TargetPath.PathIs;

        FolderLib.Folder folderInfo = FileOperation.Instance.Processor.GetFolder(destFolder.IDString);

        //キャッシュ
        if (onlineFolder < 0) 
        {
          onlineFolder = 1;
          if (folderInfo != null)
          {
            onlineFolder = (FolderLib.Folder.IsOnline(path, true)) ? 1 : 0;
          }
        }
        if (folderInfo != null && onlineFolder == 0 && enableOffline == true)
        {
          string offlinePath = FileOperation.Instance.Processor.GetOfflinePath(folderInfo);
          if (!string.IsNullOrEmpty(offlinePath))
          {
            path = offlinePath;
          }
        }
      }
      return path;
    }

    //一時ファイルの作る
    private string GetTempPath(string path)
    {
      // Returns an empty string if the temp folder cannot be created. CreateDirectory does nothing
      // when the folder already exists.
      string temppath = string.Empty;
      try
      {
        string tempFolder = Path2.Combine(System.IO.Path.GetTempPath(), "Minoza");
        System.IO.Directory.CreateDirectory(tempFolder);
        temppath = Path2.Combine(tempFolder, Path.GetFileName(path));
      }
      catch (Exception e)
      {
        DSS.FileOperationLib.Log.Logging.Error(className, "GetTempPath", string.Empty, e);
      }
      return temppath;
    }

    /// <summary>
    /// Maps the crypt routine's 0–100 into the current range; returning 1 asks it to stop. Example:
    /// range 54–63 at 40% gives 40 * 9 / 100 + 54 = 57.
    /// </summary>
    private byte EncDecCallback(int progress, int param)
    {
      int progress2 = Math.Min(progress * (progressMax - progressMin) / 100 + progressMin, 99);
      byte flag = 0;
      if (CallUpdateProgress(progress2))
      {
        flag = 1;
      }
      return flag;
    }
  
  }
}
