namespace dorlafen.Controls.Forms
{
    public delegate void SelectedItemChangedHandler(object SelectedItem);
}
