/*
 * Converts an address name by passing it to SOLLATRAMailNotes.ConvAddress.
 */
using DSS.Mail.Notes;

namespace DSS.Mail
{
    public class NotesAddressConv
    {
        public static string ConvAddress(string addressName)
        {
            return SOLLATRAMailNotes.ConvAddress(addressName);
        }
    }
}
