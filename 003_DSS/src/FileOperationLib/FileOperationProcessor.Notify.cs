/*
 * Turns pending per-folder notices into item-added, item-changed and item-deleted events,
 * folder-attribute notices and folder-size notices, and raises command started, completed and
 * error events through the FileOperation singleton. It also copies header fields from a dictation
 * file to its instruction comment file, and starts asynchronous delete commands.
 * NotifyAllWorkItems runs the delete, add and change passes and then the other-file pass under
 * lockNotifyAllWorkItems. Each pass reads folder notices and builds event arguments under
 * PCFolderRootSync, and raises the events only after that lock is released. The folders touched
 * are then deduplicated by path and reported as PC or device size changes. DeleteItems registers
 * each started command in workingCommand, and IsWorking reads that table to refuse a second
 * command of the same kind.
 */
using System;
using System.Collections.Generic;


using DSS.DictationXMLLib;
using DSS.DictationLib;
using DSS.FolderLib;
using DSS.DssFormat;
using DSS.WorkflowLib;
using DSS.FileOperationLib.CommandParams;
using DSS.FileOperationLib.Log;
using DSS.FileOperationLib.CommandProc;
using OptionManagement;


using IOF = System.IO.File;
using IOD = System.IO.Directory;
using System.Windows.Forms;

namespace DSS.FileOperationLib
{
	internal partial class FileOperationProcessor
	{
		#region private method
		/// <summary>
		/// Copies the main file's header fields onto the instruction comment file's header. Result
		/// codes: FailedArgument for a null item; FailedConvert when FilePath or
		/// InstructionCommentName is empty; FailedFileType for formats other than DSS, DS2 or
		/// EarthWorks, or when the main file has no header; FailedFormat when either header cannot
		/// be opened; FailedException when an exception is thrown; Success only after every field
		/// is assigned.
		/// </summary>
		internal static ResultCode SyncHeaderToInstructionComment(WorkItemProperties workItem)
		{
			const String METHOD_NAME = "SyncHeaderToInstructionComment";
			Logging.Info(CLASSNAME, METHOD_NAME, "Start ----->");

			// Starts as FailedException so that the catch path, which does not assign it, returns
			// that code.
			ResultCode ret = ResultCode.FailedException;

			if (workItem == null)
			{
				Logging.Error(CLASSNAME, "SyncHeaderToInstructionComment", ResultCode.FailedArgument.ToString());
				return ResultCode.FailedArgument;
			}

			if (String.IsNullOrEmpty(workItem.FilePath) ||
				String.IsNullOrEmpty(workItem.InstructionCommentName))
			{
				Logging.Error(CLASSNAME, "SyncHeaderToInstructionComment", ResultCode.FailedConvert.ToString());
				return ResultCode.FailedConvert;
			}
			Logging.Info(CLASSNAME, METHOD_NAME, "----- Step 1 -----");

			if (workItem.FileFormat != DssFileFormat.DSS &&
				workItem.FileFormat != DssFileFormat.DS2 &&
				workItem.FileFormat != DssFileFormat.EarthWorks)
			{
				return ResultCode.FailedFileType;
			}

			try
			{
				// The instruction comment file is looked up in the work item's FolderPath by name,
				// not derived from FilePath.
				string icFilePath = Path2.Combine(workItem.FolderPath, workItem.InstructionCommentName);
				Logging.Info(CLASSNAME, METHOD_NAME, "----- Step 2 -----  icFilePath : " + icFilePath);
				DssHeaderControl icHeader = DssHeaderControl.GetHeaderControl(icFilePath, false);
				Logging.Info(CLASSNAME, METHOD_NAME, "----- Step 3 -----");

				if (icHeader != null)
				{
					Logging.Info(CLASSNAME, METHOD_NAME, "----- Step 4 -----");
					DssHeaderControl mainHeader = DssHeaderControl.GetHeaderControl(workItem.FilePath, false);

					if (mainHeader != null)
					{
						Logging.Info(CLASSNAME, METHOD_NAME, "----- Step 5 -----");

						if (mainHeader.HasHeader)
						{
							Logging.Info(CLASSNAME, METHOD_NAME, "----- Step 6 -----");
							// The fields are written with the flag set to None, and the
							// instruction comment's own original flag is put back afterwards, so
							// it does not take the main header's flag.
							DssAttributeFlag oldAttributeFlag = icHeader.AttributeFlag;
							icHeader.AttributeFlag = DssAttributeFlag.None;

							icHeader.AuthorID = mainHeader.AuthorID;
							icHeader.DssStatus = mainHeader.DssStatus;
							icHeader.JobNumber = mainHeader.JobNumber;
							icHeader.Notes = mainHeader.Notes;
							icHeader.ObjectWord = mainHeader.ObjectWord;
							icHeader.OptionItems = mainHeader.OptionItems;
							icHeader.PriorityLevel = mainHeader.PriorityLevel;
							icHeader.PriorityStatus = mainHeader.PriorityStatus;
							icHeader.ProcessWord = mainHeader.ProcessWord;
							icHeader.StatusWord = mainHeader.StatusWord;
							icHeader.TypistID = mainHeader.TypistID;
							icHeader.WorkTypeID = mainHeader.WorkTypeID;

							icHeader.AttributeFlag = oldAttributeFlag;
							ret = ResultCode.Success;
						}
						else
						{
							Logging.Error(CLASSNAME, METHOD_NAME, "mainHeader.HasHeader is null.");
							ret = ResultCode.FailedFileType;
						}
						mainHeader.Dispose();
					}
					else
					{
						Logging.Error(CLASSNAME, METHOD_NAME, "mainHeader is null.");
						ret = ResultCode.FailedFormat;
					}
					icHeader.Dispose();
				}
				else
				{
					Logging.Error(CLASSNAME, METHOD_NAME, "icHeader is null.");
					ret = ResultCode.FailedFormat;
				}
			}
			catch (Exception e)
			{
				Logging.Error(CLASSNAME, METHOD_NAME, String.Empty, e);
			}

			Logging.Info(CLASSNAME, METHOD_NAME, "End <-----");
			return ret;
		}

