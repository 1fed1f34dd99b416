using static BraviDex.Controls.ListViewSorted;

namespace CommanderControlLib.NodeControls.ListControls
{
    /// <summary>
    /// Supplies sortable column headers for list views.
    /// </summary>
    public interface IColumnsGenerator
    {
        /// <summary>
        /// Gets the headers.
        /// </summary>
        /// <value>The headers.</value>
        ColumnHeaderSorterCollection Headers { get; }
    }
}
