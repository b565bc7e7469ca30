/*
 * Maps the update-check settings under /DictationModule/DictationModuleUpdate onto typed
 * properties. The properties read and write the XML document given to the base constructor,
 * through the base class's getValue and setValue. The two numeric properties parse the stored text
 * as uint and fall back to 2147483647 when it will not parse. GetApplyItems pairs three of the
 * property names with control names, and ApplyMerge passes straight through to the base
 * implementation.
 */
using System.Xml;
using System.Collections;

namespace OptionManagement
{
	public class CfgUdDictationModule : CfgElementBase
	{
		#region fields
		const string strDictationModuleUpdateGroupXPath = "/DictationModule/DictationModuleUpdate/@group";
		const string strDictationModuleUpdateUserXPath = "/DictationModule/DictationModuleUpdate/@fixed";
		const string strDictationModuleUpdateAutoXPath = "/DictationModule/DictationModuleUpdate/CheckForTheUpdateAutomatically";
		const string strDictationModuleUpdateIntervalXPath = "/DictationModule/DictationModuleUpdate/CheckInterval";
		#endregion

		#region properties
		public string strDictationModuleUpdateGroup
		{
			set{ setValue( strDictationModuleUpdateGroupXPath, value );}
			get{ return getValue( strDictationModuleUpdateGroupXPath );}
		}

		public string strDictationModuleUpdateUser
		{
			set{ setValue( strDictationModuleUpdateUserXPath, value );}
			get{ return getValue( strDictationModuleUpdateUserXPath );}
		}
		
		/// <summary>
		/// A null, empty or non-numeric text fails uint.TryParse, as does a negative one such as
		/// "-1" or one above 4294967295, so the getter returns int.MaxValue, 2147483647. The text
		/// "30" returns 30.
		/// </summary>
		public uint uiDictationModuleUpdateAuto
		{
			set{ setValue( strDictationModuleUpdateAutoXPath,value.ToString());}
			get{ uint iTmp;
			     if (!uint.TryParse( getValue(strDictationModuleUpdateAutoXPath),out iTmp))
			     {
			     	iTmp = int.MaxValue;
			     }
			     return iTmp;
			}
		}
		
		public uint uiDictationModuleUpdateInterval
		{
			set{ setValue( strDictationModuleUpdateIntervalXPath,value.ToString());}
			get{ uint iTmp;
			     if (!uint.TryParse( getValue(strDictationModuleUpdateIntervalXPath),out iTmp))
			     {
			     	iTmp = int.MaxValue;
			     }
			     return iTmp;}
		}
		#endregion

		#region constructors
		public CfgUdDictationModule(XmlDocument xmlDoc):base(xmlDoc)
		{
		}
		#endregion

		#region methods
		/// <summary>
		/// Keys are this class's property names and values are control names;
		/// strDictationModuleUpdateUser has no entry.
		/// </summary>
		override protected Hashtable GetApplyItems( )
		{
			// コントロール名とプロパティ名のマッピング
			Hashtable htRet = new Hashtable();
			htRet.Add( "uiDictationModuleUpdateAuto",  "chkAutoUpdateSetting" );
			htRet.Add( "uiDictationModuleUpdateInterval", "updwnInterval" );
			htRet.Add( "strDictationModuleUpdateGroup", "chkUpdateGroupLock" );
			return htRet;
		}
		
		// ApplyMerge
		public override bool ApplyMerge( CfgElementBase oSrc,  Hashtable masterKey )
		{
			return base.ApplyMerge( oSrc, masterKey );
		}
		#endregion
	}

}
