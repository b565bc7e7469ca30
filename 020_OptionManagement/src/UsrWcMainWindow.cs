/*
 * Exposes the main-window section of a settings XmlDocument as typed properties. Scalar settings
 * such as window position, size and pane visibility are read and written by passing fixed absolute
 * XPaths under /main_window to the inherited getUintValue, getValue and setValue helpers. Nested
 * sections (three tool bars, the playback control bar, the per-folder list views and two list-view
 * property blocks) are located with getXmlNode and handed to wrapper classes built on that single
 * XmlNode. The module type given to the constructor is kept in _emType and decides which folder
 * list views can be fetched. Every getter calls the base helpers afresh rather than storing
 * results in fields.
 */
using System.Xml;

namespace OptionManagement
{
  /// <summary>
  /// Built over the whole document rather than a subtree, which is why every XPath constant below
  /// starts at the root element main_window.
  /// </summary>
  public class UsrWcMainWindow : XmlData
  {
    #region field

    // xpath
    private const string strPositionXXPath = "/main_window/position/@x";
    /// <summary>
    /// Paths ending in an @ step address an attribute; the value is converted by the inherited
    /// helpers and written back as text.
    /// </summary>
    private const string strPositionYXPath = "/main_window/position/@y";
    private const string strSizeWidthXPath = "/main_window/size/@width";
    private const string strSizeHeightXPath = "/main_window/size/@height";
    private const string strStatusBarXPath = "/main_window/status_bar/@enabled";
    private const string strPlaybackControlBarXPath = "/main_window/playback_control_bar/@enabled";
    private const string strFolderNavigationPaneXPath = "/main_window/panes/folder_navigation_pane/@enabled";
    /// <summary>
    /// Unlike its neighbours, this path selects the keep_visible element itself rather than an
    /// attribute, while the pane width is an attribute on that same element; the property pane and
    /// information pane pairs below follow the same shape.
    /// </summary>
    private const string strFolderNavigationPaneKeepVisibleXPath = "/main_window/panes/folder_navigation_pane/keep_visible";
    private const string strFolderNavigationPaneWidthXPath = "/main_window/panes/folder_navigation_pane/keep_visible/@width";
    private const string strPropertyPaneXPath = "/main_window/panes/property_pane/@enabled";
    private const string strPropertyPaneKeepVisibleXPath = "/main_window/panes/property_pane/keep_visible";
    private const string strPropertyPaneWidthXPath = "/main_window/panes/property_pane/keep_visible/@width";
    private const string strDeviceTreeViewXPath = "/main_window/panes/device_tree_view/@enabled";
    private const string strDeviceTreeViewHeightXPath = "/main_window/panes/device_tree_view/@height";
    private const string strInformationPaneXPath = "/main_window/panes/information_pane/@enabled";
    private const string strInformationPaneKeepVisibleXPath = "/main_window/panes/information_pane/keep_visible";
    private const string strInformationPaneHeightXPath = "/main_window/panes/information_pane/keep_visible/@height";
    /// <summary>
    /// Element path whose content is handled as a string by strInformationPaneKind and is not
    /// parsed to uint.
    /// </summary>
    private const string strInformationPaneKindXPath = "/main_window/panes/information_pane/kind";
    /// <summary>
    /// The tool bar paths select whole elements that are wrapped, not read as values.
    /// </summary>
    private const string strStandardXPath = "/main_window/tool_bar/standard";
    private const string strEditXPath = "/main_window/tool_bar/edit";
    private const string strEmailFtpXPath = "/main_window/tool_bar/email_ftp";
    /// <summary>
    /// Same playback_control_bar element whose enabled attribute strPlaybackControlBarXPath
    /// addresses, so uiPlaybackControlBar and clsPlaybackControl act on one node.
    /// </summary>
    private const string strPlaybackControlXPath = "/main_window/playback_control_bar";
    private const string strClassificationXPath = "/main_window/list_view_information/classification[@kind='{0}']";
    /// <summary>
    /// These two select whole elements for the list-view property wrappers; unlike the folder list
    /// views, they are not filtered by module type.
    /// </summary>
    private const string strDictationListViewPropertyXPath = "/main_window/dictation_list_view_property";
    private const string strDocumentListViewPropertyXPath = "/main_window/document_list_view_property";
    // keyword
    private const string strKindDownloadTray = "DownloadTray";      // DM (ダウンロードトレイ）
    /// <summary>
    /// RecordingFolder, Outbox and SentItems are read only by the DM getters, and Inbox,
    /// OutboxForwarded and OutboxSentItems only by the TM getters. DownloadTray, Finished, Backup,
    /// RecycleBox and DocumentTray are used by both groups, so for those five a DM and a TM
    /// instance address the same classification element.
    /// </summary>
    private const string strKindRecordingFolder = "RecordingFolder";// DM （録音フォルダー）
    private const string strKindOutbox = "Outbox";                  // DM （送信箱）
    private const string strKindSentItems = "SentItems";            // DM （送信済み箱）
    private const string strKindFinished = "Finished";              // DM （差し戻し箱／修正箱／タイプ済み箱）
    private const string strKindBackup = "Backup";                  // DM （バックアップ箱）
    private const string strKindRecycleBox = "RecycleBox";          // DM （ごみ箱）
    private const string strKindDocumentTray = "DocumentTray";      // DM （原稿トレイ）
    private const string strKindInbox = "Inbox";                    // TM （ダウンロード箱／タイプ箱）
    private const string strKindOutboxForwarded = "OutboxForwarded";// TM （入力箱）
    private const string strKindOutboxSentItems = "OutboxSentItems";// TM （入力済み箱）
    // class
    ModuleType _emType;

