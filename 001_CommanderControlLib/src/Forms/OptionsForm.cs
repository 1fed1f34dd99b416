using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommanderControlLib.Controls.SettingsPages;

namespace CommanderControlLib.Forms
{
    /// <summary>
    /// The options window: a list of settings pages on the left, the chosen page on the right. OK
    /// and Apply write every page into the configuration and save it.
    /// </summary>
    public class OptionsForm : Form
    {
        private static readonly Options[] allPages = { Options.ColorFont, Options.Locale, Options.CodePage, Options.NEMX, Options.PluginList };

        private readonly List<BaseSettingsPage> pages = new List<BaseSettingsPage>();
        private readonly ListView listViewPages = new ListView();
        private readonly Panel panelPage = new Panel();

        public OptionsForm()
            : this(allPages)
        {
        }

        /// <summary>Shows only the given pages (those the program has).</summary>
        public OptionsForm(Options[] options)
        {
            InitializeComponent();
            foreach (Options option in options)
            {
                BaseSettingsPage page = CreatePage(option);
                if (page == null)
                    continue;
                pages.Add(page);
                page.Dock = DockStyle.Fill;
                page.Visible = false;
                panelPage.Controls.Add(page);
                listViewPages.SmallImageList.Images.Add(page.IconName, Common.ImageKeeper.GetImage(page.IconName));
                ListViewItem item = new ListViewItem(page.Title, page.IconName);
                item.Tag = page;
                listViewPages.Items.Add(item);
            }
            if (listViewPages.Items.Count > 0)
                listViewPages.Items[0].Selected = true;
            Common.SetCommonFormOptions(this);
        }

        private static BaseSettingsPage CreatePage(Options option)
        {
            switch (option)
            {
                case Options.ColorFont: return new ColorFontSettingsPage();
                case Options.Locale: return new LocalePage();
                case Options.CodePage: return new CodePagePage();
                case Options.NEMX: return new NEMXPage();
                case Options.PluginList: return new PluginListPage();
                default: return null;
            }
        }

        private void ApplyAll()
        {
            foreach (BaseSettingsPage page in pages)
                page.ApplyChanges();
            Common.Config.Save();
        }

        private void listViewPages_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewPages.SelectedItems.Count == 0)
                return;
            BaseSettingsPage selected = (BaseSettingsPage)listViewPages.SelectedItems[0].Tag;
            foreach (BaseSettingsPage page in pages)
                page.Visible = page == selected;
        }

        private void InitializeComponent()
        {
            Button buttonOk = new Button();
            Button buttonCancel = new Button();
            Button buttonApply = new Button();
            listViewPages.Location = new Point(8, 8);
            listViewPages.Size = new Size(170, 340);
            listViewPages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            listViewPages.View = View.List;
            listViewPages.MultiSelect = false;
            listViewPages.HideSelection = false;
            listViewPages.SmallImageList = new ImageList();
            listViewPages.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
            listViewPages.SelectedIndexChanged += listViewPages_SelectedIndexChanged;
            panelPage.Location = new Point(186, 8);
            panelPage.Size = new Size(610, 340);
            panelPage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            buttonOk.Text = Common.ResourceManager.GetHeader("OK");
            buttonCancel.Text = Common.ResourceManager.GetHeader("Cancel");
            buttonApply.Text = Common.ResourceManager.GetHeader("Apply");
            Button[] buttons = { buttonOk, buttonCancel, buttonApply };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Size = new Size(80, 25);
                buttons[i].Location = new Point(544 + i * 86, 358);
                buttons[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            }
            buttonOk.Click += delegate { ApplyAll(); DialogResult = DialogResult.OK; Close(); };
            buttonApply.Click += delegate { ApplyAll(); };
            buttonCancel.DialogResult = DialogResult.Cancel;
            ClientSize = new Size(804, 391);
            Controls.Add(listViewPages);
            Controls.Add(panelPage);
            Controls.AddRange(buttons);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            Text = Common.ResourceManager.GetHeader("OptionsForm.Title");
            Icon = Common.ProductIcon;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
