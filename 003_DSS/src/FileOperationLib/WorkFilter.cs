/*
 * Builds one filter for a single column of a work item list from one settings entry, then tests
 * item values against it. Each class follows the same pattern. Its constructor checks that the
 * entry is enabled and converts the kind with FilterSettingConverter.ToFilterType. It then splits
 * the specification string, on ';' for lists and '_' for ranges, into typed values, and sets
 * filterType only together with the parsed values. IsFiltering switches on filterType and returns
 * true for any kind it has no case for, and FilterType exposes the kind that was chosen.
 * Exceptions while parsing are logged and do not escape the constructor.
 */
using System;
using System.Collections.Generic;

using DSS.DssFormat;
using DSS.UtilityLib;
using DSS.FileOperationLib.Log;
using OptionManagement;

namespace DSS.FileOperationLib
{
	/// <summary>
	/// 数字フィルタ
	/// </summary>
	internal sealed class WorkItemNumericFilter
	{
		/// <summary>
		/// クラス名
		/// </summary>
		private const string className = "WorkItemNumericFilter";

		/// <summary>
		/// フィルタ種別
		/// </summary>
		private WorkItemFilterType filterType;

		/// <summary>
		/// フィルタ対象
		/// </summary>
		private List<Int64> filterItem = new List<Int64>();


		/// <summary>
		/// 初期値のみの初期化
		/// </summary>
		internal WorkItemNumericFilter()
		{ }


		/// <summary>
		/// 1項目分の情報を指定して初期化
		/// </summary>
		/// <param name="opt">フィルタ情報</param>
		internal WorkItemNumericFilter( UsrWcMainWindowListItem opt )
		{
			// If the entry is missing or disabled, has filtering switched off, or lacks a kind or
			// a specification, the object keeps its default filterType and an empty item list.
			if( opt == null || opt.uiEnabled == 0 || opt.uiFilter == 0 || opt.strKind == null || opt.strSpecify == null )
				return;

			WorkItemFilterType kind = FilterSettingConverter.ToFilterType( opt.strKind );
			// Unknown kind text maps to None, which ends construction here before the
			// specification is read.
			if( kind == WorkItemFilterType.None )
				return;

			try
			{
				// MoreThan and LessThan store a single bound. A specification that is not an
				// integer leaves the filter unconfigured rather than half set.
				if( kind == WorkItemFilterType.MoreThan || kind == WorkItemFilterType.LessThan )
				{
					Int64 val = 0;
					if( Int64.TryParse( opt.strSpecify, out val ) )
					{
						this.filterType = kind;
						this.filterItem.Add( val );
					}
				}
				else if( kind == WorkItemFilterType.Between )
				{
					// The range is two integers joined by '_'. The bounds are sorted, so "30_10"
					// stores [10, 30], which IsFiltering reads as lower then upper; "5" or "5_6_7"
					// fail the length check.
					string[] strVals = opt.strSpecify.Split( '_' );
					Int64[] val ={ 0, 0 };
					if( strVals.Length == 2 && Int64.TryParse( strVals[0], out val[0] ) && Int64.TryParse( strVals[1], out val[1] ) )
					{
						this.filterType = kind;
						this.filterItem.Add( Math.Min( val[0], val[1] ) );
						this.filterItem.Add( Math.Max( val[0], val[1] ) );
					}
				}
				else if( kind == WorkItemFilterType.Selected || kind == WorkItemFilterType.Specified )
				{
					// Parts that fail to parse are skipped, so "5;x;7" stores [5, 7]. The kind is
					// set only if at least one value survives, and the new list then replaces the
					// empty initial one.
					string[] strVals = opt.strSpecify.Split( ';' );
					List<Int64> vals = new List<Int64>();
					for( int i = 0; i < strVals.Length; i++ )
					{
						Int64 val = 0;
						if( Int64.TryParse( strVals[i], out val ) )
						{
							vals.Add( val );
						}
					}

					if( vals.Count > 0 )
					{
						this.filterType = kind;
						this.filterItem = vals;
					}
				}
			}
			catch( Exception ex )
			{
				// The error is logged instead of rethrown, so construction always completes and
				// the caller gets an object even for a bad entry.
				Logging.Error( className, "Constructor", "", ex );
			}
		}


