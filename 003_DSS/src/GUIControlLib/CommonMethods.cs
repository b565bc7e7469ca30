/*
 * Holds process-wide state and helpers shared by the module screens: static flags such as
 * ShowMainWindow and IsTrainingMode, lazily created license wrappers, registry reads, window
 * placement and toolbar ordering. Most helpers catch their own exceptions and return a default
 * value rather than throwing. Tool buttons go through SetToolButtonIndex first, which records
 * their order in a shared dictionary, and RealizeToolButton later reads that order to place them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using DSS.GUIResourceLib;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 各モジュールの画面が共通に使う処理と状態。
	/// </summary>
	public static class CommonMethods
	{
		/// <summary>GetPointForMainWindow がウィンドウ情報を取れなかったときの値。</summary>
		public const int ERROR_POINT_SPLUSH = -100000;

		/// <summary>ライセンス登録情報のレジストリキー(ローカルマシン)。</summary>
		private const string cLICENSE_MANAGER_KEY = @"SOFTWARE\Minoza\DSSPlayerPro\Install\LicenseManager";

		public enum IconSize
		{
			/// <summary>
			/// The extra names are aliases with the same value, so any spelling compares equal.
			/// </summary>
			Small = 0, SMALL = Small, smallSize = Small, IconSmall = Small,
			Large = 1, LARGE = Large, IconLarge = Large, Type24 = Large,
		}

		public enum LicenseCheckType
		{
			Unknown = 0,
			UDP,
			/// <summary>
			/// UltraAdmin is an alias of UDP, not a separate check type.
			/// </summary>
			UltraAdmin = UDP,
			LicenseManager,
		}

		public enum CallingModule
		{
			User = 0,
			WorkFlow,
			JobhandlingCall = WorkFlow,
		}

		/// <summary>ホットキー設定のコマンド番号。</summary>
		public enum HotkeyCommandType : uint
		{
			/// <summary>
			/// Values are assigned by position from 0, so inserting or reordering members renumbers
			/// every later command.
			/// </summary>
			MENU_INDEXDELETE = 0,
			MENU_DICTATIONMEMO,
			MENU_SELECTALL,
			MENU_EDITDICTATION,
			MENU_FF,
			MENU_HOTKEYCHANGE,
			MENU_INDEXINSERT,
			MENU_CHANGINGTOTHERECORDER,
			MENU_CHANGINGTOTHERECORDER2,
			MENU_NEWDICTATION,
			MENU_NEXTINDEX,
			MENU_NEXTCOMMENT,
			MENU_NC,
			MENU_PLAYSTOP,
			MENU_PREVIOUSINDEX,
			MENU_PREVIOUSCOMMENT,
			MENU_PROPERTY,
			MENU_REW,
			MENU_SLOWSPEED,
			MENU_BIGSPEED,
			MENU_DRAGONSTART,
			MENU_STOP,
			MENU_TONEDOWN,
			MENU_TONEUP,
			MENU_VOLUMEDOWN,
			MENU_VOLUMEUP,
		}

		private static LicenseCheckType licenseType = LicenseCheckType.Unknown;
		/// <summary>
		/// Read by AppCoreModule when it first creates the FileOperation, together with
		/// isTrainingMode.
		/// </summary>
		private static bool showMainWindow = true;
		private static bool canWriteProfile = true;
		private static bool isTrainingMode = false;
		private static LMwrapper lmWrapper;
		private static UDPWrapper udpWrapper;
		/// <summary>
		/// Keeps every item passed to SetToolButtonIndex for the life of the process; adding an
		/// item again overwrites its order.
		/// </summary>
		private static readonly Dictionary<ToolStripItem, uint> toolButtonIndex = new Dictionary<ToolStripItem, uint>();

		public static LicenseCheckType LicenseType
		{
			get { return licenseType; }
			set { licenseType = value; }
		}

		public static bool ShowMainWindow
		{
			get { return showMainWindow; }
			set { showMainWindow = value; }
		}

		public static bool CanWriteProfile
		{
			get { return canWriteProfile; }
			set { canWriteProfile = value; }
		}

		public static bool IsTrainingMode
		{
			get { return isTrainingMode; }
			set { isTrainingMode = value; }
		}

		/// <summary>
		/// ライセンスの確認方式: ライセンスサーバの登録がローカルマシンにあれば LicenseManager、なければ UDP。
		/// </summary>
		public static LicenseCheckType LicenseCheck()
		{
			try
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(cLICENSE_MANAGER_KEY))
				{
					// Only the key's existence is tested and its values are ignored; a read error
					// also falls back to UDP.
					return key != null ? LicenseCheckType.LicenseManager : LicenseCheckType.UDP;
				}
			}
			catch (Exception ex)
			{
				Log.Output(Log.LogType.ERROR, "CommonMethods", "LicenseCheck", ex.Message);
				return LicenseCheckType.UDP;
			}
		}

		public static LMwrapper GetLMWrapper()
		{
			// Created on first use and reused for every later call.
			if (lmWrapper == null)
			{
				lmWrapper = new LMwrapper();
			}
			return lmWrapper;
		}

		public static UDPWrapper GetUDPWrapper()
		{
			if (udpWrapper == null)
			{
				udpWrapper = new UDPWrapper();
			}
			return udpWrapper;
		}

		/// <summary>
		/// メインウィンドウの保存位置を取る。取れないときは ERROR_POINT_SPLUSH。
		/// </summary>
		public static int GetPointForMainWindow(OptionManagement.ModuleType module, out Point position)
		{
			position = Point.Empty;
			OptionManagement.UsrWcMainWindow mainWindow = null;
			try
			{
				// モジュールのオプションは一つだけ開く(あとの CreateInstance は同じものを返す)
				mainWindow = UtilDataManager.CreateInstance(module, true).UserMainWindow;
			}
			catch (InvalidOperationException ex)
			{
				Log.Output(Log.LogType.ERROR, "CommonMethods", "GetPointForMainWindow", ex.Message);
			}
			if (mainWindow == null)
			{
				return ERROR_POINT_SPLUSH;
			}
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			int x = (int)mainWindow.uiPositionX;
			int y = (int)mainWindow.uiPositionY;
			// The result is the centre of the saved window, offset by the working area origin; a
			// zero size falls back to the working area's size. Example: area at (0,0), saved
			// x=100, y=50, 800x600 gives (500,350).
			int w = mainWindow.uiSizeWidth > 0 ? (int)mainWindow.uiSizeWidth : area.Width;
			int h = mainWindow.uiSizeHeight > 0 ? (int)mainWindow.uiSizeHeight : area.Height;
			position = new Point(area.X + x + w / 2, area.Y + y + h / 2);
			// 0 signals success, distinguishing it from ERROR_POINT_SPLUSH.
			return 0;
		}

		public static bool GlossaryInitializeResult(Glossary.GlossaryResult result)
		{
			return result == Glossary.GlossaryResult.Success;
		}

		/// <summary>
		/// 共通メッセージの文言を用語集から読み込んでおく(起動後の言語で出すため)。
		/// </summary>
		public static void CreateErrorMessages()
		{
			// Until this runs, ErrorMessageTitle returns the built-in "Error".
			errorMessageTitle = Glossary.GetString(1038);
		}

		private static string errorMessageTitle = "Error";

		public static string ErrorMessageTitle
		{
			get { return errorMessageTitle; }
		}

		/// <summary>
		/// 起動元: コマンドラインに -WorkFlow があればワークフロー(自動ダウンロード)からの起動。
		/// </summary>
		public static CallingModule GetCallingModule()
		{
			foreach (string arg in Environment.GetCommandLineArgs())
			{
				// Leading dashes and slashes are trimmed and case is ignored, so "/workflow" and
				// "--WorkFlow" both match.
				if (string.Equals(arg.TrimStart('-', '/'), "WorkFlow", StringComparison.OrdinalIgnoreCase))
				{
					return CallingModule.WorkFlow;
				}
			}
			return CallingModule.User;
		}

		/// <summary>ストレージを持つ録音機が接続されているか。</summary>
		public static bool StorageExistenceCheck()
		{
			DSS.DeviceOperation.DeviceController controller = DSS.DeviceOperation.DeviceController.GetInstance();
			DSS.DeviceOperation.Device[] devices;
			if (controller == null)
			{
				return false;
			}
			controller.GetDeviceList(out devices);
			// Any device in the list counts.
			return devices != null && devices.Length > 0;
		}

		/// <summary>オプションが変更できない(設定ファイルへ書けない)ときは true。</summary>
		public static bool IsOptionDisable()
		{
			return !canWriteProfile;
		}

		/// <summary>ツールボタンの表示順を覚えさせ、リストへ加える。</summary>
		public static void SetToolButtonIndex(List<ToolStripItem> list, ToolStripItem item, uint order)
		{
			toolButtonIndex[item] = order;
			list.Add(item);
		}

		/// <summary>リストのボタンを表示順に並べて、ツールバーの先頭から置き直す。</summary>
		public static void RealizeToolButton(List<ToolStripItem> list, ToolStrip toolStrip)
		{
			List<ToolStripItem> ordered = new List<ToolStripItem>(list);
			ordered.Sort(delegate(ToolStripItem a, ToolStripItem b)
			{
				uint oa, ob;
				// Items with no recorded order read as 0 and sort first; List.Sort is not stable,
				// so items with equal orders may end up in either sequence.
				toolButtonIndex.TryGetValue(a, out oa);
				toolButtonIndex.TryGetValue(b, out ob);
				return oa.CompareTo(ob);
			});
			toolStrip.SuspendLayout();
			for (int i = 0; i < ordered.Count; i++)
			{
				toolStrip.Items.Remove(ordered[i]);
				// Each item is moved to slot i in turn, so the list fills the strip's first
				// positions and other items follow; Math.Min keeps the index valid when the strip
				// has fewer items.
				toolStrip.Items.Insert(Math.Min(i, toolStrip.Items.Count), ordered[i]);
			}
			toolStrip.ResumeLayout();
		}

		public static string GetRegistryString(RegistryHive hive, string keyName, string valueName)
		{
			try
			{
				using (RegistryKey root = RegistryKey.OpenBaseKey(hive, RegistryView.Default))
				using (RegistryKey key = root.OpenSubKey(keyName))
				{
					if (key == null)
					{
						return string.Empty;
					}
					object value = key.GetValue(valueName);
					// A missing key, a missing value or an error all give an empty string, so
					// callers cannot tell them apart.
					return value == null ? string.Empty : value.ToString();
				}
			}
			catch (Exception ex)
			{
				Log.Output(Log.LogType.ERROR, "CommonMethods", "GetRegistryString", ex.Message);
				return string.Empty;
			}
		}

		public static uint GetRegistryUint(RegistryHive hive, string keyName, string valueName)
		{
			uint value;
			// An unparsable or absent value yields 0, the same as a stored 0.
			return uint.TryParse(GetRegistryString(hive, keyName, valueName), out value) ? value : 0;
		}

		/// <summary>子ウィンドウを親ウィンドウの中央に置く位置。</summary>
		public static Point CalculateShowPoint(Form parent, Form child)
		{
			// A hidden or minimized parent is replaced by the primary working area. Example:
			// parent at (100,100), 800x600, child 400x300 gives (300,250); a child larger than the
			// parent gives a negative offset.
			Rectangle bounds = parent.Visible && parent.WindowState != FormWindowState.Minimized ? parent.Bounds : Screen.PrimaryScreen.WorkingArea;
			return new Point(bounds.X + (bounds.Width - child.Width) / 2, bounds.Y + (bounds.Height - child.Height) / 2);
		}
	}
}
