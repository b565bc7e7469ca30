/*
 * Exposes the settings of one element document as typed properties, each reading or writing a
 * fixed XPath through the base helpers getValue, getUintValue and setValue. The settings sit in
 * four nodes under /Element: Permission, SplashMessage, SlideSwitchGuide and Alarm. Each node has
 * group, fixed and transferLock attributes, and each setting has a transferValue attribute beside
 * its value. GetApplyItems maps property names to other names: a value and its transferValue get
 * one name, and a node's group and transferLock get another. ApplyMerge forwards straight to the
 * base merge.
 */
using OptionManagement;
using System.Xml;
using System.Collections;

namespace OptionManagement {
  public class CfgDvElmtAdmGeneral : CfgDvElement {
    private const string strPermissionGroupXPath                  = "/Element/Permission/@group";
    private const string strPermissionUserXPath                   = "/Element/Permission/@fixed";
    private const string strPermissionFileDeleteXPath             = "/Element/Permission/DeletePermission";
    private const string strPermissionMenuSettingXPath            = "/Element/Permission/MenuPermission";
    private const string strPermissionRewButtonXPath              = "/Element/Permission/RewPermission";
    private const string strSplashMessageGroupXPath               = "/Element/SplashMessage/@group";
    private const string strSplashMessageUserXPath                = "/Element/SplashMessage/@fixed";
    private const string strSplashMessageValueXPath               = "/Element/SplashMessage/SplashType";
    private const string strSplashMessageCustomXPath              = "/Element/SplashMessage/CustomMessage";
    private const string strSlideSwitchGuideGroupXPath            = "/Element/SlideSwitchGuide/@group";
    private const string strSlideSwitchGuideUserXPath             = "/Element/SlideSwitchGuide/@fixed";
    /// <summary>
    /// Unlike the other settings, the slide switch guide value is the SlideSwitchGuide element
    /// itself. Its text, group, fixed, transferLock and transferValue therefore all sit on one
    /// element.
    /// </summary>
    private const string strSlideSwitchGuideXPath                 = "/Element/SlideSwitchGuide";
    private const string strAlarmGroupXPath                       = "/Element/Alarm/@group";
    private const string strAlarmUserXPath                        = "/Element/Alarm/@fixed";
    private const string strAlarmErrorXPath                       = "/Element/Alarm/AlarmError";
    private const string strAlarmPreendXPath                      = "/Element/Alarm/AlarmPreEnd";
    private const string strAlarmImportantXPath                   = "/Element/Alarm/AlarmImportant";
    private const string strAlarmGeneralXPath                     = "/Element/Alarm/AlarmGeneral";
    /// <summary>
    /// Each transferValue path hangs off the value element it belongs to, so a value and its
    /// transferValue are read and written separately.
    /// </summary>
    private const string strPermissionFileDeleteTransferValueXPath            = "/Element/Permission/DeletePermission/@transferValue";
    private const string strPermissionMenuSettingTransferValueXPath           = "/Element/Permission/MenuPermission/@transferValue";
    private const string strPermissionRewButtonTransferValueXPath             = "/Element/Permission/RewPermission/@transferValue";
    private const string strSplashMessageValueTransferValueXPath              = "/Element/SplashMessage/SplashType/@transferValue";
    private const string strSplashMessageCustomTransferValueXPath             = "/Element/SplashMessage/CustomMessage/@transferValue";
    private const string strSlideSwitchGuideTransferValueXPath                = "/Element/SlideSwitchGuide/@transferValue";
    private const string strAlarmErrorTransferValueXPath                      = "/Element/Alarm/AlarmError/@transferValue";
    private const string strAlarmPreendTransferValueXPath                     = "/Element/Alarm/AlarmPreEnd/@transferValue";
    private const string strAlarmImportantTransferValueXPath                  = "/Element/Alarm/AlarmImportant/@transferValue";
    private const string strAlarmGeneralTransferValueXPath                    = "/Element/Alarm/AlarmGeneral/@transferValue";
    /// <summary>
    /// Lock attributes sit on the four parent nodes, one per group of settings, and not on the
    /// individual values.
    /// </summary>
    private const string strPermissionTransferLockXPath         = "/Element/Permission/@transferLock";
    private const string strSplashMessageTransferLockXPath      = "/Element/SplashMessage/@transferLock";
    private const string strSlideSwitchGuideTransferLockXPath   = "/Element/SlideSwitchGuide/@transferLock";
    private const string strAlarmTransferLockXPath              = "/Element/Alarm/@transferLock";
    /// <summary>
    /// Group and fixed come back as raw strings through getValue, with no number conversion.
    /// </summary>
    public string strPermissionGroup {
            get { return getValue( strPermissionGroupXPath );}
            set { setValue( strPermissionGroupXPath, value );}
    }

    public string strPermissionUser {
        get { return getValue( strPermissionUserXPath ); }
        set { setValue( strPermissionUserXPath, value ); }
    }

