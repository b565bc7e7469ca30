/*
 * Signature for events that deliver volume changes through UpdateVolumeEventArgs.
 */
namespace DSS.PlayerLib
{
	public delegate void UpdateVolumeEventHandler(object sender, UpdateVolumeEventArgs e);
}
