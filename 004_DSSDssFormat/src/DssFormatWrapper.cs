/*
 * Declares the managed bindings to a native library that reads and edits the header fields of DSS
 * files, along with the packed structs those calls exchange. DssOpenFileW or DssOpenFileA writes a
 * 32-bit handle through its out parameter. Each per-file getter and setter takes that handle as
 * its first argument, and DssCloseFile takes it back. Encryption and decryption take file paths
 * instead of a handle. Every function is declared twice: once bound to DssFormat.dll, and once,
 * under the Windows CE region, bound by EntryPoint to the same export name with a _VPN suffix on
 * the managed name. Each call reports its outcome through a DssHeaderResult return value, and the
 * class contains no logic that chooses between the two libraries.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace DSS.DssFormat
{
    #region Wrapped
    /// <summary>
    /// Holds only static extern declarations and nested struct types. The private constructor below
    /// prevents instances, so every member is reached through the type name. The class is internal,
    /// so it is visible only inside its own assembly.
    /// </summary>
    internal class DssFormatWrapper
    {
        #region For Win32
        /// <summary>
        /// Neither this call nor DssHeaderFinalize takes a handle or any argument, so both act
        /// independently of any opened file.
        /// </summary>
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssHeaderInitialize();
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssHeaderFinalize();

        /// <summary>
        /// Unicode variant: the path is passed as a null-terminated UTF-16 pointer, so characters
        /// outside the ANSI code page reach the native side unchanged. The uint written to handle
        /// is the value every per-file call below takes as its first argument.
        /// </summary>
        [DllImport("DssFormat.dll", CharSet = CharSet.Unicode)]
        internal static extern DssHeaderResult DssOpenFileW(out uint handle, [In, MarshalAs(UnmanagedType.LPWStr)] string path);
        /// <summary>
        /// ANSI variant: the marshaller converts the path to the system ANSI code page before the
        /// call. Characters that code page cannot represent are replaced by a best-fit or '?'
        /// character, so such a path may name a different file or none at all.
        /// </summary>
        [DllImport("DssFormat.dll", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssOpenFileA(out uint handle, [In, MarshalAs(UnmanagedType.LPStr)] string path);

        /// <summary>
        /// Takes the handle by value. Nothing on the managed side records which handles are open,
        /// so pairing each open with a close is left to the caller.
        /// </summary>
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssCloseFile(uint handle);

        /// <summary>
        /// Reads the whole fixed header block in one call, as an alternative to the per-field
        /// getters below. The struct's string fields are converted according to the struct's own
        /// layout, not the CharSet on this method.
        /// </summary>
        [DllImport("DssFormat.dll", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssGetHeaderInfo(uint handle, out DSSHEADERINFO info);
        /// <summary>
        /// Passed by ref so the native side reads the caller's whole struct. AuthorID and TypistID
        /// longer than 16 characters are cut to fit their 17-char inline slots. An IndexMarks array
        /// shorter than 32 entries makes the marshaller throw before any native code runs.
        /// </summary>
        [DllImport("DssFormat.dll", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssSetHeaderInfo(uint handle, ref DSSHEADERINFO info);

        /// <summary>
        /// Same whole-block pattern for the optional header. DSSOPTIONALINFO embeds fixed arrays of
        /// 10 option items and 32 verbal comments inline, so these arrays carry no separate
        /// pointer.
        /// </summary>
        [DllImport("DssFormat.dll", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssGetOptionalHeaderInfo(uint handle, out DSSOPTIONALINFO optional);
        [DllImport("DssFormat.dll", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssSetOptionalHeaderInfo(uint handle, ref DSSOPTIONALINFO optional);

        /// <summary>
        /// No setter is declared for file format, encryption status, license ID, quality or
        /// recording start time. These values can only be read through the single-field calls, and
        /// LicenseID also arrives inside DSSHEADERINFO.
        /// </summary>
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetFileFormat(uint handle, out uint format);

        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetEncryptStatus(uint handle, out uint encrypt);

        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetLicenseID(uint handle, out uint licenseId);
        /// <summary>
        /// The native side gets a buffer sized from the StringBuilder's Capacity and receives no
        /// length argument, so that capacity is the only bound on what it may write. The matching
        /// DSSHEADERINFO field reserves 17 chars. After the call the ANSI buffer is converted back
        /// into the builder.
        /// </summary>
        [DllImport("DssFormat.dll", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssGetAuthorID(uint handle, StringBuilder authorId);
        /// <summary>
        /// The string is converted to ANSI and passed as a null-terminated pointer. Unlike the
        /// struct route through DssSetHeaderInfo, the managed side does not truncate it, so any
        /// length limit is left to the native side.
        /// </summary>
        [DllImport("DssFormat.dll", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssSetAuthorID(uint handle, [In, MarshalAs(UnmanagedType.LPStr)] string authorId);
        [DllImport("DssFormat.dll", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssGetTypistID(uint handle, StringBuilder typistId);
        [DllImport("DssFormat.dll", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssSetTypistID(uint handle, [In, MarshalAs(UnmanagedType.LPStr)] string typistId);
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetJobNumber(uint handle, out uint number);
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssSetJobNumber(uint handle, uint number);

        /// <summary>
        /// The object, process and status words travel as raw uint values. This class attaches no
        /// meaning or bit layout to them, so any bit masks live with the caller.
        /// </summary>
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetObjectWord(uint handle, out uint _object);
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssSetObjectWord(uint handle, uint _object);
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetProcessWord(uint handle, out uint process);
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssSetProcessWord(uint handle, uint process);
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetStatusWord(uint handle, out uint status);
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssSetStatusWord(uint handle, uint status);

        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetPriorityLevel(uint handle, out uint level);
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssSetPriorityLevel(uint handle, uint level);

        /// <summary>
        /// Only the end time has a setter. The start time can be read here or through
        /// DSSHEADERINFO.RecStartDateTime.
        /// </summary>
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetRecStartDateTime(uint handle, out DSSTIME time);

        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetRecEndDateTime(uint handle, out DSSTIME time);
        /// <summary>
        /// DSSTIME is passed by ref, so the native side reads the caller's 12-byte block in place
        /// rather than a copy made for an out parameter.
        /// </summary>
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssSetRecEndDateTime(uint handle, ref DSSTIME time);

        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetRecTimeLength(uint handle, out uint length);
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssSetRecTimeLength(uint handle, uint length);

        /// <summary>
        /// Works together with DssGetIndexMarks: the caller supplies a uint[] and its size as max,
        /// and count returns how many entries were filled. In the whole-header struct the room is
        /// fixed at 32.
        /// </summary>
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetIndexMarkCapacity(uint handle, out uint capacity);
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetIndexMarks(uint handle, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] uint[] indexmarks, out uint count, uint max);
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssSetIndexMarks(uint handle, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] uint[] indexmarks, uint count);
        /// <summary>
        /// Inserting and deleting act on one mark at a time by a uint position, so callers do not
        /// have to rewrite the whole array through DssSetIndexMarks.
        /// </summary>
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssInsertIndexMark(uint handle, uint position);
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssDeleteIndexMark(uint handle, uint position);

        /// <summary>
        /// The attribute flag is a raw uint here as well. Its bit meanings are not defined in this
        /// class.
        /// </summary>
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetAttributeFlag(uint handle, out uint flag);
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssSetAttributeFlag(uint handle, uint flag);

        /// <summary>
        /// Work type ID uses the same caller-sized StringBuilder contract as AuthorID. Its field in
        /// DSSOPTIONALINFO reserves 17 chars.
        /// </summary>
        [DllImport("DssFormat.dll", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssGetWorkTypeID(uint handle, StringBuilder worktypeId);
        [DllImport("DssFormat.dll", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssSetWorkTypeID(uint handle, [In, MarshalAs(UnmanagedType.LPStr)] string worktypeId);

        /// <summary>
        /// DssGetQuality returns a single code. DssGetQualityDetail expands it into a
        /// DSSQUALITYDETAIL holding that code plus channel count, samples per second, bits per
        /// second and bits per sample.
        /// </summary>
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetQuality(uint handle, out uint quality);
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetQualityDetail(uint handle, out DSSQUALITYDETAIL detail);

        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetDssStatus(uint handle, out uint status);
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssSetDssStatus(uint handle, uint status);

        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetPriorityStatus(uint handle, out uint priority);
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssSetPriorityStatus(uint handle, uint priority);

        /// <summary>
        /// The playback position is a plain uint. The same value appears as
        /// DSSOPTIONALINFO.PlaybackPosition, so the single-field route and the block route read the
        /// same header entry.
        /// </summary>
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetPlaybackPosition(uint handle, out uint position);
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssSetPlaybackPosition(uint handle, uint position);

        /// <summary>
        /// The optional-header layout reserves 101 chars for notes, meaning up to 100 characters
        /// plus the terminator. The StringBuilder passed here bounds what the native side may
        /// write, just as for AuthorID.
        /// </summary>
        [DllImport("DssFormat.dll", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssGetNotes(uint handle, StringBuilder notes);
        [DllImport("DssFormat.dll", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssSetNotes(uint handle, [In, MarshalAs(UnmanagedType.LPStr)] string notes);

        /// <summary>
        /// The option-item capacity pairs with DssGetOptionItems' max and count in the same way the
        /// index-mark capacity pairs with DssGetIndexMarks. Each DSSOPTIONITEM occupies 38 bytes in
        /// the native array.
        /// </summary>
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetOptionItemCapacity(uint handle, out uint capacity);
        [DllImport("DssFormat.dll", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssGetOptionItems(uint handle, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] DSSOPTIONITEM[] items, out uint count, uint max);
        [DllImport("DssFormat.dll", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssSetOptionItems(uint handle, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] DSSOPTIONITEM[] items, uint count);

        /// <summary>
        /// Verbal comments follow the same capacity, max and count pattern. Each element is an
        /// 8-byte pair of start and end values.
        /// </summary>
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetVerbalCommentCapacity(uint handle, out uint capacity);
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssGetVerbalComments(uint handle, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] DSSVERBALCOMMENT[] comments, out uint count, uint max);
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssSetVerbalComments(uint handle, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] DSSVERBALCOMMENT[] comments, uint count);
        /// <summary>
        /// Adds one comment, given as a start/end pair passed by ref. Deletion instead takes a
        /// single uint position, so the two calls identify a comment in different ways.
        /// </summary>
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssInsertVerbalComment(uint handle, ref DSSVERBALCOMMENT comment);
        [DllImport("DssFormat.dll")]
        internal static extern DssHeaderResult DssDeleteVerbalComment(uint handle, uint position);

        /// <summary>
        /// Works on paths, not on a handle: the native side reads source and writes dest, and no
        /// DssOpenFile call is involved. The delegate is marshalled as a native function pointer
        /// that the garbage collector does not track. If the native side keeps the pointer past the
        /// call, the caller must keep the delegate reachable. param is passed through unchanged as
        /// an int.
        /// </summary>
        [DllImport("DssFormat.dll", CharSet = CharSet.Unicode)]
        internal static extern DssHeaderResult DssEncryptW([In, MarshalAs(UnmanagedType.LPWStr)] string dest, [In, MarshalAs(UnmanagedType.LPWStr)] string source, [In, MarshalAs(UnmanagedType.LPWStr)] string password, [In, MarshalAs(UnmanagedType.FunctionPtr)] DssProgressFunc callback, int param);
        /// <summary>
        /// In the ANSI variant the password is also converted to the code page. A password with
        /// characters the code page cannot represent reaches the native side altered, so it may not
        /// match a password supplied through DssEncryptW or DssDecryptW.
        /// </summary>
        [DllImport("DssFormat.dll", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssEncryptA([In, MarshalAs(UnmanagedType.LPStr)] string dest, [In, MarshalAs(UnmanagedType.LPStr)] string source, [In, MarshalAs(UnmanagedType.LPStr)] string password, [In, MarshalAs(UnmanagedType.FunctionPtr)] DssProgressFunc callback, int param);

        /// <summary>
        /// Mirrors DssEncryptW with the same argument order, so source and dest must be given in
        /// the same order here.
        /// </summary>
        [DllImport("DssFormat.dll", CharSet = CharSet.Unicode)]
        internal static extern DssHeaderResult DssDecryptW([In, MarshalAs(UnmanagedType.LPWStr)] string dest, [In, MarshalAs(UnmanagedType.LPWStr)] string source, [In, MarshalAs(UnmanagedType.LPWStr)] string password, [In, MarshalAs(UnmanagedType.FunctionPtr)] DssProgressFunc callback, int param);
        [DllImport("DssFormat.dll", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssDecryptA([In, MarshalAs(UnmanagedType.LPStr)] string dest, [In, MarshalAs(UnmanagedType.LPStr)] string source, [In, MarshalAs(UnmanagedType.LPStr)] string password, [In, MarshalAs(UnmanagedType.FunctionPtr)] DssProgressFunc callback, int param);
        #endregion

        #region For Windows CE
        /// <summary>
        /// EntryPoint binds each _VPN method to the unsuffixed export name, so the suffix only
        /// keeps these managed names distinct from the DssFormat.dll declarations above. Each
        /// signature matches its counterpart one for one, including marshalling attributes.
        /// </summary>
        [DllImport("olycfasv.dll", EntryPoint = "DssHeaderInitialize")]
        internal static extern DssHeaderResult DssHeaderInitialize_VPN();
        [DllImport("olycfasv.dll", EntryPoint = "DssHeaderFinalize")]
        internal static extern DssHeaderResult DssHeaderFinalize_VPN();

        [DllImport("olycfasv.dll", EntryPoint = "DssOpenFileW", CharSet = CharSet.Unicode)]
        internal static extern DssHeaderResult DssOpenFileW_VPN(out uint handle, [In, MarshalAs(UnmanagedType.LPWStr)] string path);
        [DllImport("olycfasv.dll", EntryPoint = "DssOpenFileA", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssOpenFileA_VPN(out uint handle, [In, MarshalAs(UnmanagedType.LPStr)] string path);

        [DllImport("olycfasv.dll", EntryPoint = "DssCloseFile")]
        internal static extern DssHeaderResult DssCloseFile_VPN(uint handle);

        /// <summary>
        /// The struct layouts are shared with the DssFormat.dll declarations, so both libraries
        /// exchange the same packed blocks.
        /// </summary>
        [DllImport("olycfasv.dll", EntryPoint = "DssGetHeaderInfo", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssGetHeaderInfo_VPN(uint handle, out DSSHEADERINFO info);
        [DllImport("olycfasv.dll", EntryPoint = "DssSetHeaderInfo", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssSetHeaderInfo_VPN(uint handle, ref DSSHEADERINFO info);

        [DllImport("olycfasv.dll", EntryPoint = "DssGetOptionalHeaderInfo", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssGetOptionalHeaderInfo_VPN(uint handle, out DSSOPTIONALINFO optional);
        [DllImport("olycfasv.dll", EntryPoint = "DssSetOptionalHeaderInfo", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssSetOptionalHeaderInfo_VPN(uint handle, ref DSSOPTIONALINFO optional);

        [DllImport("olycfasv.dll", EntryPoint = "DssGetFileFormat")]
        internal static extern DssHeaderResult DssGetFileFormat_VPN(uint handle, out uint format);

        [DllImport("olycfasv.dll", EntryPoint = "DssGetEncryptStatus")]
        internal static extern DssHeaderResult DssGetEncryptStatus_VPN(uint handle, out uint encrypt);

        [DllImport("olycfasv.dll", EntryPoint = "DssGetLicenseID")]
        internal static extern DssHeaderResult DssGetLicenseID_VPN(uint handle, out uint licenseId);
        [DllImport("olycfasv.dll", EntryPoint = "DssGetAuthorID", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssGetAuthorID_VPN(uint handle, StringBuilder authorId);
        [DllImport("olycfasv.dll", EntryPoint = "DssSetAuthorID", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssSetAuthorID_VPN(uint handle, [In, MarshalAs(UnmanagedType.LPStr)] string authorId);
        [DllImport("olycfasv.dll", EntryPoint = "DssGetTypistID", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssGetTypistID_VPN(uint handle, StringBuilder typistId);
        [DllImport("olycfasv.dll", EntryPoint = "DssSetTypistID", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssSetTypistID_VPN(uint handle, [In, MarshalAs(UnmanagedType.LPStr)] string typistId);
        [DllImport("olycfasv.dll", EntryPoint = "DssGetJobNumber")]
        internal static extern DssHeaderResult DssGetJobNumber_VPN(uint handle, out uint number);
        [DllImport("olycfasv.dll", EntryPoint = "DssSetJobNumber")]
        internal static extern DssHeaderResult DssSetJobNumber_VPN(uint handle, uint number);

        [DllImport("olycfasv.dll", EntryPoint = "DssGetObjectWord")]
        internal static extern DssHeaderResult DssGetObjectWord_VPN(uint handle, out uint _object);
        [DllImport("olycfasv.dll", EntryPoint = "DssSetObjectWord")]
        internal static extern DssHeaderResult DssSetObjectWord_VPN(uint handle, uint _object);
        [DllImport("olycfasv.dll", EntryPoint = "DssGetProcessWord")]
        internal static extern DssHeaderResult DssGetProcessWord_VPN(uint handle, out uint process);
        [DllImport("olycfasv.dll", EntryPoint = "DssSetProcessWord")]
        internal static extern DssHeaderResult DssSetProcessWord_VPN(uint handle, uint process);
        [DllImport("olycfasv.dll", EntryPoint = "DssGetStatusWord")]
        internal static extern DssHeaderResult DssGetStatusWord_VPN(uint handle, out uint status);
        [DllImport("olycfasv.dll", EntryPoint = "DssSetStatusWord")]
        internal static extern DssHeaderResult DssSetStatusWord_VPN(uint handle, uint status);

        [DllImport("olycfasv.dll", EntryPoint = "DssGetPriorityLevel")]
        internal static extern DssHeaderResult DssGetPriorityLevel_VPN(uint handle, out uint level);
        [DllImport("olycfasv.dll", EntryPoint = "DssSetPriorityLevel")]
        internal static extern DssHeaderResult DssSetPriorityLevel_VPN(uint handle, uint level);

        [DllImport("olycfasv.dll", EntryPoint = "DssGetRecStartDateTime")]
        internal static extern DssHeaderResult DssGetRecStartDateTime_VPN(uint handle, out DSSTIME time);

        [DllImport("olycfasv.dll", EntryPoint = "DssGetRecEndDateTime")]
        internal static extern DssHeaderResult DssGetRecEndDateTime_VPN(uint handle, out DSSTIME time);
        [DllImport("olycfasv.dll", EntryPoint = "DssSetRecEndDateTime")]
        internal static extern DssHeaderResult DssSetRecEndDateTime_VPN(uint handle, ref DSSTIME time);

        [DllImport("olycfasv.dll", EntryPoint = "DssGetRecTimeLength")]
        internal static extern DssHeaderResult DssGetRecTimeLength_VPN(uint handle, out uint length);
        [DllImport("olycfasv.dll", EntryPoint = "DssSetRecTimeLength")]
        internal static extern DssHeaderResult DssSetRecTimeLength_VPN(uint handle, uint length);

        [DllImport("olycfasv.dll", EntryPoint = "DssGetIndexMarkCapacity")]
        internal static extern DssHeaderResult DssGetIndexMarkCapacity_VPN(uint handle, out uint capacity);
        /// <summary>
        /// Same capacity, max and count contract as the DssFormat.dll declaration of
        /// DssGetIndexMarks.
        /// </summary>
        [DllImport("olycfasv.dll", EntryPoint = "DssGetIndexMarks")]
        internal static extern DssHeaderResult DssGetIndexMarks_VPN(uint handle, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] uint[] indexmarks, out uint count, uint max);
        [DllImport("olycfasv.dll", EntryPoint = "DssSetIndexMarks")]
        internal static extern DssHeaderResult DssSetIndexMarks_VPN(uint handle, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] uint[] indexmarks, uint count);
        [DllImport("olycfasv.dll", EntryPoint = "DssInsertIndexMark")]
        internal static extern DssHeaderResult DssInsertIndexMark_VPN(uint handle, uint position);
        [DllImport("olycfasv.dll", EntryPoint = "DssDeleteIndexMark")]
        internal static extern DssHeaderResult DssDeleteIndexMark_VPN(uint handle, uint position);

        [DllImport("olycfasv.dll", EntryPoint = "DssGetAttributeFlag")]
        internal static extern DssHeaderResult DssGetAttributeFlag_VPN(uint handle, out uint flag);
        [DllImport("olycfasv.dll", EntryPoint = "DssSetAttributeFlag")]
        internal static extern DssHeaderResult DssSetAttributeFlag_VPN(uint handle, uint flag);

        [DllImport("olycfasv.dll", EntryPoint = "DssGetWorkTypeID", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssGetWorkTypeID_VPN(uint handle, StringBuilder worktypeId);
        [DllImport("olycfasv.dll", EntryPoint = "DssSetWorkTypeID", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssSetWorkTypeID_VPN(uint handle, [In, MarshalAs(UnmanagedType.LPStr)] string worktypeId);

        [DllImport("olycfasv.dll", EntryPoint = "DssGetQuality")]
        internal static extern DssHeaderResult DssGetQuality_VPN(uint handle, out uint quality);
        [DllImport("olycfasv.dll", EntryPoint = "DssGetQualityDetail")]
        internal static extern DssHeaderResult DssGetQualityDetail_VPN(uint handle, out DSSQUALITYDETAIL detail);

        [DllImport("olycfasv.dll", EntryPoint = "DssGetDssStatus")]
        internal static extern DssHeaderResult DssGetDssStatus_VPN(uint handle, out uint status);
        [DllImport("olycfasv.dll", EntryPoint = "DssSetDssStatus")]
        internal static extern DssHeaderResult DssSetDssStatus_VPN(uint handle, uint status);

        [DllImport("olycfasv.dll", EntryPoint = "DssGetPriorityStatus")]
        internal static extern DssHeaderResult DssGetPriorityStatus_VPN(uint handle, out uint priority);
        [DllImport("olycfasv.dll", EntryPoint = "DssSetPriorityStatus")]
        internal static extern DssHeaderResult DssSetPriorityStatus_VPN(uint handle, uint priority);

        [DllImport("olycfasv.dll", EntryPoint = "DssGetPlaybackPosition")]
        internal static extern DssHeaderResult DssGetPlaybackPosition_VPN(uint handle, out uint position);
        [DllImport("olycfasv.dll", EntryPoint = "DssSetPlaybackPosition")]
        internal static extern DssHeaderResult DssSetPlaybackPosition_VPN(uint handle, uint position);

        [DllImport("olycfasv.dll", EntryPoint = "DssGetNotes", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssGetNotes_VPN(uint handle, StringBuilder notes);
        [DllImport("olycfasv.dll", EntryPoint = "DssSetNotes", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssSetNotes_VPN(uint handle, [In, MarshalAs(UnmanagedType.LPStr)] string notes);

        [DllImport("olycfasv.dll", EntryPoint = "DssGetOptionItemCapacity")]
        internal static extern DssHeaderResult DssGetOptionItemCapacity_VPN(uint handle, out uint capacity);
        [DllImport("olycfasv.dll", EntryPoint = "DssGetOptionItems", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssGetOptionItems_VPN(uint handle, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] DSSOPTIONITEM[] items, out uint count, uint max);
        [DllImport("olycfasv.dll", EntryPoint = "DssSetOptionItems", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssSetOptionItems_VPN(uint handle, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] DSSOPTIONITEM[] items, uint count);

        [DllImport("olycfasv.dll", EntryPoint = "DssGetVerbalCommentCapacity")]
        internal static extern DssHeaderResult DssGetVerbalCommentCapacity_VPN(uint handle, out uint capacity);
        [DllImport("olycfasv.dll", EntryPoint = "DssGetVerbalComments")]
        internal static extern DssHeaderResult DssGetVerbalComments_VPN(uint handle, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] DSSVERBALCOMMENT[] comments, out uint count, uint max);
        [DllImport("olycfasv.dll", EntryPoint = "DssSetVerbalComments")]
        internal static extern DssHeaderResult DssSetVerbalComments_VPN(uint handle, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] DSSVERBALCOMMENT[] comments, uint count);
        [DllImport("olycfasv.dll", EntryPoint = "DssInsertVerbalComment")]
        internal static extern DssHeaderResult DssInsertVerbalComment_VPN(uint handle, ref DSSVERBALCOMMENT comment);
        [DllImport("olycfasv.dll", EntryPoint = "DssDeleteVerbalComment")]
        internal static extern DssHeaderResult DssDeleteVerbalComment_VPN(uint handle, uint position);

        /// <summary>
        /// Same path-based, callback-driven contract as DssEncryptW above, including the need to
        /// keep the delegate reachable while the native side may use it.
        /// </summary>
        [DllImport("olycfasv.dll", EntryPoint = "DssEncryptW", CharSet = CharSet.Unicode)]
        internal static extern DssHeaderResult DssEncryptW_VPN([In, MarshalAs(UnmanagedType.LPWStr)] string dest, [In, MarshalAs(UnmanagedType.LPWStr)] string source, [In, MarshalAs(UnmanagedType.LPWStr)] string password, [In, MarshalAs(UnmanagedType.FunctionPtr)] DssProgressFunc callback, int param);
        [DllImport("olycfasv.dll", EntryPoint = "DssEncryptA", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssEncryptA_VPN([In, MarshalAs(UnmanagedType.LPStr)] string dest, [In, MarshalAs(UnmanagedType.LPStr)] string source, [In, MarshalAs(UnmanagedType.LPStr)] string password, [In, MarshalAs(UnmanagedType.FunctionPtr)] DssProgressFunc callback, int param);

        [DllImport("olycfasv.dll", EntryPoint = "DssDecryptW", CharSet = CharSet.Unicode)]
        internal static extern DssHeaderResult DssDecryptW_VPN([In, MarshalAs(UnmanagedType.LPWStr)] string dest, [In, MarshalAs(UnmanagedType.LPWStr)] string source, [In, MarshalAs(UnmanagedType.LPWStr)] string password, [In, MarshalAs(UnmanagedType.FunctionPtr)] DssProgressFunc callback, int param);
        [DllImport("olycfasv.dll", EntryPoint = "DssDecryptA", CharSet = CharSet.Ansi)]
        internal static extern DssHeaderResult DssDecryptA_VPN([In, MarshalAs(UnmanagedType.LPStr)] string dest, [In, MarshalAs(UnmanagedType.LPStr)] string source, [In, MarshalAs(UnmanagedType.LPStr)] string password, [In, MarshalAs(UnmanagedType.FunctionPtr)] DssProgressFunc callback, int param);
        #endregion

        /// <summary>
        /// A private, empty constructor, so the type cannot be created and every member is used
        /// statically.
        /// </summary>
        private DssFormatWrapper()
        {
        }

        #region Structure
        #region DSS_LILO Members
        /// <summary>
        /// Pack = 1 with six ushort fields gives a 12-byte block with no padding. Two of these make
        /// up 24 bytes of DSSHEADERINFO.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct DSSTIME
        {
            internal ushort Year;
            internal ushort Month;
            internal ushort Day;
            internal ushort Hour;
            internal ushort Minute;
            internal ushort Second;
        }
        /// <summary>
        /// No CharSet is set on this StructLayout, so strings marshal as ANSI: Name takes 17 bytes
        /// and Id 21, a 38-byte record. ByValTStr keeps the last slot for the terminator, so Name
        /// holds at most 16 characters and Id at most 20, and longer strings are cut.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct DSSOPTIONITEM
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
            internal string Name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
            internal string Id;
        }
        /// <summary>
        /// Two uint fields packed into 8 bytes. The 32-entry array in DSSOPTIONALINFO therefore
        /// spans 256 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct DSSVERBALCOMMENT
        {
            internal uint StartTime;
            internal uint EndTime;
        }
        /// <summary>
        /// Packed size: 4 (LicenseID) + 17 + 17 + 20 (five uints) + 12 + 12 + 4 + 4 + 128 (32
        /// uints) + 4 = 222 bytes. Because Pack = 1, JobNumber sits at offset 38 instead of being
        /// realigned to 40, which a default layout would do.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct DSSHEADERINFO
        {
            internal uint LicenseID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
            internal string AuthorID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
            internal string TypistID;
            internal uint JobNumber;
            internal uint ObjectWord;
            internal uint ProcessWord;
            internal uint StatusWord;
            internal uint PriorityLevel;
            internal DSSTIME RecStartDateTime;
            internal DSSTIME RecEndDateTime;
            internal uint RecTimeLength;
            /// <summary>
            /// A count stored beside a fixed 32-slot array. The array's length stays 32 whatever
            /// this value holds.
            /// </summary>
            internal uint IndexMarkCapacity;
            /// <summary>
            /// An inline array of 32 uints, not a pointer. The managed array must have at least 32
            /// entries when the struct is sent to native code.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.U4)]
            internal uint[] IndexMarks;
            internal uint AttributeFlag;
        }
        /// <summary>
        /// Packed to 4 + 2 + 4 + 4 + 2 = 16 bytes with SamplesPerSec at offset 6. With default
        /// packing it would sit at offset 8 and the struct would grow to 20 bytes, which would no
        /// longer match the native block.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct DSSQUALITYDETAIL
        {
            internal uint Quality;
            internal ushort Channels;
            internal uint SamplesPerSec;
            internal uint BitsPerSec;
            internal ushort BitsPerSample;
        }
        /// <summary>
        /// Packed size: 17 (WorkTypeID) + 16 (four uints) + 101 (Notes) + 4 + 380 (10 items of 38
        /// bytes) + 4 + 256 (32 comments of 8 bytes) = 778 bytes. Notes starts at offset 33, and
        /// the option items start at offset 138.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct DSSOPTIONALINFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
            internal string WorkTypeID;
            internal uint Quality;
            internal uint DssStatus;
            internal uint PriorityStatus;
            internal uint PlaybackPosition;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 101)]
            internal string Notes;
            /// <summary>
            /// A capacity value stored beside a fixed 10-slot inline array. The marshalled array is
            /// always 10 entries long, whatever this field holds.
            /// </summary>
            internal uint OptionItemCapacitiy;
            /// <summary>
            /// Ten DSSOPTIONITEM records stored inline. Each is marshalled by its own ANSI, packed
            /// layout, so any string inside them is also cut to its fixed width.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10, ArraySubType = UnmanagedType.Struct)]
            internal DSSOPTIONITEM[] OptionItems;
            internal uint VerbalCommentCapacitiy;
            /// <summary>
            /// Thirty-two start/end pairs stored inline at the end of the block. The array must
            /// have at least 32 entries when the struct is passed by ref to
            /// DssSetOptionalHeaderInfo.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.Struct)]
            internal DSSVERBALCOMMENT[] VerbalComments;
           
        }
        #endregion
        #endregion
    }
    #endregion
}
