/*
 * Wraps one edit tool bar element and exposes its settings as uint properties. Each property reads
 * through getUintValue and writes decimal text through setValue, using an XPath relative to the
 * node given to the constructor. Besides the bar's own enabled flag and x/y position, each of the
 * six buttons has an enabled attribute and an order attribute on its element under items.
 * UsrWcMainWindow.clsTbEdit creates a new instance around the tool_bar/edit element on each
 * access.
 */
using System.Xml;

namespace OptionManagement
{
  public class UsrWcMainWindowEditToolBar : XmlRefData
  {
    #region field

    // xpath
    private const string strEnabledXPath = "@enabled";
    /// <summary>
    /// Position lives on a position child element, as x and y attributes.
    /// </summary>
    private const string strPositionXXPath = "position/@x";
    private const string strPositionYXPath = "position/@y";
    private const string strCutXPath = "items/cut/@enabled";
    private const string strCutOrderXPath = "items/cut/@order";
    private const string strCopyXPath = "items/copy/@enabled";
    private const string strCopyOrderXPath = "items/copy/@order";
    private const string strPasteXPath = "items/paste/@enabled";
    private const string strPasteOrderXPath = "items/paste/@order";
    private const string strDeleteXPath = "items/delete/@enabled";
    private const string strDeleteOrderXPath = "items/delete/@order";
    private const string strCopyToFolderXPath = "items/copy_to_folder/@enabled";
    private const string strCopyToFolderOrderXPath = "items/copy_to_folder/@order";
    private const string strMoveToFolderXPath = "items/move_to_folder/@enabled";
    private const string strMoveToFolderOrderXPath = "items/move_to_folder/@order";

    #endregion

    /// <summary>
    /// <para>編集ツールバーの表示</para>
    /// </summary>
    public uint uiEnabled
    {
      get
      {
        // Value conversion is left to the inherited getUintValue; this class adds no checks.
        return getUintValue(strEnabledXPath);
      }
      set
      {
        // Stored as the decimal text of the uint, for example 1 becomes "1".
        setValue(strEnabledXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>編集ツールバーX座標</para>
    /// </summary>
    public uint uiPositionX
    {
      get
      {
        return getUintValue(strPositionXXPath);
      }
      set
      {
        setValue(strPositionXXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>編集ツールバーY座標</para>
    /// </summary>
    public uint uiPositionY
    {
      get
      {
        return getUintValue(strPositionYXPath);
      }
      set
      {
        setValue(strPositionYXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>編集ツールバーの切り取りボタンの表示</para>
    /// </summary>
    public uint uiCut
    {
      get
      {
        return getUintValue(strCutXPath);
      }
      set
      {
        setValue(strCutXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>編集ツールバーの順序の切り取りボタンの表示</para>
    /// </summary>
    public uint uiCutOrder
    {
      get
      {
        // Order values are stored as given; nothing here checks that two buttons do not claim the
        // same position.
        return getUintValue(strCutOrderXPath);
      }
      set
      {
        setValue(strCutOrderXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>編集ツールバーのコピーボタンの表示</para>
    /// </summary>
    public uint uiCopy
    {
      get
      {
        return getUintValue(strCopyXPath);
      }
      set
      {
        setValue(strCopyXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>編集ツールバーの順序のコピーボタンの表示</para>
    /// </summary>
    public uint uiCopyOrder
    {
      get
      {
        return getUintValue(strCopyOrderXPath);
      }
      set
      {
        setValue(strCopyOrderXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>編集ツールバーの貼り付けボタンの表示</para>
    /// </summary>
    public uint uiPaste
    {
      get
      {
        return getUintValue(strPasteXPath);
      }
      set
      {
        setValue(strPasteXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>編集ツールバーの順序の貼り付けボタンの表示</para>
    /// </summary>
    public uint uiPasteOrder
    {
      get
      {
        return getUintValue(strPasteOrderXPath);
      }
      set
      {
        setValue(strPasteOrderXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>編集ツールバーの削除ボタンの表示</para>
    /// </summary>
    public uint uiDelete
    {
      get
      {
        return getUintValue(strDeleteXPath);
      }
      set
      {
        setValue(strDeleteXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>編集ツールバーの順序の削除ボタンの表示</para>
    /// </summary>
    public uint uiDeleteOrder
    {
      get
      {
        return getUintValue(strDeleteOrderXPath);
      }
      set
      {
        setValue(strDeleteOrderXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>編集ツールバーのフォルダーにコピーボタンの表示</para>
    /// </summary>
    public uint uiCopyToFolder
    {
      get
      {
        return getUintValue(strCopyToFolderXPath);
      }
      set
      {
        setValue(strCopyToFolderXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>編集ツールバーの順序のフォルダーにコピーボタンの表示</para>
    /// </summary>
    public uint uiCopyToFolderOrder
    {
      get
      {
        // The copy_to_folder element follows the same enabled/order pairing as the four basic edit
        // buttons.
        return getUintValue(strCopyToFolderOrderXPath);
      }
      set
      {
        setValue(strCopyToFolderOrderXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>編集ツールバーのフォルダーに移動ボタンの表示</para>
    /// </summary>
    public uint uiMoveToFolder
    {
      get
      {
        return getUintValue(strMoveToFolderXPath);
      }
      set
      {
        setValue(strMoveToFolderXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>編集ツールバーの順序のフォルダーに移動ボタンの表示</para>
    /// </summary>
    public uint uiMoveToFolderOrder
    {
      get
      {
        // Same pairing for move_to_folder; the six order values together describe the button
        // sequence.
        return getUintValue(strMoveToFolderOrderXPath);
      }
      set
      {
        setValue(strMoveToFolderOrderXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>ツールバー編集単位の編集ツールバークラスのコンストラクタ</para>
    /// </summary>
    /// <param name="xmlNode">該当ノード</param>
    public UsrWcMainWindowEditToolBar(XmlNode xmlNode) : base(xmlNode)
    {
    }
  }
}
