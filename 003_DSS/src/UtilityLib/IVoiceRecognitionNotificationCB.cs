namespace DSS.UtilityLib
{
    /// <summary>
    /// 音声認識エンジンから呼ばれる通知。
    /// </summary>
    internal interface IVoiceRecognitionNotificationCB
    {
        /// <summary>
        /// ファイルの認識を始めてよいか確認する。0 で続行、-1 で中止。
        /// </summary>
        int OnConfirmProcess(string path);

        /// <summary>
        /// 状態が変わった。
        /// </summary>
        int OnUpdateState(DSS.PlayerLib.ApRecognitionState state);
    }
}