		/// <summary>
		/// フィルタ対象として有効な情報か判定する
		/// </summary>
		/// <param name="value">値</param>
		/// <returns>true:対象，false:非対象</returns>
		internal bool IsFiltering( Int64 value )
		{
			// Kinds without a case here, such as Before or After, keep the initial true, so the
			// value passes.
			bool isValid = true;
			switch( this.filterType )
			{
				case WorkItemFilterType.MoreThan:
					// filterItem[0] exists here because the constructor assigns this kind only
					// after adding the bound. Both bounds are inclusive: with MoreThan 10, 10
					// passes and 9 does not; with Between [10, 30], 10 through 30 pass.
					isValid = ( value >= this.filterItem[0] ? true : false );
					break;
				case WorkItemFilterType.LessThan:
					isValid = ( value <= this.filterItem[0] ? true : false );
					break;
				case WorkItemFilterType.Between:
					isValid = ( value >= this.filterItem[0] && value <= this.filterItem[1] ? true : false );
					break;
				case WorkItemFilterType.Selected:
				case WorkItemFilterType.Specified:
					// List membership with exact equality; with Selected [5, 7], only 5 and 7
					// pass.
					isValid =filterItem.Contains( value );
					break;
				default:
					break;
			}

			return isValid;
		}


		/// <summary>
		// フィルタの種類を取得する
		// </summary>
		internal WorkItemFilterType FilterType
		{
			// Lets a caller see which kind was configured. It stays at the enum's default value
			// whenever the constructor's checks or its parsing did not succeed.
			get { return this.filterType; }
		}


	}


	/// <summary>
	/// 配信フィルタ
	/// </summary>
	internal sealed class WorkItemTextFilter
	{
		/// <summary>
		/// クラス名
		/// </summary>
		private const string className = "WorkItemTextFilter";

		/// <summary>
		/// フィルタ種別
		/// </summary>
		private WorkItemFilterType filterType;

		/// <summary>
		/// フィルタ対象
		/// </summary>
		private List<string> filterItem = new List<string>();


		/// <summary>
		/// 初期値のみの初期化
		/// </summary>
		internal WorkItemTextFilter()
		{ }


		/// <summary>
		/// 1項目分の情報を指定して初期化
		/// </summary>
		/// <param name="opt">フィルタ情報</param>
		internal WorkItemTextFilter( UsrWcMainWindowListItem opt )
		{
			if( opt == null || opt.uiEnabled == 0 || opt.uiFilter == 0 || opt.strKind == null || opt.strSpecify == null )
				return;

			WorkItemFilterType kind = FilterSettingConverter.ToFilterType( opt.strKind );
			if( kind == WorkItemFilterType.None )
				return;

			try
			{
				// Only the list kinds are accepted. Range or comparison kinds leave this text
				// filter unconfigured.
				if( kind == WorkItemFilterType.Selected || kind == WorkItemFilterType.Specified )
				{
					string[] strVals = opt.strSpecify.Split( ';' );
					// Split always returns at least one element, so this check always passes. An
					// empty specification stores a single empty string, which then matches only
					// empty or null values.
					if( strVals.Length > 0 )
					{
						this.filterType = kind;
						// Entries are kept exactly as written, so matching is exact and
						// case-sensitive: "abc" does not match "ABC".
						this.filterItem = new List<string>( strVals );
					}
				}
			}
			catch( Exception ex )
			{
				Logging.Error( className, "Constructor", "", ex );
			}
		}


		/// <summary>
		/// フィルタ対象として有効な情報か判定する
		/// </summary>
		/// <param name="value">値</param>
		/// <returns>true:対象，false:非対象</returns>
		internal bool IsFiltering( string value )
		{
			// A null value is treated as empty, so it matches an empty entry and the lookup is
			// never given null.
			if( value == null )
				value = "";

			bool isValid = true;
			switch( this.filterType )
			{
				case WorkItemFilterType.Selected:
				case WorkItemFilterType.Specified:
					isValid = filterItem.Contains( value );
					break;
				default:
					break;
			}

			return isValid;
		}


