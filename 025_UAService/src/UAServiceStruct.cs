/*
 * Defines a queued account entry, an int-to-bool license callback and an address-and-port pair.
 */
namespace UAService
{
    public struct AccountQueueStruct
    {
        public AccountInfoStruct AccInfo;
        public bool blnAlways;
    }

    public delegate bool LicenseNotice(int ilnNotice);

    public struct LmInfoStruct
    {
        public string strAddress;
        public int nPort;
    }
}
