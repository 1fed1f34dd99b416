using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommanderControlLib.Wizards
{
    /// <summary>
    /// Wizard window stepping through its pages with Back, Next, Finish and Cancel. Leaving a page
    /// hands its data to the wizard (FillData); Finish hands over every page's data and closes with
    /// OK when OnFinish agrees; Cancel or the close box close when OnCanceled agrees.
    /// </summary>
    public abstract class BaseWizard : Form
    {
        protected TabControl tabControl;
        protected BaseWizardPage[] pages = new BaseWizardPage[0];
        private Button buttonBack;
        private Button buttonNext;
        private Button buttonFinish;
        private Button buttonCancel;
        private bool finished;

        protected BaseWizard()
        {
            InitializeComponent();
        }

        protected BaseWizard(BaseWizardPage[] pages)
            : this()
        {
            SetPages(pages);
        }

        public abstract bool OnFinish();

        public abstract bool OnCanceled();

        protected void SetPages(BaseWizardPage[] newPages)
        {
            pages = newPages;
            tabControl.TabPages.Clear();
            foreach (BaseWizardPage page in pages)
            {
                TabPage tabPage = new TabPage();
                page.Dock = DockStyle.Fill;
                tabPage.Controls.Add(page);
                tabControl.TabPages.Add(tabPage);
            }
            UpdateButtons();
        }

        protected void SelectPage(int index)
        {
            tabControl.SelectedIndex = index;
        }

        protected void buttonNext_Click(object sender, EventArgs e)
        {
            int index = tabControl.SelectedIndex;
            if (index < pages.Length - 1)
            {
                pages[index].FillData(this);
                SelectPage(index + 1);
            }
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            int index = tabControl.SelectedIndex;
            if (index > 0)
            {
                pages[index].FillData(this);
                SelectPage(index - 1);
            }
        }

        private void buttonFinish_Click(object sender, EventArgs e)
        {
            foreach (BaseWizardPage page in pages)
                page.FillData(this);
            if (OnFinish())
            {
                finished = true;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!finished && !OnCanceled())
                e.Cancel = true;
            base.OnFormClosing(e);
        }

        private void UpdateButtons()
        {
            int index = tabControl.SelectedIndex;
            buttonBack.Enabled = index > 0;
            buttonNext.Enabled = index < pages.Length - 1;
            // Finish is offered on the last page, once every page has been passed.
            buttonFinish.Enabled = index == pages.Length - 1;
            AcceptButton = buttonNext.Enabled ? buttonNext : buttonFinish;
        }

        private void InitializeComponent()
        {
            tabControl = new TabControl();
            buttonBack = new Button();
            buttonNext = new Button();
            buttonFinish = new Button();
            buttonCancel = new Button();
            SuspendLayout();
            // The tabs themselves are hidden: the buttons step through the pages.
            tabControl.Appearance = TabAppearance.FlatButtons;
            tabControl.ItemSize = new Size(0, 1);
            tabControl.SizeMode = TabSizeMode.Fixed;
            tabControl.Location = new Point(0, 0);
            tabControl.Size = new Size(500, 330);
            tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabControl.SelectedIndexChanged += delegate { UpdateButtons(); };
            Button[] buttons = { buttonBack, buttonNext, buttonFinish, buttonCancel };
            string[] keys = { "Wizard.Previous", "Wizard.Next", "Wizard.Finish", "Wizard.Cancel" };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Text = Common.ResourceManager.GetHeader(keys[i]);
                buttons[i].Size = new Size(80, 25);
                buttons[i].Location = new Point(150 + i * 88, 340);
                buttons[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            }
            buttonBack.Click += buttonBack_Click;
            buttonNext.Click += buttonNext_Click;
            buttonFinish.Click += buttonFinish_Click;
            buttonCancel.DialogResult = DialogResult.Cancel;
            ClientSize = new Size(500, 375);
            Controls.Add(tabControl);
            Controls.AddRange(buttons);
            CancelButton = buttonCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Icon = Common.ProductIcon;
            ResumeLayout(false);
        }
    }
}
