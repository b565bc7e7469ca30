// Stand-in: the common part of the audio engine's convert, join and split objects (IConvertControl).
using System;
using System.Threading;
using DSS.PlayerLib;

namespace AudioProc
{
	/// <summary>
	/// Start runs the work (on a thread unless sync); the state goes Unprocessing (0), Processing
	/// (1), then Complete (2) or Interruption (3), and progress runs 0-100. The sink
	/// (IConvertNotificationCB) is told the progress and the end.
	/// </summary>
	public abstract class ConvertControl
	{
		private const uint Unprocessing = 0, Processing = 1, Complete = 2, Interruption = 3;

		private readonly Callback callback = new Callback();
		private volatile uint state = Unprocessing;
		private volatile uint progress;
		private volatile bool stopRequested;
		private Thread worker;

		/// <summary>The result of the last run (an engine result code).</summary>
		internal int LastResult;

		public int Start(bool sync)
		{
			if (state == Processing) return Hr.AP_E_PROCESSING;
			int hr = Check();
			if (hr != Hr.S_OK) return hr;
			state = Processing;
			progress = 0;
			stopRequested = false;
			if (sync)
			{
				Run();
			}
			else
			{
				worker = new Thread(Run);
				worker.IsBackground = true;
				worker.Start();
			}
			return Hr.S_OK;
		}

		public int Stop()
		{
			stopRequested = true;
			Thread t = worker;
			if (t != null && t != Thread.CurrentThread)
			{
				t.Join();
			}
			return Hr.S_OK;
		}

		public int GetProgress(out uint progress)
		{
			progress = this.progress;
			return Hr.S_OK;
		}

		public int GetState(out uint state)
		{
			state = this.state;
			return Hr.S_OK;
		}

		public int SetNotification(object callback)
		{
			this.callback.Sink = callback;
			return Hr.S_OK;
		}

		private void Run()
		{
			int hr;
			try
			{
				hr = Work();
			}
			catch (Exception)
			{
				hr = Hr.E_FAIL;
			}
			LastResult = hr;
			if (hr == Hr.S_OK && !stopRequested)
			{
				Report(100);
				state = Complete;
			}
			else
			{
				state = Interruption;
			}
			callback.Post("OnStopped");
		}

		/// <summary>False once Stop was asked for; the work then ends without writing.</summary>
		internal bool Report(uint percent)
		{
			if (percent > progress)
			{
				progress = percent;
				callback.Post("OnProgress", (int)percent);
			}
			return !stopRequested;
		}

		/// <summary>Whether everything the work needs is set.</summary>
		internal abstract int Check();

		internal abstract int Work();

		/// <summary>The output format: the one set, or the source's when none (or a zero one) was set.</summary>
		internal static int OutputFormat(bool set, AUDIOFORMAT format, PcmAudio source, out PcmAudio output)
		{
			if (!set || format.FileType == 0)
			{
				output = source.Empty();
				return Hr.S_OK;
			}
			return PcmAudio.FromFormat(format, out output);
		}
	}
}
