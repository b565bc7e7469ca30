/*
 * Internal signature for position-change notifications carrying PositionChangeEventArgs.
 */
namespace DSS.PlayerLib
{
	internal delegate void PositionChangeEventHandler(object sender, PositionChangeEventArgs e);
}
