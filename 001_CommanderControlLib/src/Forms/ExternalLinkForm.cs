/*
 * Looks up which external hash databases of the active case know an index result's MD5 and shows
 * their entries in a read-only grid. The constructor builds an unbound grid with two columns
 * inside panelGrid. Load starts a worker thread that walks the case's database nodes and queries
 * each connected one whose bit is set in the result's ExternalLink mask. Each answer is handed to
 * the UI thread through Invoke. The shared closed flag, taken under lock on every read and write,
 * stops the worker and any queued callbacks once FormClosed has set it. If no query produced
 * anything to show, a warning appears and the form closes itself.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using dorlafen.Interfaces.CaseDB;

using Elegant.Grid;

using P2CModel.Model;

using P2CModel.Nodes.Hashes;

namespace CommanderControlLib.Forms {
    public partial class ExternalLinkForm : Form {
        /// <summary>
        /// The grid is created in code rather than in the designer file; the constructor configures
        /// it and docks it into panelGrid.
        /// </summary>
        private UnboundGridControl unboundGridControl = new UnboundGridControl();
        private Column columnGroup = new Column();
        private Column columnDescription = new Column();
        /// <summary>
        /// Supplies the MD5 shown in the title and queried, and the ExternalLink bitmask that
        /// selects which databases are asked.
        /// </summary>
        private IndexResultData indexResult;
        /// <summary>
        /// Started in ExternalLinkForm_Load; aborted in ExternalLinkForm_FormClosed if it is still
        /// running.
        /// </summary>
        private Thread queryThread;

        /// <summary>
        /// Static, so it is fetched once for the type; it is appended to a database's group title
        /// when that database returns an empty list.
        /// </summary>
        private static string strMD5NotFound = Common.ResourceManager.GetMessage("MD5NotFound");
        /// <summary>
        /// A boxed bool, so it can serve both as the flag and as the lock object, which a plain
        /// bool field cannot. It is written on the UI thread and read on the worker and in Invoke'd
        /// callbacks.
        /// </summary>
        private UtilsLib.Generic.ObjectRef<bool> closed = new UtilsLib.Generic.ObjectRef<bool>(false);

        /// <summary>
        /// indexResult must not be null: its MD5 is read for the title right after
        /// InitializeComponent.
        /// </summary>
        public ExternalLinkForm(IndexResultData indexResult) {
            this.indexResult = indexResult;
            InitializeComponent();

            this.Text = string.Format(Common.ResourceManager.GetHeader("ExternalLinkForm.Title"), this.indexResult.MD5);
            this.Icon = Common.ImageKeeper.GetIcon("external_link");

            this.buttonClose.Text = Common.ResourceManager.GetHeader("Close");

            ((System.ComponentModel.ISupportInitialize)(this.unboundGridControl)).BeginInit();
            // BeginInit and SuspendLayout batch the grid's settings and are matched by EndInit and
            // ResumeLayout(false) below.
            panelGrid.SuspendLayout();
            // 
            // unboundGridControl
            // 
            this.unboundGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.unboundGridControl.DockRepositionExpected = false;
            this.unboundGridControl.FocusedCell = null;
            this.unboundGridControl.FullRowFocus = true;
            this.unboundGridControl.HeaderLeftHoveredCustomGlyphName = null;
            this.unboundGridControl.HeaderLeftNormalCustomGlyphName = null;
            this.unboundGridControl.HeaderRightHoveredCustomGlyphName = null;
            this.unboundGridControl.HeaderRightNormalCustomGlyphName = null;
            this.unboundGridControl.HorizontalScrollBarEnabled = false;
            this.unboundGridControl.HorizontalScrollBarHeight = -1;
            this.unboundGridControl.HorizontalScrollBarLargeChange = 288;
            this.unboundGridControl.HorizontalScrollBarMaximum = 0;
            this.unboundGridControl.HorizontalScrollBarSmallChange = 1;
            this.unboundGridControl.HorizontalScrollBarValue = 0;
            this.unboundGridControl.HorizontalScrollBarVisible = false;
            this.unboundGridControl.Location = new System.Drawing.Point(0, 0);
            this.unboundGridControl.Name = "unboundGridControl";
            this.unboundGridControl.ShowHorizontalScrollBarButtons = true;
            this.unboundGridControl.ShowSelectionAlways = true;
            this.unboundGridControl.ShowVerticalScrollBarButtons = true;
            // This size has no lasting effect because the grid is docked to fill panelGrid.
            this.unboundGridControl.Size = new System.Drawing.Size(292, 266);
            this.unboundGridControl.TabIndex = 0;
            this.unboundGridControl.VerticalScrollBarEnabled = false;
            this.unboundGridControl.VerticalScrollBarLargeChange = 1;
            this.unboundGridControl.VerticalScrollBarMaximum = 0;
            this.unboundGridControl.VerticalScrollBarSmallChange = 1;
            this.unboundGridControl.VerticalScrollBarValue = 0;
            this.unboundGridControl.VerticalScrollBarVisible = false;
            this.unboundGridControl.VerticalScrollBarWidth = -1;
            // The grid stays disabled until AddResults or Inv_AddTallevioResult enables it after
            // data arrives.
            unboundGridControl.Enabled = false;
            this.panelGrid.Controls.Add(this.unboundGridControl);
            ((System.ComponentModel.ISupportInitialize)(this.unboundGridControl)).EndInit();
            panelGrid.ResumeLayout(false);

            // Editing is switched off on the grid's shared TextCellStyle, which makes the text
            // cells added later read-only.
            TextCellStyle textCellStyle = (TextCellStyle)unboundGridControl.CellStyles[typeof(TextCellStyle)];
            textCellStyle.AllowEdit = false;

            this.columnGroup.HeaderText = Common.ResourceManager.GetHeader("ExternalLinkForm.columnGroup");
            this.columnGroup.Width = 200;

            this.columnDescription.HeaderText = Common.ResourceManager.GetHeader("ExternalLinkForm.columnDescription");
            this.columnDescription.Width = 400;

            // The two Column objects stay in fields because both result builders key every cell to
            // them.
            this.unboundGridControl.Columns.AddRange(new Elegant.Grid.Column[] { columnGroup, columnDescription });

            Common.SetCommonFormOptions(this);
        }

        /// <summary>
        /// The thread starts on Load rather than in the constructor, so the form's handle exists
        /// before the worker calls Invoke. IsBackground is never set, so the thread counts as
        /// foreground.
        /// </summary>
        private void ExternalLinkForm_Load(object sender, EventArgs e) {
            try {
                queryThread = new Thread(QueryThreadRun);
                queryThread.Start();
            } catch (Exception exc) {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// The flag is set under lock before the abort, so callbacks already queued through Invoke
        /// return without touching the grid.
        /// </summary>
        private void ExternalLinkForm_FormClosed(object sender, FormClosedEventArgs e) {
            try {
                lock (closed) {
                    closed.Value = true;
                }
                if (queryThread != null && queryThread.IsAlive) queryThread.Abort();
            } catch (Exception exc) {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        ///////////////////////////////////////////////////////////////////////
        private void QueryThreadRun() {
            // Runs on the worker thread. result records whether anything was handed to the UI, and
            // it decides at the end whether to show the warning.
            try {
                bool result = false;
                Case theCase = null;
                // Throws when there is no active case; the general catch below reports it.
                Common.Model.GetActiveCaseThrow(out theCase);
                theCase.HashesRootNode.Read();
                foreach (DatabaseRootNode databaseRootNode in theCase.HashesRootNode.Nodes) {
                    if (databaseRootNode.IsConnected)
                        if (databaseRootNode is TallevioRootNode) {
                            List<TallevioResultInfo> resultInfos = null;
                            TallevioRootNode tallevioRootNode = databaseRootNode as TallevioRootNode;
                            // Because << binds tighter than &, this tests bit Id of the mask. For
                            // example, Id 3 gives 8, and a mask of 10 (binary 1010) gives 8 & 10 =
                            // 8, so the database is queried.
                            if ((1 << tallevioRootNode.AttachedHash.Id & indexResult.ExternalLink) != 0) resultInfos = tallevioRootNode.GetResultInfo(indexResult.MD5);
                            lock (closed) {
                                // This check comes after the query, which may take a while, so a
                                // form closed in the meantime is not Invoke'd.
                                if (closed.Value) return;
                            }
                            // A non-null but empty list still counts as a hit, which suppresses
                            // the warning, yet Inv_AddTallevioResult adds no rows for it.
                            if (resultInfos != null) {
                                result = true;
                                // Invoke blocks until the UI thread has added the rows, so groups
                                // appear in the order the nodes are enumerated.
                                this.Invoke(new AddTallevioResultDelegate(Inv_AddTallevioResult), resultInfos);
                            }
                        }
                        else if ((indexResult.ExternalLink & (1 << databaseRootNode.AttachedHash.Id)) > 0) {
                            // Any connected node that is not a TallevioRootNode and has its bit
                            // set must be a TablesRootNode, because this cast throws otherwise.
                            List<dorlafen.Interfaces.CaseDB.HashMd5Info> list = ((TablesRootNode)databaseRootNode).GetMD5Info(indexResult.MD5);
                            lock (closed) {
                                if (closed.Value) return;
                            }
                            // This is set even when the list is empty. AddResults then shows the
                            // database with the not-found suffix, and the warning is skipped.
                            result = true;
                            this.Invoke(new AddResultsDelegate(AddResults), databaseRootNode, list);
                        }
                }
                lock (closed) {
                    if (closed.Value) return;
                }
                // The warning appears only when no database was both selected by the mask and able
                // to return data.
                if (!result) this.Invoke(new ThreadStart(Inv_ShowMessage));
            } catch (ThreadAbortException) {
            } catch (Exception exc) {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        private delegate void AddResultsDelegate(TablesRootNode tablesRootNode, List<dorlafen.Interfaces.CaseDB.HashMd5Info> list);

        /// <summary>
        /// Runs on the UI thread through Invoke. It adds one collapsed group row titled with the
        /// database name and one data row per entry, holding Group and Description. An empty list
        /// instead yields a childless group titled "Name - " plus the not-found message.
        /// </summary>
        private void AddResults(TablesRootNode tablesRootNode, List<dorlafen.Interfaces.CaseDB.HashMd5Info> list) {
            try {
                lock (closed) {
                    if (closed.Value) return;
                }
                GroupRow groupRow = null;
                try {
                    this.unboundGridControl.BeginUpdate();
                    groupRow = this.unboundGridControl.NewGroupRow();
                    groupRow.Expanded = false;
                    groupRow.Text = tablesRootNode.Name;
                    if (list.Count > 0) {
                        foreach (HashMd5Info hashMd5Info in list) {
                            DataRow dataRow = this.unboundGridControl.NewDataRow();
                            dataRow.AddNewCell(typeof(TextCell), this.columnGroup).DataValue = hashMd5Info.Group;
                            dataRow.AddNewCell(typeof(TextCell), this.columnDescription).DataValue = hashMd5Info.Description;
                            groupRow.Rows.Add(dataRow);
                        }
                    }
                    else groupRow.Text = string.Format("{0} - {1}", tablesRootNode.Name, strMD5NotFound);

                    this.unboundGridControl.Rows.Add(groupRow);
                } finally {
                    this.unboundGridControl.EndUpdate();
                    // The finally block ends the update and enables the grid even if building the
                    // rows throws.
                    this.unboundGridControl.Enabled = true;
                }
                // The group is created collapsed and is expanded only after the grid has left
                // update mode.
                if (groupRow != null) groupRow.Expanded = true;
            } catch (Exception exc) {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// The box is owned by the form, and the caller's Invoke blocks until it is dismissed.
        /// Close then raises FormClosed, which sets closed, so the worker's return right after is
        /// unaffected.
        /// </summary>
        private void Inv_ShowMessage() {
            try {
                MessageBox.Show(this, Common.ResourceManager.GetMessage("NoLinkedMD5sFound"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
            } catch (Exception exc) {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        private delegate void AddTallevioResultDelegate(List<dorlafen.Interfaces.CaseDB.TallevioResultInfo> resultInfos);

        /// <summary>
        /// Renames the first column, then builds a two-level tree. There is one top group per
        /// distinct GroupName, and under it one product group holding seven fixed property rows.
        /// For example, results A and C in group "X" and B in group "Y" give two top rows: X with A
        /// and C, and Y with B.
        /// </summary>
        private void Inv_AddTallevioResult(List<dorlafen.Interfaces.CaseDB.TallevioResultInfo> resultInfos) {
            try {
                lock (closed) {
                    if (closed.Value) return;
                }
                // The grid is enabled even when the list is null or empty, in which case only the
                // header text changes.
                this.unboundGridControl.Enabled = true;

                columnGroup.HeaderText = Common.ResourceManager.GetHeader("ExternalLinkForm.columnName");

                if (resultInfos != null && resultInfos.Count > 0) {
                    GroupRow groupRow = null;
                    Dictionary<string, GroupRow> dGroupRows = new Dictionary<string, GroupRow>();
                    try {
                        this.unboundGridControl.BeginUpdate();
                        foreach (TallevioResultInfo resultInfo in resultInfos) {
                            // GroupName is the dictionary key, so it must not be null; Dictionary
                            // throws on a null key.
                            if (!dGroupRows.TryGetValue(resultInfo.GroupName, out groupRow)) {
                                groupRow = this.unboundGridControl.NewGroupRow();
                                groupRow.Expanded = false;
                                groupRow.Text = resultInfo.GroupName;
                                dGroupRows.Add(resultInfo.GroupName, groupRow);
                            }
                            DataRow dataRow = this.unboundGridControl.NewDataRow();
                            GroupRow groupRow2 = this.unboundGridControl.NewGroupRow();
                            groupRow2.Expanded = false;
                            groupRow2.Text = resultInfo.ProductName;

                            dataRow.AddNewCell(typeof(TextCell), this.columnGroup).DataValue = Common.ResourceManager.GetHeader("TallevioPropertiesForm.columnFileName");
                            dataRow.AddNewCell(typeof(TextCell), this.columnDescription).DataValue = resultInfo.FileName;
                            groupRow2.Rows.Add(dataRow);


                            dataRow = this.unboundGridControl.NewDataRow();
                            dataRow.AddNewCell(typeof(TextCell), this.columnGroup).DataValue = Common.ResourceManager.GetHeader("TallevioPropertiesForm.columnName");
                            dataRow.AddNewCell(typeof(TextCell), this.columnDescription).DataValue = resultInfo.ProductName;
                            groupRow2.Rows.Add(dataRow);

                            dataRow = this.unboundGridControl.NewDataRow();
                            dataRow.AddNewCell(typeof(TextCell), this.columnGroup).DataValue = Common.ResourceManager.GetHeader("TallevioPropertiesForm.columnVersion");
                            dataRow.AddNewCell(typeof(TextCell), this.columnDescription).DataValue = resultInfo.ProductVersion;
                            groupRow2.Rows.Add(dataRow);

                            dataRow = this.unboundGridControl.NewDataRow();
                            dataRow.AddNewCell(typeof(TextCell), this.columnGroup).DataValue = Common.ResourceManager.GetHeader("TallevioPropertiesForm.columnSystem");
                            dataRow.AddNewCell(typeof(TextCell), this.columnDescription).DataValue = resultInfo.OpSystem;
                            groupRow2.Rows.Add(dataRow);

                            dataRow = this.unboundGridControl.NewDataRow();
                            dataRow.AddNewCell(typeof(TextCell), this.columnGroup).DataValue = Common.ResourceManager.GetHeader("TallevioPropertiesForm.columnManufacturer");
                            dataRow.AddNewCell(typeof(TextCell), this.columnDescription).DataValue = resultInfo.Manufacturer;
                            groupRow2.Rows.Add(dataRow);

                            dataRow = this.unboundGridControl.NewDataRow();
                            dataRow.AddNewCell(typeof(TextCell), this.columnGroup).DataValue = Common.ResourceManager.GetHeader("TallevioPropertiesForm.columnHomepage");
                            dataRow.AddNewCell(typeof(TextCell), this.columnDescription).DataValue = resultInfo.Homepage;
                            groupRow2.Rows.Add(dataRow);

                            dataRow = this.unboundGridControl.NewDataRow();
                            dataRow.AddNewCell(typeof(TextCell), this.columnGroup).DataValue = Common.ResourceManager.GetHeader("TallevioPropertiesForm.columnDescription");
                            dataRow.AddNewCell(typeof(TextCell), this.columnDescription).DataValue = resultInfo.ProductDescription;
                            groupRow2.Rows.Add(dataRow);

                            dGroupRows.TryGetValue(resultInfo.GroupName, out groupRow);
                            groupRow.Rows.Add(groupRow2);
                            // Product groups are expanded as they are built, while the top groups
                            // wait until after EndUpdate.
                            groupRow2.Expanded = true;
                        }
                        foreach (KeyValuePair<string, GroupRow> pair in dGroupRows)
                            this.unboundGridControl.Rows.Add(pair.Value);
                    } finally {
                        this.unboundGridControl.EndUpdate();
                        unboundGridControl.Enabled = true;
                    }
                    // Expanding happens after EndUpdate, as in AddResults, once every group is in
                    // the grid.
                    foreach (KeyValuePair<string, GroupRow> pair in dGroupRows) pair.Value.Expanded = true;
                }
            } catch (Exception exc) {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }
    }
}
