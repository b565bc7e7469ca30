/*
 * Holds the enable, type and order numbers of one rename format entry, which CfgWfReceive reads
 * from and writes to Format attributes; any value not set stays 0.
 */
namespace OptionManagement
{
	/// <summary>
	/// CfgWfFormat の概要の説明です。
	/// </summary>
	public class CfgWfRenameFormat
	{
		private uint _uiEnable;
		private uint _uiType;
		private uint _uiOrder;

		public uint uiEnable
		{
			get
			{
				return this._uiEnable;
			}
			set
			{
				this._uiEnable = value;
			}
		}
		public uint uiType
		{
			get
			{
				return this._uiType;
			}
			set
			{
				this._uiType = value;
			}
		}
		public uint uiOrder
		{
			get
			{
				return this._uiOrder;
			}
			set
			{
				this._uiOrder = value;
			}
		}

		public CfgWfRenameFormat()
		{
		}
	}
}
