namespace DSS.FileOperationLib
{
  /// <summary>
  /// Work folder kinds that FolderManageInfo gives a fixed name. The option folders of this suite
  /// never carry these numbers (they use 0-19, 103-109, 201-224 and custom ids), so the values stay apart.
  /// </summary>
  public enum eCFlowFolderType : uint
  {
    Official = 0x10001,
    TranscodeFolder,
    TranscodeTargetFolder,
    TranscodeWorkingFolder,
    MergeWorkingFolder,
    PreviewWorkingFolder,
    PreviewWorkingFolder2,
    DivideFolder,
    ResultBackupFolder,
    InWatchFolder,
    InWatchOutputFolder,
    OutWatchFolder
  }
}
