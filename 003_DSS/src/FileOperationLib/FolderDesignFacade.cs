/*
 * Keeps an in-memory map from folder type numbers to FolderManageInfo, built from the option
 * folder list and extended with subfolders found on disk, and answers lookups by number, by module
 * folder type or by path. GetNewestFolderDesign rebuilds the map from the options, and until it
 * runs the map is empty and every lookup finds nothing. RegisterAllSubFolders then walks the disk
 * and numbers each subfolder from 20000 in the order it is found. Every change to the map is made
 * under foldersSync and ends with LinkFolders, which rebuilds child lists, attribute parents and
 * base types from each entry's ParentType. Custom folders are written to the options before they
 * enter the map, while subfolder entries live only in memory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using OptionManagement;
using DSS.FileOperationLib.Log;

namespace DSS.FileOperationLib
{
	/// <summary>
	/// フォルダ構成(オプションのフォルダ設定 CfgFdFolder と、ディスク上のサブフォルダ)を
	/// フォルダ種別番号で引けるように保持する窓口。
	/// 種別番号: 固定フォルダ 0～999 (FolderTypeDefine)、カスタムフォルダ 4000～9999 (オプションに保存)、
	/// サブフォルダ 20000～ (ディスクから登録、オプションには保存しない)。
	/// </summary>
	internal class FolderDesignFacade
	{
		/// <summary>
		/// Class name passed to Logging so error entries show where they came from.
		/// </summary>
		private const string CLASSNAME = "FolderDesignFacade";
		/// <summary>不正なフォルダ種別</summary>
		private const uint FOLDER_TYPE_INVALID = 0xFFFFFFFF;
		/// <summary>ルート</summary>
		private const uint FOLDER_TYPE_ROOT = 0;
		/// <summary>カスタムフォルダ種別の開始番号</summary>
		private const uint CUSTOM_FOLDER_TYPE_FIRST = 4000;
		/// <summary>サブフォルダ種別の開始番号</summary>
		private const uint SUB_FOLDER_TYPE_FIRST = 20000;

		private readonly OptionManagement.OptionManager optionManager;
		private readonly ModuleType moduleType;
		/// <summary>フォルダ管理情報 (キー: フォルダ種別)</summary>
		private readonly Dictionary<uint, FolderManageInfo> folders = new Dictionary<uint, FolderManageInfo>();
		/// <summary>
		/// Guards both folders and nextSubFolderType; LinkFolders and BaseOf take no lock
		/// themselves and rely on their callers holding this one.
		/// </summary>
		private readonly object foldersSync = new object();
		/// <summary>
		/// Next number handed out by AddSubFolder. It only grows until GetNewestFolderDesign resets
		/// it to 20000, so a number is never reused within one load.
		/// </summary>
		private uint nextSubFolderType = SUB_FOLDER_TYPE_FIRST;

		internal FolderDesignFacade(OptionManagement.OptionManager optionManager, ModuleType moduleType)
		{
			this.optionManager = optionManager;
			this.moduleType = moduleType;
		}

		/// <summary>R4互換動作か</summary>
		internal bool IsR4Compatible
		{
			// The flag is static on FolderAttribute, so setting it through any instance changes it
			// for every folder and every facade.
			get { return FolderAttribute.IsR4Compatible; }
			set { FolderAttribute.IsR4Compatible = value; }
		}

		#region パス
		/// <summary>
		/// 比較用にフォルダパスを整える (区切り文字を揃え、末尾の区切りを除く)
		/// </summary>
		internal static string FolderPathPlastic(string folderPath)
		{
			return FolderPathPlastic(folderPath, false);
		}

		/// <summary>
		/// 比較用にフォルダパスを整える
		/// </summary>
		/// <param name="folderPath">フォルダパス</param>
		/// <param name="lastSeparator">末尾に区切り文字を付けるか</param>
		internal static string FolderPathPlastic(string folderPath, bool lastSeparator)
		{
			if (string.IsNullOrEmpty(folderPath))
			{
				return folderPath;
			}
			// Both slash kinds become the platform separator. On Windows, "C:/Data/In\" becomes
			// "C:\Data\In\" here and "C:\Data\In" after the trim below.
			string path = folderPath.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
			string root = Path.GetPathRoot(path);
			// Trailing separators are trimmed only when the path is longer than its root, so a
			// drive root such as "C:\" keeps its separator and stays a valid root.
			if (path.Length > (root == null ? 0 : root.Length))
			{
				path = path.TrimEnd(Path.DirectorySeparatorChar);
			}
			// With lastSeparator the result always ends in one separator: "C:\Data\In" becomes
			// "C:\Data\In\", and "C:\" is left as it is.
			if (lastSeparator && path[path.Length - 1] != Path.DirectorySeparatorChar)
			{
				path += Path.DirectorySeparatorChar;
			}
			return path;
		}

		/// <summary>
		/// オプションのパス(エイリアス付き)を実パスにする
		/// </summary>
		internal string PathFromOption(string optionPath)
		{
			if (string.IsNullOrEmpty(optionPath))
			{
				return optionPath;
			}
			string path = optionPath;
			// Alias2Dir may overwrite path even when it fails, so the raw option string is put
			// back and used as a literal path.
			if (optionManager == null || !optionManager.Alias2Dir(optionPath, out path))
			{
				path = optionPath;
			}
			return FolderPathPlastic(path);
		}

		private static bool IsSamePath(string path1, string path2)
		{
			// Both sides are normalized first and compared ordinally without case, so
			// "c:/data/in/" and "C:\Data\In" count as the same folder on Windows.
			return string.Compare(FolderPathPlastic(path1), FolderPathPlastic(path2), StringComparison.OrdinalIgnoreCase) == 0;
		}
		#endregion

		#region 構成の読み込み
		/// <summary>
		/// オプションから最新のフォルダ構成を読み直す (サブフォルダ登録は消える)
		/// </summary>
		internal ResultCode GetNewestFolderDesign()
		{
			ArrayList cfgFolders = null;
			// The explicit interface cast reaches the IOptionManager member. On failure, or when
			// the list is null, the method returns before taking the lock, so the current map
			// stays as it was.
			if (optionManager == null || ((IOptionManager)optionManager).GetCfgFdFolderList(out cfgFolders) != Return.retSuccess || cfgFolders == null)
			{
				Logging.Error(CLASSNAME, "GetNewestFolderDesign", "GetCfgFdFolderList");
				return ResultCode.DSS_OPTION_GET_FAILED;
			}
			lock (foldersSync)
			{
				// Clearing also drops every registered subfolder, so callers that need them must
				// call RegisterAllSubFolders again afterwards.
				folders.Clear();
				nextSubFolderType = SUB_FOLDER_TYPE_FIRST;
				foreach (CfgFdFolder cfgFolder in cfgFolders)
				{
					FolderManageInfo info = new FolderManageInfo(cfgFolder);
					info.FolderPath = PathFromOption(cfgFolder.strPath);
					// If two option entries share a uiType, the later one replaces the earlier
					// one.
					folders[info.FolderType] = info;
				}
				// InnerType is set for every entry before LinkFolders runs, because SetAttribute
				// copies it and BaseOf stops at the first entry that is not a SubFolder.
				foreach (FolderManageInfo info in folders.Values)
				{
					info.InnerType = InnerTypeOf(info);
				}
				LinkFolders();
			}
			return ResultCode.Success;
		}

		/// <summary>
		/// 全フォルダのディスク上のサブフォルダを登録する
		/// </summary>
		internal ResultCode RegisterAllSubFolders()
		{
			// Works on a snapshot, because the recursive call below adds entries to the map.
			// Subfolders are skipped here since the recursion from their base folder reaches them.
			// Per-folder errors are ignored and the result is always Success.
			foreach (FolderManageInfo info in GetAllFolders())
			{
				if (info.InnerType != FolderType.SubFolder)
				{
					RegisterAllSubFolders(info.FolderType);
				}
			}
			return ResultCode.Success;
		}

		/// <summary>
		/// 指定フォルダのディスク上のサブフォルダを(再帰的に)登録する
		/// </summary>
		internal ResultCode RegisterAllSubFolders(uint folderType)
		{
			FolderManageInfo parent = GetFolder(folderType);
			if (parent == null)
			{
				return ResultCode.FolderGetFailed;
			}
			// A parent type that does not allow subfolders, or a folder that is missing on disk,
			// is not an error; there is just nothing to register.
			if (!IsEnableSubFolder(parent.InnerType) || string.IsNullOrEmpty(parent.FolderPath) || !Directory.Exists(parent.FolderPath))
			{
				return ResultCode.Success;
			}
			string[] dirs;
			try
			{
				dirs = Directory.GetDirectories(parent.FolderPath);
			}
			catch (Exception e)
			{
				Logging.Error(CLASSNAME, "RegisterAllSubFolders", string.Empty, e);
				return ResultCode.FILE_ACCESS_FAILURE;
			}
			// Sorting makes the numbering repeatable. Under a parent holding "b" and "A", A gets
			// the next number, then A's own subfolders depth-first, and b comes after them.
			Array.Sort(dirs, StringComparer.OrdinalIgnoreCase);
			foreach (string dir in dirs)
			{
				// A directory that is already registered, for example a custom folder from the
				// options, is reused. The walk only goes deeper through SubFolder entries, so a
				// custom folder's content is left to that folder's own pass.
				FolderManageInfo sub = GetFolder(dir);
				if (sub == null)
				{
					uint subType;
					AddSubFolder(out subType, parent.FolderType, dir);
					sub = GetFolder(subType);
				}
				if (sub != null && sub.InnerType == FolderType.SubFolder)
				{
					RegisterAllSubFolders(sub.FolderType);
				}
			}
			return ResultCode.Success;
		}

		private void AddSubFolder(out uint subType, uint parentType, string folderPath)
		{
			lock (foldersSync)
			{
				// Post-increment: the first subfolder after a reload gets 20000 and the next one
				// 20001.
				subType = nextSubFolderType++;
				FolderManageInfo info = new FolderManageInfo();
				info.FolderType = subType;
				info.ParentType = parentType;
				info.FolderPath = FolderPathPlastic(folderPath);
				info.InnerType = FolderType.SubFolder;
				folders[subType] = info;
				// The whole map is relinked on every single add, so registering n subfolders
				// relinks n times.
				LinkFolders();
			}
		}

		/// <summary>
		/// 親子関係 (SubFolders) と基底フォルダ (BaseType) を付け直す
		/// </summary>
		private void LinkFolders()
		{
			// Child lists are rebuilt from scratch, so entries removed since the last link
			// disappear from them.
			foreach (FolderManageInfo info in folders.Values)
			{
				info.SubFolders = new List<uint>();
			}
			foreach (FolderManageInfo info in folders.Values)
			{
				FolderManageInfo parent;
				// An entry whose parent is itself is not added to its own child list, and a parent
				// missing from the map is ignored.
				if (info.ParentType != FOLDER_TYPE_INVALID && info.ParentType != info.FolderType && folders.TryGetValue(info.ParentType, out parent))
				{
					parent.SubFolders.Add(info.FolderType);
				}
			}
			// Attributes are set only after all parents are in the map, because each attribute's
			// Parent is looked up there.
			foreach (FolderManageInfo info in folders.Values)
			{
				SetAttribute(info);
			}
			foreach (FolderManageInfo info in folders.Values)
			{
				FolderManageInfo baseInfo = BaseOf(info);
				info.BaseType = baseInfo.FolderType;
				// BaseTypeCustom holds the base folder's number only when that base is a custom
				// folder; otherwise it is 0xFFFFFFFF.
				info.BaseTypeCustom = (baseInfo.InnerType == FolderType.CustomFolder) ? baseInfo.FolderType : FOLDER_TYPE_INVALID;
			}
		}

		/// <summary>
		/// The folder's attribute (encryption, ownership) that CreateFolderReference lays over the option copy: a folder
		/// of the options carries its own values (Encryption, Ownership of the options, which the attribute
		/// changes are written back to); a folder found on disk below it has none of its own and takes its parent's.
		/// </summary>
		private void SetAttribute(FolderManageInfo info)
		{
			// Entries whose Attribute is not a FolderAttribute are left unchanged.
			FolderAttribute attribute = info.Attribute as FolderAttribute;
			if (attribute == null)
			{
				return;
			}
			attribute.FolderType = info.InnerType;
			FolderManageInfo parent;
			// Parent is linked with the same check LinkFolders uses for child lists, so a
			// subfolder's attribute chains up to the attribute of the option folder above it.
			attribute.Parent = (info.ParentType != FOLDER_TYPE_INVALID && info.ParentType != info.FolderType && folders.TryGetValue(info.ParentType, out parent))
				? parent.Attribute : null;
			if (info.Folder != null)
			{
				attribute.AttributeFileExist = true;
				attribute.Encryption = info.Folder.uiEncryption != 0;
				attribute.Ownership = info.Folder.uiOwnership != 0;
			}
			else
			{
				attribute.AttributeFileExist = false;
			}
		}

		/// <summary>
		/// Ranges: 20000 and up is a subfolder, 4000 to 19999 a custom folder, anything lower is
		/// looked up as a fixed folder.
		/// </summary>
		private FolderType InnerTypeOf(FolderManageInfo info)
		{
			if (info.FolderType >= SUB_FOLDER_TYPE_FIRST)
			{
				return FolderType.SubFolder;
			}
			if (info.FolderType >= CUSTOM_FOLDER_TYPE_FIRST)
			{
				return FolderType.CustomFolder;
			}
			return FixedInnerType(info.FolderType);
		}

		/// <summary>
		/// 固定フォルダの種別番号をモジュールのフォルダ種別にする
		/// </summary>
		private FolderType FixedInnerType(uint type)
		{
			// 0 is checked before the enum switch, so it always maps to PCRoot.
			if (type == FOLDER_TYPE_ROOT)
			{
				return FolderType.PCRoot;
			}
			// Most fixed folders have two option numbers, a plain one and one ending in 2, that
			// map to the same module type. Any number not listed, including unused values below
			// 4000, maps to Unknown.
			switch ((FolderTypeDefine)type)
			{
				case FolderTypeDefine.CfgFolderDictationTray:
				case FolderTypeDefine.CfgFolderDictationTray2: return FolderType.DictationTray;
				case FolderTypeDefine.CfgFolderDownloadTray:
				case FolderTypeDefine.CfgFolderDownloadTray2: return FolderType.DownloadTray;
				case FolderTypeDefine.CfgFolderFolderA:
				case FolderTypeDefine.CfgFolderFolderA2: return FolderType.FolderA;
				case FolderTypeDefine.CfgFolderFolderB:
				case FolderTypeDefine.CfgFolderFolderB2: return FolderType.FolderB;
				case FolderTypeDefine.CfgFolderFolderC:
				case FolderTypeDefine.CfgFolderFolderC2: return FolderType.FolderC;
				case FolderTypeDefine.CfgFolderFolderD:
				case FolderTypeDefine.CfgFolderFolderD2: return FolderType.FolderD;
				case FolderTypeDefine.CfgFolderFolderE:
				case FolderTypeDefine.CfgFolderFolderE2: return FolderType.FolderE;
				case FolderTypeDefine.CfgFolderFolderF:
				case FolderTypeDefine.CfgFolderFolderF2: return FolderType.FolderF;
				case FolderTypeDefine.CfgFolderFolderG:
				case FolderTypeDefine.CfgFolderFolderG2: return FolderType.FolderG;
				case FolderTypeDefine.CfgFolderRecordingTray: return FolderType.RecordingTray;
				case FolderTypeDefine.CfgFolderDictationInbox2: return FolderType.DictationInbox;
				case FolderTypeDefine.CfgFolderOutboxSent:
				case FolderTypeDefine.CfgFolderOutboxSent2: return FolderType.DictationOutBox;
				case FolderTypeDefine.CfgFolderOutboxEmail:
				case FolderTypeDefine.CfgFolderOutboxEmail2: return FolderType.DictationEmail;
				case FolderTypeDefine.CfgFolderOutboxFTP:
				case FolderTypeDefine.CfgFolderOutboxFTP2: return FolderType.DictationFTP;
				case FolderTypeDefine.CfgFolderOutboxLog: return FolderType.SentItem;
				case FolderTypeDefine.CfgFolderOutboxLog2: return FolderType.Forwarded;
				case FolderTypeDefine.CfgFolderFinishedFiles:
				case FolderTypeDefine.CfgFolderFinishedFiles2: return FolderType.Finished;
				case FolderTypeDefine.CfgFolderBackup:
				case FolderTypeDefine.CfgFolderBackup2: return FolderType.Backup;
				case FolderTypeDefine.CfgFolderReceivedFiles:
				case FolderTypeDefine.CfgFolderRecycleBox2: return FolderType.RecycleBox;
				case FolderTypeDefine.CfgFolderTranscriptionistTray2: return FolderType.TranscriptionistTray;
				case FolderTypeDefine.CfgDocumentTray:
				case FolderTypeDefine.CfgDocumentTray2: return FolderType.DocumentTray;
				case FolderTypeDefine.CfgMyDocument:
				case FolderTypeDefine.CfgMyDocument2: return FolderType.MyDocument;
				case FolderTypeDefine.CfgDocumentOutbox: return FolderType.DocumentOutBox;
				case FolderTypeDefine.CfgDocumentEMail: return FolderType.DocumentEMail;
				case FolderTypeDefine.CfgDocumentFTP: return FolderType.DocumentFTP;
				case FolderTypeDefine.CfgDocumentOutboxLog: return FolderType.SentItem;
			}
			return FolderType.Unknown;
		}
		#endregion

		#region 検索
		/// <summary>全フォルダ</summary>
		internal FolderManageInfo[] GetAllFolders()
		{
			lock (foldersSync)
			{
				// Returns a copy, so callers can loop over it without holding the lock while the
				// map is changed. The order of entries is whatever the dictionary yields.
				return new List<FolderManageInfo>(folders.Values).ToArray();
			}
		}

		/// <summary>種別番号でフォルダを取得する</summary>
		internal FolderManageInfo GetFolder(uint folderType)
		{
			lock (foldersSync)
			{
				FolderManageInfo info;
				folders.TryGetValue(folderType, out info);
				return info;
			}
		}

		/// <summary>モジュールのフォルダ種別で固定フォルダを取得する</summary>
		internal FolderManageInfo GetFolder(FolderType folderType)
		{
			// Custom folders and subfolders can occur many times, so they cannot be found by type
			// alone and give null.
			if (folderType == FolderType.CustomFolder || folderType == FolderType.SubFolder)
			{
				return null;
			}
			foreach (FolderManageInfo info in GetAllFolders())
			{
				// Only numbers below 4000 qualify, so a fixed folder is found and custom or sub
				// entries never are.
				if (info.InnerType == folderType && info.FolderType < CUSTOM_FOLDER_TYPE_FIRST)
				{
					return info;
				}
			}
			return null;
		}

		/// <summary>パス(またはIDString)でフォルダを取得する</summary>
		internal FolderManageInfo GetFolder(string folderPath)
		{
			return GetFolder(folderPath, false);
		}

		/// <summary>
		/// パスでフォルダを取得する
		/// </summary>
		/// <param name="folderPath">フォルダ(またはその中のファイル)のパス</param>
		/// <param name="searchParent">見つからなければ上位のディレクトリで探すか</param>
		internal FolderManageInfo GetFolder(string folderPath, bool searchParent)
		{
			string path = folderPath;
			// Each step scans every folder. With searchParent, "D:\Trays\A\x.dss" is tried first
			// and then "D:\Trays\A". The loop ends once GetDirectoryName returns null or empty,
			// past the root.
			while (!string.IsNullOrEmpty(path))
			{
				foreach (FolderManageInfo info in GetAllFolders())
				{
					if (!string.IsNullOrEmpty(info.FolderPath) && IsSamePath(info.FolderPath, path))
					{
						return info;
					}
				}
				if (!searchParent)
				{
					break;
				}
				path = Path.GetDirectoryName(FolderPathPlastic(path));
			}
			return null;
		}

		/// <summary>パス(またはIDString)から種別番号を取得する (無ければ 0xFFFFFFFF)</summary>
		internal uint FindFolderType(string folderPath)
		{
			FolderManageInfo info = GetFolder(folderPath);
			return info == null ? FOLDER_TYPE_INVALID : info.FolderType;
		}

		/// <summary>配下のフォルダ</summary>
		internal FolderManageInfo[] GetSubFolders(uint folderType)
		{
			List<FolderManageInfo> subFolders = new List<FolderManageInfo>();
			FolderManageInfo parent = GetFolder(folderType);
			// When the options hold no root entry, folders with parent 0 or with no parent are
			// treated as the root's children.
			if (folderType == FOLDER_TYPE_ROOT && parent == null)
			{
				// ルートがオプションに無い場合は、親の無いフォルダをルート配下とする
				foreach (FolderManageInfo info in GetAllFolders())
				{
					if (info.FolderType != FOLDER_TYPE_ROOT && (info.ParentType == FOLDER_TYPE_ROOT || info.ParentType == FOLDER_TYPE_INVALID))
					{
						subFolders.Add(info);
					}
				}
			}
			else if (parent != null && parent.SubFolders != null)
			{
				foreach (uint subType in parent.SubFolders)
				{
					FolderManageInfo info = GetFolder(subType);
					if (info != null)
					{
						subFolders.Add(info);
					}
				}
			}
			// Sorting by number puts fixed folders before custom ones, and subfolders in the order
			// they were registered.
			subFolders.Sort(delegate(FolderManageInfo a, FolderManageInfo b) { return a.FolderType.CompareTo(b.FolderType); });
			return subFolders.ToArray();
		}

		/// <summary>サブフォルダの深さ (基底フォルダ直下が 1、サブフォルダでなければ 0)</summary>
		internal int GetSubFolderDepth(uint folderType)
		{
			int depth = 0;
			FolderManageInfo info = GetFolder(folderType);
			// The 1000 limit stops a parent cycle from looping forever. For base 4000, sub 20000
			// under it and sub 20001 under that, 20001 has depth 2.
			while (info != null && info.InnerType == FolderType.SubFolder && depth < 1000)
			{
				depth++;
				info = GetFolder(info.ParentType);
			}
			return depth;
		}

		private FolderManageInfo BaseOf(FolderManageInfo info)
		{
			int guard = 0;
			// Climbs ParentType until a non-subfolder is reached. If a parent is missing from the
			// map, the last subfolder reached is returned as the base.
			while (info.InnerType == FolderType.SubFolder && guard++ < 1000)
			{
				FolderManageInfo parent;
				if (!folders.TryGetValue(info.ParentType, out parent))
				{
					break;
				}
				info = parent;
			}
			return info;
		}

		/// <summary>基底(サブフォルダでない)フォルダを取得する</summary>
		internal FolderManageInfo GetBaseFolder(string folderPath, bool searchParent)
		{
			FolderManageInfo info = GetFolder(folderPath, searchParent);
			return info == null ? null : GetBaseFolder(info.FolderType, searchParent);
		}

		/// <summary>基底(サブフォルダでない)フォルダを取得する</summary>
		internal FolderManageInfo GetBaseFolder(uint folderType, bool searchParent)
		{
			// The lock is held because BaseOf reads the dictionary directly.
			lock (foldersSync)
			{
				FolderManageInfo info;
				if (!folders.TryGetValue(folderType, out info))
				{
					return null;
				}
				return BaseOf(info);
			}
		}

		internal uint GetBaseFolderType(string folderPath, bool searchParent)
		{
			FolderManageInfo info = GetBaseFolder(folderPath, searchParent);
			return info == null ? FOLDER_TYPE_INVALID : info.FolderType;
		}

		internal uint GetBaseFolderType(uint folderType, bool searchParent)
		{
			FolderManageInfo info = GetBaseFolder(folderType, searchParent);
			return info == null ? FOLDER_TYPE_INVALID : info.FolderType;
		}

		internal FolderType GetBaseInnerType(string folderPath, bool searchParent)
		{
			FolderManageInfo info = GetBaseFolder(folderPath, searchParent);
			return info == null ? FolderType.Unknown : info.InnerType;
		}

		internal FolderType GetBaseInnerType(uint folderType, bool searchParent)
		{
			FolderManageInfo info = GetBaseFolder(folderType, searchParent);
			if (info == null)
			{
				// 登録前のオプション情報の場合は番号から判断する
				return folderType >= CUSTOM_FOLDER_TYPE_FIRST ? FolderType.CustomFolder : FixedInnerType(folderType);
			}
			return info.InnerType;
		}

		/// <summary>種別番号からモジュールのフォルダ種別を取得する</summary>
		internal FolderType GetInnerFolderType(uint folderType)
		{
			FolderManageInfo info = GetFolder(folderType);
			if (info != null)
			{
				return info.InnerType;
			}
			// Unregistered numbers are classified with the same ranges as InnerTypeOf.
			if (folderType >= SUB_FOLDER_TYPE_FIRST)
			{
				return FolderType.SubFolder;
			}
			return folderType >= CUSTOM_FOLDER_TYPE_FIRST ? FolderType.CustomFolder : FixedInnerType(folderType);
		}

		/// <summary>
		/// 自分から上へたどって、最初にオプション情報を持つフォルダを取得する
		/// </summary>
		internal FolderManageInfo GetFirstOptionInfo(uint folderType)
		{
			FolderManageInfo info = GetFolder(folderType);
			int guard = 0;
			// Only entries read from the options carry Folder, so this climbs from a subfolder to
			// its nearest option folder. It returns null if the chain breaks first.
			while (info != null && info.Folder == null && guard++ < 1000)
			{
				info = GetFolder(info.ParentType);
			}
			return info;
		}

		/// <summary>
		/// オプションの選択フォルダ文字列 (種別番号、またはエイリアス付きパス) からフォルダを取得する
		/// </summary>
		internal FolderManageInfo GetSelectFolder(string selectFolder)
		{
			if (string.IsNullOrEmpty(selectFolder))
			{
				return null;
			}
			uint folderType;
			// A string that parses as an unsigned number is read as a type number, for example
			// "4001". Anything else, negative numbers included, is read as a path that may carry
			// an alias.
			if (uint.TryParse(selectFolder, out folderType))
			{
				return GetFolder(folderType);
			}
			return GetFolder(PathFromOption(selectFolder));
		}

		/// <summary>
		/// フォルダの選択フォルダ文字列 (エイリアス付きパス) を取得する
		/// </summary>
		internal string GetSelectFolderPath(FolderManageInfo info)
		{
			if (info == null)
			{
				return string.Empty;
			}
			string aliasPath = null;
			// The reverse of GetSelectFolder's path branch: the alias form if one applies,
			// otherwise the plain stored path.
			if (optionManager != null && !string.IsNullOrEmpty(info.FolderPath) && optionManager.Dir2Alias(info.FolderPath, out aliasPath))
			{
				return aliasPath;
			}
			return info.FolderPath;
		}

		/// <summary>
		/// 親が子より先に来るように並べる (深さ、種別番号の順)
		/// </summary>
		internal FolderManageInfo[] SortFolder(FolderManageInfo[] infos)
		{
			if (infos == null)
			{
				return new FolderManageInfo[0];
			}
			List<FolderManageInfo> list = new List<FolderManageInfo>(infos);
			list.Sort(delegate(FolderManageInfo a, FolderManageInfo b)
			{
				// Depth is looked up again on every comparison. For 20001 (depth 2), 4000 (depth
				// 0) and 20000 (depth 1), the result is 4000, 20000, 20001, so parents are handled
				// before their children.
				int depth = GetSubFolderDepth(a.FolderType).CompareTo(GetSubFolderDepth(b.FolderType));
				return depth != 0 ? depth : a.FolderType.CompareTo(b.FolderType);
			});
			return list.ToArray();
		}

		/// <summary>
		/// オプションのフォルダ情報を、親が子より先に来るように並べる
		/// </summary>
		internal CfgFdFolder[] SortFolder(CfgFdFolder[] cfgFolders)
		{
			if (cfgFolders == null)
			{
				return new CfgFdFolder[0];
			}
			List<CfgFdFolder> list = new List<CfgFdFolder>(cfgFolders);
			list.Sort(delegate(CfgFdFolder a, CfgFdFolder b)
			{
				// Depth is worked out within the given array first, so entries that are not in the
				// map yet still sort parent-first.
				int depth = CfgDepth(a, cfgFolders).CompareTo(CfgDepth(b, cfgFolders));
				return depth != 0 ? depth : a.uiType.CompareTo(b.uiType);
			});
			return list.ToArray();
		}

		private int CfgDepth(CfgFdFolder cfgFolder, CfgFdFolder[] cfgFolders)
		{
			int depth = 0;
			uint parent = cfgFolder.uiParent;
			// A folder whose parent is 0 or 0xFFFFFFFF has depth 0. One whose parent 4000 sits
			// under 0 has depth 1. The 1000 limit ends a uiParent cycle.
			while (depth < 1000 && parent != FOLDER_TYPE_ROOT && parent != FOLDER_TYPE_INVALID)
			{
				CfgFdFolder found = Array.Find(cfgFolders, delegate(CfgFdFolder f) { return f.uiType == parent; });
				// A parent not in the array is looked for in the map; if it is in neither, the
				// count stops there.
				FolderManageInfo info = found == null ? GetFolder(parent) : null;
				if (found == null && info == null)
				{
					break;
				}
				depth++;
				parent = found != null ? found.uiParent : info.ParentType;
			}
			return depth;
		}
		#endregion

		#region 可否
		/// <summary>カスタムフォルダを追加できる親か</summary>
		internal bool IsEnableCustomFolder(FolderType parentType)
		{
			switch (parentType)
			{
				case FolderType.PCRoot:
				case FolderType.DictationTray:
				case FolderType.DocumentTray:
				case FolderType.TranscriptionistTray:
					return true;
			}
			return false;
		}

		/// <summary>サブフォルダを作成できる親か</summary>
		internal bool IsEnableSubFolder(FolderType parentType)
		{
			switch (parentType)
			{
				case FolderType.FolderA:
				case FolderType.FolderB:
				case FolderType.FolderC:
				case FolderType.FolderD:
				case FolderType.FolderE:
				case FolderType.FolderF:
				case FolderType.FolderG:
				case FolderType.CustomFolder:
				case FolderType.SubFolder:
				case FolderType.DictationInbox:
				case FolderType.Finished:
				case FolderType.MyDocument:
					return true;
			}
			return false;
		}
		#endregion

		#region 変更
		/// <summary>
		/// フォルダを追加する (カスタムフォルダはオプションへ、サブフォルダは登録のみ)
		/// </summary>
		/// <param name="innerID">[out] 追加したフォルダの種別番号</param>
		/// <param name="parentType">親フォルダの種別番号</param>
		/// <param name="folderPath">フォルダパス</param>
		/// <param name="folderDispName">表示名</param>
		/// <param name="registSubFolder">配下のサブフォルダも登録するか (呼出し元 RegisterNewFolder の「サブフォルダの情報も含める」)</param>
		internal ResultCode AddFolder(out uint innerID, uint parentType, string folderPath, string folderDispName, bool registSubFolder)
		{
			innerID = FOLDER_TYPE_INVALID;
			FolderManageInfo parent = GetFolder(parentType);
			if (string.IsNullOrEmpty(folderPath) || (parent == null && parentType != FOLDER_TYPE_ROOT))
			{
				return ResultCode.InvalidArgument;
			}
			FolderManageInfo exist = GetFolder(folderPath);
			if (exist != null)
			{
				innerID = exist.FolderType;
				return ResultCode.FOLDER_SAME_FOLDER_EXIST;
			}
			// A parent that allows subfolders but not custom folders gets a memory-only subfolder;
			// any other parent, the root included, gets a custom folder saved to the options.
			if (parent != null && IsEnableSubFolder(parent.InnerType) && !IsEnableCustomFolder(parent.InnerType))
			{
				AddSubFolder(out innerID, parentType, folderPath);
				if (registSubFolder) RegisterAllSubFolders(innerID);
				return ResultCode.Success;
			}

			CfgFdFolder cfgFolder;
			if (((IOptionManager)optionManager).CreateCfgFdFolder(out cfgFolder) != Return.retSuccess || cfgFolder == null)
			{
				return ResultCode.DSS_OPTION_GET_FAILED;
			}
			// The new number is one past the highest number in use from 4000 up to 19999. With
			// keys 4000, 4002 and 20000 it is 4003; with none in that range it is 4000.
			uint newType = CUSTOM_FOLDER_TYPE_FIRST;
			lock (foldersSync)
			{
				foreach (uint type in folders.Keys)
				{
					if (type >= newType && type < SUB_FOLDER_TYPE_FIRST)
					{
						newType = type + 1;
					}
				}
			}
			string aliasPath;
			if (!optionManager.Dir2Alias(folderPath, out aliasPath))
			{
				aliasPath = folderPath;
			}
			cfgFolder.uiType = newType;
			cfgFolder.uiParent = parentType;
			cfgFolder.strPath = aliasPath;
			// Without a display name, the last path segment is used, so "C:\Work\Cases\" gives
			// "Cases".
			cfgFolder.strName = string.IsNullOrEmpty(folderDispName) ? Path.GetFileName(FolderPathPlastic(folderPath)) : folderDispName;
			// The option is written before the map changes, so a failed write leaves the map as it
			// was.
			if (((IOptionManager)optionManager).AddCfgFdFolder(cfgFolder) != Return.retSuccess)
			{
				return ResultCode.RegistFolderFailError;
			}
			lock (foldersSync)
			{
				FolderManageInfo info = new FolderManageInfo(cfgFolder);
				info.FolderPath = FolderPathPlastic(folderPath);
				info.InnerType = FolderType.CustomFolder;
				folders[newType] = info;
				LinkFolders();
			}
			innerID = newType;
			if (registSubFolder) RegisterAllSubFolders(newType);
			return ResultCode.Success;
		}

		/// <summary>
		/// フォルダ(と配下)の登録を外す。カスタムフォルダはオプションからも削除する
		/// </summary>
		internal ResultCode RemoveFolder(string idString, bool onlyRegistration)
		{
			FolderManageInfo info = GetFolder(idString);
			if (info == null)
			{
				return ResultCode.FOLDER_IS_NOT_EXIST;
			}
			// Children are removed first, depth-first, by their paths, so a whole branch is
			// unregistered before its top folder.
			foreach (FolderManageInfo sub in GetSubFolders(info.FolderType))
			{
				RemoveFolder(sub.FolderPath, onlyRegistration);
			}
			// Only custom folders that came from the options are deleted there. Fixed folders and
			// subfolders are only unregistered, and onlyRegistration keeps the option entry in
			// every case.
			if (!onlyRegistration && info.Folder != null && info.InnerType == FolderType.CustomFolder)
			{
				if (((IOptionManager)optionManager).RemoveCfgFdFolder(info.Folder) != Return.retSuccess)
				{
					return ResultCode.FolderDeleteFail;
				}
			}
			lock (foldersSync)
			{
				folders.Remove(info.FolderType);
				LinkFolders();
			}
			return ResultCode.Success;
		}

		/// <summary>
		/// フォルダのパスを変更する (配下のパスも付け替える)
		/// </summary>
		internal ResultCode ChangeFolderPath(uint folderType, string newFolderPath)
		{
			return ChangeFolderPath(folderType, newFolderPath, true, true);
		}

		/// <summary>
		/// フォルダのパスを変更する
		/// </summary>
		/// <param name="folderType">種別番号</param>
		/// <param name="newFolderPath">新しいパス</param>
		/// <param name="registSubFolders">新しいパスのサブフォルダを登録し直すか</param>
		/// <param name="saveOption">オプションのパスも変更するか</param>
		internal ResultCode ChangeFolderPath(uint folderType, string newFolderPath, bool registSubFolders, bool saveOption)
		{
			FolderManageInfo info = GetFolder(folderType);
			if (info == null || string.IsNullOrEmpty(newFolderPath))
			{
				return ResultCode.InvalidArgument;
			}
			string oldPath = FolderPathPlastic(info.FolderPath);
			string newPath = FolderPathPlastic(newFolderPath);
			lock (foldersSync)
			{
				foreach (FolderManageInfo item in folders.Values)
				{
					string itemPath = FolderPathPlastic(item.FolderPath);
					if (string.IsNullOrEmpty(itemPath) || string.IsNullOrEmpty(oldPath))
					{
						continue;
					}
					// The folder itself and everything below it get the new prefix. With old
					// "C:\A" and new "D:\B", "C:\A\x" becomes "D:\B\x". The added separator keeps
					// "C:\AB" from matching.
					if (string.Compare(itemPath, oldPath, StringComparison.OrdinalIgnoreCase) == 0)
					{
						item.FolderPath = newPath;
					}
					else if (itemPath.StartsWith(oldPath + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
					{
						item.FolderPath = newPath + itemPath.Substring(oldPath.Length);
					}
				}
				// With no old path no entry matched the prefix, so the folder gets the new path
				// directly.
				if (string.IsNullOrEmpty(oldPath))
				{
					info.FolderPath = newPath;
				}
			}
			// Only folders that have an option entry are saved, with the alias form of the new
			// path when one applies.
			if (saveOption && info.Folder != null)
			{
				string aliasPath;
				if (!optionManager.Dir2Alias(newPath, out aliasPath))
				{
					aliasPath = newPath;
				}
				info.Folder.strPath = aliasPath;
				ResultCode ret = SetFolder(info.Folder);
				if (ret != ResultCode.Success)
				{
					return ret;
				}
			}
			if (registSubFolders)
			{
				// Directories already registered under the moved paths are reused, and new ones
				// get fresh subfolder numbers.
				RegisterAllSubFolders(folderType);
			}
			return ResultCode.Success;
		}

		/// <summary>
		/// フォルダのオプション情報を保存する
		/// </summary>
		internal ResultCode SetFolder(CfgFdFolder cfgFolder)
		{
			if (cfgFolder == null)
			{
				return ResultCode.InvalidArgument;
			}
			// The option store is updated first; the map keeps its old Folder when the write
			// fails.
			if (optionManager.SetCfgFdFolder(cfgFolder) != Return.retSuccess)
			{
				return ResultCode.FO_SET_FOLDER_ERROR;
			}
			lock (foldersSync)
			{
				FolderManageInfo info;
				// Only the Folder reference of an entry already in the map is replaced. A type
				// that is not registered is saved to the options but does not enter the map.
				if (folders.TryGetValue(cfgFolder.uiType, out info))
				{
					info.Folder = cfgFolder;
				}
			}
			return ResultCode.Success;
		}
		#endregion
	}
}
