/*
 * Exposes the worktype-list options of an XML option document as typed properties. Each property
 * reads or writes one fixed XPath through the CfgDvElement helpers getValue, getUintValue and
 * setValue. Two nodes are covered: WorktypeList/WorktypeSetup with its PrimaryWorktype child, and
 * DisplayWorktypeList; both carry @group, @fixed, @transferLock and @transferValue attributes next
 * to their value. GetApplyItems ties each value or lock property to the name of a UI control,
 * pairing every setting with its transfer flag, and ApplyMerge hands merging to the base class.
 */
using System.Collections;
using System.Xml;

namespace OptionManagement
{
    /// <summary>
    /// Worktype listのOption設定項目定義クラス
    /// <para>DDS固有の設定項目を定義し、初期化する</para>
    /// <para>Administration/Worktype Lの項目を対象とする</para> 
    /// </summary>
    public class CfgDvElmtAdmWorktypeList : CfgDvElement
    {

        #region XPath定数定義

        private const string strWorktypeListSetupGroupXPath = "/Element/WorktypeList/WorktypeSetup/@group";
        private const string strWorktypeListSetupUserXPath = "/Element/WorktypeList/WorktypeSetup/@fixed";
        private const string strWorktypeListPrimaryWorktypeXPath = "/Element/WorktypeList/PrimaryWorktype";
        private const string strWorktypeListDisplayXPath = "/Element/DisplayWorktypeList";
        private const string strWorktypeListDisplayGroupXPath = "/Element/DisplayWorktypeList/@group";
        private const string strWorktypeListDisplayUserXPath = "/Element/DisplayWorktypeList/@fixed";
        private const string strTagWorktype          = "Worktype";

        private const string strWorktypeListSetupTransferLockXPath = "/Element/WorktypeList/WorktypeSetup/@transferLock";
        private const string strWorktypeListDisplayTransferLockXPath = "/Element/DisplayWorktypeList/@transferLock";

        private const string strWorktypeListSetupWorktypeTransferValueXPath = "/Element/WorktypeList/WorktypeSetup/@transferValue";
        private const string strWorktypeListDisplayTransferValueXPath = "/Element/DisplayWorktypeList/@transferValue";
        #endregion

        #region プロパティ定義

        /// <summary>
		/// WorktypeList_WorktypeSetup_グループロック情報
        /// </summary>
        public string strWorktypeListSetupGroup
        {
            get{return getValue(strWorktypeListSetupGroupXPath);}
            set{ setValue(strWorktypeListSetupGroupXPath,value); }
        }

        /// <summary>
        /// WorktypeList_WorktypeSetup_ユーザロック情報
        /// </summary>
        public string strWorktypeListSetupUser
        {
            get{return getValue(strWorktypeListSetupUserXPath);}
            set{ setValue(strWorktypeListSetupUserXPath,value); }
        }

        /// <summary>
        /// WorktypeList_WorktypeSetupのTransferLock( = @transferLock)
        /// </summary>
        public uint uiWorktypeListSetupTransferLock
        {
            // getUintValue turns the attribute text into a number, and the setter writes the
            // decimal form back, so setting 1 stores the text "1".
            get { return getUintValue(strWorktypeListSetupTransferLockXPath); }
            set { setValue(strWorktypeListSetupTransferLockXPath, value.ToString()); }
        }

        /// <summary>
        /// WorktypeList_WorktypeSetupのTransferValue( = @transferValue)
        /// </summary>
        public uint uiWorktypeListSetupWorktypeTransferValue
        {
            get { return getUintValue(strWorktypeListSetupWorktypeTransferValueXPath); }
            set { setValue(strWorktypeListSetupWorktypeTransferValueXPath, value.ToString()); }
        }

        /// <summary>
        /// プライマリWorktype
		/// </summary>
        public string strWorktypeListPrimaryWorktype
        {
            get { return getValue(strWorktypeListPrimaryWorktypeXPath); }
            set { setValue(strWorktypeListPrimaryWorktypeXPath, value); }
        }