    /// <summary>
    /// Numeric properties are read through getUintValue and written as value.ToString(); for
    /// example, 5 is stored as "5".
    /// </summary>
    public uint uiPermissionTransferLock {
        get { return getUintValue( strPermissionTransferLockXPath ); }
        set { setValue( strPermissionTransferLockXPath, value.ToString() ); }
    }

    public uint uiPermissionFileDelete {
        get { return getUintValue(strPermissionFileDeleteXPath);}
        set { setValue(strPermissionFileDeleteXPath, value.ToString());}
    }

    public uint uiPermissionFileDeleteTransferValue {
        get { return getUintValue(strPermissionFileDeleteTransferValueXPath);}
        set { setValue(strPermissionFileDeleteTransferValueXPath, value.ToString());}
    }

    public uint uiPermissionMenuSetting {
        get { return getUintValue(strPermissionMenuSettingXPath);}
        set { setValue(strPermissionMenuSettingXPath, value.ToString());}
    }

    public uint uiPermissionMenuSettingTransferValue {
        get { return getUintValue(strPermissionMenuSettingTransferValueXPath);}
        set { setValue(strPermissionMenuSettingTransferValueXPath, value.ToString());}
    }

    public uint uiPermissionRewButton {
        get { return getUintValue(strPermissionRewButtonXPath);}
        set { setValue(strPermissionRewButtonXPath, value.ToString());}
    }

    public uint uiPermissionRewButtonTransferValue {
        get { return getUintValue(strPermissionRewButtonTransferValueXPath);}
        set { setValue(strPermissionRewButtonTransferValueXPath, value.ToString());}
    }

    public string strSplashMessageGroup {
            get { return getValue( strSplashMessageGroupXPath ); }
            set { setValue( strSplashMessageGroupXPath, value ); }
    }

    public string strSplashMessageUser {
        get { return getValue( strSplashMessageUserXPath ); }
        set { setValue( strSplashMessageUserXPath, value ); }
    }

    public uint uiSplashMessageTransferLock {
        get { return getUintValue( strSplashMessageTransferLockXPath ); }
        set { setValue( strSplashMessageTransferLockXPath, value.ToString() ); }
    }

    public uint uiSplashMessageValue {
        get { return getUintValue(strSplashMessageValueXPath);}
        set { setValue(strSplashMessageValueXPath, value.ToString());}
    }

    public uint uiSplashMessageValueTransferValue {
        get { return getUintValue(strSplashMessageValueTransferValueXPath);}
        set { setValue(strSplashMessageValueTransferValueXPath, value.ToString());}
    }

    /// <summary>
    /// Apart from the group and fixed attributes, the custom message is the only text setting here,
    /// and it is stored as given without conversion.
    /// </summary>
    public string strSplashMessageCustom {
        get { return getValue(strSplashMessageCustomXPath);}
        set { setValue(strSplashMessageCustomXPath, value);}
    }

    public uint uiSplashMessageCustomTransferValue {
        get { return getUintValue(strSplashMessageCustomTransferValueXPath);}
        set { setValue(strSplashMessageCustomTransferValueXPath, value.ToString());}
    }

    public string strSlideSwitchGuideGroup {
        get { return getValue( strSlideSwitchGuideGroupXPath ); }
        set { setValue( strSlideSwitchGuideGroupXPath, value ); }
    }

    public string strSlideSwitchGuideUser {
        get { return getValue( strSlideSwitchGuideUserXPath ); }
        set { setValue( strSlideSwitchGuideUserXPath, value ); }
    }

    public uint uiSlideSwitchGuideTransferLock {
        get { return getUintValue( strSlideSwitchGuideTransferLockXPath ); }
        set { setValue( strSlideSwitchGuideTransferLockXPath, value.ToString() ); }
    }

    public uint uiSlideSwitchGuide {
        get { return getUintValue(strSlideSwitchGuideXPath);}
        set { setValue(strSlideSwitchGuideXPath, value.ToString());}
    }

    /// <summary>
    /// This attribute lives on the same SlideSwitchGuide element as the value above.
    /// </summary>
    public uint uiSlideSwitchGuideTransferValue {
        get { return getUintValue(strSlideSwitchGuideTransferValueXPath);}
        set { setValue(strSlideSwitchGuideTransferValueXPath, value.ToString());}
    }

    public string strAlarmGroup {
            get { return getValue( strAlarmGroupXPath ); }
            set { setValue( strAlarmGroupXPath, value ); }
    }

    public string strAlarmUser {
        get { return getValue( strAlarmUserXPath ); }
        set { setValue( strAlarmUserXPath, value ); }
    }

    /// <summary>
    /// The Alarm lock is a single attribute for all four alarm values below.
    /// </summary>
    public uint uiAlarmTransferLock {
        get { return getUintValue( strAlarmTransferLockXPath ); }
        set { setValue( strAlarmTransferLockXPath, value.ToString() ); }
    }

    public uint uiAlarmError {
        get { return getUintValue(strAlarmErrorXPath);}
        set { setValue(strAlarmErrorXPath, value.ToString());}
    }

    public uint uiAlarmErrorTransferValue {
        get { return getUintValue(strAlarmErrorTransferValueXPath);}
        set { setValue(strAlarmErrorTransferValueXPath, value.ToString());}
    }

