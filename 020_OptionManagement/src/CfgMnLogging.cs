/*
 * Maps two logging blocks of an options XmlDocument to properties. UserOperation holds a flag, a
 * log file location and a file name prefix and suffix; Encryption holds a flag and a log file.
 * Each block also carries @group and @fixed attributes. Every property passes straight through to
 * getValue, getUintValue or setValue on a constant absolute XPath, with numbers stored as decimal
 * text. Only two encryption entries are registered for the base merge.
 */
using System.Xml;
using DSS.DSSLogger;
using System.Collections;

namespace OptionManagement
{
	/// <summary>
	/// ユーザ操作(ログ）。
	/// LogFileLocation
	/// LogFileNamePrefix
	/// </summary>
	public class CfgMnLogging : CfgElementBase
	{

		#region XPath
		private const string strUserOperationXPath=@"/Logging/UserOperation/OperationLogging";
		private const string strUserOperationGroupXPath=@"/Logging/UserOperation/@group";
		private const string strUserOperationUserXPath=@"/Logging/UserOperation/@fixed";
		
		/// <summary>
		/// These three paths sit under UserOperation, and none of the properties built on them has
		/// an entry in GetApplyItems.
		/// </summary>
		private const string strLocationXPath=@"/Logging/UserOperation/LogFileLocation";
		private const string strFileNamePrefixXPath=@"/Logging/UserOperation/LogFileNamePrefix";
		private const string strFileNameSuffixXPath=@"/Logging/UserOperation/LogFileNameSuffix";

		private const string strEncryptionGroupXPath=@"/Logging/Encryption/@group";
		private const string strEncryptionUserXPath=@"/Logging/Encryption/@fixed";

		/// <summary>
		/// Encryption element paths; strLogFile below uses EncryptionLogFile, not a UserOperation
		/// path.
		/// </summary>
		private const string strEncryptionXPath=@"/Logging/Encryption/EncryptionLogging";
		private const string strEncryptionLogFileXPath=@"/Logging/Encryption/EncryptionLogFile";


		
		#endregion
		#region Constractor
		public CfgMnLogging(XmlDocument xmlDoc)
			: base(xmlDoc)
		{
		}
		#endregion

		#region public

		public string strUserOperationGroup
		{
			get
			{
				return getValue(strUserOperationGroupXPath);
			}
			set
			{
				setValue(strUserOperationGroupXPath, value);
			}
		}

		public string strUserOperationUser
		{
			get
			{
				return getValue(strUserOperationUserXPath);
			}
			set
			{
				setValue(strUserOperationUserXPath, value);
			}
		}

		public uint uiUserOperation
		{
			get
			{
				return getUintValue(strUserOperationXPath);
			}
			set
			{
				setValue(strUserOperationXPath, value.ToString());
			}
		}

		public string strLocation
		{
			get
			{
				return getValue(strLocationXPath);
			}
			set
			{
				setValue(strLocationXPath, value);
			}
		}

		public string strFileNamePrefix
		{
			get
			{
				return getValue(strFileNamePrefixXPath);
			}
			set
			{
				setValue(strFileNamePrefixXPath, value);
			}
		}

		public string strFileNameSuffix
		{
			get
			{
				return getValue(strFileNameSuffixXPath);
			}
			set
			{
				setValue(strFileNameSuffixXPath, value);
			}
		}

		public string strEncryptionGroup
		{
			get
			{
				return getValue(strEncryptionGroupXPath);
			}
			set
			{
				setValue(strEncryptionGroupXPath, value);
			}
		}

		public string strEncryptionUser
		{
			get
			{
				return getValue(strEncryptionUserXPath);
			}
			set
			{
				setValue(strEncryptionUserXPath, value);
			}
		}

		public uint uiEncryption
		{
			get
			{
				return getUintValue(strEncryptionXPath);
			}
			set
			{
				setValue(strEncryptionXPath, value.ToString());
			}
		}
		
		/// <summary>
		/// Despite its short name, this property reads and writes the Encryption block's
		/// EncryptionLogFile element.
		/// </summary>
		public string strLogFile
		{
			get
			{
				return getValue(strEncryptionLogFileXPath);
			}
			set
			{
				setValue(strEncryptionLogFileXPath, value);
			}
		}

		#endregion

		#region protected

		protected override Hashtable GetApplyItems()
		{
			// Keys are property names as strings. Only uiEncryption and strLogFile are listed; the
			// UserOperation properties and both @group and @fixed pairs are not in the table.
			Hashtable htbl = new Hashtable();
			htbl.Add("uiEncryption","chkEnableEncryption");
			htbl.Add("strLogFile","txtLogFileName");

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
