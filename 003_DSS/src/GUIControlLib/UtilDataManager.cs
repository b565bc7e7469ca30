/*
 * Keeps one OptionManager for the process and gives the screens the option sections they read and
 * write. The first CreateInstance call fixes the module and whether user settings are read, and
 * later calls return that same object whatever arguments they pass. User window settings are read
 * once into fields, edited through the properties and saved only by WriteOptionData. The Cfg*
 * properties read from the OptionManager on every access. DestoryInstance terminates the
 * OptionManager and clears the singleton, so GetInstance returns null until the next
 * CreateInstance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using OptionManagement;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// モジュールのオプション(020 OptionManager)を一つ持ち、画面が使う設定を取り出し・書き戻す。
	/// </summary>
	public class UtilDataManager
	{
		/// <summary>
		/// Null before the first CreateInstance and after DestoryInstance, so every GetInstance
		/// caller must handle null.
		/// </summary>
		private static UtilDataManager instance;

		private readonly OptionManager optionManager;
		private readonly ModuleType moduleType;
		/// <summary>
		/// Names of user-setting sections that could not be read in the constructor, reported by
		/// ShowInfIfThereis.
		/// </summary>
		private readonly List<string> informations = new List<string>();
		private UsrWcMainWindow userMainWindow;
		private UsrOtherSettings userOtherSettings;
		private UsrWcPlaybackControlWindow playbackControlWindow;
		private CfgApplicationStatus applicationStatus;
		private IntPtr mainWindowHandle;

		private UtilDataManager(ModuleType module, bool readUserSettings)
		{
			this.moduleType = module;
			this.optionManager = new OptionManager();
			Return ret = this.optionManager.Initialize(module);
			if (ret != Return.retSuccess)
			{
				// The exception escapes CreateInstance before instance is assigned, so it stays
				// null and a later CreateInstance tries again.
				throw new InvalidOperationException("OptionManager.Initialize: " + ret);
			}
			// The result is not checked and the field may stay null, which SetApplicationStatus
			// guards against.
			this.optionManager.GetCfgApplicationStatus(out this.applicationStatus);
			if (readUserSettings)
			{
				if (this.optionManager.GetUsrWcMainWindow(out this.userMainWindow) != Return.retSuccess)
				{
					this.informations.Add("UsrWcMainWindow");
				}
				if (this.optionManager.GetUsrOtherSettings(out this.userOtherSettings) != Return.retSuccess)
				{
					this.informations.Add("UsrOtherSettings");
				}
				// Unlike the two reads above, a failure here is not added to informations.
				this.optionManager.GetUsrWcPlaybackControlWindow(out this.playbackControlWindow);
			}
		}

		public static UtilDataManager CreateInstance(ModuleType module)
		{
			return CreateInstance(module, true);
		}

		public static UtilDataManager CreateInstance(ModuleType module, bool readUserSettings)
		{
			// Only the first call builds the object; a later call with another module or flag gets
			// the existing one unchanged.
			if (instance == null)
			{
				instance = new UtilDataManager(module, readUserSettings);
			}
			return instance;
		}

		public static UtilDataManager GetInstance()
		{
			return instance;
		}

		public static void DestoryInstance()
		{
			if (instance != null)
			{
				// The OptionManager is terminated before the reference is dropped; after this
				// GetInstance returns null.
				instance.optionManager.Terminate();
				instance = null;
			}
		}

		public ModuleType Module
		{
			get { return this.moduleType; }
		}

		public OptionManager OptionManager
		{
			get { return this.optionManager; }
		}

		public CfgApplicationStatus CfgApplicationStatus
		{
			get { return this.applicationStatus; }
		}

		public void SetApplicationStatus()
		{
			if (this.applicationStatus != null)
			{
				this.optionManager.SetCfgApplicationStatus(this.applicationStatus);
			}
		}

		public CfgUsGeneral CfgGeneral
		{
			get
			{
				CfgUsGeneral general;
				// A failed read gives null instead of whatever the out parameter holds.
				return this.optionManager.GetCfgUsGeneral(out general) == Return.retSuccess ? general : null;
			}
		}

		public CfgWfDownload CfgDownload
		{
			get
			{
				CfgWfDownload download;
				// The return code is ignored, so the caller gets whatever value the out parameter
				// holds after the call.
				this.optionManager.GetCfgWfDownload(out download);
				return download;
			}
		}

		public CfgWfDirectRecording CfgDirectRecording
		{
			get
			{
				CfgWfDirectRecording direct;
				this.optionManager.GetCfgWfDirectRecording(out direct);
				return direct;
			}
		}

		/// <summary>メールプロファイル(CfgMfEmailProfile)の一覧。</summary>
		public ArrayList CfgMfEmailProfileList
		{
			get
			{
				ArrayList list;
				this.optionManager.GetCfgMfEmailProfileList(out list);
				// Never null: a missing list becomes an empty ArrayList, so callers can enumerate
				// it without a check.
				return list ?? new ArrayList();
			}
		}

		public UsrWcMainWindow UserMainWindow
		{
			get { return this.userMainWindow; }
			set { this.userMainWindow = value; }
		}

		public UsrOtherSettings UserOtherSettings
		{
			get { return this.userOtherSettings; }
			set { this.userOtherSettings = value; }
		}

		public UsrWcPlaybackControlWindow UsrPlaybackControlWindow
		{
			get { return this.playbackControlWindow; }
			set { this.playbackControlWindow = value; }
		}

		public IntPtr MainWindowHandle
		{
			get { return this.mainWindowHandle; }
		}

		/// <summary>起動時に読めなかった設定があれば知らせる。</summary>
		public void ShowInfIfThereis()
		{
			if (this.informations.Count == 0)
			{
				return;
			}
			// The heading text comes first, then one failed section per line. With two failures
			// the message has three lines: heading, "UsrWcMainWindow", "UsrOtherSettings".
			MessageBox.Show(DSS.GUIResourceLib.Glossary.GetString(3406) + "\r\n" + string.Join("\r\n", this.informations.ToArray()),
				DSS.GUIResourceLib.Glossary.GetString(2804), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			// Cleared so the same failures are reported only once.
			this.informations.Clear();
		}

		/// <summary>
		/// フォルダの既定名を表示言語に合わせる。既定名はフォルダ種別ごとの用語(FolderTypeName)から作るので、
		/// 作り直すのはフォルダ一覧を読み直すときで、ここではオプションの一覧を読み込み直すだけ。
		/// </summary>
		public void UpdateFolderDefaultName()
		{
			ArrayList folders;
			this.optionManager.GetCfgFdFolderList(out folders);
			Log.Output(Log.LogType.INFO, "UtilDataManager", "UpdateFolderDefaultName", "folders: {0}", folders == null ? 0 : folders.Count);
		}

		/// <summary>フォルダ種別に応じた一覧の表示設定。</summary>
		public UsrWcMainWindowListView GetUsrMainWindowListViews(DSS.FileOperationLib.FolderType folderType)
		{
			UsrWcMainWindow mw = this.userMainWindow;
			if (mw == null)
			{
				return null;
			}
			// The DM set of list views is used only when the module is typeDM; every other module
			// gets the TM set.
			bool dm = this.moduleType == ModuleType.typeDM;
			switch (folderType)
			{
				case DSS.FileOperationLib.FolderType.DownloadTray: return dm ? mw.clsLvDMDownloadTray : mw.clsLvTMDownloadTray;
				case DSS.FileOperationLib.FolderType.DictationOutBox: return dm ? mw.clsLvDMOutbox : mw.clsLvTMOutboxForwarded;
				case DSS.FileOperationLib.FolderType.SentItem: return dm ? mw.clsLvDMSentItems : mw.clsLvTMOutboxSentItems;
				case DSS.FileOperationLib.FolderType.Finished: return dm ? mw.clsLvDMFinished : mw.clsLvTMFinished;
				case DSS.FileOperationLib.FolderType.Backup: return dm ? mw.clsLvDMBackup : mw.clsLvTMBackup;
				case DSS.FileOperationLib.FolderType.RecycleBox: return dm ? mw.clsLvDMRecycleBox : mw.clsLvTMRecycleBox;
				case DSS.FileOperationLib.FolderType.DocumentTray: return dm ? mw.clsLvDMDocumentTray : mw.clsLvTMDocumentTray;
				// The dictation inbox has only a TM setting, which is returned for every module.
				case DSS.FileOperationLib.FolderType.DictationInbox: return mw.clsLvTMInbox;
				// Any other folder type falls back to the DM recording folder or the TM inbox.
				default: return dm ? mw.clsLvDMRecordingFolder : mw.clsLvTMInbox;
			}
		}

		/// <summary>フォルダ種別の一覧の列設定(列キー → UsrWcMainWindowListItem)。</summary>
		public Hashtable GetListViewItems(DSS.FileOperationLib.FolderType folderType)
		{
			UsrWcMainWindowListView view = GetUsrMainWindowListViews(folderType);
			return view == null ? null : view.cntItems;
		}

		/// <summary>録音設定ツールが書き換えた直接録音の設定を読み直す。</summary>
		public void MargeDirectrecConfigToolSetting()
		{
			CfgWfDirectRecording direct;
			// Writes back only when the read succeeded and gave a non-null object.
			if (this.optionManager.GetCfgWfDirectRecording(out direct) == Return.retSuccess && direct != null)
			{
				this.optionManager.SetCfgWfDirectRecording(direct);
			}
		}

		public void WriteMainWindowHandle(IntPtr handle)
		{
			this.mainWindowHandle = handle;
		}

		/// <summary>画面が持っていたユーザー設定をオプションへ書き戻す。</summary>
		public void WriteOptionData()
		{
			// While CanWriteProfile is false nothing is saved, and edits stay only in the cached
			// objects.
			if (!CommonMethods.CanWriteProfile)
			{
				return;
			}
			// Each section is written only when present, so a section that failed to load is never
			// written as null.
			if (this.userMainWindow != null)
			{
				this.optionManager.SetUsrWcMainWindow(this.userMainWindow);
			}
			if (this.userOtherSettings != null)
			{
				this.optionManager.SetUsrOtherSettings(this.userOtherSettings);
			}
			if (this.playbackControlWindow != null)
			{
				this.optionManager.SetUsrWcPlaybackControlWindow(this.playbackControlWindow);
			}
		}
	}
}
