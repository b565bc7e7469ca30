/*
 * Exposes the direct-recording part of a workflow XML settings document as typed properties, each
 * bound to a fixed XPath and read or written through the base class helpers getValue, setValue,
 * getXmlNodes, getXmlNode and setXmlNode. It covers eight sections: recording format, file name,
 * destination folder, prompt options, voice comment, VCVA, start option and button function. Each
 * section has a @group and a @fixed attribute, handled as raw strings. Numeric settings are stored
 * as decimal text and read back as uint, with 2147483647 returned when the text does not parse.
 * The file-name format list is rebuilt from Format elements on each read and regenerated as a
 * whole on write, and GetApplyItems and ApplyMerge feed the properties to the base class merge.
 */
using System.Xml;
using System.Collections;
using DSS.DSSLogger;

namespace OptionManagement
{
    /// <summary>
    /// [ワークフロー] 直接録音 情報を扱うクラス
    /// </summary>
    public class CfgWfDirectRecording : CfgElementBase
    {
        //XPath定数
        private const string strAudioFormatXPath = "/DirectRecording/RecordingFormat/Format";
        private const string strAudioFormatGroupXPath = "/DirectRecording/RecordingFormat/@group";
        private const string strAudioFormatUserXPath = "/DirectRecording/RecordingFormat/@fixed";
        private const string strFileNameGroupXPath = "/DirectRecording/FileName/@group";
        private const string strFileNameUserXPath = "/DirectRecording/FileName/@fixed";
        private const string strFileNameFormatXPath = "/DirectRecording/FileName/FormatList/Format";
        private const string strFileNameXPath = "/DirectRecording/FileName/FormatList";
        private const string strFileNameFormatSeparatorXPath = "/DirectRecording/FileName/Separator";
        private const string strDestinationFolderGroupXPath = "/DirectRecording/DestinationFolder/@group";
        private const string strDestinationFolderUserXPath = "/DirectRecording/DestinationFolder/@fixed";
        private const string strDestinationFolderFolderXPath = "/DirectRecording/DestinationFolder/Folder";
        private const string strPromptOptionGroupXPath = "/DirectRecording/PromptOption/@group";
        private const string strPromptOptionUserXPath = "/DirectRecording/PromptOption/@fixed";
        private const string strPromptOptionStartedXPath = "/DirectRecording/PromptOption/PromptForJobDataWhenDirectRecordingIsStarted";
        private const string strPromptOptionFinishedXPath = "/DirectRecording/PromptOption/PromptForConfirmationWhenDirectRecordingIsFinished";
        private const string strVoiceCommentGroupXPath = "/DirectRecording/VoiceComment/@group";
        private const string strVoiceCommentUserXPath = "/DirectRecording/VoiceComment/@fixed";
        private const string strVoiceCommentVerbalCommentXPath = "/DirectRecording/VoiceComment/VerbalComment";
        private const string strVoiceCommentInstructionCommentXPath = "/DirectRecording/VoiceComment/InstructionComment";
        private const string strVCVAGroupXPath = "/DirectRecording/VCVA/@group";
        private const string strVCVAUserXPath = "/DirectRecording/VCVA/@fixed";
        private const string strVCVAActivateVCVAXPath = "/DirectRecording/VCVA/ActivateVCVA";
        /// <summary>
        /// Level is a plain numeric element read like the other flags, with no range limit applied
        /// here.
        /// </summary>
        private const string strVCVALevelXPath = "/DirectRecording/VCVA/Level";
        private const string strStartOptionXPath = "/DirectRecording/StartOption/WithoutMainWindow";
        private const string strStartOptionGroupXPath = "/DirectRecording/StartOption/@group";
        private const string strStartOptionUserXPath = "/DirectRecording/StartOption/@fixed";
        private const string strButtonFunctionXPath = "/DirectRecording/ButtonFunction/ChangeREVtoREW";
        private const string strButtonFunctionGroupXPath = "/DirectRecording/ButtonFunction/@group";
        private const string strButtonFunctionUserXPath = "/DirectRecording/ButtonFunction/@fixed";

