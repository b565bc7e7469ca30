/*
 * Holds one set of input-assist settings as plain in-memory values: an enable flag, a label, a
 * default and a last-entered text, an initial display flag, and scan start and end values. Each
 * property simply reads or writes its own private field, with no XML document behind them.
 */
namespace OptionManagement
{
	/// <summary>
	/// 入力補助設定情報クラス
	/// </summary>
	public class CfgWfOptionItem
	{

		/// <summary>
		/// The constructor assigns nothing, so the uint fields start at 0 and the string fields
		/// start at null until set.
		/// </summary>
		uint _uiEnable;
		string _strLabel;
		string _strDefault;
		string _strValueInputLastTime;
		uint _uiInitDisplay;
		/// <summary>
		/// Nothing requires uiScanStart to be at most uiScanEnd. Any pair is stored as given.
		/// </summary>
		uint _uiScanStart;
		uint _uiScanEnd;

		/// <summary>
		///入力補助表示有効
		/// </summary>
		public uint uiEnable
		{
			get
			{
				return _uiEnable;
			}
			set
			{
				_uiEnable = value;
			}
		}
		/// <summary>
		/// 固定表示ラベル
		/// </summary>
		public string strLabel
		{
			get
			{
				return _strLabel;
			}
			set
			{
				_strLabel = value;
			}
		}
		/// <summary>
		/// 初期値（入力欄に記入する値）
		/// </summary>
		public string strDefault
		{
			get
			{
				return _strDefault;
			}
			set
			{
				_strDefault = value;
			}
		}
		/// <summary>
		/// 最終の入力値（入力欄に記入されていた値）
		/// </summary>
		public string strValueInputLastTime
		{
			get
			{
				return _strValueInputLastTime;
			}
			set
			{
				_strValueInputLastTime = value;
			}
		}
		/// <summary>
		/// 入力欄展開時の初期表示
		/// </summary>
		public uint uiInitDisplay
		{
			get
			{
				return _uiInitDisplay;
			}
			set
			{
				_uiInitDisplay = value;
			}
		}
		/// <summary>
		/// スキャン開始
		/// </summary>
		public uint uiScanStart
		{
			get
			{
				return _uiScanStart;
			}
			set
			{
				_uiScanStart = value;
			}
		}
		/// <summary>
		/// スキャン終了
		/// </summary>
		public uint uiScanEnd
		{
			get
			{
				return _uiScanEnd;
			}
			set
			{
				_uiScanEnd = value;
			}
		}
		public CfgWfOptionItem()
		{
		}

	}
}
