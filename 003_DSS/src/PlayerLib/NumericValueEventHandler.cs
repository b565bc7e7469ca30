/*
 * Signature for events that deliver a value through NumericValueEventArgs.
 */
namespace DSS.PlayerLib
{
	public delegate void NumericValueEventHandler(object sender, NumericValueEventArgs e);
}
