// Stand-in for Wizard.UI.WizardSheet (Wizard.UI wizard framework): the form that shows its pages one at
// a time, with Back, Next and Cancel buttons; Next on the last page closes it with DialogResult.OK. It opens
// as large as its largest page above the buttons.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Wizard.UI
{
    public class WizardSheet : Form
    {
        private readonly Panel pagePanel = new Panel { Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
        private readonly Button backButton = new Button { Text = "< &Back", Name = "backButton" };
        private readonly Button nextButton = new Button { Text = "&Next >", Name = "nextButton" };
        private readonly Button cancelButton = new Button { Text = "Cancel", Name = "cancelButton", DialogResult = DialogResult.Cancel };
        private readonly List<ExternalWizardPage> pages = new List<ExternalWizardPage>();
        private int current = -1;

        public WizardSheet()
        {
            buttons.Controls.AddRange(new Control[] { cancelButton, nextButton, backButton });
            Controls.Add(pagePanel);
            Controls.Add(buttons);
            CancelButton = cancelButton;
            backButton.Click += delegate { MoveTo(current - 1); };
            nextButton.Click += delegate
            {
                if (current < pages.Count - 1)
                    MoveTo(current + 1);
                else if (pages[current].Raise(false))
                    DialogResult = DialogResult.OK;
            };
        }

        public IList<ExternalWizardPage> Pages
        {
            get { return pages; }
        }

        protected override void OnLoad(EventArgs e)
        {
            Size size = Size.Empty;
            foreach (ExternalWizardPage page in pages)
                size = new Size(Math.Max(size.Width, page.Width), Math.Max(size.Height, page.Height));
            ClientSize = new Size(size.Width, size.Height + buttons.Height);
            base.OnLoad(e);
            MoveTo(0);
        }

        // Leaves the current page (unless it cancels) and shows the page at index.
        private void MoveTo(int index)
        {
            if (index < 0 || index >= pages.Count || (current >= 0 && !pages[current].Raise(false)))
                return;
            pagePanel.Controls.Clear();
            current = index;
            pages[index].Dock = DockStyle.Fill;
            pagePanel.Controls.Add(pages[index]);
            pages[index].Raise(true);
            Text = pages[index].GetHeader();
        }

        internal void SetWizardButtons(WizardButtons buttons)
        {
            backButton.Enabled = (buttons & WizardButtons.Back) != 0;
            nextButton.Enabled = (buttons & WizardButtons.Next) != 0;
        }

        internal void EnableButton(WizardButtons button, bool enable)
        {
            ButtonOf(button).Enabled = enable;
        }

        internal void SetButtonCaption(WizardButtons button, string caption)
        {
            ButtonOf(button).Text = caption;
        }

        private Button ButtonOf(WizardButtons button)
        {
            return button == WizardButtons.Back ? backButton : nextButton;
        }
    }
}
