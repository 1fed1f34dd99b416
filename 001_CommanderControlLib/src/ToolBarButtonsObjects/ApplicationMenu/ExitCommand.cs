namespace CommanderControlLib.ToolBarButtonsObjects
{
    ///<summary> The application menu's "Exit" item: hands CaseAction.Exit to the main window. </summary>
    public class ExitCommand : CaseSelectionCommand
    {
        public ExitCommand()
            : base("Ribbon.Menu.Exit", "Ribbon.Menu.Exit.png", true, false)
        { }

        protected override CaseAction GetCaseAction()
        {
            return CaseAction.Exit;
        }

        /// <summary> Stays enabled when a case closes. </summary>
        protected override void OnActiveCaseClosing(P2CModel.Model.Case activeCase)
        { }
    }
}
