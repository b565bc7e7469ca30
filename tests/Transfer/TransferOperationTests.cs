/*
 * Exercises TransferOperation through the TransferRunner of the shared TransferEngine: stopping
 * transfers, testing mail and FTP connections, the status event of a failed receive, the address
 * list and the automatic-receive interval. The runner keeps its state from one test to the next,
 * so tests that change the mail profile or the receive setting put it back in finally. The
 * Transfer collection keeps these tests from running in parallel.
 */
using System;
using System.Linq;
using System.Threading;
using DSS.TransferOperationLib;
using Xunit;

namespace DSSSuite.Tests.Transfer
{
	/// <summary>TransferOperation without the file library: stopping, connection tests, status texts, address list, option changes.</summary>
	[Collection("Transfer")]
	public class TransferOperationTests
	{
		readonly TransferRunner run;

		public TransferOperationTests(TransferEngine engine)
		{
			run = engine.Run;
		}

		[Fact]
		public void StopTakesTheTranscriptionModulesAllAndCancelsBothWays()
		{
			// One string carries the result and two flags, so a single comparison checks all
			// three.
			Assert.Equal("Success True True", run.StopTransfer(TransferMode.ALL));
		}

		[Fact]
		public void ConnectionTestsAnswerByTheServersLogin()
		{
			try
			{
				run.SetFtpProfile("tester-pw", "/");
				Assert.Equal("Success", run.Connect(TransferRunner.MailProfile));
				Assert.Equal("Success", run.ConnectFtp(TransferRunner.FtpProfile));
				// An unknown profile name answers A_NoMatching rather than a connection error.
				Assert.Equal("A_NoMatching", run.Connect("no such profile"));

				run.SetMailProfile("wrong-pw", true);
				run.SetFtpProfile("wrong-pw", "/");
				// With the password wrong, each kind of connection fails with its own code.
				Assert.Equal("E_Invalid_Mail_Connect", run.Connect(null));
				Assert.Equal("E_Invalid_Ftp_Connect", run.ConnectFtp(TransferRunner.FtpProfile));
			}
			finally
			{
				run.SetMailProfile("tester-pw", true);
			}
		}

		[Fact]
		public void RefusedLoginShowsTheFailedModeAndTheLibrarysCode()
		{
			run.SetMailProfile("wrong-pw", true);
			run.ReceiveBy(true, false);
			try
			{
				// Exactly one SEND_FAILED event is expected among those the receive raised.
				StatusEvent failed = run.Transfer(TransferMode.Recv).Single(e => e.Status == TransferStatusId.SEND_FAILED);
				Assert.False(failed.IsAllSuccess);
				Assert.True(failed.IsMail);
				Assert.Equal(TransferMode.Recv, failed.Mode);
				Assert.Equal((uint)DSS.Mail.EnumDSSMailResult.EPopLoginError, failed.Code);
				// The message holds the failure line, which ends with the profile name and the
				// mode, and then the code in parentheses on its own line.
				string[] lines = failed.Message.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
				Assert.EndsWith(TransferRunner.MailProfile + " Send/Receive error: failed in manual receive mode.", lines[0]);
				Assert.Equal("(E3003040)", lines[1]);
			}
			finally
			{
				run.SetMailProfile("tester-pw", true);
			}
		}

		[Fact]
		public void MissingDefaultProfileShowsTheSettingsText()
		{
			run.SetMailProfile("tester-pw", false);
			run.ReceiveBy(true, false);
			try
			{
				StatusEvent failed = run.Transfer(TransferMode.Recv).Single(e => e.Status == TransferStatusId.SEND_FAILED);
				// With the second flag false, the receive fails while reading the options, and the
				// message carries the settings text.
				Assert.Equal((uint)EnumDSSTransfer.ETraOptionmanagerAccessError, failed.Code);
				Assert.Contains(Environment.NewLine + "Failed to read the settings.(1)" + Environment.NewLine, failed.Message);
			}
			finally
			{
				run.SetMailProfile("tester-pw", true);
			}
		}

		[Fact]
		public void AddressListOfAPop3ProfileIsTheConfiguredOne()
		{
			// First the result, then one "name address" entry for each configured pair, in the
			// given order.
			Assert.Equal(new[] { "Success", "Typist typist@localhost", "Author author@localhost" },
				run.AddressList(new[] { "Typist", "Author" }, new[] { "typist@localhost", "author@localhost" }));
		}

		[Fact]
		public void ChangedReceiveIntervalRestartsTheReceiveThread()
		{
			try
			{
				// Turning auto receive on with 30 and then with 45 must set the thread's interval
				// each time.
				run.SetAutoReceive(1, 30);
				Assert.Equal(30u, run.ReceiveThreadInterval);
				run.SetAutoReceive(1, 45);
				Assert.Equal(45u, run.ReceiveThreadInterval);
			}
			finally
			{
				run.SetAutoReceive(0, 45);
				// the receive thread starts with one receive at once: let it end before the next test
				Thread.Sleep(2000);
				// SpinUntil returns false after 60 s, which fails the test.
				Assert.True(SpinWait.SpinUntil(() => !run.Receiving, 60000));
			}
			// With auto receive off, the interval reads 0.
			Assert.Equal(0u, run.ReceiveThreadInterval);
		}
	}
}
