/*
 * Groups dictations and documents that have a send reservation into one batch per destination for
 * e-mail or FTP, and after sending, moves each sent file into the sent-items or forwarded folder
 * and records the send in its management XML. The two list builders append to a caller-owned
 * SendItem list and merge a file into an existing group when its destination keys match.
 * SaveSentItem matches each reported path against the documents (transcription module only) and
 * dictations of the e-mail or FTP folder. For successful sends it copies the file while watching
 * is suspended on both folders, rewrites the XML, moves the work item between folders and writes
 * operation-log entries. Failed sends only have their status set to ERROR_SEND.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;			// for test.
using DSS;
using DSS.DictationLib;
using DSS.FolderLib;
using DSS.DictationXMLLib;
using DSS.DSSLogger;

namespace DSS.FileOperationLib
{
	//-------------------------------------------------
	/// <summary>
	/// class for executing local file operations
	/// </summary>
	/// <remarks>
	/// this class is called by FileOperation class.
	/// </remarks>
	internal partial class FileOperationProcessor
	{
		//-------------------------------------------------


		//-------------------------------------------------
		internal ResultCode GetDictationListForSendItems(SendReceiveMethod method,
														 List<DictationReference> dictationList,
														 List<SendItem> sendItemList)
		{
			// retResult is never reassigned, so this method always returns SUCCESS; skipped
			// dictations are only logged.
			ResultCode retResult = ResultCode.SUCCESS;

			logEmailFTP.Info(CLASSNAME, "GetDictationListForSendItems", INFO_METHOD_START);

			bool isAlreadyIn = false;

			// A null or empty dictationList leaves sendItemList exactly as the caller passed it.
			if ((dictationList != null) &&
				(dictationList.Count > 0)) {

				SendItem aSendItem = null;

				foreach (DictationReference aDictation in dictationList) {

					Delivery sendInfo = aDictation.SendReservationInfo;
					// Dictations without a send reservation cannot be assigned a destination, so
					// they are logged and left out of every group.
					if (sendInfo==null) {
						logEmailFTP.Error(CLASSNAME, "GetDictationListForSendItems", "SendReservationInfo is null.");
						continue;
					}

					// Reset for each dictation so that a match for the previous dictation does not
					// stop this one from opening its own group.
					isAlreadyIn = false;
					// Only reservation data for the requested method counts: with method EMail, a
					// dictation whose Delivery has only FTP set is skipped without a log entry.
					if (method == SendReceiveMethod.EMail) {
						if (sendInfo.EMail != null) {
							SendItemsSet newItem = new SendItemsSet();
							newItem.SendItem = aDictation.FilePath;
							newItem.ManagementFile = DictationXML.GetManagementFileName(aDictation.FilePath);
							int lastSepIndex = -1;
							// The instruction comment lives next to the audio file. For a path
							// such as C:\a\b.wav, lastSepIndex is 4 and Substring(0, 5) gives
							// C:\a\, to which InstructionCommentName is appended. With no
							// separator the index is -1, so only the name remains.
							lastSepIndex = newItem.SendItem.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
							newItem.InstructionComment = newItem.SendItem.Substring(0, lastSepIndex + 1) + aDictation.InstructionCommentName;
							try {
								// Any exception from the string cast or the existence check is
								// logged, and the dictation is still grouped, just without a
								// voice-recognized document.
								if (System.IO.File.Exists((string)(aDictation.VRWorkDoc)))
									newItem.VoiceRecognizedDocument = (string)(aDictation.VRWorkDoc);
								else
									logEmailFTP.Warn(CLASSNAME, "GetDictationListForSendItems", "音声認識されていないか、リンクドキュメント存在しない");
							} catch (System.Exception e) {
								logEmailFTP.Error(CLASSNAME, "GetDictationListForSendItems", e.Message, e);
							}

							if (sendItemList.Count > 0) {
								for (int i = 0; i < sendItemList.Count; i++) {
									// Linear search: the first group with the same e-mail Profile
									// and Guid receives the item. Every group already in
									// sendItemList must carry EMail data, because its EMail is
									// read here without a null check.
									if (sendItemList[i].SendTargetInfo.EMail.Profile == sendInfo.EMail.Profile &&
										sendItemList[i].SendTargetInfo.EMail.Guid == sendInfo.EMail.Guid) {
										//同一ユーザーからの送信なので、同じグループに入れる。
										sendItemList[i].SendItems.Add(newItem);
										isAlreadyIn = true;
										break;
									}
								}
							}
							if (!isAlreadyIn) {
								//新規のユーザー
								aSendItem = new SendItem();
								aSendItem.SendItems = new List<SendItemsSet>();
								aSendItem.SendItems.Add(newItem);
								// The new group stores this dictation's own Delivery object as its
								// target, so later dictations are compared against the first
								// dictation's Profile and Guid.
								aSendItem.SendTargetInfo = sendInfo;
								sendItemList.Add(aSendItem);
							}
						}
					} else if (method == SendReceiveMethod.FTP) {
						if (sendInfo.FTP != null) {
							SendItemsSet newItem = new SendItemsSet();
							newItem.SendItem = aDictation.FilePath;
							newItem.ManagementFile = DictationXML.GetManagementFileName(aDictation.FilePath);
							int lastSepIndex = -1;
							lastSepIndex = newItem.SendItem.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
							newItem.InstructionComment = newItem.SendItem.Substring(0, lastSepIndex + 1) + aDictation.InstructionCommentName;

							try {
								if (System.IO.File.Exists((string)(aDictation.VRWorkDoc)))
									newItem.VoiceRecognizedDocument = (string)(aDictation.VRWorkDoc);
								else
									logEmailFTP.Warn(CLASSNAME, "GetDictationListForSendItems", "音声認識されていないか、リンクドキュメント存在しない");
							} catch (System.Exception e) {
								logEmailFTP.Error(CLASSNAME, "GetDictationListForSendItems", e.Message, e);
							}

							if (sendItemList.Count > 0) {
								for (int i = 0; i < sendItemList.Count; i++) {
									// The FTP branch mirrors the e-mail branch, but it keys groups
									// by FTP Profile and ProfileID. Existing groups must therefore
									// carry FTP data.
									if (sendItemList[i].SendTargetInfo.FTP.Profile == sendInfo.FTP.Profile &&
										sendItemList[i].SendTargetInfo.FTP.ProfileID == sendInfo.FTP.ProfileID) {
										//同一ユーザーからの送信なので、同じグループに入れる。
										sendItemList[i].SendItems.Add(newItem);
										isAlreadyIn = true;
										break;
									}
								}
							}
							if (!isAlreadyIn) {
								//新規のユーザー
								aSendItem = new SendItem();
								aSendItem.SendItems = new List<SendItemsSet>();
								aSendItem.SendItems.Add(newItem);
								aSendItem.SendTargetInfo = sendInfo;
								sendItemList.Add(aSendItem);
							}
						}
					}
				}
			}

			logEmailFTP.Info(CLASSNAME, "GetDictationListForSendItems", INFO_METHOD_END);

			return retResult;
		}
		//-------------------------------------------------
		internal ResultCode GetDocumentListForSendItems(SendReceiveMethod method,
														List<DocumentReference> documentList,
														List<SendItem> sendItemList)
		{
			ResultCode retResult = ResultCode.SUCCESS;

			logEmailFTP.Info(CLASSNAME, "GetDocumentListForSendItems", INFO_METHOD_START);

			bool isAlreadyIn = false;

			// Same grouping as for dictations. A null or empty documentList adds nothing, and the
			// result is always SUCCESS.
			if ((documentList != null) &&
				(documentList.Count > 0)) {

				SendItem aSendItem = null;

				foreach (DocumentReference aDoc in documentList) {

					Delivery sendInfo = aDoc.SendReservationInfo;
					if (sendInfo==null) {
						logEmailFTP.Error(CLASSNAME, "GetDocumentListForSendItems", "SendReservationInfo is null.");
						continue;
					}

					isAlreadyIn = false;
					if (method == SendReceiveMethod.EMail) {
						if (sendInfo.EMail != null) {

							SendItemsSet newItem = new SendItemsSet();
							newItem.SendItem = aDoc.FilePath;
							newItem.ManagementFile = DictationXML.GetManagementFileName(aDoc.FilePath);
							// Unlike dictations, documents use InstructionCommentName as it is,
							// without joining it to the file's directory, and they get no
							// voice-recognized document.
							newItem.InstructionComment = aDoc.InstructionCommentName;

							if (sendItemList.Count > 0) {
								for (int i = 0; i < sendItemList.Count; i++) {
									if (sendItemList[i].SendTargetInfo.EMail.Profile == sendInfo.EMail.Profile &&
										sendItemList[i].SendTargetInfo.EMail.Guid == sendInfo.EMail.Guid) {
										//同一ユーザーからの送信なので、同じグループに入れる。
										sendItemList[i].SendItems.Add(newItem);
										isAlreadyIn = true;
										break;
									}
								}
							}
							if (!isAlreadyIn) {
								//新規のユーザー
								aSendItem = new SendItem();
								aSendItem.SendItems = new List<SendItemsSet>();
								aSendItem.SendItems.Add(newItem);
								aSendItem.SendTargetInfo = sendInfo;
								sendItemList.Add(aSendItem);
							}
						}
					} else if (method == SendReceiveMethod.FTP) {
						if (sendInfo.FTP != null) {

							SendItemsSet newItem = new SendItemsSet();
							newItem.SendItem = aDoc.FilePath;
							newItem.ManagementFile = DictationXML.GetManagementFileName(aDoc.FilePath);
							newItem.InstructionComment = aDoc.InstructionCommentName;

							if (sendItemList.Count > 0) {
								for (int i = 0; i < sendItemList.Count; i++) {
									if (sendItemList[i].SendTargetInfo.FTP.Profile == sendInfo.FTP.Profile &&
										sendItemList[i].SendTargetInfo.FTP.ProfileID == sendInfo.FTP.ProfileID) {
										//同一ユーザーからの送信なので、同じグループに入れる。
										sendItemList[i].SendItems.Add(newItem);
										isAlreadyIn = true;
										break;
									}
								}
							}
							if (!isAlreadyIn) {
								//新規のユーザー
								aSendItem = new SendItem();
								aSendItem.SendItems = new List<SendItemsSet>();
								aSendItem.SendItems.Add(newItem);
								aSendItem.SendTargetInfo = sendInfo;
								sendItemList.Add(aSendItem);
							}
						}
					}
				}
			}


			logEmailFTP.Info(CLASSNAME, "GetDocumentListForSendItems", INFO_METHOD_END);

			return retResult;
		}
		//-------------------------------------------------
		internal ResultCode SaveSentItem(
			SendReceiveMethod method, List<SentItemSet> sentItems)
		{
			// retVal stays FUNCTION_NOT_EXECUTED if sentItems is empty or no item is handled;
			// otherwise it becomes SUCCESS unless an error code was set first.
			ResultCode retVal = ResultCode.FUNCTION_NOT_EXECUTED;

			logEmailFTP.Info(CLASSNAME, "SaveSentItem", INFO_METHOD_START);

			//ドキュメントの検索
			DSS.FolderLib.FolderReference docFolder = null;
			DSS.FolderLib.FolderReference dictaFolder = null;
			DSS.FolderLib.FolderReference srcFolderReference = null;

			//ドキュメントの可能性もあるので、ドキュメント、ディクテーション両方のリストを作りドキュメントから検索する。
			List<DictationReference> dRefList = new List<DictationReference>();
			List<DocumentReference> docRefList = new List<DocumentReference>();
			// Only the transcription module searches documents; elsewhere docRefList is null and
			// only dictations are matched.
			if (ModuleType.TranscriptionModule == this.MyModuleType) {
				if (method == SendReceiveMethod.EMail) {
					FileOperation.Instance.GetFolder(out docFolder, FolderType.DocumentEMail);
				} else if (method == SendReceiveMethod.FTP) {
					FileOperation.Instance.GetFolder(out docFolder, FolderType.DocumentFTP);
				}

				FileOperation.Instance.GetAllDocuments(docFolder, null, out docRefList);
			} else {
				docRefList = null;
			}
			if (method == SendReceiveMethod.EMail) {
				FileOperation.Instance.GetFolder(out dictaFolder, FolderType.DictationEmail);
			} else if (method == SendReceiveMethod.FTP) {
				FileOperation.Instance.GetFolder(out dictaFolder, FolderType.DictationFTP);
			}
			FileOperation.Instance.GetAllDictations(dictaFolder, null, out dRefList);

			// Each result is matched by exact path equality, first against documents and then
			// against dictations, so a dictation hit overrides the source folder chosen by a
			// document hit.
			foreach (SentItemSet itemSet in sentItems) {
				bool docIsHit = false;

				//ドキュメント
				if (docRefList != null) {
					foreach (DocumentReference docReference in docRefList) {
						if (docReference.FilePath == itemSet.SentItem.SendItem) {
							docIsHit = true;
							srcFolderReference = docFolder;
							break;
						}
					}
				}

				//ディクテーション
				if (dRefList != null) {
					foreach (DictationReference dictationReference in dRefList) {
						if (dictationReference.FilePath == itemSet.SentItem.SendItem) {
							docIsHit = true;
							srcFolderReference = dictaFolder;
							break;
						}
					}
				}

				//works item perform
				if (itemSet.sentResult) {
					if (docIsHit) {
						//to be worked file properaties search
						Folder srcFolder = this.GetFolder(srcFolderReference.IDString);
						// A missing source folder or work-item list ends the whole loop with
						// WATCHER_CANT_ACCESS_FOLDER, and the remaining sent items are left
						// unprocessed.
						if ((srcFolder == null) || (srcFolder.WorkItems == null)) {
							retVal = ResultCode.WATCHER_CANT_ACCESS_FOLDER;
							break;
						}

						//-------------------------
						srcFolder.SuspendWatch();
						try {

						WorkItemProperties sentItemProperties = null;

						//フォルダを監視をしていないので、必要以上にロードしないようキャッシュを使用。
						sentItemProperties = GetWorkItemPropertiesFromCache(srcFolder, itemSet.SentItem.SendItem);

						//move target search
						FolderReference dstFolderReference = null;
						Folder dstFolder = null;

						// Dictation module: destination is SentItem. Transcription module: items
						// that came from DictationEmail or DictationFTP go to Forwarded, documents
						// go to SentItem. Any other module type leaves dstFolder null and leads to
						// FILEOPERATION_FOLDERNAME_ERROR.
						if (MyModuleType == ModuleType.DictationModule) {
							dstFolder = GetFolderFromType(FolderType.SentItem);
							FileOperation.Instance.GetFolder(out dstFolderReference, FolderType.SentItem);
						} else if (MyModuleType == ModuleType.TranscriptionModule) {
							if (srcFolderReference.FolderType == FolderType.DictationEmail ||
								srcFolderReference.FolderType == FolderType.DictationFTP
							) {
								// 移動先を転送済みフォルダとする
								dstFolder = GetFolderFromType(FolderType.Forwarded);
								FileOperation.Instance.GetFolder(out dstFolderReference, FolderType.Forwarded);
							} else {
								// 移動先を送信済みフォルダとする
								dstFolder = GetFolderFromType(FolderType.SentItem);
								FileOperation.Instance.GetFolder(out dstFolderReference, FolderType.SentItem);
							}
						}

						//----------------------
						if (dstFolder != null) {
							dstFolder.SuspendWatch();
							try {

							//move from auto file name change
							string srcPath = string.Empty;
							// Builds destination folder + separator + sent file name;
							// GetSequentialName writes a sequential variant of it to srcPath,
							// whose file name is used as copy.NewName.
							StringBuilder dstFileStringBuilder = new StringBuilder(dstFolder.TargetPath);
							dstFileStringBuilder.Append(Path.DirectorySeparatorChar);
							dstFileStringBuilder.Append(Path.GetFileName(itemSet.SentItem.SendItem));

							//元ファイル名の決定
							GetSequentialName(out srcPath, dstFileStringBuilder.ToString());

							//copy / move file with file auto convert
							FileCopyAutoConvert copy = new FileCopyAutoConvert(new FolderReference(dstFolder.TargetPath, dstFolder.MyFolderType), sentItemProperties);
							// With reply encryption, the copier gets the decrypt password, the
							// sequential name is recomputed from copy.OutputPath instead of the
							// plain destination path, and AutoRename is turned on.
							if ((sentItemProperties != null) && (sentItemProperties.ReplyEncryption != null)) {
								//排他がいる。比較・パスワード代入・比較・実際のクリエイトで違う処理となる。
								copy.DecryptPassword = sentItemProperties.ReplyEncryption.Password;

								//to be complete at time of move execute.
								GetSequentialName(out srcPath, copy.OutputPath.ToString());

								copy.NewName = Path.GetFileName(srcPath);
								copy.AutoRename = true;
							} else {
								copy.NewName = Path.GetFileName(srcPath);
							}

							WorkItemProperties sentItem = null; // Copy先のプロパティ
							WorkItemProperties originalSentItem = null; // Copy元のプロパティ

							// The XML update, the work-item move and the logging run only when the
							// copy succeeds and cached properties were found; otherwise the source
							// item stays in place.
							if (copy.Execute(false, out sentItem, out originalSentItem) == ResultCode.SUCCESS) {
								if (sentItemProperties != null) {
									bool isUpdateLinkFile = false;

									//ディクテーション情報の作成
									UpdateLinkedItemTargetFile(sentItemProperties, srcPath, out isUpdateLinkFile);
									WorkItemProperties aNewWorkitem = null;

									// The XML is edited while holding the destination folder's
									// workItemSync and the file lock; Unlock runs in finally, so a
									// failed load or save does not leave the file locked.
									lock (dstFolder.workItemSync) {
										DictationXML xml = new DictationXML(srcPath);
										xml.Lock();
										try {
										if (xml.LoadFromManageFile()) {
											if (dstFolder.MyFolderType == FolderType.Forwarded) {
												xml.ForwardDate = DateTime.Now;
											}

											// The pending reservation becomes LastSentInfo with
											// DelivDate set to now, and SendReservationInfo is
											// cleared. If there was no reservation, an empty EMail
											// or FTP Delivery matching the method is created, so
											// LastSentInfo is never null.
											Delivery dild = xml.SendReservationInfo;
											if (dild == null) {
												dild = new Delivery();
												if (method == SendReceiveMethod.FTP) {
													dild.FTP = new FTPData();
												} else {
													dild.EMail = new EMailData();
												}
											}
											xml.SendReservationInfo = null;

											dild.DelivDate = DateTime.Now;
											xml.LastSentInfo = dild;

											//"送信済みにする";
											EditJobHistory hstry = new EditJobHistory();
											hstry.Editor = new UserInfo(Environment.MachineName, Environment.UserName);
											// The history entry records Transfer for the forwarded
											// folder and Send otherwise, and it uses the same
											// timestamp as DelivDate.
											hstry.Kind = (dstFolder.MyFolderType == FolderType.Forwarded) ? EditJobHistory.JobKind.Transfer : EditJobHistory.JobKind.Send;
											hstry.Category = EditJobHistory.HistoryKind.Operation;
											hstry.EditDate = dild.DelivDate;
											hstry.AdditionalValue = dild;

											// EditHistory may be absent in older XML, so a new
											// queue is started before this entry is appended.
											Queue<EditJobHistory> history = xml.EditHistory;
											if (history == null) {
												history = new Queue<EditJobHistory>();
											}
											history.Enqueue(hstry);
											xml.EditHistory = history;

											//dictationXMLの整合性チェック
											xml.ValidateDictationXML("SaveSentItem");

											//XML保存
											if (xml.Save()) {
												//保存に成功した時のみ、WorkItemの更新を行う。
												xml.LoadFromManageFile(out aNewWorkitem);
											}
										}
										} finally {
										xml.Unlock();
										}
									}

									//元フォルダからの削除
									if (srcFolder != null) {
										lock (srcFolder.workItemSync) {
											// The source item is removed whether or not the XML
											// save succeeded. aNewWorkitem is non-null only after
											// a successful save, so the destination gets an item
											// only in that case.
											srcFolder.DeleteItem(sentItemProperties, Folder.EventType.Innner);
										}
									}

									if (aNewWorkitem != null) {
										dstFolder.AddItem(aNewWorkitem, Folder.EventType.Innner);
									}

									FileOperationUtilities.ChangeDictationProcessStatus(aNewWorkitem, DictationProcess.SENT_COMP, DictationStatus.COMPLETE, false, true);
									SetVoiceFolderItem(aNewWorkitem);

									// The forwarded folder logs a transfer and every other
									// destination logs a send; both cases then log the move from
									// srcFolder to dstFolder.
									if (dstFolder.MyFolderType == FolderType.Forwarded) {
										//OPLOG 転送
										FileOperation.Instance.Processor.OperationLog.ItemTransferred(sentItemProperties, (aNewWorkitem != null) ? aNewWorkitem.SendReservationInfo : null);
										FileOperation.Instance.Processor.OperationLog.ItemMoved(sentItemProperties, srcFolder, dstFolder);
									} else {
										//OPLOG 送信
										FileOperation.Instance.Processor.OperationLog.ItemSent(sentItemProperties, (aNewWorkitem != null) ? aNewWorkitem.LastSentInfo : null);
										FileOperation.Instance.Processor.OperationLog.ItemMoved(sentItemProperties, srcFolder, dstFolder);
									}
								}
							}

							} finally {
							// Folder Watch再開
							if (dstFolder != null)
								dstFolder.ResumeWatch();
							}
						} else {
							retVal = ResultCode.FILEOPERATION_FOLDERNAME_ERROR;
						}

						} finally {
						// Folder Watch再開
						if (srcFolder != null) {
							srcFolder.ResumeWatch();
						}
						}

						// The change notice goes out for every matched successful item, including
						// one whose destination folder was missing.
						SyncNotify sn = new SyncNotify();
						sn.ChangedItemNotice();

						// An earlier error code is kept: if the first item sets
						// FILEOPERATION_FOLDERNAME_ERROR, later successful items leave that code
						// as the return value.
						if (retVal == ResultCode.FUNCTION_NOT_EXECUTED) {
							retVal = ResultCode.SUCCESS;
						}
					}
				} else {
					//送信失敗
					if (srcFolderReference != null) {
						// A failed send only updates the cached work item's status to ERROR_SEND;
						// the file is not moved and no XML is written.
						Folder srcWatchingFolder = GetFolder(srcFolderReference.IDString);
						WorkItemProperties sentItemProperties = GetWorkItemPropertiesFromCache(srcWatchingFolder, itemSet.SentItem.SendItem);
						FileOperationUtilities.ChangeDictationProcessStatus(sentItemProperties, DictationProcess.SENT_COMP, DictationStatus.ERROR_SEND, true, true);
						SetVoiceFolderItem(sentItemProperties);

						// As in the success path, SUCCESS replaces only the initial
						// FUNCTION_NOT_EXECUTED value.
						if (retVal == ResultCode.FUNCTION_NOT_EXECUTED) {
							retVal = ResultCode.SUCCESS;
						}
					}
				}
			}

			logEmailFTP.Info(CLASSNAME, "SaveSentItem", INFO_METHOD_END);

			return retVal;
		}


		//-------------------------------------------------

		//-------------------------------------------------
	}
	//-------------------------------------------------
}
