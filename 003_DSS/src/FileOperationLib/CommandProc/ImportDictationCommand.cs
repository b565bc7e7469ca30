/*
 * Imports dictation files into a PC folder as a background command. ThreadFunc walks the source
 * list under the folder-root lock and builds a WorkItemProperties for each file: from the cache,
 * from its management file, or from the audio file itself after a licence prompt. It picks a
 * destination through the author rules and passes the item to ImportDictation, which copies it,
 * logs it, records edit history and may run job-data editing, backup and conversion. Progress is
 * kept in units of 100 per file: FileCopyProgress sets it from copy callbacks and
 * UpdateProgressNotify turns it into a percentage. Originals to be moved are deleted only after
 * the loop, and failures, auto-send lists and extensions are reported once at the end.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using DSS.CommonGUILib;
using DSS.DictationLib;
using DSS.DictationXMLLib;
using DSS.DssFormat;
using DSS.FileOperationLib.CommandParams;
using DSS.FileOperationLib.Log;
using DSS.FolderLib;
using DSS.GUIResourceLib;
using DSS.PlayerLib;
using OptionManagement;

namespace DSS.FileOperationLib.CommandProc
{
	/// <summary>
	/// ImportDictation reads and writes fields shared with ThreadFunc, such as importSkipped, the
	/// step counters and autoSendList, so it relies on being called once per file from ThreadFunc's
	/// loop.
	/// </summary>
	internal sealed class ImportDictationCommand : CommandBase
	{
		#region Private Fields

		private const string className = "ImportDictationCommand";
		
		/// <summary>
		/// Filled by ImportDictation with one entry per destination path, each holding the output
		/// file paths. ThreadFunc passes the whole list to a single FolderAutoSend call after the
		/// loop.
		/// </summary>
		private List<AutoSendParam> autoSendList = new List<AutoSendParam>(); 

		/// <summary>
		/// Counts the files that have finished, including ones skipped at the licence prompt.
		/// FileCopyProgress uses it as the whole-file base of the progress value.
		/// </summary>
		private long currentItem;
		/// <summary>
		/// progresMax is the file count times 100, and progresCurrent uses the same units. Both are
		/// read and written through Interlocked.
		/// </summary>
		private long progresMax;
		private long progresCurrent;
		
		private string fileName = "";

		/// <summary>
		/// Set by ImportDictation when a file was not copied. ThreadFunc reads it right after that
		/// call to keep the original out of the delete list.
		/// </summary>
		private bool importSkipped;

		/// <summary>
		/// Steps for the current file: 1 for the copy, plus one each for enabled auto conversion
		/// and auto backup. It starts at 1 and is reset to 1 for each file, so FileCopyProgress
		/// never divides by zero.
		/// </summary>
		private long processMax = 1;
		private long processCurrent;

		#endregion

		#region Constructor

		internal ImportDictationCommand(DateTime started)
            : base(AsyncCommand.ImportFile, started, new TimeSpan(0, 0, 0, 1, 0))
		{
            Logging.Debug(className, "Constructor", Logging.Args(started));
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Turns progresCurrent into a 0-100 percentage. For example, 5 files give max 500, and
		/// current 253 gives 50.6, which the cast truncates to 50. When max is 0 the percentage
		/// stays 0.
		/// </summary>
		public override sealed void UpdateProgressNotify()
		{
			// 0-100%
			long progress = 0;
			long max = Interlocked.Read(ref progresMax);
			long current = Interlocked.Read(ref progresCurrent);
			if (0 < max)
			{
				progress = (long)((double)current / (double)max * 100.0);
			}

			// The file name goes with each update so the display names the file being worked on.
			// Only FileCopyProgress writes progresCurrent, so other calls mostly refresh the name.
			base.SetProgress((int)progress, fileName, null, 0);
		}

		public override sealed void ThreadFunc(object param)
		{
            // A name is set only when the thread has none, so an existing name is kept.
            if (Thread.CurrentThread.Name == null)
			{
                Thread.CurrentThread.Name = className;
			}

            Logging.Info(className, "ThreadFunc", Logging.Args(param));

			ImportDictationParam cParam = param as ImportDictationParam;
			WorkItemProperties workItem = null;

			bool isCanceled = false;
			bool isAborted = false;
			
			ResultCode code = (ResultCode)0;
			List<ERROR_WORKITEM> items = null;

			// Starts empty and collects the extensions of playable files. After the loop it is
			// handed to SetSupportDictationExt.
			List<string> supportedExtensions = new List<string>();
			
			// With invalid parameters the progress range is never set and no completion
			// notification is sent, but EndProgress and AfterProcess still run.
			if (cParam == null || cParam.DestFolder == null || cParam.SourceFileList == null || cParam.SourceFileList.Count == 0)
			{
				Logging.Warn(className, "ThreadFunc",((ResultCode)(-99998)).ToString());

				EndProgress();
				AfterProcess(this);
				return;
			}

			// Each file owns 100 progress units. For example, 4 files give 400.
			Interlocked.Exchange(ref progresMax, cParam.SourceFileList.Count * 100);

			List<WorkItemProperties> deleteItems = new List<WorkItemProperties>();

			// Keeps the licence dialog answer across files. ApplyImportAll and
			// ApplyUnsupportedSkipAll stop any further dialog. Any other answer reaches the
			// default case again for the next such file.
			CommonGUILib.ImportDSSLicenseConfirmationDialog.ImportNonMinozaDSS applyProcess = CommonGUILib.ImportDSSLicenseConfirmationDialog.ImportNonMinozaDSS.Undefined;

			// The root lock is held through the whole file loop and the delete phase, including
			// the dialogs they show.
			lock (FileOperation.Instance.Processor.PCFolderRootSync)
			{
				foreach (string path in cParam.SourceFileList)
				{
					// Abort and cancel are checked before each file, so a file already started
					// runs through to the end of its iteration.
					isAborted = IsAborted();
					isCanceled = IsCanceled();

                    if (isAborted || isCanceled)
                        break;

					// The destination is looked up again for every file. If it is missing or has
					// no item list, the loop ends and the files already collected are still
					// handled afterwards.
					Folder destFolder = FileOperation.Instance.Processor.GetFolder(cParam.DestFolder.IDString);
					if (destFolder == null || destFolder.WorkItems == null)
					{
						Logging.Error(className, "ThreadFunc", "Get dest folder:" + Logging.Str(cParam.DestFolder.IDString));
						break;
					}

					// When the access check fails, the file is passed over without advancing
					// currentItem.
					if (CheckFolderAccess(destFolder.TargetPath) == true)
					{
						if (cParam.Exetensions != null)
						{
							// This assigns the caller's list itself, so the Add calls below modify
							// cParam.Exetensions.
							supportedExtensions = cParam.Exetensions;
						}

						// Watching of the source folder is suspended while the file is examined.
						// The finally block resumes it.
						Folder srcFolder = FileOperation.Instance.Processor.GetFolderAutoJudge(null, path);
						if (srcFolder != null)
						{
							srcFolder.SuspendWatch();
						}
						try
						{

						fileName = System.IO.Path.GetFileName(path);
						// ファイル名表示、初期化のため通知する
						UpdateProgressNotify();

                        Logging.Info(className, "ThreadFunc", "Import check:" + path);

						workItem = null;

						bool supported = false;

						// Registers both spellings of an unseen extension. For example, ".$DSS" is
						// turned into ".DSS", and both ".DSS" and ".$DSS" are added.
						if (AudioUtilities.IsPlayFile(path))
						{
							supported = true;

							string srcExt = System.IO.Path.GetExtension(path).ToUpper();

							if (!supportedExtensions.Contains(srcExt))
							{
								srcExt = srcExt.Replace(".$", ".");
								supportedExtensions.Add(srcExt);
								supportedExtensions.Add(srcExt.Insert(1,"$"));
							}
						}

                        Logging.Info(className, "ThreadFunc", "IsSupport : " + supported.ToString());

                        if (supported)
                        {
							//既読込ファイルか、管理ファイルが存在するか判定
							if(srcFolder != null)
							{
								// First source: an item already cached for this path in its
								// folder.
								workItem = FileOperationProcessor.GetWorkItemPropertiesFromCache(srcFolder, path);
							}							

							if (workItem == null)
							{
							//管理ファイルがある場合
								string manageFile = DictationXML.GetManagementFileName(path);
								if (System.IO.File.Exists(manageFile))
								{
									FileOperationProcessor.MakeNewWorkItemPropertyFromManageInfo(path, destFolder.TargetType, out workItem);
									if (workItem != null)
									{
										workItem.FolderPath = System.IO.Path.GetDirectoryName(path);
										workItem.FileName = System.IO.Path.GetFileName(path);
									}	
								}
							}


							if (workItem == null)
							{
								bool isMinozaDss = false;

								// Third source: the header. Only a DCT or TEXT file whose licence
								// ID is not MINOZA goes to the licence prompt. Other files fall
								// through to the normal build below.
								using (DssHeaderControl hed = DssHeaderControl.GetHeaderControl(path, false))
								{
									if (hed != null)
									{
										if ((hed.FileFormat == DssFileFormat.DCT ||
												hed.FileFormat == DssFileFormat.TEXT) &&
												hed.LicenseID != DssLicenseID.MINOZA)
										{
											switch (applyProcess)
											{

											// Both "All" answers reuse the stored choice without
											// showing the dialog again.
											case ImportDSSLicenseConfirmationDialog.ImportNonMinozaDSS.ApplyImportAll:
												break;

											case ImportDSSLicenseConfirmationDialog.ImportNonMinozaDSS.ApplyUnsupportedSkipAll:
												break;


											default:
												ImportDSSLicenseConfirmationDialog dlg = new ImportDSSLicenseConfirmationDialog(fileName);

												// With a single source file, the dialog is switched
												// to its single-dictation form.
												if (cParam.SourceFileList.Count == 1)
												{
													dlg.TransformForSingleDictation();
												}

												ProgressWindow.ShowForm(dlg);

												applyProcess = dlg.GetUserSelection();

												if (applyProcess == ImportDSSLicenseConfirmationDialog.ImportNonMinozaDSS.Cancel)
												{
													// Cancel marks the command cancelled, so the checks
													// below leave the loop.
													Cancele();
													isCanceled = true;
												}
												break;
											}

											if (isCanceled)
											{
												// This leaves the using and the file loop, so the
												// watch is resumed first.
												if (srcFolder != null)
												{
													srcFolder.ResumeWatch();
												}
												break;
											}

											// Apply and ApplyImportAll build the item without the
											// licence ID check.
											if (applyProcess == ImportDSSLicenseConfirmationDialog.ImportNonMinozaDSS.Apply ||
												applyProcess == ImportDSSLicenseConfirmationDialog.ImportNonMinozaDSS.ApplyImportAll)
											{
												isMinozaDss = true;
												// For files the user accepted, the item is built
												// with the licence ID check turned off.
												// isMinozaDss then stops a second build further
												// down.
												FileOperationProcessor.MakeNewWorkItemPropertyFromOriginalFile(path, destFolder.TargetType, supportedExtensions, false, out workItem, false, DSSLicenseIDCheck.None);
											}
											else if (applyProcess == ImportDSSLicenseConfirmationDialog.ImportNonMinozaDSS.ApplyUnsupportedSkip ||
													applyProcess == ImportDSSLicenseConfirmationDialog.ImportNonMinozaDSS.ApplyUnsupportedSkipAll)
											{
												if (srcFolder!=null)
												{
													srcFolder.ResumeWatch();
												}

												Interlocked.Increment(ref currentItem);
												UpdateProgressNotify();

												// continue bypasses the increment at the end of the
												// loop body, so a skipped file advances currentItem
												// here.
												continue;
											}					
										}
									}
								}


								// Default build, used when the licence path did not already build
								// the item.
								if(!isMinozaDss)
									FileOperationProcessor.MakeNewWorkItemPropertyFromOriginalFile(path, destFolder.TargetType, supportedExtensions, false, out workItem);
							
							}
						}

						if (workItem != null)
						{
							FolderReference destFR= null;
							Folder destionationFolderFromRule = null;

							if (cParam.RuleList != null)
							{
								// The first rule whose author matches the item's AuthorID decides,
								// and the loop stops there either way. If that rule's folder
								// cannot be resolved, the import falls back to the folder chosen
								// in the parameters.
								foreach (CfgWfRule rule in cParam.RuleList)
								{
									if (rule.strAuthor != null && workItem.AuthorID != null && rule.strAuthor == workItem.AuthorID)
									{
										FileOperation.Instance.Processor.GetPCFolderReferenceFromSelectFolder(out destFR, rule.strFolder);
																			
										if (destFR != null)
										{
											destionationFolderFromRule = FileOperation.Instance.Processor.GetFolder(destFR.IDString);	
										}

										if (destionationFolderFromRule != null)
										{
											break;
										}
										else
										{
											destFR = null;
											break;
										}
									}
								}
							}

							if (destFR == null)
							{
								destFR = cParam.DestFolder;
							}

							// The rule's folder wins when it resolved. Otherwise the destination
							// is the folder looked up for this iteration.
							code = ImportDictation(cParam, destionationFolderFromRule != null ? destionationFolderFromRule : destFolder, workItem);

							// The flags are refreshed so that a failure after a cancel or abort is
							// not reported as an error item.
							isAborted = IsAborted();
							isCanceled = IsCanceled();

							if (code == (ResultCode)0)
							{
								// A skipped import keeps its original, even when moving was
								// requested.
								bool deleteOrg = cParam.OriginalDelete && !importSkipped;

								if (deleteOrg)
								{
									System.IO.File.GetAttributes(path);

									// A locked original is kept unless DeleteLockedFile allows
									// deleting it.
									if (workItem.IsLocked && !cParam.DeleteLockedFile)
									{
										deleteOrg = false;
									}
								}

								//移動(元ファイル削除）を行う
								if (deleteOrg)
								{									
									// Originals are only queued here. They are deleted after the
									// loop, and only if the command was not cancelled or aborted.
									deleteItems.Add(workItem);
								}
							}
							else if (!isAborted && !isCanceled)
							{
								// The error list is created lazily, so null means no failures.
								// folderName is left empty.
								if (items == null)
								{
									items = new List<ERROR_WORKITEM>();
								}
								ERROR_WORKITEM item;
								item.code = code;
								item.item = workItem;
								item.strFolderName = "";
								items.Add(item);
							}
						}
						else
						{
							Logging.Warn(className, "ThreadFunc", "workItem is null");
						}

						}
						finally
						{
						if (srcFolder != null)
						{
							srcFolder.ResumeWatch();
						}
						}

						Interlocked.Increment(ref currentItem);
						UpdateProgressNotify();
					}
				}
			
				if (!isCanceled && !isAborted && 0 < deleteItems.Count)
				{
					// Without confirmation the answer defaults to Yes, so the deletion goes ahead.
					DialogResult res1 = System.Windows.Forms.DialogResult.Yes;//待つ必要がないので、とりあえずYES

					if (cParam.OriginalDeleteConfirm)
					{
						res1 = ProgressWindow.ShowMessageBox(Glossary.GetString(1422), Glossary.GetString(1304), MessageBoxButtons.YesNo,
							MessageBoxIcon.Question);
					}

					if (res1 == System.Windows.Forms.DialogResult.Yes)
					{
						// Monitor locks are reentrant for the owning thread, so taking the root
						// lock again inside it does not block.
						lock (FileOperation.Instance.Processor.PCFolderRootSync)
						{
							foreach (WorkItemProperties temp in deleteItems)
							{
								//移動元のフォルダで削除をかける
								Folder deleteSourceFolder = FileOperation.Instance.Processor.GetFolderAutoJudge(null, temp.FilePath);
								// For each original, watching of its own folder is suspended. The
								// file set is deleted, and the item is removed and its links
								// updated under the folder's workItemSync. Watching then resumes.
								if (deleteSourceFolder != null)
								{
									deleteSourceFolder.SuspendWatch();
								}

								FileOperationUtilities.DeleteItemFileSet(temp);

								if (deleteSourceFolder != null)
								{
									lock (deleteSourceFolder.workItemSync)
									{
										deleteSourceFolder.DeleteItem(temp, Folder.EventType.Innner);

                                        bool linkUpdated = false;
                                        FileOperation.Instance.Processor.UpdateLinkedItemTargetFile(temp, string.Empty, out linkUpdated);
									}

									deleteSourceFolder.ResumeWatch();
								}


							}
						}
					}
				}

				// Once aborted, isCanceled is not refreshed, because an abort already skips
				// everything that follows.
				isAborted = IsAborted();
				if (!isAborted)
				{
					isCanceled = IsCanceled();
				}
			}

			// The extension list is handed over even when the command was aborted.
			FileOperation.Instance.Processor.SetSupportDictationExt(supportedExtensions);

			// An abort skips the item refresh, EndProgress, the completion notification and
			// auto-send. AfterProcess still runs below.
			if (!isAborted)
			{
				FileOperation.Instance.Processor.NotifyAllWorkItems();

				EndProgress();

				// Any collected failure turns the completion into an error code that carries the
				// failed items.
				if (items != null && 0 < items.Count)
				{
					FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(
						  CommandType,
						unchecked((ResultCode)(-99965)),
						items);
				}
				else
				{
					FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(
						  CommandType,
						  (ResultCode)0,
						  items);
				}


				//自動送信
				FileOperation.Instance.Processor.FolderAutoSend((object)autoSendList);
			}

			// Reached on every path that leaves the loop, aborted or not.
			AfterProcess(this);
		}

		/// <summary>
		/// Returns 0 when the file was imported or deliberately skipped. Otherwise it returns an
		/// error code. An exception is logged and returns the initial result, unless Execute has
		/// already set it.
		/// </summary>
		private ResultCode ImportDictation(ImportDictationParam param, Folder destFolder,
			WorkItemProperties workItem)
		{
			if (param == null || destFolder == null || workItem == null)
			{
				return (ResultCode)(-99997);
			}

			ResultCode result = (ResultCode)(-100000);
			
			try
			{
				FolderReference destinationFolderReference = null;
				FileOperation.Instance.Processor.GetPCFolderReference(out destinationFolderReference, destFolder, false);

				if (destinationFolderReference == null)
				{
					return (ResultCode)(-99998);
				}
				// Example: with both auto conversion and auto backup enabled, processMax ends at
				// 3.
				Interlocked.Exchange(ref processMax, 1);
				Interlocked.Exchange(ref processCurrent, 0);
				//自動変換・自動バックアップが有効な場合はそれぞれ１としてカウントする
				if (destinationFolderReference.AutoConversion != null &&
					 destinationFolderReference.AutoConversion.Enabled &&
					 destinationFolderReference.AutoConversion.Format != AudioFormat.None)
				{
					Interlocked.Increment(ref processMax);
				}
				if (destinationFolderReference.AutoBackup != null && destinationFolderReference.AutoBackup.Enabled)
				{
					Interlocked.Increment(ref processMax);
				}

				// The copier gets no conversion format because conversion runs later through
				// ConvertItem. Renaming starts off until the overwrite check decides.
				FileCopyAutoConvert auto = new FileCopyAutoConvert(destinationFolderReference, workItem);
				auto.displayEncryptDialog += new FileCopyAutoConvert.DisplayEnprypDialogEventHandler(FileCopyAutoConvert_DisplayEncryptDialog);


                auto.UpdateProgress = new FileCopyAutoConvert.ProgressCallback(FileCopyProgress);

				auto.AutoRename = false;
				auto.ConvertFormat = AudioFormat.None;	// 自動変換時のフォーマット
				auto.RenameFormat = param.RenameFormat;
				auto.RenameFormatSeparator = param.RenameFormatSeparator;
				auto.IsImportExportProcess = true;

				string outputPath = auto.OutputPath;
                bool anableToOverwrite = true;
                bool isSelfOverwrite = false;
                importSkipped = false;

                // anableToOverwrite stays true unless IsSameFile matches. Then it becomes
                // isSelfOverwrite.
                if (FileOperation.Instance.Processor.IsSameFile(workItem.FilePath, outputPath, destinationFolderReference, out isSelfOverwrite))
                {
                    anableToOverwrite = isSelfOverwrite;
                    // Only a source that is the output file itself has no other copy to keep.
                    importSkipped = !isSelfOverwrite && string.Compare(workItem.FilePath, outputPath, true) == 0;
                }

				// CheckEncryptPassword can change the output file, so OutputPath is read again
				// afterwards.
				if(anableToOverwrite)
				{
					//if 上は同一ファイル判定、その下は自身への上書き判定
					auto.CheckEncryptPassword();

					outputPath = auto.OutputPath;
				}

				//取り込もうとしているファイルが既にインポートフォルダに存在する場合は上書き確認
				//表示内容は「変換」と同じになる
                if (anableToOverwrite && System.IO.File.Exists(outputPath))
                {
					// With AutoRename in the parameters, an existing output is renamed around
					// without asking.
					if (param.AutoRename)
					{
						auto.AutoRename = true;
					}
					else
					{
	                    PromptFileRenameOverwite dlg = new PromptFileRenameOverwite(System.IO.Path.GetFileName(outputPath));
	                    ProgressWindow.ShowForm(dlg);

	                    // renameFile and overWriteFile choose AutoRename. Any other result skips
	                    // the file.
	                    if (dlg.SelectedAction == PromptFileRenameOverwite.SelectAction.renameFile)
	                    {
	                        auto.AutoRename = true;
	                    }
	                    else if (dlg.SelectedAction == PromptFileRenameOverwite.SelectAction.overWriteFile)
	                    {
	                        auto.AutoRename = false;
	                    }
	                    else
	                    {
	                        //cancel
                            anableToOverwrite = false;
                            importSkipped = true;
	                    }
					}

                    // Turning on AutoRename changes the output path, so it is read again.
                    outputPath = auto.OutputPath;
                }

                if (!anableToOverwrite)
                {
                    // A skipped file returns success. The caller sees importSkipped and keeps
                    // its original out of the delete list when no imported copy exists.
                    return (ResultCode)0;
                }

				WorkItemProperties copiedItem = null;
                WorkItemProperties deletedItem = null;

				// The destination watch stays suspended from the copy until the ResumeWatch after
				// the catch block.
				destFolder.SuspendWatch();

				result = auto.Execute(true, out copiedItem, out deletedItem);
				 // The copy counts as the first of the processMax steps.
				 Interlocked.Increment(ref processCurrent);
				if (result == (ResultCode)0)
				{
                    FileOperation.Instance.Processor.OperationLog.ItemImported(workItem, destFolder);

                    // Encrypted copies are logged. The password is logged only when encryption was
                    // of the manual type.
                    if (copiedItem.IsEncrypted)
                    {
                        FileCopyAutoConvert.EncryptType type;
                        string password;
                        if (auto.IsEncrypted(out type, out password))
                        {
                            WorkItemProperties log = new WorkItemProperties(WorkItemKind.Dictation);
                            log.FileName = auto.EncryptedFileName;
                            FileOperation.Instance.Processor.OperationLog.ItemEncrypted(log);

                            if (type == FileCopyAutoConvert.EncryptType.Manual)
                            {
                                FileOperation.Instance.Processor.OperationLog.ManualEncrypted(copiedItem.FileName, password);
                            }
                        }
                    }

                    // A rename is logged when the base names differ, ignoring case. For example,
                    // "job1.dss" becomes "job2.dss", but "JOB1.dss" against "job1.DSS" does not
                    // count.
                    if (System.IO.Path.GetFileNameWithoutExtension(workItem.FileName).ToLower() !=
                        System.IO.Path.GetFileNameWithoutExtension(copiedItem.FileName).ToLower())
                    {
                        WorkItemProperties log = new WorkItemProperties(WorkItemKind.Dictation);
                        log.FileName = auto.EncryptedFileName;

                        FileOperation.Instance.Processor.OperationLog.ItemRenamed(log, copiedItem.FileName);
                    }

                    // 取込編集履歴出力
                    EditJobHistory editJob = new EditJobHistory();
                    // This history entry records the import on this machine, with the machine
                    // name, user name and output path.
                    editJob.Category = EditJobHistory.HistoryKind.Import;
                    editJob.Kind = EditJobHistory.JobKind.ImportInWorkPC;
                    editJob.EditDate = DateTime.Now;
                    editJob.Editor = new UserInfo(Environment.MachineName, Environment.UserName);
                    editJob.AdditionalValue = outputPath;

                    if (copiedItem.EditHistory == null)
                    {
                        copiedItem.EditHistory = new Queue<EditJobHistory>();
                    }
                    // EditHistory is created when absent, so this entry is appended to any
                    // existing history.
                    copiedItem.EditHistory.Enqueue(editJob);

					//添付ファイル情報クリア
					copiedItem.LinkFilePath = string.Empty;
					// Link information is cleared before it is written to the destination's
					// management file below.
					copiedItem.VRWorkDoc = string.Empty;

					//取り込んだ先のファイルも履歴・添付ファイル情報をセットする
                    DictationXML dst = new DictationXML(outputPath, copiedItem.ObjectKind);
					// The management file is locked while it is saved, and the finally block
					// releases it on every path. It is saved only if it loads.
					dst.Lock();
					try
					{

					if (dst.LoadFromManageFile() == true)
					{
						dst.LinkFilePath = copiedItem.LinkFilePath;
						dst.VRWorkDoc = copiedItem.LinkFilePath;
						dst.EditHistory = copiedItem.EditHistory;
                        dst.ValidateDictationXML("ImportDictation");
						dst.Save(copiedItem);
					}

					}
					finally
					{
					dst.Unlock();
					}

					//ジョブデータ編集
					if (!IsAborted() && !IsCanceled())
					{
						if (param.JobDataEdit == true)
						{
                            // A reference taken before the dialog. UpdateDictationInfo later
                            // compares the reloaded data against it.
                            DictationReference expectedDictation = new DictationReference(copiedItem);
							//ジョブデータの編集のダイアログでユーザーのキャンセルが検出された場合は取り消し
							JobDataEdit(copiedItem, CommonGUILib.EditJobDataCommonDialog.StyleType.ImportedJobDataEdit, string.Empty, auto.EncryptPassword, true);

							//編集した内容を反映させるため、もう一度読み込んで有効にする
                            DictationXML pash = new DictationXML(copiedItem.FilePath, copiedItem.ObjectKind);
							pash.Lock();
							try
							{
							// Reloads the management file so that the edits made in the dialog are
							// taken into the item.
							pash.LoadFromManageFile();
							bool labelMatched = false;
							bool readOnlyMofified = false;
							DssHeaderResult res = DssHeaderResult.Success;
							FileOperation.Instance.Processor.UpdateDictationInfo(copiedItem, expectedDictation, pash, out labelMatched, out readOnlyMofified, true, out res);
							}
							finally
							{
							pash.Unlock();
							}

                            // copiedItem is passed by ref, so the backup, folder add and auto-send
                            // below use the renamed item.
                            CustomRenameItem(ref copiedItem, workItem, param.AutoRename, param.RenameFormat, param.RenameFormatSeparator);
						}
					}

					// The backup runs after job-data editing and renaming, so it holds the edited
					// item. It counts as one step.
					if (!IsAborted() && !IsCanceled())
					{
						if (destinationFolderReference.AutoBackup != null &&
							destinationFolderReference.AutoBackup.Enabled == true)
						{
							FileOperationUtilities.BackupItem(destFolder, copiedItem, null, false, null, new FileCopyAutoConvert.ProgressCallback(FileCopyProgress));

                            Interlocked.Increment(ref processCurrent);
						}
					}

					// The folder list is updated under workItemSync, and this step runs even after
					// a cancel or abort. An item reported through deletedItem is removed before
					// the copy is added.
					lock (destFolder.workItemSync)
					{
						if (deletedItem != null)
						{
							destFolder.DeleteItem(deletedItem, Folder.EventType.Innner);
						}

						destFolder.AddItem(copiedItem, Folder.EventType.Innner);
					}


					if (!IsAborted() && !IsCanceled())
					{
                        WorkItemProperties outputItem = copiedItem;

						// Conversion is the last step. The converted item replaces the copy as the
						// auto-send target when one is produced.
						if (destinationFolderReference.AutoConversion != null &&
							destinationFolderReference.AutoConversion.Enabled &&
							destinationFolderReference.AutoConversion.Format != AudioFormat.None)
						{
							WorkItemProperties convertItem = null;

							ConvertItem(out convertItem, destFolder, copiedItem,
                                auto.EncryptPassword,
                                param.AutoRename,
								destinationFolderReference.AutoConversion.OriginalDeletion,
								new FileCopyAutoConvert.ProgressCallback(FileCopyProgress), false);

                            Interlocked.Increment(ref processCurrent);

							outputItem = convertItem != null ? convertItem : copiedItem;
						}

						//自動送信対象の更新
						bool isList = false;
						// Outputs are grouped by destination path. The first entry with a matching
						// path gets the file, and otherwise a new entry is added.
						foreach (AutoSendParam temp in autoSendList)
						{
							if (temp.Folder.TargetPath.PathIs == destinationFolderReference.TargetPath.PathIs)
							{
								temp.FileList.Add(outputItem.FilePath);
								isList = true;
								break;
							}
						}
						if (!isList)
						{
							AutoSendParam keyfolder = new AutoSendParam();
							keyfolder.Folder = destinationFolderReference;
							keyfolder.FileList.Add(outputItem.FilePath);
							autoSendList.Add(keyfolder);
						}
					}
				}
			}
			catch (Exception e)
			{
                Logging.Error(className, "ImportDictation", string.Empty, e);
			}

            // Pairs with the SuspendWatch before Execute. The early returns above come before that
            // call.
            destFolder.ResumeWatch();

            // Logs the result code, after any caught exception has already been logged.
            Logging.FailedError(result, className, "ImportDictation", result.ToString());
			return result;
		}

		/// <summary>
		/// Copy-progress callback from FileCopyAutoConvert, ConvertItem and BackupItem. It returns
		/// true once the command is aborted or cancelled, and false otherwise.
		/// </summary>
		internal bool FileCopyProgress(int progress)
		{
			long c = Interlocked.Read(ref currentItem);
			long current = Interlocked.Read(ref progresCurrent);
			long max = Interlocked.Read(ref processMax);
			long cPrs = Interlocked.Read(ref processCurrent);
			// Uses integer division. For example, with 2 files done, processMax 3, processCurrent
			// 1 and progress 60, next is 200 + 33 + 20 = 253.
			long next = (c * 100) + ((100 * cPrs) / max) + (progress / max);
			// The display is notified only when the value changes.
			if (current != next)
			{
				Interlocked.Exchange(ref progresCurrent, next);
				UpdateProgressNotify();
			}
			if (IsAborted() || IsCanceled())
			{
				return true;
			}
			return false;
		}

		#endregion
	}//class ImportDictationCommand
}
