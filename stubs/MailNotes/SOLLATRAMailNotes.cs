// Stand-in for the Lotus Notes mail client (host: Notes, nnotes.dll): mail kept in the local store "notes"; Notes names abbreviated like the Notes API does.
using System;
using DSS.Mail;
using Stubs.MailStore;

namespace DSS.Mail.Notes
{
	public class SOLLATRAMailNotes : LocalStoreMail
	{
		/// <summary>The facade hands in its logger (DSS.DSSLogger.IDssLog); the stand-in writes no log.</summary>
		public SOLLATRAMailNotes(object logger) : base("notes", EnumDSSMailResult.ENOTESNSFDbOpenError, EnumDSSMailResult.ENOTESMailCreateMessageError,
			EnumDSSMailResult.ENOTESNIFReadEntriesError, EnumDSSMailResult.ENotesCanNotFindAttachFile, EnumDSSMailResult.ENOTENSFNoteDeleteError,
			EnumDSSMailResult.ENOTESNAMEGetAddressBooksError) { }

		/// <summary>
		/// Canonical Notes name to its abbreviated form ("CN=Taro Yamada/OU=Sales/O=Acme" to "Taro Yamada/Sales/Acme");
		/// other text (an Internet address) comes back unchanged.
		/// </summary>
		public static string ConvAddress(string addressName)
		{
			if (string.IsNullOrEmpty(addressName) || addressName.IndexOf('=') < 0) return addressName;
			string[] parts = addressName.Split('/');
			for (int i = 0; i < parts.Length; i++)
			{
				int eq = parts[i].IndexOf('=');
				if (eq > 0 && eq <= 2) parts[i] = parts[i].Substring(eq + 1);
			}
			return string.Join("/", parts);
		}
	}
}