    #endregion

    /// <summary>
    /// <para>メインウィンドウX座標</para>
    /// </summary>
    public uint uiPositionX
    {
      get
      {
        // Conversion to uint is left to the inherited getUintValue; the property adds no range
        // check.
        return getUintValue(strPositionXXPath);
      }
      set
      {
        // Stored as the decimal text of the uint, for example 1024 becomes "1024". Every numeric
        // setter in this class writes through setValue this way.
        setValue(strPositionXXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>メインウィンドウY座標</para>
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
    /// <para>メインウィンドウ横幅</para>
    /// </summary>
    public uint uiSizeWidth
    {
      get
      {
        return getUintValue(strSizeWidthXPath);
      }
      set
      {
        setValue(strSizeWidthXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>メインウィンドウ縦幅</para>
    /// </summary>
    public uint uiSizeHeight
    {
      get
      {
        return getUintValue(strSizeHeightXPath);
      }
      set
      {
        setValue(strSizeHeightXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>ステータスバーの表示</para>
    /// </summary>
    public uint uiStatusBar
    {
      get
      {
        // Display flags are kept as uint rather than bool, and nothing here limits the stored
        // value to 0 or 1.
        return getUintValue(strStatusBarXPath);
      }
      set
      {
        setValue(strStatusBarXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>再生制御バーの表示</para>
    /// </summary>
    public uint uiPlaybackControlBar
    {
      get
      {
        return getUintValue(strPlaybackControlBarXPath);
      }
      set
      {
        setValue(strPlaybackControlBarXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>フォルダー一覧ペインの表示</para>
    /// </summary>
    public uint uiFolderNavigationPane
    {
      get
      {
        return getUintValue(strFolderNavigationPaneXPath);
      }
      set
      {
        setValue(strFolderNavigationPaneXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>フォルダー一覧ペインの表示を常にする</para>
    /// </summary>
    public uint uiFolderNavigationPaneKeepVisible
    {
      get
      {
        // Reads the keep_visible element itself, while uiFolderNavigationPaneWidth reads the width
        // attribute on that same element.
        return getUintValue(strFolderNavigationPaneKeepVisibleXPath);
      }
      set
      {
        setValue(strFolderNavigationPaneKeepVisibleXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>フォルダー一覧ペインの幅</para>
    /// </summary>
    public uint uiFolderNavigationPaneWidth
    {
      get
      {
        return getUintValue(strFolderNavigationPaneWidthXPath);
      }
      set
      {
        setValue(strFolderNavigationPaneWidthXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>ファイルプロパティペインの表示</para>
    /// </summary>
    public uint uiPropertyPane
    {
      get
      {
        return getUintValue(strPropertyPaneXPath);
      }
      set
      {
        setValue(strPropertyPaneXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>ファイルプロパティペインの表示を常にする</para>
    /// </summary>
    public uint uiPropertyPaneKeepVisible
    {
      get
      {
        return getUintValue(strPropertyPaneKeepVisibleXPath);
      }
      set
      {
        setValue(strPropertyPaneKeepVisibleXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>ファイルプロパティペインの幅</para>
    /// </summary>
    public uint uiPropertyPaneWidth
    {
      get
      {
        return getUintValue(strPropertyPaneWidthXPath);
      }
      set
      {
        setValue(strPropertyPaneWidthXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>デバイストリービューの表示</para>
    /// </summary>
    public uint uiDeviceTreeView
    {
      get
      {
        // This enabled flag and uiDeviceTreeViewHeight are two attributes on one device_tree_view
        // element, which has no keep_visible child in this layout.
        return getUintValue(strDeviceTreeViewXPath);
      }
      set
      {
        setValue(strDeviceTreeViewXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>デバイストリービューの縦幅</para>
    /// </summary>
    public uint uiDeviceTreeViewHeight
    {
      get
      {
        return getUintValue(strDeviceTreeViewHeightXPath);
      }
      set
      {
        setValue(strDeviceTreeViewHeightXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>環境ペインの表示</para>
    /// </summary>
    public uint uiInformationPane
    {
      get
      {
        return getUintValue(strInformationPaneXPath);
      }
      set
      {
        setValue(strInformationPaneXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>環境ペインの表示を常にする</para>
    /// </summary>
    public uint uiInformationPaneKeepVisible
    {
      get
      {
        // Same element-versus-attribute split as the other keep_visible properties: this reads the
        // element, and uiInformationPaneHeight reads its height attribute.
        return getUintValue(strInformationPaneKeepVisibleXPath);
      }
      set
      {
        setValue(strInformationPaneKeepVisibleXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>環境ペインの縦幅</para>
    /// </summary>
    public uint uiInformationPaneHeight
    {
      get
      {
        return getUintValue(strInformationPaneHeightXPath);
      }
      set
      {
        setValue(strInformationPaneHeightXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>環境ペインの表示情報</para>
    /// </summary>
    /// <remarks>
    /// <para>録音ファイル情報又は処理中情報</para>
    /// <list type="bullet">
    /// <term>録音ファイル情報</term>
    /// <term>処理中情報</term>
    /// </list>
    /// </remarks>
    public string strInformationPaneKind
    {
      get
      {
        // Returned as stored text with no parsing or validation of the kind.
        return getValue(strInformationPaneKindXPath);
      }
      set
      {
        // value is already a string, so ToString returns the same text; a null value makes this
        // call throw NullReferenceException before setValue runs.
        setValue(strInformationPaneKindXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>ツールバーの標準クラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>ツールバーの標準クラスインスタンス</returns>
    public UsrWcMainWindowStandardToolBar clsTbStandard
    {
      get
      {
        // When getXmlNode yields null, the property returns null instead of a wrapper, so callers
        // must check before use.
        XmlNode xmlNode = getXmlNode(strStandardXPath);
        if (xmlNode == null)
        {
          return null;
        }

        // A new wrapper is built on every access around the found node, so two reads give distinct
        // objects over the same element.
        UsrWcMainWindowStandardToolBar clsTbStandard = new UsrWcMainWindowStandardToolBar(xmlNode);
        return clsTbStandard;
      }
    }

    /// <summary>
    /// <para>ツールバーの編集クラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>ツールバーの編集クラスインスタンス</returns>
    public UsrWcMainWindowEditToolBar clsTbEdit
    {
      get
      {
        // Same null-or-wrapper pattern as clsTbStandard.
        XmlNode xmlNode = getXmlNode(strEditXPath);
        if (xmlNode == null)
        {
          return null;
        }

        // UsrWcMainWindowEditToolBar resolves relative paths such as items/cut/@enabled from this
        // node, so the edit element must be the one passed in.
        UsrWcMainWindowEditToolBar clsTbEdit = new UsrWcMainWindowEditToolBar(xmlNode);
        return clsTbEdit;
      }
    }

    /// <summary>
    /// <para>ツールバーのEmail-FTPクラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>ツールバーのEmail-FTPクラスインスタンス</returns>
    public UsrWcMainWindowEmailFtpToolBar clsTbEmailFtp
    {
      get
      {
        // Same pattern; the Email-FTP wrapper reads its button settings relative to this node.
        XmlNode xmlNode = getXmlNode(strEmailFtpXPath);
        if (xmlNode == null)
        {
          return null;
        }

        UsrWcMainWindowEmailFtpToolBar clsTbEmailFtp = new UsrWcMainWindowEmailFtpToolBar(xmlNode);
        return clsTbEmailFtp;
      }
    }

    /// <summary>
    /// <para>再生制御バーのクラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>再生制御バークラスインスタンス</returns>
    public UsrWcPlaybackControl clsPlaybackControl
    {
      get
      {
        // Hands the whole playback_control_bar element to UsrWcPlaybackControl, including the
        // enabled attribute that uiPlaybackControlBar also reads and writes.
        XmlNode xmlNode = getXmlNode(strPlaybackControlXPath);
        if (xmlNode == null)
        {
          return null;
        }

        UsrWcPlaybackControl clsPlaybackControl = new UsrWcPlaybackControl(xmlNode);
        return clsPlaybackControl;
      }
    }

    #region DM

    /// <summary>
    /// <para>リストビュー情報（DMｰダウンロードトレイ）のクラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>リストビュー情報（DMｰダウンロードトレイ）のクラスインスタンス</returns>
    public UsrWcMainWindowListView clsLvDMDownloadTray
    {
      get
      {
        //  DM以外は使用しないため、取得しない
        if (_emType != ModuleType.typeDM)
        {
          return null;
        }

        string strXPath = string.Empty;
        System.Text.StringBuilder sbClassific = new System.Text.StringBuilder();
        // AppendFormat fills the template; with strKindDownloadTray the XPath becomes
        // /main_window/list_view_information/classification[@kind='DownloadTray'].
        sbClassific.AppendFormat(strClassificationXPath, strKindDownloadTray);
        strXPath = sbClassific.ToString();
        XmlNode xmlNode = getXmlNode(strXPath);
        // A missing classification element also yields null, so a null result does not tell the
        // caller whether the module type or the document was the cause.
        if (xmlNode == null)
        {
          return null;
        }

        // The wrapper reads sort_info and items relative to this classification node.
        UsrWcMainWindowListView clsLvDMDownloadTray = new UsrWcMainWindowListView(xmlNode);
        return clsLvDMDownloadTray;
      }
    }

    /// <summary>
    /// <para>リストビュー情報（DMｰ録音フォルダー）のクラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>リストビュー情報（DMｰ録音フォルダー）のクラスインスタンス</returns>
    public UsrWcMainWindowListView clsLvDMRecordingFolder
    {
      get
      {
        //  DM以外は使用しないため、取得しない
        if (_emType != ModuleType.typeDM)
        {
          return null;
        }

        string strXPath = string.Empty;
        System.Text.StringBuilder sbClassific = new System.Text.StringBuilder();
        // Same steps with the RecordingFolder keyword, which no TM getter uses.
        sbClassific.AppendFormat(strClassificationXPath, strKindRecordingFolder);
        strXPath = sbClassific.ToString();
        XmlNode xmlNode = getXmlNode(strXPath);
        if (xmlNode == null)
        {
          return null;
        }

        UsrWcMainWindowListView clsLvDMRecordingFolder = new UsrWcMainWindowListView(xmlNode);
        return clsLvDMRecordingFolder;
      }
    }

    /// <summary>
    /// <para>リストビュー情報（DMｰ送信箱）のクラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>リストビュー情報（DMｰ送信箱）のクラスインスタンス</returns>
    public UsrWcMainWindowListView clsLvDMOutbox
    {
      get
      {
        //  DM以外は使用しないため、取得しない
        if (_emType != ModuleType.typeDM)
        {
          return null;
        }

        string strXPath = string.Empty;
        System.Text.StringBuilder sbClassific = new System.Text.StringBuilder();
        // Outbox is a DM-only keyword; the TM side uses OutboxForwarded instead.
        sbClassific.AppendFormat(strClassificationXPath, strKindOutbox);
        strXPath = sbClassific.ToString();
        XmlNode xmlNode = getXmlNode(strXPath);
        if (xmlNode == null)
        {
          return null;
        }

        UsrWcMainWindowListView clsLvDMOutbox = new UsrWcMainWindowListView(xmlNode);
        return clsLvDMOutbox;
      }
    }

    /// <summary>
    /// <para>リストビュー情報（DMｰ送信済み箱）のクラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>リストビュー情報（DMｰ送信済み箱）のクラスインスタンス</returns>
    public UsrWcMainWindowListView clsLvDMSentItems
    {
      get
      {
        //  DM以外は使用しないため、取得しない
        if (_emType != ModuleType.typeDM)
        {
          return null;
        }

        string strXPath = string.Empty;
        System.Text.StringBuilder sbClassific = new System.Text.StringBuilder();
        // SentItems is a DM-only keyword; the TM side uses OutboxSentItems instead.
        sbClassific.AppendFormat(strClassificationXPath, strKindSentItems);
        strXPath = sbClassific.ToString();
        XmlNode xmlNode = getXmlNode(strXPath);
        if (xmlNode == null)
        {
          return null;
        }

        UsrWcMainWindowListView clsLvDMSentItems = new UsrWcMainWindowListView(xmlNode);
        return clsLvDMSentItems;
      }
    }

    /// <summary>
    /// <para>リストビュー情報（DMｰ差し戻し箱／修正箱／タイプ済み箱）のクラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>リストビュー情報（DMｰ差し戻し箱／修正箱／タイプ済み箱）のクラスインスタンス</returns>
    public UsrWcMainWindowListView clsLvDMFinished
    {
      get
      {
        //  DM以外は使用しないため、取得しない
        if (_emType != ModuleType.typeDM)
        {
          return null;
        }

        string strXPath = string.Empty;
        System.Text.StringBuilder sbClassific = new System.Text.StringBuilder();
        // The Finished element is shared with clsLvTMFinished; only the module-type check decides
        // which of the two properties can return it.
        sbClassific.AppendFormat(strClassificationXPath, strKindFinished);
        strXPath = sbClassific.ToString();
        XmlNode xmlNode = getXmlNode(strXPath);
        if (xmlNode == null)
        {
          return null;
        }

        UsrWcMainWindowListView clsLvDMFinished = new UsrWcMainWindowListView(xmlNode);
        return clsLvDMFinished;
      }
    }

    /// <summary>
    /// <para>リストビュー情報（DMｰバックアップ箱）のクラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>リストビュー情報（DMｰバックアップ箱）のクラスインスタンス</returns>
    public UsrWcMainWindowListView clsLvDMBackup
    {
      get
      {
        //  DM以外は使用しないため、取得しない
        if (_emType != ModuleType.typeDM)
        {
          return null;
        }

        string strXPath = string.Empty;
        System.Text.StringBuilder sbClassific = new System.Text.StringBuilder();
        // Shared with clsLvTMBackup through the same Backup keyword.
        sbClassific.AppendFormat(strClassificationXPath, strKindBackup);
        strXPath = sbClassific.ToString();
        XmlNode xmlNode = getXmlNode(strXPath);
        if (xmlNode == null)
        {
          return null;
        }

        UsrWcMainWindowListView clsLvDMBackup = new UsrWcMainWindowListView(xmlNode);
        return clsLvDMBackup;
      }
    }

    /// <summary>
    /// <para>リストビュー情報（DMｰごみ箱）のクラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>リストビュー情報（DMｰごみ箱）のクラスインスタンス</returns>
    public UsrWcMainWindowListView clsLvDMRecycleBox
    {
      get
      {
        //  DM以外は使用しないため、取得しない
        if (_emType != ModuleType.typeDM)
        {
          return null;
        }

        string strXPath = string.Empty;
        System.Text.StringBuilder sbClassific = new System.Text.StringBuilder();
        // Shared with clsLvTMRecycleBox through the same RecycleBox keyword.
        sbClassific.AppendFormat(strClassificationXPath, strKindRecycleBox);
        strXPath = sbClassific.ToString();
        XmlNode xmlNode = getXmlNode(strXPath);
        if (xmlNode == null)
        {
          return null;
        }

        UsrWcMainWindowListView clsLvDMRecycleBox = new UsrWcMainWindowListView(xmlNode);
        return clsLvDMRecycleBox;
      }
    }

    /// <summary>
    /// <para>リストビュー情報（DMｰ原稿トレイ）のクラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>リストビュー情報（DMｰ原稿トレイ）のクラスインスタンス</returns>
    public UsrWcMainWindowListView clsLvDMDocumentTray
    {
      get
      {
        //  DM以外は使用しないため、取得しない
        if (_emType != ModuleType.typeDM)
        {
          return null;
        }

        string strXPath = string.Empty;
        System.Text.StringBuilder sbClassific = new System.Text.StringBuilder();
        // Shared with clsLvTMDocumentTray through the same DocumentTray keyword.
        sbClassific.AppendFormat(strClassificationXPath, strKindDocumentTray);
        strXPath = sbClassific.ToString();
        XmlNode xmlNode = getXmlNode(strXPath);
        if (xmlNode == null)
        {
          return null;
        }

        UsrWcMainWindowListView clsLvDMDocumentTray = new UsrWcMainWindowListView(xmlNode);
        return clsLvDMDocumentTray;
      }
    }

    #endregion

    #region TM

    /// <summary>
    /// <para>リストビュー情報（TMーダウンロード箱）のクラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>リストビュー情報（TMーダウンロード箱）のクラスインスタンス</returns>
    public UsrWcMainWindowListView clsLvTMDownloadTray
    {
      get
      {
        //  TM以外は使用しないため、取得しない
        if (_emType != ModuleType.typeTM)
        {
          return null;
        }

        string strXPath = string.Empty;
        System.Text.StringBuilder sbClassific = new System.Text.StringBuilder();
        // Uses the same DownloadTray keyword as clsLvDMDownloadTray, so a TM instance reaches the
        // same classification element the DM property would.
        sbClassific.AppendFormat(strClassificationXPath, strKindDownloadTray);
        strXPath = sbClassific.ToString();
        XmlNode xmlNode = getXmlNode(strXPath);
        if (xmlNode == null)
        {
          return null;
        }

        UsrWcMainWindowListView clsLvTMDownloadTray = new UsrWcMainWindowListView(xmlNode);
        return clsLvTMDownloadTray;
      }
    }

    /// <summary>
    /// <para>リストビュー情報（TMーインbox）のクラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>リストビュー情報（TMーインbox）のクラスインスタンス</returns>
    public UsrWcMainWindowListView clsLvTMInbox
    {
      get
      {
        //  TM以外は使用しないため、取得しない
        if (_emType != ModuleType.typeTM)
        {
          return null;
        }

        string strXPath = string.Empty;
        System.Text.StringBuilder sbClassific = new System.Text.StringBuilder();
        // Inbox is used only in this TM group.
        sbClassific.AppendFormat(strClassificationXPath, strKindInbox);
        strXPath = sbClassific.ToString();
        XmlNode xmlNode = getXmlNode(strXPath);
        if (xmlNode == null)
        {
          return null;
        }

        UsrWcMainWindowListView clsLvTMInbox = new UsrWcMainWindowListView(xmlNode);
        return clsLvTMInbox;
      }
    }

    /// <summary>
    /// <para>リストビュー情報（TMー入力箱）のクラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>リストビュー情報（TMー入力箱）のクラスインスタンス</returns>
    public UsrWcMainWindowListView clsLvTMOutboxForwarded
    {
      get
      {
        //  TM以外は使用しないため、取得しない
        if (_emType != ModuleType.typeTM)
        {
          return null;
        }

        string strXPath = string.Empty;
        System.Text.StringBuilder sbClassific = new System.Text.StringBuilder();
        // OutboxForwarded is used only in this TM group.
        sbClassific.AppendFormat(strClassificationXPath, strKindOutboxForwarded);
        strXPath = sbClassific.ToString();
        XmlNode xmlNode = getXmlNode(strXPath);
        if (xmlNode == null)
        {
          return null;
        }

        UsrWcMainWindowListView clsLvTMOutboxForwarded = new UsrWcMainWindowListView(xmlNode);
        return clsLvTMOutboxForwarded;
      }
    }

    /// <summary>
    /// <para>リストビュー情報（TMー完了箱）のクラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>リストビュー情報（TMー完了箱）のクラスインスタンス</returns>
    public UsrWcMainWindowListView clsLvTMFinished
    {
      get
      {
        //  TM以外は使用しないため、取得しない
        if (_emType != ModuleType.typeTM)
        {
          return null;
        }

        string strXPath = string.Empty;
        System.Text.StringBuilder sbClassific = new System.Text.StringBuilder();
        // Same Finished element as clsLvDMFinished.
        sbClassific.AppendFormat(strClassificationXPath, strKindFinished);
        strXPath = sbClassific.ToString();
        XmlNode xmlNode = getXmlNode(strXPath);
        if (xmlNode == null)
        {
          return null;
        }

        UsrWcMainWindowListView clsLvTMFinished = new UsrWcMainWindowListView(xmlNode);
        return clsLvTMFinished;
      }
    }

    /// <summary>
    /// <para>リストビュー情報（TMーバックアップ箱）のクラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>リストビュー情報（TMーバックアップ箱）のクラスインスタンス</returns>
    public UsrWcMainWindowListView clsLvTMBackup
    {
      get
      {
        //  TM以外は使用しないため、取得しない
        if (_emType != ModuleType.typeTM)
        {
          return null;
        }

        string strXPath = string.Empty;
        System.Text.StringBuilder sbClassific = new System.Text.StringBuilder();
        // Same Backup element as clsLvDMBackup.
        sbClassific.AppendFormat(strClassificationXPath, strKindBackup);
        strXPath = sbClassific.ToString();
        XmlNode xmlNode = getXmlNode(strXPath);
        if (xmlNode == null)
        {
          return null;
        }

        UsrWcMainWindowListView clsLvTMBackup = new UsrWcMainWindowListView(xmlNode);
        return clsLvTMBackup;
      }
    }

    /// <summary>
    /// <para>リストビュー情報（TMーごみ箱）のクラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>リストビュー情報（TMーごみ箱）のクラスインスタンス</returns>
    public UsrWcMainWindowListView clsLvTMRecycleBox
    {
      get
      {
        //  TM以外は使用しないため、取得しない
        if (_emType != ModuleType.typeTM)
        {
          return null;
        }

        string strXPath = string.Empty;
        System.Text.StringBuilder sbClassific = new System.Text.StringBuilder();
        // Same RecycleBox element as clsLvDMRecycleBox.
        sbClassific.AppendFormat(strClassificationXPath, strKindRecycleBox);
        strXPath = sbClassific.ToString();
        XmlNode xmlNode = getXmlNode(strXPath);
        if (xmlNode == null)
        {
          return null;
        }

        UsrWcMainWindowListView clsLvTMRecycleBox = new UsrWcMainWindowListView(xmlNode);
        return clsLvTMRecycleBox;
      }
    }

    /// <summary>
    /// <para>リストビュー情報（TMー原稿トレイ）のクラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>リストビュー情報（TMー原稿トレイ）のクラスインスタンス</returns>
    public UsrWcMainWindowListView clsLvTMDocumentTray
    {
      get
      {
        //  TM以外は使用しないため、取得しない
        if (_emType != ModuleType.typeTM)
        {
          return null;
        }

        string strXPath = string.Empty;
        System.Text.StringBuilder sbClassific = new System.Text.StringBuilder();
        // Same DocumentTray element as clsLvDMDocumentTray.
        sbClassific.AppendFormat(strClassificationXPath, strKindDocumentTray);
        strXPath = sbClassific.ToString();
        XmlNode xmlNode = getXmlNode(strXPath);
        if (xmlNode == null)
        {
          return null;
        }

        UsrWcMainWindowListView clsLvTMDocumentTray = new UsrWcMainWindowListView(xmlNode);
        return clsLvTMDocumentTray;
      }
    }

    /// <summary>
    /// <para>リストビュー情報（TMー入力済み箱）のクラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>リストビュー情報（TMー入力済み箱）のクラスインスタンス</returns>
    public UsrWcMainWindowListView clsLvTMOutboxSentItems
    {
      get
      {
        //  TM以外は使用しないため、取得しない
        if (_emType != ModuleType.typeTM)
        {
          return null;
        }

        string strXPath = string.Empty;
        System.Text.StringBuilder sbClassific = new System.Text.StringBuilder();
        // OutboxSentItems is used only in this TM group.
        sbClassific.AppendFormat(strClassificationXPath, strKindOutboxSentItems);
        strXPath = sbClassific.ToString();
        XmlNode xmlNode = getXmlNode(strXPath);
        if (xmlNode == null)
        {
          return null;
        }

        UsrWcMainWindowListView clsLvTMOutboxSentItems = new UsrWcMainWindowListView(xmlNode);
        return clsLvTMOutboxSentItems;
      }
    }

    #endregion

    /// <summary>
    /// <para>ディクテーションリストビューの内容のクラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>ディクテーションリストビューの内容のクラスインスタンス</returns>
    public UsrWcDictationListViewProperty clsDicListViewProperty
    {
      get
      {
        // Not gated on _emType, so both DM and TM instances get this wrapper whenever the element
        // exists.
        XmlNode xmlNode = getXmlNode(strDictationListViewPropertyXPath);
        if (xmlNode == null)
        {
          return null;
        }

        UsrWcDictationListViewProperty clsDicListViewProperty = new UsrWcDictationListViewProperty(xmlNode);
        return clsDicListViewProperty;
      }
    }

    /// <summary>
    /// <para>書類リストビューの内容のクラスインスタンスを取得する</para>
    /// </summary>
    /// <returns>書類リストビューの内容のクラスインスタンス</returns>
    public UsrWcDocumentListViewProperty clsDocListViewProperty
    {
      get
      {
        // Also not gated on module type; null only when the element is absent.
        XmlNode xmlNode = getXmlNode(strDocumentListViewPropertyXPath);
        if (xmlNode == null)
        {
          return null;
        }

        UsrWcDocumentListViewProperty clsDocListViewProperty = new UsrWcDocumentListViewProperty(xmlNode);
        return clsDocListViewProperty;
      }
    }

    /// <summary>
    /// <para>メインユーザ情報・画面単位のメインウィンドウクラスのコンストラクタ</para>
    /// </summary>
    /// <param name="xmlDoc">該当ノードを含むXmlDocument</param>
    /// <param name="emType">モジュール種別</param>
    public UsrWcMainWindow(XmlDocument xmlDoc, ModuleType emType) : base(xmlDoc)
    {
      // Assigned only here, so the set of folder list views an instance can return is fixed for
      // its lifetime.
      _emType = emType;
    }
  }
}
