// Stand-in for the RFID transponder reader of DSS.DeviceOperation (in 003: its UID event carries 003's UpdateUIdEventArgs, and stubs/ must not reference 003).
using System;
using System.IO;
using DSS.UtilityLib;

namespace DSS.DeviceOperation
{
	using ResultCode = DSS.FileOperationLib.ResultCode;

	/// <summary>
	/// RFID transponder reader. No reader is attached to this machine unless the environment
	/// variable DSS_TRANSPONDER_UID_FILE names a file: Open then reads the card UID (hex text)
	/// from it and raises UpdateUId.
	/// </summary>
	public class Transponder : IDisposable
	{
		public const string UidFileVariable = "DSS_TRANSPONDER_UID_FILE";

		public event UpdateUIdEventHandler UpdateUId;

		private bool opened;

		public ResultCode Open()
		{
			string uidFile = Environment.GetEnvironmentVariable(UidFileVariable);
			if (string.IsNullOrEmpty(uidFile) || !File.Exists(uidFile))
			{
				return ResultCode.DeviceNotFound;
			}
			opened = true;
			string text = File.ReadAllText(uidFile).Trim();
			byte[] uid = new byte[text.Length / 2];
			for (int i = 0; i < uid.Length; i++)
			{
				uid[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
			}
			UpdateUIdEventHandler handler = UpdateUId;
			if (handler != null)
			{
				handler(this, new UpdateUIdEventArgs(uid, ResultCode.SUCCESS));
			}
			return ResultCode.SUCCESS;
		}

		public ResultCode Close()
		{
			opened = false;
			return ResultCode.SUCCESS;
		}

		public void Dispose()
		{
			if (opened)
			{
				Close();
			}
		}
	}
}
