// Stand-in for the recorder library DSS.DeviceOperation: result of a device call (0 = success).
namespace DSS.DeviceOperation
{
	/// <summary>
	/// Result of the device calls. Success is 0 like the callers' own result enum, so they cast
	/// it: (ResultCode)device.GetMicrophone(out name). The stand-ins cannot name 003's type.
	/// </summary>
	public enum DeviceResult
	{
		Success = 0,
		InvalidParameter = 3,
		DeviceNotFound = 100,
		NotSupported = 101,
		NoData = 102,
		Failed = 103
	}
}
