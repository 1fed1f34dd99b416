using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using P2CModel.Reports;

namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
    /// <summary>
    /// Report page choosing which items of one kind go into the report (all, checked, none), with
    /// an optional list of properties to show and the page's own check boxes under it. Texts come
    /// from the resources under the page's prefix, keyed by control name. Until a saved template is
    /// loaded everything is included with all properties.
    /// </summary>
    public abstract class ReportIncludePage : ReportBasePage
    {
        private readonly RadioButton radioAll = new RadioButton();
        private readonly RadioButton radioChecked = new RadioButton();
        private readonly RadioButton radioNo = new RadioButton();
        private readonly CheckedListBox listProperties;
        private readonly List<Control> dependent = new List<Control>();
        private readonly string prefix;
        private int top = 8;

        protected ReportIncludePage(string prefix, string[] includeNames, string labelPropertiesName, string[] propertyKeys)
        {
            this.prefix = prefix;
            HeaderTitle = Common.ResourceManager.GetHeader(prefix + "HeaderTitle");
            HeaderText = Common.ResourceManager.GetHeader(prefix + "HeaderText");
            ListViewItemText = HeaderTitle;
            AddLabel(includeNames[0]);
            RadioButton[] radios = { radioAll, radioChecked, radioNo };
            for (int i = 0; i < radios.Length; i++)
            {
                radios[i].Name = includeNames[i + 1];
                radios[i].Text = Common.ResourceManager.GetHeader(prefix + radios[i].Name);
                radios[i].Bounds = new Rectangle(20, top, 400, 22);
                Controls.Add(radios[i]);
                top += 24;
            }
            radioAll.Checked = true;
            radioNo.CheckedChanged += delegate
            {
                foreach (Control control in dependent)
                    control.Enabled = !radioNo.Checked;
            };
            if (propertyKeys != null)
            {
                dependent.Add(AddLabel(labelPropertiesName));
                listProperties = new CheckedListBox();
                listProperties.CheckOnClick = true;
                listProperties.Bounds = new Rectangle(20, top, 400, 120);
                foreach (string key in propertyKeys)
                    listProperties.Items.Add(Common.ResourceManager.GetHeader(key), true);
                Controls.Add(listProperties);
                dependent.Add(listProperties);
                top += 126;
            }
        }

        public Including Include
        {
            get { return radioNo.Checked ? Including.No : radioChecked.Checked ? Including.Checked : Including.All; }
        }

        /// <summary>The properties ticked in the list (empty for a page without one).</summary>
        protected List<string> CheckedProperties()
        {
            List<string> properties = new List<string>();
            if (listProperties != null)
                foreach (object item in listProperties.CheckedItems)
                    properties.Add(item.ToString());
            return properties;
        }

        /// <summary>Shows a saved choice: the inclusion and the properties it lists.</summary>
        protected void LoadInclude(Including including, List<string> properties)
        {
            radioAll.Checked = including == Including.All;
            radioChecked.Checked = including == Including.Checked;
            radioNo.Checked = including == Including.No;
            if (listProperties != null && properties != null)
                for (int i = 0; i < listProperties.Items.Count; i++)
                    listProperties.SetItemChecked(i, properties.Contains(listProperties.Items[i].ToString()));
        }

        /// <summary>Adds a check box of the page; it is usable only while items are included.</summary>
        protected CheckBox AddCheckBox(string name)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.Name = name;
            checkBox.Text = Common.ResourceManager.GetHeader(prefix + name);
            checkBox.Bounds = new Rectangle(20, top, 400, 22);
            Controls.Add(checkBox);
            dependent.Add(checkBox);
            top += 24;
            return checkBox;
        }

        private Label AddLabel(string name)
        {
            Label label = new Label();
            label.Name = name;
            label.Text = Common.ResourceManager.GetHeader(prefix + name);
            label.Bounds = new Rectangle(8, top, 420, 18);
            Controls.Add(label);
            top += 20;
            return label;
        }
    }
}
