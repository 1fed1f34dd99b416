namespace CommanderControlLib.ToolBarButtonsObjects
{
    ///<summary> The application menu's "Open case" item: hands CaseAction.OpenCase to the main window. </summary>
    public class OpenCaseCommand : CaseSelectionCommand
    {
        public OpenCaseCommand()
            : base("Ribbon.Menu.OpenCase", "Ribbon.Menu.OpenCase.png", true, false)
        { }

        protected override CaseAction GetCaseAction()
        {
            return CaseAction.OpenCase;
        }

        /// <summary> Stays enabled when a case closes. </summary>
        protected override void OnActiveCaseClosing(P2CModel.Model.Case activeCase)
        { }
    }
}
