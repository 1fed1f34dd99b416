namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Clear interface for viewers
    /// </summary>
    public interface IViewerControl
    {
        /// <summary>
        /// Clears the view.
        /// </summary>
        void ClearView();
    }
}