		/// <summary>
		/// Builds a fixed-size option array, 10 slots for DS2 and 3 for other formats, filled in
		/// order from OptionItemData and padded with empty Name and Id. For example, a DSS item
		/// with 5 options keeps only the first 3, and a DS2 item with 2 options leaves slots 2 to 9
		/// empty. A null item gives an empty array.
		/// </summary>
		private static DssOptionItem[] ConvertHeaderOptionItems(WorkItemProperties workItem)
		{
			if (workItem == null)
			{
				return new DssOptionItem[0];
			}

			int length = workItem.FileFormat == DssFileFormat.DS2 ? 10 : 3;
			DssOptionItem[] headerItems = new DssOptionItem[length];

			DssOptionItem[] items = workItem.OptionItemData != null ? 
				workItem.OptionItemData.ToArray() : new DssOptionItem[0];
			for (int i=0; i<headerItems.Length; i++)
			{
				headerItems[i].Name = i < items.Length ? items[i].Name : String.Empty;
				headerItems[i].Id = i < items.Length ? items[i].Id : String.Empty;
			}

			return headerItems;
		}
		#endregion

		#region notify
		/// <summary>
		/// Add, delete and change wrappers around NotifyWorkItems; each returns the folders that
		/// had notices of that kind.
		/// </summary>
		internal List<Folder> NotifyAddWorkItems()
		{
			Logging.Debug(CLASSNAME, "NotifyAddWorkItems", "-- START --");
			List<Folder> targetFolders = this.NotifyWorkItems(NotifyType.Add);
			Logging.Debug(CLASSNAME, "NotifyAddWorkItems", "-- END --");

			return targetFolders;
		}

