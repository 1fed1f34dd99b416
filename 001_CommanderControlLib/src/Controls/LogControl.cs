using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CommanderControlLib.NodeControls.SelectProcessors;
using DevExpress.XtraEditors;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Docked log of the program: a timer moves the lines its trace listener collects into the
    /// list, which shows the lines of the category chosen (the common category shows them all).
    /// </summary>
    public class LogControl : XtraUserControl, IDockPanel
    {
        private readonly LogTraceListener traceListener = new LogTraceListener();
        private readonly List<KeyValuePair<string, string>> lines = new List<KeyValuePair<string, string>>();
        private readonly ComboBox comboCategory = new ComboBox();
        private readonly ListBox listBox = new ListBox();
        private readonly Timer updateTimer = new Timer();
        private readonly string commonCategory = Common.ResourceManager.GetHeader("CommonLog.Category.Common");
        private readonly Image image = Common.ImageKeeper.GetImage("Viewers.log.png");
        private readonly Image notAvailableImage = Common.ImageKeeper.GetImage("Viewers.logDisabled.png");

        public LogControl()
        {
            Text = Common.ResourceManager.GetHeader("CommonLog.Title");
            Dock = DockStyle.Fill;
            Panel top = new Panel();
            top.Dock = DockStyle.Top;
            top.Height = 27;
            Label label = new Label();
            label.Text = Common.ResourceManager.GetHeader("CommonLog.labelCategory");
            label.AutoSize = true;
            label.Location = new Point(3, 6);
            comboCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            comboCategory.Location = new Point(100, 3);
            comboCategory.Width = 200;
            comboCategory.Items.Add(commonCategory);
            comboCategory.SelectedIndexChanged += delegate { Fill(); };
            top.Controls.Add(label);
            top.Controls.Add(comboCategory);
            listBox.Dock = DockStyle.Fill;
            listBox.SelectionMode = SelectionMode.MultiExtended;
            listBox.HorizontalScrollbar = true;
            listBox.IntegralHeight = false;
            listBox.ContextMenuStrip = new ContextMenuStrip();
            listBox.ContextMenuStrip.Items.Add(Common.ResourceManager.GetHeader("CommonLog.cmiCopy"), null, delegate { Copy(); });
            listBox.Enter += delegate { Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.LogControl, true, null); };
            listBox.Leave += delegate { Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.LogControl, false, null); };
            Controls.Add(listBox);
            Controls.Add(top);
            updateTimer.Interval = 500;
            updateTimer.Tick += delegate { TakeLines(); };
            updateTimer.Start();
            Common.SetCommonFormOptions(this);
        }

        public LogTraceListener TraceListener
        {
            get { return traceListener; }
        }

        /// <summary>
        /// Shows the lines of every category.
        /// </summary>
        public void SetCommonCategory()
        {
            comboCategory.SelectedItem = commonCategory;
        }

        public void StopUpdateTimer()
        {
            updateTimer.Stop();
        }

        private bool Shows(KeyValuePair<string, string> line)
        {
            string category = comboCategory.SelectedItem as string;
            return category == null || category == commonCategory || category == line.Key;
        }

        private void TakeLines()
        {
            List<KeyValuePair<string, string>> taken = traceListener.TakeLines();
            if (taken.Count == 0)
                return;
            listBox.BeginUpdate();
            foreach (KeyValuePair<string, string> line in taken)
            {
                lines.Add(line);
                if (line.Key != null && !comboCategory.Items.Contains(line.Key))
                    comboCategory.Items.Add(line.Key);
                if (Shows(line))
                    listBox.Items.Add(line.Value);
            }
            listBox.EndUpdate();
            if (listBox.Items.Count > 0)
                listBox.TopIndex = listBox.Items.Count - 1;
        }

        private void Fill()
        {
            listBox.BeginUpdate();
            listBox.Items.Clear();
            foreach (KeyValuePair<string, string> line in lines)
                if (Shows(line))
                    listBox.Items.Add(line.Value);
            listBox.EndUpdate();
        }

        private void Copy()
        {
            StringBuilder text = new StringBuilder();
            foreach (object item in listBox.SelectedItems)
                text.AppendLine((string)item);
            if (text.Length > 0)
                Clipboard.SetDataObject(text.ToString());
        }

        #region IDockPanel Members

        public string PanelId
        {
            get { return "1c3e5a7b-9d2f-4a6c-8e1b-5d7f9b1d3f6a"; }
        }

        public string Caption
        {
            get { return Text; }
        }

        public Image Image
        {
            get { return image; }
        }

        public Image NotAvailableImage
        {
            get { return notAvailableImage; }
        }

        #endregion
    }
}
