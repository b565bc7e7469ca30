/*
 * Translates an integer status returned by the application control into the shared ResultCode
 * enumeration, so callers in this library test one set of outcomes. Several raw codes collapse
 * into one ResultCode, and any code not listed ends up with the same result as the generic
 * failures.
 */
namespace DSS.PlayerLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;
	class ApError
	{
		/// <summary>
		/// 戻り値変換
		/// AplicationControlからの戻り値を ResultCode に変換する
		/// </summary>
		/// <param name="error">AplicationControlからの戻り値（コード）</param>
		/// <returns>ResultCode</returns>
		public static ResultCode ToResultCode( int error )
		{
			// Unknown is only a starting value: the switch has a default branch, so every path
			// overwrites it and Unknown is never returned.
			ResultCode result = ResultCode.Unknown;

			// The cast lets negative ints match the hexadecimal labels: a raw value of -2147024809
			// becomes 0x80070057 and takes the InvalidArg branch.
			switch( (uint)error )
			{
			case 0x00000000:
				/// 処理は終了した 変更なし
				result = ResultCode.True;
				break;
			case 0x00000001:
				/// 処理は終了した 目的の状態にできず
				result = ResultCode.False;
				break;
			case 0x80070057:
				/// 無効な入力パラメータ  処理が終了しなかった
				result = ResultCode.InvalidArg;
				break;
			case 0x80004003:
				/// アドレスが不正 処理が終了しなかった
				result = ResultCode.ObjectNull;
				break;
			case 0x80004004:
				/// 処理が中断された
				result = ResultCode.Cancel;
				break;
			case 0x8000000A:
			case 0x80004001:
			case 0x80004002:
			case 0x80004005:
			case 0x8000FFFF:
			case 0x80070005:
			case 0x80070006:
			case 0x8007000E:
				/// エラーが発生しました。  処理が終了しなかった
				result = ResultCode.InvalideError;
				break;

			// Codes in the 0xA0001xxx range are grouped several to one; a value in this range
			// without a label, such as 0xA0001017, reaches the default branch.
			case 0xA0001001:
				result = ResultCode.IllegalMethodCall;
				break;
			case 0xA0001002:
			case 0xA000100E:
			case 0xA000100F:
			case 0xA0001012:
			case 0xA0001013:
				result = ResultCode.IOError;
				break;
			case 0xA0001003:
				result = ResultCode.NotFindSoundDevice;
				break;
			case 0xA0001004:
				result = ResultCode.SoundDeviceError;
				break;
			case 0xA0001005:
			case 0xA0001011:
				result = ResultCode.InvalidSoundFormat;
				break;
			case 0xA0001006:
			case 0xA0001007:
				result = ResultCode.DeviceFull;
				break;
			case 0xA0001008:
				result = ResultCode.NotRecordDevice;
				break;
			case 0xA0001009:
			case 0xA000100A:
				result = ResultCode.InvalidFile;
				break;
			case 0xA000100B:
				result = ResultCode.FileNotReady;
				break;
			case 0xA000100D:
			case 0xA0001015:
				result = ResultCode.NotInital;
				break;
			case 0xA0001010:
				result = ResultCode.AlreadyChecktask;
				break;
			case 0xA0001101:
				result = ResultCode.LoginError;
				break;
			case 0xA000100C:
			case 0xA0001014:
			case 0xA0001016:
			case 0xA0001102:
			case 0xA0001103:
			case 0xA0001201:
			case 0xA0001202:
				result = ResultCode.NotDevice;
				break;

			default:
				/// 未定義のエラー
				result = ResultCode.InvalideError;
				break;
			};

			return result;
		}
	}
}
