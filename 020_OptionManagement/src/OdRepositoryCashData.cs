/*
 * Passes the given XmlDocument to XmlData; the class adds nothing else of its own.
 */
namespace OptionManagement
{
	/// <summary>
	/// OdRepositoryCashData の概要の説明です。
	/// </summary>
	public class OdRepositoryCashData : XmlData
	{
		#region Constractor
		public OdRepositoryCashData(System.Xml.XmlDocument xDoc):base(xDoc)
		{
		}
		#endregion
	}
}
