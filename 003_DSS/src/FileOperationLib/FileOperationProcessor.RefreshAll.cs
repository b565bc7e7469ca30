/*
 * Reconciles each PC folder's cached work items with the files actually on disk. It also runs that
 * refresh from background threads, on a timer or once after a delay. RefreshAllItemsEx takes
 * folders one at a time and scans the online path, then the offline path. It keeps cached items
 * whose files are unchanged and rebuilds items for all other files. It then drops items whose
 * files are gone and collects stale management files, which are deleted only when they show up in
 * two refreshes in a row. Shared state is isFirstAutoRefresh, autoRefreshPriorityFolder and
 * deleteReserveList; the lock order is always PCFolderRootSync first, then folder.workItemSync.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

using DSS.UtilityLib;
using DSS.DictationLib;	
using DSS.DictationXMLLib;
using DSS.FolderLib;
using DSS.FolderXMLLib;
using DSS.FileOperationLib.Log;

namespace DSS.FileOperationLib
{
	internal partial class FileOperationProcessor
	{
//=============================================================================
		/// <summary>全フォルダのワークアイテムをリフレッシュする処理</summary>
		/// <returns>なし</returns>
		internal void RefreshAllItemsEx()
		{
			// With no PC folder root the refresh ends here, before any start or end notice is
			// raised and before isFirstAutoRefresh is cleared.
			if( myPCFolderRoot == null || myPCFolderRoot.Count <= 0 )
			{
				Logging.Error( CLASSNAME, "GetDictationReferenceFromCache", "myPCFolderRoot is null" );
				return;
			}

			#region 1周目用
			//リフレッシュ対象フォルダリスト作成
			//初回リフレッシュ時とその他のリフレッシュ時で対象フォルダが違う
			List<string> refreshFolderPathList = new List<string>();
			// The first refresh visits every folder. Later refreshes skip the backup, recycle,
			// recording tray, outbox, e-mail and FTP folder types.
			if( isFirstAutoRefresh )
			{
				Folder[] folders = GetFolders();
				foreach( Folder folder in folders )
				{
					refreshFolderPathList.Add( folder.TargetPath );
				}
			}
			else
			{
				Folder[] folders = GetFolders();
				foreach( Folder folder in folders )
				{
					if( folder.MyFolderType != FolderType.Backup
						&& folder.MyFolderType != FolderType.RecycleBox
						&& folder.MyFolderType != FolderType.RecordingTray
						&& folder.MyFolderType != FolderType.DictationOutBox
						&& folder.MyFolderType != FolderType.DictationEmail
						&& folder.MyFolderType != FolderType.DictationFTP
						&& folder.MyFolderType != FolderType.DictationOutBox
						&& folder.MyFolderType != FolderType.DocumentEMail
						&& folder.MyFolderType != FolderType.DocumentFTP 
						)
					{
						refreshFolderPathList.Add( folder.TargetPath );
					}
				}
			}
			// Collects, across all folders and both passes, management files that look stale; they
			// are handed to DeleteUnnecessaryManageFile once after the loop.
			List<string> unnecessaryManageFiles = new List<string>();
			// Holds a folder that produced items in its offline pass while it was online;
			// ChangeOnlineStatus is called for it after the loop.
			Folder lastFolder = null;
			#endregion

			while(refreshFolderPathList.Count > 0)
			{
				//フォルダパス
				string folderPathName = null;

				//ディクテーション情報参照パスがリフレッシュ対象フォルダにある場合、次にリフレッシュする対象に選ぶ
				uint priorityFolderType;
				FolderManageInfo infoRefresh;
				// A pending priority folder is consumed once: the field is reset before the
				// lookup, so it wins only if its path is still waiting in the list; otherwise the
				// head of the list is taken.
				if( this.autoRefreshPriorityFolder != OPTIONMNG_FOLDER_TYPE_INVALID )
				{
					priorityFolderType = this.autoRefreshPriorityFolder;
					this.autoRefreshPriorityFolder = OPTIONMNG_FOLDER_TYPE_INVALID;

					infoRefresh = folderDesignFacade.GetFolder(priorityFolderType);
					if( infoRefresh != null
						&& !string.IsNullOrEmpty(infoRefresh.FolderPath)
						&& refreshFolderPathList.Contains(infoRefresh.FolderPath) )
					{
						folderPathName = infoRefresh.FolderPath;
						refreshFolderPathList.Remove( folderPathName );
					}
				}
				if( string.IsNullOrEmpty(folderPathName) )
				{
					folderPathName = refreshFolderPathList[0];
					refreshFolderPathList.RemoveAt( 0 );
				}

				List<string> extensions = new List<string>();
				Folder folder = null;

				//オートリフレッシュ開始を伝える
				RefreshFolderEventArgs args = new RefreshFolderEventArgs();
				// Each continue inside this lock skips the folder entirely: no start notice, no
				// scan and no item reconciliation.
				lock (this.PCFolderRootSync)
				{
					//タイミングによって、フォルダがPCフォルダツリーにない可能性がある
					folder = GetFolder(folderPathName);
					if (folder == null)
						continue;

					if (IsDeviceFolder(folder))
						continue;

					if (folder.Extentions != null)
					{
						foreach (string extension in folder.Extentions)
							extensions.Add(extension.ToLower());
					}

					// A folder with no registered extensions is skipped, since its scan could only
					// match management and reservation files.
					if (extensions.Count == 0)
						continue;

					SetRefreshFolderEventArgs(ref args, folder);
					args.type = RefreshFolderEventArgs.RefreshType.Auto;
				}
				FileOperation.Instance.AutoRefreshFolderNoticeInvoke( args );

				//音声ファイルとインストラクションコメントファイルを列挙する
				Hashtable fileHash = new Hashtable();

				List<VoiceFolderItem> voiceFolderItemList = new List<VoiceFolderItem>();
				bool isOnline = false;
				bool isR4Compatible = IsR4CompatibleFolder( folder );
				const bool CACHING = true;

				// Pass 0 scans the online folder path and pass 1 scans the offline copy. fileHash
				// accumulates across both passes, so an item survives reconciliation if its file
				// appears in either place.
				for(int ols=0; ols<2; ols++)
				{
					//連続呼び出し速度向上のためフォルダ内の全てのファイルパスを保持しておく
					//FindFirstFile(string lpFileName, out WIN32_FIND_DATA lpFindFileData)を利用する
					string refreshPathName = string.Empty;
					if( ols == 0 )
					{
						// isOnline is set only in pass 0. When the folder is offline, pass 0 has
						// no path, and only the offline copy (if it exists) is scanned.
						isOnline = FolderAccessChecker.GetInstance().IsOnline( folderPathName );
						if( isOnline )
						{
							refreshPathName = folderPathName;

							if( isR4Compatible )
							{
								VoiceFolderXml xml = new VoiceFolderXml( folderPathName );
								voiceFolderItemList.AddRange( xml.Items );
								VoiceFolderXml eXml = new VoiceEFolderXml( folderPathName );
								voiceFolderItemList.AddRange( eXml.Items );
							}
						}
					}
					else
					{
						if( !string.IsNullOrEmpty(folder.OfflinePath) && Directory.Exists(folder.OfflinePath) )
							refreshPathName = folder.OfflinePath;
					}

					if( !string.IsNullOrEmpty(refreshPathName) )
					{
						Hashtable fileList = new Hashtable();
						//小文字にファイル名をして、その文字列で、ソートを行う
						SortedDictionary<string, string> sortedFileList = new SortedDictionary<string,string>( StringComparer.CurrentCultureIgnoreCase );

						// Builds a wildcard pattern whether or not the path ends in a separator,
						// e.g. C:\Dict gives C:\Dict\*.* and C:\Dict\ also gives C:\Dict\*.*.
						string findPath = refreshPathName.EndsWith( @"\" ) ? refreshPathName+"*.*" : refreshPathName+@"\*.*";

						WIN32_FIND_DATA w32fd;
						IntPtr hFile = FindFirstFile( findPath, out w32fd );
						// If the search fails, both lists stay empty: every cached item then fails
						// check1 and is kept, and no items are created.
						if( hFile == INVALID_HANDLE_VALUE )
						{
							Logging.Warn( CLASSNAME, "RefreshAllItems", "INVALID_HANDLE_VALUE");
						}
						else
						{
							do
							{
								//フォルダだった場合、リストに格納しない
								if( (w32fd.dwFileAttributes & FILE_ATTRIBUTE_DIRECTORY) != FILE_ATTRIBUTE_DIRECTORY )
								{
									string fileNameAndPath = Path2.Combine( refreshPathName, w32fd.cFileName );
									string ext = Path.GetExtension(w32fd.cFileName).ToLower();

									// Reservation files are deleted only on the first refresh
									// after startup; later they are listed so that their main
									// files are skipped when items are built.
									if( isFirstAutoRefresh
										&& string.Compare(ext, FileOperationUtilities.MANAGE_RESEVATION_EXT, true) == 0 )
									{
										//オートリフレッシュ初回時に、予約ファイルが存在していた場合は異常があった場合なので削除しておく
										try
										{
											File.Delete( fileNameAndPath );
										}
										catch( Exception ex )
										{
											Logging.Error( CLASSNAME, "RefreshAllItems", "Path.GetExtension, File.Delete", ex );
										}
										continue;
									}

									// Only management files, reservation files and files with a
									// registered extension are listed, keyed by lower-cased full
									// path.
									if( string.Compare(ext, DictationXML.MANAGE_FILE_EXT, true) == 0
										|| string.Compare(ext, FileOperationUtilities.MANAGE_RESEVATION_EXT, true) == 0
										|| extensions.Contains(ext) )
									{
										//Microsoft Office Wordで編集中の擬似ファイルは除外する
										if( Path.GetFileName(fileNameAndPath).Length < 2
											|| Path.GetFileName(fileNameAndPath).Substring(0, 2) != OFFICE_TEMP_FILE_HEAD )
										{
											// Keys are lower-cased paths so lookups ignore case.
											// fileHash is shared by both passes, so a file seen
											// by both is set, not added, and ends no pass.
											string fp = fileNameAndPath.ToLower();
											fileHash[fp] = 0;
											// fileList keeps the find data so the checks below can
											// compare timestamps and attributes without touching
											// the disk again.
											fileList.Add( fp, w32fd );
											sortedFileList.Add( fp, fileNameAndPath );
										}
									}
								}
							} while( FindNextFile(hFile,out w32fd) );
							FindClose( hFile );
						}

						lock( this.PCFolderRootSync )
						{
							lock( folder.workItemSync )
							{
								// Each cached item is tested against the scan. Any mismatch hits
								// continue and leaves its files in sortedFileList, so the item is
								// rebuilt below. Only an item that passes every check has its
								// files removed, which keeps it as cached.
								foreach (WorkItemProperties item in folder.WorkItems.Values)
								{
									try
									{
										string itemFileName = item.FilePath.ToLower();
										string itemFileNameAnaMngFile = DictationXML.GetManagementFileName( itemFileName ).ToLower();
										string itemFileNameAndMngResvFileName = FileOperationUtilities.GetManagementResvFileName( itemFileName ).ToLower();
										string itemIntractionCommentName = FileOperationUtilities.GetInstructionCommentFileName( itemFileName ).ToLower();

										//check1 本体ファイルの更新日時
										if( sortedFileList.ContainsKey(itemFileName) )
										{
											// w32fd is reused; from here on it holds the listed
											// main file's data, and at check3 it is overwritten
											// with the management file's data.
											w32fd = (WIN32_FIND_DATA)fileList[itemFileName];
										}
										else
										{
											//停止中にファイルが削除された場合
											continue;
										}
										// Both halves of the FILETIME must match the cached write
										// time; any change to the main file forces a rebuild.
										if( item.LastWriteTimeOfFile.dwHighDateTime != w32fd.ftLastWriteTime.dwHighDateTime
											|| item.LastWriteTimeOfFile.dwLowDateTime != w32fd.ftLastWriteTime.dwLowDateTime )
										{
											continue;
										}
										//check2 ロック状態
										bool isLocked = (w32fd.dwFileAttributes & 0x00000001) == 0x00000001;
										if( item.IsLocked != isLocked )
										{
											continue;
										}

										//check3 管理ファイルの更新日時
										if( sortedFileList.ContainsKey(itemFileNameAnaMngFile) )
										{
											w32fd = (WIN32_FIND_DATA)fileList[itemFileNameAnaMngFile];
										}
										else
										{
											//停止中にファイルが削除された場合
											continue;
										}
										if( item.LastWriteTimeOfManagedFile.dwHighDateTime != w32fd.ftLastWriteTime.dwHighDateTime
											|| item.LastWriteTimeOfManagedFile.dwLowDateTime != w32fd.ftLastWriteTime.dwLowDateTime )
										{
											continue;
										}

										//check4 インストラクションコメントファイルの有無
										if( String.IsNullOrEmpty(item.InstructionCommentName) )
										{
											//ワークアイテムにインストラクションコメントファイルがない場合
											//物理ファイルが存在する場合はリロードする　ない場合は何もしない
											if( sortedFileList.ContainsKey(itemIntractionCommentName)
												&& !sortedFileList.ContainsKey(DictationXML.GetManagementFileName(itemIntractionCommentName).ToLower()) )
											{
												continue;
											}
										}
										else
										{
											//ワークアイテムにインストラクションコメントファイルがある場合
											//物理ファイルが存在しない場合はリロードする　ある場合は何もしない
											if( !sortedFileList.ContainsKey(itemIntractionCommentName) )
											{
												continue;
											}
										}

										//R4互換フォルダの場合、VoiceFolderXMLと比較する
										if( isR4Compatible
											&& CompareToVoiceFolderXML(item, voiceFolderItemList.ToArray()))
										{
											continue;
										}

										//変化のないワークアイテムのファイルはリフレッシュ対象から外す
										sortedFileList.Remove( itemFileName );
										sortedFileList.Remove( itemFileNameAnaMngFile );
										sortedFileList.Remove( itemIntractionCommentName );
									}
									catch( System.Exception ex )
									{
										// An item whose check throws keeps its files in the list,
										// so it is rebuilt rather than trusted.
										Logging.Error( CLASSNAME, "RefreshAllItemsEx", String.Empty, ex );
										continue;
									}
								}
							}
						}

						#region 管理ファイル生成
						//残ったファイルからワークアイテム作成
						List<string> addedInstructionCommentNames = new List<string>();	//ワークアイテム生成済みのインストラクションコメントファイル名を記録しておく
						// The values are original-case paths in case-insensitive order. The
						// dictionary is only read inside this loop, so iterating it is safe.
						foreach( string fileName in sortedFileList.Values )
						{
							try
							{
								WorkItemProperties item = null;

								string fileNameAndPath = Path.GetFileName( fileName );
								string extension = Path.GetExtension( fileName );

								//管理ファイル、予約ファイルからはワークアイテムを作成しない
								if( string.Compare(extension, DictationXML.MANAGE_FILE_EXT, true) == 0
									|| string.Compare(extension, FileOperationUtilities.MANAGE_RESEVATION_EXT, true) == 0 )
								{
									continue;
								}

								//既にサブワークアイテムとして登録されている場合
								if( addedInstructionCommentNames.Contains( fileNameAndPath.ToLower() ) )
								{
									continue;
								}

								//予約ファイルがある場合はワークアイテムを作成しない
								string mngResvFileName = FileOperationUtilities.GetManagementResvFileName( fileName );
								// A listed reservation file for this path means the file is
								// reserved, so no item is built from it in this refresh.
								if( sortedFileList.ContainsKey( mngResvFileName.ToLower() ) )
								{
									continue;
								}

								string mngFileName = DictationXML.GetManagementFileName( fileName );
								lock( this.PCFolderRootSync )
								{
									// If a management file is present, the item is restored from
									// it. Otherwise it is built from the file itself with caching
									// on.
									if( sortedFileList.ContainsKey( mngFileName.ToLower() ) )
									{//管理ファイルからワークアイテム生成
										if( folder.TargetType == FoldersTargetFile.Dictation )
										{
											MakeNewDictationPropertyFromManageInfo( new FileInfo( fileName ), isR4Compatible, false, out item );
										}
										else
										{
											MakeNewDocumentPropertyFromManageInfo( new FileInfo( fileName ), out item );
										}
									}
									else
									{//音声ファイルからワークアイテム生成
										if( folder.TargetType == FoldersTargetFile.Dictation )
										{
											MakeNewDictationProperty( new FileInfo( fileName ), out item, isR4Compatible, true, CACHING );
										}
										else
										{
											MakeNewDocumentProperty( new FileInfo( fileName ), out item, CACHING );
										}
									}

									if( item == null )
										continue;

									//R4完全互換環境下では、VoiceFolderXmlの情報を反映する
									if ( isR4Compatible )
									{
										MargeVoiceFolderToDictation( item, CACHING, voiceFolderItemList.ToArray() );
									}

									// A job number of zero is treated as unassigned, and a new one
									// is set.
									if( item.JobNumber == 0 )
									{
										//ジョブ番号の設定処理
										FileOperationUtilities.SetNewJobNumber( item, true, CACHING );
									}

									//管理ファイルの存在チェック
									CheckManageFileDiff( item );

									// The folder is looked up again because the tree may have
									// changed while the item was built; if it is gone, the item is
									// discarded.
									folder = GetFolder( folderPathName );
									if( folder == null )
										continue;

									lock( folder.workItemSync )
									{
										if( folder.WorkItems == null )
										{
											folder.WorkItems = new Dictionary<string, WorkItemProperties>();
										}
										try
										{
											bool refreshed = false;
											// A cached item with the same file name (ignoring
											// case) is replaced through ChangeItem; otherwise the
											// new item is added. Both raise the RefreshAllItem
											// event.
											foreach( WorkItemProperties _item in folder.WorkItems.Values )
											{
												if( String.Compare( _item.FileName, item.FileName, true ) == 0 )
												{
													refreshed = true;
													folder.ChangeItem( item, Folder.EventType.RefreshAllItem );
													break;
												}
											}

											if( !refreshed )
											{
												folder.AddItem( item, Folder.EventType.RefreshAllItem );
											}
										}
										catch(System.Exception ex)
										{
											Logging.Error( CLASSNAME, "RefreshAllItems", String.Empty, ex );
										}

										// Each matching folder overwrites lastFolder, so only the
										// last one is passed to ChangeOnlineStatus.
										if (isOnline && ols == 1 && folder != null)
										{
											lastFolder = folder;
										}
									}
								}

								// item is non-null here, because a null item left the loop at the
								// earlier continue.
								if( !string.IsNullOrEmpty( item.InstructionCommentName ) )
								{
									addedInstructionCommentNames.Add( item.InstructionCommentName.ToLower() );
								}
							}
							catch(System.Exception ex)
							{
								Logging.Error( CLASSNAME, "RefreshAllItems", String.Empty, ex );
							}
						}
						#endregion

						//オンラインにあるフォルダならVoiceFolderItemの情報を最新化する
						if ( ols == 0 ){				   
							// The voice folder items are brought up to date only after the online
							// pass of an R4-compatible folder.
							if ( isR4Compatible )
							{
								AdjustVoiceFolderItems( folder );
							}
						}
						//リフレッシュ対象として残ったファイルリストに基づいて
						//不用な管理ファイルをリストアップする
						string[] fileArraySortedAndOld = new String[sortedFileList.Count];
						sortedFileList.Values.CopyTo( fileArraySortedAndOld, 0 );
						unnecessaryManageFiles.AddRange( ExtractionUnnecessaryManageFile(fileArraySortedAndOld, extensions.ToArray()) );
					}
				}

				#region ワークアイテムの消しこみ
				// Reconciliation runs once per folder, after both passes, against fileHash.
				lock( this.PCFolderRootSync )
				{
					folder = GetFolder( folderPathName );
					if( folder == null )
						continue;
					lock( folder.workItemSync )
					{
						if( folder.WorkItems == null )
							continue;

						try
						{
							List<WorkItemProperties> nonExistentItems = new List<WorkItemProperties>();
							List<WorkItemProperties> remainItems = new List<WorkItemProperties>();

							//取得したファイルにあるファイルを調べる
							foreach( WorkItemProperties item in folder.WorkItems.Values )
							{
								// An item whose path was seen in neither pass becomes a deletion
								// candidate; all the others are kept.
								if( !fileHash.ContainsKey(item.FilePath.ToLower()) )
								{
									nonExistentItems.Add( item );
								}
								else
								{
									remainItems.Add( item );
								}
							}

							//見つからなかったワークアイテムは、ネットワーク接続状態を調べて削除する
							if( nonExistentItems.Count > 0 )
							{
								isOnline = FolderAccessChecker.GetInstance().IsOnline(folderPathName);

								foreach( WorkItemProperties item in nonExistentItems )
								{
									// A candidate is deleted if its file no longer exists. It is
									// also deleted if it belongs to this folder's path and the
									// folder is now offline, even when the file still exists.
									if( (item.FolderPath.ToLower() == folderPathName.ToLower() && !isOnline)
										|| !File.Exists(item.FilePath) )
									{
										folder.DeleteItem( item, Folder.EventType.RefreshAllItem );
									}
								}
							}

							if( remainItems.Count > 0 )
							{
								foreach( WorkItemProperties item in remainItems )
								{
									// Each item still present is passed to MoveDictationOnFinished
									// for this folder.
									MoveDictationOnFinished( folderPathName, item, false );
								}
							}
						}
						catch(System.Exception ex)
						{
							Logging.Error( CLASSNAME, "RefreshAllItems", String.Empty, ex );
						}
					}
				}
				#endregion

				//フォルダ属性が変更されていた場合、変更を通知する
				if ( CheckChangeFolderAttribute( folderPathName ) )
				{
					FolderReference pcFRef = null; 
					GetPCFolderReference( out pcFRef, folder, true );
					if ( pcFRef != null )
					{
						List<FolderReference> folderRefs = new List<FolderReference>();
						folderRefs.Add( pcFRef );
						SyncNotify syncNotify = new SyncNotify();
						syncNotify.ChangedFolderNotice( folderRefs );
					}
				}

			}//end of while 巡回

			// Deletion runs once per refresh with every folder's candidates together. Passing an
			// empty list resets the reservation list.
			DeleteUnnecessaryManageFile( unnecessaryManageFiles.ToArray() );

			if(lastFolder != null)
			{
				ChangeOnlineStatus( lastFolder );
			}

			// The end notice has endRefresh set, and it is raised for every refresh that passes
			// the initial root check.
			RefreshFolderEventArgs endArgs = new RefreshFolderEventArgs();
			endArgs.type = RefreshFolderEventArgs.RefreshType.Auto;
			endArgs.endRefresh = true;
			FileOperation.Instance.AutoRefreshFolderNoticeInvoke( endArgs );

			//初回リフレッシュ（Logon直後のリフレッシュ）終了
			//２回目以降のリフレッシュで、リフレッシュ対象フォルダを絞り込む
			isFirstAutoRefresh = false;
		}
		/// <summary>キャッシュ生成時に生成された管理ファイルや予約ファイルを
		/// 削除する判断基準となるファイル名リストを作成する</summary>
		/// <param name="files">フォルダの全ファイルリスト（ファイルパス）</param>
		/// <param name="extensions">フォルダに登録されている拡張子リスト</param>
		/// <returns>削除判断基準となるファイス名リスト</returns>
		private string[] ExtractionUnnecessaryManageFile( string[] files, string[] extensions )
		{
			// Null or empty inputs give an empty array, so no management file is reported as
			// stale.
			if( files == null || files.Length == 0 || extensions == null || extensions.Length == 0 )
			{
				return new string[0];
			}

			List<string> returnList = new List<string>();

			//小文字にしておく
			string[] files2 = new string[files.Length];
			for( int ii=0; ii<files.Length; ii++ )
			{
				// Paths are lower-cased so that Array.IndexOf and the extension tests ignore case;
				// the returned paths are lower-case as well.
				files2[ii] = files[ii].ToLower();
			}
			
			string ext, file1, file2, file3;
			foreach( string path in files2 )
			{
				try
				{
					ext = Path.GetExtension(path);
					if( ext != DictationXML.MANAGE_FILE_EXT.ToLower() )
						continue;

					// Cutting off the management extension gives the main file's path. For
					// example, rec01.wav followed by the management extension gives rec01.wav.
					file1 = path.Substring(0, path.Length-DictationXML.MANAGE_FILE_EXT.Length);
					if( Array.IndexOf(files2, file1) >= 0 )
					{
						//取得したファイルリストに本体ファイルがあった場合
						file2 = Path.GetFileNameWithoutExtension(file1);
						if( file2.Length >= 3 )
						{
							// When the main file exists, its management file is stale only if the
							// stem ends in the two-character comment suffix and the file without
							// that suffix also exists. For example, the stem rec01 plus the
							// suffix, with extension .wav, gives file3 as rec01.wav.
							if( file2.Substring(file2.Length-2) == FileOperationUtilities.INSTRUCTION_COMMENT_ADD_NAME.ToLower() )
							{
								//インストラクションコメント管理ファイルの場合、音声ファイルが存在しているかチェック
								file3 = file1.Remove(file1.LastIndexOf('.')-2, 2);
								if( Array.IndexOf(files2, file3) >= 0 )
								{
									returnList.Add( path );
								}
							}
						}
					}
					else
					{
						//本体ファイルが無い場合

						//本体ファイルの拡張子が登録されている拡張子に含まれているか調べる
						ext = Path.GetExtension(file1);
						// When the main file is missing, its management file is stale only if the
						// main file's extension is registered for the folder. Management files for
						// other extensions are left alone.
						foreach( string extension in extensions )
						{
							if( extension.ToLower() == ext )
							{
								//本体ファイルが削除されてしまった管理ファイルを
								//削除する
								returnList.Add( path );
								break;
							}
						}
					}
				}
				catch(System.Exception ex)
				{
					// A path that throws is skipped, and the remaining paths are still examined.
					Logging.Error( CLASSNAME, "DeleteUnnecessaryManageFile", "create delete list", ex );
					continue;
				}
			}

			return returnList.ToArray();
		}

		/// <summary>キャッシュ生成時に生成された管理ファイルや予約ファイルを
		/// 1周目に記録し、2周目に削除する処理</summary>
		/// <param name="files">削除候補の管理ファイルリスト</param>
		private void DeleteUnnecessaryManageFile( string[] files )
		{
			// Clearing the reserve list means a candidate from an earlier refresh must be seen
			// twice again before it is deleted.
			if( files == null || files.Length == 0 )
			{
				//初期化をして終了
				deleteReserveList = new List<string>();
				return;
			}

			List<string> workList = new List<string>();
			for( int ii=0; ii<files.Length; ii++ )
			{
				// Deletion is two-step. A path first seen is only reserved; if the next refresh
				// lists it again, it is deleted. Paths not listed again are dropped from the
				// reserve.
				if( deleteReserveList.Contains(files[ii]) )
				{
					try
					{
						File.Delete( files[ii] );
					}
					catch(System.Exception ex)
					{
						// A path whose delete fails is not reserved again, so it must be seen in
						// two more refreshes before it is retried.
						Logging.Error( CLASSNAME, "DeleteUnnecessaryManageFile", "delete", ex );
						continue;
					}
				}
				else
				{
					workList.Add( files[ii] );
				}
			}
			// The reserve list is replaced, not appended to, so it holds only this refresh's first
			// sightings.
			deleteReserveList = workList;
		}

		/// <summary>ワークアイテムからのフィードバックイベント通知（ファイル監視スレッド）</summary>
		/// <returns>なし</returns>
		private void FolderWatchingTimerThread()
		{
			try
			{
				while( true )
				{
					// Sleeps first and then notifies, so the first notice comes one interval after
					// the thread starts.
					Thread.Sleep( FOLDER_WATCHING_TIMER_INTERVAL );
					NotifyAllWorkItems();
				}
			}
			catch(ThreadAbortException ex)
			{
				// An abort ends the thread with a warning; any other exception ends it after
				// logging, and notices then stop.
				Logging.Warn(  CLASSNAME, "FolderWatchingTimerThread", ex.Message );
				return;
			}
			catch(System.Exception ex)
			{
				Logging.Error( CLASSNAME, "FolderWatchingTimerThread", string.Empty, ex );
			}
		}

		/// <summary>オートリフレッシュを定期的に実行するスレッド</summary>
		/// <returns>なし</returns>
		private void AutoRefreshTimerThread(object param)
		{
			try
			{
				AutoRefreshTimerParam param2 = (AutoRefreshTimerParam)param;
				// The first refresh waits for FirstWaitSeconds; after that the loop sleeps
				// RefreshInterval between refreshes.
				Thread.Sleep( param2.FirstWaitSeconds );

				while( true )
				{
					// Any exception that escapes RefreshAllItemsEx leaves this loop, so periodic
					// refreshes stop after it is logged.
					RefreshAllItemsEx();
					Thread.Sleep( param2.RefreshInterval );
				}
			}
			catch(ThreadAbortException ex)
			{
				Logging.Warn(  CLASSNAME, "AutoRefreshTimerThread", ex.Message );
				return;
			}
			catch(System.Exception ex)
			{
				Logging.Error( CLASSNAME, "AutoRefreshTimerThread", string.Empty, ex );
			}
		}

		private void OnceRefreshTimerThread(object param)
		{
			try
			{
				//パラメータの取得
				int waitSecond = 0;
				if( param is Int32 )
				{
					// The argument is taken as seconds and converted to milliseconds for
					// Thread.Sleep, e.g. 5 becomes 5000.
					waitSecond = ( (Int32)param )*1000;
				}
				else
				{
					// A non-integer argument is logged, but the wait stays 0 and the refresh below
					// still runs.
					Logging.Error( CLASSNAME, "OnceRefreshTimerThread", "引数が不正のため、実行できません" );
				}

				//指定秒数分待機
				Thread.Sleep( waitSecond );

				//オートリフレッシュ
				RefreshAllItemsEx();
			}
			catch(ThreadAbortException ex)
			{
				Logging.Warn(  CLASSNAME, "OnceRefreshTimerThread", ex.Message );
				return;
			}
			catch(System.Exception ex)
			{
				Logging.Error( CLASSNAME, "OnceRefreshTimerThread", string.Empty, ex );
			}
		}
	}
}
