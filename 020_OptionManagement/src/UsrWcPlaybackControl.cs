/*
 * Maps the enabled flag and the x and y position of one playback control XML node to uint
 * properties through XmlRefData. The XPaths have no leading slash, so they resolve against the
 * node passed to the constructor. Reads use getUintValue, and writes store value.ToString()
 * through setValue.
 */
using System.Xml;

namespace OptionManagement {
    /// <summary>
    /// ユーザ設定Playback_Control操作クラスです。
    /// </summary>
    public class UsrWcPlaybackControl : XmlRefData {
        /// <summary>
        /// WcPlaybackControlの有効・無効にアクセスするXPath。
        /// </summary>
        private const string strEnabledXPath
                = @"@enabled";

        /// <summary>
        /// WcPlaybackControlのカーソル位置XにアクセスするXPath。
        /// </summary>
        private const string strPositionXXPath
            = @"position/@x";

        /// <summary>
        /// WcPlaybackControlのカーソル位置YにアクセスするXPath。
        /// </summary>
        private const string strPositionYXPath
            = @"position/@y";

        /// <summary>
        /// WcPlaybackControlの有効、無効を取得、設定します。
        /// </summary>
        public uint uiEnabled {
            // Reads @enabled on the node itself, not on a child element.
            get { return getUintValue(strEnabledXPath); }
            set { setValue(strEnabledXPath, value.ToString()); }
        }

        /// <summary>
        /// WcPlaybackControlのカーソル位置Xを取得、設定します。
        /// </summary>
        public uint uiPositionX {
            // x and y sit on a position child element, so both coordinates are read from that same
            // element.
            get { return getUintValue(strPositionXXPath); }
            set { setValue(strPositionXXPath, value.ToString()); }
        }

        /// <summary>
        /// WcPlaybackControlのカーソル位置Yを取得、設定します。
        /// </summary>
        public uint uiPositionY {
            get { return getUintValue(strPositionYXPath); }
            set { setValue(strPositionYXPath, value.ToString()); }
        }

        /// <summary>
        /// UsrWcPlaybackControlクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="xmlNode">管理XMLデータのノード全体。</param>
        public UsrWcPlaybackControl(XmlNode xmlNode)
            : base(xmlNode) { }
    }
}
