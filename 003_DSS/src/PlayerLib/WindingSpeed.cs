namespace DSS.PlayerLib
{
	/// <summary>
	/// レベル調整可能な早戻し/早送りの速度: the rate of each level and the seconds after which the
	/// next level starts (the PlaybackControl/WindingSpeed option).
	/// </summary>
	public class WindingSpeed
	{
		public double Level1Rate = 2.0;
		public uint Level1second = 2;
		public double Level2Rate = 4.0;
		public uint Level2second = 4;
		public double Level3Rate = 8.0;
		public uint Level3second = 6;
		public double Level4Rate = 16.0;
		public uint Level4second = 8;
	}
}
