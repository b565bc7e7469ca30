namespace DSS.GUIResourceLib
{
    /// <summary>
    /// Glossary ids of the update manager's module list, under the names its form uses; each is the
    /// "updmgr" id of the same caption or message.
    /// </summary>
    public class ResourceCode
    {
        public const int CapUpdateManager = updmgr.IDS_UPDATE_MANAGER;
        public const int CapSelectExecutableProgram = updmgr.IDS_SELECT_PROGRAM;
        public const int CapSuspend = updmgr.IDS_MENU_SUSPEND;
        public const int CapClose = updmgr.IDS_MENU_CLOSE;
        public const int CapExecute = updmgr.IDS_MENU_EXECUTE;
        public const int CapDelete = updmgr.IDS_MENU_DELETE;
        public const int CapOptions = updmgr.IDS_MENU_OPTION;
        public const int CapResume = updmgr.IDS_MENU_RESUME;
        public const int CapStatus = updmgr.IDS_STATUS;
        public const int CapModuleName = updmgr.IDS_MODULE_NAME;
        public const int CapVersion = updmgr.IDS_VERSION;
        /// <summary>The update cannot run while the dictation or transcription module runs.</summary>
        public const int MsgUpdateImpossible2 = updmgr.IDS_DSSPLAYER_ISRUNNING_WARNIG;
        /// <summary>No administrator rights, so the update cannot run.</summary>
        public const int MsgNoAdminLevels2 = updmgr.IDS_AUTHORITY_ERROR;
        public const int MsgDeleteModuleConfirm = updmgr.IDS_CONFIRM_DELETE;

        private ResourceCode() { }
    }
}
