/*
 * Base for commands whose click performs one case-level action. The subclass chooses that action
 * once through GetCaseAction, and a click hands it to the explorer manager. Unlike in BaseCommand,
 * the shorter constructors here default to no hints.
 */
using System;
using DevExpress.XtraBars.Ribbon;

namespace CommanderControlLib.ToolBarButtonsObjects
{
    public abstract class CaseSelectionCommand : BaseCommand
    {
        private CaseAction caseAction;

        /// <summary>
        /// Called from the constructor after BaseCommand has run but before the derived constructor
        /// body, so it must not rely on fields that the derived constructor sets.
        /// </summary>
        protected abstract CaseAction GetCaseAction();

        public CaseSelectionCommand(string caption, string imagePath, bool btnState, bool needShowInContextMenu)
            : this(caption, imagePath, btnState, needShowInContextMenu, false, RibbonItemStyles.Large)
        {
        }

        public CaseSelectionCommand(string caption, string imagePath, bool btnState, bool needShowInContextMenu, bool showHint)
            : this(caption, imagePath, btnState, needShowInContextMenu, showHint, RibbonItemStyles.Large)
        {
        }

        public CaseSelectionCommand(string caption, string imagePath, bool btnState)
            : this(caption, imagePath, btnState, true, false, RibbonItemStyles.Large)
        {
        }

        public CaseSelectionCommand(string caption, string imagePath, bool btnState, bool needShowInContextMenu, bool showHint, RibbonItemStyles style)
            : base(caption, imagePath, btnState, needShowInContextMenu, showHint, style)
        {
            this.caseAction = this.GetCaseAction();
        }

        protected override void OnBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Failures go to the manager's exception handler instead of being thrown back to
                // the UI item that invoked the click.
                Common.ExplorerManager.OnApplicationMenuCommandClick(this.caseAction);
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }
    }
}
