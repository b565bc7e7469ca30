// Stand-in for reglicid.exe, the Windows codec licence registrar: records the registration under the machine Codec key.
using System;
using System.Text;
using Microsoft.Win32;

namespace Stubs.RegLicId
{
	static class Program
	{
		const string cCodecKey = "SOFTWARE\\Minoza\\DSSPlayerPro\\Codec";

		// 0 = registered, 1 = unknown switch, 2 = the registry could not be written.
		static int Main(string[] args)
		{
			if (args.Length != 1 || !string.Equals(args[0], "/rp", StringComparison.OrdinalIgnoreCase))
			{
				Console.Error.WriteLine("reglicid: unknown switch: " + string.Join(" ", args));
				return 1;
			}
			try
			{
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(cCodecKey))
				{
					// The value records who registered and when; it holds no licence.
					key.SetValue("LIC100", Encoding.UTF8.GetBytes("reglicid stand-in /rp " + DateTime.Now.ToString("s")), RegistryValueKind.Binary);
				}
				return 0;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("reglicid: " + e.Message);
				return 2;
			}
		}
	}
}
