/*
 * Holds a string together with its bytes in the code page returned by Encoding.GetEncoding(0),
 * plus a trailing zero byte, ready for native calls that expect a null-terminated multibyte
 * string.
 */
using System;
using System.Text;

namespace DSS.UtilityLib
{
	/// <summary>
	/// マルチバイトで文字列をもつ文字列クラス
	/// </summary>
	public class MultiByteString
	{
		private string		original;
		private byte[]		mbstring;

		/// <summary>
		/// クラスコンストラクタ
		/// </summary>
		/// <param name="source">本来のUNICODE文字列</param>
		public MultiByteString(string source)
		{
			if( source != null )
			{
				original = source;
			}
			else
			{
				// A null source becomes "", which encodes to just the terminator.
				original = "";
			}

			try
			{
				Encoding enc = System.Text.Encoding.GetEncoding(0);
				byte[] dest = enc.GetBytes(original);

				// The array is one byte longer than the encoding, and that last byte stays 0; for
				// example "abc" gives 4 bytes and a Length of 3.
				mbstring = new byte[dest.Length + 1];
				dest.CopyTo(mbstring, 0);
			}
			catch (Exception)
			{
				// If encoding fails, only the terminator is kept, so Length is 0.
				mbstring = new byte[] {0};
			}
		}


		/// <summary>
		/// 本来の文字列を取得するプロパティ。
		/// </summary>
		public string Original
		{
			get
			{
				return original;
			}
		}

		/// <summary>
		/// （終端文字を含む）マルチバイト文字列を取得するプロパティ
		/// </summary>
		public byte[] String
		{
			get
			{
				return mbstring;
			}
		}

		/// <summary>
		/// 終端文字を含まないマルチバイト文字列長を取得するプロパティ
		/// </summary>
		public int Length
		{
			get
			{
				return mbstring.Length - 1;
			}
		}
	};

}
