/*
 * Holds pending folder notifications so that one thread can record them and another can collect
 * them later. It keeps a first-in-first-out queue of raw FileSystemWatcher events, three keyed
 * collections of WorkItemProperties for added, changed and deleted items, and one collection of
 * bare paths. Each collection has its own lock object, so work on one kind never waits on another.
 * Register calls overwrite any entry with the same key, which collapses repeated notices for one
 * item into the latest. Get calls copy the values out and can clear them in the same locked step,
 * which lets a consumer drain a whole kind at once.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using DSS.FileOperationLib;
using DSS.FileOperationLib.FolderAttributes;
using DSS.FileOperationLib.Log;

using DSS.DictationLib;

namespace DSS.FolderLib
{
    internal class NotifyEventControler
    {
        private const string className = "NotifyEventControler";
        /// <summary>
        /// Keyed by item.GetHashKey(), so two items with equal keys occupy one slot and the later
        /// registration wins.
        /// </summary>
        private Dictionary<string, WorkItemProperties> addNoticeWaitings = new Dictionary<string,WorkItemProperties>();
        private object addNoticeSync = new object();
        private Dictionary<string, WorkItemProperties> changeNoticeWaitings = new Dictionary<string,WorkItemProperties>();
        private object changeNoticeSync = new object();
        private Dictionary<string, WorkItemProperties> deleteNoticeWaitings = new Dictionary<string,WorkItemProperties>();
        private object deleteNoticeSync = new object();
        /// <summary>
        /// The key is the lowercased path and the value is the spelling last registered. For
        /// example, registering "C:\A.txt" and then "c:\a.txt" leaves one entry whose value is
        /// "c:\a.txt".
        /// </summary>
        private Dictionary<string, string> otherNoticeWaitings = new Dictionary<string,string>();
        private object otherNoticeSync = new object();

        // FileSystemWatcherのイベントを登録するキュー
        private Queue<FileSystemEventArgs> changedEventsQueue = new Queue<FileSystemEventArgs>();
        /// <summary>
        /// Queue&lt;T&gt; is not thread-safe, so every enqueue and dequeue goes through this lock.
        /// </summary>
        private object changedEventsSync = new object();
        


        #region FolderChangedEvents
        /// <summary>
        /// A failure is logged and not rethrown, so the caller never sees an exception and the
        /// event is simply not queued.
        /// </summary>
        internal void RegisterFolderChangedEvents(FileSystemEventArgs eventArg)
        {
            lock ( this.changedEventsSync )
            {
                try
                {
                    this.changedEventsQueue.Enqueue(eventArg);
                    
                }
                catch ( Exception exp )
                {
                    Logging.Error(className, "RegisterFolderChangedEvents", string.Empty, exp);
                }
            }
        }
        /// <summary>
        /// Non-blocking poll that removes at most one event, oldest first. It returns false with
        /// eventArg null when the queue is empty, so a caller can loop until false to drain it.
        /// Exceptions are swallowed silently and also report false.
        /// </summary>
        internal bool GetFolderChangedEvents(out FileSystemEventArgs eventArg)
        {
            bool ret = false;
            eventArg = null;

            lock ( this.changedEventsSync )
            {
                try
                {
                    if ( this.changedEventsQueue.Count > 0 )
                    {
                        eventArg = this.changedEventsQueue.Dequeue();
                        ret = true;
                    }
                }
                catch ( Exception )
                {
                }
            }

            return ret;
        }
        #endregion

        #region AddNotice       // 新規ファイルの追加通知。WorkItemPropertiesを登録してイベントなどに使用
        internal void RegisterAddNotice(WorkItemProperties item)
        {
            lock (this.addNoticeSync)
            {
                try
                {
                    // The indexer assignment adds a new entry or replaces an existing one, so
                    // registering twice does not throw. A null item fails in GetHashKey and is
                    // only logged.
                    this.addNoticeWaitings[item.GetHashKey()] = item;
                }
                catch (Exception exp)
                {
                    Logging.Error(className, "RegisterAddNotice", string.Empty, exp);
                }
            }
        }

        internal void RemoveAddNotice(WorkItemProperties item)
        {
            lock (this.addNoticeSync)
            {
                try
                {
                    // Removing a key that is not present just returns false, so a missing entry
                    // raises no error.
                    this.addNoticeWaitings.Remove(item.GetHashKey());
                }
                catch (Exception exp)
                {
                    Logging.Error(className, "RemoveAddNotice", string.Empty, exp);
                }
            }
        }
        /// <summary>
        /// The out parameter must be assigned before the lock, and the list is then replaced by a
        /// snapshot. Copying under the lock lets the caller walk the list while other threads keep
        /// registering. With remove true, the copy and the clear happen atomically, so an item
        /// registered concurrently lands either in this list or in the next call. There is no
        /// try/catch here, so any exception reaches the caller.
        /// </summary>
        internal void GetAddNotice(bool remove, out List<WorkItemProperties> itemList)
        {
            itemList = new List<WorkItemProperties>();

            lock (this.addNoticeSync)
            {
                itemList = new List<WorkItemProperties>(this.addNoticeWaitings.Values);
                if (remove)
                {
                    this.addNoticeWaitings.Clear();
                }
            }
        }
        #endregion

        #region ChangeNotice    // フォルダ内のファイルの状態変化の通知。AddNoticeとの区分が不明確
        /// <summary>
        /// Same overwrite-by-key rule as RegisterAddNotice, but on its own dictionary and lock.
        /// </summary>
        internal void RegisterChangeNotice(WorkItemProperties item)
        {
            lock (this.changeNoticeSync)
            {
                try
                {
                    this.changeNoticeWaitings[item.GetHashKey()] = item;
                }
                catch (Exception exp)
                {
                    Logging.Error(className, "RegisterChangeNotice", string.Empty, exp);
                }
            }
        }
        internal void RemoveChangeNotice(WorkItemProperties item)
        {
            lock (this.changeNoticeSync)
            {
                try
                {
                    this.changeNoticeWaitings.Remove(item.GetHashKey());
                }
                catch (Exception exp)
                {
                    Logging.Error(className, "RemoveChangeNotice", string.Empty, exp);
                }
            }
        }
        /// <summary>
        /// Snapshot-then-optional-clear under changeNoticeSync, with the same atomicity as
        /// GetAddNotice.
        /// </summary>
        internal void GetChangeNotice(bool remove, out List<WorkItemProperties> itemList)
        {
            itemList = new List<WorkItemProperties>();

            lock (this.changeNoticeSync)
            {
                itemList = new List<WorkItemProperties>(this.changeNoticeWaitings.Values);
                if (remove)
                {
                    this.changeNoticeWaitings.Clear();
                }
            }
        }
        #endregion
        #region DeleteNotice    // 削除の通知
        /// <summary>
        /// Overwrite-by-key into the delete collection, with failures logged and not thrown.
        /// </summary>
        internal void RegisterDeleteNotice(WorkItemProperties item)
        {
            lock (this.deleteNoticeSync)
            {
                try
                {
                    this.deleteNoticeWaitings[item.GetHashKey()] = item;
                }
                catch (Exception exp)
                {
                    Logging.Error(className, "RegisterDeleteNotice", string.Empty, exp);
                }
            }
        }
        internal void RemoveDeleteNotice(WorkItemProperties item)
        {
            lock (this.deleteNoticeSync)
            {
                try
                {
                    this.deleteNoticeWaitings.Remove(item.GetHashKey());
                }
                catch (Exception exp)
                {
                    Logging.Error(className, "RemoveDeleteNotice", string.Empty, exp);
                }
            }
        }
        /// <summary>
        /// Drains or copies the delete collection in one locked step.
        /// </summary>
        internal void GetDeleteNotice(bool remove, out List<WorkItemProperties> itemList)
        {
            itemList = new List<WorkItemProperties>();

            lock (this.deleteNoticeSync)
            {
                itemList = new List<WorkItemProperties>(this.deleteNoticeWaitings.Values);
                if (remove)
                {
                    this.deleteNoticeWaitings.Clear();
                }
            }
        }
        #endregion

        #region OtheerNotice    // ファイル名のみのイベント。削除したファイルのパスの登録などに使用
        internal void RegisterOtherNotice(string path)
        {
            // A null path is dropped before locking, because the ToLower call below would throw on
            // it.
            if ( path == null )
            {
                return;
            }

            lock (this.otherNoticeSync)
            {
                try
                {
                    // Lowercasing the key makes paths that differ only in letter case count as one
                    // entry. ToLower uses the current culture.
                    this.otherNoticeWaitings[path.ToLower()] = path;
                }
                catch (Exception exp)
                {
                    Logging.Error(className, "RegisterOtherNotice", string.Empty, exp);
                }
            }
        }
        internal void RemoveOtherNotice(string path)
        {
            if ( path == null )
            {
                return;
            }

            lock (this.otherNoticeSync)
            {
                try
                {
                    // 小文字に変換して登録されたパスを削除
                    this.otherNoticeWaitings.Remove(path.ToLower());
                }
                catch (Exception exp)
                {
                    Logging.Error(className, "RemoveOtherNotice", string.Empty, exp);
                }
            }
        }
        /// <summary>
        /// The list holds the stored original spellings, not the lowercased keys.
        /// </summary>
        internal void GetOtherNotice(bool remove, out List<string> itemList)
        {
            itemList = new List<string>();

            lock (this.otherNoticeSync)
            {
                itemList = new List<string>(this.otherNoticeWaitings.Values);
                if (remove)
                {
                    this.otherNoticeWaitings.Clear();
                }
            }
        }
        #endregion
    }
}
