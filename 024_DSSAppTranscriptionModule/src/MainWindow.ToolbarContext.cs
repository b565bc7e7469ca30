/*
 * Keeps the standard, edit and mail/FTP toolbars in step with the toolbar settings held in
 * optionMainData.clsTbStandard, clsTbEdit and clsTbEmailFtp. Each entry of a toolbar's context
 * menu is tied by its position in that menu to a pair of settings fields: a shown flag (1 shown, 0
 * not) and an order. The edit and mail click handlers turn the clicked menu entry into its
 * position by matching text and pass it to a MuchTB method; MuchTBStandard works the same way for
 * the standard toolbar. A MuchTB method either removes the matching toolbar item and rebuilds the
 * settings from the toolbar, or marks the entry shown at the end, and then calls RestoreToolBar.
 * The Reset handlers write a default layout, call RestoreToolBar, and then rebuild the settings
 * from the resulting toolbar with the Read methods.
 */
namespace DSS.App.TranscriptionModule
{
	using System;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;


	using DSS;

	using DSS.GUIControlLib;

	using UsrWindowClass = OptionManagement.UsrWcMainWindow;

	public partial class MainWindow : System.Windows.Forms.Form
	{
        /// <summary>
        /// Adds or removes one standard-toolbar entry, chosen by its position in
        /// standardContextMenuStrip. With check true it removes the matching button from the
        /// toolbar and rebuilds the settings from what is left. With check false it only edits the
        /// settings and leaves the toolbar itself to RestoreToolBar.
        /// </summary>
        private void MuchTBStandard(int index, bool check)
        {
            //最後に付ける番号
            uint count = (uint)StandardToolbar.Items.Count;
            // Written into the shown flag of the chosen entry; it is set to 1 only on the add path
            // below.
            uint visit = 0u;
            // A true check removes the entry. The add path below is reached only when check is
            // false.
            if (check)
            {
                int i, length;
                // Here i holds the item count and length is the running index. Only
                // ToolStripButton items are compared, and the loop stops at the first button whose
                // text equals the menu entry's text, so a second button with the same text stays.
                for (i = StandardToolbar.Items.Count, length = 0; length < i; length++)
                {
                    ToolStripButton item = StandardToolbar.Items[length] as ToolStripButton;
                    if (item != null && standardContextMenuStrip.Items[index].Text == item.Text)
                    {
                        // If no button matches, nothing is removed, but the settings are still
                        // rebuilt and the toolbar restored below.
                        this.StandardToolbar.Items.Remove(item);
                        break;
                    }
                }
                // The settings are rebuilt from the toolbar as it now stands before RestoreToolBar
                // runs, so the removed button no longer counts as shown and every other order
                // becomes its current index.
                this.ReadStandardToolbarInfo();
                this.RestoreToolBar();
                return;
            }
            // Add path: mark the entry shown and give it the order just past the current last
            // item.
            visit = 1u;
            // Case k stands for the k-th entry of standardContextMenuStrip, so the menu's entry
            // order must match these cases. An index outside 0 to 22 matches no case, leaves the
            // settings unchanged, and only RestoreToolBar runs.
            switch (index)
            {
                case 0:
                    {
                        optionMainData.clsTbStandard.uiStartTranscription = visit;
                        // Example: with 11 items on the toolbar, separators included, count is 11,
                        // so the new entry gets order 11, one past the last index, 10.
                        optionMainData.clsTbStandard.uiStartTranscriptionOrder = count;
                        break;
                    }
                case 1:
                    {
                        optionMainData.clsTbStandard.uiStartAudioCapture = visit;
                        optionMainData.clsTbStandard.uiStartAudioCaptureOrder = count;
                        break;
                    }
                case 2:
                    {
                        optionMainData.clsTbStandard.uiConvertDictasion = visit;
                        optionMainData.clsTbStandard.uiConvertDictasionOrder = count;
                        break;
                    }
                case 3:
                    {
                        optionMainData.clsTbStandard.uiStartVoiceRecognition = visit;
                        optionMainData.clsTbStandard.uiStartVoiceRecognitionOrder = count;
                        break;
                    }
                case 4:
                    {
                        optionMainData.clsTbStandard.uiImportDictasion = visit;
                        optionMainData.clsTbStandard.uiImportDictasionOrder = count;
                        break;
                    }
                case 5:
                    {
                        optionMainData.clsTbStandard.uiExportDictasion = visit;
                        optionMainData.clsTbStandard.uiExportDictasionOrder = count;
                        break;
                    }
                case 6:
                    {
                        optionMainData.clsTbStandard.uiSplit = visit;
                        optionMainData.clsTbStandard.uiSplitOrder = count;
                        break;
                    }
                case 7:
                    {
                        optionMainData.clsTbStandard.uiJoin = visit;
                        optionMainData.clsTbStandard.uiJoinOrder = count;
                        break;
                    }
                case 8:
                    {
                        optionMainData.clsTbStandard.uiDecrypt = visit;
                        optionMainData.clsTbStandard.uiDecryptOrder = count;
                        break;
                    }
                case 9:
                    {
                        optionMainData.clsTbStandard.uiOpenDocument = visit;
                        optionMainData.clsTbStandard.uiOpenDocumentOrder = count;
                        break;
                    }
                case 10:
                    {
                        optionMainData.clsTbStandard.uiAssociateWithDocument = visit;
                        optionMainData.clsTbStandard.uiAssociateWithDocumentOrder = count;
                        break;
                    }
                case 11:
                    {
                        optionMainData.clsTbStandard.uiRemoveAssociationWithDocument = visit;
                        optionMainData.clsTbStandard.uiRemoveAssociationWithDocumentOrder = count;
                        break;
                    }
                case 12:
                    {
                        optionMainData.clsTbStandard.uiInsertIndexMark = visit;
                        optionMainData.clsTbStandard.uiInsertIndexMarkOrder = count;
                        break;
                    }
                case 13:
                    {
                        optionMainData.clsTbStandard.uiDeleteIndexMark = visit;
                        optionMainData.clsTbStandard.uiDeleteIndexMarkOrder = count;
                        break;
                    }
                case 14:
                    {
                        optionMainData.clsTbStandard.uiViewAllIndexMark = visit;
                        optionMainData.clsTbStandard.uiViewAllIndexMarkOrder = count;
                        break;
                    }
                case 15:
                    {
                        optionMainData.clsTbStandard.uiIntroScan = visit;
                        optionMainData.clsTbStandard.uiIntroScanOrder = count;
                        break;
                    }
                case 16:
                    {
                        optionMainData.clsTbStandard.uiEditJobData = visit;
                        optionMainData.clsTbStandard.uiEditJobDataOrder = count;
                        break;
                    }
                case 17:
                    {
                        optionMainData.clsTbStandard.uiChangeStatus = visit;
                        optionMainData.clsTbStandard.uiChangeStatusOrder = count;
                        break;
                    }
                case 18:
                    {
                        optionMainData.clsTbStandard.uiRefresh = visit;
                        optionMainData.clsTbStandard.uiRefreshOrder = count;
                        break;
                    }
                case 19:
                    {
                        optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindow = visit;
                        optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindowOrder = count;
                        break;
                    }
                case 20:
                    {
                        optionMainData.clsTbStandard.uiHotKeys = visit;
                        optionMainData.clsTbStandard.uiHotKeysOrder = count;
                        break;
                    }
                case 21:
                    {
                        optionMainData.clsTbStandard.uiSelectSpeaker = visit;
                        optionMainData.clsTbStandard.uiSelectSpeakerOrder = count;
                        break;
                    }
                case 22:
                    {
                        optionMainData.clsTbStandard.uiFootSwitchSettings = visit;
                        optionMainData.clsTbStandard.uiFootSwitchSettingsOrder = count;
                        break;
                    }
            }
            // Nothing is read back here, so the new order stays equal to the old item count until
            // a Read method runs.
            this.RestoreToolBar();
        }

