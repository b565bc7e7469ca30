/*
 * Hands the given XmlDocument to XmlData; the class adds no members of its own.
 */
using System.Xml;

namespace OptionManagement
{
	/// <summary>
	/// OdProfileData の概要の説明です。
	/// </summary>
	public class OdProfileData : XmlData
	{
		#region Constractor
		public OdProfileData(System.Xml.XmlDocument xDoc):base(xDoc)
		{
		}
		#endregion
	}
}
