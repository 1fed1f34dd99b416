namespace CommanderControlLib.Wizards.NewWizard.FileSortingWizard
{
	/// <summary>
	/// Delegate for changing the deep enumerate checkbox in file sorting wizard
	/// </summary>
	/// <param name="flag">if set to <c>true</c> [flag].</param>
	public delegate void OptionChanged(bool flag);
}
