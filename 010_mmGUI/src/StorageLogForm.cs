/*
 * Shows one disk's storage log as two sortable lists and exports the list on the visible tab. When
 * the form loads, LoadData runs under a wait dialog. It reads the whole log from
 * IForensicStorageManager, splits it into lines and parses each line into a LogNode. It then adds
 * each node through Invoke, so the lists are changed on the form's thread. Every node goes to the
 * log list, and file nodes also go to the files list. Tab Enter handlers keep active_list on the
 * current tab's list, and Export turns that list into XML and either saves it as is or passes it
 * through an XSL sheet embedded in the assembly.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Serialization;

using dorlafen.Controls;
using dorlafen.Controls.Controls;

using dorlafen.Controls.Common;
using dorlafen.Controls.Utils;
using dorlafen.Controls.Forms;


namespace mm.GUI
{
    public class StorageLogForm : dorlafen.Controls.Controls.ClosedFrom
    {
        private System.Windows.Forms.Button button_ok;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Source of the log: LoadData asks it for the log size of _disk and then reads that many
        /// characters from offset 0.
        /// </summary>
        private IForensicStorageManager	_mps;
        /// <summary>
        /// Disk identifier passed unchanged to LogSize and ReadLog.
        /// </summary>
        private string					_disk;
        private System.Windows.Forms.TabPage tabPageFiles;
        private System.Windows.Forms.TabControl tabControl;
        private dorlafen.Controls.Controls.ListViewSorted files_list;
        private dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter columnDate;
        private dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter columnFileName;
        private dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter columnParent;
        private System.Windows.Forms.TabPage tabPageLog;
        private dorlafen.Controls.Controls.ListViewSorted log_list;
        /// <summary>
        /// The list that the Export button writes; it always refers to files_list or log_list.
        /// </summary>
        private dorlafen.Controls.Controls.ListViewSorted active_list;
        private dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter columnLogDate;
        private dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter columnMessage;
        private dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter columnMD5;
        private dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter columnSHA1;
        private dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter columnFileSize;
        private dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter columnCreateTime;
        private dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter columnLastAccessTime;
        private dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter columnLastModifyTime;

        /// <summary>
        /// Icon key, used for the form and again for the loading wait dialog.
        /// </summary>
        private string	_appIconName;

        /// <summary>
        /// The column headers are created before InitializeComponent because it passes these fields
        /// to Columns.AddRange. The order of the files columns there must match the sub-item order
        /// built by FileViewItem.
        /// </summary>
        public StorageLogForm( string disk, IForensicStorageManager mps, string appIconName )
        {
            columnDate		                = new dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter("Acqisition Date", 104, dorlafen.Controls.Controls.ListViewSorted.SortingType.SortByDate);
            columnFileName                  = new dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter("Full Object Name", 165, dorlafen.Controls.Controls.ListViewSorted.SortingType.SortByString);
            columnParent	                = new dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter("Object Source", 165, dorlafen.Controls.Controls.ListViewSorted.SortingType.SortByString);
            columnMD5		                = new dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter("MD5", dorlafen.Controls.Controls.ListViewSorted.SortingType.SortByNumeric);
            columnSHA1		                = new dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter("SHA1", dorlafen.Controls.Controls.ListViewSorted.SortingType.SortByNumeric);
            columnFileSize	                = new dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter("File Size", 50, dorlafen.Controls.Controls.ListViewSorted.SortingType.SortByNumeric);
            columnCreateTime                = new dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter("Creation Date", 86, dorlafen.Controls.Controls.ListViewSorted.SortingType.SortByDate);
            columnLastAccessTime            = new dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter("Last Access Date", 103, dorlafen.Controls.Controls.ListViewSorted.SortingType.SortByDate);
            columnLastModifyTime            = new dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter("Modification Date", 96, dorlafen.Controls.Controls.ListViewSorted.SortingType.SortByDate);
            // Declared at the end of the class, like button_export and dialog_save.
            columnColumnAttributes          = new dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter("Attributes", dorlafen.Controls.Controls.ListViewSorted.SortingType.SortByNumeric);

            columnLogDate		            = new dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter("Date", 117, dorlafen.Controls.Controls.ListViewSorted.SortingType.SortByDate);
            columnMessage                   = new dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter("Message", 613, dorlafen.Controls.Controls.ListViewSorted.SortingType.SortByString);


            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            _disk		= disk;
            _mps		= mps;
            _appIconName = appIconName;

            // files_list is on the tab at index 0, which InitializeComponent selects at start, so
            // Export works before any tab Enter event has fired.
            active_list	= files_list;

            // Replaces the icon that InitializeComponent loaded from the form's resources.
            this.Icon	= ControlManager.IconsKeeper.GetIcon(appIconName);

            // These handlers are attached here, outside the designer code, and are the only places
            // that change active_list after construction.
            this.tabPageLog.Enter +=new System.EventHandler(this.tabPageLog_Enter);
            this.tabPageFiles.Enter +=new System.EventHandler(this.tabPageFiles_Enter);
        }

        private void tabPageFiles_Enter(object sender, System.EventArgs e)
        {
            active_list = files_list;
        }

        private void tabPageLog_Enter(object sender, System.EventArgs e)
        {
            active_list = log_list;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StorageLogForm));
            this.button_ok = new System.Windows.Forms.Button();
            this.tabPageFiles = new System.Windows.Forms.TabPage();
            this.files_list = new dorlafen.Controls.Controls.ListViewSorted();
            this.button_export = new System.Windows.Forms.Button();
            this.dialog_save = new System.Windows.Forms.SaveFileDialog();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageLog = new System.Windows.Forms.TabPage();
            this.log_list = new dorlafen.Controls.Controls.ListViewSorted();
            this.tabPageFiles.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageLog.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_ok
            // 
            this.button_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button_ok.Location = new System.Drawing.Point(695, 374);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 1;
            this.button_ok.Text = "OK";
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // tabPageFiles
            // 
            this.tabPageFiles.Controls.Add(this.files_list);
            this.tabPageFiles.Location = new System.Drawing.Point(4, 22);
            this.tabPageFiles.Name = "tabPageFiles";
            this.tabPageFiles.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageFiles.Size = new System.Drawing.Size(754, 331);
            this.tabPageFiles.TabIndex = 1;
            this.tabPageFiles.Text = "Files";
            this.tabPageFiles.UseVisualStyleBackColor = true;
            // 
            // files_list
            // 
            this.files_list.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.files_list.Columns.AddRange(new dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter[] {
            this.columnDate,
            this.columnFileName,
            this.columnParent,
            this.columnMD5,
            this.columnSHA1,
            this.columnFileSize,
            this.columnCreateTime,
            this.columnLastAccessTime,
            this.columnLastModifyTime,
            this.columnColumnAttributes});
            this.files_list.FullRowSelect = true;
            this.files_list.GridLines = true;
            this.files_list.Location = new System.Drawing.Point(6, 6);
            this.files_list.MultiSelect = false;
            this.files_list.Name = "files_list";
            this.files_list.Size = new System.Drawing.Size(742, 319);
            this.files_list.TabIndex = 3;
            this.files_list.UseCompatibleStateImageBehavior = false;
            this.files_list.View = System.Windows.Forms.View.Details;
            // 
            // button_export
            // 
            this.button_export.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_export.Location = new System.Drawing.Point(614, 374);
            this.button_export.Name = "button_export";
            this.button_export.Size = new System.Drawing.Size(75, 23);
            this.button_export.TabIndex = 2;
            this.button_export.Text = "Export";
            this.button_export.Click += new System.EventHandler(this.button_export_Click);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPageFiles);
            this.tabControl.Controls.Add(this.tabPageLog);
            this.tabControl.Location = new System.Drawing.Point(8, 11);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(762, 357);
            this.tabControl.TabIndex = 2;
            // 
            // tabPageLog
            // 
            this.tabPageLog.Controls.Add(this.log_list);
            this.tabPageLog.Location = new System.Drawing.Point(4, 22);
            this.tabPageLog.Name = "tabPageLog";
            this.tabPageLog.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageLog.Size = new System.Drawing.Size(754, 331);
            this.tabPageLog.TabIndex = 2;
            this.tabPageLog.Text = "Log data";
            this.tabPageLog.UseVisualStyleBackColor = true;
            // 
            // log_list
            // 
            this.log_list.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.log_list.Columns.AddRange(new dorlafen.Controls.Controls.ListViewSorted.ColumnHeaderSorter[] {
            this.columnLogDate,
            this.columnMessage});
            this.log_list.FullRowSelect = true;
            this.log_list.GridLines = true;
            this.log_list.Location = new System.Drawing.Point(6, 6);
            this.log_list.MultiSelect = false;
            this.log_list.Name = "log_list";
            this.log_list.Size = new System.Drawing.Size(742, 319);
            this.log_list.TabIndex = 3;
            this.log_list.UseCompatibleStateImageBehavior = false;
            this.log_list.View = System.Windows.Forms.View.Details;
            // 
            // StorageLogForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(782, 409);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.button_export);
            this.Controls.Add(this.button_ok);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "StorageLogForm";
            this.Text = "Storage Log";
            this.Load += new System.EventHandler(this.StorageLogForm_Load);
            this.SizeChanged += new System.EventHandler(this.StorageLogForm_SizeChanged);
            this.tabPageFiles.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageLog.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private void button_ok_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// If loading throws, the error is shown and the form closes. If it succeeds, the Message
        /// column is stretched to fill the log list: with a list width of 742 and a Date width of
        /// 117, it becomes 742 - 117 - 4 = 621.
        /// </summary>
        private void StorageLogForm_Load(object sender, System.EventArgs e)
        {
            try
            {
                WaitFormHelper.Wait(this, new DescriptionForm(_appIconName, "Loading log data..."), new ThreadFuncDelegate(LoadData));
                columnMessage.Width = log_list.Width - columnLogDate.Width - 4;
            }
            catch(Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
        }

        /// <summary>
        /// Uses the same width formula as Load; log_list is anchored on all four sides, so its
        /// width follows the form.
        /// </summary>
        private void StorageLogForm_SizeChanged(object sender, System.EventArgs e)
        {
            columnMessage.Width = log_list.Width - columnLogDate.Width - 4;
        }

        /// <summary>
        /// Export errors are reported, but the form stays open so the user can try again.
        /// </summary>
        private void button_export_Click(object sender, System.EventArgs e)
        {
            try
            {
                Export(active_list);
            }
            catch(Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// The order of the filter entries sets the 1-based FilterIndex values checked below: 1 is
        /// XML, 2 is text and 3 is HTML. If the dialog is cancelled, nothing is written.
        /// </summary>
        private void Export(ListView list)
        {
            dialog_save.Filter = "XML files (*.xml)|*.xml|Text files (*.txt)|*.txt|Html files (*.html)|*.htm";
            dialog_save.Title = "Save Log Data As..";

            lock(this)
            {
                if(dialog_save.ShowDialog(this) != DialogResult.OK)
                    return;
            }
            // An earlier export leaves the file read-only, so that attribute is cleared first to
            // let FileMode.Create overwrite it.
            if(File.Exists(dialog_save.FileName))
            {
                FileInfo file		 = new FileInfo(dialog_save.FileName);
                file.Attributes		 = FileAttributes.Normal;
            }

            using(Stream stream = new FileStream(dialog_save.FileName, FileMode.Create))
            {
                FileInfo file	   = new FileInfo(dialog_save.FileName);
                XmlDocument doc    = MakeXmlDocument(list);
                // For an index outside 1 to 3, nothing is written and the created file stays
                // empty.
                if(dialog_save.FilterIndex == 1)
                {
                    doc.Save(stream);
                }
                else if(dialog_save.FilterIndex == 2)
                {
                    Transform(stream, "txt.xsl", doc);
                }
                else if(dialog_save.FilterIndex == 3)
                {
                    Transform(stream, "htm.xsl", doc);
                }

                // Marks the export read-only; the next export to the same path clears this before
                // opening the file.
                file.Attributes    = FileAttributes.ReadOnly;
            }
        }

        /// <summary>
        /// Builds a root element with a headers element holding one header name per column, and a
        /// data element holding one record per item. Each record has one attribute per column,
        /// named after the column text with spaces replaced by underscores, so "Full Object Name"
        /// becomes Full_Object_Name. An empty list gives only an empty root element. Each item
        /// needs at least as many sub-items as the list has columns.
        /// </summary>
        private static XmlDocument MakeXmlDocument(ListView list)
        {
            XmlDocument doc = new XmlDocument();

            XmlElement root = doc.CreateElement("root");
            doc.AppendChild(root);
            if(list.Items.Count != 0)
            {
                XmlElement header = doc.CreateElement("headers");
                root.AppendChild(header);
            
                int i = 0;
                for(i = 0; i < list.Columns.Count; i++)
                {
                    XmlElement column = doc.CreateElement("header");
                    header.AppendChild(column);
                    column.SetAttribute("name", list.Columns[i].Text);
                }

                XmlElement data = doc.CreateElement("data");
                root.AppendChild(data);

                for(i = 0; i < list.Items.Count; i++)
                {
                    XmlElement record = doc.CreateElement("record");
                    data.AppendChild(record);
                    for(int j = 0; j < list.Columns.Count; j++ )
                        record.SetAttribute(list.Columns[j].Text.Replace(' ', '_'), list.Items[i].SubItems[j].Text);
                }
            }
            return doc;
        }

        /// <summary>
        /// Loads the sheet from the manifest resource "mm.GUI." plus the file name, for example
        /// "mm.GUI.txt.xsl". The resource comes from the assembly that defines CollectionSer, which
        /// is this form's assembly. The result of applying the sheet to doc is written to output.
        /// </summary>
        private static void Transform(Stream output, string xsl_file, XmlDocument doc)
        {
            using(Stream s= typeof(CollectionSer).Assembly.GetManifestResourceStream("mm.GUI." + xsl_file))
            {
                System.Xml.Xsl.XslTransform xslDoc = new System.Xml.Xsl.XslTransform();
                using(System.Xml.XmlReader relaod = new System.Xml.XmlTextReader(s))
                {
                    xslDoc.Load(relaod);
                    xslDoc.Transform(doc, null, output , null);
                }
            }
        }

        /// <summary>
        /// Copies the Tag of each item in a collection into an array marked for XmlSerializer; a
        /// Tag that is not a LogNode becomes null through the as cast.
        /// </summary>
        private class CollectionSer
        {
            [XmlArray()]
            [XmlArrayItem(ElementName="records", Type=typeof(mm.GUI.LogNode))]
            public mm.GUI.LogNode[] records;

            public CollectionSer(ListView.ListViewItemCollection col)
            {
                records = new LogNode[col.Count];
                for(int i = 0; i < col.Count; i++)
                {
                    records[i]  = col[i].Tag as LogNode;
                }
            }
        }

        private delegate void LogNodeDelegate(LogNode node);
        /// <summary>
        /// Every node goes to log_list, and nodes with IsFile also go to files_list. LoadData calls
        /// this through Invoke so the ListView changes run on the form's thread.
        /// </summary>
        private void AddNode(LogNode node)
        {
            log_list.Items.Add(new LogViewItem(node));
            if(node.IsFile)
                files_list.Items.Add(new FileViewItem(node));
        }


        /// <summary>
        /// The log size is narrowed to int before it is passed to ReadLog. Splitting on the
        /// characters of NewLine treats '\r' and '\n' separately, so on Windows "a\r\nb" gives "a",
        /// "" and "b"; the empty strings are skipped by the length check.
        /// </summary>
        private void LoadData()
        {
            // Stays true only while every non-empty line parses and is added. Any failure sets it
            // to false, which triggers the warning at the end.
            bool error                  = true;
            long size                   = _mps.LogSize(_disk);
            string log                  = _mps.ReadLog(_disk, 0, (int)size);
            string[] records            = log.Split(Environment.NewLine.ToCharArray());
            for(int i = 0; i < records.Length; i++)
            {
                if(records[i].Length > 0)
                {
                    try
                    {
                        LogNode node    = LogNodeParserManager.ParseNode(records[i]);
                        // A null parse result is treated as a failed line, the same as an
                        // exception from the parser.
                        if(node == null)
                            throw new Exception("Invalid format");

                        this.Invoke(new LogNodeDelegate(AddNode), new object[]{node});
                    }
                    catch
                    {
                        // A failed line, whether from parsing or from AddNode, is skipped and the
                        // rest of the log is still processed.
                        error           = false;
                    }
                }
            }
            // Only one warning is shown, however many lines failed.
            if(!error)
                MessageBox.Show(this, "Can't parse all file information. File has unsupported message format", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private System.Windows.Forms.Button button_export;
        private System.Windows.Forms.SaveFileDialog dialog_save;
        private ListViewSorted.ColumnHeaderSorter columnColumnAttributes;
    }


    /// <summary>
    /// The text plus nine sub-items fill the ten files_list columns in their order, which
    /// MakeXmlDocument relies on when it reads SubItems by column index. The node is kept in Tag.
    /// </summary>
    internal class FileViewItem : ListViewItem
    {
        public FileViewItem(LogNode node)
        {
            Tag                     = node;
            this.Text		        = node.Date;
            this.SubItems.Add(node.FileName);
            this.SubItems.Add(node.Source);
            this.SubItems.Add(node.MD5);
            this.SubItems.Add(node.SHA1);
            this.SubItems.Add(node.FileSize);
            this.SubItems.Add(node.CreateTime);
            this.SubItems.Add(node.LastAccessTime);
            this.SubItems.Add(node.LastModifyTime);
            this.SubItems.Add(node.Attributes);
        }
    }

    /// <summary>
    /// Date and message fill the two log_list columns in order; the node is kept in Tag.
    /// </summary>
    internal class LogViewItem : ListViewItem
    {
        public LogViewItem(LogNode node)
        {
            Tag                     = node;
            this.Text		        = node.Date;
            this.SubItems.Add(node.Message);
        }
    }
}
