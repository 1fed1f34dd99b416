/*
 * Lets the user choose whether registry data goes into a report (checked properties only, all, or
 * none) and which key and value properties it shows. The constructor localizes the page and fills
 * two checked lists with localized property names. LoadSettings then restores choices from
 * reportWizard.ReportSettings or applies defaults, ValidatePage requires at least one checked key
 * property, and FillData copies the radio choice and checked names into the public fields.
 * Properties are stored and matched by their localized display text, not by resource key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommanderControlLib.Wizards.NewWizard.ReportsWizard;



namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
    public partial class RegistryPage : ReportBasePage
    {
        /// <summary>
        /// Filled only by FillData with the display text of each checked key property; the value
        /// list below works the same way for value properties.
        /// </summary>
        public List<string> RegistryKeyPropertiesToAdd = new List<string>();
        public List<string> RegistryValuePropertiesToAdd = new List<string>();
        /// <summary>
        /// Holds its default value until FillData runs, so read it only after FillData.
        /// </summary>
        public P2CModel.Reports.Including IncludeRegistry;
        private string checkAllProperties;
        private string uncheckAllProperties;


        public RegistryPage()
        {
            InitializeComponent();

            this.HeaderTitle = Common.ResourceManager.GetHeader("ReportsWizard.RegistryPage.HeaderTitle");
            this.HeaderText = Common.ResourceManager.GetHeader("ReportsWizard.RegistryPage.HeaderText");
            this.ListViewItemText = Common.ResourceManager.GetHeader("ReportsWizard.RegistryPage.HeaderTitle");

            Common.GetHeaderFromResources("ReportsWizard.RegistryPage.",
            new Control[]
                {
                    labelRegistry, radioButtonRegistryChecked, radioButtonRegistryDontInclude, 
                    radioButtonRegistryIncludeAll, labelProp, labelVal
                });

            // Item order matters. The default branch of LoadSettings checks items by index, so 1
            // and 3 mean Type and path. Inserting or reordering entries here changes which
            // properties are checked by default.
            checkedListBoxProp.Items.AddRange(new string[]{
                Common.ResourceManager.GetHeader("Properties.Registry.key_class"),
                Common.ResourceManager.GetHeader("Properties.Registry.Type"),
                Common.ResourceManager.GetHeader("Properties.Registry.key_hash"),
                Common.ResourceManager.GetHeader("Properties.Registry.path"),
                Common.ResourceManager.GetHeader("Properties.Registry.last_modified"),
               Common.ResourceManager.GetHeader("Properties.Registry.key_index"),
               Common.ResourceManager.GetHeader("Properties.Registry.sk_record_offset"),
               Common.ResourceManager.GetHeader("Properties.Registry.number_of_subkeys"),
               Common.ResourceManager.GetHeader("Properties.Registry.number_of_values"),
                Common.ResourceManager.GetHeader("Properties.Registry.record_size"),
                Common.ResourceManager.GetHeader("Properties.Registry.usage_counter"),
                Common.ResourceManager.GetHeader("Properties.Registry.group_sid"),
                Common.ResourceManager.GetHeader("Properties.Registry.owner_sid"),
                Common.ResourceManager.GetHeader("Properties.Registry.next_rec_offset"),
                Common.ResourceManager.GetHeader("Properties.Registry.previous_rec_offset"),
                Common.ResourceManager.GetHeader("Properties.Registry.dacls_number"),
                Common.ResourceManager.GetHeader("Properties.Registry.sacls_number"),
    });

            // The defaults in LoadSettings check indexes 0 and 1 here, which are val_data and
            // val_type.
            checkedListBoxValuesProperties.Items.AddRange(new string[]{
                Common.ResourceManager.GetHeader("Properties.Registry.val_data"),
                Common.ResourceManager.GetHeader("Properties.Registry.val_type"),
                Common.ResourceManager.GetHeader("Properties.Registry.val_md5"),
                Common.ResourceManager.GetHeader("Properties.Registry.val_sha1"),

    });

            checkAllProperties = Common.ResourceManager.GetHeader("CheckAll");
            uncheckAllProperties = Common.ResourceManager.GetHeader("UncheckAll");

            btnCheckAll.Text = checkAllProperties;
            btnUnChekAll.Text = uncheckAllProperties;

            // The button handlers are attached here rather than in InitializeComponent. Only the
            // DontInclude radio button's handler is wired in the designer.
            btnUnChekAll.Click += new System.EventHandler(this.btnUnChekAll_Click);

            btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);

        }

        #region ReportPage Members

        public override bool ValidatePage()
        {
            // Only the key list is checked. An empty value list passes, and the check runs
            // whichever radio button is selected, including DontInclude.
            if (checkedListBoxProp.CheckedItems.Count == 0)
            {
                errorProviderPropertiesNotChecked.SetError(this.labelProp, Common.ResourceManager.GetHeader("Bookmark.PropertiesNotChecked"));
                return false;
            }
            else
                return true;

        }

        private void btnCheckAll_Click(object sender, System.EventArgs e)
        {
            // Acts on the key list only; the value-property list is left unchanged.
            // btnUnChekAll_Click below mirrors this.
            for (int x = 0; x < checkedListBoxProp.Items.Count; x++)
            {
                checkedListBoxProp.SetItemChecked(x, true);
            }
        }
        private void btnUnChekAll_Click(object sender, System.EventArgs e)
        {
            for (int x = 0; x < checkedListBoxProp.Items.Count; x++)
            {
                checkedListBoxProp.SetItemChecked(x, false);
            }
        }

        public override void LoadSettings()
        {
            // A null ReportSettings means there is nothing saved to restore, so the else branch
            // applies fixed defaults instead.
            if (reportWizard.ReportSettings != null)
            {
                // A saved value of custom matches neither branch and leaves
                // radioButtonRegistryChecked selected, as set in the designer.
                if (reportWizard.ReportSettings.IncludeRegistry == P2CModel.Reports.Including.all)
                {
                    this.radioButtonRegistryIncludeAll.Checked = true;
                }
                else if (reportWizard.ReportSettings.IncludeRegistry == P2CModel.Reports.Including.none)
                {
                    this.radioButtonRegistryDontInclude.Checked = true;
                }

                for (int i = 0; i < checkedListBoxProp.Items.Count; i++)
                {
                    // Matching compares display strings. A name saved under another language's
                    // resources does not match, and unmatched items are left as they are rather
                    // than unchecked.
                    if (reportWizard.ReportSettings.RegistryKeyPropertiesToAdd.Contains(checkedListBoxProp.Items[i].ToString()))
                    {
                        checkedListBoxProp.SetItemChecked(i, true);
                    }
                }
                for (int i = 0; i < checkedListBoxValuesProperties.Items.Count; i++)
                {
                    if (reportWizard.ReportSettings.RegistryValuePropertiesToAdd.Contains(checkedListBoxValuesProperties.Items[i].ToString()))
                    {
                        checkedListBoxValuesProperties.SetItemChecked(i, true);
                    }
                }
            }
            else
            {
                // These indexes follow the AddRange order in the constructor, for example index 3
                // is the path property.
                this.checkedListBoxProp.SetItemChecked(1, true);
                this.checkedListBoxProp.SetItemChecked(3, true);
                this.checkedListBoxValuesProperties.SetItemChecked(0, true);
                this.checkedListBoxValuesProperties.SetItemChecked(1, true);
            }
        }

        public override void FillData()
        {
            // The order gives DontInclude priority. Any state with neither DontInclude nor Checked
            // selected is treated as all.
            if (radioButtonRegistryDontInclude.Checked)
                IncludeRegistry = P2CModel.Reports.Including.none;
            else if (radioButtonRegistryChecked.Checked)
                IncludeRegistry = P2CModel.Reports.Including.custom;
            else
                IncludeRegistry = P2CModel.Reports.Including.all;

            // These lists are rebuilt on each call to FillData from the currently checked items.
            RegistryKeyPropertiesToAdd.Clear();
            RegistryValuePropertiesToAdd.Clear();
            // CheckedItems lists items in list order, so the saved names follow the order the
            // constructor added them, not the order they were clicked.
            foreach (var item in checkedListBoxProp.CheckedItems)
            {
                RegistryKeyPropertiesToAdd.Add(item.ToString());
            }
            foreach (var item in checkedListBoxValuesProperties.CheckedItems)
            {
                RegistryValuePropertiesToAdd.Add(item.ToString());
            }

        }
        #endregion

        private void radioButtonRegistryDontInclude_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Disabling the lists keeps their check marks, so FillData still records the
                // checked names even when IncludeRegistry is none.
                checkedListBoxProp.Enabled = checkedListBoxValuesProperties.Enabled = !radioButtonRegistryDontInclude.Checked;
            }
            catch (Exception ex)
            {
                // Any exception is handed to Common.ExplorerManager instead of leaving the event
                // handler.
                Common.ExplorerManager.OnProcessException(ex);
            }
        }


    }
}
