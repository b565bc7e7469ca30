using System;
using System.Xml;
using OptionXML;

namespace OptionManagement
{
	/// <summary>
	/// FTPオプションの情報を管理するクラス
	/// </summary>
	public class CfgMfFTP : XmlData
	{
		#region 定数定義

		/// <summary>
		/// 追加グループ属性XPaht
		/// </summary>
		private const	String	strAddGroupXPath = @"/FTP/FTP/Add/@group";
		/// <summary>
		/// 追加個人属性XPaht
		/// </summary>
		private const	String	strAddUserXPath = @"/FTP/FTP/Add/@fixed";

		/// <summary>
		/// 削除グループ属性XPaht
		/// </summary>
		private const	String	strDeleteGroupXPath = @"/FTP/FTP/Remove/@group";
		/// <summary>
		/// 削除個人属性XPaht
		/// </summary>
		private const	String	strDeleteUserXPath = @"/FTP/FTP/Remove/@fixed";
		#endregion

		#region public変数
		/// <summary>
		/// 属性：追加のグループ属性を取得/設定する
		/// </summary>
		public String strAddGroup
		{
			// Only the group attribute of the Add element is read or written; the Add element's
			// own content is not touched by this class.
			get
			{
				return getValue(strAddGroupXPath);
			}
			set
			{
				setValue(strAddGroupXPath, value);
			}
		}
		/// <summary>
		/// 属性：追加の個人属性を取得/設定する
		/// </summary>
		public String strAddUser
		{
			get
			{
				return getValue(strAddUserXPath);
			}
			set
			{
				setValue(strAddUserXPath, value);
			}
		}

		/// <summary>
		/// 属性：削除のグループ属性を取得/設定する
		/// </summary>
		public String strDeleteGroup
		{
			// The Remove element's attributes are exposed under "Delete" names; the XPath, not the
			// property name, decides what is stored.
			get
			{
				return getValue(strDeleteGroupXPath);
			}
			set
			{
				setValue(strDeleteGroupXPath, value);
			}
		}
		/// <summary>
		/// 属性：削除の個人属性を取得/設定する
		/// </summary>
		public String strDeleteUser
		{
			get
			{
				return getValue(strDeleteUserXPath);
			}
			set
			{
				setValue(strDeleteUserXPath, value);
			}
		}
		#endregion

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="xmlDoc">XML文書</param>
		public CfgMfFTP(XmlDocument xmlDoc) : base(xmlDoc)
        {}
		#endregion
    }

}
