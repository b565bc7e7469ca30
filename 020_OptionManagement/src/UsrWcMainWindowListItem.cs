/*
 * Plain in-memory record for one list-view column. UsrWcMainWindowListView.cntItems fills it from
 * a column element's enabled, order and width attributes and its filter child, and rebuilds the
 * XML from it on write. The uint fields start at 0 and the strings at null until set; the
 * properties only store and return them.
 */
namespace OptionManagement
{
  public class UsrWcMainWindowListItem
  {
    #region プロパティ

    // フィールド
    private uint uiEnabled_;
    private uint uiOrder_;
    private uint uiWidth_;
    /// <summary>
    /// Holds the filter child's enabled attribute, not an attribute of the column element.
    /// </summary>
    private uint uiFilter_;
    /// <summary>
    /// Kind and specify come from the text of the filter's child elements, not from attributes.
    /// </summary>
    private string strKind_;
    private string strSpecify_;

    /// <summary>
    /// <para>表示</para>
    /// </summary>
    public uint uiEnabled
    {
      get
      {
        return uiEnabled_;
      }
      set
      {
        uiEnabled_ = value;
      }
    }

    /// <summary>
    /// <para>順序</para>
    /// </summary>
    public uint uiOrder
    {
      get
      {
        return uiOrder_;
      }
      set
      {
        uiOrder_ = value;
      }
    }

    /// <summary>
    /// <para>横幅</para>
    /// </summary>
    public uint uiWidth
    {
      get
      {
        return uiWidth_;
      }
      set
      {
        uiWidth_ = value;
      }
    }

    /// <summary>
    /// <para>フィルター有効</para>
    /// </summary>
    public uint uiFilter
    {
      get
      {
        return uiFilter_;
      }
      set
      {
        uiFilter_ = value;
      }
    }

    /// <summary>
    /// <para>項目種類</para>
    /// </summary>
    public string strKind
    {
      get
      {
        return strKind_;
      }
      set
      {
        strKind_ = value;
      }
    }

    /// <summary>
    /// <para>追加操作</para>
    /// </summary>
    public string strSpecify
    {
      get
      {
        return strSpecify_;
      }
      set
      {
        strSpecify_ = value;
      }
    }

    #endregion

    /// <summary>
    /// <para>コンストラクタ</para>
    /// </summary>
    public UsrWcMainWindowListItem()
    {

    }
  }
}
