// Stand-in for Dragon NaturallySpeaking (voice recognizer): takes one audio file, records which file it was given and its length.
using System;
using System.IO;

namespace Stubs.Dragon
{
	static class Program
	{
		// The record goes to $DSS_DRAGON_RECORD, else Dragon.log beside this program.
		// 0 = recognized, 1 = no file given, 2 = the file could not be read.
		static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.Error.WriteLine("Dragon: give one audio file");
				return 1;
			}
			string record = Environment.GetEnvironmentVariable("DSS_DRAGON_RECORD");
			if (string.IsNullOrEmpty(record))
			{
				record = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dragon.log");
			}
			try
			{
				long length = new FileInfo(args[0]).Length;
				File.AppendAllText(record, args[0] + "\t" + length + Environment.NewLine);
				return 0;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("Dragon: " + e.Message);
				return 2;
			}
		}
	}
}
