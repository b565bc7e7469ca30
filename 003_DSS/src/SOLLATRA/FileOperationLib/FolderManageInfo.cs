/*
 * Holds what is known about one managed folder: its numeric type and parent type, the
 * configuration entry it came from, its extended info, path, sub-folder types and attribute
 * object. The constructor that takes a CfgFdFolder copies the type numbers, clears the parent for
 * types 1000 and above whose parent is 0, and resolves a localized fixed name for the types
 * GetFixedName lists. FolderName picks the display name from the fixed name, then the
 * configuration entry, then the last path segment. The remaining members are plain accessors that
 * other code fills in after construction.
 */
using System;
using System.Collections.Generic;
using System.Text;


namespace DSS.FileOperationLib
{
    /// <summary>フォルダ管理情報を格納するクラスを提供します。</summary>
    class FolderManageInfo
    {
        /// <summary>
        /// Separate from the numeric folderType. FolderName checks it to skip the configured name
        /// for sub folders.
        /// </summary>
        private FolderType innerType = DSS.FileOperationLib.FolderType.InFolder;

        private OptionManagement.CfgFdFolder cfgFolder = null;
        private ExtendedFolderInfo extendedFolder = null;
        /// <summary>
        /// uint.MaxValue marks the type numbers as unset until a configuration entry or a setter
        /// supplies them. The same applies to the three fields below.
        /// </summary>
        private uint folderType = uint.MaxValue;                // フォルダタイプ
        private uint parentType = uint.MaxValue;                // 親フォルダのタイプ
        private uint baseType = uint.MaxValue;					// 基底タイプ
        private uint baseTypeCustom = uint.MaxValue;			// カスタムフォルダの基底タイプ

        private string folderPath = string.Empty;               // フォルダパス
        private string fixedName = string.Empty;				// 固定名称

        /// <summary>
        /// Created once per instance and exposed read-only, so callers change the attribute through
        /// its members rather than replacing it.
        /// </summary>
        private IFolderAttribute attribute = new FolderAttribute();

        /// <summary>
        /// Starts as an empty list, but the setter stores whatever it is given, including null.
        /// </summary>
        private List<uint> subFolders = new List<uint>();		// 配下フォルダタイプ郡

        public FolderManageInfo()
        {
        }

        /// <summary>OPMからの取得情報を元に初期化します。</summary>
        /// <param name="folder">OPMからのフォルダ情報</param>
        public FolderManageInfo(OptionManagement.CfgFdFolder folder)
        {
            // With a null entry, every field keeps its unset default and FolderName falls back to
            // FolderPath.
            if (folder != null)
            {
                folderType = folder.uiType;
                parentType = folder.uiParent;

                // A type of 1000 or more with parent 0 is treated as having no parent. For
                // example, type 1005 with parent 0 gets parentType uint.MaxValue, while type 5
                // with parent 0 keeps 0.
                if (folderType >= 1000 && parentType == 0)
                {
                    parentType = uint.MaxValue;
                }

                // The entry object itself is kept, not a copy, so later changes to it show through
                // FolderName and Folder.
                cfgFolder = folder;
                // Empty for types GetFixedName does not list, which lets FolderName fall back to
                // the configured or path-derived name.
                fixedName = GetFixedName(folderType);
            }
        }


        /// <summary>フォルダタイプを取得または設定するプロパティです。</summary>
        public uint FolderType
        {
            get
            {
                return folderType;
            }
            set
            {
                folderType = value;
            }
        }

        public FolderType InnerType
        {
            get
            {
                return innerType;
            }
            set
            {
                innerType = value;
            }
        }


        /// <summary>親フォルダのタイプを取得または設定するプロパティです。</summary>
        public uint ParentType
        {
            get
            {
                return parentType;
            }
            set
            {
                parentType = value;
            }
        }

        /// <summary>基底タイプを取得または設定するプロパティです。</summary>
        public uint BaseType
        {
            get
            {
                return baseType;
            }
            set
            {
                baseType = value;
            }
        }

        /// <summary>カスタムフォルダの基底タイプを取得または設定するプロパティです。</summary>
        public uint BaseTypeCustom
        {
            get
            {
                return baseTypeCustom;
            }
            set
            {
                baseTypeCustom = value;
            }
        }

        /// <summary>フォルダ名称を取得するプロパティです。</summary>
        public string FolderName
        {
            get
            {
                string name = string.Empty;
                // The localized fixed name takes precedence even over the configured name, so a
                // listed type always shows its fixed name whatever the configuration says.
                if (!string.IsNullOrEmpty(fixedName))
	            {
                    name = fixedName;
	            }
                else if (cfgFolder != null && innerType != DSS.FileOperationLib.FolderType.SubFolder)
                {
                    // Sub folders skip the configured name and fall through to the path, as do
                    // folders built without a configuration entry.
                    name = cfgFolder.strName;
                }
                else if (!string.IsNullOrEmpty(folderPath))
                {
                    // Trailing separators are removed first so that the last segment is the folder
                    // itself. For example, C:\Data\Work\ becomes C:\Data\Work and yields Work. A
                    // path with no separator is returned whole. When neither a name nor a path is
                    // present, the result is empty.
                    string path = folderPath.TrimEnd(System.IO.Path.DirectorySeparatorChar);
                    int pos = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                    name = pos >= 0 ? path.Substring(pos + 1) : path;
                }
                return name;
            }
        }


        /// <summary>フォルダパスを取得または設定するプロパティです。</summary>
        public string FolderPath
        {
            get
            {
                return this.folderPath;
            }
            set
            {
                // Null is stored as empty, so FolderPath never returns null.
                this.folderPath = (value == null) ? string.Empty : value;
            }
        }

