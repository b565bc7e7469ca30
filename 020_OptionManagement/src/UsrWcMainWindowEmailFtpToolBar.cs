/*
 * Wraps one Email-FTP tool bar element in the same way as the edit tool bar: uint properties read
 * through getUintValue and write decimal text through setValue, using paths relative to the node
 * given to the constructor. It covers the bar's enabled flag, its x/y position, and an
 * enabled/order attribute pair for each of the three buttons under items.
 * UsrWcMainWindow.clsTbEmailFtp builds a fresh instance on each access.
 */
using System.Xml;

namespace OptionManagement
{
  public class UsrWcMainWindowEmailFtpToolBar : XmlRefData
  {
    #region field

    // xpath
    private const string strEnableXPath = "@enabled";
    private const string strPositionXXPath = "position/@x";
    private const string strPositionYXPath = "position/@y";
    private const string strSubmitForEmailXPath = "items/submit_for_email/@enabled";
    private const string strSubmitForEmailOrderXPath = "items/submit_for_email/@order";
    private const string strSubmitFtpXPath = "items/submit_ftp/@enabled";
    private const string strSubmitFtpOrderXPath = "items/submit_ftp/@order";
    private const string strSendAndReceiveXPath = "items/send_and_receive/@enabled";
    private const string strSendAndReceiveOrderXPath = "items/send_and_receive/@order";

    #endregion

    /// <summary>
    /// <para>Email-FTPツールバーの表示</para>
    /// </summary>
    public uint uiEnabled
    {
      get
      {
        return getUintValue(strEnableXPath);
      }
      set
      {
        setValue(strEnableXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>Email-FTPツールバーX座標</para>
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
    /// <para>Email-FTPツールバーY座標</para>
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
    /// <para>Email-FTPツールバーのEmailで提出ボタンの表示</para>
    /// </summary>
    public uint uiSubmitForEmail
    {
      get
      {
        return getUintValue(strSubmitForEmailXPath);
      }
      set
      {
        setValue(strSubmitForEmailXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>Email-FTPツールバーの順序のEmailで提出ボタンの表示</para>
    /// </summary>
    public uint uiSubmitForEmailOrder
    {
      get
      {
        // Order values are written as given; uniqueness across the three buttons is not enforced
        // here.
        return getUintValue(strSubmitForEmailOrderXPath);
      }
      set
      {
        setValue(strSubmitForEmailOrderXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>Email-FTPツールバーのFTP提出ボタンの表示</para>
    /// </summary>
    public uint uiSubmitFtp
    {
      get
      {
        return getUintValue(strSubmitFtpXPath);
      }
      set
      {
        setValue(strSubmitFtpXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>Email-FTPツールバーの順序のFTP提出ボタンの表示</para>
    /// </summary>
    public uint uiSubmitFtpOrder
    {
      get
      {
        return getUintValue(strSubmitFtpOrderXPath);
      }
      set
      {
        setValue(strSubmitFtpOrderXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>Email-FTPツールバーの送受信ボタンの表示</para>
    /// </summary>
    public uint uiSendAndReceive
    {
      get
      {
        return getUintValue(strSendAndReceiveXPath);
      }
      set
      {
        setValue(strSendAndReceiveXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>Email-FTPツールバーの順序の送受信ボタンの表示</para>
    /// </summary>
    public uint uiSendAndReceiveOrder
    {
      get
      {
        return getUintValue(strSendAndReceiveOrderXPath);
      }
      set
      {
        setValue(strSendAndReceiveOrderXPath, value.ToString());
      }
    }

    /// <summary>
    /// <para>ツールバー単位のツール専用ツールバークラスのコンストラクタ</para>
    /// </summary>
    /// <param name="xmlNode">該当ノード</param>
    public UsrWcMainWindowEmailFtpToolBar(XmlNode xmlNode) : base(xmlNode)
    {
    }
  }
}
