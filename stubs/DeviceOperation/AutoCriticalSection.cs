// Stand-in for the recorder library DSS.DeviceOperation: exclusive use of a device while a block runs.
using System;
using System.Collections.Generic;
using System.Threading;

namespace DSS.DeviceOperation
{
	/// <summary>
	/// Takes the device's lock for a using block. IsEnable() is false when the device is null or
	/// gone, or when another thread keeps it longer than the wait. The same thread may nest.
	/// </summary>
	public class AutoCriticalSection : IDisposable
	{
		private const int WAIT_MILLISECONDS = 3000;
		private static readonly Dictionary<object, object> locks = new Dictionary<object, object>();

		private readonly object lockObject;
		private bool entered;

		public AutoCriticalSection(Device device)
			: this(device, DeviceObjectKind.Device)
		{
		}

		public AutoCriticalSection(StorageDevice storageDevice)
			: this(storageDevice == null ? null : storageDevice.Owner, DeviceObjectKind.StorageDevice)
		{
		}

		public AutoCriticalSection(Device device, DeviceObjectKind kind)
		{
			if (device == null || !device.Connected)
			{
				return;
			}
			lock (locks)
			{
				if (!locks.TryGetValue(device, out lockObject))
				{
					lockObject = new object();
					locks.Add(device, lockObject);
				}
			}
			entered = Monitor.TryEnter(lockObject, WAIT_MILLISECONDS);
		}

		public bool IsEnable()
		{
			return entered;
		}

		public void Dispose()
		{
			if (entered)
			{
				entered = false;
				Monitor.Exit(lockObject);
			}
		}
	}
}
