/*
 * Signature for events that deliver level updates through UpdateLevelEventArgs.
 */
namespace DSS.PlayerLib
{
	public delegate void UpdateLevelEventHandler(object sender, UpdateLevelEventArgs e);
}
