namespace CommanderControlLib.NodeControls
{
    /// <summary>
    /// For change text in status bar in features case.
    /// </summary>
    public interface IStatusBarTextProvider
    {
        /// <summary>
        /// Gets the status bar text.
        /// </summary>
        /// <returns></returns>
        string GetStatusBarText();
    }
}
