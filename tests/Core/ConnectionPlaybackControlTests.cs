using System;
using System.Diagnostics;
using System.Windows.Forms;
using DSS.WorkflowLib;
using Xunit;
using ResultCode = DSS.FileOperationLib.ResultCode;

namespace DSSSuite.Tests.Core
{
	/// <summary>Requests one module sends the other through ConnectionPlaybackControl (shared area + window message).</summary>
	public class ConnectionPlaybackControlTests
	{
		static void PumpUntil(Func<bool> done)
		{
			var watch = Stopwatch.StartNew();
			while (!done() && watch.ElapsedMilliseconds < 5000)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
		}

		[Fact]
		public void RequestsReachTheOtherControl()
		{
			using (var receiver = new ConnectionPlaybackControl())
			using (var sender = new ConnectionPlaybackControl())
			{
				bool restored = false, restoredSender = false;
				string text = null;
				receiver.DemandedRestoreWindow += (s, e) => restored = true;
				sender.DemandedRestoreWindow += (s, e) => restoredSender = true;
				receiver.ReceiveText += (s, e) => text = receiver.Text;

				Assert.Equal(ResultCode.SUCCESS, sender.RequestRestoreWindow());
				PumpUntil(() => restored);
				Assert.True(restored);
				// a request goes to the other slot, never back to the one that sent it
				Assert.False(restoredSender);

				Assert.Equal(ResultCode.SUCCESS, sender.SendText("dictation.ds2"));
				PumpUntil(() => text != null);
				Assert.Equal("dictation.ds2", text);
			}
		}
	}
}
