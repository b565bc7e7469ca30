namespace DSS.GUIResourceLib
{
	/// <summary>
	/// リソースクラス
	/// </summary>
	public partial class app
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public app()
		{
		}
	}
}
