/*
 * Gives typed access to the security settings of one element document. These are a PIN code string
 * at /Element/PINcode and, under Authentication, the authentication mode, timing, try count and
 * UIN mode, each with a transferValue attribute, plus that node's group, fixed and transferLock
 * attributes. Properties read and write fixed XPaths through the base helpers. GetApplyItems maps
 * each Authentication value and its transferValue to one name and maps group and transferLock to
 * another, and ApplyMerge forwards to the base merge.
 */
using OptionManagement;
using System.Xml;
using System.Collections;

namespace OptionManagement {
  public class CfgDvElmtAdmSecurity : CfgDvElement {
    /// <summary>
    /// PINcode sits directly under /Element, outside Authentication, so it has no transferValue,
    /// group or lock of its own and no entry in GetApplyItems.
    /// </summary>
    private const string strPINcodeXPath                  = "/Element/PINcode";
    private const string strAuthenticationGroupXPath      = "/Element/Authentication/@group";
    private const string strAuthenticationUserXPath       = "/Element/Authentication/@fixed";
    /// <summary>
    /// Despite PINcode in its name, this constant addresses AuthenticationMode, a number, not the
    /// PIN string above.
    /// </summary>
    private const string strAuthenticationPINcodeXPath    = "/Element/Authentication/AuthenticationMode";
    private const string strAuthenticationTimingXPath     = "/Element/Authentication/AuthenticationTiming";
    /// <summary>
    /// The MistakeCount properties map to AuthenticationTryCount, and the UINUnlock properties map
    /// to UINMode.
    /// </summary>
    private const string strMistakeCountXPath             = "/Element/Authentication/AuthenticationTryCount";
    private const string strUINUnlockXPath                = "/Element/Authentication/UINMode";
    private const string strAuthenticationTransferLockXPath                = "/Element/Authentication/@transferLock";
    private const string strAuthenticationPINcodeTransferValueXPath        = "/Element/Authentication/AuthenticationMode/@transferValue";
    private const string strAuthenticationTimingTransferValueXPath         = "/Element/Authentication/AuthenticationTiming/@transferValue";
    private const string strMistakeCountTransferValueXPath                 = "/Element/Authentication/AuthenticationTryCount/@transferValue";
    private const string strUINUnlockTransferValueXPath                    = "/Element/Authentication/UINMode/@transferValue";
    /// <summary>
    /// The PIN code is returned exactly as the element text, with no numeric conversion.
    /// </summary>
    public string strPINcode {
        get { return getValue(strPINcodeXPath);}
        set { setValue(strPINcodeXPath, value);}
    }

    public string strAuthenticationGroup {
        get { return getValue(strAuthenticationGroupXPath); }
        set { setValue(strAuthenticationGroupXPath, value); }
    }

    public string strAuthenticationUser {
        get { return getValue(strAuthenticationUserXPath); }
        set { setValue(strAuthenticationUserXPath, value); }
    }

    public uint uiAuthenticationTransferLock {
        get { return getUintValue( strAuthenticationTransferLockXPath ); }
        set { setValue( strAuthenticationTransferLockXPath, value.ToString() ); }
    }

    public uint uiAuthenticationPINcode {
        get { return getUintValue(strAuthenticationPINcodeXPath);}
        set { setValue(strAuthenticationPINcodeXPath, value.ToString());}
    }

    public uint uiAuthenticationPINcodeTransferValue {
        get { return getUintValue(strAuthenticationPINcodeTransferValueXPath);}
        set { setValue(strAuthenticationPINcodeTransferValueXPath, value.ToString());}
    }

    public uint uiAuthenticationTiming {
        get { return getUintValue(strAuthenticationTimingXPath);}
        set { setValue(strAuthenticationTimingXPath, value.ToString());}
    }

    public uint uiAuthenticationTimingTransferValue {
        get { return getUintValue(strAuthenticationTimingTransferValueXPath);}
        set { setValue(strAuthenticationTimingTransferValueXPath, value.ToString());}
    }

    /// <summary>
    /// Written as decimal text; for example, 3 becomes "3" in AuthenticationTryCount.
    /// </summary>
    public uint uiMistakeCount {
        get { return getUintValue(strMistakeCountXPath);}
        set { setValue(strMistakeCountXPath, value.ToString());}
    }

    public uint uiMistakeCountTransferValue {
        get { return getUintValue(strMistakeCountTransferValueXPath);}
        set { setValue(strMistakeCountTransferValueXPath, value.ToString());}
    }

    public uint uiUINUnlock {
        get { return getUintValue(strUINUnlockXPath);}
        set { setValue(strUINUnlockXPath, value.ToString());}
    }

    public uint uiUINUnlockTransferValue {
        get { return getUintValue(strUINUnlockTransferValueXPath);}
        set { setValue(strUINUnlockTransferValueXPath, value.ToString());}
    }

    public CfgDvElmtAdmSecurity(XmlDocument xmlDoc) : base(xmlDoc) {
        // do nothing
    }
    /// <summary>
    /// Returns 10 entries under 5 names. strPINcode and strAuthenticationUser have no entry.
    /// </summary>
    protected override Hashtable GetApplyItems()
    {
        Hashtable applyItems = new Hashtable();
        applyItems.Add("uiAuthenticationPINcode", "chkPINEffective");
        applyItems.Add("uiAuthenticationPINcodeTransferValue", "chkPINEffective");
        applyItems.Add("uiAuthenticationTiming", "grpAuthentication");
        applyItems.Add("uiAuthenticationTimingTransferValue", "grpAuthentication");
        applyItems.Add("uiMistakeCount", "updwnErrCount");
        applyItems.Add("uiMistakeCountTransferValue", "updwnErrCount");
        applyItems.Add("uiUINUnlock", "chkReleaceByUINCode");
        applyItems.Add("uiUINUnlockTransferValue", "chkReleaceByUINCode");
        applyItems.Add("strAuthenticationGroup", "chkAuthenticationLock");
        applyItems.Add("uiAuthenticationTransferLock", "chkAuthenticationLock");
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