        //その他の定義
        private const string strTagFileNameFormat = "Format";
        /// <summary>
        /// The getter matches enable and type by name and treats every other attribute as order;
        /// the setter writes exactly these three names.
        /// </summary>
        private const string strxAttributeEnable = "enable";
        private const string strxAttributeType = "type";
        private const string strxAttributeOrder = "order";

        //内部クラス
        private ArrayList _arrFileName = new ArrayList();

        #region プロパティ
        /// <summary>
        /// 録音フォーマット（直接録音機能で使用）
        /// </summary>
        /// <value>
        /// 録音フォーマットを表すuint型の値
        /// </value>
        /// <returns>録音フォーマット（直接録音機能で使用）</returns>
        /// <remarks>直接録音機能で使用する録音フォーマットを設定取得する。</remarks>
        public uint uiAudioFormat
        {
            get {
                uint ret;
                // uint.TryParse fails for missing, empty, negative, non-numeric or too large text
                // (above 4294967295), and the getter then returns 2147483647 instead of TryParse's
                // 0, the same as if that number were stored. The setter writes value.ToString(),
                // so 3 is stored as "3"; every numeric property below follows this pattern.
                if (!uint.TryParse(getValue(strAudioFormatXPath), out ret))
                {
                    ret = 2147483647u;
                }                
                return ret;
            }
            set { setValue(strAudioFormatXPath, value.ToString()); }
        }

        /// <summary>
        /// Group属性情報（直接録音機能で使用）
        /// </summary>
        /// <value>Group属性情報</value>
        /// <returns>Group属性情報（直接録音機能で使用）</returns>
        /// <remarks>直接録音機能で使用するGroup属性情報を設定取得する。</remarks>
        public string strAudioFormatGroup
        {
            get { return getValue(strAudioFormatGroupXPath); }
            set { setValue(strAudioFormatGroupXPath, value); }
        }

        /// <summary>
        /// Fixed属性情報（直接録音機能で使用）
        /// </summary>
        /// <value>Fixed属性情報</value>
        /// <returns>Fixed属性情報（直接録音機能で使用）</returns>
        /// <remarks>直接録音機能で使用するFixed属性情報を設定取得する。</remarks>
        public string strAudioFormatUser
        {
            get { return getValue(strAudioFormatUserXPath); }
            set { setValue(strAudioFormatUserXPath, value); }
        }

        /// <summary>
        /// Group属性情報（直接録音機能で使用）
        /// </summary>
        /// <value>Group属性情報</value>
        /// <returns>Group属性情報（直接録音機能で使用）</returns>
        /// <remarks>直接録音機能で使用するGroup属性情報を設定取得する。</remarks>
        public string strFileNameGroup
        {
            get { return getValue(strFileNameGroupXPath); }
            set { setValue(strFileNameGroupXPath, value); }
        }

        /// <summary>
        /// Fixed属性情報（直接録音機能で使用）
        /// </summary>
        /// <value>Fixed属性情報</value>
        /// <returns>Fixed属性情報（直接録音機能で使用）</returns>
        /// <remarks>直接録音機能で使用するFixed属性情報を設定取得する。</remarks>
        public string strFileNameUser
        {
            get { return getValue(strFileNameUserXPath); }
            set { setValue(strFileNameUserXPath, value); }
        }

