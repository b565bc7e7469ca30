namespace DSS.GUIResourceLib.TranscriptionModule
{
	/// <summary>
	/// リソースクラス (文字起こしモジュール)
	/// </summary>
	public partial class tm
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public tm()
		{
		}
	}
}
