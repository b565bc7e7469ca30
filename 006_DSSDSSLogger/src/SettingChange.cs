using System;

namespace DSS.DSSLogger
{
	/// <summary>
	/// Raised by DssLoggerSetting after the settings were reloaded.
	/// </summary>
	internal delegate void SettingChange();
}
