namespace CommanderControlLib.ToolBarButtonsObjects
{
    ///<summary> The application menu's "Close case" item: hands CaseAction.CloseCase to the main window. </summary>
    public class CloseCaseCommand : CaseSelectionCommand
    {
        public CloseCaseCommand()
            : base("Ribbon.Menu.CloseCase", "Ribbon.Menu.CloseCase.png", true, false)
        { }

        protected override CaseAction GetCaseAction()
        {
            return CaseAction.CloseCase;
        }
    }
}
