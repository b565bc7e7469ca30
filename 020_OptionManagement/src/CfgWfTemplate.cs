/*
 * Holds one word processor template entry, made of a name, an author and a work type, which
 * CfgWfTransctiption reads from and writes to the Name, Author and WorkType children of a Template
 * element.
 */
namespace OptionManagement
{
	/// <summary>
	/// CfgWfTemplate の概要の説明です。
	/// </summary>
	public class CfgWfTemplate
	{
		private string _strName;
		private string _strAuthor;
		private string _strWorkType;

		public string strName
		{
			get
			{
				return this._strName;
			}
			set
			{
				this._strName = value;
			}
		}
		public string strAuthor
		{
			get
			{
				return this._strAuthor;
			}
			set
			{
				this._strAuthor = value;
			}
		}
		public string strWorkType
		{
			get
			{
				return this._strWorkType;
			}
			set
			{
				this._strWorkType = value;
			}
		}
		public CfgWfTemplate()
		{
		}
	}
}