		/// <summary>
		// フィルタの種類を取得する
		// </summary>
		internal WorkItemFilterType FilterType
		{
			get { return this.filterType; }
		}


	}

    /// <summary>
    /// 配信フィルタ（直接入力モード）
    /// </summary>
    internal sealed class WorkItemTextFilter2
    {
        /// <summary>
        /// クラス名
        /// </summary>
        private const string className = "WorkItemTextFilter2";

        /// <summary>
        /// フィルタ種別
        /// </summary>
        private WorkItemFilterType filterType;

        /// <summary>
        /// フィルタ対象
        /// </summary>
        private List<string> filterItem = new List<string>();


        /// <summary>
        /// 初期値のみの初期化
        /// </summary>
        internal WorkItemTextFilter2()
        { }


        /// <summary>
        /// 1項目分の情報を指定して初期化
        /// </summary>
        /// <param name="opt">フィルタ情報</param>
        internal WorkItemTextFilter2(UsrWcMainWindowListItem opt)
        {
            if (opt == null || opt.uiEnabled == 0 || opt.uiFilter == 0 || opt.strKind == null || opt.strSpecify == null)
                return;

            WorkItemFilterType kind = FilterSettingConverter.ToFilterType(opt.strKind);
            if (kind == WorkItemFilterType.None)
                return;

            try
            {
                if (kind == WorkItemFilterType.Selected || kind == WorkItemFilterType.Specified)
                {
                    string[] strVals = opt.strSpecify.Split(';');
                    List<string> lowerList = new List<string>();
                    for (int i = 0; i < strVals.Length; i++)
                    {
                        // Entries are lower-cased as they are loaded; "ABC;def" becomes ["abc",
                        // "def"]. An empty part is kept as an empty entry.
                        lowerList.Add(strVals[i].ToLower());
                    }
                    // Split never returns an empty array, so the count is at least one here.
                    if (lowerList.Count > 0)
                    {
                        this.filterType = kind;
                        this.filterItem = lowerList;
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Error(className, "Constructor", "", ex);
            }
        }


        /// <summary>
        /// フィルタ対象として有効な情報か判定する
        /// </summary>
        /// <param name="value">値</param>
        /// <returns>true:対象，false:非対象</returns>
        internal bool IsFiltering(string value)
        {
            if (value == null)
                value = "";

            bool isValid = true;
            switch (this.filterType)
            {
                case WorkItemFilterType.Selected:
                case WorkItemFilterType.Specified:
                    // Starts false, so a value passes only if some entry equals it ignoring case
                    // under the current culture. "Abc" matches the stored "abc", and a null value,
                    // turned into "", matches only an empty entry.
                    isValid = false;
                    foreach (string s in filterItem)
                    {
                        if (s.Equals(value, StringComparison.CurrentCultureIgnoreCase))
                        {
                            isValid = true;
                            break;
                        }
                    }
                    break;
                default:
                    break;
            }

            return isValid;
        }


        /// <summary>
        // フィルタの種類を取得する
        // </summary>
        internal WorkItemFilterType FilterType
        {
            get { return this.filterType; }
        }


    }


    /// <summary>
    /// 日付フィルタ
    /// </summary>
    internal sealed class WorkItemDateTimeFilter
	{
		/// <summary>
		/// クラス名
		/// </summary>
		private const string className = "WorkItemDateTimeFilter";

		/// <summary>
		/// フィルタ種別
		/// </summary>
		private WorkItemFilterType filterType;

		/// <summary>
		/// フィルタ対象
		/// </summary>
		private List<DateTime> filterItem = new List<DateTime>();


		/// <summary>
		/// 初期値のみの初期化
		/// </summary>
		internal WorkItemDateTimeFilter()
		{ }


		/// <summary>
		/// 1項目分の情報を指定して初期化
		/// </summary>
		/// <param name="opt">フィルタ情報</param>
		internal WorkItemDateTimeFilter( UsrWcMainWindowListItem opt )
		{
			if( opt == null || opt.uiEnabled == 0 || opt.uiFilter == 0 || opt.strKind == null || opt.strSpecify == null )
				return;

			WorkItemFilterType kind = FilterSettingConverter.ToFilterType( opt.strKind );
			if( kind == WorkItemFilterType.None )
				return;

			try
			{
				if( kind == WorkItemFilterType.Before || kind == WorkItemFilterType.After )
				{
					// After stores midnight of the given day and Before stores 23:59:59 of it.
					// IsFiltering truncates the value to midnight, so both kinds include the given
					// day itself.
					DateTime filterDate = DateTimeString.GetValue( opt.strSpecify );
					// The kind is set only after GetValue has returned. If parsing throws, the
					// exception is logged and the kind is never set.
					this.filterType = kind;
					if( kind == WorkItemFilterType.After )
					{
						this.filterItem.Add( new DateTime( filterDate.Year, filterDate.Month, filterDate.Day ) );
					}
					else
					{
						this.filterItem.Add( new DateTime( filterDate.Year, filterDate.Month, filterDate.Day, 23, 59, 59 ) );
					}

				}
				else if( kind == WorkItemFilterType.Between )
				{
					// The range is two dates joined by '_'. The first part is used as the lower
					// bound at midnight and the second as the upper bound at 23:59:59; unlike the
					// numeric range, the two are not reordered.
					string[] strSpec = opt.strSpecify.Split( '_' );
					DateTime[] filterDate ={ new DateTime(), new DateTime() };
					if( strSpec.Length == 2 )
					{
						filterDate[0] = DateTimeString.GetValue( strSpec[0] );
						filterDate[1] = DateTimeString.GetValue( strSpec[1] );
						this.filterType = kind;
						this.filterItem.Add( new DateTime( filterDate[0].Year, filterDate[0].Month, filterDate[0].Day ) );
						this.filterItem.Add( new DateTime( filterDate[1].Year, filterDate[1].Month, filterDate[1].Day, 23, 59, 59 ) );
					}
				}
				else if( kind == WorkItemFilterType.Selected || kind == WorkItemFilterType.Specified )
				{
					// Each part is truncated to its date so it can be compared with the truncated
					// value in IsFiltering. No part is skipped, so the list has one entry for each
					// ';'-separated part.
					string[] strVals = opt.strSpecify.Split( ';' );
					List<DateTime> dates = new List<DateTime>();
					for( int i = 0; i < strVals.Length; i++ )
					{
						DateTime val = DateTimeString.GetValue( strVals[i] );
						dates.Add( new DateTime( val.Year, val.Month, val.Day ) );
					}

					if( dates.Count > 0 )
					{
						this.filterType = kind;
						this.filterItem = dates;
					}
				}
			}
			catch( Exception ex )
			{
				Logging.Error( className, "Constructor", "", ex );
			}
		}


		/// <summary>
		/// フィルタ対象として有効な情報か判定する
		/// </summary>
		/// <param name="value">値</param>
		/// <returns>true:対象，false:非対象</returns>
		internal bool IsFiltering( DateTime value )
		{
			bool isValid = true;
			// Only the calendar date of the value is compared: a value at 15:30 on some day is
			// treated as midnight of that day.
			DateTime valueLess = new DateTime( value.Year, value.Month, value.Day );
			switch( this.filterType )
			{
				case WorkItemFilterType.Before:
					isValid = ( valueLess <= this.filterItem[0] ? true : false );
					break;
				case WorkItemFilterType.After:
					isValid = ( valueLess >= this.filterItem[0] ? true : false  );
					break;
				case WorkItemFilterType.Between:
					isValid = (valueLess >= this.filterItem[0] && valueLess <= this.filterItem[1] ? true : false );
					break;
				case WorkItemFilterType.Selected:
				case WorkItemFilterType.Specified:
					// Contains uses DateTime equality. This works because both the stored entries
					// and valueLess have a zero time of day.
					isValid = this.filterItem.Contains( valueLess );
					break;
				default:
					break;
			}

			return isValid;
		}


		/// <summary>
		// フィルタの種類を取得する
		// </summary>
		internal WorkItemFilterType FilterType
		{
			get { return this.filterType; }
		}


	}

	/// <summary>
	/// 真偽値フィルタ
	/// </summary>
	internal sealed class WorkItemBooleanFilter
	{
		/// <summary>
		/// クラス名
		/// </summary>
		private const string className = "WorkItemBooleanFilter";

		/// <summary>
		/// フィルタ種別
		/// </summary>
		private WorkItemFilterType filterType;

		/// <summary>
		/// フィルタ対象
		/// </summary>
		private List<bool> filterItem = new List<bool>();


		/// <summary>
		/// 初期値のみの初期化
		/// </summary>
		internal WorkItemBooleanFilter()
		{ }


		/// <summary>
		/// 1項目分の情報を指定して初期化
		/// </summary>
		/// <param name="opt">フィルタ情報</param>
		internal WorkItemBooleanFilter( UsrWcMainWindowListItem opt )
		{
			if( opt == null || opt.uiEnabled == 0 || opt.uiFilter == 0 || opt.strKind == null || opt.strSpecify == null )
				return;

			WorkItemFilterType kind = FilterSettingConverter.ToFilterType( opt.strKind );
			if( kind == WorkItemFilterType.None )
				return;

			try
			{
				if( kind == WorkItemFilterType.Selected || kind == WorkItemFilterType.Specified )
				{
					string[] strVals = opt.strSpecify.Split( ';' );
					List<bool> vals = new List<bool>();
					for( int i = 0; i < strVals.Length; i++ )
					{
						// Tokens are matched ignoring case: "YES" or "1" add true, "NO" or "0" add
						// false, and anything else is skipped. "yes;maybe" stores [true], while
						// "maybe" alone stores nothing and leaves the filter unconfigured.
						if( strVals[i].ToUpper() == "YES" || strVals[i].ToUpper() == "1" )
						{
							vals.Add( true );
						}
						else if( strVals[i].ToUpper() == "NO" || strVals[i].ToUpper() == "0" )
						{
							vals.Add( false );
						}
					}

					if( vals.Count > 0 )
					{
						this.filterType = kind;
						this.filterItem = vals;
					}
				}
			}
			catch( Exception ex )
			{
				Logging.Error( className, "Constructor", "", ex );
			}
		}


		/// <summary>
		/// フィルタ対象として有効な情報か判定する
		/// </summary>
		/// <param name="value">値</param>
		/// <returns>true:対象，false:非対象</returns>
		internal bool IsFiltering( bool value )
		{
			bool isValid = true;
			switch( this.filterType )
			{
				case WorkItemFilterType.Selected:
				case WorkItemFilterType.Specified:
					// If the list holds both true and false, every value passes.
					isValid = filterItem.Contains( value );
					break;
				default:
					break;
			}

			return isValid;
		}


		/// <summary>
		// フィルタの種類を取得する
		// </summary>
		internal WorkItemFilterType FilterType
		{
			get { return this.filterType; }
		}


	}

	/// <summary>
	/// 処理状態フィルタ
	/// </summary>
	internal sealed class WorkItemProcessStatusFilter
	{
		/// <summary>
		/// クラス名
		/// </summary>
		private const string className = "WorkItemProcessStatusFilter";

		/// <summary>
		/// フィルタ種別
		/// </summary>
		private WorkItemFilterType filterType;

		/// <summary>
		/// フィルタ対象
		/// </summary>
		private List<ProcessStatusInner> filterItem = new List<ProcessStatusInner>();

		/// <summary>
		/// フィルタ対象の構造体
		/// </summary>
		private struct ProcessStatusInner
		{
			/// <summary>
			/// An entry matches only when both members equal the item's values; neither member is
			/// compared on its own.
			/// </summary>
			internal DictationProcess Process;
			internal DictationStatus Status;
		}


		/// <summary>
		/// 初期値のみの初期化
		/// </summary>
		internal WorkItemProcessStatusFilter()
		{ }


		/// <summary>
		/// 1項目分の情報を指定して初期化
		/// </summary>
		/// <param name="opt">フィルタ情報</param>
		internal WorkItemProcessStatusFilter( UsrWcMainWindowListItem opt )
		{
			if( opt == null || opt.uiEnabled == 0 || opt.uiFilter == 0 || opt.strKind == null || opt.strSpecify == null )
				return;

			WorkItemFilterType kind = FilterSettingConverter.ToFilterType( opt.strKind );
			if( kind == WorkItemFilterType.None )
				return;

			// These are declared outside the loop. Both fields of val are assigned as out
			// arguments on every pass before it is added, so no value from an earlier part carries
			// over.
			string[] strVals;
			List<ProcessStatusInner> vals;
			ProcessStatusInner val;
			try
			{
				if( kind == WorkItemFilterType.Selected || kind == WorkItemFilterType.Specified )
				{
					strVals = opt.strSpecify.Split( ';' );
					vals = new List<ProcessStatusInner>();
					for( int i = 0; i < strVals.Length; i++ )
					{
						// Every part is added as ProcessStatusString.GetValue decodes it. This
						// loop drops no parts, so the list length equals the number of
						// ';'-separated parts.
						ProcessStatusString.GetValue( strVals[i],
							out val.Process,
							out val.Status );
						vals.Add( val );
					}

					if( vals.Count > 0 )
					{
						this.filterType = kind;
						this.filterItem = vals;
					}
				}
			}
			catch( Exception ex )
			{
				Logging.Error( className, "Constructor", "", ex );
			}
		}


		/// <summary>
		/// フィルタ対象として有効な情報か判定する
		/// </summary>
		/// <param name="process">処理状態</param>
		/// <param name="status">処理状態</param>
		/// <returns>true:対象，false:非対象</returns>
		internal bool IsFiltering( DictationProcess process, DictationStatus status )
		{
			bool isValid = true;
			switch( this.filterType )
			{
				case WorkItemFilterType.Selected:
				case WorkItemFilterType.Specified:
					// Starts false and becomes true at the first entry whose process and status
					// both equal the arguments.
					isValid = false;
					for( int i = 0; i < filterItem.Count; i++ )
					{
						if( filterItem[i].Process == process
							&& filterItem[i].Status == status )
						{
							isValid = true;
							break;
						}
					}
					break;
				default:
					break;
			}

			return isValid;
		}


		/// <summary>
		// フィルタの種類を取得する
		// </summary>
		internal WorkItemFilterType FilterType
		{
			get { return this.filterType; }
		}
	}

	/// <summary>
	/// ライセンスIDフィルタ
	/// </summary>
	internal sealed class WorkItemLicenseFilter
	{
		/// <summary>
		/// クラス名
		/// </summary>
		private const string className = "WorkItemLicenseFilter";

		/// <summary>
		/// フィルタ種別
		/// </summary>
		private WorkItemFilterType filterType;

		/// <summary>
		/// フィルタ対象
		/// </summary>
		private List<DssLicenseID> filterItem = new List<DssLicenseID>();


		/// <summary>
		/// 初期値のみの初期化
		/// </summary>
		internal WorkItemLicenseFilter()
		{ }


		/// <summary>
		/// 1項目分の情報を指定して初期化
		/// </summary>
		/// <param name="opt">フィルタ情報</param>
		internal WorkItemLicenseFilter( UsrWcMainWindowListItem opt )
		{
			if( opt == null || opt.uiEnabled == 0 || opt.uiFilter == 0 || opt.strKind == null || opt.strSpecify == null )
				return;

			WorkItemFilterType kind = FilterSettingConverter.ToFilterType( opt.strKind );
			if( kind == WorkItemFilterType.None )
				return;

			try
			{
				if( kind == WorkItemFilterType.Selected || kind == WorkItemFilterType.Specified )
				{
					string[] strVals = opt.strSpecify.Split( ';' );
					List<DssLicenseID> vals = new List<DssLicenseID>();
					for( int i = 0; i < strVals.Length; i++ )
					{
						long val = 0;
                        // An empty part adds (DssLicenseID)0 instead of being skipped. Non-empty
                        // parts must parse as integers, and other text is skipped; ";3;x" stores
                        // [0, 3].
                        if ( strVals[i] == "" )
                        {
                            vals.Add((DssLicenseID)0);
                        }
                        else if (Int64.TryParse(strVals[i], out val) )
						{
							// The integer is cast directly, without checking that it names a
							// defined member.
							vals.Add( (DssLicenseID)val );
						}
					}

					if( vals.Count > 0 )
					{
						this.filterType = kind;
						this.filterItem = vals;
					}
				}
			}
			catch( Exception ex )
			{
				Logging.Error( className, "Constructor", "", ex );
			}
		}


		/// <summary>
		/// フィルタ対象として有効な情報か判定する
		/// </summary>
		/// <param name="value">値</param>
		/// <returns>true:対象，false:非対象</returns>
		internal bool IsFiltering( DssLicenseID value )
		{
			bool isValid = true;
			switch( this.filterType )
			{
				case WorkItemFilterType.Selected:
				case WorkItemFilterType.Specified:
					// Exact enum membership: only license IDs present in the parsed list pass.
					isValid = filterItem.Contains( value );
					break;
				default:
					break;
			}

			return isValid;
		}


		/// <summary>
		// フィルタの種類を取得する
		// </summary>
		internal WorkItemFilterType FilterType
		{
			get { return this.filterType; }
		}


	}

	/// <summary>
	/// 優先ファイルフィルタ
	/// </summary>
	internal sealed class WorkItemPriorityFilter
	{
		/// <summary>
		/// クラス名
		/// </summary>
		private const string className = "WorkItemPriorityFilter";

		/// <summary>
		/// フィルタ種別
		/// </summary>
		private WorkItemFilterType filterType;

		/// <summary>
		/// フィルタ対象
		/// </summary>
		private List<DssPriorityStatus> filterItem = new List<DssPriorityStatus>();


		/// <summary>
		/// 初期値のみの初期化
		/// </summary>
		internal WorkItemPriorityFilter()
		{ }


		/// <summary>
		/// 1項目分の情報を指定して初期化
		/// </summary>
		/// <param name="opt">フィルタ情報</param>
		internal WorkItemPriorityFilter( UsrWcMainWindowListItem opt )
		{
			if( opt == null || opt.uiEnabled == 0 || opt.uiFilter == 0 || opt.strKind == null || opt.strSpecify == null )
				return;

			WorkItemFilterType kind = FilterSettingConverter.ToFilterType( opt.strKind );
			if( kind == WorkItemFilterType.None )
				return;

			try
			{
				if( kind == WorkItemFilterType.Selected || kind == WorkItemFilterType.Specified )
				{
					string[] strVals = opt.strSpecify.Split( ';' );
					List<DssPriorityStatus> vals = new List<DssPriorityStatus>();
					for( int i = 0; i < strVals.Length; i++ )
					{
						// Only "HIGH" and "NORMAL", in any case, are recognized and other tokens
						// are skipped, so "high;low" stores [HIGH].
						if( strVals[i].ToUpper() == "HIGH" )
						{
							vals.Add( DssPriorityStatus.HIGH );
						}
						else if( strVals[i].ToUpper() == "NORMAL" )
						{
							vals.Add( DssPriorityStatus.NORMAL );
						}
					}

					if( vals.Count > 0 )
					{
						this.filterType = kind;
						this.filterItem = vals;
					}
				}
			}
			catch( Exception ex )
			{
				Logging.Error( className, "Constructor", "", ex );
			}
		}


		/// <summary>
		/// フィルタ対象として有効な情報か判定する
		/// </summary>
		/// <param name="value">値</param>
		/// <returns>true:対象，false:非対象</returns>
		internal bool IsFiltering( DssPriorityStatus value )
		{
			bool isValid = true;
			switch( this.filterType )
			{
				case WorkItemFilterType.Selected:
				case WorkItemFilterType.Specified:
					isValid = filterItem.Contains( value );
					break;
				default:
					break;
			}

			return isValid;
		}


		/// <summary>
		// フィルタの種類を取得する
		// </summary>
		internal WorkItemFilterType FilterType
		{
			get { return this.filterType; }
		}


	}


	/// <summary>
	/// 音声形式フィルタ
	/// </summary>
	internal sealed class WorkItemAudioFormatFilter
	{
		/// <summary>
		/// クラス名
		/// </summary>
		private const string className = "WorkItemAudioFormatFilter";

		/// <summary>
		/// フィルタ種別
		/// </summary>
		private WorkItemFilterType filterType;

		/// <summary>
		/// フィルタ対象
		/// </summary>
		private List<AudioFormatInner> filterItem = new List<AudioFormatInner>();

		/// <summary>
		/// フィルタ対象の構造体
		/// </summary>
		private struct AudioFormatInner
		{
			internal DssFileFormat Format;
			internal DssQualityDetail Detail;
		}


		/// <summary>
		/// 初期値のみの初期化
		/// </summary>
		internal WorkItemAudioFormatFilter()
		{ }


		/// <summary>
		/// 1項目分の情報を指定して初期化
		/// </summary>
		/// <param name="opt">フィルタ情報</param>
		internal WorkItemAudioFormatFilter( UsrWcMainWindowListItem opt )
		{
			if( opt == null || opt.uiEnabled == 0 || opt.uiFilter == 0 || opt.strKind == null || opt.strSpecify == null )
				return;

			WorkItemFilterType kind = FilterSettingConverter.ToFilterType( opt.strKind );
			if( kind == WorkItemFilterType.None )
				return;

			string[] strVals;
			List<AudioFormatInner> vals;
			AudioFormatInner val;
			try
			{
				if( kind == WorkItemFilterType.Selected || kind == WorkItemFilterType.Specified )
				{
					strVals = opt.strSpecify.Split( ';' );
					vals = new List<AudioFormatInner>();
					for( int i = 0; i < strVals.Length; i++ )
					{
						// AudioFormatString.GetValue fills both the format and the quality detail
						// for each part. Every part is added.
						AudioFormatString.GetValue( strVals[i],
							out val.Format,
							out val.Detail );
						vals.Add( val );
					}

					if( vals.Count > 0 )
					{
						this.filterType = kind;
						this.filterItem = vals;
					}
				}
			}
			catch( Exception ex )
			{
				Logging.Error( className, "Constructor", "", ex );
			}
		}


		/// <summary>
		/// フィルタ対象として有効な情報か判定する
		/// </summary>
		/// <param name="format">フォーマット</param>
		/// <param name="detail">音質情報</param>
		/// <returns>true:対象，false:非対象</returns>
		internal bool IsFiltering( DssFileFormat format, DssQualityDetail detail )
		{
			bool isValid = true;
			switch( this.filterType )
			{
				case WorkItemFilterType.Selected:
				case WorkItemFilterType.Specified:
					// Starts false, so a value passes only when some stored entry matches both
					// format and detail.
					isValid = false;
					for( int i = 0; i < filterItem.Count; i++ )
					{
						// The format is compared first. After that, only the five listed detail
						// members (Channels, Quality, BitsPerSample, BitsPerSec, SamplesPerSec)
						// must all be equal, and the first full match ends the search.
						if( filterItem[i].Format == format )
						{
							DssQualityDetail detail2 = filterItem[i].Detail;
							if( detail2.Channels == detail.Channels
								&& detail2.Quality == detail.Quality
								&& detail2.BitsPerSample == detail.BitsPerSample
								&& detail2.BitsPerSec == detail.BitsPerSec
								&& detail2.SamplesPerSec == detail.SamplesPerSec )
							{
								isValid = true;
								break;
							}
						}
					}
					break;
				default:
					break;
			}

			return isValid;
		}


		/// <summary>
		// フィルタの種類を取得する
		// </summary>
		internal WorkItemFilterType FilterType
		{
			get { return this.filterType; }
		}


	}


}