		internal List<Folder> NotifyDeleteWorkItems()
		{
			Logging.Debug(CLASSNAME, "NotifyDeleteWorkItems", "-- START --");
			List<Folder> targetFolders = this.NotifyWorkItems(NotifyType.Delete);
			Logging.Debug(CLASSNAME, "NotifyDeleteWorkItems", "-- END --");

			return targetFolders;
		}

		internal List<Folder> NotifyChangeWorkItems()
		{
			Logging.Debug(CLASSNAME, "NotifyChangeWorkItems", "-- START --");
			List<Folder> targetFolders = this.NotifyWorkItems(NotifyType.Change);
			Logging.Debug(CLASSNAME, "NotifyChangeWorkItems", "-- END --");

			return targetFolders;
		}

		/// <summary>
		/// Asks the FileOperation singleton whether the event for this kind is enabled; an unknown
		/// kind gives false, so NotifyWorkItems stops early.
		/// </summary>
		private bool IsEnableEvent(NotifyType type)
		{
			bool isEnable = false;
			switch (type)
			{
				case NotifyType.Add:
					isEnable = FileOperation.Instance.IsEnableItemAddedEvent();
					break;
				case NotifyType.Change:
					isEnable = FileOperation.Instance.IsEnableItemChangedEvent();
					break;
				case NotifyType.Delete:
					isEnable = FileOperation.Instance.IsEnableItemDeletedEvent();
					break;
				default:
					break;
			}
			return isEnable;
		}

