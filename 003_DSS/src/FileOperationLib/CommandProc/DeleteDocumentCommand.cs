/*
 * Deletes a list of documents on a worker thread, always removing their files for good, and
 * reports progress and a final result. ThreadFunc checks the parameter, then holds
 * PCFolderRootSync for the whole loop. For each document it stops on abort or cancel, resolves its
 * folder, asks before deleting a locked one, and deletes its file set under the folder's
 * workItemSync while that folder's watch is suspended. Success removes the cache entry and clears
 * links to it, and failures collect in errorItems, which decides the completion code unless the
 * run was aborted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

using DSS.FileOperationLib.Log;
using DSS.FileOperationLib.CommandParams;
using DSS.PlayerLib;
using DSS.GUIResourceLib;
using DSS.DictationLib;
using DSS.FolderLib;
using DSS.DictationXMLLib;

namespace DSS.FileOperationLib.CommandProc
{
    /// <summary>
    /// Runs as the DeleteDocument async command; progress uses the same item-count percentage as
    /// the dictation delete.
    /// </summary>
    sealed class DeleteDocumentCommand : CommandBase
    {
        const string className = "DeleteDocumentCommand";

        /// <summary>処理順番計算用：分母
        long progresMax = 0;
        /// <summary>処理順番計算用：分子
        long progresCurrent = 0;

        /// <summary>プロキシへの通知で使用するファイル名
        string fileName = "";


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="started">コマンドオブジェクトの作成時刻</param>
        internal DeleteDocumentCommand(DateTime started)
            : base(AsyncCommand.DeleteDocument, started, new TimeSpan(0, 0, 0, 1))
        {
            Logging.Debug(className, "Constructor", Logging.Args(started));
        }

        /// <summary>
        /// 現在の処理順番をイベント発行する。
        /// </summary>
        public sealed override void UpdateProgressNotify()
        {
            long progress = 0;

            long max = Interlocked.Read(ref progresMax);
            long current = Interlocked.Read(ref progresCurrent);

            // ゼロの場合、除算の結果は、+Infinity, -Infinity, or NaN となり、例外にならない。
            if (0 < max)
            {
                // e.g. 2 of 3 documents gives 0.666... * 100 = 66.6, truncated to 66.
                progress = (long)(((double)current / (double)max) * 100);
            }
            SetProgress((int)progress, this.fileName, null, 0);
        }

        /// <summary>
        /// スレッド関数
        /// </summary>
        /// <param name="param">コマンド固有のパラメータ</param>
        public sealed override void ThreadFunc(Object param)
        {
            // For Debug
            if (Thread.CurrentThread.Name == null)
            {
                Thread.CurrentThread.Name = className;
            }

            Logging.Info(className, "ThreadFunc", Logging.Args(param));

            DeleteDocumentParam deleteParam = param as DeleteDocumentParam;

            WorkItemProperties wi = null;
            bool isCanceled = false, isAborted = false;
            ResultCode result = ResultCode.SUCCESS;
            List<ERROR_WORKITEM> errorItems = null;
            ModuleType execModuleType = FileOperation.Instance.Processor.MyModuleType;

            // Invalid or empty input ends the command without sending any completion result.
            if (deleteParam == null || deleteParam.ParentFolder == null || deleteParam.DocumentList == null || deleteParam.DocumentList.Count == 0)
            {
                Logging.Warn(className, "ThreadFunc", ResultCode.COMMAND_PARAM_ERROR.ToString());
                EndProgress();
                AfterProcess(this);
                return;
            }
            // Every listed document counts in the denominator, including ones later skipped
            // without advancing progress.
            Interlocked.Exchange(ref this.progresMax, deleteParam.DocumentList.Count);


            // EndDate再取得の排他
            lock (FileOperation.Instance.Processor.PCFolderRootSync)
            {
                // Unlike the dictation command, the root lock spans all documents, so it is not
                // released between items or while the prompt below waits.
                foreach (DocumentReference dr in deleteParam.DocumentList)
                {
                    isAborted = IsAborted();
                    isCanceled = IsCanceled();
                    if (isAborted || isCanceled)
                    {
                        break;
                    }

                    // 移動元
                    Folder folder = null;


                    // 移動元
                    folder = FileOperation.Instance.Processor.GetFolderAutoJudge(deleteParam.ParentFolder, dr.FilePath);
                    // An unresolved folder skips the document without an error entry or a progress
                    // step.
                    if (folder == null || folder.WorkItems == null)
                    {
                        Logging.Error(className, "ThreadFunc", "Get folder:" + Logging.Str(deleteParam.ParentFolder.TargetPath));
                        continue;
                    }

                    // The folder is already resolved at this point, so a document in a missing
                    // folder is skipped without ever prompting the user.
                    if (dr.IsLocked == true)
                    {
                        this.fileName = dr.FileName;
                        UpdateProgressNotify();

                        string strMsg = String.Format(Glossary.GetString((int)Glossary.ID.CanDeleteUnsaved), dr.FileName);
                        DialogResult answer = showProgress.ShowMessageBox(strMsg, Glossary.GetStringReplace((int)Glossary.ID.ApplicationName),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (answer == DialogResult.No)
                        {
                            continue;
                        }
                    }


                    // 排他して一括処理
                    // ロックしないと、変更を加える時にNotifyする Folder の親フォルダと、変更検知を受け取って変更する時の親フォルダがずれる
                    folder.SuspendWatch();
                    // The finally resumes the watch however the item ends, including the No answer
                    // that skips it after the suspend.
                    try
                    {


                    // ドキュメント削除
                    this.fileName = dr.FileName;
                    UpdateProgressNotify();

                    lock (folder.workItemSync)
                    {
                        WorkItemProperties srcWi = null;

                        // A document missing from the cache is skipped silently but still advances
                        // progress.
                        if (folder.WorkItems.TryGetValue(dr.GetHashKey(), out srcWi) == true)
                        {
                            // 削除
                            result = FileOperationUtilities.DeleteItemFileSet(srcWi, true);
                            if (result == ResultCode.SUCCESS)
                            {
                                // The cache entry is removed only after the file set delete
                                // succeeded, then items linked to the document lose their target.
                                folder.DeleteItem(srcWi, Folder.EventType.Innner);
                                // ドキュメントが音声データを含んでいるかはファイル名の一致が条件
                                FileOperation.Instance.Processor.UpdateLinkedItemTargetFile(srcWi, String.Empty, out bool isChanged);

                            }
                            else
                            {
                                // The error list is created lazily, so a null list at the end
                                // means every found document was deleted.
                                if (errorItems == null)
                                {
                                    errorItems = new List<ERROR_WORKITEM>();
                                }

                                ERROR_WORKITEM errItem;
                                errItem.code = result;
                                errItem.item = srcWi;
                                errItem.strFolderName = "";
                                errorItems.Add(errItem);
                            }

                            // Logged for both outcomes with the current result code.
                            Logging.FailedError(result, className, "ThreadFunc", result.ToString());
                        }
                    }
                    
                    // Runs inside the try, so the progress step happens before the watch resumes.
                    Interlocked.Increment(ref this.progresCurrent);
                    UpdateProgressNotify();

                    }
                    finally
                    {
                    folder.ResumeWatch();
                    }
                } // ～foreach（ドキュメントループ）

            } // ～lock(FileOperation.Instance.Processor.PCFolderRootSync)

            // Abort is read again here because it may have been set during the last document.
            isAborted = IsAborted();
            if (isAborted == false)
            {
                isCanceled = IsCanceled();
            }

            // An aborted run sends no completion notice; a canceled one reports SUCCESS or
            // DELETE_FAILED_ERROR according to errorItems.
            if (isAborted == false)
            {
                FileOperation.Instance.Processor.NotifyAllWorkItems();
                EndProgress();
                if (errorItems != null && 0 < errorItems.Count)
                {
                    FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(AsyncCommand.DeleteDocument, ResultCode.DELETE_FAILED_ERROR, errorItems);
                }
                else
                {
                    FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(AsyncCommand.DeleteDocument, ResultCode.SUCCESS, errorItems);
                }
            }

            // Runs on every normal exit from the loop, whether aborted, canceled or completed.
            AfterProcess(this);

        } // ～ThreadFunc

    } // ～class DeleteDocumentCommand

} // ～namespace DSS.FileOperationLib.CommandProc
