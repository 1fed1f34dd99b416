// Stand-in for Wizard.UI.ExternalWizardPage (Wizard.UI wizard framework): a wizard page with a sidebar
// panel on its left; it is told when it becomes active or inactive and sets the buttons of its sheet.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Wizard.UI
{
    public class ExternalWizardPage : UserControl
    {
        protected Panel Sidebar;

        public event CancelEventHandler SetActive;
        public event CancelEventHandler SetInactive;

        public ExternalWizardPage()
        {
            Sidebar = new Panel { Dock = DockStyle.Left, Width = 164, BackColor = SystemColors.ControlDark, Name = "Sidebar" };
            Controls.Add(Sidebar);
        }

        public virtual string GetHeader()
        {
            return Text;
        }

        private WizardSheet Sheet
        {
            get { return FindForm() as WizardSheet; }
        }

        protected void SetWizardButtons(WizardButtons buttons)
        {
            Sheet?.SetWizardButtons(buttons);
        }

        protected void EnableButton(WizardButtons button, bool enable)
        {
            Sheet?.EnableButton(button, enable);
        }

        protected void SetButtonCaption(WizardButtons button, string caption)
        {
            Sheet?.SetButtonCaption(button, caption);
        }

        // Raises SetActive or SetInactive; false when a handler cancels.
        internal bool Raise(bool active)
        {
            var e = new CancelEventArgs();
            (active ? SetActive : SetInactive)?.Invoke(this, e);
            return !e.Cancel;
        }
    }
}
