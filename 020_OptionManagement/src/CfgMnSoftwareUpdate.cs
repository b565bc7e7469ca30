/*
 * Binds the software update confirmation setting of an options XmlDocument to properties.
 * ConfirmationType is read as a uint through getUintValue and written as decimal text, and @group
 * and @fixed are exposed as strings. The shape matches CfgMnFirmwareUpdate, but the paths start at
 * a SoftwareUpdate root element.
 */
using System.Xml;
using DSS.DSSLogger;
using System.Collections;

namespace OptionManagement
{
	/// <summary>
	/// ソフトウェアアップデート
	/// 　最新ソフトウェア確認通知
	/// ManagementFunction-SoftwareUpdate
	/// </summary>
	public class CfgMnSoftwareUpdate : CfgElementBase
	{
		#region XPath
		private const string strValueXPath=@"/SoftwareUpdate/UpdateConfirmation/ConfirmationType";
		private const string strGroupXPath=@"/SoftwareUpdate/UpdateConfirmation/@group";
		private const string strUserXPath=@"/SoftwareUpdate/UpdateConfirmation/@fixed";
		
		#endregion
		#region Constractor
		public CfgMnSoftwareUpdate(XmlDocument xmlDoc)
					: base(xmlDoc)
		{
		}
		#endregion

		#region public

		public uint uiValue
		{
			get
			{
				return getUintValue(strValueXPath);
			}
			set
			{
				setValue(strValueXPath, value.ToString());
			}
		}

		public string strGroup
		{
			get
			{
				return getValue(strGroupXPath);
			}
			set
			{
				setValue(strGroupXPath, value);
			}
		}

		public string strUser
		{
			get
			{
				return getValue(strUserXPath);
			}
			set
			{
				setValue(strUserXPath, value);
			}
		}
		#endregion

		#region protected

		protected override Hashtable GetApplyItems()
		{
			// Only uiValue is handed to the base merge, and its key must stay equal to the
			// property name for the lookup to match.
			Hashtable htbl = new Hashtable();
			htbl.Add("uiValue","pnlConfirmRenewal");
			return htbl;
		}
		#endregion
		#region Implements of abstract method
		/// <summary>
		/// Apply & Merge
		/// </summary>
		/// <param name="oSrc"></param>
		/// <param name="masterKey"></param>
		/// <returns></returns>
		public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
		{
			return base.ApplyMerge(oSrc, masterKey);
		}
		#endregion
	}
}
