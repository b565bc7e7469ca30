/*
 * Columns the notification window can show; OptionItem01 to OptionItem10 must stay consecutive,
 * because NotificationWindow derives option numbers by subtracting OptionItem01.
 */
namespace Notification
{
	/// <summary>
	/// 通知ウィンドウの表示項目
	/// </summary>
	internal enum ColumnItem
	{
		PriorityLevel,
		FileName,
		AuthorID,
		WorkTypeID,
		Folder,
		Received,
		Sender,
		OptionItem01,
		OptionItem02,
		OptionItem03,
		OptionItem04,
		OptionItem05,
		OptionItem06,
		OptionItem07,
		OptionItem08,
		OptionItem09,
		OptionItem10,
	}
}
