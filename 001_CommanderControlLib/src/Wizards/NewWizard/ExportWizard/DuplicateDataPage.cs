/*
 * Shows four radio buttons in one container, so only one of them can be checked, for how duplicate
 * messages are handled in an export. FillData writes the chosen option into the owning export
 * wizard as an integer code.
 */
using System.Windows.Forms;

namespace CommanderControlLib.Wizards.NewWizard.ExportWizard
{
    public partial class DuplicateDataPage : BasePage
    {
        public DuplicateDataPage()
            : base()
        {
            InitializeComponent();

            this.HeaderTitle = Common.ResourceManager.GetHeader("EmailExportWizard.DuplicatedData.HeaderTitle");
            this.HeaderText = Common.ResourceManager.GetHeader("EmailExportWizard.DuplicatedData.HeaderText");
            this.ListViewItemText = Common.ResourceManager.GetHeader("EmailExportWizard.DuplicatedData.HeaderTitle");
            Common.GetHeaderFromResources("EmailExportWizard.DuplicateData.", rbExportAllMessages, rbUniqueToFolder, 
                rbUniqueToMailbox, rbUniqueToStorage);
        }
        /// <summary>
        /// Maps the checked button to a code: folder 1, mailbox 2, storage 3, and anything else,
        /// including the default all-messages button, 0. The cast throws InvalidCastException if
        /// the page's wizard is not an ExportWizard.
        /// </summary>
        public override void FillData()
        {
            ExportWizard exportWizard = (ExportWizard)this.wizard;
            if (this.rbUniqueToFolder.Checked)
            {
                exportWizard.ExportAllMessages = 1;
            }
            else if (this.rbUniqueToMailbox.Checked)
            {
                exportWizard.ExportAllMessages = 2;
            }
            else if (this.rbUniqueToStorage.Checked)
            {
                exportWizard.ExportAllMessages = 3;
            }
            else
            {
                exportWizard.ExportAllMessages = 0;
            }
        }
    }
}
