/*
 * Maps a list of name and address pairs to and from the MailAddressList element of a
 * PopSmtpAddress XML document, with CfgMfMailAddress as a plain holder for one pair. Reading
 * arrMailAddress rebuilds the list from every MailAddress element under that list. Assigning a
 * list removes the existing children, then writes one MailAddress element, with Name then Address
 * children, for each entry.
 */
using	System;
using	System.Xml;
using	System.Collections;
using	OptionXML;


namespace OptionManagement
{
	/// <summary>
	/// メールアドレス情報格納クラス
	/// </summary>
	public class CfgMfMailAddress
	{
		#region private変数
		/// <summary>
		/// 名称
		/// </summary>
		private	String _strName = null;
		/// <summary>
		/// メールアドレス
		/// </summary>
		private	String _strAddress = null;
		#endregion
	
		#region public変数
		#region プロパティ

		/// <summary>
		/// 名称情報のプロパティ
		/// 値を取得／設定する
		/// </summary>
		public String strName
		{
			get
			{
				return _strName;
			}
			set
			{
				_strName = value;
			}
		}
		
		/// <summary>
		/// メールアドレス情報のプロパティ
		/// 値を取得／設定する
		/// </summary>
		public String strAddress
		{
			get
			{
				return _strAddress;
			}
			set
			{
				_strAddress = value;
			}
		}
		#endregion
		#endregion
	}


	/// <summary>
	/// POP/SMTPアドレスオプション情報を管理するクラス
	/// </summary>
	public class CfgMfPopSmtpAddress : XmlData
	{
		#region 定数定義

		/// <summary>
		/// メールアドレス情報XPath
		/// </summary>
		private const	String	strMailAddressXPath = @"/PopSmtpAddress/MailAddressList/MailAddress";
		private const	String	strMailAddressListXPath = @"/PopSmtpAddress/MailAddressList";

		#region Tag
		private const	String	strTagMailAddPath = @"MailAddress";
		private const	String	strTagNamePath = @"Name";
		private const	String	strTagAddressPath = @"Address";
		#endregion
		#endregion

		#region private変数
		/// <summary>
		/// メールアドレス情報
		/// </summary>
		private ArrayList	_arrMailAddress = new ArrayList();
		#endregion

		#region public変数

		/// <summary>
		/// メールアドレス情報のプロパティ
		/// 値を取得／設定する
		/// </summary>
		public ArrayList arrMailAddress
		{
			// Each get clears and refills the same ArrayList instance, so a list taken from an
			// earlier get changes under its holder on the next get.
			get
			{
				//一回クリア

				_arrMailAddress.Clear();
				//XmlNodeを得る
				XmlNodeList nodeMailAddressInformation = this.getXmlNodes(strMailAddressXPath);
				//XmlNode単位で回す
				foreach(XmlNode nodeMailAddress in nodeMailAddressInformation)
				{
					//データを入れる領域生成
					CfgMfMailAddress	objMailAddress = new CfgMfMailAddress();
					//子要素を取得して、
					XmlNodeList	nodeChild = nodeMailAddress.ChildNodes;
					//回す。
					foreach(XmlNode node in nodeChild)
					{
						// Children are matched by exact, case-sensitive name. Name fills strName,
						// and any other child fills strAddress, so when there are several such
						// children the last one wins.
						if	(String.Compare(node.Name, strTagNamePath) == 0)
							objMailAddress.strName = node.InnerText;
						else
							objMailAddress.strAddress = node.InnerText;
					}
					//objMailAddressをArrayListに登録回す。
					_arrMailAddress.Add(objMailAddress);
				}
				//終了
				return _arrMailAddress;
			}
			set
			{
				// The caller's list becomes the internal list, so a later get clears and refills
				// that same list object.
				_arrMailAddress = value;

				//領域取得
				XmlNode objNode = getXmlNode(strMailAddressListXPath);
				XmlDocument doc = objNode.OwnerDocument;

				//一度子要素を全部消す
				removeChild(ref objNode);

				// Every entry must be a CfgMfMailAddress; foreach casts each element and throws
				// InvalidCastException for any other type.
				foreach(CfgMfMailAddress obj in _arrMailAddress)
				{
					//必要な要素を生成
					XmlElement	nodeA_MailAddress = doc.CreateElement(strTagMailAddPath);
					objNode.AppendChild(nodeA_MailAddress);

					XmlElement	nodeB_Name = doc.CreateElement(strTagNamePath);
					nodeB_Name.InnerText = obj.strName;
					nodeA_MailAddress.AppendChild(nodeB_Name);

					XmlElement	nodeA_Address = doc.CreateElement(strTagAddressPath);
					nodeA_Address.InnerText = obj.strAddress;
					nodeA_MailAddress.AppendChild(nodeA_Address);
				}
				//入れ替え
				setXmlNode(strMailAddressListXPath, objNode);
			}
		}
		#endregion

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="xmlDoc">XML文書</param>
		public CfgMfPopSmtpAddress(XmlDocument xmlDoc) : base(xmlDoc)
        {}
		#endregion
    }
}
