namespace dorlafen.Controls.Forms
{
    /// <summary>
    /// Something with a selection that reports its changes.
    /// </summary>
    public interface ISelectedItemManager
    {
        object SelectedItem { get; }
        event SelectedItemChangedHandler SelectedItemChanged;
    }
}
