namespace CommanderControlLib.ToolBarButtonsObjects
{
    ///<summary> The application menu's "Case history" item: hands CaseAction.CaseHistory to the main window. </summary>
    public class CaseHistoryCommand : CaseSelectionCommand
    {
        public CaseHistoryCommand()
            : base("Ribbon.Menu.CaseHistory", "Ribbon.Menu.CaseHistory.png", true, false)
        { }

        protected override CaseAction GetCaseAction()
        {
            return CaseAction.CaseHistory;
        }
    }
}
