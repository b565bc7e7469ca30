/*
 * Gives typed access to the HandsFreeSetting node of one element document. That node holds
 * operation, push mode, model and the REW, LISTEN and FF pedal values, each a number with its own
 * transferValue attribute, plus the node's group, fixed and transferLock attributes. Every
 * property goes through getValue, getUintValue or setValue with a fixed XPath. GetApplyItems maps
 * each value and its transferValue to one name and maps group and transferLock to another.
 * ApplyMerge forwards straight to the base merge.
 */
using OptionManagement;
using System.Xml;
using System.Collections;

namespace OptionManagement {
  public class CfgDvElmtAdmHandsFree : CfgDvElement {
    /// <summary>
    /// All paths share the one HandsFreeSetting parent, so a document has a single group, fixed and
    /// transferLock for all six values.
    /// </summary>
    private const string strHandsFreeSetOperationXPath                    = "/Element/HandsFreeSetting/Operation";
    private const string strHandsFreeSetPushModeXPath                     = "/Element/HandsFreeSetting/PushMode";
    private const string strHandsFreeSetREWPedalXPath                     = "/Element/HandsFreeSetting/REWPedal";
    private const string strHandsFreeSetLISTENPedalXPath                  = "/Element/HandsFreeSetting/LISTENPedal";
    private const string strHandsFreeSetFFPedalXPath                      = "/Element/HandsFreeSetting/FFPedal";
    /// <summary>
    /// The group and fixed attributes live on HandsFreeSetting itself, not on the individual pedal
    /// elements.
    /// </summary>
    private const string strHandsFreeSettingGroupXPath                    = "/Element/HandsFreeSetting/@group";
    private const string strHandsFreeSettingUserXPath                     = "/Element/HandsFreeSetting/@fixed";
    private const string strHandsFreeSetModelXPath                        = "/Element/HandsFreeSetting/Model";
    /// <summary>
    /// Each transferValue sits on its own value element, so every value and its transferValue are
    /// read and written independently.
    /// </summary>
    private const string strHandsFreeSetOperationTransferValueXPath       = "/Element/HandsFreeSetting/Operation/@transferValue";
    private const string strHandsFreeSetPushModeTransferValueXPath        = "/Element/HandsFreeSetting/PushMode/@transferValue";
    private const string strHandsFreeSetREWPedalTransferValueXPath        = "/Element/HandsFreeSetting/REWPedal/@transferValue";
    private const string strHandsFreeSetLISTENPedalTransferValueXPath     = "/Element/HandsFreeSetting/LISTENPedal/@transferValue";
    private const string strHandsFreeSetFFPedalTransferValueXPath         = "/Element/HandsFreeSetting/FFPedal/@transferValue";
    private const string strHandsFreeSetModelTransferValueXPath           = "/Element/HandsFreeSetting/Model/@transferValue";
    private const string strHandsFreeSettingTransferLockXPath = "/Element/HandsFreeSetting/@transferLock";
    public uint uiHandsFreeSetOperation {
        get { return getUintValue(strHandsFreeSetOperationXPath);}
        set { setValue(strHandsFreeSetOperationXPath, value.ToString());}
    }

    public uint uiHandsFreeSetOperationTransferValue {
        get { return getUintValue(strHandsFreeSetOperationTransferValueXPath);}
        set { setValue(strHandsFreeSetOperationTransferValueXPath, value.ToString());}
    }

    public uint uiHandsFreeSetPushMode {
        get { return getUintValue(strHandsFreeSetPushModeXPath);}
        set { setValue(strHandsFreeSetPushModeXPath, value.ToString());}
    }

    public uint uiHandsFreeSetPushModeTransferValue {
        get { return getUintValue(strHandsFreeSetPushModeTransferValueXPath);}
        set { setValue(strHandsFreeSetPushModeTransferValueXPath, value.ToString());}
    }

    /// <summary>
    /// Each pedal value is stored as decimal text in its own element; for example, setting 2 writes
    /// "2" into REWPedal.
    /// </summary>
    public uint uiHandsFreeSetREWPedal {
        get { return getUintValue(strHandsFreeSetREWPedalXPath);}
        set { setValue(strHandsFreeSetREWPedalXPath, value.ToString());}
    }

    public uint uiHandsFreeSetREWPedalTransferValue {
        get { return getUintValue(strHandsFreeSetREWPedalTransferValueXPath);}
        set { setValue(strHandsFreeSetREWPedalTransferValueXPath, value.ToString());}
    }

