/*
 * Wraps an XML options document in three typed settings objects, each exposing unsigned numbers
 * stored as decimal text. The two list view classes are each built on one XmlNode and resolve
 * relative paths such as job_data/author against it. One instance per list node therefore keeps
 * the document list values and the dictation list values apart. Their getters pass the path to the
 * base class getUintValue. The direct-recording window class is built on the whole XmlDocument,
 * uses absolute attribute paths, and parses getValue text itself with uint.TryParse and its own
 * fallback. Every setter turns the uint into text with ToString and passes it to setValue, and no
 * class keeps state beyond what its constructor hands to the base class.
 */
using System.Xml;
using OptionXML;
using DSS.DSSLogger;

namespace OptionManagement
{
    #region DOCUMENT_LIST_VIEW_PROPERTY 

    /// <summary>
    /// Column settings for the document list. Each property maps one relative XPath under the node
    /// passed to the constructor to an unsigned number, and reads go through the base class
    /// getUintValue.
    /// </summary>
    public class UsrWcDocumentListViewProperty : XmlRefData
    {
        /// <summary>
        /// Paths are relative to the node given to the constructor. The same relative path, such as
        /// general/file_name, appears in the dictation list class too, so each list keeps its own
        /// values under its own node.
        /// </summary>
        private const string strGeneralFileNameXPath = "general/file_name";
        /// <summary>
        /// Each constant below is a two-step path, a group element then an entry element, resolved
        /// against the constructor's node. Changing a string here changes which element is read and
        /// written. Values already saved under the old element name are then no longer reached by
        /// any property of this class.
        /// </summary>
        private const string strGeneralFileSizeXPath = "general/file_size";
        private const string strGeneralFileFormatXPath = "general/file_format";
        private const string strGeneralEncryptedXPath = "general/encrypted";
        private const string strGeneralLockedXPath = "general/locked";
        private const string strGeneralLocationXPath = "general/location";
        /// <summary>
        /// The transcription group holds three entries for this list. The dictation list class
        /// reaches the same three names under its own node and adds transcription/document.
        /// </summary>
        private const string strTranscriptionTranscriptionistXPath = "transcription/transcriptionist";
        private const string strTranscriptionTranscriptionStartedXPath = "transcription/transcription_started";
        private const string strTranscriptionTranscriptionCompletedXPath = "transcription/transcription_completed";
        /// <summary>
        /// The path dictation/dictation repeats the group name as the entry name, so the element
        /// read is a child named dictation inside a group element that is also named dictation.
        /// </summary>
        private const string strDictationDictationXPath = "dictation/dictation";
        private const string strDictationProcessStatusXPath = "dictation/process_status";
        private const string strDictationInstructionCommentXPath = "dictation/instruction_comment";
        private const string strDictationVoiceRecognitionXPath = "dictation/voice_recognition";
        /// <summary>
        /// The job_data group is the largest in this class, with four named entries
        /// (priority_level, priority, author, work_type) followed by ten numbered option items.
        /// </summary>
        private const string strJobDataPriorityLevelXPath = "job_data/priority_level";
        private const string strJobDataPriorityXPath = "job_data/priority";
        private const string strJobDataAuthorXPath = "job_data/author";
        private const string strJobDataWorkTypeXPath = "job_data/work_type";
        /// <summary>
        /// The option items are numbered 1 to 10 without padding, and each number maps to exactly
        /// one property further down. An eleventh item would need both a new constant and a new
        /// property, since nothing here builds these paths in a loop.
        /// </summary>
        private const string strJobDataOptionItem1XPath = "job_data/option_item1";
        private const string strJobDataOptionItem2XPath = "job_data/option_item2";
        private const string strJobDataOptionItem3XPath = "job_data/option_item3";
        private const string strJobDataOptionItem4XPath = "job_data/option_item4";
        private const string strJobDataOptionItem5XPath = "job_data/option_item5";
        private const string strJobDataOptionItem6XPath = "job_data/option_item6";
        private const string strJobDataOptionItem7XPath = "job_data/option_item7";
        private const string strJobDataOptionItem8XPath = "job_data/option_item8";
        private const string strJobDataOptionItem9XPath = "job_data/option_item9";
        private const string strJobDataOptionItem10XPath = "job_data/option_item10";
        /// <summary>
        /// In this class the email_ftp group has two entries, sender and received_date. The
        /// dictation list class uses the same two element names and adds receiver, sent_date and
        /// forwarded_date.
        /// </summary>
        private const string strEmailFtpSenderXPath = "email_ftp/sender";
        private const string strEmailFtpReceivedDateXPath = "email_ftp/received_date";
        /// <summary>
        /// This path has no group prefix and sits directly under the list node. The groups general,
        /// transcription, dictation, job_data and email_ftp sit one level down.
        /// </summary>
        private const string strDisplayOfExplanationDomainXPath = "display_of_explanation_domain";

