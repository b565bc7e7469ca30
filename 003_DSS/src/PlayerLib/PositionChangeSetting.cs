namespace DSS.PlayerLib
{
	/// <summary>
	/// 位置移動の段階: from ElapsedTime (ms) on, the position moves MovementPerSec ms per second.
	/// </summary>
	internal struct PositionChangeSetting
	{
		internal int ElapsedTime;
		internal int MovementPerSec;
	}
}
