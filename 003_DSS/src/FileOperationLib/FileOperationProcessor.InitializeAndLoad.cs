/*
 * Builds the processor's PC folder tree at startup, tears it down at shutdown, and loads the work
 * items held in each managed folder. Initialize reads the options and the folder design, then
 * either restores the folder dictionary from the binary cache that Terminate writes, or rebuilds
 * it one folder at a time through EntryToPCFolderRootForInitialize and MakePCFolderObject. After
 * that it starts the watching thread and the monitors. LoadAllWorkItems scans a folder's online
 * and offline directories and turns each matching file into a WorkItemProperties, and
 * CheckManageFileDiff brings each item's management data in line with the file on disk.
 * myPCFolderRoot is shared under PCFolderRootSync, and running commands are shared under
 * workingCommandSync.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;


using DSS.DictationLib;
using DSS.DictationXMLLib;
using DSS.FileOperationLib.CommandProc;
using DSS.FileOperationLib.Log;
using DSS.FolderLib;
using DSS.FolderXMLLib;
using DSS.UtilityLib;

namespace DSS.FileOperationLib
{
	internal partial class FileOperationProcessor
	{
		#region 初期化・終了
		//Function Note.
		//******************************************************************************************
		//関数名	: Initialize
		//機能		: ファイル操作内部初期化処理
		//引数		: bool isTraining…体験録音モード時はtrue
		//			: bool isShowMainWnd ...リフレッシュ処理やデバイスのチェックなどのタイマー処理判断フラグ。リフレッシュが処理中は処理しない
		//返値		: bool ... 正常終了したらtrue、異常時false
		//作成日	: 2008/10/23
		//更新日	: 2008/12/01
		//*******************************************************************************************
		internal bool Initialize(bool isTraining, bool isShowMainWnd)
		{
			Logging.Info(CLASSNAME, "Initialize", Logging.Args(isTraining, isShowMainWnd));

			// This must be set before any folder object is made, because the static
			// MakePCFolderObject returns no folder while training mode is on.
			isTrainingMode = isTraining;

			FileOperationTrashCleaner.CleanRecordedTrashFiles();


			// R4互換動作判定
			OptionManagement.CfgWfGeneral pSysGen = null;
			MyOptionmanager.GetCfgWfGeneral(out pSysGen);
			// R4 compatibility is on only when the general settings exist and uiDssClassic is
			// exactly 1. Missing settings count as off.
			isR4Compatible = pSysGen != null && pSysGen.uiDssClassic == 1;

			// フォルダ設定情報を更新
			folderDesignFacade = new FolderDesignFacade(MyOptionmanager, myModuleType);
			// The design is refreshed and its sub-folders are registered before the training-mode
			// return, so training mode still gets a current folder design.
			folderDesignFacade.GetNewestFolderDesign();
			folderDesignFacade.RegisterAllSubFolders();

			// 体験録音モードはここまで: 録音機のフォルダはフォルダ設計を使うが、PC フォルダは作らない
			if (isTrainingMode)
			{
				return true;
			}

			AdjustOptionSetting_DM_ReceiveExtention();
			AdjustOptionSetting_TM_ReceiveExtention();

			// チェック対象フォルダ設定
			FolderAccessChecker folderChecker = FolderAccessChecker.GetInstance();
			folderChecker.StatusChanged += new FolderAccessEventHandler(FolderAccessChecker_StatusChanged);
			UpdateAccessCheckFolder();


			//サンプルボイスファイルコピー
			SampleVoiceCopy();

			// Gives DictationReference's static hook this processor's path-to-name conversion, so
			// references made later can resolve folder names.
			DictationReference.ConvertFolderPathToName = ConvertFolderPathToName;


			//PC動画ファイルツリー情報のキャッシュ利用
			// 注意：不正終了時にキャッシュファイル削除に失敗して残っていると、起動時例外が発生しやすい
			string cacheFilePath = FileOperationUtilities.GetBinaryCacheFilePath(MyOptionmanager, MyModuleType);

			FileStream cacheStream = null;
			BinaryFormatter cacheFormatter = null;
			bool isCacheLoaded = false;

			// The cache is tried only when the registry UpdateFlg reads 0 and the cache file
			// exists. In every other case the tree is rebuilt from the folder design.
			if (IsNeedUpdateFolderName() == 0
					&& File.Exists(cacheFilePath))
			{
				try
				{
					cacheStream = new FileStream(cacheFilePath, FileMode.Open);
					cacheFormatter = new BinaryFormatter();
					// If the stream holds any other type, the `as` cast yields null. The count
					// check below then treats that as "no cache" and resets isCacheLoaded.
					myPCFolderRoot = cacheFormatter.Deserialize(cacheStream) as Dictionary<string, Folder>;
					isCacheLoaded = true;
				}
				catch (Exception exp)
				{
					Logging.Error(CLASSNAME, "Initialize", string.Empty, exp);
				}
				finally
				{
					if (cacheStream != null)
					{
						cacheStream.Close();
					}
				}
				// The cache file is deleted whether or not reading succeeded. The next start
				// therefore reads only the file that this run's Terminate writes.
				File.Delete(cacheFilePath);
			}

			// A null or empty dictionary forces a rebuild, even when deserialization itself
			// succeeded.
			if (myPCFolderRoot == null || myPCFolderRoot.Count <= 0)
			{
				isCacheLoaded = false;
			}
			else
			{
				// キャッシュファイル読込の場合、先頭フォルダのVersionの一致を確認。
				// 一致していない場合は再作成。
				bool isVersionMismatch = false;
				string productVersion = System.Windows.Forms.Application.ProductVersion;
				// Both branches break, so only the first root folder is examined. If its Version
				// equals the product version, the whole cache is kept. If that entry is null or
				// its version differs, the dictionary is cleared and rebuilt.
				foreach (Folder rootFolder in myPCFolderRoot.Values)
				{
					if (rootFolder != null
							&& string.Compare(rootFolder.Version, productVersion) == 0)
					{
						break;
					}
					else
					{
						isVersionMismatch = true;
						break;
					}
				}

				if (isVersionMismatch)
				{
					isCacheLoaded = false;
					myPCFolderRoot.Clear();
				}
			}


			if (isCacheLoaded)
			{
				Logging.Info(CLASSNAME, "Initialize", "Load Cache");

				// A cache that passes the version test is then checked by CheckBackupedFolderTree,
				// and that result replaces isCacheLoaded.
				isCacheLoaded = CheckBackupedFolderTree();
			}
			else
			{
				Logging.Info(CLASSNAME, "Initialize", "Not Cache");

				//フォルダアクセスルート作成
				FolderManageInfo[] pFolderMngs = folderDesignFacade.GetAllFolders();

				//キャッシュファイル無しの場合、サブフォルダレベルをソートしてから取得
				pFolderMngs = folderDesignFacade.SortFolder(pFolderMngs);

				foreach (FolderManageInfo pFolder in pFolderMngs)
				{
					// Only -1 (no supported extension list) stops startup. A return of 1 means
					// that one folder could not be entered; it is skipped and the loop goes on.
					int iResult = EntryToPCFolderRootForInitialize(pFolder.FolderPath);
					if (iResult == -1)
					{
						Logging.Error(CLASSNAME, "Initialize", "続けられないエラー");
						return false;
					}
				}
			}

			// The option-change subscription, the watching thread and auto clean/purge start only
			// when isShowMainWnd is true. The monitors below start in both cases.
			if (isShowMainWnd)
			{
				//フォルダ監視タイマースレッド開始
				MyOptionmanager.evtDataChangeEvent += new OptionManagement.OptionManager.DataChangeEventHandler(OptionManagerDataChange);
				// Terminate aborts this thread when the application shuts down.
				folderWatchingNoticeThread = new Thread(FolderWatchingTimerThread);
				folderWatchingNoticeThread.Name = "FileOperationProcessor - FolderWatchingTimerThread";
				folderWatchingNoticeThread.Start();

				// 自動クリアと自動パージ開始
				StartAutoCleanAndPurge();

			}

			// モニタリング監視、Stop通知監視開始処理
			InitializeMonitor();


			return true;
		}

		private uint IsNeedUpdateFolderName()
		{
			try
			{
				// CreateSubKey opens the install key under the current user, creating it if it is
				// missing. A missing UpdateFlg value defaults to 0.
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\Minoza\\DSSPlayerPro\\Install");
				if (key == null)
				{
					return 0;
				}
				else
				{
					// Any exception is swallowed and the result falls back to 0, which lets the
					// cache be used. This includes a value that Convert cannot turn into a uint.
					return Convert.ToUInt32(key.GetValue("UpdateFlg", 0));
				}
			}
			catch (Exception)
			{
			}
			return 0;
		}

		/// <summary>
		/// 管理フォルダツリー情報構築
		/// </summary>
		/// <param name="folderPath"></param>
		/// <returns> 0 : 正常
		/// -1 : システムフォルダツリー情報が無効
		/// 1 : システムフォルダツリー情報のエントリが失敗
		/// </returns>
		private int EntryToPCFolderRootForInitialize(string folderPath)
		{
			Folder newFolder = null;
			// Registers one folder's object without scanning its files. It returns 1 when the
			// design has no entry for the path or the object cannot be made, and -1 when no
			// extension list exists. Virtual folders are skipped and still return 0.
			FolderManageInfo folderManageInfo = folderDesignFacade.GetFolder(folderPath);
			if (folderManageInfo == null)
			{
				Logging.Error(CLASSNAME, "EntryToPCFolderRoot", "No Manage Folder");
				return 1;
			}

			// The folder is built and registered under PCFolderRootSync, so other threads never
			// see it half-entered.
			lock (PCFolderRootSync)
			{
				//工程タイプ系フォルダ
				if (!IsVirtualFolder(folderManageInfo.FolderType))
				{
					FoldersTargetFile fileType = GetFoldersTargetFileType(folderManageInfo.FolderType);
					FolderType folderType = folderManageInfo.InnerType;

					ArrayList extList = null;
					if (!GetSupportExtensions(fileType, out extList))
					{
						Logging.Error(CLASSNAME, "Initialize", "GetSupportExtensions");
						return -1;
					}

					Folder parent = null;
					// Only sub-folders get a parent, found through the directory part of their
					// path. For example, C:\X\Sub looks up C:\X. If no entry is found, the parent
					// stays null.
					if (folderType == FolderType.SubFolder)
					{
						// 親フォルダの情報を取得
						parent = GetFolder(Path.GetDirectoryName(folderManageInfo.FolderPath));
					}

					// With autoInit true, Folder.Initialize runs inside MakePCFolderObject, using
					// the same extension list.
					if (!MakePCFolderObject(folderManageInfo.FolderPath, fileType, folderType, parent, extList, true, out newFolder))
					{
						return 1;
					}
					SetManagedFolder(newFolder);
				}
			}
			return 0;
		}

		/// <summary>
		/// 管理フォルダツリー情報構築
		/// </summary>
		/// <param name="folderPath"></param>
		/// <param name="subFolderDepth">表示するサブフォルダ。ゼロの場合はルートフォルダのみ。</param>
		/// <returns> 0 : 正常
		/// -1 : システムフォルダツリー情報が無効
		/// 1 : システムフォルダツリー情報のエントリが失敗
		/// </returns>
		private int EntryToPCFolderRoot(string folderPath, int subFolderDepth)
		{
			Folder newFolder = null;
			// Does the same as EntryToPCFolderRootForInitialize, and additionally decides from
			// subFolderDepth whether to load the folder's work items before registering it.
			FolderManageInfo folderManageInfo = folderDesignFacade.GetFolder(folderPath);
			if (folderManageInfo == null)
			{
				Logging.Error(CLASSNAME, "EntryToPCFolderRoot", "No Manage Folder");
				return 1;
			}

			lock (PCFolderRootSync)
			{
				//工程タイプ系フォルダ
				if (!IsVirtualFolder(folderManageInfo.FolderType))
				{
					FoldersTargetFile fileType = GetFoldersTargetFileType(folderManageInfo.FolderType);
					FolderType folderType = folderManageInfo.InnerType;

					ArrayList extList = null;
					if (!GetSupportExtensions(fileType, out extList))
					{
						Logging.Error(CLASSNAME, "Initialize", "GetSupportExtensions");
						return -1;
					}

					Folder parent = null;
					if (folderType == FolderType.SubFolder)
					{
						// 親フォルダの情報を取得
						parent = GetFolder(Path.GetDirectoryName(folderManageInfo.FolderPath));
					}

					if (!MakePCFolderObject(folderManageInfo.FolderPath, fileType, folderType, parent, extList, true, out newFolder))
					{
						return 1;
					}

					//ステータス情報作成(各ファイルまで走査する)
					bool isLoad = false;
					// For 0, only non-sub-folders load. For 1, sub-folders also load when their
					// ParentType is below 20000. For 2 or more, a folder loads when its design
					// depth is at most subFolderDepth; for example, depth 3 with subFolderDepth 2
					// does not load. Negative values always load.
					if (0 <= subFolderDepth)
					{
						//0 : 現在選択フォルダの情報のみ作成
						if (subFolderDepth == 0)
						{
							isLoad = folderManageInfo.InnerType != FolderType.SubFolder;
						}
						//1 : 現在選択フォルダと直下のサブフォルダの情報を作成
						else if (subFolderDepth == 1)
						{
							if (folderManageInfo.InnerType != FolderType.SubFolder || folderManageInfo.ParentType < 20000)
							{
								isLoad = true;
							}
						}
						// 2 : 現在選択フォルダと階層がsubFolderDepth以内のサブフォルダの情報を作成
						else if (subFolderDepth >= 2)
						{
							int depth = folderDesignFacade.GetSubFolderDepth(folderManageInfo.FolderType);
							if (depth <= subFolderDepth)
							{
								isLoad = true;
							}
						}
					}
					//■ 負数指定時は常に読み込む
					else
					{
						isLoad = true;
					}

					// A folder that is not chosen for loading is still registered, with no items.
					// A chosen folder whose load is not SUCCESS, including CANCELED, is not
					// registered, yet 0 is still returned.
					if (!isLoad || (LoadAllWorkItems(newFolder, parent, fileType, extList) == ResultCode.SUCCESS))
					{
						SetManagedFolder(newFolder);
					}
				}
			}

			return 0;
		}

		/// <summary>
		/// アプリケーションの終了チェック
		/// </summary>
		/// <returns>
		/// true：終了可
		/// false：走行中のコマンドがあるので終了不可。
		/// </returns>
		internal bool IsEndProcess()
		{
			// Returns false as soon as any key in workingCommand is a CommandBase. Keys of other
			// types do not block exit. An exception while enumerating is swallowed and yields
			// true.
			lock (workingCommandSync)
			{
				try
				{
					if (workingCommand != null)
					{
						// workingCommandの中にコマンドがあれば終了不可
						foreach (KeyValuePair<object, AsyncCommand> command in workingCommand)
						{
							CommandBase commandBase = command.Key as CommandBase;
							if (commandBase != null)
							{
								return false;
							}
						}
					}
				}
				catch (Exception)
				{
				}

			}

			return true;

		}

		/// <summary>
		/// アプリケーション終了時、終了処理
		/// </summary>
		internal void Terminate()
		{
			Logging.Info(CLASSNAME, "Terminate", Logging.Args());

			// スレッドの終了
            try
            {
                // Both background threads are aborted before clean/purge, monitoring and commands
                // are stopped and the tree is written out.
                if (folderWatchingNoticeThread != null)
                {
                    folderWatchingNoticeThread.Abort();
                }
            }
            catch (Exception ex)
            {
                Logging.Warn(CLASSNAME, "Terminate", "folderWatchingNoticeThread.Abort()", ex);
            }

            try
            {
                if (autoRefreshThread != null)
                {
                    autoRefreshThread.Abort();
                }
            }
            catch (Exception ex)
            {
                Logging.Warn(CLASSNAME, "Terminate", "autoRefreshThread.Abort()", ex);
            }


            // 自動クリアと自動パージ停止
            StopAutoCleanAndPurge();
			// モニタリング監視、Stop通知監視停止
			TerminateMonitor();

			// Commands are copied out and workingCommand is emptied while holding the lock, so
			// that SafeAbort can later run on the copy.
			List<CommandBase> cmdList = new List<CommandBase>();
			// コマンドリスト作成
			lock (workingCommandSync)
			{
				try
				{
					if (workingCommand != null)
					{
						// workingCommandに登録されているコマンドリストを作成する
						foreach (KeyValuePair<object, AsyncCommand> command in workingCommand)
						{
							CommandBase commandBase = command.Key as CommandBase;
							if (commandBase != null)
							{
								cmdList.Add(commandBase);
							}
						}
					}

					// workingCommandをクリアする
					workingCommand.Clear();
				}
				catch (Exception excep)
				{
					Logging.Error(CLASSNAME, "Terminate", string.Empty, excep);
				}
			}

			try
			{
				// workingCommandSyncからコマンドを外した後でSafeAbort()を呼ぶ
				foreach (CommandBase cmd in cmdList)
				{
					// The catch wraps the whole loop, so an exception from one SafeAbort leaves
					// the remaining commands in the list unaborted.
					cmd.SafeAbort(true);
				}
			}
			catch (Exception exp)
			{
				Logging.Error(CLASSNAME, "Terminate", string.Empty, exp);
			}

			//ツリーのキャッシュをバイナリファイル出力
			string cacheFilePath = FileOperationUtilities.GetBinaryCacheFilePath(MyOptionmanager, MyModuleType);

			FileStream cacheStream = null;
			BinaryFormatter cacheFormatter = null;

			try
			{
				// FileMode.Create replaces any existing cache. Initialize reads this file on the
				// next start and then deletes it.
				cacheStream = new FileStream(cacheFilePath, FileMode.Create);
				cacheFormatter = new BinaryFormatter();
				cacheFormatter.Serialize(cacheStream, myPCFolderRoot);
			}
			catch (Exception exp)
			{
				Logging.Error(CLASSNAME, "Terminate", string.Empty, exp);
			}
			finally
			{
				if (cacheStream != null)
				{
					cacheStream.Dispose();
				}
			}

			// The access checker instance is released only after the cache has been written.
			FolderAccessChecker.ReleaseInstance();

			opearionLog.ApplicationEnd();

		}
		#endregion

		#region フォルダ作成
		/// <summary>
		/// フォルダパスから、各フォルダ情報を作成
		/// </summary>
		/// <param name="targetPath">対象フォルダパス</param>
		/// <param name="foldersTarget">対象ファイル</param>
		/// <param name="folderType">対象フォルダタイプ</param>
		/// <param name="parent">親フォルダ情報</param>
		/// <param name="extentions">拡張子一覧</param>
		/// <param name="autoInit">Folderの初期化を内部で実行する場合はtrue、呼出し元で実行する場合はfalse</param>
		/// <param name="newFolder">作成したフォルダ</param>
		/// <returns>成否</returns>
		internal static bool MakePCFolderObject(string targetPath, FoldersTargetFile foldersTarget, FolderType folderType, Folder parent, ArrayList extentions, bool autoInit, out Folder newFolder)
		{
			// In training mode, no Folder is made, yet true is returned. Callers can therefore get
			// success with a null newFolder.
			if (isTrainingMode)
			{
				newFolder = null;
				return true;
			}

			// The path is passed through FolderPathPlastic before it becomes the folder's
			// TargetPath, so lookups by path use that form.
			targetPath = FolderDesignFacade.FolderPathPlastic(targetPath);

			newFolder = new Folder(parent, targetPath, foldersTarget, folderType, extentions);
			if (autoInit)
			{
				newFolder.Initialize(extentions);
			}

			// OfflinePath and OnlineStatus are set only when the FileOperation singleton and its
			// Processor exist. Otherwise they keep whatever the Folder constructor gave them.
			if (FileOperation.Instance != null && FileOperation.Instance.Processor != null)
			{
				newFolder.OfflinePath = FileOperation.Instance.Processor.CreateOfflinePath(targetPath);
				newFolder.OnlineStatus = Folder.IsOnline(targetPath);
			}

			return true;
		}

		#endregion

		#region ファイル読込

		/// <summary>
		/// フォルダ上のファイルを読込
		/// </summary>
		/// <param name="targetFolder">フォルダ情報</param>
		internal ResultCode LoadAllWorkItems(Folder targetFolder, Folder parentFolder, FoldersTargetFile foldersTarget, ArrayList extentionList)
		{
			return LoadAllWorkItems(targetFolder, parentFolder, foldersTarget, extentionList, LoadItemTarget.All, null);
		}

		internal ResultCode LoadAllWorkItems(Folder targetFolder, Folder parentFolder, FoldersTargetFile foldersTarget, ArrayList extentionList, LoadItemTarget loadTarget, ProcessCanceler cancelFunc)
		{
			// The processor's tree and the target folder are required. Either being null returns
			// INVALID_OBJECT_INSTANCE before anything is read.
			if (myPCFolderRoot == null)
			{
				Logging.Error(CLASSNAME, "LoadAllWorkItems", "myPCFolderRoot is null");
				return ResultCode.INVALID_OBJECT_INSTANCE;
			}

			if (targetFolder == null)
			{
				Logging.Error(CLASSNAME, "LoadAllWorkItems", ResultCode.INVALID_OBJECT_INSTANCE.ToString());
				return ResultCode.INVALID_OBJECT_INSTANCE;
			}
			Logging.Debug(CLASSNAME, "LoadAllWorkItems", Logging.Args(
										Logging.Str(targetFolder.TargetPath),
										parentFolder != null ? Logging.Str(parentFolder.TargetPath) : "(null)",
										foldersTarget,
										extentionList));

			ResultCode resultCode = ResultCode.SUCCESS;

			//voicefolder.xml, voicefolder.exml処理用
			List<VoiceFolderItem> voiceFolderItems = new List<VoiceFolderItem>();
			// For R4-compatible folders, the entries in voicefolder.xml and voicefolder.exml are
			// gathered once. They are then merged into every non-device item read below.
			bool isR4Compatible = IsR4CompatibleFolder(targetFolder);
			if (isR4Compatible)
			{
                VoiceFolderXml folder = new VoiceFolderXml(targetFolder.TargetPath);
                voiceFolderItems.AddRange(folder.Items);

                VoiceEFolderXml folderE = new VoiceEFolderXml(targetFolder.TargetPath);
                voiceFolderItems.AddRange(folderE.Items);
			}

			//指定拡張子があるチェックを行う
			if (extentionList != null && 0 < extentionList.Count)
			{
				WorkItemProperties workItem = null;

				// loadTarget == Bothのときはオンラインとオフラインのファイルをロードする
				for (int i = 0; i < 2; i++)	// i=0:オンライン, i=1:オフライン
				{
					DirectoryInfo dInfo = null;
					FileSystemInfo[] fileSysInfos = new FileSystemInfo[0];

					// Cancellation is checked before each pass and again before each file. Either
					// check sets CANCELED.
					if (cancelFunc != null && cancelFunc())
					{
						resultCode = ResultCode.CANCELED;
						break;
					}

					if (i == 0)
					{
						if (loadTarget != LoadItemTarget.Both && loadTarget != LoadItemTarget.Online)
						{
							continue;
						}
						// When the online path is not reachable, this pass sees an empty list and
						// adds nothing.
						if (Folder.IsOnline(targetFolder.TargetPath))
						{
							try
							{
								// 起動中にネットワークドライブを切断して
								// 監視タイマでフォルダ情報をリフレッシュすると
								// 切断したネットワークドライブのパスに移動してしまう。
								// ネットワークドライブに接続すると、再びそのドライブのパスに戻されるが、
								// 予期せず移動先が変わってしまうのでエラーにして処理中断。
								// つまり、DirectoryInfoのコンストラクタは指定パスに移動せずに、
								// 現在のフォルダパスからの相対指定のようにふるまう場合がある。
								dInfo = new DirectoryInfo(targetFolder.TargetPath);
								if (!dInfo.Exists)
								{
									// A missing online directory is created, so it lists as empty
									// rather than failing.
									dInfo.Create();
								}

								fileSysInfos = dInfo.GetFileSystemInfos();
							}
							catch (Exception exp)
							{
								Logging.Error(CLASSNAME, "LoadAllWorkItems", string.Empty, exp);
							}
						}

					}
					else // i == 1
					{
						// The offline pass runs only for Both or Offline, and only when an offline
						// path is set and exists on disk.
						if ((loadTarget != LoadItemTarget.Both && loadTarget != LoadItemTarget.Offline)
								|| string.IsNullOrEmpty(targetFolder.OfflinePath)
								|| !Directory.Exists(targetFolder.OfflinePath))
						{
							continue;
						}

						try
						{
							dInfo = new DirectoryInfo(targetFolder.OfflinePath);
							fileSysInfos = dInfo.GetFileSystemInfos();
						}
						catch (Exception exp)
						{
							Logging.Error(CLASSNAME, "LoadAllWorkItems", string.Empty, exp);
						}
					}

					if (fileSysInfos != null && fileSysInfos.Length > 0)
					{
						// 名前順に読み、本体をその指示用コメント(*_i)より先に登録する(ディレクトリの並びは名前順とは限らない)
						Array.Sort(fileSysInfos, (a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
						lock (PCFolderRootSync)
						{
							// コメントファイル(*.wav)の処理のために使用。
							List<string> commentNames = new List<string>();
                            // フォルダ情報を読み込むたびにチェックしている...
							bool isDeviceFolder = IsDeviceFolder(dInfo.FullName);

							foreach (FileSystemInfo fileSys in fileSysInfos)
							{
								if (cancelFunc != null && cancelFunc())
								{
									resultCode = ResultCode.CANCELED;
									break;
								}

								try
								{
									if (fileSys is FileInfo)
									{
										bool condition = false;
										// Extension returns the leading dot, and it is upper-cased
										// here. A file therefore matches only if the list holds
										// the upper-case dotted form.
										if (extentionList.Contains(fileSys.Extension.ToUpper()) && !commentNames.Contains(fileSys.Name.ToUpper()))
										{
											condition = true;
										}
										else if (foldersTarget == FoldersTargetFile.Document)
										{
											if (File.Exists(DictationXML.GetManagementFileName(fileSys.FullName)))
											{
												condition = true;
											}
										}

										// 一時ファイルを処理対象外にする
										if (fileSys.Name.Length >= 2
												&& fileSys.Name.Substring(0, 2) == OFFICE_TEMP_FILE_HEAD)
										{
											condition = false;
										}

										//rcf,rcx以外。つまり、音声系ファイル
										if (!CheckManagementFileSuffix(fileSys.Name))
										{
											condition = false;
										}

										if (condition)
										{
											//別ツールが作成している、作業取込中のファイルを排除
											string resvFileName = FileOperationUtilities.GetManagementResvFileName(fileSys.FullName);
											condition = !File.Exists(resvFileName);
										}

										if (condition)
										{
											workItem = null;
											// ファイルに対応した管理ファイルがある場合は、そこから作成する
											// 無ければ、管理ファイルを作る
											if (File.Exists(DictationXML.GetManagementFileName(fileSys.FullName)))
											{
												if (foldersTarget == FoldersTargetFile.Dictation)
												{
													MakeNewDictationPropertyFromManageInfo(fileSys as FileInfo, isR4Compatible, false, out workItem);
												}
												else
												{
													MakeNewDocumentPropertyFromManageInfo(fileSys as FileInfo, out workItem);
												}
											}
											else
											{
												if (foldersTarget == FoldersTargetFile.Dictation)
												{
													MakeNewDictationProperty(fileSys as FileInfo, out workItem, isR4Compatible, !isDeviceFolder, true);
												}
												else
												{
													MakeNewDocumentProperty(fileSys as FileInfo, out workItem, !isDeviceFolder);
												}
											}

											if (workItem != null)
											{
												if (!isDeviceFolder)
												{
													if (isR4Compatible)
													{
														// voicefolder.xml, voicefolder.exml情報の反映
														MargeVoiceFolderToDictation(workItem, true, voiceFolderItems.ToArray());
                                                    }

													// ジョブ番号整備
													if (workItem.JobNumber == 0)
													{
														FileOperationUtilities.SetNewJobNumber(workItem, true, true);
													}

													// manageXMLファイルの整合性を取る
													CheckManageFileDiff(workItem);
												}

												// 追加
												lock (targetFolder.workItemSync)
												{
													// Items are keyed by GetHashKey, and an existing key
													// is kept. Because the online pass runs first, an
													// online item wins over an offline file with the
													// same key.
													if (!targetFolder.WorkItems.ContainsKey(workItem.GetHashKey()))
													{
														targetFolder.WorkItems.Add(workItem.GetHashKey(), workItem);
													}
												}

												// コメントファイル名が空でない場合には、コメント名のリストに追加する
												if (workItem.InstructionCommentName != null && workItem.InstructionCommentName.Length > 0)
												{
													commentNames.Add(workItem.InstructionCommentName.ToUpper());
												}
											}
										}
									}
								}
								catch (Exception exp)
								{
									// An error on one file is logged, and the scan moves on to the
									// next file.
									Logging.Error(CLASSNAME, "LoadAllWorkItems", string.Empty, exp);
								}
							}
						}

						// オンラインフォルダの場合のみ voicefolder.xml, voicefolder.exml の更新
						if (i == 0)
						{
							// The voice-folder files are adjusted only after the online pass,
							// never after the offline one.
							if (isR4Compatible)
							{
                                AdjustVoiceFolderItems(targetFolder);
							}
						}

						// 処理がキャンセルされていたら残りのフォルダ処理行わない
						if (resultCode == ResultCode.CANCELED)
						{
							// A cancel stops the remaining pass and skips CheckOverdueDictation
							// for this pass.
							break;
						}

						// Runs after every pass that listed at least one entry, so it can run
						// twice when both passes find files.
						CheckOverdueDictation(targetFolder);
					}
				}
			}

			return resultCode;
		}

		private ResultCode CheckManageFileDiff(WorkItemProperties workItem)
		{
			// Compares the item's stored comment name, encryption and lock state with the files on
			// disk. It updates the item and rewrites the management file only if something
			// differed. It returns SUCCESS for any non-null item, and its own errors are only
			// logged.
			if (workItem == null)
			{
				return ResultCode.INVALID_OBJECT_INSTANCE;
			}

			try
			{
				bool isModified = false;

				//-------------------------------------------------------------
				// 指示メモファイルを確認
				//-------------------------------------------------------------

				// 指示メモファイル名の取得と比較
				string instCommentFileName = FileOperationUtilities.GetInstructionCommentFileName(workItem.FilePath);
				string fileName = Path.GetFileName(instCommentFileName);

				// 指示メモファイルがない場合は空文字
				if (!File.Exists(instCommentFileName))
				{
					// A comment file that does not exist counts as an empty name, so a stale name
					// on the item is cleared.
					fileName = string.Empty;
				}

				if (fileName != workItem.InstructionCommentName)
				{
					workItem.InstructionCommentName = fileName;
					isModified = true;
				}

				//-------------------------------------------------------------
				// 暗号化状態を確認
				//-------------------------------------------------------------
                // 暗号化状態取得
                bool isEncrypt = DssFormat.DssCryptMulti.IsEncrypted(workItem.FilePath, false);

				if (isEncrypt != workItem.IsEncrypted)
				{
					workItem.IsEncrypted = isEncrypt;
					isModified = true;
				}

				//-------------------------------------------------------------
				// ファイル属性を確認
				//-------------------------------------------------------------

				// DSSHeaderの属性
				bool isHeaderReadOnly = false;
				bool isFileReadOnly = false;

				// DSSHeader情報を取得
				using (DssFormat.DssHeaderControl headerControl = DssFormat.DssHeaderControl.GetHeaderControl(workItem.FilePath, false))
				{
					if (headerControl == null)
					{
						Logging.Error(CLASSNAME, "CheckManageFileDiff", "HeaderControl取得失敗");
					}
					else
					{
						try
						{
							isHeaderReadOnly = headerControl.AttributeFlag == DssFormat.DssAttributeFlag.Lock;
						}
						catch (Exception exp)
						{
							Logging.Error(CLASSNAME, "CheckManageFileDiff", "AttributeFlag取得失敗", exp);
						}
					}
				}

				// ファイルのリードオンリー状態を取得
				FileInfo fileInfo = new FileInfo(workItem.FilePath);
				if (fileInfo == null)
				{
					Logging.Error(CLASSNAME, "CheckManageFileDiff", "FileInfo取得失敗");
				}
				else
				{
					try
					{
						isFileReadOnly = fileInfo.IsReadOnly;
					}
					catch (Exception exp)
					{
						Logging.Error(CLASSNAME, "CheckManageFileDiff", "IsReadOnly取得失敗", exp);
					}
				}

				// ファイル(ディスク)が読み取り専用なのにDSSHeaderが非ロックの場合は合わせる
				if (isFileReadOnly && !isHeaderReadOnly)
				{
					using (DssFormat.DssHeaderControl headerControl = DssFormat.DssHeaderControl.GetHeaderControl(workItem.FilePath, false))
					{
						if (headerControl == null)
						{
							Logging.Error(CLASSNAME, "CheckManageFileDiff", "HeaderControl取得失敗");
						}
						else
						{

							// リードオンリー属性を落として書込後に戻す
							FileOperationUtilities.RemoveReadOnlyAttribute(workItem.FilePath);
							try
							{
								headerControl.AttributeFlag = DssFormat.DssAttributeFlag.Lock;
							}
							catch (Exception exp)
							{
								Logging.Error(CLASSNAME, "CheckManageFileDiff", "AttributeFlag設定失敗", exp);
							}
							FileOperationUtilities.AddReadOnlyAttribute(workItem.FilePath);
						}
					}
				}
				// ファイル(ディスク)が読み取り専用でないのにDSSHeaderがロックの場合は合わせる
				else if (!isFileReadOnly)
				{
					// If the file is writable but its header says Lock, the header is set back to
					// NoLock.
					if (isHeaderReadOnly)
					{
						using (DssFormat.DssHeaderControl headerControl = DssFormat.DssHeaderControl.GetHeaderControl(workItem.FilePath, false))
						{
							if (headerControl == null)
							{
								Logging.Error(CLASSNAME, "CheckManageFileDiff", "HeaderControl取得失敗");
							}
							else
							{
								try
								{
									headerControl.AttributeFlag = DssFormat.DssAttributeFlag.NoLock;
								}
								catch (Exception exp)
								{
									Logging.Error(CLASSNAME, "CheckManageFileDiff", "AttributeFlag設定失敗", exp);
								}
							}
						}
					}
				}

				// この時点で必ず同じになっているので、以下のようにする
				if (workItem.IsLocked != isFileReadOnly)
				{
					workItem.IsLocked = isFileReadOnly;
					isModified = true;
				}

				if (isModified)
				{
					DictationXML dictation = new DictationXML(workItem.FilePath);
					// The management file is held locked while it is loaded and saved, and Unlock
					// runs in finally. Nothing is saved if LoadFromManageFile fails.
					dictation.Lock();
					try
					{
					if (dictation.LoadFromManageFile())
					{
						dictation.IsEncrypted = workItem.IsEncrypted;
						dictation.InstructionCommentName = workItem.InstructionCommentName;
						dictation.IsLocked = workItem.IsLocked;
						dictation.ValidateDictationXML("CheckManageFileDiff");
						dictation.Save(workItem);
					}
					}
					finally
					{
					dictation.Unlock();
					}
				}
			}
			catch (Exception exp)
			{
				Logging.Error(CLASSNAME, "CheckManageFileDiff", string.Empty, exp);
			}

			return ResultCode.SUCCESS;
		}
		#endregion

		#region 主要メソッド

		#region EMail/FTP

		internal ResultCode GetSendItems(SendReceiveMethod method, out List<SendItem> sendItems)
		{
			// Defaults to gathering both dictation and document items.
			return GetSendItems(method, out sendItems, ItemParam.ITEM_DICTATION | ItemParam.ITEM_DOCUMENT);
		}

		internal ResultCode GetSendItems(SendReceiveMethod method, out List<SendItem> sendItems, FileOperationProcessor.ItemParam getItemParams)
		{
			logEmailFTP.Info(CLASSNAME, "GetSendItems", INFO_METHOD_START);

			FolderReference fRef = null;
			List<DictationReference> dictations = new List<DictationReference>();
			List<DocumentReference> documents = new List<DocumentReference>();
			List<SendItem> rtnSendItems = new List<SendItem>();

			// 指定EMail、指定FTPにが属すDocumentフォルダを取得
			if (MyModuleType == ModuleType.TranscriptionModule)
			{
				if (method == SendReceiveMethod.EMail)
				{
					FileOperation.Instance.GetFolder(out fRef, FolderType.DocumentEMail);
				}
				else if (method == SendReceiveMethod.FTP)
				{
					FileOperation.Instance.GetFolder(out fRef, FolderType.DocumentFTP);
				}

				FileOperation.Instance.GetAllDocuments(fRef, null, out documents);
			}
			else
			{
				documents = null;
			}

			// 指定EMail、指定FTPにが属すDictationフォルダを取得
			if (method == SendReceiveMethod.EMail)
			{
				FileOperation.Instance.GetFolder(out fRef, FolderType.DictationEmail);
			}
			else if (method == SendReceiveMethod.FTP)
			{
				FileOperation.Instance.GetFolder(out fRef, FolderType.DictationFTP);
			}
			FileOperation.Instance.GetAllDictations(fRef, null, out dictations);


			// Both lists are always fetched. The flags only decide which of them are turned into
			// send items.
			if ((getItemParams & ItemParam.ITEM_DICTATION) != 0)
			{
				GetDictationListForSendItems(method, dictations, rtnSendItems);
			}
			if ((getItemParams & ItemParam.ITEM_DOCUMENT) != 0)
			{
				GetDocumentListForSendItems(method, documents, rtnSendItems);
			}

			sendItems = rtnSendItems;
			logEmailFTP.Info(CLASSNAME, "GetSendItems", INFO_METHOD_END);
			// Always reports SUCCESS. Failures of the lookups above are not reflected in the
			// result.
			return ResultCode.SUCCESS;
		}
		#endregion

		#endregion
	}
}
