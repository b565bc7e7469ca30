/*
 * Holds the editable header state of an open dictation together with its undo and redo history.
 * HeaderHistoryItem bundles index marks, verbal comments, header info and play position.
 * HeaderHistory keeps one current item plus undo and redo arrays, newest first, each capped at
 * maxHistory. Backup stores a copy of the current item so that later edits can be rolled back, and
 * Undo and Redo then swap whole items between the arrays. IndexMarkList is a sorted list of int
 * positions with a capacity limit and a minimum spacing of 1050 between marks on Add.
 */
using System;
using System.Collections;

namespace DSS.PlayerLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;
	internal class PlayerHeaderInfo
	{
		internal JobData JobData;

		internal PlayerHeaderInfo()
		{
			this.JobData = new JobData();
		}

		internal PlayerHeaderInfo Clone()
		{
			PlayerHeaderInfo info = new PlayerHeaderInfo();
			// The copy is given this JobData by plain assignment, with no clone call on it.
			info.JobData = this.JobData;
			return info;
		}
	}

	internal class PlayHistoryInfo
	{
		private int position;

		internal PlayHistoryInfo()
		{
		}

		internal int Position
		{
			get { return position; }
			set { position = value; }
		}

		internal PlayHistoryInfo Clone()
		{
			PlayHistoryInfo info = new PlayHistoryInfo();
			info.Position = this.Position;
			return info;
		}
	}

	internal class HeaderHistoryItem
	{
		internal IndexMarkList IndexMark;
		internal VerbalCommentList VerbalComment;
		internal PlayerHeaderInfo HeaderInfo;
		internal PlayHistoryInfo PlayInfo;

		internal HeaderHistoryItem()
		{
			this.IndexMark = new IndexMarkList();
			this.VerbalComment = new VerbalCommentList();
			this.HeaderInfo = new PlayerHeaderInfo();
			this.PlayInfo = new PlayHistoryInfo();
		}

		/// <param name="indexCapacity"></param>
		/// <param name="verbalCapacity"></param>
		internal HeaderHistoryItem(int indexCapacity, int verbalCapacity)
		{
			this.IndexMark = new IndexMarkList(indexCapacity);
			this.VerbalComment = new VerbalCommentList(verbalCapacity);
			this.HeaderInfo = new PlayerHeaderInfo();
			this.PlayInfo = new PlayHistoryInfo();
		}

		internal HeaderHistoryItem Clone()
		{
			// Each part is cloned separately. For index marks this produces a new list, so later
			// edits to the current item do not reach a backed-up copy.
			HeaderHistoryItem item = new HeaderHistoryItem();
			item.IndexMark = this.IndexMark.Clone();
			item.VerbalComment = this.VerbalComment.Clone();
			item.HeaderInfo = this.HeaderInfo.Clone();
			item.PlayInfo = this.PlayInfo.Clone();
			return item;
		}
	}

	internal class HeaderHistory
	{
		// Undo / Redo の最大数
		// 0 の場合は Undo / Redo リストを作らない
		private int maxHistory;

		// IndexMark 記録数の最大値
		private int indexCapacity;

		// VerbalComment 記録数の最大値
		private int verbalCapacity;

		// Undo リスト
		private HeaderHistoryItem[] undoData;

		// Redo リスト
		private HeaderHistoryItem[] redoData;

		// History の元データ
		private HeaderHistoryItem currentData;

		// 編集されたかどうか
		private bool isEdited;

		internal HeaderHistory()
		{
			// The default keeps one undo step and zero capacities, so the index mark list of the
			// current item accepts no marks.
			this.maxHistory = 1;
			this.indexCapacity = 0;
			this.verbalCapacity = 0;

			Clear();
		}

		/// <param name="history"></param>
		/// <param name="indexCapacity"></param>
		/// <param name="verbalCapacity"></param>
		internal HeaderHistory(int history, int indexCapacity, int verbalCapacity)
		{
			this.maxHistory = history;
			this.indexCapacity = indexCapacity;
			this.verbalCapacity = verbalCapacity;

			Clear();
		}

		~HeaderHistory()
		{
			currentData = null;
			undoData = null;
			redoData = null;
		}

		/// <summary>
		/// HeaderHistory を初期化する。
		/// </summary>
		internal void Clear()
		{
			// history を消去する
			currentData = new HeaderHistoryItem(this.indexCapacity, this.verbalCapacity);
			// Clear drops both histories, starts again from an empty item with the configured
			// capacities, and resets isEdited.
			undoData = new HeaderHistoryItem[0];
			redoData = new HeaderHistoryItem[0];

			isEdited = false;
		}

		/// <summary>
		/// HeaderHistory をバックアップする。
		/// </summary>
		/// <returns>戻り値として、実行結果を返します。</returns>
		internal ResultCode Backup()
		{
			// With maxHistory 0 no history is kept, and Backup fails with AudioOperationError.
			if (maxHistory == 0)
			{
				return ResultCode.AudioOperationError;
			}

			// undo リストの長さを取得する。
			int undoLen = undoData.Length;

			// undo リストを大きくする。
			HeaderHistoryItem[] tmpData;
			// The undo array grows by one until it reaches maxHistory, then keeps that size and
			// drops the oldest entry at the end. Example: maxHistory 2 with undo [A, B] and
			// current C gives [copy of C, A], and B is lost.
			if (undoLen < maxHistory)
				tmpData = new HeaderHistoryItem[undoLen + 1];
			else
				tmpData = new HeaderHistoryItem[undoLen];

			// A clone is stored rather than the current item itself, because the current item goes
			// on being edited after the backup.
			tmpData[0] = currentData.Clone();
			for (int i = 0; i < undoLen && i + 1 < maxHistory; i++)
			{
				tmpData[i + 1] = undoData[i];
			}

			// A new backup starts a new branch, so the old redo entries can no longer be reached.
			undoData = tmpData;

			// redo リストを消去する。
			redoData = new HeaderHistoryItem[0];

			return ResultCode.Success;
		}

		/// <summary>
		/// HeaderHistory を戻す。
		/// </summary>
		/// <returns>戻り値として、実行結果を返します。</returns>
		internal ResultCode Undo()
		{
			// undo リストの長さを取得する。
			int undoLen = undoData.Length;

			if (undoLen == 0)
			{
				return ResultCode.InvalidOperation;
			}

			// redo リストの長さを取得する。
			int redoLen = redoData.Length;

			// redo リストを大きくする。
			HeaderHistoryItem[] tmpData;
			// Undo moves the current item itself, not a copy, to the front of redo, capped at
			// maxHistory in the same way that Backup caps undo.
			if (redoLen < maxHistory)
				tmpData = new HeaderHistoryItem[redoLen + 1];
			else
				tmpData = new HeaderHistoryItem[redoLen];

			tmpData[0] = currentData;
			for (int i = 0; i < redoLen && i + 1 < maxHistory; i++)
			{
				tmpData[i + 1] = redoData[i];
			}

			redoData = tmpData;

			// undo リストの末尾に移動させて、undo リストの長さを小さくする。
			currentData = undoData[0];
			// The newest undo entry becomes current, and the remaining entries shift forward by
			// one.
			if (undoLen > 1)
			{
				HeaderHistoryItem[] tmpUndoData = new HeaderHistoryItem[undoLen - 1];
				for (int i = 0; i < undoLen - 1; i++)
				{
					tmpUndoData[i] = undoData[i + 1];
				}

				undoData = tmpUndoData;
			}
			else
			{
				// 1つ以下の場合、undo リストを消去する
				undoData = new HeaderHistoryItem[0];
			}

			// isEdited is reset whenever a stored item becomes current, while Backup leaves it
			// unchanged.
			isEdited = false;

			return ResultCode.Success;
		}

		/// <summary>
		/// HeaderHistory をやり直しする。
		/// </summary>
		/// <returns>戻り値として、実行結果を返します。</returns>
		internal ResultCode Redo()
		{
			// redo リストの長さを取得する。
			int redoLen = redoData.Length;
			if (redoLen == 0)
			{
				return ResultCode.InvalidOperation;
			}

			// undo リストの長さを取得する。
			int undoLen = undoData.Length;

			// undo リストを大きくする。
			HeaderHistoryItem[] tmpData;
			if (undoLen < maxHistory)
				tmpData = new HeaderHistoryItem[undoLen + 1];
			else
				tmpData = new HeaderHistoryItem[undoLen];

			// Redo mirrors Undo: the current item goes to the front of undo, and the newest redo
			// entry becomes current.
			tmpData[0] = currentData;
			for (int i = 0; i < undoLen && i + 1 < maxHistory; i++)
			{
				tmpData[i + 1] = undoData[i];
			}

			undoData = tmpData;

			// redo リストの末尾に移動させて、redo リストの長さを小さくする。
			currentData = redoData[0];
			if (redoLen > 1)
			{
				HeaderHistoryItem[] tmpRedoData = new HeaderHistoryItem[redoLen - 1];
				for (int i = 0; i < redoLen - 1; i++)
				{
					tmpRedoData[i] = redoData[i + 1];
				}

				redoData = tmpRedoData;
			}
			else
			{
				// 1つ以下の場合、redo リストを消去する
				redoData = new HeaderHistoryItem[0];
			}

			isEdited = false;

			return ResultCode.Success;
		}

		/// <summary>
		/// HeaderInfo プロパティ
		/// </summary>
		internal PlayerHeaderInfo HeaderInfo
		{
			get { return currentData.HeaderInfo; }
		}

		/// <summary>
		/// PlayInfo プロパティ
		/// </summary>
		internal PlayHistoryInfo PlayInfo
		{
			get { return currentData.PlayInfo; }
		}

		/// <summary>
		/// IndexMark プロパティ
		/// </summary>
		internal IndexMarkList IndexMark
		{
			get { return currentData.IndexMark; }
		}

		/// <summary>
		/// VerbalComment プロパティ
		/// </summary>
		internal VerbalCommentList VerbalComment
		{
			get { return currentData.VerbalComment; }
		}

		/// <summary>
		/// UndoEntry プロパティ
		/// </summary>
		internal int UndoEntry
		{
			// A count of zero here means Undo or Redo will return InvalidOperation.
			get { return undoData.Length; }
		}

		/// <summary>
		/// RedoEntry プロパティ
		/// </summary>
		internal int RedoEntry
		{
			get { return redoData.Length; }
		}

		/// <summary>
		/// IsEdited プロパティ
		/// </summary>
		internal bool IsEdited
		{
			get { return isEdited; }
			set { isEdited = value; }
		}
	}

	internal class IndexMarkList
	{
		private int capacity;
		private ArrayList listData;

		internal IndexMarkList()
		{
			// Positions are kept as boxed ints in an ArrayList, which Add sorts ascending each
			// time. The parameterless form allows 16 marks.
			this.capacity = 16;
			Clear();
		}

		/// <param name="capacity"></param>
		internal IndexMarkList(int capacity)
		{
			this.capacity = capacity;
			Clear();
		}

		/// <param name="marks"></param>
		internal IndexMarkList(int[] marks)
		{
			if (marks != null)
			{
				// The capacity equals the array length, so every given mark is kept, without the
				// spacing check or the sorting that Add applies.
				this.capacity = marks.Length;
				Clear();
				ItemArray = marks;
			}
			else
			{
				this.capacity = 0;
				Clear();
			}
		}
		
		/// <param name="list"></param>
		internal IndexMarkList(IndexMarkList list)
		{
			if (list != null)
			{
				this.capacity = list.capacity;
				Clear();
				ItemArray = list.ItemArray;
			}
			else
			{
				this.capacity = 0;
				Clear();
			}
		}

		~IndexMarkList()
		{
			listData = null;
		}

		internal void Clear()
		{
			listData = new ArrayList();
		}

		internal IndexMarkList Clone()
		{
			// The clone starts with the default capacity of 16 and takes this list's capacity
			// before the items are set, so ItemArray is not cut at 16.
			IndexMarkList newList = new IndexMarkList();
			newList.Capacity = Capacity;
			newList.ItemArray = ItemArray;
			return newList;
		}

		/// <param name="target"></param>
		internal ResultCode Compare(IndexMarkList target)
		{
			ResultCode result = ResultCode.Success;

			// A null target counts as a match and returns Success. Otherwise the lengths must be
			// equal and then each position in order, or SerializeNotSameSignature is returned.
			if (target != null)
			{
				if (target.Count == this.Count)
				{
					result = ResultCode.Success;
					for (int i = 0, cnt = this.Count; i < cnt; i++)
					{
						if (target[i] != (int)listData[i])
						{
							result = ResultCode.SerializeNotSameSignature;
							break;
						}
					}
				}
				else
				{
					result = ResultCode.SerializeNotSameSignature;
				}
			}

			return result;
		}

		/// <param name="position"></param>
		internal ResultCode Add(int position)
		{
			ResultCode result = ResultCode.Success;
			// A new mark must lie more than 1050 from every existing mark; a mark within 1050 on
			// either side, inclusive, is rejected with ArgumentError. Example: with a mark at
			// 5000, 6050 is rejected and 6051 is accepted. A full list returns MaximumIndexmark.
			if (listData.Count < capacity)
			{
				for (int i = 0; i < listData.Count; i++)
				{
					if (position >= (int)listData[i] - 1050 && position <= (int)listData[i] + 1050)
					{
						result = ResultCode.ArgumentError;
						break;
					}
				}

				if (result == ResultCode.Success)
				{
					listData.Add(position);
					listData.Sort();
				}
			}
			else
			{
				result = ResultCode.MaximumIndexmark;
			}

			return result;
		}

		/// <param name="list"></param>
		internal ResultCode Add(IndexMarkList list)
		{
			ResultCode result = ResultCode.Success;

			// The combined count must fit the capacity. Incoming marks are checked against the
			// marks present before the call, not against one another. The work is done on a copy,
			// so a rejected batch leaves the list unchanged.
			if (listData.Count + list.Count <= capacity)
			{
				ArrayList tempList = (ArrayList)listData.Clone();
				for (int i = 0; i < list.Count; i++)
				{
					for (int j = 0; j < listData.Count; j++)
					{
						if (list[i] >= (int)listData[j] - 1050 && list[i] <= (int)listData[j] + 1050)
						{
							result = ResultCode.ArgumentError;
							break;
						}
					}

					if (result != ResultCode.Success)
						break;

					tempList.Add(list[i]);
				}

				if (result == ResultCode.Success)
				{
					tempList.Sort();
					listData = tempList;
				}
			}
			else
			{
				result = ResultCode.MaximumIndexmark;
			}

			return result;
		}

		/// <param name="position"></param>
		internal ResultCode Remove(int position)
		{
			ResultCode result = ResultCode.InternalError;

			if (listData.Count > 0)
			{
				for (int i = 0; i < listData.Count; i++)
				{
					// Removal matches with a looser 200 on either side and removes only the first
					// matching mark. No match gives InternalError, and an empty list gives
					// InvalidOperation.
					if (position >= (int)listData[i] - 200 && position <= (int)listData[i] + 200)
					{
						listData.RemoveAt(i);
						result = ResultCode.Success;
						break;
					}
				}
			}
			else
			{
				result = ResultCode.InvalidOperation;
			}

			return result;
		}

		/// <param name="index"></param>
		internal ResultCode RemoveAt(int index)
		{
			ResultCode result = ResultCode.ArgumentError;

			if (index >= 0 && index < listData.Count)
			{
				listData.RemoveAt(index);
				result = ResultCode.Success;
			}

			return result;
		}

		/// <param name="start"></param>
		/// <param name="end"></param>
		/// <param name="spacepack"></param>
		internal ResultCode RemoveRange(int start, int end, bool spacepack)
		{
			ResultCode result = ResultCode.Success;

			// Only marks below start or above end survive, so marks equal to start or end are
			// dropped as well. With spacepack the later marks move back by end minus start.
			// Example: marks 1000, 5000 and 9000 with start 4000, end 6000 and spacepack give 1000
			// and 7000.
			if (listData.Count > 0)
			{
				ArrayList tempList = new ArrayList();
				for (int i = 0; i < listData.Count; i++)
				{
					if ((int)listData[i] < start)
					{
						tempList.Add(listData[i]);
					}
					else if ((int)listData[i] > end)
					{
						if (spacepack)
							tempList.Add((int)listData[i] - (end - start));
						else
							tempList.Add((int)listData[i]);
					}
				}
				tempList.Sort();
				// 余剰データ除外
				for (int i = 0; i < tempList.Count - 1; i++)
				{
					// Closing the gap can bring marks within 1050 of each other. The later mark of
					// such a pair is dropped, and i steps back so that the new neighbour is
					// checked again.
					if ((int)tempList[i + 1] - (int)tempList[i] <= 1050)
					{
						tempList.RemoveAt(i + 1);
						i--;
					}
				}
				listData = tempList;
			}

			return result;
		}

		/// <param name="movement"></param>
		internal ResultCode Offset(int movement)
		{
			ResultCode result = ResultCode.Success;

			for (int i = 0; i < listData.Count; i++)
			{
				// Every mark moves by the same amount, so the sort order is kept.
				listData[i] = (int)listData[i] + movement;
			}

			return result;
		}

		/// <param name="start"></param>
		/// <param name="end"></param>
		/// <param name="movement"></param>
		internal ResultCode OffsetRange(int start, int end, int movement)
		{
			ResultCode result = ResultCode.Success;

			for (int i = 0; i < listData.Count; i++)
			{
				int listValue = (int)listData[i];
				// Only marks from start to end inclusive move, and the list is not sorted again
				// here, so a large movement can change the order until Sort is called.
				if (listValue >= start && listValue <= end)
				{
					listData[i] = (int)listData[i] + movement;
				}
			}

			return result;
		}

		/// <param name="position"></param>
		internal ResultCode Next(ref int position)
		{
			ResultCode result = ResultCode.InternalError;

			for (int i = 0; i < listData.Count; i++)
			{
				// Because the list is sorted, the first mark greater than position is the next
				// one. When none is found, position is unchanged and InternalError is returned.
				if (position < (int)listData[i])
				{
					position = (int)listData[i];
					result = ResultCode.Success;
					break;
				}
			}

			return result;
		}

		/// <param name="position"></param>
		internal ResultCode Previous(ref int position)
		{
			ResultCode result = ResultCode.InternalError;

			for (int i = listData.Count - 1; i >= 0; i--)
			{
				// Scanning from the end finds the last mark smaller than position. When none is
				// found, position is left as it was.
				if (position > (int)listData[i])
				{
					position = (int)listData[i];
					result = ResultCode.Success;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// IndexMark のリストをソートする。
		/// </summary>
		internal void Sort()
		{
			listData.Sort();
		}

		/// <summary>
		/// Capacity プロパティ
		/// </summary>
		internal int Capacity
		{
			get { return capacity; }
			set
			{
				capacity = value;
				// Lowering the capacity cuts marks from the end, which in a sorted list are the
				// latest ones.
				if (listData.Count > capacity)
				{
					listData.RemoveRange(capacity, listData.Count - capacity);
				}
			}
		}

		/// <summary>
		/// Count プロパティ
		/// </summary>
		internal int Count
		{
			get { return listData.Count; }
		}

		/// <summary>
		/// this プロパティ
		/// </summary>
		internal int this[int index]
		{
			get
			{
				// An out-of-range read returns -1, and an out-of-range write is ignored.
				int result = -1;
				if (index >= 0 && index < listData.Count)
				{
					result = (int)listData[index];
				}
				return result;
			}
			set
			{
				if (index >= 0 && index < listData.Count)
				{
					listData[index] = value;
				}
			}
		}

		/// <summary>
		/// ItemArray プロパティ
		/// </summary>
		internal int[] ItemArray
		{
			get
			{
				// The getter returns a new array on each call, so changing that array does not
				// change the list.
				int[] values = new int[listData.Count];
				listData.CopyTo(values);

				return values;
			}
			set
			{
				// The setter replaces all marks and keeps only the first capacity entries, without
				// sorting them or checking their spacing.
				int length = Math.Min(value.Length, capacity);
				listData.Clear();
				for (int i = 0; i < length; i++)
				{
					listData.Add(value[i]);
				}
			}
		}
	}
}
