/*
 * Exposes an XML settings document as typed properties for several groups of administrator device
 * settings. Each property reads or writes one fixed XPath through the getValue, getUintValue and
 * setValue members inherited from CfgElementBase. CfgDvElement adds the type and id attributes of
 * the root Element node, and four subclasses add button, dictation, author list and display
 * settings. Most settings share one shape: group and fixed attributes read as strings,
 * transferLock and transferValue attributes read as unsigned numbers, and the setting value
 * itself. Each subclass maps its property names to control names in GetApplyItems and hands
 * merging to the base ApplyMerge. Only the button class first merges its nested function button
 * objects.
 */
using System.Collections;
using System.Xml;
using System.Text;

namespace OptionManagement {
    #region Dynamic要素クラス
    /// <summary>
    ///  Dynamic要素クラス
    ///  契約情報の設定
    /// </summary>
    public abstract class CfgDvElement : CfgElementBase {
        /// <summary>
        /// Hands the document to CfgElementBase, and every getValue and setValue call in these
        /// classes goes through it. The class itself holds no fields, so each property read goes
        /// back to the document rather than to a cached copy.
        /// </summary>
        public CfgDvElement(XmlDocument xmlDoc)
            : base(xmlDoc) {
        }

        #region 共通プロパティ
        /// <summary>
        /// The path is absolute from the document root, so it matches the type attribute only when
        /// the root node is named Element.
        /// </summary>
        private const string cstrElementTypeXPath = @"/Element/@type";
        /// <summary>
        /// 要素のtype属性を取得/設定します。
        /// </summary>
        public uint uiType {
            get {
                // TryParse assigns its out argument on every call, so this starting value is
                // always replaced before the getter returns.
                uint ulRet = 0xFFFFFFFF;
                // Only an unsigned decimal in range parses. "12" yields 12, while "-1", "abc", a
                // null string or a number above 4294967295 fail and fall through to 0x7FFFFFFF
                // (2147483647).
                if (!uint.TryParse(this.getValue(cstrElementTypeXPath),out ulRet))
                {
                    ulRet = 0x7FFFFFFF;
                }
                return ulRet;
            }
            set {
                // Written as decimal text, so any number set here reads back unchanged. Setting
                // 0x7FFFFFFF, however, reads back the same as an attribute that failed to parse.
                this.setValue(cstrElementTypeXPath, value.ToString());
            }
        }

        /// <summary>
        /// Absolute path to the id attribute of the root Element node; it is parsed by the same
        /// rules as the type attribute.
        /// </summary>
        private const string cstrElementIdXPath = @"/Element/@id";
        /// <summary>
        /// 要素のid属性を取得/設定します。
        /// </summary>
        public uint uiId {
            get {
                uint ulRet = 0xFFFFFFFF;
                // Same parsing rule as the type getter: an empty or non-numeric id such as "" or
                // "x1" gives 0x7FFFFFFF rather than throwing.
                if (!uint.TryParse(this.getValue(cstrElementIdXPath), out ulRet)) {
                    ulRet = 0x7FFFFFFF;
                }
                return ulRet;
            }
            set {
                // Stores the id as decimal text; the getter parses it back, so 5 is written as "5"
                // and read as 5.
                this.setValue(cstrElementIdXPath, value.ToString());
            }
        }
        #endregion
    }
    #endregion

    #region Dyanmic要素クラス 管理者設定 ボタン操作
    /// <summary>
    ///  Dynamic要素クラス
    ///  ボタン操作の設定
    /// </summary>
    public class CfgDvElmtAdmButton : CfgDvElement {
        /// <summary>
        /// Button settings live in three sections under Element: SlideSwitch, FunctionButton
        /// (holding a FunctionButtonList with F1 to F3 entries) and RecMode. Each section carries
        /// group, fixed and transferLock attributes, a value element, and a transferValue attribute
        /// on that value element.
        /// </summary>
        public CfgDvElmtAdmButton(XmlDocument xmlDoc)
            : base(xmlDoc) {
        }
        #region プロパティ
        /// <summary>
        /// The group attribute is returned as raw text from getValue with no parsing, unlike the
        /// transferLock and value properties, which go through getUintValue.
        /// </summary>
        private const string strButtonCustomizeGroupXPath = @"/Element/SlideSwitch/@group";
        /// <summary>
        /// グループで設定したスライドスイッチの割り当てを必要にします。、を取得/設定します。
        /// </summary>
        public string strButtonCustomizeGroup {
            get {
                return this.getValue(strButtonCustomizeGroupXPath);
            }
            set {
                this.setValue(strButtonCustomizeGroupXPath, value);
            }
        }

        /// <summary>
        /// The fixed attribute is handled like group, as plain text, and it has no entry in
        /// GetApplyItems.
        /// </summary>
        private const string strButtonCustomizeUserXPath = @"/Element/SlideSwitch/@fixed";
        /// <summary>
        /// グループ化をユーザーに強制するを取得/設定します。
        /// </summary>
        public string strButtonCustomizeUser {
            get {
                return this.getValue(strButtonCustomizeUserXPath);
            }
            set {
                this.setValue(strButtonCustomizeUserXPath, value);
            }
        }

        /// <summary>
        /// Read through the inherited getUintValue and written as decimal text via setValue. A
        /// value set here therefore comes back as the same number.
        /// </summary>
        private const string strButtonCustomizeTransferLockXPath = @"/Element/SlideSwitch/@transferLock";
        /// <summary>
        /// グループで設定したスライドスイッチの割り当てを必要にします。を取得/設定します。
        /// </summary>
        public uint uiSlideButtonTransferLock {
            get {
                return this.getUintValue(strButtonCustomizeTransferLockXPath);
            }
            set {
                this.setValue(strButtonCustomizeTransferLockXPath, value.ToString());
            }
        }

        /// <summary>
        /// The slide switch value is the text of the SlideButtonType child element, not an
        /// attribute of SlideSwitch. Its transferValue is an attribute on that same child.
        /// </summary>
        private const string strSlideButtonXPath = @"/Element/SlideSwitch/SlideButtonType";
        /// <summary>
        /// スライドスイッチの割り当てを取得/設定します。
        /// </summary>
        public uint uiSlideButton {
            get {
                return this.getUintValue(strSlideButtonXPath);
            }
            set {
                this.setValue(strSlideButtonXPath, value.ToString());
            }
        }

