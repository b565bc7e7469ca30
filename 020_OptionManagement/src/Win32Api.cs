using System;
using System.Runtime.InteropServices;

namespace OptionManagement {
    /// <summary>
    /// Win32 APIのラッパークラス。
    /// </summary>
    class Win32Api {
        /// <summary>
        /// システムシェルファイルコピー&削除ファンクション。
        /// </summary>
        /// <param name="lpFileOp">コピー＆削除実行文字列。</param>
        /// <returns>実行結果。</returns>
        [DllImport("Shell32.dll",
                   CharSet = CharSet.Unicode)]
        internal static extern int SHFileOperation(
                                   ref Win32Api.SHFILEOPSTRUCT lpFileOp);
        /// <summary>
        /// システムシェル操作定数。
        /// </summary>
        internal enum FO : uint {
            /// <summary>
            /// 移動。
            /// </summary>
            MOVE = 0x0001,
            /// <summary>
            /// コピー。
            /// </summary>
            COPY = 0x0002,
            /// <summary>
            /// 削除。
            /// </summary>
            DELETE = 0x0003,
            /// <summary>
            /// 名前変更。
            /// </summary>
            RENAME = 0x0004
        }
        /// <summary>
        /// システムシェル操作フラグ列挙体。
        /// </summary>
        [Flags]
        internal enum FOF : ushort {
            /// <summary>
            /// 複数の目的ファイル。
            /// </summary>
            MULTIDESTFILES = 0x0001,
            /// <summary>
            /// カーソルをBusyへ。。
            /// </summary>
            CONFIRMMOUSE = 0x0002,
            /// <summary>
            /// メッセージを表示しない。。
            /// </summary>
            SILENT = 0x0004,
            /// <summary>
            /// Collision時の名前変更。
            /// </summary>
            RENAMEONCOLLISION = 0x0008,
            /// <summary>
            /// 確認メッセージを表示しない。
            /// </summary>
            NOCONFIRMATION = 0x0010,
            /// <summary>
            /// 名前マッピングハンドル。
            /// </summary>
            WANTMAPPINGHANDLE = 0x0020,
            /// <summary>
            /// 操作をアンドゥ。
            /// </summary>
            ALLOWUNDO = 0x0040,
            /// <summary>
            /// ファイルのみ。
            /// </summary>
            FILESONLY = 0x0080,
            /// <summary>
            /// 簡易プログレス表示。
            /// </summary>
            SIMPLEPROGRESS = 0x0100,
            /// <summary>
            /// ディレクトリ作成確認表示しない。
            /// </summary>
            NOCONFIRMMKDIR = 0x0200,
            /// <summary>
            /// エラー情報を表示しない。
            /// </summary>
            NOERRORUI = 0x0400,
            /// <summary>
            /// セキュリティー属性をコピーしない。
            /// </summary>
            NOCOPYSECURITYATTRIBS = 0x0800,
            /// <summary>
            /// 再帰的にコピーしない。
            /// </summary>
            NORECURSION = 0x1000,
            /// <summary>
            /// 接続要素を使用、アイコンプレビューしない。
            /// </summary>
            NO_CONNECTED_ELEMENTS = 0x2000,
            /// <summary>
            /// ごみ箱へ移動時、警告を表示。
            /// </summary>
            WANTNUKEWARNING = 0x4000,
            /// <summary>
            /// 再ポイント再帰しない。（Vista）
            /// </summary>
            NORECURSEREPARSE = 0x8000
        }
        /// <summary>
        /// システムシェルファイルコピー&削除実行文字列構造体。
        /// </summary>
        internal struct SHFILEOPSTRUCT {
            /// <summary>
            /// プログレスボックスの親ウィンドウハンドル。
            /// </summary>
            public IntPtr hwnd;
            /// <summary>
            /// 移動、コピー、削除、名前変更処理の
            /// いずれかを指定。
            /// </summary>
            public Win32Api.FO wFunc;
            /// <summary>
            /// 処理対象ファイル。
            /// ダブルヌルでワイルドカード指定可能。
            /// 複数の場合は、ダブルヌル区切りで記述。
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pFrom;
            /// <summary>
            /// 処理対象ファイルの移動、コピー先。
            /// ダブルヌルでワイルドカード指定可能。
            /// 複数の場合は、ダブルヌル区切りで記述。
            ///
            /// 以下の指定は不可能。
            ///  FO_DELETE
            ///  FO_RENAME
            ///
            /// 複数指定の場合、２つの複数指定トレブルヌルが必要。
            /// 
            /// 簡易ファイル名指定の場合、移動、コピー先は
            /// 移動、コピー元のフォルダ内に作成されます。
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pTo;
            /// <summary>
            /// 処理オプションフラグ。
            /// </summary>
            public Win32Api.FOF fFlags;
            /// <summary>
            /// 中止フラグ ? true : false。
            /// </summary>
            public bool fAnyOperationsAborted;
            /// <summary>
            /// ファイル毎の名前マッピングハンドル。
            /// </summary>
            public IntPtr hNameMappings;
            /// <summary>
            /// プログレスウィンドウのタイトル。
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpszProgressTitle;
        }
    }
}
