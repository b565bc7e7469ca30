// Stand-in: the client side of the remote desktop virtual channel driver (Citrix/RDP client). No such channel exists here.
using System;
using System.Collections.Generic;
using System.Threading;

namespace DSS.WorkflowLib
{
	/// <summary>
	/// Called by the channel driver when the remote session changes.
	/// </summary>
	public delegate void SessionNotifyFunc();

	/// <summary>
	/// The calls the suite makes into the client channel driver. This machine runs no remote desktop client
	/// channel, so Initialize reports that the driver is not available; the other calls work on local objects.
	/// </summary>
	public static class ClientControlWrapper
	{
		/// <summary>
		/// The client machine's OS version.
		/// </summary>
		public struct ClientOsInfo
		{
			public int MajorVersion;
			public int MinorVersion;
			public int BuildNumber;
		}

		private static readonly object sync = new object();
		private static readonly Dictionary<long, Mutex> mutexes = new Dictionary<long, Mutex>();
		private static readonly List<SessionNotifyFunc> callbacks = new List<SessionNotifyFunc>();
		private static long lastHandle;

		/// <summary>
		/// Opens the channel driver: false, as no client channel driver is present on this machine.
		/// </summary>
		public static bool Initialize()
		{
			return false;
		}

		public static void Terminate()
		{
		}

		/// <summary>
		/// Takes the named mutex on the client side; false when another holder has it.
		/// </summary>
		public static bool GetMutex(string name, out IntPtr handle)
		{
			handle = IntPtr.Zero;
			bool created;
			Mutex mutex = new Mutex(true, "Client_" + name, out created);
			if (!created)
			{
				mutex.Close();
				return false;
			}
			lock (sync)
			{
				lastHandle++;
				mutexes.Add(lastHandle, mutex);
				handle = new IntPtr(lastHandle);
			}
			return true;
		}

		public static void ReleaseMutex(IntPtr handle)
		{
			Mutex mutex;
			lock (sync)
			{
				if (!mutexes.TryGetValue(handle.ToInt64(), out mutex))
					return;
				mutexes.Remove(handle.ToInt64());
			}
			mutex.Close();
		}

		public static bool RegisterSessionNotifyFunc(SessionNotifyFunc func)
		{
			if (func == null)
				return false;
			lock (sync)
				callbacks.Add(func);
			return true;
		}

		/// <summary>
		/// Removes a callback given to RegisterSessionNotifyFunc; false when that delegate was not registered.
		/// </summary>
		public static bool UnregisterSessionNotifyFunc(SessionNotifyFunc func)
		{
			lock (sync)
				return callbacks.Remove(func);
		}

		/// <summary>
		/// Whether the session has a usable virtual channel: never, without a client channel.
		/// </summary>
		public static bool CheckVirtualChannelSession(out bool available)
		{
			available = false;
			return true;
		}

		/// <summary>
		/// The OS of the machine the user sits at, which here is this machine.
		/// </summary>
		public static bool GetClientInfo(ref ClientOsInfo info)
		{
			Version v = Environment.OSVersion.Version;
			info.MajorVersion = v.Major;
			info.MinorVersion = v.Minor;
			info.BuildNumber = v.Build;
			return true;
		}
	}
}
