namespace MeldeRa
{
	/// <summary>
	/// Represents the method that handles the <see cref="Grid.Validating"/>
	/// and <see cref="Grid.Validated"/> events.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">A <see cref="ValidatingCellEventArgs"/> that contains the
	/// event data.</param>
	public delegate void ValidatingCellEventHandler(object sender, ValidatingCellEventArgs e);

	/// <summary>
	/// Represents the method that handles the <see cref="Grid.ValidatingValue"/> event.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">A <see cref="ValidatingEventArgs"/> that contains the
	/// event data.</param>
	public delegate void ValidatingEventHandler(object sender, ValidatingEventArgs e);
}
