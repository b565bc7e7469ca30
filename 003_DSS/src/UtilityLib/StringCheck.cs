/*
 * Filters a string down to the characters allowed in a Ver3 author ID and reports, through
 * CheckStringResult, whether anything changed.
 */
using System;
using System.Text;

namespace DSS.UtilityLib
{
    /// <summary>
    /// ヘッダに書く文字列 (著者IDなど) に使えない文字を取り除きます。
    /// </summary>
    public static class StringCheck
    {
        /// <summary>
        /// Ver3 の著者IDの既定の最大長 (DSSヘッダの著者ID欄)
        /// </summary>
        private const int Ver3AuthorIDLength = 16;

        /// <summary>
        /// 検査の結果
        /// </summary>
        public struct CheckStringResult
        {
            /// <summary>
            /// 使える文字だけにした文字列
            /// </summary>
            public string resultCheckStr;
            /// <summary>
            /// 元の文字列から変わったか
            /// </summary>
            public bool isChanged;
        }

        /// <summary>
        /// Ver3 の著者IDとして使える文字列にします。半角英数字と '-' '_' '.' ' ' を残し、英字は大文字にして、
        /// maxLength 文字 (0 以下ならヘッダの著者ID長) で切ります。
        /// </summary>
        public static CheckStringResult CheckVer3AuthorIDString(string source, int maxLength)
        {
            // A maxLength of 0 or less falls back to 16.
            if (maxLength <= 0)
            {
                maxLength = Ver3AuthorIDLength;
            }
            string original = (source == null) ? string.Empty : source;
            StringBuilder sb = new StringBuilder();
            foreach (char c in original)
            {
                // Only kept characters count toward the limit, so dropped characters do not use it
                // up.
                if (sb.Length >= maxLength)
                {
                    break;
                }
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == ' ')
                {
                    // Uppercasing with the invariant culture gives the same result under every
                    // system locale.
                    sb.Append(Char.ToUpperInvariant(c));
                }
            }
            CheckStringResult result = new CheckStringResult();
            result.resultCheckStr = sb.ToString();
            // Any difference counts, including case. For example, "ab-1" gives "AB-1" and true,
            // "a#b" gives "AB" and true, and "AB" gives "AB" and false. A null source becomes
            // empty and reports false.
            result.isChanged = (result.resultCheckStr != original);
            return result;
        }
    }
}
