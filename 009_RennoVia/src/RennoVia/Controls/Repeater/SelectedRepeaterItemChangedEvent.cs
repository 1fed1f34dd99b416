namespace RennoVia.Controls.Repeater
{
	/// <summary>
	/// Summary description for SelectedRepeaterItemChangedEvent.
	/// </summary>
	public delegate void SelectedRepeaterItemChangedEvent(SelectedRepeaterItemChangedEventArgs e);
}
