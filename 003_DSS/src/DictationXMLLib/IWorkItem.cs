/*
 * Declares the read-only properties shared by dictation and document work items, covering file
 * location and format, priority, delivery records, dates, users, status, comments and recognition
 * data, so code can read either kind through one type. ObjectKind reports which WorkItemKind an
 * item is. Every member is a getter only, so the interface gives no way to set a value.
 */
using System;
using System.Collections.Generic;

using DSS.DssFormat;

namespace DSS.DictationXMLLib
{
    /// <summary>
    /// Common read-only view of a dictation or document work item.
    /// </summary>
    internal interface IWorkItem
    {
        /// <summary>
        /// WorkItemKind.Unknown is the enum's default value 0, so an item whose kind was never
        /// assigned reports Unknown.
        /// </summary>
        WorkItemKind ObjectKind { get; }
        string FileName { get; }
        string FolderPath { get; }
        DssFileFormat FileFormat { get; }
        Guid GUID { get; }
        int PriorityLevel { get; }
        DssPriorityStatus PriorityStatus { get; }
        bool VoiceRecognition { get; }
        Delivery SendReservationInfo { get; }
        Delivery LastSentInfo { get; }
        Delivery ReceiveInfo { get; }
        bool IsEncrypted { get; }
        string InstructionCommentName { get; }
        string WorkTypeID { get; }
        DateTime CreatedDate { get; }
        DateTime CompletedDate { get; }
        DateTime DownloadDate { get; }
        DateTime DeletedDate { get; }
        DateTime BackupDate { get; }
        DictationProcess DictationProcess { get; }
        DictationStatus DictationStatus { get; }
        int RecordingTime { get; }
        long FileSize { get; }
        /// <summary>
        /// Queue and List are mutable collection types, so the interface alone does not stop a
        /// caller from changing these collections through the returned reference.
        /// </summary>
        Queue<DssOptionItem> OptionItemData { get; }
        List<int> IndexMark { get; }
        DateTime TranscriptionStartedDate { get; }
        DateTime TranscriptionCompletedDate { get; }
        DateTime ForwardDate { get; }
        DateTime LastMovedDate { get; }
        int JobNumber { get; }
        List<DssVerbalComment> VerbalComment { get; }
        LocationStatus Location { get; }
        string LinkFilePath { get; }
        string VRWorkDoc { get; }
        UserInfo Author { get; }
        UserInfo Transcriptionist { get; }
        Queue<EditJobHistory> EditHistory { get; }
        DssLicenseID LicenseID { get; }
        string AuthorID { get; }
        DssObjectWord ObjectWord { get; }
        string OriginalLocation { get; }
        bool IsLocked { get; }
        string TypistID { get; }
        DssQualityDetail QualityDetail { get; }
        string Notes { get; }
        int PlaybackPosition { get; }
        bool RecognitionDone { get; }
    }

    /// <summary>
    /// Kind of a work item.
    /// </summary>
    public enum WorkItemKind
    {
        /// <summary>Unknown</summary>
        Unknown,
        /// <summary>Dictation</summary>
        Dictation,
        /// <summary>Document</summary>
        Document,
    }
}
