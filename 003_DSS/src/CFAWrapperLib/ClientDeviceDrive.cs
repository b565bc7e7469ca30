/*
 * Gives the three disk-space figures for a client path. Each method makes its own native query
 * through Common.GetDiskInfo and keeps one of the three values, so reading all three costs three
 * calls, and any failure throws.
 */
namespace DSS.CFAWrapperLib {
	internal class ClientDeviceDrive {
		#region コンストラクタ
		private ClientDeviceDrive() {
		}
		#endregion

		#region メソッド
		public static ulong GetTotalSize(string path) {
			ulong available;
			ulong total;
			ulong free;
			Common.GetDiskInfo(path, out available, out total, out free);
			return total;
		}

		public static ulong GetTotalFreeSpace(string path) {
			ulong available;
			ulong total;
			ulong free;
			Common.GetDiskInfo(path, out available, out total, out free);
			return free;
		}

		public static ulong GetAvailableFreeSpace(string path) {
			ulong available;
			ulong total;
			ulong free;
			Common.GetDiskInfo(path, out available, out total, out free);
			return available;
		}
		#endregion
	}
}
