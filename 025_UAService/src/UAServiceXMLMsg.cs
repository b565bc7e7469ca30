/*
 * Numbers the message kinds for inside and outside traffic, plus result codes where OK is 0 and
 * failures sit in the 1200s.
 */
namespace UAService
{
    /// <summary>
    /// Because MessageBroken is 0, a default or zero-initialized value of either message enum reads
    /// as a broken message.
    /// </summary>
    public enum InsideXML : int
    {
        MessageBroken = 0,  // Not defined message
        Login,
        Logout,
        GetInfo,
        RegUpdate,
        AccessCheck,
    }

    public enum OutsideXML : int
    {
        MessageBroken = 0,  // Not defined message
        SendReg,
        QueryReg,
    }

    public enum ResultCode : int
    {
        OK = 0,
        LicenseOver = 1201,
        LicenseStackOverflow = 1202,
        CannotGetLicense = 1203,
        CannotSetLicense = 1204,
        NonRegisteredLicense = 1205,
        DMLicenseFailed = 1210,
        TMLicenseFailed = 1211,
        AllLicenseFailed = 1212,
        DMLicenseAlready = 1213,
        TMLicenseAlready = 1214,
        AllLicenseAlready = 1215,
        CannotDelAccount = 1220,
        CannotGetAccount = 1221,
        CannotSetAccount = 1222,
        UnknownXML = 1230,
    }

}
