/*
 * Builds a recording file name. A base part is made first: at most four characters of the author
 * ID, followed by the recording number padded to four digits. When the options hold a
 * direct-recording setting, each enabled name element is turned into a string. The strings are
 * then ordered by their order value and joined with the configured separator, and the base part
 * fills any serial-number element. Element values come from the DictationReference when one is
 * given, otherwise from the first author or work type entry in the options. Empty values become
 * "#", and characters not allowed in file names are replaced with "#" in the joined result.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Windows.Forms;

using DSS.DictationLib;
using DSS.DssFormat;
using DSS.GUIResourceLib;
using DSS.UtilityLib;
using OptionManagement;

namespace DSS.WorkflowLib
{
    using ResultCode = DSS.FileOperationLib.ResultCode;
    /// <summary>
    /// サブシステム内のファイル名の命名規則を行います。
    /// </summary>
    public class ComposeFileName
    {
        #region 定数

        /// <summary>
        /// GetSeparator picks one of these from the setting values 0 to 4, in this order; the empty
        /// separator joins elements with nothing between them.
        /// </summary>
        private const string cSEPARATOR_NONE = "";
        private const string cSEPARATOR_SPACE = " ";
        private const string cSEPARATOR_HYPHEN = "-";
        private const string cSEPARATOR_PERIOD = ".";
        private const string cSEPARATOR_UNDERSCORE = "_";

        #endregion

        /// <summary>
        /// プロパティから情報を取得するためのオブジェクト
        /// </summary>
        private OptionManager optionManager;

        /// <summary>
        /// 不明な情報を置換する“#”
        /// </summary>
        private string dummy = "#";

        /// <summary>
        /// ComposeFileNameクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="option"></param>
        public ComposeFileName(OptionManager option)
        {
            // May be null; GetWorkTypeIDObject, GetAuthorID and GetFileName check for that, but
            // GetPriority calls it directly.
            this.optionManager = option;
        }

        /// <summary>
        /// ユーザー名から、AuthorIDに使用できる文字列を取得します。
        /// </summary>
        /// <returns></returns>
        private string GetCorrectAuthorIDFromUserName()
        {
            // ユーザー名を取得
            String userName = AppEnvironment.GetUserName();
            // The user name goes through StringCheck.CheckVer3AuthorIDString, and only the string
            // that check returns is used, so this fallback ID can differ from the raw user name.
            StringCheck.CheckStringResult result =
                StringCheck.CheckVer3AuthorIDString(userName, 0);
            return result.resultCheckStr;
        }

        /// <summary>
        /// 著者IDを取得します。
        /// </summary>
        /// <param name="dictation">DictationReferenceクラスのインスタンス</param>
        /// <returns>著者ID</returns>
        public string GetAuthorID(DictationReference dictation)
        {
            // Any AuthorID on the dictation other than the empty string wins; the options and then
            // the user name are only fallbacks.
            if (dictation != null && dictation.AuthorID != "") { return dictation.AuthorID; }

            // オプションから著者ID情報を取得し、最初のAuthorIDを返す

            CfgWfAuthor author = null;
            // optionManager may be null here; author then stays null and the user name is used.
            if (optionManager != null) { optionManager.GetCfgWfAuthor(out author); }
            if (author == null) { return GetCorrectAuthorIDFromUserName(); }

            // Only the first author entry counts; an empty list, or a first entry that is not a
            // CfgWfAuthorID, also falls back to the user name.
            if (author.arrAuthorIDList.Count == 0)
            {
                return GetCorrectAuthorIDFromUserName();
            }

            CfgWfAuthorID authorId = author.arrAuthorIDList[0] as CfgWfAuthorID;
            if (authorId == null) { return GetCorrectAuthorIDFromUserName(); }
            return authorId.strId;
        }

        /// <summary>
        /// ワークタイプIDの情報を取得します。
        /// </summary>
        /// <returns>ワークタイプID</returns>
        private CfgWfWorktypeID GetWorkTypeIDObject()
        {
            // GetFileName calls this only when the caller passes no work type; a null result makes
            // the work type and option item elements come out as "#" unless a dictation supplies
            // them.
            if (optionManager == null) { return null; }

            // オプションからワークタイプID情報を取得し、最初のWorkTypeIDオブジェクトを返す

            CfgWfWorktype work = null;
            CfgWfWorktypeID workTypeID = null;

            optionManager.GetCfgWfWorktype(out work);

            if (work == null) { return null; }
            if (work.arrWorktypeIDList.Count == 0) { return null; }

            // The first work type entry is taken; an entry of another type yields null through the
            // as cast.
            workTypeID = work.arrWorktypeIDList[0] as CfgWfWorktypeID;
            return workTypeID;
        }

        /// <summary>
        /// ワークタイプIDの情報を取得します。
        /// </summary>
        /// <param name="dictation">DictationReferenceクラスのインスタンス</param>
        /// <param name="workTypeID"></param>
        /// <returns>ワークタイプID</returns>
        private string GetWorkTypeID(DictationReference dictation, CfgWfWorktypeID workTypeID)
        {
            // Unlike GetAuthorID, an empty WorkTypeID on the dictation is returned as it is rather
            // than falling back to the options, so it becomes "#" in GetOtherTypeSring.
            if (dictation != null) { return dictation.WorkTypeID; }

            if (workTypeID == null) { return ""; }
            return workTypeID.strId;
        }

        /// <summary>
        /// ジョブ番号を取得します。
        /// </summary>
        /// <param name="newNumber">ジョブ番号</param>
        /// <returns>ジョブ番号</returns>
        private string GetJobNo(bool newNumber)
        {
            int number = 0;

            // A new name shows the job number that comes next; false reads the current one, so the
            // same name can be built again. Neither call takes a number.
            if (newNumber)
            {
                JobNumber.GetNextNumber(out number);
            }
            else
            {
                JobNumber.GetCurrentNumber(out number);
            }
            // The number is returned without padding, so job number 7 gives "7".
            return number.ToString();
        }

        /// <summary>
        /// 優先度を取得します。
        /// </summary>
        /// <param name="dictation">DictationReferenceクラスのインスタンス</param>
        /// <returns>優先度</returns>
        private string GetPriority(DictationReference dictation)
        {
            // A dictation supplies its PriorityLevel; without one, the first author entry's
            // uiPriority from the options is used.
            if (dictation != null) { return dictation.PriorityLevel.ToString(); }

            CfgWfAuthor author = null;
            optionManager.GetCfgWfAuthor(out author);
            // Each missing step returns an empty string, which GetOtherTypeSring turns into "#".
            if (author == null) { return ""; }

            if (author.arrAuthorIDList.Count == 0)
            {
                return "";
            }

            CfgWfAuthorID authorId = author.arrAuthorIDList[0] as CfgWfAuthorID;
            if (authorId == null) { return ""; }
            return authorId.uiPriority.ToString();
        }

        /// <summary>
        /// 優先度ステータスを取得します。
        /// </summary>
        /// <param name="dictation">DictationReferenceクラスのインスタンス</param>
        /// <param name="priority">優先情報</param>
        /// <returns>優先度ステータス</returns>
        private string GetPriorityStatus(DictationReference dictation, DssPriorityStatus priority)
        {
            // Whenever a dictation is given, its PriorityStatus overrides the priority argument.
            DssPriorityStatus priorityStatus = priority;
            if (dictation != null) { priorityStatus = dictation.PriorityStatus; }

            if (priorityStatus == DssPriorityStatus.Normal)
            {
                // Only Normal and Before map to glossary text; any other status yields an empty
                // string and so "#" in the name.
                return Glossary.GetString(1108);
            }
            else if (priorityStatus == DssPriorityStatus.Before)
            {
                return Glossary.GetString(1153);
            }
            return "";
        }

        /// <summary>
        /// コメントを取得します。
        /// </summary>
        /// <param name="dictation">DictationReferenceクラスのインスタンス</param>
        /// <returns>コメント</returns>
        private string GetComment(DictationReference dictation)
        {
            // Without a dictation there is no comment source, so the element becomes "#".
            if (dictation != null) { return dictation.Notes; }
            return "";
        }

        /// <summary>
        /// オプション項目を取得します。
        /// </summary>
        /// <param name="dictation">DictationReferenceクラスのインスタンス</param>
        /// <param name="workTypeID">オプション項目情報を取得するためのワークタイプID</param>
        /// <param name="number">項目番号</param>
        /// <returns>オプション項目</returns>
        private string GetOptionItem(DictationReference dictation, CfgWfWorktypeID workTypeID, int number)
        {
            string retValue = "";
            // number is 1-based: OptionItemOne passes 1 and reads index 0.
            if (dictation != null)
            {
                DssOptionItem[] items = dictation.OptionItemData.ToArray();
                if (items == null) { return ""; }

                // A list shorter than number gives an empty value; for example, number 3 with two
                // items returns "" and the element becomes "#".
                if (items.Length < number) { return ""; }
                // The element text is the item's Name followed directly by its Id, with nothing
                // between them.
                retValue = items[number - 1].Name + items[number - 1].Id;
                return retValue;
            }

            if (workTypeID == null) { return ""; }
            // The configured list uses the same bounds rule: Count <= number - 1 means the item
            // does not exist, for example Count 2 with number 3.
            if (workTypeID.arrOptionItemList == null || workTypeID.arrOptionItemList.Count <= number - 1)
            {
                return "";
            }
            Object tmpObj = workTypeID.arrOptionItemList[number - 1];
            CfgWfOptionItem item = tmpObj as CfgWfOptionItem;
            if (item == null) { return ""; }
            // From the options, the label is joined directly with the default value.
            retValue = item.strLabel + item.strDefault;
            return retValue;
        }


        /// <summary>
        /// その他のファイル名に使用する文字列を取得します。
        /// </summary>
        /// <remarks>「#」は不明な値を表します。</remarks>
        /// <param name="dictation">DictationReferenceクラスのインスタンス</param>
        /// <param name="workTypeID">オプション項目情報を取得するためのワークタイプID</param>
        /// <param name="priority">優先情報</param>
        /// <param name="type">ファイル名の要素の種類</param>
        /// <param name="start">録音開始日時</param>
        /// <param name="end">録音終了日時</param>
        /// <param name="newNumber">TrueならJOB番号を取得</param>
        /// <returns>ファイル名に使用する文字列</returns>
        private string GetOtherTypeSring(DictationReference dictation, CfgWfWorktypeID workTypeID, DssPriorityStatus priority,
            RenameFormatType type, DateTime start, DateTime end, bool newNumber)
        {
            string retValue = "";
            // Maps one name element type to its text; any getter may return empty or null, which
            // is handled after the switch.
            switch (type)
            {
                case RenameFormatType.AuthorID:
                    retValue = GetAuthorID(dictation);
                    break;
                case RenameFormatType.WorkTypeID:
                    retValue = GetWorkTypeID(dictation, workTypeID);
                    break;
                case RenameFormatType.JobNo:
                    retValue = GetJobNo(newNumber);
                    break;
                case RenameFormatType.Priority:
                    retValue = GetPriority(dictation);
                    break;
                case RenameFormatType.PriorityStatus:
                    retValue = GetPriorityStatus(dictation, priority);
                    break;
                case RenameFormatType.Comment:
                    retValue = GetComment(dictation);
                    break;
                case RenameFormatType.Start:
                    // DateTime.ToString follows the current culture, so the text is reduced by
                    // removing slashes, hyphens, periods, colons and spaces; other characters,
                    // such as an AM/PM designator, remain.
                    retValue = start.ToString();
                    retValue = retValue.Replace("/", "");
                    retValue = retValue.Replace("-", "");
                    retValue = retValue.Replace(".", "");
                    retValue = retValue.Replace(":", "");
                    retValue = retValue.Replace(" ", "");
                    break;
                case RenameFormatType.End:
                    // The end time gets the same reduction as the start time.
                    retValue = end.ToString();
                    retValue = retValue.Replace("/", "");
                    retValue = retValue.Replace("-", "");
                    retValue = retValue.Replace(".", "");
                    retValue = retValue.Replace(":", "");
                    retValue = retValue.Replace(" ", "");
                    break;
                case RenameFormatType.OptionItemOne:
                    retValue = GetOptionItem(dictation, workTypeID, 1);
                    break;
                case RenameFormatType.OptionItemTwo:
                    retValue = GetOptionItem(dictation, workTypeID, 2);
                    break;
                case RenameFormatType.OptionItemThree:
                    retValue = GetOptionItem(dictation, workTypeID, 3);
                    break;
                case RenameFormatType.OptionItemFour:
                    retValue = GetOptionItem(dictation, workTypeID, 4);
                    break;
                case RenameFormatType.OptionItemFive:
                    retValue = GetOptionItem(dictation, workTypeID, 5);
                    break;
                case RenameFormatType.OptionItemSix:
                    retValue = GetOptionItem(dictation, workTypeID, 6);
                    break;
                case RenameFormatType.OptionItemSeven:
                    retValue = GetOptionItem(dictation, workTypeID, 7);
                    break;
                case RenameFormatType.OptionItemEight:
                    retValue = GetOptionItem(dictation, workTypeID, 8);
                    break;
                case RenameFormatType.OptionItemNine:
                    retValue = GetOptionItem(dictation, workTypeID, 9);
                    break;
                case RenameFormatType.OptionItemTen:
                    retValue = GetOptionItem(dictation, workTypeID, 10);
                    break;
                // GetFileName fills SerialNumber itself before reaching this method; here
                // SerialNumber and any unknown type give an empty value and so "#".
                case RenameFormatType.SerialNumber:
                default:
                    break;
            }

            // Every null or empty result becomes "#", so each enabled element always takes a
            // position in the joined name.
            if (retValue == null || retValue == "") { return dummy; }

            return retValue;
        }

        /// <summary>
        /// 区切り文字列を返します。
        /// </summary>
        /// <param name="uiType">区切り文字の種類</param>
        /// <returns>区切り文字列</returns>
        private string GetSeparator(uint uiType)
        {
            // Setting value to separator: 0 none, 1 space, 2 hyphen, 3 period, 4 underscore; any
            // other value also gives none.
            switch (uiType)
            {
                case 0:
                    return cSEPARATOR_NONE;
                case 1:
                    return cSEPARATOR_SPACE;
                case 2:
                    return cSEPARATOR_HYPHEN;
                case 3:
                    return cSEPARATOR_PERIOD;
                case 4:
                    return cSEPARATOR_UNDERSCORE;
                default:
                    return cSEPARATOR_NONE;
            }
        }

        /// <summary>
        /// ファイル名を取得します。
        /// </summary>
        /// <param name="workTypeID">オプション項目情報を取得するためのワークタイプID</param>
        /// <param name="priority">優先情報</param>
        /// <param name="start">録音開始日時</param>
        /// <param name="end">録音終了日時</param>
        /// <returns>ファイル名</returns>
        public string GetFileName(
            CfgWfWorktypeID workTypeID, 
            DssPriorityStatus priority, 
            DateTime start, 
            DateTime end)
        {
            // Both short overloads pass true, so every call through them requests new recording
            // and job numbers; only the six-parameter overload can pass false.
            return GetFileName(null, workTypeID, priority, start, end, true);
        }

        /// <summary>
        /// ファイル名を取得します。
        /// </summary>
        /// <param name="dictation">DictationReferenceクラスのインスタンス</param>
        /// <param name="workTypeID">オプション項目情報を取得するためのワークタイプID</param>
        /// <param name="priority">優先情報</param>
        /// <param name="start">録音開始日時</param>
        /// <param name="end">録音終了日時</param>
        /// <returns>ファイル名</returns>
        public string GetFileName(
            DictationReference dictation, 
            CfgWfWorktypeID workTypeID, 
            DssPriorityStatus priority, 
            DateTime start, 
            DateTime end)
        {
            return GetFileName(dictation, workTypeID, priority, start, end, true);
        }

        /// <summary>
        /// ファイル名を取得します。
        /// </summary>
        /// <param name="dictation">DictationReferenceクラスのインスタンス</param>
        /// <param name="workTypeID">オプション項目情報を取得するためのワークタイプID</param>
        /// <param name="priority">優先情報</param>
        /// <param name="start">録音開始日時</param>
        /// <param name="end">録音終了日時</param>
        /// <param name="newNumber">trueならJOB番号を取得する</param>
        /// <returns>ファイル名</returns>
        public string GetFileName(
            DictationReference dictation, 
            CfgWfWorktypeID workTypeID, 
            DssPriorityStatus priority, 
            DateTime start, 
            DateTime end, 
            bool newNumber)
        {
            // オプションからAuthorID情報を取得します。

            string authorID = "";
            // This uses the same author ID resolution as the AuthorID element: dictation, then
            // options, then user name.
            authorID = GetAuthorID(dictation);

            StringBuilder retValue = new StringBuilder();
            // Only the first four characters are kept: "ABCDEF" contributes "ABCD", while "AB"
            // contributes "AB" unchanged.
            if (authorID.Length > 4)
            {
                retValue.Append(authorID.Substring(0, 4));
            }
            else
            {
                retValue.Append(authorID);
            }

            // 録音番号を取得します。

            int number;
            ResultCode result = ResultCode.SUCCESS;
            // newNumber chooses between requesting a new recording number and reading the current
            // one. GetJobNo uses the same flag, so a rebuild with false reuses both current
            // values.
            if (newNumber)
            {
                result = RecordingNumber.GetNewNumber(out number);
            }
            else
            {
                result = RecordingNumber.GetCurrentNumber(out number);
            }
            string numberStr;
            if (result == ResultCode.SUCCESS)
            {
                // The number is padded to at least four digits: 7 becomes "0007", while 12345
                // stays "12345" because the format does not truncate. With author "ABCDEF" and
                // number 7 the base part is "ABCD0007".
                numberStr = string.Format("{0:0000}", number);
                retValue.Append(numberStr);
            }
            else
            {
                // If the number cannot be obtained, four "#" characters take its place, for
                // example "ABCD####".
                retValue.Append("####");
            }

            // RenameFormatを取得します。

            CfgWfDirectRecording recording = null;
            if (optionManager != null)
            {
                optionManager.GetCfgWfDirectRecording(out recording);
            }
            // Without a direct-recording setting, the base part alone is returned, and the
            // invalid-character replacement below is not applied to it.
            if (recording == null)
            {
                return retValue.ToString();
            }

            // A work type passed in takes precedence over the first work type from the options.
            CfgWfWorktypeID opTypeID = workTypeID;
            if (opTypeID == null)
            {
                opTypeID = GetWorkTypeIDObject();
            }

            // 区切り文字を取得します。
            string seperate = GetSeparator(recording.uiFileNameFormatSeparator);

            // ファイル名の並んびの順序に従って、ファイル名を作成する
            Hashtable infoHash = new Hashtable();
            List<uint> orderlist = new List<uint>();

            // Disabled elements are skipped entirely, so they leave no separator behind.
            foreach (CfgWfRenameFormat format in recording.arrFileNameFomat)
            {
                if (format.uiEnable == 0) { continue; }

                // A SerialNumber element receives the base part built above.
                if (format.uiType == (uint)RenameFormatType.SerialNumber)
                {
                    infoHash[format.uiOrder] = retValue.ToString();
                    orderlist.Add(format.uiOrder);
                    continue;
                }

                string otherReturn = GetOtherTypeSring(dictation, opTypeID, priority, 
                    (RenameFormatType)format.uiType, start, end, newNumber);
                // Results are keyed by uiOrder. If two enabled elements share an order value, the
                // later string overwrites the earlier one while the order is listed twice, so that
                // string appears twice.
                infoHash[format.uiOrder] = otherReturn;
                orderlist.Add(format.uiOrder);
            }

            // Sorting the order values sets the final left-to-right position, whatever the order
            // of the format list.
            orderlist.Sort();
            List<string> returnlist = new List<string>();
            foreach (uint order in orderlist)
            {
                returnlist.Add((string)infoHash[order]);
            }
            // For example, elements with order 2 and 1 that resolve to "Doc" and "ABCD0007", with
            // separator value 2, give "ABCD0007-Doc"; with no enabled elements the result is an
            // empty string.
            string result_filename = string.Join(seperate, returnlist.ToArray());
            // Each character from Path.GetInvalidFileNameChars, such as a slash in a comment, is
            // replaced with "#"; none of the five separators is in that set.
            char[] invalidCharactorArray = System.IO.Path.GetInvalidFileNameChars();
            foreach (char invalidCharactor in invalidCharactorArray)
            {
                result_filename = result_filename.Replace(invalidCharactor.ToString(), dummy);
            }
            return result_filename;
        }
    }
}