        /// <summary>
        /// Attribute on the SlideButtonType element whose text holds uiSlideButton, so both values
        /// sit on one node.
        /// </summary>
        private const string strSlideButtonTransferValueXPath = @"/Element/SlideSwitch/SlideButtonType/@transferValue";
        /// <summary>
        /// グループで選択して、スライドスイッチの割り当てを許可する-操作組み合わせの割り当て割り当てを取得/設定します。
        /// </summary>
        public uint uiSlideButtonTransferValue {
            get {
                return this.getUintValue(strSlideButtonTransferValueXPath);
            }
            set {
                this.setValue(strSlideButtonTransferValueXPath, value.ToString());
            }
        }
        /// <summary>
        /// Same group/fixed/transferLock pattern as SlideSwitch, but on the FunctionButton section.
        /// </summary>
        private const string strFunctionButtonGroupXPath = @"/Element/FunctionButton/@group";
        /// <summary>
        /// グループで設定したFunction操作の割り当てを必要にします。を取得/設定します。
        /// </summary>
        public string strFunctionButtonGroup {
            get {
                return this.getValue(strFunctionButtonGroupXPath);
            }
            set {
                this.setValue(strFunctionButtonGroupXPath, value);
            }
        }

        private const string strFunctionButtonUserXPath = @"/Element/FunctionButton/@fixed";
        /// <summary>
        /// グループ化をユーザーに強制するを取得/設定します。
        /// </summary>
        public string strFunctionButtonUser {
            get {
                return this.getValue(strFunctionButtonUserXPath);
            }
            set {
                this.setValue(strFunctionButtonUserXPath, value);
            }
        }

        /// <summary>
        /// transferLock for the whole FunctionButton section; it covers all three buttons together,
        /// not each button separately.
        /// </summary>
        private const string strFunctionButtonTransferLockXPath = @"/Element/FunctionButton/@transferLock";
        /// <summary>
        /// グループから設定機能ボタンの割り当てを必要にします。を取得/設定します。
        /// </summary>
        public uint uiFunctionButtonTransferLock {
            get {
                return this.getUintValue(strFunctionButtonTransferLockXPath);
            }
            set {
                this.setValue(strFunctionButtonTransferLockXPath, value.ToString());
            }
        }

        private const string strFunctionButtonListXPath = @"/Element/FunctionButton/FunctionButtonList";

        /// <summary>
        /// Each template has a {0} placeholder that is filled with a button tag. For example,
        /// formatting this one with F2 gives /Element/FunctionButton/FunctionButtonList/F2/NEWMode,
        /// whose text is that button's NEW mode value.
        /// </summary>
        private const string strFunctionButton_NEWXPath = @"/Element/FunctionButton/FunctionButtonList/{0}/NEWMode";
        private const string strFunctionButton_STOPXPath = @"/Element/FunctionButton/FunctionButtonList/{0}/STOPMode";
        private const string strFunctionButton_RECXPath = @"/Element/FunctionButton/FunctionButtonList/{0}/RECMode";
        private const string strFunctionButton_PLAYXPath = @"/Element/FunctionButton/FunctionButtonList/{0}/PLAYMode";

        /// <summary>
        /// Tags that are substituted into the templates; they are the child element names under
        /// FunctionButtonList.
        /// </summary>
        private const string strTagF1 = @"F1";
        private const string strTagF2 = @"F2";
        private const string strTagF3 = @"F3";

        /// <summary>
        /// transferValue attributes for the same four mode elements, filled in per button the same
        /// way as the value templates.
        /// </summary>
        private const string strFunctionButton_NEWTransferValueXPath = @"/Element/FunctionButton/FunctionButtonList/{0}/NEWMode/@transferValue";
        private const string strFunctionButton_STOPTransferValueXPath = @"/Element/FunctionButton/FunctionButtonList/{0}/STOPMode/@transferValue";
        private const string strFunctionButton_RECTransferValueXPath = @"/Element/FunctionButton/FunctionButtonList/{0}/RECMode/@transferValue";
        private const string strFunctionButton_PLAYTransferValueXPath = @"/Element/FunctionButton/FunctionButtonList/{0}/PLAYMode/@transferValue";

        /// <summary>
        /// The member names are turned into text in ApplyMerge to build keys such as NewF1 or
        /// PlayF3. Renaming a member changes those keys.
        /// </summary>
        private enum Keys {
            New,
            Stop,
            Rec,
            Play,
        }
        /// <summary>
        /// Fills the placeholder with part, then reads the resulting path through the
        /// single-argument getUintValue. For example, strFunctionButton_RECXPath with F3 reads
        /// /Element/FunctionButton/FunctionButtonList/F3/RECMode.
        /// </summary>
        private uint getUintValue(string path,string part) {
            StringBuilder pathSb = new StringBuilder();
            pathSb.AppendFormat(path, part);
            return this.getUintValue(pathSb.ToString());
        }
        /// <summary>
        /// Write counterpart of the overload above: it fills the placeholder, then writes the
        /// number as decimal text through setValue.
        /// </summary>
        private void setUintValue(string path, string part,uint value) {
            StringBuilder pathSb = new StringBuilder();
            pathSb.AppendFormat(path, part);
            this.setValue(pathSb.ToString(),value.ToString());
        }

