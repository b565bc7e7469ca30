using OptionManagement;

namespace DSS.FileOperationLib.CommandProc
{
	/// <summary>
	/// 自動変換の音声形式 (AudioFormat の値)
	/// </summary>
	internal static class AUDIO_FORMAT_TYPE
	{
		/// <summary>形式の指定なし (020's AudioFormat.None, the stored 0 meaning no conversion)</summary>
		internal const AudioFormat AFMT_UNKNOWN = AudioFormat.None;
	}
}
