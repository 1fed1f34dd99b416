/*
 * Parameterless void callback signature with no data to pass.
 */
namespace CommanderControlLib.Views
{
	public delegate void FinishedDelegate();
}
