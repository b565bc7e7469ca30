/*
 * Exposes the proxy block of an options XmlDocument as properties, each reading and writing one
 * fixed XPath through the base class getValue and setValue. Numeric values are stored as decimal
 * text and parsed back with uint.TryParse. When the text is missing, empty, negative, non-numeric
 * or above 4294967295, the getter falls back to 2147483647. GetApplyItems and ApplyMerge connect
 * this section to the base class merge.
 */
using System.Xml;
using DSS.DSSLogger;
using System.Collections;

namespace OptionManagement
{
	public class CfgMfProxy : CfgElementBase
	{
		#region XPath
		private const string strProxyGroupXPath = @"/Proxy/Proxy/@group";
		private const string strProxyUserXPath = @"/Proxy/Proxy/@fixed";
		private const string strProxyValueXPath = @"/Proxy/Proxy/Value";
		private const string strProxyAddressXPath = @"/Proxy/Proxy/Address";
		private const string strProxyPortXPath = @"/Proxy/Proxy/Port";
		#endregion
		#region Constractor
		public CfgMfProxy(XmlDocument xmlDoc)
					: base(xmlDoc)
		{
		}
		#endregion

		#region public
		public string strProxyGroup
		{
			get
			{
				return getValue(strProxyGroupXPath);
			}
			set
			{
				setValue(strProxyGroupXPath, value);
			}
		}

		public string strProxyUser
		{
			get
			{
				return getValue(strProxyUserXPath);
			}
			set
			{
				setValue(strProxyUserXPath, value);
			}
		}

		public uint uiProxyValue
		{
			get
			{
				uint result;

				// uint.TryParse also returns false on null, so an absent node and text such as
				// "-1" or "abc" both read as 2147483647, while "2" reads as 2.
				if (!uint.TryParse(getValue(strProxyValueXPath), out result))
				{
					result = 2147483647u;
				}
				return result;
			}
			set
			{
				setValue(strProxyValueXPath, value.ToString());
			}
		}
		
		public string strProxyAddress
		{
			get
			{
				return getValue(strProxyAddressXPath);
			}
			set
			{
				setValue(strProxyAddressXPath, value);
			}
		}

		

		public uint uiProxyPort
		{
			get
			{
				uint result;

				if (!uint.TryParse(getValue(strProxyPortXPath), out result))
				{
					result = 2147483647u;
				}
				return result;
			}
			set
			{
				setValue(strProxyPortXPath, value.ToString());
			}
		}



		#endregion

		#region protected

		protected override Hashtable GetApplyItems()
		{
			// Keys are this class's property names written as strings, so renaming a property
			// means editing its key here; strProxyUser has no entry. Hashtable.Add throws on a
			// duplicate key.
			Hashtable htbl = new Hashtable();
			htbl.Add("uiProxyValue","_grpProxy");
			htbl.Add("strProxyAddress","_txtAddress");
			htbl.Add("uiProxyPort","_txtPort");
			htbl.Add("strProxyGroup","_chkLockProxy");
			
			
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
