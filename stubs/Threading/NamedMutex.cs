// Stand-in for a named Mutex shared between processes (Mono keeps named mutexes inside one process): the owner holds a lock on a file.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Stubs.Threading
{
	/// <summary>
	/// A named mutex seen by every process of this machine: owning it is holding the lock on &lt;dir&gt;/&lt;name&gt;.mutex.
	/// The system drops the lock when the owner ends, as Windows abandons the mutex.
	/// </summary>
	public class NamedMutex : IDisposable
	{
		private FileStream _file;
		private bool _owned;

		public NamedMutex(bool initiallyOwned, string name)
		{
			_file = new FileStream(NamedObjects.PathOf(name + ".mutex"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
			if (initiallyOwned)
			{
				WaitOne(0, false);
			}
		}

		public bool WaitOne(int millisecondsTimeout, bool exitContext)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!_owned)
			{
				try
				{
					_file.Lock(0, 1);
					_owned = true;
				}
				catch (IOException)
				{
					if (millisecondsTimeout >= 0 && watch.ElapsedMilliseconds >= millisecondsTimeout) return false;
					Thread.Sleep(20);
				}
			}
			return true;
		}

		public void ReleaseMutex()
		{
			if (!_owned) throw new ApplicationException("The mutex is not owned.");
			_file.Unlock(0, 1);
			_owned = false;
		}

		public void Close()
		{
			if (_file != null)
			{
				_file.Dispose();
				_file = null;
				_owned = false;
			}
		}

		public void Dispose()
		{
			Close();
		}
	}
}