        /// <summary>
        /// Builds a new CfgDvFunctionButton for the requested button and fills its eight fields
        /// (value and transferValue for each of NEW, STOP, REC and PLAY) from that button's
        /// entries. Because a new object is created on every call, edits to the returned object
        /// reach the document only when it is passed back through SetCfgDvFunctionButton.
        /// </summary>
        private CfgDvFunctionButton GetCfgDvFunctionButton(CfgDvFunctionButton.FuncBtn btn) {
            CfgDvFunctionButton clsFncBtn = null;
            string strFuncBtn = string.Empty;
            // The switch chooses both the constructor argument and the tag that selects the
            // button's element. The object and tag are assigned only in the F1, F2 and F3 cases.
            switch (btn) {
                case CfgDvFunctionButton.FuncBtn.F1:
                    clsFncBtn = new CfgDvFunctionButton(CfgDvFunctionButton.FuncBtn.F1);
                    strFuncBtn = strTagF1;
                    break;
                case CfgDvFunctionButton.FuncBtn.F2:
                    clsFncBtn = new CfgDvFunctionButton(CfgDvFunctionButton.FuncBtn.F2);
                    strFuncBtn = strTagF2;
                    break;
                case CfgDvFunctionButton.FuncBtn.F3:
                    clsFncBtn = new CfgDvFunctionButton(CfgDvFunctionButton.FuncBtn.F3);
                    strFuncBtn = strTagF3;
                    break;
            }
            // Each of the eight reads builds its own path and queries the document separately; the
            // order has no effect on the result.
            clsFncBtn.uiNew = this.getUintValue(strFunctionButton_NEWXPath, strFuncBtn);
            clsFncBtn.uiNewTransferValue = this.getUintValue(strFunctionButton_NEWTransferValueXPath, strFuncBtn);
            clsFncBtn.uiStop = this.getUintValue(strFunctionButton_STOPXPath, strFuncBtn);
            clsFncBtn.uiStopTransferValue = this.getUintValue(strFunctionButton_STOPTransferValueXPath, strFuncBtn);
            clsFncBtn.uiRec = this.getUintValue(strFunctionButton_RECXPath, strFuncBtn);
            clsFncBtn.uiRecTransferValue = this.getUintValue(strFunctionButton_RECTransferValueXPath, strFuncBtn);
            clsFncBtn.uiPlay = this.getUintValue(strFunctionButton_PLAYXPath, strFuncBtn);
            clsFncBtn.uiPlayTransferValue = this.getUintValue(strFunctionButton_PLAYTransferValueXPath, strFuncBtn);

            return clsFncBtn;
        }
        /// <summary>
        /// Writes all eight fields of clsFncBtn under the chosen button's element, whether or not
        /// they changed. The object's values therefore replace that button's eight entries as a
        /// whole.
        /// </summary>
        private void SetCfgDvFunctionButton(CfgDvFunctionButton.FuncBtn btn,CfgDvFunctionButton clsFncBtn) {
            string strFuncBtn = string.Empty;
            // Resolves the tag the same way the getter does, so a button read and written with the
            // same enum value addresses the same element.
            switch (btn) {
                case CfgDvFunctionButton.FuncBtn.F1:
                    strFuncBtn = strTagF1;
                    break;
                case CfgDvFunctionButton.FuncBtn.F2:
                    strFuncBtn = strTagF2;
                    break;
                case CfgDvFunctionButton.FuncBtn.F3:
                    strFuncBtn = strTagF3;
                    break;
            }
            // Values and transferValues are written in pairs per mode. Each write formats its own
            // path, so no state carries over between these calls.
            this.setUintValue(strFunctionButton_NEWXPath, strFuncBtn, clsFncBtn.uiNew);
            this.setUintValue(strFunctionButton_NEWTransferValueXPath, strFuncBtn, clsFncBtn.uiNewTransferValue);
            this.setUintValue(strFunctionButton_STOPXPath, strFuncBtn, clsFncBtn.uiStop);
            this.setUintValue(strFunctionButton_STOPTransferValueXPath, strFuncBtn, clsFncBtn.uiStopTransferValue);
            this.setUintValue(strFunctionButton_RECXPath, strFuncBtn, clsFncBtn.uiRec);
            this.setUintValue(strFunctionButton_RECTransferValueXPath, strFuncBtn, clsFncBtn.uiRecTransferValue);
            this.setUintValue(strFunctionButton_PLAYXPath, strFuncBtn, clsFncBtn.uiPlay);
            this.setUintValue(strFunctionButton_PLAYTransferValueXPath, strFuncBtn, clsFncBtn.uiPlayTransferValue);

        }
        /// <summary>
        /// Reading returns a snapshot, and assigning writes one back. To change a single mode, read
        /// the object, edit it, and assign it again; ApplyMerge uses this same pattern.
        /// </summary>
        public CfgDvFunctionButton clsFncBtnF1 {
            get {
                return GetCfgDvFunctionButton(CfgDvFunctionButton.FuncBtn.F1);
            }
            set {
                SetCfgDvFunctionButton(CfgDvFunctionButton.FuncBtn.F1, value);
            }
        }
        /// <summary>
        /// Same snapshot behaviour as clsFncBtnF1, for the F2 element.
        /// </summary>
        public CfgDvFunctionButton clsFncBtnF2 {
            get {
                return GetCfgDvFunctionButton(CfgDvFunctionButton.FuncBtn.F2);
            }
            set {
                SetCfgDvFunctionButton(CfgDvFunctionButton.FuncBtn.F2, value);
            }
        }
        /// <summary>
        /// Same snapshot behaviour as clsFncBtnF1, for the F3 element.
        /// </summary>
        public CfgDvFunctionButton clsFncBtnF3 {
            get {
                return GetCfgDvFunctionButton(CfgDvFunctionButton.FuncBtn.F3);
            }
            set {
                SetCfgDvFunctionButton(CfgDvFunctionButton.FuncBtn.F3, value);
            }
        }

        /// <summary>
        /// RecMode follows the section pattern, with its value in the RecButtonMode child.
        /// </summary>
        private const string strRecButtonModeGroupXPath = @"/Element/RecMode/@group";
        /// <summary>
        /// グループで設定した[Stop]ボタン動作設定の割り当てを必要にします。を取得/設定します。
        /// </summary>
        public string strRecButtonModeGroup {
            get {
                return this.getValue(strRecButtonModeGroupXPath);
            }
            set {
                this.setValue(strRecButtonModeGroupXPath, value);
            }
        }

        private const string strRecButtonModeUserXPath = @"/Element/RecMode/@fixed";
        /// <summary>
        /// グループ化をユーザーに強制するを取得/設定します。
        /// </summary>
        public string strRecButtonModeUser {
            get {
                return this.getValue(strRecButtonModeUserXPath);
            }
            set {
                this.setValue(strRecButtonModeUserXPath, value);
            }
        }

        /// <summary>
        /// transferLock on the RecMode section, read as an unsigned number.
        /// </summary>
        private const string strRecButtonModeTransferLockXPath = @"/Element/RecMode/@transferLock";
        /// <summary>
        /// グループから設定[Stop]ボタン動作設定の割り当てを必要にします。を取得/設定します。
        /// </summary>
        public uint uiRecButtonModeTransferLock {
            get {
                return this.getUintValue(strRecButtonModeTransferLockXPath);
            }
            set {
                this.setValue(strRecButtonModeTransferLockXPath, value.ToString());
            }
        }
        /// <summary>
        /// Text of the RecButtonMode element under RecMode. The transferValue attribute on this
        /// same element backs uiRecButtonModeTransferValue.
        /// </summary>
        private const string strRecButtonModeXPath = @"/Element/RecMode/RecButtonMode";
        /// <summary>
        /// [Stop]ボタン動作設定を取得/設定します。
        /// </summary>
        public uint uiRecButtonMode {
            get {
                return this.getUintValue(strRecButtonModeXPath);
            }
            set {
                this.setValue(strRecButtonModeXPath, value.ToString());
            }
        }

