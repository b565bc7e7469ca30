// Stand-in for the MAPI availability probe: MAPI (and Exchange) is usable when the local store of its stand-in can be opened.
using System;
using Stubs.MailStore;

namespace DSS.Mail.Mapi
{
	public static class TorleVikOutlookLog
	{
		public static bool IsEnableMapi(object logger) { return CanOpen("mapi"); }
		public static bool IsEnableExchange(object logger) { return CanOpen("mapiex"); }

		static bool CanOpen(string kind)
		{
			try { new LocalMailbox(kind, null); return true; }
			catch (Exception) { return false; }
		}
	}
}
