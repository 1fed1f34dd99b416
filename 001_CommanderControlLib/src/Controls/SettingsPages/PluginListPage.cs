/*
 * A settings page that reports memory use. Three fixed rows cover the whole process, the managed
 * heap and the native heap, and one more row is added per plugin from the local connection's agent
 * info. Refresh rebuilds the list and also runs on Load; it detaches the sorter while filling and
 * reattaches it afterwards. A column-header click sets the comparer's column and re-sorts, and
 * selecting a row shows that row's Tag text in the description box. The other buttons write memory
 * info to the trace, open the log folder, create a dump or force a collection, and each handler
 * passes exceptions to Common.ExplorerManager.OnProcessException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using P2CModel.NativeWrappers;
using System.Diagnostics;
using P2CModel;
using Model = P2CModel.Model;
using UtilsLib.Utills;

namespace CommanderControlLib.Controls.SettingsPages
{
	public class PluginListPage : BaseSettingsPage
	{
		/// <summary>
		/// Holds the last result of GetPluginsInfo; it stays null when nothing is returned.
		/// </summary>
		private List<PluginInfo> PluginList;

		private IContainer components;
		private Panel panel1;
		private ListView listViewPlugins;
		private ColumnHeader columnHeaderName;
		private ColumnHeader columnHeaderHeapSize;
		private Label labelDescr;
		private Label labelPlugins;
		private TextBox tbPluginDescr;
		private Button buttonRefresh;
		private Button buttonGCCollect;
		private Button buttonOpenLogs;
		private Button buttonWriteToLog;
		private Button buttonCreateDump;

		static string p2cFull = Common.ResourceManager.GetHeaderExt("PluginListForm.p2cFull");
		static string p2cNative = Common.ResourceManager.GetHeaderExt("PluginListForm.p2cNative");
		static string p2cManaged = Common.ResourceManager.GetHeaderExt("PluginListForm.p2cManaged");

		/// <summary>
		/// Sorts the list rows by the column last set through ColumnIndex. It parses the "#,#" text
		/// back into numbers for the numeric columns.
		/// </summary>
		public class PluginComparer : System.Collections.IComparer
		{
			bool sortAscending = true;
			int columnIndex;

			public int ColumnIndex
			{
				// Setting the same column again flips the direction, and a new column resets it to
				// ascending. Because the fields start at column 0 ascending, the first click on
				// column 0 sorts it descending.
				set
				{
					if (columnIndex == value)
						sortAscending = !sortAscending;
					else
					{
						columnIndex = value;
						sortAscending = true;
					}
				}
			}

			#region IComparer Members

			public int Compare(object x, object y)
			{
				var l1 = (ListViewItem)x;
				var l2 = (ListViewItem)y;
				switch (columnIndex)
				{
					// Rows whose text starts with "P2C" stay above the others in both directions;
					// only the rest follow the chosen direction.
					case 0:
						if (l1.Text.StartsWith("P2C") && !l2.Text.StartsWith("P2C"))
							return -1;
						if (!l1.Text.StartsWith("P2C") && l2.Text.StartsWith("P2C"))
							return 1;

						var s1 = l1.SubItems[columnIndex].Text;
						var s2 = l2.SubItems[columnIndex].Text;
						return String.Compare(s1, s2) * (sortAscending ? 1 : -1);

					case 1:
						// "#,#" formats zero as an empty string, so an empty cell is read back as
						// 0.
						long n1 = l1.SubItems[columnIndex].Text == "" ? 0 : Int64.Parse(l1.SubItems[columnIndex].Text, System.Globalization.NumberStyles.AllowThousands);
						long n2 = l2.SubItems[columnIndex].Text == "" ? 0 : Int64.Parse(l2.SubItems[columnIndex].Text, System.Globalization.NumberStyles.AllowThousands);

						return (n1 > n2 ? 1 : -1) * (sortAscending ? 1 : -1);

					case 2:
						// Empty cells go last whatever the direction, because these checks run
						// before the sign is applied.
						if (l1.SubItems[columnIndex].Text == "")
							return 1;
						if (l2.SubItems[columnIndex].Text == "")
							return -1;

						long n3 = Int64.Parse(l1.SubItems[columnIndex].Text, System.Globalization.NumberStyles.AllowThousands);
						long n4 = Int64.Parse(l2.SubItems[columnIndex].Text, System.Globalization.NumberStyles.AllowThousands);

						return (n3 > n4 ? 1 : -1) * (sortAscending ? 1 : -1);

					default:
						return 0;
				}
			}

			#endregion
		}

		readonly PluginComparer pluginComparer = new PluginComparer();

		public PluginListPage()
		{
			InitializeComponent();
			Common.GetHeaderFromResources("PluginListForm.",
				new Control[] {
				labelPlugins, 
				labelDescr, 
				buttonRefresh,
				buttonWriteToLog,
				buttonOpenLogs,
				buttonGCCollect,
				buttonCreateDump,
				});

			columnHeaderName.Text = Common.ResourceManager.GetHeader("PluginListForm.columnHeaderName");
			columnHeaderHeapSize.Text = Common.ResourceManager.GetHeader("PluginListForm.columnHeaderHeapSize");
			listViewPlugins.ColumnClick += OnColumnClick;
		}

		void OnColumnClick(object sender, ColumnClickEventArgs e)
		{
			try
			{
				pluginComparer.ColumnIndex = e.Column;
				((ListView)sender).Sort();
			}
			catch (Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		void buttonRefresh_Click(object sender, EventArgs e)
		{
			try
			{
				tbPluginDescr.Text = "";
				// Detached so that the items added below are not sorted one by one. Reattaching it
				// in the finally block sorts the new list with the comparer's current column and
				// direction, even if filling failed partway.
				listViewPlugins.ListViewItemSorter = null;
				listViewPlugins.BeginUpdate();
				listViewPlugins.Items.Clear();
				ListViewItem lvi;

				lvi = new ListViewItem(p2cFull);
				// Only two columns have headers, so this third value is kept on the item but is
				// not shown as a column.
				lvi.SubItems.Add(Process.GetCurrentProcess().PrivateMemorySize64.ToString("#,#"));
				lvi.SubItems.Add(Process.GetCurrentProcess().VirtualMemorySize64.ToString("#,#"));

				// An empty Tag makes selecting a fixed row blank the description, where a null Tag
				// would throw in ToString.
				lvi.Tag = "";
				listViewPlugins.Items.Add(lvi);

				lvi = new ListViewItem(p2cManaged);
				// Passing true forces a collection before measuring, so a refresh can pause
				// briefly.
				lvi.SubItems.Add(GC.GetTotalMemory(true).ToString("#,#"));
				lvi.SubItems.Add("");

				lvi.Tag = "";
				listViewPlugins.Items.Add(lvi);

				lvi = new ListViewItem(p2cNative);
				lvi.SubItems.Add(RefCounterChecker.GetHeapSize().ToString("#,#"));
				lvi.SubItems.Add(RefCounterChecker.GetHeapSizeUncommited().ToString("#,#"));

				lvi.Tag = "";
				listViewPlugins.Items.Add(lvi);

				PluginList = Model.Model.MainModel.ConnectionManager.LocalConnection.AgentInfoProcessor.GetPluginsInfo(); 
				if(PluginList != null)
				{
					foreach (var x in PluginList)
					{
						lvi = new ListViewItem(x.Name);
						lvi.SubItems.Add(x.CommitedSize.ToString("#,#"));
						// The resource format gets the file version as {0} and the description as
						// {1}; the result is shown when the row is selected.
						lvi.Tag = string.Format(Common.Model.ResourceManager.GetHeader("PluginListForm.TextDescriptionWithFileVersion"), x.FileVersion, x.Description);
						listViewPlugins.Items.Add(lvi);
					}
				}
			}
			catch (Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
			finally
			{
				listViewPlugins.EndUpdate();
				listViewPlugins.ListViewItemSorter = pluginComparer;
			}
		}

		public override string Title
		{
			get
			{
				return Common.ResourceManager.GetHeader("PluginListPage.Title");
			}
		}

		public override string IconName
		{
			get
			{
				return "Options.plugins";
			}
		}

		void PluginListPage_Load(object sender, EventArgs e)
		{
			// The sender and event args are unused by the refresh handler, so passing nulls is
			// harmless.
			buttonRefresh_Click(null, null);
		}

		void listViewPlugins_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// This event also fires when the selection is cleared; then the count is 0 and the
				// current description stays.
				if(listViewPlugins.SelectedIndices.Count > 0)
				{
					tbPluginDescr.Text = listViewPlugins.SelectedItems[0].Tag.ToString();
				}
			}
			catch (Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		void buttonWriteToLog_Click(object sender, EventArgs e)
		{
			try
			{
				Trace.WriteLine(RefCounterChecker.GetProcessMemoryInfo(Model.Model.MainModel.ConnectionManager.LocalConnection), "Dev");
			}
			catch (Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		void buttonOpenLogs_Click(object sender, EventArgs e)
		{
			try
			{
				// Explorer is given the Logs subfolder of the log folder. Disposing the Process
				// object afterwards releases the handle without closing the explorer window.
				string s = NameChecker.PathCombine(ProjectsDefinition.LogFolder, "Logs");

				using (System.Diagnostics.Process p = new System.Diagnostics.Process())
				{
					p.StartInfo.FileName = "explorer";
					p.StartInfo.Arguments = s;
					p.Start();
				}
			}
			catch (Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		void buttonCreateDump_Click(object sender, EventArgs e)
		{
			try
			{
				DumpManager.CreateDump();
			}
			catch (Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		void buttonGCCollect_Click(object sender, EventArgs e)
		{
			try
			{
				// The second collection reclaims objects whose finalizers ran during the wait.
				GC.Collect();
				GC.WaitForPendingFinalizers();
				GC.Collect();
			}
			catch (Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only on an explicit Dispose, not from a
			// finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Lays out the list with two columns on the left, the read-only description box on the
		/// right, and the five buttons along the bottom in 100-pixel steps.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new Panel();
			this.buttonGCCollect = new Button();
			this.buttonOpenLogs = new Button();
			this.buttonWriteToLog = new Button();
			this.buttonCreateDump = new Button();
			this.listViewPlugins = new ListView();
			this.columnHeaderName = new ColumnHeader();
			this.columnHeaderHeapSize = new ColumnHeader();
			this.labelDescr = new Label();
			this.buttonRefresh = new Button();
			this.labelPlugins = new Label();
			this.tbPluginDescr = new TextBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.panel1.BackColor = SystemColors.Window;
			this.panel1.Controls.Add(this.buttonGCCollect);
			this.panel1.Controls.Add(this.buttonOpenLogs);
			this.panel1.Controls.Add(this.buttonWriteToLog);
			this.panel1.Controls.Add(this.buttonCreateDump);
			this.panel1.Controls.Add(this.listViewPlugins);
			this.panel1.Controls.Add(this.labelDescr);
			this.panel1.Controls.Add(this.buttonRefresh);
			this.panel1.Controls.Add(this.labelPlugins);
			this.panel1.Controls.Add(this.tbPluginDescr);
			this.panel1.Location = new Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(595, 337);
			this.panel1.TabIndex = 16;
			// 
			// buttonGCCollect
			// 
			this.buttonGCCollect.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.buttonGCCollect.FlatStyle = FlatStyle.System;
			this.buttonGCCollect.Location = new Point(310, 304);
			this.buttonGCCollect.Name = "buttonGCCollect";
			this.buttonGCCollect.Size = new Size(80, 23);
			this.buttonGCCollect.TabIndex = 19;
			this.buttonGCCollect.Text = "buttonGCCollect";
			this.buttonGCCollect.UseVisualStyleBackColor = true;
			this.buttonGCCollect.Click += new EventHandler(this.buttonGCCollect_Click);
			// 
			// buttonOpenLogs
			// 
			this.buttonOpenLogs.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.buttonOpenLogs.FlatStyle = FlatStyle.System;
			this.buttonOpenLogs.Location = new Point(210, 304);
			this.buttonOpenLogs.Name = "buttonOpenLogs";
			this.buttonOpenLogs.Size = new Size(80, 23);
			this.buttonOpenLogs.TabIndex = 18;
			this.buttonOpenLogs.Text = "buttonOpenLogs";
			this.buttonOpenLogs.UseVisualStyleBackColor = true;
			this.buttonOpenLogs.Click += new EventHandler(this.buttonOpenLogs_Click);
			// 
			// buttonCreateDump
			// 
			this.buttonCreateDump.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.buttonCreateDump.FlatStyle = FlatStyle.System;
			this.buttonCreateDump.Location = new Point(410, 304);
			this.buttonCreateDump.Name = "buttonCreateDump";
			this.buttonCreateDump.Size = new Size(80, 23);
			this.buttonCreateDump.TabIndex = 18;
			this.buttonCreateDump.Text = "buttonCreateDump";
			this.buttonCreateDump.UseVisualStyleBackColor = true;
			this.buttonCreateDump.Click += new EventHandler(this.buttonCreateDump_Click);
			// 
			// buttonWriteToLog
			// 
			this.buttonWriteToLog.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.buttonWriteToLog.FlatStyle = FlatStyle.System;
			this.buttonWriteToLog.Location = new Point(110, 304);
			this.buttonWriteToLog.Name = "buttonWriteToLog";
			this.buttonWriteToLog.Size = new Size(80, 23);
			this.buttonWriteToLog.TabIndex = 18;
			this.buttonWriteToLog.Text = "buttonWriteToLog";
			this.buttonWriteToLog.UseVisualStyleBackColor = true;
			this.buttonWriteToLog.Click += new EventHandler(this.buttonWriteToLog_Click);
			// 
			// listViewPlugins
			// 
			this.listViewPlugins.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.listViewPlugins.Columns.AddRange(new ColumnHeader[] {
				this.columnHeaderName,
				this.columnHeaderHeapSize});
			this.listViewPlugins.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.listViewPlugins.FullRowSelect = true;
			this.listViewPlugins.HideSelection = false;
			this.listViewPlugins.Location = new Point(11, 25);
			this.listViewPlugins.MultiSelect = false;
			this.listViewPlugins.Name = "listViewPlugins";
			this.listViewPlugins.Size = new Size(312, 273);
			this.listViewPlugins.TabIndex = 15;
			this.listViewPlugins.UseCompatibleStateImageBehavior = false;
			this.listViewPlugins.View = View.Details;
			this.listViewPlugins.SelectedIndexChanged += new EventHandler(this.listViewPlugins_SelectedIndexChanged);
			// 
			// columnHeaderName
			// 
			this.columnHeaderName.Width = 136;
			// 
			// columnHeaderHeapSize
			// 
			this.columnHeaderHeapSize.Width = 106;
			// 
			// labelDescr
			// 
			this.labelDescr.AutoSize = true;
			this.labelDescr.Location = new Point(326, 9);
			this.labelDescr.Name = "labelDescr";
			this.labelDescr.Size = new Size(35, 13);
			this.labelDescr.TabIndex = 14;
			this.labelDescr.Text = "label2";
			// 
			// buttonRefresh
			// 
			this.buttonRefresh.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.buttonRefresh.FlatStyle = FlatStyle.System;
			this.buttonRefresh.Location = new Point(10, 304);
			this.buttonRefresh.Name = "buttonRefresh";
			this.buttonRefresh.Size = new Size(80, 23);
			this.buttonRefresh.TabIndex = 13;
			this.buttonRefresh.Text = "Refresh";
			this.buttonRefresh.UseVisualStyleBackColor = true;
			this.buttonRefresh.Click += new EventHandler(this.buttonRefresh_Click);
			// 
			// labelPlugins
			// 
			this.labelPlugins.AutoSize = true;
			this.labelPlugins.Location = new Point(8, 8);
			this.labelPlugins.Name = "labelPlugins";
			this.labelPlugins.Size = new Size(35, 13);
			this.labelPlugins.TabIndex = 13;
			this.labelPlugins.Text = "label1";
			// 
			// tbPluginDescr
			// 
			this.tbPluginDescr.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tbPluginDescr.BackColor = SystemColors.Window;
			this.tbPluginDescr.Location = new Point(329, 25);
			this.tbPluginDescr.Multiline = true;
			this.tbPluginDescr.Name = "tbPluginDescr";
			this.tbPluginDescr.ReadOnly = true;
			this.tbPluginDescr.Size = new Size(255, 273);
			this.tbPluginDescr.TabIndex = 12;
			// 
			// PluginListPage
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			this.Controls.Add(this.panel1);
			this.Name = "PluginListPage";
			this.Size = new Size(609, 340);
			this.Load += new EventHandler(this.PluginListPage_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
