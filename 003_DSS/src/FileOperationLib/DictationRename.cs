/*
 * Builds a new dictation file name from a list of configurable name parts. GetFileName keeps only
 * the enabled CfgWfRenameFormat entries and turns each into text with GetItemString. Each part is
 * stored under its uiOrder in a sorted dictionary, so the parts come out in ascending order. The
 * parts are joined with the separator from GetSeparator, characters that file names do not allow
 * are replaced, and the original extension is appended. With no format list, or no enabled
 * entries, the original name is returned unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DSS.DictationLib;
using DSS.DssFormat;
using DSS.GUIResourceLib;
using OptionManagement;

namespace DSS.FileOperationLib
{
	/// <summary>
	/// ファイル名の書式(ダウンロード・取り込み時の名前変更)に従って、口述の新しいファイル名を作る。
	/// 書式の各項目 (CfgWfRenameFormat) を順番(uiOrder)に並べ、区切り文字でつなぐ。
	/// 値の無い項目は "#" になる。拡張子は元のファイル名のものを付ける。
	/// </summary>
	internal class DictationRename
	{
		private const string dummy = "#";

		private readonly ArrayList renameFormat;
		private readonly uint separator;

		/// <param name="renameFormat">CfgWfRenameFormat の一覧</param>
		/// <param name="separator">区切り文字の種類 (RenameFormatSeparator)</param>
		internal DictationRename(ArrayList renameFormat, uint separator)
		{
			this.renameFormat = renameFormat;
			this.separator = separator;
		}

		/// <summary>
		/// 口述の新しいファイル名 (拡張子付き) を取得する。書式が無ければ元のファイル名
		/// </summary>
		internal string GetFileName(DictationReference dictation)
		{
			// A null FileName is treated as empty, so later path calls never receive null.
			string originalName = dictation.FileName ?? string.Empty;
			if (renameFormat == null || renameFormat.Count == 0)
			{
				return originalName;
			}

			SortedDictionary<uint, string> items = new SortedDictionary<uint, string>();
			foreach (object item in renameFormat)
			{
				// Entries that are not CfgWfRenameFormat are skipped rather than rejected.
				CfgWfRenameFormat format = item as CfgWfRenameFormat;
				if (format == null || format.uiEnable == 0)
				{
					continue;
				}
				string value = GetItemString(dictation, (RenameFormatType)format.uiType);
				// Two entries with the same uiOrder collide, and the later one overwrites the
				// earlier, so only one part appears at that position.
				items[format.uiOrder] = string.IsNullOrEmpty(value) ? dummy : value;
			}
			if (items.Count == 0)
			{
				return originalName;
			}

			// Example: AuthorID "AB" at order 1 and JobNumber 42 at order 2, with the Hyphen
			// separator and original name "rec.dss", give "AB-42.dss".
			string name = string.Join(GetSeparator(), new List<string>(items.Values).ToArray());
			foreach (char invalid in Path.GetInvalidFileNameChars())
			{
				// Replacement runs on the joined name, so characters such as ':' or '?' from notes
				// or option items each become "#".
				name = name.Replace(invalid.ToString(), dummy);
			}
			// An original name with no extension adds nothing here.
			return name + Path.GetExtension(originalName);
		}

		private string GetSeparator()
		{
			switch ((RenameFormatSeparator)separator)
			{
				case RenameFormatSeparator.Space: return " ";
				case RenameFormatSeparator.Hyphen: return "-";
				case RenameFormatSeparator.Period: return ".";
				case RenameFormatSeparator.Underscore: return "_";
				// An unknown separator code joins the parts with nothing between them, so "AB" and
				// "42" become "AB42".
				default: return string.Empty;
			}
		}

		private static string GetItemString(DictationReference dictation, RenameFormatType type)
		{
			switch (type)
			{
				case RenameFormatType.FileName:
				// SerialNumber uses the same text as FileName: the original name without its
				// extension.
				case RenameFormatType.SerialNumber:
					return Path.GetFileNameWithoutExtension(dictation.FileName ?? string.Empty);
				case RenameFormatType.AuthorID:
					return dictation.AuthorID;
				case RenameFormatType.WorkTypeID:
					return dictation.WorkTypeID;
				case RenameFormatType.JobNo:
					return dictation.JobNumber.ToString();
				case RenameFormatType.Priority:
					return dictation.PriorityLevel.ToString();
				case RenameFormatType.PriorityLevel:
					// Only the Normal and Before statuses have text; any other status yields
					// empty, which GetFileName turns into "#".
					if (dictation.PriorityStatus == DssPriorityStatus.Normal)
					{
						return Glossary.GetString(1108);
					}
					if (dictation.PriorityStatus == DssPriorityStatus.Before)
					{
						return Glossary.GetString(1153);
					}
					return string.Empty;
				case RenameFormatType.CreatedDate:
					return DateString(dictation.CreatedDate);
				case RenameFormatType.CompletedDate:
					return DateString(dictation.CompletedDate);
				case RenameFormatType.Comment:
					return dictation.Notes;
				default:
					// The offset from OptionItem1 gives a 1-based item number: OptionItem1 maps to
					// 1. Types outside 1 to 10 return empty.
					int number = (int)type - (int)RenameFormatType.OptionItem1 + 1;
					if (number >= 1 && number <= 10)
					{
						return OptionItemString(dictation, number);
					}
					return string.Empty;
			}
		}

		/// <summary>日時を区切り記号の無い数字列にする</summary>
		private static string DateString(DateTime date)
		{
			// The text follows the current culture's date format with slashes, hyphens, periods,
			// colons and spaces removed; letters such as an AM/PM designator remain.
			StringBuilder text = new StringBuilder(date.ToString());
			text.Replace("/", "").Replace("-", "").Replace(".", "").Replace(":", "").Replace(" ", "");
			return text.ToString();
		}

		/// <summary>N番目(1から)のオプション項目の 名前+ID</summary>
		private static string OptionItemString(DictationReference dictation, int number)
		{
			if (dictation.OptionItemData == null)
			{
				return string.Empty;
			}
			DssOptionItem[] items = dictation.OptionItemData.ToArray();
			// A number beyond the list length yields empty: with 2 option items, item 3 returns
			// "".
			if (items.Length < number)
			{
				return string.Empty;
			}
			// Name and Id are joined directly, with no separator between them.
			return items[number - 1].Name + items[number - 1].Id;
		}
	}
}
