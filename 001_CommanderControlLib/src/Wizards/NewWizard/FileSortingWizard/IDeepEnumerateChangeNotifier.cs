namespace CommanderControlLib.Wizards.NewWizard.FileSortingWizard
{
	/// <summary>
	/// Parent for some wizard page to notify about changing in deep enumerate
	/// </summary>
	public interface IDeepEnumerateChangeNotifier
	{
		/// <summary>
		/// Occurs when [deep enumerate changed].
		/// </summary>
		event OptionChanged DeepEnumerateChanged;
	}

}
