/*
 * Passes the given XmlDocument to XmlData and adds nothing else.
 */
using System.Xml;

namespace OptionManagement
{
	/// <summary>
	/// OdDefaultAppliData の概要の説明です。
	/// </summary>
	public class OdDefaultAppliData: XmlData
	{
		public OdDefaultAppliData(System.Xml.XmlDocument xDoc):base(xDoc)
		{

		}
	}
}
