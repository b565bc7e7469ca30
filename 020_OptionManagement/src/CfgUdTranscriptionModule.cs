/*
 * Gives typed access to the update-check settings under
 * /TranscriptionModule/TranscriptionModuleUpdate, storing every value in the XML document handed
 * to the base constructor through getValue and setValue. The @group and @fixed attributes pass
 * through as strings. The automatic-check flag and the check interval are parsed as uint, with
 * 2147483647 returned for text that will not parse. GetApplyItems supplies the property-to-control
 * pairs, and ApplyMerge defers entirely to CfgElementBase.
 */
using System.Xml;
using System.Collections;

namespace OptionManagement
{
	public class CfgUdTranscriptionModule : CfgElementBase
	{
		#region fields
		const string strTranscriptionModuleUpdateGroupXPath = "/TranscriptionModule/TranscriptionModuleUpdate/@group";
		const string strTranscriptionModuleUpdateUserXPath = "/TranscriptionModule/TranscriptionModuleUpdate/@fixed";
		const string strTranscriptionModuleUpdateAutoXPath = "/TranscriptionModule/TranscriptionModuleUpdate/CheckForTheUpdateAutomatically";
		const string strTranscriptionModuleUpdateIntervalXPath = "/TranscriptionModule/TranscriptionModuleUpdate/CheckInterval";
		#endregion

		#region properties
		public string strTranscriptionModuleUpdateGroup
		{
			set{ setValue( strTranscriptionModuleUpdateGroupXPath, value );}
			get{ return getValue( strTranscriptionModuleUpdateGroupXPath );}
		}

		public string strTranscriptionModuleUpdateUser
		{
			set{ setValue( strTranscriptionModuleUpdateUserXPath, value );}
			get{ return getValue( strTranscriptionModuleUpdateUserXPath );}
		}
		
		/// <summary>
		/// The stored text must be a plain non-negative integer no larger than 4294967295.
		/// Otherwise, for example with "", "abc" or "-5", the getter returns int.MaxValue,
		/// 2147483647.
		/// </summary>
		public uint uiTranscriptionModuleUpdateAuto
		{
			set{ setValue( strTranscriptionModuleUpdateAutoXPath,value.ToString());}
			get{ uint iTmp;
			     if (!uint.TryParse( getValue(strTranscriptionModuleUpdateAutoXPath),out iTmp))
			     {
			     	iTmp = int.MaxValue;
			     }
			     return iTmp;
			}
		}
		
		public uint uiTranscriptionModuleUpdateInterval
		{
			set{ setValue( strTranscriptionModuleUpdateIntervalXPath,value.ToString());}
			get{ uint iTmp;
			     if (!uint.TryParse( getValue(strTranscriptionModuleUpdateIntervalXPath),out iTmp))
			     {
			     	iTmp = int.MaxValue;
			     }
			     return iTmp;}
		}
		#endregion

		#region constructors
		public CfgUdTranscriptionModule(XmlDocument xmlDoc):base(xmlDoc)
		{
		}
		#endregion

		#region methods
		/// <summary>
		/// Only three properties are listed; strTranscriptionModuleUpdateUser is left out of the
		/// mapping.
		/// </summary>
		override protected Hashtable GetApplyItems( )
		{
			// コントロール名とプロパティ名のマッピング
			Hashtable htRet = new Hashtable();
			htRet.Add( "uiTranscriptionModuleUpdateAuto",  "chkAutoUpdateSetting" );
			htRet.Add( "uiTranscriptionModuleUpdateInterval", "updwnInterval" );
			htRet.Add( "strTranscriptionModuleUpdateGroup", "chkUpdateGroupLock" );
			return htRet;
		}
		// ApplyMerge
		public override bool ApplyMerge( CfgElementBase oSrc,  Hashtable masterKey )
		{
			// The override adds nothing, so merging behaves exactly as in CfgElementBase.
			return base.ApplyMerge( oSrc, masterKey );
		}
		#endregion
	}
}
