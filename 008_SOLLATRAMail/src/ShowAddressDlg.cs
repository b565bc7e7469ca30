/*
 * Returns an IDSSMailShowAddressDlg for MAPIEX (TorleVikA) or MAPI (TorleVik), built with no
 * logger. Any other type returns null, so callers must check for null.
 */
using DSS.Mail.Notes;
using DSS.Mail.Mapi;

namespace DSS.Mail
{
    public class ShowAddressDlg
    {
        public static IDSSMailShowAddressDlg Create(EnumMailType eType)
        {
            switch (eType)
            {
                case EnumMailType.MAPIEX:
                    return new TorleVikA();
                case EnumMailType.MAPI:
                    return new TorleVik();
            }
            return null;
        }
    }
}