        private const string strRecButtonModeTransferValueXPath = @"/Element/RecMode/RecButtonMode/@transferValue";
        /// <summary>
        /// グループで選択して操作の割り当て-[Stop]ボタン動作設定の割り当て設定を取得/設定します。
        /// </summary>
        public uint uiRecButtonModeTransferValue {
            get {
                return this.getUintValue(strRecButtonModeTransferValueXPath);
            }
            set {
                this.setValue(strRecButtonModeTransferValueXPath, value.ToString());
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// Maps property names of this class to control names. A value and its transferValue share
        /// one control (for example, both slide switch properties map to grpSlideButton), and a
        /// group string shares a control with its transferLock. Hashtable.Add throws
        /// ArgumentException on a duplicate key, so each property name may appear only once, though
        /// control names repeat. The fixed properties, uiType and uiId have no entry.
        /// </summary>
        protected override Hashtable GetApplyItems() {
            Hashtable hashApplyItems = new Hashtable();
            // スライドスイッチの割り当てコンボ
            hashApplyItems.Add("uiSlideButton", "grpSlideButton");
            hashApplyItems.Add("uiSlideButtonTransferValue", "grpSlideButton");
            // スライドスイッチの割り当てチェック
            hashApplyItems.Add("strButtonCustomizeGroup", "chkSlideButtonLock");
            hashApplyItems.Add("uiSlideButtonTransferLock", "chkSlideButtonLock");
            // Function操作の割り当て設定
            hashApplyItems.Add("clsFncBtnF1", "dgrdFunctionButton@Lock");
            hashApplyItems.Add("clsFncBtnF2", "dgrdFunctionButton@Lock");
            hashApplyItems.Add("clsFncBtnF3", "dgrdFunctionButton@Lock");
            // Function操作の割り当てチェック
            hashApplyItems.Add("strFunctionButtonGroup", "chkFunctionButtonLock");
            hashApplyItems.Add("uiFunctionButtonTransferLock", "chkFunctionButtonLock");
            //  Stop ボタン動作設定
            hashApplyItems.Add("uiRecButtonMode", "chkRecMode");
            hashApplyItems.Add("uiRecButtonModeTransferValue", "chkRecMode");
            //  Stop ボタン動作設定の割り当てチェック
            hashApplyItems.Add("strRecButtonModeGroup", "chkRecModeLock");
            hashApplyItems.Add("uiRecButtonModeTransferLock", "chkRecModeLock");
            return hashApplyItems;
        }
        /// <summary>
        /// Returns false without touching the document when oSrc is not a CfgDvElmtAdmButton.
        /// Otherwise it merges the three function button objects in turn, then returns whatever the
        /// base ApplyMerge returns for the same source and masterKey.
        /// </summary>
        public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey) {
            CfgDvElmtAdmButton objSrc;
            // The is test also accepts any subclass of CfgDvElmtAdmButton; any other
            // CfgElementBase is rejected here.
            if (oSrc is CfgDvElmtAdmButton) {
                objSrc = (CfgDvElmtAdmButton)oSrc;
            } else {
                return false;
            }
            // 個別Mergeだとロジックが大変なことになりそうなので、
            // 今回は、PropertysAccess.Mergeを使用して、
            // プロパティ名に応じた設定先を作成し、そちらに対しマージを行って、対象のプロパティに値を再セットする
            for (int i = 1; i <= 3; i++) {
                // A new table per button is needed because adding the same keys twice to one
                // Hashtable would throw. It maps each of the eight CfgDvFunctionButton property
                // names to a key of mode name plus button number. With i = 2, uiStop and
                // uiStopTransferValue both map to StopF2, and uiPlay and uiPlayTransferValue to
                // PlayF2.
                Hashtable hashOverridePropInfoNames = new Hashtable();
                // Enum ToString yields the member name, so with i = 1 this builds "New" + "F" +
                // "1", which is NewF1.
                string strTypeValue = Keys.New.ToString() + "F" + i.ToString();
                hashOverridePropInfoNames.Add("uiNew", strTypeValue);
                hashOverridePropInfoNames.Add("uiNewTransferValue", strTypeValue);

                strTypeValue = Keys.Stop.ToString() + "F" + i.ToString();
                hashOverridePropInfoNames.Add("uiStop", strTypeValue);
                hashOverridePropInfoNames.Add("uiStopTransferValue", strTypeValue);

                strTypeValue = Keys.Rec.ToString() + "F" + i.ToString();
                hashOverridePropInfoNames.Add("uiRec", strTypeValue);
                hashOverridePropInfoNames.Add("uiRecTransferValue", strTypeValue);

                strTypeValue = Keys.Play.ToString() + "F" + i.ToString();
                hashOverridePropInfoNames.Add("uiPlay", strTypeValue);
                hashOverridePropInfoNames.Add("uiPlayTransferValue", strTypeValue);
                // Each case takes separate snapshots of this object's button and the source's
                // button for the current i, so the two objects do not share state with the
                // document or each other.
                switch (i) {
                    case 1:
                        CfgDvFunctionButton thisBtnsF1 = this.clsFncBtnF1;
                        CfgDvFunctionButton srcBtnsF1 = objSrc.clsFncBtnF1;
                        // After Merge runs on the snapshot, the next line assigns it back. The
                        // getter builds a new object on every read, so any change Merge makes to
                        // thisBtnsF1 would otherwise be lost.
                        PropertysAccess.Merge(thisBtnsF1, srcBtnsF1, masterKey, hashOverridePropInfoNames);
                        this.clsFncBtnF1 = thisBtnsF1;
                        break;
                    case 2:
                        CfgDvFunctionButton thisBtnsF2 = this.clsFncBtnF2;
                        CfgDvFunctionButton srcBtnsF2 = objSrc.clsFncBtnF2;
                        // Same read, merge and write-back sequence, for F2 with keys ending in F2.
                        PropertysAccess.Merge(thisBtnsF2, srcBtnsF2, masterKey, hashOverridePropInfoNames);
                        this.clsFncBtnF2 = thisBtnsF2;
                        break;
                    case 3:
                        CfgDvFunctionButton thisBtnsF3 = this.clsFncBtnF3;
                        CfgDvFunctionButton srcBtnsF3 = objSrc.clsFncBtnF3;
                        // Same read, merge and write-back sequence, for F3 with keys ending in F3.
                        PropertysAccess.Merge(thisBtnsF3, srcBtnsF3, masterKey, hashOverridePropInfoNames);
                        this.clsFncBtnF3 = thisBtnsF3;
                        break;
                }
            }
            // Runs only after all three button objects have been written back, so the base merge
            // sees a document that already holds the merged function button values.
            return base.ApplyMerge(oSrc, masterKey);
        }
        #endregion
    }
    #endregion

