using SOLLATRA.Mail.Mapi;

namespace SOLLATRA.Mail
{
    public class MapiProtocol
    {
        // プロファイルのサービス名を取得する
        public static string GetMapiProtocol(string profileName)
        {
            // Returns whatever the wrapper reports for the named profile; no checks are made here.
            return MapiServiceNameIFWrapper.GetServiceString(profileName);
        }
    }
}
