namespace OptionManagement
{
    public enum DeviceHandsFreeOperation
    {
        Dictation = 0,
        Transcription = 1
    }

    /// <summary>
    /// The values match DeviceFootPedalOperation, so a value can move between the two enums
    /// unchanged.
    /// </summary>
    public enum DeviceHandsFreePushMode
    {
        ShortPress = 0x001E,　//短押し繰り返し
        ContinuousPress = 0x001F　//連続押し
    }

    public enum DeviceHandsFreeFootPedal
    {
        Rev = 0x0020,			//巻戻し
        Play = 0x0021,			//再生
        Ff = 0x0022,			//早送り
        Rec = 0x0023,			//録音
        Stop = 0x0024,			//停止
        New = 0x0025			//新規
    }

    public enum DeviceHandsFreeModel
    {
        RS27 = 0x0000,				//RS27
        RS28 = 0x0001				//RS28
    }

    /// <summary>
    /// Uses the same 0x20 to 0x25 codes as DeviceHandsFreeFootPedal, only with different names.
    /// </summary>
    public enum DeviceHandsFreeREWPedal
    {
        RevRew = 0x0020,			//巻戻し
        Play = 0x0021,			//再生
        CueFf = 0x0022,			//早送り入力
        Rec = 0x0023,			//録音
        Stop = 0x0024,			//停止
        New = 0x0025			//新規
    }
}
