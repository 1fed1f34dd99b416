/*
 * A report wizard page where the user picks which file properties go into the report, grouped by
 * file-system category. The constructor builds a category grid and, for each category, a set of
 * check-box rows kept in categoryToRows; focusing a category swaps that set into PropertiesGrid,
 * so checks survive moving between categories. LoadSettings checks rows from the wizard's saved
 * settings, or a default set, and FillData copies the checked names and the option check boxes
 * into the public fields. Date filters come from a dialog and are kept only when no range starts
 * after it ends.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using P2CModel.NodesLogic;
using P2CModel.Reports;
using P2CModel.Resources;
using P2CModel.Tasks.Helpers;
using System.Drawing;
using Elegant.Grid;
using CommanderControlLib.NodeControls.GridControls.ContentViewers;

namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
	public partial class FilesPropertiesPage : ReportBasePage
	{
		#region [ Constructors and destructor ]

		public FilesPropertiesPage()
		{
			InitializeComponent();

			HeaderTitle = Common.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.HeaderTitle");
			HeaderText = Common.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.HeaderText");
			// The list item text is the page title with " - " in front of it.
			ListViewItemText = " - " + Common.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.HeaderTitle");

			// TITLES
			Common.GetHeaderFromResources(
				"ReportsWizard.FilesPropertiesPage.",
				labelProperties,
				checkBoxIncludeGraphics,
				checkBoxExifInfo,
				checkBoxIncludeAttr,
				checkBoxFilters,
				buttonFilters);
			// The focus handler fills PropertiesGrid, so it is attached before the first category
			// row is focused further down.
			CategoryGrid.FocusedCellChanged +=new CellEventHandler(CategoryGrid_FocusedCellChanged);
			// The handler is attached to MouseDown, but it posts its work with BeginInvoke, so the
			// header check state is worked out after the grid has handled the click.
			PropertiesGrid.MouseDown += new MouseEventHandler(PropertiesGrid_MouseUp);

			// Categories appear in the grid in the order added here. Each row stores the localized
			// header text, not the key, so the lists that FillData fills hold display text.
			AddCategory(CommonCategoryName, new String[]{
				"ReportsWizard.FilesPropertiesPage.CommonProperties.Size",
				"ReportsWizard.FilesPropertiesPage.CommonProperties.CreationTime",
				"ReportsWizard.FilesPropertiesPage.CommonProperties.LastAccessTime",
				"ReportsWizard.FilesPropertiesPage.CommonProperties.LastModificationTime",
				"ReportsWizard.FilesPropertiesPage.CommonProperties.Name",
				"ReportsWizard.FilesPropertiesPage.CommonProperties.ReadOnly",
				"ReportsWizard.FilesPropertiesPage.CommonProperties.Deleted",
				"ReportsWizard.FilesPropertiesPage.CommonProperties.AllocatedLength",
				"ReportsWizard.FilesPropertiesPage.CommonProperties.Directory",
				"ReportsWizard.FilesPropertiesPage.CommonProperties.Archive",
				"ReportsWizard.FilesPropertiesPage.CommonProperties.Hidden",
			});

			// These keys use a different prefix from the common ones but are resolved through the
			// same GetHeader call.
			AddCategory(HFSCategoryName, new String[]{
				"Properties.HFS.general_phisical_size",
				"Properties.HFS.general_start_cluster",
				"Properties.HFS.file_creator",
				"Properties.HFS.file_id",
				"Properties.HFS.file_type",
				"Properties.HFS.invisible",
				"Properties.HFS.locked",
				"Properties.HFS.name_locked",
				"Properties.HFS.BSD_GID",
				"Properties.HFS.BSD_UID",
				"Properties.HFS.BSD_security"
			});

			AddCategory(FSCategoryName, new String[]{
				"Properties.FS.cluster"
			});

			AddCategory(NTFSCategoryName, new String[]{
				"Properties.NTFS.complete_size",
				"Properties.NTFS.compressed",
				"Properties.NTFS.mft_number",
				"Properties.NTFS.encrypted",
				"Properties.NTFS.last_change_time",
				"Nodes.Properties.FileAttributes.NotContentIndexed",
				"Nodes.Properties.FileAttributes.Offline",
				"Properties.NTFS.dos",
				"Properties.NTFS.is_link",
				"Nodes.Properties.FileAttributes.SparseFile",
				"Properties.NTFS.namespace"
			});

			AddCategory(FATCategoryName, new String[]{
			    "Properties.FAT.short_name",
				"Properties.FAT.check_sum",
			    "Properties.FAT.cluster",
                "Properties.FAT.is_recursive"
			});

			AddCategory(ExtCategoryName, new string[]
			    {
                    "Properties.EXT.is_recursive"
			    });

            // Property names are read-only, so the Include check is the only cell the user can
            // change.
            columnProperties.AllowEditing = false;

			// Focusing the first category shows its properties at start instead of an empty right
			// grid.
			if (CategoryGrid.Rows.Count > 0)
			{
				DataRow firstRow = CategoryGrid.Rows[0] as DataRow;
				if (firstRow != null)
				{
					firstRow.Cells[CategoryGrid.Columns[0]].Focus();
				}
			}


			// УСТАНАВЛИВАЕМ ПАРАМЕТРЫ ПОИСКА 
			if (Common.Config.ReportSettings != null && Common.Config.ReportSettings.SearchFilters != null &&
			    CheckDateTimeFilters(Common.Config.ReportSettings.SearchFilters))
			{
				// Saved filters are used only when every range is valid; otherwise SearchFilters
				// stays an empty list.
				SearchFilters = Common.Config.ReportSettings.SearchFilters;
			}
		}



		#endregion


		#region [ Private static fields ]

		/// <summary>
		/// These localized names are both the text shown in CategoryGrid and the keys into
		/// categoryToRows. If two of them resolve to the same text, the second AddCategory throws
		/// on the duplicate dictionary key.
		/// </summary>
		private static string CommonCategoryName = Common.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.CommonProperties");

		private static string FSCategoryName = Common.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.FSObjectProperties");

		private static string FATCategoryName = Common.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.FATProperties");

		private static string HFSCategoryName = Common.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.HFSProperties");
		
		private static string NTFSCategoryName = Common.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.NTFSProperties");

        private static string ExtCategoryName = Common.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.ExtFileProperties");

		#endregion
		#region [ Public properties ]

		/// <summary>
		/// FillData sets these from the check boxes.
		/// </summary>
		public bool UseFilters;
		public bool FSIncludeGraphix;
        public bool FSIncludeExifInfo;
		public bool FSIncludeAttr;

		#endregion
		#region [ Public fields ]

		/// <summary>
		/// FillData appends the checked display names to these lists without clearing them, so each
		/// call adds the checked names again.
		/// </summary>
		public List<string> CommonFSPropertiesToAdd = new List<string>();
		public List<string> FSHfsInfoPropertiesToAdd = new List<string>();
		public List<string> FSExtInfoPropertiesToAdd = new List<string>();
		public List<string> NTFSInfoPropertiesToAdd = new List<string>();
		public List<string> FATInfoPropertiesToAdd = new List<string>();
		public List<string> FSInfoPropertiesToAdd = new List<string>();

		/// <summary>
		/// Replaced as a whole by the filters dialog or by the saved settings, never edited in
		/// place.
		/// </summary>
		public List<DateTimeFilter> SearchFilters = new List<DateTimeFilter>();
		
		#endregion

		#region [ Private fields ]
	    /// <summary>
	    /// Each category's rows stay here while another category is shown, which keeps their
	    /// Include values between switches.
	    /// </summary>
	    private Dictionary<string, RowCollection> categoryToRows = new Dictionary<string, RowCollection>();
		#endregion



		private void checkBoxFilters_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				buttonFilters.Enabled = checkBoxFilters.Checked;

			}
			catch (Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		/// <summary>
		/// Shows the rows of the focused category in PropertiesGrid; a non-text cell or an unknown
		/// name leaves the grid as it is.
		/// </summary>
		private void CategoryGrid_FocusedCellChanged(object sender, CellEventArgs e)
		{
			try
			{
				TextCell category = CategoryGrid.FocusedCell as TextCell;
				if (category == null)
				{
					return;
				}

				// The category cell's value is the name that AddCategory stored, so it matches a
				// dictionary key.
				var categoryName = (string)category.DataValue;

				RowCollection categoryProperties = null;
				categoryToRows.TryGetValue(categoryName, out categoryProperties);
				if (categoryProperties == null)
				{
					return;
				}

				try
				{
					// EndUpdate in finally releases the grid even if clearing or adding rows
					// throws.
					PropertiesGrid.BeginUpdate();
					// Only the grid's display list is cleared; the same row objects are still held
					// in categoryToRows and are added back when their category is focused again.
					PropertiesGrid.Rows.Clear();



					PropertiesGrid.Rows.AddRange(categoryProperties);
					// The header check box is recomputed for the rows now shown.
					columnInclude.UpdateCheckState(PropertiesGrid);
				}
				finally
				{
					PropertiesGrid.EndUpdate();
				}
			}
			catch (Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		/// <summary>
		/// A click may toggle an Include check; once it is applied, the header check box follows the rows.
		/// </summary>
		private void PropertiesGrid_MouseUp(object sender, MouseEventArgs e)
		{
			// Invalidate(true) repaints the grid and its child controls, so the new header state
			// is drawn.
			PropertiesGrid.BeginInvoke((MethodInvoker)delegate { columnInclude.UpdateCheckState(PropertiesGrid); PropertiesGrid.Invalidate(true); });
		}

		/// <summary>
		/// Checking or unchecking a node gives its direct children the same state; deeper nodes are
		/// left unchanged.
		/// </summary>
		private void treeViewProperties_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			try
			{
				foreach (TreeNode node in e.Node.Nodes)
				{
					node.Checked = e.Node.Checked;
				}
			}
			catch (Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		private void buttonFilters_Click(object sender, EventArgs e)
		{
			try
			{
				ReportFiltersDateForm dateForm = new ReportFiltersDateForm(reportWizard);
				
				if (dateForm.ShowDialog(this) == DialogResult.OK)
				{
					List<DateTimeFilter> list = dateForm.GetData();
					// When a range is invalid, the error is shown and the previous SearchFilters
					// are kept.
					if (CheckDateTimeFilters(list))
					{
						SearchFilters = list;
					}
					else
					{
						MessageBox.Show(this, 
                            Common.ResourceManager.GetMessage("WrongFiltersDate.DateRangeError"), 
                            Common.ResourceManager.GetHeader("Error"), 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);
					}
				}
			}
			catch (Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		/// <summary>
		/// Returns false as soon as one filter's From is later than its To. Equal bounds pass, and
		/// an empty list returns true.
		/// </summary>
		private bool CheckDateTimeFilters(List<DateTimeFilter> filters)
		{
            foreach (var filter in filters)
            {
                if (filter.From > filter.To)
                    return false;
            }
            return true;
		}

		/// <summary>
		/// Adds one category row and builds a RowCollection for PropertiesGrid with one unchecked
		/// row per property key, labeled with its localized header.
		/// </summary>
		private void AddCategory(string name, String[] properties)
		{
			DataRow CategoryRow = CategoryGrid.NewDataRow();
			CategoryRow.AddNewCell(
				typeof(TextCell),
				columnCategory).DataValue = name;

			List<String> propertiesList = new List<string>(properties);

			RowCollection rowSet = new RowCollection(PropertiesGrid);
			foreach (String prop in propertiesList)
			{
				DataRow Row = PropertiesGrid.NewDataRow();
				Row.AddNewCell(
					typeof(CheckBoxCell),
					columnInclude).DataValue = false;
				Row.AddNewCell(typeof(TextCell), columnProperties).DataValue = Common.ResourceManager.GetHeader(prop);
				rowSet.Add(Row);
			}
			// A duplicate name throws here, before the category row is added, so the grid never
			// shows a category without rows.
			categoryToRows.Add(name, rowSet);
			CategoryGrid.Rows.Add(CategoryRow);
		}

		/// <summary>
		/// Appends the display name of each row in the category whose Include value is true. Unlike
		/// SetPropertyChecked, the indexer throws for an unknown category.
		/// </summary>
		private void FillCategory(string categoryName, List<string> propList)
		{
			RowCollection categoryProperties = categoryToRows[categoryName];
			foreach (Row row in categoryProperties)
			{
				DataRow dataRow = row as DataRow;
				if (dataRow != null)
				{
					string propertyName = "";
					object check = false;

					GetPropertyValues(dataRow, out check, out propertyName);
					// A null value counts as unchecked; any other value must be a bool for the
					// cast to succeed.
					if (check != null && (bool)check)
					{
						propList.Add(propertyName);						
					}
				}
			}
		}

		private void GetPropertyValues(DataRow row, out object check, out string propertyName)
		{
			propertyName = row.Cells[columnProperties].DataValue as string;
			check = row.Cells[columnInclude].DataValue;
		}

		/// <summary>
		/// Only sets checks and never clears them, so rows that are already checked stay checked.
		/// </summary>
		private void LoadCategory(string categoryName, List<string> properties)
		{
			foreach (string prop in properties)
			{
				SetPropertyChecked(categoryName, prop);
			}
		}

		/// <summary>
		/// Finds the row by display text and checks only the first match. An unknown category or
		/// name is ignored.
		/// </summary>
		private void SetPropertyChecked(string categoryName, string property)
		{
			RowCollection categoryProperties = null;
			categoryToRows.TryGetValue(categoryName, out categoryProperties);
			if (categoryProperties == null)
			{
				return;
			}


			foreach (Row row in categoryProperties)
			{
				DataRow dataRow = row as DataRow;
				if (dataRow != null)
				{
					string propertyName = "";
					object check = false;

					GetPropertyValues(dataRow, out check, out propertyName);
					if (propertyName == property)
					{
						dataRow.Cells[columnInclude].DataValue = true;
						return;
					}
				}
			}
		}

		#region [ Overriden methods ]

		/// <summary>
		/// Graphics can be enabled only for TablePerDisk reports while the attributes box is
		/// enabled; the filter button is enabled only while its check box is both enabled and
		/// checked.
		/// </summary>
		public override void SetOptions()
		{
			checkBoxIncludeGraphics.Enabled =
				(reportWizard.ReportType == ReportTypes.TablePerDisk) &&
				checkBoxIncludeAttr.Enabled;

			buttonFilters.Enabled = checkBoxFilters.Enabled && checkBoxFilters.Checked;
		}

		// Отображает валидность данных на странице.
		public override void SetControlEnabling(bool enable)
		{
			base.SetControlEnabling(enable);
			tableLayoutMain.Enabled = enable;
			// Only the direct children of tableLayoutMain are switched; the nested layout panels
			// are among them and carry their contents.
			foreach (Control ctrl in tableLayoutMain.Controls)
			{
				ctrl.Enabled = enable;
			}
		}
        
		// Заполняет данные со страницы
		public override void FillData()
		{
			FSIncludeGraphix = checkBoxIncludeGraphics.Checked;
            FSIncludeExifInfo = checkBoxExifInfo.Checked;
			FSIncludeAttr = checkBoxIncludeAttr.Checked;
			UseFilters = checkBoxFilters.Checked;
			

			// Each call writes to its own list, so the order of these calls does not change the
			// result.
			FillCategory(CommonCategoryName, CommonFSPropertiesToAdd);
			FillCategory(ExtCategoryName, FSExtInfoPropertiesToAdd);
			FillCategory(FATCategoryName, FATInfoPropertiesToAdd);
			FillCategory(HFSCategoryName, FSHfsInfoPropertiesToAdd);
			FillCategory(NTFSCategoryName, NTFSInfoPropertiesToAdd);
			FillCategory(FSCategoryName, FSInfoPropertiesToAdd);
		}

		public override void LoadSettings()
		{
			if (reportWizard.ReportSettings != null)
			{
				// When the file system is excluded, the grids and options are disabled, but the
				// saved checks below are still loaded.
				if (reportWizard.ReportSettings.IncludeFS == Including.Nothing)
				{
					PropertiesGrid.Enabled = false;
					CategoryGrid.Enabled = false;
					checkBoxIncludeGraphics.Enabled = false;
					labelProperties.Enabled = false;
					checkBoxIncludeAttr.Enabled = false;
				}

				LoadCategory(CommonCategoryName, reportWizard.ReportSettings.CommonFSPropertiesToAdd);
				LoadCategory(NTFSCategoryName, reportWizard.ReportSettings.NTFSInfoPropertiesToAdd);
				LoadCategory(FSCategoryName, reportWizard.ReportSettings.FSInfoPropertiesToAdd);
				LoadCategory(HFSCategoryName, reportWizard.ReportSettings.HFSInfoPropertiesToAdd);
				LoadCategory(FATCategoryName, reportWizard.ReportSettings.FATInfoPropertiesToAdd);
				LoadCategory(ExtCategoryName, reportWizard.ReportSettings.EXTInfoPropertiesToAdd);
				

				checkBoxExifInfo.Checked = reportWizard.ReportSettings.FSIncludeExifInfo;
				checkBoxIncludeGraphics.Checked = reportWizard.ReportSettings.FSIncludeGraphix;
				checkBoxIncludeAttr.Checked = reportWizard.ReportSettings.FSIncludeAttr;
				// Changing Checked raises CheckedChanged, which sets the filter button's enabled
				// state to match.
				checkBoxFilters.Checked = reportWizard.ReportSettings.FSUseFilters;
			}
			else
			{
				// These names must be resolved with GetHeader just as AddCategory did, because
				// SetPropertyChecked compares display text.
				SetPropertyChecked(CommonCategoryName, Common.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.CommonProperties.Size"));
				SetPropertyChecked(CommonCategoryName, Common.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.CommonProperties.CreationTime"));
				SetPropertyChecked(CommonCategoryName, Common.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.CommonProperties.LastAccessTime"));
				SetPropertyChecked(CommonCategoryName, Common.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.CommonProperties.LastModificationTime"));
			}
		}
		
		#endregion

		#region [ Designer code ]

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region [ Component Designer generated code ]

		/// <summary>
		/// The designer's container; Dispose releases it when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelProperties;
		private System.Windows.Forms.CheckBox checkBoxIncludeGraphics;
		private System.Windows.Forms.CheckBox checkBoxIncludeAttr;
		private System.Windows.Forms.CheckBox checkBoxFilters;
		private System.Windows.Forms.TableLayoutPanel tableLayoutSeparator;
		private System.Windows.Forms.Button buttonFilters;
		private UnboundGridControl PropertiesGrid;
		private UnboundGridControl CategoryGrid;
		private Column columnCategory;
		private TextCellStyle textCellStyle1;
		private CheckBoxHeaderColumn columnInclude;
		private System.Windows.Forms.TableLayoutPanel tableLayoutMain;
		private System.Windows.Forms.TableLayoutPanel tableLayoutFilters;
		private CheckBox checkBoxExifInfo;
		private System.Windows.Forms.TableLayoutPanel tableLayoutGridProperties;
		private Column columnProperties;
		private TextCellStyle textCellStyle2;

		/// <summary>
		/// Builds and lays out the controls. buttonFilters starts disabled and
		/// checkBoxIncludeGraphics starts checked; LoadSettings and SetOptions then change these
		/// defaults. columnInclude is created with PropertiesGrid as its grid.
		/// </summary>
		private void InitializeComponent()
		{
			this.CategoryGrid = new Elegant.Grid.UnboundGridControl();
			this.columnCategory = new Elegant.Grid.Column();
			this.textCellStyle1 = new Elegant.Grid.TextCellStyle();
			this.checkBoxFilters = new System.Windows.Forms.CheckBox();
			this.labelProperties = new System.Windows.Forms.Label();
			this.tableLayoutSeparator = new System.Windows.Forms.TableLayoutPanel();
			this.checkBoxIncludeAttr = new System.Windows.Forms.CheckBox();
			this.checkBoxIncludeGraphics = new System.Windows.Forms.CheckBox();
			this.buttonFilters = new System.Windows.Forms.Button();
			this.tableLayoutMain = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutFilters = new System.Windows.Forms.TableLayoutPanel();
			this.checkBoxExifInfo = new System.Windows.Forms.CheckBox();
			this.tableLayoutGridProperties = new System.Windows.Forms.TableLayoutPanel();
			this.PropertiesGrid = new Elegant.Grid.UnboundGridControl();
			this.columnInclude = new CommanderControlLib.NodeControls.GridControls.ContentViewers.CheckBoxHeaderColumn(this.PropertiesGrid);
			this.columnProperties = new Elegant.Grid.Column();
			this.textCellStyle2 = new Elegant.Grid.TextCellStyle();
			((System.ComponentModel.ISupportInitialize)(this.CategoryGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PropertiesGrid)).BeginInit();
			this.tableLayoutMain.SuspendLayout();
			this.tableLayoutFilters.SuspendLayout();
			this.SuspendLayout();
			// 
			// CategoryGrid
			// 
			this.CategoryGrid.AllowColumnReordering = false;
			this.CategoryGrid.AllowColumnResizing = false;
			this.CategoryGrid.AutoHideVerticalScrollBar = false;
			this.CategoryGrid.Columns.AddRange(new Elegant.Grid.Column[] {
            this.columnCategory});
			this.CategoryGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CategoryGrid.DockRepositionExpected = false;
			this.CategoryGrid.FocusedCell = null;
			this.CategoryGrid.HeaderLeftHoveredCustomGlyphName = null;
			this.CategoryGrid.HeaderLeftNormalCustomGlyphName = null;
			this.CategoryGrid.HeaderRightHoveredCustomGlyphName = null;
			this.CategoryGrid.HeaderRightNormalCustomGlyphName = null;
			this.CategoryGrid.HorizontalScrollBarEnabled = false;
			this.CategoryGrid.HorizontalScrollBarHeight = -1;
			this.CategoryGrid.HorizontalScrollBarLargeChange = 178;
			this.CategoryGrid.HorizontalScrollBarMaximum = 200;
			this.CategoryGrid.HorizontalScrollBarSmallChange = 1;
			this.CategoryGrid.HorizontalScrollBarValue = 0;
			this.CategoryGrid.HorizontalScrollBarVisible = false;
			this.CategoryGrid.HorizontalScrollingEnabled = false;
			this.CategoryGrid.Location = new System.Drawing.Point(9, 25);
			this.CategoryGrid.Name = "CategoryGrid";
			this.CategoryGrid.ShowHorizontalScrollBarButtons = true;
			this.CategoryGrid.ShowVerticalScrollBarButtons = true;
			this.CategoryGrid.Size = new System.Drawing.Size(198, 195);
			this.CategoryGrid.TabIndex = 17;
			this.CategoryGrid.VerticalScrollBarEnabled = false;
			this.CategoryGrid.VerticalScrollBarLargeChange = 1;
			this.CategoryGrid.VerticalScrollBarMaximum = 0;
			this.CategoryGrid.VerticalScrollBarSmallChange = 1;
			this.CategoryGrid.VerticalScrollBarValue = 0;
			this.CategoryGrid.VerticalScrollBarVisible = true;
			this.CategoryGrid.VerticalScrollBarWidth = -1;
			// 
			// columnCategory
			// 
			this.columnCategory.CellStyles.AddRange(new Elegant.Grid.CellStyle[] {
            this.textCellStyle1});
			this.columnCategory.DataPropertyName = "Category";
			this.columnCategory.HeaderText = "Category";
			this.columnCategory.MappingDisplayDataMember = null;
			this.columnCategory.MappingValueDataMember = null;
			this.columnCategory.Width = 200;
			// 
			// textCellStyle1
			// 
			this.textCellStyle1.AllowEdit = false;
			this.textCellStyle1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.textCellStyle1.TextColor = System.Drawing.SystemColors.WindowText;
			// 
			// checkBoxFilters
			// 
			this.checkBoxFilters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left));
			this.checkBoxFilters.AutoSize = true;
			this.checkBoxFilters.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxFilters.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.checkBoxFilters.Location = new System.Drawing.Point(3, 3);
			this.checkBoxFilters.Name = "checkBoxFilters";
			this.checkBoxFilters.Size = new System.Drawing.Size(107, 23);
			this.checkBoxFilters.TabIndex = 13;
			this.checkBoxFilters.Text = "checkBoxFilters";
			this.checkBoxFilters.UseVisualStyleBackColor = true;
			this.checkBoxFilters.CheckedChanged += new System.EventHandler(this.checkBoxFilters_CheckedChanged);
			// 
			// labelProperties
			// 
			this.labelProperties.AutoSize = true;
			this.labelProperties.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelProperties.Location = new System.Drawing.Point(6, 3);
			this.labelProperties.Margin = new System.Windows.Forms.Padding(3);
			this.labelProperties.Name = "labelProperties";
			this.labelProperties.Size = new System.Drawing.Size(76, 13);
			this.labelProperties.TabIndex = 15;
			this.labelProperties.Text = "labelProperties";
			// 
			// tableLayoutSeparator
			// 
			this.tableLayoutSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutSeparator.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
			this.tableLayoutSeparator.ColumnCount = 1;
			this.tableLayoutSeparator.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutSeparator.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutSeparator.Location = new System.Drawing.Point(6, 248);
			this.tableLayoutSeparator.Margin = new System.Windows.Forms.Padding(6, 3, 6, 3);
			this.tableLayoutSeparator.Name = "tableLayoutSeparator";
			this.tableLayoutSeparator.RowCount = 1;
			this.tableLayoutSeparator.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutSeparator.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutSeparator.Size = new System.Drawing.Size(408, 2);
			this.tableLayoutSeparator.TabIndex = 12;
			// 
			// checkBoxIncludeAttr
			// 
			this.checkBoxIncludeAttr.AutoSize = true;
			this.checkBoxIncludeAttr.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxIncludeAttr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkBoxIncludeAttr.Location = new System.Drawing.Point(6, 303);
			this.checkBoxIncludeAttr.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
			this.checkBoxIncludeAttr.Name = "checkBoxIncludeAttr";
			this.checkBoxIncludeAttr.Size = new System.Drawing.Size(131, 18);
			this.checkBoxIncludeAttr.TabIndex = 2;
			this.checkBoxIncludeAttr.Text = "checkBoxIncludeAttr";
			this.checkBoxIncludeAttr.UseVisualStyleBackColor = true;
			// 
			// checkBoxIncludeGraphics
			// 
			this.checkBoxIncludeGraphics.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxIncludeGraphics.AutoSize = true;
			this.checkBoxIncludeGraphics.Checked = true;
			this.checkBoxIncludeGraphics.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxIncludeGraphics.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxIncludeGraphics.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.checkBoxIncludeGraphics.Location = new System.Drawing.Point(6, 279);
			this.checkBoxIncludeGraphics.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
			this.checkBoxIncludeGraphics.Name = "checkBoxIncludeGraphics";
			this.checkBoxIncludeGraphics.Size = new System.Drawing.Size(411, 18);
			this.checkBoxIncludeGraphics.TabIndex = 0;
			this.checkBoxIncludeGraphics.Text = "checkBoxIncludeGraphics";
			this.checkBoxIncludeGraphics.UseVisualStyleBackColor = true;
			// 
			// buttonFilters
			// 
			this.buttonFilters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonFilters.Enabled = false;
			this.buttonFilters.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonFilters.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonFilters.Location = new System.Drawing.Point(329, 3);
			this.buttonFilters.Name = "buttonFilters";
			this.buttonFilters.Size = new System.Drawing.Size(82, 23);
			this.buttonFilters.TabIndex = 14;
			this.buttonFilters.Text = "buttonFilters";
			this.buttonFilters.UseVisualStyleBackColor = true;
			this.buttonFilters.Click += new System.EventHandler(this.buttonFilters_Click);
			// 
			// tableLayoutMain
			// 
			this.tableLayoutMain.ColumnCount = 1;
			this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutMain.Controls.Add(this.labelProperties, 0, 0);
			this.tableLayoutMain.Controls.Add(this.checkBoxIncludeAttr, 0, 6);
			this.tableLayoutMain.Controls.Add(this.checkBoxIncludeGraphics, 0, 5);
			this.tableLayoutMain.Controls.Add(this.tableLayoutSeparator, 0, 3);
			this.tableLayoutMain.Controls.Add(this.tableLayoutFilters, 0, 2);
			this.tableLayoutMain.Controls.Add(this.checkBoxExifInfo, 0, 4);
			this.tableLayoutMain.Controls.Add(this.tableLayoutGridProperties, 0, 1);
			this.tableLayoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutMain.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutMain.Name = "tableLayoutMain";
			this.tableLayoutMain.RowCount = 7;
			this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutMain.Size = new System.Drawing.Size(420, 323);
			this.tableLayoutMain.TabIndex = 1;
			// 
			// tableLayoutFilters
			// 
			this.tableLayoutFilters.ColumnCount = 2;
			this.tableLayoutFilters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 78.91157F));
			this.tableLayoutFilters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.08844F));
			this.tableLayoutFilters.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 79F));
			this.tableLayoutFilters.Controls.Add(this.checkBoxFilters, 0, 0);
			this.tableLayoutFilters.Controls.Add(this.buttonFilters, 2, 0);
			this.tableLayoutFilters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutFilters.Location = new System.Drawing.Point(3, 213);
			this.tableLayoutFilters.Name = "tableLayoutFilters";
			this.tableLayoutFilters.RowCount = 1;
			this.tableLayoutFilters.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutFilters.Size = new System.Drawing.Size(414, 29);
			this.tableLayoutFilters.TabIndex = 13;
			// 
			// checkBoxExifInfo
			// 
			this.checkBoxExifInfo.AutoSize = true;
			this.checkBoxExifInfo.Location = new System.Drawing.Point(6, 256);
			this.checkBoxExifInfo.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
			this.checkBoxExifInfo.Name = "checkBoxExifInfo";
			this.checkBoxExifInfo.Size = new System.Drawing.Size(109, 17);
			this.checkBoxExifInfo.TabIndex = 16;
			this.checkBoxExifInfo.Text = "checkBoxExifInfo";
			this.checkBoxExifInfo.UseVisualStyleBackColor = true;
			// 
			// tableLayoutGridProperties
			// 
			this.tableLayoutGridProperties.ColumnCount = 2;
			this.tableLayoutGridProperties.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutGridProperties.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutGridProperties.Controls.Add(this.CategoryGrid, 0, 0);
			this.tableLayoutGridProperties.Controls.Add(this.PropertiesGrid, 1, 0);
			this.tableLayoutGridProperties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutGridProperties.Location = new System.Drawing.Point(3, 22);
			this.tableLayoutGridProperties.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.tableLayoutGridProperties.Name = "tableLayoutGridProperties";
			this.tableLayoutGridProperties.RowCount = 1;
			this.tableLayoutGridProperties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutGridProperties.Size = new System.Drawing.Size(414, 185);
			this.tableLayoutGridProperties.TabIndex = 17;
			// 
			// PropertiesGrid
			// 
			this.PropertiesGrid.AllowColumnReordering = false;
			this.PropertiesGrid.AllowColumnResizing = false;
			this.PropertiesGrid.AutoHideVerticalScrollBar = false;
			this.PropertiesGrid.Columns.AddRange(new Elegant.Grid.Column[] {
            this.columnInclude,
            this.columnProperties});
			this.PropertiesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PropertiesGrid.DockRepositionExpected = false;
			this.PropertiesGrid.FocusedCell = null;
			this.PropertiesGrid.HeaderLeftHoveredCustomGlyphName = null;
			this.PropertiesGrid.HeaderLeftNormalCustomGlyphName = null;
			this.PropertiesGrid.HeaderRightHoveredCustomGlyphName = null;
			this.PropertiesGrid.HeaderRightNormalCustomGlyphName = null;
			this.PropertiesGrid.HorizontalScrollBarEnabled = false;
			this.PropertiesGrid.HorizontalScrollBarHeight = -1;
			this.PropertiesGrid.HorizontalScrollBarLargeChange = 178;
			this.PropertiesGrid.HorizontalScrollBarMaximum = 200;
			this.PropertiesGrid.HorizontalScrollBarSmallChange = 1;
			this.PropertiesGrid.HorizontalScrollBarValue = 0;
			this.PropertiesGrid.HorizontalScrollBarVisible = false;
			this.PropertiesGrid.HorizontalScrollingEnabled = false;
			this.PropertiesGrid.Location = new System.Drawing.Point(213, 25);
			this.PropertiesGrid.Name = "PropertiesGrid";
			this.PropertiesGrid.ShowHorizontalScrollBarButtons = true;
			this.PropertiesGrid.ShowVerticalScrollBarButtons = true;
			this.PropertiesGrid.Size = new System.Drawing.Size(198, 195);
			this.PropertiesGrid.TabIndex = 16;
			this.PropertiesGrid.VerticalScrollBarEnabled = false;
			this.PropertiesGrid.VerticalScrollBarLargeChange = 1;
			this.PropertiesGrid.VerticalScrollBarMaximum = 0;
			this.PropertiesGrid.VerticalScrollBarSmallChange = 1;
			this.PropertiesGrid.VerticalScrollBarValue = 0;
			this.PropertiesGrid.VerticalScrollBarVisible = true;
			this.PropertiesGrid.VerticalScrollBarWidth = -1;
			// 
			// columnInclude
			// 
			this.columnInclude.Align = System.Drawing.ContentAlignment.MiddleLeft;
			this.columnInclude.bCheckAll = false;
			this.columnInclude.CellType = typeof(Elegant.Grid.CheckBoxCell);
			this.columnInclude.CheckAll = P2CModel.NodesLogic.NodeCheckState.Unchecked;
			this.columnInclude.DataPropertyName = "Include";
			this.columnInclude.FillWeight = 60F;
			this.columnInclude.HeaderText = "Include";
			this.columnInclude.MappingDisplayDataMember = null;
			this.columnInclude.MappingValueDataMember = null;
			this.columnInclude.ShowText = true;
			this.columnInclude.Width = 60;
			// 
			// columnProperties
			// 
			this.columnProperties.AllowResizing = false;
			this.columnProperties.AllowSorting = false;
			this.columnProperties.CellStyles.AddRange(new Elegant.Grid.CellStyle[] {
            this.textCellStyle2});
			this.columnProperties.DataPropertyName = "Properties";
			this.columnProperties.FillWeight = 140F;
			this.columnProperties.HeaderText = "Properties";
			this.columnProperties.MappingDisplayDataMember = null;
			this.columnProperties.MappingValueDataMember = null;
			this.columnProperties.Width = 140;
			// 
			// textCellStyle2
			// 
			this.textCellStyle2.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.textCellStyle2.TextColor = System.Drawing.SystemColors.WindowText;
			// 
			// FilesPropertiesPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.tableLayoutMain);
			this.Name = "FilesPropertiesPage";
			this.Size = new System.Drawing.Size(420, 323);
			this.tableLayoutMain.ResumeLayout(false);
			this.tableLayoutMain.PerformLayout();
			this.tableLayoutFilters.ResumeLayout(false);
			this.tableLayoutFilters.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.CategoryGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PropertiesGrid)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		#endregion
	}
}
