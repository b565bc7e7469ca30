/*
 * Reads and writes the XML management file that sits beside an audio or document file, at the
 * target's full path with .xml appended, and maps each work-item property onto a node under
 * /root/dictation or /root/document. Properties delegate to get and set helpers: these find a node
 * by XPath, create any missing parent on write, and convert between typed values and node text.
 * LoadFromManageFile fills one XmlDocument and copies every property into a WorkItemProperties.
 * SaveAll copies them back and writes the file with retries. Lock and Unlock hold a named mutex
 * derived from the file path around saving.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;

using DSS.FileOperationLib.Log;
using DSS.DictationLib;
using OptionManagement;
using DSS.GUIResourceLib;
using DSS.DssFormat;
using DSS.FileOperationLib;

namespace DSS.DictationXMLLib
{
    using ResultCode = DSS.FileOperationLib.ResultCode;
    /// <summary>
    /// DictationXML管理クラス
    /// </summary>
    class DictationXML: IWorkItem, IDisposable
    {
        /// <summary>XMLファイルの拡張子</summary>
        internal static string MANAGE_FILE_EXT = ".xml";
        /// <summary>クラス名</summary>
        protected const string className = "DictationXML";
        /// <summary>ディクテーションスキーマ名</summary>
        private const string SCHEMA_DICTATION = @"Schema\dictation.xsd";
        /// <summary>タイプスキーマ名</summary>
        private const string SCHEMA_DOCUMENT = @"Schema\document.xsd";
        /// <summary>XML読込失敗時のWait時間</summary>
        private const int XML_RETRY_WAIT_TIME = 100;
        /// <summary>XML読込失敗時のリトライ回数</summary>
        private const int XML_RETRY_MAX_COUNT = 6;
        /// <summary>XPath</summary>
        private const string XPATH_DOCUMENT_ROOT = @"/document";
        /// <summary>
        /// Constants ending in FULLPATH are absolute paths from the document root. The shorter
        /// constants start with a slash for one of two uses: appended to a full path, or stripped
        /// with Substring(1) to become a child name searched relative to a node. Changing any of
        /// these strings changes the element names written to disk, so files written earlier would
        /// no longer be found.
        /// </summary>
        private const string XPATH_DOCUMENT_ROOT_FULLPATH = @"/root/document";
        /// <summary>
        /// MakeDefaultNodes builds the skeleton from these names: a root element holding
        /// system_name, file_version and exactly one dictation or document element.
        /// </summary>
        private const string XPATH_ROOT = @"/root";
        /// <summary>
        /// IsMySystemFile reads this node and compares it with XMLDATA_CURENT_SYSTEM_NAME to decide
        /// whether a parsed file belongs to this system.
        /// </summary>
        private const string XPATH_ROOT_SYSTEM_NAME = @"/root/system_name";
        private const string XPATH_SYSTEM_NAME = @"/system_name";
        private const string XPATH_FILE_VERSION = @"/file_version";
        /// <summary>
        /// The dictation and document element names also decide ObjectKind on load: GetObjectKind
        /// tests for /root/dictation first and then /root/document.
        /// </summary>
        private const string XPATH_DICTATION_ROOT = @"/dictation";
        /// <summary>
        /// Every property helper prefixes its short path with this path for a dictation, or with
        /// the document full path for any other kind, including Unknown.
        /// </summary>
        private const string XPATH_DICTATION_ROOT_FULLPATH = @"/root/dictation";
        private const string XPATH_DICTATION_AUDIO_FORMAT = @"/audio_format";
        private const string XPATH_DICTATION_GUID = @"/guid";
        private const string XPATH_DICTATION_PRIORITY_LEVEL = @"/priority_level";
        private const string XPATH_DICTATION_PRIORITY_STATUS = @"/priority";
        private const string XPATH_DICTATION_VOICE_RECOGNITION = @"/voice_recognition";
        /// <summary>
        /// SendReservationInfo and LastSentInfo share this node. Its status child decides which of
        /// the two a stored delivery counts as, so writing one replaces the other.
        /// </summary>
        private const string XPATH_DICTATION_DELIVERY_SEND = @"/delivery_send";
        /// <summary>
        /// Receive information lives here. It is read without any status comparison, and its status
        /// child is never written.
        /// </summary>
        private const string XPATH_DICTATION_DELIVERY_RECEIVE = @"/delivery_receive";
        /// <summary>
        /// The protocol child is set to mail or ftp by SetSendReceiveInfo. GetSendReceiveInfo
        /// ignores it and looks for the mail or ftp element under contents instead.
        /// </summary>
        private const string XPATH_DELIVERY_PROTOCOL = @"/protocol";
        private const string XPATH_DELIVERY_STATUS = @"/status";
        /// <summary>
        /// The contents element holds either a mail element or an ftp element. A write removes the
        /// one that does not match the delivery being stored.
        /// </summary>
        private const string XPATH_DELIVERY_CONTENTS = @"/contents";
        /// <summary>
        /// The mail element holds profile id and name, flat to/cc/bcc strings, detailed
        /// tolist/cclist/bcclist lists, and from, subject, body and mail_guid.
        /// </summary>
        private const string XPATH_DICTATION_MAIL_SUMMARY = @"/mail";
        private const string XPATH_MAIL_PROFILE_ID = @"/profile_id";
        private const string XPATH_MAIL_PROFILE = @"/profile";
        private const string XPATH_MAIL_TO = @"/to";
        /// <summary>
        /// The to, cc and bcc nodes keep each address list as one SaveXML string. The tolist,
        /// cclist and bcclist nodes keep the same list as repeated mailinfo entries with
        /// per-address fields.
        /// </summary>
        private const string XPATH_MAIL_TOLIST = @"/tolist";
        private const string XPATH_MAIL_CC = @"/cc";
        private const string XPATH_MAIL_CCLIST = @"/cclist";
        private const string XPATH_MAIL_BCC = @"/bcc";
        private const string XPATH_MAIL_BCCLIST = @"/bcclist";
        /// <summary>
        /// Repeated element inside tolist, cclist and bcclist; each mailinfo holds name, address,
        /// entryid, notesid, the address-book path, type and profile.
        /// </summary>
        private const string XPATH_MAIL_MAILINFO = @"/mailinfo";
        private const string XPATH_MAIL_NAME = @"/name";
        private const string XPATH_MAIL_ADDRESS = @"/address";
        /// <summary>
        /// The entryid bytes are stored as Base64 text and decoded with Convert.FromBase64String on
        /// read.
        /// </summary>
        private const string XPATH_MAIL_ENTRYID = @"/entryid";
        private const string XPATH_MAIL_NOTESID = @"/notesid";
        private const string XPATH_MAIL_NOTESADDRESSBOOK = @"/notesadderssbook";
        private const string XPATH_MAIL_TYPE = @"/type";
        private const string XPATH_MAIL_FROM = @"/from";
        private const string XPATH_MAIL_SUBJECT = @"/subject";
        private const string XPATH_MAIL_BODY = @"/body";
        private const string XPATH_MAIL_GUID = @"/mail_guid";
        /// <summary>
        /// The ftp element holds profile and profile_id for the first profile. When there is more
        /// than one profile, it also holds a profile_list.
        /// </summary>
        private const string XPATH_DICTATION_FTP_SUMMARY = @"/ftp";
        private const string XPATH_FTP_PROFILE_ID = @"/profile_id";
        private const string XPATH_FTP_PROFILE = @"/profile";
        /// <summary>
        /// Written only when an FTP delivery has two or more profiles. With zero or one profile,
        /// only the single profile and profile_id children exist, and the reader falls back to
        /// them.
        /// </summary>
        private const string XPATH_FTP_PROFILE_LIST = @"/profile_list";
        /// <summary>
        /// Each entry under profile_list carries an id and a name child. The reader takes every
        /// child of profile_list as an entry, whatever its element name.
        /// </summary>
        private const string XPATH_FTP_ID = @"/id";
        private const string XPATH_FTP_NAME = @"/name";
        private const string XPATH_DELIVERY_SORCE = @"/source";
        /// <summary>
        /// The delivery date uses the same text format as every other date here, which is produced
        /// by DateTimeToString.
        /// </summary>
        private const string XPATH_DELIVERY_DATE = @"/delivery_date";
        /// <summary>
        /// The routing element stores the reply encryption settings. routing_encryption holds 0, 1
        /// or 2, and routing_password holds the password after Cryptogram encryption.
        /// </summary>
        private const string XPATH_DICTATION_ROUTING = @"/routing";
        private const string XPATH_ROUTING_ENCRYPTION = @"/routing_encryption";
        private const string XPATH_ROUTING_PASSWORD = @"/routing_password";
        private const string XPATH_DICTATION_ENCRYPTED = @"/encrypted";
        private const string XPATH_DICTATION_INSTRUCTION = @"/instruction_comment";
        private const string XPATH_DICTATION_TARGET_NAME = @"/target_file";
        /// <summary>
        /// Holds the FolderPath property as text. This is separate from the folderPath field, which
        /// the constructor derives from the target path.
        /// </summary>
        private const string XPATH_DICTATION_TARGET_PATH = @"/targe_path";
        private const string XPATH_DICTATION_WORKTYPE_ID = @"/work_type";
        private const string XPATH_DICTATION_CREATED_DATE = @"/created_date";
        private const string XPATH_DICTATION_COMPLETED_DATE = @"/completed_date";
        private const string XPATH_DICTATION_DOWNLOADED_DATE = @"/downloaded_date";
        private const string XPATH_DICTATION_FORWARDED_DATE = @"/forwarded_date";
        private const string XPATH_DICTATION_LASTMOVED_DATE = @"/last_moved_date";
        /// <summary>
        /// The dictation_status element has two children, process and status. Each holds its enum
        /// as unsigned number text.
        /// </summary>
        private const string XPATH_DICTATION_STATUS_SUMMARY = @"/dictation_status";
        private const string XPATH_STATUS_PROCESS = @"/process";
        private const string XPATH_STATUS_WORD = @"/status";
        private const string XPATH_DICTATION_DURATION = @"/duration";
        private const string XPATH_DICTATION_FILESIZE = @"/file_size";
        private const string XPATH_DICTATION_JOB_NUMBER = @"/job_number";
        /// <summary>
        /// The option_item_info element holds numbered entries option1, option2 and so on. Each
        /// entry has an option_label child, read into Id, and an option_value child, read into
        /// Name.
        /// </summary>
        private const string XPATH_DICTATION_OPTIONITEM_SUMMARY = @"/option_item_info";
        private const string XPATH_OPTIONITEM_ENTRY = @"/option";
        private const string XPATH_OPTIONITEM_LABEL = @"/option_label";
        private const string XPATH_OPTIONITEM_NAME = @"/option_value";
        /// <summary>
        /// The index_mark element holds numbered entries index1, index2 and so on, each with a
        /// single position child.
        /// </summary>
        private const string XPATH_DICTATION_INDEXMARK_SUMMARY = @"/index_mark";
        private const string XPATH_INDEXMARK_ENTRY = @"/index";
        private const string XPATH_INDEXMARK_POSITION = @"/position";
        /// <summary>
        /// The transcription start and completion dates are plain date nodes, read and written by
        /// the generic simple-node helpers.
        /// </summary>
        private const string XPATH_DICTATION_TRANS_START_DATE = @"/transcription_started";
        private const string XPATH_DICTATION_TRANS_COMPLETE_DATE = @"/transcription_completed";
        /// <summary>
        /// The linked_item element keeps the folder in path and the file name in name.
        /// GetLinkedItemPath joins the two with a backslash.
        /// </summary>
        private const string XPATH_DICTATION_LINKED_ITEM = @"/linked_item";
        private const string XPATH_LINKED_ITEM_PATH = @"/path";
        private const string XPATH_LINKED_ITEM_NAME = @"/name";
        /// <summary>
        /// The author and transcriptionist elements both use host_name and user_name children. Edit
        /// history entries use the same two children for their editor.
        /// </summary>
        private const string XPATH_DICTATION_AUTHOR = @"/author";
        private const string XPATH_AUTHOR_HOSTNAME = @"/host_name";
        private const string XPATH_AUTHOR_USERNAME = @"/user_name";
        private const string XPATH_DICTATION_TRANSCRIPTIONIST = @"/transcriptionist";
        /// <summary>
        /// The edit_history element holds numbered operation entries. Each entry has process_time,
        /// process, category, the editor's host and user names, optional before and after values,
        /// and an additional value.
        /// </summary>
        private const string XPATH_DICTATION_EDIT_HISTORY_SUMMARY = @"/edit_history";
        private const string XPATH_DICTATION_EDIT_HISTORY_ENTRY = @"/operation";
        private const string XPATH_EDIT_HISTORY_TIME = @"/process_time";
        private const string XPATH_EDIT_HISTORY_PROCESS = @"/process";
        /// <summary>
        /// The encrypted_location text is stored as given. A null value is written as empty text.
        /// </summary>
        private const string XPATH_ENCRYPTED_LOCATION = @"/encrypted_location";
        private const string XPATH_REBUILDMANAGEFILE = @"/rebuild_managefile";
        private const string XPATH_EDIT_HISTORY_CATEGORY = @"/category";
        private const string XPATH_EDIT_HISTORY_BEFORE_VALUE = @"/original_value";
        private const string XPATH_EDIT_HISTORY_AFTER_VALUE = @"/after_value";
        private const string XPATH_EDIT_HISTORY_ADDITIONAL_VALUE = @"/additional_value";
        /// <summary>
        /// The deleted_info element holds the deletion date and an original_location child. The
        /// DeletedDate property reads and writes only the date.
        /// </summary>
        private const string XPATH_DICTATION_DELETED_INFO_SUMMARY = @"/deleted_info";
        private const string XPATH_DELETED_INFO_DATE = @"/deleted_date";
        /// <summary>
        /// Same text as XPATH_DICTATION_ORIGINAL_LOCATION, but used only as a child name inside
        /// deleted_info, so the two never address the same node.
        /// </summary>
        private const string XPATH_DELETED_INFO_PATH = @"/original_location";
        /// <summary>
        /// The original_location element holds backup_status, file_path, file_name and moved_date.
        /// It backs both the BackupDate property and the OriginalLocation property.
        /// </summary>
        private const string XPATH_DICTATION_ORIGINAL_LOCATION = @"/original_location";
        /// <summary>
        /// The backup_status child holds either Backuped or Other, written by
        /// SetOriginalLocationInfo and compared exactly by GetOriginalLocationInfo.
        /// </summary>
        private const string XPATH_ORIGINAL_LOCATION_STATUS = @"/backup_status";
        private const string XPATH_ORIGINAL_LOCATION_PATH = @"/file_path";
        private const string XPATH_ORIGINAL_LOCATION_FILENAME = @"/file_name";
        private const string XPATH_ORIGINAL_LOCATION_DATE = @"/moved_date";
        /// <summary>
        /// The common_header element holds licensee_id, author_id, typist_id and attribute_flag.
        /// The getters build the full path to these by hand; the setters create common_header when
        /// it is missing.
        /// </summary>
        private const string XPATH_DICTATION_HEADER_INFO = @"/common_header";
        private const string XPATH_HEADER_INFO_LICENSE_ID = @"/licensee_id";
        private const string XPATH_HEADER_INFO_AUTHOR_ID = @"/author_id";
        private const string XPATH_HEADER_INFO_TYPIST_ID = @"/typist_id";
        private const string XPATH_HEADER_INFO_ATTRIBUTE_FLAG = @"/attribute_flag";
        /// <summary>
        /// The optional_header element groups quality_detail, comment and playback_position. Each
        /// setter reuses the existing element and adds only the child it needs.
        /// </summary>
        private const string XPATH_DICTAION_OPTIONALHEADER_INFO = @"/optional_header";
        /// <summary>
        /// The quality_detail values carry unit suffixes, such as kHz for the sampling rate, kbps
        /// for the bit rate and bit for the quantization. The conversion helpers add the suffix on
        /// write and strip it on read.
        /// </summary>
        private const string XPATH_OPTIONALHEADER_INFO_QUALITYDETAIL_SUMMARY = @"/quality_detail";
        private const string XPATH_OPTIONALHEADER_INFO_QUALITY = @"/quality";
        private const string XPATH_OPTIONALHEADER_QUALITYDETAIL_CHANNEL = @"/channel";
        private const string XPATH_OPTIONALHEADER_QUALITYDETAIL_SAMPLING_RATE = @"/sampling_rate";
        private const string XPATH_OPTIONALHEADER_QUALITYDETAIL_BIT_RATE = @"/bit_rate";
        private const string XPATH_OPTIONALHEADER_QUALITYDETAIL_QUANTIZATION_BIT_RATE = @"/quantization_bit_rate";
        private const string XPATH_OPTIONALHEADER_INFO_COMMENT = @"/comment";
        private const string XPATH_OPTIONALHEADER_INFO_POSITION = @"/playback_position";
        /// <summary>
        /// The verbal_comment element holds numbered comment entries, each with start_position and
        /// end_position integer text.
        /// </summary>
        private const string XPATH_DICTATION_VERBALCOMMENT_SUMMARY = @"/verbal_comment";
        private const string XPATH_VERBALCOMMENT_ENTRY = @"/comment";
        private const string XPATH_VERBALCOMMENT_STARTPOS = @"/start_position";
        private const string XPATH_VERBALCOMMENT_ENDPOS = @"/end_position";
        /// <summary>
        /// The recognition element is an extra level under the dictation or document element. It
        /// holds recognition_done and the document path; the recognition helpers create it on write
        /// when it is missing.
        /// </summary>
        private const string XPATH_RECOGNITION =  @"/recognition";
        private const string XPATH_RECOGNITION_DONE = @"/recognition_done";
        private const string XPATH_RECOGNITION_DOCUMENT = @"/document";

        /// <summary>XMLの値</summary>
        private const string XMLDATA_CURENT_SYSTEM_NAME = @"DSSPlayerProR5";
        /// <summary>
        /// Written both as the file_version node and as the version attribute of the XML
        /// declaration in MakeDefaultNodes.
        /// </summary>
        private const string XMLDATA_CURENT_FILE_VERSION = @"1.0";
        /// <summary>
        /// Send status codes: 10 marks a reservation, 20 a successful last send and 21 a failed
        /// one. 00 is passed for receive, where no status node is written. The same 00 text is also
        /// reused for normal priority, voice recognition off and the locked flag.
        /// </summary>
        private const string XMLDATA_SEND_NON = @"00";
        private const string XMLDATA_SEND_RESV = @"10";
        private const string XMLDATA_SEND_OK = @"20";
        private const string XMLDATA_SEND_NG = @"21";
        /// <summary>
        /// Written into the protocol node only; GetSendReceiveInfo does not read these values back.
        /// </summary>
        private const string XMLDATA_PROTOCOL_MAIL = @"mail";
        private const string XMLDATA_PROTOCOL_FTP = @"ftp";
        /// <summary>
        /// Only the exact text Backuped counts as a backup when reading. Any other non-negative
        /// request writes Other.
        /// </summary>
        private const string XMLDATA_MOVESTATUS_BACKUP = @"Backuped";
        private const string XMLDATA_MOVESTATUS_OTHER = @"Other";
        /// <summary>
        /// Unit suffixes are matched ignoring case when parsing. Text without the suffix makes
        /// Substring throw, which is logged, and the value reads as 0.
        /// </summary>
        private const string XMLDATA_SAMPLING_RATE_UNIT = @"kHz";
        private const string XMLDATA_BIT_RATE_UNIT = @"kbps";
        private const string XMLDATA_QUANTIZATION_BIT_RATE_UNIT = @"bit";

        /// <summary>
        /// Full target path plus .xml, fixed in the constructor. It is the file for every load and
        /// save, and also the source of the mutex name in Lock.
        /// </summary>
        internal readonly string myFileName;        // ManagementFile(XMLFile)が在るフルパス
        /// <summary>
        /// Null until a load or SaveAll supplies a document. Nearly every helper returns null,
        /// false or a default while it is null, and Dispose sets it back to null.
        /// </summary>
        private XmlDocument myXmlDocument = null;       // ManagementFileのXMLコンテンツ

        #region members
        // Kind of work item
        protected WorkItemKind objectKind;

        // Target file name without extention
        protected string fileName;
        // Folder path name
        protected string folderPath;

        // Lock
        protected Mutex mutexObject = null;

        /// <summary>
        /// Taken from CheckValidateXML at construction. Because that method returns false, every
        /// schema check in this class returns true immediately.
        /// </summary>
        private bool isCheckValidate;
        /// <summary>
        /// Result of the last load-time validation. It starts true and stays true while validation
        /// is off, and it decides whether the load snapshot is logged next to a later mismatch.
        /// </summary>
        private bool isValidFileOnLoad = true;
        /// <summary>
        /// Snapshot of OuterXml, taken only when a load validated cleanly. A later failed
        /// validation logs it beside the changed document.
        /// </summary>
        private string loadXml = string.Empty;
        /// <summary>
        /// Message of the last XmlSchemaException, set only by the private validator and included
        /// in both mismatch log entries.
        /// </summary>
        private string lastErrorMessage = string.Empty;
        #endregion

        #region props
        /// <summary>
        /// Blocks with no timeout until the named mutex for this management file is free, so
        /// instances that open the same name, in this or another process, take turns. Lock must be
        /// paired with Unlock on the same thread, because a mutex belongs to the thread that
        /// acquired it.
        /// </summary>
        public void Lock()
        {
            // A backslash in a kernel object name is reserved for the Global\ or Local\ prefix, so
            // the separators are replaced with underscores first. For example, x\a.dss.xml becomes
            // the name x_a.dss.xml.
            string targetFileFullPath = myFileName.Replace(System.IO.Path.DirectorySeparatorChar, '_');
            // Names are cut to 260 characters, so two paths that differ only after character 260
            // share one mutex and also exclude each other.
            if (targetFileFullPath.Length > 260)
            {
                // filename too big for a mutex name
                targetFileFullPath = targetFileFullPath.Substring(0, 260);
            }
            // The mutex is created unowned (false), and WaitOne then acquires it. A new Mutex
            // object is made on every call, while the underlying named object is shared by
            // everyone using the same name.
            mutexObject = new Mutex(false, targetFileFullPath);
            mutexObject.WaitOne();
        }

        /// <summary>
        /// Releases the mutex taken by Lock and drops the reference, so the next Lock builds a
        /// fresh Mutex object. Lock must have run first on this thread, otherwise mutexObject is
        /// null or not owned and the release throws.
        /// </summary>
        public void Unlock()
        {
            mutexObject.ReleaseMutex();
            mutexObject = null;
        }

        /// <summary>
        /// オブジェクトの種別取得/設定
        /// </summary>
        public WorkItemKind ObjectKind
        {
            // Selects whether every path is built under dictation or document. Any kind other than
            // Dictation makes the helpers look under document.
            get { return objectKind; }
            set { objectKind = value; }
        }
        /// <summary>
        /// 対象ファイル名（拡張子無し）の取得/設定
        /// </summary>
        public string FileName
        {
            get
            {
                // Reads the target_file node, not the fileName field. Returns null when no
                // document is loaded or the node is missing.
                return GetSimpleNodeText(XPATH_DICTATION_TARGET_NAME);
            }
            set
            {
                // If the node is missing it is created under the dictation or document element,
                // because every caller of SetSimpleNodeText passes force true.
                SetSimpleNodeText(XPATH_DICTATION_TARGET_NAME, value, true);
            }
        }
        /// <summary>
        /// フォルダパスの取得/設定
        /// </summary>
        public string FolderPath
        {
            get
            {
                return GetSimpleNodeText(XPATH_DICTATION_TARGET_PATH);
            }
            set
            {
                SetSimpleNodeText(XPATH_DICTATION_TARGET_PATH, value, true);
            }
        }
        /// <summary>
        /// フォーマットタイプの取得/設定
        /// </summary>
        public DssFileFormat FileFormat
        {
            get
            {
                // Stored as the enum's unsigned number. An empty or missing node reads as DUP, and
                // unparsable text is logged and also gives DUP.
                string nodeString = GetSimpleNodeText(XPATH_DICTATION_AUDIO_FORMAT);
                return NodeTextToDssFileFormat(nodeString);
            }
            set
            {
                string nodeString = DssFileFormatToNodeText(value);
                SetSimpleNodeText(XPATH_DICTATION_AUDIO_FORMAT, nodeString, true);
            }
        }
        /// <summary>
        /// UniqueIDの取得/設定
        /// </summary>
        public Guid GUID
        {
            get
            {
                // Missing or empty text gives Guid.Empty. Text the Guid constructor rejects is
                // logged and also gives Guid.Empty.
                string nodeString = GetSimpleNodeText(XPATH_DICTATION_GUID);
                Guid guid = Guid.Empty;
                if (nodeString != null && nodeString != "")
                {
                    try
                    {
                        guid = new Guid(nodeString);
                    }
                    catch (Exception e)
                    {
                        Logging.Error(className, "GUID", nodeString, e);
                    }
                }
                return guid;
            }
            set
            {
                // Stored in upper case in the default hyphenated format. The Guid constructor
                // accepts either case, so a round trip returns the same value.
                SetSimpleNodeText(XPATH_DICTATION_GUID, value.ToString().ToUpper(), true);
            }
        }
        /// <summary>
        /// 優先順位の設定(int)の取得/設定
        /// </summary>
        public int PriorityLevel
        {
            get
            {
                // Empty or missing text gives 0. Text that int.Parse rejects, including values
                // outside the int range, is logged and also gives 0.
                string nodeString = GetSimpleNodeText(XPATH_DICTATION_PRIORITY_LEVEL);
                int iPriority = 0;
                if (nodeString != null  && nodeString != "")
                {
                    try
                    {
                        iPriority = int.Parse(nodeString);
                    }
                    catch (Exception e)
                    {
                        Logging.Error(className, "PriorityLevel", nodeString, e);
                    }
                }
                return iPriority;
            }
            set
            {
                string nodeString = value.ToString();
                SetSimpleNodeText(XPATH_DICTATION_PRIORITY_LEVEL, nodeString, true);
            }
        }
        /// <summary>
        /// 優先順位の状態の取得/設定
        /// </summary>
        public DssPriorityStatus PriorityStatus
        {
            get
            {
                string nodeString = GetSimpleNodeText(XPATH_DICTATION_PRIORITY_STATUS);
                // Only the exact text 01 reads as Priority. Any other text, including empty, reads
                // as Normal.
                return NodeTextToDssPriorityStatus(nodeString);
            }
            set
            {
                // Priority is written as 01 and anything else as 00, so Normal round-trips through
                // the 00 code.
                string nodeString = DssPriorityStatusToNodeTexxt(value);
                SetSimpleNodeText(XPATH_DICTATION_PRIORITY_STATUS, nodeString, true);
            }
        }
        /// <summary>
        /// 音声認識フラグの取得/設定
        /// </summary>
        public bool VoiceRecognition
        {
            get
            {
                string nodeString = GetSimpleNodeText(XPATH_DICTATION_VOICE_RECOGNITION);
                // Only 01 reads as true. A missing node gives null text, which reads as false.
                return NodeTextToVoiceRecognition(nodeString);
            }
            set
            {
                string nodeString = VoiceRecognitionToNodeText(value);
                SetSimpleNodeText(XPATH_DICTATION_VOICE_RECOGNITION, nodeString, true);
            }
        }	
        /// <summary>
        /// 送信予約情報（宛先）の取得/設定
        /// </summary>
        public Delivery SendReservationInfo
        {
            get
            {
                // Returns a delivery only when delivery_send carries status 10. Once a send is
                // recorded, the same node holds 20 or 21 and this returns null.
                return GetSendReceiveInfo(XMLDATA_SEND_RESV, XPATH_DICTATION_DELIVERY_SEND);
            }
            set
            {
                SetSendReceiveInfo(value, XMLDATA_SEND_RESV, XPATH_DICTATION_DELIVERY_SEND);
            }
        }
        /// <summary>
        /// 最終送信（宛先）の取得/設定
        /// </summary>
        public Delivery LastSentInfo
        {
            get
            {
                // Tries the success code first and then the failure code. A delivery read under 21
                // comes back with Failed set.
                Delivery sendInfo = GetSendReceiveInfo(XMLDATA_SEND_OK, XPATH_DICTATION_DELIVERY_SEND);
                if (sendInfo == null)
                {
                    sendInfo = GetSendReceiveInfo(XMLDATA_SEND_NG, XPATH_DICTATION_DELIVERY_SEND);
                }
                return sendInfo;
            }
            set
            {
                // A null value never reaches the status node, because SetSendReceiveInfo empties
                // delivery_send on null before anything is written.
                SetSendReceiveInfo(value, (value != null && !value.Failed) ? XMLDATA_SEND_OK : XMLDATA_SEND_NG, XPATH_DICTATION_DELIVERY_SEND);
            }
        }
        /// <summary>
        /// 受信（宛先）の取得/設定
        /// </summary>
        public Delivery ReceiveInfo
        {
            get
            {
                // Passes an empty status because receive entries are read without a status
                // comparison. Only a null status would make the helper return null.
                return GetSendReceiveInfo("", XPATH_DICTATION_DELIVERY_RECEIVE);
            }
            set
            {
                // The 00 code only satisfies the helper's non-empty status check. No status node
                // is created under delivery_receive.
                SetSendReceiveInfo(value, XMLDATA_SEND_NON, XPATH_DICTATION_DELIVERY_RECEIVE);
            }
        }

        /// <summary>
        /// オブジェクトの送信先へ渡す返信暗号化情報の取得/設定
        /// </summary>
        public ReplyEncryption RoutingAttribute
        {
            get
            {
                // Returns null when there is no routing element, or when routing has neither an
                // encryption child nor a password child.
                return GetRoutingAttribute();
            }
            set
            {
                SetRoutingAttribute(value);
            }
        }
        /// <summary>
        /// 暗号化状態の取得/設定
        /// </summary>
        public bool IsEncrypted
        {
            get
            {
                string nodeString = GetSimpleNodeText(XPATH_DICTATION_ENCRYPTED);
                // Only the exact text 1 reads as true, so a missing node or 0 both give false.
                return ConvertToBool(nodeString);
            }
            set
            {
                SetSimpleNodeText(XPATH_DICTATION_ENCRYPTED, ConvertToString(value), true);
            }
        }
        /// <summary>
        /// 指示コメント名の取得/設定
        /// </summary>
        public string InstructionCommentName
        {
            get
            {
                return GetSimpleNodeText(XPATH_DICTATION_INSTRUCTION);
            }
            set
            {
                SetSimpleNodeText(XPATH_DICTATION_INSTRUCTION, value, true);
            }
        }
        /// <summary>
        /// 作業種類（オンラインID）の取得/設定
        /// </summary>
        public string WorkTypeID
        {
            get
            {
                return GetSimpleNodeText(XPATH_DICTATION_WORKTYPE_ID);
            }
            set
            {
                SetSimpleNodeText(XPATH_DICTATION_WORKTYPE_ID, value, true);
            }
        }
        /// <summary>
        /// 登録日付の取得/設定
        /// </summary>
        public DateTime CreatedDate
        {
            get
            {
                string nodeString = GetSimpleNodeText(XPATH_DICTATION_CREATED_DATE);
                // Missing or malformed text reads as DateTime.MinValue. Writing MinValue stores
                // null text, so an unset date round-trips as MinValue.
                return StringToDateTime(nodeString);
            }
            set
            {
                SetSimpleNodeText(XPATH_DICTATION_CREATED_DATE, DateTimeToString(value), true);
            }
        }
        /// <summary>
        /// WorkItemの最終完了日付の取得/設定
        /// </summary>
        public DateTime CompletedDate
        {
            get
            {
                string nodeString = GetSimpleNodeText(XPATH_DICTATION_COMPLETED_DATE);
                return StringToDateTime(nodeString);
            }
            set
            {
                SetSimpleNodeText(XPATH_DICTATION_COMPLETED_DATE, DateTimeToString(value), true);
            }
        }
        /// <summary>
        /// ダウンロード日付の取得/設定
        /// </summary>
        public DateTime DownloadDate
        {
            get
            {
                string nodeString = GetSimpleNodeText(XPATH_DICTATION_DOWNLOADED_DATE);
                return StringToDateTime(nodeString);
            }
            set
            {
                SetSimpleNodeText(XPATH_DICTATION_DOWNLOADED_DATE, DateTimeToString(value), true);
            }
        }
        /// <summary>
        /// 削除日付の取得/設定
        /// </summary>
        public DateTime DeletedDate
        {
            get
            {
                DateTime date;
                string path;
                // Requests only the date from deleted_info. The path out value is discarded.
                GetDeletedInfo(true, out date, false, out path);
                return date;
            }
            set
            {
                // Writes only deleted_date. The original_location child inside deleted_info is
                // left as it was.
                SetDeletedInfo(true, value, false, "");
            }
        }
        /// <summary>
        /// バックアップ日付の取得/設定
        /// </summary>
        public DateTime BackupDate
        {
            get
            {
                DateTime date;
                string path;
                string name;
                // requestBackup 1 returns a date only when backup_status reads Backuped. Otherwise
                // GetOriginalLocationInfo returns early and the date stays MinValue.
                GetOriginalLocationInfo(1, true, out date, false, out path, false, out name);
                return date;
            }
            set
            {
                string path = "";
                string filename = "";
                // With requestBackup 1, a date other than MinValue also sets backup_status to
                // Backuped, while MinValue sets it to Other and stores empty date text. Path and
                // file name are untouched because their flags are false.
                SetOriginalLocationInfo(1, true, value, false, path, false, filename);
            }
        }
        /// <summary>
        /// オブジェクトの作業進捗状況の取得/設定
        /// </summary>
        public DictationProcess DictationProcess
        {
            get
            {
                DictationProcess dp;
                DictationStatus ds;
                // A missing dictation_status element, or empty process text, gives the value cast
                // from -1. This lets callers tell an unset process from a real one.
                GetDictationProcessStatus(true, out dp, false, out ds);
                return dp;
            }
            set
            {
                // The status argument is a placeholder. requestStatus false means the status child
                // is neither created nor changed.
                DictationStatus ds = (DictationStatus)(-1);
                SetDictationProcessStatus(true, value, false, ds);
            }
        }
        /// <summary>
        /// オブジェクトの作業状態の取得/設定
        /// </summary>
        public DictationStatus DictationStatus
        {
            get
            {
                DictationProcess dp;
                DictationStatus ds;
                GetDictationProcessStatus(false, out dp, true, out ds);
                return ds;
            }
            set
            {
                // Likewise, the process argument is a placeholder. requestProcess false keeps the
                // process child unchanged.
                DictationProcess dp = (DictationProcess)(-1);
                SetDictationProcessStatus(false, dp, true, value);
            }
        }
        /// <summary>
        /// 録音時間の取得/設定
        /// </summary>
        public int RecordingTime
        {
            get
            {
                // Stored as plain integer text. Empty or unparsable text gives 0, and parse
                // failures are logged.
                string nodeString = GetSimpleNodeText(XPATH_DICTATION_DURATION);
                int duration = 0;
                if (nodeString != null && nodeString != "")
                {
                    try
                    {
                        duration = int.Parse(nodeString);
                    }
                    catch (Exception e)
                    {
                        Logging.Error(className, "RecordingTime", nodeString, e);
                    }
                }
                return duration;
            }
            set
            {
                SetSimpleNodeText(XPATH_DICTATION_DURATION, value.ToString(), true);
            }
        }
        /// <summary>
        /// ファイルサイズの取得/設定
        /// </summary>
        public long FileSize
        {
            get
            {
                // Parsed as a long, with 0 for empty or bad text. LoadFromManageFile(out) later
                // replaces it with the length of the target file on disk when that file exists.
                string nodeString = GetSimpleNodeText(XPATH_DICTATION_FILESIZE);
                long fileSize = 0;
                if (nodeString != null && nodeString != "")
                {
                    try
                    {
                        fileSize = long.Parse(nodeString);
                    }
                    catch (Exception e)
                    {
                        Logging.Error(className, "FileSize", nodeString, e);
                    }
                }
                return fileSize;
            }
            set
            {
                SetSimpleNodeText(XPATH_DICTATION_FILESIZE, value.ToString(), true);
            }
        }
        /// <summary>
        /// オプション情報の取得/設定
        /// </summary>
        public Queue<DssOptionItem> OptionItemData
        {
            get
            {
                // Reading can rewrite the option section in memory when entries are misnumbered or
                // incomplete, so even a getter call can change what a later save writes.
                return GetOptionItemData();
            }
            set
            {
                SetOptionItemData(value);
            }
        }
        /// <summary>
        /// インデックスマークの取得/設定
        /// </summary>
        public List<int> IndexMark
        {
            get
            {
                // As with option items, reading renumbers and rewrites the index_mark section
                // whenever an entry is misnamed or has no parsable position.
                return GetIndexMarks();
            }
            set
            {
                SetIndexMarks(value);
            }
        }
        /// <summary>
        /// 書き起こし開始日付の取得/設定
        /// </summary>
        public DateTime TranscriptionStartedDate
        {
            get
            {
                string nodeString = GetSimpleNodeText(XPATH_DICTATION_TRANS_START_DATE);
                return StringToDateTime(nodeString);
            }
            set
            {
                SetSimpleNodeText(XPATH_DICTATION_TRANS_START_DATE, DateTimeToString(value), true);
            }
        }
        /// <summary>
        /// 書き起こし完了日付の取得/設定
        /// </summary>
        public DateTime TranscriptionCompletedDate
        {
            get
            {
                string nodeString = GetSimpleNodeText(XPATH_DICTATION_TRANS_COMPLETE_DATE);
                return StringToDateTime(nodeString);
            }
            set
            {
                SetSimpleNodeText(XPATH_DICTATION_TRANS_COMPLETE_DATE, DateTimeToString(value), true);
            }
        }
        /// <summary>
        /// リンクファイル（絶対パス）の取得/設定
        /// </summary>
        public string LinkFilePath
        {
            get
            {
                return GetLinkedItemPath();
            }
            set
            {
                SetLinkedItemPath(value);
            }
        }
        /// <summary>
        /// エラー文章修正ファイルの取得/設定
        /// </summary>
        public string VRWorkDoc
        {
            get
            {
                // Read from recognition/document. Returns an empty string, not null, when the node
                // or its recognition parent is missing.
                return GetRecognitionNodeText(XPATH_RECOGNITION_DOCUMENT);
            }
            set
            {
                // The path passes through GetUNCPath first, so a path on a mapped network drive is
                // stored with the drive letter replaced by its remote name.
                SetRecognitionNodeText(XPATH_RECOGNITION_DOCUMENT, this.GetUNCPath(value), true);
            }
        }

        /// <summary>
        /// ディクテーションAuthor情報の取得/設定
        /// </summary>
        public UserInfo Author
        {
            get
            {
                // Null unless both host_name and user_name under author are non-empty. A missing
                // author element also gives null.
                return GetAuthorUserInfo();
            }
            set
            {
                // Null removes everything under author but keeps the element itself.
                SetAuthorUserInfo(value);
            }
        }
        /// <summary>
        /// Typist情報の取得/設定
        /// </summary>
        public UserInfo Transcriptionist
        {
            get
            {
                // Reads the transcriptionist element with the same rules as Author: both names
                // must be non-empty to get a UserInfo.
                return GetTranscriptionistUserInfo();
            }
            set
            {
                SetTranscriptionistUserInfo(value);
            }
        }
        /// <summary>
        /// 更新履歴情報（操作後の内容）の取得/設定
        /// </summary>
        public Queue<EditJobHistory> EditHistory
        {
            get
            {
                // Reading may renumber and rewrite the edit_history section in memory when entries
                // are misnamed or fail to parse.
                return GetEditJobHistory();
            }
            set
            {
                SetEditJobHistory(value);
            }
        }
        /// <summary>
        /// TypeMode、ライセンスIDの取得/設定
        /// </summary>
        public DssLicenseID LicenseID
        {
            get
            {
                // Reads common_header/licensee_id. A missing node, empty text or an unknown code
                // all give DS1.
                return GetDssLicenseID();
            }
            set
            {
                SetDssLicenseID(value);
            }
        }
        /// <summary>
        /// ディクテーション著者IDの取得/設定
        /// </summary>
        public string AuthorID
        {
            get
            {
                // Null when there is no document or the author_id node is missing. Empty text is
                // returned as an empty string.
                return GetAuthorID();
            }
            set
            {
                SetAuthorID(value);
            }
        }
        /// <summary>
        /// ワード起動状態の取得/設定
        /// </summary>
        public DssObjectWord ObjectWord
        {
            get
            {
                // not used yet
                return DssObjectWord.None;
            }
            set
            {
                // not used yet
            }
        }
        /// <summary>
        /// バックアップ状態、バックアップ先情報の取得/設定
        /// </summary>
        public string OriginalLocation
        {
            get
            {
                DateTime date;
                string path;
                string name;
                // requestBackup -1 skips the backup_status test, so the path is returned whatever
                // the status says. Only file_path reaches the caller.
                GetOriginalLocationInfo(-1, false, out date, true, out path, true, out name);
                return path;
            }
            // requestBackup -1 leaves backup_status as it is, and requestName false leaves
            // file_name alone. Only file_path is written, and the date argument is ignored because
            // requestDate is false.
            set
            {
                // date will not be set
                SetOriginalLocationInfo(-1, false, DateTime.MinValue, true, value, false, "");
            }
        }
        /// <summary>
        /// ロック状態の取得/設定
        /// </summary>
        public bool IsLocked
        {
            get
            {
                // Read from common_header/attribute_flag. The text 00 means locked, and any other
                // text or a missing node means unlocked.
                return GetLockStatus();
            }
            set
            {
                SetLockStatus(value);
            }
        }
        /// <summary>
        /// TypistID（入力作業者ID）の取得/設定
        /// </summary>
        public string TypistID
        {
            get
            {
                return GetTypistID();
            }
            set
            {
                SetTypistID(value);
            }
        }
        /// <summary>
        /// 音質詳細情報の取得/設定
        /// </summary>
        public DssQualityDetail QualityDetail
        {
            get
            {
                // Never null. A missing document or quality_detail element gives quality SP and
                // zero for every count.
                return GetDssQualityDetail();
            }
            set
            {
                SetDssQualityDetail(value);
            }
        }
        /// <summary>
        /// コメントの取得/設定
        /// </summary>
        public string Notes
        {
            get
            {
                // Null when no document is loaded or optional_header/comment is missing.
                return GetNotes();
            }
            set
            {
                SetNotes(value);
            }
        }
        /// <summary>
        /// 再生最終位置情報の取得/設定
        /// </summary>
        public int PlaybackPosition
        {
            get
            {
                // Gives 0 when the node is missing, empty or not an integer.
                return GetPlaybackPosition();
            }
            set
            {
                SetPlaybackPosition(value);
            }
        }

        /// <summary>
        /// 転送処理日付の取得/設定
        /// </summary>
        public DateTime ForwardDate
        {
            get
            {
                // Same date rules as CreatedDate: MinValue means unset, in both directions.
                string nodeString = GetSimpleNodeText(XPATH_DICTATION_FORWARDED_DATE);
                return StringToDateTime(nodeString);
            }
            set
            {
                SetSimpleNodeText(XPATH_DICTATION_FORWARDED_DATE, DateTimeToString(value), true);
            }
        }
        /// <summary>
        /// 最終移動日付の取得/設定
        /// </summary>
        public DateTime LastMovedDate
        {
            get
            {
                string nodeString = GetSimpleNodeText(XPATH_DICTATION_LASTMOVED_DATE);
                return StringToDateTime(nodeString);
            }
            set
            {
                SetSimpleNodeText(XPATH_DICTATION_LASTMOVED_DATE, DateTimeToString(value), true);
            }
        }
        /// <summary>
        /// ジョブ番号の取得/設定
        /// </summary>
        public int JobNumber
        {
            get
            {
                // Empty or unparsable text gives 0, and the parse error is logged.
                string nodeString = GetSimpleNodeText(XPATH_DICTATION_JOB_NUMBER);
                int jobnumber = 0;
                if (nodeString != null && nodeString != "")
                {
                    try
                    {
                        jobnumber = int.Parse(nodeString);
                    }
                    catch (Exception e)
                    {
                        Logging.Error(className, "JobNumber", nodeString, e);
                    }
                }
                return jobnumber;
            }
            set
            {
                string nodeString = value.ToString();
                SetSimpleNodeText(XPATH_DICTATION_JOB_NUMBER, nodeString, true);
            }
        }
        /// <summary>
        /// 音声コメントの取得/設定
        /// </summary>
        public List<DssVerbalComment> VerbalComment
        {
            get
            {
                return GetVerbalComment();
            }
            set
            {
                SetVerbalComment(value);
            }
        }

        /// <summary>
        /// 暗号化ファイルの取得/設定
        /// </summary>
        public string EncryptedLocation
        {
            get
            {
                // Null when the node is missing, and empty text once a null value has been
                // written.
                return GetSimpleNodeText(XPATH_ENCRYPTED_LOCATION);
            }
            set
            {
                // A null value is stored as empty text, so the node always exists after any write.
                SetSimpleNodeText(XPATH_ENCRYPTED_LOCATION, (value != null) ? value : string.Empty, true);
            }
        }
        /// <summary>
        /// オブジェクトの場所状態の取得/設定
        /// </summary>
        public LocationStatus Location
        {
            get
            {
                // not use yet
                return LocationStatus.Unknown;
            }
            set
            {
                //not use yet
            }
        }
        /// <summary>
        /// XMLファイル再構築フラグの取得/設定
        /// </summary>
        public int RebuildManagefile
        {
            get
            {
                // Empty or missing text gives 0 without logging. Text that fails to parse is
                // logged and also gives 0.
                int rebuildValue = 0;
                string nodeString = GetSimpleNodeText(XPATH_REBUILDMANAGEFILE);
                if (string.IsNullOrEmpty(nodeString))
                {
                    return rebuildValue;
                }
                try
                {
                    rebuildValue = int.Parse(nodeString);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "RebuildManagefile", nodeString, e);
                }
                return rebuildValue;
            }
            set
            {
                SetSimpleNodeText(XPATH_REBUILDMANAGEFILE, value.ToString(), true);
            }
        }
        /// <summary>
        /// 音声認識変換されているかの取得/設定
        /// </summary>
        public bool RecognitionDone
        {
            get
            {
                // A missing recognition node gives empty text, which ConvertToBool reads as false.
                string nodeString = GetRecognitionNodeText(XPATH_RECOGNITION_DONE);
                return ConvertToBool(nodeString);
            }
            set
            {
                // Written as 1 or 0. The recognition parent is created as well when it is missing.
                SetRecognitionNodeText(XPATH_RECOGNITION_DONE, ConvertToString(value), true);
            }
        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="targetFileName">FullPath</param>
        /// <param name="objectKind">生成ファイルの種類</param>
        internal DictationXML(string targetFileName, WorkItemKind objectKind)
        {
            // fileName receives the whole target path, extension included. LoadFromManageFile(out)
            // uses it to read the real file size.
            fileName = targetFileName;
            // The folder is everything before the last separator, so the path must contain one. A
            // name without one makes LastIndexOfAny return -1 and Substring throw.
            folderPath = targetFileName.Substring(0, (int)targetFileName.LastIndexOfAny(new char[] { '\\', Path.DirectorySeparatorChar }));
            // For a target x\a.dss, the management file becomes x\a.dss.xml and folderPath becomes
            // x.
            myFileName = DictationXML.GetManagementFileName(targetFileName);
            this.objectKind = objectKind;
            // CheckValidateXML returns false, so schema checking stays off for the whole life of
            // this instance.
            isCheckValidate = this.CheckValidateXML();
        }

        /// <summary>
        /// Same as the two-argument constructor but leaves objectKind at the enum's default value.
        /// LoadFromManageFile sets it from the document. For SaveAll on a work item without a
        /// document, ObjectKind must be set first, because MakeNewManageFile refuses Unknown.
        /// </summary>
        internal DictationXML(string targetFileName)
        {
            fileName = targetFileName;
            folderPath = targetFileName.Substring(0, (int)targetFileName.LastIndexOfAny(new char[] { '\\', Path.DirectorySeparatorChar }));
            myFileName = DictationXML.GetManagementFileName(targetFileName);
            isCheckValidate = this.CheckValidateXML();
        }
        /// <summary>
        /// ManagementFileFullPathVの取得。
        /// </summary>
        /// <param name="targetFilePath">フルパス</param>
        /// <summary>
        /// 読み込んだ管理ファイルの内容を手放します (using で使われる)。
        /// </summary>
        public void Dispose()
        {
            // Only drops the document reference. The mutex is not touched, so a caller that called
            // Lock must still call Unlock.
            myXmlDocument = null;
        }

        /// <summary>
        /// Plain concatenation, so the target's own extension stays in the name: a.dss gives
        /// a.dss.xml.
        /// </summary>
        internal static string GetManagementFileName(string targetFilePath)
        {
            StringBuilder sb = new StringBuilder(targetFilePath);
            sb.Append(MANAGE_FILE_EXT);
            return sb.ToString();
        }

        /// <summary>
        /// 自身のフォーマットかどうかチェック
        /// </summary>
        /// <param name="xmlDoc">チェックするXML</param>
        private bool IsMySystemFile(XmlDocument xmlDoc)
        {
            // Accepts a document only when /root/system_name equals DSSPlayerProR5, ignoring case.
            // A missing or empty node, or an XPath error, is logged and rejected.
            if(xmlDoc == null)
                return false;

            XmlNode node = null;
            try
            {
                node = xmlDoc.SelectSingleNode(XPATH_ROOT_SYSTEM_NAME);
            }
            catch (Exception e)
            {
                Logging.Error(className, "IsMySystemFile", string.Empty, e);
                return false;
            }

            if (node == null || string.IsNullOrEmpty(node.InnerText))
            {
                string msg = string.Format("{0}:{1}が取得できませんでした", myFileName, XPATH_ROOT_SYSTEM_NAME);
                Logging.Error(className, "IsMySystemFile", string.Empty, msg);
                return false;
            }

            // The true argument makes the comparison case-insensitive, so DSSPLAYERPROR5 is also
            // accepted.
            if (string.Compare(node.InnerText, XMLDATA_CURENT_SYSTEM_NAME, true) != 0)
            { 
                string msg = string.Format("{0}:{1}が取得できませんでした", myFileName, XMLDATA_CURENT_SYSTEM_NAME);
                Logging.Error(className, "IsMySystemFile", string.Empty, msg);
                return false;
            }
            return true;
        }

        /// <summary>
        /// ファイルの存在チェック
        /// </summary>
        /// <returns>true: 存在する</returns>
        public bool IsExist()
        {
            if (string.IsNullOrEmpty(myFileName))
                return false;
            // An empty path is treated as missing rather than passed to File.Exists.
            return File.Exists(myFileName);
        }

        /// <summary>
        /// ManagementFileの新規生成。
        /// </summary>
        private bool MakeNewManageFile()
        {
            // Unknown is refused because MakeDefaultNodes must choose between writing a dictation
            // element and a document element.
            if (this.ObjectKind == WorkItemKind.Unknown)
            {
                return false;
            }

            // A document that is already loaded is kept and edited in place. Only a missing
            // document is rebuilt from the default skeleton.
            if (myXmlDocument == null)
            {
                myXmlDocument = new XmlDocument();
                this.MakeDefaultNodes();
            }
            return true;
        }

        public bool LoadFromManageFile()
        {
            // Returns false without touching the current document when the file does not exist.
            if (!IsExist())
                return false;

            if (myXmlDocument == null)
                myXmlDocument = new XmlDocument();

            bool bRet = false;
            try
            {
                // With no resolver, DTDs and external entities named in the file are not fetched
                // while loading.
                myXmlDocument.XmlResolver = null;
                // A second load reuses the same XmlDocument object, and Load replaces its whole
                // content.
                myXmlDocument.Load(myFileName);
                bRet = true;
            }
            catch (Exception e)
            {
                Logging.Error(className, "LoadFromManageFile", myFileName, e);
            }

            if (bRet == false)
            {
                // After a failed parse there is no document, so every getter afterwards returns
                // null or its default until a later load succeeds.
                myXmlDocument = null;
                return false;
            }

            // ディクテーション／ドキュメント判別
            this.ObjectKind = this.GetObjectKind();

            // チェック(ロード時)
            ValidateDictationXMLOnLoad("LoadFromManageFile");

            // Returns true even if validation reported a mismatch. The validation result only
            // reaches the log.
            return true;
        }

        public bool LoadFromManageFile(out WorkItemProperties workItem)
        {
            // workItem stays null on every failure, including a file that parses but fails the
            // system_name check.
            workItem = null;
            if (LoadFromManageFile() == false)
            {
                return false;
            }

            if (!this.IsMySystemFile(this.myXmlDocument))
            {
                return false;
            }

            // Every getter below runs against the just-loaded document. The getters for option
            // items, verbal comments, index marks and history may rewrite their sections while
            // this happens.
            workItem = new WorkItemProperties(ObjectKind);
            // The work item holds the same XmlDocument object, so Save or SaveAll can later write
            // it back without rebuilding the nodes.
            workItem.XmlDoc = this.myXmlDocument;
            workItem.Author = this.Author;
            workItem.AuthorID = this.AuthorID;
            workItem.BackupDate = this.BackupDate;
            workItem.CompletedDate = this.CompletedDate;
            workItem.CreatedDate = CreatedDate;
            workItem.DeletedDate = this.DeletedDate;
            workItem.DictationProcess = this.DictationProcess;
            workItem.DictationStatus = this.DictationStatus;
            workItem.DownloadDate = this.DownloadDate;
            workItem.EditHistory = this.EditHistory;
            workItem.EncryptedLocation = this.EncryptedLocation;
            workItem.FileFormat = this.FileFormat;
            workItem.FileName = this.FileName;
            workItem.FolderPath = this.FolderPath;
            workItem.ForwardDate = this.ForwardDate;
            workItem.LastMovedDate = this.LastMovedDate;
            workItem.GUID = this.GUID;
            workItem.IndexMark = this.IndexMark;
            workItem.InstructionCommentName = this.InstructionCommentName;
            workItem.IsEncrypted = this.IsEncrypted;
            workItem.IsLocked = this.IsLocked;
            workItem.JobNumber = this.JobNumber;
            workItem.LicenseID = this.LicenseID;
            workItem.LinkFilePath = this.LinkFilePath;
            workItem.VRWorkDoc = this.VRWorkDoc;
            workItem.Notes = this.Notes;
            workItem.OptionItemData = this.OptionItemData;
            workItem.OriginalLocation = this.OriginalLocation;
            workItem.PlaybackPosition = this.PlaybackPosition;
            workItem.PriorityLevel = this.PriorityLevel;
            workItem.PriorityStatus = this.PriorityStatus;
            workItem.QualityDetail = this.QualityDetail;
            workItem.RebuildManagefile = this.RebuildManagefile;
            workItem.RecordingTime = this.RecordingTime;
            workItem.ReplyEncryption = this.RoutingAttribute;
            workItem.TranscriptionCompletedDate = this.TranscriptionCompletedDate;
            workItem.Transcriptionist = this.Transcriptionist;
            workItem.TranscriptionStartedDate = this.TranscriptionStartedDate;
            workItem.TypistID = this.TypistID;
            workItem.VerbalComment = this.VerbalComment;
            workItem.VoiceRecognition = this.VoiceRecognition; 
            workItem.WorkTypeID = this.WorkTypeID;
            workItem.RecognitionDone = this.RecognitionDone;
            // The running latest date starts at MinValue. A delivery whose date is missing also
            // reads as MinValue and therefore never passes the strict comparison below.
            DateTime lastDate = DateTime.MinValue;
            // Checks reservation, then last sent, then received. Each is copied only if its date
            // is strictly later than the last one accepted. Reservation and last sent both live in
            // delivery_send with different status codes, so at most one of them is non-null.
            for (int i = 0; i < 3; i++)
            {
                switch (i)
                {
                    case 0:
                        // For example, with last sent dated later than received, received is
                        // skipped. With received dated later, both are copied. Each property
                        // access re-reads and re-converts the nodes, because nothing is cached.
                        if (this.SendReservationInfo != null && this.SendReservationInfo.DelivDate > lastDate)
                        {
                            workItem.SendReservationInfo = this.SendReservationInfo;
                            lastDate = this.SendReservationInfo.DelivDate;
                        }
                        break;
                    case 1:
                        if (this.LastSentInfo != null && this.LastSentInfo.DelivDate > lastDate)
                        {
                            workItem.LastSentInfo = this.LastSentInfo;
                            lastDate = this.LastSentInfo.DelivDate;
                        }
                        break;
                    case 2:
                        if (this.ReceiveInfo != null && this.ReceiveInfo.DelivDate > lastDate)
                        {
                            workItem.ReceiveInfo = this.ReceiveInfo;
                            lastDate = this.ReceiveInfo.DelivDate; 
                        }
                        break;
                }
            }

            FileInfo fi = null;
            try
            {
                // The size stored in the XML is replaced by the real length of the target file
                // when that file exists. A missing file keeps the stored value, and I/O errors are
                // only logged.
                fi = new FileInfo(fileName);
                if (fi != null && fi.Exists)
                {
                    workItem.FileSize = fi.Length;
                }
            }
            catch (Exception e)
            {
                Logging.Error(className, "LoadFromManageFile", fileName, e);
            }

            return true;
        }

        internal bool Save()
        {
            // Writes the current document as it is. Returns false when nothing is loaded.
            return SaveRetry();
        }

        internal bool Save(WorkItemProperties workItem)
        {
            // Without a loaded document there is nothing to write, and the work item is left
            // unchanged.
            if (myXmlDocument == null)
                return false;

            bool bRet = this.SaveRetry();
            if (bRet)
            {
                // The work item receives the document reference only after a successful save.
                workItem.XmlDoc = myXmlDocument;
            }
            return bRet;
        }

        /// <summary>
        /// Saves like SaveAll while holding the lock, which is released even when saving throws.
        /// </summary>
        internal bool SaveAllLocked(WorkItemProperties workItem)
        {
            // Lock is outside the try, so the finally block never calls Unlock for a mutex that
            // was not acquired.
            Lock();
            try
            {
                return SaveAll(workItem);
            }
            finally
            {
                Unlock();
            }
        }

        internal bool SaveAll(WorkItemProperties workItem)
        {
            // Without a document in the work item, a fresh skeleton is built, which needs
            // ObjectKind to be known. Otherwise the work item's XmlDocument object itself becomes
            // this instance's document and is edited in place.
            if (workItem.XmlDoc == null)
            {
                if (this.MakeNewManageFile() == false)
                {
                    return false;
                }
            }
            else
            {
                myXmlDocument = workItem.XmlDoc;
            }

            // Each setter creates its node when missing. The list setters (option items, verbal
            // comments, index marks, history) clear and rebuild their whole section.
            this.Author = workItem.Author;
            this.AuthorID = workItem.AuthorID;
            // BackupDate is written before OriginalLocation. The first sets backup_status and
            // moved_date; the second writes only file_path.
            this.BackupDate = workItem.BackupDate;
            this.CompletedDate = workItem.CompletedDate;
            this.CreatedDate = workItem.CreatedDate;
            this.DeletedDate = workItem.DeletedDate;
            this.DictationProcess = workItem.DictationProcess;
            this.DictationStatus = workItem.DictationStatus;
            this.DownloadDate = workItem.DownloadDate;
            this.EditHistory = workItem.EditHistory;
            this.EncryptedLocation = workItem.EncryptedLocation;
            this.FileFormat = workItem.FileFormat;
            this.FileName = workItem.FileName;
            this.FolderPath = workItem.FolderPath;
            this.ForwardDate = workItem.ForwardDate;
            this.LastMovedDate = workItem.LastMovedDate;
            this.GUID = workItem.GUID;
            this.IndexMark = workItem.IndexMark;
            this.InstructionCommentName = workItem.InstructionCommentName;
            this.IsEncrypted = workItem.IsEncrypted;
            this.IsLocked = workItem.IsLocked;
            this.JobNumber = workItem.JobNumber;
            // Only one delivery is written, chosen in the order last sent, received, reservation.
            // Any other delivery already in the document stays as it was. Writing last sent
            // replaces a stored reservation, because both use delivery_send.
            if (workItem.LastSentInfo != null)
            {
                this.LastSentInfo = workItem.LastSentInfo;
            }
            else if (workItem.ReceiveInfo != null)
            {
                this.ReceiveInfo = workItem.ReceiveInfo;
            }
            else if (workItem.SendReservationInfo != null)
            {
                this.SendReservationInfo = workItem.SendReservationInfo;
            }
            this.LicenseID = workItem.LicenseID;
            this.LinkFilePath = workItem.LinkFilePath;
            this.VRWorkDoc = workItem.VRWorkDoc;
            this.Notes = workItem.Notes;
            this.OptionItemData = workItem.OptionItemData;
            this.OriginalLocation = workItem.OriginalLocation;
            this.PlaybackPosition = workItem.PlaybackPosition;
            this.PriorityLevel = workItem.PriorityLevel;
            this.PriorityStatus = workItem.PriorityStatus;
            this.QualityDetail = workItem.QualityDetail;
            this.RebuildManagefile = workItem.RebuildManagefile;
            this.RecordingTime = workItem.RecordingTime;
            this.RoutingAttribute = workItem.ReplyEncryption;
            this.TranscriptionCompletedDate = workItem.TranscriptionCompletedDate;
            this.Transcriptionist = workItem.Transcriptionist;
            this.TranscriptionStartedDate = workItem.TranscriptionStartedDate;
            this.TypistID = workItem.TypistID;
            this.VerbalComment = workItem.VerbalComment;
            this.VoiceRecognition = workItem.VoiceRecognition;
            this.WorkTypeID = workItem.WorkTypeID;
            this.RecognitionDone = workItem.RecognitionDone;

            //チェック
            ValidateDictationXML("SaveAll");

            // The validation result above is only logged, and the file is saved regardless.
            bool bRet = this.SaveRetry();
            if (bRet)
            {
                // On success the work item points at the saved document, so the next SaveAll edits
                // it in place instead of rebuilding.
                workItem.XmlDoc = myXmlDocument;
            }

            return bRet;
        }

        private bool SaveRetry()
        {
            if (myXmlDocument == null)
                return false;

            bool retry = false;
            int retryCount = 0;
            // At most six attempts are made, with a 100 ms pause after every failure, including
            // the last. Six failures therefore wait at least 600 ms before returning false. Each
            // failure is logged as a warning and the final give-up as an error.
            do
            {
                try
                {
                    myXmlDocument.Save(myFileName);
                    retry = false;
                }
                catch (Exception e)
                {
                    Logging.Warn(className, "SaveRetry", string.Format("{0} の保存に失敗しました.リトライします.", myFileName), e);
                    retry = true;
                    ++retryCount;
                    System.Threading.Thread.Sleep(XML_RETRY_WAIT_TIME);
                }
            }
            while (retry && retryCount < XML_RETRY_MAX_COUNT);

            bool bret = false;
            if (retry)
            {
                Logging.Error(className, "SaveRetry", string.Format("{0} の保存に失敗しました.", myFileName));
                bret = false;
            }
            else
            {
                bret = true;
            }

            return bret;
        }

        /// <summary>
        /// [Ver4.7]ファイルの整合性チェック(XMLファイルロード時)
        /// </summary>
        internal bool ValidateDictationXMLOnLoad(string called)
        {
            // While isCheckValidate is false this returns true at once, and neither the snapshot
            // nor the validity flag changes.
            if (isCheckValidate == false)
            {
                return true;
            }

            this.isValidFileOnLoad = this.ValidateDictationXML();

            if (this.isValidFileOnLoad)
            {
                if (myXmlDocument != null && !string.IsNullOrEmpty(myXmlDocument.OuterXml))
                {
                    // Only a clean load is snapshotted, so a later mismatch log can show the
                    // document as it was when it still matched the schema.
                    this.loadXml = myXmlDocument.OuterXml;
                }
            }
            else
            {
                // 不正なときだけログ出力！
                try
                {
                    // Logging failures are swallowed, so a problem writing the log cannot turn a
                    // load into an exception.
                    Logging.Error(className, "ValidateDictationXML",
                        string.Format("スキーマと不一致(読込み).\r\n-----> ファイル名:{0}, 呼び出し元:{1},\r\n 内容:{2}\r\n<-----",
                        this.myFileName, called, this.lastErrorMessage));
                }
                catch
                {}
            }

            return this.isValidFileOnLoad;
        }

        /// <summary>
        /// [Ver4.7]ファイルの整合性チェック
        /// </summary>
        internal bool ValidateDictationXML(string called)
        {
            // Called from SaveAll with the caller's name. It logs a mismatch but never stops the
            // save.
            if (isCheckValidate == false)
            {
                return true;
            }

            bool valid = this.ValidateDictationXML();

            if (!valid)
            {
                Logging.Error(className, "ValidateDictationXML",
                    string.Format("スキーマと不一致(変更).\r\n-----> ファイル名:{0}, 呼び出し元:{1},\r\n 内容:{2}\r\n<-----",
                    this.myFileName, called, this.lastErrorMessage));

                // ロード時のデータをだす！！！
                if (this.isValidFileOnLoad)
                {
                    // The load snapshot is logged only if the load itself validated, so the two
                    // logged documents show what changed since then.
                    try
                    {
                        Logging.Error(className, "ValidateDictationXML", "読込み時:" + this.loadXml);
                        Logging.Error(className, "ValidateDictationXML", "不一致:" + myXmlDocument.OuterXml);
                    }
                    catch
                    { }
                }
            }

            return valid;
        }

        /// <summary>
        /// [Ver4.7]ファイルの整合性チェック
        /// </summary>
        private bool ValidateDictationXML()
        {
            // Returns false only for an XmlSchemaException. A missing document, an Unknown kind, a
            // schema that cannot be built, and any other read error all count as valid.
            if (isCheckValidate == false)
            {
                return true;
            }

            if (this.myXmlDocument == null)
            {
                Logging.Error(className, "ValidateDictationXML", "myXmlDocumentがnull");
                return true;
            }

            if (this.objectKind == WorkItemKind.Unknown)
            {
                Logging.Error(className, "ValidateDictationXML", "objectKindがUnknown");
                return true;
            }

            XmlSchemaSet schemaSet;
            XmlReaderSettings checker;
            string readerSchemaFile;
            try
            {
                readerSchemaFile = string.Empty;
                // Dictations are checked against Schema\dictation.xsd under the executable's
                // folder, and every other kind against Schema\document.xsd.
                if (this.objectKind == WorkItemKind.Dictation)
                {
                    readerSchemaFile = Path.Combine(Application.StartupPath, SCHEMA_DICTATION);
                }
                else
                {
                    readerSchemaFile = Path.Combine(Application.StartupPath, SCHEMA_DOCUMENT);
                }

                schemaSet = new XmlSchemaSet();
                schemaSet.Add(null, readerSchemaFile);

                checker = new XmlReaderSettings();
                // No ValidationEventHandler is set, so the validating reader throws on the first
                // schema error. The XmlSchemaException handler below turns that exception into
                // false.
                checker.ValidationType = ValidationType.Schema;
                checker.Schemas = schemaSet;
            }
            catch (Exception e)
            {
                // Any problem building the schema set, such as an .xsd file that cannot be read,
                // is logged and the document counts as valid.
                Logging.Error(className, "ValidateDictationXML", "スキーマ情報の作成に失敗", e);
                return true;
            }

            XmlReader reader = null;
            try
            {
                // XmlNode は0x0を XML領域に出力してしまうので削除します
                string xml = myXmlDocument.OuterXml.Replace("&#x0;", string.Empty);

                // Reading to the end is what drives validation of every node. The reader works on
                // a copy of the serialized text, not on the live document.
                reader = XmlReader.Create(new StringReader(xml), checker);
                while (reader.Read()) ;
            }
            catch (XmlSchemaException ex)
            {
                // The message is kept so the public wrappers can include it in their log entries.
                this.lastErrorMessage = ex.Message;
                return false;
            }
            catch (Exception e)
            {
                Logging.Error(className, "ValidateDictationXML", string.Empty, e);
                return true;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return true;
        }


        /// <summary>
        /// 全ファイル対応ロード
        /// </summary>
        /// <param name="workItem"></param>
        /// <returns></returns>
        public LoadXMLFileType LoadFromManageFileEx(out WorkItemProperties workItem)
        {
            // Returns Minoza only when the full load, including the system_name check, succeeds.
            // workItem is set only on that path.
            if (this.LoadFromManageFile(out workItem) == true)
            {
                return LoadXMLFileType.Minoza;
            }

            // Reached when the file is missing, fails to parse, or fails the system_name check. A
            // second, independent load decides which of these applies.
            LoadXMLFileType type = this._LoadManageFileEx();
            if (type == LoadXMLFileType.Minoza)
            {
                Logging.Error(className, "LoadFromManageFileEx", "ManageFile読み込みで不整合が発生");
                // A Minoza result here contradicts the failure just seen, so it is logged and
                // reported as NotFound.
                type = LoadXMLFileType.NotFound;
            }

            return type;
        }

        /// <summary>
        /// LoadXMLファイルの種別
        /// </summary>
        public enum LoadXMLFileType
        {
            /// <summary>
            /// 読込可能
            /// </summary>
            Minoza = 0,
            /// <summary>
            /// ファイルが存在しない
            /// </summary>
            NotFound,
            /// <summary>
            /// そもそもロードできない
            /// </summary>
            NotApplicable,
        }

        /// <summary>
        /// Uses its own XmlDocument, so myXmlDocument and ObjectKind are unaffected. A missing or
        /// unparsable file gives NotFound; a parsable file gives Minoza or NotApplicable by the
        /// system_name check.
        /// </summary>
        private LoadXMLFileType _LoadManageFileEx()
        {
            if (IsExist())
            {
                XmlDocument newXmlDoc = null;
                newXmlDoc = new XmlDocument();
                // The same no-resolver setting as the main load, so the two loads treat the file
                // alike.
                newXmlDoc.XmlResolver = null;
                try
                {
                    newXmlDoc.Load(myFileName);
                }
                catch (Exception e)
                {
                    Logging.Info(className, "_LoadManageFileEx", "読み込みに失敗しました", e);
                    newXmlDoc = null;
                }

                if (newXmlDoc != null)
                {
                    if (IsMySystemFile(newXmlDoc))
                    {
                        return LoadXMLFileType.Minoza;
                    }
                    else
                    {
                        return LoadXMLFileType.NotApplicable;
                    }
                }
            }
            return LoadXMLFileType.NotFound;

        }

        /// <summary>
        /// スキーマチェックのON/OFF状態を取得
        /// </summary>
        /// <returns></returns>
        private bool CheckValidateXML()
        {
            // Always returns false, which makes every validation entry point return true
            // immediately.
            return false;
        }
        #region private func

        /// <summary>
        /// ネットワークパス上の物理的なドライブを調べて、返す ※[Ver4.9]PlayerProから持ってきました
        /// </summary>
        /// <param name="NetworkPath"></param>
        /// <returns></returns>
        private string GetUNCPath(string NetworkPath)
        {
            // Only paths that PathIsNetworkPath accepts are rewritten. Local paths, and paths
            // whose mapping cannot be looked up, pass straight through to FolderPathPlastic.
            string reslut = NetworkPath;

            //ネットワークパスを調べる
            try
            {
                // For Z:\dir\f.doc on a mapped drive, the first two characters Z: are looked up,
                // the remote name comes back in the buffer, and the text after Z:\ is appended
                // after a separator. The result is <remote name>\dir\f.doc.
                if (PathIsNetworkPath(reslut) == true)
                {
                    //ドライブレターのみの文字列を取り出す
                    string pathLetter = NetworkPath.Substring(0, 2);

                    //返却値
                    StringBuilder sbInfo = new StringBuilder(1024);

                    //文字数を取る変数
                    int iLen = 1024;

                    //取得したサーバー名(ドライブ文字)を返却値として渡して、文字数も取得
                    WNetGetConnection(pathLetter, sbInfo, ref iLen);

                    // The return code of WNetGetConnection is not checked. An empty buffer is the
                    // only sign that no mapping was found, and the path is then kept unchanged.
                    if (sbInfo.Length != 0)
                    {
                        //連結する
                        sbInfo.Append(Path.DirectorySeparatorChar);
                        // Remove(0, 3) drops the drive letter, the colon and the separator after
                        // them, leaving the path relative to the share.
                        sbInfo.Append(NetworkPath.Remove(0, 3));

                        //パス完成
                        reslut = sbInfo.ToString();
                    }
                }
            }
            catch (Exception)
            {
                // Errors are only logged. The path as it stood before the exception goes on to
                // FolderPathPlastic.
                Logging.Error("WorkItemProperties", "GetFolderFromPath_UNC", ResultCode.ERR_PREP_SPLIT.ToString());
            }

            // Applied to every result, network path or not.
            reslut = FolderDesignFacade.FolderPathPlastic(reslut);

            return reslut;
        }

        /// <summary>
        /// ネットワークパス上のサーバー名を取得する取得する  ※[Ver4.9]PlayerProから持ってきました
        /// </summary>
        /// <param name="localName"></param>
        /// <param name="remoteName"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        [DllImport("mpr.dll", CharSet = CharSet.Auto)]
        private static extern int WNetGetConnection([MarshalAs(UnmanagedType.LPTStr)] string localName,
          [MarshalAs(UnmanagedType.LPTStr)] StringBuilder remoteName, ref int length);

        /// <summary>
        /// 文字列をパスとして扱うレベルでネットワークパスかの判定  ※[Ver4.9]PlayerProから持ってきました
        /// </summary>
        /// <param name="pszPath"></param>
        /// <returns></returns>
        [DllImport("shlwapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool PathIsNetworkPath([MarshalAs(UnmanagedType.LPTStr)] string pszPath);
        #endregion

        #region 履歴表示文字列作成関連[Ver4.9ここから]

        /// <summary>
        /// [Ver4.9]　プロセスとステータスを合わせて、表示用文字列にして返す
        /// </summary>
        internal static string GetProcessStatusHistoryValueStringToDisplayString(DictationProcess process, DictationStatus status)
        {
            // Builds the process text, a slash, then the status text from Glossary resources. A
            // value with no case contributes nothing, so an unknown process with status None gives
            // a slash followed by the None text.
            StringBuilder sb = new StringBuilder();

            switch(process)
            {
                case DictationProcess.In:
                    sb.Append(DSS.GUIResourceLib.Glossary.GetString(1139));
                    break;
                case DictationProcess.Ready:
                    sb.Append(DSS.GUIResourceLib.Glossary.GetString(1128));
                    break;
                case DictationProcess.Work:
                    sb.Append(DSS.GUIResourceLib.Glossary.GetString(1039));
                    break;
                case DictationProcess.Completed:
                    sb.Append(DSS.GUIResourceLib.Glossary.GetString(1158));
                    break;
                case DictationProcess.Save:
                    sb.Append(DSS.GUIResourceLib.Glossary.GetString(1169));
                    break;
                case DictationProcess.Error:
                    sb.Append(DSS.GUIResourceLib.Glossary.GetString(1451));
                    break;
                case DictationProcess.Deleted:
                    sb.Append(DSS.GUIResourceLib.Glossary.GetString(1678));
                    break;
                case DictationProcess.Sent:
                    sb.Append(DSS.GUIResourceLib.Glossary.GetString(2397));
                    break;
            }

            // The slash is the separator that GetProcessStatusHistoryValueStringToNodeString
            // splits on to map display text back to numbers.
            sb.Append("/");

            switch (status)
            {
                case DictationStatus.None:
                    sb.Append(DSS.GUIResourceLib.Glossary.GetString(1127));
                    break;
                case DictationStatus.Secret:
                    sb.Append(DSS.GUIResourceLib.Glossary.GetString(1570));
                    break;
                case DictationStatus.Encrypted:
                    sb.Append(DSS.GUIResourceLib.Glossary.GetString(1571));
                    break;
                case DictationStatus.Clear:
                    sb.Append(DSS.GUIResourceLib.Glossary.GetString(1015));
                    break;
                case DictationStatus.ClearEncrypt:
                    sb.Append(DSS.GUIResourceLib.Glossary.GetString(1927));
                    break;
                case DictationStatus.Indicate:
                    sb.Append(DSS.GUIResourceLib.Glossary.GetString(1562));
                    break;
            }

            return sb.ToString();
        }

        /// <summary>
        /// [Ver4.9]　プロセスとステータスのString値を、表示用文字列にして返す
        /// </summary>
        private string GetProcessStatusHistoryValueStringToDisplayString(string nodeText)
        {
            // Converts stored text of the form P.S into display text, where P and S are the enums'
            // unsigned numbers. Null text, or text without exactly one dot, gives an empty string.
            if (nodeText == null)
                return "";

            DictationProcess process = (DictationProcess)(-1);
            DictationStatus status = (DictationStatus)(-1);

            // A value such as 2.1 splits into the process part 2 and the status part 1, and each
            // part is converted by its own NodeTextTo method.
            string[] historys = nodeText.Split(new char[] { '.' });

            if (historys == null || historys.Length != 2)
                return "";

            process = this.NodeTextToDictationProcess(historys[0]);

            status = this.NodeTextToDictationStatus(historys[1]);

            return GetProcessStatusHistoryValueStringToDisplayString(process, status);
        }

        /// <summary>
        /// [Ver4.9]　プロセスとステータスのDisplay値を、NodeString値にして返す
        /// </summary>
        private string GetProcessStatusHistoryValueStringToNodeString(string nodeText)
        {
            // Inverse of the display conversion. Each half is matched against the localized
            // Glossary texts ignoring case, and the numbers are written joined by a dot. A half in
            // another language, or an empty half, matches nothing and keeps the -1 cast, which is
            // written as 4294967295 in the default unchecked context.
            if (nodeText == null)
                return "";

            DictationProcess process = (DictationProcess)(-1);
            DictationStatus status = (DictationStatus)(-1);

            // Display text must contain exactly one slash. A localized name that itself contained
            // a slash would make this return an empty string.
            string[] historys = nodeText.Split(new char[] { '/' });

            if (historys == null || historys.Length != 2)
                return "";

            if (historys[0].ToUpper().CompareTo(DSS.GUIResourceLib.Glossary.GetString(1139).ToUpper()) == 0)
            {
                process = DictationProcess.In;
            }
            else if (historys[0].ToUpper().CompareTo(DSS.GUIResourceLib.Glossary.GetString(1128).ToUpper()) == 0)
            {
                process = DictationProcess.Ready;
            }
            else if (historys[0].ToUpper().CompareTo(DSS.GUIResourceLib.Glossary.GetString(1039).ToUpper()) == 0)
            {
                process = DictationProcess.Work;
            }
            else if (historys[0].ToUpper().CompareTo(DSS.GUIResourceLib.Glossary.GetString(1158).ToUpper()) == 0)
            {
                process = DictationProcess.Completed;
            }
            else if (historys[0].ToUpper().CompareTo(DSS.GUIResourceLib.Glossary.GetString(1169).ToUpper()) == 0)
            {
                process = DictationProcess.Save;
            }
            else if (historys[0].ToUpper().CompareTo(DSS.GUIResourceLib.Glossary.GetString(1451).ToUpper()) == 0)
            {
                process = DictationProcess.Error;
            }
            else if (historys[0].ToUpper().CompareTo(DSS.GUIResourceLib.Glossary.GetString(1678).ToUpper()) == 0)
            {
                process = DictationProcess.Deleted;
            }
            else if (historys[0].ToUpper().CompareTo(DSS.GUIResourceLib.Glossary.GetString(2397).ToUpper()) == 0)
            {
                process = DictationProcess.Sent;
            }


            if (historys[1].ToUpper().CompareTo(DSS.GUIResourceLib.Glossary.GetString(1127).ToUpper()) == 0)
            {
                status = DictationStatus.None;
            }
            else if (historys[1].ToUpper().CompareTo(DSS.GUIResourceLib.Glossary.GetString(1570).ToUpper()) == 0)
            {
                status = DictationStatus.Secret;
            }
            else if (historys[1].ToUpper().CompareTo(DSS.GUIResourceLib.Glossary.GetString(1571).ToUpper()) == 0)
            {
                status = DictationStatus.Encrypted;
            }
            else if (historys[1].ToUpper().CompareTo(DSS.GUIResourceLib.Glossary.GetString(1015).ToUpper()) == 0)
            {
                status = DictationStatus.Clear;
            }
            else if (historys[1].ToUpper().CompareTo(DSS.GUIResourceLib.Glossary.GetString(1927).ToUpper()) == 0)
            {
                status = DictationStatus.ClearEncrypt;
            }
            else if (historys[1].ToUpper().CompareTo(DSS.GUIResourceLib.Glossary.GetString(1562).ToUpper()) == 0)
            {
                status = DictationStatus.Indicate;
            }


            // The dot-joined result is the same P.S form that the string overload of
            // GetProcessStatusHistoryValueStringToDisplayString reads.
            StringBuilder sb = new StringBuilder(this.DictationProcessToNodeText(process));
            sb.Append(".");
            sb.Append(this.DictationStatusToNodeText(status));

            return sb.ToString();
        }

        /// <summary>
        /// For 8kHz, the upper-cased index of KHZ is 1, so the number text is 8, which parses to 8
        /// and times 1000 gives 8000. Text without the unit makes Substring throw; the exception is
        /// logged and the result is 0.
        /// </summary>
        private int GetSamplingRateFromNodeString(string nodeString)
        {
            int retValueString = 0;

            try
            {
                string stringWithGauge = nodeString.Substring(0, nodeString.ToUpper().IndexOf(XMLDATA_SAMPLING_RATE_UNIT.ToUpper()));

                // double.Parse uses the current culture, as does ToString in
                // GetSamplingRateString, so the round trip assumes both sides run with the same
                // decimal separator.
                retValueString = (int)(double.Parse(stringWithGauge) * 1000);
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetSamplingRateFromNodeString", nodeString, e);
            }

            return retValueString;
        }

        /// <summary>
        /// Divides by 1000 and appends kHz. For example, 8000 becomes 8kHz and 22050 becomes
        /// 22.05kHz. Returns null only if formatting throws.
        /// </summary>
        private string GetSamplingRateString(int samplingRate)
        {
            string retValueString = null;

            try
            {
                double num = samplingRate / 1000.0;

                StringBuilder sb = new StringBuilder(num.ToString());

                sb.Append(XMLDATA_SAMPLING_RATE_UNIT);

                retValueString = sb.ToString();
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetSamplingRateString", samplingRate.ToString(), e);
            }

            return retValueString;
        }

        /// <summary>
        /// Same scheme as the sampling rate with the kbps unit: 16kbps parses to 16, and times 1000
        /// gives 16000.
        /// </summary>
        private int GetBitRateFromNodeString(string nodeString)
        {
            int retValueString = 0;

            try
            {
                string stringWithGauge = nodeString.Substring(0, nodeString.ToUpper().IndexOf(XMLDATA_BIT_RATE_UNIT.ToUpper()));

                retValueString = (int)(double.Parse(stringWithGauge) * 1000);
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetBitRateFromNodeString", nodeString, e);
            }

            return retValueString;
        }

        /// <summary>
        /// 16000 becomes 16kbps. Fractions are written as the double prints them in the current
        /// culture.
        /// </summary>
        private string GetBitRateString(int bitRate)
        {
            string retValueString = null;

            try
            {
                double num = bitRate / 1000.0;

                StringBuilder sb = new StringBuilder(num.ToString());

                sb.Append(XMLDATA_BIT_RATE_UNIT);

                retValueString = sb.ToString();
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetBitRateString", bitRate.ToString(), e);
            }

            return retValueString;
        }

        /// <summary>
        /// No scaling here: 16bit gives 16. Only integer text before the unit is accepted.
        /// </summary>
        private int GetQuantizationBitRateFromNodeString(string nodeString)
        {
            int retValueString = 0;

            try
            {
                string stringWithGauge = nodeString.Substring(0, nodeString.ToUpper().IndexOf(XMLDATA_QUANTIZATION_BIT_RATE_UNIT.ToUpper()));

                retValueString = int.Parse(stringWithGauge);
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetQuantizationBitRateFromNodeString", nodeString, e);
            }

            return retValueString;
        }

        /// <summary>
        /// Appends the bit unit to the integer, so 16 is stored as 16bit.
        /// </summary>
        private string GetQuantizationBitRateString(int quantization)
        {
            string retValueString = null;

            try
            {
                StringBuilder sb = new StringBuilder(quantization.ToString());

                sb.Append(XMLDATA_QUANTIZATION_BIT_RATE_UNIT);

                retValueString = sb.ToString();
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetQuantizationBitRateString", quantization.ToString(), e);
            }

            return retValueString;
        }
        #endregion

        #region XMLデータ処理関連

        /// <summary>
        /// 新規に作成されたManagementFileのデフォルトXMLノードを作成する。
        /// </summary>
        private void MakeDefaultNodes()
        {
            // Clears the whole document and writes an XML declaration with version 1.0 and UTF-8
            // encoding. It then writes a root holding system_name, file_version and one empty
            // dictation or document element chosen by objectKind.
            if (myXmlDocument == null)
                return;

            myXmlDocument.RemoveAll();
            XmlDeclaration newdec = (XmlDeclaration)myXmlDocument.CreateXmlDeclaration(XMLDATA_CURENT_FILE_VERSION, "UTF-8", null);
            myXmlDocument.AppendChild(newdec);

            // Substring(1) turns a slash-prefixed constant into a bare element name, here root.
            XmlElement el = myXmlDocument.CreateElement(XPATH_ROOT.Substring(1));
            if (el == null)
                return;
            myXmlDocument.AppendChild(el);

            XmlElement node = myXmlDocument.CreateElement(XPATH_SYSTEM_NAME.Substring(1));
            if (node == null)
                return;
            node.InnerText = XMLDATA_CURENT_SYSTEM_NAME;
            el.AppendChild(node);
            node = myXmlDocument.CreateElement(XPATH_FILE_VERSION.Substring(1));
            if (node == null)
                return;
            node.InnerText = XMLDATA_CURENT_FILE_VERSION;
            el.AppendChild(node);

            // Any kind but Dictation gets a document element, which matches how GetSimpleNode
            // picks its root path.
            node = myXmlDocument.CreateElement((this.objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT.Substring(1) : XPATH_DOCUMENT_ROOT.Substring(1));
            if (node == null)
                return;
            el.AppendChild(node);
        }

        private XmlNode MakeNewNode(XmlNode parentNode, string targetName)
        {
            return MakeNewNode(parentNode, targetName, true);
        }

        /// <summary>
        /// With overwrite true, an existing child of that name is replaced by a new empty element,
        /// and its text and children are lost. With overwrite false, a new element is always
        /// appended; repeated entries such as mailinfo and FTP profile elements are built that way.
        /// A null parent or document gives null.
        /// </summary>
        private XmlNode MakeNewNode(XmlNode parentNode, string targetName, bool overwrite)
        {
            if (parentNode == null)
                return null;
            if (myXmlDocument == null)
                return null;
            XmlNode defNode = null;
            if (overwrite == true)
            {
                try
                {
                    // The child is looked up relative to parentNode, using the constant without
                    // its leading slash.
                    defNode = parentNode.SelectSingleNode(targetName.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "MakeNewNode", targetName, e);
                }
            }

            XmlNode node = myXmlDocument.CreateElement(targetName.Substring(1));
            if (node != null)
            {
                if (defNode != null)
                {
                    // ReplaceChild keeps the new element at the old one's position among its
                    // siblings.
                    parentNode.ReplaceChild(node, defNode);
                }
                else
                {
                    parentNode.AppendChild(node);
                }
            }
            return node;
        }

        /// <summary>
        /// Tests for dictation first, so a document holding both elements counts as a dictation. A
        /// document with neither gives Unknown, and so does a null document.
        /// </summary>
        private WorkItemKind GetObjectKind()
        {
            WorkItemKind kind = WorkItemKind.Unknown;
            if (myXmlDocument == null)
                return kind;

            XmlNode node = null;
            try
            {
                node = myXmlDocument.SelectSingleNode(XPATH_DICTATION_ROOT_FULLPATH);
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetObjectKind", XPATH_DICTATION_ROOT_FULLPATH, e);
            }
            if (node != null)
                return WorkItemKind.Dictation;

            try
            {
                node = myXmlDocument.SelectSingleNode(XPATH_DOCUMENT_ROOT_FULLPATH);
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetObjectKind", XPATH_DOCUMENT_ROOT_FULLPATH, e);
            }
            if (node != null)
                return WorkItemKind.Document;

            return WorkItemKind.Unknown;
        }

        /// <summary>
        /// Builds the dictation or document full path plus targetPath. For example, /guid becomes
        /// /root/dictation/guid for a dictation. XPath errors are logged and give null.
        /// </summary>
        private XmlNode GetSimpleNode(string targetPath)
        {
            if (myXmlDocument == null)
                return null;

            StringBuilder path = new StringBuilder((this.objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
            path.Append(targetPath);
            string fullPath = path.ToString();

            XmlNode targetNode = null;
            try
            {
                targetNode = myXmlDocument.SelectSingleNode(fullPath);
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetSimpleNode", fullPath, e);
            }

            return targetNode;
        }

        /// <summary>
        /// Returns null for no document, an empty path, or a missing node. Callers that parse
        /// numbers treat that the same as empty text.
        /// </summary>
        private string GetSimpleNodeText(string targetPath)
        {
            if (myXmlDocument == null)
                return null;
            if (targetPath == null || targetPath == "")
                return null;

            XmlNode targetNode = GetSimpleNode(targetPath);
            if (targetNode == null || targetNode.InnerText == null)
            {
                return null;
            }

            return targetNode.InnerText;
        }

        /// <summary>
        /// Unlike the path-based overload, a missing child gives an empty string, not null. Null is
        /// returned only for a missing document, a missing parent or an empty path.
        /// </summary>
        private string GetSimpleNodeText(XmlNode targetParent, string targetPath)
        {
            if (myXmlDocument == null)
                return null;

            if (targetParent == null)
                return null;

            if (targetPath == null || targetPath == "")
                return null;

            XmlNode targetNode = null;
            try
            {
                targetNode = targetParent.SelectSingleNode(targetPath.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetSimpleNodeText", targetPath, e);
            }

            if (targetNode == null || targetNode.InnerText == null)
            {
                return "";
            }

            return targetNode.InnerText;
        }

        /// <summary>
        /// Returns a UserInfo only when both host_name and user_name are non-empty. One missing
        /// name gives null, and the history reader then drops the entry.
        /// </summary>
        private UserInfo GetUserInfo(XmlNode targetParent)
        {
            if (myXmlDocument == null)
                return null;

            if (targetParent == null)
                return null;

            string hostName = "";
            string userName = "";
            UserInfo info = null;

            XmlNode hostNode = null;
            try
            {
                hostNode = targetParent.SelectSingleNode(XPATH_AUTHOR_HOSTNAME.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetUserInfo", string.Empty, e);
            }

            if (hostNode != null && hostNode.InnerText != null)
            {
                hostName = hostNode.InnerText;
            }

            XmlNode userNode = null;
            try
            {
                userNode = targetParent.SelectSingleNode(XPATH_AUTHOR_USERNAME.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetUserInfo", string.Empty, e);
            }

            if (userNode != null && userNode.InnerText != null)
            {
                userName = userNode.InnerText;
            }

            if (hostName != null && hostName != "" && userName != null && userName != "")
            {
                info = new UserInfo(hostName, userName);
            }

            return info;
        }

        /// <summary>
        /// An empty target path counts as success without writing. A missing node is created
        /// directly under the dictation or document element only when force is true, and every
        /// caller here passes true. If the root element is missing, creation fails and the method
        /// returns false.
        /// </summary>
        private bool SetSimpleNodeText(string targetPath, string value, bool force)
        {
            if (myXmlDocument == null)
                return false;
            if (targetPath == null || targetPath == "")
                return true;

            // 値を設定するノード取得
            XmlNode targetNode = GetSimpleNode(targetPath);
            if (targetNode == null)
            {
                if (force)
                {
                    XmlNode root = null;
                    try
                    {
                        root = myXmlDocument.SelectSingleNode((this.objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                    }
                    catch (Exception e)
                    {
                        Logging.Error(className, "SetSimpleNodeText", targetPath, e);
                    }

                    targetNode = MakeNewNode(root, targetPath);
                    if (targetNode == null)
                        return false;
                }
            }

            // Setting InnerText replaces any child nodes with a single text value.
            targetNode.InnerText = value;

            return true;
        }

        /// <summary>
        /// A null user empties the parent entirely, removing the host and user children and any
        /// other content under it.
        /// </summary>
        private bool SetUserInfo(XmlNode targetParent, UserInfo userInfo)
        {
            if (myXmlDocument == null)
                return false;
            if (targetParent == null)
                return false;

            if (userInfo == null)
            {
                //タグごと入っている場合は、空にする
                targetParent.RemoveAll();
                return true;
            }

            XmlNode hostNode = null;
            try
            {
                hostNode = targetParent.SelectSingleNode(XPATH_AUTHOR_HOSTNAME.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetUserInfo", string.Empty, e);
            }

            // Existing children are reused, so other content under the parent survives a non-null
            // write.
            if (hostNode == null)
            {
                hostNode = MakeNewNode(targetParent, XPATH_AUTHOR_HOSTNAME);
            }

            XmlNode userNode = null;
            try
            {
                userNode = targetParent.SelectSingleNode(XPATH_AUTHOR_USERNAME.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetUserInfo", string.Empty, e);
            }

            if (userNode == null)
            {
                userNode = MakeNewNode(targetParent, XPATH_AUTHOR_USERNAME);
            }

            if (hostNode != null)
            {
                hostNode.InnerText = userInfo.HostName;
            }

            if (userNode != null)
            {
                userNode.InnerText = userInfo.UserName;
            }

            return true;
        }

        /// <summary>
        /// For VRWorkDoc the path becomes /root/dictation/recognition/document, or the
        /// document-root equivalent for other kinds.
        /// </summary>
        private XmlNode GetRecognitionNode(string targetPath)
        {
            if (myXmlDocument == null)
                return null;

            StringBuilder path = new StringBuilder((this.objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
            path.Append(XPATH_RECOGNITION + targetPath);
            string fullPath = path.ToString();

            XmlNode targetNode = null;
            try
            {
                targetNode = myXmlDocument.SelectSingleNode(fullPath);
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetRecognitionNode", fullPath, e);
            }

            return targetNode;
        }

        /// <summary>
        /// Returns empty text, not null, for a missing node. This is unlike GetSimpleNodeText, but
        /// null is still returned for no document or an empty path.
        /// </summary>
        private string GetRecognitionNodeText(string targetPath)
        {
            if (myXmlDocument == null)
                return null;
            if (string.IsNullOrEmpty(targetPath))
                return null;

            XmlNode targetNode = GetRecognitionNode(targetPath);
            if (targetNode == null || targetNode.InnerText == null)
            {
                return string.Empty;
            }

            return targetNode.InnerText;
        }

        /// <summary>
        /// Creates both levels when needed: the recognition element under the root, then the target
        /// under recognition. Returns false if the root itself is missing.
        /// </summary>
        private bool SetRecognitionNodeText(string targetPath, string value, bool force)
        {
            if (myXmlDocument == null)
                return false;
            if (string.IsNullOrEmpty(targetPath))
                return false;

            // 値を設定するノード取得
            XmlNode targetNode = GetRecognitionNode(targetPath);
            if (targetNode == null)
            {
                if (force)
                {
                    XmlNode root = null;
                    try
                    {
                        root = myXmlDocument.SelectSingleNode((this.objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                    }
                    catch (Exception e)
                    {
                        Logging.Error(className, "SetRecognitionNodeText", targetPath, e);
                    }
                    if (root == null)
                        return false;

                    XmlNode recognition = null;
                    try
                    {
                        recognition = root.SelectSingleNode(XPATH_RECOGNITION.Substring(1));
                    }
                    catch (Exception e)
                    {
                        Logging.Error(className, "SetRecognitionNodeText", XPATH_RECOGNITION, e);
                    }
                    // The recognition parent is created only once. Later writes for
                    // recognition_done or document reuse it.
                    if (recognition == null)
                    {
                        recognition = MakeNewNode(root, XPATH_RECOGNITION);
                        if (recognition == null)
                            return false;
                    }

                    try
                    {
                        // MakeNewNode with overwrite would replace a same-named child, but here
                        // that child was just found missing, so it is appended.
                        targetNode = MakeNewNode(recognition, targetPath);
                        if (targetNode == null)
                            return false;
                    }
                    catch (Exception e)
                    {
                        Logging.Error(className, "SetRecognitionNodeText", targetPath, e);
                    }
                }
            }

            if (targetNode == null)
                return false;

            targetNode.InnerText = value;

            return true;
        }

        /// <summary>
        /// Only the exact text 1 is true. Null, empty, 0 and any other text are false.
        /// </summary>
        private bool ConvertToBool(string value)
        {
            if (string.Compare(value, "1") == 0)
                return true;

            return false;
        }

        private string ConvertToString(bool value)
        {
            if (value == false)
                return "0";

            return "1";
        }

        /// <summary>
        /// NodeText文字列をDssFileFormat型に変換する
        /// </summary>
        /// <param name="nodeText">NodeText文字列</param>
        /// <returns>DSSフォーマット形式</returns>
        private DssFileFormat NodeTextToDssFileFormat(string nodeText)
        {
            // uint.Parse rejects negatives and non-digits. The number is cast to the enum without
            // a range check, so a number with no named member still becomes a DssFileFormat value.
            DssFileFormat type = DssFileFormat.DUP; // default

            if (nodeText == null || nodeText == "")
            {
                return type;
            }

            try
            {
                type = (DssFileFormat)uint.Parse(nodeText);
            }
            catch (Exception e)
            {
                Logging.Error(className, "NodeTextToDssFileFormat", nodeText, e);
            }

            return type;
        }

        /// <summary>
        /// DssFileFormat型をNodeText文字列に変換する
        /// </summary>
        /// <param name="value">DSSフォーマット形式</param>
        /// <returns>NodeText文字列</returns>
        private string DssFileFormatToNodeText(DssFileFormat value)
        {
            return ((uint)value).ToString();
        }

        /// <summary>
        /// NodeText文字列を優先度に変換する
        /// </summary>
        /// <param name="nodeText">NodeText文字列</param>
        /// <returns>優先度</returns>
        private DssPriorityStatus NodeTextToDssPriorityStatus(string nodeText)
        {
            // Any text other than 01, including unexpected codes, falls back to Normal.
            DssPriorityStatus status = DssPriorityStatus.Normal; // default

            if (nodeText == null || nodeText == "")
            {
                return status;
            }

            if (nodeText.CompareTo("01") == 0)
            {
                status = DssPriorityStatus.Priority;
            }

            return status;
        }

        /// <summary>
        /// 優先度をNodeText文字列に変換する
        /// </summary>
        /// <param name="value">優先度</param>
        /// <returns>NodeText文字列</returns>
        private string DssPriorityStatusToNodeTexxt(DssPriorityStatus value)
        {
            // Writes 01 for Priority and the 00 constant for anything else. The reader tests only
            // for 01.
            if (value == DssPriorityStatus.Priority)
            {
                return "01";
            }

            return XMLDATA_SEND_NON;
        }

        /// <summary>
        /// NodeText文字列を作業状態に変換する
        /// </summary>
        /// <param name="nodeText">NodeText文字列</param>
        /// <returns>作業状態</returns>
        private DictationStatus NodeTextToDictationStatus(string nodeText)
        {
            // Empty text gives the -1 cast, so callers can tell an unset status from a real one.
            // Unparsable text is logged and also keeps -1.
            DictationStatus status = (DictationStatus)(-1);

            if (nodeText == null || nodeText == "")
            {
                return status;
            }

            try
            {
                status = (DictationStatus)uint.Parse(nodeText);
            } catch(Exception e) {
                Logging.Error(className, "NodeTextToDictationStatus", nodeText, e);
            }

            return status;
        }

        /// <summary>
        /// 作業状態をNodeText文字列に変換する
        /// </summary>
        /// <param name="value">作業状態</param>
        /// <returns>NodeText文字列</returns>
        private string DictationStatusToNodeText(DictationStatus value)
        {
            // Casting the -1 placeholder to uint gives 4294967295 in an unchecked context. That is
            // the text stored when a history display name matched nothing.
            return ((uint)value).ToString();
        }


        /// <summary>
        /// NodeText文字列を作業種別に変換する
        /// </summary>
        /// <param name="nodeText">NodeText文字列</param>
        /// <returns>作業種別</returns>
        private DictationProcess NodeTextToDictationProcess(string nodeText)
        {
            // Same rules as the status conversion: empty text or a parse failure leaves the -1
            // cast.
            DictationProcess process = (DictationProcess)(-1);

            if (nodeText == null || nodeText == "")
            {
                return process;
            }

            try
            {
                process = (DictationProcess)uint.Parse(nodeText);
            }
            catch (Exception e)
            {
                Logging.Error(className, "NodeTextToDictationProcess", nodeText, e);
            }

            return process;
        }

        /// <summary>
        /// 作業種別をNodeText文字列に変換する
        /// </summary>
        /// <param name="value">作業種別</param>
        /// <returns>NodeText文字列</returns>
        private string DictationProcessToNodeText(DictationProcess value)
        {
            return ((uint)value).ToString();
        }

        /// <summary>
        /// NodeText文字列を音声認識処理済みに変換する
        /// </summary>
        /// <param name="nodeText">NodeText文字列</param>
        /// <returns>音声認識処理済み</returns>
        private bool NodeTextToVoiceRecognition(string nodeText)
        {
            // Only 01 is true. The 00 written for false, empty text and null all read as false.
            if(nodeText == null)
                return false;

            if(nodeText.CompareTo("01") == 0)
                return true;

            return false;
        }

        /// <summary>
        /// 音声認識処理済みをNodeText文字列に変換する
        /// </summary>
        /// <param name="value">音声認識処理済み</param>
        /// <returns>NodeText文字列</returns>
        private string VoiceRecognitionToNodeText(bool value)
        {
            if(value == false)
                return XMLDATA_SEND_NON;

            return "01";
        }

        /// <summary>
        /// NodeText文字列をライセンスIDに変換する
        /// </summary>
        /// <param name="nodeText">NodeText文字列</param>
        /// <returns>ライセンスID</returns>
        private DssLicenseID NodeTextToLicenseID(string nodeText)
        {
            // Empty text and any unknown code read as DS1. The three other IDs need the exact
            // eight-digit codes.
            DssLicenseID licId = DssLicenseID.DS1;

            if (nodeText == null || nodeText == "")
            {
                return licId;
            }

            if (nodeText.CompareTo("00000001") == 0)
            {
                licId = DssLicenseID.DSS;
            }
            else if (nodeText.CompareTo("00000002") == 0)
            {
                licId = DssLicenseID.DS2;
            }
            else if (nodeText.CompareTo("00000003") == 0)
            {
                licId = DssLicenseID.DS3;
            }

            return licId;
        }

        /// <summary>
        /// ライセンスIDをNodeText文字列に変換する
        /// </summary>
        /// <param name="value">ライセンスID</param>
        /// <returns>NodeText文字列</returns>
        private string LicenseIDToNodeText(DssLicenseID value)
        {
            // DS1 and any unknown value are stored as empty text, which the reader maps back to
            // DS1. The other three IDs use the codes 00000001 to 00000003.
            switch (value)
            {
                case DssLicenseID.DSS:
                    return "00000001";
            	case DssLicenseID.DS2:
                    return "00000002";
            	case DssLicenseID.DS3:
                    return "00000003";
            	case DssLicenseID.DS1:
                default:
                    return "";
            }
        }
    
        /// <summary>
        /// NodeText文字列をロック状態に変換する
        /// </summary>
        /// <param name="nodeText">NodeText文字列</param>
        /// <returns>ロック状態</returns>
        private bool NodeTextToLockStatus(string nodeText)
        {
            // 00 reads as locked. Any other text, including the FF written for unlocked, reads as
            // unlocked.
            if (nodeText == null)
                return false;

            if (nodeText.CompareTo(XMLDATA_SEND_NON) == 0)
                return true;

            return false;
        }

        /// <summary>
        /// ロック状態をNodeText文字列に変換する
        /// </summary>
        /// <param name="lockStatus">ロック状態</param>
        /// <returns>NodeText文字列</returns>
        private string LockStatusToNodeText(bool lockStatus)
        {
            // Unlocked is written as FF and locked as the shared 00 constant.
            if (lockStatus == false)
                return "FF";

            return XMLDATA_SEND_NON;
        }

        /// <summary>
        /// NodeText文字列を音質に変換する
        /// </summary>
        /// <param name="nodeText">NodeText文字列</param>
        /// <returns>音質</returns>
        private DssQuality NodeTextToDssQuality(string nodeText)
        {
            // Empty or missing text gives SP, and so does text that uint.Parse rejects. Numbers
            // are cast without a range check.
            DssQuality quality = DssQuality.SP; // default

            if (nodeText == null || nodeText == "")
            {
                return quality;
            }

            try
            {
                quality = (DssQuality)uint.Parse(nodeText);
            }
            catch (Exception e)
            {
                Logging.Error(className, "NodeTextToDssQuality", nodeText, e);
            }

            return quality;
        }

        /// <summary>
        /// 音質をNodeText文字列に変換する
        /// </summary>
        /// <param name="value">音質</param>
        /// <returns>NodeText文字列</returns>
        private string DssFileFormatToNodeText(DssQuality value)
        {
            // Overload for DssQuality. SetDssQualityDetail calls it to store the quality as its
            // unsigned number.
            return ((uint)value).ToString();
        }

        /// <summary>
        /// 日付時刻をXmlNode用の文字列に変換する
        /// </summary>
        /// <param name="dateTime">日付時刻</param>
        /// <returns>XmlNode用の文字列</returns>
        private string DateTimeToString(DateTime dateTime)
        {
            // MinValue becomes null, which leaves the node without text so it reads back as
            // MinValue. Other values use yyyy-MM-ddTHH:mm:ss plus a dot and three-digit
            // milliseconds, so 7 ms becomes .007. The DateTimeKind is not recorded.
            if (dateTime == DateTime.MinValue)
            {
                return null;
            }

            // The s format specifier is culture-invariant, so the text parses the same way on any
            // machine.
            StringBuilder result = new StringBuilder(dateTime.ToString("s"));
            result.Append('.');
            result.Append(String.Format("{0:D03}", dateTime.Millisecond));

            return result.ToString();
        }

        /// <summary>
        /// XmlNode用の文字列を日付時刻に変換する
        /// </summary>
        /// <param name="dateTime">XmlNode用の文字列</param>
        /// <returns>日付時刻</returns>
        private DateTime StringToDateTime(string dateTime)
        {
            // Expects the shape DateTimeToString writes. Replacing T with a hyphen lets a single
            // split on '-' yield year, month, day and time; any other part count gives MinValue.
            if (dateTime == null || dateTime == "")
            {
                return DateTime.MinValue;
            }

            string tempDateTime = dateTime.Replace('T','-');
            List<string> ymdhms = new List<string>(tempDateTime.Split(new char[] { '-' }));
            List<string> hms = null;

            if (ymdhms.Count != 4)
                return DateTime.MinValue;

            // The time must have exactly three colon-separated parts. The last part still holds
            // both seconds and milliseconds.
            hms = new List<string>(ymdhms[3].Split(new char[] { ':' }));
            if (hms.Count != 3)
                return DateTime.MinValue;

            // The milliseconds are the text after the last dot. For 05.007, the seconds are 05 and
            // the milliseconds 007, which parse to 5 and 7.
            string msec = hms[2].Substring(hms[2].LastIndexOf('.') + 1);
            hms[2] = hms[2].Substring(0, hms[2].LastIndexOf('.'));

            DateTime tr = DateTime.MinValue;
            try
            {
                int year = int.Parse(ymdhms[0]);
                int month = int.Parse(ymdhms[1]);
                int day = int.Parse(ymdhms[2]);
                int h = int.Parse(hms[0]);
                int m = int.Parse(hms[1]);
                int s = int.Parse(hms[2]);
                int ms = int.Parse(msec);

                // Parts outside valid calendar ranges make the constructor throw. The exception is
                // logged and the result stays MinValue.
                tr = new DateTime(year, month, day, h, m, s, ms);
            }
            catch (Exception e)
            {
                Logging.Error(className, "StringToDateTime", dateTime, e);
            }

            return tr;
        }

        /// <summary>
        /// 履歴のデータ型を取得する
        /// </summary>
        /// <param name="kind">作業・操作の種別</param>
        /// <returns>作業・操作の種別に基づくデータ型のデフォルト値</returns>
        private object GetEditHistorysOptionalType(EditJobHistory.JobKind kind)
        {
            // Returns a sample value whose runtime type tells the history reader and writer how to
            // convert the before and after values. The sample content itself is always replaced.
            // Kinds with no case give null, and then no values are read or written.
            switch (kind)
            {
                case EditJobHistory.JobKind.To:
                case EditJobHistory.JobKind.Cc:
                case EditJobHistory.JobKind.Bcc:
                case EditJobHistory.JobKind.NewProcessStatus:
                case EditJobHistory.JobKind.NewAuthorID:
                case EditJobHistory.JobKind.NewLicenseID:
                case EditJobHistory.JobKind.NewTypistID:
                    return "new_string";

                case EditJobHistory.JobKind.NewPriority:
                    return DssPriorityStatus.Normal;

                case EditJobHistory.JobKind.NewPriorityLevel:
                    return 0;

                case EditJobHistory.JobKind.NewVoiceRecognition:
                    return false;

                case EditJobHistory.JobKind.NewOptionItem:
                    return new DssOptionItem();
            }

            return null;
        }

        /// <summary>
        /// 履歴のデータ型を取得する
        /// </summary>
        /// <param name="nodeText">作業・操作種別を表わしているXmlNode用の文字列</param>
        /// <returns>作業・操作の種別</returns>
        private EditJobHistory.JobKind NodeStringToEditJobKind(string nodeText)
        {
            // Empty text gives None, which GetEditJobHistory treats as a broken entry and drops.
            EditJobHistory.JobKind kind = EditJobHistory.JobKind.None;

            if (nodeText == null || nodeText == "")
            {
                return kind;
            }

            try
            {
                kind = (EditJobHistory.JobKind)uint.Parse(nodeText);
            }
            catch (Exception e)
            {
                Logging.Error(className, "NodeStringToEditJobKind", nodeText, e);
            }

            return kind;
        }

        /// <summary>
        /// 作業・操作の種別を表わしている文字列をXmlNode用の文字列に変換する
        /// </summary>
        /// <param name="value">作業・操作の種別</param>
        /// <returns>XmlNode用の文字列</returns>
        private string EditJobKindToNodeText(EditJobHistory.JobKind value)
        {
            return ((uint)value).ToString();
        }

        /// <summary>
        /// 履歴の操作者の種別を取得する
        /// </summary>
        /// <param name="nodeText">カテゴリを表わしているXmlNode用の文字列</param>
        /// <returns>履歴の操作者の種別</returns>
        private EditJobHistory.HistoryKind NodeStringToHistoryKind(string nodeText)
        {
            // As with the job kind, empty or unparsable text gives None, and the history reader
            // then drops the entry.
            EditJobHistory.HistoryKind category = EditJobHistory.HistoryKind.None;

            if (nodeText == null || nodeText == "")
            {
                return category;
            }

            try
            {
                category = (EditJobHistory.HistoryKind)uint.Parse(nodeText);
            }
            catch (Exception e)
            {
                Logging.Error(className, "NodeStringToHistoryKind", nodeText, e);
            }

            return category;
        }

        /// <summary>
        /// 履歴の操作者の種別をXmlNode用の文字列に変換する
        /// </summary>
        /// <param name="value">履歴の操作者の種別</param>
        /// <returns>XmlNode用の文字列</returns>
        private string HistoryKindToNodeText(EditJobHistory.HistoryKind value)
        {
            return ((uint)value).ToString();
        }

        /// <summary>
        /// 履歴用オプション項目データを取得する
        /// </summary>
        /// <param name="nodeText">カテゴリを表わしているXmlNode用の文字列</param>
        /// <returns>オプション項目データ</returns>
        private DssOptionItem NodeStringToHistoryOptionItem(string nodeText)
        {
            // Text must be Id/Name with exactly one slash, otherwise both fields stay null. An Id
            // or Name that contains a slash therefore cannot round-trip.
            DssOptionItem setting = new DssOptionItem(null, null);

            if (nodeText == null || nodeText == "")
            {
                return setting;
            }

            string[] items = nodeText.Split(new char[] { '/' });
            if (items == null || items.Length != 2)
            {
                return setting;
            }

            setting.Id = items[0];
            setting.Name = items[1];

            return setting;
        }

        /// <summary>
        /// 履歴オプション項目データをXmlNode用の文字列に変換する
        /// </summary>
        /// <param name="item">履歴用オプション項目データ</param>
        /// <returns>XmlNode用の文字列</returns>
        private string HistoryOptionItemToNodeString(DssOptionItem item)
        {
            // A null Id or Name gives null text, and the caller then writes no value into the
            // node.
            if (item.Id == null || item.Name == null)
            {
                return null;
            }

            StringBuilder result = new StringBuilder(item.Id);
            result.Append("/");
            result.Append(item.Name);

            return result.ToString();
        }

        /// <summary>
        /// 履歴用送信情報を取得する
        /// </summary>
        /// <param name="nodeText">カテゴリを表わしているXmlNode用の文字列</param>
        /// <returns>送信情報</returns>
        private Delivery NodeStringToHistoryDelivery(string nodeText)
        {
            // Parses the tagged form that HistoryDeliveryToNodeString writes back into a Delivery.
            // Text without any known tag gives null, and the caller then keeps the raw string.
            if (string.IsNullOrEmpty(nodeText))
            {
                return null;
            }

            // The code below picks tags from this array by casting SendType members to int, so the
            // order of the entries and the enum must agree.
            string[] SendInfo = { "[TO;", "[CC;", "[BCC;", "[FROM;", "[FTP;" };
            List<int> SendPos = new List<int>();
            for (int i = 0; i < SendInfo.Length; i++)
            {
                // IndexOf finds only the first occurrence of each tag. The search runs on
                // upper-cased text, so lower-case tags match too.
                int pos = nodeText.ToUpper().IndexOf(SendInfo[i]);
                if (0 <= pos)
                {
                    SendPos.Add(pos);
                }
            }

            // Sorting the start positions lets each segment run from its tag to the next one. For
            // [TO;x][CC;y] the positions are 0 and 6, giving the segments [TO;x] and [CC;y].
            SendPos.Sort();

            if (SendPos.Count == 0)
            {
                return null;
            }

            Delivery dest = new Delivery();
            string logInfo;

            for (int i = 0; i < SendPos.Count; i++)
            {
                if (i == (SendPos.Count - 1))
                {
                    logInfo = nodeText.Substring(SendPos[i]);
                }
                else
                {
                    logInfo = nodeText.Substring(SendPos[i], SendPos[i + 1] - SendPos[i]);
                }

                string logInfoUpper = logInfo.ToUpper();
                // An FTP segment wins: the delivery becomes FTP-only and the loop stops, ignoring
                // any later segments.
                if( 0 == logInfoUpper.IndexOf(SendInfo[(int)SendType.Ftp]) )
                {
                    dest.FTP = new FTPData();
                    // The profile list is parsed from the text after the tag, with the closing
                    // bracket trimmed and entries split on semicolons.
                    dest.FTP.Profiles.SplitString(';', logInfo.Substring(SendInfo[(int)SendType.Ftp].Length).TrimEnd(']'));
                    dest.EMail = null;
                    break;
                }

                if (dest.EMail == null)
                {
                    dest.EMail = new EMailData();
                    dest.FTP = null;
                }
                // FROM also ends the loop. HistoryDeliveryToNodeString writes FROM last, so text
                // produced by this class loses nothing after it.
                if (0 == logInfoUpper.IndexOf(SendInfo[(int)SendType.From]))
                {
                    dest.EMail.From = logInfo.Substring(SendInfo[(int)SendType.From].Length).TrimEnd(']');
                    break;
                }
                // TO, CC and BCC can appear in any order, since each segment is tested against all
                // three tags.
                if (0 == logInfoUpper.IndexOf(SendInfo[(int)SendType.To]))
                {
                    EMailAddressList toList = new EMailAddressList(';');
                    toList.SplitString(';', logInfo.Substring(SendInfo[(int)SendType.To].Length).TrimEnd(']'));
                    dest.EMail.To = toList;
                }
                if (0 == logInfo.ToUpper().IndexOf(SendInfo[(int)SendType.Cc]))
                {
                    EMailAddressList ccList = new EMailAddressList(';');
                    ccList.SplitString(';', logInfo.Substring(SendInfo[(int)SendType.Cc].Length).TrimEnd(']'));
                    dest.EMail.Cc = ccList;
                }
                if (0 == logInfo.ToUpper().IndexOf(SendInfo[(int)SendType.Bcc]))
                {
                    EMailAddressList bccList = new EMailAddressList(';');
                    bccList.SplitString(';', logInfo.Substring(SendInfo[(int)SendType.Bcc].Length).TrimEnd(']'));
                    dest.EMail.Bcc = bccList;
                }
            }

            return dest;
        }

        /// <summary>
        /// 履歴用送信情報をXmlNode用の文字列に変換する
        /// </summary>
        /// <param name="item">履歴用送信情報</param>
        /// <returns>XmlNode用の文字列</returns>
        private string HistoryDeliveryToNodeString(Delivery item)
        {
            // Null gives empty text, and e-mail takes precedence over FTP. Empty address lists are
            // left out entirely, so an e-mail delivery with no addresses and no sender gives an
            // empty string.
            if (item == null)
            {
                return string.Empty;
            }

            string resultString = string.Empty;
            if (item.EMail != null)
            {
                resultString += HistoryEMailAddressListToString("TO", item.EMail.To);
                resultString += HistoryEMailAddressListToString("CC", item.EMail.Cc);
                resultString += HistoryEMailAddressListToString("BCC", item.EMail.Bcc);
                if (!string.IsNullOrEmpty(item.EMail.From))
                {
                    resultString += string.Format("[FROM;{0}]", item.EMail.From);
                }
            }
            else if (item.FTP != null)
            {
                if (item.FTP.Profiles.Count > 0)
                {
                    // Only the FTP tag is written, without any e-mail tags. The reader then sets
                    // EMail to null for it.
                    resultString = "[FTP;" + item.FTP.Profiles.SaveXML() + "]";
                }
            }

            return resultString;
        }

        /// <summary>
        /// アドレスリストを履歴のログ文字列に変換する
        /// </summary>
        /// <param name="type">送信先タイプ</param>
        /// <param name="list">アドレスリスト</param>
        /// <returns>履歴のログ文字列</returns>
        private string HistoryEMailAddressListToString(string type, EMailAddressList list)
        {
            // A null or empty list gives an empty string, so the tag for that list is simply
            // absent.
            string resultString = string.Empty;

            if (list != null)
            {
                if (list.Count > 0)
                {
                    resultString = "[" + type + ";" + list.SaveXML() + "]";
                }
            }

            return resultString;
        }

        /// <summary>
        /// 送信先情報を取得する
        /// </summary>
        /// <param name="statusString">状態を表すテキスト</param>
        /// <param name="sendReceive">送信先、受信先を表すテキスト</param>
        /// <returns>送信先情報</returns>
        private Delivery GetSendReceiveInfo(string statusString, string sendReceive)
        {
            // Returns null for no document, a null status, an empty node name, a missing node, or
            // a contents element with neither mail nor ftp. A null from this method means "not
            // present".
            if (myXmlDocument == null)
                return null;

            if (statusString == null)
                return null;
            if (sendReceive == null || sendReceive == "")
                return null;

            // 送信先、受信先へのルートノードを取得する
            XmlNode sendRecieveSummary = GetSimpleNode(sendReceive);
            if (sendRecieveSummary == null)
                return null;

            XmlNode promiseSendSummary = null;
            try
            {
                promiseSendSummary = sendRecieveSummary.SelectSingleNode(XPATH_DELIVERY_STATUS.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetSendReceiveInfo", statusString, e);
            }

            Delivery delivery = null;
            EMailData emailInfo = null;
            FTPData ftpInfo = null;

            bool bRet = true;
            // Only delivery_send is filtered by status. Receive entries are accepted whatever
            // their status child says.
            if (sendReceive.CompareTo(XPATH_DICTATION_DELIVERY_SEND) == 0)
            {
                if (promiseSendSummary != null && promiseSendSummary.InnerText != null && promiseSendSummary.InnerText.CompareTo(statusString) == 0)
                {
                    bRet = true;
                }
                else
                {
                    bRet = false;
                }
            }

            if (bRet == true)
            {
                // Missing date or source children read as empty text. The date then becomes
                // MinValue, which LoadFromManageFile(out) treats as never newer.
                string deliveryDateString = GetSimpleNodeText(sendRecieveSummary, XPATH_DELIVERY_DATE);
                DateTime deliveryDate = StringToDateTime(deliveryDateString);
                string sourcePath = GetSimpleNodeText(sendRecieveSummary, XPATH_DELIVERY_SORCE);
                string resultPath = sourcePath;

                XmlNode sendContent = null;
                try
                {
                    sendContent = sendRecieveSummary.SelectSingleNode(XPATH_DELIVERY_CONTENTS.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "GetSendReceiveInfo", XPATH_DELIVERY_CONTENTS, e);
                }
                // With no contents child, the delivery is built with neither e-mail nor FTP data.
                if (sendContent != null)
                {
                    XmlNode mailSummary = null;
                    try
                    {
                        mailSummary = sendContent.SelectSingleNode(XPATH_DICTATION_MAIL_SUMMARY.Substring(1));
                    }
                    catch (Exception e)
                    {
                        Logging.Error(className, "GetSendReceiveInfo", XPATH_DICTATION_MAIL_SUMMARY, e);
                    }

                    XmlNode ftpSummary = null;
                    try
                    {
                        ftpSummary = sendContent.SelectSingleNode(XPATH_DICTATION_FTP_SUMMARY.Substring(1));
                    }
                    catch (Exception e)
                    {
                        Logging.Error(className, "GetSendReceiveInfo", XPATH_DICTATION_FTP_SUMMARY, e);
                    }

                    if (mailSummary != null)
                    {
                        // A missing or non-numeric profile id makes uint.Parse throw. The
                        // exception is logged and the id stays 0.
                        string profileIdString = GetSimpleNodeText(mailSummary, XPATH_MAIL_PROFILE_ID);
                        uint profileId = 0;
                        try
                        {
                            profileId = uint.Parse(profileIdString);
                        }
                        catch (Exception e)
                        {
                            Logging.Error(className, "GetSendReceiveInfo", XPATH_MAIL_PROFILE_ID, e);
                        }

                        string profileName = GetSimpleNodeText(mailSummary, XPATH_MAIL_PROFILE);

                        // The flat to, cc and bcc strings are split on semicolons into lists. A
                        // missing node gives an empty string to split.
                        string toString = GetSimpleNodeText(mailSummary, XPATH_MAIL_TO);
                        EMailAddressList toList = new EMailAddressList(';');
                        toList.SplitString(';', toString);

                        string ccString = GetSimpleNodeText(mailSummary, XPATH_MAIL_CC);
                        EMailAddressList ccList = new EMailAddressList(';');
                        ccList.SplitString(';', ccString);

                        string bccString = GetSimpleNodeText(mailSummary, XPATH_MAIL_BCC);
                        EMailAddressList bccList = new EMailAddressList(';');
                        bccList.SplitString(';', bccString);

                        string fromString = GetSimpleNodeText(mailSummary, XPATH_MAIL_FROM);
                        string subjectString = GetSimpleNodeText(mailSummary, XPATH_MAIL_SUBJECT);
                        string bodyString = GetSimpleNodeText(mailSummary, XPATH_MAIL_BODY);

                        string mailGuidString = GetSimpleNodeText(mailSummary, XPATH_MAIL_GUID);
                        Guid mailGuid = Guid.Empty;
                        if (mailGuidString != null && mailGuidString != "")
                        {
                            try
                            {
                                mailGuid = new Guid(mailGuidString);
                            }
                            catch (Exception e)
                            {
                                Logging.Error(className, "GetSendReceiveInfo", mailGuidString, e);
                            }
                        }

                        emailInfo = new EMailData(
                                                profileId,
                                                profileName,
                                                toList,
                                                ccList,
                                                bccList,
                                                fromString,
                                                subjectString,
                                                bodyString,
                                                mailGuid
                                                );

                        // When tolist, cclist and bcclist all exist, the e-mail data is rebuilt
                        // from these detailed lists. If any one of them is missing, the flat lists
                        // stay in use for all three.
                        EMailAddressList to = null;
                        XmlNode toNode = mailSummary.SelectSingleNode(XPATH_MAIL_TOLIST.Substring(1));
                        if (toNode != null)
                        {
                            GetSendReceiveMailInfo(toNode, out to);
                        }

                        EMailAddressList cc = null;
                        XmlNode ccNode = mailSummary.SelectSingleNode(XPATH_MAIL_CCLIST.Substring(1));
                        if (ccNode != null)
                        {
                            GetSendReceiveMailInfo(ccNode, out cc);
                        }

                        EMailAddressList bcc = null;
                        XmlNode bccNode = mailSummary.SelectSingleNode(XPATH_MAIL_BCCLIST.Substring(1));
                        if (bccNode != null)
                        {
                            GetSendReceiveMailInfo(bccNode, out bcc);
                        }

                        if (to != null && cc != null && bcc != null)
                        {
                            emailInfo = new EMailData(
                                            profileId,
                                            profileName,
                                            to,
                                            cc,
                                            bcc,
                                            fromString,
                                            subjectString,
                                            bodyString,
                                            mailGuid
                                             );
                        }
                    }
                    else if (ftpSummary != null)
                    {
                        XmlNode profileList = null;
                        try
                        {
                            profileList = ftpSummary.SelectSingleNode(XPATH_FTP_PROFILE_LIST.Substring(1));
                        }
                        catch (Exception)
                        {
                        }

                        ftpInfo = new FTPData();

                        // Files with at most one profile have no profile_list, and the single
                        // profile comes from profile and profile_id. An FTP delivery saved with no
                        // profiles reads back as one profile with id 0 and an empty name.
                        if (profileList == null)
                        {
                            string profileIdString = GetSimpleNodeText(ftpSummary, XPATH_FTP_PROFILE_ID);
                            uint profileId = 0;
                            try
                            {
                                profileId = uint.Parse(profileIdString);
                            }
                            catch (Exception e)
                            {
                                Logging.Error(className, "GetSendReceiveInfo", profileIdString, e);
                            }

                            string profileName = GetSimpleNodeText(ftpSummary, XPATH_FTP_PROFILE);
                            ftpInfo.Profiles.Add(new FTPProfile(profileId, profileName));
                        }
                        else
                        {
                            // Every child of profile_list is taken as a profile, whatever its
                            // element name. A bad id is logged and read as 0.
                            for (int i = 0; i < profileList.ChildNodes.Count; i++)
                            {
                                XmlNode profile = profileList.ChildNodes.Item(i);
                                if (profile == null)
                                    break;

                                string idString = GetSimpleNodeText(profile, XPATH_FTP_ID);
                                uint id = 0;
                                try
                                {
                                    id = uint.Parse(idString);
                                }
                                catch (Exception e)
                                {
                                    Logging.Error(className, "GetSendReceiveInfo", idString, e);
                                }
                                string name = GetSimpleNodeText(profile, XPATH_FTP_NAME);

                                ftpInfo.Profiles.Add(new FTPProfile(id, name));
                            }
                        }
                    }
                    else
                    {
                        return null;
                    }

                }

                delivery = new Delivery(emailInfo, ftpInfo, deliveryDate, resultPath);

                // Only the 21 code marks failure. The reservation, success and receive codes all
                // leave Failed false.
                if (statusString.CompareTo(XMLDATA_SEND_NG) == 0)
                {
                    // 送信失敗
                    delivery.Failed = true;
                }

            }
            else
            {
                return null;
            }

            return delivery;
        }

        /// <summary>
        /// Builds a fresh list from the mailinfo children. Fields that are missing read as empty
        /// text.
        /// </summary>
        internal void GetSendReceiveMailInfo(XmlNode listNode, out EMailAddressList objEMailAddressList)
        {
            objEMailAddressList = new EMailAddressList();
            XmlNodeList mailInfoNodeList = listNode.SelectNodes(XPATH_MAIL_MAILINFO.Substring(1));
            foreach (XmlNode mailInfoNode in mailInfoNodeList)
            {
                EMailAddress EMailAddress = new EMailAddress();
                EMailAddress.DispName = GetSimpleNodeText(mailInfoNode, XPATH_MAIL_NAME);
                EMailAddress.Address = GetSimpleNodeText(mailInfoNode, XPATH_MAIL_ADDRESS);

                string entryIdString = GetSimpleNodeText(mailInfoNode, XPATH_MAIL_ENTRYID);
                // Empty entryid text gives an empty byte array rather than null. Text that is not
                // valid Base64 throws, and nothing in this method catches it.
                EMailAddress.EntryID = Convert.FromBase64String(entryIdString);

                string notesIdString = GetSimpleNodeText(mailInfoNode, XPATH_MAIL_NOTESID);
                uint notesId = 0;
                // TryParse leaves 0 for missing or non-numeric ids, without logging.
                uint.TryParse(notesIdString, out notesId);
                EMailAddress.ID = notesId;

                string notesAddressBookString = GetSimpleNodeText(mailInfoNode, XPATH_MAIL_NOTESADDRESSBOOK);
                EMailAddress.AddressPath = notesAddressBookString;

                string typeString = GetSimpleNodeText(mailInfoNode, XPATH_MAIL_TYPE);
                EMailAddress.AddressType = typeString;

                // The profile child here holds a numeric profile id per address, unlike the
                // mail-level profile child, which holds a name.
                string profileString = GetSimpleNodeText(mailInfoNode, XPATH_MAIL_PROFILE);
                uint profileID = 0;
                uint.TryParse(profileString, out profileID);
                EMailAddress.ProfileID = profileID;

                objEMailAddressList.Add(EMailAddress);
            }
        }

        /// <summary>
        /// 送信先情報を設定する
        /// </summary>
        /// <param name="value">送信先情報</param>
        /// <param name="statusString">状態を表すテキスト</param>
        /// <param name="sendReceive">送信先、受信先を表すテキスト</param>
        /// <returns>結果</returns>
        private bool SetSendReceiveInfo(Delivery value, string statusString, string sendReceive)
        {
            if (myXmlDocument == null)
                return false;

            // A delivery with neither e-mail nor FTP data is rejected before any node is touched.
            if (value != null && value.EMail == null && value.FTP == null)
            {
                return false;
            }
            // An empty status is refused even for receive writes, which is why ReceiveInfo passes
            // the 00 code.
            if (statusString == null || statusString == "")
                return false;
            if (sendReceive == null || sendReceive == "")
                return false;

            // 送信先、受信先へのルートノードを取得する
            XmlNode sendRecieveSummary = GetSimpleNode(sendReceive);
            // The summary node is created before the null check below, so clearing with null also
            // leaves an empty element behind.
            if (sendRecieveSummary == null)
            {
                // ノードが存在しない時（新規）
                XmlNode root = null;
                try
                {
                    root = myXmlDocument.SelectSingleNode((objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetSendReceiveInfo", string.Empty, e);
                }
                sendRecieveSummary = MakeNewNode(root, sendReceive);
                if (sendRecieveSummary == null)
                    return false;
            }

            // ノードが存在するときはnullで削除
            if (value == null)
            {
                // Null empties the whole delivery element and returns false. The property setters
                // ignore this result.
                sendRecieveSummary.RemoveAll();
                return false;
            }

            // 送信状態情報へのノードを取得する
            if (sendReceive.CompareTo(XPATH_DICTATION_DELIVERY_SEND) == 0)
            {
                // The status node is written only under delivery_send, which is where the
                // reservation, success and failure codes are told apart.
                XmlNode promiseSendSummary = null;
                try
                {
                    promiseSendSummary = sendRecieveSummary.SelectSingleNode(XPATH_DELIVERY_STATUS.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetSendReceiveInfo", XPATH_DELIVERY_STATUS, e);
                }
                if (promiseSendSummary == null)
                {
                    promiseSendSummary = MakeNewNode(sendRecieveSummary, XPATH_DELIVERY_STATUS);
                }
                promiseSendSummary.InnerText = statusString;
            }

            XmlNode deliveryDateNode = null;
            try
            {
                deliveryDateNode = sendRecieveSummary.SelectSingleNode(XPATH_DELIVERY_DATE.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetSendReceiveInfo", XPATH_DELIVERY_DATE, e);
            }
            if (deliveryDateNode == null)
            {
                deliveryDateNode = MakeNewNode(sendRecieveSummary, XPATH_DELIVERY_DATE);
            }
            // A DelivDate of MinValue stores no date text.
            deliveryDateNode.InnerText = DateTimeToString(value.DelivDate);

            XmlNode sourceFolderPath = null;
            try
            {
                sourceFolderPath = sendRecieveSummary.SelectSingleNode(XPATH_DELIVERY_SORCE.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetSendReceiveInfo", XPATH_DELIVERY_SORCE, e);
            }
            if (sourceFolderPath == null)
            {
                sourceFolderPath = MakeNewNode(sendRecieveSummary, XPATH_DELIVERY_SORCE);
            }
            // The source folder path is written as given. A null value leaves the node without
            // text.
            sourceFolderPath.InnerText = value.SourceFolderPath;

            // 送信先、受信先の設定
            XmlNode protocolNode = null;
            try
            {
                protocolNode = sendRecieveSummary.SelectSingleNode(XPATH_DELIVERY_PROTOCOL.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetSendReceiveInfo", XPATH_DELIVERY_PROTOCOL, e);
            }
            if (protocolNode == null)
            {
                protocolNode = MakeNewNode(sendRecieveSummary, XPATH_DELIVERY_PROTOCOL);
            }

            XmlNode sendContent = null;
            try
            {
                sendContent = sendRecieveSummary.SelectSingleNode(XPATH_DELIVERY_CONTENTS.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetSendReceiveInfo", XPATH_DELIVERY_CONTENTS, e);
            }
            if (sendContent == null)
            {
                sendContent = MakeNewNode(sendRecieveSummary, XPATH_DELIVERY_CONTENTS);
            }

            // E-mail data takes precedence. If both are set, only the mail branch runs and any
            // existing FTP child is deleted.
            if (value.EMail != null)
            {
                protocolNode.InnerText = XMLDATA_PROTOCOL_MAIL;

                XmlNode mailSummary = null;
                try
                {
                    mailSummary = sendContent.SelectSingleNode(XPATH_DICTATION_MAIL_SUMMARY.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetSendReceiveInfo", XPATH_DICTATION_MAIL_SUMMARY, e);
                }
                if (mailSummary == null)
                {
                    mailSummary = MakeNewNode(sendContent, XPATH_DICTATION_MAIL_SUMMARY);
                }

                XmlNode profileIdNode = null;
                try
                {
                    profileIdNode = mailSummary.SelectSingleNode(XPATH_MAIL_PROFILE_ID.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetSendReceiveInfo", XPATH_MAIL_PROFILE_ID, e);
                }
                if (profileIdNode == null)
                {
                    profileIdNode = MakeNewNode(mailSummary, XPATH_MAIL_PROFILE_ID);
                }
                // Every mail child is looked up first and created only if missing, so rewriting a
                // stored mail updates it in place.
                profileIdNode.InnerText = value.EMail.ProfileID.ToString();

                XmlNode profileNode = null;
                try
                {
                    profileNode = mailSummary.SelectSingleNode(XPATH_MAIL_PROFILE.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetSendReceiveInfo", XPATH_MAIL_PROFILE, e);
                }
                if (profileNode == null)
                {
                    profileNode = MakeNewNode(mailSummary, XPATH_MAIL_PROFILE);
                }
                profileNode.InnerText = value.EMail.Profile;

                XmlNode toNode = null;
                try
                {
                    toNode = mailSummary.SelectSingleNode(XPATH_MAIL_TO.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetSendReceiveInfo", XPATH_MAIL_TO, e);
                }
                if (toNode == null)
                {
                    toNode = MakeNewNode(mailSummary, XPATH_MAIL_TO);
                }
                // Each address list is stored twice, as the flat SaveXML string and as mailinfo
                // entries, so both the flat fields and GetSendReceiveMailInfo find it. A null list
                // gives empty text and an empty list element.
                toNode.InnerText = (value.EMail.To != null) ? value.EMail.To.SaveXML() : "";

                XmlNode toListNode = null;
                try
                {
                    toListNode = mailSummary.SelectSingleNode(XPATH_MAIL_TOLIST.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetSendReceiveInfo", XPATH_MAIL_TOLIST, e);
                }
                if (toListNode == null)
                {
                    toListNode = MakeNewNode(mailSummary, XPATH_MAIL_TOLIST);
                }
                this.SetSendReceiveMailInfo(value.EMail.To, toListNode);

                XmlNode ccNode = null;
                try
                {
                    ccNode = mailSummary.SelectSingleNode(XPATH_MAIL_CC.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetSendReceiveInfo", XPATH_MAIL_CC, e);
                }
                if (ccNode == null)
                {
                    ccNode = MakeNewNode(mailSummary, XPATH_MAIL_CC);
                }
                ccNode.InnerText = (value.EMail.Cc != null) ? value.EMail.Cc.SaveXML() : "";

                XmlNode ccListNode = null;
                try
                {
                    ccListNode = mailSummary.SelectSingleNode(XPATH_MAIL_CCLIST.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetSendReceiveInfo", XPATH_MAIL_CCLIST, e);
                }
                if (ccListNode == null)
                {
                    ccListNode = MakeNewNode(mailSummary, XPATH_MAIL_CCLIST);
                }
                this.SetSendReceiveMailInfo(value.EMail.Cc, ccListNode);

                XmlNode bccNode = null;
                try
                {
                    bccNode = mailSummary.SelectSingleNode(XPATH_MAIL_BCC.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetSendReceiveInfo", XPATH_MAIL_BCC, e);
                }
                if (bccNode == null)
                {
                    bccNode = MakeNewNode(mailSummary, XPATH_MAIL_BCC);
                }
                bccNode.InnerText = (value.EMail.Bcc != null) ? value.EMail.Bcc.SaveXML() : "";

                XmlNode bccListNode = null;
                try
                {
                    bccListNode = mailSummary.SelectSingleNode(XPATH_MAIL_BCCLIST.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetSendReceiveInfo", XPATH_MAIL_BCCLIST, e);
                }
                if (bccListNode == null)
                {
                    bccListNode = MakeNewNode(mailSummary, XPATH_MAIL_BCCLIST);
                }
                this.SetSendReceiveMailInfo(value.EMail.Bcc, bccListNode);

                XmlNode fromNode = null;
                try
                {
                    fromNode = mailSummary.SelectSingleNode(XPATH_MAIL_FROM.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetSendReceiveInfo", XPATH_MAIL_FROM, e);
                }
                if (fromNode == null)
                {
                    fromNode = MakeNewNode(mailSummary, XPATH_MAIL_FROM);
                }
                fromNode.InnerText = value.EMail.From;

                XmlNode subjectNode = null;
                try
                {
                    subjectNode = mailSummary.SelectSingleNode(XPATH_MAIL_SUBJECT.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetSendReceiveInfo", XPATH_MAIL_SUBJECT, e);
                }
                if (subjectNode == null)
                {
                    subjectNode = MakeNewNode(mailSummary, XPATH_MAIL_SUBJECT);
                }
                subjectNode.InnerText = value.EMail.Subject;

                XmlNode bodyNode = null;
                try
                {
                    bodyNode = mailSummary.SelectSingleNode(XPATH_MAIL_BODY.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetSendReceiveInfo", XPATH_MAIL_BODY, e);
                }
                if (bodyNode == null)
                {
                    bodyNode = MakeNewNode(mailSummary, XPATH_MAIL_BODY);
                }
                bodyNode.InnerText = value.EMail.Body;

                XmlNode guidNode = null;
                try
                {
                    guidNode = mailSummary.SelectSingleNode(XPATH_MAIL_GUID.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetSendReceiveInfo", XPATH_MAIL_GUID, e);
                }
                if (guidNode == null)
                {
                    guidNode = MakeNewNode(mailSummary, XPATH_MAIL_GUID);
                }
                // The mail Guid is stored in upper case, as is the item GUID.
                guidNode.InnerText = value.EMail.Guid.ToString().ToUpper();

                // FTPタグ削除
                XmlNode ftpSummary = null;
                try
                {
                    ftpSummary = sendContent.SelectSingleNode(XPATH_DICTATION_FTP_SUMMARY.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetSendReceiveInfo", XPATH_DICTATION_FTP_SUMMARY, e);
                }
                // The FTP child is removed so that a reader never finds both protocols under
                // contents.
                if (ftpSummary != null)
                {
                    sendContent.RemoveChild(ftpSummary);
                }
            }
            else
            {
                protocolNode.InnerText = XMLDATA_PROTOCOL_FTP;
                XmlNode ftpSummary = null;
                try
                {
                    ftpSummary = sendContent.SelectSingleNode(XPATH_DICTATION_FTP_SUMMARY.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetSendReceiveInfo", XPATH_DICTATION_FTP_SUMMARY, e);
                }
                if (ftpSummary == null)
                {
                    ftpSummary = MakeNewNode(sendContent, XPATH_DICTATION_FTP_SUMMARY);
                }

                // The FTP element is emptied and rebuilt on every write, so no stale profile
                // entries survive.
                ftpSummary.RemoveAll();

                //for old
                XmlNode profileName = MakeNewNode(ftpSummary, XPATH_FTP_PROFILE);
                // The first profile is always written to profile and profile_id.
                // GetSendReceiveInfo reads these when profile_list is absent.
                XmlNode profileId = MakeNewNode(ftpSummary, XPATH_FTP_PROFILE_ID);

                if (value.FTP.Profiles != null && value.FTP.Profiles.Count > 0)
                {
                    if (profileName != null)
                    {
                        profileName.InnerText = value.FTP.Profiles[0].Name;
                    }
                    if (profileId != null)
                    {
                        profileId.InnerText = value.FTP.Profiles[0].ID.ToString();
                    }
                }

                // The list is added only for two or more profiles, and entries with an empty name
                // are left out of it. The first profile is still written above, whatever its name.
                if (value.FTP.Profiles != null && value.FTP.Profiles.Count > 1)
                {
                    XmlNode profileList = MakeNewNode(ftpSummary, XPATH_FTP_PROFILE_LIST);
                    if (profileList != null)
                    {
                        foreach (FTPProfile profile in value.FTP.Profiles)
                        {
                            if (!string.IsNullOrEmpty(profile.Name))
                            {
                                // overwrite false gives each profile its own element, instead of
                                // each one replacing the one before.
                                XmlNode newProfile = MakeNewNode(profileList, XPATH_FTP_PROFILE, false);
                                if (newProfile == null)
                                {
                                    break;
                                }

                                XmlNode newId = MakeNewNode(newProfile, XPATH_FTP_ID);
                                if (newId != null)
                                {
                                    newId.InnerText = profile.ID.ToString();
                                }
                                XmlNode newName = MakeNewNode(newProfile, XPATH_FTP_NAME);
                                if (newName != null)
                                {
                                    newName.InnerText = profile.Name;
                                }
                            }
                        }
                    }
                }

                // メールタグ削除
                XmlNode mailSummary = null;
                try
                {
                    mailSummary = sendContent.SelectSingleNode(XPATH_DICTATION_MAIL_SUMMARY.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetSendReceiveInfo", XPATH_DICTATION_MAIL_SUMMARY, e);
                }
                // The mail child is removed so that an FTP delivery never also carries old mail
                // data.
                if (mailSummary != null)
                {
                    sendContent.RemoveChild(mailSummary);
                }
            }

            return true;
        }

        internal void SetSendReceiveMailInfo(EMailAddressList value, XmlNode listNode)
        {
            // The list node is cleared first, so a null or empty list leaves it empty.
            listNode.RemoveAll();

            if (value == null)
            { 
                return;
            }

            foreach (EMailAddress obj in value)
            {
                XmlNode mailInfoNode = null;
                // overwrite false adds one mailinfo per address. The fields inside use overwrite
                // true, which on a fresh element simply appends.
                mailInfoNode = MakeNewNode(listNode, XPATH_MAIL_MAILINFO, false);
                if (mailInfoNode != null)
                {
                    XmlNode nameNode = MakeNewNode(mailInfoNode, XPATH_MAIL_NAME);
                    if (nameNode != null)
                    {
                        if (!string.IsNullOrEmpty(obj.DispName))
                        {
                            nameNode.InnerText = obj.DispName;
                        }
                    }

                    XmlNode addressNode = MakeNewNode(mailInfoNode, XPATH_MAIL_ADDRESS);
                    if (addressNode != null)
                    {
                        if (!string.IsNullOrEmpty(obj.Address))
                        {
                            addressNode.InnerText = obj.Address;
                        }
                    }

                    XmlNode entryIdNode = MakeNewNode(mailInfoNode, XPATH_MAIL_ENTRYID);
                    if (entryIdNode != null)
                    {
                        if (obj.EntryID != null)
                        {
                            // The entry id bytes are stored as Base64. A null EntryID leaves the
                            // node empty, which reads back as an empty array.
                            entryIdNode.InnerText = Convert.ToBase64String(obj.EntryID);
                        }
                    }

                    XmlNode notesIdNode = MakeNewNode(mailInfoNode, XPATH_MAIL_NOTESID);
                    if (notesIdNode != null)
                    {
                        uint id = obj.ID;
                        // ID is always written, because uint.ToString never returns empty text. An
                        // ID of 0 is written as 0.
                        if (!string.IsNullOrEmpty(id.ToString()))
                        {
                            notesIdNode.InnerText = obj.ID.ToString();
                        }
                    }

                    XmlNode notesAddressBookNode = MakeNewNode(mailInfoNode, XPATH_MAIL_NOTESADDRESSBOOK);
                    if (notesAddressBookNode != null)
                    {
                        if (!string.IsNullOrEmpty(obj.AddressPath))
                        {
                            notesAddressBookNode.InnerText = obj.AddressPath;
                        }
                    }

                    XmlNode typeNode = MakeNewNode(mailInfoNode, XPATH_MAIL_TYPE);
                    if (typeNode != null)
                    {
                        if (!string.IsNullOrEmpty(obj.AddressType))
                        {
                            typeNode.InnerText = obj.AddressType;
                        }
                    }

                    XmlNode profileNode = MakeNewNode(mailInfoNode, XPATH_MAIL_PROFILE);
                    if (profileNode != null)
                    {
                        profileNode.InnerText = obj.ProfileID.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// 返信へ渡す暗号化設定を取得する
        /// </summary>
        /// <returns>返信へ渡す暗号化設定</returns>
        private ReplyEncryption GetRoutingAttribute()
        {
            // Reads the place code and the encrypted password from routing. A document with no
            // routing element gives null.
            if (myXmlDocument == null)
                return null;

            XmlNode routingSummary = GetSimpleNode(XPATH_DICTATION_ROUTING);
            if (routingSummary == null)
                return null;

            ReplyEncryption.EncryptionPlace encyptionPlace = ReplyEncryption.EncryptionPlace.Invalid;
            string encryptionKey = "";

            ReplyEncryption encryption = null;

            XmlNode targetNode = null;
            try
            {
                targetNode = routingSummary.SelectSingleNode(XPATH_ROUTING_ENCRYPTION.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetRoutingAttribute", string.Empty, e);
            }
            if (targetNode != null && targetNode.InnerText != null)
            {
                // Only 1 and 2 map to a place. 0 and any other text leave Invalid.
                if (targetNode.InnerText.CompareTo("1") == 0)
                {
                    encyptionPlace = ReplyEncryption.EncryptionPlace.Robust;
                }
                else if (targetNode.InnerText.CompareTo("2") == 0)
                {
                    encyptionPlace = ReplyEncryption.EncryptionPlace.Secret;
                }
            }

            XmlNode encryptionNode = null;
            try
            {
                encryptionNode = routingSummary.SelectSingleNode(XPATH_ROUTING_PASSWORD.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetRoutingAttribute", string.Empty, e);
            }
            // The password is decrypted with Cryptogram. When decryption reports failure, the key
            // stays empty.
            if (encryptionNode != null && encryptionNode.InnerText != null && string.IsNullOrEmpty(encryptionNode.InnerText) == false)
            {
                string decryptionKey = "";
                Cryptogram crypto = new Cryptogram();
                if (crypto.ExecDecrypt(encryptionNode.InnerText, out decryptionKey) == true)
                {
                    encryptionKey = decryptionKey;
                }
            }

            // A ReplyEncryption is returned when either child exists, even if the place is Invalid
            // and the key is empty.
            if (targetNode != null || encryptionNode != null)
            {
                encryption = new ReplyEncryption(encyptionPlace, encryptionKey);
            }

            return encryption;
        }

        /// <summary>
        /// 返信へ渡す暗号化設定
        /// </summary>
        /// <param name="routingInfo">返信へ渡す暗号化設定</param>
        /// <returns>結果</returns>
        private bool SetRoutingAttribute(ReplyEncryption routingInfo)
        {
            // Creates routing and its two children when missing, then writes the place code and,
            // if there is one, the encrypted password.
            if (myXmlDocument == null)
                return false;

            XmlNode routingSummary = GetSimpleNode(XPATH_DICTATION_ROUTING);
            if (routingSummary == null)
            {
                XmlNode root = null;
                try
                {
                    root = myXmlDocument.SelectSingleNode((objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetRoutingAttribute", string.Empty, e);
                }
                routingSummary = MakeNewNode(root, XPATH_DICTATION_ROUTING);
                if (routingSummary == null)
                    return false;
            }

            if (routingInfo == null)
            {
                // Null empties routing and returns true, so a later read returns null.
                routingSummary.RemoveAll();
                return true;
            }

            XmlNode targetNode = null;
            try
            {
                targetNode = routingSummary.SelectSingleNode(XPATH_ROUTING_ENCRYPTION.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetRoutingAttribute", string.Empty, e);
            }
            if (targetNode == null)
            {
                targetNode = MakeNewNode(routingSummary, XPATH_ROUTING_ENCRYPTION);
            }

            XmlNode encryptionNode = null;
            try
            {
                encryptionNode = routingSummary.SelectSingleNode(XPATH_ROUTING_PASSWORD.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetRoutingAttribute", string.Empty, e);
            }
            if (encryptionNode == null)
            {
                encryptionNode = MakeNewNode(routingSummary, XPATH_ROUTING_PASSWORD);
            }

            if (targetNode != null)
            {
                // Robust is written as 1, Secret as 2, and any other place as 0, which the reader
                // turns back into Invalid.
                if (routingInfo.EncryptionType == ReplyEncryption.EncryptionPlace.Robust)
                {
                    targetNode.InnerText = "1";
                }
                else if (routingInfo.EncryptionType == ReplyEncryption.EncryptionPlace.Secret)
                {
                    targetNode.InnerText = "2";
                }
                else
                {
                    targetNode.InnerText = "0";
                }
            }

            // An empty password, or an encryption that reports failure, leaves the stored cipher
            // text as it was.
            if (encryptionNode != null && string.IsNullOrEmpty(routingInfo.Password) == false)
            {
                string encryptionKey = "";
                Cryptogram crypto = new Cryptogram();
                if (crypto.ExecEncrypt(routingInfo.Password, out encryptionKey) == true)
                {
                    encryptionNode.InnerText = encryptionKey;
                }
            }

            return true;
        }

        /// <summary>
        /// 削除情報を取得する
        /// </summary>
        /// <param name="requestDate">必要かどうか</param>
        /// <param name="dateTime">削除日時</param>
        /// <param name="requestPath">必要かどうか</param>
        /// <param name="path">元の位置</param>
        /// <returns>結果</returns>
        private bool GetDeletedInfo(bool requestDate, out DateTime dateTime, bool requestPath, out string path)
        {
            // Both outputs start at their defaults, which are MinValue and null.
            dateTime = DateTime.MinValue;
            path = null;

            if (myXmlDocument == null)
                return false;

            // Asking for neither field returns false without reading anything.
            if (requestDate == false
                && requestPath == false)
                return false;

            // 削除情報へのルートノードを取得する
            XmlNode deletedInfoSummary = GetSimpleNode(XPATH_DICTATION_DELETED_INFO_SUMMARY);
            if (deletedInfoSummary == null)
            {
                return false;
            }

            if (requestDate == true)
            {
                XmlNode deletedDateNode = null;
                try
                {
                    deletedDateNode = deletedInfoSummary.SelectSingleNode(XPATH_DELETED_INFO_DATE.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "GetDeletedInfo", XPATH_DELETED_INFO_DATE, e);
                }
                if (deletedDateNode != null && deletedDateNode.InnerText != null)
                {
                    dateTime = StringToDateTime(deletedDateNode.InnerText);
                }
            }

            if (requestPath == true)
            {
                // The path comes from the parent-based helper, so a missing child gives an empty
                // string rather than null.
                path = GetSimpleNodeText(deletedInfoSummary, XPATH_DELETED_INFO_PATH);
            }

            return true;
        }

        /// <summary>
        /// 削除情報を設定する
        /// </summary>
        /// <param name="requestDate">必要かどうか</param>
        /// <param name="dateTime">削除日時</param>
        /// <param name="requestPath">必要かどうか</param>
        /// <param name="path">元の位置</param>
        /// <returns>結果</returns>
        private bool SetDeletedInfo(bool requestDate, DateTime dateTime, bool requestPath, string path)
        {
            // Creates deleted_info and the requested children when they are missing.
            if (myXmlDocument == null)
                return false;

            if (requestDate == false
                && requestPath == false)
                return false;

            // 削除情報へのルートノードを取得する
            XmlNode deletedInfoSummary = GetSimpleNode(XPATH_DICTATION_DELETED_INFO_SUMMARY);
            if (deletedInfoSummary == null)
            {
                XmlNode root = null;
                try
                {
                    root = myXmlDocument.SelectSingleNode((objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "GetDeletedInfo", string.Empty, e);
                }
                deletedInfoSummary = MakeNewNode(root, XPATH_DICTATION_DELETED_INFO_SUMMARY);
                if (deletedInfoSummary == null)
                    return false;
            }

            if (requestDate == true)
            {
                XmlNode dateNode = null;
                try
                {
                    dateNode = deletedInfoSummary.SelectSingleNode(XPATH_DELETED_INFO_DATE.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "GetDeletedInfo", XPATH_DELETED_INFO_DATE, e);
                }
                if (dateNode == null)
                {
                    dateNode = MakeNewNode(deletedInfoSummary, XPATH_DELETED_INFO_DATE);
                }
                // A MinValue date is stored as no text.
                dateNode.InnerText = DateTimeToString(dateTime);
            }

            if (requestPath == true)
            {
                XmlNode pathNode = null;
                try
                {
                    pathNode = deletedInfoSummary.SelectSingleNode(XPATH_DELETED_INFO_PATH.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "GetDeletedInfo", XPATH_DELETED_INFO_PATH, e);
                }
                if (pathNode == null)
                {
                    pathNode = MakeNewNode(deletedInfoSummary, XPATH_DELETED_INFO_PATH);
                }
                pathNode.InnerText = path;
            }
            return true;
        }

        /// <summary>
        /// バックアップ情報を取得する
        /// </summary>
        /// <param name="requestBackup">必要かどうか</param>
        /// <param name="requestDate">必要かどうか</param>
        /// <param name="dateTime">バックアップ日時</param>
        /// <param name="requestPath">必要かどうか</param>
        /// <param name="originalPath">バックアップ先のフォルダパス</param>
        /// <param name="requestName">必要かどうか</param>
        /// <param name="originalName">バックアップ先のファイル名</param>
        /// <returns>結果</returns>
        private bool GetOriginalLocationInfo(int requestBackup, bool requestDate, out DateTime dateTime, bool requestPath, out string originalPath, bool requestName, out string originalName)
        {
            // requestBackup picks a filter on backup_status: a negative value ignores it, 0
            // answers only when the status is not Backuped, and a positive value answers only when
            // it is. A filtered-out request returns false with all outputs at their defaults.
            dateTime = DateTime.MinValue;
            originalPath = "";
            originalName = "";

            if (myXmlDocument == null)
                return false;

            if (requestDate == false
                && requestPath == false
                && requestName == false)
                return false;

            // バックアップ情報へのルートノードを取得する
            XmlNode originalLocationSummary = GetSimpleNode(XPATH_DICTATION_ORIGINAL_LOCATION);
            if (originalLocationSummary == null)
            {
                return false;
            }

            bool isBackup = false;
            XmlNode movedStatusNode = null;
            try
            {
                movedStatusNode = originalLocationSummary.SelectSingleNode(XPATH_ORIGINAL_LOCATION_STATUS.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetOriginalLocationInfo", XPATH_ORIGINAL_LOCATION_STATUS, e);
            }
            if (movedStatusNode != null && movedStatusNode.InnerText != null)
            {
                // Exact, case-sensitive comparison with Backuped. A missing status node counts as
                // not backed up.
                isBackup = (movedStatusNode.InnerText.CompareTo(XMLDATA_MOVESTATUS_BACKUP) == 0);
            }

            if (requestBackup >= 0)
            {
                // BackupDate passes 1, so with backup_status Other this returns before the date is
                // read.
                if ((0 == requestBackup) && isBackup || (0 < requestBackup) && !isBackup)
                {
                    // B/Uの対象と関係無い情報の要求はnullを返す
                    return false;
                }
            }

            if (requestDate == true)
            {
                XmlNode movedDateNode = null;
                try
                {
                    movedDateNode = originalLocationSummary.SelectSingleNode(XPATH_ORIGINAL_LOCATION_DATE.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "GetOriginalLocationInfo", XPATH_ORIGINAL_LOCATION_DATE, e);
                }
                if (movedDateNode != null && movedDateNode.InnerText != null)
                {
                    dateTime = StringToDateTime(movedDateNode.InnerText);
                }
            }

            if (requestPath == true)
            {
                XmlNode originalPathNode = null;
                try
                {
                    originalPathNode = originalLocationSummary.SelectSingleNode(XPATH_ORIGINAL_LOCATION_PATH.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "GetOriginalLocationInfo", XPATH_ORIGINAL_LOCATION_PATH, e);
                }
                if (originalPathNode != null && originalPathNode.InnerText != null)
                {
                    originalPath = originalPathNode.InnerText;
                }
            }

            if (requestPath == true)
            {
                XmlNode originalNameNode = null;
                try
                {
                    originalNameNode = originalLocationSummary.SelectSingleNode(XPATH_ORIGINAL_LOCATION_FILENAME.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "GetOriginalLocationInfo", XPATH_ORIGINAL_LOCATION_FILENAME, e);
                }
                if (originalNameNode != null && originalNameNode.InnerText != null)
                {
                    originalName = originalNameNode.InnerText;
                }
            }

            return true;
        }

        /// <summary>
        /// バックアップ情報を設定する
        /// </summary>
        /// <param name="requestBackup">必要かどうか</param>
        /// <param name="requestDate">必要かどうか</param>
        /// <param name="dateTime">バックアップ日時</param>
        /// <param name="requestPath">必要かどうか</param>
        /// <param name="originalPath">バックアップ先のフォルダパス</param>
        /// <param name="requestName">必要かどうか</param>
        /// <param name="originalName">バックアップ先のファイル名</param>
        /// <returns>結果</returns>
        private bool SetOriginalLocationInfo(int requestBackup, bool requestDate, DateTime dateTime, bool requestPath, string originalPath, bool requestName, string originalName)
        {
            // requestBackup controls only the status: a negative value leaves backup_status
            // unchanged, while 0 or more rewrites it. The date, path and name are written only
            // when their flags ask for them.
            if (myXmlDocument == null)
                return false;

            if (requestDate == false
                && requestPath == false
                && requestName == false)
                return false;

            // バックアップ情報へのルートノードを取得する
            XmlNode originalLocationSummary = GetSimpleNode(XPATH_DICTATION_ORIGINAL_LOCATION);
            if (originalLocationSummary == null)
            {
                XmlNode root = null;
                try
                {
                    root = myXmlDocument.SelectSingleNode((objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetOriginalLocationInfo", string.Empty, e);
                }
                originalLocationSummary = MakeNewNode(root, XPATH_DICTATION_ORIGINAL_LOCATION);
                if (originalLocationSummary == null)
                    return false;
            }

            XmlNode movedStatusNode = null;
            try
            {
                movedStatusNode = originalLocationSummary.SelectSingleNode(XPATH_ORIGINAL_LOCATION_STATUS.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetOriginalLocationInfo", XPATH_ORIGINAL_LOCATION_STATUS, e);
            }
            // The status node is created even when requestBackup is negative, but it then keeps
            // its current text, which is empty for a new node.
            if (movedStatusNode == null)
            {
                movedStatusNode = MakeNewNode(originalLocationSummary, XPATH_ORIGINAL_LOCATION_STATUS);
            }
            if (requestBackup >= 0)
            {
                // Backuped requires a positive requestBackup, a requested date, and a date other
                // than MinValue. Every other non-negative request writes Other.
                string moveStatus = (requestBackup > 0 && requestDate != false && dateTime != DateTime.MinValue) ? XMLDATA_MOVESTATUS_BACKUP : XMLDATA_MOVESTATUS_OTHER;
                movedStatusNode.InnerText = moveStatus;
            }

            if (requestDate == true)
            {
                XmlNode movedDateNode = null;
                try
                {
                    movedDateNode = originalLocationSummary.SelectSingleNode(XPATH_ORIGINAL_LOCATION_DATE.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetOriginalLocationInfo", XPATH_ORIGINAL_LOCATION_DATE, e);
                }
                if (movedDateNode == null)
                {
                    movedDateNode = MakeNewNode(originalLocationSummary, XPATH_ORIGINAL_LOCATION_DATE);
                }
                // A MinValue date is stored as no text.
                movedDateNode.InnerText = DateTimeToString(dateTime);
            }

            if (requestPath == true)
            {
                XmlNode originalPathNode = null;
                try
                {
                    originalPathNode = originalLocationSummary.SelectSingleNode(XPATH_ORIGINAL_LOCATION_PATH.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetOriginalLocationInfo", XPATH_ORIGINAL_LOCATION_PATH, e);
                }
                if (originalPathNode == null)
                {
                    originalPathNode = MakeNewNode(originalLocationSummary, XPATH_ORIGINAL_LOCATION_PATH);
                }
                originalPathNode.InnerText = originalPath;
            }

            if (requestName == true)
            {
                XmlNode originalNameNode = null;
                try
                {
                    originalNameNode = originalLocationSummary.SelectSingleNode(XPATH_ORIGINAL_LOCATION_FILENAME.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetOriginalLocationInfo", XPATH_ORIGINAL_LOCATION_FILENAME, e);
                }
                if (originalNameNode == null)
                {
                    originalNameNode = MakeNewNode(originalLocationSummary, XPATH_ORIGINAL_LOCATION_FILENAME);
                }
                originalNameNode.InnerText = originalName;
            }

            return true;
        }

        /// <summary>
        /// オブジェクトの作業状態を取得する
        /// </summary>
        /// <param name="requestProcess">処理状態が必要かどうか</param>
        /// <param name="process">オブジェクトの作業進捗状況</param>
        /// <param name="requestStatus">在庫状態が必要かどうか</param>
        /// <param name="status">オブジェクトの作業状態</param>
        /// <returns>結果</returns>
        private bool GetDictationProcessStatus(bool requestProcess, out DictationProcess process, bool requestStatus, out DictationStatus status)
        {
            // Outputs default to the -1 cast. They keep that value for fields not requested, and
            // when dictation_status is missing.
            process = (DictationProcess)(-1);
            status = (DictationStatus)(-1);

            if (myXmlDocument == null)
                return false;

            if (requestProcess == false
                && requestStatus == false)
                return false;

            // 作業状態を表わすノードを取得する
            XmlNode statusSummary = GetSimpleNode(XPATH_DICTATION_STATUS_SUMMARY);
            if (statusSummary == null)
            {
                return false;
            }

            if (requestProcess == true)
            {
                // A missing process child reads as empty text, which keeps the -1 cast.
                string valueString = GetSimpleNodeText(statusSummary, XPATH_STATUS_PROCESS);
                process = NodeTextToDictationProcess(valueString);
            }

            if (requestStatus == true)
            {
                string valueString = GetSimpleNodeText(statusSummary, XPATH_STATUS_WORD);
                status = NodeTextToDictationStatus(valueString);
            }

            return true;
        }

        /// <summary>
        /// オブジェクトの作業状態を設定する
        /// </summary>
        /// <param name="requestProcess">作業進捗状況が必要かどうか</param>
        /// <param name="process">オブジェクトの作業進捗状況</param>
        /// <param name="requestStatus">作業状態が必要かどうか</param>
        /// <param name="status">オブジェクトの作業状態</param>
        /// <returns>結果</returns>
        private bool SetDictationProcessStatus(bool requestProcess, DictationProcess process, bool requestStatus, DictationStatus status)
        {
            // Each requested child is created if missing and holds the enum as unsigned number
            // text.
            if (myXmlDocument == null)
                return false;

            if (requestProcess == false
                && requestStatus == false)
                return false;

            // 作業状態を表わすノードを取得する
            XmlNode statusSummary = GetSimpleNode(XPATH_DICTATION_STATUS_SUMMARY);
            if (statusSummary == null)
            {
                XmlNode root = null;
                try
                {
                    root = myXmlDocument.SelectSingleNode((objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetDictationProcessStatus", string.Empty, e);
                }
                statusSummary = MakeNewNode(root, XPATH_DICTATION_STATUS_SUMMARY);
                if (statusSummary == null)
                    return false;
            }

            if (requestProcess == true)
            {
                XmlNode processNode = null;
                try
                {
                    processNode = statusSummary.SelectSingleNode(XPATH_STATUS_PROCESS.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetDictationProcessStatus", XPATH_STATUS_PROCESS, e);
                }
                if (processNode == null)
                {
                    processNode = MakeNewNode(statusSummary, XPATH_STATUS_PROCESS);
                }
                processNode.InnerText = DictationProcessToNodeText(process);
            }

            if (requestStatus == true)
            {
                XmlNode statusNode = null;
                try
                {
                    statusNode = statusSummary.SelectSingleNode(XPATH_STATUS_WORD.Substring(1));
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetDictationProcessStatus", XPATH_STATUS_WORD, e);
                }
                if (statusNode == null)
                {
                    statusNode = MakeNewNode(statusSummary, XPATH_STATUS_WORD);
                }
                statusNode.InnerText = DictationStatusToNodeText(status);
            }

            return true;
        }

        /// <summary>
        /// オプション情報を取得する
        /// </summary>
        /// <returns>オプション情報</returns>
        private Queue<DssOptionItem> GetOptionItemData()
        {
            // Returns null when no entry parses. A missing option_item_info element also gives
            // null, not an empty queue.
            if (myXmlDocument == null)
                return null;

            Queue<DssOptionItem> optionItems = null;

            XmlNode valueSummary = GetSimpleNode(XPATH_DICTATION_OPTIONITEM_SUMMARY);
            if ((valueSummary == null) || (valueSummary.ChildNodes == null))
            {
                return null;
            }

            int loopCount = 0;
            bool bBrokenData = false;
            string tagName = "";
            StringBuilder sb = null;
            DssOptionItem settingItem = new DssOptionItem();
            // Entries must be named option1, option2 and so on, in order, compared ignoring case.
            // The first mismatch marks the section as broken.
            foreach (XmlNode node in valueSummary.ChildNodes)
            {
                ++loopCount;
                sb = new StringBuilder(XPATH_OPTIONITEM_ENTRY.Substring(1));
                sb.Append(loopCount.ToString());
                tagName = sb.ToString();

                if (bBrokenData == false && string.Compare(node.Name, tagName, true) != 0)
                {
                    bBrokenData = true;
                }

                // option_value feeds Name and option_label feeds Id. Missing children read as
                // empty text rather than null.
                settingItem.Name = this.GetSimpleNodeText(node, XPATH_OPTIONITEM_NAME);
                settingItem.Id = this.GetSimpleNodeText(node, XPATH_OPTIONITEM_LABEL);
                if ((settingItem.Name == null) || (settingItem.Id == null))
                {
                    bBrokenData = true;
                    continue;
                }

                if (optionItems == null)
                {
                    optionItems = new Queue<DssOptionItem>();
                }

                optionItems.Enqueue(settingItem);
            }

            // A broken section is rewritten in memory from the entries that parsed, renumbered
            // from 1. The change reaches disk only on a later save, and it also happens when
            // LoadFromManageFile(out) reads option items.
            if (bBrokenData == true)
            {
                SetOptionItemData(optionItems);
            }

            return optionItems;
        }

        /// <summary>
        /// オプション情報を設定する
        /// </summary>
        /// <param name="optionItems">オプション情報</param>
        /// <returns>結果</returns>
        private bool SetOptionItemData(Queue<DssOptionItem> optionItems)
        {
            // Creates option_item_info when missing. Returns false if any entry node cannot be
            // created.
            if (myXmlDocument == null)
                return false;

            XmlNode valueSummary = GetSimpleNode(XPATH_DICTATION_OPTIONITEM_SUMMARY);
            if (valueSummary == null)
            {
                XmlNode root = null;
                try
                {
                    root = myXmlDocument.SelectSingleNode((objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetOptionItemData", string.Empty, e);
                }
                valueSummary = MakeNewNode(root, XPATH_DICTATION_OPTIONITEM_SUMMARY);
                if (valueSummary == null)
                    return false;
            }

            // The whole section is cleared first, so the written entries replace the old ones
            // instead of merging with them.
            valueSummary.RemoveAll();

            if (optionItems == null)
            {
                return true;
            }

            int loopCount = 0;
            string tagName = "";
            StringBuilder sb = null;
            foreach (DssOptionItem setting in optionItems)
            {
                ++loopCount;
                // The slash-prefixed constant plus the counter gives /option1, /option2 and so on.
                // MakeNewNode strips the slash to get the element names.
                sb = new StringBuilder(XPATH_OPTIONITEM_ENTRY);
                sb.Append(loopCount.ToString());
                tagName = sb.ToString();

                XmlNode node = MakeNewNode(valueSummary, tagName);
                if (node == null)
                    return false;
                XmlNode labelNode = MakeNewNode(node, XPATH_OPTIONITEM_LABEL);
                if (labelNode == null)
                    return false;
                labelNode.InnerText = setting.Id;
                XmlNode valueNode = MakeNewNode(node, XPATH_OPTIONITEM_NAME);
                if (valueNode == null)
                    return false;
                valueNode.InnerText = setting.Name;
            }

            return true;
        }

        /// <summary>
        /// 音声コメント情報を取得する
        /// </summary>
        /// <returns>音声コメント情報</returns>
        private List<DssVerbalComment> GetVerbalComment()
        {
            // Returns null when no entry parses. Broken data triggers a rewrite, in the same way
            // as for option items.
            if (myXmlDocument == null)
                return null;

            List<DssVerbalComment> verbalComments = null;

            XmlNode valueSummary = GetSimpleNode(XPATH_DICTATION_VERBALCOMMENT_SUMMARY);
            if ((valueSummary == null) || (valueSummary.ChildNodes == null))
            {
                return null;
            }

            int loopCount = 0;
            bool bBrokenData = false;
            string tagName = "";
            string startTime = "";
            string endTime = "";
            StringBuilder sb = null;
            DssVerbalComment verbalComment = new DssVerbalComment();
            foreach (XmlNode node in valueSummary.ChildNodes)
            {
                ++loopCount;
                sb = new StringBuilder(XPATH_VERBALCOMMENT_ENTRY.Substring(1));
                sb.Append(loopCount.ToString());
                tagName = sb.ToString();

                // The entry names must run comment1, comment2 and so on, compared ignoring case.
                if (bBrokenData == false && string.Compare(node.Name, tagName, true) != 0)
                {
                    bBrokenData = true;
                }

                startTime = this.GetSimpleNodeText(node, XPATH_VERBALCOMMENT_STARTPOS);
                endTime = this.GetSimpleNodeText(node, XPATH_VERBALCOMMENT_ENDPOS);
                if (startTime == null || endTime == null)
                {
                    bBrokenData = true;
                }
                else
                {
                    verbalComment.StartTime = 0;
                    verbalComment.EndTime = 0;

                    // Both positions start at 0. If either fails to parse, the entry is skipped
                    // and the section is marked for rewriting.
                    try
                    {
                        verbalComment.StartTime = int.Parse(startTime);
                        verbalComment.EndTime = int.Parse(endTime);
                    }
                    catch (Exception e)
                    {
                        Logging.Error(className, "GetVerbalComment", startTime + " " + endTime, e);
                        bBrokenData = true;
                        continue;
                    }
                    if (verbalComments == null)
                    {
                        verbalComments = new List<DssVerbalComment>();
                    }
                    verbalComments.Add(verbalComment);
                }
            }

            // The rewrite keeps only the entries that parsed, renumbered from comment1.
            if (bBrokenData == true)
            {
                SetVerbalComment(verbalComments);
            }

            return verbalComments;
        }

        /// <summary>
        /// 音声コメント情報を設定する
        /// </summary>
        /// <param name="vervalComments">音声コメント情報</param>
        /// <returns>結果</returns>
        private bool SetVerbalComment(List<DssVerbalComment> vervalComments)
        {
            if (myXmlDocument == null)
                return false;

            XmlNode valueSummary = GetSimpleNode(XPATH_DICTATION_VERBALCOMMENT_SUMMARY);
            if (valueSummary == null)
            {
                XmlNode root = null;
                try
                {
                    root = myXmlDocument.SelectSingleNode((objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetVerbalComment", string.Empty, e);
                }
                valueSummary = MakeNewNode(root, XPATH_DICTATION_VERBALCOMMENT_SUMMARY);
                if (valueSummary == null)
                    return false;
            }

            // Clears the section before writing, so a null list leaves verbal_comment empty.
            valueSummary.RemoveAll();

            if (vervalComments == null)
            {
                return true;
            }

            int loopCount = 0;
            string tagName = "";
            StringBuilder sb = null;
            foreach (DssVerbalComment verbalComment in vervalComments)
            {
                ++loopCount;
                // For two comments, the section becomes comment1 and comment2, each holding
                // start_position and end_position integer text.
                sb = new StringBuilder(XPATH_VERBALCOMMENT_ENTRY);
                sb.Append(loopCount.ToString());
                tagName = sb.ToString();

                XmlNode node = MakeNewNode(valueSummary, tagName);
                if (node == null)
                    return false;
                XmlNode startTimeNode = MakeNewNode(node, XPATH_VERBALCOMMENT_STARTPOS);
                if (startTimeNode == null)
                    return false;
                startTimeNode.InnerText = verbalComment.StartTime.ToString();
                XmlNode endTimeNode = MakeNewNode(node, XPATH_VERBALCOMMENT_ENDPOS);
                if (endTimeNode == null)
                    return false;
                endTimeNode.InnerText = verbalComment.EndTime.ToString();
            }

            return true;
        }

        /// <summary>
        /// インデックスマーク情報を取得する
        /// </summary>
        /// <returns>インデックスマーク情報</returns>
        private List<int> GetIndexMarks()
        {
            // Returns null when no entry parses, or when the index_mark element is missing.
            if (myXmlDocument == null)
                return null;

            List<int> indexMarks = null;

            XmlNode valueSummary = GetSimpleNode(XPATH_DICTATION_INDEXMARK_SUMMARY);
            if (valueSummary == null || valueSummary.ChildNodes == null)
            {
                return null;
            }

            int loopCount = 0;
            int indexMark = 0;
            bool bBrokenData = false;
            string tagName = "";
            StringBuilder sb = null;
            string position = "";
            foreach (XmlNode node in valueSummary.ChildNodes)
            {
                ++loopCount;
                sb = new StringBuilder(XPATH_INDEXMARK_ENTRY.Substring(1));
                sb.Append(loopCount.ToString());
                tagName = sb.ToString();

                if (!bBrokenData && node.Name.ToUpper().CompareTo(tagName.ToUpper()) != 0)
                {
                    bBrokenData = true;
                }

                // A missing position reads as empty text, which int.Parse rejects. Such an entry
                // is dropped and the section is rewritten.
                position = this.GetSimpleNodeText(node, XPATH_INDEXMARK_POSITION);
                try
                {
                    indexMark = int.Parse(position);
                    if (indexMarks == null)
                    {
                        indexMarks = new List<int>();
                    }
                    indexMarks.Add(indexMark);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "GetIndexMarks", position, e);
                    bBrokenData = true;
                }
            }

            // The rewrite renumbers the surviving marks from index1, so, for example, a gap
            // between index1 and index3 disappears.
            if (bBrokenData == true)
            {
                this.SetIndexMarks(indexMarks);
            }

            return indexMarks;
        }

        /// <summary>
        /// インデックスマークを設定する
        /// </summary>
        /// <param name="indexMarks">インデックスマーク</param>
        /// <returns>結果</returns>
        private bool SetIndexMarks(List<int> indexMarks)
        {
            if (myXmlDocument == null)
                return false;

            XmlNode valueSummary = GetSimpleNode(XPATH_DICTATION_INDEXMARK_SUMMARY);
            if (valueSummary == null)
            {
                XmlNode root = null;
                try
                {
                    root = myXmlDocument.SelectSingleNode((objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetIndexMarks", string.Empty, e);
                }
                valueSummary = MakeNewNode(root, XPATH_DICTATION_INDEXMARK_SUMMARY);
                if (valueSummary == null)
                    return false;
            }

            // Clears the section first, so a null list leaves index_mark empty.
            valueSummary.RemoveAll();

            if (indexMarks == null)
            {
                return true;
            }

            int loopCount = 0;
            string tagName = "";
            StringBuilder sb = null;
            foreach (int indexMark in indexMarks)
            {
                ++loopCount;
                // For marks 120 and 450, the section becomes index1 with position 120 and index2
                // with position 450.
                sb = new StringBuilder(XPATH_INDEXMARK_ENTRY);
                sb.Append(loopCount.ToString());
                tagName = sb.ToString();

                XmlNode node = MakeNewNode(valueSummary, tagName);
                if (node == null)
                    return false;
                XmlNode valueNode = MakeNewNode(node, XPATH_INDEXMARK_POSITION);
                if (valueNode == null)
                    return false;
                valueNode.InnerText = indexMark.ToString();
            }

            return true;
        }

        /// <summary>
        /// 更新履歴情報を取得する
        /// </summary>
        /// <returns>更新履歴情報</returns>
        private Queue<EditJobHistory> GetEditJobHistory()
        {
            // Returns null when no entry survives. Surviving entries keep their order, and broken
            // sections are rewritten like the other lists.
            if (myXmlDocument == null)
                return null;

            Queue<EditJobHistory> editHistorys = null;

            XmlNode valueSummary = GetSimpleNode(XPATH_DICTATION_EDIT_HISTORY_SUMMARY);
            if (valueSummary == null || valueSummary.ChildNodes == null)
            {
                return null;
            }

            int loopCount = 0;
            bool bBrokenData = false;
            string tagName = "";
            StringBuilder sb = null;
            string tempString = "";
            string tempString2 = "";
            EditJobHistory editHistory = null;
            foreach (XmlNode node in valueSummary.ChildNodes)
            {
                ++loopCount;
                // Entry names must run operation1, operation2 and so on, compared ignoring case.
                sb = new StringBuilder(XPATH_DICTATION_EDIT_HISTORY_ENTRY.Substring(1));
                sb.Append(loopCount.ToString());
                tagName = sb.ToString();

                if (!bBrokenData && node.Name.ToUpper().CompareTo(tagName.ToUpper()) != 0)
                {
                    bBrokenData = true;
                }

                editHistory = new EditJobHistory();

                // Each entry needs a parsable process_time, a process kind other than None, a
                // category other than None, and an editor with both host and user names. Failing
                // any of these drops the entry and marks the section as broken.
                tempString = this.GetSimpleNodeText(node, XPATH_EDIT_HISTORY_TIME);
                editHistory.EditDate = StringToDateTime(tempString);
                if (editHistory.EditDate == DateTime.MinValue)
                {
                    bBrokenData = true;
                    continue;
                }

                tempString = this.GetSimpleNodeText(node, XPATH_EDIT_HISTORY_PROCESS);
                editHistory.Kind = NodeStringToEditJobKind(tempString);
                if (editHistory.Kind == EditJobHistory.JobKind.None)
                {
                    bBrokenData = true;
                    continue;
                }

                tempString = this.GetSimpleNodeText(node, XPATH_EDIT_HISTORY_CATEGORY);
                editHistory.Category = NodeStringToHistoryKind(tempString);
                if (editHistory.Category == EditJobHistory.HistoryKind.None)
                {
                    bBrokenData = true;
                    continue;
                }

                editHistory.Editor = GetUserInfo(node);
                if (editHistory.Editor == null)
                {
                    bBrokenData = true;
                    continue;
                }

                tempString = this.GetSimpleNodeText(node, XPATH_EDIT_HISTORY_BEFORE_VALUE);
                tempString2 = this.GetSimpleNodeText(node, XPATH_EDIT_HISTORY_AFTER_VALUE);
                // Missing children read as empty text, not null, so this condition holds for every
                // entry that got this far.
                if (tempString != null && tempString2 != null)
                {
                    // The type sample is stored first and then replaced by type. A kind whose
                    // sample is a bool, such as NewVoiceRecognition, matches no branch below and
                    // keeps false for both values.
                    editHistory.OriginalValue = this.GetEditHistorysOptionalType(editHistory.Kind);
                    editHistory.AfterValue = this.GetEditHistorysOptionalType(editHistory.Kind);
                    if (editHistory.OriginalValue != null && editHistory.AfterValue != null)
                    {
                        // NewProcessStatus is checked before the type test, because its sample is
                        // a string but its stored P.S form needs converting to display text.
                        if (editHistory.Kind == EditJobHistory.JobKind.NewProcessStatus)
                        {
                            editHistory.OriginalValue = this.GetProcessStatusHistoryValueStringToDisplayString(tempString);
                            editHistory.AfterValue = this.GetProcessStatusHistoryValueStringToDisplayString(tempString2);
                        }
                        else if (editHistory.OriginalValue is string)
                        {
                            editHistory.OriginalValue = tempString;
                            editHistory.AfterValue = tempString2;
                        }
                        else if (editHistory.OriginalValue is DssPriorityStatus)
                        {
                            editHistory.OriginalValue = NodeTextToDssPriorityStatus(tempString);
                            editHistory.AfterValue = NodeTextToDssPriorityStatus(tempString2);
                        }
                        else if (editHistory.OriginalValue is int)
                        {
                            // int values start at 0 and keep 0 for empty text. A parse error is
                            // logged and stops further parsing, so a side not yet parsed stays 0.
                            editHistory.OriginalValue = 0;
                            editHistory.AfterValue = 0;
                            try
                            {
                                if (!string.IsNullOrEmpty(tempString))
                                {
                                    editHistory.OriginalValue = int.Parse(tempString);
                                }
                                if (!string.IsNullOrEmpty(tempString2))
                                {
                                    editHistory.AfterValue = int.Parse(tempString2);
                                }
                            }
                            catch (Exception e)
                            {
                                Logging.Error(className, "GetEditJobHistory", tempString + " " + tempString2, e);
                            }
                        }
                        else if (editHistory.OriginalValue is DictationProcess)
                        {
                            editHistory.OriginalValue = NodeTextToDictationProcess(tempString);
                            editHistory.AfterValue = NodeTextToDictationProcess(tempString2);
                        }
                        else if (editHistory.OriginalValue is DssOptionItem)
                        {
                            editHistory.OriginalValue = NodeStringToHistoryOptionItem(tempString);
                            editHistory.AfterValue = NodeStringToHistoryOptionItem(tempString2);
                        }
                    }
                }
                // The additional value is first taken as raw text. For address changes it is
                // replaced below by a parsed Delivery.
                string additional = this.GetSimpleNodeText(node, XPATH_EDIT_HISTORY_ADDITIONAL_VALUE);
                editHistory.AdditionalValue = additional;
                
                // For To, Cc and Bcc, the additional text is parsed as a tagged delivery. Text
                // with no tag keeps the raw string.
                if ((EditJobHistory.JobKind.To == editHistory.Kind) || (EditJobHistory.JobKind.Cc == editHistory.Kind) || (EditJobHistory.JobKind.Bcc == editHistory.Kind))
                {
                    Delivery delivery = NodeStringToHistoryDelivery(additional);
                    if (delivery != null)
                    {
                        editHistory.AdditionalValue = delivery;
                    }
                }

                if (editHistorys == null)
                {
                    editHistorys = new Queue<EditJobHistory>();
                }

                editHistorys.Enqueue(editHistory);
            }

            // The rewrite keeps only the entries that were enqueued and renumbers them from
            // operation1.
            if (bBrokenData == true)
            {
                SetEditJobHistory(editHistorys);
            }

            return editHistorys;
        }

        /// <summary>
        /// 更新履歴を設定する
        /// </summary>
        /// <param name="editHistorys">更新履歴</param>
        /// <returns>結果</returns>
        private bool SetEditJobHistory(Queue<EditJobHistory> editHistorys)
        {
            // Clears and rebuilds edit_history. Returns false as soon as any required node cannot
            // be created, leaving the entries written before that point.
            if (myXmlDocument == null)
                return false;

            XmlNode valueSummary = GetSimpleNode(XPATH_DICTATION_EDIT_HISTORY_SUMMARY);
            if (valueSummary == null)
            {
                XmlNode root = null;
                try
                {
                    root = myXmlDocument.SelectSingleNode((objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetEditJobHistory", string.Empty, e);
                }
                valueSummary = MakeNewNode(root, XPATH_DICTATION_EDIT_HISTORY_SUMMARY);
                if (valueSummary == null)
                    return false;
            }

            valueSummary.RemoveAll();

            if (editHistorys == null)
            {
                return true;
            }

            int loopCount = 0;
            string tagName = "";
            StringBuilder sb = null;
            foreach (EditJobHistory editHistory in editHistorys)
            {
                ++loopCount;
                sb = new StringBuilder(XPATH_DICTATION_EDIT_HISTORY_ENTRY);
                sb.Append(loopCount.ToString());
                tagName = sb.ToString();

                XmlNode node = MakeNewNode(valueSummary, tagName);
                if (node == null)
                    return false;
                XmlNode editDate = MakeNewNode(node, XPATH_EDIT_HISTORY_TIME);
                if (editDate == null)
                    return false;
                // A MinValue date is stored as no text, and the reader then drops that entry.
                editDate.InnerText = DateTimeToString(editHistory.EditDate);
                XmlNode process = MakeNewNode(node, XPATH_EDIT_HISTORY_PROCESS);
                if (process == null)
                    return false;
                process.InnerText = EditJobKindToNodeText(editHistory.Kind);
                XmlNode category = MakeNewNode(node, XPATH_EDIT_HISTORY_CATEGORY);
                if (category == null)
                    return false;
                category.InnerText = HistoryKindToNodeText(editHistory.Category);
                // The editor's host and user names are written into the operation element itself,
                // where GetUserInfo looks for them on read.
                SetUserInfo(node, editHistory.Editor);
                // Both values must be non-null. Values of a type with no branch below leave the
                // two nodes empty.
                if (editHistory.OriginalValue != null && editHistory.AfterValue != null)
                {
                    XmlNode beforeValue = MakeNewNode(node, XPATH_EDIT_HISTORY_BEFORE_VALUE);
                    XmlNode afterValue = MakeNewNode(node, XPATH_EDIT_HISTORY_AFTER_VALUE);
                    if (beforeValue == null || afterValue == null)
                        return false;
                    // Conversion errors are swallowed, leaving the nodes with whatever was written
                    // so far. One example is an AfterValue whose type differs from OriginalValue,
                    // so that its cast fails.
                    try
                    {
                        // NewProcessStatus values are expected as display text and converted back
                        // to P.S. A non-string value becomes null through the as cast and is
                        // written as an empty result.
                        if (editHistory.Kind == EditJobHistory.JobKind.NewProcessStatus)
                        {
                            beforeValue.InnerText = this.GetProcessStatusHistoryValueStringToNodeString(editHistory.OriginalValue as string);
                            afterValue.InnerText = this.GetProcessStatusHistoryValueStringToNodeString(editHistory.AfterValue as string);
                        }
                        else if (editHistory.OriginalValue is string)
                        {
                            beforeValue.InnerText = (string)editHistory.OriginalValue;
                            afterValue.InnerText = (string)editHistory.AfterValue;
                        }
                        else if (editHistory.OriginalValue is DssPriorityStatus)
                        {
                            beforeValue.InnerText = DssPriorityStatusToNodeTexxt((DssPriorityStatus)editHistory.OriginalValue);
                            afterValue.InnerText = DssPriorityStatusToNodeTexxt((DssPriorityStatus)editHistory.AfterValue);
                        }
                        else if (editHistory.OriginalValue is int)
                        {
                            beforeValue.InnerText = editHistory.OriginalValue.ToString();
                            afterValue.InnerText = editHistory.AfterValue.ToString();
                        }
                        else if (editHistory.OriginalValue is DictationProcess)
                        {
                            beforeValue.InnerText = DictationProcessToNodeText((DictationProcess)editHistory.OriginalValue);
                            afterValue.InnerText = DictationProcessToNodeText((DictationProcess)editHistory.AfterValue);
                        }
                        else if (editHistory.OriginalValue is DssOptionItem)
                        {
                            beforeValue.InnerText = HistoryOptionItemToNodeString((DssOptionItem)editHistory.OriginalValue);
                            afterValue.InnerText = HistoryOptionItemToNodeString((DssOptionItem)editHistory.AfterValue);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // A Delivery is stored in tagged form, and any other value by ToString when that
                // text is non-empty. Otherwise nothing is written.
                if (editHistory.AdditionalValue != null)
                {
                    string strAddition = null;
                    if (editHistory.AdditionalValue is Delivery)
                    {
                        strAddition = HistoryDeliveryToNodeString(editHistory.AdditionalValue as Delivery);
                    }
                    else if (editHistory.AdditionalValue.ToString() != string.Empty)
                    {
                        strAddition = editHistory.AdditionalValue.ToString();
                    }
                    if (strAddition != null)
                    {
                        XmlNode newValue = MakeNewNode(node, XPATH_EDIT_HISTORY_ADDITIONAL_VALUE);
                        if (newValue == null)
                            return false;
                        newValue.InnerText = strAddition;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// リンクファイルのフルパスを取得する
        /// </summary>
        /// <returns>リンクファイルのフルパス</returns>
        private string GetLinkedItemPath()
        {
            // Joins path and name with a backslash. A missing node, or an empty part, gives null.
            if (myXmlDocument == null)
                return null;

            string folderString = "";
            string fileString = "";

            StringBuilder xpath = new StringBuilder(XPATH_ROOT);
            xpath.Append(this.ObjectKind == WorkItemKind.Dictation ? XPATH_DICTATION_ROOT : XPATH_DOCUMENT_ROOT);
            xpath.Append(XPATH_DICTATION_LINKED_ITEM);
            xpath.Append(XPATH_LINKED_ITEM_PATH);
            string xpathString = xpath.ToString();

            XmlNode folderNode = null;
            try
            {
                folderNode = myXmlDocument.SelectSingleNode(xpathString);
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetLinkedItemPath", xpathString, e);
            }
            if (folderNode == null || folderNode.InnerText == null)
            {
                // リンクなし時
                return null;
            }

            folderString = folderNode.InnerText;

            xpath = new StringBuilder(XPATH_ROOT);
            xpath.Append(this.ObjectKind == WorkItemKind.Dictation ? XPATH_DICTATION_ROOT : XPATH_DOCUMENT_ROOT);
            xpath.Append(XPATH_DICTATION_LINKED_ITEM);
            xpath.Append(XPATH_LINKED_ITEM_NAME);
            xpathString = xpath.ToString();

            XmlNode fileNode = null;
            try
            {
                fileNode = myXmlDocument.SelectSingleNode(xpathString);
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetLinkedItemPath", xpathString, e);
            }
            if (fileNode == null || fileNode.InnerText == null)
            {
                // リンクなし時
                return null;
            }

            fileString = fileNode.InnerText;

            // Both parts must be non-empty, so empty nodes written for an empty path read back as
            // no link.
            if (folderString != "" && fileString != "")
            {
                xpath = new StringBuilder(folderString);
                xpath.Append("\\");
                xpath.Append(fileString);
                return xpath.ToString();
            }

            return null;
        }

        /// <summary>
        /// リンクファイルのフルパスを設定する
        /// </summary>
        /// <param name="filePathString">ファイルのフルパス</param>
        /// <returns>結果</returns>
        private bool SetLinkedItemPath(string filePathString)
        {
            // A null path is refused. An empty path clears both parts, as the existing note
            // explains.
            if (myXmlDocument == null)
                return false;
            if (filePathString == null)
                return false;

            string folderPath = "";
            string fileName = "";

            // An empty path writes empty folder and name nodes, which the getter reads back as no
            // link. A path without a separator makes LastIndexOfAny return -1 and Substring throw.
            if (string.IsNullOrEmpty(filePathString) == false)
            {
                // For x\y\f.doc the folder is x\y and the name is f.doc.
                folderPath = filePathString.Substring(0, filePathString.LastIndexOfAny(new char[] { '\\', Path.DirectorySeparatorChar }));
                fileName = filePathString.Substring(filePathString.LastIndexOfAny(new char[] { '\\', Path.DirectorySeparatorChar }) + 1);

                // A trailing separator gives an empty name, and a leading one gives an empty
                // folder. Either rejects the path before any node is written.
                if (string.IsNullOrEmpty(folderPath) || string.IsNullOrEmpty(fileName))
                {
                    return false;
                }
            }

            XmlNode linkedItemSummary = GetSimpleNode(XPATH_DICTATION_LINKED_ITEM);
            if (linkedItemSummary == null)
            {
                XmlNode root = null;
                try
                {
                    root = myXmlDocument.SelectSingleNode(objectKind == WorkItemKind.Dictation ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetLinkedItemPath", string.Empty, e);
                }
                linkedItemSummary = MakeNewNode(root, XPATH_DICTATION_LINKED_ITEM);
                if (linkedItemSummary == null)
                    return false;
            }

            XmlNode folderPathNode = null;
            try
            {
                folderPathNode = linkedItemSummary.SelectSingleNode(XPATH_LINKED_ITEM_PATH.Substring(1));
            }
            catch (Exception) { }
            if (folderPathNode == null)
            {
                // 新しく作る
                folderPathNode = MakeNewNode(linkedItemSummary, XPATH_LINKED_ITEM_PATH);
                if (folderPathNode == null)
                    return false;
            }
            // The folder is written before the name, and the name node is created if missing.
            folderPathNode.InnerText = folderPath;

            XmlNode fileNameNode = null;
            try
            {
                fileNameNode = linkedItemSummary.SelectSingleNode(XPATH_LINKED_ITEM_NAME.Substring(1));
            }
            catch (Exception) { }
            if (fileNameNode == null)
            {
                // 新しく作る
                fileNameNode = MakeNewNode(linkedItemSummary, XPATH_LINKED_ITEM_NAME);
                if (folderPathNode == null)
                    return false;
            }
            fileNameNode.InnerText = fileName;

            return true;
        }

        /// <summary>
        /// ディクテーションAuthor情報を取得する
        /// </summary>
        /// <returns>ディクテーションAuthor情報</returns>
        private UserInfo GetAuthorUserInfo()
        {
            // Null when the author element is missing, or when either name under it is empty.
            if (myXmlDocument == null)
                return null;

            XmlNode authorSummary = GetSimpleNode(XPATH_DICTATION_AUTHOR);
            if (authorSummary == null)
            {
                return null;
            }

            return GetUserInfo(authorSummary);
        }

        /// <summary>
        /// ディクテーションAuthor情報を設定する
        /// </summary>
        /// <param name="userInfo">ディクテーションAuthor情報</param>
        /// <returns>結果</returns>
        private bool SetAuthorUserInfo(UserInfo userInfo)
        {
            // Creates the author element when missing and then delegates to SetUserInfo, where
            // null empties the element.
            if (myXmlDocument == null)
                return false;

            XmlNode authorSummary = GetSimpleNode(XPATH_DICTATION_AUTHOR);
            if (authorSummary == null)
            {
                XmlNode root = null;
                try
                {
                    root = myXmlDocument.SelectSingleNode(objectKind == WorkItemKind.Dictation ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetAuthorUserInfo", string.Empty, e);
                }
                authorSummary = MakeNewNode(root, XPATH_DICTATION_AUTHOR);
                if (authorSummary == null)
                    return false;
            }

            return SetUserInfo(authorSummary, userInfo);
        }

        /// <summary>
        /// Typist情報を取得する
        /// </summary>
        /// <returns>Typist情報</returns>
        private UserInfo GetTranscriptionistUserInfo()
        {
            // Same rules as GetAuthorUserInfo, applied to the transcriptionist element.
            if (myXmlDocument == null)
                return null;

            XmlNode transcriptionistSummary = GetSimpleNode(XPATH_DICTATION_TRANSCRIPTIONIST);
            if (transcriptionistSummary == null)
            {
                return null;
            }

            return this.GetUserInfo(transcriptionistSummary);
        }

        /// <summary>
        /// Typist情報を設定する
        /// </summary>
        /// <param name="userInfo">Typist情報</param>
        /// <returns>結果</returns>
        private bool SetTranscriptionistUserInfo(UserInfo userInfo)
        {
            // Creates the transcriptionist element when missing. A null user empties it.
            if (myXmlDocument == null)
                return false;

            XmlNode transcriptionistSummary = GetSimpleNode(XPATH_DICTATION_TRANSCRIPTIONIST);
            if (transcriptionistSummary == null)
            {
                XmlNode root = null;
                try
                {
                    root = myXmlDocument.SelectSingleNode(objectKind == WorkItemKind.Dictation ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetTranscriptionistUserInfo", string.Empty, e);
                }
                transcriptionistSummary = this.MakeNewNode(root, XPATH_DICTATION_TRANSCRIPTIONIST);
                if (transcriptionistSummary == null)
                    return false;
            }

            return SetUserInfo(transcriptionistSummary, userInfo);
        }

        /// <summary>
        /// TypeMode、ライセンスIDを取得する
        /// </summary>
        /// <returns>TypeMode、ライセンスID</returns>
        private DssLicenseID GetDssLicenseID()
        {
            // Starts from DS1, so both a missing document and a missing node give DS1.
            DssLicenseID licId = DssLicenseID.DS1;

            if (myXmlDocument == null)
                return licId;

            // The path is built from the root by hand, because the node sits two levels down,
            // under common_header.
            StringBuilder xpath = new StringBuilder(XPATH_ROOT);
            xpath.Append(this.ObjectKind == WorkItemKind.Dictation ? XPATH_DICTATION_ROOT : XPATH_DOCUMENT_ROOT);
            xpath.Append(XPATH_DICTATION_HEADER_INFO);
            xpath.Append(XPATH_HEADER_INFO_LICENSE_ID);
            string xpathString = xpath.ToString();

            XmlNode targetNode = null;
            try
            {
                targetNode = myXmlDocument.SelectSingleNode(xpathString);
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetDssLicenseID", xpathString, e);
            }
            if (targetNode == null || targetNode.InnerText == null)
            {
                // ノードが無い場合はDS1として扱う
                return DssLicenseID.DS1;
            }

            return NodeTextToLicenseID(targetNode.InnerText);
        }

        /// <summary>
        /// TypeMode、ライセンスIDを設定する
        /// </summary>
        /// <param name="licenseID">TypeMode、ライセンスID</param>
        /// <returns>結果</returns>
        private bool SetDssLicenseID(DssLicenseID licenseID)
        {
            // Creates common_header and licensee_id when missing. DS1 is written as empty text.
            if (myXmlDocument == null)
                return false;

            XmlNode headerSummary = GetSimpleNode(XPATH_DICTATION_HEADER_INFO);
            if (headerSummary == null)
            {
                XmlNode root = null;
                try
                {
                    root = myXmlDocument.SelectSingleNode((objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetDssLicenseID", string.Empty, e);
                }
                headerSummary = MakeNewNode(root, XPATH_DICTATION_HEADER_INFO);
                if (headerSummary == null)
                    return false;
            }

            XmlNode targetNode = null;
            try
            {
                targetNode = headerSummary.SelectSingleNode(XPATH_HEADER_INFO_LICENSE_ID.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetDssLicenseID", XPATH_HEADER_INFO_LICENSE_ID, e);
            }
            if (targetNode == null)
            {
                targetNode = MakeNewNode(headerSummary, XPATH_HEADER_INFO_LICENSE_ID);
                if (targetNode == null)
                    return false;
            }

            targetNode.InnerText = LicenseIDToNodeText(licenseID);

            return true;
        }

        /// <summary>
        /// ディクテーション認証を取得する
        /// </summary>
        /// <returns>ディクテーション認証</returns>
        private string GetAuthorID()
        {
            // Reads common_header/author_id. The text is returned as stored, and empty text stays
            // an empty string.
            if (myXmlDocument == null)
                return null;

            StringBuilder xpath = new StringBuilder(XPATH_ROOT);
            xpath.Append(this.ObjectKind == WorkItemKind.Dictation ? XPATH_DICTATION_ROOT : XPATH_DOCUMENT_ROOT);
            xpath.Append(XPATH_DICTATION_HEADER_INFO);
            xpath.Append(XPATH_HEADER_INFO_AUTHOR_ID);
            string xpathString = xpath.ToString();

            XmlNode targetNode = null;
            try
            {
                targetNode = myXmlDocument.SelectSingleNode(xpathString);
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetAuthorID", xpathString, e);
            }
            if (targetNode == null || targetNode.InnerText == null)
            {
                // ノードが無い場合はnullを返す
                return null;
            }

            return targetNode.InnerText;
        }

        /// <summary>
        /// ディクテーション認証を設定する
        /// </summary>
        /// <param name="authorID">ディクテーション認証</param>
        /// <returns>結果</returns>
        private bool SetAuthorID(string authorID)
        {
            // There is no document check here. With no document, GetSimpleNode returns null and
            // the root lookup throws inside its try, which is logged. MakeNewNode then receives a
            // null parent, and the method returns false.
            XmlNode headerSummary = GetSimpleNode(XPATH_DICTATION_HEADER_INFO);
            if (headerSummary == null)
            {
                XmlNode root = null;
                try
                {
                    root = myXmlDocument.SelectSingleNode((objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetAuthorID", string.Empty, e);
                }
                headerSummary = MakeNewNode(root, XPATH_DICTATION_HEADER_INFO);
                if (headerSummary == null)
                    return false;
            }

            XmlNode targetNode = null;
            try
            {
                targetNode = headerSummary.SelectSingleNode(XPATH_HEADER_INFO_AUTHOR_ID.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetAuthorID", XPATH_HEADER_INFO_AUTHOR_ID, e);
            }
            if (targetNode == null)
            {
                targetNode = MakeNewNode(headerSummary, XPATH_HEADER_INFO_AUTHOR_ID);
                if (targetNode == null)
                    return false;
            }

            // A null ID leaves the node without text, which reads back as an empty string.
            targetNode.InnerText = authorID;

            return true;
        }

        /// <summary>
        /// ロック状態を取得する
        /// </summary>
        /// <returns>ロック状態</returns>
        private bool GetLockStatus()
        {
            // Returns false for no document, a missing node, or any text other than 00.
            if (myXmlDocument == null)
                return false;

            StringBuilder xpath = new StringBuilder(XPATH_ROOT);
            xpath.Append(this.ObjectKind == WorkItemKind.Dictation ? XPATH_DICTATION_ROOT : XPATH_DOCUMENT_ROOT);
            xpath.Append(XPATH_DICTATION_HEADER_INFO);
            xpath.Append(XPATH_HEADER_INFO_ATTRIBUTE_FLAG);
            string xpathString = xpath.ToString();

            XmlNode targetNode = null;
            try
            {
                targetNode = myXmlDocument.SelectSingleNode(xpathString);
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetLockStatus", xpathString, e);
            }
            if (targetNode == null || targetNode.InnerText == null)
            {
                // ノードが無い場合はfalseを返す
                return false;
            }

            return NodeTextToLockStatus(targetNode.InnerText);
        }

        /// <summary>
        /// ロック状態を設定する
        /// </summary>
        /// <param name="lockStatus">ロック状態</param>
        /// <returns>結果</returns>
        private bool SetLockStatus(bool lockStatus)
        {
            // Same no-document path as SetAuthorID: the error is logged and false is returned.
            XmlNode headerSummary = GetSimpleNode(XPATH_DICTATION_HEADER_INFO);
            if (headerSummary == null)
            {
                XmlNode root = null;
                try
                {
                    root = myXmlDocument.SelectSingleNode((objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetLockStatus", string.Empty, e);
                }
                headerSummary = MakeNewNode(root, XPATH_DICTATION_HEADER_INFO);
                if (headerSummary == null)
                    return false;
            }

            XmlNode targetNode = null;
            try
            {
                targetNode = headerSummary.SelectSingleNode(XPATH_HEADER_INFO_ATTRIBUTE_FLAG.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetLockStatus", XPATH_HEADER_INFO_ATTRIBUTE_FLAG, e);
            }
            if (targetNode == null)
            {
                targetNode = MakeNewNode(headerSummary, XPATH_HEADER_INFO_ATTRIBUTE_FLAG);
                if (targetNode == null)
                    return false;
            }

            // true is written as 00 and false as FF.
            targetNode.InnerText = LockStatusToNodeText(lockStatus);

            return true;
        }

        /// <summary>
        /// TypistIDを取得する
        /// </summary>
        /// <returns>TypistID</returns>
        private string GetTypistID()
        {
            // Reads common_header/typist_id, and gives null only when the node or the document is
            // missing.
            if (myXmlDocument == null)
                return null;

            StringBuilder xpath = new StringBuilder(XPATH_ROOT);
            xpath.Append(this.ObjectKind == WorkItemKind.Dictation ? XPATH_DICTATION_ROOT : XPATH_DOCUMENT_ROOT);
            xpath.Append(XPATH_DICTATION_HEADER_INFO);
            xpath.Append(XPATH_HEADER_INFO_TYPIST_ID);
            string xpathString = xpath.ToString();

            XmlNode targetNode = null;
            try
            {
                targetNode = myXmlDocument.SelectSingleNode(xpathString);
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetTypistID", xpathString, e);
            }
            if (targetNode == null || targetNode.InnerText == null)
            {
                // ノードが無い場合はnullを返す
                return null;
            }

            return targetNode.InnerText;
        }

        /// <summary>
        /// TypistIDを設定する
        /// </summary>
        /// <param name="typistID">TypistID</param>
        /// <returns>結果</returns>
        private bool SetTypistID(string typistID)
        {
            // Creates common_header and typist_id when missing. Without a document it logs and
            // returns false, as SetAuthorID does.
            XmlNode headerSummary = GetSimpleNode(XPATH_DICTATION_HEADER_INFO);
            if (headerSummary == null)
            {
                XmlNode root = null;
                try
                {
                    root = myXmlDocument.SelectSingleNode((objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetTypistID", string.Empty, e);
                }
                headerSummary = MakeNewNode(root, XPATH_DICTATION_HEADER_INFO);
                if (headerSummary == null)
                    return false;
            }

            XmlNode targetNode = null;
            try
            {
                targetNode = headerSummary.SelectSingleNode(XPATH_HEADER_INFO_TYPIST_ID.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetTypistID", XPATH_HEADER_INFO_TYPIST_ID, e);
            }
            if (targetNode == null)
            {
                targetNode = MakeNewNode(headerSummary, XPATH_HEADER_INFO_TYPIST_ID);
                if (targetNode == null)
                    return false;
            }

            targetNode.InnerText = typistID;

            return true;
        }

        /// <summary>
        /// 音質詳細情報を取得する
        /// </summary>
        /// <returns>音質詳細情報</returns>
        private DssQualityDetail GetDssQualityDetail()
        {
            // These defaults are returned unchanged whenever the document or quality_detail is
            // missing. Each child that cannot be read also keeps its default.
            DssQualityDetail qualityDetail = new DssQualityDetail();

            qualityDetail.Quality = DssQuality.SP;
            qualityDetail.BitsPerSample = 0;
            qualityDetail.BitsPerSec = 0;
            qualityDetail.Channels = 0;
            qualityDetail.SamplesPerSec = 0;

            if (myXmlDocument == null)
                return qualityDetail;

            StringBuilder xpath = new StringBuilder(XPATH_ROOT);
            xpath.Append(this.ObjectKind == WorkItemKind.Dictation ? XPATH_DICTATION_ROOT : XPATH_DOCUMENT_ROOT);
            xpath.Append(XPATH_DICTAION_OPTIONALHEADER_INFO);
            xpath.Append(XPATH_OPTIONALHEADER_INFO_QUALITYDETAIL_SUMMARY);
            string xpathString = xpath.ToString();

            XmlNode valueSummary = null;
            try
            {
                valueSummary = myXmlDocument.SelectSingleNode(xpathString);
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetDssQualityDetail", xpathString, e);
            }
            if (valueSummary == null || valueSummary.InnerText == null)
            {
                // ノードが無い場合は初期値を返す
                return qualityDetail;
            }

            XmlNode qualityNode = null;
            try
            {
                qualityNode = valueSummary.SelectSingleNode(XPATH_OPTIONALHEADER_INFO_QUALITY.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetDssQualityDetail", XPATH_OPTIONALHEADER_INFO_QUALITY, e);
            }
            if (qualityNode != null)
            {
                // An empty quality node parses to SP.
                qualityDetail.Quality = NodeTextToDssQuality(qualityNode.InnerText);
            }

            XmlNode channelNode = null;
            try
            {
                channelNode = valueSummary.SelectSingleNode(XPATH_OPTIONALHEADER_QUALITYDETAIL_CHANNEL.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetDssQualityDetail", XPATH_OPTIONALHEADER_QUALITYDETAIL_CHANNEL, e);
            }
            
            if (channelNode != null && channelNode.InnerText != null)
            {
                try
                {
                    // A channel count that is not an integer is logged and stays 0.
                    qualityDetail.Channels = int.Parse(channelNode.InnerText);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "GetDssQualityDetail", channelNode.InnerText, e);
                }
            }

            XmlNode samplingRateNode = null;
            try
            {
                samplingRateNode = valueSummary.SelectSingleNode(XPATH_OPTIONALHEADER_QUALITYDETAIL_SAMPLING_RATE.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetDssQualityDetail", XPATH_OPTIONALHEADER_QUALITYDETAIL_SAMPLING_RATE, e);
            }

            if (samplingRateNode != null && samplingRateNode.InnerText != null)
            {
                try
                {
                    // 8kHz becomes 8000 samples per second. Text without the unit gives 0.
                    qualityDetail.SamplesPerSec = GetSamplingRateFromNodeString(samplingRateNode.InnerText);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "GetDssQualityDetail", samplingRateNode.InnerText, e);
                }
            }

            XmlNode bitRateNode = null;
            try
            {
                bitRateNode = valueSummary.SelectSingleNode(XPATH_OPTIONALHEADER_QUALITYDETAIL_BIT_RATE.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetDssQualityDetail", XPATH_OPTIONALHEADER_QUALITYDETAIL_BIT_RATE, e);
            }

            if (bitRateNode != null && bitRateNode.InnerText != null)
            {
                try
                {
                    // 16kbps becomes 16000 bits per second.
                    qualityDetail.BitsPerSec = GetBitRateFromNodeString(bitRateNode.InnerText);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "GetDssQualityDetail", bitRateNode.InnerText, e);
                }
            }

            XmlNode quantizationNode = null;
            try
            {
                quantizationNode = valueSummary.SelectSingleNode(XPATH_OPTIONALHEADER_QUALITYDETAIL_QUANTIZATION_BIT_RATE.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetDssQualityDetail", XPATH_OPTIONALHEADER_QUALITYDETAIL_QUANTIZATION_BIT_RATE, e);
            }

            if (quantizationNode != null && quantizationNode.InnerText != null)
            {
                try
                {
                    // 16bit becomes 16 bits per sample.
                    qualityDetail.BitsPerSample = GetQuantizationBitRateFromNodeString(quantizationNode.InnerText);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "GetDssQualityDetail", quantizationNode.InnerText, e);
                }
            }

            return qualityDetail;
        }

        /// <summary>
        /// 音質詳細情報を設定する
        /// </summary>
        /// <param name="qualityDetail">音質詳細情報</param>
        /// <returns>結果</returns>
        private bool SetDssQualityDetail(DssQualityDetail qualityDetail)
        {
            // Creates optional_header and quality_detail when missing, then creates or overwrites
            // each of the five children. There is no document check, so a missing document is
            // logged and gives false.
            XmlNode valueSummary = GetSimpleNode(XPATH_DICTAION_OPTIONALHEADER_INFO);
            if (valueSummary == null)
            {
                XmlNode root = null;
                try
                {
                    root = myXmlDocument.SelectSingleNode((objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetDssQualityDetail", string.Empty, e);
                }
                valueSummary = MakeNewNode(root, XPATH_DICTAION_OPTIONALHEADER_INFO);
                if (valueSummary == null)
                    return false;
            }

            XmlNode valueSummary1 = null;
            try
            {
                valueSummary1 = valueSummary.SelectSingleNode(XPATH_OPTIONALHEADER_INFO_QUALITYDETAIL_SUMMARY.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetDssQualityDetail", XPATH_OPTIONALHEADER_INFO_QUALITYDETAIL_SUMMARY, e);
            }
            if (valueSummary1 == null)
            {
                valueSummary1 = MakeNewNode(valueSummary, XPATH_OPTIONALHEADER_INFO_QUALITYDETAIL_SUMMARY);
                if (valueSummary1 == null)
                    return false;
            }
            
            XmlNode qualityNode = null;
            try
            {
                qualityNode = valueSummary1.SelectSingleNode(XPATH_OPTIONALHEADER_INFO_QUALITY.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetDssQualityDetail", XPATH_OPTIONALHEADER_INFO_QUALITY, e);
            }
            
            if (qualityNode == null)
            {
                qualityNode = MakeNewNode(valueSummary1, XPATH_OPTIONALHEADER_INFO_QUALITY);
                if (qualityNode == null)
                    return false;
            }
            // The quality is stored as its unsigned number, through the DssQuality overload.
            qualityNode.InnerText = DssFileFormatToNodeText(qualityDetail.Quality);

            XmlNode channelNode = null;
            try
            {
                channelNode = valueSummary1.SelectSingleNode(XPATH_OPTIONALHEADER_QUALITYDETAIL_CHANNEL.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetDssQualityDetail", XPATH_OPTIONALHEADER_QUALITYDETAIL_CHANNEL, e);
            }
            if (channelNode == null)
            {
                channelNode = MakeNewNode(valueSummary1, XPATH_OPTIONALHEADER_QUALITYDETAIL_CHANNEL);
                if (channelNode == null)
                    return false;
            }
            channelNode.InnerText = qualityDetail.Channels.ToString();

            XmlNode samplingRateNode = null;
            try
            {
                samplingRateNode = valueSummary1.SelectSingleNode(XPATH_OPTIONALHEADER_QUALITYDETAIL_SAMPLING_RATE.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetDssQualityDetail", XPATH_OPTIONALHEADER_QUALITYDETAIL_SAMPLING_RATE, e);
            }
            if (samplingRateNode == null)
            {
                samplingRateNode = MakeNewNode(valueSummary1, XPATH_OPTIONALHEADER_QUALITYDETAIL_SAMPLING_RATE);
                if (samplingRateNode == null)
                    return false;
            }
            // The rates are stored with their unit suffixes. A helper returns null only if
            // formatting throws, which would leave the node empty.
            samplingRateNode.InnerText = GetSamplingRateString(qualityDetail.SamplesPerSec);

            XmlNode bitRateNode = null;
            try
            {
                bitRateNode = valueSummary1.SelectSingleNode(XPATH_OPTIONALHEADER_QUALITYDETAIL_BIT_RATE.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetDssQualityDetail", XPATH_OPTIONALHEADER_QUALITYDETAIL_BIT_RATE, e);
            }
            if (bitRateNode == null)
            {
                bitRateNode = MakeNewNode(valueSummary1, XPATH_OPTIONALHEADER_QUALITYDETAIL_BIT_RATE);
                if (bitRateNode == null)
                    return false;
            }
            bitRateNode.InnerText = GetBitRateString(qualityDetail.BitsPerSec);

            XmlNode quantizationNode = null;
            try
            {
                quantizationNode = valueSummary1.SelectSingleNode(XPATH_OPTIONALHEADER_QUALITYDETAIL_QUANTIZATION_BIT_RATE.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetDssQualityDetail", XPATH_OPTIONALHEADER_QUALITYDETAIL_QUANTIZATION_BIT_RATE, e);
            }
            if (quantizationNode == null)
            {
                quantizationNode = MakeNewNode(valueSummary1, XPATH_OPTIONALHEADER_QUALITYDETAIL_QUANTIZATION_BIT_RATE);
                if (quantizationNode == null)
                    return false;
            }
            quantizationNode.InnerText = GetQuantizationBitRateString(qualityDetail.BitsPerSample);

            return true;
        }

        /// <summary>
        /// コメントを取得する
        /// </summary>
        /// <returns>コメント</returns>
        private string GetNotes()
        {
            // Null when no document is loaded or the comment node is missing. Empty text stays an
            // empty string.
            if (myXmlDocument == null)
                return null;

            StringBuilder xpath = new StringBuilder(XPATH_ROOT);
            xpath.Append(this.ObjectKind == WorkItemKind.Dictation ? XPATH_DICTATION_ROOT : XPATH_DOCUMENT_ROOT);
            xpath.Append(XPATH_DICTAION_OPTIONALHEADER_INFO);
            xpath.Append(XPATH_OPTIONALHEADER_INFO_COMMENT);
            string xpathString = xpath.ToString();

            XmlNode targetNode = null;
            try
            {
                targetNode = myXmlDocument.SelectSingleNode(xpathString);
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetNotes", xpathString, e);
            }
            if (targetNode == null || targetNode.InnerText == null)
            {
                // ノードが無い場合はnullを返す
                return null;
            }

            return targetNode.InnerText;
        }

        /// <summary>
        /// コメントを設定する
        /// </summary>
        /// <param name="notes">コメント</param>
        /// <returns>結果</returns>
        private bool SetNotes(string notes)
        {
            // The notes go to optional_header/comment, beside quality_detail and
            // playback_position. An existing optional_header is reused.
            XmlNode valueSummary = GetSimpleNode(XPATH_DICTAION_OPTIONALHEADER_INFO);
            if (valueSummary == null)
            {
                XmlNode root = null;
                try
                {
                    root = myXmlDocument.SelectSingleNode((objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetNotes", notes, e);
                }
                valueSummary = MakeNewNode(root, XPATH_DICTAION_OPTIONALHEADER_INFO);
                if (valueSummary == null)
                    return false;
            }

            XmlNode targetNode = null;
            try
            {
                targetNode = valueSummary.SelectSingleNode(XPATH_OPTIONALHEADER_INFO_COMMENT.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetNotes", XPATH_OPTIONALHEADER_INFO_COMMENT, e);
            }
            if (targetNode == null)
            {
                targetNode = MakeNewNode(valueSummary, XPATH_OPTIONALHEADER_INFO_COMMENT);
                if (targetNode == null)
                    return false;
            }
            targetNode.InnerText = notes;

            return true;
        }


        /// <summary>
        /// 再生最終位置情報を取得する
        /// </summary>
        /// <returns>再生最終位置情報</returns>
        private int GetPlaybackPosition()
        {
            // Gives 0 for no document, a missing node, or text that int.Parse rejects.
            if (myXmlDocument == null)
                return 0;

            StringBuilder xpath = new StringBuilder(XPATH_ROOT);
            xpath.Append(this.ObjectKind == WorkItemKind.Dictation ? XPATH_DICTATION_ROOT : XPATH_DOCUMENT_ROOT);
            xpath.Append(XPATH_DICTAION_OPTIONALHEADER_INFO);
            xpath.Append(XPATH_OPTIONALHEADER_INFO_POSITION);
            string xpathString = xpath.ToString();

            XmlNode targetNode = null;
            try
            {
                targetNode = myXmlDocument.SelectSingleNode(xpathString);
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetPlaybackPosition", xpathString, e);
            }
            if (targetNode == null || targetNode.InnerText == null)
            {
                // ノードが無い場合は0を返す
                return 0;
            }

            int position = 0;

            try
            {
                position = int.Parse(targetNode.InnerText);
            }
            catch (Exception e)
            {
                Logging.Error(className, "GetPlaybackPosition", targetNode.InnerText, e);
            }

            return position;
        }

        /// <summary>
        /// 再生最終位置情報を設定する
        /// </summary>
        /// <param name="playbackPosition">再生最終位置情報</param>
        /// <returns>結果</returns>
        private bool SetPlaybackPosition(int playbackPosition)
        {
            // The position is written as integer text. Without a document, the root lookup fails,
            // is logged, and false is returned.
            XmlNode valueSummary = GetSimpleNode(XPATH_DICTAION_OPTIONALHEADER_INFO);
            if (valueSummary == null)
            {
                XmlNode root = null;
                try
                {
                    root = myXmlDocument.SelectSingleNode((objectKind == WorkItemKind.Dictation) ? XPATH_DICTATION_ROOT_FULLPATH : XPATH_DOCUMENT_ROOT_FULLPATH);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "SetPlaybackPosition", string.Empty, e);
                }
                valueSummary = MakeNewNode(root, XPATH_DICTAION_OPTIONALHEADER_INFO);
                if (valueSummary == null)
                    return false;
            }

            XmlNode targetNode = null;
            try
            {
                targetNode = valueSummary.SelectSingleNode(XPATH_OPTIONALHEADER_INFO_POSITION.Substring(1));
            }
            catch (Exception e)
            {
                Logging.Error(className, "SetPlaybackPosition", XPATH_OPTIONALHEADER_INFO_POSITION, e);
            }
            if (targetNode == null)
            {
                targetNode = MakeNewNode(valueSummary, XPATH_OPTIONALHEADER_INFO_POSITION);
                if (targetNode == null)
                    return false;
            }
            targetNode.InnerText = playbackPosition.ToString();

            return true;
        }

        #endregion
    }
}
