/*
 * Gives typed access to sections of a loaded XML profile and of local preference data, and builds
 * a table that maps bracketed folder aliases to real paths. Each GetCfg method checks that
 * odProfileData is loaded and selects one node by a fixed XPath. Some XPaths are formatted with
 * the AuthorInformation or TranscriptionInformation section, chosen by uiModelType. The method
 * then copies the node into a new XmlDocument and wraps it in a Cfg object. A null profile or a
 * missing node gives retError and a null out value. CreateFolderAliasTable fills _hstAliasToFolder
 * from shell special folders, the registry and the temp path, and in all-user mode rewrites those
 * paths to shared locations with help from GetPersonalFolderPath.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using Microsoft.Win32;

namespace OptionManagement
{
  public partial class IOptionManager
  {
    /// <summary>
    /// Registry key under HKLM that CreateFolderAliasTable opens to read the media folder value
    /// named on the next line.
    /// </summary>
    private const string cstrRegKeyWindowsCurrentVersion = @"SOFTWARE\Microsoft\Windows\CurrentVersion";
    /// <summary>
    /// If this value is missing, CreateFolderAliasTable returns false before the [MediaFolder] and
    /// [TempFolder] aliases are added.
    /// </summary>
    private const string cstrRegValMediaPathUnexpande = "MediaPathUnexpanded";

    /// <summary>
    /// Expanded with Environment.ExpandEnvironmentVariables to get the shared profile root that
    /// replaces the user profile path in all-user mode.
    /// </summary>
    private const string cstrEnvALLUSERSPROFILE = @"%ALLUSERSPROFILE%";
    /// <summary>
    /// HKLM shell folder key; its Common Documents value is used as the personal folder in all-user
    /// mode.
    /// </summary>
    private const string cstrRegKeyUserShellFolders = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders";
    private const string cstrRegValCommonDocuments = "Common Documents";

    /// <summary>
    /// Frees a buffer that NetShareGetInfo allocated through bufptr; returns a Win32 status code, 0
    /// on success.
    /// </summary>
    [DllImport("Netapi32.dll", CharSet = CharSet.Unicode)]
    internal extern static int NetApiBufferFree(IntPtr Buffer);

    /// <summary>
    /// Maps a local device name such as a drive letter to its remote network name. lpnLength is the
    /// buffer size in characters on input and receives the needed size when the buffer is too
    /// small; 0 means success.
    /// </summary>
    [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
    [return: MarshalAs(UnmanagedType.U4)]
    internal static extern uint WNetGetConnection([In][MarshalAs(UnmanagedType.LPWStr)] string lpLocalName,
                  [Out][MarshalAs(UnmanagedType.LPWStr)] StringBuilder lpRemoteName,
                  [In, Out][MarshalAs(UnmanagedType.U4)] ref uint lpnLength);
    
    /// <summary>
    /// Connects to the network resource described by NETRESOURCE, optionally with a user name and
    /// password. lpAccessName and lpBufferSize receive a name usable for access, and lpResult
    /// reports how the connection was made.
    /// </summary>
    [DllImport("mpr.dll", CharSet = CharSet.Auto)]
    internal static extern int WNetUseConnection(
        IntPtr hwndOwner,
        [MarshalAs(UnmanagedType.Struct)] ref NETRESOURCE lpNetResource,
        string lpUserID,
        string lpPassword,
        uint dwFlags,
        StringBuilder lpAccessName,
        ref int lpBufferSize,
        out uint lpResult
    );

    /// <summary>
    /// Reads share information at the requested level into a system-allocated buffer returned in
    /// bufptr, which must later be released with NetApiBufferFree.
    /// </summary>
    [DllImport("Netapi32.dll", CharSet = CharSet.Unicode)]
    internal extern static int NetShareGetInfo(
        [MarshalAs(UnmanagedType.LPWStr)]string servername,
        [MarshalAs(UnmanagedType.LPWStr)]string netname,
        int level, ref IntPtr bufptr);
    
    /// <summary>
    /// Loaded profile XML; the GetCfg methods, the parameterless GetProfileVersion and
    /// strSelectedDevice all read it, so it must be set before they are called.
    /// </summary>
    protected OdProfileData odProfileData;                                                      // Profile
    protected OdProfileData odRepoLocalData;                                                    // Repository Local
    protected OdDefaultData odDefaultData;                                                      // FactoryDefault
    protected OdAppliData odAppliData;                                                          // Local Personal Preference
    protected OdDefaultAppliData odDefaultAppliData;                                            // FactoryDefault Personal Preference
    protected ModuleType emSysMode_;
    /// <summary>
    /// Backing value for uiModelType; when it equals ModuleType.Dictation, formatted XPaths use the
    /// AuthorInformation section, and any other value uses TranscriptionInformation.
    /// </summary>
    protected uint uiModelType_;

    /// <summary>
    /// Maps alias tokens such as [TempFolder] to StringBuilder paths; null until
    /// CreateFolderAliasTable first runs, and emptied and refilled on every call.
    /// </summary>
    protected Hashtable _hstAliasToFolder = null;
    
    protected bool _blnMtCheck;
    /// <summary>
    /// Chooses between per-user and all-user folder resolution in CreateFolderAliasTable and
    /// GetPersonalFolderPath.
    /// </summary>
    protected SystemManagementType _emSystemManagementType;
    public uint uiModelType {
      get { return uiModelType_; }
    }

    public bool MtCheck
    {
      set
      {
        this._blnMtCheck = value;
      }

      get
      {
        return this._blnMtCheck;
      }
    }

    #region #### Get Version ####

    /// <summary>
    /// Reads the version from a profile passed in by the caller rather than the loaded one. Only a
    /// null argument yields retError, and strVer is set to empty first so the out value is defined
    /// on every path.
    /// </summary>
    public Return GetProfileVersion(OdProfileData odProfile, out string strVer)
    {
      strVer = String.Empty;

      if (odProfile == null)
        return Return.retError;

      strVer = odProfile.getValue(strProfileVersionXPath);

      return Return.retSuccess;
    }

    /// <summary>
    /// GetProfileVersion: 
    /// </summary>
    public Return GetProfileVersion(out string strVer)
    {
      strVer = String.Empty;

      // Same flow as the overload above, but against odProfileData, so an unloaded profile returns
      // retError.
      if (odProfileData == null)
        return Return.retError;

      strVer = odProfileData.getValue(strProfileVersionXPath);

      return Return.retSuccess;
    }

    /// <summary>
    /// GetPreferenceVersion: Gets personal setting version.
    /// </summary>
    public Return GetPreferenceVersion(out string strVer)
    {
      // Reads from the preference document, whose root is /root rather than /Profile, so it uses
      // the separate preference version XPath.
      strVer = String.Empty;

      if (odAppliData == null)
        return Return.retError;

      strVer = odAppliData.getValue(strPreferenceVersionXPath);

      return Return.retSuccess;
    }
    #endregion Get Version
    // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - #####
    #region #### Identification Information ####
    const string strIdUserIdentifierXPath = "/Profile/IdInformation/Property/UserIdentifier";
    /// <summary>
    /// These identification XPaths are absolute and take no format argument, so the same nodes are
    /// read whatever the module type.
    /// </summary>
    const string strIdGroupIdentifierXPath = "/Profile/IdInformation/Property/GroupIdentifier";
    const string strIdAuthorIdentifierXPath = "/Profile/IdInformation/Property/Author";
    const string strIdTranscriptionistIdentifierXPath = "/Profile/IdInformation/Property/Transcriptionist";

    /// <summary>
    /// GetCfgIdAuthorIdentifier:001_088
    /// </summary>
    public Return GetCfgIdAuthorIdentifier(out CfgIdAuthorIdentifier clsObj)
    {
      // A null profile and a missing node both return retError with clsObj null, so callers can
      // test either the return code or the out value.
      if (odProfileData == null)
      {
        clsObj = null;

        return Return.retError;
      }

      XmlNode node = odProfileData.getXmlNode(strIdAuthorIdentifierXPath);
      if (node == null)
      {
        clsObj = null;

        return Return.retError;
      }

      // Reparsing OuterXml gives the Cfg object a separate document whose root is the Author
      // element, so changes to it do not alter odProfileData's document.
      XmlDocument retXml = new XmlDocument();
      retXml.LoadXml(node.OuterXml);

      // Unlike the Management getters, this constructor also receives the whole profile XML
      // alongside the extracted node.
      clsObj = new CfgIdAuthorIdentifier(retXml, odProfileData.XML);

      return Return.retSuccess;
    }

    /// <summary>
    /// GetCfgIdTranscriptionistIdentifier:002_088
    /// </summary>
    public Return GetCfgIdTranscriptionistIdentifier(out CfgIdTranscriptionistIdentifier clsObj)
    {
      if (odProfileData == null)
      {
        clsObj = null;

        return Return.retError;
      }

      // Same flow as GetCfgIdAuthorIdentifier, using the Transcriptionist node.
      XmlNode node = odProfileData.getXmlNode(strIdTranscriptionistIdentifierXPath);
      if (node == null)
      {
        clsObj = null;

        return Return.retError;
      }

      XmlDocument retXml = new XmlDocument();
      retXml.LoadXml(node.OuterXml);

      clsObj = new CfgIdTranscriptionistIdentifier(retXml, odProfileData.XML);

      return Return.retSuccess;
    }

    #endregion Identification Information
    // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - #####
    #region #### Management Information ####
    const string strMnLoggingXPath = "/Profile/IdInformation/Management/Logging";
    /// <summary>
    /// Management paths sit under IdInformation and have no {0} placeholder, so dictation and
    /// transcription modules read the same nodes.
    /// </summary>
    const string strMnSoftwareUpdateXPath = "/Profile/IdInformation/Management/SoftwareUpdate";
    const string strMnFirmwareUpdateXPath = "/Profile/IdInformation/Management/FirmwareUpdate";
    const string strMnDeviceDetectorXPath = "/Profile/IdInformation/Management/DeviceDetector";
    const string strMnPermissionXPath = "/Profile/IdInformation/Management/Permission";
    const string strMnWorkgroupXPath = "/Profile/IdInformation/Management/Workgroup";
    const string strMnViewableOptionsXPath = "/Profile/IdInformation/Management/ViewableOptions";

    /// <summary>
    /// GetCfgMnLogging:001_056
    /// </summary>
    public Return GetCfgMnLogging(out CfgMnLogging clsObj)
    {
      if (odProfileData == null)
      {
        clsObj = null;

        return Return.retError;
      }

      // A missing Logging element makes getXmlNode return null, which becomes retError with a null
      // object.
      XmlNode node = odProfileData.getXmlNode(strMnLoggingXPath);
      if (node == null)
      {
        clsObj = null;

        return Return.retError;
      }

      XmlDocument retXml = new XmlDocument();
      retXml.LoadXml(node.OuterXml);

      clsObj = new CfgMnLogging(retXml);

      return Return.retSuccess;
    }

    /// <summary>
    /// GetCfgMnSoftwareUpdate:002_056
    /// </summary>
    public Return GetCfgMnSoftwareUpdate(out CfgMnSoftwareUpdate clsObj)
    {
      if (odProfileData == null)
      {
        clsObj = null;

        return Return.retError;
      }

      XmlNode node = odProfileData.getXmlNode(strMnSoftwareUpdateXPath);
      if (node == null)
      {
        clsObj = null;

        return Return.retError;
      }

      XmlDocument retXml = new XmlDocument();
      retXml.LoadXml(node.OuterXml);

      clsObj = new CfgMnSoftwareUpdate(retXml);

      return Return.retSuccess;
    }

    /// <summary>
    /// GetCfgMnFirmwareUpdate:003_056
    /// </summary>
    public Return GetCfgMnFirmwareUpdate(out CfgMnFirmwareUpdate clsObj)
    {
      if (odProfileData == null)
      {
        clsObj = null;

        return Return.retError;
      }

      XmlNode node = odProfileData.getXmlNode(strMnFirmwareUpdateXPath);
      if (node == null)
      {
        clsObj = null;

        return Return.retError;
      }

      XmlDocument retXml = new XmlDocument();
      retXml.LoadXml(node.OuterXml);

      clsObj = new CfgMnFirmwareUpdate(retXml);

      return Return.retSuccess;
    }

    /// <summary>
    /// GetCfgMnDeviceDetector:004_056
    /// </summary>
    public Return GetCfgMnDeviceDetector(out CfgMnDeviceDetector clsObj)
    {
      if (odProfileData == null)
      {
        clsObj = null;

        return Return.retError;
      }

      XmlNode node = odProfileData.getXmlNode(strMnDeviceDetectorXPath);
      if (node == null)
      {
        clsObj = null;

        return Return.retError;
      }

      XmlDocument retXml = new XmlDocument();
      retXml.LoadXml(node.OuterXml);

      clsObj = new CfgMnDeviceDetector(retXml);

      return Return.retSuccess;
    }

    /// <summary>
    /// GetCfgMnPermission:005_056
    /// </summary>
    public Return GetCfgMnPermission(out CfgMnPermission clsObj)
    {
      if (odProfileData == null)
      {
        clsObj = null;

        return Return.retError;
      }

      XmlNode node = odProfileData.getXmlNode(strMnPermissionXPath);
      if (node == null)
      {
        clsObj = null;

        return Return.retError;
      }

      XmlDocument retXml = new XmlDocument();
      retXml.LoadXml(node.OuterXml);

      clsObj = new CfgMnPermission(retXml);

      return Return.retSuccess;
    }

    /// <summary>
    /// GetCfgMnWorkgroup:006_056
    /// </summary>
    public Return GetCfgMnWorkgroup(out CfgMnWorkgroup clsObj)
    {
      if (odProfileData == null)
      {
        clsObj = null;

        return Return.retError;
      }

      XmlNode node = odProfileData.getXmlNode(strMnWorkgroupXPath);
      if (node == null)
      {
        clsObj = null;

        return Return.retError;
      }

      XmlDocument retXml = new XmlDocument();
      retXml.LoadXml(node.OuterXml);

      clsObj = new CfgMnWorkgroup(retXml);

      return Return.retSuccess;
    }

    /// <summary>
    /// GetCfgMnViewableOptions:007_056
    /// </summary>
    public Return GetCfgMnViewableOptions(out CfgMnViewableOptions clsObj)
    {
      if (odProfileData == null)
      {
        clsObj = null;

        return Return.retError;
      }

      XmlNode node = odProfileData.getXmlNode(strMnViewableOptionsXPath);
      if (node == null)
      {
        clsObj = null;

        return Return.retError;
      }

      XmlDocument retXml = new XmlDocument();
      retXml.LoadXml(node.OuterXml);

      // ViewableOptions is the only Management object here that also receives uiModelType, so its
      // contents can depend on the module.
      clsObj = new CfgMnViewableOptions(retXml, uiModelType);

      return Return.retSuccess;
    }
    #endregion Management Information
    // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - #####
    #region #### Folder Design ####
    const string strMnName = "Name";
    const string strMnOrder = "Order";

    /// <summary>
    /// {0} is replaced by strDm or strTm; for Dictation this path becomes
    /// /Profile/AuthorInformation/FolderDesign.
    /// </summary>
    const string strFdFolderDesignXPath = "/Profile/{0}/FolderDesign";
    const string strFdRootFolderXPath = "/Profile/{0}/FolderDesign/RootFolder";
    const string strFdRootFolderDictatioinXPath = "/Profile/{0}/FolderDesign/RootFolder/Dictation";
    const string strFdFolderXPath = "/Profile/{0}/FolderDesign/FolderList/Folder[@type='{1}']";
    const string strFdFolderListXPath = "/Profile/{0}/FolderDesign/FolderList/Folder";
    /// <summary>
    /// XPath &gt;= converts both sides to numbers, so this selects Folder entries whose type
    /// attribute is numerically 1000 or more.
    /// </summary>
    const string strFdCustomFolderListXPath = "/Profile/{0}/FolderDesign/FolderList/Folder[@type>='1000']";
    const string strFdFolderListNewXPath = "/Profile/{0}/FolderDesign/FolderList/New";
    const string strFdFolderListAddXPath = "/Profile/{0}/FolderDesign/FolderList/Add";
    const string strFdFolderListDelXPath = "/Profile/{0}/FolderDesign/FolderList/Remove";
    const string strFdFolderAppendXPath = "/Profile/{0}/FolderDesign/FolderList";

    /// <summary>
    /// GetCfgFdFolderDesign:001_058
    /// </summary>
    public Return GetCfgFdFolderDesign(out CfgFdFolderDesign clsObj)
    {
      if (odProfileData == null)
      {
        clsObj = null;

        return Return.retError;
      }

      StringBuilder sbXPath = new StringBuilder();
      // The module type decides the section; any value other than ModuleType.Dictation falls back
      // to TranscriptionInformation.
      sbXPath.AppendFormat(strFdFolderDesignXPath, uiModelType == (int)ModuleType.Dictation ? strDm : strTm);
      XmlNode node = odProfileData.getXmlNode(sbXPath.ToString());
      if (node == null)
      {
        clsObj = null;

        return Return.retError;
      }

      XmlDocument retXml = new XmlDocument();
      retXml.LoadXml(node.OuterXml);

      clsObj = new CfgFdFolderDesign(retXml);

      return Return.retSuccess;
    }
    #endregion Folder Design
    #region #### Folder Actions ####

    /// <summary>
    /// These paths start at /Folder rather than /Profile, so they apply to a document whose root
    /// element is a Folder.
    /// </summary>
    const string XPATH_FD_FOLDER_ACTIONS_AUTO_MAIL = "/Folder/Actions/AutoSendViaEmail";
    const string XPATH_FD_FOLDER_ACTIONS_ALT_MAIL = "/Folder/Actions/AlternativeAutoMail";
    const string XPATH_FD_FOLDER_ACTIONS_AUTO_FTP = "/Folder/Actions/AutoSendViaFTP";
    const string XPATH_FD_FOLDER_ACTIONS_ALT_FTP = "/Folder/Actions/AlternativeAutoFTP";
    #endregion Folder Actions
    // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - #####
    #region #### Workflow ####

    const string strWfRootXPath = "/Profile/{0}/Workflow";
    const string strWfGeneralXPath = "/Profile/{0}/Workflow/General";
    const string strWfDownloadXPath = "/Profile/{0}/Workflow/Download";
    const string strWfImportXPath = "/Profile/{0}/Workflow/Import";
    //////// #### AUTO ROUTING ####
    const string strWfRoutingXPath = "/Profile/{0}/Workflow/AutoClassification";

    /// <summary>
    /// Fixed to AuthorInformation, so it ignores uiModelType, unlike the formatted Workflow paths
    /// around it.
    /// </summary>
    const string strWfDirectRecordingXPath = "/Profile/AuthorInformation/Workflow/DirectRecording";
    const string strWfVoiceRecognitionXPath = "/Profile/{0}/Workflow/VoiceRecognition";
    const string strWfReceiveXPath = "/Profile/{0}/Workflow/Receive";
    const string strWfAutoCollectionXPath = "/Profile/{0}/Workflow/AutoCollection";
    const string strWfWorktypeXPath = "/Profile/{0}/Workflow/Worktype";
    const string strWfLoggingXPath = "/Profile/{0}/Workflow/Logging";
    /// <summary>
    /// Notification, routing and transcription paths are fixed to the TranscriptionInformation
    /// section.
    /// </summary>
    const string strWfNotificationXPath = "/Profile/TranscriptionInformation/Workflow/Notification";

    const string strWfAuthorRuleXPath = "/Profile/TranscriptionInformation/Workflow/Routing";
    const string strWfTransctiptionXPath = "/Profile/TranscriptionInformation/Workflow/Transctiption";
    const string XPATH_WF_ROUTING_RULE = "/Profile/TranscriptionInformation/Workflow/Routing/AuthorRule/RuleList/Rule";

    const string strWfTranscriptionDefaultTemplateXPath = "/Profile/TranscriptionInformation/Workflow/Transctiption/OpenWordProcessor/DefaultTemplatePath";
    const string strWfTranscriptionOpenWordProcessorXPath = "/Profile/TranscriptionInformation/Workflow/Transctiption/OpenWordProcessor";

    const string strWfAuthorXPath = "/Profile/AuthorInformation/Workflow/Author";
    const string strWfHandsFreeRecordingXPath = "/Profile/AuthorInformation/Workflow/HandsFreeRecording";



    #endregion Workflow
    // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - #####
    #region #### User Setting ####

    const string strUsGeneralXPath = "/Profile/{0}/UserSetting/General";
    const string strUsKeyboardXPath = "/Profile/{0}/UserSetting/Keyboard";
    const string strUsPlaybackControlXPath = "/Profile/{0}/UserSetting/PlaybackControl";
    const string strUsTranscribeBarXPath = "/Profile/TranscriptionInformation/UserSetting/TranscribeBar";

    #endregion User Setting
    // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - #####
    #region #### Mail Ftp ####
    const string strMfEmailXPath = "/Profile/{0}/MailFtp/Email";
    /// <summary>
    /// {0} is the module section and {1} is matched against the Profile element's id attribute.
    /// </summary>
    const string strMfEmailProfileXPath = "/Profile/{0}/MailFtp/Email/Email/ProfileList/Profile[@id=\"{1}\"]";
    const string strMfEmailProfileListXPath = "/Profile/{0}/MailFtp/Email/Email/ProfileList/Profile";
    /// <summary>
    /// Relative path with no leading slash, so it is evaluated from whichever node it is applied to
    /// rather than from the document root.
    /// </summary>
    const string strMfEmailProfileListTagXPath = @"Email/Email/ProfileList";
    const string strMfEmailProfileAppendXPath = "/Profile/{0}/MailFtp/Email/Email/ProfileList";

    const string strMfFTPXPath = "/Profile/{0}/MailFtp/FTP";
    const string strMfFTPProfileXPath = "/Profile/{0}/MailFtp/FTP/FTP/ProfileList/Profile[@id=\"{1}\"]";
    const string strMfFTPProfileListXPath = "/Profile/{0}/MailFtp/FTP/FTP/ProfileList/Profile";
    const string strMfFTPProfileListTagXPath = @"FTP/FTP/ProfileList";
    const string strMfFTPProfileAppendXPath = "/Profile/{0}/MailFtp/FTP/FTP/ProfileList";

    const string strMfSendReceiveXPath = "/Profile/{0}/MailFtp/SendReceive";
    const string strMfProxyXPath = "/Profile/{0}/MailFtp/Proxy";
    const string strMfPopSmtpAddressXPath = "/Profile/{0}/MailFtp/PopSmtpAddress";

    #endregion Mail Ftp
    // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - #####
    #region #### Device ####

    const string strDvDeviceXPath = "/Profile/{0}/Device/DeviceList/Device[@name=\"{1}\"]";
    const string strDvDeviceListXPath = "/Profile/{0}/Device/DeviceList/Device";
    const string strDvDeviceListListXPath = "/Profile/{0}/Device/DeviceList";
    const string cstrDvRootXPath = "/Profile/{0}/Device";
    const string cstrDeviceSelectedDevicePath = "/Profile/{0}/Device/SelectedDevice";

    /// <summary>
    /// Narrows a named device to one Element by id; strDvDeviceElementXPath instead matches by
    /// type, which can return several elements.
    /// </summary>
    const string strDvDeviceRecXPath = "/Profile/{0}/Device/DeviceList/Device[@name=\"{1}\"]/ElementList/Element[@id=\"{2}\"]";
    const string strDvDeviceElementXPath = "/Profile/{0}/Device/DeviceList/Device[@name=\"{1}\"]/ElementList/Element[@type=\"{2}\"]";

		const string strTransferLock = "transferLock";
		const string strTransferValue = "transferValue";

    #endregion Device
    // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - #####
    #region #### Update ####

    const string strUdDictationModuleXPath = "/Profile/AuthorInformation/Update/DictationModule";
    const string strUdDeviceFirmwareXPath = "/Profile/AuthorInformation/Update/DeviceFirmware";

    const string strUdTranscriptionModuleXPath = "/Profile/TranscriptionInformation/Update/TranscriptionModule";

    #endregion Update

    #region #### Folder ####
    const string strBaseXPath = "/Profile/{0}";
    /// <summary>
    /// The profile version is an attribute on the root Profile element, not a child node.
    /// </summary>
    const string strProfileVersionXPath = "/Profile/@version";
    const string strPreferenceVersionXPath = "/root/profile/@version";
    const string strPreferenceRootXPath = "/root";

    /// <summary>
    /// Section names substituted for {0}: strDm when the module is Dictation, strTm otherwise.
    /// </summary>
    const string strDm = "AuthorInformation";
    const string strTm = "TranscriptionInformation";

    protected const string cstrFolderAttriFile = "FolderAttr.xml";

    /// <summary>
    /// Top and bottom wrap attribute tags into a folder attribute document: Top + cstrTagEncryption
    /// + Bottom yields
    /// &lt;root&gt;&lt;attribute&gt;&lt;cryptical/&gt;&lt;/attribute&gt;&lt;/root&gt; after the XML
    /// declaration and comment, which cstrEncryptionXPath then matches.
    /// </summary>
    protected const string cstrFolderAttribureTop = @"<?xml version=""1.0""?>" +
       @"<!--DssPlayer FolderAttributeXML-->" +
       @"<root>" +
       @"<attribute>";

    protected const string cstrFolderAttribureBottom = @"</attribute>" +
                                           @"</root>";

    protected const string cstrTagEncryption = @"<cryptical/>";
    protected const string cstrTagOwnership = @"<confidential/>";
    protected const string cstrEncryptionXPath = @"/root/attribute/cryptical";
    protected const string cstrOwnershipXPath = @"/root/attribute/confidential";

    /// <summary>
    /// Relative password paths, evaluated from a folder, email, FTP or encryption node rather than
    /// from the document root.
    /// </summary>
    const string cstrFolderPasswordXPath = @"Attribultes/Password";

    const string cstrEmailPasswordXPath = @"Password";
    const string cstrEmailDetailPasswordXPath = @"Detail/OutgoingServer/Pass";

    const string cstrFtpPasswordXPath = @"Password";

    const string cstrEncryptionDefaultPasswordXPath = @"Encryption/DefaultPassword";
    #endregion Folder
    // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - #####
    #region #### User Preferences ####
    const string strUsrPlaybackControlBarXPath = @"/root/module[@type={0}]/window_configuration/main_window/playback_control_bar";

    const string strApplicationStatusXPath = "/Profile/{0}/ApplicationStatus";

    #region #### Send_E-mail/FTP ####

    /// <summary>
    /// Absolute roots for receiver documents; the entries below without a leading slash are
    /// relative to the node they are evaluated from.
    /// </summary>
    const string XPATH_MAIL_RECEIVER = "/MailReceiver";
    const string XPATH_FTP_RECEIVER = "/FTPReceiver";
    const string XPATH_MAIL_RECEIVER_TOLIST = "MailReceiver/ToList";
    const string XPATH_MAIL_RECEIVER_CCLIST = "MailReceiver/CcList";
    const string XPATH_MAIL_RECEIVER_BCCLIST = "MailReceiver/BccList";
    const string XPATH_RECEIVER_LIST_SENDER = "ReceiverList/Sender";
    const string XPATH_FTP_RECEIVER_FTPLIST = "FTPReceiver/FTPList";
    /// <summary>
    /// Attribute reads on a Sender child of the current node.
    /// </summary>
    const string XPATH_SENDER_ATTR_NAME = "Sender/@name";
    const string XPATH_SENDER_ATTR_EMAIL_ADDR = "Sender/@emailAddress";
    const string XPATH_SENDER_ATTR_NOTES_ID = "Sender/@notesId";
    const string XPATH_SENDER_ATTR_NOTES_ADDR_BOOK = "Sender/@notesAddressBook";
    const string XPATH_SENDER_ATTR_ADDR_TYPE = "Sender/@addressType";
    const string XPATH_SENDER_ATTR_PROFILE = "Sender/@profile";
    const string XPATH_SENDER_ATTR_PROFILE_TYPE = "Sender/@profileType";

    const string XPATH_MAIL_ATTR_NAME = "MailAddressInfo/@name";
    const string XPATH_MAIL_ATTR_EMAIL_ADDR = "MailAddressInfo/@emailAddress";
    const string XPATH_MAIL_ATTR_ENTRY_ID = "MailAddressInfo/@entryId";
    const string XPATH_MAIL_ATTR_NOTES_ID = "MailAddressInfo/@notesId";
    const string XPATH_MAIL_ATTR_NOTES_ADDR_BOOK = "MailAddressInfo/@notesAddressBook";
    const string XPATH_MAIL_ATTR_PROF = "MailAddressInfo/@profile";
    const string XPATH_FTP_ATTR_NAME = "FTPInfo/@name";
    const string XPATH_FTP_ATTR_ADDR = "FTPInfo/@address";
    const string XPATH_FTP_ATTR_PROF = "FTPInfo/@profile";
    const string strUsrSendViaEmailXPath = @"/root/module[@type={0}]/other_settings/send_via_email";
    const string strUsrSendViaEmailProfieXPath = @"/root/module[@type={0}]/other_settings/send_via_email/profile";
    const string strUsrSendViaFTPXPath = @"/root/module[@type={0}]/other_settings/send_via_ftp";
    const string strUsrSendViaFTPProfileXPath = @"/root/module[@type={0}]/other_settings/send_via_ftp/profile";
    /// <summary>
    /// These fragments begin with a slash, so they can be appended to a longer path to reach a
    /// child element.
    /// </summary>
    const string strUsrToXPath = "/to";
    const string strUsrToMailAddressXPath = "/tolist";
    const string strUsrCcXPath = "/cc";
    const string strUsrCcMailAddressXPath = "/cclist";
    const string strUsrBccXPath = "/bcc";
    const string strUsrBccMailAddressXPath = "/bcclist";
    const string strUsrFTPProfileListXPath = "/profilelist";
    const string strUsrMailAddressInfoXPath = "mailaddressinfo";
    const string strUsrNameXPath = "name";
    const string strUsrEMailAddressXPath = "emailaddress";
    const string strUsrEntryIdXPath = "entryid";
    const string strUsrNotesIdXPath = "notesid";
    const string strUsrNotesAddressBookXPath = "notesaddressbook";
    const string strUsrTypeXPath = "type";
    const string strUsrProfileXPath = "profile";
    const string strUsrFTPInfoXPath = "ftpinfo";
    const string strUsrAddressXPath = "address";

    const string STR_LTD_NAME_SENDTYPE = "SendType";
    const string STR_LTD_NAME_SENDERTYPE = "SenderType";
    const string STR_LTD_NAME_EMAIL = "MailAddressInfo";
    const string STR_LTD_NAME_FTP = "FTPInfo";
    const string STR_LTD_NAME_DEST_FOLDER = "DestinationFolder";
    const string STR_LTD_NAME_PROF_LIST = "ProfileList";
    const string STR_LTD_NAME_FTPLIST = "FTPList";
    const string STR_LTD_NAME_TOLIST = "ToList";
    const string STR_LTD_NAME_CCLIST = "CcList";
    const string STR_LTD_NAME_BCCLIST = "BccList";
    const string STR_LTD_NAME_SUBJECT = "Subject";
    const string STR_LTD_NAME_BODY = "Body";
    const string STR_LTD_NAME_TO = "To";
    const string STR_LTD_NAME_CC = "Cc";
    const string STR_LTD_NAME_BCC = "Bcc";
    const string STR_LTD_NAME_PROF = "Profile";
    const string STR_LTD_NAME_RECV_LIST = "ReceiverList";
    const string STR_LTD_NAME_MAIL_RECV = "MailReceiver";
    const string STR_LTD_NAME_FTP_RECV = "FTPReceiver";
    const string STR_LTD_NAME_INFO_NAME = "name";
    const string STR_LTD_NAME_INFO_EMAIL_ADDR = "emailAddress";
    const string STR_LTD_NAME_INFO_ENTRY_ID = "entryId";
    const string STR_LTD_NAME_INFO_NOTES_ID = "notesId";
    const string STR_LTD_NAME_INFO_NOTES_ADDR_BOOK = "notesAddressBook";
    const string STR_LTD_NAME_INFO_TYPE = "type";
    const string STR_LTD_NAME_INFO_ADDR = "address";
    const string STR_LTD_NAME_INFO_PROF = "profile";
    /// <summary>
    /// Carry the @ prefix so they can be used directly as attribute steps in an XPath.
    /// </summary>
    const string STR_ATTR_NAME = "@name";
    const string STR_ATTR_EMAIL_ADDR = "@emailAddress";
    const string STR_ATTR_NOTESID = "@notesId";
    const string STR_ATTR_NOTES_ADDR_BOOK = "@notesAddressBook";
    const string STR_ATTR_ADDR_TYPE = "@addressType";
    const string STR_ATTR_PROF = "@profile";

    /// <summary>
    /// Type codes: 1 means mail and 2 means FTP for both sender and send types; the address types
    /// number To, Cc and Bcc as 1, 2 and 3.
    /// </summary>
    const uint SNDR_TYPE_MAIL = 1;
    const uint SNDR_TYPE_FTP = 2;
    const uint SEND_TYPE_MAIL = 1;
    const uint SEND_TYPE_FTP = 2;
    const uint SNDR_ATTR_ADDR_TYPE_TO = 1;
    const uint SNDR_ATTR_ADDR_TYPE_CC = 2;
    const uint SNDR_ATTR_ADDR_TYPE_BCC = 3;

    /// <summary>
    /// Limits of 100 entries each for email and FTP profiles.
    /// </summary>
    const uint cuiEmailProfileMax = 100;
    const uint cuiFTPProfileMax = 100;


    #endregion Send_E-mail/FTP

    #endregion
    // - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - #####

    #region EncryptFolder

    /// <summary>
    /// CreateFolderAliasTable: 
    /// </summary>
    protected unsafe bool CreateFolderAliasTable()
    {
      // Any exception, such as a registry access error, is caught and reported as false.
      try
      {
        // Creates the table on first use and then empties it, so each call starts with no aliases.
        if (_hstAliasToFolder == null)
          _hstAliasToFolder = new Hashtable();

        _hstAliasToFolder.Clear();

        // Each alias maps to an Environment.SpecialFolder value; these numbers are the shell CSIDL
        // codes that SHGetSpecialFolderPath expects.
        Hashtable hstSpecialFolder = new Hashtable();
        hstSpecialFolder["[AppDataFolder]"] = (int)Environment.SpecialFolder.ApplicationData;
        hstSpecialFolder["[CommonAppDataFolder]"] = (int)Environment.SpecialFolder.CommonApplicationData;
        hstSpecialFolder["[DesktopFolder]"] = (int)Environment.SpecialFolder.Desktop;
        hstSpecialFolder["[LocalAppDataFolder]"] = (int)Environment.SpecialFolder.LocalApplicationData;
        hstSpecialFolder["[PersonalFolder]"] = (int)Environment.SpecialFolder.Personal;
        hstSpecialFolder["[USERPROFILE]"] = (int)Environment.SpecialFolder.UserProfile;
        hstSpecialFolder["[Templates]"] = (int)Environment.SpecialFolder.Templates;
        hstSpecialFolder["[ProgramFilesFolder]"] = (int)Environment.SpecialFolder.ProgramFiles;

        foreach (DictionaryEntry de in hstSpecialFolder)
        {
          // 260 characters is the MAX_PATH size that SHGetSpecialFolderPath requires for its
          // output buffer.
          StringBuilder sbPath = new StringBuilder(260);
          // With fCreate false a missing folder is not created; a failed lookup is skipped, so
          // that alias is simply absent from the table.
          bool blnRet = IOptionManager.SHGetSpecialFolderPath((IntPtr)0, sbPath, (int)de.Value, false);
          if (blnRet == true)
            _hstAliasToFolder[de.Key] = sbPath;
        }

        // Returning here leaves only the special-folder aliases in the table; [MediaFolder] and
        // [TempFolder] are not added and the all-user rewrite does not run.
        RegistryKey regKey = Registry.LocalMachine.OpenSubKey(cstrRegKeyWindowsCurrentVersion);
        if (regKey == null)
          return false;

        Object valueObj = regKey.GetValue(cstrRegValMediaPathUnexpande);
        if (valueObj == null)
          return false;

        _hstAliasToFolder["[MediaFolder]"] = new StringBuilder(valueObj.ToString());

        // GetTempPath gives the current user's temp directory, ending with a directory separator.
        _hstAliasToFolder["[TempFolder]"] = new StringBuilder(Path.GetTempPath());

        // All-user mode moves every alias from the current user's profile to the shared profile.
        if (_emSystemManagementType == SystemManagementType.StandaloneSystemAllUser)
        {
          string strAllUserFolderPath = Environment.ExpandEnvironmentVariables(cstrEnvALLUSERSPROFILE);
          // If [USERPROFILE] was not resolved this is null, the Replace call below throws, and the
          // catch makes the method return false.
          StringBuilder sbUserDirPath = _hstAliasToFolder["[USERPROFILE]"] as StringBuilder;

          Hashtable hst = new Hashtable();
          // Results go into a second table because a Hashtable cannot be changed while it is being
          // enumerated.
          foreach (DictionaryEntry de in _hstAliasToFolder)
          {
            // special case
            if (String.Compare(de.Key.ToString(), "[PersonalFolder]") == 0) {
              // Personal is not derived by replacement but taken from GetPersonalFolderPath, which
              // in this mode reads the Common Documents registry value.
              hst[de.Key] = GetPersonalFolderPath();
              continue;
            }

            string strFP = de.Value.ToString();
            string strRep = strFP.Replace(sbUserDirPath.ToString(), strAllUserFolderPath);
            hst[de.Key] = strRep;
          }

          // Copying back wraps each string in a new StringBuilder, so values have the same type as
          // in per-user mode.
          _hstAliasToFolder.Clear();
          foreach (DictionaryEntry de in hst)
          {
            StringBuilder strbufFolderPath = new StringBuilder(de.Value.ToString());
            _hstAliasToFolder[de.Key] = strbufFolderPath;
          }
        }
      }
      catch (Exception)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// GetPersonalFolderPath: Getting a path of Personal folder.
    /// </summary>
    public unsafe string GetPersonalFolderPath()
    {
      // Stays empty when the registry value or shell lookup fails; exceptions are swallowed, so
      // callers get an empty string rather than an error.
      string strFolderPath = String.Empty;
      try {
        if (_emSystemManagementType == SystemManagementType.StandaloneSystemAllUser)
        {
          // Reads HKLM rather than the user hive, so the result is the machine-wide shared
          // documents folder; GetValue without options expands environment names in a
          // REG_EXPAND_SZ value.
          RegistryKey regKey = Registry.LocalMachine.OpenSubKey(cstrRegKeyUserShellFolders);
          if (regKey != null)
          {
            object value = regKey.GetValue(cstrRegValCommonDocuments);
            if (value != null)
              strFolderPath = value.ToString();
          }
        }
        else
        {
          StringBuilder sbPath = new StringBuilder(260);
          // Per-user mode asks the shell for the current user's Personal (Documents) folder.
          bool blnRet = IOptionManager.SHGetSpecialFolderPath((IntPtr)0, sbPath, (int)Environment.SpecialFolder.Personal, false);
          if (blnRet == true)
            strFolderPath = sbPath.ToString();
        }
      }
      catch (Exception)
      {
        // nothing to do.
      }

      return strFolderPath;
    }

    /// <summary>
    /// SHGetSpecialFolderPath: imported API
    /// </summary>
    [DllImport("shell32.dll")]
    private static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, [Out] StringBuilder lpszPath, int nFolder, bool fCreate);

    #endregion EncryptFolder

    #region device

		/// <summary>
		/// Reads and writes the SelectedDevice text under the current module's Device section;
		/// odProfileData must be loaded first.
		/// </summary>
		public string strSelectedDevice
		{
			get
			{
        StringBuilder strPath = new StringBuilder();
        strPath.AppendFormat( cstrDeviceSelectedDevicePath, uiModelType == (int)ModuleType.Dictation ? strDm : strTm );

        XmlNode xmlNode = odProfileData.getXmlNode(strPath.ToString());
        // A missing node reads as an empty string rather than an error.
        if (xmlNode == null)
          return string.Empty;
        
        return xmlNode.InnerText;
      }

      set
      {
        StringBuilder strPath = new StringBuilder();
        strPath.AppendFormat( cstrDeviceSelectedDevicePath, uiModelType == (int)ModuleType.Dictation ? strDm : strTm );

        XmlNode xmlNode = odProfileData.getXmlNode(strPath.ToString());
        // The setter only updates an existing node; if SelectedDevice is absent, the value is
        // dropped and no node is created.
        if (xmlNode == null)
          return;

        // Changes the in-memory profile document only; this setter does not write anything to
        // disk.
        xmlNode.InnerText = value;
      }
    }

    #endregion device
  }
}
