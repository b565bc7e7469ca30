namespace DSS.FolderXMLLib {
  /// <summary>
  /// 파일 상태.
  /// </summary>
  internal enum ItemStatus
  {
    /// <summary>파일 상태 - 다운로드 완료.</summary>
    Downloaded,
    /// <summary>파일 상태 - 편집기로 보내는 중.</summary>
    Sending,
    /// <summary>파일 상태 - 편집기로 보내짐.</summary>
    Sent,
    /// <summary>파일 상태 - 작업 중.</summary>
    Transcribing,
    /// <summary>파일 상태 - 작업 완료.</summary>
    Transcribed,
    /// <summary>파일 상태 - (사용되지 않음).</summary>
    Nolink,
    /// <summary>파일 상태 - 보관 됨.</summary>
    Archived
  }
}
