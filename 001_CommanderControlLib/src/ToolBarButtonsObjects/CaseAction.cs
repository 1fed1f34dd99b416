namespace CommanderControlLib.ToolBarButtonsObjects
{
	/// <summary>
	/// Actions on the case toolbar and menu.
	/// </summary>
	public enum CaseAction
	{
		CreateNewCase,
		OpenCase,
		CloseCase,
		Save,
		SaveAs,
		Options,
		CaseHistory,
		Exit
	}
}
