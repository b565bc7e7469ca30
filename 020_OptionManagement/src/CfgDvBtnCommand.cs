namespace OptionManagement
{
    //機能ボタン設定情報
    public class CfgDvBtnCommand
    {
		/// <summary>
		/// F1 Class Param
		/// </summary>
		private uint _uiF1;

		/// <summary>
		/// F1
		/// </summary>
		public uint uiF1
		{
			get { return _uiF1; }
			set { _uiF1 = value; }
		}

		/// <summary>
		/// F2 Class Param
		/// </summary>
		private uint _uiF2;

		/// <summary>
		/// F2
		/// </summary>
		public uint uiF2
		{
			get { return  _uiF2; }
			set { _uiF2 = value; }
		}
		
		/// <summary>
		/// F3 Class Param
		/// </summary>
		private uint _uiF3;

		/// <summary>
		/// F3
		/// </summary>
		public uint uiF3
		{
			get { return _uiF3; }
			set { _uiF3 = value; }
		}
    }
}
