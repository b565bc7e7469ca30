/*
 * Mutable value type for a stepwise position move: setting index, block bounds, elapsed time,
 * offset and speed.
 */
namespace DSS.PlayerLib
{
	/// <summary>
	/// 位置移動の現在の段階とブロック内の経過。
	/// </summary>
	internal struct PositionChangeStatus
	{
		internal int SettingIndex;
		internal int ElapsedTimeInBlock;
		internal int BlockStartPosition;
		internal int BlockEndPosition;
		internal int OffsetPosition;
		internal double PlaySpeed;
	}
}
