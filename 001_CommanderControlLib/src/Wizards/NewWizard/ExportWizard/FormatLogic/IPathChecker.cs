namespace CommanderControlLib.Wizards.NewWizard.ExportWizard.FormatLogic
{
	/// <summary>
	/// Logic for check the valid of export path for export wizard format
	/// </summary>
	public interface IPathChecker
	{
		/// <summary>
		/// Gets the extension.
		/// </summary>
		/// <value>The extension.</value>
		string Extension { get; }

		/// <summary>
		/// Paths the correct.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <param name="separateFiles">if set to <c>true</c> [separate files].</param>
		/// <returns></returns>
		bool PathCorrect(string path, bool separateFiles);
	}
}
