/*
 * Builds working option profiles as XML files, loads them, and later publishes them to a
 * repository or saves them back. Both public Initialize overloads get folder paths from
 * CreateOdSystemInfo and copy a source profile into _odSystemInfo.strPath under a timestamped
 * name. They then hand off to the private Initialize, which loads that copy into odProfileData and
 * the default config into odDefaultData, and finally set the author and transcriptionist
 * identifier flags. CreateProfile copies the working file into the repository's Profiles\User or
 * Profiles\Group folder and repoints strProfileName_ there, so a later Save or MergeUserData
 * writes that copy. The fields _odSystemInfo, odProfileData, odDefaultData, strProfileName_,
 * uiModelType_, emSysMode_ and _emProfileKind are shared by every method, so an Initialize call
 * must succeed before the other members find a profile to work on.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Xml;
using Microsoft.Win32;

namespace OptionManagement
{
    public partial class OptionManager : IOptionManager
    {
        #region IOptionManager メンバ

        /// <summary>
        /// Creates a new working profile from the default config file when strGroupName is empty,
        /// or from the repository profile of that group otherwise, and returns its bare file name
        /// through strProfileName. Any failure returns retError or the private Initialize's code; a
        /// file already copied into strPath by then stays there.
        /// </summary>
        public Return Initialize
        (
            UserManagementCategory emUserCategory,
            UserType emUserType,
            out string strProfileName,
            string strGroupName
        )
        {

            iDssLog_.Info
            (
                cstrClassNameOptionManager,
                cstrMethodNameInitialize,
                cstrInfoMethodStart
            );

            // ProfileKind.New makes the private Initialize join the file name to strPath instead
            // of calling GetProfilePath. For a User category it also turns on the folder-list
            // merge.
            _emProfileKind = ProfileKind.New;

            // The private Initialize rejects typeDM and typeTM, and CreateOdSystemInfo reads the
            // repository and install-path keys only in typeMT, so the mode is forced before either
            // runs.
            emSysMode_ = ModuleType.typeMT;
            // The out parameter is cleared first, so every early error return leaves the caller
            // with an empty name.
            strProfileName = string.Empty;

            // Fills _odSystemInfo.strPath and strRepository, and every path built below starts
            // from them.
            if (!CreateOdSystemInfo())
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrErrorFailedCreateOdSystemInfo
                );
                return (Return.retError);
            }

            // One snapshot, so all six time fields below come from the same instant.
            DateTime cdtDate = DateTime.Now;
            string work = "";

            // U for the User category; every other category gives G.
            if (emUserCategory == UserManagementCategory.User)
            {
                work = "U";
            }
            else
            {
                work = "G";
            }

            string author = "";

            // A for UserType.Author; every other user type gives T.
            if (emUserType == UserType.Author)
            {
                author = "A";
            }
            else
            {
                author = "T";
            }

            StringBuilder sbFilename = new StringBuilder();

            // The time fields are not zero-padded. A User Author profile created at month 3, day
            // 5, 14:07:09 is named NewProfile-UA- followed by the year and 351479.xml. Month 1 day
            // 12 and month 11 day 2 both render as 112.
            sbFilename.AppendFormat
            (
                "NewProfile-{6}{7}-{0}{1}{2}{3}{4}{5}.xml",
                cdtDate.Year,
                cdtDate.Month,
                cdtDate.Day,
                cdtDate.Hour,
                cdtDate.Minute,
                cdtDate.Second,
                work,
                author
            );

            // Two calls in the same second, or two timestamps that render the same digits, produce
            // the same name. The second call is rejected here, so the existing working copy is
            // never overwritten.
            if (File.Exists(_odSystemInfo.strPath + "\\" + sbFilename.ToString()))
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrErrorSameFileExists
                );
                return (Return.retError);
            }

            // CopyPath
            string strFilePath = string.Empty;

            // A null strGroupName does not count as empty here, because string.Compare orders null
            // before the empty string. Null therefore takes the group branch, where it
            // concatenates as nothing.
            if (string.Compare(strGroupName, string.Empty) == 0)
            {
                // Without the default config there is nothing to start from. The private
                // Initialize checks the same file again, because it also loads it as
                // odDefaultData.
                if (!File.Exists(GetDefaultConfigFilePath()))
                {
                    iDssLog_.Error
                    (
                        cstrClassNameOptionManager,
                        cstrMethodNameInitialize,
                        cstrErrorFileNotExists
                    );
                    return (Return.retError);
                }

                strFilePath = GetDefaultConfigFilePath();
            }
            else
            {
                // The group profile's path is Repository\Profiles\Group\<name><cstrExtension>, the
                // same layout CreateProfile writes groups to. Its existence is not checked here,
                // so a missing group file surfaces as FileNotFoundException below.
                strFilePath =
                    _odSystemInfo.strRepository +
                    "\\Profiles\\Group\\" +
                    strGroupName +
                    cstrExtension;
            }

            // File.Copy is called without the overwrite flag, so an existing target raises
            // IOException. PathTooLong, DirectoryNotFound and FileNotFound derive from
            // IOException, and ArgumentNullException derives from ArgumentException, so their
            // catch blocks must stay ahead of those base types to keep their own Fatal messages.
            try
            {
                File.Copy
                (
                    strFilePath,
                    _odSystemInfo.strPath + "\\" + sbFilename.ToString()
                );
            }
            catch (UnauthorizedAccessException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrFatalUnauthorizedAccess
                );
                return (Return.retError);
            }
            catch (ArgumentNullException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrFatalArgumentNull
                );
                return (Return.retError);
            }
            catch (ArgumentException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrFatalArgument
                );
                return (Return.retError);
            }
            catch (PathTooLongException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrFatalPathTooLong
                );
                return (Return.retError);
            }
            catch (DirectoryNotFoundException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrFatalDirectoryNotFound
                );
                return (Return.retError);
            }
            catch (FileNotFoundException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrFatalFileNotFound
                );
                return (Return.retError);
            }
            catch (IOException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrFatalIO
                );
                return (Return.retError);
            }
            catch (NotSupportedException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrFatalNotSupported
                );
                return (Return.retError);
            }

            // Read Only
            FileInfo clsFileInfo = new FileInfo(_odSystemInfo.strPath + "\\" + sbFilename.ToString());
            // File.Copy carries the source's attributes over. A read-only default or group file
            // would otherwise give a read-only working copy that later FileSave calls could not
            // write.
            clsFileInfo.IsReadOnly = false;

            // Only the bare file name is returned; the private Initialize prefixes it with
            // strPath.
            strProfileName = sbFilename.ToString();
            // The UserType is passed as a uint and stored in uiModelType_. GetUserData,
            // CreateProfile and the folder XPath compare that value with (uint)ProfileType.Author.
            Return ret = Initialize(emUserCategory, (uint)emUserType, strProfileName);
            // The private Initialize's own return code is passed back unchanged, with an Info
            // end-of-method entry rather than an error entry.
            if (ret != Return .retSuccess)
            {

                iDssLog_.Info
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrInfoMethodEnd
                );
                return ret;
            }

            // This runs for users, and for groups only when a source group was named.
            // CopyOtherSuccession receives an empty group name, so it merges from odDefaultData;
            // its result is kept in ret.
            if (emUserCategory == UserManagementCategory.User || (!string.IsNullOrEmpty(strGroupName)))
            {
                // CopyApplication contents
                ret = CopyOtherSuccession(emUserCategory, emUserType, string.Empty);
            }

            // Both identifier structs are first read from the loaded profile, so their other
            // fields keep their loaded values when the structs are written back.
            CfgIdAuthorIdentifier stCfgIdAuthorIdentifier;
            CfgIdTranscriptionistIdentifier stCfgIdTranscriptionistIdentifier;

            if (GetCfgIdAuthorIdentifier(out stCfgIdAuthorIdentifier) != Return.retSuccess)
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrErrorFailedGetCfgIdAuthorIdentifier
                );
                return (Return.retError);
            }

            if (GetCfgIdTranscriptionistIdentifier(out stCfgIdTranscriptionistIdentifier) != Return.retSuccess)
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrErrorFailedGetCfgIdTranscriptionistIdentifier
                );
                return (Return.retError);
            }

            // Exactly one role is enabled. Author gives author uiEnable 1 and transcriptionist 0,
            // and any other type gives the reverse. Both structs record the category in uiType,
            // which CreateProfile uses to choose Profiles\User or Profiles\Group; GetProfileType
            // reads uiEnable.
            if (emUserType == UserType.Author)
            {
                stCfgIdAuthorIdentifier.uiEnable = 1;
                stCfgIdAuthorIdentifier.uiType = (uint)emUserCategory;
                stCfgIdTranscriptionistIdentifier.uiEnable = 0;
                stCfgIdTranscriptionistIdentifier.uiType = (uint)emUserCategory;
            }
            else
            {
                stCfgIdAuthorIdentifier.uiEnable = 0;
                stCfgIdAuthorIdentifier.uiType = (uint)emUserCategory;
                stCfgIdTranscriptionistIdentifier.uiEnable = 1;
                stCfgIdTranscriptionistIdentifier.uiType = (uint)emUserCategory;
            }

            // If either write fails the method returns retError, with the working file already in
            // strPath and loaded into odProfileData.
            if (SetCfgIdAuthorIdentifier(stCfgIdAuthorIdentifier) != Return.retSuccess)
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrErrorFailedSetCfgIdAuthorIdentifier
                );
                return (Return.retError);
            }

            if (SetCfgIdTranscriptionistIdentifier(stCfgIdTranscriptionistIdentifier) != Return.retSuccess)
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrErrorFailedSetCfgIdTranscriptionistIdentifier
                );
                return (Return.retError);
            }

            iDssLog_.Info
            (
                cstrClassNameOptionManager,
                cstrMethodNameInitialize,
                cstrInfoMethodEnd
            );

            return (Return.retSuccess);
        }

        /// <summary>
        /// Picks the document to merge from and passes it to OptionMerge.CopyOtherSuccession
        /// together with odDefaultData.XML and the personal odProfileData.XML. An empty group name
        /// selects odDefaultData, and every caller in this file passes string.Empty. A non-empty
        /// name loads that group profile from the repository. It returns retError only when that
        /// group file fails to load; odProfileData must already be loaded by the private
        /// Initialize.
        /// </summary>
        private Return CopyOtherSuccession(UserManagementCategory emUserCategory, UserType emUserType, string strGroupName)
        {
            XmlDocument xmlNewProfile = null;
            XmlDocument xmlPersonalProfile = odProfileData.XML;

            if (string.IsNullOrEmpty(strGroupName))
            {
                // On this path odDefaultData.XML is passed to the merge twice: as the default
                // argument and as xmlNewProfile.
                xmlNewProfile = odDefaultData.XML;
            }
            else
            {
                // read profile
                string strFilePath =
                        _odSystemInfo.strRepository +
                        "\\Profiles\\Group\\" +
                        strGroupName +
                        cstrExtension;

                // Same Repository\Profiles\Group\<name><cstrExtension> layout as the public
                // Initialize uses.
                OptionXML.OptionXml clsOptionXml = new OptionXML.OptionXml(strFilePath);

                // The fresh XmlDocument is replaced by whatever FileLoad returns through its out
                // parameter.
                xmlNewProfile = new XmlDocument();
                if (!clsOptionXml.FileLoad(out xmlNewProfile))
                {
                    iDssLog_.Error
                    (
                        cstrClassNameOptionManager,
                        cstrMethodNameCopyOtherSuccession,
                        cstrErrorFailedFileLoad
                    );
                    return (Return.retError);
                }
            }

            if (xmlNewProfile == null)
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameCopyOtherSuccession,
                    "FileLoad is failed2"
                );
            }

            // The trailing true is passed to OptionMerge unchanged. No result from the merge is
            // checked, so this method reports success once a source document has been chosen.
            OptionMerge.CopyOtherSuccession(emUserCategory,
                                            emUserType,
                                            odDefaultData.XML,
                                            xmlPersonalProfile,
                                            xmlNewProfile,
                                            true);
            iDssLog_.Info
            (
                cstrClassNameOptionManager,
                cstrMethodNameCopyOtherSuccession,
                cstrInfoMethodEnd
            );

            return (Return.retSuccess);
        }


        /// <summary>
        /// Creates a working profile by copying an existing repository profile. The Group category
        /// copies Profiles\Group\&lt;strSrcGroupName&gt;, and any other category copies
        /// Profiles\User\&lt;strSrcUserName&gt;. The copy is named CopyProfile- with the same
        /// unpadded timestamp scheme as the other overload. strGroupName plays no part in choosing
        /// the source.
        /// </summary>
        public Return Initialize
        (
            UserManagementCategory emUserCategory,
            UserType emUserType,
            out string strProfileName,
            string strGroupName,
            string strSrcGroupName,
            string strSrcUserName
        )
        {
            iDssLog_.Info
            (
                cstrClassNameOptionManager,
                cstrMethodNameInitialize,
                cstrInfoMethodStart
            );

            // ProfileKind.Copy behaves like New in the private Initialize: the name is joined to
            // strPath, and user profiles get the folder-list merge.
            _emProfileKind = ProfileKind.Copy;

            // Forced for the same reason as in the other overload: the private Initialize rejects
            // DM and TM, and CreateOdSystemInfo needs typeMT for its registry reads.
            emSysMode_ = ModuleType.typeMT;
            strProfileName = string.Empty;

            if (!CreateOdSystemInfo())
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrErrorFailedCreateOdSystemInfo
                );
                return (Return.retError);
            }

            DateTime cdtDate = DateTime.Now;

            string work = "";

            if (emUserCategory == UserManagementCategory.User)
            {
                work = "U";
            }
            else
            {
                work = "G";
            }

            string author = "";

            if (emUserType == UserType.Author)
            {
                author = "A";
            }
            else
            {
                author = "T";
            }


            StringBuilder sbFilename = new StringBuilder();

            // Only the prefix differs from the other overload. Month 3, day 5, 14:07:09 for a
            // Group Transcriptionist gives CopyProfile-GT- followed by the year and 351479.xml.
            sbFilename.AppendFormat
            (
                "CopyProfile-{6}{7}-{0}{1}{2}{3}{4}{5}.xml",
                cdtDate.Year,
                cdtDate.Month,
                cdtDate.Day,
                cdtDate.Hour,
                cdtDate.Minute,
                cdtDate.Second,
                work,
                author
            );

            // A name collision within the same second is rejected rather than overwriting the
            // earlier copy.
            if (File.Exists(_odSystemInfo.strPath + "\\" + sbFilename.ToString()))
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrErrorSameFileExists
                );
                return (Return.retError);
            }

            string strFilePath = string.Empty;
            // Any category other than Group reads from Profiles\User, keyed by strSrcUserName.
            if (emUserCategory == UserManagementCategory.Group)
            {
                strFilePath =
                        _odSystemInfo.strRepository +
                        "\\Profiles\\Group\\" +
                        strSrcGroupName +
                        cstrExtension;
            }
            else
            {
                strFilePath =
                        _odSystemInfo.strRepository +
                        "\\Profiles\\User\\" +
                        strSrcUserName +
                        cstrExtension;
            }

            try
            {
                // There is no overwrite flag here. The catch blocks below are ordered
                // derived-before-base, as in the other overload.
                File.Copy(strFilePath, _odSystemInfo.strPath + "\\" + sbFilename.ToString());
            }
            catch (UnauthorizedAccessException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrFatalUnauthorizedAccess
                );
                return (Return.retError);
            }
            catch (ArgumentNullException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrFatalArgumentNull
                );
                return (Return.retError);
            }
            catch (ArgumentException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrFatalArgument
                );
                return (Return.retError);
            }
            catch (PathTooLongException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrFatalPathTooLong
                );
                return (Return.retError);
            }
            catch (DirectoryNotFoundException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrFatalDirectoryNotFound
                );
                return (Return.retError);
            }
            catch (FileNotFoundException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrFatalFileNotFound
                );
                return (Return.retError);
            }
            catch (IOException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrFatalIO
                );
                return (Return.retError);
            }
            catch (NotSupportedException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrFatalNotSupported
                );
                return (Return.retError);
            }

            // Read Only
            FileInfo clsFileInfo = new FileInfo(_odSystemInfo.strPath + "\\" + sbFilename.ToString());
            // This clears a read-only flag copied from the repository source, so the working copy
            // can be saved.
            clsFileInfo.IsReadOnly = false;

            strProfileName = sbFilename.ToString();
            // The private Initialize loads the copy as odProfileData, together with the default
            // config, and stores the user type as uiModelType_.
            Return ret = Initialize(emUserCategory, (uint)emUserType, strProfileName);
            if (ret != Return.retSuccess)
            {
                iDssLog_.Info(cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrInfoMethodEnd);
                return ret;
            }

            // Both branches call CopyOtherSuccession with an empty group name, so the default
            // document is the merge source in every case.
            if (emUserCategory == UserManagementCategory.Group || (string.IsNullOrEmpty(strGroupName)))
            {
                ret = CopyOtherSuccession(emUserCategory, emUserType, string.Empty);
            }
            else
            {
                ret = CopyOtherSuccession(emUserCategory, emUserType, string.Empty);
            }

            // A failed merge ends the method here with its return code, before any identifier is
            // touched.
            if (ret != Return.retSuccess)
            {
                iDssLog_.Info(cstrClassNameOptionManager,
                    cstrMethodNameCopyOtherSuccession,
                    cstrInfoMethodEnd);
                return ret;
            }

            // The identifiers are read first so that only uiEnable and uiType change and the other
            // fields keep the copied profile's values.
            CfgIdAuthorIdentifier stCfgIdAuthorIdentifier;
            CfgIdTranscriptionistIdentifier stCfgIdTranscriptionistIdentifier;

            if (GetCfgIdAuthorIdentifier(out stCfgIdAuthorIdentifier) != Return.retSuccess)
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrErrorFailedGetCfgIdAuthorIdentifier
                );
                return (Return.retError);
            }

            if (GetCfgIdTranscriptionistIdentifier(out stCfgIdTranscriptionistIdentifier) != Return.retSuccess)
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrErrorFailedGetCfgIdTranscriptionistIdentifier
                );
                return (Return.retError);
            }

            // This sets the same role flags as the other overload. uiType takes the new category,
            // even when the source profile was stored under the other one.
            if (emUserType == UserType.Author)
            {
                stCfgIdAuthorIdentifier.uiEnable = 1;
                stCfgIdAuthorIdentifier.uiType = (uint)emUserCategory;
                stCfgIdTranscriptionistIdentifier.uiEnable = 0;
                stCfgIdTranscriptionistIdentifier.uiType = (uint)emUserCategory;
            }
            else
            {
                stCfgIdAuthorIdentifier.uiEnable = 0;
                stCfgIdAuthorIdentifier.uiType = (uint)emUserCategory;
                stCfgIdTranscriptionistIdentifier.uiEnable = 1;
                stCfgIdTranscriptionistIdentifier.uiType = (uint)emUserCategory;
            }

            if (SetCfgIdAuthorIdentifier(stCfgIdAuthorIdentifier) != Return.retSuccess)
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrErrorFailedSetCfgIdAuthorIdentifier
                );
                return (Return.retError);
            }

            if (SetCfgIdTranscriptionistIdentifier(stCfgIdTranscriptionistIdentifier) != Return.retSuccess)
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrErrorFailedSetCfgIdTranscriptionistIdentifier
                );
                return (Return.retError);
            }

            // Only user copies get these two extra steps, and they run after both identifiers have
            // been written. A failure in either returns retError, and the working copy stays in
            // strPath.
            if (emUserCategory == UserManagementCategory.User)
            {
                if (ClearCfgApplicationStatus() != Return.retSuccess)
                {
                    iDssLog_.Error(cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    "ClearCfgApplicationStatus is failed");
                    return Return.retError;
                }

                if (ReplaceRootFolder2PersonalFolder_All() != Return.retSuccess)
                {
                    iDssLog_.Error
                    (
                        cstrClassNameOptionManager,
                        cstrMethodNameInitialize,
                        "ReplaceRootFolder2PersonalFolder_All is failed"
                    );
                    return Return.retError;
                }
            }

            iDssLog_.Info
            (
                cstrClassNameOptionManager,
                cstrMethodNameInitialize,
                cstrInfoMethodEnd
            );

            return (Return.retSuccess);
        }

        /// <summary>
        /// Returns this manager's identifier node and user-profile node, chosen by uiModelType_.
        /// Author fills the two XPath templates with cstrAuthor and cstrAuthorInfo, and any other
        /// value uses cstrTransc and cstrTranscInfo. It returns false, leaving a missing node's out
        /// parameter null, when no profile is loaded or either node is missing. MergeUserData calls
        /// it on the other manager.
        /// </summary>
        internal bool GetUserData(out XmlNode xnId, out XmlNode xnProf)
        {

            iDssLog_.Debug
            (
                cstrClassNameOptionManager,
                cstrMethodNameGetUserData,
                cstrInfoMethodStart
            );

            xnId = null;
            xnProf = null;

            if (odProfileData == null)
            {
                return false;
            }

            // cstrIdTopXPath is a format string whose {0} receives the role name.
            StringBuilder sbId = new StringBuilder();

            sbId.AppendFormat
            (
                cstrIdTopXPath,
                (uiModelType_ == (uint)ProfileType.Author ? cstrAuthor : cstrTransc)
            );

            xnId = odProfileData.getXmlNode(sbId.ToString());
            if (xnId == null)
            {
                return false;
            }

            StringBuilder sbProf = new StringBuilder();

            sbProf.AppendFormat
            (
                cstrProfileUserTopXPath,
                (uiModelType_ == (uint)ProfileType.Author ? cstrAuthorInfo : cstrTranscInfo)
            );

            xnProf = odProfileData.getXmlNode(sbProf.ToString());
            if (xnProf == null)
            {
                return false;
            }

            iDssLog_.Debug
            (
                cstrClassNameOptionManager,
                cstrMethodNameGetUserData,
                cstrInfoMethodEnd
            );

            return true;

        }

        /// <summary>
        /// Copies the other manager's identifier and user-profile nodes into this profile, then
        /// saves to strProfileName_. It returns false for a null argument, for no loaded profile,
        /// or when both managers share the same uiModelType, because then the target XPaths would
        /// be this manager's own nodes. Both managers must have completed Initialize.
        /// </summary>
        public bool MergeUserData(OptionManager clsOptMgr)
        {

            iDssLog_.Debug
            (
                cstrClassNameOptionManager,
                cstrMethodNameGetUserData,
                cstrInfoMethodStart
            );

            if (clsOptMgr == null)
            {
                return false;
            }

            if (odProfileData == null)
            {
                return false;
            }

            if (uiModelType == clsOptMgr.uiModelType)
            {
                return false;
            }

            XmlNode xnId;
            XmlNode xnProf;

            // Fails when the other manager has no loaded profile or lacks either node for its own
            // role.
            if (!clsOptMgr.GetUserData(out xnId, out xnProf))
            {
                return false;
            }

            // The XPath is built from clsOptMgr's role, not this manager's. The node lands in the
            // slot matching where it came from, so an author profile gains the transcriptionist
            // section or the reverse.
            StringBuilder sbId = new StringBuilder();

            sbId.AppendFormat
            (
                cstrIdTopXPath,
                (clsOptMgr.uiModelType == (uint)ProfileType.Author ? cstrAuthor : cstrTransc)
            );

            if (!odProfileData.setXmlNode(sbId.ToString(), xnId))
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameGetUserData,
                    cstrErrorFailedsetXmlNode
                );
                return false;
            }

            StringBuilder sbProf = new StringBuilder();

            sbProf.AppendFormat
            (
                cstrProfileUserTopXPath,
                (clsOptMgr.uiModelType == (uint)ProfileType.Author ? cstrAuthorInfo : cstrTranscInfo)
            );

            if (!odProfileData.setXmlNode(sbProf.ToString(), xnProf))
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameGetUserData,
                    cstrErrorFailedsetXmlNode
                );
                return false;
            }


            // The whole document is written to the current profile path. This is the working copy
            // in strPath, or the repository file once CreateProfile has run.
            OptionXML.OptionXml optxml = new OptionXML.OptionXml(strProfileName_);

            if (!optxml.FileSave(odProfileData.XML))
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameGetUserData,
                    cstrErrorFailedFileSave
                );
                return false;
            }

            iDssLog_.Debug
            (
                cstrClassNameOptionManager,
                cstrMethodNameGetUserData,
                cstrInfoMethodEnd
            );

            return true;

        }

        /// <summary>
        /// Publishes the working profile to the repository. The file is copied as it is on disk, so
        /// changes held only in odProfileData reach the repository copy only if Save ran before
        /// this call. The identifier of this manager's role supplies the target: uiType equal to
        /// User gives Profiles\User\&lt;strLoginID&gt;, and any other value gives
        /// Profiles\Group\&lt;strGroupName&gt;.
        /// </summary>
        public bool CreateProfile()
        {

            iDssLog_.Debug
            (
                cstrClassNameOptionManager,
                cstrMethodNameCreateProfile,
                cstrInfoMethodStart
            );

            if (odProfileData == null)
            {
                return false;
            }

            CfgIdIdentifier stCfgId;

            // uiModelType_ equal to Author reads the author identifier; any other value reads the
            // transcriptionist identifier.
            if (uiModelType_ == (uint)ProfileType.Author)
            {

                CfgIdAuthorIdentifier stCfgIdAuthor;
                if (GetCfgIdAuthorIdentifier(out stCfgIdAuthor) != Return.retSuccess)
                {
                    iDssLog_.Error
                    (
                        cstrClassNameOptionManager,
                        cstrMethodNameCreateProfile,
                        cstrErrorFailedGetCfgIdAuthorIdentifier
                    );
                    return false;
                }
                stCfgId = stCfgIdAuthor;

            }
            else
            {

                CfgIdTranscriptionistIdentifier stCfgIdTransc;
                if (GetCfgIdTranscriptionistIdentifier(out stCfgIdTransc) != Return.retSuccess)
                {
                    iDssLog_.Error
                    (
                        cstrClassNameOptionManager,
                        cstrMethodNameCreateProfile,
                        cstrErrorFailedGetCfgIdTranscriptionistIdentifier
                    );
                    return false;
                }
                stCfgId = stCfgIdTransc;

            }

            // An empty strRepository, possible outside typeMT, makes the target path start at the
            // Profiles folder itself.
            string strFilePath = _odSystemInfo.strRepository;

            if (stCfgId.uiType == (uint)UserManagementCategory.User)
            {
                strFilePath = strFilePath + "\\Profiles\\User\\" + stCfgId.strLoginID + cstrExtension;
            }
            else
            {
                strFilePath = strFilePath + "\\Profiles\\Group\\" + stCfgId.strGroupName + cstrExtension;
            }

            // Overwrite is allowed, so an existing profile with the same login or group name is
            // replaced. The catch blocks map each failure to a Fatal entry and false, with derived
            // exceptions ahead of IOException and ArgumentException.
            try
            {
                File.Copy(strProfileName_, strFilePath, true); // Overwrite target name
            }
            catch (UnauthorizedAccessException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameCreateProfile,
                    cstrFatalUnauthorizedAccess
                );
                return false;
            }
            catch (ArgumentNullException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameCreateProfile,
                    cstrFatalArgumentNull
                );
                return false;
            }
            catch (ArgumentException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameCreateProfile,
                    cstrFatalArgument
                );
                return false;
            }
            catch (PathTooLongException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameCreateProfile,
                    cstrFatalPathTooLong
                );
                return false;
            }
            catch (DirectoryNotFoundException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameCreateProfile,
                    cstrFatalDirectoryNotFound
                );
                return false;
            }
            catch (FileNotFoundException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameCreateProfile,
                    cstrFatalFileNotFound
                );
                return false;
            }
            catch (IOException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameCreateProfile,
                    cstrFatalIO
                );
                return false;
            }
            catch (NotSupportedException)
            {
                iDssLog_.Fatal
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameCreateProfile,
                    cstrFatalNotSupported
                );
                return false;
            }

            // From here on Save and MergeUserData write to the repository file instead of the
            // working copy in strPath.
            strProfileName_ = strFilePath;

            iDssLog_.Debug
            (
                cstrClassNameOptionManager,
                cstrMethodNameCreateProfile,
                cstrInfoMethodEnd
            );

            // The same document is passed as both arguments, the model type is cast back to
            // UserType, and false is passed unchanged.
            OptionLock.CopyLockStatus(odProfileData.XML, odProfileData.XML, (UserType)uiModelType_, false);

            return true;
        }

        /// <summary>
        /// Forces typeMT so CreateOdSystemInfo reads the repository and install-path keys, and
        /// returns its result. This fills _odSystemInfo without loading any profile.
        /// </summary>
        public bool PrepareOdSystemInfo()
        {
            emSysMode_ = ModuleType.typeMT;
            return CreateOdSystemInfo();            
        }

        /// <summary>
        /// Writes the in-memory odProfileData to strProfileName_, replacing the file's contents. It
        /// returns false when no profile is loaded or FileSave fails.
        /// </summary>
        public bool Save()
        {

            iDssLog_.Info
            (
                cstrClassNameOptionManager,
                cstrMethodNameSave,
                cstrInfoMethodStart
            );

            if (odProfileData == null)
            {
                return false;
            }

            OptionXML.OptionXml optxml = new OptionXML.OptionXml(strProfileName_);

            if (!optxml.FileSave(odProfileData.XML))
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameSave,
                    cstrErrorFailedFileSave
                );
                return false;
            }

            iDssLog_.Info
            (
                cstrClassNameOptionManager,
                cstrMethodNameSave,
                cstrInfoMethodEnd
            );

            return (true);
        }

        /// <returns>
        /// ProfileType
        /// </returns>
        public ProfileType GetProfileType()
        {

            iDssLog_.Debug
            (
                cstrClassNameOptionManager,
                cstrMethodNameGetProfileType,
                cstrInfoMethodStart
            );

            // None covers three cases: no loaded profile, a failed author read and a failed
            // transcriptionist read.
            if (odProfileData == null)
            {
                return ProfileType.None;
            }

            CfgIdAuthorIdentifier stCfgIdAuthor;
            if (GetCfgIdAuthorIdentifier(out stCfgIdAuthor) != Return.retSuccess)
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameGetProfileType,
                    cstrErrorFailedGetCfgIdAuthorIdentifier
                );
                return ProfileType.None;
            }

            CfgIdTranscriptionistIdentifier stCfgIdTransc;
            if (GetCfgIdTranscriptionistIdentifier(out stCfgIdTransc) != Return.retSuccess)
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameGetProfileType,
                    cstrErrorFailedGetCfgIdTranscriptionistIdentifier
                );
                return ProfileType.None;
            }

            // Starts from None and ORs in each role whose uiEnable is exactly 1. Author only gives
            // Author, both give Author | Transcriptionist, and neither leaves None. Any other
            // uiEnable value counts as off.
            ProfileType emType = ProfileType.None; 

            iDssLog_.Debug
            (
                cstrClassNameOptionManager,
                cstrMethodNameGetProfileType,
                cstrInfoMethodEnd
            );

            if (stCfgIdAuthor.uiEnable == 1)
            {
                emType = emType | ProfileType.Author;
            }
            
            if (stCfgIdTransc.uiEnable == 1)
            {
                emType = emType | ProfileType.Transcriptionist;
            }

            return emType;
        }


        /// <summary>
        /// Loads the profile and the default config and prepares the folder data. The category is
        /// recorded and uiModelType_ stored. The profile path comes from GetProfilePath for
        /// ProfileKind.Existing, or strPath plus the name otherwise. For new or copied user
        /// profiles the folder list is merged with the default one, and the folder alias table is
        /// built at the end.
        /// </summary>
        private Return Initialize
        (
            UserManagementCategory emUserCategory,
            uint uiModelType,
            string strProfileName
        )
        {

            iDssLog_.Info
            (
                cstrClassNameOptionManager,
                cstrMethodNameInitialize,
                cstrInfoMethodStart
            );

            // Only typeDM and typeTM are refused; both public overloads set typeMT before calling.
            if (emSysMode_ == ModuleType.typeDM || emSysMode_ == ModuleType.typeTM)
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrErrorFailedInitialize
                );
                return (Return.retError);
            }

            Return emRet = Return.retSuccess;

            // The category is stored before any check that can fail, so a failed call still leaves
            // it changed.
            _emUserManagementCategory = emUserCategory;

            if (!File.Exists(GetDefaultConfigFilePath()))
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrErrorFileNotExists
                );
                return (Return.retError);
            }

            // An existing profile is looked up in the repository by GetProfilePath. New and copied
            // profiles already sit in strPath, where the public overloads copied them.
            if (_emProfileKind == ProfileKind.Existing)
            {
                emRet = GetProfilePath
                        (
                            _odSystemInfo.strRepository,
                            emUserCategory,
                            strProfileName,
                            out strProfileName_
                        );

                if (emRet != Return.retSuccess)
                {
                    iDssLog_.Error
                    (
                        cstrClassNameOptionManager,
                        cstrMethodNameInitialize,
                        cstrErrorFailedGetProfilePath
                    );
                    return emRet;
                }
            }
            else
            {
                strProfileName_ = _odSystemInfo.strPath + "\\" + strProfileName;
            }

            // The model type is stored before the file loads, so it changes even when loading
            // fails.
            uiModelType_ = uiModelType;

            OptionXML.OptionXml optxml = new OptionXML.OptionXml(strProfileName_);

            XmlDocument xdData = new XmlDocument();
            if (!optxml.FileLoad(out xdData))
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrErrorFailedFileLoad
                );
                return (Return.retError);
            }            

            // An OdProfileData this instance already holds is kept, and the freshly loaded xdData
            // is then not used. The same rule applies to odDefaultData below.
            if (odProfileData == null)
            {
                odProfileData = new OdProfileData(xdData);
            }

            OptionXML.OptionXml optxmlDef = new OptionXML.OptionXml(GetDefaultConfigFilePath());

            XmlDocument xdDataDef = new XmlDocument();
            // A missing or unreadable default config makes the whole call fail, even though the
            // profile itself loaded.
            if (!optxmlDef.FileLoad(out xdDataDef))
            {
                iDssLog_.Error
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameInitialize,
                    cstrErrorFailedFileLoad
                );
                return (Return.retError);
            }

            if (odDefaultData == null)
            {
                odDefaultData = new OdDefaultData(xdDataDef);
            }

            UpdateConfigFile();            
            
            if (emUserCategory == UserManagementCategory.User)
            {
                // The merge runs only for user profiles that were just created or copied. Existing
                // profiles and group profiles keep their folder lists as loaded.
                if (_emProfileKind == ProfileKind.New || _emProfileKind == ProfileKind.Copy)
                {
                    // The XPath picks the folder list of the role in uiModelType_: Author selects
                    // cstrAuthorInfo, and any other value cstrTranscInfo.
                    string strPath = string.Format
                    (
                        "/Profile/{0}/FolderDesign/FolderList/Folder",
                        (uiModelType == (uint)ProfileType.Author ? cstrAuthorInfo : cstrTranscInfo)
                    );

                    /// Read Xml from personal profile (cfgFdFolder)
                    ArrayList prsArray;
                    // prsArray comes from the personal profile. Each read leaves its array null
                    // when it reports an error, and their return codes do not stop the method.
                    GetCfgFdFolderListXml(odProfileData, out prsArray, strPath);

                    /// Read Xml from default profile (cfgFdFolder)
                    ArrayList defArray;
                    GetCfgFdFolderListXml(odDefaultData, out defArray, strPath);

                    // The merged list is written back into the profile by SetCfgFdFolders,
                    // replacing its folder entries.
                    ArrayList arr = GroupApplyProfile.FolderGroupApplyMerge(prsArray, defArray);

                    SetCfgFdFolders(arr);
                }
            }

            // The alias table is rebuilt on every path that reaches this point, after any folder
            // merge.
            CreateFolderAliasTable();

            iDssLog_.Info
            (
                cstrClassNameOptionManager,
                cstrMethodNameInitialize,
                cstrInfoMethodEnd
            );

            return (emRet);
        }


        /// <summary>
        /// Reads every node matching strFdFolderListXPath into a CfgFdFolder, each parsed from a
        /// new XmlDocument built from the node's OuterXml so the folder is that document's root.
        /// Non-empty passwords are decrypted in place. The parameter odProfileData hides the field
        /// of that name, and the private Initialize passes both the profile and the default data
        /// through it.
        /// </summary>
        public Return GetCfgFdFolderListXml
        (
            XmlData odProfileData,
            out ArrayList clsArray, 
            string strFdFolderListXPath
        )
        {

            // A null data object or a null node list yields retError with a null array.
            if (odProfileData == null)
            {
                clsArray = null;
                return (Return.retError);
            }

            XmlNodeList xnArray = odProfileData.getXmlNodes(strFdFolderListXPath);
            
            if (xnArray == null)
            {
                clsArray = null;
                return (Return.retError);
            }

            // An empty node list gives an empty array and retSuccess.
            clsArray = new ArrayList();
            foreach (XmlNode xnFolder in xnArray)
            {
                XmlDocument xd = new XmlDocument();
                xd.LoadXml(xnFolder.OuterXml);

                CfgFdFolder cf = new CfgFdFolder(xd);
                if (!string.IsNullOrEmpty(cf.strPassword))
                {
                    Cryptogram c = new Cryptogram();
                    string dec;

                    // A failed decrypt returns retError at once. clsArray then holds the folders
                    // read so far, without the failing one.
                    if (!c.ExecDecrypt(cf.strPassword, out dec))
                    {
                        return Return.retError;
                    }

                    cf.strPassword = (string)dec.Clone();
                }
                clsArray.Add(cf);
            }

            return (Return.retSuccess);
        }

        /// <summary>
        /// Reads folder settings from the registry into _odSystemInfo. In typeMT it needs the
        /// repository and install keys under LocalMachine, and their Path values. In other modes it
        /// needs a numeric install mode, takes the repository path only if present, and reads the
        /// OLE type from CurrentUser, creating that key when absent. Any exception is logged as
        /// Fatal and gives false.
        /// </summary>
        private bool CreateOdSystemInfo()
        {

            iDssLog_.Debug
            (
                cstrClassNameOptionManager,
                cstrMethodNameCreateOdSystemInfo,
                cstrInfoMethodStart
            );

            // In typeMT the install and OLE modes stay 0, and the license mode stays 0 in every
            // mode.
            uint uiInstallModeRegValue = 0;
            uint uiOLEModeRegValue = 0;
            uint uiLicenseModeRegValue = 0;

            // The language is fixed, whatever the registry holds.
            string pszLanguage = "ENU"; /* english only */
            string strRepository = string.Empty;
            string strPath = string.Empty;

            try
            {

                if (emSysMode_ == ModuleType.typeMT)
                {
                    // A missing key or Path value returns false before _odSystemInfo is touched,
                    // so an earlier instance keeps its old paths.
                    RegistryKey regkey = Registry.LocalMachine.OpenSubKey(cstrRegKeySCPRepository);
                    if (regkey == null)
                    {
                        return false;
                    }

                    object objPath = regkey.GetValue(cstrRegValPath);
                    if (objPath == null)
                    {
                        return false;
                    }
                    strRepository = objPath.ToString();

                    // No support OLEMode(2007/08/06)


                    RegistryKey regkeyInstall = Registry.LocalMachine.OpenSubKey(cstrRegKeySCPInstall);
                    // The install path read here becomes strPath, the folder where working copies
                    // are created.
                    if (regkeyInstall == null)
                    {
                        return false;
                    }

                    object objPathInstall = regkeyInstall.GetValue(cstrRegValPath);
                    if (objPathInstall == null)
                    {
                        return false;
                    }

                    strPath = objPathInstall.ToString();
                }
                else
                {
                    RegistryKey regkeyMode = Registry.LocalMachine.OpenSubKey(cstrRegKeyDSSPlayerProInstall);
                    if (regkeyMode == null)
                    {
                        return false;
                    }

                    object objInstallMode = regkeyMode.GetValue(cstrRegValInstallMode);
                    if (objInstallMode == null)
                    {
                        return false;
                    }

                    // A non-numeric or negative value fails uint.TryParse and ends the call with
                    // false.
                    if (!uint.TryParse(objInstallMode.ToString(), out uiInstallModeRegValue))
                    {
                        return false;
                    }

                    // A missing repository key or value is tolerated and leaves strRepository
                    // empty.
                    RegistryKey regkeyRepository = Registry.LocalMachine.OpenSubKey(cstrRegKeyDSSPlayerProInstallRepository);

                    if (regkeyRepository != null)
                    {
                        object objRepositoryPath = regkeyRepository.GetValue(cstrRegValPath);
                        if (objRepositoryPath != null)
                        {
                            strRepository = objRepositoryPath.ToString();
                        }
                    }

                    RegistryKey regkeyOLE = Registry.CurrentUser.OpenSubKey(cstrRegKeyDSSOLE);

                    if (regkeyOLE == null)
                    {
                        // The key is created when absent and given a DWord default. This run then
                        // uses OLEType_Linked rather than reading the value back.
                        regkeyOLE = Registry.CurrentUser.CreateSubKey(cstrRegKeyDSSOLE,
                                                                      RegistryKeyPermissionCheck.ReadWriteSubTree);
                        if (regkeyOLE == null)
                        {
                            return false;
                        }

                        regkeyOLE.SetValue(cstrRegValOLEType,
                                           RegistryValue.InstallMode_Central,
                                           RegistryValueKind.DWord);
                        regkeyOLE.Close();
                        uiOLEModeRegValue = (uint)RegistryValue.OLEType_Linked;
                    }
                    else
                    {
                        // An existing key without the value, or with a non-numeric value, fails
                        // the whole call.
                        object objType = regkeyOLE.GetValue(cstrRegValOLEType);

                        if (objType == null)
                        {
                            return false;
                        }

                        if (!uint.TryParse(objType.ToString(), out uiOLEModeRegValue))
                        {
                            return false;
                        }
                    }
                }

                // _odSystemInfo is built once, so install and license mode come from the first
                // successful call. OLE type, language, repository and path below are rewritten on
                // every call.
                if (_odSystemInfo == null)
                {
                    _odSystemInfo = new OdSystemInfo
                                        (
                                            uiInstallModeRegValue,
                                            uiLicenseModeRegValue
                                        );
                }

                iDssLog_.Debug
                (
                    cstrClassNameOptionManager,
                    cstrMethodNameCreateOdSystemInfo,
                    cstrInfoMethodEnd
                );

                _odSystemInfo.uiOLE = uiOLEModeRegValue;
                _odSystemInfo.strLanguage = pszLanguage;
                _odSystemInfo.strRepository = strRepository;
                _odSystemInfo.strPath = strPath;

                return true;
            }
            catch (Exception) 
            {
                // Registry access errors, such as a SecurityException from OpenSubKey, end here
                // with false.
                iDssLog_.Fatal(cstrClassNameOptionManager, cstrMethodNameCreateOdSystemInfo, cstrFatalCreateOdSystemInfo);
                return false;
            }
        }

        #endregion

    }
}
