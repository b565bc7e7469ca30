// Stand-in for the outside RegistryUtils.RegistryMonitor (RegNotifyChangeKeyValue is not in Mono): polls the key's values and subkeys and raises RegChanged when they differ.
using System;
using System.Text;
using System.Threading;
using Microsoft.Win32;

namespace RegistryUtils
{
	public class RegistryMonitor : IDisposable
	{
		private readonly RegistryKey hiveRoot;
		private readonly string subKey;
		private readonly object sync = new object();
		private Timer timer;
		private string lastSnapshot;

		/// <summary>Poll interval in milliseconds.</summary>
		public static int PollInterval = 500;

		public event EventHandler RegChanged;

		public RegistryMonitor(RegistryHive hive, string subKey)
		{
			this.hiveRoot = (hive == RegistryHive.LocalMachine) ? Registry.LocalMachine : (hive == RegistryHive.Users) ? Registry.Users : (hive == RegistryHive.ClassesRoot) ? Registry.ClassesRoot : Registry.CurrentUser;
			this.subKey = subKey;
		}

		public bool IsMonitoring
		{
			get { lock (sync) { return timer != null; } }
		}

		/// <summary>Starts polling; a second call while running does nothing.</summary>
		public void Start()
		{
			lock (sync)
			{
				if (timer != null)
				{
					return;
				}
				lastSnapshot = Snapshot();
				timer = new Timer(Poll, null, PollInterval, PollInterval);
			}
		}

		public void Stop()
		{
			lock (sync)
			{
				if (timer != null)
				{
					timer.Dispose();
					timer = null;
				}
			}
		}

		public void Dispose()
		{
			Stop();
		}

		/// <summary>
		/// Unlike the RegistryMonitor it imitates, which is woken by each change notification, this
		/// stub compares snapshots every PollInterval ms. A change undone between two polls raises
		/// nothing, and several changes within one interval raise a single RegChanged.
		/// </summary>
		private void Poll(object state)
		{
			string now = Snapshot();
			bool changed;
			lock (sync)
			{
				if (timer == null)
				{
					return;
				}
				changed = now != lastSnapshot;
				lastSnapshot = now;
			}
			if (changed)
			{
				EventHandler h = RegChanged;
				if (h != null)
				{
					h(this, EventArgs.Empty);
				}
			}
		}

		private string Snapshot()
		{
			StringBuilder sb = new StringBuilder();
			try
			{
				using (RegistryKey key = hiveRoot.OpenSubKey(subKey))
				{
					Append(sb, key, "");
				}
			}
			catch
			{
				sb.Append("<unreadable>");
			}
			return sb.ToString();
		}

		private static void Append(StringBuilder sb, RegistryKey key, string path)
		{
			if (key == null)
			{
				return;
			}
			foreach (string name in key.GetValueNames())
			{
				object v = key.GetValue(name);
				sb.Append(path).Append('|').Append(name).Append('=').Append(v).Append('\n');
			}
			foreach (string name in key.GetSubKeyNames())
			{
				using (RegistryKey child = key.OpenSubKey(name))
				{
					Append(sb, child, path + "\\" + name);
				}
			}
		}
	}
}
