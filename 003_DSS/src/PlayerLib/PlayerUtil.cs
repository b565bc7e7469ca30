using System;
using DSS.DssFormat;

namespace DSS.PlayerLib
{
	/// <summary>
	/// ヘッダ情報に関するユーティリティ: how many index marks, verbal comments and option items
	/// a file type holds, and comparison of those lists.
	/// </summary>
	internal static class PlayerUtil
	{
		internal static int GetIndexMarkCapacity(FileType type)
		{
			return type == FileType.DSS ? 16 : 32;
		}

		internal static int GetVerbalCommentCapacity(FileType type)
		{
			return type == FileType.DSS ? 16 : 32;
		}

		/// <summary>DSS (classic) has no option items.</summary>
		internal static int GetOptionItemCapacity(FileType type)
		{
			return type == FileType.DSS ? 0 : 10;
		}

		internal static bool Compare(int[] a, int[] b)
		{
			return Same(a, b);
		}

		internal static bool Compare(DssVerbalComment[] a, DssVerbalComment[] b)
		{
			return Same(a, b);
		}

		internal static bool Compare(DssOptionItem[] a, DssOptionItem[] b)
		{
			return Same(a, b);
		}

		/// <summary>Same length and equal items in the same order; null equals only null.</summary>
		private static bool Same<T>(T[] a, T[] b)
		{
			if (a == null || b == null)
			{
				return a == null && b == null;
			}
			if (a.Length != b.Length)
			{
				return false;
			}
			for (int i = 0; i < a.Length; i++)
			{
				if (!a[i].Equals(b[i]))
				{
					return false;
				}
			}
			return true;
		}
	}
}
