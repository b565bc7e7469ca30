namespace OptionManagement
{
    /// <summary>
    /// タイマー録音設定情報Class
    /// </summary>
    public class CfgDvTimerRecordingSetting
    {
		/// <summary>
		/// タイマー録音予約 No
		/// </summary>
		private uint _uiNo;
		
		public uint uiNo
		{
			get { return _uiNo; }
			set { _uiNo = value; }
		}
		
		/// <summary>
		/// パターンBタイマー録音設定 TimerRecordingSettings:TimerRecordingOnOff
		/// </summary>
		private uint _uiTimerRecordingOnOff;
		
		public uint uiTimerRecordingOnOff
		{
			get { return _uiTimerRecordingOnOff; }
			set { _uiTimerRecordingOnOff = value; }
		}
		
		/// <summary>
		/// 繰り返し Schedule
		/// </summary>
		private uint _uiSchedule;
		
		public uint uiSchedule
		{
			get { return _uiSchedule; }
			set { _uiSchedule = value; }
		}
		
		/// <summary>
		/// 月日 Date
		/// </summary>
		private string _strDate;
		
		/// <summary>
		/// Date and times are kept as raw strings, with no parsing or format check here.
		/// </summary>
		public string strDate
		{
			get { return _strDate; }
			set { _strDate = value; }
		}
		
		/// <summary>
		/// 開始時刻 StartTime
		/// </summary>
		private string _strStartTime;
		
		public string strStartTime
		{
			get { return _strStartTime; }
			set { _strStartTime = value; }
		}
		
		/// <summary>
		/// 終了時刻 StopTime
		/// </summary>
		private string _strStopTime;
		
		public string strStopTime
		{
			get { return _strStopTime; }
			set { _strStopTime = value; }
		}
		
		/// <summary>
		/// 保存フォルダ SaveFolder
		/// </summary>
		private uint _uiSaveFolder;
		
		public uint uiSaveFolder
		{
			get { return _uiSaveFolder; }
			set { _uiSaveFolder = value; }
		}
		
		/// <summary>
		/// 録音モード DSSRecordingMode
		/// </summary>
		private uint _uiDSSRecordingMode;
		
		public uint uiDSSRecordingMode
		{
			get { return _uiDSSRecordingMode; }
			set { _uiDSSRecordingMode = value; }
		}
		
		/// <summary>
		/// 録音モード WMARecordingMode
		/// </summary>
		private uint _uiWMARecordingMode;
		
		public uint uiWMARecordingMode
		{
			get { return _uiWMARecordingMode; }
			set { _uiWMARecordingMode = value; }
		}
		
		/// <summary>
		/// 録音感度 MicrophoneSensitivity
		/// </summary>
		private uint _uiMicrophoneSensitivity;
		
		public uint uiMicrophoneSensitivity
		{
			get { return _uiMicrophoneSensitivity; }
			set { _uiMicrophoneSensitivity = value; }
		}
	}
}
