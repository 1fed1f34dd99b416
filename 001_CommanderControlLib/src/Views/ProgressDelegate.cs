/*
 * Progress callback signature carrying one int value named pers.
 */
namespace CommanderControlLib.Views
{
	public delegate void ProgressDelegate(int pers);
}
