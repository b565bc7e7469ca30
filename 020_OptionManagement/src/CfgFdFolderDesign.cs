/*
 * Exposes the folder-list lock settings of a FolderDesign XML document as six string properties.
 * Each property is bound to the @group or @fixed attribute of the New, Add or Remove element, and
 * is read or written through the inherited getValue and setValue with a fixed XPath. The
 * constructor hands the document to the CfgDvElement base. For merging, GetApplyItems pairs the
 * three group properties with lock item names, and ApplyMerge passes straight through to the base
 * implementation.
 */
using System.Collections;
using System.Xml;

namespace OptionManagement
{
	/// <summary>
	/// CfgFdFolderDesign માટે વર્ણન.
	/// </summary>
	public class CfgFdFolderDesign : CfgDvElement
	{
        // プロキシを利用して内容を取得する.
        private const string strNewGroupXPath		    = "/FolderDesign/FolderList/New/@group";
        private const string strNewUserXPath 		    = "/FolderDesign/FolderList/New/@fixed";
        private const string strAddGroupXPath		    = "/FolderDesign/FolderList/Add/@group";
        private const string strAddUserXPath 		    = "/FolderDesign/FolderList/Add/@fixed";
        private const string strDeleteGroupXPath	    = "/FolderDesign/FolderList/Remove/@group";
        private const string strDeleteUserXPath 	    = "/FolderDesign/FolderList/Remove/@fixed";
        
        /// <summary>
        /// 取得：新建グループ設定
        /// 設定：新建グループ設定
        /// </summary>
        /// <value>新建グループ設定</value>
        public string strNewGroup
        {
            get
            {
                // The getter and setter use the same absolute XPath rooted at FolderDesign, so
                // each property reads back the node it writes.
                return this.getValue(strNewGroupXPath);
            }
            set
            {
                this.setValue(strNewGroupXPath, value);
            }
        }
        /// <summary>
        /// 取得：新建ユーザ設定
        /// 設定：新建ユーザ設定
        /// </summary>
        /// <value>新建ユーザ設定</value>
        public string strNewUser
        {
            get
            {
                return this.getValue(strNewUserXPath);
            }
            set
            {
                this.setValue(strNewUserXPath, value);
            }
        }
        /// <summary>
        /// 取得：追加グループ設定
        /// 設定：追加グループ設定
        /// </summary>
        /// <value>追加グループ設定</value>
        public string strAddGroup
        {
            get
            {
                return this.getValue(strAddGroupXPath);
            }
            set
            {
                this.setValue(strAddGroupXPath, value);
            }
        }
        /// <summary>
        /// 取得：追加ユーザ設定
        /// 設定：追加ユーザ設定
        /// </summary>
        /// <value>追加ユーザ設定</value>
        public string strAddUser
        {
            get
            {
                return this.getValue(strAddUserXPath);
            }
            set
            {
                this.setValue(strAddUserXPath, value);
            }
        }
        /// <summary>
        /// 取得：削除グループ設定
        /// 設定：削除グループ設定
        /// </summary>
        /// <value>削除グループ設定</value>
        public string strDeleteGroup
        {
            get
            {
                return this.getValue(strDeleteGroupXPath);
            }
            set
            {
                this.setValue(strDeleteGroupXPath, value);
            }
        }
        /// <summary>
        /// 取得：削除ユーザ設定
        /// 設定：削除ユーザ設定
        /// </summary>
        /// <value>削除ユーザ設定</value>
        public string strDeleteUser
        {
            get
            {
                return this.getValue(strDeleteUserXPath);
            }
            set
            {
                this.setValue(strDeleteUserXPath, value);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="xmlDoc">設定値を持ったXmlDocument</param>
        public CfgFdFolderDesign(XmlDocument xmlDoc)
            : base(xmlDoc)
        {
        }

        /// <summary>
        /// マージ処理適用ロック項目の取得
        /// </summary>
        /// <returns>ユーザー設定ロック項目名</returns>
        protected override Hashtable GetApplyItems()
        {
            // A new table is built on every call. Keys are names of this class's properties and
            // values are lock item names. Hashtable.Add throws ArgumentException on a repeated
            // key, so each property can appear only once. Only the three group properties are
            // listed; the fixed (User) properties take no part.
            Hashtable htItemName = new Hashtable();

            htItemName.Add("strNewGroup", "chkLockNew");
            htItemName.Add("strAddGroup", "chkLockAdd");
            htItemName.Add("strDeleteGroup", "chkLockRemove");

            return (htItemName);
        }

        /// <summary>
        /// マージ処理を適用する
        /// </summary>
        /// <param name="oSrc">上書き適用元</param>
        /// <param name="masterKey">ロックしているかどうか</param>
        /// <returns>true = 適用あり</returns>
        public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
        {
            // Adds nothing to the base merge: oSrc and masterKey are forwarded unchanged and the
            // base result is returned as is.
            return base.ApplyMerge(oSrc, masterKey);
        }
	}
}