        /// <summary>
		/// 「Author List」表示
        /// </summary>
        public uint uiWorktypeListDisplay
        {
            // This path selects the DisplayWorktypeList element itself, so the display flag is its
            // text content, beside the @group, @fixed, @transferLock and @transferValue attributes
            // on the same element.
            get { return getUintValue(strWorktypeListDisplayXPath); }
            set { setValue(strWorktypeListDisplayXPath, value.ToString()); }

        }

		/// <summary>
		/// DisplayWorktypeListのTransferLock( = @transferLock)
		/// </summary>
		public uint uiWorktypeListDisplayTransferLock
		{
			get { return getUintValue(strWorktypeListDisplayTransferLockXPath); }
			set { setValue(strWorktypeListDisplayTransferLockXPath, value.ToString()); }
		}

		/// <summary>
		/// DisplayWorktypeListのWorktypeTransferValue( = @transferValue)
		/// </summary>
		public uint uiWorktypeListDisplayTransferValue
		{
			get { return getUintValue(strWorktypeListDisplayTransferValueXPath); }
			set { setValue(strWorktypeListDisplayTransferValueXPath, value.ToString()); }
		}

		/// <summary>
		/// 「Select author on the device(グループロック)」
		/// </summary>
		public string strWorktypeListDisplayGroup
		{
			get{return getValue(strWorktypeListDisplayGroupXPath);}
			set{ setValue(strWorktypeListDisplayGroupXPath,value);}
		}

		/// <summary>
		/// 「Select author on the device(ユーザロック)」
		/// </summary>
		public string strWorktypeListDisplayUser
		{
			get{return getValue(strWorktypeListDisplayUserXPath);}
			set{ setValue(strWorktypeListDisplayUserXPath,value);}
		}

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="xmlDoc">Optionの初期値XML</param>
        public CfgDvElmtAdmWorktypeList(XmlDocument xmlDoc): base(xmlDoc) { }

		/// <summary>
		/// ボタンアクションのハッシュテーブルを生成する。
		/// </summary>
		/// <returns>ボタンアクションのハッシュテーブル</returns>
		protected override Hashtable GetApplyItems()
		{
			// Keys come from nameof, so they are the property names and follow any rename; values
			// are control names. Hashtable.Add throws ArgumentException on a repeated key, so each
			// property may be listed only once.
			Hashtable itemList = new Hashtable();

			// Each control gets two entries, the setting itself and its transfer flag; for
			// example, btnSetAsDefault covers both the primary worktype and the setup
			// transferValue.
			itemList.Add(nameof(strWorktypeListPrimaryWorktype), "btnSetAsDefault");
			itemList.Add(nameof(uiWorktypeListSetupWorktypeTransferValue), "btnSetAsDefault");

			// Lock checkboxes pair the @group text with the numeric @transferLock. The @fixed
			// properties strWorktypeListSetupUser and strWorktypeListDisplayUser have no entry in
			// this table.
			itemList.Add(nameof(strWorktypeListSetupGroup), "chkAuthorListLock");
			itemList.Add(nameof(uiWorktypeListSetupTransferLock), "chkAuthorListLock");

			itemList.Add(nameof(uiWorktypeListDisplay), "chkShowAuthorList");
			itemList.Add(nameof(uiWorktypeListDisplayTransferValue), "chkShowAuthorList");

			itemList.Add(nameof(strWorktypeListDisplayGroup), "chkSelectAuthorLock");
			itemList.Add(nameof(uiWorktypeListDisplayTransferLock), "chkSelectAuthorLock");

			return itemList;
		}

		/// <summary>
		/// ApplyMergeオーバーライド
		/// </summary>
		/// <param name="oSrc">オブジェクト（CfgElementBaseクラスからの派生クラスであること）</param>
		/// <param name="masterKey">マスターキー情報</param>
		/// <returns>true：不整合あり false：不整合なし</returns>
		public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
		{
            // Delegates unchanged, so the result and any inconsistency reported are those of the
            // base merge.
            return base.ApplyMerge(oSrc, masterKey);
		}
    }
}
