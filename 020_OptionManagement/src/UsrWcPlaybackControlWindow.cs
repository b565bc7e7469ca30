/*
 * Reads and writes three settings of the playback control window document: the window position and
 * the status bar flag. Unlike the node-based classes, it derives from XmlData, takes the whole
 * XmlDocument, and uses absolute XPaths rooted at /playback_control_window. Each getter parses the
 * text from getValue itself and returns int.MaxValue when parsing fails.
 */
using System.Xml;

namespace OptionManagement {
    /// <summary>
    /// ユーザ設定WcPlaybackControlWindowの管理XMLデータを編集するクラスです。
    /// </summary>
    public class UsrWcPlaybackControlWindow : XmlData {
        /// <summary>
        /// ウィンドウのカーソル位置XにアクセスするXPath。
        /// </summary>
        private const string strPositionXXPath
            = @"/playback_control_window/position/@x";

        /// <summary>
        /// ウィンドウのカーソル位置YにアクセスするXPath。
        /// </summary>
        private const string strPositionYXPath
            = @"/playback_control_window/position/@y";

        /// <summary>
        /// ステータスバーの有効・無効にアクセスするXPath。
        /// </summary>
        private const string strStatusBarXPath
            = @"/playback_control_window/status_bar/@enabled";

        /// <summary>
        /// ウィンドウのカーソル位置Xを取得、設定します。
        /// </summary>
        public uint uiPositionX {
            get {
                uint value;

                // uint.TryParse fails on null, empty, negative or non-numeric text and on anything
                // above 4294967295, so "-5" and "abc" both take the fallback.
                if (!uint.TryParse(getValue(strPositionXXPath),
                                   out value)) {
                    // int.MaxValue converts implicitly to uint, so the fallback is 2147483647; a
                    // stored value of exactly that number reads the same as a failed parse.
                    value = int.MaxValue;
                }

                return value;
            }
            // Writes decimal text, which the getter's TryParse reads back as the same number.
            set { setValue(strPositionXXPath, value.ToString()); }
        }
        /// <summary>
        /// ウィンドウのカーソル位置Yを取得、設定します。
        /// </summary>
        public uint uiPositionY {
            get {
                uint value;

                if (!uint.TryParse(getValue(strPositionYXPath),
                                   out value)) {
                    value = int.MaxValue;
                }

                return value;
            }
            set { setValue(strPositionYXPath, value.ToString()); }
        }

        /// <summary>
        /// ステータスバーの有効、無効を取得、設定します。
        /// </summary>
        public uint uiStatusBar {
            get {
                uint value;

                // Same parse-or-fallback rule as the position getters, applied to the enabled
                // attribute of status_bar.
                if (!uint.TryParse(getValue(strStatusBarXPath),
                                   out value)) {
                    value = int.MaxValue;
                }

                return value;
            }
            set { setValue(strStatusBarXPath, value.ToString()); }
        }
        /// <summary>
        /// UsrWcPlaybackControlWindowクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="xmlDoc">管理XMLデータの全体。</param>
        public UsrWcPlaybackControlWindow(XmlDocument xmlDoc)
            : base(xmlDoc) { }
    }
}
