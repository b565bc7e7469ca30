/*
 * Holds the serializable metadata of one work item: file location and format, delivery state,
 * dates, status, quality, users and annotations. The copy constructor goes through the public
 * setters, so setter side effects take effect while copying. These include mutual clearing of the
 * delivery fields and the network-path conversion of VRWorkDoc. The XML is kept as a string and
 * parsed anew on each read. GetHashKey builds the path key used by derived references.
 * CompairItemsToManagedItem reports whether a managed copy differs from a freshly read item in any
 * compared field. IsLocked reads and writes a different field depending on the kind fixed at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

using DSS.DictationXMLLib;
using DSS.DssFormat;
using DSS.FileOperationLib;
using DSS.FileOperationLib.Log;

namespace DSS.DictationLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;
	/// <summary>
	/// Marked serializable, so every instance field, including the XML string and the nested
	/// structs, is part of the serialized form.
	/// </summary>
	[Serializable]
	public class WorkItemProperties : IWorkItem
	{
		#region Constructor & Destructor

		public WorkItemProperties()
		{
		}

		/// <summary>
		/// The kind is readonly, so it can only be chosen here; it later decides where IsLocked is
		/// stored.
		/// </summary>
		internal WorkItemProperties(WorkItemKind objectKind)
		{
			this.objectKind = objectKind;
		}

		/// <summary>
		/// Chaining to the kind constructor first sets objectKind, which the IsLocked setter below
		/// needs. Reference-type values such as lists, queues and Delivery objects are shared with
		/// the source, not duplicated.
		/// </summary>
		internal WorkItemProperties(WorkItemProperties srcItem) : this(srcItem.ObjectKind)
		{
			try
			{
				// Parses the source XML into a new document and stores its InnerXml again; an
				// empty source yields null, which the setter ignores, so xml stays null.
				this.XmlDoc = srcItem.XmlDoc;
				this.LastWriteTimeOfFile = srcItem.LastWriteTimeOfFile;
				this.LastWriteTimeOfManagedFile = srcItem.LastWriteTimeOfManagedFile;

				this.FileName = srcItem.FileName;
				this.FolderPath = srcItem.FolderPath;
				this.FileFormat = srcItem.FileFormat;

				this.GUID = srcItem.GUID;

				this.PriorityLevel = srcItem.PriorityLevel;
				this.PriorityStatus = srcItem.PriorityStatus;
				this.VoiceRecognition = srcItem.VoiceRecognition;
				this.RecognitionDone = srcItem.RecognitionDone;

				// Each non-null delivery value clears the other two, and null values assign
				// without clearing. With at most one non-null value on the source, that value
				// survives; if several are set, the last non-null one in this order wins.
				this.SendReservationInfo = srcItem.SendReservationInfo;
				this.LastSentInfo = srcItem.LastSentInfo;
				this.ReceiveInfo = srcItem.ReceiveInfo;
				this.ReplyEncryption = srcItem.ReplyEncryption;
				this.IsEncrypted = srcItem.IsEncrypted;

				this.InstructionCommentName = srcItem.InstructionCommentName;
				this.WorkTypeID = srcItem.WorkTypeID;

				this.CreatedDate = srcItem.CreatedDate;
				this.CompletedDate = srcItem.CompletedDate;
				this.DownloadDate = srcItem.DownloadDate;
				this.DeletedDate = srcItem.DeletedDate;
				this.BackupDate = srcItem.BackupDate;

				this.DictationProcess = srcItem.DictationProcess;
				this.DictationStatus = srcItem.DictationStatus;

				this.RecordingTime = srcItem.RecordingTime;
				this.FileSize = srcItem.FileSize;

				this.OptionItemData = srcItem.OptionItemData;
				this.IndexMark = srcItem.IndexMark;
				this.TranscriptionStartedDate = srcItem.TranscriptionStartedDate;
				this.TranscriptionCompletedDate = srcItem.TranscriptionCompletedDate;
				this.ForwardDate = srcItem.ForwardDate;
				this.LastMovedDate = srcItem.LastMovedDate;

				this.JobNumber = srcItem.JobNumber;
				this.VerbalComment = srcItem.VerbalComment;
				this.Location = srcItem.Location;
				this.LinkFilePath = srcItem.LinkFilePath;
				// Goes through GetUNCPath again, so the stored value is the converted form of the
				// source's already converted path.
				this.VRWorkDoc = srcItem.VRWorkDoc;
				this.Author = srcItem.Author;
				this.Transcriptionist = srcItem.Transcriptionist;
				this.EditHistory = srcItem.EditHistory;
				this.LicenseID = srcItem.LicenseID;
				this.AuthorID = srcItem.AuthorID;
				this.ObjectWord = srcItem.ObjectWord;
				this.OriginalLocation = srcItem.OriginalLocation;
				this.IsLocked = srcItem.IsLocked;
				this.TypistID = srcItem.TypistID;
				this.QualityDetail = srcItem.QualityDetail;
				this.Notes = srcItem.Notes;
				this.PlaybackPosition = srcItem.PlaybackPosition;
				this.EncryptedLocation = srcItem.EncryptedLocation;
				this.Overdue = srcItem.Overdue;
				this.RebuildManagefile = srcItem.RebuildManagefile;


			}
			catch (Exception ex)
			{
				// An exception part way through leaves the remaining properties at their field
				// defaults; the log uses fileName, which is null if the failure came before it was
				// copied.
				Logging.Error("WorkItemProperties", "Constructor", this.fileName, ex);
			}
		}
		#endregion

		#region Structure
		/// <summary>
		/// Sequential layout keeps the high and low parts in declared order when the struct is
		/// marshaled.
		/// </summary>
		[Serializable, StructLayout(LayoutKind.Sequential)]
		public struct DSS_FILETIME
		{
			public int dwHighDateTime;
			public int dwLowDateTime;
		};
		#endregion

		#region Variables
		/// <summary>
		/// Defaults to Dictation when the parameterless constructor is used.
		/// </summary>
		protected readonly WorkItemKind objectKind = WorkItemKind.Dictation;

		/// <summary>
		/// The serialized XML text backing XmlDoc; compared verbatim in CompairItemsToManagedItem.
		/// </summary>
		protected string xml = null;
		protected DSS_FILETIME lastWriteTimeOfFile;
		protected DSS_FILETIME lastWriteTimeOfManagedFile;
		
		protected string fileName = null;
		protected string folderPath = null;
		protected DssFileFormat fileFormat;

		protected Guid myGUID;

		protected int priorityLevel;
		protected DssPriorityStatus priorityStatus;
		protected bool voiceRecognition = false;
		protected Delivery sendReservationInfo = null;
		protected Delivery lastSentInfo = null;
		protected Delivery receiveInfo = null;
		/// <summary>
		/// Every instance starts with its own ReplyEncryption object rather than null.
		/// </summary>
		protected ReplyEncryption routingAttribute = new ReplyEncryption();
		protected DssEncryptStatus encryptedStatus = DssEncryptStatus.NotEncrypted;

		protected string instructionCommentName = null;
		protected string workTypeID = null;
		
		protected DateTime createdDate = new DateTime();
		protected DateTime completedDate = new DateTime();
		protected DateTime downloadDate = new DateTime();
		protected DateTime deletedDate = new DateTime();
		protected DateTime backupDate = new DateTime();

		protected DictationProcess dictationProcess = DictationProcess.AfterImported;
		protected DictationStatus dictationStatus = DictationStatus.New;

		protected int recordingTime = 0;
		protected long fileSize = 0;
		protected Queue<DssOptionItem> optioinItem = null;
		protected List<int> indexMark = null;
		protected DateTime transcriptionStartedDate = new DateTime();
		protected DateTime transcriptionCompletedDate = new DateTime();
		protected string linkFilePath = null;
		protected string vrWorkDoc = null;

		protected UserInfo author = null;
		protected UserInfo transcriptionist = null;
		protected Queue<EditJobHistory> editHistory = null;
		protected DssLicenseID licenseID;
		protected string authorID = null;
		protected DssObjectWord objectWord;
		protected string originalLocation;
		protected DssAttributeFlag attributeFlag = DssAttributeFlag.Unlocked;
		protected bool readOnly = false;
		protected string typistID = null;
		protected DssQualityDetail qualityDetail;
		protected string notes = null;
		protected int playbackPosition = 0;
		protected UserInfo offlineTranscriptionist = null;
		protected DateTime forwardDate = new DateTime();
		protected DateTime lastMovedDate = new DateTime();
		protected int jobNumber = 0;
		/// <summary>
		/// Public, unlike the other fields, so it can be replaced without going through
		/// VerbalComment.
		/// </summary>
		public List<DssVerbalComment> verbalComment = null;
		protected LocationStatus locationStatus;
		protected string encryptedLocation = string.Empty;
		protected bool overdue = false;
		protected int rebuildManagefile = 0;
		protected bool recognitionDone = false;
		#endregion

		#region Properties

		/// <summary>
		/// Each get parses a new document, so edits to the returned object are lost unless it is
		/// assigned back. LoadXml throws on malformed text. Assigning null keeps the previous XML
		/// rather than clearing it.
		/// </summary>
		public XmlDocument XmlDoc
		{
			get
			{
				XmlDocument doc = null;

				if (!string.IsNullOrEmpty(xml))
				{
					doc = new XmlDocument();
					doc.LoadXml(xml);
				}

				return doc;
			}

			set
			{
				if (value != null)
				{

					xml = value.InnerXml;
				}
			}
		}			

		public WorkItemKind ObjectKind
		{
			get { return this.objectKind; }
		}

		public DSS_FILETIME LastWriteTimeOfFile
		{
			get { return this.lastWriteTimeOfFile; }

			set { this.lastWriteTimeOfFile = value; }
		}

		public DSS_FILETIME LastWriteTimeOfManagedFile
		{
			get { return this.lastWriteTimeOfManagedFile; }

			set { this.lastWriteTimeOfManagedFile = value; }
		}

		public string FileName
		{
			get { return this.fileName; }

			set { this.fileName = value; }
		}

		public string FolderPath
		{
			get { return this.folderPath; }

			set { this.folderPath = value; }
		}

		/// <summary>
		/// Joins folder and file name through Path2.Combine on every read; nothing is cached.
		/// </summary>
		public string FilePath
		{
			get { return Path2.Combine(this.FolderPath, this.FileName); }
		}

		public DssFileFormat FileFormat
		{
			get { return this.fileFormat; }

			set { this.fileFormat = value; }
		}

		public Guid GUID
		{
			get { return myGUID; }

			set { myGUID = value; }
		}

		public int PriorityLevel
		{
			get { return this.priorityLevel; }

			set { this.priorityLevel = value; }
		}

		public DssPriorityStatus PriorityStatus
		{
			get { return this.priorityStatus; }

			set { this.priorityStatus = value; }
		}

		public bool VoiceRecognition
		{
			get { return this.voiceRecognition; }

			set { this.voiceRecognition = value; }
		}

		public Delivery SendReservationInfo
		{
			get { return sendReservationInfo; }

			// The three delivery properties are mutually exclusive: setting one to a non-null
			// value nulls the other two, so at most one is non-null when only these setters are
			// used.
			set
			{
				sendReservationInfo = value;
				if (sendReservationInfo != null)
				{
					lastSentInfo = null;
					receiveInfo = null;
				}
			}
		}

		public Delivery LastSentInfo
		{
			get { return lastSentInfo; }

			set
			{
				lastSentInfo = value;
				if (lastSentInfo != null)
				{
					sendReservationInfo = null;
					receiveInfo = null;
				}
			}
		}

		public Delivery ReceiveInfo
		{
			get { return receiveInfo; }

			set
			{
				receiveInfo = value;
				if (receiveInfo != null)
				{
					lastSentInfo = null;
					sendReservationInfo = null;
				}
			}
		}

		public ReplyEncryption ReplyEncryption
		{
			get { return routingAttribute; }

			set { routingAttribute = value; }
		}


		/// <summary>
		/// Only the Encrypted status reads as true; any other stored status reads as false, and
		/// setting false always stores NotEncrypted.
		/// </summary>
		public bool IsEncrypted
		{
			get { return (encryptedStatus == DssEncryptStatus.Encrypted); }

			set { encryptedStatus = value ? DssEncryptStatus.Encrypted : DssEncryptStatus.NotEncrypted; }
		}

		public string InstructionCommentName
		{
			get { return this.instructionCommentName; }

			set { this.instructionCommentName = value; }
		}

		public string WorkTypeID
		{
			get { return this.workTypeID; }

			set { this.workTypeID = value; }
		}

		public DateTime CreatedDate
		{
			get { return this.createdDate; }

			set { this.createdDate = value; }
		}

		public DateTime CompletedDate
		{
			get { return this.completedDate; }

			set { this.completedDate = value; }
		}

		public DateTime DownloadDate
		{
			get { return this.downloadDate; }

			set { this.downloadDate = value; }
		}

		public DateTime DeletedDate
		{
			get { return this.deletedDate; }

			set { this.deletedDate = value; }
		}

		public DateTime BackupDate
		{
			get { return this.backupDate; }

			set { this.backupDate = value; }
		}

		public DictationProcess DictationProcess
		{
			get { return this.dictationProcess; }

			set { this.dictationProcess = value; }
		}

		public DictationStatus DictationStatus
		{
			get { return this.dictationStatus; }

			set { this.dictationStatus = value; }
		}

		public int RecordingTime
		{
			get { return this.recordingTime; }

			set { this.recordingTime = value; }
		}

		public long FileSize
		{
			get { return this.fileSize; }

			set { this.fileSize = value; }
		}

		public Queue<DssOptionItem> OptionItemData
		{
			get { return this.optioinItem; }

			set { this.optioinItem = value; }
		}

		public List<int> IndexMark
		{
			get { return this.indexMark; }

			set { this.indexMark = value; }
		}

		public DateTime TranscriptionStartedDate
		{
			get { return this.transcriptionStartedDate; }

			set { this.transcriptionStartedDate = value; }
		}

		public DateTime TranscriptionCompletedDate
		{
			get { return this.transcriptionCompletedDate; }

			set { this.transcriptionCompletedDate = value; }
		}

		public DateTime ForwardDate
		{
			get { return forwardDate; }

			set { forwardDate = value; }
		}

		public DateTime LastMovedDate
		{
			get { return lastMovedDate; }

			set { lastMovedDate = value; }
		}

		public int JobNumber
		{
			get { return this.jobNumber; }

			set { this.jobNumber = value; }
		}

		public List<DssVerbalComment> VerbalComment
		{
			get { return verbalComment; }

			set { verbalComment = value; }
		}

		public LocationStatus Location
		{
			get { return this.locationStatus; }

			set { this.locationStatus = value; }
		}

		public string LinkFilePath
		{
			get { return this.linkFilePath; }

			set { this.linkFilePath = value; }
		}

		public string VRWorkDoc
		{
			get { return this.vrWorkDoc; }

			// The value is normalized on assignment, so reading it back can differ from what was
			// set.
			set { this.vrWorkDoc = GetUNCPath(value); }
		}

		/// <summary>
		/// Native Windows helpers used only by GetUNCPath to detect a network path and resolve a
		/// mapped drive letter.
		/// </summary>
		[DllImport("shlwapi.dll", SetLastError = true, CharSet = CharSet.Auto)]
		extern private static bool PathIsNetworkPath([MarshalAs(UnmanagedType.LPTStr)] string pszPath);

		[DllImport("mpr.dll", CharSet = CharSet.Auto)]
		extern private static int WNetGetConnection([MarshalAs(UnmanagedType.LPTStr)] string localName,
													[MarshalAs(UnmanagedType.LPTStr)] StringBuilder remoteName,
													ref int length);

		/// <summary>
		/// Replaces a mapped drive letter with its remote name, then always passes the result
		/// through FolderDesignFacade.FolderPathPlastic, even when no replacement happened.
		/// </summary>
		private string GetUNCPath(string NetworkPath)
		{
			string UNCPath = NetworkPath;
			try
			{
				if (PathIsNetworkPath(UNCPath))
				{
					// Takes the first two characters as the drive, e.g. "Z:" from "Z:\docs\a.doc";
					// a string shorter than two characters throws and ends up in the catch.
					string drive = NetworkPath.Substring(0, 2);
					StringBuilder UNCBuilder = new StringBuilder(1024);
					int iLen = 1024;

					// The return code is not checked; the path is rewritten only when the buffer
					// comes back non-empty.
					WNetGetConnection(drive, UNCBuilder, ref iLen);
					if (UNCBuilder.Length != 0)
					{
						UNCBuilder.Append(System.IO.Path.DirectorySeparatorChar);
						// Drops the "Z:\" prefix, so with Z: mapped to share S, "Z:\docs\a.doc"
						// becomes S followed by "\docs\a.doc".
						UNCBuilder.Append(NetworkPath.Remove(0, 3));
						UNCPath = UNCBuilder.ToString();
					}
				}
			}
			catch (Exception)
			{
				// On any failure the input path is kept unchanged and still goes through the
				// plastic step below.
				Logging.Error("WorkItemProperties", "GetFolderFromPath_UNC", ResultCode.DSS_ERROR_PATH_CANNOT_ACCESS.ToString());
			}
			UNCPath = FolderDesignFacade.FolderPathPlastic(UNCPath);
			return UNCPath;
		}

		public UserInfo Author
		{
			get { return this.author; }

			set { this.author = value; }
		}

		public UserInfo Transcriptionist
		{
			get { return this.transcriptionist; }

			set { this.transcriptionist = value; }
		}

		public Queue<EditJobHistory> EditHistory
		{
			get { return this.editHistory; }

			set { this.editHistory = value; }
		}

		public DssLicenseID LicenseID
		{
			get { return this.licenseID; }

			set { this.licenseID = value; }
		}

		public string AuthorID
		{
			get { return this.authorID; }

			set { this.authorID = value; }
		}

		public DssObjectWord ObjectWord
		{
			get { return this.objectWord; }

			set { this.objectWord = value; }
		}

		public string OriginalLocation
		{
			get { return this.originalLocation; }

			set { this.originalLocation = value; }
		}

		/// <summary>
		/// For Dictation items the lock lives in attributeFlag; for other kinds it lives in the
		/// plain readOnly flag, and the other field is ignored.
		/// </summary>
		public bool IsLocked
		{
			get
			{
				if (this.ObjectKind == WorkItemKind.Dictation)
				{
					return (attributeFlag == DssAttributeFlag.Locked);
				}
				else
				{
					return readOnly;
				}
			}

			set
			{
				if (this.ObjectKind == WorkItemKind.Dictation)
				{
					attributeFlag = value ? DssAttributeFlag.Locked : DssAttributeFlag.Unlocked;
				}
				else
				{
					readOnly = value;
				}
			}
		}

		public string TypistID
		{
			get { return this.typistID; }

			set { this.typistID = value; }
		}

		public DssQualityDetail QualityDetail
		{
			get { return this.qualityDetail; }

			set { this.qualityDetail = value; }
		}

		public string Notes
		{
			get { return this.notes; }

			set { this.notes = value; }
		}

		public int PlaybackPosition
		{
			get { return this.playbackPosition; }

			set { this.playbackPosition = value; }
		}
		
		public string EncryptedLocation
		{
			get { return this.encryptedLocation; }

			set { this.encryptedLocation = value; }
		}

		public bool Overdue
		{
			get { return this.overdue; }

			set { this.overdue = value; }
		}

		public int RebuildManagefile
		{
			get { return this.rebuildManagefile; }

			set { this.rebuildManagefile = value; }
		}

		public bool RecognitionDone
		{
			get { return this.recognitionDone; }

			set { this.recognitionDone = value; }
		}
		#endregion
		#region Methods

		/// <summary>
		/// Returns folder and file name joined with a backslash, e.g. "C:\Dict" and "a.dss" give
		/// "C:\Dict\a.dss"; returns null if either part is null or empty.
		/// </summary>
		internal string GetHashKey()
		{
			if ( string.IsNullOrEmpty(this.FolderPath) || string.IsNullOrEmpty(this.FileName) )
			{
				return null;
			}

			StringBuilder sb = new StringBuilder();
			sb.Append(this.FolderPath);

			// Adds a separator only when the folder does not already end with a backslash, so
			// "C:\Dict\" does not get a doubled one.
			if ( this.FolderPath[this.FolderPath.Length - 1] != '\\' )
			{
				sb.Append("\\");
			}

			sb.Append(this.FileName);

			return sb.ToString();
		}

		/// <summary>
		/// Returns true at the first compared field that differs and false only when all of them
		/// match. The file name, folder, GUID, delivery info, users, original and encrypted
		/// location, overdue flag and write times are not compared.
		/// </summary>
		static internal bool CompairItemsToManagedItem(WorkItemProperties managedItem, WorkItemProperties rawItem)
		{

			// Culture-sensitive and case-sensitive comparison of the raw XML text; null and empty
			// strings count as different.
			if (string.Compare(managedItem.xml, rawItem.xml) != 0)
			{
				return true;
			}

			// IDs, comment name, notes and work type are compared ignoring case, so "ab" and "AB"
			// count as equal.
			if(string.Compare(managedItem.AuthorID, rawItem.AuthorID, true) != 0)
			{
				return true;
			}
			if(managedItem.BackupDate.CompareTo(rawItem.BackupDate) != 0)
			{
				return true;
			}
			if(managedItem.CompletedDate.CompareTo(rawItem.CompletedDate) != 0)
			{
				return true;
			}
			if(managedItem.CreatedDate.CompareTo(rawItem.CreatedDate) != 0)
			{
				return true;
			}
			if(managedItem.DeletedDate.CompareTo(rawItem.DeletedDate) != 0)
			{
				return true;
			}
			if(managedItem.DictationProcess != rawItem.DictationProcess)
			{
				return true;
			}
			if(managedItem.DictationStatus != rawItem.DictationStatus)
			{
				return true;
			}
			if(managedItem.DownloadDate.CompareTo(rawItem.DownloadDate) != 0)
			{
				return true;
			}
			// Collection fields are delegated to FileOperationUtilities helpers, which decide how
			// null and ordering are treated.
			if(FileOperationUtilities.IsEditHistoryChanged(managedItem.EditHistory, rawItem.EditHistory))
			{
				return true;
			}

			if(managedItem.FileFormat != rawItem.FileFormat)
			{
				return true;
			}
			if(managedItem.FileSize != rawItem.FileSize)
			{
				return true;
			}
			if(managedItem.ForwardDate.CompareTo(rawItem.ForwardDate) != 0)
			{
				return true;
			}
			if(managedItem.LastMovedDate.CompareTo(rawItem.LastMovedDate) != 0)
			{
				return true;
			}
			
			if(FileOperationUtilities.IsIndexMarkChanged(managedItem.IndexMark, rawItem.IndexMark))
			{
				return true;
			}
			if(string.Compare(managedItem.InstructionCommentName, rawItem.InstructionCommentName, true) != 0)
			{
				return true;
			}
			if(managedItem.IsEncrypted != rawItem.IsEncrypted)
			{
				return true;
			}
			if(managedItem.IsLocked != rawItem.IsLocked)
			{
				return true;
			}
			if(managedItem.JobNumber != rawItem.JobNumber)
			{
				return true;
			}
			if(managedItem.LicenseID != rawItem.LicenseID)
			{
				return true;
			}
			// These two paths use ordinal, case-sensitive string equality, unlike the
			// case-insensitive ID comparisons.
			if(managedItem.linkFilePath != rawItem.linkFilePath)
			{
				return true;
			}
			if(managedItem.vrWorkDoc != rawItem.vrWorkDoc)
			{
				return true;
			}
			if(string.Compare(managedItem.Notes, rawItem.Notes, true) != 0)
			{
				return true;
			}
			if(managedItem.ObjectWord != rawItem.ObjectWord)
			{
				return true;
			}
			if(FileOperationUtilities.IsOptionItemChanged(managedItem.OptionItemData, rawItem.OptionItemData))
			{
				return true;
			}
			if(managedItem.PlaybackPosition != rawItem.PlaybackPosition)
			{
				return true;
			}
			if(managedItem.PriorityLevel != rawItem.PriorityLevel)
			{
				return true;
			}
			if(managedItem.PriorityStatus != rawItem.PriorityStatus)
			{
				return true;
			}
			// Quality is compared field by field rather than as a whole object.
			if(managedItem.QualityDetail.BitsPerSample != rawItem.QualityDetail.BitsPerSample)
			{
				return true;
			}
			if(managedItem.QualityDetail.BitsPerSec != rawItem.QualityDetail.BitsPerSec)
			{
				return true;
			}
			if(managedItem.QualityDetail.Channels != rawItem.QualityDetail.Channels)
			{
				return true;
			}
			if(managedItem.QualityDetail.Quality != rawItem.QualityDetail.Quality)
			{
				return true;
			}
			if (managedItem.QualityDetail.SamplesPerSec != rawItem.QualityDetail.SamplesPerSec)
			{
				return true;
			}
			if(managedItem.RecordingTime != rawItem.RecordingTime)
			{
				return true;
			}
			if(managedItem.TranscriptionCompletedDate.CompareTo(rawItem.TranscriptionCompletedDate) != 0)
			{
				return true;
			}
			if(managedItem.TranscriptionStartedDate.CompareTo(rawItem.TranscriptionStartedDate) != 0)
			{
				return true;
			}
			if(string.Compare(managedItem.TypistID, rawItem.TypistID, true) != 0)
			{
				return true;
			}
			if(FileOperationUtilities.IsVerbalCommentChanged(managedItem.VerbalComment, rawItem.VerbalComment))
			{
				return true;
			}
			if(managedItem.VoiceRecognition != rawItem.VoiceRecognition)
			{
				return true;
			}
			if(string.Compare(managedItem.WorkTypeID, rawItem.WorkTypeID, true) != 0)
			{
				return true;
			}
			if(managedItem.RecognitionDone != rawItem.RecognitionDone)
			{
				return true;
			}
			// Reached only when every compared property matched.
			return false;
		}
		#endregion

		#region Events
		#endregion
	}
}
