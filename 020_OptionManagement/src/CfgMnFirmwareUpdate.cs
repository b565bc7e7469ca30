/*
 * Binds the firmware update confirmation setting of an options XmlDocument to properties.
 * ConfirmationType is read as a uint through getUintValue and written as decimal text, and the
 * @group and @fixed attributes are exposed as strings. Only uiValue is listed for the base merge,
 * and ApplyMerge adds nothing of its own.
 */
using System.Xml;
using DSS.DSSLogger;
using System.Collections;

namespace OptionManagement
{
	/// <summary>
	/// ファームウェアアップデート（カスタマイズ継続契約）
	/// 　最新ファームウェア確認通知
	/// ManagementFunction-FirmwareUpdate
	/// </summary>
	public class CfgMnFirmwareUpdate : CfgElementBase
	{
		#region XPath

		private const string strValueXPath=@"/FirmwareUpdate/UpdateConfirmation/ConfirmationType";
		private const string strGroupXPath=@"/FirmwareUpdate/UpdateConfirmation/@group";
		private const string strUserXPath=@"/FirmwareUpdate/UpdateConfirmation/@fixed";
		
		#endregion
		#region Constractor
		public CfgMnFirmwareUpdate(XmlDocument xmlDoc)
					: base(xmlDoc)
		{
		}
		#endregion

		#region public

		public uint uiValue
		{
			get
			{
				// Parsing, and any handling of bad text, happens inside getUintValue rather than
				// through a local uint.TryParse as in the proxy and send/receive classes.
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