        /// <summary>
        /// Each property pairs a getter and a setter on the same constant. A value written through
        /// a property is therefore read back from the same element by that same property.
        /// </summary>
        public uint uiGeneralFileName
        {
            // The getter hands the relative path straight to getUintValue, and the base class
            // decides what a missing or non-numeric element yields. Unlike the direct-recording
            // window class, no fallback number is applied in this class.
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strGeneralFileNameXPath); }
            // The value is stored as decimal text from uint.ToString, so the file only ever
            // receives digits from these setters. Every setter in this class follows the same
            // rule.
            set { this.setValue(UsrWcDocumentListViewProperty.strGeneralFileNameXPath, value.ToString()); }
        }
        /// <summary>
        /// The remaining properties repeat the uiGeneralFileName pattern with a different constant.
        /// Each property name is built from its group and entry, for example uiGeneralFileSize for
        /// general/file_size.
        /// </summary>
        public uint uiGeneralFileSize
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strGeneralFileSizeXPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strGeneralFileSizeXPath, value.ToString()); }
        }
        public uint uiGeneralFileFormat
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strGeneralFileFormatXPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strGeneralFileFormatXPath, value.ToString()); }
        }
        public uint uiGeneralEncrypted
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strGeneralEncryptedXPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strGeneralEncryptedXPath, value.ToString()); }
        }
        public uint uiGeneralLocked
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strGeneralLockedXPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strGeneralLockedXPath, value.ToString()); }
        }
        public uint uiGeneralLocation
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strGeneralLocationXPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strGeneralLocationXPath, value.ToString()); }
        }
        /// <summary>
        /// The three transcription properties start here. All of them read from the transcription
        /// group under this list's node, in the same order as their constants.
        /// </summary>
        public uint uiTranscriptionTranscriptionist
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strTranscriptionTranscriptionistXPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strTranscriptionTranscriptionistXPath, value.ToString()); }
        }
        public uint uiTranscriptionTranscriptionStarted
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strTranscriptionTranscriptionStartedXPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strTranscriptionTranscriptionStartedXPath, value.ToString()); }
        }
        public uint uiTranscriptionTranscriptionCompleted
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strTranscriptionTranscriptionCompletedXPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strTranscriptionTranscriptionCompletedXPath, value.ToString()); }
        }
        /// <summary>
        /// uiDictationDictation reads dictation/dictation, the one entry in this class that shares
        /// its group's name.
        /// </summary>
        public uint uiDictationDictation
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strDictationDictationXPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strDictationDictationXPath, value.ToString()); }
        }
        public uint uiDictationProcessStatus
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strDictationProcessStatusXPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strDictationProcessStatusXPath, value.ToString()); }
        }
        public uint uiDictationInstructionComment
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strDictationInstructionCommentXPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strDictationInstructionCommentXPath, value.ToString()); }
        }
        public uint uiDictationVoiceRecognition
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strDictationVoiceRecognitionXPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strDictationVoiceRecognitionXPath, value.ToString()); }
        }
        /// <summary>
        /// The job_data properties start here and follow the order of their constants: the four
        /// named entries first, then the option items.
        /// </summary>
        public uint uiJobDataPriorityLevel
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strJobDataPriorityLevelXPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strJobDataPriorityLevelXPath, value.ToString()); }
        }
        public uint uiJobDataPriority
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strJobDataPriorityXPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strJobDataPriorityXPath, value.ToString()); }
        }
        public uint uiJobDataAuthor
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strJobDataAuthorXPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strJobDataAuthorXPath, value.ToString()); }
        }
        public uint uiJobDataWorkType
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strJobDataWorkTypeXPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strJobDataWorkTypeXPath, value.ToString()); }
        }
        /// <summary>
        /// uiJobDataOptionItem1 through uiJobDataOptionItem10 map one to one onto option_item1
        /// through option_item10. Setting item 3 to 7 writes "7" only to job_data/option_item3 and
        /// leaves the other nine elements as they were passed to setValue.
        /// </summary>
        public uint uiJobDataOptionItem1
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strJobDataOptionItem1XPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strJobDataOptionItem1XPath, value.ToString()); }
        }
        public uint uiJobDataOptionItem2
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strJobDataOptionItem2XPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strJobDataOptionItem2XPath, value.ToString()); }
        }
        public uint uiJobDataOptionItem3
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strJobDataOptionItem3XPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strJobDataOptionItem3XPath, value.ToString()); }
        }
        public uint uiJobDataOptionItem4
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strJobDataOptionItem4XPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strJobDataOptionItem4XPath, value.ToString()); }
        }
        public uint uiJobDataOptionItem5
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strJobDataOptionItem5XPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strJobDataOptionItem5XPath, value.ToString()); }
        }
        public uint uiJobDataOptionItem6
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strJobDataOptionItem6XPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strJobDataOptionItem6XPath, value.ToString()); }
        }
        public uint uiJobDataOptionItem7
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strJobDataOptionItem7XPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strJobDataOptionItem7XPath, value.ToString()); }
        }
        public uint uiJobDataOptionItem8
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strJobDataOptionItem8XPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strJobDataOptionItem8XPath, value.ToString()); }
        }
        public uint uiJobDataOptionItem9
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strJobDataOptionItem9XPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strJobDataOptionItem9XPath, value.ToString()); }
        }
        public uint uiJobDataOptionItem10
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strJobDataOptionItem10XPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strJobDataOptionItem10XPath, value.ToString()); }
        }
        /// <summary>
        /// The two email_ftp properties of this class read and write sender and received_date under
        /// this list's node.
        /// </summary>
        public uint uiEmailFtpSender
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strEmailFtpSenderXPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strEmailFtpSenderXPath, value.ToString()); }
        }
        public uint uiEmailFtpReceivedDate
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strEmailFtpReceivedDateXPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strEmailFtpReceivedDateXPath, value.ToString()); }
        }
        /// <summary>
        /// This is the only entry without a group step, so it is resolved directly against the
        /// node. It can be found even when the node has no general, transcription, dictation,
        /// job_data or email_ftp children.
        /// </summary>
        public uint uiDisplayOfExplanationDomain
        {
            get { return this.getUintValue(UsrWcDocumentListViewProperty.strDisplayOfExplanationDomainXPath); }
            set { this.setValue(UsrWcDocumentListViewProperty.strDisplayOfExplanationDomainXPath, value.ToString()); }
        }

        /// <summary>
        /// The node is handed to the base class unchanged. All relative paths in this class resolve
        /// against it, so it must be the element that holds the general, transcription, dictation,
        /// job_data and email_ftp children.
        /// </summary>
        public UsrWcDocumentListViewProperty(System.Xml.XmlNode xmlNode)
            : base(xmlNode)
        {

        }
    }
    #endregion

    #region DICTATION_LIST_VIEW_PROPERTY

    /// <summary>
    /// Column settings for the dictation list. The shape matches the document list class, with
    /// extra groups for process_information and further general, job_data and email_ftp entries.
    /// Values are unsigned numbers under the node passed to the constructor.
    /// </summary>
    public class UsrWcDictationListViewProperty : XmlRefData
    {
        /// <summary>
        /// Paths are relative to this class's node. Names shared with the document list class reach
        /// separate elements only because the two classes are built on different nodes.
        /// </summary>
        private const string strGeneralFileNameXPath = "general/file_name";
        /// <summary>
        /// As in the document list class, each constant here is group/entry relative to the
        /// constructor's node. The general group in this class has twelve entries, against six in
        /// the document list. The extra six are length, created, completed, audio_format,
        /// dss_license and instruction_comment.
        /// </summary>
        private const string strGeneralFileSizeXPath = "general/file_size";
        private const string strGeneralLengthXPath = "general/length";
        private const string strGeneralCreatedXPath = "general/created";
        private const string strGeneralCompletedXPath = "general/completed";
        private const string strGeneralFileFormatXPath = "general/file_format";
        private const string strGeneralAudioFormatXPath = "general/audio_format";
        private const string strGeneralDssLicenseXPath = "general/dss_license";
        /// <summary>
        /// instruction_comment sits under general here, while the document list class keeps its
        /// instruction_comment under dictation. The two values differ in relative path as well as
        /// in the node they hang under.
        /// </summary>
        private const string strGeneralInstructionCommentXPath = "general/instruction_comment";
        private const string strGeneralEncryptedXPath = "general/encrypted";
        private const string strGeneralLockedXPath = "general/locked";
        private const string strGeneralLocationXPath = "general/location";
        /// <summary>
        /// The job_data group in this class adds job_number before the shared entries and comment
        /// after the ten option items.
        /// </summary>
        private const string strJobDataJobNumberXPath = "job_data/job_number";
        private const string strJobDataPriorityLevelXPath = "job_data/priority_level";
        private const string strJobDataPriorityXPath = "job_data/priority";
        private const string strJobDataAuthorXPath = "job_data/author";
        private const string strJobDataWorkTypeXPath = "job_data/work_type";
        private const string strJobDataOptionItem1XPath = "job_data/option_item1";
        private const string strJobDataOptionItem2XPath = "job_data/option_item2";
        private const string strJobDataOptionItem3XPath = "job_data/option_item3";
        private const string strJobDataOptionItem4XPath = "job_data/option_item4";
        private const string strJobDataOptionItem5XPath = "job_data/option_item5";
        private const string strJobDataOptionItem6XPath = "job_data/option_item6";
        private const string strJobDataOptionItem7XPath = "job_data/option_item7";
        private const string strJobDataOptionItem8XPath = "job_data/option_item8";
        private const string strJobDataOptionItem9XPath = "job_data/option_item9";
        private const string strJobDataOptionItem10XPath = "job_data/option_item10";
        private const string strJobDataCommentXPath = "job_data/comment";
        /// <summary>
        /// process_information is a group the document list class does not have. process_status and
        /// voice_recognition, which the document list keeps under dictation, live in this group for
        /// the dictation list.
        /// </summary>
        private const string strProcessInformationProcessStatusXPath = "process_information/process_status";
        private const string strProcessInformationDownloadedXPath = "process_information/downloaded";
        /// <summary>
        /// The entry names backuped_date and deleted_date are used as written. The elements in the
        /// file must match them letter for letter for the getters to find them.
        /// </summary>
        private const string strProcessInformationBackupedDateXPath = "process_information/backuped_date";
        private const string strProcessInformationDeletedDateXPath = "process_information/deleted_date";
        private const string strProcessInformationVoiceRecognitionXPath = "process_information/voice_recognition";
        private const string strProcessInformationOriginalLocationXPath = "process_information/original_location";
        /// <summary>
        /// The transcription group in this class has four entries: the three shared with the
        /// document list, plus document.
        /// </summary>
        private const string strTranscriptionTranscriptionistXPath = "transcription/transcriptionist";
        private const string strTranscriptionTranscriptionStartedXPath = "transcription/transcription_started";
        private const string strTranscriptionTranscriptionCompletedXPath = "transcription/transcription_completed";
        private const string strTranscriptionDocumentXPath = "transcription/document";
        /// <summary>
        /// The email_ftp group in this class holds five entries: receiver, sent_date,
        /// received_date, forwarded_date and the sender entry declared below.
        /// </summary>
        private const string strEmailFtpReceiverXPath = "email_ftp/receiver";
        private const string strEmailFtpSentDateXPath = "email_ftp/sent_date";
        private const string strEmailFtpReceivedDateXPath = "email_ftp/received_date";
        private const string strEmailFtpForwardedDateXPath = "email_ftp/forwarded_date";
        /// <summary>
        /// This path is read and written by the property uiEmailFtpSenderDate.
        /// </summary>
        private const string strEmailFtpSenderXPath = "email_ftp/sender";
        /// <summary>
        /// display_of_explanation_domain again has no group step, as in the document list class, so
        /// it is resolved directly against this class's node.
        /// </summary>
        private const string strDisplayOfExplanationDomainXPath = "display_of_explanation_domain";

        /// <summary>
        /// Every property of this class follows the document list pattern. The getter calls
        /// getUintValue with the relative path, and the setter calls setValue with the decimal text
        /// of the value.
        /// </summary>
        public uint uiGeneralFileName
        {
            // The constant is qualified with this class's name, so each property reads its own
            // class's private constant even though the document list class declares constants with
            // the same names.
            get { return this.getUintValue(UsrWcDictationListViewProperty.strGeneralFileNameXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strGeneralFileNameXPath, value.ToString()); }
        }
        public uint uiGeneralFileSize
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strGeneralFileSizeXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strGeneralFileSizeXPath, value.ToString()); }
        }
        /// <summary>
        /// uiGeneralLength and the general properties through uiGeneralInstructionComment exist
        /// only in this class, matching the six extra general constants.
        /// </summary>
        public uint uiGeneralLength
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strGeneralLengthXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strGeneralLengthXPath, value.ToString()); }
        }
        public uint uiGeneralCreated
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strGeneralCreatedXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strGeneralCreatedXPath, value.ToString()); }
        }
        public uint uiGeneralCompleted
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strGeneralCompletedXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strGeneralCompletedXPath, value.ToString()); }
        }
        public uint uiGeneralFileFormat
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strGeneralFileFormatXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strGeneralFileFormatXPath, value.ToString()); }
        }
        public uint uiGeneralAudioFormat
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strGeneralAudioFormatXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strGeneralAudioFormatXPath, value.ToString()); }
        }
        /// <summary>
        /// uiGeneralDssLicense reads general/dss_license under this class's node, and its value is
        /// handled as a plain number like every other entry.
        /// </summary>
        public uint uiGeneralDssLicense
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strGeneralDssLicenseXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strGeneralDssLicenseXPath, value.ToString()); }
        }
        public uint uiGeneralInstructionComment
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strGeneralInstructionCommentXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strGeneralInstructionCommentXPath, value.ToString()); }
        }
        public uint uiGeneralEncrypted
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strGeneralEncryptedXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strGeneralEncryptedXPath, value.ToString()); }
        }
        public uint uiGeneralLocked
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strGeneralLockedXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strGeneralLockedXPath, value.ToString()); }
        }
        public uint uiGeneralLocation
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strGeneralLocationXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strGeneralLocationXPath, value.ToString()); }
        }
        /// <summary>
        /// uiJobDataJobNumber has no counterpart in the document list class and is the first
        /// job_data property here.
        /// </summary>
        public uint uiJobDataJobNumber
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strJobDataJobNumberXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strJobDataJobNumberXPath, value.ToString()); }
        }
        public uint uiJobDataPriorityLevel
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strJobDataPriorityLevelXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strJobDataPriorityLevelXPath, value.ToString()); }
        }
        public uint uiJobDataPriority
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strJobDataPriorityXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strJobDataPriorityXPath, value.ToString()); }
        }
        public uint uiJobDataAuthor
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strJobDataAuthorXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strJobDataAuthorXPath, value.ToString()); }
        }
        public uint uiJobDataWorkType
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strJobDataWorkTypeXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strJobDataWorkTypeXPath, value.ToString()); }
        }
        /// <summary>
        /// Option items 1 to 10 mirror the document list class. Each is bound to its own numbered
        /// element under this class's job_data group.
        /// </summary>
        public uint uiJobDataOptionItem1
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strJobDataOptionItem1XPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strJobDataOptionItem1XPath, value.ToString()); }
        }
        public uint uiJobDataOptionItem2
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strJobDataOptionItem2XPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strJobDataOptionItem2XPath, value.ToString()); }
        }
        public uint uiJobDataOptionItem3
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strJobDataOptionItem3XPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strJobDataOptionItem3XPath, value.ToString()); }
        }
        public uint uiJobDataOptionItem4
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strJobDataOptionItem4XPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strJobDataOptionItem4XPath, value.ToString()); }
        }
        public uint uiJobDataOptionItem5
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strJobDataOptionItem5XPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strJobDataOptionItem5XPath, value.ToString()); }
        }
        public uint uiJobDataOptionItem6
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strJobDataOptionItem6XPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strJobDataOptionItem6XPath, value.ToString()); }
        }
        public uint uiJobDataOptionItem7
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strJobDataOptionItem7XPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strJobDataOptionItem7XPath, value.ToString()); }
        }
        public uint uiJobDataOptionItem8
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strJobDataOptionItem8XPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strJobDataOptionItem8XPath, value.ToString()); }
        }
        public uint uiJobDataOptionItem9
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strJobDataOptionItem9XPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strJobDataOptionItem9XPath, value.ToString()); }
        }
        public uint uiJobDataOptionItem10
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strJobDataOptionItem10XPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strJobDataOptionItem10XPath, value.ToString()); }
        }
        /// <summary>
        /// uiJobDataComment follows the option items and reads job_data/comment, the last job_data
        /// entry in this class.
        /// </summary>
        public uint uiJobDataComment
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strJobDataCommentXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strJobDataCommentXPath, value.ToString()); }
        }
        /// <summary>
        /// The six process_information properties start here, in the same order as their constants.
        /// All of them resolve under the process_information group of this class's node.
        /// </summary>
        public uint uiProcessInformationProcessStatus
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strProcessInformationProcessStatusXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strProcessInformationProcessStatusXPath, value.ToString()); }
        }
        public uint uiProcessInformationDownloaded
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strProcessInformationDownloadedXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strProcessInformationDownloadedXPath, value.ToString()); }
        }
        public uint uiProcessInformationBackupedDate
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strProcessInformationBackupedDateXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strProcessInformationBackupedDateXPath, value.ToString()); }
        }
        public uint uiProcessInformationDeletedDate
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strProcessInformationDeletedDateXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strProcessInformationDeletedDateXPath, value.ToString()); }
        }
        public uint uiProcessInformationVoiceRecognition
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strProcessInformationVoiceRecognitionXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strProcessInformationVoiceRecognitionXPath, value.ToString()); }
        }
        public uint uiProcessInformationOriginalLocation
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strProcessInformationOriginalLocationXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strProcessInformationOriginalLocationXPath, value.ToString()); }
        }
        /// <summary>
        /// The four transcription properties start here. The first three share element names with
        /// the document list class but read under this class's node.
        /// </summary>
        public uint uiTranscriptionTranscriptionist
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strTranscriptionTranscriptionistXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strTranscriptionTranscriptionistXPath, value.ToString()); }
        }
        public uint uiTranscriptionTranscriptionStarted
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strTranscriptionTranscriptionStartedXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strTranscriptionTranscriptionStartedXPath, value.ToString()); }
        }
        public uint uiTranscriptionTranscriptionCompleted
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strTranscriptionTranscriptionCompletedXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strTranscriptionTranscriptionCompletedXPath, value.ToString()); }
        }
        /// <summary>
        /// uiTranscriptionDocument is the one transcription entry that the document list class
        /// lacks.
        /// </summary>
        public uint uiTranscriptionDocument
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strTranscriptionDocumentXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strTranscriptionDocumentXPath, value.ToString()); }
        }
        /// <summary>
        /// The email_ftp properties start here. With uiEmailFtpSenderDate below there are five, one
        /// for each email_ftp constant.
        /// </summary>
        public uint uiEmailFtpReceiver
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strEmailFtpReceiverXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strEmailFtpReceiverXPath, value.ToString()); }
        }
        public uint uiEmailFtpSentDate
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strEmailFtpSentDateXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strEmailFtpSentDateXPath, value.ToString()); }
        }  
        /// <summary>
        /// uiEmailFtpReceivedDate uses the same relative path as the document list property of the
        /// same name, but reaches a different element because the node differs.
        /// </summary>
        public uint uiEmailFtpReceivedDate
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strEmailFtpReceivedDateXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strEmailFtpReceivedDateXPath, value.ToString()); }
        }
        public uint uiEmailFtpForwardedDate
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strEmailFtpForwardedDateXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strEmailFtpForwardedDateXPath, value.ToString()); }
        }
        /// <summary>
        /// This property reads and writes email_ftp/sender, with no date element in the path.
        /// </summary>
        public uint uiEmailFtpSenderDate
        {
            // Both accessors use strEmailFtpSenderXPath. A number set through this property is
            // read back from email_ftp/sender by this same property.
            get { return this.getUintValue(UsrWcDictationListViewProperty.strEmailFtpSenderXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strEmailFtpSenderXPath, value.ToString()); }
        } 
        public uint uiDisplayOfExplanationDomain
        {
            get { return this.getUintValue(UsrWcDictationListViewProperty.strDisplayOfExplanationDomainXPath); }
            set { this.setValue(UsrWcDictationListViewProperty.strDisplayOfExplanationDomainXPath, value.ToString()); }
        }

        /// <summary>
        /// The node is handed to the base class unchanged, and all paths above resolve against it.
        /// It must contain the general, job_data, process_information, transcription and email_ftp
        /// groups for values to be found.
        /// </summary>
        public UsrWcDictationListViewProperty(System.Xml.XmlNode xmlNode)
            : base(xmlNode)
        {

        }
    }
    #endregion

    #region DIRECTRECORDING_WINDOW

    /// <summary>
    /// Holds the saved position of the direct-recording window and its status bar and tool bar
    /// flags. Every value is kept as unsigned decimal text in attributes of the whole options
    /// document passed to the constructor.
    /// </summary>
    public class UsrWcDirectrecordingWindow : XmlData
    {
        /// <summary>
        /// These paths start with "/", so they are taken from the document root and need a
        /// top-level directrecording_window element. The list view classes above use paths relative
        /// to the node they were given instead.
        /// </summary>
        private const string strPositionXXPath = "/directrecording_window/position/@x";
        /// <summary>
        /// The y attribute sits on the same position element as x, so both coordinates come from
        /// one element in the document.
        /// </summary>
        private const string strPositionYXPath = "/directrecording_window/position/@y";
        /// <summary>
        /// The enabled flag is an attribute of status_bar, directly under directrecording_window,
        /// one level above where the standard tool bar flag is kept.
        /// </summary>
        private const string strStatusBarXPath = "/directrecording_window/status_bar/@enabled";
        /// <summary>
        /// The standard tool bar sits one level deeper than the status bar, under
        /// tool_bar/standard. Moving it would orphan values already saved at this path.
        /// </summary>
        private const string strStandardToolBarXPath = "/directrecording_window/tool_bar/standard/@enabled";

        /// <summary>
        /// Unlike the list classes, this getter parses the attribute text itself and supplies its
        /// own fallback, rather than calling getUintValue.
        /// </summary>
        public uint uiPositionX
        {
            get
            {
                // TryParse assigns ui on both paths: the parsed number on success, or 0 on
                // failure, which the fallback below then overwrites.
                uint ui;
                // TryParse uses the default integer style, so surrounding white space and a
                // leading plus sign are accepted. For example, " 640 " and "+640" both give 640,
                // while "640px" or "-5" fail and go to the fallback. A null result from getValue
                // also makes TryParse return false.
                if (!uint.TryParse(this.getValue(UsrWcDirectrecordingWindow.strPositionXXPath), out ui))
                {
                    // When the x attribute is missing, empty, negative, non-numeric or larger than
                    // uint.MaxValue, TryParse fails and the getter returns 0x7fffffff (2147483647)
                    // instead of throwing. Callers can treat that value as "no stored position". A
                    // window that really sits at 2147483647 cannot be told apart from a missing
                    // value.
                    ui = 0x7fffffff;
                }
                // The value returned is either a parsed number from 0 to 4294967295, or the
                // fallback 2147483647.
                return ui;
            }
            // The value is written as decimal text through uint.ToString. A value of 0x7fffffff
            // read back from a missing attribute and saved again is stored as "2147483647", so the
            // fallback then becomes a real stored value.
            set { this.setValue(UsrWcDirectrecordingWindow.strPositionXXPath, value.ToString()); }
        }
        /// <summary>
        /// uiPositionY repeats the uiPositionX logic on the y attribute of the same position
        /// element.
        /// </summary>
        public uint uiPositionY
        {
            get
            {
                uint ui;
                // Parsing works as for x: a stored "480" gives 480, while an empty or missing
                // attribute gives the fallback.
                if (!uint.TryParse(this.getValue(UsrWcDirectrecordingWindow.strPositionYXPath), out ui))
                {
                    // The y fallback is the same as for x. A missing or unparsable y also yields
                    // 0x7fffffff (2147483647), so x and y can each fall back on their own. One can
                    // hold a stored number while the other holds the fallback.
                    ui = 0x7fffffff;
                }
                return ui;
            }
            // The setter writes decimal text to the y path only. A caller that moves the window
            // therefore sets uiPositionX and uiPositionY as two separate writes.
            set { this.setValue(UsrWcDirectrecordingWindow.strPositionYXPath, value.ToString()); }
        }
        /// <summary>
        /// uiStatusBar reads the enabled attribute of status_bar with the same parse-and-fallback
        /// steps as the position properties.
        /// </summary>
        public uint uiStatusBar
        {
            get
            {
                uint ui;
                // An attribute holding " 1 " with spaces still parses to 1 under the default
                // integer style, so surrounding white space in the file does not change the flag.
                if (!uint.TryParse(this.getValue(UsrWcDirectrecordingWindow.strStatusBarXPath), out ui))
                {
                    // The enabled flag is parsed as a number, not as a bool. A stored "true" or
                    // "1.0" fails TryParse and yields 0x7fffffff (2147483647). Only plain unsigned
                    // decimal text such as "0" or "1" round-trips.
                    ui = 0x7fffffff;
                }
                return ui;
            }
            // Storing 0 or 1 writes "0" or "1", which the getter parses back to the same number.
            // Any other uint is stored and read back unchanged too, so this class does not limit
            // the flag to two values.
            set { this.setValue(UsrWcDirectrecordingWindow.strStatusBarXPath, value.ToString()); }
        }
        public uint uiStandardToolBar
        {
            get
            {
                uint ui;
                // The parse is the same as for the status bar: "0" gives 0 and "1" gives 1, while
                // text such as "yes" falls through to the fallback.
                if (!uint.TryParse(this.getValue(UsrWcDirectrecordingWindow.strStandardToolBarXPath), out ui))
                {
                    // The fallback here is the same as for the status bar. An unreadable tool bar
                    // flag yields 0x7fffffff (2147483647), which is neither 0 nor 1. Callers that
                    // test for exactly 0 or 1 will see neither on a missing value.
                    ui = 0x7fffffff;
                }
                return ui;
            }
            // The setter writes to the deeper tool_bar/standard path. A value set here does not
            // reach status_bar, and a value set through uiStatusBar does not reach this path.
            set { this.setValue(UsrWcDirectrecordingWindow.strStandardToolBarXPath, value.ToString()); }
        }

        /// <summary>
        /// The whole XmlDocument is handed to the base class, which fits the absolute paths above.
        /// Passing a document without a directrecording_window root element leaves every getter on
        /// its 0x7fffffff fallback.
        /// </summary>
        public UsrWcDirectrecordingWindow(System.Xml.XmlDocument xmlDoc)
            : base(xmlDoc)
        {

        }
    }
    #endregion
}