        /// <summary>
        /// ファイル名形式（直接録音機能で使用する）
        /// </summary>
        /// <value>
        /// ファイル名形式を表す<see cref="ArrayList">ArrayList</see>の値
        /// </value>
        /// <returns>
        /// ファイル名形式（直接録音機能で使用する）
        /// </returns>
        /// <remarks>
        /// 直接録音機能で使用する
        /// ファイル名形式を設定取得する。
        /// </remarks>
        public ArrayList arrFileNameFomat
        {
            get
            {
                // Cleared and refilled on every read, and the same ArrayList instance is returned,
                // so an earlier result is overwritten by the next get; once the setter has stored
                // a caller's list, that caller's list is the one cleared.
                _arrFileName.Clear();
                XmlNodeList cmlNodeList = getXmlNodes(strFileNameFormatXPath);
                foreach (XmlNode cmlNode in cmlNodeList)
                {
                    // A new CfgWfRenameFormat is built per Format element, so edits to the
                    // returned objects do not reach the XML until the list is assigned back
                    // through the setter.
                    CfgWfRenameFormat clsFileName = new CfgWfRenameFormat();
                    XmlAttributeCollection xmlAttrColct = cmlNode.Attributes;
                    // One ret is shared by all three attributes; TryParse always assigns it and
                    // the fallback follows, so no value carries over from one attribute to the
                    // next.
                    uint ret;
                    foreach (XmlAttribute xmlAttr in xmlAttrColct)
                    {
                        // Example: <Format enable="1" type="4" order="x"/> gives uiEnable 1,
                        // uiType 4 and uiOrder 2147483647; an absent attribute leaves the object's
                        // own initial value, and a second attribute that is neither enable nor
                        // type overwrites order. Names are compared case-sensitively.
                        if (string.Compare(xmlAttr.Name, strxAttributeEnable) == 0)
                        {
                            if (!uint.TryParse(xmlAttr.Value, out ret))
                            {                                                                
                                ret = 2147483647u;
                            }
                            clsFileName.uiEnable = ret;
                        }
                        else if (string.Compare(xmlAttr.Name, strxAttributeType) == 0)
                        {
                            if (!uint.TryParse(xmlAttr.Value, out ret))
                            {                                                                
                                ret = 2147483647u;
                            }
                            clsFileName.uiType = ret;
                        }
                        else
                        {
                            if (!uint.TryParse(xmlAttr.Value, out ret))
                            {                                
                                ret = 2147483647u;
                            }
                            clsFileName.uiOrder = ret;
                        }
                    }
                    // Items are added in the document order of the Format elements, which is
                    // independent of each item's uiOrder value.
                    _arrFileName.Add(clsFileName);
                }
                return _arrFileName;
            }
            set
            {
                // The list is kept by reference and walked as CfgWfRenameFormat items; a null list
                // throws at the foreach, and an element of another type throws
                // InvalidCastException.
                _arrFileName = value;
                XmlElement clsElem;
                XmlAttribute clsXmlAttrEnable, clsXmlAttrType, clsXmlAttrOrder;
                XmlNode clsThisNode = getXmlNode(strFileNameXPath);
                XmlDocument clsDoc = clsThisNode.OwnerDocument;
                // removeChild receives the FormatList node before fresh Format elements are
                // appended, and the rebuilt node is then handed to setXmlNode; elements are
                // created from the node's own document, which AppendChild requires.
                removeChild(ref clsThisNode);
                foreach (CfgWfRenameFormat clsFileName in _arrFileName)
                {
                    // One Format element per list item, appended in list order; an empty list adds
                    // no Format children in this loop.
                    clsElem = clsDoc.CreateElement(strTagFileNameFormat);
                    clsThisNode.AppendChild(clsElem);
                    clsXmlAttrEnable = clsDoc.CreateAttribute(strxAttributeEnable);
                    // Values are written as decimal text in the order enable, type, order, so a
                    // 2147483647 that came from a failed read is written back as that number.
                    clsXmlAttrEnable.InnerText = clsFileName.uiEnable.ToString();
                    clsElem.SetAttributeNode(clsXmlAttrEnable);
                    clsXmlAttrType = clsDoc.CreateAttribute(strxAttributeType);
                    clsXmlAttrType.InnerText = clsFileName.uiType.ToString();
                    clsElem.SetAttributeNode(clsXmlAttrType);
                    clsXmlAttrOrder = clsDoc.CreateAttribute(strxAttributeOrder);
                    clsXmlAttrOrder.InnerText = clsFileName.uiOrder.ToString();
                    clsElem.SetAttributeNode(clsXmlAttrOrder);
                }
                // Written back under the FormatList path, not the FileName path, after all items
                // have been appended.
                setXmlNode(strFileNameXPath, clsThisNode);
            }
        }

