/*
 * A report wizard page where the user chooses whether filesystem evidence goes into the report
 * (nothing, all, or only checked), whether it is shown by types, and which file categories are
 * added and exported. A static category list feeds LoadSettings, which copies the wizard's
 * ReportSettings into the radio buttons and adds one grid row per category. FillData later reads
 * the radio buttons and grid back into the public fields. Grid edits keep Export only on rows
 * whose Add is checked, keep at least one Add checked, and update the column header's check state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Elegant.Grid;

using P2CTypes;

using UtilsLib.Generic;

using CommanderControlLib.NodeControls.GridControls.ContentViewers;
using P2CModel.Reports;

namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
	public class FilesystemTypesPage: ReportBasePage
	{
		/// <summary>
		/// Include, FSShowByTypes and the two dictionaries are written only by FillData; the
		/// dictionaries are keyed by the category's integer value, with the category itself as the
		/// value.
		/// </summary>
		public Including Include;
		public bool FSShowByTypes;
		public SerializableDictionary<int, DetectCategoryType> FSFilesToAdd = new SerializableDictionary<int, DetectCategoryType>();
		public SerializableDictionary<int, DetectCategoryType> FSFilesToExport = new SerializableDictionary<int, DetectCategoryType>();

		/// <summary>
		/// Built once by the static constructor and shared by every page instance; its order sets
		/// the grid's row order.
		/// </summary>
		private static List<TypeGridItem> typesList;

		/// <summary>
		/// Set by SetActiveStatus and combined with the Don't Include radio in the CheckedChanged
		/// handler, so clearing that radio does not enable a grid that SetActiveStatus turned off.
		/// </summary>
		private bool EnableTypesGrid = true;

		static FilesystemTypesPage()
		{
			typesList = new List<TypeGridItem>();

			typesList.Add(new TypeGridItem(DetectCategoryType.Archives));
			typesList.Add(new TypeGridItem(DetectCategoryType.Audio));
			typesList.Add(new TypeGridItem(DetectCategoryType.Databases));
			typesList.Add(new TypeGridItem(DetectCategoryType.Email));
			typesList.Add(new TypeGridItem(DetectCategoryType.Graphics));
			typesList.Add(new TypeGridItem(DetectCategoryType.EDrivers));
			typesList.Add(new TypeGridItem(DetectCategoryType.Video));
			typesList.Add(new TypeGridItem(DetectCategoryType.Applications));
			typesList.Add(new TypeGridItem(DetectCategoryType.Games));
			typesList.Add(new TypeGridItem(DetectCategoryType.Libraries));
			typesList.Add(new TypeGridItem(DetectCategoryType.WebPages));
			typesList.Add(new TypeGridItem(DetectCategoryType.Other));
			typesList.Add(new TypeGridItem(DetectCategoryType.TextString));
			typesList.Add(new TypeGridItem(DetectCategoryType.Unallocated));
			typesList.Add(new TypeGridItem(DetectCategoryType.Regedit));
		}

		public FilesystemTypesPage()
		{
			InitializeComponent();

			HeaderTitle       = Common.ResourceManager.GetHeader("ReportsWizard.FilesystemTypesPage.HeaderTitle");
			HeaderText        = Common.ResourceManager.GetHeader("ReportsWizard.FilesystemTypesPage.HeaderText");
			// The list item text reuses the header title key.
			ListViewItemText  = Common.ResourceManager.GetHeader("ReportsWizard.FilesystemTypesPage.HeaderTitle");

			Common.GetHeaderFromResources("ReportsWizard.FilesystemTypesPage.", new Control[] { radioButtonDontInclude, radioButtonIncludeAll, radioButtonIncludeChecked, radioButtonAsItIs, radioButtonByTypes });
			labelCheckAdd.Text = P2CModel.Model.Model.MainModel.ResourceManager.GetHeader("ReportsWizard.FilesystemTypesPage." + labelCheckAdd.Name);

			((CheckBoxHeaderColumn)TypesGrid.Columns[0]).bCheckAll = true;
		}

		/// <summary>
		/// Raised whenever radioButtonDontInclude changes, including when LoadSettings checks it.
		/// </summary>
		private void checkBoxDontIncludeFSEvideneces_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				TypesGrid    .Enabled = !radioButtonDontInclude.Checked && EnableTypesGrid;
				labelCheckAdd.Enabled = !radioButtonDontInclude.Checked && EnableTypesGrid;

				radioButtonAsItIs .Enabled = !radioButtonDontInclude.Checked;
				radioButtonByTypes.Enabled = !radioButtonDontInclude.Checked;

				// The files properties page is enabled or disabled together with this page's
				// choice.
				reportWizard.filesPropertiesPage.SetControlEnabling(!radioButtonDontInclude.Checked);

				reportWizard.RefreshPages();
			}
			catch (Exception ex) { Common.ExplorerManager.OnProcessException(ex); }
		}

		public override void LoadSettings()
		{
			if (reportWizard.ReportSettings != null)
			{
				// IncludeFS values other than Nothing and All match neither branch, so the
				// designer default, radioButtonIncludeChecked, stays selected.
				if (reportWizard.ReportSettings.IncludeFS == Including.Nothing)
				{
					radioButtonDontInclude.Checked = true;

					reportWizard.filesPropertiesPage.SetActiveStatus(true);
				}
				else if (reportWizard.ReportSettings.IncludeFS == Including.All)
				{
					radioButtonIncludeAll.Checked = true;
				}

				if (!reportWizard.ReportSettings.FSShowByTypes)
				{
					radioButtonAsItIs.Checked = true;
				}
				else
				{
					radioButtonByTypes.Checked = true;
				}
			}

			foreach (TypeGridItem gridItem in typesList)
			{
				// With no saved settings, every category starts with Add checked and Export
				// unchecked.
				bool add    = true;
				bool export = false;

				if (reportWizard.ReportSettings != null)
				{
					add     = reportWizard.ReportSettings.FSFilesToAdd   .ContainsValue(gridItem.Category);
					export  = reportWizard.ReportSettings.FSFilesToExport.ContainsValue(gridItem.Category);
				}

				DataRow row = TypesGrid.NewDataRow();

				row.AddNewCell(typeof(CheckBoxCell), columnAdd)   .DataValue = add;
				row.AddNewCell(typeof(CheckBoxCell), columnExport).DataValue = export;
				row.AddNewCell(typeof(TextCell),     columnTypes) .DataValue = gridItem;

				TypesGrid.Rows.Add(row);
			}
		}

		/// <summary>
		/// The files properties page is active only when both flags are true; for example, active =
		/// true with enableTypesGrid = false passes false.
		/// </summary>
		public void SetActiveStatus(bool active, bool enableTypesGrid = true)
		{
			EnableTypesGrid = enableTypesGrid;
			reportWizard.filesPropertiesPage.SetActiveStatus(active ? enableTypesGrid : false);

			TypesGrid    .Enabled = enableTypesGrid;
			labelCheckAdd.Enabled = enableTypesGrid;

			base.SetActiveStatus(active);
		}

		public override void FillData()
		{
			// If neither of the first two radios is checked, the choice is read as OnlyChecked.
			if      (radioButtonDontInclude.Checked) { Include = Including.Nothing;     }
			else if (radioButtonIncludeAll .Checked) { Include = Including.All;         }
			else                                     { Include = Including.OnlyChecked; }

			if (radioButtonByTypes.Checked)
			{
				FSShowByTypes = true;
			}
			else
			{
				FSShowByTypes = false;
			}

			// Cleared first so that calling FillData more than once rebuilds the dictionaries from
			// the current grid instead of adding to stale entries.
			FSFilesToAdd   .Clear();
			FSFilesToExport.Clear();

			foreach (DataRow row in TypesGrid.Rows)
			{
				TypeGridItem item = (TypeGridItem)row.Cells[columnTypes].DataValue;

				if ((bool)row.Cells[columnAdd].DataValue)    FSFilesToAdd   .Add((int)item.Category, item.Category);
				if ((bool)row.Cells[columnExport].DataValue) FSFilesToExport.Add((int)item.Category, item.Category);
			}
		}

		/// <summary>
		/// Sets the header tri-state from a count of checked cells. With 15 rows: 0 checked gives
		/// Unchecked, 15 gives Checked, and 3 gives UncheckedPartially. An empty grid gives
		/// Unchecked because the zero test comes first.
		/// </summary>
		void UpdateCheckBoxColumn(CheckBoxHeaderColumn column)
		{
			int countChecked = 0;

			foreach(DataRow row in TypesGrid.Rows)
			{
				if((bool)row.Children.FindByColumn(column).DataValue) countChecked++;
			}

			if(countChecked == 0)
			{
				column.CheckAll = P2CModel.NodesLogic.NodeCheckState.Unchecked;
			}
			else if(countChecked == TypesGrid.Rows.Count)
			{
				column.CheckAll = P2CModel.NodesLogic.NodeCheckState.Checked;
			}
			else
			{
				column.CheckAll = P2CModel.NodesLogic.NodeCheckState.UncheckedPartially;
			}
		}

		/// <summary>
		/// Wired to CellEditCommitted. The Export column is found by its header text, and any other
		/// edited column is handled as Add.
		/// </summary>
		void TypesGrid_CellEditEnded(object sender, Elegant.Grid.CellEventArgs e)
		{
			try
			{
				if(e.Cell.Column.HeaderText == "Export")
				{
					// Export cannot stay checked on a row whose Add is unchecked; the edit is
					// reverted.
					if ((bool)((DataRow)TypesGrid.Rows[e.Cell.Row.Index]).Cells[columnAdd].DataValue == false)
					{
						e.Cell.DataValue = false;
					}
				}
				else
				{
					if ((bool)e.Cell.DataValue == false)
					{
						// Despite its name, bOtherAdded ends up true only when no other row has
						// Add checked.
						bool bOtherAdded = true;

						foreach (DataRow row in TypesGrid.Rows)
						{
							if (row != e.Cell.Row)
							{
								if ((bool)row.Cells[columnAdd].DataValue == true)
								{
									bOtherAdded = false;
									break;
								}
							}
						}

						// DataValue is false here, so this assigns bOtherAdded. For example, if
						// Audio is the only added row and the user unchecks it, no other row is
						// added and its Add is checked again.
						e.Cell.DataValue = (bool)e.Cell.DataValue ? false : bOtherAdded;

						// When Add stays unchecked, the row's Export is cleared so that Export
						// never outlives Add.
						if ((bool)e.Cell.DataValue == false)
						{
							((DataRow)TypesGrid.Rows[e.Cell.Row.Index]).Cells[columnExport].DataValue = false;
						}
					}
					else
					{
						e.Cell.DataValue = true;
					}
				}

				// Only the checkbox header columns keep a tri-state that needs refreshing.
				if (e.Cell.Column is CheckBoxHeaderColumn)
				{
					UpdateCheckBoxColumn(e.Cell.Column as CheckBoxHeaderColumn);
				}
			}
			catch (Exception ex) { Common.ExplorerManager.OnProcessException(ex); }
		}

		/// <summary>
		/// Designer container, released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSplitter;
		private System.Windows.Forms.Label labelCheckAdd;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton radioButtonAsItIs;
		private System.Windows.Forms.RadioButton radioButtonByTypes;
		private Elegant.Grid.UnboundGridControl TypesGrid;
		private Elegant.Grid.Column columnTypes;
		private Elegant.Grid.TextCellStyle textCellStyle1;
		private System.Windows.Forms.RadioButton radioButtonIncludeChecked;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.RadioButton radioButtonIncludeAll;
		private System.Windows.Forms.RadioButton radioButtonDontInclude;
		private CheckBoxHeaderColumn columnExport;
		private CheckBoxHeaderColumn columnAdd;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. It wires the grid's CellEditCommitted and radioButtonDontInclude's
		/// CheckedChanged events, and starts with radioButtonIncludeChecked and radioButtonAsItIs
		/// checked.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanelSplitter = new System.Windows.Forms.TableLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.radioButtonByTypes = new System.Windows.Forms.RadioButton();
			this.radioButtonAsItIs = new System.Windows.Forms.RadioButton();
			this.TypesGrid = new Elegant.Grid.UnboundGridControl();
			this.columnAdd = new CheckBoxHeaderColumn(this.TypesGrid);
			this.columnExport = new CheckBoxHeaderColumn(this.TypesGrid);
			this.columnTypes = new Elegant.Grid.Column();
			this.textCellStyle1 = new Elegant.Grid.TextCellStyle();
			this.panel2 = new System.Windows.Forms.Panel();
			this.radioButtonDontInclude = new System.Windows.Forms.RadioButton();
			this.radioButtonIncludeChecked = new System.Windows.Forms.RadioButton();
			this.radioButtonIncludeAll = new System.Windows.Forms.RadioButton();
			this.labelCheckAdd = new System.Windows.Forms.Label();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TypesGrid)).BeginInit();
			this.panel2.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanelSplitter, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 5);
			this.tableLayoutPanel1.Controls.Add(this.TypesGrid, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.labelCheckAdd, 1, 3);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 6;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 68F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(420, 323);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// tableLayoutPanelSplitter
			// 
			this.tableLayoutPanelSplitter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanelSplitter.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
			this.tableLayoutPanelSplitter.ColumnCount = 1;
			this.tableLayoutPanelSplitter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanelSplitter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanelSplitter.Location = new System.Drawing.Point(9, 74);
			this.tableLayoutPanelSplitter.Name = "tableLayoutPanelSplitter";
			this.tableLayoutPanelSplitter.RowCount = 1;
			this.tableLayoutPanelSplitter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanelSplitter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanelSplitter.Size = new System.Drawing.Size(402, 2);
			this.tableLayoutPanelSplitter.TabIndex = 10;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.tableLayoutPanel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(6, 271);
			this.panel1.Margin = new System.Windows.Forms.Padding(0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(408, 52);
			this.panel1.TabIndex = 14;
			// 
			// radioButtonByTypes
			// 
			this.radioButtonByTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.radioButtonByTypes.AutoSize = true;
			this.radioButtonByTypes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonByTypes.Location = new System.Drawing.Point(3, 3);
			this.radioButtonByTypes.Name = "radioButtonByTypes";
			this.radioButtonByTypes.Size = new System.Drawing.Size(402, 20);
			this.radioButtonByTypes.TabIndex = 0;
			this.radioButtonByTypes.Text = "radioButtonByTypes";
			this.radioButtonByTypes.UseVisualStyleBackColor = true;
			// 
			// radioButtonAsItIs
			// 
			this.radioButtonAsItIs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.radioButtonAsItIs.AutoSize = true;
			this.radioButtonAsItIs.Checked = true;
			this.radioButtonAsItIs.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonAsItIs.Location = new System.Drawing.Point(3, 29);
			this.radioButtonAsItIs.Name = "radioButtonAsItIs";
			this.radioButtonAsItIs.Size = new System.Drawing.Size(402, 20);
			this.radioButtonAsItIs.TabIndex = 1;
			this.radioButtonAsItIs.TabStop = true;
			this.radioButtonAsItIs.Text = "radioButtonAsItIs";
			this.radioButtonAsItIs.UseVisualStyleBackColor = true;
			// 
			// TypesGrid
			// 
			this.TypesGrid.AllowColumnReordering = false;
			this.TypesGrid.AllowColumnResizing = false;
			this.TypesGrid.AutoHideVerticalScrollBar = false;
			this.TypesGrid.Columns.AddRange(new Elegant.Grid.Column[] {
			this.columnAdd,
			this.columnExport,
			this.columnTypes});
			this.TypesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TypesGrid.DockRepositionExpected = false;
			this.TypesGrid.FocusedCell = null;
			this.TypesGrid.HeaderLeftHoveredCustomGlyphName = null;
			this.TypesGrid.HeaderLeftNormalCustomGlyphName = null;
			this.TypesGrid.HeaderRightHoveredCustomGlyphName = null;
			this.TypesGrid.HeaderRightNormalCustomGlyphName = null;
			this.TypesGrid.HorizontalScrollBarEnabled = false;
			this.TypesGrid.HorizontalScrollBarHeight = -1;
			this.TypesGrid.HorizontalScrollBarLargeChange = 381;
			this.TypesGrid.HorizontalScrollBarMaximum = 394;
			this.TypesGrid.HorizontalScrollBarSmallChange = 1;
			this.TypesGrid.HorizontalScrollBarValue = 0;
			this.TypesGrid.HorizontalScrollBarVisible = false;
			this.TypesGrid.HorizontalScrollingEnabled = false;
			this.TypesGrid.Location = new System.Drawing.Point(9, 112);
			this.TypesGrid.Name = "TypesGrid";
			this.TypesGrid.ShowHorizontalScrollBarButtons = true;
			this.TypesGrid.ShowVerticalScrollBarButtons = true;
			this.TypesGrid.Size = new System.Drawing.Size(402, 156);
			this.TypesGrid.TabIndex = 15;
			this.TypesGrid.VerticalScrollBarEnabled = false;
			this.TypesGrid.VerticalScrollBarLargeChange = 1;
			this.TypesGrid.VerticalScrollBarMaximum = 0;
			this.TypesGrid.VerticalScrollBarSmallChange = 1;
			this.TypesGrid.VerticalScrollBarValue = 0;
			this.TypesGrid.VerticalScrollBarVisible = true;
			this.TypesGrid.VerticalScrollBarWidth = -1;
			this.TypesGrid.CellEditCommitted += new Elegant.Grid.CellEventHandler(this.TypesGrid_CellEditEnded);
			// 
			// columnAdd
			// 
			this.columnAdd.Align = System.Drawing.ContentAlignment.TopCenter;
			this.columnAdd.bCheckAll = false;
			this.columnAdd.CellType = typeof(Elegant.Grid.CheckBoxCell);
			this.columnAdd.CheckAll = P2CModel.NodesLogic.NodeCheckState.Unchecked;
			this.columnAdd.DataPropertyName = null;
			this.columnAdd.HeaderText = "Add";
			this.columnAdd.MappingDisplayDataMember = null;
			this.columnAdd.MappingValueDataMember = null;
			this.columnAdd.ShowText = true;
			this.columnAdd.Width = 45;
			// 
			// columnExport
			// 
			this.columnExport.Align = System.Drawing.ContentAlignment.TopCenter;
			this.columnExport.bCheckAll = false;
			this.columnExport.CellType = typeof(Elegant.Grid.CheckBoxCell);
			this.columnExport.CheckAll = P2CModel.NodesLogic.NodeCheckState.Unchecked;
			this.columnExport.DataPropertyName = null;
			this.columnExport.HeaderText = "Export";
			this.columnExport.MappingDisplayDataMember = null;
			this.columnExport.MappingValueDataMember = null;
			this.columnExport.ShowText = true;
			this.columnExport.Width = 60;
			// 
			// columnTypes
			// 
			this.columnTypes.CellStyles.AddRange(new Elegant.Grid.CellStyle[] {
			this.textCellStyle1});
			this.columnTypes.DataPropertyName = null;
			this.columnTypes.HeaderText = "File types";
			this.columnTypes.MappingDisplayDataMember = null;
			this.columnTypes.MappingValueDataMember = null;
			this.columnTypes.Width = 289;
			// 
			// textCellStyle1
			// 
			this.textCellStyle1.AllowEdit = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.radioButtonDontInclude);
			this.panel2.Controls.Add(this.radioButtonIncludeChecked);
			this.panel2.Controls.Add(this.radioButtonIncludeAll);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(6, 3);
			this.panel2.Margin = new System.Windows.Forms.Padding(0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(408, 68);
			this.panel2.TabIndex = 18;
			// 
			// radioButtonDontInclude
			// 
			this.radioButtonDontInclude.AutoSize = true;
			this.radioButtonDontInclude.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonDontInclude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.radioButtonDontInclude.Location = new System.Drawing.Point(4, 48);
			this.radioButtonDontInclude.Name = "radioButtonDontInclude";
			this.radioButtonDontInclude.Size = new System.Drawing.Size(143, 18);
			this.radioButtonDontInclude.TabIndex = 18;
			this.radioButtonDontInclude.Text = "radioButtonDontInclude";
			this.radioButtonDontInclude.UseVisualStyleBackColor = true;
			this.radioButtonDontInclude.CheckedChanged += new System.EventHandler(this.checkBoxDontIncludeFSEvideneces_CheckedChanged);
			// 
			// radioButtonIncludeChecked
			// 
			this.radioButtonIncludeChecked.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.radioButtonIncludeChecked.AutoSize = true;
			this.radioButtonIncludeChecked.Checked = true;
			this.radioButtonIncludeChecked.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonIncludeChecked.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.radioButtonIncludeChecked.Location = new System.Drawing.Point(3, 3);
			this.radioButtonIncludeChecked.Name = "radioButtonIncludeChecked";
			this.radioButtonIncludeChecked.Size = new System.Drawing.Size(163, 18);
			this.radioButtonIncludeChecked.TabIndex = 17;
			this.radioButtonIncludeChecked.TabStop = true;
			this.radioButtonIncludeChecked.Text = "radioButtonIncludeChecked";
			this.radioButtonIncludeChecked.UseVisualStyleBackColor = true;
			// 
			// radioButtonIncludeAll
			// 
			this.radioButtonIncludeAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.radioButtonIncludeAll.AutoSize = true;
			this.radioButtonIncludeAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonIncludeAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.radioButtonIncludeAll.Location = new System.Drawing.Point(4, 26);
			this.radioButtonIncludeAll.Name = "radioButtonIncludeAll";
			this.radioButtonIncludeAll.Size = new System.Drawing.Size(131, 18);
			this.radioButtonIncludeAll.TabIndex = 16;
			this.radioButtonIncludeAll.Text = "radioButtonIncludeAll";
			this.radioButtonIncludeAll.UseVisualStyleBackColor = true;
			// 
			// labelCheckAdd
			// 
			this.labelCheckAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.labelCheckAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelCheckAdd.Location = new System.Drawing.Point(6, 79);
			this.labelCheckAdd.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.labelCheckAdd.Name = "labelCheckAdd";
			this.labelCheckAdd.Size = new System.Drawing.Size(405, 30);
			this.labelCheckAdd.TabIndex = 11;
			this.labelCheckAdd.Text = "labelCkeckAdd";
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 1;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel2.Controls.Add(this.radioButtonAsItIs, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.radioButtonByTypes, 0, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 2;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(408, 52);
			this.tableLayoutPanel2.TabIndex = 0;
			// 
			// FilesystemTypesPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "FilesystemTypesPage";
			this.Size = new System.Drawing.Size(420, 323);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.TypesGrid)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Row payload for the types column. It pairs a category with a localized name, and
		/// ToString returns that name so the text cell displays it.
		/// </summary>
		public class TypeGridItem
		{
			public readonly DetectCategoryType Category;
			public readonly string             Name;

			public TypeGridItem(DetectCategoryType type)
			{
				Category = type;
				// The resource key ends with the category's integer value.
				Name     = Common.ResourceManager.GetHeader("Nodes.FileType.Category" + (int)type);
			}

			public override string ToString()
			{
				return Name;
			}
		}
	}
}