    #region Dyanmic要素クラス 管理者設定 口述設定
    /// <summary>
    ///  Dynamic要素クラス
    ///  口述設定の設定
    /// </summary>
    public class CfgDvElmtAdmDictation : CfgDvElement {
        /// <summary>
        /// Dictation settings live in the DSSMode, RecordingBehavior and DownloadFile sections.
        /// Unlike the button sections, each setting value is the text of the section element
        /// itself, and group, fixed, transferLock and transferValue are attributes on that same
        /// element.
        /// </summary>
        public CfgDvElmtAdmDictation(XmlDocument xmlDoc)
            : base(xmlDoc) {
        }

        #region プロパティ
        /// <summary>
        /// Group attribute of DSSMode, kept as raw text and paired in GetApplyItems with the
        /// DSSMode transferLock under chkDSSModeLock.
        /// </summary>
        private const string strDSSModeGroupXPath = @"/Element/DSSMode/@group";
        /// <summary>
        /// グループで設定したStop のモードの割り当てを必要にします。を取得/設定します。
        /// </summary>
        public string strDSSModeGroup {
            get {
                return this.getValue(strDSSModeGroupXPath);
            }
            set {
                this.setValue(strDSSModeGroupXPath, value);
            }
        }

        private const string strDSSModeUserXPath = @"/Element/DSSMode/@fixed";
        /// <summary>
        /// グループ化をユーザーに強制するを取得/設定します。
        /// </summary>
        public string strDSSModeUser {
            get {
                return this.getValue(strDSSModeUserXPath);
            }
            set {
                this.setValue(strDSSModeUserXPath, value);
            }
        }

        private const string strDSSModeTransferLockXPath = @"/Element/DSSMode/@transferLock";
        /// <summary>
        /// グループから設定Stop のモードの割り当てを必要にします。を取得/設定します。
        /// </summary>
        public uint uiDSSModeTransferLock {
            get {
                return this.getUintValue(strDSSModeTransferLockXPath);
            }
            set {
                this.setValue(strDSSModeTransferLockXPath, value.ToString());
            }
        }

        /// <summary>
        /// Same node that carries the group, fixed, transferLock and transferValue attributes
        /// above; here its text content is read as an unsigned number.
        /// </summary>
        private const string strDSSModeXPath = @"/Element/DSSMode";
        /// <summary>
        /// Stop のモードを取得/設定します。
        /// </summary>
        public uint uiDSSMode {
            get {
                return this.getUintValue(strDSSModeXPath);
            }
            set {
                this.setValue(strDSSModeXPath, value.ToString());
            }
        }

        private const string strDSSModeTransferValueXPath = @"/Element/DSSMode/@transferValue";
        /// <summary>
        /// グループで選択して操作の割り当て-Stop のモードの割り当て設定を取得/設定します。
        /// </summary>
        public uint uiDSSModeTransferValue {
            get {
                return this.getUintValue(strDSSModeTransferValueXPath);
            }
            set {
                this.setValue(strDSSModeTransferValueXPath, value.ToString());
            }
        }

        /// <summary>
        /// RecordingBehavior follows the same single-element layout as DSSMode, with all attributes
        /// and the value on one node.
        /// </summary>
        private const string strRecordingModeGroupXPath = @"/Element/RecordingBehavior/@group";
        /// <summary>
        /// グループで設定した[Record]ボタン動作設定の割り当てを必要にします。を取得/設定します。
        /// </summary>
        public string strRecordingModeGroup {
            get {
                return this.getValue(strRecordingModeGroupXPath);
            }
            set {
                this.setValue(strRecordingModeGroupXPath, value);
            }
        }

        private const string strRecordingModeUserXPath = @"/Element/RecordingBehavior/@fixed";
        /// <summary>
        /// グループ化をユーザーに強制するを取得/設定します。
        /// </summary>
        public string strRecordingModeUser {
            get {
                return this.getValue(strRecordingModeUserXPath);
            }
            set {
                this.setValue(strRecordingModeUserXPath, value);
            }
        }

        private const string strRecordingModeTransferLockXPath = @"/Element/RecordingBehavior/@transferLock";
        /// <summary>
        /// グループから設定[Record]ボタン動作設定の割り当てを必要にします。を取得/設定します。
        /// </summary>
        public uint uiRecordingModeTransferLock {
            get {
                return this.getUintValue(strRecordingModeTransferLockXPath);
            }
            set {
                this.setValue(strRecordingModeTransferLockXPath, value.ToString());
            }
        }

        /// <summary>
        /// Text of the RecordingBehavior element, read as an unsigned number through getUintValue.
        /// </summary>
        private const string strRecordingModeXPath = @"/Element/RecordingBehavior";
        /// <summary>
        /// [Record]ボタン動作設定を取得/設定します。
        /// </summary>
        public uint uiRecordingMode {
            get {
                return this.getUintValue(strRecordingModeXPath);
            }
            set {
                this.setValue(strRecordingModeXPath, value.ToString());
            }
        }

        private const string strRecordingModeTransferValueXPath = @"/Element/RecordingBehavior/@transferValue";
        /// <summary>
        /// グループで選択して操作の割り当て-[Record]ボタン動作設定の割り当て設定を取得/設定します。
        /// </summary>
        public uint uiRecordingModeTransferValue {
            get {
                return this.getUintValue(strRecordingModeTransferValueXPath);
            }
            set {
                this.setValue(strRecordingModeTransferValueXPath, value.ToString());
            }
        }

