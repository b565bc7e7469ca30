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
				bool restored = false, closedReceiver = false, closedSender = false;
				string text = null;
				receiver.DemandedRestoreWindow += (s, e) => restored = true;
				receiver.DemandedCloseWindow += (s, e) => closedReceiver = true;
				sender.DemandedCloseWindow += (s, e) => closedSender = true;
				receiver.ReceiveText += (s, e) => text = receiver.Text;

				Assert.Equal(ResultCode.SUCCESS, sender.RequestRestoreWindow());
				PumpUntil(() => restored);
				Assert.True(restored);

				Assert.Equal(ResultCode.SUCCESS, sender.SendText("dictation.ds2"));
				PumpUntil(() => text != null);
				Assert.Equal("dictation.ds2", text);

				// a request goes to the other slot, never back to the one that sent it
				Assert.Equal(ResultCode.SUCCESS, receiver.RequestCloseWindow());
				PumpUntil(() => closedSender);
				Assert.True(closedSender);
				Assert.False(closedReceiver);
			}
		}

		[Fact]
		public void RequestWithoutAnOtherControlFails()
		{
			using (var alone = new ConnectionPlaybackControl())
			{
				Assert.NotEqual(ResultCode.SUCCESS, alone.RequestShowWindow());
			}
		}
	}
}
