/*
 * Hands the given XmlDocument to XmlData and adds no members.
 */
using System.Xml;

namespace OptionManagement
{
	/// <summary>
	/// OdAppliData の概要の説明です。
	/// </summary>
	public class OdAppliData:XmlData 
	{
		public OdAppliData(System.Xml.XmlDocument xDoc):base(xDoc)
		{
		}

	}
}
