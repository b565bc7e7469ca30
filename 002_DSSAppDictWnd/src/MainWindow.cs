/*
 * Declares the state of the main dictation window form: option data objects, a control panel, a
 * playback connection, several boolean flags, two window geometry values, and the Windows Forms
 * menu items, toolbars, dialogs and status strip that make up its interface. Because the class is
 * partial, these private fields are visible to every other declaration of MainWindow, which is
 * where they are assigned and read. Every boolean flag starts false and most reference fields
 * start null, so code that reads them must handle the unset state. A private window message number
 * is built as WM_USER plus 0x4000, which is 0x4400, and a Win32 PostMessage import lets the form
 * queue a message to a window handle without waiting for it to be handled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using DSS.GUIControlLib;
using Microsoft.Win32;
using DSS.CommonGUILib;
using System.Threading;

namespace DSS.App.DictWnd
{
    public partial class MainWindow :  Form
    {  //The flag when there is upload
        /// <summary>
        /// Starts false and is a separate field from uploadCheck below, so setting one leaves the
        /// other unchanged; code that tests upload state has to say which of the two it means.
        /// </summary>
        private bool uploadFlg = false;
        //Register a Message
        private uint _uintRegisterUpdateMessage = 0;
        //Registration messages
        private const string cREGISTER_WINDOW_MESSAGE = "MINOZA_DIRECTREC_CONFIG_TOOL_UPDATE";
        //USER messages
        private const int WM_USER = 0x0400;
        // Exceute after Visible 
        private const int WM_EXCUTE_AFTER_VISIBLE_ACTION = WM_USER + 0x4000;
        //Control chart
        private ControlPanel controlPanel = null;
        //Screen settings information
        private OptionManagement.UsrWcMainWindow optionMainData = null;
        //Other Settings
        private OptionManagement.UsrOtherSettings OptionOtherData = null;
        //Menu (tool)
        private List<CustomToolStlipMenuItem> CustomToolList=null;
        //Image display window
        private Splush splush = null;
        //Form to display
        private Control invokeControl = null;
        //Playback control interface
        private DSS.WorkflowLib.ConnectionPlaybackControl connectionPlayBack = null;
        //Option Manager
        private OptionManagement.OptionManager optionManager = null;
        //icon Size
        private CommonMethods.IconSize iconSize = CommonMethods.IconSize.Type24;
        //Toolbar Information
        private ToolBarInfo toolBarInfo = ToolBarInfo.OriginalClitera;

        /// <summary>
        /// Has no initializer, so it holds a 0 by 0 Size until some code assigns it; a zero size
        /// here means "not yet stored", not a real window size.
        /// </summary>
        System.Drawing.Size windowNormalSize;
        /// <summary>
        /// Defaults to point (0, 0), which is also a valid screen position, so the value alone
        /// cannot tell an unset location from a window placed at the top-left corner.
        /// </summary>
        System.Drawing.Point windowNormalLocation;

        /// <summary>
        /// Null until assigned, so any use must either follow the assignment or check for null
        /// first.
        /// </summary>
        DSS.FileOperationLib.FileOperation fileOperation = null;
        /// <summary>
        /// Also starts null; it is typed as PopupProcess, unlike nowProcess below, which is a
        /// WaitProcess.
        /// </summary>
        PopupProcess waitProcessDialog = null;

        /// <summary>
        //Timer that use in awaiting the completion of the operation of a file
        /// </summary>
        private System.Windows.Forms.Timer _closeWaitTimer = null;

        /// <summary>
        /// Starts false; it is a plain field with no locking, so reads and writes are only
        /// consistent when they happen on the same thread.
        /// </summary>
        private bool sendReceiveFlg = false;

        
        //When you upload flag
        private bool uploadCheck = false;

        /// <summary>
        /// Starts false and is a separate field from the upload and send/receive flags, so each has
        /// to be set and cleared on its own.
        /// </summary>
        private bool fileOperationEndFlg = false;

        //The name of the current process
        private WaitProcess nowProcess;
        /// <summary>
        /// Starts false and is not readonly or const, so its value can change while the form is
        /// running.
        /// </summary>
        private bool isDebugMode = false;

        /// <summary>
        /// In the usual Windows Forms pattern this container collects non-visual components, such
        /// as the dialogs and HelpProvider declared below, so they can be disposed together; it is
        /// null until assigned.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The ToolStripMenuItem fields that follow are separate objects; this declaration does not
        /// say which of them belong to this menu bar or how they are nested.
        /// </summary>
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileMenuItem;
        private ToolStripMenuItem editMenuItem;
        private ToolStripMenuItem viewMenuItem;
        private ToolStripMenuItem playMenuItem;
        private ToolStripMenuItem toolsMenuItem;
        private ToolStripMenuItem deviceToolStripMenuItem;
        private ToolStripMenuItem newDictationMenuItem;
        private ToolStripMenuItem helpMenuItem;
        private ToolStripMenuItem editDictationMenuItem;
        private ToolStripMenuItem convertDictationMenuItem;
        private ToolStripMenuItem startVoiceRecognitionMenuItem;
        private ToolStripMenuItem importDictationMenuItem;
        private ToolStripMenuItem exportDictationMenuItem;
        private ToolStripMenuItem splitMenuItem;
        private ToolStripMenuItem joinMenuItem;
        private ToolStripMenuItem encryptMenuItem;
        private ToolStripMenuItem decryptMenuItem;
        private ToolStripMenuItem openDocumentMenuItem;
        private ToolStripMenuItem removeAssociationWithDocumentMenuItem;
        private ToolStripMenuItem changeStatusMenuItem;
        /// <summary>
        /// The separators are numbered 1 through 33 plus 50, and not every number in between is
        /// declared, so the numbers give no order or position in a menu.
        /// </summary>
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem associateWithDocumentMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem exitMenuItem;
        private ToolStripMenuItem cutMenuItem;
        private ToolStripMenuItem copyMenuItem;
        private ToolStripMenuItem pasteMenuItem;
        private ToolStripMenuItem deleteMenuItem;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem selectAllMenuItem;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem copyToFolderMenuItem;
        private ToolStripMenuItem moveToFolderMenuItem;
        private ToolStripMenuItem switchToPlaybackControlWindowMenuItem;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem folderNavigationMenuItem;
        private ToolStripMenuItem propertyWindowMenuItem;
        private ToolStripMenuItem informationWindowMenuItem;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem toolBarMenuItem;
        private ToolStripMenuItem statusBarMenuItem;
        private ToolStripMenuItem playbackControlBarMenuItem;
        private ToolStripMenuItem gridlinesMenuItem;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem columnToDisplayMenuItem;
        private ToolStripMenuItem sortByMenuItem;
        private ToolStripMenuItem filterOnOffMenuItem;
        private ToolStripMenuItem inlineEditMenuItem;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem refreshMenuItem;
        private ToolStripMenuItem standardMenuItem;
        private ToolStripMenuItem editToolbarMenuItem;
        private ToolStripMenuItem emailFTPMenuItem;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem toolBarCustomizeMenuItem;
        private ToolStripMenuItem playStopMenuItem;
        private ToolStripMenuItem fastForwardMenuItem;
        private ToolStripMenuItem rewindMenuItem;
        private ToolStripMenuItem nextIndexMarkMenuItem;
        private ToolStripMenuItem previousIndexMarkMenuItem;
        private ToolStripMenuItem volumeMenuItem;
        private ToolStripMenuItem speedMenuItem;
        private ToolStripMenuItem toneMenuItem;
        private ToolStripMenuItem noiseCancellationMenuItem;
        private ToolStripMenuItem insertIndexMarkMenuItem;
        private ToolStripMenuItem deleteIndexMarkMenuItem;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripMenuItem volumeupMenuItem;
        private ToolStripMenuItem volumedownMenuItem;
        private ToolStripMenuItem speedupMenuItem;
        private ToolStripMenuItem speeddownMenuItem;
        private ToolStripMenuItem toneupMenuItem;
        private ToolStripMenuItem tonedownMenuItem;
        private ToolStripMenuItem noiseOffMenuItem;
        /// <summary>
        /// noiseOffMenuItem and the three numbered items make four noise settings in total, one off
        /// and levels one to three.
        /// </summary>
        private ToolStripMenuItem noiseOneMenuItem;
        private ToolStripMenuItem noiseTwoMenuItem;
        private ToolStripMenuItem noiseThreeMenuItem;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem viewAllIndexMarkMenuItem;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem nextVerbalCommentMenuItem;
        private ToolStripMenuItem previousVerbalCommentMenuItem;
        private ToolStripMenuItem dictationInstructionCommentModeMenuItem;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripMenuItem introScanMenuItem;
        private ToolStripMenuItem selectSpeakerMenuItem;
        /// <summary>
        /// pCSpeakerMenuItem and minozaDeviceSpeakerMenuItem are two separate items, so each has
        /// its own checked state, and keeping only one of them checked would need code of its own.
        /// </summary>
        private ToolStripMenuItem pCSpeakerMenuItem;
        private ToolStripMenuItem minozaDeviceSpeakerMenuItem;
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripMenuItem submitForEmailMenuItem;
        private ToolStripMenuItem submitForFTPMenuItem;
        private ToolStripMenuItem sendAndReceiveMenuItem;
        private ToolStripMenuItem dropDownsendAndReceiveMenuItem;
        private ToolStripMenuItem sendMenuItem;
        private ToolStripMenuItem receiveStripMenuItem;
        private ToolStripSeparator toolStripSeparator20;
        private ToolStripMenuItem hotkeyOnOffMenuItem;
        private ToolStripMenuItem keyboardSettingMenuItem;
        private ToolStripSeparator toolStripSeparator21;
        private ToolStripMenuItem oleSettingsMenuItem;
        private ToolStripMenuItem linkedMenuItem;
        private ToolStripSeparator toolStripSeparator22;
        private ToolStripMenuItem optionsMenuItem;
        private ToolStripMenuItem embeddedMenuItem;
        /// <summary>
        /// Seven download folder items are declared, lettered A through G, each as its own field,
        /// so adding or removing a folder means adding or removing a field as well.
        /// </summary>
        private ToolStripMenuItem downloadFolderAMenuItem;
        private ToolStripMenuItem downloadFolderBMenuItem;
        private ToolStripMenuItem downloadFolderCMenuItem;
        private ToolStripMenuItem downloadFolderDMenuItem;
        private ToolStripMenuItem downloadFolderEMenuItem;
        private ToolStripMenuItem downloadFolderFMenuItem;
        private ToolStripMenuItem downloadFolderGMenuItem;
        private ToolStripMenuItem downloadSelectedFilesMenuItem;
        private ToolStripMenuItem downloadAllMenuItem;
        private ToolStripMenuItem uploadSelectedFilesMenuItem;
        private ToolStripMenuItem changeDeviceModeMenuItem;
        private ToolStripMenuItem syncronizeDateTimeMenuItem;
        private ToolStripMenuItem deviceSettingsMenuItem;
        private ToolStripSeparator toolStripSeparator23;
        private ToolStripSeparator toolStripSeparator24;
        private ToolStripMenuItem contentsMenuItem;
        private ToolStripMenuItem aboutDictationModuleMenuItem;
        /// <summary>
        /// Holds ToolStripButton fields such as NewDictationButton and SpritButton; the name
        /// SpritButton is used as it stands.
        /// </summary>
        private ToolStrip StandardToolbar;
        private ToolStripButton NewDictationButton;
        private ToolStripButton EditDictationButton;
        private ToolStripButton ConvertDictationButton;
        private ToolStripButton StartVoiceRecognitionButton;
        private ToolStripButton ImportDictationButton;
        private ToolStripButton ExportDictationButton;
        private ToolStripButton SpritButton;
        private ToolStripButton JoinButton;
        private ToolStripButton EncryptButton;
        private ToolStripButton DecryptButton;
        private ToolStripButton InsertIndexButton;
        private ToolStripButton DeleteIndexButton;
        private ToolStripButton ViewAllIndexButton;
        private ToolStripButton ChangeStatusButton;
        private ToolStripButton RefreshButton;
        private ToolStripButton SwichPlaybackButton;
        private ToolStripButton HotKeyButton;
        private ToolStripButton SelectSperkerButton;
        private ToolStripSeparator toolStripSeparator25;
        private ToolStripSeparator toolStripSeparator26;
        private ToolStripSeparator toolStripSeparator27;
        private ToolStripSeparator toolStripSeparator28;
        private ToolStripSeparator toolStripSeparator30;
        private ToolStripSeparator toolStripSeparator31;
        /// <summary>
        /// This is a ToolStrip separate from StandardToolbar, so it can be shown, hidden or moved
        /// on its own.
        /// </summary>
        private ToolStrip editToolbar;
        private ToolStripButton CutButton;
        private ToolStripButton CopyButton;
        private ToolStripButton PasteButton;
        private ToolStripButton DeleteButton;
        private ToolStripSeparator toolStripSeparator32;
        private ToolStripButton CopyToFolderButton;
        private ToolStripButton MoveToFolderButton;
        /// <summary>
        /// SubmitEMailSplitButton and SendRecerveSplitButton are ToolStripSplitButton controls,
        /// which have both a clickable main part and a drop-down part, while SubmitFTPButton is a
        /// plain button.
        /// </summary>
        private ToolStrip MailToolbar;
        private ToolStripSplitButton SubmitEMailSplitButton;
        private ToolStripButton SubmitFTPButton;
        private ToolStripSplitButton SendRecerveSplitButton;
        /// <summary>
        /// A ToolStripContainer gives panels along the form edges where tool strips can be docked,
        /// with a content panel in the middle.
        /// </summary>
        private ToolStripContainer toolStripContainer1;
        /// <summary>
        /// The open and save dialogs are single shared instances, so settings such as a filter or
        /// file name stay on the object between uses unless code resets them.
        /// </summary>
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        /// <summary>
        /// WorkArea is a project control from the referenced GUI libraries, not a standard Windows
        /// Forms type.
        /// </summary>
        private WorkArea wkaDataField;
        /// <summary>
        /// StandardContext, Editcontext and Mailcontext are three separate ContextMenuStrip
        /// objects, one per set of controls, whatever they are later attached to.
        /// </summary>
        private ContextMenuStrip StandardContext;
        private ToolStripSeparator toolStripSeparator29;
        private ContextMenuStrip Editcontext;
        private ContextMenuStrip Mailcontext;
        /// <summary>
        /// A single FolderBrowserDialog instance, so the folder chosen last stays on the object
        /// until it is changed.
        /// </summary>
        private FolderBrowserDialog folderBrowserDialog1;
        private ToolStripSeparator toolStripSeparator33;
        private ToolStripMenuItem helpCheckUpdate;
        private ToolStripMenuItem helpDictationModule;
        private ToolStripMenuItem helpDeviceFirmware;
        /// <summary>
        /// playbackControlPanel is a ToolStrip, and _tspiControlPanel on the next line has the type
        /// ToolStripControlPanel.
        /// </summary>
        private ToolStrip playbackControlPanel;
        private ToolStripControlPanel _tspiControlPanel;
        /// <summary>
        /// A HelpProvider adds help properties to controls it is told about, such as a help string
        /// or a help file topic opened with F1.
        /// </summary>
        private HelpProvider ContentsHelp;
        private ToolStripMenuItem folderMenuItem;
        private ToolStripMenuItem newFolderMenuItem;
        private ToolStripMenuItem addFolderMenuItem;
        private ToolStripMenuItem removeFolderMenuItem;
        private ToolStripMenuItem renameFolderMenuItem;
        private ToolStripMenuItem folderSettingsMenuItem;
        private ToolStripSeparator toolStripSeparator7;
        /// <summary>
        /// firstStatusLabel is a standard ToolStripStatusLabel, while dmStatusbar is the project's
        /// DSSStatusStrip type.
        /// </summary>
        private ToolStripStatusLabel firstStatusLabel;
        private DSSStatusStrip dmStatusbar;
        private ToolStripMenuItem editJobDataMenuItem;
        private ToolStripButton introscanButton;
        private ToolStripButton editJobDataButton;
        private ToolStripMenuItem changeStorageMedia;
        private ToolStripButton openDocumentButton;
        private ToolStripSeparator toolStripSeparator50;
        /// <summary>
        /// JumpToEndMenuItem, JumpToTopMenuItem, NoiseCancellationLevelMenuItem and StopMenuItem
        /// are declared separately from the earlier play menu items such as playStopMenuItem and
        /// noiseCancellationMenuItem, so each pair is two distinct objects.
        /// </summary>
        private ToolStripMenuItem JumpToEndMenuItem;
        private ToolStripMenuItem JumpToTopMenuItem;
        private ToolStripMenuItem NoiseCancellationLevelMenuItem;
        private ToolStripMenuItem StopMenuItem;
        private ToolStripButton associateDocumentButton;
        private ToolStripButton removeAssociateDocumentButton;
        /// <summary>
        /// The name seperretor53 is used as it stands; it is a separator like the
        /// toolStripSeparator fields above.
        /// </summary>
        private ToolStripSeparator seperretor53;

        //Post a message to a window
        [DllImport("User32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Unicode)]
        public static extern int PostMessage(
            [In] IntPtr hWnd,
            [In][MarshalAs(UnmanagedType.U4)] uint Msg,
            [In][MarshalAs(UnmanagedType.U4)] uint wParam,
            [In][MarshalAs(UnmanagedType.U4)] uint lParam);
    }
}
