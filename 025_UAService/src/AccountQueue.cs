/*
 * Provides a queue of account-state items shared by several threads, taking the queue's SyncRoot
 * lock for each add and remove.
 */
#region
using System.Collections;
#endregion

namespace UAService
{
    internal class AccountQueue : Queue
    {
        #region AccountQueue
        /// <summary>
        /// Hides the base object overload with an empty body, so an item passed as a plain object
        /// is not stored.
        /// </summary>
        public void Enqueue(object obj)
        {
        }
        public void Enqueue(AccountQueueStruct structSetData)
        {
            lock (SyncRoot)
            {
                base.Enqueue(structSetData);
            }
        }
        public AccountQueueStruct Dequeue()
        {
            AccountQueueStruct retStruct;

            lock (SyncRoot)
            {
                if (0 < Count)
                {
                    retStruct = (AccountQueueStruct)base.Dequeue();
                }
                else
                {
                    // An empty queue yields a default item instead of the exception the base
                    // Dequeue would throw.
                    retStruct = new AccountQueueStruct();
                }
            }

            return retStruct;
        }
        #endregion AccountQueue
    }
}
