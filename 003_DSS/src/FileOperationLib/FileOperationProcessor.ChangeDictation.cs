/*
 * Changes one metadata field of a cached dictation work item (author ID, work type ID, index
 * marks, verbal comments, option items, notes, playback position or recording time) and writes it
 * through to the file header, the in-memory WorkItemProperties entry and the DictationXML manage
 * file. Each method first checks its arguments, and all but the recording-time method also reject
 * a locked reference. Under PCFolderRootSync and then the parent folder's workItemSync, each
 * method looks the item up by IDString and suspends the folder watch. Inside that window it
 * updates the header (except for recording time), then the cache, then the XML, and then calls
 * DeviceFlush (except for recording time) before resuming the watch. Only if the result is still
 * Success, and after both locks are released, does it raise ChangeItem on the folder and a
 * SyncNotify changed-item notice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DSS;
using DSS.DictationLib;
using DSS.FolderLib;
using DSS.FileOperationLib.Log;

namespace DSS.FileOperationLib
{
	internal partial class FileOperationProcessor
	{
		/// <summary>
		/// Rewrites the header and calls SyncHeaderToInstructionComment only when the file has a
		/// header and the new author ID differs from the stored one. The cache and XML are written
		/// in every case that gets past the lookups. Returns DSS_ERR_PARAMETER, DSS_ERR_LOCKED,
		/// DSS_ERR_FOLDER_TREE or Success.
		/// </summary>
		internal ResultCode ChangeDictationAuthorID(DictationReference targetDictationRef, string authorId, out CommandSpecification commandSpec)
		{
			// An out parameter must be assigned on every return path, so it is set before any
			// check can return early.
			commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
			ResultCode result = ResultCode.Success;

			//Check the parameters
			if(targetDictationRef == null || authorId == null)
			{
				Logging.Error(CLASSNAME, "ChangeDictationAuthorID", ResultCode.DSS_ERR_PARAMETER.ToString());
				return ResultCode.DSS_ERR_PARAMETER;
			}

			// Logging happens before the lock check, so a call rejected as locked still leaves
			// this Info entry.
			Logging.Info(CLASSNAME, "ChangeDictationAuthorID", Logging.Args(targetDictationRef.FilePath, authorId));

			WorkItemProperties targetDictation = null;
			Folder ParentFolder = null;

			//Check the target dictation file is not locked
			if(targetDictationRef.IsLocked)	//For example, read protection.
			{
				Logging.Warn(CLASSNAME, "ChangeDictationAuthorID", ResultCode.DSS_ERR_LOCKED.ToString());
				return ResultCode.DSS_ERR_LOCKED;
			}

			// Every method in this file takes the root lock first and then the folder's
			// workItemSync, always in this order. The early returns inside these blocks release
			// the locks through the lock statement and all happen before SuspendWatch, so they
			// need no ResumeWatch.
			lock(PCFolderRootSync)
			{
				//Get source folder info
				ParentFolder = GetFolder(Path.GetDirectoryName(targetDictationRef.IDString));
				if (ParentFolder == null)
				{
					Logging.Error(CLASSNAME, "ChangeDictationAuthorID", "Get source folder:" + Logging.Str(targetDictationRef.IDString));
					result = ResultCode.DSS_ERR_FOLDER_TREE;
					return result;
				}
				lock (ParentFolder.workItemSync)
				{
					//Get target information
					ParentFolder.WorkItems.TryGetValue(targetDictationRef.IDString, out targetDictation);
					// A folder that exists but has no entry for this IDString is reported as a
					// folder-tree error, the same code used when the folder itself is missing.
					if (targetDictation == null)
					{
						Logging.Error(CLASSNAME, "ChangeDictationAuthorID", "Get item:" + Logging.Str(targetDictationRef.IDString));
						result = ResultCode.DSS_ERR_FOLDER_TREE;
						return result;
					}

					// All header and XML writes below happen between SuspendWatch and ResumeWatch.
					// The catch takes every Exception, so ResumeWatch is reached after any failure
					// in this block.
					ParentFolder.SuspendWatch();
					try
					{
						//Change author ID in the header
						using (DSS.DssFormat.DssHeaderControl targetHeaderControl = DSS.DssFormat.DssHeaderControl.GetHeaderControl(targetDictationRef.IDString, false))
						{
							//When the file doesn't have the header, skip this process.
							if (targetHeaderControl != null && targetHeaderControl.HasHeader)
							{
								// Passing the current author ID leaves the header and instruction
								// comment untouched, but the cache and XML are still written and
								// the change notification is still raised.
								if (authorId != targetHeaderControl.AuthorID)
								{
									targetHeaderControl.AuthorID = authorId;
									// This runs after the new AuthorID is set and while the header
									// control is still undisposed inside its using block.
									SyncHeaderToInstructionComment(targetDictationRef);
								}
							}
						}

						if (result == ResultCode.Success)
						{
							//Change author ID in the cache
							targetDictation.AuthorID = authorId;

							// The XML object is opened on the same IDString as the header, so both
							// stores describe the same file.
							using (DictationXMLLib.DictationXML dictationXML = new DictationXMLLib.DictationXML(targetDictationRef.IDString))
							{
								// Unlock sits in a finally, so it is paired with Lock even if
								// loading, validating or saving throws; that exception then
								// reaches the outer catch.
								dictationXML.Lock();
								try
								{

								// If the manage file cannot be loaded, the XML is left as it was.
								// The cache already holds the new value, and the method still
								// returns Success.
								if (dictationXML.LoadFromManageFile())
								{
									// The value is copied from the cache entry rather than from
									// the parameter, so the XML and the cache end up with the same
									// value.
									dictationXML.AuthorID = targetDictation.AuthorID;
									dictationXML.ValidateDictationXML("ChangeDictationAuthorID");
									dictationXML.Save(targetDictation);
								}

								}
								finally
								{
								dictationXML.Unlock();
								}
							}
						}

						//Set flag to flush dictation cache information.
						DeviceFlush(targetDictation);
					}
					catch (Exception e)
					{
						// An exception is logged and reported as DSS_ERR_FOLDER_TREE, so the view
						// is not notified.
						Logging.Error(CLASSNAME, "ChangeDictationAuthorID", "", e);
						// By this point the cache entry may already hold the new value. Because
						// the result is no longer Success, no notification is raised for it.
						result = ResultCode.DSS_ERR_FOLDER_TREE;
					}
					ParentFolder.ResumeWatch();
				}
			}

			// ChangeItem and the notice run after both locks are released. ParentFolder and
			// targetDictation are non-null here because every failed lookup returned earlier.
			if (result == ResultCode.Success)
			{
				//Notice event to tree view control
				ParentFolder.ChangeItem(targetDictation, Folder.EventType.Innner);

				SyncNotify notify = new SyncNotify();
				notify.ChangedItemNotice();
			}

			return result;
		}

		/// <summary>
		/// Works the same way as ChangeDictationAuthorID, with the header-present and value-differs
		/// tests combined into one condition.
		/// </summary>
		internal ResultCode ChangeDictationWorkTypeID(DictationReference targetDictationRef, string workTypeId, out CommandSpecification commandSpec)
		{
			commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
			ResultCode result = ResultCode.Success;

			//Check the parameters
			if (targetDictationRef == null || workTypeId == null)
			{
				Logging.Error(CLASSNAME, "ChangeDictationWorkTypeID", ResultCode.DSS_ERR_PARAMETER.ToString());
				return ResultCode.DSS_ERR_PARAMETER;
			}

			Logging.Info(CLASSNAME, "ChangeDictationWorkTypeID", Logging.Args(targetDictationRef.FilePath, workTypeId));

			WorkItemProperties targetDictation = null;
			Folder ParentFolder = null;

			//Check the target dictation file is not locked
			if (targetDictationRef.IsLocked)	//For example, read protection.
			{
				Logging.Warn(CLASSNAME, "ChangeDictationWorkTypeID", ResultCode.DSS_ERR_LOCKED.ToString());
				return ResultCode.DSS_ERR_LOCKED;
			}

			lock (PCFolderRootSync)
			{
				//Get source folder info
				ParentFolder = GetFolder(Path.GetDirectoryName(targetDictationRef.IDString));
				if (ParentFolder == null)
				{
					Logging.Error(CLASSNAME, "ChangeDictationWorkTypeID", "Get source folder:" + Logging.Str(targetDictationRef.IDString));
					result = ResultCode.DSS_ERR_FOLDER_TREE;
					return result;
				}

				lock (ParentFolder.workItemSync)
				{
					//Get target information
					ParentFolder.WorkItems.TryGetValue(targetDictationRef.IDString, out targetDictation);
					if (targetDictation == null)
					{
						Logging.Error(CLASSNAME, "ChangeDictationWorkTypeID", "Get item:" + Logging.Str(targetDictationRef.IDString));
						result = ResultCode.DSS_ERR_FOLDER_TREE;
						return result;
					}

					ParentFolder.SuspendWatch();
					try
					{
						//Change WorkTypeID in the header
						using (DSS.DssFormat.DssHeaderControl targetHeaderControl = DSS.DssFormat.DssHeaderControl.GetHeaderControl(targetDictationRef.IDString, false))
						{
							//When the file doesn't have the header, skip this process.
							if (targetHeaderControl != null && targetHeaderControl.HasHeader && workTypeId != targetHeaderControl.WorkTypeID)
							{
								targetHeaderControl.WorkTypeID = workTypeId;
								SyncHeaderToInstructionComment(targetDictationRef);
							}
						}

						if (result == ResultCode.Success)
						{
							//Change WorkTypeID in the cache
							targetDictation.WorkTypeID = workTypeId;

							using (DictationXMLLib.DictationXML dictationXML = new DictationXMLLib.DictationXML(targetDictationRef.IDString))
							{
								dictationXML.Lock();
								try
								{

								if (dictationXML.LoadFromManageFile())
								{
									dictationXML.WorkTypeID = targetDictation.WorkTypeID;
									dictationXML.ValidateDictationXML("ChangeDictationWorkTypeID");
									dictationXML.Save(targetDictation);
								}

								}
								finally
								{
								dictationXML.Unlock();
								}
							}
						}

						//Set flag to flush dictation cache information.
						DeviceFlush(targetDictation);
					}
					catch (Exception e)
					{
						Logging.Error(CLASSNAME, "ChangeDictationWorkTypeID", "", e);
						result = ResultCode.DSS_ERR_FOLDER_TREE;
					}
					ParentFolder.ResumeWatch();
				}
			}

			if (result == ResultCode.Success)
			{
				//Notice event to tree view control
				ParentFolder.ChangeItem(targetDictation, Folder.EventType.Innner);

				SyncNotify notify = new SyncNotify();
				notify.ChangedItemNotice();
			}

			return result;
		}

		/// <summary>
		/// Unlike the author and work-type methods, this one never calls
		/// SyncHeaderToInstructionComment. It writes the header marks without comparing them to the
		/// old ones. The cache update, XML save and DeviceFlush are all nested inside the null
		/// check on the header control.
		/// </summary>
		internal ResultCode ChangeDictationIndexMarks(DictationReference targetDictationRef, int[] indexmarks, out CommandSpecification commandSpec)
		{
			commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
			ResultCode result = ResultCode.Success;

			//Check the parameters
			if (targetDictationRef == null || indexmarks == null)
			{
				Logging.Error(CLASSNAME, "ChangeDictationIndexMarks", ResultCode.DSS_ERR_PARAMETER.ToString());
				// Only a null array is rejected; an empty array is accepted and clears the marks
				// in the header, cache and XML.
				return ResultCode.DSS_ERR_PARAMETER;
			}

			Logging.Info(CLASSNAME, "ChangeDictationIndexMarks", Logging.Args(targetDictationRef.FilePath, indexmarks));

			WorkItemProperties targetDictation = null;
			Folder ParentFolder = null;

			//Check the target dictation file is not locked
			if (targetDictationRef.IsLocked)	//For example, read protection.
			{
				Logging.Warn(CLASSNAME, "ChangeDictationIndexMarks", ResultCode.DSS_ERR_LOCKED.ToString());
				return ResultCode.DSS_ERR_LOCKED;
			}

			lock (PCFolderRootSync)
			{
				//Get source folder info
				ParentFolder = GetFolder(Path.GetDirectoryName(targetDictationRef.IDString));
				if (ParentFolder == null)
				{
					Logging.Error(CLASSNAME, "ChangeDictationIndexMarks", "Get source folder:" + Logging.Str(targetDictationRef.IDString));
					result = ResultCode.DSS_ERR_FOLDER_TREE;
					return result;
				}

				lock (ParentFolder.workItemSync)
				{
					//Get target information
					ParentFolder.WorkItems.TryGetValue(targetDictationRef.IDString, out targetDictation);
					if (targetDictation == null)
					{
						Logging.Error(CLASSNAME, "ChangeDictationIndexMarks", "Get item:" + Logging.Str(targetDictationRef.IDString));
						result = ResultCode.DSS_ERR_FOLDER_TREE;
						return result;
					}

					ParentFolder.SuspendWatch();
					try
					{
						//Change index marks in the header
						using (DSS.DssFormat.DssHeaderControl targetHeaderControl = DSS.DssFormat.DssHeaderControl.GetHeaderControl(targetDictationRef.IDString, false))
						{
							// A null header control skips the cache, XML and DeviceFlush. The
							// result stays Success, so the change notification is still raised.
							if (targetHeaderControl != null)
							{
								if(targetHeaderControl.HasHeader)
								{
									targetHeaderControl.IndexMarks.Items = indexmarks;
								}

								if (result == ResultCode.Success)
								{
									//Change index marks in the cache
									targetDictation.IndexMark = new List<int>(indexmarks);

									using (DictationXMLLib.DictationXML dictationXML = new DictationXMLLib.DictationXML(targetDictationRef.IDString))
									{
										dictationXML.Lock();
										try
										{

										if (dictationXML.LoadFromManageFile())
										{
											dictationXML.IndexMark = targetDictation.IndexMark;
											dictationXML.ValidateDictationXML("ChangeDictationIndexMarks");
											dictationXML.Save(targetDictation);
										}

										}
										finally
										{
										dictationXML.Unlock();
										}
									}
								}

								//Set flag to flush dictation cache information.
								DeviceFlush(targetDictation);
							}
						}
					}
					catch (Exception e)
					{
						Logging.Error(CLASSNAME, "ChangeDictationIndexMarks", "", e);
						result = ResultCode.DSS_ERR_FOLDER_TREE;
					}
					ParentFolder.ResumeWatch();
				}
			}

			if (result == ResultCode.Success)
			{
				//Notice event to tree view control
				ParentFolder.ChangeItem(targetDictation, Folder.EventType.Innner);

				SyncNotify notify = new SyncNotify();
				notify.ChangedItemNotice();
			}

			return result;
		}

		/// <summary>
		/// Follows the same pattern as ChangeDictationIndexMarks: no instruction-comment sync, no
		/// equality check, and the cache, XML and flush run only when a header control was
		/// obtained.
		/// </summary>
		internal ResultCode ChangeDictationVerbalComments(DictationReference targetDictationRef, DSS.DssFormat.DssVerbalComment[] verbalComments, out CommandSpecification commandSpec)
		{
			commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
			ResultCode result = ResultCode.Success;

			//Check the parameters
			if (targetDictationRef == null || verbalComments == null)
			{
				Logging.Error(CLASSNAME, "ChangeDictationVerbalComments", ResultCode.DSS_ERR_PARAMETER.ToString());
				return ResultCode.DSS_ERR_PARAMETER;
			}

			Logging.Info(CLASSNAME, "ChangeDictationVerbalComments", Logging.Args(targetDictationRef.FilePath, verbalComments));

			WorkItemProperties targetDictation = null;
			Folder ParentFolder = null;

			//Check the target dictation file is not locked
			if (targetDictationRef.IsLocked)	//For example, read protection.
			{
				Logging.Warn(CLASSNAME, "ChangeDictationVerbalComments", ResultCode.DSS_ERR_LOCKED.ToString());
				return ResultCode.DSS_ERR_LOCKED;
			}

			lock (PCFolderRootSync)
			{
				//Get source folder info
				ParentFolder = GetFolder(Path.GetDirectoryName(targetDictationRef.IDString));
				if (ParentFolder == null)
				{
					Logging.Error(CLASSNAME, "ChangeDictationVerbalComments", "Get source folder:" + Logging.Str(targetDictationRef.IDString));
					result = ResultCode.DSS_ERR_FOLDER_TREE;
					return result;
				}

				lock (ParentFolder.workItemSync)
				{
					//Get target information
					ParentFolder.WorkItems.TryGetValue(targetDictationRef.IDString, out targetDictation);
					if (targetDictation == null)
					{
						Logging.Error(CLASSNAME, "ChangeDictationVerbalComments", "Get item:" + Logging.Str(targetDictationRef.IDString));
						result = ResultCode.DSS_ERR_FOLDER_TREE;
						return result;
					}

					ParentFolder.SuspendWatch();
					try
					{
						//Change verbal comments in the header
						using (DSS.DssFormat.DssHeaderControl targetHeaderControl = DSS.DssFormat.DssHeaderControl.GetHeaderControl(targetDictationRef.IDString, false))
						{
							if (targetHeaderControl != null)
							{
								if (targetHeaderControl.HasHeader)
								{
									// The header receives the caller's array, while the cache
									// below gets its own List built from it.
									targetHeaderControl.VerbalComments.Items = verbalComments;
								}

								if (result == ResultCode.Success)
								{
									//Change verbal comments in the cache
									targetDictation.VerbalComment = new List<DSS.DssFormat.DssVerbalComment>(verbalComments);

									using (DictationXMLLib.DictationXML dictationXML = new DictationXMLLib.DictationXML(targetDictationRef.IDString))
									{
										dictationXML.Lock();
										try
										{

										if (dictationXML.LoadFromManageFile())
										{
											dictationXML.VerbalComment = targetDictation.VerbalComment;
											dictationXML.ValidateDictationXML("ChangeDictationVerbalComments");
											dictationXML.Save(targetDictation);
										}

										}
										finally
										{
										dictationXML.Unlock();
										}
									}
								}

								//Set flag to flush dictation cache information.
								DeviceFlush(targetDictation);
							}
						}
					}
					catch (Exception e)
					{
						Logging.Error(CLASSNAME, "ChangeDictationVerbalComments", "", e);
						result = ResultCode.DSS_ERR_FOLDER_TREE;
					}
					ParentFolder.ResumeWatch();
				}
			}

			if (result == ResultCode.Success)
			{
				//Notice event to tree view control
				ParentFolder.ChangeItem(targetDictation, Folder.EventType.Innner);

				SyncNotify notify = new SyncNotify();
				notify.ChangedItemNotice();
			}

			return result;
		}

		/// <summary>
		/// Writes the header only when the new option items differ from the stored ones. When they
		/// match, it returns DSS_NO_UPDATE and skips the cache, XML and notification.
		/// </summary>
		internal ResultCode ChangeDictationOptionItems(DictationReference targetDictationRef, DSS.DssFormat.DssOptionItem[] optionItems, out CommandSpecification commandSpec)
		{
			commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
			ResultCode result = ResultCode.Success;

			//Check the parameters
			if (targetDictationRef == null || optionItems == null)
			{
				Logging.Error(CLASSNAME, "ChangeDictationOptionItems", ResultCode.DSS_ERR_PARAMETER.ToString());
				return ResultCode.DSS_ERR_PARAMETER;
			}

			Logging.Info(CLASSNAME, "ChangeDictationOptionItems", Logging.Args(targetDictationRef.FilePath, optionItems));

			WorkItemProperties targetDictation = null;
			Folder ParentFolder = null;

			//Check the target dictation file is not locked
			if (targetDictationRef.IsLocked)	//For example, read protection.
			{
				Logging.Warn(CLASSNAME, "ChangeDictationOptionItems", ResultCode.DSS_ERR_LOCKED.ToString());
				return ResultCode.DSS_ERR_LOCKED;
			}

			lock (PCFolderRootSync)
			{
				//Get source folder info
				ParentFolder = GetFolder(Path.GetDirectoryName(targetDictationRef.IDString));
				if (ParentFolder == null)
				{
					Logging.Error(CLASSNAME, "ChangeDictationOptionItems", "Get source folder:" + Logging.Str(targetDictationRef.IDString));
					result = ResultCode.DSS_ERR_FOLDER_TREE;
					return result;
				}

				lock (ParentFolder.workItemSync)
				{
					//Get target information
					ParentFolder.WorkItems.TryGetValue(targetDictationRef.IDString, out targetDictation);
					if (targetDictation == null)
					{
						Logging.Error(CLASSNAME, "ChangeDictationOptionItems", "Get item:" + Logging.Str(targetDictationRef.IDString));
						result = ResultCode.DSS_ERR_FOLDER_TREE;
						return result;
					}

					ParentFolder.SuspendWatch();
					try
					{
						//Change option items in the header
						DSS.DssFormat.DssHeaderControl targetHeaderControl = DSS.DssFormat.DssHeaderControl.GetHeaderControl(targetDictationRef.IDString, false);
						if (targetHeaderControl != null)
						{
							// prevOption stays null when the file has no header; in that case no
							// comparison is made, and result stays Success.
							DSS.DssFormat.DssOptionItem[] prevOption = null;
							if (targetHeaderControl.HasHeader)
							{
								prevOption = targetHeaderControl.OptionItems;

								bool change = false;

								// The comparison is by position and checks Name and Id only. For
								// example, stored [A/1, B/2] against new [B/2, A/1] counts as a
								// change, and [A/1] against [A/1, B/2] counts as a change because
								// the lengths differ.
								if (optionItems.Length == prevOption.Length)
								{
									for(int i = 0; i < optionItems.Length; i++)
									{
										if (optionItems[i].Name != prevOption[i].Name || optionItems[i].Id != prevOption[i].Id)
										{
											change = true;
											break;
										}
									}
								}
								else
								{
									change = true;
								}

								if (change)
								{
									targetHeaderControl.OptionItems = optionItems;
									SyncHeaderToInstructionComment(targetDictationRef);
									result = ResultCode.Success;
								}
								else
								{
									// Identical items leave the header alone. The cache and XML
									// are skipped because result is not Success, but DeviceFlush
									// below still runs.
									result = ResultCode.DSS_NO_UPDATE;
								}
							}
							targetHeaderControl.Dispose();

							// When the file has no header, result is still Success here, so the
							// cache and XML receive the new items even though the header was never
							// written.
							if (result == ResultCode.Success)
							{
								//Change option items in the cache
								targetDictation.OptionItemData = new Queue<DSS.DssFormat.DssOptionItem>(optionItems);

								using (DictationXMLLib.DictationXML dictationXML = new DictationXMLLib.DictationXML(targetDictationRef.IDString))
								{
									dictationXML.Lock();
									try
									{

									if (dictationXML.LoadFromManageFile())
									{
										dictationXML.OptionItemData = targetDictation.OptionItemData;
										dictationXML.ValidateDictationXML("ChangeDictationOptionItems");
										dictationXML.Save(targetDictation);
									}

									}
									finally
									{
									dictationXML.Unlock();
									}
								}
							}

							//Set flag to flush dictation cache information.
							DeviceFlush(targetDictation);
						}
					}
					catch (Exception e)
					{
						Logging.Error(CLASSNAME, "ChangeDictationOptionItems", "", e);
						result = ResultCode.DSS_ERR_FOLDER_TREE;
					}
					ParentFolder.ResumeWatch();
				}
			}

			// DSS_NO_UPDATE fails this test, so an unchanged option set raises no ChangeItem or
			// notice and returns DSS_NO_UPDATE to the caller.
			if (result == ResultCode.Success)
			{
				//Notice event to tree view control
				ParentFolder.ChangeItem(targetDictation, Folder.EventType.Innner);

				SyncNotify notify = new SyncNotify();
				notify.ChangedItemNotice();
			}

			return result;
		}


		/// <summary>
		/// Writes the notes to the header without comparing them to the old value, and calls
		/// SyncHeaderToInstructionComment whenever a header exists. The cache and XML are updated
		/// even when no header control was obtained. An empty string is accepted; only null is
		/// rejected.
		/// </summary>
		internal ResultCode ChangeDictationNotes(DictationReference targetDictationRef, string notes, out CommandSpecification commandSpec)
		{
			commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
			ResultCode result = ResultCode.Success;

			//Check the parameters
			if (targetDictationRef == null || notes == null)
			{
				Logging.Error(CLASSNAME, "ChangeDictationNotes", ResultCode.DSS_ERR_PARAMETER.ToString());
				return ResultCode.DSS_ERR_PARAMETER;
			}

			Logging.Info(CLASSNAME, "ChangeDictationNotes", Logging.Args(targetDictationRef.FilePath, notes));

			WorkItemProperties targetDictation = null;
			Folder ParentFolder = null;

			//Check the target dictation file is not locked
			if (targetDictationRef.IsLocked)	//For example, read protection.
			{
				Logging.Warn(CLASSNAME, "ChangeDictationNotes", ResultCode.DSS_ERR_LOCKED.ToString());
				return ResultCode.DSS_ERR_LOCKED;
			}

			lock (PCFolderRootSync)
			{
				//Get source folder info
				ParentFolder = GetFolder(Path.GetDirectoryName(targetDictationRef.IDString));
				if (ParentFolder == null)
				{
					Logging.Error(CLASSNAME, "ChangeDictationNotes", "Get source folder:" + Logging.Str(targetDictationRef.IDString));
					result = ResultCode.DSS_ERR_FOLDER_TREE;
					return result;
				}

				lock (ParentFolder.workItemSync)
				{
					//Get target information
					ParentFolder.WorkItems.TryGetValue(targetDictationRef.IDString, out targetDictation);
					if (targetDictation == null)
					{
						Logging.Error(CLASSNAME, "ChangeDictationNotes", "Get item:" + Logging.Str(targetDictationRef.IDString));
						result = ResultCode.DSS_ERR_FOLDER_TREE;
						return result;
					}

					ParentFolder.SuspendWatch();
					try
					{
						//Change notes in the header
						using (DSS.DssFormat.DssHeaderControl targetHeaderControl = DSS.DssFormat.DssHeaderControl.GetHeaderControl(targetDictationRef.IDString, false))
						{
							if (targetHeaderControl != null)
							{
								if (targetHeaderControl.HasHeader)
								{
									// Unlike the author ID, equal notes still cause a header write
									// and an instruction-comment sync.
									targetHeaderControl.Notes = notes;
									SyncHeaderToInstructionComment(targetDictationRef);
								}
							}
						}

						if (result == ResultCode.Success)
						{
							//Change notes in the cache
							targetDictation.Notes = notes;

							using (DictationXMLLib.DictationXML dictationXML = new DictationXMLLib.DictationXML(targetDictationRef.IDString))
							{
								dictationXML.Lock();
								try
								{

								if (dictationXML.LoadFromManageFile())
								{
									dictationXML.Notes = targetDictation.Notes;
									dictationXML.ValidateDictationXML("ChangeDictationNotes");
									dictationXML.Save(targetDictation);
								}

								}
								finally
								{
								dictationXML.Unlock();
								}
							}
						}

						//Set flag to flush dictation cache information.
						DeviceFlush(targetDictation);
					}
					catch (Exception e)
					{
						Logging.Error(CLASSNAME, "ChangeDictationNotes", "", e);
						result = ResultCode.DSS_ERR_FOLDER_TREE;
					}
					ParentFolder.ResumeWatch();
				}
			}

			if (result == ResultCode.Success)
			{
				//Notice event to tree view control
				ParentFolder.ChangeItem(targetDictation, Folder.EventType.Innner);

				SyncNotify notify = new SyncNotify();
				notify.ChangedItemNotice();
			}

			return result;
		}

		/// <summary>
		/// Checks the upper bound against the reference's RecordingTime before the lock check. Like
		/// the index-mark method, it updates the cache, XML and flush only when a header control
		/// was obtained, and it does not sync the instruction comment.
		/// </summary>
		internal ResultCode ChangeDictationPlaybackPosition(DictationReference targetDictationRef, int position, out CommandSpecification commandSpec)
		{
			commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
			ResultCode result = ResultCode.Success;

			//Check the parameters
			if (targetDictationRef == null)
			{
				Logging.Error(CLASSNAME, "ChangeDictationPlaybackPosition", ResultCode.DSS_ERR_PARAMETER.ToString());
				return ResultCode.DSS_ERR_PARAMETER;
			}

			// Only values above RecordingTime are rejected. For example, with RecordingTime 5000,
			// 5000 is accepted and 5001 returns DSS_ERR_INVALID_VALUE. No lower bound is checked
			// here.
			if (position > targetDictationRef.RecordingTime)
			{
				Logging.Error(CLASSNAME, "ChangeDictationPlaybackPosition", ResultCode.DSS_ERR_INVALID_VALUE.ToString());
				return ResultCode.DSS_ERR_INVALID_VALUE;
			}

			Logging.Info(CLASSNAME, "ChangeDictationPlaybackPosition", Logging.Args(targetDictationRef.FilePath, position));

			WorkItemProperties targetDictation = null;
			Folder ParentFolder = null;

			//Check the target dictation file is not locked
			if (targetDictationRef.IsLocked)	//For example, read protection.
			{
				Logging.Warn(CLASSNAME, "ChangeDictationPlaybackPosition", ResultCode.DSS_ERR_LOCKED.ToString());
				return ResultCode.DSS_ERR_LOCKED;
			}

			lock (PCFolderRootSync)
			{
				//Get source folder info
				ParentFolder = GetFolder(Path.GetDirectoryName(targetDictationRef.IDString));
				if (ParentFolder == null)
				{
					Logging.Error(CLASSNAME, "ChangeDictationPlaybackPosition", "Get source folder:" + Logging.Str(targetDictationRef.IDString));
					result = ResultCode.DSS_ERR_FOLDER_TREE;
					return result;
				}

				lock (ParentFolder.workItemSync)
				{
					//Get target information
					ParentFolder.WorkItems.TryGetValue(targetDictationRef.IDString, out targetDictation);
					if (targetDictation == null)
					{
						Logging.Error(CLASSNAME, "ChangeDictationPlaybackPosition", "Get item:" + Logging.Str(targetDictationRef.IDString));
						result = ResultCode.DSS_ERR_FOLDER_TREE;
						return result;
					}

					ParentFolder.SuspendWatch();
					try
					{
						//Change playback position in the header
						using (DSS.DssFormat.DssHeaderControl targetHeaderControl = DSS.DssFormat.DssHeaderControl.GetHeaderControl(targetDictationRef.IDString, false))
						{
							// A null header control skips the cache, XML and DeviceFlush, while
							// the result stays Success and the notification is raised.
							if (targetHeaderControl != null)
							{
								if(targetHeaderControl.HasHeader)
								{
									targetHeaderControl.PlaybackPosition = position;
								}

								if (result == ResultCode.Success)
								{
									//Change playback position in the cache
									targetDictation.PlaybackPosition = position;

									using (DictationXMLLib.DictationXML dictationXML = new DictationXMLLib.DictationXML(targetDictationRef.IDString))
									{
										dictationXML.Lock();
										try
										{

										if (dictationXML.LoadFromManageFile())
										{
											dictationXML.PlaybackPosition = targetDictation.PlaybackPosition;
											dictationXML.ValidateDictationXML("ChangeDictationPlaybackPosition");
											dictationXML.Save(targetDictation);
										}

										}
										finally
										{
										dictationXML.Unlock();
										}
									}
								}

								//Set flag to flush dictation cache information.
								DeviceFlush(targetDictation);
							}
						}
					}
					catch (Exception e)
					{
						Logging.Error(CLASSNAME, "ChangeDictationPlaybackPosition", "", e);
						result = ResultCode.DSS_ERR_FOLDER_TREE;
					}
					ParentFolder.ResumeWatch();
				}
			}

			if (result == ResultCode.Success)
			{
				//Notice event to tree view control
				ParentFolder.ChangeItem(targetDictation, Folder.EventType.Innner);

				SyncNotify notify = new SyncNotify();
				notify.ChangedItemNotice();
			}

			return result;
		}

		/// <summary>
		/// Updates only the cache entry and the XML manage file. It does not check IsLocked, touch
		/// the header or call DeviceFlush. Any int value is accepted because no range check is
		/// made.
		/// </summary>
		internal ResultCode ChangeDictationRecordingTime(DictationReference targetDictationRef, int recordingTime, out CommandSpecification commandSpec)
		{
			commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
			ResultCode result = ResultCode.Success;

			//Check the parameters
			if (targetDictationRef == null)
			{
				Logging.Error(CLASSNAME, "ChangeDictationRecordingTime", ResultCode.DSS_ERR_PARAMETER.ToString());
				return ResultCode.DSS_ERR_PARAMETER;
			}

			Logging.Info(CLASSNAME, "ChangeDictationRecordingTime", Logging.Args(targetDictationRef.FilePath, recordingTime));

			WorkItemProperties targetDictation = null;
			Folder ParentFolder = null;

			// Uses the same lock order and lookup steps as the other methods, even though no
			// header is opened.
			lock (PCFolderRootSync)
			{
				//Get source folder info
				ParentFolder = GetFolder(Path.GetDirectoryName(targetDictationRef.IDString));
				if (ParentFolder == null)
				{
					Logging.Error(CLASSNAME, "ChangeDictationRecordingTime", "Get source folder:" + Logging.Str(targetDictationRef.IDString));
					result = ResultCode.DSS_ERR_FOLDER_TREE;
					return result;
				}

				lock (ParentFolder.workItemSync)
				{
					//Get target information
					ParentFolder.WorkItems.TryGetValue(targetDictationRef.IDString, out targetDictation);
					if (targetDictation == null)
					{
						Logging.Error(CLASSNAME, "ChangeDictationRecordingTime", "Get item:" + Logging.Str(targetDictationRef.IDString));
						result = ResultCode.DSS_ERR_FOLDER_TREE;
						return result;
					}

					// The watch is suspended here only around the XML save, since this method does
					// no header write.
					ParentFolder.SuspendWatch();
					try
					{
						if (result == ResultCode.Success)
						{
							//Change recording time in the cache
							targetDictation.RecordingTime = recordingTime;

							// As in the other methods, a failed LoadFromManageFile leaves the XML
							// unchanged while the cache keeps the new recording time and the
							// result stays Success.
							using (DictationXMLLib.DictationXML dictationXML = new DictationXMLLib.DictationXML(targetDictationRef.IDString))
							{
								dictationXML.Lock();
								try
								{

								if (dictationXML.LoadFromManageFile())
								{
									dictationXML.RecordingTime = targetDictation.RecordingTime;
									dictationXML.ValidateDictationXML("ChangeDictationRecordingTime");
									dictationXML.Save(targetDictation);
								}

								}
								finally
								{
								dictationXML.Unlock();
								}
							}
						}
					}
					catch (Exception e)
					{
						Logging.Error(CLASSNAME, "ChangeDictationRecordingTime", "", e);
						result = ResultCode.DSS_ERR_FOLDER_TREE;
					}
					ParentFolder.ResumeWatch();
				}
			}

			// As elsewhere, the notification runs after the locks are released and only if no
			// exception was caught.
			if (result == ResultCode.Success)
			{
				//Notice event to tree view control
				ParentFolder.ChangeItem(targetDictation, Folder.EventType.Innner);

				SyncNotify notify = new SyncNotify();
				notify.ChangedItemNotice();
			}

			return result;
		}
	}
}
