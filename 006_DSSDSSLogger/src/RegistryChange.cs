using System;

namespace DSS.DSSLogger
{
	/// <summary>
	/// Raised by LogRegistry after the monitored registry key changed and the values were reloaded.
	/// </summary>
	internal delegate void RegistryChange();
}
