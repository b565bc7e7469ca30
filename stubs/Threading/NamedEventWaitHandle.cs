// Stand-in for a named EventWaitHandle shared between processes (Mono keeps named events inside one process): the event is a folder of files.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Stubs.Threading
{
	/// <summary>
	/// A named event seen by every process of this machine. The folder &lt;dir&gt;/&lt;name&gt;.event holds a "set" file while
	/// the event is signaled and one file per open handle ("&lt;pid&gt;-&lt;n&gt;"); as on Windows, the event starts anew
	/// (with the initial state) when no live process holds a handle to it. &lt;dir&gt; is $NAMED_OBJECT_DIR, else /tmp/named-objects.
	/// </summary>
	public class NamedEventWaitHandle : IDisposable
	{
		private static int _handles;
		private readonly EventResetMode _mode;
		private readonly string _dir;
		private readonly string _setFile;
		private string _holderFile;

		public NamedEventWaitHandle(bool initialState, EventResetMode mode, string name)
		{
			_mode = mode;
			_dir = NamedObjects.PathOf(name + ".event");
			_setFile = Path.Combine(_dir, "set");
			Directory.CreateDirectory(_dir);
			if (!NamedObjects.HasLiveHolders(_dir))
			{
				if (initialState) Set(); else Reset();
			}
			_holderFile = Path.Combine(_dir, Process.GetCurrentProcess().Id + "-" + Interlocked.Increment(ref _handles));
			File.WriteAllText(_holderFile, string.Empty);
		}

		public bool Set()
		{
			File.WriteAllText(_setFile, string.Empty);
			return true;
		}

		public bool Reset()
		{
			File.Delete(_setFile);
			return true;
		}

		/// <summary>Waits until the event is signaled; an auto-reset event is reset by the wait that sees it.</summary>
		public bool WaitOne(int millisecondsTimeout, bool exitContext)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (true)
			{
				if (File.Exists(_setFile))
				{
					if (_mode == EventResetMode.AutoReset) Reset();
					return true;
				}
				if (millisecondsTimeout >= 0 && watch.ElapsedMilliseconds >= millisecondsTimeout) return false;
				Thread.Sleep(10);
			}
		}

		public void Close()
		{
			if (_holderFile != null)
			{
				File.Delete(_holderFile);
				_holderFile = null;
			}
		}

		public void Dispose()
		{
			Close();
		}
	}
}
