/*
 * Exposes two permission switches from an options XmlDocument, Permission and DeviceUpdate. Each
 * has an Enabled number read through getUintValue, plus its @group and @fixed attribute strings.
 * Setters write decimal text or the given string back to the same constant XPath. GetApplyItems
 * registers only the two Enabled values for the base merge, and ApplyMerge simply returns the base
 * result.
 */
using System.Xml;
using DSS.DSSLogger;
using System.Collections;

namespace OptionManagement
{
	/// <summary>
	/// 特定権限ユーザー
	/// Permission
	/// </summary>
	public class CfgMnPermission : CfgElementBase
	{
		#region XPath
		/// <summary>
		/// These are absolute paths, so the document root must be a Permission element with
		/// Permission and DeviceUpdate child elements.
		/// </summary>
		private const string cstrPermissionGroupXPath=@"/Permission/Permission/@group";
		private const string cstrPermissionUserXPath=@"/Permission/Permission/@fixed";
		private const string cstrPermissionEnabledXPath=@"/Permission/Permission/Enabled";
		
		private const string cstrDeviceUpdateGroupXPath=@"/Permission/DeviceUpdate/@group";
		private const string cstrDeviceUpdateUserXPath=@"/Permission/DeviceUpdate/@fixed";
		private const string cstrDeviceUpdateEnabledXPath=@"/Permission/DeviceUpdate/Enabled";

		#endregion
		#region Constractor
		public CfgMnPermission(XmlDocument xmlDoc)
					: base(xmlDoc)
		{
		}
		#endregion

		#region public

		public string strPermissionGroup
		{
			get
			{
				return getValue(cstrPermissionGroupXPath);
			}
			set
			{
				setValue(cstrPermissionGroupXPath, value);
			}
		}

		public string strPermissionUser
		{
			get
			{
				return getValue(cstrPermissionUserXPath);
			}
			set
			{
				setValue(cstrPermissionUserXPath, value);
			}
		}

		public uint uiPermissionEnabled
		{
			get
			{
				return getUintValue(cstrPermissionEnabledXPath);
			}
			set
			{
				// uint.ToString writes plain decimal text, so 1 is stored as "1", the same text
				// getUintValue later reads from this path.
				setValue(cstrPermissionEnabledXPath, value.ToString());
			}
		}

		public string strDeviceUpdateGroup
		{
			get
			{
				return getValue(cstrDeviceUpdateGroupXPath);
			}
			set
			{
				setValue(cstrDeviceUpdateGroupXPath, value);
			}
		}

		public string strDeviceUpdateUser
		{
			get
			{
				return getValue(cstrDeviceUpdateUserXPath);
			}
			set
			{
				setValue(cstrDeviceUpdateUserXPath, value);
			}
		}

		public uint uiDeviceUpdateEnabled
		{
			get
			{
				return getUintValue(cstrDeviceUpdateEnabledXPath);
			}
			set
			{
				setValue(cstrDeviceUpdateEnabledXPath, value.ToString());
			}
		}

		#endregion

		#region protected

		protected override Hashtable GetApplyItems()
		{
			// The @group and @fixed properties have no entry; only the two Enabled values are
			// named. A repeated key would make Hashtable.Add throw.
			Hashtable htbl = new Hashtable();
			htbl.Add("uiPermissionEnabled", "chkPermission");
			htbl.Add("uiDeviceUpdateEnabled", "chkDeviceUpdate");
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
