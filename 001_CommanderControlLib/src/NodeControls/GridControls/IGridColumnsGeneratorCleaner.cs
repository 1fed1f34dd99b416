namespace CommanderControlLib.NodeControls.GridControls
{
    /// <summary>
    /// GridColumnGenerator, who has a cleaning strategy is inherits this interface.
    /// Its methods must be invoked only if BaseView has the same values.
    /// </summary>
    public interface IGridColumnsGeneratorCleaner
    {
		/// <summary>
		/// Clears the view resources by URL.
		/// </summary>
		/// <param name="url">The URL.</param>
		void ClearViewResourcesByURL(string url);
    }
}
