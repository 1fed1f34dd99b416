/*
 * Case commands passed to ApplicationMenuCommandClickDelegate; the members after Exit reuse the
 * values of earlier ones.
 */
namespace CommanderControlLib.ToolBarButtonsObjects
{
	public enum CaseAction
	{
		CreateNewCase,
		OpenCase,
		CloseCase,
		Save,
		SaveAs,
		Options,
		CaseHistory,
		Exit,
		// The names the main window (012) reads.
		New = CreateNewCase,
		Open = OpenCase,
		Close = CloseCase,
		ViewOptions = Options,
		History = CaseHistory
	}
}
