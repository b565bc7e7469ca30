namespace OptionManagement
{/// <summary>
    /// オプション品名 ServeOption&formatOption
    /// </summary>
    public class CfgDvId
    {
		/// <summary>
		/// 設定の有効無効 IdEnable
		/// </summary>
		private uint _uiIdEnable;
		
		public uint uiIdEnable
		{
			get { return _uiIdEnable; }
			set { _uiIdEnable = value; }
		}
		
		/// <summary>
		/// 設定値 Id
		/// </summary>
		private string _strId;
		
		/// <summary>
		/// Can stay null until set, since the field has no initial value.
		/// </summary>
		public string strId
		{
			get { return _strId; }
			set { _strId = value; }
		}	
    }
}
