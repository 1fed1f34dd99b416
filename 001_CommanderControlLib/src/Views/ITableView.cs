/*
 * Contract for a view that exposes one parameterless UpdateTable method.
 */
namespace CommanderControlLib.Views
{
	public interface ITableView
	{
		void UpdateTable();
	}
}
