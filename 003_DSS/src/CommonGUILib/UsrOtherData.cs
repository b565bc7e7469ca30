namespace DSS.CommonGUILib
{
	/// <summary>
	/// 利用者ごとのその他設定 (再生音量・速度など)。ジョブデータ編集ダイアログが生成時に読み込む
	/// </summary>
	public static class UsrOtherData
	{
		public static OptionManagement.UsrOtherSettings UsrOtherSettings;
	}
}
