/*
 * Kinds of running program; Unknown is 0 and so is the value of an unset field.
 */
namespace DSS.UtilityLib
{
    /// <summary>
    /// 実行中のプログラムの種類 (実行ファイル名から判定)。
    /// </summary>
    public enum ComponentType
    {
        Unknown,
        PlaybackControl,
        TranscriptionModule,
        DictationModule,
        Notification
    }
}
