
namespace DSS.PlayerLib
{
	/// <summary>
	/// ApNotifyEventArgs 
	/// </summary>
	public class ApNotifyEventArgs : System.EventArgs
	{
		private ApNotifyType	notifyType;
		private int				volume;
		private bool			mute;
		private int				progress;
		private string			deviceName = string.Empty;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="type">Notify type</param>
		public ApNotifyEventArgs(ApNotifyType type)
		{
			// Volume, mute and progress stay at their defaults (0, false, 0) with this
			// constructor.
			this.notifyType = type;
			this.deviceName = string.Empty;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="type">Notify type</param>
		/// <param name="name">Device name</param>
		public ApNotifyEventArgs(ApNotifyType type, string name)
		{
			this.notifyType = type;
			this.deviceName = name;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="type">Notify type</param>
		/// <param name="name">Device name</param>
		/// <param name="volume">volume level</param>
		/// <param name="mute">mute flag(ON/OFF)</param>
		public ApNotifyEventArgs(ApNotifyType type, string name, int volume, bool mute)
		{
			this.notifyType = type;
			this.deviceName = name;
			this.volume = volume;
			this.mute = mute;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="type">Notify type</param>
		/// <param name="progress">progress value</param>
		public ApNotifyEventArgs(ApNotifyType type, int progress)
		{
			// DeviceName stays the empty string from its field initializer here, so it is never
			// null.
			this.notifyType = type;
			this.progress = progress;
		}

		/// <summary>
		/// Notify type
		/// </summary>
		public ApNotifyType NotifyType
		{
			get
			{
				return this.notifyType;
			}
		}

		/// <summary>
		/// Device name
		/// </summary>
		public string DeviceName
		{
			get
			{
				return this.deviceName;
			}
		}

		/// <summary>
		/// volume level
		/// </summary>
		public int Volume
		{
			get
			{
				return this.volume;
			}
		}

		/// <summary>
		/// mute flag(ON/OFF)
		/// </summary>
		public bool Mute
		{
			get
			{
				return this.mute;
			}
		}

		
		/// <summary>
		/// 進捗状況
		/// </summary>
		public int Progress
		{
			get
			{
				return this.progress;
			}
		}
	}
}
