/*
 * Void callback signature carrying a single enable flag.
 */
namespace CommanderControlLib.Views
{
	public delegate void EnableProgressDelegate(bool enable);
}
