// Stand-in for the recorder library DSS.DeviceOperation: audio part of a device (LED and microphone sensitivity settings).
namespace DSS.DeviceOperation
{
	/// <summary>
	/// Audio part of the recorder. The folder recorder has no microphone, so the sensitivity
	/// calls report NotSupported; the LED condition is kept.
	/// </summary>
	public class AudioDevice
	{
		private LEDSwitchCondition ledCondition = LEDSwitchCondition.NONE;

		public LEDSwitchCondition LEDCondition
		{
			get { return ledCondition; }
		}

		public DeviceResult SetLEDSwitchCondition(LEDSwitchCondition condition)
		{
			ledCondition = condition;
			return DeviceResult.Success;
		}

		public DeviceResult GetMicSense(out AudioRecSense sense)
		{
			sense = AudioRecSense.Mute;
			return DeviceResult.NotSupported;
		}

		public DeviceResult SetMicSense(AudioRecSense sense)
		{
			return DeviceResult.NotSupported;
		}
	}
}
