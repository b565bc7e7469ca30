/*
 * Plain data holder for one worktype entry, filled and read by CfgWfWorktype.arrWorktypeIDList;
 * every property is a direct field accessor with no validation.
 */
using System.Collections;
using System.Xml.XPath;

namespace OptionManagement
{
	/// <summary>
	///CfgWfWorktypeID の概要の説明です。
	/// </summary>
	public class CfgWfWorktypeID
	{
		
		#region Constractor
		public CfgWfWorktypeID()
		{
		}
		#endregion

		#region Properties
		private string _strId;
		public string strId
		{
			get{return _strId;}
			set{_strId=value;}
		}

		private uint _uiBarcode;
		public uint uiBarcode
		{
			get{return _uiBarcode;}
			set{_uiBarcode=value;}
		}
		private string _strDescription;
		public string strDescription
		{
			get{return _strDescription;}
			set{_strDescription=value;}
		}
		/// <summary>
		/// Starts as an empty ArrayList so the parser can Add option items without a null check;
		/// assigning null through the setter removes that guarantee.
		/// </summary>
		private ArrayList _arrOptionItemList=new ArrayList();
		public ArrayList arrOptionItemList
		{
			get{return _arrOptionItemList;}
			set{_arrOptionItemList=value;}
		}
		private uint _uiTransferToDevice;
		public uint uiTransferToDevice
		{
			get{return _uiTransferToDevice;}
			set{_uiTransferToDevice=value;}
		}

		#endregion
	}
}
