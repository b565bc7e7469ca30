namespace DSS.TransferOperationLib
{
    /// <summary>
    /// メールか FTP か (TransferOperationPath のキーに使うので 4 未満)
    /// </summary>
    public enum MailFTP
    {
        /// <summary>Eメール</summary>
        Mail = 0,
        /// <summary>FTP</summary>
        FTP = 1
    }
}
