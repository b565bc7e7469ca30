/*
 * Shared members of the file-operation processor: the constructor wires the option manager into
 * logging and file naming and sets up a one-shot timer for folder-change notifications. Folder
 * references are resolved from several kinds of input (folder type, select string, reference,
 * managed folder), each reduced to an option folder type and built by CreateFolderReference. Other
 * methods filter drop targets, reload folders (device cache or PC folder root), keep subfolder
 * registration in step with the disk, and save folder attributes. Work items are reserved into
 * send outboxes, collecting per-item failures into an error list that is reported once at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using DSS.DictationLib;
using DSS.DssFormat;
using DSS.DeviceOperation;
using DSS.FolderLib;
using DSS.FileOperationLib.Log;
using OptionManagement;

namespace DSS.FileOperationLib
{
	/// <summary>
	/// ファイル操作プロセッサ：生成と、各部から呼ばれる共通メンバ
	/// </summary>
	internal partial class FileOperationProcessor
	{
		#region 定数
		/// <summary>フォルダ監視通知スレッドの待ち時間(ms)</summary>
		private const int FOLDER_WATCHING_TIMER_INTERVAL = 1000;
		/// <summary>オプション変更通知をまとめるまでの待ち時間(ms)</summary>
		private const double FOLDER_UPDATE_NOTIFY_INTERVAL = 1000.0;

		/// <summary>デバイス(非Odi機)のフォルダ番号とフォルダ名の対応表 (DSS_FLDA..G)</summary>
		private static readonly DEVICE_FOLDER_NAMES[] DEVICE_FOLDER_NAME_TABLE = new DEVICE_FOLDER_NAMES[]
		{
			new DEVICE_FOLDER_NAMES(DeviceVoiceFolderNo.FolderA, DEVICE_FOLDER_NAMEA, FolderType.FolderA),
			new DEVICE_FOLDER_NAMES(DeviceVoiceFolderNo.FolderB, DEVICE_FOLDER_NAMEB, FolderType.FolderB),
			new DEVICE_FOLDER_NAMES(DeviceVoiceFolderNo.FolderC, DEVICE_FOLDER_NAMEC, FolderType.FolderC),
			new DEVICE_FOLDER_NAMES(DeviceVoiceFolderNo.FolderD, DEVICE_FOLDER_NAMED, FolderType.FolderD),
			new DEVICE_FOLDER_NAMES(DeviceVoiceFolderNo.FolderE, DEVICE_FOLDER_NAMEE, FolderType.FolderE),
			new DEVICE_FOLDER_NAMES(DeviceVoiceFolderNo.FolderF, DEVICE_FOLDER_NAMEF, FolderType.FolderF),
			new DEVICE_FOLDER_NAMES(DeviceVoiceFolderNo.FolderG, DEVICE_FOLDER_NAMEG, FolderType.FolderG),
		};

		/// <summary>Word2007以降の文書拡張子(大文字)</summary>
		private static readonly string[] word2007Extensions = new string[] { ".DOCX", ".DOCM", ".DOTX", ".DOTM" };
		#endregion

		#region メンバ変数
		/// <summary>PCフォルダ管理情報 (キー: フォルダパス)</summary>
		internal Dictionary<string, Folder> myPCFolderRoot = new Dictionary<string, Folder>();
		/// <summary>実行中の非同期コマンド</summary>
		internal Dictionary<object, AsyncCommand> workingCommand = new Dictionary<object, AsyncCommand>();
		/// <summary>workingCommand 同期用</summary>
		internal object workingCommandSync = new object();
		/// <summary>デバイス情報 同期用</summary>
		private static object DeviceIntoRootSync = new object();
		/// <summary>デバイスのファイル操作 同期用 (DeviceFileSync → PCFolderRootSync → workItemSync の順に取る)</summary>
		internal object DeviceFileSync = new object();
		/// <summary>全アイテム変更通知 同期用</summary>
		private object lockNotifyAllWorkItems = new object();
		/// <summary>デバイス接続処理</summary>
		private DeviceConnect deviceConnet;
		/// <summary>表示待ちの不正メッセージID (-1: なし)</summary>
		private int m_nInvalidMessageID = -1;
		/// <summary>編集前の口述情報</summary>
		private PreviousDictationInfo previousDictationInfo;
		/// <summary>自動整理＆自動削除の処理中でない時にシグナル</summary>
		private ManualResetEvent autoCleanProcEvent = new ManualResetEvent(true);
		/// <summary>期限切れチェックの処理中でない時にシグナル</summary>
		private ManualResetEvent monitorProcEvent = new ManualResetEvent(true);
		/// <summary>オプションから通知されたフォルダ変更</summary>
		private List<UPDATEFOLDER> folderUpdateList = new List<UPDATEFOLDER>();
		/// <summary>フォルダ変更通知タイマー</summary>
		private System.Timers.Timer folderUpdateNotifyTimer;
		/// <summary>次に優先してリフレッシュするフォルダ種別</summary>
		private uint autoRefreshPriorityFolder = OPTIONMNG_FOLDER_TYPE_INVALID;
		/// <summary>起動後初回のリフレッシュか</summary>
		private bool isFirstAutoRefresh = true;
		/// <summary>削除予約中の管理ファイル</summary>
		private List<string> deleteReserveList = new List<string>();
		/// <summary>通知済みデバイスフォルダID</summary>
		private NoticeFolderHelper noticeFolderHelper = new NoticeFolderHelper();
		#endregion

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="optionManager">オプションマネージャー</param>
		/// <param name="moduleType">モジュールタイプ</param>
		/// <param name="systemType">システムタイプ</param>
		internal FileOperationProcessor(OptionManagement.OptionManager optionManager, ModuleType moduleType, SystemType systemType)
		{
			// The option manager is stored first; OperationLog and ComposeFileName are both built
			// from the same instance, so all three share one option source.
			myOptionmanager = optionManager;
			myModuleType = moduleType;
			mySystemType = systemType;
			opearionLog = new OperationLog(optionManager);
			fleNameGenerator = new DSS.WorkflowLib.ComposeFileName(optionManager);
			deviceConnet = new DeviceConnect();

			// AutoReset is false, so each Start raises FolderUpdateNotifyTimer_Elapsed only once,
			// 1000 ms later. The handler runs on a thread-pool thread because no
			// SynchronizingObject is set.
			folderUpdateNotifyTimer = new System.Timers.Timer(FOLDER_UPDATE_NOTIFY_INTERVAL);
			folderUpdateNotifyTimer.AutoReset = false;
			folderUpdateNotifyTimer.Elapsed += new System.Timers.ElapsedEventHandler(FolderUpdateNotifyTimer_Elapsed);
		}
		#endregion

		#region プロパティ
		internal OptionManagement.OptionManager MyOptionmanager
		{
			get { return myOptionmanager; }
		}

		internal ModuleType MyModuleType
		{
			get { return myModuleType; }
		}

		internal bool IsR4Compatible
		{
			get { return isR4Compatible; }
		}

		internal OperationLog OperationLog
		{
			get { return opearionLog; }
		}
		#endregion

		#region フォルダ参照取得
		/// <summary>
		/// オプションのフォルダ種別からフォルダ参照を取得する
		/// </summary>
		/// <param name="folderRef">[out] フォルダ参照 (無ければnull)</param>
		/// <param name="optionFolderType">オプションのフォルダ種別</param>
		/// <param name="withSubFolders">配下のフォルダ参照も作成するか</param>
		internal bool GetPCFolderReference(out FolderReference folderRef, uint optionFolderType, bool withSubFolders)
		{
			// The out value is cleared first so that every false return leaves the caller with
			// null.
			folderRef = null;
			// A result of OK together with a null reference is treated the same as a failure code.
			if (CreateFolderReference(out folderRef, optionFolderType) != ResultCode.OK || folderRef == null)
			{
				folderRef = null;
				return false;
			}
			if (withSubFolders)
			{
				// Subfolder references are added only on request, and their result is not checked,
				// so true is returned even if none are attached.
				GetSubFolderReference(optionFolderType, folderRef);
			}
			return true;
		}

		/// <summary>
		/// フォルダ種別からフォルダ参照を取得する
		/// </summary>
		internal bool GetPCFolderReference(out FolderReference folderRef, FolderType folderType, bool withSubFolders)
		{
			folderRef = null;
			// The FolderType is first mapped through the folder design to its option folder type;
			// null means this type is not configured, and false is returned.
			FolderManageInfo info = folderDesignFacade.GetFolder(folderType);
			if (info == null)
			{
				return false;
			}
			return GetPCFolderReference(out folderRef, info.FolderType, withSubFolders);
		}

		/// <summary>
		/// フォルダ参照から最新のフォルダ参照を取得する
		/// </summary>
		internal bool GetPCFolderReference(out FolderReference folderRef, FolderReference srcFolderRef, bool withSubFolders)
		{
			folderRef = null;
			if (srcFolderRef == null)
			{
				return false;
			}
			// The ID string is tried first and the target path only when the ID finds nothing. The
			// result is a new reference built from the current option state, not srcFolderRef
			// itself.
			uint optionFolderType = folderDesignFacade.FindFolderType(srcFolderRef.IDString);
			if (optionFolderType == OPTIONMNG_FOLDER_TYPE_INVALID && srcFolderRef.TargetPath != null)
			{
				optionFolderType = folderDesignFacade.FindFolderType(srcFolderRef.TargetPath.PathIs);
			}
			if (optionFolderType == OPTIONMNG_FOLDER_TYPE_INVALID)
			{
				return false;
			}
			return GetPCFolderReference(out folderRef, optionFolderType, withSubFolders);
		}

		/// <summary>
		/// 管理フォルダからフォルダ参照を取得する
		/// </summary>
		internal bool GetPCFolderReference(out FolderReference folderRef, Folder folder, bool withSubFolders)
		{
			folderRef = null;
			if (folder == null)
			{
				return false;
			}
			// A managed folder is matched only by its target path; there is no ID fallback here.
			uint optionFolderType = folderDesignFacade.FindFolderType(folder.TargetPath);
			if (optionFolderType == OPTIONMNG_FOLDER_TYPE_INVALID)
			{
				return false;
			}
			return GetPCFolderReference(out folderRef, optionFolderType, withSubFolders);
		}

		/// <summary>
		/// オプションの選択フォルダ文字列(ルールの振り分け先など)からフォルダ参照を取得する
		/// </summary>
		internal bool GetPCFolderReferenceFromSelectFolder(out FolderReference folderRef, string selectFolder)
		{
			folderRef = null;
			FolderManageInfo info = folderDesignFacade.GetSelectFolder(selectFolder);
			if (info == null)
			{
				return false;
			}
			// References found through a select string never include subfolders.
			return GetPCFolderReference(out folderRef, info.FolderType, false);
		}

		/// <summary>
		/// 全てのPCフォルダ参照をツリーで取得する
		/// </summary>
		internal bool GetAllPCFolderReferences(out List<FolderReference> folderList)
		{
			// 体験録音モードは PC フォルダを作らない(Initialize・MakePCFolderObject): 録音機のフォルダだけ
			if (isTrainingMode)
			{
				// Success is returned with an empty, non-null list, so callers need no separate
				// training-mode path.
				folderList = new List<FolderReference>();
				return true;
			}
			return MakeFolderReferenceTree(out folderList);
		}
		#endregion

		#region ドロップ判定
		/// <summary>
		/// ドロップ(コピー・移動)できるファイルだけを取り出す
		/// </summary>
		/// <param name="destFolder">ドロップ先フォルダ</param>
		/// <param name="srcFileList">ドロップするファイル</param>
		/// <param name="effect">コピーか移動か</param>
		/// <param name="availableFiles">[out] ドロップできるファイル</param>
		internal void GetAvailableDropFiles(FolderReference destFolder, List<string> srcFileList, CopyEffect effect, out List<string> availableFiles)
		{
			// availableFiles is never null; it stays empty on invalid arguments or when the
			// destination's extensions cannot be read.
			availableFiles = new List<string>();
			if (destFolder == null || destFolder.TargetPath == null || srcFileList == null)
			{
				return;
			}
			string destPath = destFolder.TargetPath.PathIs;
			ArrayList extList = null;
			// The allowed extensions depend on what file type the destination folder holds, so the
			// same file can be accepted by one folder and refused by another.
			if (!GetSupportExtensions(GetFoldersTargetFileType(destPath), out extList) || extList == null)
			{
				return;
			}
			foreach (string srcFile in srcFileList)
			{
				// Empty paths and files missing on disk are skipped without any error.
				if (string.IsNullOrEmpty(srcFile) || !File.Exists(srcFile))
				{
					continue;
				}
				string ext = Path.GetExtension(srcFile);
				bool supported = false;
				foreach (string extension in extList)
				{
					// The comparison ignores case. Path.GetExtension includes the leading dot, so
					// "a.DOCX" gives ".DOCX" and matches a list entry ".docx"; an entry written
					// without the dot never matches.
					if (string.Compare(extension, ext, true) == 0)
					{
						supported = true;
						break;
					}
				}
				if (!supported)
				{
					continue;
				}
				// 移動元と移動先が同じフォルダのものは対象外
				if (effect == CopyEffect.EFFECT_MOVE
					&& string.Compare(FolderDesignFacade.FolderPathPlastic(Path.GetDirectoryName(srcFile)), FolderDesignFacade.FolderPathPlastic(destPath), true) == 0)
				{
					continue;
				}
				availableFiles.Add(srcFile);
			}
		}
		#endregion

		#region リフレッシュ
		/// <summary>
		/// フォルダ内のアイテム情報をディスクから読み直す
		/// </summary>
		internal ResultCode RefreshFolder(FolderReference targetFolder, ProcessCanceler cancelFunc)
		{
			// An empty path is rejected along with a null reference or a null target path.
			if (targetFolder == null || targetFolder.TargetPath == null || string.IsNullOrEmpty(targetFolder.TargetPath.PathIs))
			{
				return ResultCode.InvalidArgument;
			}
			string folderPath = targetFolder.TargetPath.PathIs;
			Folder folder = GetFolder(folderPath);
			// Recorder folders are reloaded from the device cache rather than from disk, and they
			// never reach EntryToPCFolderRoot.
			if (folder != null && IsDeviceFolder(folder))
			{
				// 録音機のフォルダはデバイスのキャッシュを読み直す
				List<DictationReference> dictationList;
				if (!GetDeviceFolderItemsListFromCache(targetFolder, null, out dictationList, true))
				{
					return ResultCode.FIND_FAILED;
				}
				// Listeners are told that items changed after the cache reload succeeds.
				new SyncNotify().ChangedItemNotice();
				return ResultCode.Sucess;
			}
			// A folder that is registered in the options but not yet held in the managed root
			// falls through and is entered below. Only a folder unknown to both counts as missing.
			if (folder == null && folderDesignFacade.GetFolder(folderPath) == null)
			{
				return ResultCode.FOLDER_IS_NOT_EXIST;
			}
			// 管理フォルダを作り直して、アイテム情報を読み込む
			int ret = EntryToPCFolderRoot(folderPath, -1);
			if (ret != 0)
			{
				Logging.Error(CLASSNAME, "RefreshFolder", "EntryToPCFolderRoot : " + ret.ToString());
				return ResultCode.FAILED_TO_GET_FOLDER;
			}
			SyncNotify notify = new SyncNotify();
			notify.ChangedItemNotice();
			return ResultCode.Sucess;
		}

		/// <summary>
		/// 文書化トレイの元になっている全フォルダを読み直す
		/// </summary>
		internal ResultCode RefreshFolderOnTranscriptionTray(ProcessCanceler cancelFunc)
		{
			// A failure does not stop the loop. result keeps the code of the last folder that
			// failed, so Sucess means every folder reloaded.
			ResultCode result = ResultCode.Sucess;
			foreach (Folder folder in GetFolders())
			{
				// Only PC folders holding dictations are refreshed; recorder folders and document
				// folders are skipped.
				if (folder.TargetType != FoldersTargetFile.Dictation || IsDeviceFolder(folder))
				{
					continue;
				}
				FolderReference folderRef = null;
				if (CreateFolderReference(out folderRef, folder) == ResultCode.OK && folderRef != null)
				{
					ResultCode ret = RefreshFolder(folderRef, cancelFunc);
					if (ret != ResultCode.Sucess)
					{
						result = ret;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// 配下のフォルダの登録状態をディスクと合わせてから、フォルダを読み直す
		/// </summary>
		/// <param name="parentFolder">親フォルダ</param>
		/// <param name="addedFolderList">[in/out] 登録したフォルダ</param>
		/// <param name="deletedFolderList">[in/out] ディスクから消えたため登録を外したフォルダ</param>
		/// <param name="cancelFunc">中止コールバック</param>
		internal ResultCode RefreshFolder_Register(FolderReference parentFolder, List<FolderReference> addedFolderList, List<FolderReference> deletedFolderList, ProcessCanceler cancelFunc)
		{
			if (parentFolder == null || parentFolder.TargetPath == null)
			{
				return ResultCode.InvalidArgument;
			}
			// When the parent has no option folder type, registration is left alone, but the
			// parent is still refreshed at the end.
			uint parentType = folderDesignFacade.FindFolderType(parentFolder.TargetPath.PathIs);
			if (parentType != OPTIONMNG_FOLDER_TYPE_INVALID)
			{
				// ディスクに無くなったサブフォルダの登録を外す
				foreach (FolderManageInfo sub in folderDesignFacade.GetSubFolders(parentType))
				{
					// Only folders whose inner type is SubFolder are unregistered. A missing
					// top-level folder keeps its registration.
					if (sub.InnerType == FolderType.SubFolder && !Directory.Exists(sub.FolderPath))
					{
						FolderReference removed = null;
						CreateFolderReference(out removed, sub.FolderType);
						CommandSpecification spec;
						// A folder is reported as deleted only when RemoveFolder succeeds and the
						// caller passed a list.
						if (removed != null && RemoveFolder(removed, false, out spec) == ResultCode.Sucess && deletedFolderList != null)
						{
							deletedFolderList.Add(removed);
						}
					}
				}
				// ディスクに増えたサブフォルダを登録する
				if (folderDesignFacade.IsEnableSubFolder(folderDesignFacade.GetInnerFolderType(parentType)) && Directory.Exists(parentFolder.TargetPath.PathIs))
				{
					foreach (string dir in Directory.GetDirectories(parentFolder.TargetPath.PathIs))
					{
						// Directories that are already registered are skipped, so calling this
						// repeatedly adds no duplicates.
						if (folderDesignFacade.GetFolder(dir) != null)
						{
							continue;
						}
						CommandSpecification spec;
						FolderReference added = null;
						// The reference is built by path after AddFolder, because the lookup only
						// succeeds once the folder is registered.
						if (AddFolder(parentFolder, dir, false, out spec) == ResultCode.Sucess
							&& CreateFolderReference(out added, dir) == ResultCode.OK && addedFolderList != null)
						{
							addedFolderList.Add(added);
						}
					}
				}
			}
			// The parent is reloaded in every case, even when some removals or additions failed.
			return RefreshFolder(parentFolder, cancelFunc);
		}
		#endregion

		#region フォルダ属性
		/// <summary>
		/// フォルダ属性をオプションへ保存する
		/// </summary>
		internal ResultCode UpdateFolderAttributes(FolderReference targetFolder)
		{
			if (targetFolder == null)
			{
				return ResultCode.InvalidArgument;
			}
			// As with reference resolution, the ID string is tried before the target path.
			FolderManageInfo info = folderDesignFacade.GetFolder(targetFolder.IDString);
			if (info == null && targetFolder.TargetPath != null)
			{
				info = folderDesignFacade.GetFolder(targetFolder.TargetPath.PathIs);
			}
			if (info == null || info.Folder == null)
			{
				return ResultCode.FolderGetFailed;
			}
			// The folder is written back only when CopyFolderDataToOption reports a changed
			// attribute. Unchanged folders cause no option write.
			if (CopyFolderDataToOption(info, targetFolder) != ChangeFolderAttribute.None)
			{
				if (folderDesignFacade.SetFolder(info.Folder) != ResultCode.Success)
				{
					return ResultCode.FO_SET_FOLDER_ERROR;
				}
			}
			return ResultCode.Sucess;
		}
		#endregion

		#region 送信予約
		/// <summary>
		/// 口述を送信箱(メール・FTP)へ予約する
		/// </summary>
		internal ResultCode ReservationDictation(FolderReference parentFolder, List<DictationReference> dictationList, FolderType outBoxFolderType, out CommandSpecification commandSpec)
		{
			// A null list becomes an empty item list, which ReservationItems rejects as
			// InvalidArgument.
			List<WorkItemProperties> items = new List<WorkItemProperties>();
			if (dictationList != null)
			{
				items.AddRange(dictationList.ToArray());
			}
			return ReservationItems(parentFolder, items, outBoxFolderType, out commandSpec);
		}

		/// <summary>
		/// 文書を送信箱(メール・FTP)へ予約する
		/// </summary>
		internal ResultCode ReservationDocument(FolderReference parentFolder, List<DocumentReference> documentList, FolderType outBoxFolderType, out CommandSpecification commandSpec)
		{
			// The documents are widened to WorkItemProperties so both item kinds share one
			// reservation path.
			List<WorkItemProperties> items = new List<WorkItemProperties>();
			if (documentList != null)
			{
				items.AddRange(documentList.ToArray());
			}
			return ReservationItems(parentFolder, items, outBoxFolderType, out commandSpec);
		}

		private ResultCode ReservationItems(FolderReference parentFolder, List<WorkItemProperties> items, FolderType outBoxFolderType, out CommandSpecification commandSpec)
		{
			// commandSpec is assigned before any early return, so callers always receive a value.
			commandSpec = new CommandSpecification(false, AsyncCommand.Unknown);
			if (parentFolder == null || items.Count == 0)
			{
				return ResultCode.InvalidArgument;
			}
			// The parent folder is looked up in the managed root by its ID string.
			Folder folder = GetFolder(parentFolder.IDString);
			if (folder == null)
			{
				return ResultCode.FAILED_TO_GET_FOLDER;
			}
			List<CommandProc.ERROR_WORKITEM> errorList = new List<CommandProc.ERROR_WORKITEM>();
			foreach (WorkItemProperties item in items)
			{
				WorkItemProperties newItem;
				// Each item is reserved on its own; a failure is recorded and the loop goes on
				// with the next item.
				ResultCode ret = ReservationSendOutBox(folder, item, outBoxFolderType, out newItem);
				if (ret != ResultCode.OK)
				{
					AddErrorItemList(ref errorList, item, ret);
				}
			}
			// All failures are reported together once, after the loop, as a partial error.
			ShowErrorItemList(errorList, ResultCode.ERROR_PARTLY);
			// 送信機能が「すぐに送信」なら、予約したものをすぐ送信する
			if (errorList.Count < items.Count && IsOutBoxAutoSend())
			{
				SendRequestTransferOperation();
			}
			// For example, with 3 items and 1 failure, Sucess is returned. With all 3 failing, the
			// first failure's code is returned, and errorList[0] exists because the count equals a
			// non-zero item count.
			return errorList.Count == items.Count ? errorList[0].code : ResultCode.Sucess;
		}

		/// <summary>
		/// フォルダ自動送信：送信情報を付けて送信箱へ予約する
		/// </summary>
		private ResultCode FolderAutoSendExec(FolderReference srcFolder, List<DictationReference> dictationList, FolderType outType, out CommandSpecification commandSpec)
		{
			// commandSpec is reported as PasteFile even on early returns.
			commandSpec = new CommandSpecification(false, AsyncCommand.PasteFile);
			if (dictationList == null || dictationList.Count == 0)
			{
				return ResultCode.NO_TARGET_DICTATION;
			}
			// The list is passed by ref and may be replaced with items carrying send information.
			// A false result cancels everything before any reservation.
			if (!ChangeSendReservationInfofromFolderAutoSend(srcFolder, outType, ref dictationList))
			{
				return ResultCode.CANCELED;
			}
			return ReservationDictation(srcFolder, dictationList, outType, out commandSpec);
		}
		#endregion

		#region ルーティング
		/// <summary>
		/// ルールの送信元と受信メールの差出人が同じか
		/// (Notesの "/O=..../CN=name" 形式は CN の名前とアドレスの@前を比べる)
		/// </summary>
		internal bool IsSameMailAddressForRouting(CfgWfMailAddressInfo ruleSender, string address)
		{
			// A null rule sender never matches.
			return ruleSender != null && IsSameMailAddressForRouting(ruleSender.strEmailAddress, address);
		}

		internal bool IsSameMailAddressForRouting(CfgWfAuthorRuleSender ruleSender, string address)
		{
			return ruleSender != null && IsSameMailAddressForRouting(ruleSender.strEmailAddress, address);
		}

		private static bool IsSameMailAddressForRouting(string ruleAddress, string address)
		{
			// An empty value on either side is never a match, even if both are empty.
			if (string.IsNullOrEmpty(ruleAddress) || string.IsNullOrEmpty(address))
			{
				return false;
			}
			ruleAddress = ruleAddress.Trim();
			address = address.Trim();
			// Plain addresses match when they are equal after trimming, ignoring case.
			if (string.Compare(ruleAddress, address, true) == 0)
			{
				return true;
			}
			// Both sides are reduced to a name, as in "/O=X/CN=abc" giving "abc" and a plain
			// address giving the part before '@'. An empty rule name, such as one ending in "CN=",
			// never matches.
			string ruleName = NotesCommonName(ruleAddress);
			string name = NotesCommonName(address);
			return !string.IsNullOrEmpty(ruleName) && string.Compare(ruleName, name, true) == 0;
		}

		private static string NotesCommonName(string address)
		{
			// The last "CN=" is used, and everything after it is kept, so "CN=abc/O=X" yields
			// "abc/O=X".
			int cn = address.LastIndexOf("CN=", StringComparison.OrdinalIgnoreCase);
			if (cn >= 0)
			{
				return address.Substring(cn + 3).Trim();
			}
			int at = address.IndexOf('@');
			// at > 0 means an address starting with '@', or one with no '@', is returned whole.
			return at > 0 ? address.Substring(0, at) : address;
		}
		#endregion

		#region 音声認識・返信文書
		/// <summary>
		/// 音声認識の結果文書を口述に関連付ける
		/// </summary>
		internal ResultCode AssociateDocument_ForDNS(string documentFile, FolderReference dictationFolder, DictationReference dictationRef, out CommandSpecification commandSpec)
		{
			// Delegates to AssociateDocument with the fourth argument set to false.
			return AssociateDocument(documentFile, dictationFolder, dictationRef, false, out commandSpec);
		}

		/// <summary>
		/// 返信用の関連文書をパスワードで暗号化する (パスワードが無ければそのまま)
		/// </summary>
		internal ResultCode EncryptLinkDocumentFile(WorkItemProperties dictationItem, string password, ref WorkItemProperties linkWorkitem, Folder parentFolder)
		{
			if (linkWorkitem == null)
			{
				return ResultCode.InvalidArgument;
			}
			// With no password, or a file that is already encrypted, the file is left untouched
			// and success is returned.
			if (string.IsNullOrEmpty(password) || DssCryptMulti.IsEncrypted(linkWorkitem.FilePath, false))
			{
				return ResultCode.Succeed;
			}
			// The folder's watching is suspended while the file is rewritten in place. The finally
			// block resumes it even when encryption fails or throws.
			if (parentFolder != null)
			{
				parentFolder.SuspendWatch();
			}
			try
			{
				// Source and destination are the same path, so the file is replaced by its
				// encrypted form.
				if (DssCryptMulti.EncryptFile(linkWorkitem.FilePath, linkWorkitem.FilePath, password, null, 0, false, EncryptionFormatType.Standard) != DssHeaderResult.Success)
				{
					return ResultCode.CryptoFailed;
				}
			}
			finally
			{
				if (parentFolder != null)
				{
					parentFolder.ResumeWatch();
				}
			}
			return ResultCode.Succeed;
		}

		/// <summary>
		/// 返信用の関連文書を宛先付きで文書送信箱へ移す
		/// </summary>
		private ResultCode MoveToDocumentOutbox(ref WorkItemProperties linkWorkitem, Folder parentFolder, AddressInformation[] receiverList, string subject, string body, out string moveFolder)
		{
			// moveFolder stays empty on every failure path.
			moveFolder = string.Empty;
			if (linkWorkitem == null || parentFolder == null)
			{
				return ResultCode.InvalidArgument;
			}
			// All three recipient lists are created even when there are no receivers, so none of
			// them is null.
			DSS.EMailData mail = new DSS.EMailData();
			mail.To = new DSS.EMailAddressList();
			mail.Cc = new DSS.EMailAddressList();
			mail.Bcc = new DSS.EMailAddressList();
			if (receiverList != null)
			{
				foreach (AddressInformation receiver in receiverList)
				{
					DSS.EMailAddress address = new DSS.EMailAddress();
					address.Address = receiver.addressName;
					// Any address type other than Cc or Bcc goes to To.
					if (receiver.addressType == AddressInformation.AddressTypeNum.Cc)
					{
						mail.Cc.Add(address);
					}
					else if (receiver.addressType == AddressInformation.AddressTypeNum.Bcc)
					{
						mail.Bcc.Add(address);
					}
					else
					{
						mail.To.Add(address);
					}
				}
			}
			mail.Subject = subject;
			mail.Body = body;
			DocumentReference document = new DocumentReference(linkWorkitem);
			// The send information carries the mail, the current time, and the parent folder's
			// path.
			document.SendReservationInfo = new DSS.Delivery(mail, null, DateTime.Now, parentFolder.TargetPath);

			WorkItemProperties newItem;
			ResultCode ret = ReservationSendOutBox(parentFolder, document, FolderType.DocumentEMail, out newItem);
			if (ret != ResultCode.OK)
			{
				return ret;
			}
			// The caller's item is replaced by the item now in the outbox only on success.
			// moveFolder is that item's directory.
			linkWorkitem = newItem;
			moveFolder = Path.GetDirectoryName(newItem.FilePath);
			return ResultCode.Succeed;
		}
		#endregion

		#region エラーアイテム
		/// <summary>
		/// 処理できなかったアイテムをエラーリストに加える
		/// </summary>
		internal void AddErrorItemList(ref List<CommandProc.ERROR_WORKITEM> errorList, WorkItemProperties item, ResultCode code)
		{
			// The list is passed by ref so that a list created here for a null argument reaches
			// the caller.
			if (errorList == null)
			{
				errorList = new List<CommandProc.ERROR_WORKITEM>();
			}
			CommandProc.ERROR_WORKITEM errorItem = new CommandProc.ERROR_WORKITEM();
			errorItem.item = item;
			errorItem.code = code;
			// The folder name is the last path segment after trailing separators are trimmed, so
			// "X\Inbox\" gives "Inbox". It is empty when there is no item or folder path.
			errorItem.strFolderName = (item != null && !string.IsNullOrEmpty(item.FolderPath)) ? Path.GetFileName(item.FolderPath.TrimEnd(Path.DirectorySeparatorChar)) : string.Empty;
			errorList.Add(errorItem);
		}

		/// <summary>
		/// エラーリストがあれば同期エラーとして通知する
		/// </summary>
		internal void ShowErrorItemList(List<CommandProc.ERROR_WORKITEM> errorList, ResultCode code)
		{
			// Nothing is reported for a null or empty list.
			if (errorList != null && errorList.Count > 0)
			{
				NotifySyncCommandError(code, errorList);
			}
		}
		#endregion
	}
}
