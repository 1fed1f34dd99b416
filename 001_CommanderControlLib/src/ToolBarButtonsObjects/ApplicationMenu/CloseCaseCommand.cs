namespace CommanderControlLib.ToolBarButtonsObjects
{
    ///<summary> The application menu's "Close case" item: hands CaseAction.CloseCase to the main window. Enabled while a case is open. </summary>
    public class CloseCaseCommand : CaseSelectionCommand
    {
        public CloseCaseCommand()
            : base("Ribbon.Menu.CloseCase", "Ribbon.Menu.CloseCase.png", false, false)
        { }

        protected override CaseAction GetCaseAction()
        {
            return CaseAction.CloseCase;
        }

        protected override void OnActiveCaseChanged(P2CModel.Model.Case _case)
        {
            Enabled = _case != null;
        }
    }
}