        /// <summary>
        /// Rebuilds the shown flags and orders of the standard toolbar from its current items. Each
        /// order is the item's index in StandardToolbar.Items.
        /// </summary>
        private void ReadStandardToolbarInfo()
        {
            // The value stored as the shown flag of every entry found on the toolbar.
            uint visit = 1u;
            // Only the shown flags are cleared. An entry that is not found keeps its old order
            // value, which matters only together with a flag of 0.
            this.optionMainData.clsTbStandard.uiStartTranscription = 0u;
            this.optionMainData.clsTbStandard.uiStartAudioCapture = 0u;
            this.optionMainData.clsTbStandard.uiConvertDictasion = 0u;
            this.optionMainData.clsTbStandard.uiStartVoiceRecognition = 0u;
            this.optionMainData.clsTbStandard.uiImportDictasion = 0u;
            this.optionMainData.clsTbStandard.uiExportDictasion = 0u;
            this.optionMainData.clsTbStandard.uiSplit = 0u;
            this.optionMainData.clsTbStandard.uiJoin = 0u;
            this.optionMainData.clsTbStandard.uiDecrypt = 0u;
            this.optionMainData.clsTbStandard.uiOpenDocument = 0u;
            this.optionMainData.clsTbStandard.uiAssociateWithDocument = 0u;
            this.optionMainData.clsTbStandard.uiRemoveAssociationWithDocument = 0u;
            this.optionMainData.clsTbStandard.uiInsertIndexMark = 0u;
            this.optionMainData.clsTbStandard.uiDeleteIndexMark = 0u;
            this.optionMainData.clsTbStandard.uiViewAllIndexMark = 0u;
            this.optionMainData.clsTbStandard.uiIntroScan = 0u;
            this.optionMainData.clsTbStandard.uiEditJobData = 0u;
            this.optionMainData.clsTbStandard.uiChangeStatus = 0u;
            this.optionMainData.clsTbStandard.uiRefresh = 0u;
            this.optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindow = 0u;
            this.optionMainData.clsTbStandard.uiHotKeys = 0u;
            this.optionMainData.clsTbStandard.uiSelectSpeaker = 0u;
            this.optionMainData.clsTbStandard.uiFootSwitchSettings = 0u;
            // counter counts every item, including separators and hidden ones, so the stored
            // orders are positions in Items and not among visible buttons. Example: items "A",
            // separator, "B" give B order 2.
            for (uint counter = 0; counter < this.StandardToolbar.Items.Count; ++counter)
            {
                // Items with empty text, such as separators, take part in no match but still take
                // up a position. Buttons that RestoreToolBar hid are read as not shown.
                if (this.StandardToolbar.Items[(int)counter].Text != "" && this.StandardToolbar.Items[(int)counter].Available)
                {
                    // Linear search for the first menu entry with the same text. When nothing
                    // matches, i ends equal to the menu's item count.
                    int i = 0;
                    for (i = 0; i < this.standardContextMenuStrip.Items.Count; i++)
                    {
                        // If two menu entries share a text, the toolbar item is always credited to
                        // the first of them.
                        if (this.standardContextMenuStrip.Items[i].Text == this.StandardToolbar.Items[(int)counter].Text) break;
                    }
                    // The found menu position picks the settings pair. When two toolbar items map
                    // to the same entry, the later one's index overwrites the order.
                    switch (i)
                    {
                        case 0:
                            this.optionMainData.clsTbStandard.uiStartTranscription = visit;
                            // counter is the item's own index, so orders written here can have
                            // gaps where separators or hidden items sit.
                            this.optionMainData.clsTbStandard.uiStartTranscriptionOrder = counter;
                            break;
                        case 1:
                            this.optionMainData.clsTbStandard.uiStartAudioCapture = visit;
                            this.optionMainData.clsTbStandard.uiStartAudioCaptureOrder = counter;
                            break;
                        case 2:
                            this.optionMainData.clsTbStandard.uiConvertDictasion = visit;
                            this.optionMainData.clsTbStandard.uiConvertDictasionOrder = counter;
                            break;
                        case 3:
                            this.optionMainData.clsTbStandard.uiStartVoiceRecognition = visit;
                            this.optionMainData.clsTbStandard.uiStartVoiceRecognitionOrder = counter;
                            break;
                        case 4:
                            this.optionMainData.clsTbStandard.uiImportDictasion = visit;
                            this.optionMainData.clsTbStandard.uiImportDictasionOrder = counter;
                            break;
                        case 5:
                            this.optionMainData.clsTbStandard.uiExportDictasion = visit;
                            this.optionMainData.clsTbStandard.uiExportDictasionOrder = counter;
                            break;
                        case 6:
                            this.optionMainData.clsTbStandard.uiSplit = visit;
                            this.optionMainData.clsTbStandard.uiSplitOrder = counter;
                            break;
                        case 7:
                            this.optionMainData.clsTbStandard.uiJoin = visit;
                            this.optionMainData.clsTbStandard.uiJoinOrder = counter;
                            break;
                        case 8:
                            this.optionMainData.clsTbStandard.uiDecrypt = visit;
                            this.optionMainData.clsTbStandard.uiDecryptOrder = counter;
                            break;
                        case 9:
                            this.optionMainData.clsTbStandard.uiOpenDocument = visit;
                            this.optionMainData.clsTbStandard.uiOpenDocumentOrder = counter;
                            break;
                        case 10:
                            this.optionMainData.clsTbStandard.uiAssociateWithDocument = visit;
                            this.optionMainData.clsTbStandard.uiAssociateWithDocumentOrder = counter;
                            break;
                        case 11:
                            this.optionMainData.clsTbStandard.uiRemoveAssociationWithDocument = visit;
                            this.optionMainData.clsTbStandard.uiRemoveAssociationWithDocumentOrder = counter;
                            break;
                        case 12:
                            this.optionMainData.clsTbStandard.uiInsertIndexMark = visit;
                            this.optionMainData.clsTbStandard.uiInsertIndexMarkOrder = counter;
                            break;
                        case 13:
                            this.optionMainData.clsTbStandard.uiDeleteIndexMark = visit;
                            this.optionMainData.clsTbStandard.uiDeleteIndexMarkOrder = counter;
                            break;
                        case 14:
                            this.optionMainData.clsTbStandard.uiViewAllIndexMark = visit;
                            this.optionMainData.clsTbStandard.uiViewAllIndexMarkOrder = counter;
                            break;
                        case 15:
                            this.optionMainData.clsTbStandard.uiIntroScan = visit;
                            this.optionMainData.clsTbStandard.uiIntroScanOrder = counter;
                            break;
                        case 16:
                            this.optionMainData.clsTbStandard.uiEditJobData = visit;
                            this.optionMainData.clsTbStandard.uiEditJobDataOrder = counter;
                            break;
                        case 17:
                            this.optionMainData.clsTbStandard.uiChangeStatus = visit;
                            this.optionMainData.clsTbStandard.uiChangeStatusOrder = counter;
                            break;
                        case 18:
                            this.optionMainData.clsTbStandard.uiRefresh = visit;
                            this.optionMainData.clsTbStandard.uiRefreshOrder = counter;
                            break;
                        case 19:
                            this.optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindow = visit;
                            this.optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindowOrder = counter;
                            break;
                        case 20:
                            this.optionMainData.clsTbStandard.uiHotKeys = visit;
                            this.optionMainData.clsTbStandard.uiHotKeysOrder = counter;
                            break;
                        case 21:
                            this.optionMainData.clsTbStandard.uiSelectSpeaker = visit;
                            this.optionMainData.clsTbStandard.uiSelectSpeakerOrder = counter;
                            break;
                        case 22:
                            this.optionMainData.clsTbStandard.uiFootSwitchSettings = visit;
                            this.optionMainData.clsTbStandard.uiFootSwitchSettingsOrder = counter;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the six edit-toolbar shown flags and orders from editToolbar. Each order is the
        /// item's index in editToolbar.Items.
        /// </summary>
        private void ReadEditToolbarInfo()
        {
            // The value stored as the shown flag of every entry found.
            uint visit = 1u;

            // Flags are cleared first so that any entry without a matching shown button reads as
            // not shown. The orders are left as they were.
            optionMainData.clsTbEdit.uiCut = 0u;
            optionMainData.clsTbEdit.uiCopy = 0u;
            optionMainData.clsTbEdit.uiPaste = 0u;
            optionMainData.clsTbEdit.uiDelete = 0u;
            optionMainData.clsTbEdit.uiCopyToFolder = 0u;
            optionMainData.clsTbEdit.uiMoveToFolder = 0u;

            for (uint counter = 0; counter < editToolbar.Items.Count; ++counter)
            {
                // Only ToolStripButton items are matched. Any other item type, and a button that
                // RestoreToolBar hid, is ignored here.
                ToolStripButton item = editToolbar.Items[(int)counter] as ToolStripButton;
                if (item == null || !item.Available)
                {
                    continue;
                }
                // Find the first edit-menu entry with the button's text. When nothing matches, i
                // equals the menu's item count.
                int i = 0;
                for (i = 0; i < editContextMenuStrip.Items.Count; i++)
                {
                    if (editContextMenuStrip.Items[i].Text == item.Text)
                    {
                        break;
                    }
                }
                // Cases 0 to 5 follow the entry order of editContextMenuStrip. Any other value
                // changes nothing.
                switch (i)
                {
                    case 0:
                        optionMainData.clsTbEdit.uiCut = visit;
                        optionMainData.clsTbEdit.uiCutOrder = counter;
                        break;
                    case 1:
                        optionMainData.clsTbEdit.uiCopy = visit;
                        optionMainData.clsTbEdit.uiCopyOrder = counter;
                        break;
                    case 2:
                        optionMainData.clsTbEdit.uiPaste = visit;
                        optionMainData.clsTbEdit.uiPasteOrder = counter;
                        break;
                    case 3:
                        optionMainData.clsTbEdit.uiDelete = visit;
                        optionMainData.clsTbEdit.uiDeleteOrder = counter;
                        break;
                    case 4:
                        optionMainData.clsTbEdit.uiCopyToFolder = visit;
                        optionMainData.clsTbEdit.uiCopyToFolderOrder = counter;
                        break;
                    case 5:
                        optionMainData.clsTbEdit.uiMoveToFolder = visit;
                        optionMainData.clsTbEdit.uiMoveToFolderOrder = counter;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Rebuilds the three mail/FTP shown flags and orders from MailToolbar. Each order is the
        /// item's index in MailToolbar.Items.
        /// </summary>
        private void ReadMailToolbarInfo()
        {
            uint visit = 1u;
            // Flags start at 0, so entries with no shown matching item stay hidden in the
            // settings.
            optionMainData.clsTbEmailFtp.uiSubmitForEmail = 0u;
            optionMainData.clsTbEmailFtp.uiSubmitFtp = 0u;
            optionMainData.clsTbEmailFtp.uiSendAndReceive = 0u;
            // Unlike the other readers, this one does not filter items by type or by empty text.
            // Any shown item whose text equals a menu entry's text is counted, and the order is
            // its index in Items.
            for (uint counter = 0; counter < this.MailToolbar.Items.Count; ++counter)
            {
                if (!this.MailToolbar.Items[(int)counter].Available) continue;
                // The first mail menu entry with equal text decides the entry. When nothing
                // matches, i ends at the menu's item count.
                int i = 0;
                for (i = 0; i < this.emailFtpContextMenuStrip.Items.Count; i++)
                {
                    if (this.emailFtpContextMenuStrip.Items[i].Text == this.MailToolbar.Items[(int)counter].Text) break;
                }
                // Cases 0 to 2 follow the entry order of emailFtpContextMenuStrip. Any other
                // position is ignored.
                switch (i)
                {
                    case 0:
                        optionMainData.clsTbEmailFtp.uiSubmitForEmail = visit;
                        optionMainData.clsTbEmailFtp.uiSubmitForEmailOrder = counter;
                        break;
                    case 1:
                        optionMainData.clsTbEmailFtp.uiSubmitFtp = visit;
                        optionMainData.clsTbEmailFtp.uiSubmitFtpOrder = counter;
                        break;
                    case 2:
                        optionMainData.clsTbEmailFtp.uiSendAndReceive = visit;
                        optionMainData.clsTbEmailFtp.uiSendAndReceiveOrder = counter;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Event handler that puts the standard toolbar back to a fixed default layout. Ten entries
        /// are shown, at orders 0 to 3, 5 to 7, 9, 10 and 12. No entry is given order 4, 8 or 11.
        /// </summary>
        private void StandardContextReset(object sender, System.EventArgs e)
        {
            UnitDebug.Write("TMMainWindow", "Standard_ContextIvent", "コールされた", true);
            optionMainData.clsTbStandard.uiStartTranscription = 1u;
            optionMainData.clsTbStandard.uiStartTranscriptionOrder = 0u;
            optionMainData.clsTbStandard.uiStartAudioCapture = 1u;
            optionMainData.clsTbStandard.uiStartAudioCaptureOrder = 1u;
            optionMainData.clsTbStandard.uiConvertDictasion = 1u;
            optionMainData.clsTbStandard.uiConvertDictasionOrder = 2u;
            optionMainData.clsTbStandard.uiStartVoiceRecognition = 1u;
            optionMainData.clsTbStandard.uiStartVoiceRecognitionOrder = 3u;
            // Entries switched off here keep whatever order they had before, since only their flag
            // is written.
            optionMainData.clsTbStandard.uiImportDictasion = 0u;
            optionMainData.clsTbStandard.uiExportDictasion = 0u;
            optionMainData.clsTbStandard.uiSplit = 0u;
            optionMainData.clsTbStandard.uiJoin = 0u;
            optionMainData.clsTbStandard.uiDecrypt = 0u;
            optionMainData.clsTbStandard.uiOpenDocument = 0u;
            optionMainData.clsTbStandard.uiAssociateWithDocument = 0u;
            optionMainData.clsTbStandard.uiRemoveAssociationWithDocument = 0u;
            optionMainData.clsTbStandard.uiInsertIndexMark = 1u;
            optionMainData.clsTbStandard.uiInsertIndexMarkOrder = 5u;
            optionMainData.clsTbStandard.uiDeleteIndexMark = 1u;
            optionMainData.clsTbStandard.uiDeleteIndexMarkOrder = 6u;
            optionMainData.clsTbStandard.uiViewAllIndexMark = 1u;
            optionMainData.clsTbStandard.uiViewAllIndexMarkOrder = 7u;
            optionMainData.clsTbStandard.uiIntroScan = 0u;
            optionMainData.clsTbStandard.uiEditJobData = 0u;
            optionMainData.clsTbStandard.uiChangeStatus = 0u;
            optionMainData.clsTbStandard.uiRefresh = 1u;
            optionMainData.clsTbStandard.uiRefreshOrder = 9u;
            optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindow = 1u;
            optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindowOrder = 10u;
            optionMainData.clsTbStandard.uiHotKeys = 0u;
            optionMainData.clsTbStandard.uiSelectSpeaker = 1u;
            optionMainData.clsTbStandard.uiSelectSpeakerOrder = 12u;
            optionMainData.clsTbStandard.uiFootSwitchSettings = 0u;

            // RestoreToolBar first applies the defaults to the toolbar. ReadStandardToolbarInfo
            // then replaces the written orders with the items' real indexes, so the two calls
            // cannot swap places.
            this.RestoreToolBar();
            this.ReadStandardToolbarInfo();
        }
        /// <summary>
        /// Event handler that resets the edit toolbar: cut, copy, paste and delete are shown at
        /// orders 0 to 3, and the two folder entries are hidden with their orders untouched.
        /// </summary>
        private void EditContextReset(object sender, System.EventArgs e)
        {
            optionMainData.clsTbEdit.uiCut = 1u;
            optionMainData.clsTbEdit.uiCutOrder = 0u;
            optionMainData.clsTbEdit.uiCopy = 1u;
            optionMainData.clsTbEdit.uiCopyOrder = 1u;
            optionMainData.clsTbEdit.uiPaste = 1u;
            optionMainData.clsTbEdit.uiPasteOrder = 2u;
            optionMainData.clsTbEdit.uiDelete = 1u;
            optionMainData.clsTbEdit.uiDeleteOrder = 3u;
            optionMainData.clsTbEdit.uiCopyToFolder = 0u;
            optionMainData.clsTbEdit.uiMoveToFolder = 0u;

            // The toolbar is rebuilt from the defaults first, then the settings are re-read from
            // it, so the stored orders match real item positions.
            this.RestoreToolBar();
            this.ReadEditToolbarInfo();
        }
        /// <summary>
        /// Event handler that resets the mail/FTP toolbar so that all three entries are shown, at
        /// orders 0, 1 and 2.
        /// </summary>
        private void MailContextReset(object sender, System.EventArgs e)
        {
            optionMainData.clsTbEmailFtp.uiSubmitForEmail = 1u;
            optionMainData.clsTbEmailFtp.uiSubmitForEmailOrder = 0u;
            optionMainData.clsTbEmailFtp.uiSubmitFtp = 1u;
            optionMainData.clsTbEmailFtp.uiSubmitFtpOrder = 1u;
            optionMainData.clsTbEmailFtp.uiSendAndReceive = 1u;
            optionMainData.clsTbEmailFtp.uiSendAndReceiveOrder = 2u;

            // The same order as the other resets: apply the settings to the toolbar, then read the
            // actual positions back.
            this.RestoreToolBar();
            this.ReadMailToolbarInfo();
        }
        /// <summary>
        /// Click handler for the edit context menu. It turns the clicked entry into its position in
        /// the menu and passes it, with the entry's Checked state, to MuchTBEdit.
        /// </summary>
        private void Edit_ContextIvent(object sender, System.EventArgs e)
        {
            UnitDebug.Write("TMMainWindow", "Edit_ContextIvent", "コールされた", true);
            // Clicks coming from anything other than a ToolStripMenuItem are ignored.
            ToolStripMenuItem tool = sender as ToolStripMenuItem;
            if (tool == null)
            {
                return;
            }
            
            // Position lookup by text. The first entry with the same text wins, and with no match
            // i equals the menu's item count.
            int i = 0;
            for (i = 0; i < editContextMenuStrip.Items.Count; i++)
            {
                if (editContextMenuStrip.Items[i].Text == tool.Text)
                {
                    break;
                }
            }
            // The Checked value as read at this point decides between removing the button (true)
            // and adding it (false).
            MuchTBEdit(i, tool.Checked);
        }

        /// <summary>
        /// Adds or removes one edit-toolbar entry, chosen by its position in editContextMenuStrip,
        /// the same way MuchTBStandard does for the standard toolbar.
        /// </summary>
        private void MuchTBEdit(int index, bool check)
        {
            //最後に付ける番号
            uint count = (uint)this.editToolbar.Items.Count;
            // Written into the shown flag; it becomes 1 only on the add path.
            uint visit = 0u;
            // Remove path: taken when the menu entry reports itself checked.
            if (check)
            {
                int i, length;
                // i holds the item count and length the index. Only ToolStripButton items are
                // compared, and only the first match is removed.
                for (i = this.editToolbar.Items.Count, length = 0; length < i; length++)
                {
                    ToolStripButton item = this.editToolbar.Items[length] as ToolStripButton;
                    if (item != null && this.editContextMenuStrip.Items[index].Text == item.Text)
                    {
                        this.editToolbar.Items.Remove(item);
                        break;
                    }
                }
                // The settings are re-read from the toolbar after the removal and before
                // RestoreToolBar, so the removed button counts as not shown and the remaining
                // orders equal current indexes.
                this.ReadEditToolbarInfo();
                this.RestoreToolBar();
                return;
            }
            // Add path: mark the entry shown and put it after the current last item.
            visit = 1u;
            // Cases 0 to 5 follow the order of editContextMenuStrip. An index outside that range
            // changes no setting.
            switch (index)
            {
                case 0:
                    {
                        optionMainData.clsTbEdit.uiCut = visit;
                        // Example: with 4 items on the toolbar, count is 4, so the added entry
                        // gets order 4, right after index 3.
                        optionMainData.clsTbEdit.uiCutOrder = count;
                        break;
                    }
                case 1:
                    {
                        optionMainData.clsTbEdit.uiCopy = visit;
                        optionMainData.clsTbEdit.uiCopyOrder = count;
                        break;
                    }
                case 2:
                    {
                        optionMainData.clsTbEdit.uiPaste = visit;
                        optionMainData.clsTbEdit.uiPasteOrder = count;
                        break;
                    }
                case 3:
                    {
                        optionMainData.clsTbEdit.uiDelete = visit;
                        optionMainData.clsTbEdit.uiDeleteOrder = count;
                        break;
                    }
                case 4:
                    {
                        optionMainData.clsTbEdit.uiCopyToFolder = visit;
                        optionMainData.clsTbEdit.uiCopyToFolderOrder = count;
                        break;
                    }
                case 5:
                    {
                        optionMainData.clsTbEdit.uiMoveToFolder = visit;
                        optionMainData.clsTbEdit.uiMoveToFolderOrder = count;
                        break;
                    }
            }
            // Only the settings changed on this path; RestoreToolBar carries them onto the
            // toolbar.
            this.RestoreToolBar();
        }
        /// <summary>
        /// Click handler for the mail/FTP context menu. It looks up the clicked entry's position by
        /// text and passes it, with its Checked state, to MuchTBMail.
        /// </summary>
        private void EMail_FTP_ContextIvent(object sender, System.EventArgs e)
        {
            UnitDebug.Write("TMMainWindow", "EMail_FTP_ContextIvent", "コールされた", true);
            // Senders other than a ToolStripMenuItem are ignored.
            ToolStripMenuItem tool = sender as ToolStripMenuItem;
            if (tool == null)
            {
                return;
            }
            // The first entry with equal text gives the position. With no match, i ends at the
            // menu's item count.
            int i = 0;
            for (i = 0; i < this.emailFtpContextMenuStrip.Items.Count; i++)
            {
                if (this.emailFtpContextMenuStrip.Items[i].Text == tool.Text)
                {
                    break;
                }
            }
            // Checked true leads to removal and false leads to addition in MuchTBMail.
            MuchTBMail(i, tool.Checked);
        }
        /// <summary>
        /// Adds or removes one mail/FTP toolbar entry by its position in emailFtpContextMenuStrip.
        /// On add, the entry's order is the current item count, for example 3 when three items are
        /// shown.
        /// </summary>
        private void MuchTBMail(int index, bool check)
        {
            uint count = (uint)this.MailToolbar.Items.Count;
            uint visit = 0u;
            if (check)
            {
                int i, length;
                // Unlike the standard and edit versions, any item type is compared here, so the
                // first item of any kind with the matching text is removed.
                for (i = this.MailToolbar.Items.Count, length = 0; length < i; length++)
                {
                    if (this.emailFtpContextMenuStrip.Items[index].Text == this.MailToolbar.Items[length].Text)
                    {
                        this.MailToolbar.Items.Remove(this.MailToolbar.Items[length]);
                        break;
                    }
                }
                // The settings are re-read after the removal so that the removed entry reads as
                // not shown before RestoreToolBar runs.
                this.ReadMailToolbarInfo();
                this.RestoreToolBar();
                return;
            }
            visit = 1u;
            // Cases 0 to 2 follow the order of emailFtpContextMenuStrip. Any other index leaves
            // the settings as they are.
            switch (index)
            {
                case 0:
                    this.optionMainData.clsTbEmailFtp.uiSubmitForEmail = visit;
                    this.optionMainData.clsTbEmailFtp.uiSubmitForEmailOrder = count;
                    break;
                case 1:
                    this.optionMainData.clsTbEmailFtp.uiSubmitFtp = visit;
                    this.optionMainData.clsTbEmailFtp.uiSubmitFtpOrder = count;
                    break;
                case 2:
                    this.optionMainData.clsTbEmailFtp.uiSendAndReceive = visit;
                    this.optionMainData.clsTbEmailFtp.uiSendAndReceiveOrder = count;
                    break;
            }
            // RestoreToolBar applies the new shown flag and order. The Read method is not called
            // on this path, so the order stays equal to the old count.
            this.RestoreToolBar();
        }
	}

}
