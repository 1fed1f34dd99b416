/*
 * Base class for report wizard pages; it keeps a typed reference to the owning ReportsWizard for
 * subclasses to use.
 */
using System.Windows.Forms;
using P2CModel.Reports;


namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
    public class ReportBasePage : BasePage
    {
        #region Variables

        protected ReportsWizard reportWizard;

        private System.ComponentModel.IContainer components;

        #endregion

        public ReportBasePage() { }

        /// <summary>
        /// Calls the base first, then casts. A wizard that is not a ReportsWizard throws
        /// InvalidCastException here.
        /// </summary>
        internal override void SetWizard(WizardBase wizard)
        {
            base.SetWizard(wizard);

            this.reportWizard = (ReportsWizard) wizard;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

    }
}