        /// <summary>
        /// DownloadFile uses the same single-element layout: attributes and value share the node.
        /// </summary>
        private const string strDownloadFileGroupXPath = @"/Element/DownloadFile/@group";
        /// <summary>
        /// グループで設定したダウンロード・ファイルストレージの設定の割り当てを必要にします。を取得/設定します。
        /// </summary>
        public string strDownloadFileGroup {
            get {
                return this.getValue(strDownloadFileGroupXPath);
            }
            set {
                this.setValue(strDownloadFileGroupXPath, value);
            }
        }

        private const string strDownloadFileUserXPath = @"/Element/DownloadFile/@fixed";
        /// <summary>
        /// グループ化をユーザーに強制するを取得/設定します。
        /// </summary>
        public string strDownloadFileUser {
            get {
                return this.getValue(strDownloadFileUserXPath);
            }
            set {
                this.setValue(strDownloadFileUserXPath, value);
            }
        }

        private const string strDownloadFileTransferLockXPath = @"/Element/DownloadFile/@transferLock";
        /// <summary>
        /// グループから設定ダウンロード・ファイルストレージの設定の割り当てを必要にします。を取得/設定します。
        /// </summary>
        public uint uiDownloadFileTransferLock {
            get {
                return this.getUintValue(strDownloadFileTransferLockXPath);
            }
            set {
                this.setValue(strDownloadFileTransferLockXPath, value.ToString());
            }
        }

        /// <summary>
        /// Text of the DownloadFile element itself, the node that carries the attributes above.
        /// </summary>
        private const string strDownloadFileXPath = @"/Element/DownloadFile";
        /// <summary>
        /// ダウンロード・ファイルストレージの設定を取得/設定します。
        /// </summary>
        public uint uiDownloadFile {
            get {
                return this.getUintValue(strDownloadFileXPath);
            }
            set {
                this.setValue(strDownloadFileXPath, value.ToString());
            }
        }

        private const string strDownloadFileTransferValueXPath = @"/Element/DownloadFile/@transferValue";
        /// <summary>
        /// グループで選択して操作の割り当て-ダウンロード・ファイルストレージの設定の割り当て設定を取得/設定します。
        /// </summary>
        public uint uiDownloadFileTransferValue {
            get {
                return this.getUintValue(strDownloadFileTransferValueXPath);
            }
            set {
                this.setValue(strDownloadFileTransferValueXPath, value.ToString());
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// Maps each value property and its transferValue to one combo control, and each group
        /// string and its transferLock to one lock check control. As in the button class, the fixed
        /// properties are not listed, and every key may be added only once.
        /// </summary>
        protected override Hashtable GetApplyItems() {
            Hashtable hashApplyItems = new Hashtable();
            // Stop のモードコンボ
            hashApplyItems.Add("uiDSSMode", "grpDSSMode");
            hashApplyItems.Add("uiDSSModeTransferValue", "grpDSSMode");
            //  Stop のモードチェック
            hashApplyItems.Add("strDSSModeGroup", "chkDSSModeLock");
            hashApplyItems.Add("uiDSSModeTransferLock", "chkDSSModeLock");
            //  [Record]ボタン動作設定コンボ
            hashApplyItems.Add("uiRecordingMode", "grpRecordingMode");
            hashApplyItems.Add("uiRecordingModeTransferValue", "grpRecordingMode");
            //  [Record]ボタン動作設定チェック
            hashApplyItems.Add("strRecordingModeGroup", "chkRecordingModeLock");
            hashApplyItems.Add("uiRecordingModeTransferLock", "chkRecordingModeLock");
            //  ダウンロード・ファイルストレージの設定コンボ
            hashApplyItems.Add("uiDownloadFile", "grpDownloadFile");
            hashApplyItems.Add("uiDownloadFileTransferValue", "grpDownloadFile");
            //  ダウンロード・ファイルストレージの設定チェック
            hashApplyItems.Add("strDownloadFileGroup", "chkDownloadFileLock");
            hashApplyItems.Add("uiDownloadFileTransferLock", "chkDownloadFileLock");

            return hashApplyItems;
        }
        /// <summary>
        /// Adds no step of its own and does no type check on oSrc; the result and any document
        /// change come entirely from the base ApplyMerge.
        /// </summary>
        public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey) {

            return base.ApplyMerge(oSrc, masterKey);
        }
        #endregion
    }
    #endregion

    #region Dyanmic要素クラス 管理者設定 作成者リスト
    /// <summary>
    ///  Dynamic要素クラス
    ///  作成者リストの設定
    /// </summary>
    public class CfgDvElmtAdmAuthorList : CfgDvElement {
        /// <summary>
        /// Author list settings split across two sections. AuthorList holds the AuthorSetup
        /// attributes and the PrimaryAuthor text, while DisplayAuthorList, a sibling of AuthorList
        /// under Element, holds the display value as its own text along with its attributes.
        /// </summary>
        public CfgDvElmtAdmAuthorList(XmlDocument xmlDoc)
            : base(xmlDoc) {
        }

        #region プロパティ
        /// <summary>
        /// The setup attributes sit on AuthorSetup, one level below AuthorList, not on AuthorList
        /// itself.
        /// </summary>
        private const string strAuthorListSetupGroupXPath = @"/Element/AuthorList/AuthorSetup/@group";
        /// <summary>
        /// グループで設定した作成者リストの設定を必要にします。を取得/設定します。
        /// </summary>
        public string strAuthorListSetupGroup {
            get {
                return this.getValue(strAuthorListSetupGroupXPath);
            }
            set {
                this.setValue(strAuthorListSetupGroupXPath, value);
            }
        }

        private const string strAuthorListSetupUserXPath = @"/Element/AuthorList/AuthorSetup/@fixed";
        /// <summary>
        /// グループ化をユーザーに強制するを取得/設定します。
        /// </summary>
        public string strAuthorListSetupUser {
            get {
                return this.getValue(strAuthorListSetupUserXPath);
            }
            set {
                this.setValue(strAuthorListSetupUserXPath, value);
            }
        }

        private const string strAuthorListSetupTransferLockXPath = @"/Element/AuthorList/AuthorSetup/@transferLock";
        /// <summary>
        /// グループから設定作成者リストの設定を必要にします。を取得/設定します。
        /// </summary>
        public uint uiAuthorListSetupTransferLock {
            get {
                return this.getUintValue(strAuthorListSetupTransferLockXPath);
            }
            set {
                this.setValue(strAuthorListSetupTransferLockXPath, value.ToString());
            }
        }

