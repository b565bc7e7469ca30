/*
 * Exposes the device firmware update block of an options XmlDocument: @group and @fixed as
 * strings, plus an automatic-check flag and a check interval as uints. The two numbers are parsed
 * locally with uint.TryParse, so missing, empty or non-numeric text reads as 2147483647 rather
 * than raising an error. Setters write decimal text.
 */
using System.Xml;
using DSS.DSSLogger;
using System.Collections;

namespace OptionManagement
{
	/// <summary>
	/// ファームウェアアップデート：機器のファームウエア
	/// DeviceFirmware
	/// </summary>
	public class CfgUdDeviceFirmware : CfgElementBase
	{
		#region XPath
		private const string strDeviceFirmwareUpdateGroupXPath=@"/DeviceFirmware/DeviceFirmwareUpdate/@group";
		private const string strDeviceFirmwareUpdateUserXPath=@"/DeviceFirmware/DeviceFirmwareUpdate/@fixed";
		private const string strDeviceFirmwareUpdateAutoXPath=@"/DeviceFirmware/DeviceFirmwareUpdate/CheckForTheUpdateAutomatically";
		private const string strDeviceFirmwareUpdateIntervalXPath=@"/DeviceFirmware/DeviceFirmwareUpdate/CheckInterval";
		#endregion
		#region Constractor
		public CfgUdDeviceFirmware(XmlDocument xmlDoc)
					: base(xmlDoc)
		{
		}
		#endregion

		#region public
		public string strDeviceFirmwareUpdateGroup
		{
			get
			{
				return getValue(strDeviceFirmwareUpdateGroupXPath);
			}
			set
			{
				setValue(strDeviceFirmwareUpdateGroupXPath, value);
			}
		}

		public string strDeviceFirmwareUpdateUser
		{
			get
			{
				return getValue(strDeviceFirmwareUpdateUserXPath);
			}
			set
			{
				setValue(strDeviceFirmwareUpdateUserXPath, value);
			}
		}

		public uint uiDeviceFirmwareUpdateAuto
		{
			get
			{
				uint result;

				// For example, "1" gives 1, while "yes" or an absent element gives 2147483647.
				if (!uint.TryParse(getValue(strDeviceFirmwareUpdateAutoXPath), out result))
				{
					result = 2147483647u;
				}
				return result;
			}
			set
			{
				setValue(strDeviceFirmwareUpdateAutoXPath, value.ToString());
			}
		}
		
		public uint uiDeviceFirmwareUpdateInterval
		{
			get
			{
				uint result;

				// An interval of "30" gives 30. "-5" fails because a uint cannot be negative, so
				// it also gives 2147483647.
				if (!uint.TryParse(getValue(strDeviceFirmwareUpdateIntervalXPath), out result))
				{
					result = 2147483647u;
				}
				return result;
			}
			set
			{
				setValue(strDeviceFirmwareUpdateIntervalXPath, value.ToString());
			}
		}
		#endregion

		#region protected

		protected override Hashtable GetApplyItems()
		{
			// The @fixed string is not registered. Keys must match the property names exactly as
			// written.
			Hashtable htbl = new Hashtable();
			htbl.Add("uiDeviceFirmwareUpdateAuto","chkAutoUpdateSetting");
			htbl.Add("uiDeviceFirmwareUpdateInterval","updwnInterval");
			htbl.Add("strDeviceFirmwareUpdateGroup","chkUpdateGroupLock");
			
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
