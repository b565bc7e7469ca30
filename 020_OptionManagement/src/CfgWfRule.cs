/*
 * Pairs an author with a folder for one routing rule; CfgWfRouting fills strFolder from the rule's
 * destination attribute and writes it back there.
 */
namespace OptionManagement
{
	/// <summary>
	/// CfgWfRule の概要の説明です。
	/// </summary>
	public class CfgWfRule
	{
		private string _strAuthor;
		private string _strFolder;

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
		public string strFolder
		{
			get
			{
				return this._strFolder;
			}
			set
			{
				this._strFolder = value;
			}
		}
		public CfgWfRule()
		{
		}
	}
}
