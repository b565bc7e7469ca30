/*
 * Exposes the mail lock and attachment settings of an Email XML document as properties bound to
 * fixed XPaths, read or written through the inherited getValue and setValue. The Add and Remove
 * entries each have a group and a fixed attribute, and the Attachment element has its own pair.
 * Two Attachment children hold a limit flag and a total size, both parsed as unsigned numbers.
 * GetApplyItems pairs the attachment properties with lock item names for merging, and ApplyMerge
 * passes straight to the CfgElementBase implementation.
 */
using System.Collections;
using System.Xml;

namespace OptionManagement
{
	/// <summary>
	/// CfgMfEmail の概要の説明です.
	/// </summary>
	/// <remarks>メール設定：メール追加・削除および添付ファイルの設定情報を格納する</remarks>
	public class CfgMfEmail : CfgElementBase
	{
		// プロキシを利用して内容を取得する.
		private const string strAddGroupXPath		= "/Email/Email/Add/@group";		// /Email/Email/Add/@group
		/// <summary>
		/// Email appears twice in these paths: as the root element and as a child of the same name
		/// holding Add and Remove. The fixed attribute backs each User property.
		/// </summary>
		private const string strAddUserXPath 		= "/Email/Email/Add/@fixed";		// /Email/Email/Add/@fixed
		private const string strDeleteGroupXPath	= "/Email/Email/Remove/@group";		// /Email/Email/Remove/@group
		private const string strDeleteUserXPath 	= "/Email/Email/Remove/@fixed";		// /Email/Email/Remove/@fixed

		private const string strAttachmentGroupXPath					= "/Email/Attachment/@group";					// /Email/Attachment/@group
		private const string strAttachmentUserXPath						= "/Email/Attachment/@fixed";					// /Email/Attachment/@fixed
		/// <summary>
		/// These paths select elements, not attributes: the value is the text of LimitAttachments
		/// or Size.
		/// </summary>
		private const string strAttachmentLimitAttachmentsXPath			= "/Email/Attachment/LimitAttachments";			// /Email/Attachment/LimitAttachments
		private const string strAttachmentSizeXPath						= "/Email/Attachment/Size";						// /Email/Attachment/Size
        /// <summary>
        /// 取得：追加グループ設定
        /// 設定：追加グループ設定
        /// </summary>
        /// <value>追加グループ設定</value>
        public string strAddGroup
        {
            get
            {
                return this.getValue( strAddGroupXPath );
            }
            set
            {
                this.setValue( strAddGroupXPath, value );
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
                return this.getValue( strAddUserXPath );
            }
            set
            {
                this.setValue( strAddUserXPath, value );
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
                return this.getValue( strDeleteGroupXPath );
            }
            set
            {
                this.setValue( strDeleteGroupXPath, value );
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
                return this.getValue( strDeleteUserXPath );
            }
            set
            {
                this.setValue( strDeleteUserXPath, value );
            }
        }

        /// <summary>
        /// 取得：添付ファイルロックグループ設定
        /// 設定：添付ファイルロックグループ設定
        /// </summary>
        /// <value>添付ファイルロックグループ設定</value>
        public string strAttachmentGroup
        {
            get
            {
                return this.getValue( strAttachmentGroupXPath );
            }
            set
            {
                this.setValue( strAttachmentGroupXPath, value );
            }
        }
        /// <summary>
        /// 取得：添付ファイルロックユーザ設定
        /// 設定：添付ファイルロックユーザ設定
        /// </summary>
        /// <value>添付ファイルロックユーザ設定</value>
        public string strAttachmentUser
        {
            get
            {
                return this.getValue( strAttachmentUserXPath );
            }
            set
            {
                this.setValue( strAttachmentUserXPath, value );
            }
        }

        /// <summary>
        /// 取得：添付できるファイル数を制限するか
        /// 設定：添付できるファイル数を制限するか
        /// </summary>
        /// <value>添付できるファイル数を制限するか<para><code>AttachmentLimitAttachments</code>enum</para></value>
        public uint uiAttachmentLimitAttachments
        {
			get
			{
				uint result;
				// Missing, empty, negative or non-numeric text makes TryParse fail, and the getter
				// then returns int.MaxValue, 2147483647, rather than 0. The doc comment names an
				// AttachmentLimitAttachments enum for the valid values.
				if (!uint.TryParse(this.getValue(strAttachmentLimitAttachmentsXPath), out result))
				{
					result = int.MaxValue;
				}
                return result;
            }
			set
			{
				// Written as decimal text, so a value set here reads back unchanged.
				this.setValue(strAttachmentLimitAttachmentsXPath, value.ToString());
			}
		}

        /// <summary>
        /// 取得：添付できる添付ファイルのトータルサイズ
        /// 設定：添付できる添付ファイルのトータルサイズ
        /// </summary>
        /// <value>添付できる添付ファイルのトータルサイズ (&gt;=0)</value>
        public uint uiAttachmentSize
        {
			get
			{
				uint result;
				// Same parse rule as the limit flag: an unreadable size reads as 2147483647, which
				// is also a valid size, so the two cannot be told apart from the result alone.
				if (!uint.TryParse(this.getValue(strAttachmentSizeXPath), out result))
				{
					result = int.MaxValue;
				}
                return result;
            }
			set
			{
				this.setValue(strAttachmentSizeXPath, value.ToString());
			}
		}

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="xmlDoc">設定値を持ったXmlDocument</param>
        public CfgMfEmail(XmlDocument xmlDoc) : base(xmlDoc)
        {
        }

        /// <summary>
        /// マージ処理適用ロック項目の取得
        /// </summary>
        /// <returns>ユーザー設定ロック項目名</returns>
        protected override Hashtable GetApplyItems()
        {
            // Built fresh on each call. Keys are this class's property names paired with lock item
            // names, and Hashtable.Add throws on a repeated key. Only the attachment limit, size
            // and group lock are listed; the Add, Remove and attachment user properties take no
            // part.
            Hashtable htItemName = new Hashtable();

            htItemName.Add("uiAttachmentLimitAttachments", "chkLimit");
            htItemName.Add("uiAttachmentSize", "updwnLimitSize");
            htItemName.Add("strAttachmentGroup", "chkLockAttachment");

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
			// Adds nothing to the base merge: both arguments are forwarded unchanged and the base
			// result is returned.
			return base.ApplyMerge(oSrc, masterKey);
        }
	}
}