        /// <summary>
        /// セパレートフォーマット（直接録音機能で使用する）
        /// </summary>
        /// <remarks>
        /// セパレートフォーマット（直接録音機能で使用する）
        /// </remarks>
        public uint uiFileNameFormatSeparator
        {
            get {
                uint ret;
                // Separator is read and written as a number like the other flags, with the same
                // 2147483647 fallback; it lives under FileName, not FormatList.
                if (!uint.TryParse(getValue(strFileNameFormatSeparatorXPath), out ret))
                {
                    ret = 2147483647u;
                }

                return ret;
            }
            set
            {
                setValue(strFileNameFormatSeparatorXPath, value.ToString());
            }
        }

        /// <summary>
        /// Group属性情報（直接録音機能で使用）
        /// </summary>
        /// <value>Group属性情報</value>
        /// <returns>Group属性情報（直接録音機能で使用）</returns>
        /// <remarks>直接録音機能で使用するGroup属性情報を設定取得する。</remarks>
        public string strDestinationFolderGroup
        {
            get { return getValue(strDestinationFolderGroupXPath); }
            set { setValue(strDestinationFolderGroupXPath, value); }
        }

        /// <summary>
        /// Fixed属性情報（直接録音機能で使用）
        /// </summary>
        /// <value>Fixed属性情報</value>
        /// <returns>Fixed属性情報（直接録音機能で使用）</returns>
        /// <remarks>直接録音機能で使用するFixed属性情報を設定取得する。</remarks>
        public string strDestinationFolderUser
        {
            get { return getValue(strDestinationFolderUserXPath); }
            set { setValue(strDestinationFolderUserXPath, value); }
        }

        /// <summary>
        /// 書き出しフォルダ（直接録音機能で使用する）
        /// </summary>
        /// <remarks>
        /// 直接録音機能で使用する
        /// 書き出しフォルダを設定取得する。
        /// </remarks>
        public string strDestinationFolder
        {
            // Folder text is stored and returned as it stands; no path check or normalisation
            // happens here.
            get { return getValue(strDestinationFolderFolderXPath); }
            set { setValue(strDestinationFolderFolderXPath, value); }
        }

        /// <summary>
        /// Group属性情報（直接録音機能で使用）
        /// </summary>
        /// <value>Group属性情報</value>
        /// <returns>Group属性情報（直接録音機能で使用）</returns>
        /// <remarks>直接録音機能で使用するGroup属性情報を設定取得する。</remarks>
        public string strPromptOptionGroup
        {
            get { return getValue(strPromptOptionGroupXPath); }
            set { setValue(strPromptOptionGroupXPath, value); }
        }

        /// <summary>
        /// Fixed属性情報（直接録音機能で使用）
        /// </summary>
        /// <value>Fixed属性情報</value>
        /// <returns>Fixed属性情報（直接録音機能で使用）</returns>
        /// <remarks>直接録音機能で使用するFixed属性情報を設定取得する。</remarks>
        public string strPromptOptionUser
        {
            get { return getValue(strPromptOptionUserXPath); }
            set { setValue(strPromptOptionUserXPath, value); }
        }

        /// <summary>
        /// 直接録音開始時ジョブ情報入力ダイアログ表示（直接録音機能で使用する）
        /// </summary>
        /// <value>
        /// 直接録音開始時ジョブ情報入力ダイアログ表示を表すuint型の値
        /// </value>
        /// <returns>
        /// 直接録音開始時ジョブ情報入力ダイアログ表示
        /// （直接録音機能で使用する）
        /// </returns>
        /// <remarks>
        /// 直接録音機能で使用する
        /// 直接録音開始時ジョブ情報入力ダイアログ表示を設定取得する。
        /// </remarks>
        public uint uiPromptOptionStarted
        {
            get
            {
                uint ret;
                // Reads the PromptForJobDataWhenDirectRecordingIsStarted element, with the same
                // parse-or-2147483647 rule as uiAudioFormat.
                if (!uint.TryParse(getValue(strPromptOptionStartedXPath), out ret))
                {
                    ret = 2147483647u;
                }
                return ret;
            }
            set { setValue(strPromptOptionStartedXPath, value.ToString()); }
        }

