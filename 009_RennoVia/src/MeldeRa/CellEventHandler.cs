namespace MeldeRa
{
	/// <summary>
	/// Represents the method that handles the <see cref="Grid.CellClick"/>,
	/// <see cref="Grid.CellContentClick"/>,
	/// <see cref="Grid.CellContentDoubleClick"/>,
	/// <see cref="Grid.CellDoubleClick"/>,
	/// <see cref="Grid.CellEnter"/>,
	/// <see cref="Grid.CellLeave"/>,
	/// <see cref="Grid.CellMouseDown"/>, 
	/// <see cref="Grid.CellMouseMove"/>,
	/// <see cref="Grid.CellMouseUp"/>,
    /// <see cref="Grid.CellValueChanged"/> and
    /// <see cref="Grid.Validated"/> events.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">A <see cref="CellEventArgs"/> that contains the event data.</param>
	public delegate void CellEventHandler(object sender, CellEventArgs e);
}
