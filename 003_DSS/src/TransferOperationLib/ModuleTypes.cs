namespace DSS.TransferOperationLib
{
    /// <summary>
    /// 受信済みファイル履歴(ftpidx.xml)のモジュールの種類
    /// </summary>
    public enum ModuleTypes
    {
        /// <summary>未設定</summary>
        NONE,
        /// <summary>TranscriptionModule</summary>
        TM,
        /// <summary>DictationModule</summary>
        DM
    }
}
