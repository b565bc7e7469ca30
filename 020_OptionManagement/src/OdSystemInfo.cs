/*
 * Holds system settings in memory. The install mode and debug flag are fixed at construction,
 * while the other values stay settable.
 */
namespace OptionManagement
{
	/// <summary>
	/// OdSystemInfo の概要の説明です。
	/// </summary>
	public class OdSystemInfo : OptionData
	{
		#region 変数部
		private uint	uiInstallMode_;			//インストールモード
		private uint	uiOLE_;					//編集アプリケーションで起動するかどうか
		private uint	uiDebugLog_;			//デバック版かどうか
		private string	strLanguage_;			//使用する言語
		private string	strRepository_;			//使用するリポジトリフォルダ
		private string	strPath_;				//格納パス
		#endregion


		#region プロパティ
		public uint uiInstallMode
		{
			get{return uiInstallMode_;}
		}
		public uint uiOLE
		{
			get{return uiOLE_;}
			set{uiOLE_=value;}
		}
		public uint uiDebugLog
		{
			get{return uiDebugLog_;}
		}

		public string strLanguage
		{
			get{return strLanguage_;}
			set{strLanguage_=value;}
		}

		public string strRepository
		{
			get{return strRepository_;}
			set{strRepository_=value;}
		}
		public string strPath
		{
			get{return strPath_;}
			set{strPath_=value;}
		}
		#endregion

		/// <summary>
		/// Only the two read-only values are set here; the string properties stay null and uiOLE
		/// stays 0 until assigned.
		/// </summary>
		public OdSystemInfo(uint uiMode, uint uiDbg)
		{
			uiInstallMode_ = uiMode;
			uiDebugLog_ = uiDbg;
		}

	}
}