		/// <summary>
		/// Fetches the folder's pending notices for the kind, passing true; for an unknown kind
		/// itemList stays null and the folder is skipped.
		/// </summary>
		private void GetNotifyWorkItems(NotifyType type, Folder folder,
			out List<WorkItemProperties> itemList)
		{
			itemList = null;
			switch (type)
			{
				case NotifyType.Add:
					folder.GetAddNotice(true, out itemList);
					break;
				case NotifyType.Change:
					folder.GetChangeNotice(true, out itemList);
					break;
				case NotifyType.Delete:
					folder.GetDeleteNotice(true, out itemList);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Raises one event per argument entry, in list order; a null list, meaning no folder had
		/// items, raises nothing.
		/// </summary>
		private void NotifyInvoke(NotifyType type,
			List<ItemStatusChangedEventArgs> eventargList)
		{
			if (eventargList == null)
			{
				return;
			}

			switch (type)
			{
				case NotifyType.Add:
					foreach (ItemStatusChangedEventArgs eventarg in eventargList)
					{
						FileOperation.Instance.ItemAddedInvoke(eventarg);
					}
					break;
				case NotifyType.Change:
					foreach (ItemStatusChangedEventArgs eventarg in eventargList)
					{
						FileOperation.Instance.ItemChangedInvoke(eventarg);
					}
					break;
				case NotifyType.Delete:
					foreach (ItemStatusChangedEventArgs eventarg in eventargList)
					{
						FileOperation.Instance.ItemDeletedInvoke(eventarg);
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Builds the event arguments for every folder that has notices of this kind, raises them,
		/// and returns those folders. When there are no folders or the event is disabled, it
		/// returns an empty list before any folder's notices are fetched.
		/// </summary>
		private List<Folder> NotifyWorkItems(NotifyType type)
		{
			#region Create the Notification list
			List<Folder> targetFolders = new List<Folder>();
			Folder[] folders = this.GetFolders();
			if (folders.Length == 0)
			{
				return targetFolders;
			}

			if (!IsEnableEvent(type))
			{
				return targetFolders;
			}
			#endregion

			List<WorkItemProperties> itemList = null;
			DictationReference currentDictation = null;
			DocumentReference currentDocument = null;
			ItemStatusChangedEventArgs eventarg = null;
			List<ItemStatusChangedEventArgs> eventargList = null;
			// Fixed target for the extra transcriptionist-tray events added further down.
			FolderReference dmFolder = new FolderReference(FolderType.TranscriptionistTray);
			FolderReference assignedFolders = null;
			// The download-tray reference is only fetched in the transcription module; elsewhere
			// it stays null.
			if (myModuleType == ModuleType.TranscriptionModule)
			{
				GetPCFolderReference(out assignedFolders, FolderType.DownloadTray, false);
			}

			// Notices are read and arguments built while the folder root is locked; the handlers
			// run after release, through NotifyInvoke at the end.
			lock (this.PCFolderRootSync) // # Do not delete.
			{
				foreach (Folder folder in folders)
				{
					eventarg = null;
					GetNotifyWorkItems(type, folder, out itemList);
					if (itemList != null && itemList.Count > 0)
					{
						// One argument object per folder; the dictation and document lists are
						// created lazily, so a kind with no items stays null.
						eventarg = new ItemStatusChangedEventArgs();
						CreateFolderReference(out eventarg.targetFolder, folder);

						foreach (WorkItemProperties item in itemList)
						{
							Logging.Info(CLASSNAME, "NotifyWorkItems",
								Logging.Args(item.FilePath, type));
							// Items of any other kind are logged but go into neither list.
							if (item.ObjectKind == WorkItemKind.Dictation)
							{
								if (eventarg.dictationList == null)
								{
									eventarg.dictationList = new List<DictationReference>();
								}
								currentDictation = new DictationReference(item);
								eventarg.dictationList.Add(currentDictation);
							}
							else if (item.ObjectKind == WorkItemKind.Document)
							{
								if (eventarg.documentList == null)
								{
									eventarg.documentList = new List<DocumentReference>();
								}
								currentDocument = new DocumentReference(item);
								eventarg.documentList.Add(currentDocument);
							}
						}
						if (eventargList == null)
						{
							eventargList = new List<ItemStatusChangedEventArgs>();
						}
						eventargList.Add(eventarg);

						// In the transcription module, an enabled folder of certain types also
						// produces a second argument entry whose target is the transcriptionist
						// tray.
						if (myModuleType == ModuleType.TranscriptionModule &&
							eventarg.targetFolder != null &&
							eventarg.targetFolder.Enabled != null &&
							eventarg.targetFolder.Enabled.Enabled)
						{
							FolderType folderType = folder.MyFolderType;
							// A subfolder is judged by its parent's type; if no parent is found it
							// stays SubFolder, hits the default case and gets no extra entry.
							if (folderType == FolderType.SubFolder)
							{
								Folder parentFolder = FileOperationUtilities
									.GetSubfoldersParent(folder, true);
								if (parentFolder != null)
								{
									folderType = parentFolder.MyFolderType;
								}
							}

							bool isNotice = false;
							switch (folderType)
							{
								// Folders A to G are only mirrored when the download-tray
								// reference exists and is enabled; CustomFolder and DictationInbox
								// always are.
								case FolderType.FolderA:
								case FolderType.FolderB:
								case FolderType.FolderC:
								case FolderType.FolderD:
								case FolderType.FolderE:
								case FolderType.FolderF:
								case FolderType.FolderG:
									if (assignedFolders != null &&
										assignedFolders.Enabled != null &&
										assignedFolders.Enabled.Enabled)
									{
										isNotice = true;
									}
									break;
								case FolderType.CustomFolder:
								case FolderType.DictationInbox:
									isNotice = true;
									break;
								default:
									break;
							}

							if (isNotice)
							{
								ItemStatusChangedEventArgs tmpEvent = new ItemStatusChangedEventArgs();
								tmpEvent.targetFolder = dmFolder;
								// The same list instances are shared with the folder's own entry,
								// not copied, so a handler that changes one changes both.
								tmpEvent.dictationList = eventarg.dictationList;
								tmpEvent.documentList = eventarg.documentList;
								eventargList.Add(tmpEvent);
							}
						}

						// The folder counts as touched even if none of its items were dictations
						// or documents.
						targetFolders.Add(folder);
					}
				} // folders
			} // lock (this.PCFolderRootSync)

			NotifyInvoke(type, eventargList);
			return targetFolders;
		}

		/// <summary>
		/// Looks through each folder's other-file notices for names starting with FolderAttr.xml
		/// and collects a reference for each folder whose attributes CheckChangeFolderAttribute
		/// reports as changed. One folder-changed notice is then sent after the lock is released,
		/// and only if the list is not empty.
		/// </summary>
		internal void NotifyOtherFiles()
		{
			List<FolderReference> folderReferenceList = new List<FolderReference>();

			lock (this.PCFolderRootSync)
			{
				// # Folder information of notification destination
				Folder[] folders = this.GetFolders();
				foreach (Folder folder in folders)
				{
					List<string> otherFileNames = null;
					folder.GetOtherNotice(true, out otherFileNames);
					if (otherFileNames != null && otherFileNames.Count > 0)
					{
						bool isSave = false;
						foreach (string fileName in otherFileNames)
						{
							string fileNameOnly = System.IO.Path.GetFileName(fileName);
							// Case-insensitive prefix match: "folderattr.xml" and
							// "FolderAttr.xml.tmp" match, while "MyFolderAttr.xml" and a name
							// shorter than 14 characters do not.
							if (fileNameOnly.Length >= "FolderAttr.xml".Length &&
								fileNameOnly.Substring(0, "FolderAttr.xml".Length).ToLower() ==
								"FolderAttr.xml".ToLower())
							{
                                // Runs once per matching name, so a folder with two matching files
                                // is checked twice, but it is still added only once.
                                if(CheckChangeFolderAttribute(folder.TargetPath) == true)
                                {
								    isSave = true;
                                }
							}

						}

						if (isSave)
						{
							FolderReference folderReference = null;
							GetPCFolderReference(out folderReference, folder, true);
							if (folderReference != null)
							{
								folderReferenceList.Add(folderReference);
							}
						}
					}
				}
			} // lock (this.PCFolderRootSync)

			#region Notification of Folder Attribute Changes
			if (folderReferenceList.Count > 0)
			{
				SyncNotify notify = new SyncNotify();
				notify.ChangedFolderNotice(folderReferenceList);
			}
			#endregion
		}

		/// <summary>
		/// Runs the delete, add, change and other-file passes in that order as one unit under
		/// lockNotifyAllWorkItems, then refreshes and reports the sizes of every folder the first
		/// three passes touched.
		/// </summary>
		internal void NotifyAllWorkItems()
		{
			List<Folder> deleteFolders = new List<Folder>();
			List<Folder> addFolders = new List<Folder>();
			List<Folder> changeFolders = new List<Folder>();
			lock (this.lockNotifyAllWorkItems)
			{
				deleteFolders = this.NotifyDeleteWorkItems();
				addFolders = this.NotifyAddWorkItems();
				changeFolders = this.NotifyChangeWorkItems();
				this.NotifyOtherFiles();
			}

			List<Folder> folders = new List<Folder>();
			folders.AddRange(deleteFolders);
			folders.AddRange(addFolders);
			folders.AddRange(changeFolders);
			if (folders.Count == 0)
			{
				return;
			}

			// RemoveDuplicateFolders
			List<Folder> noDuplicateFolders = new List<Folder>();
			// Keeps the first occurrence of each TargetPath in delete, add, change order; for
			// example, a folder returned by both the delete and change passes keeps its
			// delete-pass position. This is a quadratic scan, which is fine for small folder
			// counts.
			for (int i = 0; i < folders.Count; i++)
			{
				bool isDuplicate = false;
				for (int j = 0; j < noDuplicateFolders.Count; j++)
				{
					if (noDuplicateFolders[j].TargetPath.CompareTo(folders[i].TargetPath) == 0)
					{
						isDuplicate = true;
						break;
					}
				}
				if (isDuplicate == false)
				{
					noDuplicateFolders.Add(folders[i]);
				}
			}

			List<FolderReference> pcFolders = new List<FolderReference>();
			List<FolderReference> deviceFolders = new List<FolderReference>();

			for (int i = 0; i < noDuplicateFolders.Count; i++)
			{
				// Folders with an empty TargetPath are neither updated nor reported.
				if (!String.IsNullOrEmpty(noDuplicateFolders[i].TargetPath))
				{
					// The VPN update variant applies only to device folders in VPN mode; the
					// choice of reference type below depends only on IsDeviceFolder.
					if (IsDeviceFolder(noDuplicateFolders[i]) && RemoteSession.IsVpnMode)
					{
						this.UpdateFolderGeneralData_DeviceVPN(noDuplicateFolders[i]);
					}
					else
					{
						this.UpdateFolderGeneralData(noDuplicateFolders[i]);
					}

					//Create arguments
					FolderReference folderReference = null;
					if (IsDeviceFolder(noDuplicateFolders[i]))
					{
						GetDeviceFolderReference(out folderReference, noDuplicateFolders[i]);
						if (folderReference != null)
						{
							deviceFolders.Add(folderReference);
						}
					}
					else
					{
						GetPCFolderReference(out folderReference, noDuplicateFolders[i], true);
						if (folderReference != null)
						{
							pcFolders.Add(folderReference);
						}
					}
				}
			}

			// Notify
			SyncNotify notify = new SyncNotify();
			if (pcFolders.Count > 0)
			{
				notify.ChangedFolderSizeNotice(pcFolders);
			}

			if (deviceFolders.Count > 0)
			{
				// The device is resolved from the drive of the first device folder only, and all
				// device folders are reported with that device.
				DSS.DeviceOperation.Device device = 
					GetDeviceFromDrive(Path2.GetDrivePath(deviceFolders[0].TargetPath.PathIs));
				notify.ChangedDeviceFolderSizeNotice(deviceFolders, device);
			}
		}

		/// <summary>
		/// Raises the started event synchronously, carrying only the command kind.
		/// </summary>
		internal void NotifyAsyncCommandStarted(AsyncCommand commandKind)
		{
			AsyncCommandStartedEventArgs eventarg = new AsyncCommandStartedEventArgs();
			eventarg.commandKind = commandKind;

			FileOperation.Instance.AsyncCommandStartedInvoke(eventarg);
		}

		/// <summary>
		/// Splits the failed items into dictation and document lists before raising the completed
		/// event. Entries with a null item are logged and skipped, items of other kinds are
		/// dropped, and each list stays null when it has no entries. Only dictation entries carry
		/// the folder name.
		/// </summary>
		internal void NotifyAsyncCommandCompleted(AsyncCommand commandKind,
												  ResultCode resultCode,
												  List<CommandProc.ERROR_WORKITEM> itemList)
		{
			Logging.Info(CLASSNAME, "NotifyAsyncCommandCompleted",
				Logging.Args(commandKind, resultCode, itemList));
			AsyncCommandCompletedEventArgs eventarg = new AsyncCommandCompletedEventArgs();
			eventarg.commandKind = commandKind;
			eventarg.resultCode = resultCode;
			if (itemList != null && 0 < itemList.Count)
			{
				foreach (var item in itemList)
				{
					if (item.item == null)
					{
						Logging.Warn(
							CLASSNAME, "NotifyAsyncCommandCompleted",
							"Item is null.");
						continue;
					}

					if (item.item.ObjectKind == WorkItemKind.Dictation)
					{
						if (eventarg.errorDictaions == null)
						{
							eventarg.errorDictaions = new List<ERROR_DICTATION>();
						}
						ERROR_DICTATION errItem;
						errItem.code = item.code;
						errItem.dictation = new DictationReference(item.item);
						errItem.strFolderName = item.strFolderName;
						eventarg.errorDictaions.Add(errItem);
					}
					else if (item.item.ObjectKind == WorkItemKind.Document)
					{
						if (eventarg.errorDocuments == null)
						{
							eventarg.errorDocuments = new List<ERROR_DOCUMENT>();
						}
						ERROR_DOCUMENT errItem;
						errItem.code = item.code;
						errItem.document = new DocumentReference(item.item);
						eventarg.errorDocuments.Add(errItem);
					}
				}
			}

			FileOperation.Instance.AsyncCommandConmpletedInvoke(eventarg);
		}

		/// <summary>
		/// Builds the same dictation and document split as the completed notice, but raises the
		/// synchronous command error event instead; the lists stay null when empty.
		/// </summary>
		internal void NotifySyncCommandError(ResultCode resultCode,
			List<CommandProc.ERROR_WORKITEM> itemList)
		{
			Logging.Info(
				CLASSNAME, "NotifySyncCommandError",
				Logging.Args(resultCode, itemList));

			SyncCommandErrorEventArgs eventArgs = new SyncCommandErrorEventArgs();
			eventArgs.resultCode = resultCode;
			if (itemList != null && 0 < itemList.Count)
			{
				foreach (var item in itemList)
				{
					if (item.item.ObjectKind == WorkItemKind.Dictation)
					{
						if (eventArgs.errorDictaions == null)
						{
							eventArgs.errorDictaions = new List<ERROR_DICTATION>();
						}
						ERROR_DICTATION errItem;
						errItem.code = item.code;
						errItem.dictation = new DictationReference(item.item);
						errItem.strFolderName = item.strFolderName;
						eventArgs.errorDictaions.Add(errItem);
					}
					else if (item.item.ObjectKind == WorkItemKind.Document)
					{
						if (eventArgs.errorDocuments == null)
						{
							eventArgs.errorDocuments = new List<ERROR_DOCUMENT>();
						}
						ERROR_DOCUMENT errItem;
						errItem.code = item.code;
						errItem.document = new DocumentReference(item.item);
						eventArgs.errorDocuments.Add(errItem);
					}
				}
			}

			FileOperation.Instance.SyncCommandErrorInvoke(eventArgs);
		}

		/// <summary>
		/// Wraps one item as a single error entry with the result code as its code and no folder
		/// name; a null item raises nothing.
		/// </summary>
		internal void NotifySyncCommandError(ResultCode resultCode,
			WorkItemProperties item)
		{
			if (item == null)
			{
				return;
			}

			List<CommandProc.ERROR_WORKITEM> errorItems = new List<CommandProc.ERROR_WORKITEM>();
			CommandProc.ERROR_WORKITEM workItem = new CommandProc.ERROR_WORKITEM();
			workItem.item = item;
			workItem.code = resultCode;
			errorItems.Add(workItem);

			NotifySyncCommandError(resultCode, errorItems);
		}
		#endregion

		#region All Command Async
		/// <summary>
		/// Linear scan of the registered commands' kinds; the keys are the command objects
		/// themselves. A null table counts as nothing running.
		/// </summary>
		internal bool IsWorking(AsyncCommand command)
		{
			if (this.workingCommand != null)
			{
				foreach (KeyValuePair<object, AsyncCommand> work in this.workingCommand)
				{
					if (command == work.Value)
					{
						return true;
					}
				}
			}

			return false;
		}
		#endregion

		#region command methods
#region Helper Method
		/// <summary>
		/// Starts an asynchronous dictation delete. It returns FailedWorking, with commandSpec left
		/// null, while another dictation delete is registered. It returns FailedException when the
		/// general config is missing or the command fails to start, and Success once the command is
		/// registered.
		/// </summary>
		internal ResultCode DeleteItems(FolderReference parentFolder,
										List<DictationReference> dictationList,
										bool keyStatus,
										DateTime started, out CommandSpecification commandSpec)
		{
			commandSpec = null;

			// Command Executing
			if (IsWorking(AsyncCommand.DeleteDictation))
			{
				Logging.Warn(
					CLASSNAME, "DeleteItems",
					ResultCode.FailedWorking.ToString());
				return ResultCode.FailedWorking;
			}

			Logging.Info(
				CLASSNAME, "DeleteItems",
				Logging.Args(
					parentFolder != null ? Logging.Str(parentFolder.TargetPath) : "(null)",
					dictationList, keyStatus, started));

			commandSpec = new CommandSpecification(false, AsyncCommand.DeleteDictation);

			// Config
			OptionManagement.CfgWfGeneral OpGeneral = null;
			MyOptionmanager.GetCfgWfGeneral(out OpGeneral);
			if (OpGeneral == null)
			{
				Logging.Error(CLASSNAME, "DeleteItems", ResultCode.FailedException.ToString());
				return ResultCode.FailedException;
			}

			// Set Command Paramater
			DeleteDictationParam param = new DeleteDictationParam();
			param.ParentFolder = parentFolder;
			// Copied, so changes the caller makes to its list after this returns do not reach the
			// running command.
			param.DictationList = new List<DictationReference>(dictationList);
			if (keyStatus == false)
			{
				// The key status inverts the configured option: with uiDeleteOption 2, false gives
				// MoveFolder and true gives Delete; with any other value, false gives Delete and
				// true gives MoveFolder.
				param.DeleteKind = OpGeneral.uiDeleteOption == 2 ?
					DeleteKinds.MoveFolder : DeleteKinds.Delete;
			}
			else
			{
				param.DeleteKind = OpGeneral.uiDeleteOption == 2 ?
					DeleteKinds.Delete : DeleteKinds.MoveFolder;
			}

			// Async Command
			DeleteDictationCommand command = new DeleteDictationCommand(started);
			if (command.Start(param, false) == false)
			{
				Logging.Error(CLASSNAME, "DeleteItems", "AsyncCommnad StartError");
				return ResultCode.FailedException;
			}
			// Registered only after a successful start, under workingCommandSync; from this point
			// IsWorking blocks further dictation deletes.
			lock (this.workingCommandSync)
			{
				this.workingCommand.Add(command, AsyncCommand.DeleteDictation);
			}

			return ResultCode.Success;
		}

		/// <summary>
		/// Document overload of DeleteItems: the same working check, copy, start and registration
		/// steps, but it reads no config and sets no delete kind.
		/// </summary>
		internal ResultCode DeleteItems(FolderReference parentFolder,
										List<DocumentReference> documentList,
										bool keyStatus,
										DateTime started, out CommandSpecification commandSpec)
		{
			commandSpec = null;

			// Command Executing
			if (IsWorking(AsyncCommand.DeleteDocument))
			{
				Logging.Warn(
					CLASSNAME, "DeleteItems",
					msgWorking);
				return ResultCode.FailedWorking;
			}

			Logging.Info(
				CLASSNAME, "DeleteItems",
				Logging.Args(
					parentFolder != null ? Logging.Str(parentFolder.TargetPath) : "(null)",
					documentList, keyStatus, started));

			commandSpec = new CommandSpecification(false, AsyncCommand.DeleteDocument);

			// Set Command Paramater
			DeleteDocumentParam param = new DeleteDocumentParam();
			param.ParentFolder = parentFolder;
			param.DocumentList = new List<DocumentReference>(documentList);

			// Async Command
			DeleteDocumentCommand command = new DeleteDocumentCommand(started);
			if (command.Start(param, false) == false)
			{
				Logging.Error(CLASSNAME, "DeleteItems", "AsyncCommnad Start Error");
				return ResultCode.FailedException;
			}
			lock (this.workingCommandSync)
			{
				this.workingCommand.Add(command, AsyncCommand.DeleteDocument);
			}

			return ResultCode.Success;
		}
#endregion
		#endregion

	} // class FileOperationProcessor
} // namespace
