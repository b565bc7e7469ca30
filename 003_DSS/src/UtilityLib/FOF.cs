/*
 * Option bits for SHFILEOPSTRUCT.fFlags, combined with |. For example, SILENT | NOCONFIRMATION |
 * NOERRORUI runs the operation without dialogs.
 */
using System;

namespace DSS.UtilityLib
{
    /// <summary>
    /// SHFileOperation のフラグ。
    /// </summary>
    [Flags]
    public enum FOF : ushort
    {
        MULTIDESTFILES = 0x0001,
        SILENT = 0x0004,
        RENAMEONCOLLISION = 0x0008,
        NOCONFIRMATION = 0x0010,
        ALLOWUNDO = 0x0040,
        FILESONLY = 0x0080,
        SIMPLEPROGRESS = 0x0100,
        NOCONFIRMMKDIR = 0x0200,
        NOERRORUI = 0x0400
    }
}
