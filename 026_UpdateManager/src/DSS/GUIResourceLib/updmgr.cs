/*
 * Holds the numeric glossary IDs for the update manager's texts. These are passed to
 * Glossary.GetString and its variants to fetch localized strings. The IDs run consecutively from
 * 20001 to 20046 with no gaps. A new text takes the next free number, and it is looked up by that
 * number in the glossary data.
 */
namespace DSS.GUIResourceLib
{
    /// <summary>
    /// Glossary string IDs of the update manager
    /// </summary>
    public class updmgr
    {
        /// <summary>
        /// Each value is a compile-time const, so it is copied into calling assemblies when they
        /// are built. Changing a number therefore needs those callers to be rebuilt.
        /// </summary>
        public const int IDS_OK = 20001;
        public const int IDS_CANCEL = 20002;
        public const int IDS_YES = 20003;
        public const int IDS_NO = 20004;
        public const int IDS_MENU_EXIT = 20005;
        public const int IDS_MENU_DISPLAY = 20006;
        public const int IDS_MENU_VERSION = 20007;
        /// <summary>
        /// Used as the title of the download confirmation dialog.
        /// </summary>
        public const int IDS_UPDATE_MANAGER = 20008;
        public const int IDS_UPDATE_MANAGER_CONFIRM = 20009;
        public const int IDS_ALREADY_LATEST_VERSION = 20010;
        public const int IDS_VERSION = 20011;
        public const int IDS_WARNING = 20012;
        public const int IDS_WARNING_MESSAGE = 20013;
        public const int IDS_DOWNLOADED = 20014;
        public const int IDS_FAIL_TO_DOWNLOAD = 20015;
        public const int IDS_AVAILABLE_PROGRAMS = 20016;
        public const int IDS_DOWNLOAD_FAILURE = 20017;
        public const int IDS_DOWNLOAD_COMPLETE = 20018;
        public const int IDS_CONFIRM_DELETE = 20019;
        public const int IDS_BUSY_TO_DOWNLOAD = 20020;
        public const int IDS_SELECT_PROGRAM = 20021;
        public const int IDS_MENU_SUSPEND = 20022;
        public const int IDS_MENU_RETRY = 20023;
        public const int IDS_MENU_RESUME = 20024;
        public const int IDS_MENU_OPTION = 20025;
        public const int IDS_MENU_EXECUTE = 20026;
        public const int IDS_MENU_CLOSE = 20027;
        public const int IDS_MAXIMUM_RETRIES = 20028;
        public const int IDS_RETRY_DELAY = 20029;
        public const int IDS_REQUEST_TIMEOUT = 20030;
        public const int IDS_SECONDS = 20031;
        /// <summary>
        /// Read through GetStringReplaceLF for the confirmation dialog's description label.
        /// </summary>
        public const int IDS_DOWNLOAD_CONFIRMATION = 20032;
        public const int IDS_AUTHORITY_ERROR = 20033;
        public const int IDS_SUSPENDED = 20034;
        public const int IDS_MENU_DELETE = 20035;
        public const int IDS_STATUS = 20036;
        public const int IDS_MODULE_NAME = 20037;
        public const int IDS_SETTINGS = 20038;
        public const int IDS_UPDATE_FAILURE_QUESTION = 20039;
        public const int IDS_DSSPLAYER_ISRUNNING_WARNIG = 20040;
        public const int IDS_UPDATE_IN_PREPARATION = 20041;
        public const int IDS_SOFTWARE_ALREADY_LATEST_VERSION = 20042;
        public const int IDS_FIRMWARE_ALREADY_LATEST_VERSION = 20043;
        public const int IDS_ERROR_FOLDER_ACCESS = 20044;
        public const int IDS_ERROR_FIRMWARE_UPDATE_FAILED = 20045;
        public const int IDS_ERROR_PROXY_SETTINGS = 20046;

        /// <summary>
        /// The class holds only constants, so an instance carries no state; callers reach the
        /// constants through the type name.
        /// </summary>
        public updmgr()
        {
        }
    }
}
