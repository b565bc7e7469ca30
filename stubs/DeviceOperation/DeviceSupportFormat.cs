// Stand-in for the recorder library DSS.DeviceOperation: which files a recorder folder can take.
using System;
using System.IO;

namespace DSS.DeviceOperation
{
	/// <summary>
	/// Formats the recorder plays: DSS and DS2 files that are not encrypted.
	/// </summary>
	public class DeviceSupportFormat
	{
		private readonly string folderPath;

		public DeviceSupportFormat(string folderPath)
		{
			this.folderPath = folderPath;
		}

		public bool IsSupport(Enum fileFormat, Enum quality, bool isEncrypted, string fileName)
		{
			if (isEncrypted || string.IsNullOrEmpty(fileName))
			{
				return false;
			}
			string ext = Path.GetExtension(fileName);
			return string.Equals(ext, ".dss", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(ext, ".ds2", StringComparison.OrdinalIgnoreCase);
		}
	}
}
