/*
 * Wraps one classification element of the main window's list-view information and exposes its sort
 * target, sort order and column table. Reading cntItems parses each child of items into a
 * UsrWcMainWindowListItem keyed by the child's element name. Assigning cntItems passes the items
 * node to removeChild, rebuilds one element per table entry in the layout the getter expects, and
 * hands the node back through setXmlNode. Paths are relative to the node given to the constructor.
 */
using System.Xml;
using System.Collections;

namespace OptionManagement
{
  public class UsrWcMainWindowListView : XmlRefData
  {
    #region フィールド

    // XPath 情報
    private const string strTargetXPath = "sort_info/target";
    private const string strOrderXPath = "sort_info/order";
    private const string strItamXPath = "items";
    // 情報
    private const string strEnable = "enabled";
    private const string strOrder = "order";
    private const string strWidth = "width";
    private const string strFilter = "filter";
    private const string strKind = "kind";
    private const string strSpecify = "specify";

    #endregion

    /// <summary>
    /// <para>区分情報表示項目</para>
    /// </summary>
    public string strSortInfoTarget
    {
      get
      {
        return getValue(strTargetXPath);
      }
      set
      {
        setValue(strTargetXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>区分情報順序</para>
    /// </summary>
    public uint uiSortInfoOrder
    {
      get
      {
        return getUintValue(strOrderXPath);
      }
      set
      {
        setValue(strOrderXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>項目情報の設定</para>
    /// </summary>
    public Hashtable cntItems
    {
      get
      {
        Hashtable cntXmlItems = new Hashtable();
        // キー：各ツール列の要素名
        // データ：UsrWcMainWindowListItem

        XmlNode xmlItemsNode = getXmlNode(strItamXPath);
        // Expects an items element: if getXmlNode returns null, the ChildNodes access in the loop
        // below throws NullReferenceException.
        string strWk = string.Empty;

        // 列要素分ループ
        foreach (XmlNode xmlNode1 in xmlItemsNode.ChildNodes)
        {
          UsrWcMainWindowListItem clsItem = new UsrWcMainWindowListItem();

          // （列要素）＠表示
          strWk = getAttValue(xmlNode1, strEnable);
          // An absent or empty attribute leaves the field at 0. A non-numeric value makes
          // uint.Parse throw FormatException, and a value above 4294967295 throws
          // OverflowException.
          if (!string.IsNullOrEmpty(strWk))
          {
            clsItem.uiEnabled = uint.Parse(strWk);
          }

          // （列要素）＠順序
          strWk = getAttValue(xmlNode1, strOrder);
          if (!string.IsNullOrEmpty(strWk))
          {
            clsItem.uiOrder = uint.Parse(strWk);
          }

          // （列要素）＠横幅
          strWk = getAttValue(xmlNode1, strWidth);
          if (!string.IsNullOrEmpty(strWk))
          {
            clsItem.uiWidth = uint.Parse(strWk);
          }

          // （列要素）フィルター
          XmlNode xmlNode2 = xmlNode1.FirstChild;
          // （フィルター）＠表示
          strWk = getAttValue(xmlNode2, strEnable);
          // The filter is taken positionally as the column's first child, so any other node placed
          // before it would be read in its place.
          if (!string.IsNullOrEmpty(strWk))
          {
            clsItem.uiFilter = uint.Parse(strWk);
          }

          // （フィルター）項目種類
          XmlNode xmlNode3 = xmlNode2.FirstChild;
          // Kind is the filter's first child and specify its last; if the filter has only one
          // child, both fields read that same node.
          clsItem.strKind = xmlNode3.InnerText;

          // （フィルター）追加操作
          XmlNode xmlNode4 = xmlNode2.LastChild;
          clsItem.strSpecify = xmlNode4.InnerText;

          // Hashtable.Add throws ArgumentException if two columns share an element name, so each
          // column needs a distinct tag.
          cntXmlItems.Add(xmlNode1.Name, clsItem);
        }

        return cntXmlItems;
      }
      set
      {
        Hashtable cntXmlItems = new Hashtable();
        cntXmlItems = value;

        // 項目XMLノードを取得
        XmlNode xmlItemsNode = getXmlNode(strItamXPath);
        XmlDocument xmlDoc;
        // Taken from the items node because CreateElement must use the document that owns the
        // node; appending an element created by another XmlDocument throws.
        xmlDoc = xmlItemsNode.OwnerDocument;
        removeChild(ref xmlItemsNode);

        XmlElement xmlElement1;
        XmlElement xmlElement2;
        XmlElement xmlElement3;
        XmlElement xmlElement4;

        // Hashtable enumeration order does not follow insertion, so columns may be written in a
        // different sequence than they were read; the order attribute, not element position,
        // carries the display order.
        System.Collections.IDictionaryEnumerator iRet = cntXmlItems.GetEnumerator();
        // 登録されている要素分ループ
        while (iRet.MoveNext())
        {
          string elementName = (string)iRet.Key;
          UsrWcMainWindowListItem xmlItem = (UsrWcMainWindowListItem)iRet.Value;

          // 列
          xmlElement1 = xmlDoc.CreateElement(elementName);
          // （列）＠表示
          xmlElement1.SetAttribute(strEnable, xmlItem.uiEnabled.ToString());
          // （列）＠順序
          xmlElement1.SetAttribute(strOrder, xmlItem.uiOrder.ToString());
          // （列）＠横幅
          xmlElement1.SetAttribute(strWidth, xmlItem.uiWidth.ToString());

          // 項目XMLノードに（列）を追加
          xmlItemsNode.AppendChild(xmlElement1);

          // （列）フィルター
          xmlElement2 = xmlDoc.CreateElement(strFilter);
          // （フィルター）＠表示
          xmlElement2.SetAttribute(strEnable, xmlItem.uiFilter.ToString());
          // Recreates the nesting the getter reads back: filter as the column's first child, and
          // kind before specify inside it.
          xmlElement1.AppendChild(xmlElement2);
          // （フィルター）項目種類
          xmlElement3 = xmlDoc.CreateElement(strKind);
          xmlElement3.InnerText = xmlItem.strKind;
          xmlElement2.AppendChild(xmlElement3);
          // （フィルター）追加操作

          xmlElement4 = xmlDoc.CreateElement(strSpecify);
          xmlElement4.InnerText = xmlItem.strSpecify;
          xmlElement2.AppendChild(xmlElement4);
        }

        // 項目XMLノードを元のXMLドキュメントに戻す
        setXmlNode(strItamXPath, xmlItemsNode);
      }
    }

    /// <summary>
    /// <para>コンストラクタ</para>
    /// </summary>
    /// <param name="xmlNode">該当XMLノード</param>
    public UsrWcMainWindowListView(XmlNode xmlNode)
      : base(xmlNode)
    {

    }
  }
}
