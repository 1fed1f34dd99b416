namespace CommanderControlLib.ToolBarButtonsObjects
{
    ///<summary> The application menu's "Options" item: hands CaseAction.Options to the main window. </summary>
    public class OptionsCommand : CaseSelectionCommand
    {
        public OptionsCommand()
            : base("Ribbon.Menu.Options", "Ribbon.Menu.Options.png", true, false)
        { }

        protected override CaseAction GetCaseAction()
        {
            return CaseAction.Options;
        }

        /// <summary> Stays enabled when a case closes. </summary>
        protected override void OnActiveCaseClosing(P2CModel.Model.Case activeCase)
        { }
    }
}
