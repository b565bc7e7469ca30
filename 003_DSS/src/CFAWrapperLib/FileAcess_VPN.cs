namespace DSS.CFAWrapperLib
{
    /// <summary>
    /// File access rights used over a virtual channel.
    /// </summary>
    internal enum FileAcess_VPN : uint
    {
        /// <summary>GENERIC_READ</summary>
        Read = 0x80000000,
        /// <summary>GENERIC_WRITE</summary>
        Write = 0x40000000,
    }
}
