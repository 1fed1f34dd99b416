namespace CommanderControlLib.ToolBarButtonsObjects
{
    ///<summary> The application menu's "New case" item: hands CaseAction.CreateNewCase to the main window. </summary>
    public class CreateNewCaseCommand : CaseSelectionCommand
    {
        public CreateNewCaseCommand()
            : base("Ribbon.Menu.CreateNewCase", "Ribbon.Menu.CreateNewCase.png", true, false)
        { }

        protected override CaseAction GetCaseAction()
        {
            return CaseAction.CreateNewCase;
        }

        /// <summary> Stays enabled when a case closes. </summary>
        protected override void OnActiveCaseClosing(P2CModel.Model.Case activeCase)
        { }
    }
}
