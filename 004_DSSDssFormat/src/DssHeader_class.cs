/*
 * Exposes a header's index marks and verbal comments through objects that borrow the handle and
 * VPN flag of a DssHeaderControl, and picks the _VPN or plain wrapper entry point on each call.
 * Both collection classes read through a fixed 32-slot buffer and cut the list at the first
 * 0xFFFFFFFF entry. They write by converting the whole managed array. Every member records its
 * outcome in the control's lastErrorResult. The properties pass failures to the control's throw
 * helper, while Insert and Delete return the code instead, and DssHeaderException carries a
 * DssHeaderResult and prints it as its enum name.
 */
using System;

namespace DSS.DssFormat
{
    /// <summary>
    /// DssHeaderIndexMarks
    /// </summary>
    public sealed class DssHeaderIndexMarks
    {
        /// <summary>
        /// Owner whose lastErrorResult field receives the outcome of every member of this class; it
        /// also supplies the handle and mode at construction.
        /// </summary>
        private DssHeaderControl control;
        /// <summary>
        /// Copied once in the constructor; zero means no header is open, and then every member
        /// skips the wrapper and reports ErrorFail.
        /// </summary>
        private uint handle;
        /// <summary>
        /// Selects the _VPN wrapper entry points; readonly, so one instance never switches modes.
        /// </summary>
        private readonly bool isVpnMode;
        /// <summary>
        /// -1 means not yet fetched; nothing resets it back to -1, so Capacity queries the wrapper
        /// at most once per instance.
        /// </summary>
        private int capacity = -1;

        /// <summary>
        /// Snapshots the control's handle and mode, so changes made to the control afterwards are
        /// not seen by this object.
        /// </summary>
        internal DssHeaderIndexMarks(DssHeaderControl control)
        {
            this.control = control;
            this.handle = control.Handle;
            this.isVpnMode = control.IsVpnMode;
        }

        ~DssHeaderIndexMarks()
        {
        }

        /// <summary>
        /// Get capacity of index marks
        /// </summary>
        public int Capacity
        {
            get
            {
                if (capacity == -1)
                {
                    DssHeaderResult result = DssHeaderResult.ErrorFail;

                    // Set before the call so that, whether the first read succeeds or fails, later
                    // reads return the cached value without calling the wrapper; a failed first
                    // read leaves 0.
                    capacity = 0;
                    if (handle != 0)
                    {
                        uint value = 0;
                        if(isVpnMode)
                            result = DssFormatWrapper.DssGetIndexMarkCapacity_VPN(handle, out value);
                        else
                            result = DssFormatWrapper.DssGetIndexMarkCapacity(handle, out value);
                        // Only a successful call replaces the 0 with the reported value.
                        if (result == DssHeaderResult.Success)
                            capacity = (int)value;
                    }
                    // Stored on the control before the throw helper runs, so the control keeps
                    // this outcome even if the helper raises.
                    control.lastErrorResult = result;
                    DssHeaderControl.ThrowExceptionForHeaderResult(result);
                }
                return capacity;
            }
        }

        /// <summary>
        /// Get or set index marks
        /// </summary>
        public int[] Items
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;

                int[] items = new int[0];
                if (handle != 0)
                {
                    // Fixed 32-slot buffer, with 32 also passed to the wrapper as its size.
                    uint[] mark = new uint[32];
                    uint length = 0;
                    if (isVpnMode)
                        result = DssFormatWrapper.DssGetIndexMarks_VPN(handle, mark, out length, 32);
                    else
                        result = DssFormatWrapper.DssGetIndexMarks(handle, mark, out length, 32);
                    if (result == DssHeaderResult.Success)
                    {
                        int index;
                        int count = 0;

                        // Counts entries up to the returned length, stopping at the first
                        // 0xFFFFFFFF, which the code treats as an end marker. Example: length 4
                        // holding {120, 300, 0xFFFFFFFF, 500} gives count 2, and the result is
                        // {120, 300}.
                        for (index = 0; index < length; index++)
                        {
                            if (mark[index] == 0xFFFFFFFF)
                                break;
                            count++;
                        }
                        items = new int[count];
                        // Each uint is cast to int; in the default unchecked context, values above
                        // int.MaxValue come out negative.
                        for (index = 0; index < count; index++)
                            items[index] = (int)mark[index];
                    }
                }
                control.lastErrorResult = result;
                DssHeaderControl.ThrowExceptionForHeaderResult(result);
                // An empty array is returned when the handle is zero or the call fails, provided
                // the throw helper returns normally.
                return items;
            }
            set
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;

