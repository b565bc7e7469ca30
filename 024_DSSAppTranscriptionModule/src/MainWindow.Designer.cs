namespace DSS.App.TranscriptionModule
{
    public partial class MainWindow
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startTranscriptionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startAudioCaptureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.convertDictationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startVoiceRecognitionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.importDictationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportDictationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.splitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.joinMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.decryptMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.openDocumentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.associateWithDocumentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeAssociationWithDocumentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.editJobDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeStatusMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.folderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newFolderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addFolderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeFolderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameFolderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.folderSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToFolderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveToFolderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.switchToPlaybackControlWindowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.folderNavigationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertyWindowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.informationWindowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.standardToolbarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolbarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emailFTPToolbarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarCustomizeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusBarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.playbackControlBarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gridlinesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.columnToDisplayMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortByMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileNameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.authorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.workTypeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createdMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.completedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transcriptionistMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.commentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lengthMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileSizeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileFormatMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recordingLengthMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.receiverMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sentDateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dictationSourceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.documentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lastModifiedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterOnOffMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inlineEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.playMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.playStopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fastForwardMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rewindMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.JumpToTopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.JumpToEndMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nextIndexMarkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.previousIndexMarkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.volumeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.volumeupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.volumedownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.speedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.speedupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.speeddownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toneupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tonedownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noiseCancellationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noiseOffMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noiseOneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noiseTwoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noiseThreeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.NoiseCancellationLevelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.channelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stereoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.monoralMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leftMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rightMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.insertIndexMarkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteIndexMarkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewAllIndexMarkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.nextVerbalCommentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.previousVerbalCommentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dictationInstructionCommentModeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.introScanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectSpeakerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pCSpeakerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.minozaDeviceSpeakerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.submitForEmailMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.submitForFTPMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendAndReceiveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dropDownsendAndReceiveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.receiveStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.hotkeyOnOffMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.keyboardSettingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.oleSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.linkedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.embeddedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadFolderAMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadFolderBMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadFolderCMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadFolderDMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadFolderEMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadFolderFMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadFolderGMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadSelectedFilesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.uploadSelectedFilesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator33 = new System.Windows.Forms.ToolStripSeparator();
            this.changeStorageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.syncronizeDateTimeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.footSwitchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.workgroupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeRepositoryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator35 = new System.Windows.Forms.ToolStripSeparator();
            this.changeLicenseServerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator31 = new System.Windows.Forms.ToolStripSeparator();
            this.helpCheckUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.legalNoticeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trademarksMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.thirdPartySoftwareMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator34 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutTranscriptionModuleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StartTranscriptionButton = new System.Windows.Forms.ToolStripButton();
            this.startAudioCaptureButton = new System.Windows.Forms.ToolStripButton();
            this.ConvertDictationButton = new System.Windows.Forms.ToolStripButton();
            this.StartVoiceRecognitionButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            this.ImportDictationButton = new System.Windows.Forms.ToolStripButton();
            this.ExportDictationButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            this.SpritButton = new System.Windows.Forms.ToolStripButton();
            this.JoinButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
            this.DecryptButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator27 = new System.Windows.Forms.ToolStripSeparator();
            this.OpenDocumentButton = new System.Windows.Forms.ToolStripButton();
            this.associateDocumentButton = new System.Windows.Forms.ToolStripButton();
            this.removeAssociateDocumentButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator32 = new System.Windows.Forms.ToolStripSeparator();
            this.insertIndexMarkButton = new System.Windows.Forms.ToolStripButton();
            this.deleteIndexMarkButon = new System.Windows.Forms.ToolStripButton();
            this.viewAllIndexMarkButton = new System.Windows.Forms.ToolStripButton();
            this.introScanButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator28 = new System.Windows.Forms.ToolStripSeparator();
            this.editJobDataButton = new System.Windows.Forms.ToolStripButton();
            this.ChangeStatusButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator29 = new System.Windows.Forms.ToolStripSeparator();
            this.RefreshButton = new System.Windows.Forms.ToolStripButton();
            this.switchToPlaybackControlWindowButton = new System.Windows.Forms.ToolStripButton();
            this.HotKeyButton = new System.Windows.Forms.ToolStripButton();
            this.SelectSperkerButton = new System.Windows.Forms.ToolStripButton();
            this.FootSettingsButton = new System.Windows.Forms.ToolStripButton();
            this.CutButton = new System.Windows.Forms.ToolStripButton();
            this.CopyButton = new System.Windows.Forms.ToolStripButton();
            this.PasteButton = new System.Windows.Forms.ToolStripButton();
            this.DeleteButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator30 = new System.Windows.Forms.ToolStripSeparator();
            this.CopyToFolderButton = new System.Windows.Forms.ToolStripButton();
            this.MoveToFolderButton = new System.Windows.Forms.ToolStripButton();
            this.switchRemainLength = new System.Windows.Forms.ToolStripMenuItem();
            this.backToMain = new System.Windows.Forms.ToolStripMenuItem();
            this.standardContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.emailFtpContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.StandardToolbar = new System.Windows.Forms.ToolStrip();
            this.editToolbar = new System.Windows.Forms.ToolStrip();
            this.MailToolbar = new System.Windows.Forms.ToolStrip();
            this.SubmitEMailSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.SubmitFTPButton = new System.Windows.Forms.ToolStripButton();
            this.SendRecerveSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.tsbSendAndReceiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbSendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbReceiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.playbackControlPanel = new System.Windows.Forms.ToolStrip();
            this._tspiControlPanel = new DSS.GUIControlLib.ToolStripControlPanel();
            this.toolStripPanel1 = new System.Windows.Forms.ToolStripPanel();
            this.TopToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.BottomToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.LeftToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.RightToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.ContentPanel = new System.Windows.Forms.ToolStripContentPanel();
            this.wkaDataField = new DSS.GUIControlLib.WorkArea();
            this.tmStatusbar = new DSS.GUIControlLib.DSSStatusStrip();
            this.ofdAddFoler = new System.Windows.Forms.OpenFileDialog();
            this.ContentsHelp = new System.Windows.Forms.HelpProvider();
            this.menuStrip1.SuspendLayout();
            this.StandardToolbar.SuspendLayout();
            this.editToolbar.SuspendLayout();
            this.MailToolbar.SuspendLayout();
            this.playbackControlPanel.SuspendLayout();
            this.toolStripPanel1.SuspendLayout();
            this.ContentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.folderMenuItem,
            this.editMenuItem,
            this.viewMenuItem,
            this.playMenuItem,
            this.toolsMenuItem,
            this.deviceMenuItem,
            this.workgroupMenuItem,
            this.helpMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.ContentsHelp.SetShowHelp(this.menuStrip1, true);
            this.menuStrip1.Size = new System.Drawing.Size(1015, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // menus
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startTranscriptionMenuItem,
            this.startAudioCaptureToolStripMenuItem,
            this.convertDictationMenuItem,
            this.startVoiceRecognitionMenuItem,
            this.toolStripSeparator1,
            this.importDictationMenuItem,
            this.exportDictationMenuItem,
            this.toolStripSeparator2,
            this.splitMenuItem,
            this.joinMenuItem,
            this.toolStripSeparator3,
            this.decryptMenuItem,
            this.toolStripSeparator5,
            this.openDocumentMenuItem,
            this.associateWithDocumentMenuItem,
            this.removeAssociationWithDocumentMenuItem,
            this.toolStripSeparator4,
            this.editJobDataToolStripMenuItem,
            this.changeStatusMenuItem,
            this.toolStripSeparator6,
            this.exitMenuItem});
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.DropDownOpened += new System.EventHandler(this.fileEventMenuItem_DropDownOpen);
            this.fileMenuItem.DropDownClosed += new System.EventHandler(this.MenuItem_DropDownClosed);
            this.startTranscriptionMenuItem.Name = "startTranscriptionMenuItem";
            this.startTranscriptionMenuItem.Click += new System.EventHandler(this.startTranscriptionMenuItem_Click);
            this.startAudioCaptureToolStripMenuItem.Name = "startAudioCaptureToolStripMenuItem";
            this.startAudioCaptureToolStripMenuItem.Click += new System.EventHandler(this.startAudioCapture_Click);
            this.convertDictationMenuItem.Name = "convertDictationMenuItem";
            this.convertDictationMenuItem.Click += new System.EventHandler(this.ConvertDictationMenuItem_Click);
            this.startVoiceRecognitionMenuItem.Name = "startVoiceRecognitionMenuItem";
            this.startVoiceRecognitionMenuItem.Click += new System.EventHandler(this.StartVoiceRecognitionMenuItem_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.importDictationMenuItem.Name = "importDictationMenuItem";
            this.importDictationMenuItem.Click += new System.EventHandler(this.importDictationMenuItem_Click);
            this.exportDictationMenuItem.Name = "exportDictationMenuItem";
            this.exportDictationMenuItem.Click += new System.EventHandler(this.exportDictationMenuItem_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.splitMenuItem.Name = "splitMenuItem";
            this.splitMenuItem.Click += new System.EventHandler(this.splitMenuItem_Click);
            this.joinMenuItem.Name = "joinMenuItem";
            this.joinMenuItem.Click += new System.EventHandler(this.joinMenuItem_Click);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.decryptMenuItem.Name = "decryptMenuItem";
            this.decryptMenuItem.Click += new System.EventHandler(this.decryptMenuItem_Click);
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.openDocumentMenuItem.Name = "openDocumentMenuItem";
            this.openDocumentMenuItem.Click += new System.EventHandler(this.openDocumentMenuItem_Click);
            this.associateWithDocumentMenuItem.Name = "associateWithDocumentMenuItem";
            this.associateWithDocumentMenuItem.Click += new System.EventHandler(this.associateWithDocumentMenuItem_Click);
            this.removeAssociationWithDocumentMenuItem.Name = "removeAssociationWithDocumentMenuItem";
            this.removeAssociationWithDocumentMenuItem.Click += new System.EventHandler(this.removeAssociationWithDocumentMenuItem_Click);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.editJobDataToolStripMenuItem.Name = "editJobDataToolStripMenuItem";
            this.editJobDataToolStripMenuItem.Click += new System.EventHandler(this.editJobData_Click);
            this.changeStatusMenuItem.Name = "changeStatusMenuItem";
            this.changeStatusMenuItem.Click += new System.EventHandler(this.changeStatusMenuItem_Click);
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            this.folderMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newFolderMenuItem,
            this.addFolderMenuItem,
            this.removeFolderMenuItem,
            this.renameFolderMenuItem,
            this.toolStripSeparator7,
            this.folderSettingsMenuItem});
            this.folderMenuItem.Name = "folderMenuItem";
            this.folderMenuItem.DropDownOpened += new System.EventHandler(this.folderMenuItem_DropDown);
            this.folderMenuItem.DropDownClosed += new System.EventHandler(this.MenuItem_DropDownClosed);
            this.newFolderMenuItem.Name = "newFolderMenuItem";
            this.newFolderMenuItem.Click += new System.EventHandler(this.newFolderMenuItem_Click);
            this.addFolderMenuItem.Name = "addFolderMenuItem";
            this.addFolderMenuItem.Click += new System.EventHandler(this.addFolderMenuItem_Click);
            this.removeFolderMenuItem.Name = "removeFolderMenuItem";
            this.removeFolderMenuItem.Click += new System.EventHandler(this.removeFolderMenuItem_Click);
            this.renameFolderMenuItem.Name = "renameFolderMenuItem";
            this.renameFolderMenuItem.Click += new System.EventHandler(this.renameFolderMenuItem_Click);
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.folderSettingsMenuItem.Name = "folderSettingsMenuItem";
            this.folderSettingsMenuItem.Click += new System.EventHandler(this.folderSettingsMenuItem_Click);
            this.editMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutMenuItem,
            this.copyMenuItem,
            this.pasteMenuItem,
            this.deleteMenuItem,
            this.toolStripSeparator8,
            this.selectAllMenuItem,
            this.toolStripSeparator9,
            this.copyToFolderMenuItem,
            this.moveToFolderMenuItem});
            this.editMenuItem.Name = "editMenuItem";
            this.editMenuItem.DropDownOpened += new System.EventHandler(this.editMenuItem_DropDown);
            this.editMenuItem.DropDownClosed += new System.EventHandler(this.editMenuItem_DropDownClosed);
            this.cutMenuItem.Name = "cutMenuItem";
            this.cutMenuItem.Click += new System.EventHandler(this.cutMenuItem_Click);
            this.copyMenuItem.Name = "copyMenuItem";
            this.copyMenuItem.Click += new System.EventHandler(this.copyMenuItem_Click);
            this.pasteMenuItem.Name = "pasteMenuItem";
            this.pasteMenuItem.Click += new System.EventHandler(this.pasteMenuItem_Click);
            this.deleteMenuItem.Name = "deleteMenuItem";
            this.deleteMenuItem.Click += new System.EventHandler(this.deleteMenuItem_Click);
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.selectAllMenuItem.Name = "selectAllMenuItem";
            this.selectAllMenuItem.Click += new System.EventHandler(this.selectAllMenuItem_Click);
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.copyToFolderMenuItem.Name = "copyToFolderMenuItem";
            this.copyToFolderMenuItem.Click += new System.EventHandler(this.copyToFolderMenuItem_Click);
            this.moveToFolderMenuItem.Name = "moveToFolderMenuItem";
            this.moveToFolderMenuItem.Click += new System.EventHandler(this.moveToFolderMenuItem_Click);
            this.viewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.switchToPlaybackControlWindowMenuItem,
            this.toolStripSeparator10,
            this.folderNavigationMenuItem,
            this.propertyWindowMenuItem,
            this.informationWindowMenuItem,
            this.toolStripSeparator11,
            this.toolBarMenuItem,
            this.statusBarMenuItem,
            this.playbackControlBarMenuItem,
            this.gridlinesMenuItem,
            this.toolStripSeparator12,
            this.columnToDisplayMenuItem,
            this.sortByMenuItem,
            this.filterOnOffMenuItem,
            this.inlineEditMenuItem,
            this.toolStripSeparator13,
            this.refreshMenuItem});
            this.viewMenuItem.Name = "viewMenuItem";
            this.viewMenuItem.DropDownOpening += new System.EventHandler(this.WindowStatusCatch_DropDown);
            this.viewMenuItem.DropDownOpened += new System.EventHandler(this.ViewMenuItem_DropDown);
            this.viewMenuItem.DropDownClosed += new System.EventHandler(this.MenuItem_DropDownClosed);
            this.switchToPlaybackControlWindowMenuItem.Name = "switchToPlaybackControlWindowMenuItem";
            this.switchToPlaybackControlWindowMenuItem.Click += new System.EventHandler(this.switchToPlaybackControlWindowMenuItem_Click);
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.folderNavigationMenuItem.Name = "folderNavigationMenuItem";
            this.folderNavigationMenuItem.Click += new System.EventHandler(this.folderNavigationMenuItem_Click);
            this.propertyWindowMenuItem.Name = "propertyWindowMenuItem";
            this.propertyWindowMenuItem.Click += new System.EventHandler(this.propertyWindowMenuItem_Click);
            this.informationWindowMenuItem.Name = "informationWindowMenuItem";
            this.informationWindowMenuItem.Click += new System.EventHandler(this.informationWindowMenuItem_Click);
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolBarMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.standardToolbarMenuItem,
            this.editToolbarMenuItem,
            this.emailFTPToolbarMenuItem,
            this.toolStripSeparator14,
            this.toolBarCustomizeMenuItem});
            this.toolBarMenuItem.Name = "toolBarMenuItem";
            this.standardToolbarMenuItem.Name = "standardToolbarMenuItem";
            this.standardToolbarMenuItem.Click += new System.EventHandler(this.standardToolbarMenuItem_Click);
            this.editToolbarMenuItem.Name = "editToolbarMenuItem";
            this.editToolbarMenuItem.Click += new System.EventHandler(this.editToolbarMenuItem_Click);
            this.emailFTPToolbarMenuItem.Name = "emailFTPToolbarMenuItem";
            this.emailFTPToolbarMenuItem.Click += new System.EventHandler(this.emailFTPToolbarMenuItem_Click);
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolBarCustomizeMenuItem.Name = "toolBarCustomizeMenuItem";
            this.toolBarCustomizeMenuItem.Click += new System.EventHandler(this.toolBarCustomizeMenuItem_Click);
            this.statusBarMenuItem.Name = "statusBarMenuItem";
            this.statusBarMenuItem.Click += new System.EventHandler(this.statusBarMenuItem_Click);
            this.playbackControlBarMenuItem.Name = "playbackControlBarMenuItem";
            this.playbackControlBarMenuItem.Click += new System.EventHandler(this.playbackControlBarMenuItem_Click);
            this.gridlinesMenuItem.Name = "gridlinesMenuItem";
            this.gridlinesMenuItem.Click += new System.EventHandler(this.gridlinesMenuItem_Click);
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.columnToDisplayMenuItem.Name = "columnToDisplayMenuItem";
            this.columnToDisplayMenuItem.Click += new System.EventHandler(this.columnstToDisplayMenuItem_Click);
            this.sortByMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileNameMenuItem,
            this.authorMenuItem,
            this.workTypeMenuItem,
            this.createdMenuItem,
            this.completedMenuItem,
            this.downloadedMenuItem,
            this.transcriptionistMenuItem,
            this.statusMenuItem,
            this.commentMenuItem,
            this.lengthMenuItem,
            this.fileSizeMenuItem,
            this.fileFormatMenuItem,
            this.recordingLengthMenuItem,
            this.receiverMenuItem,
            this.sentDateMenuItem,
            this.dictationSourceMenuItem,
            this.documentMenuItem,
            this.lastModifiedMenuItem});
            this.sortByMenuItem.Name = "sortByMenuItem";
            this.sortByMenuItem.DropDownOpening += new System.EventHandler(this.sortByMenuItem_DropDownOpening);
            this.fileNameMenuItem.Name = "fileNameMenuItem";
            this.authorMenuItem.Name = "authorMenuItem";
            this.workTypeMenuItem.Name = "workTypeMenuItem";
            this.createdMenuItem.Name = "createdMenuItem";
            this.completedMenuItem.Name = "completedMenuItem";
            this.downloadedMenuItem.Name = "downloadedMenuItem";
            this.transcriptionistMenuItem.Name = "transcriptionistMenuItem";
            this.statusMenuItem.Name = "statusMenuItem";
            this.commentMenuItem.Name = "commentMenuItem";
            this.lengthMenuItem.Name = "lengthMenuItem";
            this.fileSizeMenuItem.Name = "fileSizeMenuItem";
            this.fileFormatMenuItem.Name = "fileFormatMenuItem";
            this.recordingLengthMenuItem.Name = "recordingLengthMenuItem";
            this.receiverMenuItem.Name = "receiverMenuItem";
            this.sentDateMenuItem.Name = "sentDateMenuItem";
            this.dictationSourceMenuItem.Name = "dictationSourceMenuItem";
            this.documentMenuItem.Name = "documentMenuItem";
            this.lastModifiedMenuItem.Name = "lastModifiedMenuItem";
            this.filterOnOffMenuItem.Name = "filterOnOffMenuItem";
            this.filterOnOffMenuItem.Click += new System.EventHandler(this.filterOnOffMenuItem_Click);
            this.inlineEditMenuItem.Name = "inlineEditMenuItem";
            this.inlineEditMenuItem.Click += new System.EventHandler(this.inlineEditMenuItem_Click);
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.refreshMenuItem.Name = "refreshMenuItem";
            this.refreshMenuItem.Click += new System.EventHandler(this.refreshMenuItem_Click);
            this.playMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.playStopMenuItem,
            this.StopMenuItem,
            this.fastForwardMenuItem,
            this.rewindMenuItem,
            this.JumpToTopMenuItem,
            this.JumpToEndMenuItem,
            this.nextIndexMarkMenuItem,
            this.previousIndexMarkMenuItem,
            this.toolStripSeparator15,
            this.volumeMenuItem,
            this.speedMenuItem,
            this.toneMenuItem,
            this.noiseCancellationMenuItem,
            this.NoiseCancellationLevelMenuItem,
            this.channelMenuItem,
            this.toolStripSeparator16,
            this.insertIndexMarkMenuItem,
            this.deleteIndexMarkMenuItem,
            this.viewAllIndexMarkMenuItem,
            this.toolStripSeparator17,
            this.nextVerbalCommentMenuItem,
            this.previousVerbalCommentMenuItem,
            this.dictationInstructionCommentModeMenuItem,
            this.toolStripSeparator18,
            this.introScanMenuItem});
            this.playMenuItem.Name = "playMenuItem";
            this.playMenuItem.DropDownOpened += new System.EventHandler(this.playMenuitem_DropDown);
            this.playMenuItem.DropDownClosed += new System.EventHandler(this.MenuItem_DropDownClosed);
            this.playStopMenuItem.Name = "playStopMenuItem";
            this.playStopMenuItem.Click += new System.EventHandler(this.playStopMenuItem_Click);
            this.StopMenuItem.Name = "StopMenuItem";
            this.StopMenuItem.Visible = false;
            this.StopMenuItem.Click += new System.EventHandler(this.Stop_Click);
            this.fastForwardMenuItem.Name = "fastForwardMenuItem";
            this.fastForwardMenuItem.Click += new System.EventHandler(this.fastForwardMenuItem_Click);
            this.rewindMenuItem.Name = "rewindMenuItem";
            this.rewindMenuItem.Click += new System.EventHandler(this.rewindMenuItem_Click);
            this.JumpToTopMenuItem.Name = "JumpToTopMenuItem";
            this.JumpToTopMenuItem.Visible = false;
            this.JumpToTopMenuItem.Click += new System.EventHandler(this.JumpToTop_Click);
            this.JumpToEndMenuItem.Name = "JumpToEndMenuItem";
            this.JumpToEndMenuItem.Visible = false;
            this.JumpToEndMenuItem.Click += new System.EventHandler(this.JumpToEnd_Click);
            this.nextIndexMarkMenuItem.Name = "nextIndexMarkMenuItem";
            this.nextIndexMarkMenuItem.Click += new System.EventHandler(this.nextIndexMarkMenuItem_Click);
            this.previousIndexMarkMenuItem.Name = "previousIndexMarkMenuItem";
            this.previousIndexMarkMenuItem.Click += new System.EventHandler(this.previousIndexMarkMenuItem_Click);
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.volumeMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.volumeupMenuItem,
            this.volumedownMenuItem});
            this.volumeMenuItem.Name = "volumeMenuItem";
            this.volumeupMenuItem.Name = "volumeupMenuItem";
            this.volumeupMenuItem.Click += new System.EventHandler(this.VolumeupToolStripMenuItem_Click);
            this.volumedownMenuItem.Name = "volumedownMenuItem";
            this.volumedownMenuItem.Click += new System.EventHandler(this.volumedownMenuItem_Click);
            this.speedMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.speedupMenuItem,
            this.speeddownMenuItem});
            this.speedMenuItem.Name = "speedMenuItem";
            this.speedupMenuItem.Name = "speedupMenuItem";
            this.speedupMenuItem.Click += new System.EventHandler(this.speedupMenuItem_Click);
            this.speeddownMenuItem.Name = "speeddownMenuItem";
            this.speeddownMenuItem.Click += new System.EventHandler(this.speeddownMenuItem_Click);
            this.toneMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toneupMenuItem,
            this.tonedownMenuItem});
            this.toneMenuItem.Name = "toneMenuItem";
            this.toneupMenuItem.Name = "toneupMenuItem";
            this.toneupMenuItem.Click += new System.EventHandler(this.toneupMenuItem_Click);
            this.tonedownMenuItem.Name = "tonedownMenuItem";
            this.tonedownMenuItem.Click += new System.EventHandler(this.tonedownMenuItem_Click);
            this.noiseCancellationMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noiseOffMenuItem,
            this.noiseOneMenuItem,
            this.noiseTwoMenuItem,
            this.noiseThreeMenuItem});
            this.noiseCancellationMenuItem.Name = "noiseCancellationMenuItem";
            this.noiseOffMenuItem.Name = "noiseOffMenuItem";
            this.noiseOffMenuItem.Click += new System.EventHandler(this.noiseMenuItem_Click);
            this.noiseOneMenuItem.Name = "noiseOneMenuItem";
            this.noiseOneMenuItem.Click += new System.EventHandler(this.noiseMenuItem_Click);
            this.noiseTwoMenuItem.Name = "noiseTwoMenuItem";
            this.noiseTwoMenuItem.Click += new System.EventHandler(this.noiseMenuItem_Click);
            this.noiseThreeMenuItem.Name = "noiseThreeMenuItem";
            this.noiseThreeMenuItem.Click += new System.EventHandler(this.noiseMenuItem_Click);
            this.NoiseCancellationLevelMenuItem.Name = "NoiseCancellationLevelMenuItem";
            this.NoiseCancellationLevelMenuItem.Visible = false;
            this.NoiseCancellationLevelMenuItem.Click += new System.EventHandler(this.NoiseCancellationLevel_Click);
            this.channelMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stereoMenuItem,
            this.monoralMenuItem,
            this.leftMenuItem,
            this.rightMenuItem});
            this.channelMenuItem.Name = "channelMenuItem";
            this.stereoMenuItem.Name = "stereoMenuItem";
            this.stereoMenuItem.Click += new System.EventHandler(this.channelMenuItem_Click);
            this.monoralMenuItem.Name = "monoralMenuItem";
            this.monoralMenuItem.Click += new System.EventHandler(this.channelMenuItem_Click);
            this.leftMenuItem.Name = "leftMenuItem";
            this.leftMenuItem.Visible = false;
            this.leftMenuItem.Click += new System.EventHandler(this.channelMenuItem_Click);
            this.rightMenuItem.Name = "rightMenuItem";
            this.rightMenuItem.Visible = false;
            this.rightMenuItem.Click += new System.EventHandler(this.channelMenuItem_Click);
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.insertIndexMarkMenuItem.Name = "insertIndexMarkMenuItem";
            this.insertIndexMarkMenuItem.Click += new System.EventHandler(this.insertIndexMarkMenuItem_Click);
            this.deleteIndexMarkMenuItem.Name = "deleteIndexMarkMenuItem";
            this.deleteIndexMarkMenuItem.Click += new System.EventHandler(this.deleteIndexMarkMenuItem_Click);
            this.viewAllIndexMarkMenuItem.Name = "viewAllIndexMarkMenuItem";
            this.viewAllIndexMarkMenuItem.Click += new System.EventHandler(this.viewAllIndexMarkMenuItem_Click);
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.nextVerbalCommentMenuItem.Name = "nextVerbalCommentMenuItem";
            this.nextVerbalCommentMenuItem.Click += new System.EventHandler(this.nextVerbalCommentMenuItem_Click);
            this.previousVerbalCommentMenuItem.Name = "previousVerbalCommentMenuItem";
            this.previousVerbalCommentMenuItem.Click += new System.EventHandler(this.previousVerbalCommentMenuItem_Click);
            this.dictationInstructionCommentModeMenuItem.Name = "dictationInstructionCommentModeMenuItem";
            this.dictationInstructionCommentModeMenuItem.Click += new System.EventHandler(this.dictationInstructionCommentModeMenuItem_Click);
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            this.introScanMenuItem.Name = "introScanMenuItem";
            this.introScanMenuItem.Click += new System.EventHandler(this.introScanMenuItem_Click);
            this.toolsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectSpeakerMenuItem,
            this.toolStripSeparator19,
            this.submitForEmailMenuItem,
            this.submitForFTPMenuItem,
            this.sendAndReceiveMenuItem,
            this.toolStripSeparator20,
            this.hotkeyOnOffMenuItem,
            this.keyboardSettingMenuItem,
            this.toolStripSeparator21,
            this.oleSettingsMenuItem,
            this.toolStripSeparator22,
            this.optionsMenuItem});
            this.toolsMenuItem.Name = "toolsMenuItem";
            this.toolsMenuItem.DropDownOpened += new System.EventHandler(this.toolsMenuItem_DropDownOpened);
            this.toolsMenuItem.DropDownClosed += new System.EventHandler(this.MenuItem_DropDownClosed);
            this.selectSpeakerMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pCSpeakerMenuItem,
            this.minozaDeviceSpeakerMenuItem});
            this.selectSpeakerMenuItem.Name = "selectSpeakerMenuItem";
            this.pCSpeakerMenuItem.Name = "pCSpeakerMenuItem";
            this.pCSpeakerMenuItem.Click += new System.EventHandler(this.selectSpeakerMenuItem_Click);
            this.minozaDeviceSpeakerMenuItem.Name = "minozaDeviceSpeakerMenuItem";
            this.minozaDeviceSpeakerMenuItem.Click += new System.EventHandler(this.selectSpeakerMenuItem_Click);
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            this.submitForEmailMenuItem.Name = "submitForEmailMenuItem";
            this.submitForEmailMenuItem.DropDownOpened += new System.EventHandler(this.submitForEmailMenuItem_DropDownOpened);
            this.submitForFTPMenuItem.Name = "submitForFTPMenuItem";
            this.submitForFTPMenuItem.Click += new System.EventHandler(this.submitForFTPMenuItem_Click);
            this.sendAndReceiveMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dropDownsendAndReceiveMenuItem,
            this.sendMenuItem,
            this.receiveStripMenuItem});
            this.sendAndReceiveMenuItem.Name = "sendAndReceiveMenuItem";
            this.dropDownsendAndReceiveMenuItem.Name = "dropDownsendAndReceiveMenuItem";
            this.dropDownsendAndReceiveMenuItem.Click += new System.EventHandler(this.sendAndReceiveCheck_Click);
            this.sendMenuItem.Name = "sendMenuItem";
            this.sendMenuItem.Click += new System.EventHandler(this.sendAndReceiveCheck_Click);
            this.receiveStripMenuItem.Name = "receiveStripMenuItem";
            this.receiveStripMenuItem.Click += new System.EventHandler(this.sendAndReceiveCheck_Click);
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            this.hotkeyOnOffMenuItem.Name = "hotkeyOnOffMenuItem";
            this.hotkeyOnOffMenuItem.Click += new System.EventHandler(this.hotkeyOnOffMenuItem_Click);
            this.keyboardSettingMenuItem.Name = "keyboardSettingMenuItem";
            this.keyboardSettingMenuItem.Click += new System.EventHandler(this.keyboardSettingMenuItem_Click);
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            this.oleSettingsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.linkedMenuItem,
            this.embeddedMenuItem});
            this.oleSettingsMenuItem.Name = "oleSettingsMenuItem";
            this.linkedMenuItem.Name = "linkedMenuItem";
            this.linkedMenuItem.Click += new System.EventHandler(this.oleSettings_Click);
            this.embeddedMenuItem.Name = "embeddedMenuItem";
            this.embeddedMenuItem.Click += new System.EventHandler(this.oleSettings_Click);
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            this.optionsMenuItem.Name = "optionsMenuItem";
            this.optionsMenuItem.Click += new System.EventHandler(this.optionsMenuItem_Click);
            this.deviceMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.downloadFolderAMenuItem,
            this.downloadFolderBMenuItem,
            this.downloadFolderCMenuItem,
            this.downloadFolderDMenuItem,
            this.downloadFolderEMenuItem,
            this.downloadFolderFMenuItem,
            this.downloadFolderGMenuItem,
            this.downloadSelectedFilesMenuItem,
            this.downloadAllMenuItem,
            this.toolStripSeparator23,
            this.uploadSelectedFilesMenuItem,
            this.toolStripSeparator33,
            this.changeStorageMenuItem,
            this.syncronizeDateTimeMenuItem,
            this.footSwitchMenuItem});
            this.deviceMenuItem.Name = "deviceMenuItem";
            this.deviceMenuItem.DropDownClosed += new System.EventHandler(this.MenuItem_DropDownClosed);
            this.downloadFolderAMenuItem.Name = "downloadFolderAMenuItem";
            this.downloadFolderAMenuItem.Click += new System.EventHandler(this.downloadFolderAMenuItem_Click);
            this.downloadFolderBMenuItem.Name = "downloadFolderBMenuItem";
            this.downloadFolderBMenuItem.Click += new System.EventHandler(this.downloadFolderBMenuItem_Click);
            this.downloadFolderCMenuItem.Name = "downloadFolderCMenuItem";
            this.downloadFolderCMenuItem.Click += new System.EventHandler(this.downloadFolderCMenuItem_Click);
            this.downloadFolderDMenuItem.Name = "downloadFolderDMenuItem";
            this.downloadFolderDMenuItem.Click += new System.EventHandler(this.downloadFolderDMenuItem_Click);
            this.downloadFolderEMenuItem.Name = "downloadFolderEMenuItem";
            this.downloadFolderEMenuItem.Click += new System.EventHandler(this.downloadFolderEMenuItem_Click);
            this.downloadFolderFMenuItem.Name = "downloadFolderFMenuItem";
            this.downloadFolderFMenuItem.Click += new System.EventHandler(this.downloadFolderFMenuItem_Click);
            this.downloadFolderGMenuItem.Name = "downloadFolderGMenuItem";
            this.downloadFolderGMenuItem.Click += new System.EventHandler(this.downloadFolderGMenuItem_Click);
            this.downloadSelectedFilesMenuItem.Name = "downloadSelectedFilesMenuItem";
            this.downloadSelectedFilesMenuItem.Click += new System.EventHandler(this.downloadSelectedFilesMenuItem_Click);
            this.downloadAllMenuItem.Name = "downloadAllMenuItem";
            this.downloadAllMenuItem.Click += new System.EventHandler(this.downloadAllMenuItem_Click);
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            this.uploadSelectedFilesMenuItem.Name = "uploadSelectedFilesMenuItem";
            this.uploadSelectedFilesMenuItem.Click += new System.EventHandler(this.uploadSelectedFilesMenuItem_Click);
            this.toolStripSeparator33.Name = "toolStripSeparator33";
            this.changeStorageMenuItem.Name = "changeStorageMenuItem";
            this.changeStorageMenuItem.Click += new System.EventHandler(this.changeStorageMediaMenuItem_Click);
            this.syncronizeDateTimeMenuItem.Name = "syncronizeDateTimeMenuItem";
            this.syncronizeDateTimeMenuItem.Click += new System.EventHandler(this.syncronizeDateTimeMenuItem_Click);
            this.footSwitchMenuItem.Name = "footSwitchMenuItem";
            this.footSwitchMenuItem.Click += new System.EventHandler(this.footSwitchMenuItem_Click);
            this.workgroupMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.changeRepositoryMenuItem,
            this.toolStripSeparator35,
            this.changeLicenseServerMenuItem});
            this.workgroupMenuItem.Name = "workgroupMenuItem";
            this.workgroupMenuItem.DropDownOpened += new System.EventHandler(this.workgroupMenuItem_DropDownOpened);
            this.workgroupMenuItem.DropDownClosed += new System.EventHandler(this.MenuItem_DropDownClosed);
            this.changeRepositoryMenuItem.Name = "changeRepositoryMenuItem";
            this.changeRepositoryMenuItem.Click += new System.EventHandler(this.changeRepositoryMenuItem_Click);
            this.toolStripSeparator35.Name = "toolStripSeparator35";
            this.changeLicenseServerMenuItem.Name = "changeLicenseServerMenuItem";
            this.changeLicenseServerMenuItem.Click += new System.EventHandler(this.changeLicenseServerMenuItem_Click);
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsMenuItem,
            this.toolStripSeparator31,
            this.helpCheckUpdate,
            this.legalNoticeMenuItem,
            this.toolStripSeparator34,
            this.aboutTranscriptionModuleMenuItem});
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.DropDownOpened += new System.EventHandler(this.helpMenuItem_DropDownOpened);
            this.helpMenuItem.DropDownClosed += new System.EventHandler(this.MenuItem_DropDownClosed);
            this.contentsMenuItem.Name = "contentsMenuItem";
            this.contentsMenuItem.Click += new System.EventHandler(this.contentsMenuItem_Click);
            this.toolStripSeparator31.Name = "toolStripSeparator31";
            this.helpCheckUpdate.Name = "helpCheckUpdate";
            this.helpCheckUpdate.Click += new System.EventHandler(this.helpCheckUpdate_Click);
            this.legalNoticeMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.trademarksMenuItem,
            this.thirdPartySoftwareMenuItem});
            this.legalNoticeMenuItem.Name = "legalNoticeMenuItem";
            this.trademarksMenuItem.Name = "trademarksMenuItem";
            this.trademarksMenuItem.Click += new System.EventHandler(this.trademarksMenuItem_Click);
            this.thirdPartySoftwareMenuItem.Name = "thirdPartySoftwareMenuItem";
            this.thirdPartySoftwareMenuItem.Click += new System.EventHandler(this.thirdPartySoftwareMenuItem_Click);
            this.toolStripSeparator34.Name = "toolStripSeparator34";
            this.aboutTranscriptionModuleMenuItem.Name = "aboutTranscriptionModuleMenuItem";
            this.aboutTranscriptionModuleMenuItem.Click += new System.EventHandler(this.aboutTranscriptionModuleMenuItem_Click);
            this.StandardToolbar.ContextMenuStrip = this.standardContextMenuStrip;
            this.StandardToolbar.Dock = System.Windows.Forms.DockStyle.None;
            this.StandardToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StartTranscriptionButton,
            this.startAudioCaptureButton,
            this.ConvertDictationButton,
            this.StartVoiceRecognitionButton,
            this.toolStripSeparator24,
            this.ImportDictationButton,
            this.ExportDictationButton,
            this.toolStripSeparator25,
            this.SpritButton,
            this.JoinButton,
            this.toolStripSeparator26,
            this.DecryptButton,
            this.toolStripSeparator27,
            this.OpenDocumentButton,
            this.associateDocumentButton,
            this.removeAssociateDocumentButton,
            this.toolStripSeparator32,
            this.insertIndexMarkButton,
            this.deleteIndexMarkButon,
            this.viewAllIndexMarkButton,
            this.introScanButton,
            this.toolStripSeparator28,
            this.editJobDataButton,
            this.ChangeStatusButton,
            this.toolStripSeparator29,
            this.RefreshButton,
            this.switchToPlaybackControlWindowButton,
            this.HotKeyButton,
            this.SelectSperkerButton,
            this.FootSettingsButton});
            this.StandardToolbar.Name = "StandardToolbar";
            this.StandardToolbar.Size = new System.Drawing.Size(5, 25);
            this.StartTranscriptionButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.StartTranscriptionButton.Name = "StartTranscriptionButton";
            this.StartTranscriptionButton.Click += new System.EventHandler(this.startTranscriptionMenuItem_Click);
            this.startAudioCaptureButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.startAudioCaptureButton.Name = "startAudioCaptureButton";
            this.startAudioCaptureButton.Click += new System.EventHandler(this.startAudioCapture_Click);
            this.ConvertDictationButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ConvertDictationButton.Name = "ConvertDictationButton";
            this.ConvertDictationButton.Click += new System.EventHandler(this.ConvertDictationMenuItem_Click);
            this.StartVoiceRecognitionButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.StartVoiceRecognitionButton.Name = "StartVoiceRecognitionButton";
            this.StartVoiceRecognitionButton.Click += new System.EventHandler(this.StartVoiceRecognitionMenuItem_Click);
            this.toolStripSeparator24.Name = "toolStripSeparator24";
            this.ImportDictationButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ImportDictationButton.Name = "ImportDictationButton";
            this.ImportDictationButton.Click += new System.EventHandler(this.importDictationMenuItem_Click);
            this.ExportDictationButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExportDictationButton.Name = "ExportDictationButton";
            this.ExportDictationButton.Click += new System.EventHandler(this.exportDictationMenuItem_Click);
            this.toolStripSeparator25.Name = "toolStripSeparator25";
            this.SpritButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SpritButton.Name = "SpritButton";
            this.SpritButton.Click += new System.EventHandler(this.splitMenuItem_Click);
            this.JoinButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.JoinButton.Name = "JoinButton";
            this.JoinButton.Click += new System.EventHandler(this.joinMenuItem_Click);
            this.toolStripSeparator26.Name = "toolStripSeparator26";
            this.DecryptButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DecryptButton.Name = "DecryptButton";
            this.DecryptButton.Click += new System.EventHandler(this.decryptMenuItem_Click);
            this.toolStripSeparator27.Name = "toolStripSeparator27";
            this.OpenDocumentButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.OpenDocumentButton.Name = "OpenDocumentButton";
            this.OpenDocumentButton.Click += new System.EventHandler(this.openDocumentMenuItem_Click);
            this.associateDocumentButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.associateDocumentButton.Name = "associateDocumentButton";
            this.associateDocumentButton.Click += new System.EventHandler(this.associateWithDocumentMenuItem_Click);
            this.removeAssociateDocumentButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.removeAssociateDocumentButton.Name = "removeAssociateDocumentButton";
            this.removeAssociateDocumentButton.Click += new System.EventHandler(this.removeAssociationWithDocumentMenuItem_Click);
            this.toolStripSeparator32.Name = "toolStripSeparator32";
            this.insertIndexMarkButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.insertIndexMarkButton.Name = "insertIndexMarkButton";
            this.insertIndexMarkButton.Click += new System.EventHandler(this.insertIndexMarkMenuItem_Click);
            this.deleteIndexMarkButon.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteIndexMarkButon.Name = "deleteIndexMarkButon";
            this.deleteIndexMarkButon.Click += new System.EventHandler(this.deleteIndexMarkMenuItem_Click);
            this.viewAllIndexMarkButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.viewAllIndexMarkButton.Name = "viewAllIndexMarkButton";
            this.viewAllIndexMarkButton.Click += new System.EventHandler(this.viewAllIndexMarkMenuItem_Click);
            this.introScanButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.introScanButton.Name = "introScanButton";
            this.introScanButton.Click += new System.EventHandler(this.introScanMenuItem_Click);
            this.toolStripSeparator28.Name = "toolStripSeparator28";
            this.editJobDataButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.editJobDataButton.Name = "editJobDataButton";
            this.editJobDataButton.Click += new System.EventHandler(this.editJobData_Click);
            this.ChangeStatusButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ChangeStatusButton.Name = "ChangeStatusButton";
            this.ChangeStatusButton.Click += new System.EventHandler(this.changeStatusMenuItem_Click);
            this.toolStripSeparator29.Name = "toolStripSeparator29";
            this.RefreshButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.Click += new System.EventHandler(this.refreshMenuItem_Click);
            this.switchToPlaybackControlWindowButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.switchToPlaybackControlWindowButton.Name = "switchToPlaybackControlWindowButton";
            this.switchToPlaybackControlWindowButton.Click += new System.EventHandler(this.switchToPlaybackControlWindowMenuItem_Click);
            this.HotKeyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.HotKeyButton.Name = "HotKeyButton";
            this.HotKeyButton.Click += new System.EventHandler(this.hotkeyOnOffMenuItem_Click);
            this.SelectSperkerButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SelectSperkerButton.Name = "SelectSperkerButton";
            this.SelectSperkerButton.Click += new System.EventHandler(this.SelectSpeakerButton_Click);
            this.FootSettingsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.FootSettingsButton.Name = "FootSettingsButton";
            this.FootSettingsButton.Click += new System.EventHandler(this.footSwitchMenuItem_Click);
            this.editToolbar.ContextMenuStrip = this.editContextMenuStrip;
            this.editToolbar.Dock = System.Windows.Forms.DockStyle.None;
            this.editToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CutButton,
            this.CopyButton,
            this.PasteButton,
            this.DeleteButton,
            this.toolStripSeparator30,
            this.CopyToFolderButton,
            this.MoveToFolderButton});
            this.editToolbar.Name = "editToolbar";
            this.editToolbar.Size = new System.Drawing.Size(5, 25);
            this.CutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CutButton.Name = "CutButton";
            this.CutButton.Click += new System.EventHandler(this.cutMenuItem_Click);
            this.CopyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CopyButton.Name = "CopyButton";
            this.CopyButton.Click += new System.EventHandler(this.copyMenuItem_Click);
            this.PasteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PasteButton.Name = "PasteButton";
            this.PasteButton.Click += new System.EventHandler(this.pasteMenuItem_Click);
            this.DeleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Click += new System.EventHandler(this.deleteMenuItem_Click);
            this.toolStripSeparator30.Name = "toolStripSeparator30";
            this.CopyToFolderButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CopyToFolderButton.Name = "CopyToFolderButton";
            this.CopyToFolderButton.Click += new System.EventHandler(this.copyToFolderMenuItem_Click);
            this.MoveToFolderButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.MoveToFolderButton.Name = "MoveToFolderButton";
            this.MoveToFolderButton.Click += new System.EventHandler(this.moveToFolderMenuItem_Click);
            this.switchRemainLength.Name = "switchRemainLength";
            this.backToMain.Name = "backToMain";
            // 
            // toolbar context menus
            // 
            this.standardContextMenuStrip.Name = "standardContextMenuStrip";
            this.standardContextMenuStrip.ShowCheckMargin = true;
            this.editContextMenuStrip.Name = "editContextMenuStrip";
            this.editContextMenuStrip.ShowCheckMargin = true;
            this.emailFtpContextMenuStrip.Name = "emailFtpContextMenuStrip";
            this.emailFtpContextMenuStrip.ShowCheckMargin = true;
            // 
            // MailToolbar
            // 
            this.MailToolbar.ContextMenuStrip = this.emailFtpContextMenuStrip;
            this.MailToolbar.Dock = System.Windows.Forms.DockStyle.None;
            this.MailToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SubmitEMailSplitButton,
            this.SubmitFTPButton,
            this.SendRecerveSplitButton});
            this.MailToolbar.Name = "MailToolbar";
            this.MailToolbar.Size = new System.Drawing.Size(5, 25);
            this.SubmitEMailSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SubmitEMailSplitButton.Name = "SubmitEMailSplitButton";
            this.SubmitEMailSplitButton.ButtonClick += new System.EventHandler(this.SubmitEMailSplitButton_ButtonClick);
            this.SubmitFTPButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SubmitFTPButton.Name = "SubmitFTPButton";
            this.SubmitFTPButton.Click += new System.EventHandler(this.submitForFTPMenuItem_Click);
            this.SendRecerveSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SendRecerveSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSendAndReceiveToolStripMenuItem,
            this.tsbSendToolStripMenuItem,
            this.tsbReceiveToolStripMenuItem});
            this.SendRecerveSplitButton.Name = "SendRecerveSplitButton";
            this.SendRecerveSplitButton.ButtonClick += new System.EventHandler(this.SendRecerveSplitButton_Click);
            this.tsbSendAndReceiveToolStripMenuItem.Name = "tsbSendAndReceiveToolStripMenuItem";
            this.tsbSendAndReceiveToolStripMenuItem.Click += new System.EventHandler(this.sendAndReceiveCheck_Click);
            this.tsbSendToolStripMenuItem.Name = "tsbSendToolStripMenuItem";
            this.tsbSendToolStripMenuItem.Click += new System.EventHandler(this.sendAndReceiveCheck_Click);
            this.tsbReceiveToolStripMenuItem.Name = "tsbReceiveToolStripMenuItem";
            this.tsbReceiveToolStripMenuItem.Click += new System.EventHandler(this.sendAndReceiveCheck_Click);
            // 
            // playbackControlPanel
            // 
            this._tspiControlPanel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tspiControlPanel.Name = "_tspiControlPanel";
            this._tspiControlPanel.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this._tspiControlPanel.Size = new System.Drawing.Size(560, 30);
            this.playbackControlPanel.CanOverflow = false;
            this.playbackControlPanel.Dock = System.Windows.Forms.DockStyle.None;
            this.playbackControlPanel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tspiControlPanel});
            this.playbackControlPanel.Location = new System.Drawing.Point(3, 29);
            this.playbackControlPanel.Name = "playbackControlPanel";
            this.playbackControlPanel.Padding = new System.Windows.Forms.Padding(0, 3, 1, 0);
            this.playbackControlPanel.Size = new System.Drawing.Size(572, 36);
            // 
            // toolStripPanel1 (the toolbars and the playback bar)
            // 
            this.toolStripPanel1.Controls.Add(this.StandardToolbar);
            this.toolStripPanel1.Controls.Add(this.editToolbar);
            this.toolStripPanel1.Controls.Add(this.MailToolbar);
            this.toolStripPanel1.Controls.Add(this.playbackControlPanel);
            this.toolStripPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolStripPanel1.Name = "toolStripPanel1";
            this.toolStripPanel1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.toolStripPanel1.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // edge panels a toolbar can be dragged to
            // 
            this.TopToolStripPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopToolStripPanel.Name = "TopToolStripPanel";
            this.BottomToolStripPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomToolStripPanel.Name = "BottomToolStripPanel";
            this.LeftToolStripPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftToolStripPanel.Name = "LeftToolStripPanel";
            this.RightToolStripPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.RightToolStripPanel.Name = "RightToolStripPanel";
            // 
            // ContentPanel (work area and status bar)
            // 
            this.ContentPanel.Controls.Add(this.wkaDataField);
            this.ContentPanel.Controls.Add(this.tmStatusbar);
            this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentPanel.Name = "ContentPanel";
            this.wkaDataField.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wkaDataField.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wkaDataField.Name = "wkaDataField";
            this.wkaDataField.TabIndex = 6;
            this.tmStatusbar.Name = "tmStatusbar";
            this.tmStatusbar.ShowItemToolTips = true;
            this.tmStatusbar.TabIndex = 7;
            // 
            // ofdAddFoler
            // 
            this.ofdAddFoler.FileName = "ofdAddFoler";
            // 
            // MainWindow
            // 
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.Shown += new System.EventHandler(this.MainWindow_Shown);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Controls.Add(this.ContentPanel);
            this.Controls.Add(this.LeftToolStripPanel);
            this.Controls.Add(this.RightToolStripPanel);
            this.Controls.Add(this.BottomToolStripPanel);
            this.Controls.Add(this.toolStripPanel1);
            this.Controls.Add(this.TopToolStripPanel);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(800, 599);
            this.Name = "MainWindow";
            this.ContentsHelp.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.StandardToolbar.ResumeLayout(false);
            this.StandardToolbar.PerformLayout();
            this.editToolbar.ResumeLayout(false);
            this.editToolbar.PerformLayout();
            this.MailToolbar.ResumeLayout(false);
            this.MailToolbar.PerformLayout();
            this.playbackControlPanel.ResumeLayout(false);
            this.playbackControlPanel.PerformLayout();
            this.toolStripPanel1.ResumeLayout(false);
            this.toolStripPanel1.PerformLayout();
            this.ContentPanel.ResumeLayout(false);
            this.ContentPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
