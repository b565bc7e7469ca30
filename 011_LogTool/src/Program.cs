/*
 * Starts LogTool: prepares Glossary with "app", then runs the LogToolBase window.
 */
using System;
using System.Windows.Forms;
using DSS.GUIResourceLib;

namespace LogTool
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Glossary.Initialize("app", null);
			Application.Run(new LogToolBase());
		}
	}
}
