/*
 * Signature for events that deliver state changes through UpdateStateEventArgs.
 */
namespace DSS.PlayerLib
{
	public delegate void UpdateStateEventHandler(object sender, UpdateStateEventArgs e);
}
