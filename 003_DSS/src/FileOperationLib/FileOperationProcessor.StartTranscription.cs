/*
 * Prepares a dictation for transcription and opens its document. StartTranscription checks the
 * module and folder, records the start in the management file and header through
 * UpdateManagedFileForStartTranscription, then uses SelectTemplateApprication to pick a linked
 * document, a template or an application. The chosen file goes through DecryptDocument, which
 * replaces an encrypted file with a decrypted WAV-converted copy and updates the folder cache. The
 * resulting path is then launched as a process. Work on cached items is done under
 * PCFolderRootSync and then the folder's workItemSync, in that order. Change notifications are
 * raised from the bit flags gathered in notifyChanged.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using DSS.FolderLib;
using DSS.DssFormat;
using DSS.DictationLib;
using DSS.CommonGUILib;
using DSS.GUIResourceLib;
using DSS.DictationXMLLib;

namespace DSS.FileOperationLib
{
	internal partial class FileOperationProcessor
	{
		#region methods
		#region decrypt operation
		/// <summary>
		/// Returns E_SUCCESS with filePath unchanged when the item is not encrypted. On a
		/// successful decryption, filePath becomes the output path and docPassword the password
		/// that worked. Returns Cancel if the user dismisses a dialog and WorkItemNotFound if the
		/// folder or cached item is missing.
		/// </summary>
		internal ResultCode DecryptDocument(ref string filePath, ref string docPassword)
		{
			// Cached item of the link target, when the item points to one. It stays null if the
			// item has no link or the target can't be found, which only removes one password
			// source.
			WorkItemProperties linkDictRef = null;

			// Created only on first need and reused across retries; each return path after its
			// creation disposes it.
			DecryptDialog pwInput = null;

			// Root lock first, then the folder's workItemSync, matching the order
			// StartTranscription uses.
			lock(this.PCFolderRootSync)
			{
				//対象フォルダチェック
				string folderPath = System.IO.Path.GetDirectoryName(filePath);
				Folder _Folder = this.GetFolderFromPath(folderPath);
				if(_Folder==null)
				{
					FileOperationLib.Log.Logging.Error(FileOperationProcessor.CLASSNAME, "DecryptDocument", "Get folder:" + Log.Logging.Str(folderPath));
					return ResultCode.WorkItemNotFound;
				}
				lock(_Folder.workItemSync)
				{
					//対象ファイルチェック
					WorkItemProperties Item = GetWorkItemPropertiesFromCache(_Folder, filePath);
					if(Item == null)
					{
						FileOperationLib.Log.Logging.Error(FileOperationProcessor.CLASSNAME, "DecryptDocument", "Get item:" + filePath);
						return ResultCode.WorkItemNotFound;
					}

					if(Item.IsEncrypted == false)
					{
						Log.Logging.Info(FileOperationProcessor.CLASSNAME, "DecryptDocument", "復号の必要なし");
						return ResultCode.E_SUCCESS;
					}

					//リンクファイル
					if(string.IsNullOrEmpty(Item.LinkFilePath) == false)
					{
						string folderPathLinked = System.IO.Path.GetDirectoryName(Item.LinkFilePath);
						Folder folderLinked = this.GetFolder(folderPathLinked);
						if(folderLinked == null)
						{
							FileOperationLib.Log.Logging.Error(FileOperationProcessor.CLASSNAME, "DecryptDocument", "Get source folder:" + Log.Logging.Str(Item.LinkFilePath));
						}
						else
						{
							lock(folderLinked.workItemSync)
							{
								// A missing link target is only logged. linkDictRef stays null, so
								// the linked-source password step is skipped.
								if(folderLinked.WorkItems.TryGetValue(Item.LinkFilePath, out linkDictRef) == false
									|| linkDictRef == null)
								{
									FileOperationLib.Log.Logging.Error(FileOperationProcessor.CLASSNAME, "DecryptDocument", "Get item:" + Log.Logging.Str(Item.LinkFilePath));
								}
							}
						}
					}

					//パスワード解決
					string password = string.Empty;
					// site records where the current password came from: 3 the caller's
					// docPassword, 2 the link target's default, 1 the item's own default, 0 the
					// dialog. The retry loop uses it to pick the next source after a failure.
					uint site = 3u;
					if(string.IsNullOrEmpty(docPassword) == false)
					{
						site = 3u;
						password = docPassword;		//ドキュメント

					}
					// Each source is tried only while password is still empty, so the first
					// non-empty one wins, in the order 3, 2, 1, 0.
					if(string.IsNullOrEmpty(password) && linkDictRef != null)
					{
						site = 2u;
						this.GetDefaultDecryptPassword(linkDictRef, out password);	//ソースのドキュメントファイル
					}
					if(string.IsNullOrEmpty(password))
					{
						site = 1u;
						this.GetDefaultDecryptPassword(Item, out password);	//ポインタのドキュメントファイル
					}
					// No stored password was found, so the user is asked. Cancelling ends the
					// whole operation before any copy is made.
					if(string.IsNullOrEmpty(password))
					{
						site = 0u;
						if(pwInput == null)
						{
							pwInput = new DecryptDialog();
						}
						pwInput.FileName = System.IO.Path.GetFileName(filePath);
						if (pwInput.ShowDialog() == DialogResult.OK)
						{
							password = pwInput.inputPassword;
						}
						else
						{
							pwInput.Dispose();
							return ResultCode.Cancel;
						}

					}
					FolderReference localFolderReference = new FolderReference(folderPath, _Folder.MyFolderType);
					
					// Auto-encryption is switched off on this local reference, and the encrypt
					// password is cleared below, before the reference is given to the copier.
					if (localFolderReference.AutoEncryption != null && localFolderReference.AutoEncryption.Enabled)
					{
						localFolderReference.AutoEncryption.Enabled = false;
					}

					//型変換可能ならコピー処理を開始する

					FileCopyAutoConvert copyObject = new FileCopyAutoConvert(localFolderReference, Item);
					// The copy keeps a fixed name and is converted to WAV, with only a decrypt
					// password set.
					copyObject.AutoRename = false;
					copyObject.ConvertFormat = OptionManagement.AudioFormat.WAV;

					copyObject.EncryptPassword = null;

					copyObject.DecryptPassword = password;
					//復号用出力ファイルの名称生成 > ポインタ部分の名前を持った形式
					string noExtName = Path.GetFileNameWithoutExtension(Item.FileName);
					// Strips a trailing "_OLMENC" suffix, matched case-insensitively, from the
					// output name. Example: "memo_olmenc.dss" gives "memo_olmenc", index 4, and 4
					// + 7 = 11 equals the length, so NewName becomes "memo.dss". The index must be
					// above 0, so a name that is only the suffix is left unchanged.
					int oldId = noExtName.ToUpper().LastIndexOf("_OLMENC");
					if (oldId > 0 && oldId + "_OLMENC".Length == noExtName.Length)
					{
						copyObject.NewName = noExtName.Remove(oldId) + Path.GetExtension(Item.FileName);	//旧式ファイル名
					}
					string name = copyObject.OutputPath;

					//上書き確認してもらいます。
					DialogResult dr = DialogResult.Yes;
					// Confirmation is asked only when the output differs from the input path,
					// compared case-insensitively, and already exists. Otherwise dr stays Yes.
					if (filePath.ToUpper() != name.ToUpper() && System.IO.File.Exists(name))
					{
						dr = MessageBox.Show(string.Format(Glossary.GetString(1333), Path.GetFileName(name)), Glossary.GetString(1296), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					}
					if (dr != DialogResult.Yes)
					{
						if (pwInput != null)
						{
							pwInput.Dispose();
						}
						return ResultCode.Cancel;
					}
					WorkItemProperties dictW1 = null;
					WorkItemProperties dictW2 = null;
					ResultCode result = ResultCode.CopyCriticalFailed;
					// Repeats until a copy succeeds. Each failure moves to the next password
					// source, and the loop can only be left otherwise by cancelling the dialog.
					do
					{
						// An empty password skips Execute. result then keeps its previous failure
						// value, so the loop falls through to the next source instead of copying.
						if (string.IsNullOrEmpty(copyObject.DecryptPassword) == false)
						{
							result = copyObject.Execute(false, out dictW1, out dictW2);
						}
						// On success the cache is rebuilt around the new file: dictW2, if any, and
						// the old item are removed, dictW1 is added, and link items are redirected
						// to the output path.
						if(result == ResultCode.E_SUCCESS)
						{
							docPassword = password;
							this.SetEncryptedLocation(dictW1, false);
							this.OperationLog.ItemDecrypted(Item);

							lock(_Folder.workItemSync)
							{
								if (dictW2 != null)
								{
									_Folder.DeleteItem(dictW2, Folder.EventType.Innner);
								}
								_Folder.DeleteItem(Item, Folder.EventType.Innner);
								_Folder.AddItem(dictW1, Folder.EventType.Innner);

								//リンクファイル更新
								bool isUpdateLinked;
								// Runs inside the re-entered workItemSync lock, so the link update
								// and the cache changes happen as one step. C# lock is re-entrant
								// on the same thread.
								this.UpdateLinkedItemTargetFile(Item, name, out isUpdateLinked);
							}
							// The caller opens this path, so from here on the decrypted copy is
							// used instead of the encrypted source.
							filePath = name;
						}
						else if(site > 1u)
						{
							// Steps down one source. Example with a link target: 3 fails, site 2
							// loads the link default; that fails, site 1 loads the item default.
							// Without a link target, 3 goes to 2 with neither branch taken, so the
							// same password is tried once more before going to 1.
							site-- ;
							if (linkDictRef != null && site > 1u)
							{
								site = 2u;
								this.GetDefaultDecryptPassword(linkDictRef, out password);	//リンクファイルのドキュメントファイル
							}
							else if(site == 1u)
							{
								site = 1u;
								this.GetDefaultDecryptPassword(Item, out password);	//ポインタのドキュメントファイル
							}
							copyObject.DecryptPassword = password;
						}
						else
						{
							//失敗確認
							if(site == 0u)
							{
								// A warning is shown only when a password typed in the dialog
								// failed. When a stored password fails, the dialog appears without
								// a warning.
								MessageBox.Show(string.Format(Glossary.GetString(2944), Path.GetFileName(filePath)), Glossary.GetString(1296), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}

							// From here every further failure comes back to this branch, so the
							// user is asked again until a password works or they cancel.
							site = 0u;
							if (pwInput == null)
							{
								pwInput = new DecryptDialog();
							}
							pwInput.FileName = System.IO.Path.GetFileName(name);
							if (pwInput.ShowDialog() == DialogResult.OK)
							{
								copyObject.DecryptPassword = pwInput.inputPassword;
								password = pwInput.inputPassword;
							}
							else
							{
								if (pwInput != null)
								{
									pwInput.Dispose();
								}
								return ResultCode.Cancel;
							}
						}
					} while (result != ResultCode.E_SUCCESS) ;
				}
			}
			// Reached only after a successful copy.
			if (pwInput != null)
			{
				pwInput.Dispose();
			}
			return ResultCode.E_SUCCESS;
		}
		#endregion

		#region start transcription
		/// <summary>
		/// 指定された文書ファイルをワードプロセッサで編集する
		/// </summary>
		internal ResultCode StartTranscription(DictationReference targetDictationRef, out CommandSpecification commandSpec, ref string docPassword)
		{
			// Uses update = true, so the dictation reference is refreshed before any changes are
			// made.
			return StartTranscription(targetDictationRef, out commandSpec, ref docPassword, true);
		}

		/// <summary>
		/// Returns E_SUCCESS once the item has been updated, even if no document could be opened.
		/// Early returns report a wrong module, no selection, an offline folder, a failed
		/// voice-recognition move, a missing item or a cancelled decryption.
		/// </summary>
		internal ResultCode StartTranscription(DictationReference targetDictationRef, out CommandSpecification commandSpec, ref string docPassword, bool update)
		{
			// Assigned first so the out parameter is set on every early return.
			commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);


			if (this.MyModuleType != ModuleType.TranscriptionModule)
			{
				FileOperationLib.Log.Logging.Error(FileOperationProcessor.CLASSNAME, "StartTranscription", ResultCode.SuiteIncompatible.ToString());
				return ResultCode.SuiteIncompatible;
			}
			if (targetDictationRef == null)
			{
				FileOperationLib.Log.Logging.Error(FileOperationProcessor.CLASSNAME, "StartTranscription", ResultCode.NeedFocus.ToString());
				return ResultCode.NeedFocus;
			}
			// An offline folder is reported through NotifySyncCommandError before returning,
			// unlike the other early exits, which only log.
			if (DSS.UtilityLib.FolderAccessChecker.GetInstance().IsOnline(targetDictationRef.FolderPath) == false)
			{
				//          レプリケート先オフライン。
				this.NotifySyncCommandError(ResultCode.ReplicateSpotOffline, targetDictationRef);
				return ResultCode.ReplicateSpotOffline;
			}

			FolderReference folder = null;
			this.CreateFolderReference(out folder, targetDictationRef.FolderPath);

			//VR音声認識中の暗号化ファイルは、音声認識一時ドキュメントから暗号化ファイルを作成し、作成後に開始操作を行う
			if(string.IsNullOrEmpty(targetDictationRef.VRWorkDoc) == false)
			{
				FileOperationLib.Log.Logging.Info(FileOperationProcessor.CLASSNAME, "StartTranscription", "音声認識一時ドキュメントをローカルへ移動");
				CommandSpecification localCommand;
				// When a voice-recognition work document exists, it is associated into the folder
				// first. The reference is then reloaded so the later steps see the updated item.
				ResultCode result = this.AssociateDocument_ForDNS(targetDictationRef.VRWorkDoc, folder, targetDictationRef, out localCommand);
				if (result != ResultCode.E_SUCCESS)
				{
					FileOperationLib.Log.Logging.Error(FileOperationProcessor.CLASSNAME, "StartTranscription", "音声認識一時ドキュメントの移動に失敗");
					return result;
				}

				this.GetLatestDictation(ref targetDictationRef);
			}	

			string filePath = string.Empty;
			bool isReadyToFileOpen = false;
			uint notifyChanged = 0;
			// Acquired before any changes and disposed in the finally block, so it is released on
			// every exit, including the early returns inside the locks.
			DictationLib.FileAccessAuthority accessAuthority = DictationLib.FileAccessAuthority.GetAuthority(targetDictationRef.FilePath);
			try
			{

				if (update)
				{
					this.GetLatestDictation(ref targetDictationRef);
				}
				
				FileOperationLib.Log.Logging.Info(FileOperationProcessor.CLASSNAME, "StartTranscription", Log.Logging.Args(targetDictationRef.FilePath));

				//文字起こしアプリケーション ファイル起動 -> データプロパティ ４．状態登録
				string transcriptionist = System.Environment.UserName;
				// Characters in the given set are replaced through RegulateSingleByteString with
				// CONNECT_PROMPT before the user name is stored as the typist.
				transcriptionist = FileOperationUtilities.RegulateSingleByteString(transcriptionist, "/\\?*:|\"<>. ", FileOperationProcessor.CONNECT_PROMPT);
				DateTime dtNow = DateTime.Now;
				WorkItemProperties dictationItem = null;
				lock(this.PCFolderRootSync)
				{
					Folder folderLocked = this.GetFolder(targetDictationRef.FolderPath);
					if (folderLocked == null)
					{
						FileOperationLib.Log.Logging.Error(FileOperationProcessor.CLASSNAME, "StartTranscription", "Get source folder:" + Log.Logging.Str(targetDictationRef.IDString));
						return ResultCode.WorkItemNotFound;
					}
					lock(folderLocked.workItemSync)
					{
						// The item is looked up by IDString, not by file path. A missing or null
						// entry stops the start before anything is written.
						if (folderLocked.WorkItems.TryGetValue(targetDictationRef.IDString, out dictationItem) == false || dictationItem == null)
						{
							FileOperationLib.Log.Logging.Error(FileOperationProcessor.CLASSNAME, "StartTranscription", "Get item:" + Log.Logging.Str(targetDictationRef.IDString));
							return ResultCode.WorkItemNotFound;
						}


						//BridgeHeadの場合オリジナルのパスワードに合わせる
						if (dictationItem.ReplyEncryption != null
							&& dictationItem.ReplyEncryption.EncryptionType == ReplyEncryption.EncryptionPlace.ReplyAndBack
							&& string.IsNullOrEmpty(docPassword) == false)
						{
							// For ReplyAndBack encryption, a password supplied by the caller
							// replaces the stored reply password before the management file is
							// written.
							dictationItem.ReplyEncryption.Password = docPassword;
						}

						// Snapshot of the item taken before the start-of-transcription update
						// changes it.
						this.previousDictationInfo = new PreviousDictationInfo(dictationItem);
						// Header exceptions are turned off for the update. The previous setting is
						// restored in the outer finally, even if the update throws.
						bool existingAccessToken = DssHeaderControl.EnableThrowException;

						DssHeaderControl.EnableThrowException = false;

						try
						{
						// Folder watching is suspended around the update and ChangeItem, and
						// ResumeWatch runs in finally so an exception can't leave it suspended.
						folderLocked.SuspendWatch();
						try
						{
						this.UpdateManagedFileForStartTranscription(targetDictationRef, transcriptionist, dtNow, ref notifyChanged, ref dictationItem);
						System.Threading.Thread.Sleep(50);
						folderLocked.ChangeItem(dictationItem, Folder.EventType.Innner);
						}
						finally
						{
						folderLocked.ResumeWatch();
						}
						}
						finally
						{
							DssHeaderControl.EnableThrowException = existingAccessToken;
						}

						BootType bootType;
						// Only a successful selection whose file passed the existence check sets
						// isReadyToFileOpen. Otherwise nothing is opened later, but the status
						// update already made stays in place.
						ResultCode result = this.SelectTemplateApprication(dictationItem, out filePath, out bootType);
						if (result == ResultCode.E_SUCCESS)
						{
							if (bootType == BootType.Template)
							{
								//テンプレートを使用
								this.ReadyToTemplate(ref filePath, dictationItem, folderLocked, dtNow, transcriptionist, ref notifyChanged);
								isReadyToFileOpen = true;
							}
							else if (bootType == BootType.LinkedFile)
							{
								//連携対象ドキュメントを使用
								this.ReadyToLinkedFile(ref filePath);
								isReadyToFileOpen = true;
							}
							else if (bootType == BootType.Application)
							{
								isReadyToFileOpen = true;
							}
						}
					}
				}
			}
			finally
			{
				if (accessAuthority != null)
				{
					accessAuthority.Dispose();
				}
			}
			if (isReadyToFileOpen)
			{
				//暗号化ならローカルへ復号
				ResultCode result = this.DecryptDocument(ref filePath, ref docPassword);

				// Only Cancel stops the start. WorkItemNotFound from decryption still lets
				// filePath, unchanged, be launched.
				if (result == ResultCode.Cancel)
				{
					return result;
				}

				// The document or application path itself is started as the process. Start
				// failures are logged and swallowed, so the method still reports success.
				ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
				info.FileName = filePath;

				if (string.IsNullOrEmpty(info.FileName) == false)
				{
					try
					{
						// The using block disposes the Process handle at once without waiting for
						// the program to exit.
						using(System.Diagnostics.Process pro = System.Diagnostics.Process.Start(info))
						{
						}
					}
					catch (Exception ex)
					{
						FileOperationLib.Log.Logging.Error(FileOperationProcessor.CLASSNAME, "StartTranscription", "Process.Start()", ex);
					}
				}
			}

			// Bit 2 in notifyChanged asks for a folder notice. Bit 4 is set by
			// UpdateManagedFileForStartTranscription; other bits may be set by ReadyToTemplate.
			if ((notifyChanged & 2) != 0)
			{
				//          ステータスなどの変更を通知する。
				SyncNotify agent;
				agent = new SyncNotify();
				agent.AddFolderNotice();
			}
			// An item notice is sent when bit 1 is set without bit 2, or when bit 4 is set.
			// Example: notifyChanged = 4 gives 4 & 2 = 0, so no folder notice, and 4 & 4 = 4, so
			// an item notice is sent.
			if ((notifyChanged & 3) == 1 || (notifyChanged & 4) != 0)
			{
				//          ステータスなどの変更を通知する。
				SyncNotify agent;
				agent = new SyncNotify();
				agent.ChangedItemNotice();
			}

			return ResultCode.E_SUCCESS;
		}


		/// <summary>
		/// 開始に伴う、情報更新 管理ファイル・御返事XML
		/// </summary>
		bool UpdateManagedFileForStartTranscription(DictationReference targetDictationRef, string transcriptionist
			, DateTime startedDate, ref uint notifyChanged, ref WorkItemProperties dictationItem)
		{
			//管理ファイルのステータスを記録
			bool existsDssHeader = false;
			bool isHeader = false;
			bool isNewTranscriptionEditStartedDate = false;

			// The management file stays locked from load to save. Unlock runs in finally, and
			// DeviceFlush runs only after the unlock.
			var dictationXml = new DictationXML(dictationItem.FilePath);
			dictationXml.Lock();
			try
			{
			dictationXml.LoadFromManageFile();
			DssHeaderResult status = DssHeaderResult.E_SUCCESS;
			// hc may be null when no header control exists for the ID. Then only the item and the
			// XML are updated, and status stays E_SUCCESS so the save still happens.
			using (DssHeaderControl hc = DssHeaderControl.GetHeaderControl(targetDictationRef.IDString, false))
			{
				existsDssHeader = (hc != null);
				DssHeaderInfo info = new DssHeaderInfo();
				if (existsDssHeader)
				{
					//  入力ファイルからヘッダー文字列を取得する。
					if (hc.HasHeader == true)
					{
						info.TypistID = hc.TypistID;
						info.StatusWord = hc.StatusWord;
						info.ProcessWord = hc.ProcessWord;
						isHeader = true;
					}
				}

				// The start date is kept when resuming a job already BeingTyped that has a date.
				// It is set to startedDate on a first start or when the stored date is
				// DateTime.MinValue.
				if (dictationItem.DictationProcess != DictationProcess.BeingTyped
					|| dictationItem.TranscriptionStartedDate == DateTime.MinValue)
				{

					isNewTranscriptionEditStartedDate = true;
					dictationItem.TranscriptionStartedDate = startedDate;
				}

				dictationItem.Transcriptionist = new UserInfo(System.Environment.MachineName, System.Environment.UserName);

				 
				// TypistID, process and status are set on the item first. The Update helpers then
				// mirror them into info and the XML, with isHeader telling them whether a header
				// exists.
				dictationItem.TypistID = transcriptionist;
				this.UpdateDictationTypsitID(dictationItem, isHeader, ref info, true, dictationXml);

				dictationItem.DictationProcess = DictationProcess.BeingTyped;
				dictationItem.DictationStatus = DictationStatus.InProgress;
				this.UpdateDictationProcessStatus(dictationItem, isHeader, ref info, true, dictationXml);

				//BridgeHead分割は、Attributeの暗号ＰＷは文書ＰＷ
				if (dictationItem.ReplyEncryption != null && dictationItem.ReplyEncryption.EncryptionType == ReplyEncryption.EncryptionPlace.ReplyAndBack)
				{
					// 共有サーバー参照最適化対応 暗号化パスワードが書き込まれていない場合のみ属性に文書パスワードを書き込む
					if (string.IsNullOrEmpty(dictationXml.RoutingAttribute.Password))
					{
						// The reply-encryption settings are copied to the routing attribute only
						// when it has no password yet, so an existing password is kept.
						dictationXml.RoutingAttribute = dictationItem.ReplyEncryption;
					}
				}

				// Each start adds one TranscriptionStart entry to the edit history, and the whole
				// queue is copied to the XML.
				if (dictationItem.EditHistory == null)
				{
					dictationItem.EditHistory = new System.Collections.Generic.Queue<EditJobHistory>();
				}
				EditJobHistory editHistoryItem = new EditJobHistory();
				editHistoryItem.Editor = new UserInfo(System.Environment.MachineName, System.Environment.UserName);
				editHistoryItem.EditDate = DateTime.Now;
				editHistoryItem.Kind = EditJobHistory.JobKind.TranscriptionStart;
				editHistoryItem.Category = EditJobHistory.HistoryKind.Edit;
				dictationItem.EditHistory.Enqueue(editHistoryItem);
				dictationXml.EditHistory = dictationItem.EditHistory;

				if (isNewTranscriptionEditStartedDate)
				{
					dictationXml.TranscriptionStartedDate = dictationItem.TranscriptionStartedDate;
				}

				// Bit 4 is set on every call, so StartTranscription always sends at least an item
				// notice after a start.
				notifyChanged |= 4;
				if (isHeader)
				{
					// Values changed by the Update helpers are written back to the header only
					// when one existed. LastError then decides whether the XML is saved.
					hc.TypistID = info.TypistID;
					hc.StatusWord = info.StatusWord;
					hc.ProcessWord = info.ProcessWord;

					status = hc.LastError;
					//識別子レベルのヘッダーにセットした値につながる情報も書き変える
					SyncHeaderToInstructionComment(dictationItem);
				}
			}
			// E_SYNC_SUCCESS counts as success. Any other header error skips the save and
			// SetVoiceFolderItem, but the item object has already been changed.
			status = (status == DssHeaderResult.E_SYNC_SUCCESS) ? DssHeaderResult.E_SUCCESS : status;

			if (status == DssHeaderResult.E_SUCCESS)
			{
				dictationXml.ValidateDictationXML("UpdateManagedFileForStartTranscription");
				dictationXml.Save(dictationItem);

				SetVoiceFolderItem(dictationItem);
			}

			}
			finally
			{
			dictationXml.Unlock();
			}

				
			this.DeviceFlush(dictationItem);

			// Always returns true. Header failures show only as a skipped save.
			return true;
		}

		#region select and ready application
		/// <summary>
		/// Tries sources in a fixed order: a linked or voice-recognition document, then a template,
		/// then an application. The first success sets bootType, and the chosen path must then
		/// exist.
		/// </summary>
		private ResultCode SelectTemplateApprication(WorkItemProperties dictationItem, out string targetFilePath, out BootType bootType)
		{
			ResultCode status = ResultCode.WorkItemNotFound;
			bootType = BootType.None;
			targetFilePath = null;

			// Only the first source that succeeds is used. For example, a dictation with a link
			// file never gets a template, even if one is configured.
			status = this.GetLinkedFilePath(dictationItem, out targetFilePath);
			if(status == ResultCode.E_SUCCESS)
			{
					bootType = BootType.LinkedFile;
			}
			else
			{
				status = this.GetTranscriptionTemplate(dictationItem, out targetFilePath);
				if(status == ResultCode.E_SUCCESS)
				{
					bootType = BootType.Template;
				}
				else
				{
					status = this.GetTranscriptionApplication(dictationItem, out targetFilePath);
					if(status == ResultCode.E_SUCCESS)
					{
						bootType = BootType.Application;
					}
				}
			}

			//存在チェック
			if(status == ResultCode.E_SUCCESS && this.CheckTemplateApprication(targetFilePath, bootType) == false)
			{
				//リンクファイル、アプリケーションの場合は起動エラーにはしない
				//テンプレートの場合エラー
				if(bootType == BootType.Template)
				{
					// Only a missing or failing template shows a message. Linked files and
					// applications fail silently apart from the log.
					MessageBox.Show(Glossary.GetString(3375), Glossary.GetString(1011), MessageBoxButtons.OK , MessageBoxIcon.Exclamation);

					targetFilePath = string.Empty;
					bootType = BootType.None;
					status = ResultCode.WorkItemNotFound;
				}
				else
				{
					// Resetting the path and type makes StartTranscription skip opening anything.
					targetFilePath = string.Empty;
					bootType = BootType.None;
					status = ResultCode.WorkItemNotFound;
				}
			}

			return status;
		}

		/// <summary>
		/// Returns false for any missing file. For an existing template it also requires
		/// FilePreCheckCopy to succeed. Existing linked files and applications pass without further
		/// checks.
		/// </summary>
		private bool CheckTemplateApprication(string file, BootType bootType)
		{
			//ドキュメント
			bool isSuccess = true;

			if (System.IO.File.Exists(file))
			{
				//同名さん対策
				if(bootType == BootType.Template)
				{
					FileOperationLib.ResultCode result = FileOperationLib.ResultCode.IllegalFileName;
					System.IO.FileInfo copiedFileInfo = null;
					result = FileOperationLib.FileOperationUtilities.FilePreCheckCopy(file, out copiedFileInfo);
					if (result != FileOperationLib.ResultCode.E_SUCCESS)
					{
						isSuccess = false;
					}
				}
			}
			else
			{
				//存在しない
				switch(bootType)
				{
						// The log line names the boot type. BootType.None has no case, so it is
						// not logged but still returns false.
						case BootType.LinkedFile:
						FileOperationLib.Log.Logging.Error("FileOperationProcessor", "CheckTemplateApprication", FileOperationLib.Log.Logging.Str("Not Exists(LinkedFile) : " + file));
						break;

						case BootType.Template:
						FileOperationLib.Log.Logging.Error("FileOperationProcessor", "CheckTemplateApprication", FileOperationLib.Log.Logging.Str("Not Exists(Template) : " + file));
						break;

						case BootType.Application:
						FileOperationLib.Log.Logging.Error("FileOperationProcessor", "CheckTemplateApprication", FileOperationLib.Log.Logging.Str("Not Exists(Application) : " + file));
						break;
				}
				isSuccess = false;
			}
			return isSuccess;
		}

		/// <summary>
		/// Returns true on the first automatic author rule whose sender matches how the dictation
		/// was received. A null ReceiveInfo returns false.
		/// </summary>
		private bool IsRoutingRuleAutomaticDocumentFormAdderss(WorkItemProperties dictation)
		{
			if(dictation.ReceiveInfo == null)
			{
				return false;
			}
			OptionManagement.CfgWfAuthorRule Author;
			this.MyOptionmanager.GetCfgWfAuthorRule(out Author);
			// Rules without Automatic set to USE are skipped. A non-email rule is always handled
			// as FTP.
			foreach (OptionManagement.CfgWfAuthorRuleDetail detail in Author.cntAuthorRuleList)
			{
				if (detail.uiAutomatic == (uint)OptionManagement.CfgWfAutomatic.USE)
				{
					if (detail.uiSenderType == (uint)OptionManagement.CfgWfAcceptType.EMAIL)
					{
						//Mail
						OptionManagement.CfgMfEmailProfile emailProf = null;
						this.MyOptionmanager.GetCfgMfEmailProfile(detail.clsMailSender.uiProfile, out emailProf);
						if(emailProf == null || dictation.ReceiveInfo.EMail == null)
						{
							continue;
						}
						string senderAddress = dictation.ReceiveInfo.EMail.From;
						string ruleAddress = detail.clsMailSender.strEmailAddress; // 規則に設定されたメールアドレス
						// For Lotus Notes the rule address is converted first and then compared
						// exactly, through the else branch.
						if (emailProf.uiProtocol == (uint)OptionManagement.CfgMailProtocol.LOTUSNOTES)
						{
							ruleAddress = DSS.Mail.NotesAddressConv.ConvAddress(ruleAddress);
						}
						// MAPI and SMTP addresses are compared after ToUpper, so "A@x" and "a@X"
						// match. Other protocols use a case-sensitive CompareTo.
						if (emailProf.uiProtocol == (uint)OptionManagement.CfgMailProtocol.MAPI || emailProf.uiProtocol == (uint)OptionManagement.CfgMailProtocol.SMTP)
						{
							if (senderAddress.ToUpper().CompareTo(ruleAddress.ToUpper()) == 0)
							{
								return true;
							}
						}
						else
						{
							if (senderAddress.CompareTo(ruleAddress) == 0)
							{
								return true;
							}
						}
					}
					else
					{
						// A missing FTP profile or missing FTP receive data skips the rule instead
						// of failing.
						OptionManagement.CfgMfFTPProfile FTPProf = null;
						this.MyOptionmanager.GetCfgMfFTPProfile(detail.clsFTPSender.uiProfile, out FTPProf);
						if (FTPProf == null || dictation.ReceiveInfo.FTP == null)
						{
							continue;
						}

						string senderAddress = dictation.ReceiveInfo.FTP.Profile;
						string ruleAddress = FTPProf.strProfileName; // 規則に設定されたFTPアドレス
						if (senderAddress == ruleAddress)
						{
							return true;
						}
					}
				}
				//Automatic
			}
			return false;
		}

		/// <summary>
		/// 連携対象
		/// </summary>
		private ResultCode GetLinkedFilePath(WorkItemProperties dictation, out string filepath)
		{
			// The voice-recognition work document takes precedence over the link file path. With
			// neither set, the result is WorkItemNotFound.
			filepath = string.Empty;
			//音声認識一時ドキュメント
			if (string.IsNullOrEmpty(dictation.VRWorkDoc) == false)
			{
				filepath = dictation.VRWorkDoc;
				return ResultCode.E_SUCCESS;
			}

			if (string.IsNullOrEmpty(dictation.LinkFilePath) == false)
			{
				filepath = dictation.LinkFilePath;
				return ResultCode.E_SUCCESS;
			}
			return ResultCode.WorkItemNotFound;
		}

		/// <summary>
		/// With no matching automatic routing rule, this returns WorkItemNotFound at once. After a
		/// match, the first matching word processor template entry, if any, overwrites the routing
		/// template path.
		/// </summary>
		private ResultCode GetRoutingFilePath(WorkItemProperties dictationItem, out string filepath)
		{
			ResultCode result = ResultCode.WorkItemNotFound;
			filepath = string.Empty;

			#region Routing
			//オプション・アドレス変換・発信者
			if (dictationItem.ReceiveInfo != null)
			{
				OptionManagement.CfgWfAuthorRule prop = null;
				//パスを取得
				if (this.MyOptionmanager.GetCfgWfAuthorRule(out prop) == OptionManagement.Return.NORMAL
					&& prop != null
					&& prop.cntAuthorRuleList != null)
				{
					foreach (OptionManagement.CfgWfAuthorRuleDetail rule in prop.cntAuthorRuleList)
					{
						if (rule.uiAutomatic == (uint)OptionManagement.CfgWfAutomatic.USE)
						{
							if (rule.uiSenderType == (uint)OptionManagement.CfgWfAcceptType.EMAIL)
							{
								// Email rules are matched by sender address through
								// IsSameMailAddressForRouting, and FTP rules by profile name. The
								// first match ends the search.
								if (dictationItem.ReceiveInfo.EMail == null || this.IsSameMailAddressForRouting(rule.clsSender, dictationItem.ReceiveInfo.EMail.From) == false)
								{
									continue;
								}
								filepath = rule.strTemplate;
								result = ResultCode.E_SUCCESS;
								break;
							}
							else if (rule.uiSenderType == (uint)OptionManagement.CfgWfAcceptType.FTP)
							{
								if (dictationItem.ReceiveInfo.FTP == null || rule.clsSender.strName != dictationItem.ReceiveInfo.FTP.Profile)
								{
									continue;
								}
								filepath = rule.strTemplate;
								result = ResultCode.E_SUCCESS;
								break;
							}
						}
					}
				}
			}
			if (result != ResultCode.E_SUCCESS)
			{
				return result;
			}
			#endregion
			#region Transcription
			//オプション・音声ファイル・ワードプロセッサ文書
			{
				OptionManagement.CfgWfTransctiption prop = null;
				//パスを取得
				if (this.MyOptionmanager.GetCfgWfTransctiption(out prop) == OptionManagement.Return.NORMAL
					&& prop != null && prop.cntOpenWordProcessorTemplateList != null)
				{
					// An empty author or work type in an entry acts as a wildcard. The first entry
					// that matches both wins.
					foreach (OptionManagement.CfgWfTemplate rule in prop.cntOpenWordProcessorTemplateList)
					{
						if (rule.strAuthor.CompareTo(dictationItem.AuthorID) == 0 || string.IsNullOrEmpty(rule.strAuthor))
						{
							if (rule.strWorkType.CompareTo(dictationItem.WorkTypeID) == 0 || string.IsNullOrEmpty(rule.strWorkType))
							{
								filepath = rule.strName;
								break;
							}
						}
					}
				}
				#endregion
			}
			return result;
		}

		/// <summary>
		/// Succeeds when template mode is configured or an automatic routing rule matches. The path
		/// then comes from the first matching template entry or from the default template.
		/// </summary>
		private ResultCode GetTranscriptionTemplate(WorkItemProperties dictation, out string filepath)
		{
			ResultCode status = ResultCode.WorkItemNotFound;
			filepath = string.Empty;

			OptionManagement.CfgWfTransctiption tmpCfgWfProp = null;
			//パスを取得
			if (this.MyOptionmanager.GetCfgWfTransctiption(out tmpCfgWfProp) != OptionManagement.Return.NORMAL || tmpCfgWfProp == null)
			{
				FileOperationLib.Log.Logging.Error(FileOperationProcessor.CLASSNAME, "GetTranscriptionTemplate", "GetCfgWfTransctiption");
				return ResultCode.WorkItemNotFound;
			}

			bool isAutomaticAddressing = this.IsRoutingRuleAutomaticDocumentFormAdderss(dictation);
			// A matching automatic routing rule overrides an "open word processor" setting of
			// NONE.
			if (isAutomaticAddressing == false && tmpCfgWfProp.uiOpenWordProcessor == (uint)OptionManagement.CfgWfOpenWordProcessor.NONE)
			{
				return ResultCode.WorkItemNotFound;
			}

			if (tmpCfgWfProp.uiOpenWordProcessorValue == (uint)OptionManagement.CfgWfOpenWordProcessorValue.TEMPLATE
				|| isAutomaticAddressing)
			{
				//テンプレートを使用
				bool existsValidTemplate = false;
				if (tmpCfgWfProp.cntOpenWordProcessorTemplateList != null)
				{
					// Example: entries (A1, any, t1) and (any, W2, t2), with author A3 and work
					// type W2. The first fails on author, the second matches through the empty
					// author and W2, so t2 is returned.
					foreach (OptionManagement.CfgWfTemplate tmpCfgWTemplate in tmpCfgWfProp.cntOpenWordProcessorTemplateList)
					{
						if (tmpCfgWTemplate.strAuthor.CompareTo(dictation.AuthorID) == 0
							|| string.IsNullOrEmpty(tmpCfgWTemplate.strAuthor))
						{
							if (tmpCfgWTemplate.strWorkType.CompareTo(dictation.WorkTypeID) == 0
								|| string.IsNullOrEmpty(tmpCfgWTemplate.strWorkType))
							{
								existsValidTemplate = true;
								filepath = tmpCfgWTemplate.strName;
								break;
							}
						}
					}
				}
				if (!existsValidTemplate)
				{
					// 上記の条件が見つからなかったら共通の設定を読み込む
					string DefaultTmpl;
					// The default template alias is resolved to a directory path. If that yields
					// nothing, the raw setting is used, and it may itself be empty, in which case
					// the existence check fails later.
					MyOptionmanager.Alias2Dir(tmpCfgWfProp.strOpenWordProcessorDefaultTemplate, out DefaultTmpl);
					if (string.IsNullOrEmpty(DefaultTmpl))
					{
						DefaultTmpl = tmpCfgWfProp.strOpenWordProcessorDefaultTemplate;
					}
					filepath = DefaultTmpl;
				}
				status = ResultCode.E_SUCCESS;
			}
			else
			{
				return ResultCode.WorkItemNotFound;
			}
			return status;
		}
		/// <summary>
		/// Returns E_SUCCESS whenever the settings load and opening is not NONE, but fills the path
		/// only in APP mode. An empty path then fails the existence check in
		/// SelectTemplateApprication.
		/// </summary>
		private ResultCode GetTranscriptionApplication(WorkItemProperties dictation, out string filepath)
		{
			filepath = string.Empty;

			OptionManagement.CfgWfTransctiption tmpCfgWfProp = null;
			//パスを取得
			if (this.MyOptionmanager.GetCfgWfTransctiption(out tmpCfgWfProp) != OptionManagement.Return.NORMAL || tmpCfgWfProp == null)
			{
				FileOperationLib.Log.Logging.Error(FileOperationProcessor.CLASSNAME, "GetTranscriptionTemplate", "GetCfgWfTransctiption");
				return ResultCode.WorkItemNotFound;
			}

			if (tmpCfgWfProp.uiOpenWordProcessor == (uint)OptionManagement.CfgWfOpenWordProcessor.NONE)
			{
				return ResultCode.WorkItemNotFound;
			}
			if (tmpCfgWfProp.uiOpenWordProcessorValue == (uint)OptionManagement.CfgWfOpenWordProcessorValue.APP)
			{
				//アプリケーションを使用
				filepath = tmpCfgWfProp.strOpenWordProcessorWordProcessor;
			}
			// In non-APP mode filepath is still empty here, so File.Exists("") is false and the
			// selection becomes WorkItemNotFound.
			return ResultCode.E_SUCCESS;
		}
		#endregion
		#endregion
		#endregion
	}
}
