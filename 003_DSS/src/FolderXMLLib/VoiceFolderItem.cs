/*
 * Extends the common folder entry with the status, linked document path and archive date that
 * VoiceFolderXml stores per item. LinkFilePath never holds null, and an ArchiveDate of
 * DateTime.MinValue means the item gets no archive element.
 */
using System;

namespace DSS.FolderXMLLib
{
	internal class VoiceFolderItem : FolderItem
	{
		#region variable

		private ItemStatus status;

		private string linkPath = string.Empty;
		private DateTime archiveDate = DateTime.MinValue;

		#endregion

		#region public property

		public ItemStatus Status
		{
			get { return status; }
			set { status = value; }
		}

		public string LinkFilePath
		{
			get { return linkPath; }
			set { linkPath = (value != null) ? value : string.Empty; }
		}

		public DateTime ArchiveDate
		{
			get { return archiveDate; }
			set { archiveDate = value; }
		}

		#endregion
	}
}
