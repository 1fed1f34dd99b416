using System;
using System.Drawing;
using System.Windows.Forms;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;
using P2CModel.Utils;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Document showing the active case's history: the log records kept in the case database
    /// (stored encrypted), filtered by category and date range.
    /// </summary>
    public class LogViewerControl : UserControl
    {
        private readonly ComboBox comboCategory = new ComboBox();
        private readonly DateTimePicker dateFrom = new DateTimePicker();
        private readonly DateTimePicker dateTo = new DateTimePicker();
        private readonly ListView listView = new ListView();

        public LogViewerControl()
        {
            Text = Common.ResourceManager.GetHeader("LogViewerControl.Title");
            Dock = DockStyle.Fill;
            FlowLayoutPanel top = new FlowLayoutPanel();
            top.Dock = DockStyle.Top;
            top.Height = 30;
            top.Controls.Add(NewLabel("LogViewerControl.labelCategory"));
            comboCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            comboCategory.Width = 180;
            top.Controls.Add(comboCategory);
            top.Controls.Add(NewLabel("LogViewerControl.labelFrom"));
            top.Controls.Add(dateFrom);
            top.Controls.Add(NewLabel("LogViewerControl.labelTo"));
            top.Controls.Add(dateTo);
            foreach (DateTimePicker picker in new DateTimePicker[] { dateFrom, dateTo })
            {
                picker.ShowCheckBox = true;
                picker.Checked = false;
                picker.ValueChanged += delegate { Fill(); };
            }
            listView.Dock = DockStyle.Fill;
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.Columns.Add(Common.ResourceManager.GetHeader("LogViewerControl.Date"), 140);
            listView.Columns.Add(Common.ResourceManager.GetHeader("LogViewerControl.labelCategory"), 120);
            listView.Columns.Add(Common.ResourceManager.GetHeader("LogViewerControl.Text"), 600);
            Controls.Add(listView);
            Controls.Add(top);

            comboCategory.Items.Add(Common.ResourceManager.GetHeader("CommonLog.Category.Common"));
            Case activeCase;
            Common.Model.GetActiveCase(out activeCase);
            if (activeCase != null)
                activeCase.Provider.GetLogCategories(delegate (object category) { comboCategory.Items.Add(category); });
            comboCategory.SelectedIndex = 0;
            comboCategory.SelectedIndexChanged += delegate { Fill(); };
            Fill();
        }

        private static Label NewLabel(string titleKey)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Margin = new Padding(3, 6, 3, 3);
            label.Text = Common.ResourceManager.GetHeader(titleKey);
            return label;
        }

        /// <summary>
        /// Lists the records of the category chosen (the first entry lists all) in the range.
        /// </summary>
        private void Fill()
        {
            listView.BeginUpdate();
            try
            {
                listView.Items.Clear();
                Case activeCase;
                Common.Model.GetActiveCase(out activeCase);
                if (activeCase == null)
                    return;
                LogCategory category = comboCategory.SelectedItem as LogCategory;
                activeCase.Provider.GetLogs(category != null ? category.Id : (int?)null,
                    dateFrom.Checked ? dateFrom.Value : (DateTime?)null,
                    dateTo.Checked ? dateTo.Value : (DateTime?)null,
                    delegate (object result)
                    {
                        LogRecord record = (LogRecord)result;
                        listView.Items.Add(new ListViewItem(new string[] { record.Date.ToString(), record.Category, LogCryptor.Decrypt(record.Text) }));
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
    }
}
