/*
 * Exposes the workgroup repository and license server options of an options XmlDocument. Both
 * blocks have @group and @fixed strings, and the license server also has an address, a port and an
 * update time. The port goes through getUintValue. DateTimeString converts the time between
 * DateTime and stored text in both directions. Four of these properties are registered for the
 * base merge.
 */
using System;
using System.Xml;
using DSS.DSSLogger;
using System.Collections;

namespace OptionManagement
{
	/// <summary>
	/// Managementワーク グループ：ManagementWorkgroup
	/// </summary>
	public class CfgMnWorkgroup : CfgElementBase
	{
		#region XPath
		/// <summary>
		/// Unlike the paths in the other sections, these have no leading slash. They are relative
		/// XPath expressions, resolved from whatever context node the base helpers evaluate
		/// against.
		/// </summary>
		private const string strRepositoryGroupXPath=@"Workgroup/Repository/@group";
		private const string strRepositoryUserXPath=@"Workgroup/Repository/@fixed";
		
		private const string strLicenseServerGroupXPath=@"Workgroup/LicenseServer/@group";
		private const string strLicenseServerUserXPath=@"Workgroup/LicenseServer/@fixed";
		private const string strLicenseServerAddressXPath=@"Workgroup/LicenseServer/Address";
		private const string strLicenseServerPortXPath=@"Workgroup/LicenseServer/Port";
		private const string strLicenseServerTimeXPath=@"Workgroup/LicenseServer/UpdateTime";
		#endregion
		#region Constractor
		public CfgMnWorkgroup(XmlDocument xmlDoc)
					: base(xmlDoc)
		{
		}
		#endregion

		#region public
		public string strRepositoryGroup
		{
			get
			{
				return getValue(strRepositoryGroupXPath);
			}
			set
			{
				setValue(strRepositoryGroupXPath, value);
			}
		}

		public string strRepositoryUser
		{
			get
			{
				return getValue(strRepositoryUserXPath);
			}
			set
			{
				setValue(strRepositoryUserXPath, value);
			}
		}

		public string strLicenseServerGroup
		{
			get
			{
				return getValue(strLicenseServerGroupXPath);
			}
			set
			{
				setValue(strLicenseServerGroupXPath, value);
			}
		}

		public string strLicenseServerUser
		{
			get
			{
				return getValue(strLicenseServerUserXPath);
			}
			set
			{
				setValue(strLicenseServerUserXPath, value);
			}
		}

		public string strLicenseServerAddress
		{
			get
			{
				return getValue(strLicenseServerAddressXPath);
			}
			set
			{
				setValue(strLicenseServerAddressXPath, value);
			}
		}

		public uint uiLicenseServerPort
		{
			get
			{
				return getUintValue(strLicenseServerPortXPath);
			}
			set
			{
				setValue(strLicenseServerPortXPath, value.ToString());
			}
		}

		public DateTime dtLicenseServerTime
		{
			get
			{
				string strTime = getValue(strLicenseServerTimeXPath);
				// Reads use DateTimeString.GetValue and writes use DateTimeString.GetString, so
				// text stored by the setter is in the form the getter is given back.
				return DateTimeString.GetValue(strTime);
			}
			set
			{
				string str = DateTimeString.GetString(value);
				setValue(strLicenseServerTimeXPath, str);
			}
		}

		#endregion

		#region protected

		protected override Hashtable GetApplyItems()
		{
			Hashtable htbl = new Hashtable();
			// Both lock attributes, the address and the port are listed. The two @fixed strings
			// and dtLicenseServerTime are not in the table.
			htbl.Add("strRepositoryGroup", "chkRepositoryLock");
			htbl.Add("strLicenseServerGroup", "chkLicenseServerLock");
			htbl.Add("strLicenseServerAddress", "txtAddress");
			htbl.Add("uiLicenseServerPort", "txtPort");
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
