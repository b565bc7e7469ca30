/*
 * Keeps stored paths in step after folders or files are renamed or moved, and handles creating,
 * deleting and post-recording updates of dictation files. The update methods share one pattern:
 * take PCFolderRootSync, find a Folder, take its workItemSync, suspend its watcher while scanning
 * WorkItems, rewrite each affected management XML under that file's own lock, and announce edited
 * items through ChangeItem. The entry points accept a reflect flag and first walk the subfolders
 * from GetContainedUnderTargetFolder, then call per-folder private overloads and OR their changed
 * flags together. ChangeFileName renames an item's file set, swaps the cache entry and then
 * repoints the transcript linked to it. ReadyForMakeDictationFile and AfterMakeDictationFile
 * bracket the creation of a new file with a reservation file made before and deleted after.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DSS;
using DSS.UtilityLib;
using DSS.FileOperationLib.Log;
using DSS.DictationLib;
using DSS.DictationXMLLib;
using DSS.FolderLib;
using DSS.DssFormat;
using System.Threading;


namespace DSS.FileOperationLib
{
#region FileOperationProcessor
	internal partial class FileOperationProcessor
	{
		#region Path Update

		// フォルダ更新後のファイルパスの取得と更新
		internal ResultCode UpdateOriginalLocationFolderName(string folderPath, string folderName, out bool changed)
		{
			// changed is cleared first so every return path, including invalid input, reports
			// false unless an item was actually collected.
			changed = false;
			if ( ( folderPath == null ) || ( folderName == null ) )
			{
				Logging.Error(CLASSNAME, "UpdateOriginalLocationFolderName", ResultCode.InputInvalid.ToString());
				return ResultCode.InputInvalid;
			}

			Logging.Info(CLASSNAME, "UpdateOriginalLocationFolderName", Logging.Args(folderPath, folderName));

			// Only the recycle box and backup folders are scanned here; UpdateOriginalLocation
			// also covers the recording tray.
			FolderType[] folderTypeArray = { FolderType.RecycleBox, FolderType.Backup };
			foreach ( FolderType folderType in folderTypeArray )
			{
				bool chg = false;
				// The per-folder ResultCode is ignored, so once the inputs pass the null check
				// this method returns Success whatever the folders report.
				UpdateOriginalLocationFolderName(folderType, folderPath, folderName, out chg);
				if ( chg )
				{
					changed = true;
				}
			}

			return ResultCode.Success;
		}

		// フォルダ名変更後ファイルパス取得更新
		private ResultCode UpdateOriginalLocationFolderName(FolderType folderType, string folderPath, string folderName, out bool changed)
		{
			changed = false;
			if ( ( folderPath == null ) || ( folderName == null ) )
			{
				Logging.Error(CLASSNAME, "UpdateOriginalLocationFolderName", ResultCode.InputInvalid.ToString());
				return ResultCode.InputInvalid;
			}

			// Neither the item nor its management file is edited here; matching items are only
			// re-announced through ChangeItem. When folderName is empty no item is collected and
			// changed stays false.
			List<WorkItemProperties> wipArray = null;
			// Every method here that holds both locks takes PCFolderRootSync before
			// folder.workItemSync, and that order must be kept when adding code.
			lock ( PCFolderRootSync )
			{
				Folder folder = GetFolderFromType(folderType);
				if ( folder != null )
				{
					lock ( folder.workItemSync )
					{
						if ( folder.WorkItems != null )
						{
							// SuspendWatch is paired with ResumeWatch in the finally block, so the
							// watcher restarts even if the scan throws.
							folder.SuspendWatch();
							try
							{
							foreach ( KeyValuePair<string, WorkItemProperties> keyValue in folder.WorkItems )
							{
								if ( string.IsNullOrEmpty(keyValue.Value.OriginalLocation) == false )
								{
									// The match is case-insensitive on the directory part only;
									// for OriginalLocation "C:\A\x.dss" and folderPath "c:\a" the
									// item is taken, but a file under "C:\A\Sub" is not.
									if ( string.Compare(Path.GetDirectoryName(keyValue.Value.OriginalLocation), folderPath, true) == 0 )
									{
										if ( string.IsNullOrEmpty(folderName) == false )
										{
											if ( wipArray == null )
											{
												wipArray = new List<WorkItemProperties>();
											}

											wipArray.Add(keyValue.Value);
										}
									}
								}
							}

							}
							finally
							{
							folder.ResumeWatch();
							}
						}

						// ChangeItem is called only after the foreach has ended, so any change it
						// makes to WorkItems cannot disturb the enumeration; workItemSync is still
						// held at this point.
						if ( wipArray != null )
						{
							foreach ( WorkItemProperties wip in wipArray )
							{
								folder.ChangeItem(wip, Folder.EventType.Innner);
							}

							changed = true;
						}
					}
				}
			}

			return ResultCode.Success;
		}

		// 指定した前のフォルダパスと新しいフォルダパスを更新
		internal ResultCode UpdateOriginalLocation(string oldFolderPath, string newFolderPath, bool reflect, out bool changed)
		{
			changed = false;
			bool chg = false;
			if ( ( oldFolderPath == null ) || ( newFolderPath == null ) )
			{
				Logging.Error(CLASSNAME, "UpdateOriginalLocation", ResultCode.InputInvalid.ToString());
				return ResultCode.InputInvalid;
			}
			else
			{
				Logging.Info(CLASSNAME, "UpdateOriginalLocation", Logging.Args(oldFolderPath, newFolderPath));

				if ( reflect )
				{
					// With reflect set, every folder listed under oldFolderPath is moved first by
					// swapping the old prefix for the new one, e.g. "C:\A\X" with old "C:\A" and
					// new "C:\B" becomes "C:\B\X". An empty newFolderPath stays empty for each
					// subfolder.
					List<string> containedUnderTargetFolderArray = null;
					GetContainedUnderTargetFolder(oldFolderPath, out containedUnderTargetFolderArray);
					if ( containedUnderTargetFolderArray != null )
					{
						foreach ( string folderPath in containedUnderTargetFolderArray )
						{
							string newPath;
							if ( newFolderPath == string.Empty )
							{
								newPath = string.Empty;
							}
							else
							{
								// string.Replace is case-sensitive and replaces every occurrence
								// of oldFolderPath, not just the leading one.
								newPath = folderPath.Replace(oldFolderPath, newFolderPath);
							}

							// The recursive call passes reflect false, so each listed folder is
							// handled on its own and not expanded again.
							UpdateOriginalLocation(folderPath, newPath, false, out chg);	// 再帰
							if ( chg )
							{
								changed = true;
							}
						}
					}
                }
				
				// The folder itself is processed after its subfolders, across the recycle box,
				// backup and recording tray.
				FolderType[] folderTypeArray = { FolderType.RecycleBox, FolderType.Backup, FolderType.RecordingTray };
				foreach ( FolderType folderType in folderTypeArray )
				{
					UpdateOriginalLocation(folderType, oldFolderPath, newFolderPath, out chg);
					if ( chg )
					{
						changed = true;
					}
				}

				return ResultCode.Success;
			}
		}

		// フォルダ指定で前のフォルダパスと新しいフォルダパスを更新
		private ResultCode UpdateOriginalLocation(FolderType folderType, string oldFolderPath, string newFolderPath, out bool changed)
		{
			changed = false;
			if ( ( oldFolderPath == null ) || ( newFolderPath == null ) )
			{
				Logging.Error(CLASSNAME, "UpdateOriginalLocation", ResultCode.InputInvalid.ToString());
				return ResultCode.InputInvalid;
			}

			// Items are matched when the directory of their OriginalLocation equals oldFolderPath,
			// ignoring case; each match gets its management file rewritten and is collected for
			// ChangeItem.
			List<WorkItemProperties> wipArray = null;
			lock ( PCFolderRootSync )
			{
				Folder folder = GetFolderFromType(folderType);
				if ( folder != null )
				{
					lock ( folder.workItemSync )
					{
						if ( folder.WorkItems != null )
						{
							folder.SuspendWatch();
							try
							{
							foreach ( KeyValuePair<string, WorkItemProperties> keyValue in folder.WorkItems )
							{
								if ( string.IsNullOrEmpty(keyValue.Value.OriginalLocation) == false )
								{
									if ( string.Compare(Path.GetDirectoryName(keyValue.Value.OriginalLocation), oldFolderPath, true) == 0 )
									{
										// The management file path is built from the item's own
										// folder and name, e.g. FolderPath "D:\Recycle" and
										// FileName "a.dss" give "D:\Recycle\a.dss". FolderPath
										// must be non-empty, since its last character is read.
										string manageFilePath = (string)keyValue.Value.FolderPath.Clone();
										if ( manageFilePath[manageFilePath.Length - 1] != '\\' )
										{
											manageFilePath += "\\";
										}

										manageFilePath += keyValue.Value.FileName;

										// When newFolderPath is empty no item is touched, and
										// changed stays false for this folder.
										if ( string.IsNullOrEmpty(newFolderPath) == false )
										{
											string originalLocation = (string)keyValue.Value.OriginalLocation.Clone();
											// For OriginalLocation "C:\A\a.dss", old "C:\A" and
											// new "C:\B", original becomes "C:\B\a.dss".
											string original = originalLocation.Replace(oldFolderPath, newFolderPath);

											DictationXML dictationXML = new DictationXML(manageFilePath);
											dictationXML.Lock();
											try
											{
											// The cached OriginalLocation is set only after the
											// management file loads, so the cache and the XML
											// change together; an item whose file fails to load
											// keeps its old value and is not announced.
											if ( dictationXML.LoadFromManageFile() )
											{
												keyValue.Value.OriginalLocation = original;
												dictationXML.OriginalLocation = keyValue.Value.OriginalLocation;
												dictationXML.ValidateDictationXML("UpdateOriginalLocation");
												dictationXML.Save(keyValue.Value);

												if ( wipArray == null )
												{
													wipArray = new List<WorkItemProperties>();
												}

												wipArray.Add(keyValue.Value);
											}

											// Unlock runs whether or not loading worked, and also
											// when Save throws; ResumeWatch then runs as well.
											}
											finally
											{
											dictationXML.Unlock();
											}
										}
									}
								}
							}

							}
							finally
							{
							folder.ResumeWatch();
							}
						}

						if ( wipArray != null )
						{
							foreach ( WorkItemProperties wip in wipArray )
							{
								folder.ChangeItem(wip, Folder.EventType.Innner);
							}

							changed = true;
						}
					}
				}
			}

			return ResultCode.Success;
		}

		// リンクアイテムのパス取得と更新
		// newFolderPath == string.Emptyのときはリンクを切る
		internal ResultCode UpdateLinkedItemTargetPath(string oldFolderPath, string newFolderPath, bool reflect, out bool changed)
		{
			changed = false;
			if ( ( oldFolderPath == null ) || ( newFolderPath == null ) )
			{
				Logging.Error(CLASSNAME, "UpdateLinkedItemTargetPath", ResultCode.InputInvalid.ToString());
				return ResultCode.InputInvalid;
			}

			Logging.Info(CLASSNAME, "UpdateLinkedItemTargetPath", Logging.Args(oldFolderPath, newFolderPath));

			// Subfolders are handled before the folder itself, in the same way as in
			// UpdateOriginalLocation.
			if ( reflect )
			{
				List<string> containedUnderTargetFolderArray = null;
				GetContainedUnderTargetFolder(oldFolderPath, out containedUnderTargetFolderArray);
				if ( containedUnderTargetFolderArray != null )
				{
					foreach ( string folderPath in containedUnderTargetFolderArray )
					{
						string newPath;
						if ( newFolderPath == string.Empty )
						{
							newPath = string.Empty;
						}
						else
						{
							newPath = folderPath.Replace(oldFolderPath, newFolderPath);
						}

						bool chg = false;
						UpdateLinkedItemTargetPath(folderPath, newPath, out chg);
						if ( chg )
						{
							changed = true;
						}
					}
				}
			}

			bool chg2 = false;
			// The folder's own items are updated last, using the unchanged oldFolderPath and
			// newFolderPath.
			UpdateLinkedItemTargetPath(oldFolderPath, newFolderPath, out chg2);
			if ( chg2 )
			{
				changed = true;
			}

			return ResultCode.Success;
		}

		// リンクアイテムのパス取得と更新
		// newFolderPath == string.Emptyのときはリンクを切る
		private ResultCode UpdateLinkedItemTargetPath(string oldFolderPath, string newFolderPath, out bool changed)
		{
			changed = false;
			if ( ( oldFolderPath == null ) || ( newFolderPath == null ) )
			{
				Logging.Error(CLASSNAME, "UpdateLinkedItemTargetPath", ResultCode.InputInvalid.ToString());
				return ResultCode.InputInvalid;
			}

			Logging.Info(CLASSNAME, "UpdateLinkedItemTargetPath", Logging.Args(oldFolderPath, newFolderPath));

			lock ( PCFolderRootSync )
			{
				// The folder is found by oldFolderPath, so the items scanned are the ones still
				// registered under the old location.
				Folder folder = GetFolderFromPath(oldFolderPath);
				if ( folder != null )
				{
					lock ( folder.workItemSync )
					{
						if ( folder.WorkItems != null )
						{
							folder.SuspendWatch();
							try
							{
							foreach ( KeyValuePair<string, WorkItemProperties> keyValue in folder.WorkItems )
							{
								bool chg = false;
								// Each item's linked partner is pointed at the item's new path,
								// newFolderPath joined with the item's file name, or at an empty
								// string when the link is to be cut.
								if ( newFolderPath == string.Empty )
								{
									// UpdateLinkedItemTargetFile takes PCFolderRootSync and
									// possibly the same workItemSync again; C# lock is re-entrant
									// on the same thread, so this nested call cannot block on
									// locks already held here.
									UpdateLinkedItemTargetFile(keyValue.Value, string.Empty, out chg);
								}
								else
								{
									UpdateLinkedItemTargetFile(keyValue.Value, Path2.Combine(newFolderPath, keyValue.Value.FileName), out chg);
								}
								if ( chg )
								{
									changed = true;
								}
							}

							}
							finally
							{
							folder.ResumeWatch();
							}
						}
					}
				}
			}

			return ResultCode.Success;
		}

		// トランスクリプトのリンク先アイテムパスを更新
		internal ResultCode UpdateLinkedItemTargetFile(WorkItemProperties workitem, string newFilePath, out bool changed)
		{
			changed = false;
			if ( ( workitem == null ) || ( newFilePath == null ) )
			{
				Logging.Error(CLASSNAME, "UpdateLinkedItemTargetFile", ResultCode.InputInvalid.ToString());
				return ResultCode.InputInvalid;
			}

			Logging.Info(CLASSNAME, "UpdateLinkedItemTargetFile", Logging.Args(workitem.FilePath, newFilePath));

			string newFolderPath;
			// The value returned here is used as the linked item's file path: its directory
			// selects the folder and the full string is the cache key. An item with no link
			// returns Success with changed false.
			GetLinkedFilePath(workitem, out newFolderPath);
			if ( string.IsNullOrEmpty(newFolderPath) )
			{
				return ResultCode.Success;
			}

			lock ( PCFolderRootSync )
			{
				Folder folder = GetFolderFromPath(Path.GetDirectoryName(newFolderPath));
				if ( folder != null )
				{
					lock ( folder.workItemSync )
					{
						if ( folder.WorkItems != null )
						{
							folder.SuspendWatch();
							try
							{

							// The partner is looked up in the folder's cache; when it is not found
							// nothing is written and changed stays false.
							WorkItemProperties wip = GetWorkItemPropertiesFromCache(folder, newFolderPath);
							if ( wip != null )
							{
								DictationXML dXML = new DictationXML(wip.FilePath);
								dXML.Lock();
								try
								{
								if ( dXML.LoadFromManageFile() )
								{
									// The partner, not workitem, is rewritten: if x.dss links to
									// transcript t.doc and x.dss is renamed to y.dss, t.doc's
									// LinkFilePath becomes the path of y.dss.
									wip.LinkFilePath = newFilePath;
									dXML.LinkFilePath = wip.LinkFilePath;
									dXML.ValidateDictationXML("UpdateLinkedItemTargetFile");
									dXML.Save(wip);

									folder.ChangeItem(wip, Folder.EventType.Innner);

									changed = true;
								}

								}
								finally
								{
								dXML.Unlock();
								}
							}

							}
							finally
							{
							folder.ResumeWatch();
							}
						}
					}
				}
			}

			return ResultCode.Success;
		}

		// ファイル名変更
		internal ResultCode ChangeFileName(string oldFilePath, string newFileName)
		{
			if ( ( oldFilePath == null ) || ( newFileName == null ) )
			{
				Logging.Error(CLASSNAME, "ChangeFileName", ResultCode.InputInvalid.ToString());
				return ResultCode.InputInvalid;
			}

			Logging.Info(CLASSNAME, "ChangeFileName", Logging.Args(oldFilePath, newFileName));

			// The comparison is exact and case-sensitive, so changing only the case of a name
			// still goes through the full rename.
			if ( Path.GetFileName(oldFilePath) == newFileName )
			{
				return ResultCode.Success;
			}

			ResultCode rc = ResultCode.Success;
			WorkItemProperties wip = null;
			WorkItemProperties updatedWorkItem = null;

			Folder folder = null;
			bool updated = false;

			SyncNotify notify = new SyncNotify();

			lock ( PCFolderRootSync )
			{
				folder = GetFolder(Path.GetDirectoryName(oldFilePath));
				if ( folder == null )
				{
					Logging.Error(CLASSNAME, "ChangeFileName", "Get folder:" + Logging.Str(oldFilePath));
					return ResultCode.QueryFolderFail;
				}

				lock ( folder.workItemSync )
				{
					// WorkItems is keyed by full file path, so oldFilePath must match the stored
					// key exactly.
					if ( !folder.WorkItems.TryGetValue(oldFilePath, out wip) || ( wip == null ) )
					{
						Logging.Error(CLASSNAME, "ChangeFileName", "Get item:" + Logging.Str(oldFilePath));
						return ResultCode.QueryFolderFail;
					}

					// A copy is edited while wip keeps the old name, which the later DeleteItem,
					// the rename log and the linked-item lookup all rely on.
					updatedWorkItem = new WorkItemProperties(wip);

					newFileName = newFileName.Trim();
					// The checks run in order: full path length, characters in the name, then
					// IsSameFileName on the combined target path; each rejection re-announces the
					// unchanged item and returns its own code.
					if ( NameAndPathCheck.IsFileNameTooLong(folder.TargetPath + "\\" + newFileName) )	// 制限以上のファイル名のときは更新しない
					{
						folder.ChangeItem(wip, Folder.EventType.Innner);	// View更新
						return ResultCode.FileNameTooLongError;
					}
					if ( IsValidFileName(newFileName) == false )	// 不正な文字が含まれているとき
					{
						folder.ChangeItem(wip, Folder.EventType.Innner);	// View更新
						return ResultCode.InvalidFileNameError;
					}
					string newwavefilepath = Path2.Combine(folder.TargetPath, newFileName);
					if ( NameAndPathCheck.IsSameFileName(newwavefilepath) )	// 変更前と同じファイル名のとき
					{
						folder.ChangeItem(wip, Folder.EventType.Innner);	// View更新
						return ResultCode.SameFileNameError;
					}

					// 対象フォルダウォッチを停止（フォルダ内の変更が誤検出されるのを防止）
					folder.SuspendWatch();
					try
					{

					// The item's file set is moved into its own folder under the new name, which
					// makes it a rename.
					rc = FileOperationUtilities.MoveItemFileSet(wip, wip.FolderPath, newFileName);
					if ( rc != ResultCode.Success )
					{
						// On failure the cache and view are left untouched, the error is logged
						// and also reported as a sync command error.
						folder.ResumeWatch();
						Logging.Error(CLASSNAME, "ChangeFileName", rc.ToString());
						NotifySyncCommandError(rc, wip);
						return rc;
					}

					updatedWorkItem.FileName = newFileName;
					// The instruction comment name is regenerated from the new file name only when
					// the item already had one.
					if ( !string.IsNullOrEmpty(updatedWorkItem.InstructionCommentName) )
					{
						updatedWorkItem.InstructionCommentName = FileOperationUtilities.GetInstructionCommentFileName(newFileName);
					}

					}
					finally
					{
					folder.ResumeWatch();
					}

					// VoiceFolderに関する情報を更新
					FileOperation.Instance.Processor.CopyVoiceFolderItem(wip, updatedWorkItem, false);


					// ウォッチャより先にUI更新（アプリ操作側で更新を無視するため）
					folder.DeleteItem(wip, Folder.EventType.Innner);
					// The old entry is removed before the new one is added, and a change notice
					// follows each step.
					notify.ChangedItemNotice();

					folder.AddItem(updatedWorkItem, Folder.EventType.Innner);
					notify.ChangedItemNotice();

					// 操作のログを記録
					FileOperation.Instance.Processor.OperationLog.ItemRenamed(wip, newFileName);

					// リンクファイルのパスを更新（フォルダが指定フォルダ配下に存在する場合に更新））
					UpdateLinkedItemTargetFile(wip, updatedWorkItem.FilePath, out updated);
					// A link update that fails or finds no partner does not change the Success
					// result.
					if ( updated )
					{
						notify.ChangedItemNotice();
					}
				}
			}

			return ResultCode.Success;
		}

		// ファイル名変更
		internal ResultCode ChangeFileName(DictationReference targetDictationRef, out CommandSpecification commandSpec)
		{
			// commandSpec is assigned before any check, so callers always receive one, even on
			// InputInvalid.
			commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
			if ( ( targetDictationRef == null ) || ( targetDictationRef.FileName == null ) )
			{
				Logging.Error(CLASSNAME, "ChangeFileName", ResultCode.InputInvalid.ToString());
				return ResultCode.InputInvalid;
			}

			// The check uses IDString, the current full path, and not the new name. When it fails,
			// the item is re-announced unchanged and FilePathTooLongError is returned, distinct
			// from the FileNameTooLongError the string overload can return.
			if ( NameAndPathCheck.IsFileNameTooLong(targetDictationRef.IDString) )	// ファイル名が制限以上のとき
			{
				ResultCode rc = ResultCode.Success;
				rc = ReturnOldFile(targetDictationRef.IDString, targetDictationRef.FolderPath);
				if ( rc != ResultCode.Success )
				{
					return rc;
				}

				return ResultCode.FilePathTooLongError;
			}

			// IDString serves as the old path and FileName as the new name.
			return ChangeFileName(targetDictationRef.IDString, targetDictationRef.FileName);
		}

		// ファイル名変更
		internal ResultCode ChangeFileName(DocumentReference targetDocumentRef, out CommandSpecification commandSpec)
		{
			// Same flow as the DictationReference overload, for a document reference.
			commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
			if ( ( targetDocumentRef == null ) || ( targetDocumentRef.FileName == null ) )
			{
				Logging.Error(CLASSNAME, "ChangeFileName", ResultCode.InputInvalid.ToString());
				return ResultCode.InputInvalid;
			}

			if ( NameAndPathCheck.IsFileNameTooLong(targetDocumentRef.IDString) )	// ファイル名が制限以上のとき
			{
				ResultCode rc = ResultCode.Success;
				rc = ReturnOldFile(targetDocumentRef.IDString, targetDocumentRef.FolderPath);
				if ( rc != ResultCode.Success )
				{
					return rc;
				}

				return ResultCode.FilePathTooLongError;
			}

			return ChangeFileName(targetDocumentRef.IDString, targetDocumentRef.FileName);
		}

		// 古い情報に戻す（アイテムが１件のものが前提）
		internal ResultCode ReturnOldFile(string oldFilePath, string folderPath)
		{
			// Invalid input returns without logging. No file is touched; the stored item is only
			// re-announced so the displayed name reverts.
			if ( ( oldFilePath == null ) || ( folderPath == null ) )
			{
				return ResultCode.InputInvalid;
			}

			lock ( PCFolderRootSync )
			{
				Folder folder = GetFolder(folderPath);
				if ( folder == null )
				{
					Logging.Error(CLASSNAME, "ReturnOldFile", "Get folder:" + Logging.Str(folderPath));
					return ResultCode.QueryFolderFail;
				}

				lock ( folder.workItemSync )
				{
					WorkItemProperties wip = null;
					if ( !folder.WorkItems.TryGetValue(oldFilePath, out wip) || ( wip == null ) )
					{
						Logging.Error(CLASSNAME, "ReturnOldFile", "Get item:" + Logging.Str(oldFilePath));
						return ResultCode.QueryFolderFail;
					}

					folder.ChangeItem(wip, Folder.EventType.Innner);
				}
			}

			return ResultCode.Success;
		}

		#endregion


		#region Internal

		// 新規ファイル生成
		internal bool ReadyForMakeDictationFile(string newFilePath)
		{
			if ( newFilePath == null )
			{
				Logging.Error(CLASSNAME, "ReadyForMakeDictationFile", ResultCode.InputInvalid.ToString());
				return false;
			}

			Logging.Debug(CLASSNAME, "ReadyForMakeDictationFile", Logging.Args(newFilePath));

			// An existing target is refused before any reservation file is created.
			if ( File.Exists(newFilePath) )
			{
				Logging.Error(CLASSNAME, "ReadyForMakeDictationFile", "File Exist");
				return false;
			}

			// 作業中フラグ設定
			FileInfo manageResvFileObj = null;
			string resvManageFile = FileOperationUtilities.GetManagementResvFileName(newFilePath);
			// The reservation file marks the path as in use until AfterMakeDictationFile deletes
			// it; the FileInfo it returns is not used here.
			if ( FileOperationUtilities.CreateManageResevFile(resvManageFile, out manageResvFileObj) != ResultCode.Success )
			{
				Logging.Error(CLASSNAME, "ReadyForMakeDictationFile", "CreateManageResevFile");
				return false;
			}

			return true;
		}

		// 新規ファイル取り込み後処理
		internal bool AfterMakeDictationFile(string newFilePath, bool success, out DictationReference newDictationRef)
		{
			newDictationRef = null;
			if ( newFilePath == null )
			{
				Logging.Error(CLASSNAME, "AfterMakeDictationFile", ResultCode.InputInvalid.ToString());
				return false;
			}

			Logging.Debug(CLASSNAME, "AfterMakeDictationFile", Logging.Args(newFilePath, success));

			Folder folder = null;
			WorkItemProperties workitem = null;
			// When success is false, registration is skipped and only the reservation file is
			// removed.
			if ( success )
			{
				if ( !File.Exists(newFilePath) )
				{
					return false;
				}

				lock ( PCFolderRootSync )
				{
					// This takes the text before the last directory separator, so newFilePath
					// needs to hold one; without one Substring gets a length of minus one and throws.
					folder = GetFolderFromPath(newFilePath.Substring(0, newFilePath.LastIndexOf(Path.DirectorySeparatorChar)));
					if ( folder == null )
					{
						Logging.Error(CLASSNAME, "AfterMakeDictationFile", "Get folder:" + Logging.Str(newFilePath));
						return false;
					}
				}

				// 項目情報追加
				workitem = GetWorkItemPropertiesFromCache(folder, newFilePath);
				// Registration happens only if the file is not already cached; for a cached file,
				// newDictationRef stays null while the method still returns true.
				if ( workitem == null )
				{
					Int32 newNumber = 0;
					// A new job number is written into the DSS header when the file has one; any
					// exception from the header is swallowed so registration still proceeds.
					JobNumber.GetNewNumber(out newNumber);
					try
					{
						DssHeaderControl headerControl = DssHeaderControl.GetHeaderControl(newFilePath, false);
						if ( headerControl != null )
						{
							if ( headerControl.HasHeader )
							{
								headerControl.JobNumber = newNumber;
							}

							headerControl.Dispose();
						}
					}
					catch ( Exception )
					{
					}

					MakeNewDictationProperty(new FileInfo(newFilePath), out workitem, true);
					if ( workitem != null )
					{
						SyncHeaderToInstructionComment(workitem);

						DictationXML dictationXML = new DictationXML(newFilePath);
						dictationXML.Lock();
						try
						{
						if ( dictationXML.LoadFromManageFile() )
						{
							// The same job number goes into the management XML so header and XML
							// agree.
							dictationXML.JobNumber = newNumber;
							dictationXML.ValidateDictationXML("AfterMakeDictationFile");
							dictationXML.Save(workitem);
						}

						}
						finally
						{
						dictationXML.Unlock();
						}

						folder.AddItem(workitem, Folder.EventType.Innner);

						newDictationRef = new DictationReference(workitem);
					}
				}
			}

			// 予約フラグ解除
			FileInfo manageResvFileObj;
			string managmentResvFile = FileOperationUtilities.GetManagementResvFileName(newFilePath);
			// The reservation file is deleted on every path that reaches here; FileInfo.Delete
			// does not throw when the file is absent, so only real I/O errors make this return
			// false.
			try
			{
				manageResvFileObj = new FileInfo(managmentResvFile);
				manageResvFileObj.Delete();
			}
			catch ( Exception ex )
			{
				Logging.Error(CLASSNAME, "AfterMakeDictationFile", "new FileInfo()", ex);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Removes a dictation file along with its cached item when the item is known, or the bare
		/// file otherwise.
		/// </summary>
		internal ResultCode DeleteDictationFile(string filePath)
		{
			if ( filePath == null )
			{
				Logging.Error(CLASSNAME, "DeleteDictationFile", ResultCode.InputInvalid.ToString());
				return ResultCode.InputInvalid;
			}

			if ( !File.Exists(filePath) )
			{
				Logging.Error(CLASSNAME, "DeleteDictationFile", ResultCode.QueryWorkFileFail.ToString());
				return ResultCode.QueryWorkFileFail;
			}

			Logging.Debug(CLASSNAME, "DeleteDictationFile", Logging.Args(filePath));

			WorkItemProperties wip = null;

			Folder folder = null;
			// The root lock is released after the folder lookup; the cache lookup and deletion
			// below run under workItemSync only.
			lock ( PCFolderRootSync )
			{
				folder = GetFolderFromPath(Path.GetDirectoryName(filePath));
				if ( folder == null )
				{
					Logging.Error(CLASSNAME, "DeleteDictationFile", "Get folder:" + Logging.Str(filePath));
					return ResultCode.UnknownError;
				}
			}

			wip = GetWorkItemPropertiesFromCache(folder, filePath);
			if ( wip != null )
			{
				lock ( folder.workItemSync )
				{
					// A cached item's whole file set is deleted before the item is removed from
					// the folder.
					FileOperationUtilities.DeleteItemFileSet(wip);

					folder.DeleteItem(wip, Folder.EventType.Innner);
				}
			}
			else
			{
				// A file with no cached item is deleted on its own; its result is not checked and
				// Success is returned.
				FileOperationUtilities.DeleteFile(new FileInfo(filePath));
			}

			return ResultCode.Success;
		}

		/// <summary>
		/// Copies the completion time and recording length from the DSS header into the cached item
		/// and its management XML.
		/// </summary>
		internal ResultCode UpdateDictationFileAfterRecording(string filePath, out DictationReference newDictationRef)
		{
			newDictationRef = null;
			if ( filePath == null )
			{
				Logging.Error(CLASSNAME, "UpdateDictationFileAfterRecording", ResultCode.InputInvalid.ToString());
				return ResultCode.InputInvalid;
			}

			if ( !File.Exists(filePath) )
			{
				Logging.Error(CLASSNAME, "UpdateDictationFileAfterRecording", ResultCode.QueryWorkFileFail.ToString());
				return ResultCode.QueryWorkFileFail;
			}

			Logging.Debug(CLASSNAME, "UpdateDictationFileAfterRecording", Logging.Args(filePath));

			WorkItemProperties wip = null;

			Folder folder = null;
			lock ( PCFolderRootSync )
			{
				folder = GetFolderFromPath(Path.GetDirectoryName(filePath));
				if ( folder == null )
				{
					Logging.Error(CLASSNAME, "UpdateDictationFileAfterRecording", "Get source folder:" + Logging.Str(filePath));
					return ResultCode.UnknownError;
				}
			}

			wip = GetWorkItemPropertiesFromCache(folder, filePath);
			if ( wip == null )
			{
				Logging.Error(CLASSNAME, "UpdateDictationFileAfterRecording", "Get item:" + Logging.Str(filePath));
				return ResultCode.UnknownError;
			}

			// The result stays UnknownError unless the management file loads and saves, and also
			// when the header cannot be read or an exception is caught.
			ResultCode result = ResultCode.UnknownError;

			lock ( folder.workItemSync )
			{
				try
				{
					DssHeaderControl headerControl = DssHeaderControl.GetHeaderControl(filePath, false);
					if ( headerControl != null )
					{
						if ( headerControl.HasHeader )
						{
							// CompletedDate comes from the header's recording end time, or the
							// current time when the file has no header; RecordingTime is taken
							// from the header in both cases.
							wip.CompletedDate = headerControl.RecEndDateTime;
						}
						else
						{
							wip.CompletedDate = DateTime.Now;
						}

						wip.RecordingTime = headerControl.RecTimeLength;

						headerControl.Dispose();

						DictationXML dictationXML = new DictationXML(filePath);
						dictationXML.Lock();
						try
						{
						if ( dictationXML.LoadFromManageFile() )
						{
							dictationXML.CompletedDate = wip.CompletedDate;
							dictationXML.RecordingTime = wip.RecordingTime;
							dictationXML.ValidateDictationXML("UpdateDictationFileAfterRecording");
							dictationXML.Save(wip);

							result = ResultCode.Success;
						}

						}
						finally
						{
						dictationXML.Unlock();
						}

						// The item is re-announced and a reference returned even when the XML did
						// not load, so a caller can get a reference alongside UnknownError.
						folder.ChangeItem(wip, Folder.EventType.Innner);

						newDictationRef = new DictationReference(wip);
					}
				}
				catch ( Exception ex )
				{
					Logging.Error(CLASSNAME, "UpdateDictationFileAfterRecording", string.Empty, ex);
				}
			}

			return result;
		}
		#endregion
	}
	#endregion
}
