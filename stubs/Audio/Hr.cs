// Stand-in: the result codes the audio engine returns (the numbers its callers know).
namespace AudioProc
{
	internal static class Hr
	{
		internal const int S_OK = 0;
		internal const int S_FALSE = 1;
		internal const int E_FAIL = unchecked((int)0x80004005);
		internal const int E_INVALIDARG = unchecked((int)0x80070057);
		internal const int E_UNEXPECTED = unchecked((int)0x8000FFFF);
		internal const int AP_E_FILE_NOT_SUPPORT = unchecked((int)0xA0001002);
		internal const int AP_E_FILE_NOT_FOUND = unchecked((int)0xA0001003);
		internal const int AP_E_FILE_NOT_OPEN = unchecked((int)0xA0001004);
		internal const int AP_E_FILE_BROKEN = unchecked((int)0xA0001007);
		internal const int AP_E_DISK_IO = unchecked((int)0xA0001009);
		internal const int AP_E_DEVICE_NOT_FOUND = unchecked((int)0xA000100B);
		internal const int AP_E_NOT_SELECTION = unchecked((int)0xA000100D);
		internal const int AP_E_PROCESSING = unchecked((int)0xA0001011);
		internal const int AP_E_FORMAT_NOT_SUPPORT = unchecked((int)0xA0001013);
		internal const int AP_E_NO_RECORD = unchecked((int)0xA0001015);
	}
}