    /// <summary>
    /// The Preend properties and constants map to the AlarmPreEnd element.
    /// </summary>
    public uint uiAlarmPreend {
        get { return getUintValue(strAlarmPreendXPath);}
        set { setValue(strAlarmPreendXPath, value.ToString());}
    }

    public uint uiAlarmPreendTransferValue {
        get { return getUintValue(strAlarmPreendTransferValueXPath);}
        set { setValue(strAlarmPreendTransferValueXPath, value.ToString());}
    }

    public uint uiAlarmImportant {
        get { return getUintValue(strAlarmImportantXPath);}
        set { setValue(strAlarmImportantXPath, value.ToString());}
    }

    public uint uiAlarmImportantTransferValue {
        get { return getUintValue(strAlarmImportantTransferValueXPath);}
        set { setValue(strAlarmImportantTransferValueXPath, value.ToString());}
    }

    public uint uiAlarmGeneral {
        get { return getUintValue(strAlarmGeneralXPath);}
        set { setValue(strAlarmGeneralXPath, value.ToString());}
    }

    public uint uiAlarmGeneralTransferValue {
        get { return getUintValue(strAlarmGeneralTransferValueXPath);}
        set { setValue(strAlarmGeneralTransferValueXPath, value.ToString());}
    }

    /// <summary>
    /// Only passes the document to the base constructor; the class adds no fields of its own.
    /// </summary>
    public CfgDvElmtAdmGeneral(XmlDocument xmlDoc) : base(xmlDoc) {
        // do nothing
    }
    /// <summary>
    /// Builds a new table on each call, keyed by property name. Hashtable.Add throws
    /// ArgumentException on a repeated key, so each property can appear only once, while several
    /// keys may share one value.
    /// </summary>
    protected override Hashtable GetApplyItems()
    {
        Hashtable applyItems = new Hashtable();
        // A setting's value and its transferValue map to the same name.
        applyItems.Add("uiPermissionFileDelete"             , "chkProhibitDelFile");
        applyItems.Add("uiPermissionFileDeleteTransferValue", "chkProhibitDelFile");
        applyItems.Add("uiPermissionMenuSetting"                , "chkProhibitSetMenu");
        applyItems.Add("uiPermissionMenuSettingTransferValue"   , "chkProhibitSetMenu");
        applyItems.Add("uiPermissionRewButton"              , "chkProhibitSetRew");
        applyItems.Add("uiPermissionRewButtonTransferValue" , "chkProhibitSetRew");
        // The lock pair joins the group attribute with transferLock. The fixed-attribute
        // properties, such as strPermissionUser, have no entry for any of the four nodes.
        applyItems.Add("strPermissionGroup"                 , "chkPermissionLock");
        applyItems.Add("uiPermissionTransferLock"              , "chkPermissionLock");
        applyItems.Add("uiSplashMessageValue"               , "grpSplashMessage");
        applyItems.Add("uiSplashMessageValueTransferValue"  , "grpSplashMessage");
        // The custom message text gets its own name, separate from the splash type chosen by
        // uiSplashMessageValue.
        applyItems.Add("strSplashMessageCustom"             , "txtCustom");
        applyItems.Add("uiSplashMessageCustomTransferValue" , "txtCustom");
        applyItems.Add("strSplashMessageGroup"              , "chkSplashMessageLock");
        applyItems.Add("uiSplashMessageTransferLock"        , "chkSplashMessageLock");
        applyItems.Add("uiSlideSwitchGuide"                 , "grpSlideSwitchGuide");
        applyItems.Add("uiSlideSwitchGuideTransferValue"    , "grpSlideSwitchGuide");
        applyItems.Add("strSlideSwitchGuideGroup"           , "chkSlideSwitchGuideLock");
        applyItems.Add("uiSlideSwitchGuideTransferLock"     , "chkSlideSwitchGuideLock");
        // Alarm entries are listed as Error, Important, PreEnd, General. A Hashtable keeps no
        // order, so the listing order carries no meaning.
        applyItems.Add("uiAlarmError"                       , "chkError");
        applyItems.Add("uiAlarmErrorTransferValue"          , "chkError");
        applyItems.Add("uiAlarmImportant"                   , "chkImportant");
        applyItems.Add("uiAlarmImportantTransferValue"      , "chkImportant");
        applyItems.Add("uiAlarmPreend"                      , "chkPreEnd");
        applyItems.Add("uiAlarmPreendTransferValue"         , "chkPreEnd");
        applyItems.Add("uiAlarmGeneral"                     , "chkGeneral");
        applyItems.Add("uiAlarmGeneralTransferValue"        , "chkGeneral");
        applyItems.Add("strAlarmGroup"                      , "chkAlarmLock");
        applyItems.Add("uiAlarmTransferLock"                , "chkAlarmLock");
        // Returns 28 entries under 14 names, two properties per name.
        return applyItems;
    }

    /// <summary>
    /// Forwards oSrc and masterKey unchanged and returns the base result.
    /// </summary>
    public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey) {
        return base.ApplyMerge( oSrc, masterKey );
        }
    }
}
