/*
 * Passes the given XmlDocument to XmlData and adds nothing else.
 */
using System.Xml;

namespace OptionManagement
{
	/// <summary>
	/// OdFolderAtrData の概要の説明です。
	/// </summary>
	public class OdFolderAtrData:XmlData 
	{
		public OdFolderAtrData(System.Xml.XmlDocument xDoc):base(xDoc)
		{
		}

	}
}
