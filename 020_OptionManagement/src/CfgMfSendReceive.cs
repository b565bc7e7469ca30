/*
 * Maps the send/receive options in an options XmlDocument onto properties: the send interval, the
 * receive interval and the ManagementFile value. Each property is bound to one constant XPath and
 * forwarded to the base getValue or setValue. Each of the three XML blocks carries @group and
 * @fixed attributes, exposed as strings beside its numeric children. Numeric children are written
 * with uint.ToString and read with uint.TryParse, which turns unparsable or missing text into
 * 2147483647 instead of throwing. GetApplyItems lists which properties the base class merge
 * handles, and ApplyMerge defers wholly to it.
 */
using System.Xml;
using DSS.DSSLogger;
using System.Collections;

namespace OptionManagement
{
	/// <summary>
	/// 送受信タブ：PageSend-Receive
	/// </summary>
	public class CfgMfSendReceive : CfgElementBase
	{
		#region XPath
		/// <summary>
		/// These paths are absolute, so they ignore any context node and match only when the
		/// document's root element is SendReceive.
		/// </summary>
		private const string strSendIntervalGroupXPath = @"/SendReceive/SendInterval/@group";
		private const string strSendIntervalUserXPath = @"/SendReceive/SendInterval/@fixed";
		private const string strSendIntervalAutomaticallySendXPath = @"/SendReceive/SendInterval/AutomaticallySend";
		private const string strSendIntervalSendFunctionXPath = @"/SendReceive/SendInterval/SendFunction";
		private const string strSendIntervalIntervalXPath = @"/SendReceive/SendInterval/Interval";


		private const string strReceiveIntervalGroupXPath = @"/SendReceive/ReceiveInterval/@group";
		private const string strReceiveIntervalUserXPath = @"/SendReceive/ReceiveInterval/@fixed";
		private const string strReceiveIntervalAutomaticallyReceiveXPath = @"/SendReceive/ReceiveInterval/AutomaticallyReceive";
		private const string strReceiveIntervalIntervalXPath = @"/SendReceive/ReceiveInterval/Interval";

		/// <summary>
		/// The transmission-format properties read and write the ManagementFile element, not an
		/// element named after them.
		/// </summary>
		private const string strTransmissionFormatGroupXPath = @"/SendReceive/ManagementFile/@group";
		private const string strTransmissionFormatUserXPath = @"/SendReceive/ManagementFile/@fixed";
		private const string strTransmissionFormatValueXPath = @"/SendReceive/ManagementFile/Value";
		#endregion

		#region Constractor
		public CfgMfSendReceive(XmlDocument xmlDoc)
					: base(xmlDoc)
		{
		}
		#endregion

		#region public
		public string strSendIntervalGroup
		{
			get
			{
				return getValue(strSendIntervalGroupXPath);
			}
			set
			{
				setValue(strSendIntervalGroupXPath, value);
			}
		}

		public string strSendIntervalUser
		{
			get
			{
				return getValue(strSendIntervalUserXPath);
			}
			set
			{
				setValue(strSendIntervalUserXPath, value);
			}
		}

		public uint uiSendIntervalAutomaticallySend
		{
			get
			{
				uint result;

				// The fallback applies per property. AutomaticallySend text "1" gives 1, while an
				// empty element gives 2147483647. Setting 2147483647 writes that same text back.
				if (!uint.TryParse(getValue(strSendIntervalAutomaticallySendXPath), out result))
				{
					result = 2147483647u;
				}
				return result;
			}
			set
			{
				setValue(strSendIntervalAutomaticallySendXPath, value.ToString());
			}
		}
		
		public uint uiSendIntervalSendFunction
		{
			get
			{
				uint result;

				if (!uint.TryParse(getValue(strSendIntervalSendFunctionXPath), out result))
				{
					result = 2147483647u;
				}
				return result;
			}
			set
			{
				setValue(strSendIntervalSendFunctionXPath, value.ToString());
			}
		}
		
		public uint uiSendIntervalInterval
		{
			get
			{
				uint result;

				// Interval text such as "15" gives 15. A number above 4294967295 makes TryParse
				// fail rather than wrap, so it also reads as 2147483647.
				if (!uint.TryParse(getValue(strSendIntervalIntervalXPath), out result))
				{
					result = 2147483647u;
				}
				return result;
			}
			set
			{
				setValue(strSendIntervalIntervalXPath, value.ToString());
			}
		}

		

		

		

		public string strReceiveIntervalGroup
		{
			get
			{
				return getValue(strReceiveIntervalGroupXPath);
			}
			set
			{
				setValue(strReceiveIntervalGroupXPath, value);
			}
		}

		public string strReceiveIntervalUser
		{
			get
			{
				return getValue(strReceiveIntervalUserXPath);
			}
			set
			{
				setValue(strReceiveIntervalUserXPath, value);
			}
		}

		public uint uiReceiveIntervalAutomaticallyReceive
		{
			get
			{
				uint result;

				if (!uint.TryParse(getValue(strReceiveIntervalAutomaticallyReceiveXPath), out result))
				{
					result = 2147483647u;
				}
				return result;
			}
			set
			{
				setValue(strReceiveIntervalAutomaticallyReceiveXPath, value.ToString());
			}
		}
		
		public uint uiReceiveIntervalInterval
		{
			get
			{
				uint result;

				if (!uint.TryParse(getValue(strReceiveIntervalIntervalXPath), out result))
				{
					result = 2147483647u;
				}
				return result;
			}
			set
			{
				setValue(strReceiveIntervalIntervalXPath, value.ToString());
			}
		}
		
		public string strTransmissionFormatGroup
		{
			get
			{
				return getValue(strTransmissionFormatGroupXPath);
			}
			set
			{
				setValue(strTransmissionFormatGroupXPath, value);
			}
		}

		public string strTransmissionFormatUser
		{
			get
			{
				return getValue(strTransmissionFormatUserXPath);
			}
			set
			{
				setValue(strTransmissionFormatUserXPath, value);
			}
		}

		public uint uiTransmissionFormatValue
		{
			get
			{
				uint result;

				if (!uint.TryParse(getValue(strTransmissionFormatValueXPath), out result))
				{
					result = 2147483647u;
				}
				return result;
			}
			set
			{
				setValue(strTransmissionFormatValueXPath, value.ToString());
			}
		}

		#endregion

		#region protected

		protected override Hashtable GetApplyItems()
		{
			// Keys must equal the property names exactly, since they are plain strings. The three
			// @fixed properties (strSendIntervalUser, strReceiveIntervalUser,
			// strTransmissionFormatUser) have no entry. Adding the same key twice makes
			// Hashtable.Add throw ArgumentException.
			Hashtable htbl = new Hashtable();
			htbl.Add("uiSendIntervalAutomaticallySend","_chkAutomaticallySend");
			htbl.Add("uiSendIntervalSendFunction","_grpSendInterval");
			htbl.Add("uiSendIntervalInterval","_updwnSendMinutes");
			htbl.Add("strSendIntervalGroup","_chkLockSendInt");
			htbl.Add("uiReceiveIntervalAutomaticallyReceive","_chkAutomaticallyReceive");
			htbl.Add("uiReceiveIntervalInterval","_updwnReceiveMinutes");
			htbl.Add("strReceiveIntervalGroup","_chkLockReceiveInt");
			htbl.Add("uiTransmissionFormatValue","_grpTransmission");
			htbl.Add("strTransmissionFormatGroup","_chkLockTransmission");
			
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
			// Adds no section-specific step; the result is whatever the base merge returns.
			return base.ApplyMerge(oSrc, masterKey);
		}
		#endregion
	}
}