        /// <summary>
        /// 直接録音終了時確認ダイアログ表示（直接録音機能で使用する）
        /// </summary>
        /// <value>
        /// 直接録音終了時確認ダイアログ表示を表すuint型の値
        /// </value>
        /// <returns>
        /// 直接録音終了時確認ダイアログ表示
        /// （直接録音機能で使用する）
        /// </returns>
        /// <remarks>
        /// 直接録音機能で使用する
        /// 直接録音終了時確認ダイアログ表示を設定取得する。
        /// </remarks>
        public uint uiPromptOptionFinished
        {
            get {
                uint ret;
                // Reads the PromptForConfirmationWhenDirectRecordingIsFinished element; the two
                // prompt flags share one @group/@fixed pair on PromptOption.
                if (!uint.TryParse(getValue(strPromptOptionFinishedXPath), out ret))
                {
                    ret = 2147483647u;
                }
                return ret;
            }
            set { setValue(strPromptOptionFinishedXPath, value.ToString()); }
        }

        /// <summary>
        /// Group属性情報（直接録音機能で使用）
        /// </summary>
        /// <value>Group属性情報</value>
        /// <returns>Group属性情報（直接録音機能で使用）</returns>
        /// <remarks>直接録音機能で使用するGroup属性情報を設定取得する。</remarks>
        public string strVoiceCommentGroup
        {
            get { return getValue(strVoiceCommentGroupXPath); }
            set { setValue(strVoiceCommentGroupXPath, value); }
        }

        /// <summary>
        /// Fixed属性情報（直接録音機能で使用）
        /// </summary>
        /// <value>Fixed属性情報</value>
        /// <returns>Fixed属性情報（直接録音機能で使用）</returns>
        /// <remarks>直接録音機能で使用するFixed属性情報を設定取得する。</remarks>
        public string strVoiceCommentUser
        {
            get { return getValue(strVoiceCommentUserXPath); }
            set { setValue(strVoiceCommentUserXPath, value); }
        }

        /// <summary>
        /// 言葉による指示（直接録音機能で使用する）
        /// </summary>
        /// <value>
        /// 言葉による指示を表すuint型の値
        /// </value>
        /// <returns>
        /// 言葉による指示（直接録音機能で使用する）
        /// </returns>
        /// <remarks>
        /// 直接録音機能で使用する
        /// 言葉による指示を設定取得する。
        /// </remarks>
        public uint uiVoiceCommentVerbalComment
        {
            get
            {
                uint ret;
                // VerbalComment and InstructionComment are separate elements under VoiceComment,
                // each parsed on its own, so one can fall back to 2147483647 while the other reads
                // normally.
                if (!uint.TryParse(getValue(strVoiceCommentVerbalCommentXPath), out ret))
                {
                    ret = 2147483647u;
                }
                return ret;
            }
            set { setValue(strVoiceCommentVerbalCommentXPath, value.ToString()); }
        }

        /// <summary>
        /// 書類による指示（直接録音機能で使用する）
        /// </summary>
        /// <value>
        /// 書類による指示を表すuint型の値
        /// </value>
        /// <returns>
        /// 書類による指示（直接録音機能で使用する）
        /// </returns>
        /// <remarks>
        /// 直接録音機能で使用する
        /// 書類による指示を設定取得する。
        /// </remarks>
        public uint uiVoiceCommentInstructionComment
        {
            get {
                uint ret;
                if (!uint.TryParse(getValue(strVoiceCommentInstructionCommentXPath), out ret))
                {
                    ret = 2147483647u;
                }
                return ret;
            }
            set { setValue(strVoiceCommentInstructionCommentXPath, value.ToString()); }
        }

        /// <summary>
        /// Group属性情報（直接録音機能で使用）
        /// </summary>
        /// <value>Group属性情報</value>
        /// <returns>Group属性情報（直接録音機能で使用）</returns>
        /// <remarks>直接録音機能で使用するGroup属性情報を設定取得する。</remarks>
        public string strVCVAGroup
        {
            get { return getValue(strVCVAGroupXPath); }
            set { setValue(strVCVAGroupXPath, value); }
        }

