using System;
using System.Diagnostics;
using DSS.WorkflowLib;
using Xunit;

namespace DSSSuite.Tests.Core
{
	/// <summary>The start locks that 001, 002 and 024 take (ExecuteAuthorize): one holder at a time, also across processes.</summary>
	public class ExecuteAuthorizeTests : IDisposable
	{
		readonly string name = "CORE-TEST-" + Guid.NewGuid().ToString("N");

		public void Dispose()
		{
			System.IO.File.Delete(ExecuteLockFile.GetPath(name));
		}

		/// <summary>Runs `flock -n lockfile true` in another process: 0 when that process gets the lock.</summary>
		static int LockFromOtherProcess(string path)
		{
			using (var p = Process.Start(new ProcessStartInfo("flock", "-n \"" + path + "\" true") { UseShellExecute = false }))
			{
				p.WaitForExit();
				return p.ExitCode;
			}
		}

		[Fact]
		public void SecondInstanceIsRefusedWhileTheFirstHoldsTheLock()
		{
			ExecuteAuthorize first = ExecuteAuthorize.GetAuthorize(name);
			Assert.NotNull(first);
			Assert.Null(ExecuteAuthorize.GetAuthorize(name));
			first.Dispose();
		}

		[Fact]
		public void LockHoldsAgainstAnotherProcessUntilDisposed()
		{
			ExecuteAuthorize first = ExecuteAuthorize.GetAuthorize(name);
			Assert.NotNull(first);
			string path = ExecuteLockFile.GetPath(name);
			Assert.Equal(1, LockFromOtherProcess(path));

			first.Dispose();
			Assert.Equal(0, LockFromOtherProcess(path));
		}

		[Fact]
		public void NullNameNeverGrantsTheStart()
		{
			Assert.Null(ExecuteAuthorize.GetAuthorize(null));
		}
	}
}
