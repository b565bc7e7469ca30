using System.Collections.Generic;
using DSS.DssFormat;

namespace DSS.PlayerLib
{
	/// <summary>
	/// ジョブデータ (the header fields the user edits). The copy constructor copies the option items
	/// so that the copy can be compared with the original after an edit.
	/// </summary>
	public class JobData
	{
		public string FilePath;
		public string FileName;
		public string AuthorID = string.Empty;
		public string WorkTypeID = string.Empty;
		public string Notes = string.Empty;
		public DssOptionItem[] OptionItems = new DssOptionItem[0];
		public Queue<DssOptionItem> OptionItemData;
		public int PriorityLevel;
		public DssPriorityStatus PriorityStatus;

		public JobData()
		{
		}

		public JobData(JobData source)
		{
			this.FilePath = source.FilePath;
			this.FileName = source.FileName;
			this.AuthorID = source.AuthorID;
			this.WorkTypeID = source.WorkTypeID;
			this.Notes = source.Notes;
			this.OptionItems = source.OptionItems == null ? null : (DssOptionItem[])source.OptionItems.Clone();
			this.OptionItemData = source.OptionItemData == null ? null : new Queue<DssOptionItem>(source.OptionItemData);
			this.PriorityLevel = source.PriorityLevel;
			this.PriorityStatus = source.PriorityStatus;
		}
	}
}
