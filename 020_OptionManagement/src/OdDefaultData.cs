/*
 * Hands the given XmlDocument to XmlData and adds no members.
 */
using System.Xml;

namespace OptionManagement
{
	/// <summary>
	/// OdDefaultData の概要の説明です。
	/// </summary>
	public class OdDefaultData:XmlData
	{
		public OdDefaultData(System.Xml.XmlDocument xDoc):base(xDoc)
		{
		}

	}
}