        /// <summary>
        /// The transferValue sits on AuthorSetup, and GetApplyItems pairs it with
        /// strAuthorListPrimaryAuthor under btnSetAsDefault, so it travels with the primary author
        /// text rather than with a numeric value.
        /// </summary>
        private const string strAuthorListSetupAuthorTransferValueXPath = @"/Element/AuthorList/AuthorSetup/@transferValue";
        /// <summary>
        /// グループで選択して操作の割り当て-作成者リストの設定の割り当て設定を取得/設定します。
        /// </summary>
        public uint uiAuthorListSetupAuthorTransferValue {
            get {
                return this.getUintValue(strAuthorListSetupAuthorTransferValueXPath);
            }
            set {
                this.setValue(strAuthorListSetupAuthorTransferValueXPath, value.ToString());
            }
        }

        /// <summary>
        /// The primary author is read and written as plain text with no parsing, so any string,
        /// including an empty one, passes through unchanged.
        /// </summary>
        private const string strAuthorListPrimaryAuthorXPath = @"/Element/AuthorList/PrimaryAuthor";
        /// <summary>
        /// 標準作成者を取得/設定します。
        /// </summary>
        public string strAuthorListPrimaryAuthor {
            get {
                return this.getValue(strAuthorListPrimaryAuthorXPath);
            }
            set {
                this.setValue(strAuthorListPrimaryAuthorXPath, value);
            }
        }

        /// <summary>
        /// DisplayAuthorList lies directly under Element; its text is the display value and its
        /// attributes carry group, fixed, transferLock and transferValue.
        /// </summary>
        private const string strAuthorListDisplayXPath = @"/Element/DisplayAuthorList";
        /// <summary>
        /// 作成者リストを表示するを取得/設定します。
        /// </summary>
        public uint uiAuthorListDisplay {
            get {
                return this.getUintValue(strAuthorListDisplayXPath);
            }
            set {
                this.setValue(strAuthorListDisplayXPath, value.ToString());
            }
        }

        private const string strAuthorListDisplayGroupXPath = @"/Element/DisplayAuthorList/@group";
        /// <summary>
        /// グループで設定した選択した作成者の設定を必要にします。を取得/設定します。
        /// </summary>
        public string strAuthorListDisplayGroup {
            get {
                return this.getValue(strAuthorListDisplayGroupXPath);
            }
            set {
                this.setValue(strAuthorListDisplayGroupXPath, value);
            }
        }

        private const string strAuthorListDisplayUserXPath = @"/Element/DisplayAuthorList/@fixed";
        /// <summary>
        /// グループ化をユーザーに強制するを取得/設定します。
        /// </summary>
        public string strAuthorListDisplayUser {
            get {
                return this.getValue(strAuthorListDisplayUserXPath);
            }
            set {
                this.setValue(strAuthorListDisplayUserXPath, value);
            }
        }

        private const string strAuthorListDisplayTransferLockXPath = @"/Element/DisplayAuthorList/@transferLock";
        /// <summary>
        /// グループから設定選択した作成者の設定を必要にします。を取得/設定します。
        /// </summary>
        public uint uiAuthorListDisplayTransferLock {
            get {
                return this.getUintValue(strAuthorListDisplayTransferLockXPath);
            }
            set {
                this.setValue(strAuthorListDisplayTransferLockXPath, value.ToString());
            }
        }


        private const string strAuthorListDisplayTransferValueXPath = @"/Element/DisplayAuthorList/@transferValue";
        /// <summary>
        /// グループで選択して操作の割り当て-選択した作成者の設定の割り当て設定を取得/設定します。
        /// </summary>
        public uint uiAuthorListDisplayTransferValue {
            get {
                return this.getUintValue(strAuthorListDisplayTransferValueXPath);
            }
            set {
                this.setValue(strAuthorListDisplayTransferValueXPath, value.ToString());
            }
        }

        private const string strTagAuthor = "Author";
        private const string strxAttributeId = "id";

        private const string strxAttributePriority = "priority";
        private const string strxAttributeEnable = "enable";

        #endregion

        #region メソッド
        /// <summary>
        /// Pairs the primary author with the setup transferValue under btnSetAsDefault, the display
        /// value with its transferValue under chkShowAuthorList, and each group string with its
        /// transferLock under a lock check control. The fixed properties are left out, as in the
        /// other classes.
        /// </summary>
        protected override Hashtable GetApplyItems() {
            Hashtable hashApplyItems = new Hashtable();
            //  作成者リストの設定
            hashApplyItems.Add("strAuthorListPrimaryAuthor", "btnSetAsDefault");
            hashApplyItems.Add("uiAuthorListSetupAuthorTransferValue", "btnSetAsDefault");
            //  作成者リストの設定の割り当てチェック
            hashApplyItems.Add("strAuthorListSetupGroup", "chkAuthorListLock");
            hashApplyItems.Add("uiAuthorListSetupTransferLock", "chkAuthorListLock");
            //  選択した作成者の設定
            hashApplyItems.Add("uiAuthorListDisplay", "chkShowAuthorList");
            hashApplyItems.Add("uiAuthorListDisplayTransferValue", "chkShowAuthorList");
            //  選択した作成者の設定の割り当てチェック
            hashApplyItems.Add("strAuthorListDisplayGroup", "chkSelectAuthorLock");
            hashApplyItems.Add("uiAuthorListDisplayTransferLock", "chkSelectAuthorLock");
            return hashApplyItems;
        }
        /// <summary>
        /// Adds no step of its own; the result and any document change come from the base
        /// ApplyMerge alone.
        /// </summary>
        public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey) {
            return base.ApplyMerge(oSrc, masterKey);
        }
        #endregion
    }
    #endregion

    #region Dyanmic要素クラス 管理者設定 別領域アプリケーション設定
    /// <summary>
    ///  Dynamic要素クラス
    ///  別領域アプリケーションの設定
    /// </summary>
    public class CfgDvElmtAdmDisplay : CfgDvElement {
        /// <summary>
        /// Display settings live in UpperArea and LowerArea. Each carries group, fixed and
        /// transferLock attributes on the section, with the value as the text of a Value child and
        /// transferValue as an attribute on that child.
        /// </summary>
        public CfgDvElmtAdmDisplay(XmlDocument xmlDoc)
            : base(xmlDoc) {
        }

