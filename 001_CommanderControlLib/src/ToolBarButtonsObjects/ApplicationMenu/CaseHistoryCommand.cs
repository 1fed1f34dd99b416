namespace CommanderControlLib.ToolBarButtonsObjects
{
    ///<summary> The application menu's "Case history" item: hands CaseAction.CaseHistory to the main window. Enabled while a case is open. </summary>
    public class CaseHistoryCommand : CaseSelectionCommand
    {
        public CaseHistoryCommand()
            : base("Ribbon.Menu.CaseHistory", "Ribbon.Menu.CaseHistory.png", false, false)
        { }

        protected override CaseAction GetCaseAction()
        {
            return CaseAction.CaseHistory;
        }

        protected override void OnActiveCaseChanged(P2CModel.Model.Case _case)
        {
            Enabled = _case != null;
        }
    }
}
