using System;
using System.Windows.Forms;
using P2CModel.LogLogic;
using P2CModel.Utils;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// The audit log of a forensic storage: its records (stored encrypted), filtered by category
    /// and date range.
    /// </summary>
    public class AuditLogViewerControl : UserControl
    {
        private readonly IFsLogProvider provider;
        private readonly ComboBox comboCategory = new ComboBox();
        private readonly DateTimePicker dateFrom = new DateTimePicker();
        private readonly DateTimePicker dateTo = new DateTimePicker();
        private readonly ListView listView = new ListView();
        private bool closed;

        public AuditLogViewerControl(IFsLogProvider provider, string title)
        {
            this.provider = provider;
            Dock = DockStyle.Fill;
            FlowLayoutPanel top = new FlowLayoutPanel();
            top.Dock = DockStyle.Top;
            top.Height = 30;
            Label labelTitle = NewLabel(title);
            top.Controls.Add(labelTitle);
            top.Controls.Add(NewLabel(Common.ResourceManager.GetHeader("LogViewerControl.labelCategory")));
            comboCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            comboCategory.Width = 180;
            comboCategory.Items.Add(Common.ResourceManager.GetHeader("CommonLog.Category.Common"));
            comboCategory.SelectedIndex = 0;
            top.Controls.Add(comboCategory);
            top.Controls.Add(NewLabel(Common.ResourceManager.GetHeader("LogViewerControl.labelFrom")));
            top.Controls.Add(dateFrom);
            top.Controls.Add(NewLabel(Common.ResourceManager.GetHeader("LogViewerControl.labelTo")));
            top.Controls.Add(dateTo);
            Button buttonQuery = new Button();
            buttonQuery.Text = Common.ResourceManager.GetHeader("IndexReportControl.buttonQuery");
            buttonQuery.Click += delegate { QueryClick(); };
            top.Controls.Add(buttonQuery);
            foreach (DateTimePicker picker in new DateTimePicker[] { dateFrom, dateTo })
            {
                picker.ShowCheckBox = true;
                picker.Checked = false;
            }
            listView.Dock = DockStyle.Fill;
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.Columns.Add(Common.ResourceManager.GetHeader("LogViewerControl.Date"), 140);
            listView.Columns.Add(Common.ResourceManager.GetHeader("LogViewerControl.labelCategory"), 120);
            listView.Columns.Add(Common.ResourceManager.GetHeader("LogViewerControl.Text"), 600);
            Controls.Add(listView);
            Controls.Add(top);
        }

        private static Label NewLabel(string text)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Margin = new Padding(3, 6, 3, 3);
            label.Text = text;
            return label;
        }

        public void PlaceSelfToParentControl(UserControl parent)
        {
            parent.SuspendLayout();
            parent.Controls.Add(this);
            parent.ResumeLayout();
            BringToFront();
        }

        /// <summary>
        /// Reads the categories (once) and lists the records of the category chosen (the first
        /// entry lists all) in the range.
        /// </summary>
        public void QueryClick()
        {
            if (closed)
                return;
            listView.BeginUpdate();
            try
            {
                if (comboCategory.Items.Count == 1)
                    provider.GetLogCategories(delegate (object category) { comboCategory.Items.Add(category); });
                AuditLogCategory selected = comboCategory.SelectedItem as AuditLogCategory;
                listView.Items.Clear();
                provider.GetLogs(selected != null ? selected.Id : (int?)null,
                    dateFrom.Checked ? dateFrom.Value : (DateTime?)null,
                    dateTo.Checked ? dateTo.Value : (DateTime?)null,
                    delegate (object result)
                    {
                        AuditLogRecord record = (AuditLogRecord)result;
                        listView.Items.Add(new ListViewItem(new string[] { record.Date.ToString(), record.Category, LogCryptor.Decrypt(record.Data) }));
                    });
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
            finally
            {
                listView.EndUpdate();
            }
        }

        /// <summary>
        /// The view closes: no more queries.
        /// </summary>
        public void OnClose()
        {
            closed = true;
        }
    }
}