        #region プロパティ
        /// <summary>
        /// Group attribute of UpperArea, raw text, paired with the UpperArea transferLock under
        /// chkUpperLock.
        /// </summary>
        private const string strUpperAreaGroupXPath = @"/Element/UpperArea/@group";
        /// <summary>
        /// グループで設定した上部分の表示内容の設定を必要にします。を取得/設定します。
        /// </summary>
        public string strUpperAreaGroup {
            get {
                return this.getValue(strUpperAreaGroupXPath);
            }
            set {
                this.setValue(strUpperAreaGroupXPath, value);
            }
        }

        private const string strUpperAreaUserXPath = @"/Element/UpperArea/@fixed";
        /// <summary>
        /// グループ化をユーザーに強制するを取得/設定します。
        /// </summary>
        public string strUpperAreaUser {
            get {
                return this.getValue(strUpperAreaUserXPath);
            }
            set {
                this.setValue(strUpperAreaUserXPath, value);
            }
        }

        private const string strUpperAreaTransferLockXPath = @"/Element/UpperArea/@transferLock";
        /// <summary>
        /// グループから設定上部分の表示内容の設定を必要にします。を取得/設定します。
        /// </summary>
        public uint uiUpperAreaTransferLock {
            get {
                return this.getUintValue(strUpperAreaTransferLockXPath);
            }
            set {
                this.setValue(strUpperAreaTransferLockXPath, value.ToString());
            }
        }

        /// <summary>
        /// The value is the Value child's text, not UpperArea's own text, unlike the dictation
        /// sections.
        /// </summary>
        private const string strUpperAreaXPath = @"/Element/UpperArea/Value";
        /// <summary>
        /// 上部分の表示内容を取得/設定します。
        /// </summary>
        public uint uiUpperArea {
            get {
                return this.getUintValue(strUpperAreaXPath);
            }
            set {
                this.setValue(strUpperAreaXPath, value.ToString());
            }
        }

        /// <summary>
        /// The transferValue attribute sits on the Value child, next to the text read by
        /// uiUpperArea.
        /// </summary>
        private const string strUpperAreaTransferValueXPath = @"/Element/UpperArea/Value/@transferValue";
        /// <summary>
        /// グループで選択して操作の割り当て-上部分の表示内容の設定の割り当て設定を取得/設定します。
        /// </summary>
        public uint uiUpperAreaTransferValue {
            get {
                return this.getUintValue(strUpperAreaTransferValueXPath);
            }
            set {
                this.setValue(strUpperAreaTransferValueXPath, value.ToString());
            }
        }

        /// <summary>
        /// LowerArea mirrors UpperArea field for field; only the section name in each path differs.
        /// </summary>
        private const string strLowerAreaGroupXPath = @"/Element/LowerArea/@group";
        /// <summary>
        /// グループで設定した下部分の表示内容の設定を必要にします。を取得/設定します。
        /// </summary>
        public string strLowerAreaGroup {
            get {
                return this.getValue(strLowerAreaGroupXPath);
            }
            set {
                this.setValue(strLowerAreaGroupXPath, value);
            }
        }

        private const string strLowerAreaUserXPath = @"/Element/LowerArea/@fixed";
        /// <summary>
        /// グループ化をユーザーに強制するを取得/設定します。
        /// </summary>
        public string strLowerAreaUser {
            get {
                return this.getValue(strLowerAreaUserXPath);
            }
            set {
                this.setValue(strLowerAreaUserXPath, value);
            }
        }

        private const string strLowerAreaTransferLockXPath = @"/Element/LowerArea/@transferLock";
        /// <summary>
        /// グループから設定下部分の表示内容の設定を必要にします。を取得/設定します。
        /// </summary>
        public uint uiLowerAreaTransferLock {
            get {
                return this.getUintValue(strLowerAreaTransferLockXPath);
            }
            set {
                this.setValue(strLowerAreaTransferLockXPath, value.ToString());
            }
        }

        /// <summary>
        /// Text of LowerArea's Value child, read as an unsigned number.
        /// </summary>
        private const string strLowerAreaXPath = @"/Element/LowerArea/Value";
        /// <summary>
        /// 下部分の表示内容を取得/設定します。
        /// </summary>
        public uint uiLowerArea {
            get {
                return this.getUintValue(strLowerAreaXPath);
            }
            set {
                this.setValue(strLowerAreaXPath, value.ToString());
            }
        }

        private const string strLowerAreaTransferValueXPath = @"/Element/LowerArea/Value/@transferValue";
        /// <summary>
        /// グループで選択して操作の割り当て-下部分の表示内容の設定の割り当て設定を取得/設定します。
        /// </summary>
        public uint uiLowerAreaTransferValue {
            get {
                return this.getUintValue(strLowerAreaTransferValueXPath);
            }
            set {
                this.setValue(strLowerAreaTransferValueXPath, value.ToString());
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// Pairs each area's value and transferValue under its combo control (cobUpper or
        /// cobLower), and its group and transferLock under its lock check control. The fixed
        /// properties are not listed.
        /// </summary>
        protected override Hashtable GetApplyItems() {
            Hashtable hashApplyItems = new Hashtable();
            // 上部分の表示内容コンボ
            hashApplyItems.Add("uiUpperArea", "cobUpper");
            hashApplyItems.Add("uiUpperAreaTransferValue", "cobUpper");
            //  上部分の表示内容チェック
            hashApplyItems.Add("strUpperAreaGroup", "chkUpperLock");
            hashApplyItems.Add("uiUpperAreaTransferLock", "chkUpperLock");
            //  下部分の表示内容コンボ
            hashApplyItems.Add("uiLowerArea", "cobLower");
            hashApplyItems.Add("uiLowerAreaTransferValue", "cobLower");
            //  下部分の表示内容チェック
            hashApplyItems.Add("strLowerAreaGroup", "chkLowerLock");
            hashApplyItems.Add("uiLowerAreaTransferLock", "chkLowerLock");
            return hashApplyItems;
        }
        /// <summary>
        /// Adds no step of its own; the result and any document change come from the base
        /// ApplyMerge alone.
        /// </summary>
        public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey) {
            return base.ApplyMerge(oSrc, masterKey);
        }
        #endregion
    }
    #endregion
}