                if (handle != 0)
                {
                    // A null value becomes an empty array, so the wrapper is still called, with
                    // length 0, instead of being skipped.
                    uint[] mark = new uint[0];
                    if (value != null)
                    {
                        mark = new uint[value.Length];
                        // Each int is cast to uint; in the default unchecked context -1 becomes
                        // 0xFFFFFFFF, the value the getter stops at.
                        for (int index = 0; index < value.Length; index++)
                            mark[index] = (uint)value[index];
                    }
                    // The array is passed whole with its own length; unlike the getter, no
                    // 32-entry limit is applied here.
                    if (isVpnMode)
                        result = DssFormatWrapper.DssSetIndexMarks_VPN(handle, mark, (uint)mark.Length);
                    else
                        result = DssFormatWrapper.DssSetIndexMarks(handle, mark, (uint)mark.Length);
                }
                control.lastErrorResult = result;
                DssHeaderControl.ThrowExceptionForHeaderResult(result);
            }
        }

        /// <summary>
        /// Insert index mark at position
        /// </summary>
        /// <param name="position">position to insert index mark</param>
        public DssHeaderResult Insert(int position)
        {
            // Unlike the properties, Insert and Delete never call the throw helper; callers must
            // check the returned code.
            DssHeaderResult result = DssHeaderResult.ErrorFail;

            if (handle != 0)
            {
                // Any exception from the wrapper call is caught and discarded, leaving result at
                // ErrorFail, which is then recorded and returned.
                try
                {
                    // position is cast to uint, so a negative position reaches the wrapper as a
                    // large value, for example -1 as 4294967295.
                    if (isVpnMode)
                        result = DssFormatWrapper.DssInsertIndexMark_VPN(handle, (uint)position);
                    else
                        result = DssFormatWrapper.DssInsertIndexMark(handle, (uint)position);
                }
                catch (Exception)
                {
                }
            }
            // Recorded on every path, including a zero handle, so lastErrorResult always reflects
            // this call.
            control.lastErrorResult = result;

            return result;
        }

        /// <summary>
        /// Delete index mark at position
        /// </summary>
        /// <param name="position">position of index marks</param>
        public DssHeaderResult Delete(int position)
        {
            // Same shape as Insert: the result starts as ErrorFail and stays there on a zero
            // handle or a swallowed exception.
            DssHeaderResult result = DssHeaderResult.ErrorFail;

            if (handle != 0)
            {
                try
                {
                    if (isVpnMode)
                        result = DssFormatWrapper.DssDeleteIndexMark_VPN(handle, (uint)position);
                    else
                        result = DssFormatWrapper.DssDeleteIndexMark(handle, (uint)position);
                }
                catch (Exception)
                {
                }
            }
            control.lastErrorResult = result;

            return result;
        }
    }

    /// <summary>
    /// DssHeaderVerbalComments
    /// </summary>
    public sealed class DssHeaderVerbalComments
    {
        /// <summary>
        /// Plays the same role as in DssHeaderIndexMarks: it is the target of lastErrorResult and
        /// the source of handle and mode.
        /// </summary>
        private DssHeaderControl control;
        private uint handle;
        private readonly bool isVpnMode;
        /// <summary>
        /// -1 means not yet fetched; as with index marks, the first read caches its result, and a
        /// failure caches 0.
        /// </summary>
        private int capacity = -1;

        internal DssHeaderVerbalComments(DssHeaderControl control)
        {
            this.control = control;
            this.handle = control.Handle;
            this.isVpnMode = control.IsVpnMode;
        }

        ~DssHeaderVerbalComments()
        {
        }

        /// <summary>
        /// Get capacity of verbal comments
        /// </summary>
        public int Capacity
        {
            get
            {
                if (capacity == -1)
                {
                    DssHeaderResult result = DssHeaderResult.ErrorFail;

                    // Zeroed before the wrapper call so that a failed first read is not retried by
                    // later reads.
                    capacity = 0;
                    if (handle != 0)
                    {
                        uint value = 0;
                        if(isVpnMode)
                            result = DssFormatWrapper.DssGetVerbalCommentCapacity_VPN(handle, out value);
                        else
                            result = DssFormatWrapper.DssGetVerbalCommentCapacity(handle, out value);
                        if (result == DssHeaderResult.Success)
                            capacity = (int)value;
                    }
                    control.lastErrorResult = result;
                    DssHeaderControl.ThrowExceptionForHeaderResult(result);
                }
                return capacity;
            }
        }

        /// <summary>
        /// Get or set verbal comments
        /// </summary>
        public DssVerbalComment[] Items
        {
            get
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;

                DssVerbalComment[] comments = new DssVerbalComment[0];
                if (handle != 0)
                {
                    // Fixed buffer of 32 native comment records; 32 is also passed to the wrapper
                    // as its capacity.
                    DssFormatWrapper.DSSVERBALCOMMENT[] comment = new DssFormatWrapper.DSSVERBALCOMMENT[32];
                    uint length = 0;
                    if (isVpnMode)
                        result = DssFormatWrapper.DssGetVerbalComments_VPN(handle, comment, out length, 32);
                    else
                        result = DssFormatWrapper.DssGetVerbalComments(handle, comment, out length, 32);
                    if (result == DssHeaderResult.Success)
                    {
                        int index;
                        int count = 0;

                        // Stops at the first record whose start or end equals 0xFFFFFFFF. Example:
                        // length 3 holding (0, 500), (900, 0xFFFFFFFF), (1200, 1500) gives count
                        // 1, so only (0, 500) is returned.
                        for (index = 0; index < length; index++)
                        {
                            if (comment[index].StartTime == 0xFFFFFFFF || comment[index].EndTime == 0xFFFFFFFF)
                                break;
                            count++;
                        }
                        comments = new DssVerbalComment[count];
                        for (index = 0; index < count; index++)
                        {
                            // Start and end are cast from uint to int separately; values above
                            // int.MaxValue turn negative in the default unchecked context.
                            comments[index].StartTime = (int)comment[index].StartTime;
                            comments[index].EndTime = (int)comment[index].EndTime;
                        }
                    }
                }
                control.lastErrorResult = result;
                DssHeaderControl.ThrowExceptionForHeaderResult(result);
                return comments;
            }
            set
            {
                DssHeaderResult result = DssHeaderResult.ErrorFail;

                if (handle != 0)
                {
                    // A null value becomes an empty record array, so the wrapper is called with
                    // length 0.
                    DssFormatWrapper.DSSVERBALCOMMENT[] comment = new DssFormatWrapper.DSSVERBALCOMMENT[0];
                    if (value != null)
                    {
                        comment = new DssFormatWrapper.DSSVERBALCOMMENT[value.Length];
                        for (int index = 0; index < value.Length; index++)
                        {
                            // Times are cast from int to uint; a negative time such as -1 becomes
                            // 0xFFFFFFFF, which the getter treats as the end of the list.
                            comment[index].StartTime = (uint)value[index].StartTime;
                            comment[index].EndTime = (uint)value[index].EndTime;
                        }
                    }
                    if(isVpnMode)
                        result = DssFormatWrapper.DssSetVerbalComments_VPN(handle, comment, (uint)comment.Length);
                    else
                        result = DssFormatWrapper.DssSetVerbalComments(handle, comment, (uint)comment.Length);
                }
                control.lastErrorResult = result;
                DssHeaderControl.ThrowExceptionForHeaderResult(result);
            }            
        }

        /// <summary>
        /// Insert verbal comment
        /// </summary>
        /// <param name="comment">verbal comment to insert</param>
        public DssHeaderResult Insert(DssVerbalComment comment)
        {
            DssHeaderResult result = DssHeaderResult.ErrorFail;

            if (handle != 0)
            {
                try
                {
                    // The managed comment is copied field by field into the wrapper's record, with
                    // int to uint casts, and passed by reference.
                    DssFormatWrapper.DSSVERBALCOMMENT value;

                    value.StartTime = (uint)comment.StartTime;
                    value.EndTime = (uint)comment.EndTime;
                    if (isVpnMode)
                        result = DssFormatWrapper.DssInsertVerbalComment_VPN(handle, ref value);
                    else
                        result = DssFormatWrapper.DssInsertVerbalComment(handle, ref value);
                }
                catch (Exception)
                {
                }
            }
            control.lastErrorResult = result;

            return result;
        }

        /// <summary>
        /// Delete verbal comment at position
        /// </summary>
        /// <param name="position">position of verbal comments</param>
        public DssHeaderResult Delete(int position)
        {
            // Same as Insert: a zero handle or a swallowed exception leaves ErrorFail, which is
            // recorded and returned.
            DssHeaderResult result = DssHeaderResult.ErrorFail;

            if (handle != 0)
            {
                try
                {
                    if (isVpnMode)
                        result = DssFormatWrapper.DssDeleteVerbalComment_VPN(handle, (uint)position);
                    else
                        result = DssFormatWrapper.DssDeleteVerbalComment(handle, (uint)position);
                }
                catch (Exception)
                {
                }
            }
            control.lastErrorResult = result;

            return result;
        }
    }

    /// <summary>
    /// Exceptions for DssHeader
    /// </summary>
    public sealed class DssHeaderException : Exception
    {
        /// <summary>
        /// The result code this exception was built from, exposed read-only through HeaderResult.
        /// </summary>
        private DssHeaderResult headerResult;

        /// <summary>
        /// Without a message argument, the base Exception supplies its default message.
        /// </summary>
        internal DssHeaderException(DssHeaderResult result)
        {
            headerResult = result;
        }

        internal DssHeaderException(DssHeaderResult result, string str)
            : base(str)
        {
            headerResult = result;
        }

        /// <summary>
        /// Get DssHeaderResult cause this exception
        /// </summary>
        public DssHeaderResult HeaderResult
        {
            get { return headerResult; }
        }

        /// <summary>
        /// String representation of DssHeaderResult
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string result = "";

            // Results that have no case, such as ErrorProtect or HandleNotCreated, leave the empty
            // string, so ToString returns "".
            switch (headerResult)
            {
                // Aliases such as OK or SUCCESS share Success's value, so they also print
                // "Success"; the same holds for every alias of a listed result.
                case DssHeaderResult.Success:
                    result = "Success";
                    break;
                case DssHeaderResult.ErrorFail:
                    result = "ErrorFail";
                    break;
                case DssHeaderResult.ErrorInvalidAudio:
                    result = "ErrorInvalidAudio";
                    break;
                case DssHeaderResult.ErrorInvalidParam:
                    result = "ErrorInvalidParam";
                    break;
                case DssHeaderResult.ErrorFileNotFound:
                    result = "ErrorFileNotFound";
                    break;
                case DssHeaderResult.ErrorFileBroken:
                    result = "ErrorFileBroken";
                    break;
                case DssHeaderResult.ErrorFileOpenFailed:
                    result = "ErrorFileOpenFailed";
                    break;
                case DssHeaderResult.ErrorWriteFault:
                    result = "ErrorWriteFault";
                    break;
                case DssHeaderResult.ErrorReadFault:
                    result = "ErrorReadFault";
                    break;
                case DssHeaderResult.ErrorReadOnly:
                    result = "ErrorReadOnly";
                    break;
                case DssHeaderResult.ErrorLockedFile:
                    result = "ErrorLockedFile";
                    break;
                case DssHeaderResult.ErrorNoDiskSpace:
                    result = "ErrorNoDiskSpace";
                    break;
                case DssHeaderResult.ErrorFileIO:
                    result = "ErrorFileIO";
                    break;
                case DssHeaderResult.ErrorNoHeader:
                    result = "ErrorNoHeader";
                    break;
                case DssHeaderResult.ErrorNoOptionalHeader:
                    result = "ErrorNoOptionalHeader";
                    break;
                case DssHeaderResult.ErrorOtherLicenseHeader:
                    result = "ErrorOtherLicenseHeader";
                    break;
                case DssHeaderResult.ErrorNoData:
                    result = "ErrorNoData";
                    break;
                case DssHeaderResult.ErrorHeaderParam:
                    result = "ErrorHeaderParam";
                    break;
                case DssHeaderResult.ErrorNotInserted:
                    result = "ErrorNotInserted";
                    break;
                case DssHeaderResult.ErrorNotDeleted:
                    result = "ErrorNotDeleted";
                    break;
                case DssHeaderResult.ErrorBufferOver:
                    result = "ErrorBufferOver";
                    break;
                case DssHeaderResult.ErrorHasDRMWma:
                    result = "ErrorHasDRMWma";
                    break;
                case DssHeaderResult.ErrorInvalidWmafile:
                    result = "ErrorInvalidWmafile";
                    break;
                case DssHeaderResult.ErrorNotSupport:
                    result = "ErrorNotSupport";
                    break;
                case DssHeaderResult.ErrorEncrypted:
                    result = "ErrorEncrypted";
                    break;
                case DssHeaderResult.ErrorDecrypt:
                    result = "ErrorDecrypt";
                    break;
                case DssHeaderResult.ErrorInvalidPassword:
                    result = "ErrorInvalidPassword";
                    break;
                case DssHeaderResult.ErrorMemAlloc:
                    result = "ErrorMemAlloc";
                    break;
            }
            return result;
        }
    }
}
