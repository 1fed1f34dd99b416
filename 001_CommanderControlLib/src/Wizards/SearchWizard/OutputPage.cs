/*
 * A search wizard page for choosing the export format, the export options and the destination
 * folder. The constructor fills the format list from the plugins the connection's agent reports,
 * and selecting the first entry fires the selection handler, which sets the option checkboxes for
 * that format and passes the format to the wizard. ValidatePage checks the destination text,
 * normalizes it and writes it back to the text box, tests write access and may create the folder.
 * FillData reads that text and the checkboxes into the SearchWizard, turning the folder into a
 * timestamped file or subfolder path that does not exist yet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CommanderControlLib.Wizards.NewWizard;
using CommanderControlLib.Wizards.NewWizard.ExportWizard.FormatLogic;
using P2CModel.NativeWrappers;
using P2CModel.Utils;

namespace CommanderControlLib.Wizards.SearchWizard
{
    public partial class OutputPage : BasePage
    {
        /// <summary>
        /// Pairs a localized label with its format value. The list box shows the label through
        /// ToString, while SelectedItem still gives handlers the format.
        /// </summary>
        private class OutputFormatItem
        {
            public string text;
            public P2CModel.Tasks.Helpers.ExportOutputFormat format;

            public OutputFormatItem(string text, P2CModel.Tasks.Helpers.ExportOutputFormat format)
            {
                this.text = text;
                this.format = format;
            }

            override public string ToString()
            {
                return text;
            }
        };

        public OutputPage(IConnection connection)
        {
            InitializeComponent();
            this.HeaderTitle = Common.ResourceManager.GetHeader("SearchWizard.OutputPage.HeaderTitle");
            this.HeaderText = Common.ResourceManager.GetHeader("SearchWizard.OutputPage.HeaderText");
            this.ListViewItemText = Common.ResourceManager.GetHeader("SearchWizard.OutputPage.ListViewItemText");

            Common.GetHeaderFromResources("SearchWizard.OutputPage.", 
                gbDestination,
                btBrowse,
                gbOutputFormat,
                gbExportOptions,
                cbSaveAttachments,
                cbMd5FileNames,
                cbSaveHierarchy,
                cbSeparateFiles);

            toolTip.SetToolTip(cbSaveAttachments, Common.ResourceManager.GetHeader("SearchWizard.OutputPage.cbSaveAttachments.toolTip"));
            toolTip.SetToolTip(cbMd5FileNames, Common.ResourceManager.GetHeader("SearchWizard.OutputPage.cbMd5FileNames.toolTip"));
            toolTip.SetToolTip(cbSaveHierarchy, Common.ResourceManager.GetHeader("SearchWizard.OutputPage.cbSaveHierarchy.toolTip"));
            toolTip.SetToolTip(cbSeparateFiles, Common.ResourceManager.GetHeader("SearchWizard.OutputPage.cbSeparateFiles.toolTip"));

            // The offered formats depend on the plugins reported by the agent, in the order they
            // are reported. Unknown plugin names are ignored, and a null list leaves the box
            // empty.
            List<PluginInfo> pinfo = connection.AgentInfoProcessor.GetPluginsInfo();
            // The attach-only entry is only flagged inside the loop, so it is added once and
            // placed after every mail format, wherever att_export appears in the plugin list.
            bool hasAttExport = false;
            if (pinfo != null)
            {
                foreach (PluginInfo pi in pinfo)
                {
                    switch (pi.Name)
                    {
                        case "eml_export":
                            listBoxOutput.Items.Add(new OutputFormatItem(Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.OutputFormat.EML"), P2CModel.Tasks.Helpers.ExportOutputFormat.eEML));
                            break;
                        case "emx_export":
                            listBoxOutput.Items.Add(new OutputFormatItem(Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.OutputFormat.EMX"), P2CModel.Tasks.Helpers.ExportOutputFormat.eEMX));
                            break;
                        case "msg_export":
                            listBoxOutput.Items.Add(new OutputFormatItem(Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.OutputFormat.MSG"), P2CModel.Tasks.Helpers.ExportOutputFormat.eMSG));
                            break;
                        case "pst_export":
                            listBoxOutput.Items.Add(new OutputFormatItem(Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.OutputFormat.PST"), P2CModel.Tasks.Helpers.ExportOutputFormat.ePST));
                            break;
                        case "mht_export":
                            listBoxOutput.Items.Add(new OutputFormatItem(Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.OutputFormat.MHT"), P2CModel.Tasks.Helpers.ExportOutputFormat.eMHT));
                            break;
                        case "att_export":
                            hasAttExport = true;
                            break;
                    }
                }
            }

            if (hasAttExport)
            {
                listBoxOutput.Items.Add(
                    new OutputFormatItem(Common.ResourceManager.GetHeader("EmailExportWizard.SourcePage.OutputFormat.AttachOnly"),
                                         P2CModel.Tasks.Helpers.ExportOutputFormat.eAttachOnly));
            }

            // Selecting an item raises SelectedIndexChanged, so the checkboxes get their
            // per-format state at construction. With no matching plugins nothing is selected, and
            // ValidatePage will return false.
            if (listBoxOutput.Items.Count > 0)
                listBoxOutput.SetSelected(0, true);

            // Starts from the folder stored in config, which btBrowse_Click updates.
            tbOutput.Text = Common.Config.EMAIL_ExportFolderLocation;
        }

        /// <summary>
        /// For example, "C:/Exports" becomes "C:\Exports\". With the trailing backslash,
        /// CreateUniqueFolder and CreateUniqueFile treat the whole text as the directory, with an
        /// empty name part.
        /// </summary>
        private string NormalizePath(string path)
        {
            path = path.Replace('/', '\\');
            if (!path.EndsWith("\\"))
                path += "\\";
            return path;
        }

        public override bool ValidatePage()
        {
            // destination not specified
            if (tbOutput.Text.Trim().Length == 0)
            {
                MessageBox.Show(Common.ResourceManager.GetMessage("Reports.PathEmpty"),
                                Common.ResourceManager.GetHeader("Warning"),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            // The normalized text is written back so that FillData and the creation step below
            // read the same path.
            tbOutput.Text = NormalizePath(tbOutput.Text);

            bool illegalCharacters = false;
            // The out flag decides which message is shown: illegal characters in the path, or
            // access denied.
            if (FSUtils.TestWriteDirectoryPermissions(tbOutput.Text.ToString(), out illegalCharacters) == false)
            {
                if (illegalCharacters == true)
                {
                    MessageBox.Show(Common.ResourceManager.GetMessage("ExportTask.IllegalCharactersInPath"),
                        Common.ResourceManager.GetHeader("Warning"),
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    MessageBox.Show(Common.ResourceManager.GetMessage("ExportTask.FolderAccessDenied"),
                                    Common.ResourceManager.GetHeader("Warning"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                return false;
            }

            // Returns false without a message when the list has no selection, for example when no
            // export plugin was reported.
            OutputFormatItem outputFormat = (OutputFormatItem)listBoxOutput.SelectedItem;
            if (outputFormat == null)
                return false;

            // For formats other than EMX and PST, a missing destination folder is created here. If
            // creation fails, the exception message is shown and validation fails.
            if (
                outputFormat.format != P2CModel.Tasks.Helpers.ExportOutputFormat.eEMX &&
                outputFormat.format != P2CModel.Tasks.Helpers.ExportOutputFormat.ePST &&
                !System.IO.Directory.Exists(tbOutput.Text))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(tbOutput.Text);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message,
                                    Common.ResourceManager.GetHeader("Warning"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Copies the page's choices into the wizard. It does nothing when the hosting wizard is
        /// not a SearchWizard.
        /// </summary>
        public override void FillData()
        {
            SearchWizard w = wizard as SearchWizard;
            if (w == null)
                return;

            OutputFormatItem outputFormat = listBoxOutput.SelectedItem as OutputFormatItem;

            if (outputFormat != null)
                w.outputFormat = outputFormat.format;

            // Single-file formats get a new timestamped file name in the destination folder, and
            // other formats get a new timestamped subfolder. For example, "D:\Out\" gives
            // "D:\Out\<stamp>\", or "D:\Out\<stamp> (1)\" if that folder already exists.
            if (PathCheckerFactory.IsSingleFileFormat(outputFormat.format))
            {
                w.outputPath = CreateUniqueFile(tbOutput.Text, outputFormat.format);
            }
            else
            {
                w.outputPath = CreateUniqueFolder(tbOutput.Text);
            }

            // The stored path is made to end with a backslash, whichever branch produced it.
            if (!w.outputPath.EndsWith("\\"))
                w.outputPath += "\\";

            w.MD5Filenames = cbMd5FileNames.Checked;
            w.SaveAttachments = cbSaveAttachments.Checked;
            // SaveHierarchy is only taken from its checkbox when SeparateFiles is on. Otherwise it
            // is forced to false, whatever that checkbox shows.
            w.SeparateFiles = cbSeparateFiles.Checked;
            if (w.SeparateFiles)
                w.SaveHierarchy = cbSaveHierarchy.Checked;
            else
                w.SaveHierarchy = false;
        }

        /// <summary>
        /// The chosen folder is saved to config with a trailing backslash, so it becomes the
        /// starting text the next time the page is constructed.
        /// </summary>
        private void btBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                // Show the FolderBrowserDialog.
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                dialog.RootFolder = Environment.SpecialFolder.MyComputer;
                dialog.Description = Common.ResourceManager.GetHeader("EmailExportWizard.SelectExportDestination");
                if (dialog.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    Common.Config.EMAIL_ExportFolderLocation = dialog.SelectedPath;
                    if (!Common.Config.EMAIL_ExportFolderLocation.EndsWith("\\"))
                        Common.Config.EMAIL_ExportFolderLocation += "\\";

                    tbOutput.Text = Common.Config.EMAIL_ExportFolderLocation;
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Each selection first resets three checkboxes to their defaults: hierarchy on, MD5 names
        /// off, attachments on. Per-format overrides follow: EMX clears and disables hierarchy and
        /// MD5; PST locks hierarchy on and MD5 off; attach-only locks attachments on. Exceptions go
        /// to OnProcessException.
        /// </summary>
        private void listBoxOutput_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                cbSaveHierarchy.Enabled = true;
                cbSaveHierarchy.Checked = true;
                cbMd5FileNames.Enabled = true;
                cbMd5FileNames.Checked = false;
                cbSaveAttachments.Enabled = true;
                cbSaveAttachments.Checked = true;

                OutputFormatItem selecteditem = (OutputFormatItem)listBoxOutput.SelectedItem;
                switch (selecteditem.format)
                {
                    case P2CModel.Tasks.Helpers.ExportOutputFormat.eEMX:
                        cbSaveHierarchy.Checked = false;
                        cbSaveHierarchy.Enabled = false;
                        cbMd5FileNames.Enabled = false;
                        cbMd5FileNames.Checked = false;
                        break;
                    case P2CModel.Tasks.Helpers.ExportOutputFormat.ePST:
                        cbSaveHierarchy.Enabled = false;
                        cbSaveHierarchy.Checked = true;
                        cbMd5FileNames.Enabled = false;
                        cbMd5FileNames.Checked = false;
                        break;
                    case P2CModel.Tasks.Helpers.ExportOutputFormat.eAttachOnly:
                        cbSaveAttachments.Enabled = false;
                        cbSaveAttachments.Checked = true;
                        break;
                }

                SearchWizard w = wizard as SearchWizard;
                if (w == null)
                    return;
                // Passes the format to the wizard only when the page is hosted by a SearchWizard.
                w.SetOutputFormat(selecteditem.format);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// The hierarchy checkbox is enabled only while separate files is checked. With PST it
        /// stays disabled.
        /// </summary>
        private void cbSeparateFiles_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                OutputFormatItem selecteditem = (OutputFormatItem)listBoxOutput.SelectedItem;
                if (selecteditem.format == P2CModel.Tasks.Helpers.ExportOutputFormat.ePST)
                {
                    cbSaveHierarchy.Enabled = false;
                }
                else
                {
                    cbSaveHierarchy.Enabled = cbSeparateFiles.Checked;
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// A fixed en-US culture keeps the names the same on every locale. Dots replace colons,
        /// which are not allowed in Windows file names, and the time is 12-hour with AM/PM.
        /// </summary>
        private string GetCurrentDateUSFormat()
        {
            return DateTime.Now.ToString("MM-dd-yy hh.mm.ss tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
        }

        /// <summary>
        /// Splits the path at the last backslash: curdir keeps the separator and name gets the
        /// rest. With no backslash, i is Length - 1, so "abc" gives curdir "abc" and name "". The
        /// result is "abc&lt;stamp&gt;\".
        /// </summary>
        private string CreateUniqueFolder(string path)
        {
            int i = path.LastIndexOf('\\');

            if (i == -1)
                i = path.Length - 1;

            string curdir = path.Substring(0, i + 1);
            string name = path.Substring(i + 1);

            DateTime curTime = DateTime.Now;
            Console.WriteLine(curTime.ToString("d"));
            string path1 = GetCurrentDateUSFormat();

            int j = 0;
            // Tries "<dir><stamp>\", then "<dir><stamp> (1)\", "<dir><stamp> (2)\" and so on,
            // until no such folder exists. It only returns the path and does not create the
            // folder.
            string path2 = String.Format("{0}{1}\\", curdir, path1);
            while (System.IO.Directory.Exists(path2))
            {
                path2 = String.Format("{0}{1} ({2})\\", curdir, path1, ++j);
            }

            return path2 + name;
        }

        /// <summary>
        /// Uses the same directory split as CreateUniqueFolder but drops the name part. Candidates
        /// are "&lt;stamp&gt;&lt;ext&gt;", then "&lt;stamp&gt;(1)&lt;ext&gt;" and so on, with no
        /// space before the counter, unlike folder names. The file is not created here.
        /// </summary>
        private string CreateUniqueFile(string path, P2CModel.Tasks.Helpers.ExportOutputFormat format)
        {
            int i = path.LastIndexOf('\\');

            if (i == -1)
                i = path.Length - 1;

            string curdir = path.Substring(0, i + 1);

            DateTime curTime = DateTime.Now;
            Console.WriteLine(curTime.ToString("d"));
            string file = GetCurrentDateUSFormat();

            // Every candidate, the first one included, gets its extension from GetExtension, so
            // the existence check looks at the real file name.
            string filepath = String.Format("{0}{1}", curdir, file) + PathCheckerFactory.GetExtension(format);

            int j = 0;
            while (System.IO.File.Exists(filepath))
            {
                filepath = String.Format("{0}{1}({2})", curdir, file, ++j);
                filepath += PathCheckerFactory.GetExtension(format);
            }

            return filepath;
        }
    }
}