    public uint uiHandsFreeSetLISTENPedal {
        get { return getUintValue(strHandsFreeSetLISTENPedalXPath);}
        set { setValue(strHandsFreeSetLISTENPedalXPath, value.ToString());}
    }

    public uint uiHandsFreeSetLISTENPedalTransferValue {
        get { return getUintValue(strHandsFreeSetLISTENPedalTransferValueXPath);}
        set { setValue(strHandsFreeSetLISTENPedalTransferValueXPath, value.ToString());}
    }

    public uint uiHandsFreeSetFFPedal {
        get { return getUintValue(strHandsFreeSetFFPedalXPath);}
        set { setValue(strHandsFreeSetFFPedalXPath, value.ToString());}
    }

    public uint uiHandsFreeSetFFPedalTransferValue {
        get { return getUintValue(strHandsFreeSetFFPedalTransferValueXPath);}
        set { setValue(strHandsFreeSetFFPedalTransferValueXPath, value.ToString());}
    }

    /// <summary>
    /// Group is returned as the attribute's text, without parsing.
    /// </summary>
    public string strHandsFreeSettingGroup {
        get { return getValue(strHandsFreeSettingGroupXPath); }
        set { setValue(strHandsFreeSettingGroupXPath, value); }
    }

    public string strHandsFreeSettingUser {
        get { return getValue(strHandsFreeSettingUserXPath); }
        set { setValue(strHandsFreeSettingUserXPath, value); }
    }

    /// <summary>
    /// A single lock attribute on the parent node applies to all six settings.
    /// </summary>
    public uint uiHandsFreeSettingTransferLock {
        get { return getUintValue( strHandsFreeSettingTransferLockXPath ); }
        set { setValue( strHandsFreeSettingTransferLockXPath, value.ToString() ); }
    }

    public uint uiHandsFreeSetModel {
        get { return getUintValue(strHandsFreeSetModelXPath);}
        set { setValue(strHandsFreeSetModelXPath, value.ToString());}
    }

    public uint uiHandsFreeSetModelTransferValue {
        get { return getUintValue(strHandsFreeSetModelTransferValueXPath);}
        set { setValue(strHandsFreeSetModelTransferValueXPath, value.ToString());}
    }

    /// <summary>
    /// Only passes the document to the base constructor; the class adds no fields of its own.
    /// </summary>
    public CfgDvElmtAdmHandsFree(XmlDocument xmlDoc) : base(xmlDoc) {
        // do nothing
    }

    /// <summary>
    /// Builds a fresh table per call with 14 entries under 7 names. A duplicate key would make
    /// Hashtable.Add throw ArgumentException.
    /// </summary>
    protected override Hashtable GetApplyItems()
    {
        Hashtable applyItems = new Hashtable();
        applyItems.Add("uiHandsFreeSetOperation"        , "grpSelect");
        applyItems.Add("uiHandsFreeSetOperationTransferValue"  , "grpSelect");
        applyItems.Add("uiHandsFreeSetPushMode"  , "grpFootRedal");
        applyItems.Add("uiHandsFreeSetPushModeTransferValue"  , "grpFootRedal");
        // The model pair is filed under panel1, which no other key shares.
        applyItems.Add("uiHandsFreeSetModel"  , "panel1");
        applyItems.Add("uiHandsFreeSetModelTransferValue"  , "panel1");
        applyItems.Add("uiHandsFreeSetFFPedal"                 , "cboFFPedal");
        applyItems.Add("uiHandsFreeSetFFPedalTransferValue"    , "cboFFPedal");
        applyItems.Add("uiHandsFreeSetREWPedal"                 , "cboREWPedal");
        applyItems.Add("uiHandsFreeSetREWPedalTransferValue"    , "cboREWPedal");
        applyItems.Add("uiHandsFreeSetLISTENPedal"                 , "cboLISTENPedal");
        applyItems.Add("uiHandsFreeSetLISTENPedalTransferValue"    , "cboLISTENPedal");
        // strHandsFreeSettingUser, the fixed attribute, has no entry here.
        applyItems.Add("strHandsFreeSettingGroup"              , "chkHandsFreeSettingLock");
        applyItems.Add("uiHandsFreeSettingTransferLock"        , "chkHandsFreeSettingLock");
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
