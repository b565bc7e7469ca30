/*
 * Converts between DateTime and the text form yyyy-MM-ddTHH:mm:ss.fff used in the XML data.
 * GetString writes that form and GetValue parses it back, and on both sides DateTime.MinValue
 * stands for a missing value.
 */
using System;

namespace OptionManagement
{
    /// <summary>
    /// DateTime のIFXSの文字列表記(XML文字列）への変換のクラスです。
    /// </summary>
    public class DateTimeString
    {
        public DateTimeString()
        {
        }
        /// <summary>
        /// IFXS文字列表記(XML文字列）に変換されたDateTimeから変換前のDateTimeを取得します
        /// </summary>
        /// <param name="value">IFXS文字列表記(XML文字列）</param>
        /// <returns>DateTime</returns>
        static public DateTime GetValue(string value)
        {
            // Null, empty and unparseable text all yield DateTime.MinValue, the same value that
            // GetString maps to null.
            if ( value == null || value == "" )
            {
                return DateTime.MinValue;
            }
            // "YYYY-MM-DDTHH:MM:SS.mmm"
            // "YYYY-MM-DD-HH-MM-SS.mmm"
            string work = value.Replace( 'T', '-' );

            System.Collections.Generic.List<string> workList = new System.Collections.Generic.List<string>( work.Split( '-' ) );
            System.Collections.Generic.List<string> timeList = null;
            // Replacing 'T' with '-' lets one split yield the year, month, day and time parts. Any
            // other part count is rejected, such as the extra part from a trailing -05:00 offset.
            if ( workList.Count != 4 )
            {
                return DateTime.MinValue;
            }
            timeList = new System.Collections.Generic.List<string>( workList[3].Split( ':' ) );
            if ( timeList.Count != 3 )
            {
                return DateTime.MinValue;
            }
            string ss = "0";
            // The fraction is parsed as a plain integer of milliseconds, so ".5" gives 5 ms, not
            // 500. More than three digits, such as ".1234", make the DateTime constructor throw,
            // and the catch turns that into MinValue.
            int dot = timeList[2].LastIndexOf('.');
            if ( dot >= 0 )
            {
                ss=timeList[2].Substring(dot+1);
                timeList[2]=timeList[2].Substring(0, dot);
            }
            DateTime dt = DateTime.MinValue;
            try
            {
                int year = int.Parse( workList[0] );
                int month = int.Parse( workList[1] );
                int day = int.Parse( workList[2] );
                int hour = int.Parse( timeList[0] );
                int min = int.Parse( timeList[1] );
                int sec = int.Parse( timeList[2] );
                int msec = int.Parse( ss );
                dt = new DateTime( year, month, day, hour, min, sec, msec );
            }
            catch
            {
            }
            return dt;
        }
        /// <summary>
        /// DateTime ⇒ IFXS文字列表記(XML文字列）変換された文字列を取得します
        /// </summary>
        /// <param name="dateTime">変換元のDateTime データ</param>
        /// <returns>IFXS文字列表記(XML文字列）</returns>
        static public string GetString(DateTime dateTime)
        {
            if ( dateTime == DateTime.MinValue )
            {
                return null;
            }
            // The "s" format gives yyyy-MM-ddTHH:mm:ss, and the fraction is padded to three
            // digits, so 7 ms becomes ".007"; ticks below one millisecond are dropped.
            System.Text.StringBuilder s = new System.Text.StringBuilder( dateTime.ToString( "s" ) );
            s.Append( '.' );
            s.Append( string.Format( "{0:D03}", dateTime.Millisecond ) );
            return s.ToString();
        }
    }
}
