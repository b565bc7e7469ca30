namespace DSS.FileOperationLib
{
	/// <summary>
	/// ワークフロー設定(自動振り分け等)のモジュール番号: オプションのモジュール種別と同じ値
	/// </summary>
	internal enum CFGWFINDEX : uint
	{
		/// <summary>録音・口述モジュール</summary>
		RP = 1,
		/// <summary>文書化モジュール</summary>
		TM = 2
	}
}
