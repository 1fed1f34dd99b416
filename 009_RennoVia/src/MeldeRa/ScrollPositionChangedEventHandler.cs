namespace MeldeRa
{
	/// <summary>
	/// Represents the method that handles the <see cref="Grid.ScrollPositionChanged"/> event.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">A <see cref="ScrollPositionChangedEventArgs"/> that contains the
	/// event data.</param>
	public delegate void ScrollPositionChangedEventHandler(object sender, ScrollPositionChangedEventArgs e);
}
