/*
 * Wraps a copied set of work-item properties in a read-only view and adds three derived values.
 * The constructor copies everything through the base copy constructor. It then builds a path key
 * and an integer ID from that key. If a static converter has been registered, it also turns the
 * directory of the original location into a folder name. The `new` properties expose the base
 * values without setters. `AudioFormatString` turns the file format and quality detail into a
 * display string, using localized table entries or a generic fallback.
 */
using System;
using System.Collections.Generic;
using System.Text;

using DSS.DictationXMLLib;
using DSS.DssFormat;
using DSS.GUIResourceLib;

namespace DSS.DictationLib
{
	[Serializable]
	public class DictationReference : WorkItemProperties
	{
		#region Delegate

		/// <summary>
		/// Maps a directory path to the name shown for it; the constructor calls it once per
		/// instance.
		/// </summary>
		internal delegate string ConvertFolderPathToNameProc(string path);

		#endregion

		#region Variable
		/// <summary>
		/// Full path key from GetHashKey; null when the folder path or file name is null or empty.
		/// </summary>
		private readonly string idString;
		/// <summary>
		/// Hash of idString, or 0 when idString is null or empty; string hash codes are not meant
		/// to be persisted, so this is only useful within one process.
		/// </summary>
		private readonly int objectID;
		/// <summary>
		/// Stays null when no converter was registered before construction or the original location
		/// is empty.
		/// </summary>
		protected string originalLocationFolderName;

		/// <summary>
		/// Shared by every instance, so it must be assigned through ConvertFolderPathToName before
		/// any references are built; instances built earlier keep a null folder name.
		/// </summary>
		private static ConvertFolderPathToNameProc convertFolderPathToNameProc;

		#endregion

		#region Constructor & Destructor

		/// <summary>
		/// Leaves the key, ID and folder name at their defaults; the base parameterless constructor
		/// keeps the object kind at Dictation.
		/// </summary>
		internal DictationReference()
		{
		}