        /// <summary>
        /// Fixed属性情報（直接録音機能で使用）
        /// </summary>
        /// <value>Fixed属性情報</value>
        /// <returns>Fixed属性情報（直接録音機能で使用）</returns>
        /// <remarks>直接録音機能で使用するFixed属性情報を設定取得する。</remarks>
        public string strVCVAUser
        {
            get { return getValue(strVCVAUserXPath); }
            set { setValue(strVCVAUserXPath, value); }
        }

        /// <summary>
        /// VCVA機能を使用する（直接録音機能で使用する）
        /// </summary>
        /// <value>
        /// VCVA機能を使用するを表すuint型の値
        /// </value>
        /// <returns>
        /// VCVA機能を使用する（直接録音機能で使用する）
        /// </returns>
        /// <remarks>
        /// 直接録音機能で使用する
        /// VCVA機能を使用するを設定取得する。
        /// </remarks>
        public uint uiVCVAActivateVCVA
        {
            get
            {
                uint ret;
                // ActivateVCVA and Level are stored separately; nothing here ties the level to
                // whether VCVA is active.
                if (!uint.TryParse(getValue(strVCVAActivateVCVAXPath), out ret))
                {
                    ret = 2147483647u;
                }
                return ret;
            }
            set { setValue(strVCVAActivateVCVAXPath, value.ToString()); }
        }

        /// <summary>
        /// VCVAレベル（直接録音機能で使用する）
        /// </summary>
        /// <value>
        /// VCVAレベルを表すuint型の値
        /// </value>
        /// <returns>
        /// VCVAレベル（直接録音機能で使用する）
        /// </returns>
        /// <remarks>
        /// 直接録音機能で使用する
        /// VCVAレベルを設定取得する。
        /// </remarks>
        public uint uiVCVALevel
        {
            get
            {
                uint ret;
                // No range check on read or write: any uint the caller assigns is stored as
                // decimal text, and only unparsable text yields 2147483647.
                if (!uint.TryParse(getValue(strVCVALevelXPath), out ret))
                {
                    ret = 2147483647u;
                }
                return ret;
            }
            set { setValue(strVCVALevelXPath, value.ToString()); }
        }

        /// <summary>
        /// 直接録音メイン画面を開かずに開始（直接録音機能で使用する）
        /// </summary>
        /// <value>
        /// 直接録音メイン画面を開かずに開始を表すuint型の値
        /// </value>
        /// <returns>
        /// 直接録音メイン画面を開かずに開始
        /// （直接録音機能で使用する）
        /// </returns>
        /// <remarks>
        /// 直接録音機能で使用する
        /// 直接録音メイン画面を開かずに開始を設定取得する。
        /// </remarks>
        public uint uiStartOption
        {
            get
            {
                uint ret;
                // Reads WithoutMainWindow under StartOption, with the same fallback as the other
                // numeric settings.
                if (!uint.TryParse(getValue(strStartOptionXPath), out ret))
                {
                    ret = 2147483647u;
                }
                return ret;
            }
            set { setValue(strStartOptionXPath, value.ToString()); }
        }

        /// <summary>
        /// Group属性情報（直接録音機能で使用）
        /// </summary>
        /// <value>Group属性情報</value>
        /// <returns>Group属性情報（直接録音機能で使用）</returns>
        /// <remarks>直接録音機能で使用するGroup属性情報を設定取得する。</remarks>
        public string strStartOptionGroup
        {
            get { return getValue(strStartOptionGroupXPath); }
            set { setValue(strStartOptionGroupXPath, value); }
        }

        /// <summary>
        /// Fixed属性情報（直接録音機能で使用）
        /// </summary>
        /// <value>Fixed属性情報</value>
        /// <returns>Fixed属性情報（直接録音機能で使用）</returns>
        /// <remarks>直接録音機能で使用するFixed属性情報を設定取得する。</remarks>
        public string strStartOptionUser
        {
            get { return getValue(strStartOptionUserXPath); }
            set { setValue(strStartOptionUserXPath, value); }
        }

