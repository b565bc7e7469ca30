/*
 * Holds the last known state of each account in a list shared between threads. Entries are
 * addressed either by position or by an AccountInfoStruct whose AccountName and ModuleName act as
 * the key. Reads and writes lock SyncRoot. A lookup by key is a linear scan, and a write by key
 * replaces the matching entry or appends a new one.
 */
#region
using System.Collections;
#endregion

namespace UAService
{
    internal class AccountTable : ArrayList
    {
        #region AccountTable
        /// <summary>
        /// The getter returns AccountInfoStruct(null) for a null key, an unsupported key type or no
        /// match, so callers test AccountName for null to detect a miss. An int key reads by
        /// position and throws ArgumentOutOfRangeException outside 0 to Count-1.
        /// </summary>
        public AccountInfoStruct this[object objIndex]
        {
            get
            {
                AccountInfoStruct ReturnStruct = new AccountInfoStruct(null);

                lock (SyncRoot)
                {
                    if (null != objIndex)
                    {
                        if (typeof(int) == objIndex.GetType())
                        {
                            int intIndex = (int)objIndex;

                            ReturnStruct = (AccountInfoStruct)base[intIndex];
                        }
                        else if (typeof(AccountInfoStruct) == objIndex.GetType())
                        {
                            foreach (object obj in this)
                            {
                                // Names are compared with the string == operator, so matching is
                                // ordinal and case-sensitive, and the first match wins.
                                if (((AccountInfoStruct)obj).AccountName == ((AccountInfoStruct)objIndex).AccountName
                                && ((AccountInfoStruct)obj).ModuleName == ((AccountInfoStruct)objIndex).ModuleName)
                                {
                                    ReturnStruct = (AccountInfoStruct)obj;
                                    break;
                                }
                            }
                        }
                    }
                }
                return ReturnStruct;
            }
            set
            {
                lock (SyncRoot)
                {
                    int intFound = -1;
                    int intCount = base.Count;
                    // Only AccountInfoStruct keys write anything; an int key leaves the table
                    // unchanged.
                    if (typeof(AccountInfoStruct) == objIndex.GetType())
                    {
                        for (int i = 0; i < intCount; i++)
                        {
                            if (((AccountInfoStruct)base[i]).AccountName == ((AccountInfoStruct)objIndex).AccountName
                                && ((AccountInfoStruct)base[i]).ModuleName == ((AccountInfoStruct)objIndex).ModuleName)
                            {
                                intFound = i;
                                break;
                            }
                        }
                        // Example: with entries (a,m1) and (b,m1), key (b,m1) gives intFound 1 and
                        // overwrites that entry; key (c,m1) gives -1 and appends at index 2.
                        if (0 <= intFound)
                        {
                            base[intFound] = value;
                        }
                        else
                        {
                            base.Add(value);
                        }
                    }
                }
            }
        }
        #endregion AccountTable
    }
}
