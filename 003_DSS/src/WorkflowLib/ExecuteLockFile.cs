/*
 * Acquire gives back one of three results. It returns an instance owning the lock, an instance
 * owning nothing when the platform is not Unix or the file cannot be opened, or null when another
 * process holds the lock. Only the first kind has anything to release.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace DSS.WorkflowLib
{
	/// <summary>
	/// 名前付きミューテックスがプロセス間で働かない環境 (Mono on Unix) で、起動の権限をロックファイルで
	/// 保持します。ファイルに排他の flock を掛け、破棄するかプロセスが終わるまで持ち続けます。
	/// Windows では名前付きミューテックスだけで足りるので何もしません。
	/// </summary>
	internal sealed class ExecuteLockFile : IDisposable
	{
		/// <summary>
		/// Flag and operation values passed to open and flock.
		/// </summary>
		private const int O_RDWR = 0x0002;
		private const int O_CREAT = 0x0040;
		private const int LOCK_EX = 2;
		private const int LOCK_NB = 4;
		private const int LOCK_UN = 8;

		[DllImport("libc", SetLastError = true)]
		private static extern int open(string path, int flags, int mode);
		[DllImport("libc", SetLastError = true)]
		private static extern int flock(int fd, int operation);
		[DllImport("libc")]
		private static extern int close(int fd);

		/// <summary>
		/// ロックを掛けたファイル記述子 (-1 はロック無し)
		/// </summary>
		private int fd = -1;

		/// <summary>
		/// Private so that instances come only from Acquire.
		/// </summary>
		private ExecuteLockFile(int fd)
		{
			this.fd = fd;
		}

		/// <summary>
		/// Releases the lock even if Dispose was never called.
		/// </summary>
		~ExecuteLockFile()
		{
			Dispose();
		}

		/// <summary>
		/// name のロックファイル (一時フォルダ、ユーザーごと)
		/// </summary>
		internal static string GetPath(string name)
		{
			// The user name keeps users on one machine from blocking each other; every invalid
			// file-name character becomes '_'.
			string file = "DSS-" + Environment.UserName + "-" + name + ".lock";
			foreach (char c in Path.GetInvalidFileNameChars())
			{
				file = file.Replace(c, '_');
			}
			return Path.Combine(Path.GetTempPath(), file.Replace('\\', '_'));
		}

		/// <summary>
		/// name の起動の権限を取ります。他のプロセスが持っていれば null。
		/// </summary>
		internal static ExecuteLockFile Acquire(string name)
		{
			if (Environment.OSVersion.Platform != PlatformID.Unix)
			{
				return new ExecuteLockFile(-1);
			}
			// The mode Convert.ToInt32("600", 8) is 384: read and write for the owner only.
			int handle = open(GetPath(name), O_RDWR | O_CREAT, Convert.ToInt32("600", 8));
			if (handle < 0)
			{
				// ロックファイルを作れない (書けない一時フォルダなど) ときはミューテックスの判定に任せる
				return new ExecuteLockFile(-1);
			}
			// LOCK_NB makes flock fail at once instead of waiting when another descriptor holds
			// the exclusive lock.
			if (flock(handle, LOCK_EX | LOCK_NB) != 0)
			{
				close(handle);
				return null;
			}
			return new ExecuteLockFile(handle);
		}

		/// <summary>
		/// Setting fd to -1 makes a second Dispose, or the finalizer, do nothing.
		/// </summary>
		public void Dispose()
		{
			if (fd >= 0)
			{
				flock(fd, LOCK_UN);
				close(fd);
				fd = -1;
			}
			GC.SuppressFinalize(this);
		}
	}
}