        /// <summary>
        /// REW/FOの機能の変更（直接録音機能で使用する）
        /// </summary>
        /// <value>
        /// REW/FOの機能の変更を表すuint型の値
        /// </value>
        /// <returns>
        /// REW/FOの機能の変更（直接録音機能で使用する）
        /// </returns>
        /// <remarks>
        /// 直接録音機能で使用する
        /// REW/FOの機能の変更を設定取得する。
        /// </remarks>
        public uint uiButtonFunction
        {
            get {
                uint ret;
                // Reads ChangeREVtoREW under ButtonFunction; unparsable text gives 2147483647, as
                // with every numeric getter in this class.
                if (!uint.TryParse(getValue(strButtonFunctionXPath), out ret))
                {
                    ret = 2147483647u;
                }
                return ret;
            }
            set { setValue(strButtonFunctionXPath, value.ToString()); }
        }

        /// <summary>
        /// Group属性情報（直接録音機能で使用）
        /// </summary>
        /// <value>Group属性情報</value>
        /// <returns>Group属性情報（直接録音機能で使用）</returns>
        /// <remarks>直接録音機能で使用するGroup属性情報を設定取得する。</remarks>
        public string strButtonFunctionGroup
        {
            get { return getValue(strButtonFunctionGroupXPath); }
            set { setValue(strButtonFunctionGroupXPath, value); }
        }

        /// <summary>
        /// Fixed属性情報（直接録音機能で使用）
        /// </summary>
        /// <value>Fixed属性情報</value>
        /// <returns>Fixed属性情報（直接録音機能で使用）</returns>
        /// <remarks>直接録音機能で使用するFixed属性情報を設定取得する。</remarks>
        public string strButtonFunctionUser
        {
            get { return getValue(strButtonFunctionUserXPath); }
            set { setValue(strButtonFunctionUserXPath, value); }
        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CfgWfDirectRecording(XmlDocument xmlDoc)
            : base(xmlDoc)
        { }

        /// <summary>
        /// 非公開項目の基本から上書きすべき情報を取得
        /// </summary>
        protected override Hashtable GetApplyItems()
        {
            // A new table is built on each call, pairing nineteen property names with strings;
            // every section's group property is listed, none of the fixed-attribute properties or
            // uiFileNameFormatSeparator is, and Hashtable.Add would throw on a repeated key.
            Hashtable HashKeys = new Hashtable();
            HashKeys.Add("uiAudioFormat", "txtRecordingFormat");
            HashKeys.Add("strAudioFormatGroup", "chkLockRecordingFormat");
            HashKeys.Add("arrFileNameFomat", "txtFileNameFormat");
            HashKeys.Add("strFileNameGroup", "chkLockFileName");
            HashKeys.Add("strDestinationFolder", "txtDestinationFolder");
            HashKeys.Add("strDestinationFolderGroup", "chkLockFolder");
            HashKeys.Add("uiPromptOptionStarted", "chkJobData");
            HashKeys.Add("uiPromptOptionFinished", "chkConfirmation");
            HashKeys.Add("strPromptOptionGroup", "chkLockPrompt");
            HashKeys.Add("uiVoiceCommentVerbalComment", "chkVerbal");
            HashKeys.Add("uiVoiceCommentInstructionComment", "chkInstruction");
            HashKeys.Add("strVoiceCommentGroup", "chkLockVoiceComment");
            HashKeys.Add("uiStartOption", "chkStartOption");
            HashKeys.Add("strStartOptionGroup", "chkLockStartOption");
            HashKeys.Add("uiVCVAActivateVCVA", "chkActivateVCVA");
            HashKeys.Add("uiVCVALevel", "trbVCVA");
            HashKeys.Add("strVCVAGroup", "chkLockVCVA");
            HashKeys.Add("uiButtonFunction", "chkButtonfunction");
            HashKeys.Add("strButtonFunctionGroup", "chkLockButtonfunc");            
            return HashKeys;
        }

        /// <summary>
        /// マスターキーに基づきマージする
        /// </summary>
        public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
        {
            // Only delegates to the base merge and returns its result; no OptionMergeList call
            // runs before it, unlike in the automatic-collection settings class.
            return base.ApplyMerge(oSrc, masterKey);
        }
    }
}
