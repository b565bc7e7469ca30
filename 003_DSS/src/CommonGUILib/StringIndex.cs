namespace DSS.CommonGUILib
{
	/// <summary>
	/// 用語集(Glossary)の文字列ID: コピー・移動
	/// </summary>
	public static class StringIndex
	{
		/// <summary>プログラム名</summary>
		public const int PROGRAM_NAME = 1038;
		/// <summary>コピー中</summary>
		public const int COPYING_RECORDING = 9101;
		/// <summary>移動中</summary>
		public const int MOVING_RECORDING = 9102;
		/// <summary>{0} は別のチャンネルの暗号化のため復号できません</summary>
		public const int INVALIED_DECRYPT_BECAUSE_OTHER_CHANNEL = 9103;
	}
}
