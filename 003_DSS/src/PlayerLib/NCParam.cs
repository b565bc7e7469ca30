namespace DSS.PlayerLib
{
	/// <summary>
	/// ノイズキャンセルのレベル (0-3), handed to the engine as an int. Each caller spells the levels
	/// its own way; ON is the level the speech recognition conversion asks for (Middle).
	/// </summary>
	public enum NCParam
	{
		Non = 0,
		NC0 = Non,
		Off = Non,
		OFF = Non,
		NCPARAM_OFF = Non,
		Low = 1,
		Level1 = Low,
		NCPARAM_LV1 = Low,
		Middle = 2,
		Level2 = Middle,
		NCPARAM_LV2 = Middle,
		ON = Middle,
		High = 3,
		Level3 = High,
		NCPARAM_LV3 = High
	}
}
