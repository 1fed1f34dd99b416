using P2CModel.Model;

namespace CommanderControlLib.ToolBarButtonsObjects
{
    ///<summary> The application menu's "Save as" item: hands CaseAction.SaveAs to the main window. Enabled while a case is open. </summary>
    public class SaveAsCommand : CaseSelectionCommand
    {
        public SaveAsCommand()
            : base("Ribbon.Menu.SaveAs", "Ribbon.Menu.SaveAs.png", false, false)
        { }

        protected override CaseAction GetCaseAction()
        {
            return CaseAction.SaveAs;
        }

        protected override void OnActiveCaseChanged(Case _case)
        {
            Enabled = _case != null;
        }
    }
}
