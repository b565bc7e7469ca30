/*
 * Copies dictation files from a recording device's folders, reached directly or through a remote
 * VPN session, into PC destination folders as a background command that ThreadFunc drives from
 * start to end. ThreadFunc first builds one item list per source folder, either from the
 * parameters or through SelectDictation for automatic download, and filters each list with
 * RemoveNoNeedFileFromList. DownloadDictationItemArray and its helper then stage each file in a
 * temp folder, build its properties and XML, optionally encrypt, convert or back it up, and move
 * it into the destination. The instance lists collect new items, auto-send groups, originals to
 * delete and errors, and the later steps read them. Progress counters are shared with the copy
 * callbacks through Interlocked, and abort or cancel is polled between items.
 */
#region Using Directives

using DSS.CFAWrapperLib;
using DSS.CommonGUILib;
using DSS.DeviceOperation;
using DSS.DictationLib;
using DSS.DictationXMLLib;
using DSS.DssFormat;
using DSS.FileOperationLib.CommandParams;
using DSS.FileOperationLib.Log;
using DSS.FolderLib;
using DSS.GUIResourceLib;
using DSS.PlayerLib;
using DSS.WorkflowLib;
using OptionManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace DSS.FileOperationLib.CommandProc
{
	/// <summary>
	/// Each ThreadFunc run clears and then fills the instance lists below, so their contents
	/// describe only the latest run.
	/// </summary>
	internal sealed class DownloadDictationCommand : CommandBase
	{
		private const string className = nameof(DownloadDictationCommand);

		// 中止/キャンセルのフラグ eEndFlg
		private const uint NOTHING_DONE = 0;
		/// <summary>
		/// ThreadFunc tests ABORT_DONE as a bit mask. A canceled run (2) still reaches auto-send
		/// and the completion notices, while an aborted run (1) skips straight to AfterProcess.
		/// </summary>
		private const uint ABORT_DONE = 1;
		private const uint CANCEL_DONE = 2;

		/// <summary>
		/// These are read and written through Interlocked. While a file is copied, progresMax is
		/// 100 and progresCurrent holds a 0–100 percent from the copy callbacks. During original
		/// deletion both hold item counts instead.
		/// </summary>
		long progresMax = 0;
		long progresCurrent = 0;

		/// <summary>
		/// These hold the last texts and size handed to SetProgress. The reset calls in this class
		/// pass -1 for remainSize when no file is being copied.
		/// </summary>
		string toFolder = string.Empty;
		string fileName = string.Empty;
		long remainSize = -1;

		/// <summary>
		/// Holds one entry per failed item, with its code, the item and a folder name. A non-empty
		/// list at the end makes ThreadFunc report FILE_COPY_ERROR instead of SUCCESS.
		/// </summary>
		List<ERROR_WORKITEM> errorItems = new List<ERROR_WORKITEM>();
		/// <summary>
		/// Holds one entry per destination folder path, with the file paths copied there. The list
		/// goes to FolderAutoSend after the copy loop.
		/// </summary>
		List<AutoSendParam> _autoSendList = new List<AutoSendParam>();
		/// <summary>
		/// Holds the new items created in destination folders. A non-empty list triggers the device
		/// end signal, the completion window and the final move on status change.
		/// </summary>
		List<WorkItemProperties> targetItemArray = new List<WorkItemProperties>();
		/// <summary>
		/// Holds device-side source items queued for deletion. They are deleted only after every
		/// folder finished with no abort or cancel.
		/// </summary>
		List<WorkItemProperties> deleteItemList = new List<WorkItemProperties>();

		/// <summary>
		/// Uses DownloadFromDevice as the command type. The overload below lets a caller pass
		/// AutoDownloadFromDevice, which routes item gathering through SelectDictation.
		/// </summary>
		internal DownloadDictationCommand(DateTime started)
			: base(AsyncCommand.DownloadFromDevice, started, new TimeSpan(0, 0, 0, 1, 0))
		{
			Logging.Debug(className, "Constructor", Logging.Args(started));
		}

		internal DownloadDictationCommand(DateTime started, AsyncCommand command)
			: base(command, started, new TimeSpan(0, 0, 0, 1, 0))
		{
			Logging.Debug(className, "Constructor", Logging.Args(started, command));
		}

		public sealed override void UpdateProgressNotify()
		{
			long percent = 0;

			long max = Interlocked.Read(ref progresMax);
			long current = Interlocked.Read(ref progresCurrent);

			if (max > 0)
			{
				// Turns the ratio into a whole percent. For example, during deletion 3 of 8 items
				// done gives 37.5, which becomes 37. With max at 0 the percent stays 0.
				percent = (long)((double)current / (double)max * 100.0);
			}

			SetProgress((int)percent, toFolder, fileName, remainSize);
		}

		/// <summary>
		/// Sets the display fields and the counter for a new file before its copy starts, so the
		/// bar doesn't show the previous file's percent. progresCurrent is assigned directly here,
		/// not through Interlocked.
		/// </summary>
		private void ReUpdateProgressNotify(string _toFolder, string _fileName, long _remainSize, long _progresCurrent)
		{
			toFolder = _toFolder;
			fileName = _fileName;
			remainSize = _remainSize;
			progresCurrent = _progresCurrent;
			UpdateProgressNotify();

			// 表示を待つため、Sleep入れる
			System.Threading.Thread.Sleep(50);
		}

		/// <summary>
		/// endflg is passed by ref and only ever gains flags, so a stop seen once stays set. An
		/// abort ORs in 1, but a cancel assigns 2 outright. When both hold, the result is 2, not 3,
		/// for example 0 → abort → 1 → cancel → 2.
		/// </summary>
		private uint GetEndFlg(ref uint endflg)
		{
			// endflg の先頭ビットをABORTフラグ、次のビットをCANCELフラグとする。
			if (IsAborted())
			{
				endflg |= 1;
			}
			if (IsCanceled())
			{
				endflg = 2;
			}
			return endflg;
		}

		/// <summary>
		/// The steps run in order: gather items, copy each folder's items, delete the originals,
		/// then auto-send, signal the device, move items and notify. AfterProcess runs on every
		/// exit path, including the parameter check and the error return.
		/// </summary>
		public sealed override void ThreadFunc(	object param )
		{
			if (Thread.CurrentThread.Name == null)
			{
				Thread.CurrentThread.Name = className;
			}

			Logging.Info(className, nameof(ThreadFunc), Logging.Args(param));

			FileOperationTrashCleaner.CleanRecordedTrashFiles();

			DownloadDictationParam downloadParam = param as DownloadDictationParam;
			uint endflg = NOTHING_DONE;

			// With missing parameters the method ends the progress and calls AfterProcess, but
			// never calls NotifyAsyncCommandCompleted.
			if (downloadParam == null ||
				 downloadParam.SourceFolderList == null ||
				 downloadParam.DestFolderList == null)
			{
				Logging.Warn(className, nameof(ThreadFunc), ((ResultCode)ResultCodeInternal.PARAMETER_ERROR).ToString());

				EndProgress();
				AfterProcess(this);

				return;
			}

			// These lists are instance fields, so they are cleared here. Without this, items from
			// an earlier run of the same object would be moved, auto-sent or deleted again.
			errorItems.Clear();
			_autoSendList.Clear();
			targetItemArray.Clear();
			deleteItemList.Clear();

			// Guards EndProgress so that STEP5 and STEP6 together end the progress only once.
			bool progress_finished = false;

			try
			{
				SetProgress(0, string.Empty, string.Empty, -1);

				if (showProgress != null)
				{
					// 整理中はプログレスバーを青色にします
					showProgress.Style = ProgressBarStyle.Marquee;
				}

				Logging.Debug(className, nameof(ThreadFunc), "----- STEP1 ----- (ダウンロード対象を取得)");

				// ダウンロード対象のアイテムを取得する
				ArrayList dictationArray = new ArrayList();
				// Returns the item total across all folders. The total is forced to 0 when
				// preparation was aborted or canceled, so the copy steps are skipped.
				if (GetDownloadDicataionItem(downloadParam, ref dictationArray) == 0)
				{
					Logging.Debug(className, nameof(ThreadFunc), "ダウンロードするアイテムがありません");
				}
				else
				{
					if (showProgress != null)
					{
						// ダウンロード中はプログレスバーを緑色にします
						showProgress.Style = ProgressBarStyle.Blocks;
					}

					// The max is fixed at 100 because every copy callback writes a percent rather
					// than a byte count.
					Interlocked.Exchange(ref progresMax, 100);

					Logging.Debug(className, nameof(ThreadFunc), "----- STEP2 ----- (フォルダごとにファイルをダウンロード)");

					//各フォルダごとに繰り返し
					for (int i = 0; i < downloadParam.SourceFolderList.Count; i++)
					{
						// Checked before each folder, so a stop raised while the previous folder
						// finished skips the rest.
						if (GetEndFlg(ref endflg) != NOTHING_DONE)
						{
							Logging.Warn(className, nameof(ThreadFunc), string.Format("ダウンロードを中止します(A) : {0}", endflg));
							break;
						}

						List<DictationReference> workPropArray = (List<DictationReference>)dictationArray[i];

						// The list is filtered in place. The null checks below cover a null list
						// coming from dictationArray.
						RemoveNoNeedFileFromList(ref workPropArray);

						if (workPropArray == null)
						{
							Logging.Debug(className, nameof(ThreadFunc), string.Format("{0} 対象外のファイルを除いた結果、 ダウンロードアイテムは 0件(null) になりました", downloadParam.SourceFolderList[i].FolderType));
						}
						else
						{
							Logging.Debug(className, nameof(ThreadFunc), string.Format("{0} 対象外のファイルを除いた結果、 ダウンロードアイテムは {1}件 になりました", downloadParam.SourceFolderList[i].FolderType, workPropArray.Count));
						}

						if (workPropArray == null || workPropArray.Count == 0)
						{
							continue;
						}

						// Per-item failures go to errorItems and do not stop the loop. Only a
						// nonzero abort or cancel flag ends the folder loop and skips STEP3.
						endflg = DownloadDictationItemArray(downloadParam, i, workPropArray);
						if (endflg != NOTHING_DONE)
						{
							Logging.Warn(className, nameof(ThreadFunc), string.Format("ダウンロードを中止します(B) : {0}", endflg));
							break;
						}
					}
					if (endflg == NOTHING_DONE)
					{
						// オリジナル削除
						Logging.Debug(className, nameof(ThreadFunc), "----- STEP3 ----- (オリジナルファイルを削除)");

						// Only the folder of the first queued item is tested for access, and that
						// single result decides whether the whole list is deleted.
						if (downloadParam.OriginalDelete && 0 < deleteItemList.Count)
						{
							Logging.Debug(className, nameof(ThreadFunc), "オリジナルファイルを削除する必要があります");

							// ソースフォルダにアクセスできる場合だけ削除
							bool exists = false;
							if (RemoteSession.IsVpnMode)
							{
								exists = ClientDeviceDirectory.Exists(deleteItemList[0].FolderPath);
							}
							else
							{
								exists = Directory.Exists(deleteItemList[0].FolderPath);
							}

							if (exists == true)
							{
								// 確認して削除
								DialogResult dr = DialogResult.Yes;

								// The progress window is ended while the modal question is shown
								// and is restarted afterwards, whatever the answer.
								if (downloadParam.OriginalDeleteConfirm == true)
								{
									EndProgress();
									dr = MessageBoxOfTopMost.ShowMessageBox(Glossary.GetString( 1422 ),
										Glossary.GetString( 1298 ), MessageBoxButtons.YesNo, MessageBoxIcon.Question );
									RestartProgress();
								}

								if (dr == DialogResult.Yes)
								{
									Logging.Debug(className, nameof(ThreadFunc), "オリジナルファイルを削除します");

									EndProgress();

									// A separate DeleteDictation progress window replaces the
									// download one for this loop and is restored afterwards. The
									// counters switch from percent to item counts, so 3 of 4
									// deleted shows 75%.
									ShowProgress savedProgress = showProgress;
									showProgress = new ShowProgress( AsyncCommand.DeleteDictation );

									Interlocked.Exchange(ref progresCurrent, 0);
									Interlocked.Exchange(ref progresMax, deleteItemList.Count);
									SetProgress(0, string.Empty, string.Empty, -1);

									RestartProgress();

									foreach (WorkItemProperties deleteItem in deleteItemList)
									{
										if (IsAborted( ) || IsCanceled( ))
										{
											Logging.Warn( className, nameof(ThreadFunc), "削除処理を中止します" );
											break;
										}

										// toFolder carries the file name here, so the delete
										// window shows the current file.
										toFolder = deleteItem.FileName;
										UpdateProgressNotify();

										try
										{
											Player.CloseDictationWithAllPlayer(deleteItem.FilePath);

											// dssファイルが ReadOnly になっていたら Normal に変更する
											if (RemoteSession.IsVpnMode)
											{
												// File.Delete throws on a read-only file, so the
												// ReadOnly attribute is reset to Normal first. The
												// VPN branch does the same through the client-device
												// API.
												if ((ClientDeviceFile.GetAttributes(deleteItem.FilePath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
												{
													ClientDeviceFile.SetAttributes(deleteItem.FilePath, FileAttributes.Normal);
												}
												ClientDeviceFile.Delete(deleteItem.FilePath);
											}
											else
											{
												if ((File.GetAttributes(deleteItem.FilePath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
												{
													File.SetAttributes(deleteItem.FilePath, FileAttributes.Normal);
												}
												File.Delete(deleteItem.FilePath);
											}

											// After the file is gone, the folder's in-memory item
											// is removed under workItemSync, but only if the
											// folder still lists that path.
											Folder folder = FileOperation.Instance.Processor.GetFolder( deleteItem.FolderPath );

											if (folder == null || folder.WorkItems == null)
											{
												continue;
											}

											Monitor.Enter(folder.workItemSync);

											try
											{
												if (folder.WorkItems.ContainsKey(deleteItem.FilePath))
												{
													folder.DeleteItem(deleteItem, FolderLib.Folder.EventType.Innner);
												}
											}
											finally
											{
												Monitor.Exit(folder.workItemSync);
											}
										}
										catch (Exception ex)
										{
											Logging.Error( className, nameof(ThreadFunc), "削除処理中に失敗", ex );
										}

										Interlocked.Increment(ref progresCurrent);
									}

									EndProgress();
									// The download window gets the last deleted file name as its
									// To text before it is restarted.
									showProgress = savedProgress;
									showProgress.To = toFolder;
									RestartProgress();
								}
							}
							else
							{
								Logging.Debug(className, nameof(ThreadFunc), "オリジナルファイルを削除する必要がありましたが、フォルダにアクセスできません。");
							}
						}
						else
						{
							Logging.Debug(className, nameof(ThreadFunc), "オリジナルファイルを削除する必要はありません");
						}
					}

					Logging.Debug(className, nameof(ThreadFunc), "----- DL処理終了 -----");

					// This re-check also catches an abort or cancel raised during STEP3, so the
					// bit test below sees it.
					if (GetEndFlg(ref endflg) != NOTHING_DONE)
					{
						Logging.Warn(className, nameof(ThreadFunc), string.Format("処理を中止します : {0}", endflg));
					}
				}
			}
			catch (Exception ex)
			{
				Logging.Error(className, nameof(ThreadFunc), string.Empty, ex);
			}

			// Only the abort bit is tested. Example: 2 (cancel) & 1 = 0, so items already copied
			// are still auto-sent, moved and notified, while 1 (abort) skips to AfterProcess with
			// no completion notice.
			if ((endflg & ABORT_DONE) == NOTHING_DONE)
			{
				Logging.Debug(className, nameof(ThreadFunc), "----- STEP4 ----- (自動送信)");
				FileOperation.Instance.Processor.FolderAutoSend(_autoSendList);

				Logging.Debug(className, nameof(ThreadFunc), "----- STEP5 ----- (ダウンロード終了通知)");
				// These steps run only when at least one item was created in a destination folder.
				if (0 < targetItemArray.Count)
				{
					if (progress_finished == false)
					{
						EndProgress();
						progress_finished = true;
					}

					bool bReachDeviceEnd;
					if (RemoteSession.IsVpnMode)
					{
						// VPN mode passes the full source path, which DownloadEndToDevice matches
						// by substring. Local mode passes the first two characters, for example
						// "E:" from "E:\Folder", which it matches exactly.
						bReachDeviceEnd = DownloadEndToDevice(downloadParam.SourceFolderList[0].TargetPath.PathIs);
					}
					else
					{
						bReachDeviceEnd = DownloadEndToDevice(downloadParam.SourceFolderList[0].TargetPath.PathIs.Substring(0, 2));
					}

					// UpdateDisplay runs only when some device matched the drive and received the
					// end signal.
					if (bReachDeviceEnd)
					{
						// プレーヤー表示更新
						UpdateDisplay(downloadParam);
					}

					// ダウンロード完了通知表示
					if (downloadParam.ShowComplete)
					{
						ShowDownloadFinished showFinish = new ShowDownloadFinished();
						showFinish.DeviceDrive = Path2.GetDrivePath(downloadParam.SourceFolderList[0].TargetPath.PathIs);
						showFinish.Show();
					}
				}

				Logging.Debug(className, nameof(ThreadFunc), "----- STEP6 ----- (Finishedフォルダへ移動)");

				// After this filter the list can be empty, in which case the move below is
				// skipped.
				FileOperationUtilities.RemoveInvalidItem(ref targetItemArray);        // Finished フォルダが選択されている場合はファイルがなくなっているはず
				if (progress_finished == false)
				{
					EndProgress();
					progress_finished = true;
				}

				if (targetItemArray.Count != 0)
				{
					FileOperation.Instance.Processor.MoveDictationArrayOnStatusChanged2(
						targetItemArray, bNotify: true
						);
				}

				Logging.Debug(className, nameof(ThreadFunc), "----- STEP7 ----- (変更通知)");
				// 全てのノードファクトリに変更を通知するイベントを発生
				FileOperation.Instance.Processor.NotifyAllWorkItems();

				// With errors, AfterProcess runs before the FILE_COPY_ERROR notice and the method
				// returns early. On success, the SUCCESS notice comes first and AfterProcess
				// follows below.
				if (errorItems != null && 0 < errorItems.Count)
				{
					Logging.Debug(className, nameof(ThreadFunc), "----- AfterProcess(A) -----");
					AfterProcess(this);
					FileOperation.Instance.Processor.NotifyAsyncCommandCompleted
						( CommandType, ResultCodeInternal.FILE_COPY_ERROR, errorItems );
					return;
				}
				else
				{
					FileOperation.Instance.Processor.NotifyAsyncCommandCompleted( CommandType, ResultCode.SUCCESS, errorItems );
				}
			}
			// Reached after a successful notice and also directly after an abort.
			Logging.Debug(className, nameof(ThreadFunc), "----- AfterProcess(B) -----");
			AfterProcess(this);

			Logging.Debug(className, nameof(ThreadFunc), "----- 終了 -----");
		}

		/// <summary>
		/// For each source folder, opens the first file it can and reads its first 4 bytes into a
		/// scratch buffer. It then returns at once, so at most one file is read. Any exception,
		/// such as a FileStream that cannot open, ends the method silently.
		/// </summary>
		private void UpdateDisplay(DownloadDictationParam downloadParam)
		{
			try
			{
				foreach (FolderReference folderRef in downloadParam.SourceFolderList)
				{
					if (RemoteSession.IsVpnMode)
					{
						string[] inputFiles = ClientDeviceDirectory.GetFiles(folderRef.TargetPath.PathIs);
						foreach (string filePath in inputFiles)
						{
							IntPtr hFile;
							if (ClientDeviceFile.OpenFile(filePath, out hFile, FileAcess_VPN.Read))
							{
								Byte[] tmpdata = new Byte[24];
								UInt32 dataSize = 0;
								ClientDeviceFile.ReadFile(hFile, ref tmpdata, 4, out dataSize);
								ClientDeviceFile.CloseFile(hFile);
								return;
							}
						}
					}
					else
					{
						string[] inputFiles = Directory.GetFiles(folderRef.TargetPath.PathIs);
						foreach (string filePath in inputFiles)
						{
							FileStream fs = new FileStream( filePath, FileMode.Open, FileAccess.Read , FileShare.ReadWrite );
							if (fs != null)
							{
								Byte[] tmpdata = new Byte[24];
								fs.Read( tmpdata, 0, 4 );
								fs.Close( );
								fs.Dispose( );
								return;
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Fills dictationInFolderList with one list per source folder and returns the total item
		/// count. An explicit DictationList becomes the only entry. Example: two folders with 3
		/// items each, the second destination disabled, gives [3 items, empty] and a total of 3.
		/// </summary>
		private int GetDownloadDicataionItem( DownloadDictationParam downloadParam, ref ArrayList dictationInFolderList )
		{
			int total = 0;

			if (downloadParam.DictationList == null)
			{
				if (CommandType == AsyncCommand.AutoDownloadFromDevice)
				{
					Logging.Debug(className, nameof(GetDownloadDicataionItem), "----- 自動ダウンロードの対象アイテムを取得します -----");

					// The out parameter replaces the list passed in, and SelectDictation also
					// fills deleteItemList with same-file items.
					total = SelectDictation(downloadParam, out dictationInFolderList);

					Logging.Debug(className, nameof(GetDownloadDicataionItem), string.Format("自動ダウンロードの対象アイテムを取得しました({0}件)。", total));
				}
				else
				{
					Logging.Debug(className, nameof(GetDownloadDicataionItem), "----- 通常ダウンロードの対象アイテムを取得します -----");

					for (int i = 0; i < downloadParam.SourceFolderList.Count; i++)
					{
						// ダウンロード対象のEnabledを確認する
						Logging.Debug(className, nameof(GetDownloadDicataionItem), "----- 出力先フォルダのEnabledを確認 -----");

						bool specified_output = false;
						bool normal_output = false;

						if (downloadParam.SpecificFolder == null)
						{
							Logging.Debug(className, nameof(GetDownloadDicataionItem), "通常の出力先が有効か判定します");

							// DestFolderList may be shorter than SourceFolderList. A missing entry
							// counts as a disabled destination.
							if (i < downloadParam.DestFolderList.Count &&
								downloadParam.DestFolderList[i].Enabled != null && downloadParam.DestFolderList[i].Enabled.Enabled == true)
							{
								normal_output = true;
							}

							Logging.Debug(className, nameof(GetDownloadDicataionItem), string.Format("通常のDL先( {0} ) は {1}", i < downloadParam.DestFolderList.Count ? (object)downloadParam.DestFolderList[i].FolderType : string.Empty, normal_output));
						}
						else
						{
							Logging.Debug(className, nameof(GetDownloadDicataionItem), "AdvancedDownloadの指定先が有効か判定します");

							if (downloadParam.SpecificFolder.Enabled != null && downloadParam.SpecificFolder.Enabled.Enabled == true)
							{
								specified_output = true;
							}

							Logging.Debug(className, nameof(GetDownloadDicataionItem), string.Format("AdvancedDownloadの指定先( {0} ) は {1} です", downloadParam.SpecificFolder.FolderType, specified_output));
						}

						// ダウンロード対象のアイテムを取得する
						Logging.Debug(className, nameof(GetDownloadDicataionItem), "----- ダウンロード対象のアイテムを取得します -----");

						List<DictationReference> dictationReferenceArr = null;
						if (specified_output == true || normal_output == true)
						{
							// A null result becomes an empty list, so the list always has an entry
							// for this folder.
							FileOperationProcessor.GetDeviceFolderItemsList(downloadParam.SourceFolderList[i], out dictationReferenceArr, false);
							if (dictationReferenceArr == null)
							{
								dictationReferenceArr = new List<DictationReference>();
							}

							dictationInFolderList.Add( dictationReferenceArr );

							total += dictationReferenceArr.Count;

							Logging.Debug(className, nameof(GetDownloadDicataionItem), string.Format("デバイスフォルダ( {0} ) から {1}件 のDictationを取得しました", downloadParam.SourceFolderList[i].FolderType, dictationReferenceArr.Count));
						}
						else
						{
							// An empty placeholder keeps list positions aligned with
							// SourceFolderList when a destination is disabled.
							dictationInFolderList.Add( new List<DictationReference>( ) );

							Logging.Debug(className, nameof(GetDownloadDicataionItem), string.Format("デバイスフォルダ( {0} ) からは ダウンロードアイテムを取得しません", downloadParam.SourceFolderList[i].FolderType));
						}

						// IsPrepareCancel also resets the bar to 0 on each call.
						if (IsPrepareCancel())
						{
							Logging.Warn(className, nameof(GetDownloadDicataionItem), "ダウンロード準備処理がキャンセルされました。");
							break;
						}
					}
				}
			}
			else
			{
				// The caller's whole list is treated as the items of the first source folder.
				dictationInFolderList.Add(downloadParam.DictationList);
				total = downloadParam.DictationList.Count;

				Logging.Debug(className, nameof(GetDownloadDicataionItem), string.Format("downloadParam.DictationList({0}件)をダウンロードアイテムとします。", total));
			}

			// This final check zeroes the total even when lists were built, which makes ThreadFunc
			// skip the copy.
			if (IsPrepareCancel())
			{
				total = 0;
				Logging.Debug(className, nameof(GetDownloadDicataionItem), "ダウンロード準備処理がキャンセルされました。ダウンロードアイテムを0件とします。");
			}

			return total;
		}

		// dictationArray配下のアイテムをダウンロードする
		private uint DownloadDictationItemArray(DownloadDictationParam downloadParam, int folderIndex, List<DictationReference> dictationList)
		{
			// Holds the destination and backup folders chosen for the latest item. An item whose
			// folder lookup yields null keeps using them.
			FolderReference destFolderRef = null;
			Folder destFolder = null;
			FolderReference backupFolderRef = null;
			Folder backupFolder = null;

			uint endflg = NOTHING_DONE;

			// A failure to create the temp folder is only logged. Each later copy into it then
			// fails and is reported per item.
			string tempDir = Path2.Combine(Path.GetTempPath(), @"Minoza\Download");
			try { Directory.CreateDirectory(tempDir); }
			catch (Exception ex) { Logging.Error(className, nameof(DownloadDictationItemArray), string.Empty, ex); }

			// The backup folder reference is looked up once per call. It is used only for
			// destinations whose AutoBackup is enabled.
			FileOperation.Instance.GetFolder(out backupFolderRef, FolderType.Backup);

			// Carries the previous item's result. After a SOURCE_NOT_FOUND, the next items whose
			// device folder no longer exists are recorded as errors without a copy attempt.
			ResultCode procResult = ResultCode.SUCCESS;

			foreach (DictationReference dictation in dictationList)
			{
				// The flag is checked before every item, so an abort or cancel stops the folder
				// after the item in progress.
				if (GetEndFlg(ref endflg) != NOTHING_DONE)
				{
					break;
				}

				DictationReference destDictation = new DictationReference((WorkItemProperties)dictation);

				if (downloadParam.JobDataEdit == true)
				{
					JobDataEdit( destDictation, EditJobDataCommonDialog.StyleType.DeviceDownload, Path2.GetDrivePath(destDictation.FilePath ), "", false );
				}

				// 出力先フォルダを指定する (ドキュメント or バックアップ)
				Monitor.Enter(FileOperation.Instance.Processor.PCFolderRootSync);

				try
				{
					if ( ( procResult == ResultCode.SOURCE_NOT_FOUND
							&& !( RemoteSession.IsVpnMode ? ClientDeviceDirectory.Exists( dictation.FolderPath )
							                              : Directory.Exists( dictation.FolderPath ) ) ) )
					{
						if (errorItems == null)
						{
							errorItems = new List<ERROR_WORKITEM>();
						}
						ERROR_WORKITEM workItem;
						workItem.code = procResult;
						workItem.item = destDictation;
						workItem.strFolderName = Glossary.GetString( 2394 );
						errorItems.Add(workItem);

						continue;
					}

					Folder foundFolder = null;
					FolderReference foundFolderRef = null;
					// The returned code is ignored, and a null folder means the previous item's
					// destination stays in use. For the first item that destination is null, and
					// the item is recorded as DEST_NOT_FOUND.
					GetDestFolder(downloadParam, folderIndex, destDictation.AuthorID, out foundFolder, out foundFolderRef);

					if (foundFolder != null)
					{
						// 以前のフォルダのウォッチングをOnにする
						if (destFolder != null)
						{
							destFolder.ResumeWatch();
						}
						if (backupFolder != null)
						{
							backupFolder.ResumeWatch();
						}

						destFolder = foundFolder;
						destFolderRef = foundFolderRef;

						destFolder.SuspendWatch();

						backupFolder = null;
						// The backup folder is reset on every switch and set only when the new
						// destination has AutoBackup enabled.
						if (backupFolderRef != null && destFolderRef.AutoBackup != null && destFolderRef.AutoBackup.Enabled == true)
						{
							backupFolder = FileOperation.Instance.Processor.GetFolderFromPath(backupFolderRef.IDString);
							backupFolder.SuspendWatch();
						}
					}

					// A continue inside try still runs the finally block, so the root lock is
					// released for skipped items.
					if (destFolder == null || destFolder.WorkItems == null)
					{
						Logging.Error(className, nameof(ThreadFunc), "Get dest folder:");
						if (errorItems == null)
						{
							errorItems = new List<ERROR_WORKITEM>();
						}
						ERROR_WORKITEM workItem;
						workItem.code = ResultCode.DEST_NOT_FOUND;
						workItem.item = destDictation;
						workItem.strFolderName = destFolderRef != null ? destFolderRef.TargetName.NameIs : "";
						errorItems.Add(workItem);

						continue;
					}

					if (CheckFolderAccess(destFolder.TargetPath) == false)
					{
						if (errorItems == null)
						{
							errorItems = new List<ERROR_WORKITEM>();
						}
						ERROR_WORKITEM workItem;
						workItem.code = ResultCode.DEST_NOT_FOUND;
						workItem.item = destDictation;
						workItem.strFolderName = destFolderRef != null ? destFolderRef.TargetName.NameIs : "";
						errorItems.Add(workItem);

						continue;
					}

					if (dictation != null)
					{
						procResult = DownloadDictationItemArrayHelper(destFolderRef, destFolder, backupFolderRef, backupFolder, downloadParam, destDictation);
					}

					// The watches are resumed after each copied item. The next item suspends them
					// again only when its own lookup finds a folder.
					if (destFolder != null)
					{
						destFolder.ResumeWatch();
					}
					if (backupFolder != null)
					{
						backupFolder.ResumeWatch();
					}
				}
				finally
				{
					Monitor.Exit(FileOperation.Instance.Processor.PCFolderRootSync);
				}
			}

			return endflg;
		}

		/// <summary>
		/// Returns true when the copy should go ahead. For a same-file case it sets sameFile and
		/// returns illegalFile as the answer. When the target exists and the user picks Cancel, it
		/// returns false with sameFile false, so the helper records neither an error nor a
		/// deletion.
		/// </summary>
		private bool IsProcess(ref string destPath, out bool sameFile, WorkItemProperties workItem, DownloadDictationParam downloadParam, FileCopyAutoConvert autoCopy)
		{
			sameFile = false;

			bool illegalFile = false;

			// コピー元とコピー先が違って、名前が衝突する場合は後続の作業をスキップする
			if (IsSameFile(workItem, destPath, out illegalFile) == true)
			{
				sameFile = true;
				return illegalFile;
			}

			// 改名されているかもしれないので、改めてコピー先を取得する
			autoCopy.CheckEncryptPassword();
			// destPath is read again after the password check, because OutputPath is re-read
			// whenever options on autoCopy change.
			destPath = autoCopy.OutputPath;

			if (File.Exists(destPath))
			{
				// With AutoRename on, no prompt is shown. Otherwise the rename, overwrite or
				// cancel choice decides autoCopy.AutoRename.
				if (downloadParam.AutoRename == true)
				{
					autoCopy.AutoRename = true;
				}
				else
				{
					PromptFileRenameOverwite promptPtoF = new PromptFileRenameOverwite(Path.GetFileName(destPath));
					ProgressWindow.ShowForm(promptPtoF);

					if (promptPtoF.SelectedAction == PromptFileRenameOverwite.SelectAction.Rename)
					{
						autoCopy.AutoRename = true;
					}
					else if (promptPtoF.SelectedAction == PromptFileRenameOverwite.SelectAction.Overwrite)
					{
						autoCopy.AutoRename = false;
					}
					else
					{
						// Cancel
						return false;
					}
				}

				// 改名されているかもしれない
				destPath = autoCopy.OutputPath;
			}

			return true;
		}

		// メインコピーだけじゃない処理
		private ResultCode DownloadDictationItemArrayHelper(
			FolderReference destFolderRef,
			Folder destFolder,
			FolderReference backupFolderRef,
			Folder backupFolder,
			DownloadDictationParam downloadParam,
			DictationReference dictation)
		{
			/* ------------------------------------------
			 * プログレス表示のための情報を更新
			 * ------------------------------------------ */
			WorkItemProperties srcProperty = dictation;
			// The display is reset for this file before the copy: destination name, file name,
			// full size as remaining, and 0%.
			ReUpdateProgressNotify(destFolderRef.TargetName.NameIs, srcProperty.FileName, srcProperty.FileSize, 0);

			// autoCopy supplies the output path, encryption password and conversion format that
			// decide the target name and which copy path runs.
			FileCopyAutoConvert autoCopy = new FileCopyAutoConvert(destFolderRef, srcProperty);

			// 暗号化ダイアログが必要になる条件
			autoCopy.displayEncryptDialog += new FileCopyAutoConvert.DisplayEnprypDialogEventHandler(FileCopyAutoConvert_DisplayEncryptDialog);

			// オプションからの情報を取得
			autoCopy.RenameFormat = downloadParam.RenameFormat;
			autoCopy.RenameFormatSeparator = downloadParam.RenameFormatSeparator;
			// AutoRename starts off. IsProcess turns it on only through the option or the user's
			// choice.
			autoCopy.AutoRename = false;

			// コピー先のファイルを決める
			string destPath = autoCopy.OutputPath;
			// altRes stays SUCCESS when the item is skipped, so DownloadDictationItemArray does
			// not treat a skipped item as SOURCE_NOT_FOUND.
			ResultCode altRes = ResultCode.SUCCESS;
			WorkItemProperties newItem = null;
			bool sameFile = false;

			// コピー先がダウンロード元と同じだったりすると処理できないので検証する
			if (IsProcess(ref destPath, out sameFile, srcProperty, downloadParam, autoCopy) == true)
			{
				// The password is read after IsProcess, because the password check runs inside it.
				string encryptPassword = autoCopy.EncryptPassword;

				WorkItemProperties deleteCache = null;

				// 変換も暗号化も圧縮もしない場合はこれ
				if (autoCopy.EncryptPassword == null && autoCopy.ConvertFormat == OptionManagement.AudioFormat.None)
				{
					// The plain path runs when there is neither a password nor a format on
					// autoCopy. Any other case goes through the convert path, which handles
					// encryption and conversion together.
					altRes = DownloadDictationItemWithoutConvert_viaTemporary(destFolderRef, destFolder, destPath, backupFolderRef, backupFolder, autoCopy, srcProperty,
						ref deleteCache, out newItem, downloadParam);
				}
				else
				{
					// 変換か暗号化を行う場合はとても複雑になるが、処理を一本化する
					altRes = DownloadDictationItemWithConvert_viaTemporary(downloadParam, destFolderRef, destFolder, destPath, backupFolderRef, backupFolder, autoCopy, srcProperty,
						ref deleteCache, out newItem, encryptPassword);
				}

				// On success the new item is recorded. A destination item that was overwritten is
				// then removed from the folder's cache under workItemSync.
				if (altRes == ResultCode.SUCCESS)
				{
					targetItemArray.Add(newItem);

					Monitor.Enter(destFolder.workItemSync);
					try
					{
						// オリジナルを削除する
						if (deleteCache != null && destFolder != null)
						{
							destFolder.DeleteItem(deleteCache, FolderLib.Folder.EventType.Innner);
						}
					}
					finally
					{
						Monitor.Exit(destFolder.workItemSync);
					}

					// Items copied after a stop is raised are kept, but they are not queued for
					// auto-send.
					if (IsAborted() == false && IsCanceled() == false)
					{
						// 正常にコピーできたファイルを自動送信用リストに追加
						WorkItemProperties work = newItem;
						bool findList = false;
						// Files are grouped by destination path, so two files copied into the same
						// folder share one AutoSendParam with two paths.
						foreach (AutoSendParam autoSendParam in _autoSendList)
						{
							if (autoSendParam.Folder.TargetPath.PathIs == destFolderRef.TargetPath.PathIs )
							{
								autoSendParam.FileList.Add(work.FilePath);

								findList = true;
								break;
							}
						}

						if (findList == false)
						{
							AutoSendParam autoSendParam = new AutoSendParam();
							autoSendParam.Folder = destFolderRef;
							autoSendParam.FileList.Add(work.FilePath);

							_autoSendList.Add(autoSendParam);
						}
					}

					bool delF = false;
					// The source is queued for deletion when the effect is move or OriginalDelete
					// is set. A locked source stays queued only when DeleteLockedFile is set.
					if (downloadParam.Effect == CopyEffect.EFFECT_MOVE || downloadParam.OriginalDelete)
					{	// Download時のオリジナル削除
						delF = true;
					}

					if (delF && srcProperty.IsLocked && downloadParam.DeleteLockedFile == false)
					{
						delF = false;
						Logging.Info(className, nameof(DownloadDictationItemArrayHelper), "ダウンロード後削除オプションは有効だがロックファイルのため削除対象外:" + srcProperty.FilePath);
					}
					if (delF)
					{
						deleteItemList.Add( srcProperty );
						Logging.Info(className, nameof(DownloadDictationItemArrayHelper), "削除オプション対象ファイル:" + srcProperty.FilePath);
					}
				}
				else if (altRes != ResultCode.FILE_ALREADY_EXIST)
				{
					if (errorItems == null)
					{
						errorItems = new List<ERROR_WORKITEM>();
					}
					ERROR_WORKITEM workItem;
					workItem.code = altRes;
					workItem.item = srcProperty;
					if (altRes == ResultCode.SOURCE_NOT_FOUND)
					{
						workItem.strFolderName = Glossary.GetString(2394);
					}
					else
					{
						workItem.strFolderName = destFolderRef.TargetName.NameIs;
					}
					errorItems.Add(workItem);
				}

				Logging.FailedError(altRes, className, "ThreadFunc", altRes.ToString());
			}
			else
			{
				// No copy was made, but a source that already matches its destination is still
				// queued for deletion under the same lock rule.
				if (sameFile == true)
				{
					bool delF = false;
					if (downloadParam.Effect == CopyEffect.EFFECT_MOVE || downloadParam.OriginalDelete)
					{   // Download時のオリジナル削除
						delF = true;
					}
					if (delF && srcProperty.IsLocked && downloadParam.DeleteLockedFile == false)
					{
						delF = false;
						Logging.Info(className, nameof(DownloadDictationItemArrayHelper), "(同一ファイル)ダウンロード後削除オプションは有効だがロックファイルのため対象外:" + srcProperty.FilePath);
					}
					if (delF)
					{
						deleteItemList.Add( srcProperty );
						Logging.Info(className, nameof(DownloadDictationItemArrayHelper), "(同一ファイル)削除オプション対象ファイル:" + srcProperty.FilePath);
					}
				}
			}
			return altRes;
		}

		private ResultCode DownloadDictationItemWithoutConvert_viaTemporary(
			FolderReference destFolderRef,
			Folder destFolder,
			string destPath,
			FolderReference backupFolderRef,
			Folder backupFolder,
			FileCopyAutoConvert autoCopy,
			WorkItemProperties workItem,
			ref WorkItemProperties overwriteItem,
			out WorkItemProperties newItem,
			DownloadDictationParam downloadParam)
		{
			// Stages the device file in the temp folder and builds its properties, job number,
			// history and XML there. It then backs the file up and moves it into destFolder. Every
			// result other than SUCCESS is mapped through the trash cleanup at the end.
			newItem = null;

			ResultCode result = ResultCode.GENERAL_ERROR;

			// Download the file to the temporary folder

			// デバイスからの元ファイルパス
			string srcPath = Path2.Combine(workItem.FolderPath, workItem.FileName);

			string sourceFileName = null;
			// Device-side failures are reported as SOURCE_NOT_FOUND, which also triggers the
			// source-folder check for the next items in DownloadDictationItemArray.
			result = DownloadToTemporaryPath(srcPath, destPath, out sourceFileName);
			if (result != ResultCode.SUCCESS)
			{
				if (result == ResultCode.SOURCE_DOWNLOAD_ERROR || result == ResultCode.SOURCE_WRITE_ERROR)
				{
					// DESTINATION_WRITE_ERROR, DEST_NOT_FOUNDと区別できるようにする
					result = ResultCode.SOURCE_NOT_FOUND;
				}
				return result;
			}

			// An item already cached at destPath has its files deleted before the move. It is
			// handed back through overwriteItem so the helper can drop it from the folder cache.
			overwriteItem = FileOperationProcessor.GetWorkItemPropertiesFromCache(destFolder, destPath);
			if (overwriteItem != null)
			{
				FileOperationUtilities.DeleteItemFileSet(overwriteItem);
			}

			FileOperationProcessor.MakeNewDictationProperty(new FileInfo(sourceFileName),
				out newItem, 
				rwFolderXml:false, 
				outputManageFile:true, 
				isHeaderError:false,
				licenseIDCheck: DSSLicenseIDCheck.None);

			// Gives the new item a fresh job number before the job history entry and the XML are
			// written.
			FileOperationUtilities.SetNewJobNumber(newItem, true, true);

			FileOperation.Instance.Processor.OperationLog.ItemDownloaded(workItem, destFolder);
			AddJobHistory_Downloaded(newItem, srcPath);

			// モデルIDが取得できない場合があるため、作成日時を設定する
			if (workItem.FileFormat != DssFileFormat.DS2 && workItem.FileFormat != DssFileFormat.DSS_PRO && workItem.FileFormat != DssFileFormat.DSS)
			{
				// These formats keep the dates found in the file header. For any other format, the
				// device item's created and completed dates are copied.
				newItem.CreatedDate = workItem.CreatedDate;
				newItem.CompletedDate = workItem.CompletedDate;
			}

			// This XML is written beside the temp file. The path built below from newItem.FilePath
			// names that same temp XML, which is deleted at the end on every outcome.
			DictationXML dictationXML = new DictationXML(newItem.FilePath, newItem.ObjectKind);
			dictationXML.SaveAllLocked(newItem);

			// 作成者等の情報をコピー
			if (downloadParam.JobDataEdit == true)
			{
				CopyJobData( newItem, workItem, EditJobDataCommonDialog.StyleType.DeviceDownload, Path2.GetDrivePath(workItem.FilePath ) );
			}

			// Custom Rename
			CustomRenameItem(ref newItem, workItem,
				downloadParam.AutoRename, downloadParam.RenameFormat, downloadParam.RenameFormatSeparator);

			// バックアップ
			string destFile = Path2.Combine(Path.GetDirectoryName(destPath), newItem.FileName);
			string destXMLFile = newItem.FilePath + ".xml";
			if (backupFolder != null)
			{
				// The backup uses a copy of the item whose FolderPath points at the destination
				// directory, and it is made before the move.
				WorkItemProperties backupItem = new WorkItemProperties(newItem);
				backupItem.FolderPath = Path.GetDirectoryName(destPath);

				FileOperationUtilities.BackupItem(destFolder, newItem, backupItem, false, null, FileCopyProgress);
			}
			// バックアップ

			FileAccessAuthority newFile = FileAccessAuthority.GetAuthority(destFile);

			// 変換後ファイルを移動
			result = FileOperationUtilities.MoveFile(new FileInfo(newItem.FilePath), destFile);
			// A CloseFile failure on the access authority turns even a successful move into
			// FILE_COPY_ERROR.
			if (result == ResultCode.SUCCESS)
			{
				newItem.FolderPath = Path.GetDirectoryName(destPath);

				if (Folder.IsNetworkFolder(newItem.FolderPath))
				{
					newItem.Location = LocationStatus.OnNetwork;
				}

				DictationXML dictationXML2 = new DictationXML(destFile, newItem.ObjectKind);
				// If the XML cannot be saved at the destination, the item is not added to
				// destFolder and the result becomes FILE_COPY_ERROR.
				bool ret = dictationXML2.SaveAllLocked(newItem);

				if (ret == true)
				{
					FileOperation.Instance.Processor.CopyVoiceFolderItem(null, newItem, true);

					destFolder.AddItem(newItem, FolderLib.Folder.EventType.Innner);
				}
				else
				{
					result = ResultCode.FILE_COPY_ERROR;
				}
			}
			else
			{
				// After a failed move the temp file is deleted, with ReadOnly cleared first so
				// File.Delete doesn't throw.
				if (File.Exists(newItem.FilePath))
				{
					FileInfo fi = new FileInfo(newItem.FilePath);
					if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
					{
						fi.Attributes = FileAttributes.Normal;
					}
					File.Delete(newItem.FilePath);
				}
			}

			if (newFile.CloseFile() == false)
			{
				result = ResultCode.FILE_COPY_ERROR;
			}
			newFile.Dispose();

			// On failure only the destination folder and file name are recorded for cleanup.
			// Example: a failed XML save gives FILE_COPY_ERROR, and a successful cleanup then
			// reports DEST_NOT_FOUND. A failed cleanup reports FILESYSTEM whatever the cause.
			if (result != ResultCode.SUCCESS)
			{
				// ゴミ箱の対象はファイル名と生成日時だけにする
				TrashDictationInfo trash = new TrashDictationInfo();
				trash.RecordDate = DateTime.Now;
				trash.FolderPath = Path.GetDirectoryName(destFile);
				trash.DictationFileName = Path.GetFileName(destFile);
				if (FileOperationTrashCleaner.CleanTrash(trash) == true)
				{
					if (result == ResultCode.FILE_COPY_ERROR)
					{
						result = ResultCode.DEST_NOT_FOUND;
					}
				}
				else
				{
					result = ResultCode.FILESYSTEM;
				}
			}

			if (File.Exists( destXMLFile ))
			{
				File.Delete(destXMLFile );
			}

			return result;
		}

		private ResultCode DownloadDictationItemWithConvert_viaTemporary(
			DownloadDictationParam downloadParam,
			FolderReference destFolderRef,
			Folder destFolder,
			string destPath,
			FolderReference backupFolderRef,
			Folder backupFolder,
			FileCopyAutoConvert autoCopy,
			WorkItemProperties workItem,
			ref WorkItemProperties overwriteItem,
			out WorkItemProperties newItem,
			string strEcryptPassword)
		{
			// Unlike the plain path, the existing destination is handled only just before the
			// move, and encryption and conversion run on the temp copy first. The returned item is
			// the converted one when conversion produced it.
			newItem = null;

			ResultCode result = ResultCode.GENERAL_ERROR;

			// Download the file to the temporary folder

			// デバイスからの元ファイルパス
			string srcPath = Path2.Combine(workItem.FolderPath, workItem.FileName);

			string sourceFileName = null;
			result = DownloadToTemporaryPath(srcPath, destPath, out sourceFileName);
			if (result != ResultCode.SUCCESS)
			{
				if (result == ResultCode.SOURCE_DOWNLOAD_ERROR || result == ResultCode.SOURCE_WRITE_ERROR)
				{
					// DESTINATION_WRITE_ERROR, DEST_NOT_FOUNDと区別できるようにする
					result = ResultCode.SOURCE_NOT_FOUND;
				}
				return result;
			}

			// Here the download is logged before the properties are built, while the plain path
			// builds the properties first.
			FileOperation.Instance.Processor.OperationLog.ItemDownloaded(workItem, destFolder);

			FileOperationProcessor.MakeNewDictationProperty(new FileInfo(sourceFileName), out newItem, 
				rwFolderXml:false,
				outputManageFile: true, 
				isHeaderError:false,
				licenseIDCheck: DSSLicenseIDCheck.None);

			FileOperationUtilities.SetNewJobNumber(newItem, true, true);

			AddJobHistory_Downloaded(newItem, srcPath);

			// モデルIDが取得できない場合があるため、作成日時を設定する
			if (workItem.FileFormat != DssFileFormat.DS2 && workItem.FileFormat != DssFileFormat.DSS_PRO && 
				workItem.FileFormat != DssFileFormat.DSS)
			{
				newItem.CreatedDate = workItem.CreatedDate;
				newItem.CompletedDate = workItem.CompletedDate;
			}

			DictationXML dictationXML = new DictationXML(newItem.FilePath, newItem.ObjectKind);
			dictationXML.SaveAllLocked(newItem);

			// 作成者等の情報をコピー
			if (downloadParam.JobDataEdit == true)
			{
				CopyJobData( newItem, workItem, EditJobDataCommonDialog.StyleType.DeviceDownload, Path2.GetDrivePath( workItem.FilePath ) );
			}

			// CustomRename
			CustomRenameItem(ref newItem, workItem,
				downloadParam.AutoRename, downloadParam.RenameFormat, downloadParam.RenameFormatSeparator);

			// 暗号化
			if ( !string.IsNullOrEmpty( strEcryptPassword ) )
			{
				// Keeps the pre-encryption temp path, because Execute replaces newItem with the
				// encrypted result.
				WorkItemProperties sourceCache = new WorkItemProperties( newItem );
				string encPath = Path2.Combine( GetDownloadTempPath( ), "Enc" );
				// Encryption writes into an Enc subfolder of the temp folder, using the
				// destination's encryption format.
				FolderReference encFolderRef = new FolderReference( encPath, FolderType.Unknown );
				encFolderRef.EncryptionFormat	= destFolderRef.EncryptionFormat;

				autoCopy = new FileCopyAutoConvert(encFolderRef, newItem);
				autoCopy.UpdateProgress = new FileCopyAutoConvert.ProgressCallback(FileCopyProgress);
				autoCopy.AutoRename = downloadParam.AutoRename;
				autoCopy.EncryptPassword = strEcryptPassword;
				// Conversion is switched off for this pass, so Execute only encrypts. Any
				// conversion happens later through ConvertItem.
				autoCopy.ConvertFormat = OptionManagement.AudioFormat.None;
				autoCopy.NewName = Path.GetFileName( newItem.FilePath );
				result = autoCopy.Execute( backupFolder != null, out newItem, out overwriteItem );
				// On failure the unencrypted temp file and its XML are removed and the Execute
				// result is returned as is.
				if (result != ResultCode.SUCCESS)
				{
					if (File.Exists(sourceCache.FilePath))
					{
						FileInfo fi = new FileInfo(sourceCache.FilePath);
						if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
						{
							fi.Attributes = FileAttributes.Normal;
						}
						File.Delete(sourceCache.FilePath);
					}
					if (File.Exists(sourceCache.FilePath + ".xml"))
					{
						File.Delete(sourceCache.FilePath + ".xml");
					}

					return result;
				}

				// 暗号化が行われた
				if (newItem.IsEncrypted == true &&
					autoCopy.IsEncrypted(out FileCopyAutoConvert.EncryptType encType, out string encodedFile) == true)
				{
					// Encryption is logged only when the new item is marked encrypted and autoCopy
					// confirms it. A manual encryption is also logged with its encoded file.
					WorkItemProperties encItem = new WorkItemProperties(DictationXMLLib.WorkItemKind.Dictation);
					encItem.FileName = autoCopy.EncryptedFileName;
					FileOperation.Instance.Processor.OperationLog.ItemEncrypted(encItem);

					if (encType == FileCopyAutoConvert.EncryptType.Manual)
					{
						FileOperation.Instance.Processor.OperationLog.ManualEncrypted(newItem.FileName, encodedFile);
					}
				}

				// A rename is logged when the names differ ignoring case, so "A.ds2" against
				// "a.DS2" logs nothing.
				if (Path.GetFileName(autoCopy.NewName).ToLower() != Path.GetFileName(newItem.FileName).ToLower())
				{
					WorkItemProperties renItem = new WorkItemProperties(DictationXMLLib.WorkItemKind.Dictation);
					renItem.FileName = autoCopy.NewName;
					FileOperation.Instance.Processor.OperationLog.ItemRenamed(renItem, newItem.FileName);
				}

				// Once the encrypted copy exists, the unencrypted temp file is deleted.
				if (File.Exists(sourceCache.FilePath))
				{
					FileInfo fi = new FileInfo(sourceCache.FilePath);
					if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
					{
						fi.Attributes = FileAttributes.Normal;
					}
					File.Delete(sourceCache.FilePath);
				}
			}

			// newItem.FileName may now be the encrypted name, so destFile can differ from
			// destPath.
			string destFile = Path2.Combine(Path.GetDirectoryName(destPath), newItem.FileName);
			string destXMLFile = newItem.FilePath + ".xml";

			// 変換
			WorkItemProperties convertItem = null;

			bool bUseConvertedFile = false;
			if (destFolderRef.AutoConversion != null && destFolderRef.AutoConversion.Enabled == true &&
				destFolderRef.AutoConversion.Format != OptionManagement.AudioFormat.None)
			{
				// A conversion failure other than FILE_COPY_ERROR keeps its code. Any failure
				// blocks the move below, and the temp file is then deleted.
				result = ConvertItem( out convertItem, destFolder, newItem, strEcryptPassword, downloadParam.AutoRename, false, FileCopyProgress, true );
				if (result == ResultCode.SUCCESS)
				{
					bUseConvertedFile = true;
				}
				else if (result == ResultCode.FILE_COPY_ERROR)
				{
					result = ResultCode.DEST_NOT_FOUND;
				}
			}

			// バックアップ
			if (backupFolder != null)
			{
				// The backup is made from the unconverted item before the move, just as in the
				// plain path.
				WorkItemProperties backupItem = new WorkItemProperties(newItem);
				backupItem.FolderPath = Path.GetDirectoryName(destPath);

				FileOperationUtilities.BackupItem(destFolder, newItem, backupItem, false, null, FileCopyProgress);
			}
			// バックアップ

			bool deleteTempFile = true;
			// An existing destination item that the user chose to overwrite (same name as destPath)
			// is removed before the move; a destination file that still exists is reported as
			// already existing.
			if ( ( !bUseConvertedFile || !destFolderRef.AutoConversion.OriginalDeletion ) &&
				 result == ResultCode.SUCCESS && File.Exists(destFile))
			{
				WorkItemProperties existingItem = FileOperationProcessor.GetWorkItemPropertiesFromCache(destFolder, destFile);
				// The existing item is overwritten only when destFile equals destPath ignoring
				// case. If destFile names some other existing file, the result becomes
				// FILE_ALREADY_EXIST, which the helper does not record as an error.
				if (existingItem != null && destFile.ToUpper() == destPath.ToUpper())
				{
					FileOperationUtilities.DeleteItemFileSet(existingItem);
					overwriteItem = existingItem;
				}
				if (File.Exists(destFile))
				{
					result = ResultCode.FILE_ALREADY_EXIST;
				}
			}
			// The move is skipped when a successful conversion had OriginalDeletion set. The
			// unconverted temp file is then deleted below and the converted item is returned.
			if ( ( !bUseConvertedFile || !destFolderRef.AutoConversion.OriginalDeletion ) &&
				 result == ResultCode.SUCCESS && !File.Exists(destFile))
			{
				FileAccessAuthority newFile = FileAccessAuthority.GetAuthority(destFile);

				result = FileOperationUtilities.MoveFile(new FileInfo(newItem.FilePath), destFile);
				if (result == ResultCode.SUCCESS)
				{
					newItem.FolderPath = Path.GetDirectoryName(destPath);

					if (Folder.IsNetworkFolder(newItem.FolderPath))
					{
						newItem.Location = LocationStatus.OnNetwork;
					}

					DictationXML dictationXML2 = new DictationXML(destFile, newItem.ObjectKind);
					bool ret = dictationXML2.SaveAllLocked(newItem);

					if (ret == true)
					{
						FileOperation.Instance.Processor.CopyVoiceFolderItem(null, newItem, true);

						destFolder.AddItem(newItem, FolderLib.Folder.EventType.Innner);
						// deleteTempFile is cleared only when the move and the destination XML
						// both succeeded, since the temp path no longer holds the file.
						deleteTempFile = false;
					}
					else
					{
						result = ResultCode.FILE_COPY_ERROR;
					}
				}

				if (newFile.CloseFile() == false)
				{
					result = ResultCode.FILE_COPY_ERROR;
				}
				newFile.Dispose();

				// Failures are mapped through the same trash cleanup as in the plain path:
				// FILE_COPY_ERROR becomes DEST_NOT_FOUND, and a failed cleanup becomes FILESYSTEM.
				if (result != ResultCode.SUCCESS)
				{
					// ゴミ箱の対象はファイル名と生成日時だけにする
					TrashDictationInfo trash = new TrashDictationInfo();
					trash.RecordDate = DateTime.Now;
					trash.FolderPath = Path.GetDirectoryName(destFile);
					trash.DictationFileName = Path.GetFileName(destFile);
					if (FileOperationTrashCleaner.CleanTrash(trash) == true)
					{
						if (result == ResultCode.FILE_COPY_ERROR)
						{
							result = ResultCode.DEST_NOT_FOUND;
						}
					}
					else
					{
						result = ResultCode.FILESYSTEM;
					}
				}
			}

			if (deleteTempFile && File.Exists(newItem.FilePath))
			{
				FileInfo fi = new FileInfo(newItem.FilePath);
				if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					fi.Attributes = FileAttributes.Normal;
				}
				File.Delete(newItem.FilePath);
			}

			if (File.Exists(destXMLFile))
			{
				File.Delete(destXMLFile);
			}

			// The converted item, when conversion produced one, is what the helper records and
			// auto-sends.
			newItem = convertItem != null ? convertItem : newItem;
			return result;
		}

		/// <summary>
		/// Determine supported device features.
		/// </summary>
		private DownloadSetting GetDownloadSupportInfo(string strPath)
		{
			// A device that cannot be entered, has no system information, or reports None all give
			// Disable. RemoveNoNeedFileFromList treats any value other than Enable as "no extra
			// filter".
			Device device = FileOperation.Instance.Processor.GetDeviceFromDrive(Path2.GetDrivePath(strPath));
			// The using block releases the device section on every return path.
			using (AutoCriticalSection cca = new AutoCriticalSection(device, DeviceObjectKind.Device))
			{
				if (!cca.IsEnable())
				{
					return DownloadSetting.Disable;
				}
				else if (device.storageDev.odiDev == null || device.storageDev.odiDev.systemInfo == null || device.storageDev.odiDev.systemInfo.system3Info == null)
				{
					return DownloadSetting.Disable;
				}

				DictationSetting dictationInfo = null;
				device.storageDev.odiDev.systemInfo.system3Info.GetDictationSetting(ref dictationInfo);
				if (dictationInfo == null || dictationInfo.downloadFileSetting == DownloadSetting.None)
				{
					return DownloadSetting.Disable;
				}
				return dictationInfo.downloadFileSetting;
			}
		}

		// リストからダウンロード対象外のファイルを除く
		private void RemoveNoNeedFileFromList(ref List<DictationReference> dictationList)
		{
			// Filters the list in place. The device setting is read once, from the first item's
			// path, and applied to every item.
			if (dictationList == null || dictationList.Count == 0)
			{
				return;
			}

			bool bIsPreDownload = false;

			if (GetDownloadSupportInfo(Path2.Combine(dictationList[0].FolderPath, dictationList[0].FileName)) == DownloadSetting.Enable)
			{
				bIsPreDownload = true;
			}

			List<DictationReference> RemoveList = new List<DictationReference>();
			if (RemoveList == null)
			{
				return;
			}

			// まず、ダウンロード対象から外すファイルを探す
			bool bRemote = true && RemoteSession.IsVpnMode;

			// Drops items whose header cannot be read. When the device setting is Enable, it also
			// drops items that are not both CF-processed arrivals and unread. For example, an item
			// already marked read is removed.
			foreach (DictationReference dict in dictationList)
			{
				DssHeaderControl headCtrl = DssHeaderControl.GetHeaderControl(dict.FilePath, bRemote);

				// 取得失敗
				if (headCtrl == null || headCtrl.FileFormat == DssFileFormat.NoData)
				{
					RemoveList.Add(dict);
				}
				else if (bIsPreDownload == true)
				{
					if (headCtrl.StatusWord != DssStatusWord.STATUS_ARRIVED_CFPROCESSED || headCtrl.ProcessWord != DssProcessWord.PROCESS_UNREAD)
					{
						RemoveList.Add(dict);
					}
				}
			}

			// リストから削除
			if (RemoveList.Count == 0)
			{
				return;
			}

			// Removal is done in a second pass, because removing from a List inside its own
			// foreach throws InvalidOperationException.
			foreach (DictationReference remove in RemoveList)
			{
				dictationList.Remove(remove);
			}
		}

		// 戻り値＝0x0:成功, 他:失敗
		// パラメータからdestFolderオブジェクトを取り出す
		private ResultCode GetDestFolder(DownloadDictationParam param, int folderIndex, string authorId, out Folder folder, out FolderReference folderRef)
		{
			// Chooses the destination in priority order: SpecificFolder, then the first rule whose
			// author matches ignoring case, then DestFolderList[folderIndex]. Both outputs are
			// cleared unless a folder and its reference were both found.
			folder = null;
			folderRef = null;

			if (param == null)
			{
				Logging.Error(className, nameof(GetDestFolder), ((ResultCode)ResultCodeInternal.PARAMETER_NULL).ToString());
				return ResultCodeInternal.PARAMETER_NULL;
			}

			if (folderIndex < 0)
			{
				Logging.Error(className, nameof(GetDestFolder), ((ResultCode)ResultCodeInternal.PARAMETER_ERROR).ToString());
				return ResultCodeInternal.PARAMETER_ERROR;
			}

			Monitor.Enter( FileOperation.Instance.Processor.PCFolderRootSync );
			try
			{
				if (param.SpecificFolder != null)
				{
					folderRef = param.SpecificFolder;
					folder = FileOperation.Instance.Processor.GetFolderFromPath(folderRef.IDString);
				}
				else
				{
					// ルールが指定されていて、作成者のIDとルールの対象のIDが同じ場合は、ルールのフォルダを使用
					if (param.RuleList != null)
					{
						foreach (OptionManagement.CfgWfRule userRule in param.RuleList)
						{
							if (userRule.strAuthor != null && authorId != null && userRule.strAuthor.ToUpper() == authorId.ToUpper())
							{
								FileOperation.Instance.Processor.GetPCFolderReferenceFromSelectFolder(out folderRef, userRule.strFolder);
								if (folderRef == null)
								{
									// A matching rule whose folder cannot be resolved stops the
									// rule search and falls through to the destination list.
									break;
								}

								folder = FileOperation.Instance.Processor.GetFolderFromPath(folderRef.IDString);
								break;
							}
						}
					}
				}

				// The fallback applies whenever no folder was found and the index lies within
				// DestFolderList.
				if (folder == null && param.DestFolderList.Count > folderIndex)
				{
					if (folder == null || folder.TargetPath.ToUpper() != param.DestFolderList[folderIndex].TargetPath.PathIs.ToUpper())
					{
						folderRef = param.DestFolderList[folderIndex];
						folder = FileOperation.Instance.Processor.GetFolderFromPath(folderRef.IDString);
					}
				}
			}
			finally
			{
				Monitor.Exit( FileOperation.Instance.Processor.PCFolderRootSync );
			}

			if (folder != null && folderRef != null)
			{
				return ResultCode.SUCCESS;
			}

			folder = null;
			folderRef = null;

			return ResultCode.GENERAL_ERROR;
		}

		private bool IsSameFile(WorkItemProperties workItem, string destPath, out bool illegalFile)
		{
			FolderReference destFolderRef = null;

			// The destination Folder is resolved from the path alone. Its reference stays null
			// when no folder matches, and the processor's comparison decides sameness and
			// illegality.
			Folder destFolder = FileOperation.Instance.Processor.GetFolderAutoJudge(null, destPath);
			if (destFolder != null)
			{
				FileOperation.Instance.Processor.GetPCFolderReference(out destFolderRef, destFolder, false);
			}

			return FileOperation.Instance.Processor.IsSameFile(workItem.FilePath, destPath, destFolderRef, out illegalFile);
		}

		/// <summary>
		/// Sends a 100% download signal to the first enterable device whose volume names match the
		/// drive and returns true. Any exception is logged and gives false.
		/// </summary>
		private bool DownloadEndToDevice(string drive)
		{
			try
			{
				DeviceController ctrler = DeviceController.GetInstance();
				Device[] deviceArray;
				if (ctrler != null)
				{
					ctrler.GetDeviceList(out deviceArray);
				}
				else
				{
					deviceArray = new Device[0];
				}

				for (int i = 0; i < deviceArray.Length; i++)
				{
					using (AutoCriticalSection cca = new AutoCriticalSection(deviceArray[i].storageDev))
					{
						if (!cca.IsEnable())
						{
							continue;
						}

						string[] volumeName = null;
						deviceArray[i].storageDev.GetVolumeName(out volumeName);

						if (RemoteSession.IsVpnMode)
						{
							bool find = false;
							// In VPN mode, a device matches when any volume name occurs in the
							// given path, ignoring case.
							for (int j = 0; j < volumeName.GetLength(0); j++)
							{
								find = drive.ToUpper().Contains(volumeName[j].ToUpper());
								if (find == true)
								{
									break;
								}
							}
							if (find == false)
							{
								continue;
							}
						}
						else
						{
							// Array.IndexOf compares exactly, so locally the volume name must
							// equal the upper-cased drive, for example "E:".
							int index = Array.IndexOf(volumeName, drive.ToUpper());
							if (index < 0)
							{
								continue;
							}
						}

						deviceArray[i].storageDev.SetDownloadProgress(100);
						return true;
					}
				}
			}
			catch (Exception ex)
			{
				Logging.Error(className, nameof(DownloadEndToDevice), string.Empty, ex);
			}

			return false;
		}

		// 選択ダウンロードのための情報を取得する
		private int SelectDictation(DownloadDictationParam param, out ArrayList dictationInFolderList)
		{
			// Collects candidates per source folder, drops same-file items, sorts them, optionally
			// lets the user pick, and splits the selection back into per-folder lists using
			// effectiveCount.
			dictationInFolderList = new ArrayList();

			List<DictationSelect> selection = new List<DictationSelect>();
			List<int> effectiveCount = new List<int>();

			if (param.AdvancedDownload == true && param.DownloadAllFiles == true)
			{
				Logging.Debug(className, nameof(SelectDictation), string.Format("Advanced Download 全ファイルダウンロード"));
			}

			#region // ダウンロード対象を集めて、変換先も Enabled/disabled でフィルタリングする
			for (int i = 0; i < param.SourceFolderList.Count; i++)
			{
				// 有効な変換先が一つもない場合、Source(DS_n)以下の対象アイテム = 0
				int count = 0;
				// The loop stops where DestFolderList ends, so effectiveCount can be shorter than
				// SourceFolderList. The split-back loop treats missing counts as 0.
				if (i >= param.DestFolderList.Count)
				{
					break;
				}

				// && binds tighter than ||, so the test is (enabled and auto-download and not
				// advanced) or (advanced and all files).
				if (param.DestFolderList[i].Enabled != null &&
					param.DestFolderList[i].Enabled.Enabled == true
					&& param.DestFolderList[i].AutoDownload != null &&
					param.DestFolderList[i].AutoDownload.Enabled == true
					&& !param.AdvancedDownload ||
					param.AdvancedDownload && param.DownloadAllFiles)
				{
					List<DictationReference> dictationReferenceArr = new List<DictationReference>();

					FileOperationProcessor.GetDeviceFolderItemsList(param.SourceFolderList[i], out dictationReferenceArr, false);

					if (dictationReferenceArr == null)
					{
						Logging.Debug(className, nameof(SelectDictation), string.Format("デバイスフォルダ( {0} ) から 0件(null) のDictationを取得しました", param.SourceFolderList[i].FolderType));
					}
					else
					{
						Logging.Debug(className, nameof(SelectDictation), string.Format("デバイスフォルダ( {0} ) から {1}件 のDictationを取得しました", param.SourceFolderList[i].FolderType, dictationReferenceArr.Count));
					}

					RemoveNoNeedFileFromList(ref dictationReferenceArr);

					if (dictationReferenceArr == null)
					{
						Logging.Debug(className, nameof(SelectDictation), string.Format("対象外のファイルを除いた結果、 デバイスフォルダ( {0} ) のダウンロードアイテムは 0件(null) になりました", param.SourceFolderList[i].FolderType));
					}
					else
					{
						Logging.Debug(className, nameof(SelectDictation), string.Format("対象外のファイルを除いた結果、 デバイスフォルダ( {0} ) のダウンロードアイテムは {1}件 になりました", param.SourceFolderList[i].FolderType, dictationReferenceArr.Count));
					}

					if (dictationReferenceArr != null)
					{
						foreach (DictationReference work in dictationReferenceArr)
						{
							FolderReference		destFolderRef = null;
							ResultCode ret = ResultCode.GENERAL_ERROR;
							Folder destFolder = null;

							// 変換先フォルダを探す
							ret = GetDestFolder(param, i, work.AuthorID, out destFolder, out destFolderRef);
							if (ret == ResultCode.SUCCESS)
							{
								FileCopyAutoConvert autoCopy = new FileCopyAutoConvert(destFolderRef, work);
								autoCopy.RenameFormat = param.RenameFormat;
								autoCopy.RenameFormatSeparator = param.RenameFormatSeparator;
								string destPath = autoCopy.OutputPath;

								// コピー先がダウンロード元と同じだったりすると処理できないので検証する
								bool illegalFile = false;
								bool sameFile = IsSameFile(work, destPath, out illegalFile);
								// An item is a candidate when it differs from its destination or
								// is flagged illegal.
								if (sameFile == false || illegalFile == true)
								{
									selection.Add(new DictationSelect(param.SourceFolderList[i], work));
									count++;
								}
								else if (sameFile && illegalFile == false)
								{
									if (param.OriginalDelete)
									{
										if ( !work.IsLocked || ( work.IsLocked && param.DeleteLockedFile ) )
										{
											// A same-file item is not downloaded, but with
											// OriginalDelete it is queued for deletion unless it
											// is locked and DeleteLockedFile is off.
											deleteItemList.Add(work);
										}
									}
								}
							}

							if (IsPrepareCancel())
							{
								Logging.Warn(className, nameof(SelectDictation), "キャンセルされました(A)");
								break;
							}
						}
					}
				}

				Logging.Debug(className, nameof(SelectDictation), string.Format("同一ファイルを除いた結果、 デバイスフォルダ( {0} ) のダウンロードアイテムは {1}件 になりました", param.SourceFolderList[i].FolderType, count));
				// effectiveCount records how many selection entries each folder added, in folder
				// order. The sort keeps each folder's entries together, so these counts still mark
				// their blocks.
				effectiveCount.Add(count);

				if (IsPrepareCancel())
				{
					Logging.Warn(className, nameof(SelectDictation), "キャンセルされました(B)");
					break;
				}
			}
			#endregion

			if (selection.Count == 0)
			{
				Logging.Debug(className, nameof(SelectDictation), "ダウンロード対象のアイテムはありません");
				return 0;
			}

			SortDictationSelect(selection);

			if (IsPrepareCancel())
			{
				Logging.Warn(className, nameof(SelectDictation), "キャンセルされました(C)");
				return 0;
			}

			{
				int total = 0;

				#region // 選択ダイアログ
				{
					bool ret = false;
					// Without the dialog, the split-back reads the Select value each
					// DictationSelect was created with.
					if (param.SelectDictationWithAutoDownload == true)
					{
						ret = ShowDownloadSelection(selection);
					}
					else
					{
						ret = true;
					}

					// When the dialog is canceled, no lists are added and the total is 0, so
					// ThreadFunc finds nothing to copy.
					if (ret == true)
					{
						int index = 0;
						for (int i = 0; i < param.SourceFolderList.Count; i++)
						{
							List<DictationReference> dictationArr = new List<DictationReference>();

							// Example: counts [2,3] over 5 entries give entries 0–1 to folder 0
							// and entries 2–4 to folder 1. Unchecked entries are skipped, but
							// index still moves past them.
							for (int j = 0; j < (i < effectiveCount.Count ? effectiveCount[i] : 0); j++)
							{
								if (selection[index].Select == true)
								{
									dictationArr.Add(selection[index].Dictation);

									total++;
								}
								index++;
							}

							dictationInFolderList.Add(dictationArr);
						}
					}
					return total;
				}
				#endregion
			}
		}

		// デバイスから取得したアイテムリストをフォルダごとに「ファイル名」でソートする
		private void SortDictationSelect(List<DictationSelect> selection)
		{
			// An exchange sort, ignoring case, by file name. The inner loop stops at the first
			// entry of another folder type, so entries are reordered only within their own block.
			// Example: B, A, C becomes A, B, C.
			if (selection == null)
			{
				Logging.Error(className, nameof(SortDictationSelect), ((ResultCode)ResultCodeInternal.PARAMETER_NULL).ToString());
			}

			for (int i = 0; i < (selection.Count - 1); i++)
			{
				for (int j = i + 1; j < selection.Count; j++)
				{
					if (selection[i].Folder.FolderType != selection[j].Folder.FolderType)
					{
						break;
					}

					if (string.Compare(selection[i].Dictation.FileName, selection[j].Dictation.FileName, true) > 0)
					{
						DictationSelect tmp = selection[i];

						selection[i] = selection[j];
						selection[j] = tmp;
					}
				}
			}
		}

		// DownloadSelectionDialogを表示して、ダウンロードするか確認する
		private bool ShowDownloadSelection(List<DictationSelect> items)
		{
			// Builds one checked row per non-null entry. dictationSelect runs in parallel with the
			// rows, so checkbox i maps back to the right entry even when nulls were skipped.
			if (items == null || items.Count == 0)
			{
				return false;
			}

			List<ItemSelect> itemArray = new List<ItemSelect>();
			List<DictationSelect> dictationSelect = new List<DictationSelect>();

			bool downloadDict = false;
			for (int i = 0; i < items.Count; i++)
			{
				if (items[i] != null)
				{
					ItemSelect item = new ItemSelect();

					item.FolderType = items[i].Folder.FolderType;
					item.FileName = items[i].Dictation.FileName;
					item.RecordingTime = items[i].Dictation.RecordingTime;
					item.Select = true;

					itemArray.Add(item);
					dictationSelect.Add(items[i]);
				}
			}

			if (itemArray.Count > 0)
			{
				DownloadSelectionDialog selectionDialog = new DownloadSelectionDialog();
				selectionDialog.StartPosition = FormStartPosition.Manual;
				selectionDialog.Location = ShowProgress.GetStartPosition(selectionDialog.Size);
				selectionDialog.TopMost = true;

				selectionDialog.Items = itemArray;
				selectionDialog.ShowInTaskbar = true;

				// ダイアログを表示しているとき、ウインドウが描画されてない
				// つまり、UIスレッドが止まっている
				EndProgress();
				if (selectionDialog.ShowDialog() == DialogResult.OK)
				{
					for (int i = 0; i < selectionDialog.ListViewItems.Count; i++)
					{
						dictationSelect[i].Select = selectionDialog.ListViewItems[i].Checked;
					}

					downloadDict = true;

					RestartProgress();
				}
				selectionDialog.Dispose();
			}

			return downloadDict;
		}

		/// <summary>
		/// Besides reporting abort or cancel, each call resets the bar to 0 with empty texts.
		/// </summary>
		private bool IsPrepareCancel()
		{
			SetProgress(0, string.Empty, string.Empty, -1);

			return IsAborted() == true || IsCanceled() == true;
		}

		private bool DownloadProgress(long copySize, long totalSize)
		{
			long tmp_current = Interlocked.Read(ref progresCurrent);
			// Integer percent, for example 3,000,000 of 8,000,000 bytes gives 37. The display
			// updates only when the percent changes. A totalSize of 0 would throw
			// DivideByZeroException.
			long tmp = (copySize * 100) / totalSize;

			if (tmp_current != tmp)
			{
				Interlocked.Exchange(ref remainSize, totalSize - copySize);

				Interlocked.Exchange(ref progresCurrent, tmp);
				UpdateProgressNotify();
			}

			// Returning true asks the copier to stop.
			if (IsAborted() == true || IsCanceled() == true)
			{
				return true;
			}

			return false;
		}

		private UInt32 DownloadProgress_VPN(UInt64 totalSize, UInt64 copySize, UInt32 userParam)
		{
			long tmp_current = Interlocked.Read(ref progresCurrent);
			// Same percent math on unsigned sizes. The return value 1 asks the VPN copier to stop
			// and 0 lets it continue.
			long tmp = (long)((copySize * 100) / totalSize);

			if (tmp_current != tmp)
			{
				Interlocked.Exchange(ref remainSize, (long)(totalSize - copySize));

				Interlocked.Exchange(ref progresCurrent, tmp);
				UpdateProgressNotify();
			}

			bool isAbr = false;
			if (IsAborted() == true || IsCanceled() == true)
			{
				isAbr = true;
			}

			if (!isAbr)
			{
				return 0;
			}
			else
			{
				return 1;
			}
		}

		/// <summary>
		/// Used by backup, encryption and conversion, which report a ready-made 0–100 percent
		/// rather than byte counts.
		/// </summary>
		private bool FileCopyProgress(int progress)
		{
			// progress : 0 - 100
			long tmp_current = Interlocked.Read(ref progresCurrent);
			if (tmp_current != progress)
			{
				Interlocked.Exchange(ref progresCurrent, progress);
				UpdateProgressNotify();
			}

			if (IsAborted() == true || IsCanceled() == true)
			{
				return true;
			}

			return false;
		}

		private string GetDownloadTempPath()
		{
			// The same folder that DownloadDictationItemArray creates, and the parent of the Enc
			// folder used for encryption.
			return Path2.Combine(Path.GetTempPath(), @"Minoza\Download");
		}

		private ResultCode DownloadToTemporaryPath(string srcPath, string destPath, out string tempPath)
		{
			ResultCode downloadResult = ResultCode.GENERAL_ERROR;

			tempPath = null;

			string tempDir = GetDownloadTempPath();

			// コピー先がなければダウンロードアイテムのファイル名を使用する 
			if (string.IsNullOrEmpty(destPath))
			{
				tempPath = Path2.Combine(tempDir, Path.GetFileName(srcPath));
			}
			// コピー先が存在すれば、コピー先のファイル名を使用する (拡張子はダウンロードアイテムのものを使用)
			else
			{
				// Example: source "E:\Folder\REC0001.DS2" and destination "C:\Out\Job_0001.wav"
				// give the temp file "Job_0001.DS2" in the temp folder.
				string name = Path.GetFileNameWithoutExtension(destPath) + Path.GetExtension(srcPath);

				tempPath = Path2.Combine(tempDir, name);
			}

			// VPN mode copies through the client-device API with its unsigned callback. Otherwise
			// a normal file copy with the byte callback is used.
			if (RemoteSession.IsVpnMode)
			{
				downloadResult = FileCopyWithProgress.Download_DeviceVPN(tempPath, srcPath, DownloadProgress_VPN);
			}
			else
			{
				downloadResult = FileCopyWithProgress.Copy(tempPath, srcPath, DownloadProgress);
			}
			return downloadResult;
		}

		/// <summary>
		/// Appends a JobCreated entry stamped with the current time, machine and user name, and the
		/// source path as its extra value. A missing history queue is created first.
		/// </summary>
		private void AddJobHistory_Downloaded(WorkItemProperties property, string srcPath)
		{
			// jobの作成履歴を作る
			EditJobHistory editHistory = new EditJobHistory();
			editHistory.Category = EditJobHistory.HistoryKind.EditedFile;
			editHistory.Kind = EditJobHistory.JobKind.JobCreated;
			editHistory.EditDate = DateTime.Now;
			editHistory.Editor = new UserInfo(Environment.MachineName, Environment.UserName);

			// ダウンロードの履歴を作る
			editHistory.AdditionalValue = srcPath;

			if (property.EditHistory == null)
			{
				property.EditHistory = new Queue<EditJobHistory>();
			}

			property.EditHistory.Enqueue(editHistory);
		}
	}
}
