/*
 * Returns the MAPI service name string for the given profile name.
 */
using DSS.Mail.Mapi;

namespace DSS.Mail
{
    public class MapiProtocol
    {
        // プロファイルのサービス名を取得する
        public static string GetMapiProtocol(string profileName)
        {
            return MapiServiceNameIFWrapper.GetServiceString(profileName);
        }
    }
}
