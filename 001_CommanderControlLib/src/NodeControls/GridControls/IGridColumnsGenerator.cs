using System.Collections.Generic;
using System.Data;
using Elegant.Grid;
using CommanderControlLib.Views;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.GridControls
{
    /// <summary>
    /// Builds grid rows for nodes and keeps a map from URL to item so rows can be found again.
    /// </summary>
    public interface IGridColumnsGenerator
    {
        /// <summary>
        /// Grid generator is closed handler.
        /// </summary>
        event GridGeneratorClosedDelegate GridGeneratorClosed;

        /// <summary>
        /// Creates the grid item.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        BaseGridItem CreateGridItem(INode node);

        /// <summary>
        /// Gets the columns.
        /// </summary>
        /// <value>The columns.</value>
        List<Column> Columns { get; }

        /// <summary>
        /// Gets the table.
        /// </summary>
        /// <value>The table.</value>
        DataTable Table { get; }

        /// <summary>
        /// BoundGridControl 
        /// </summary>
        BoundGridControl Grid { get; set; }
        
        /// <summary>
        /// Gets the name of the image column.
        /// </summary>
        /// <value>The name of the image column.</value>
        string ImageColumn { get; }

        /// <summary>
        /// Restores the columns sizes.
        /// </summary>
        void RestoreColumnsSizes();

        /// <summary>
        /// Adds to map.
        /// </summary>
        /// <param name="item">The item.</param>
        void AddToMap(BaseGridItem item);

        /// <summary>
        /// Clears the map.
        /// </summary>
        void ClearMap();

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <param name="URLName">Name of the URL.</param>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        bool GetItem(string URLName, out BaseGridItem item);

		/// <summary>
		/// Gets the item by url.
		/// </summary>
		/// <param name="url">The url.</param>
		/// <param name="item">The item.</param>
		/// <returns>True if found, false otherwise.</returns>
		bool GetItemByUrl(string url, out BaseGridItem item);

        /// <summary>
        /// Called when [column width changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Elegant.Grid.ColumnEventArgs"/> instance containing the event data.</param>
        void OnColumnWidthChanged(object sender, ColumnEventArgs e);

        /// <summary>
        /// Called when [process parameters].
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="parameters">The parameters.</param>
        void OnProcessParameters(INode node, Dictionary<string, string> parameters);

        /// <summary>
        /// Loads the finished.
        /// </summary>
        /// <param name="view">The view.</param>
        void LoadFinished(BaseView view);

        /// <summary>
        /// Views the closed.
        /// </summary>
        void ViewClosed();

        /// <summary>
        /// Views the stop.
        /// </summary>
        void ViewStop();

        /// <summary>
        ///  for destroing elements in map in closed event
        /// </summary>
        void FreeResources();
    }
}
