using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using P2CModel.NativeWrappers;

namespace CommanderControlLib.Forms
{
    /// <summary>
    /// Acquires a byte range of an evidence source (a drive the local agent can open) into a file:
    /// the sources are listed with their size, the range is given by offset and size (within the
    /// source), and the copy runs under a progress window.
    /// </summary>
    public class AcquireEvidenceSourceForm : Form
    {
        private readonly ListView listViewSources = new ListView();
        private readonly NumericUpDown numericOffset = new NumericUpDown();
        private readonly NumericUpDown numericSize = new NumericUpDown();

        public AcquireEvidenceSourceForm()
        {
            InitializeComponent();
            List<LogicalDriveInfo> logicalDrives;
            List<PhysicalDriveInfo> physicalDrives;
            AgentInfoProcessor agent = Common.Model.ConnectionManager.LocalConnection.AgentInfoProcessor;
            agent.GetAgentInfo(out logicalDrives, out physicalDrives);
            foreach (PhysicalDriveInfo drive in physicalDrives)
            {
                ExtendedPhysicalDriveInfo info;
                agent.GetDriveInfo(drive.Name, out info);
                ListViewItem item = new ListViewItem(new[] { drive.Name, info.TotalSize.ToString("#,0") });
                item.Tag = info.TotalSize;
                listViewSources.Items.Add(item);
            }
        }

        private void listViewSources_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewSources.SelectedItems.Count == 0)
                return;
            // A new source offers its whole extent.
            long size = (long)listViewSources.SelectedItems[0].Tag;
            numericOffset.Value = 0;
            numericSize.Value = size;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (listViewSources.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, Common.ResourceManager.GetHeader("AcquireEvidenceSourceForm.NotSelected"),
                    Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string source = listViewSources.SelectedItems[0].Text;
            long total = (long)listViewSources.SelectedItems[0].Tag;
            long offset = (long)numericOffset.Value;
            long size = (long)numericSize.Value;
            if (offset + size > total || size == 0)
            {
                MessageBox.Show(this, Common.ResourceManager.GetHeader("AcquireEvidenceSourceForm.ValuesWrong"),
                    Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.InitialDirectory = Common.Config.AcquiringFolder;
                dialog.Filter = "RAW (*.dd)|*.dd|*.*|*.*";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                Common.Config.AcquiringFolder = Path.GetDirectoryName(dialog.FileName);
                Copy(source, offset, size, dialog.FileName);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Copy(string source, long offset, long size, string target)
        {
            ProgressForm progressForm = null;
            progressForm = new ProgressForm(delegate
            {
                try
                {
                    using (FileStream input = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (FileStream output = File.Create(target))
                    {
                        input.Seek(offset, SeekOrigin.Begin);
                        byte[] buffer = new byte[1 << 20];
                        long done = 0;
                        while (done < size)
                        {
                            int read = input.Read(buffer, 0, (int)Math.Min(buffer.Length, size - done));
                            if (read == 0)
                                break;
                            lock (progressForm.ThreadAbortingSync)
                                output.Write(buffer, 0, read);
                            done += read;
                            progressForm.SafeProgress((int)(done * 100 / size), string.Format("{0:#,0} / {1:#,0}", done, size));
                        }
                    }
                }
                catch (ThreadAbortException)
                {
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
                finally
                {
                    progressForm.SafeClose();
                }
            });
            progressForm.Text = Text;
            progressForm.ShowDialog(this);
        }

        private void InitializeComponent()
        {
            Label labelSelect = new Label();
            labelSelect.Text = Common.ResourceManager.GetHeader("AcquireEvidenceSourceForm.SelectEvidence");
            labelSelect.Bounds = new Rectangle(8, 8, 476, 18);
            listViewSources.Bounds = new Rectangle(8, 28, 476, 180);
            listViewSources.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listViewSources.View = View.Details;
            listViewSources.FullRowSelect = true;
            listViewSources.MultiSelect = false;
            listViewSources.HideSelection = false;
            listViewSources.Columns.Add(Common.ResourceManager.GetHeader("AcquireEvidenceSourceForm.Columns.Name"), 300);
            listViewSources.Columns.Add(Common.ResourceManager.GetHeader("AcquireEvidenceSourceForm.Columns.Size"), 160);
            listViewSources.SelectedIndexChanged += listViewSources_SelectedIndexChanged;
            Label labelOffset = new Label();
            Label labelSize = new Label();
            labelOffset.Text = Common.ResourceManager.GetHeader("AcquireEvidenceSourceForm.Offset");
            labelSize.Text = Common.ResourceManager.GetHeader("AcquireEvidenceSourceForm.Size");
            labelOffset.Bounds = new Rectangle(8, 218, 60, 20);
            numericOffset.Bounds = new Rectangle(70, 216, 160, 20);
            labelSize.Bounds = new Rectangle(250, 218, 60, 20);
            numericSize.Bounds = new Rectangle(312, 216, 172, 20);
            foreach (NumericUpDown numeric in new[] { numericOffset, numericSize })
            {
                numeric.Maximum = long.MaxValue;
                numeric.ThousandsSeparator = true;
            }
            foreach (Control control in new Control[] { labelOffset, numericOffset, labelSize, numericSize })
                control.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Button buttonOk = new Button();
            Button buttonCancel = new Button();
            buttonOk.Text = Common.ResourceManager.GetHeader("OK");
            buttonCancel.Text = Common.ResourceManager.GetHeader("Cancel");
            buttonOk.Click += buttonOk_Click;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonOk.Bounds = new Rectangle(316, 248, 80, 25);
            buttonCancel.Bounds = new Rectangle(404, 248, 80, 25);
            buttonOk.Anchor = buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ClientSize = new Size(492, 281);
            Controls.AddRange(new Control[] { labelSelect, listViewSources, labelOffset, numericOffset, labelSize, numericSize, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            Text = Common.ResourceManager.GetHeader("AcquireEvidenceSourceForm.Title");
            Icon = Common.ProductIcon;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
