using P2CModel.Model;

namespace CommanderControlLib.ToolBarButtonsObjects
{
    ///<summary> The application menu's "Save" item: hands CaseAction.Save to the main window. Enabled while a case is open. </summary>
    public class SaveCommand : CaseSelectionCommand
    {
        public SaveCommand()
            : base("Ribbon.Menu.Save", "Ribbon.Menu.Save.png", false, false)
        { }

        protected override CaseAction GetCaseAction()
        {
            return CaseAction.Save;
        }

        protected override void OnActiveCaseChanged(Case _case)
        {
            Enabled = _case != null;
        }
    }
}
