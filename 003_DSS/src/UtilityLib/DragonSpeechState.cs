namespace DSS.UtilityLib
{
    /// <summary>
    /// 音声認識の処理状態。DnsNotification が ApRecognitionState から数値のまま変換するので同じ値を持つ。
    /// </summary>
    public enum DragonSpeechState : uint
    {
        Unprocessing = 0,
        Preparing,
        Processing,
        Processed,
        Skip,
        Complete,
        Interruption
    }
}
