/*
 * Plain holder for two uint values, Name and Order, that CfgMnDeviceDetector fills from each
 * Application XML element and writes back to it.
 */
namespace OptionManagement
{
	/// <summary>
	/// Summary description for CfgMnApplication.
	/// </summary>
	public class CfgMnApplication
	{
		#region 内部変数
		private uint _uiName;
		private uint _uiOrder;
		#endregion
		#region プロパティ
		public uint uiName
		{
			set
			{
				_uiName = value;
			}
			get
			{
				return _uiName;
			}
		}
		public uint uiOrder
		{
			set
			{
				_uiOrder = value;
			}
			get
			{
				return _uiOrder;
			}
		}
		#endregion		
	}
}