		/// <summary>
		/// The base copy runs first, so FolderPath and FileName are already populated when
		/// GetHashKey reads them.
		/// </summary>
		public DictationReference(WorkItemProperties srcDictation) : base(srcDictation)
		{
			this.idString = GetHashKey();
			if (!string.IsNullOrEmpty(this.IDString))
			{
				this.objectID = this.IDString.GetHashCode();
			}

			// Path.GetDirectoryName strips the file name, so the converter receives only the
			// containing folder of OriginalLocation.
			if (convertFolderPathToNameProc != null && !string.IsNullOrEmpty(srcDictation.OriginalLocation))
			{
				this.originalLocationFolderName = convertFolderPathToNameProc(System.IO.Path.GetDirectoryName(srcDictation.OriginalLocation));
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Write-only; there is no way to read back or test the registered converter.
		/// </summary>
		internal static ConvertFolderPathToNameProc ConvertFolderPathToName
		{
			set { convertFolderPathToNameProc = value; }
		}

		internal string IDString
		{
			get { return idString; }
		}

		/// <summary>
		/// These `new` properties hide the base setters only when the object is used through a
		/// DictationReference reference; through a WorkItemProperties reference the inherited
		/// setters are still reachable.
		/// </summary>
		new public WorkItemKind ObjectKind
		{
			get { return base.ObjectKind; }
		}

		public int ObjectID
		{
			get { return this.objectID; }
		}

		new public Guid GUID
		{
			get { return base.GUID; }
		}

		new public bool VoiceRecognition
		{
			get { return base.VoiceRecognition; }
		}

		new public bool RecognitionDone
		{
			get { return base.RecognitionDone; }
		}

		new public Delivery LastSentInfo
		{
			get { return base.LastSentInfo; }
		}

		new public Delivery ReceiveInfo
		{
			get { return base.ReceiveInfo; }
		}

		new public bool IsEncrypted
		{
			get { return base.IsEncrypted; }
		}

		new public string InstructionCommentName
		{
			get { return base.InstructionCommentName; }
		}

		new public DateTime CreatedDate
		{
			get { return base.CreatedDate; }
		}

		new public DateTime CompletedDate
		{
			get { return base.CompletedDate; }
		}

		new public DateTime DownloadDate
		{
			get { return base.DownloadDate; }
		}

		new public DateTime DeletedDate
		{
			get { return base.DeletedDate; }
		}

		new public DateTime BackupDate
		{
			get { return base.BackupDate; }
		}

		new public int RecordingTime
		{
			get { return base.RecordingTime; }
		}

		new public long FileSize
		{
			get { return base.FileSize; }
		}


		new public DateTime TranscriptionStartedDate
		{
			get { return base.TranscriptionStartedDate; }
		}

		new public DateTime TranscriptionCompletedDate
		{
			get { return base.TranscriptionCompletedDate; }
		}

		new public DateTime ForwardDate
		{
			get { return base.ForwardDate; }
		}

		new public int JobNumber
		{
			get { return base.JobNumber; }
		}

		new public List<DssVerbalComment> VerbalComment
		{
			get { return base.VerbalComment; }
		}

		new public LocationStatus Location
		{
			get { return base.Location; }
		}

		new public string LinkFilePath
		{
			get { return base.LinkFilePath; }
		}

		new public string VRWorkDoc
		{
			get { return base.VRWorkDoc; }
		}

		new public UserInfo Author
		{
			get { return base.Author; }
		}

		new public UserInfo Transcriptionist
		{
			get { return base.Transcriptionist; }
		}

		new public Queue<EditJobHistory> EditHistory
		{
			get { return base.EditHistory; }
		}

		new public DssLicenseID LicenseID
		{
			get { return base.LicenseID; }
		}

		new public string OriginalLocation
		{
			get { return base.OriginalLocation; }
		}

		/// <summary>
		/// Computed once in the constructor and not refreshed if OriginalLocation changes later on
		/// the base.
		/// </summary>
		public string OriginalLocationFolderName
		{
			get { return originalLocationFolderName; }
		}

		new public DssQualityDetail QualityDetail
		{
			get { return base.QualityDetail; }
		}

		new public int PlaybackPosition
		{
			get { return base.PlaybackPosition; }
		}

		/// <summary>
		/// First tries a localized table entry chosen by format and quality (or channels and sample
		/// rate for MP3) and strips its leading part. When nothing matched, it composes a string
		/// from bit rate, sample rate, bits per sample and channel count.
		/// </summary>
		public string AudioFormatString
		{
			get
			{
				string formatString = string.Empty;
				try
				{
					DssFileFormat fileFormat = this.FileFormat;
					DssQualityDetail qualityDetail = base.QualityDetail;
					// Both DS2 variants share one quality table; any other quality value leaves
					// formatString empty and falls through to the generic text.
					if (fileFormat == DssFileFormat.DS2 || fileFormat == DssFileFormat.DS2_SonyDPTRecorder)
					{
						switch (qualityDetail.Quality)
						{
							case DssQuality.Standard:
							case DssQuality.StandardSP:
								formatString = Glossary.GetString(1200);
								break;

							case DssQuality.HighQulity_LP:
							case DssQuality.HighQuality_QP:
								formatString = Glossary.GetString(1201);
								break;

							case DssQuality.MonoHighQuality_LP:
							case DssQuality.MonoHighQuality_QP:
								formatString = Glossary.GetString(1202);
								break;
						}
					}
					else if (fileFormat == DssFileFormat.DSS)
					{
						switch (qualityDetail.Quality)
						{
							case DssQuality.DSS_QP_P12:
								formatString = Glossary.GetString(1203);
								break;

							case DssQuality.DSS_QP_P21:
								formatString = Glossary.GetString(1204);
								break;

							case DssQuality.DSS_QP_P24:
								formatString = Glossary.GetString(1205);
								break;

							case DssQuality.DSS_QP_SP12:
								formatString = Glossary.GetString(1206);
								break;

							case DssQuality.DSS_QP_SP21:
								formatString = Glossary.GetString(1207);
								break;

							case DssQuality.DSS_QP_SP24:
								formatString = Glossary.GetString(1208);
								break;

							case DssQuality.DSS_PCC:
								formatString = Glossary.GetString(1209);
								break;

							case DssQuality.DSS_PCC_SP:
								formatString = Glossary.GetString(1210);
								break;

						}
					}
					else if (fileFormat == DssFileFormat.MP3)
					{
						// MP3 entries are chosen by channel count and exact sample rate; a rate
						// not listed, or more than two channels, leads to the generic text.
						if (qualityDetail.Channels == 1)
						{
							switch (qualityDetail.SamplesPerSec)
							{
								case 44100:
									formatString = Glossary.GetString(1184);
									break;

								case 32000:
									formatString = Glossary.GetString(1187);
									break;

								case 22050:
									formatString = Glossary.GetString(1189);
									break;

								case 16000:
									formatString = Glossary.GetString(1191);
									break;

								case 12000:
									formatString = Glossary.GetString(1194);
									break;

								case 11025:
									formatString = Glossary.GetString(1197);
									break;

								case 8000:
									formatString = Glossary.GetString(1199);
									break;

							}
						}
						else if (qualityDetail.Channels == 2)
						{
							switch (qualityDetail.SamplesPerSec)
							{
								case 44100:
									formatString = Glossary.GetString(1183);
									break;

								case 32000:
									formatString = Glossary.GetString(1185);
									break;

								case 22050:
									formatString = Glossary.GetString(1188);
									break;

								case 16000:
									formatString = Glossary.GetString(1190);
									break;

								case 12000:
									formatString = Glossary.GetString(1193);
									break;

								case 11025:
									formatString = Glossary.GetString(1196);
									break;

								case 8000:
									formatString = Glossary.GetString(1198);
									break;

							}
						}
					}



					// A table entry keeps only the text after its first ", ": an entry "X, Y, Z"
					// becomes "Y, Z", and an entry without ", " is used whole.
					if (formatString != string.Empty)
					{
						int secondComma = formatString.IndexOf(", ");
						if (secondComma >= 0)
						{
							formatString = formatString.Remove(0, secondComma + 2);
						}
					}
					else
					{
						// Bit rate in thousands, truncated by the int cast: 64000 gives "64" and
						// 12800 gives "12".
						string multiplierK = string.Format("{0:D}", (int)(qualityDetail.BitsPerSec / 1000));
						// Three decimals, culture-formatted, then one trailing zero removed: 44100
						// gives "44.100" and then "44.10", and 8000 gives "8.000" and then "8.00".
						string multiplierF = string.Format("{0:F3}", qualityDetail.SamplesPerSec / 1000d);
						if (multiplierF.Substring(multiplierF.Length - 1) == "0")
						{
							multiplierF = multiplierF.Substring(0, multiplierF.Length - 1);
						}
						string multiplierD = string.Format("{0:D}", qualityDetail.BitsPerSample);

						string audioChannelString = string.Empty;
						// One and two channels use fixed localized words; any other count is
						// written as the number followed by a localized suffix.
						if (qualityDetail.Channels == 1)
						{
							audioChannelString = Glossary.GetString(1707);
						}
						else if (qualityDetail.Channels == 2)
						{
							audioChannelString = Glossary.GetString(1156);
						}
						else
						{
							audioChannelString = string.Format("{0} {1}", qualityDetail.Channels, Glossary.GetStringReplace(2939));
						}

						// MP3 text leads with sample rate and bits per sample; other formats lead
						// with bit rate and sample rate.
						if (fileFormat == DssFileFormat.MP3)
						{
							formatString = string.Format("{0} {1}, {2} {3}, {4}", multiplierF, Glossary.GetString(2938), multiplierD, Glossary.GetString(1458), audioChannelString);
						}
						else
						{
							formatString = string.Format("{0} {1}, {2} {3}, {4}", multiplierK, Glossary.GetString(1575), multiplierF, Glossary.GetString(2938), audioChannelString);
						}

					}

				}
				catch (Exception ex)
				{
					// Any exception is logged and whatever formatString held at that point is
					// returned, which may be empty.
					DSS.FileOperationLib.Log.Logging.Error("DictationReference", "AudioFormatString", string.Empty, ex);
				}

				return formatString;
			}
		}

		new public bool Overdue
		{
			get { return base.Overdue; }
		}
		#endregion

		#region Methods

		#endregion

		#region Events

		#endregion
	}
}