        /// <summary>配下フォルダタイプを取得または設定するプロパティです。</summary>
        public List<uint> SubFolders
        {
            get
            {
                return subFolders;
            }
            set
            {
                subFolders = value;
            }
        }

        /// <summary>OPMからのフォルダ情報を取得または設定するプロパティです。</summary>
        public OptionManagement.CfgFdFolder Folder
        {
            get
            {
                return cfgFolder;
            }
            set
            {
                cfgFolder = value;
            }
        }

        /// <summary>拡張フォルダ情報を取得または設定するプロパティです。</summary>
        public ExtendedFolderInfo ExtendedFolder
        {
            get
            {
                return extendedFolder;
            }
            set
            {
                extendedFolder = value;
            }
        }

        public IFolderAttribute Attribute
        {
            get
            {
                return attribute;
            }
        }

        /// <summary>
        /// Maps a folder type to a localized name through the Glossary. Several cases pair an enum
        /// member with one or more plain numbers, so each number in a group gets the same name.
        /// Types not listed return an empty string, which FolderName reads as having no fixed name.
        /// </summary>
        private static string GetFixedName(uint type)
        {
            string name = string.Empty;
            switch (type)
            {
                case (uint)eCFlowFolderType.Official:
                case 101:
                    name = GUIResourceLib.Glossary.GetString(GUIResourceLib.SID.ID_MSG_CVSOURCE);   // "CVOファイルフォルダ"
                    break;
                case (uint)eCFlowFolderType.TranscodeFolder:
                case 102:
                    name = GUIResourceLib.Glossary.GetString(GUIResourceLib.SID.ID_MSG_CVINFOLDER);  // "CVIファイルフォルダ"
                    break;
                case (uint)eCFlowFolderType.TranscodeTargetFolder:
                case 119:
                    name = GUIResourceLib.Glossary.GetString(GUIResourceLib.SID.ID_MSG_TRANCODETARGETFOLDER);   // "トランスコードファイルフォルダ"
                    break;
                case (uint)eCFlowFolderType.TranscodeWorkingFolder:
                case 111:
                case 121:
                    name = GUIResourceLib.Glossary.GetString(GUIResourceLib.SID.ID_MSG_TRANSCODEWORKINGFOLDER);    // "トランスコード一時作業フォルダ"
                    break;
                // Type 110 has a name of its own with no enum member beside it. Types 114 and 118
                // below are likewise matched by number only.
                case 110:
					name = GUIResourceLib.Glossary.GetString(GUIResourceLib.SID.ID_MSG_TCSUPPORTSERVERTEMP);    // "トランスコードサポートサーバ一時作業フォルダ"
                    break;
                case (uint)eCFlowFolderType.MergeWorkingFolder:
                case 112:
                case 122:
                    name = GUIResourceLib.Glossary.GetString(GUIResourceLib.SID.ID_MSG_MERGEWORKINGFOLDER);    // "一時作業フォルダ（結合処理用）"
                    break;
                case (uint)eCFlowFolderType.PreviewWorkingFolder:
                case 113:
                case 123:
                    name = GUIResourceLib.Glossary.GetString(GUIResourceLib.SID.ID_MSG_PREVIEW_WORKFOLDER);    // "中間目標ファイル作成用一時作業フォルダ"
                    break;
                case (uint)eCFlowFolderType.PreviewWorkingFolder2:
                case 124:
                    name = GUIResourceLib.Glossary.GetString(GUIResourceLib.SID.ID_MSG_PREVIEW_WORKFOLDER2);    // "中間プレビュー作成用一時作業フォルダ"
                    break;
                case 114:
                    name = GUIResourceLib.Glossary.GetString(GUIResourceLib.SID.ID_MSG_PREVIEW_WORKFOLDER3);    // "差し戻し時中間プレビュー作成用一時作業フォルダ"
                    break;
                // DivideFolder is matched by its enum member only, with no numeric alias.
                case (uint)eCFlowFolderType.DivideFolder:
                    name = GUIResourceLib.Glossary.GetString(GUIResourceLib.SID.ID_MSG_DIVIDEFOLDER);   // "分割一時確保フォルダ"
                    break;
                case (uint)eCFlowFolderType.ResultBackupFolder:
                case 115:
                    name = GUIResourceLib.Glossary.GetString(GUIResourceLib.SID.ID_MSG_RESULTBACKUPFOLDER);    // "設定変更再実行用確保フォルダ"
                    break;
                case (uint)eCFlowFolderType.InWatchFolder:
                case 116:
                    name = GUIResourceLib.Glossary.GetString(GUIResourceLib.SID.ID_MSG_INWATCHFOLDER); // "監視用フォルダ"
                    break;
                case (uint)eCFlowFolderType.InWatchOutputFolder:
                case 117:
                    name = GUIResourceLib.Glossary.GetString(GUIResourceLib.SID.ID_MSG_INWATCHTARGETFOLDER);  // "対象フォルダ"
                    break;
                case (uint)eCFlowFolderType.OutWatchFolder:
                case 120:
                    name = GUIResourceLib.Glossary.GetString(GUIResourceLib.SID.ID_MSG_OUTWATCHFOLDER);   // "監視用率フォルダ"
                    break;
                case 118:
                    name = GUIResourceLib.Glossary.GetString(GUIResourceLib.SID.ID_MSG_OUTWATCHTARGETFOLDER);   // "対象率フォルダ"
                    break;
            }

            return name;
        }
    }
}
