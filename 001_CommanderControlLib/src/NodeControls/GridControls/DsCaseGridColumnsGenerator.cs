/*
 * Builds the column layout for a grid of case nodes. It starts with a check column and an
 * attachment column with an image header, then adds one read-only text column per property name
 * the node supplies. Each grid column is paired with a DataValue-typed DataTable column named by
 * its DataPropertyName, which is the column's position as a string. A map from "property_" plus
 * the header text to that name lets FindColumnDataName resolve a property's data column. The
 * constructor builds all of this, and CreateGridItem binds each item back to this generator.
 */
using System.Collections.Generic;
using System.Data;
using CommanderControlLib.NodeControls.GridControls.ContentViewers;
using CommanderControlLib.NodeControls.GridControls.DSCase;
using Elegant.Grid;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.GridControls
{
    internal class DsCaseGridColumnsGenerator : BaseGridColumnsGenerator
    {
        #region Fields

        // Columns
        protected Column columnAttach;

        // DataTable's columns.
        protected DataColumn dataColumnAttach;

        /// <summary>
        /// Keys are "property_" plus header text and values are data column names. Entries are
        /// added with Add, so two properties with the same header text make Add throw.
        /// </summary>
        private readonly Dictionary<string, string> columnDataNameMap = new Dictionary<string, string>();
        private readonly int defaultColumnWidth = 100;

        #endregion Fields

        #region Public Constructors

        public DsCaseGridColumnsGenerator(INode node) : base(node)
        {
            imageColumn = "-1";
            FillColumnsWithProperties();
        }

        #endregion Public Constructors

        #region Public Properties

        public DataColumn DataColumnAttach
        {
            get
            {
                return dataColumnAttach;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public override BaseGridItem CreateGridItem(INode node)
        {
            return new DsCaseGridItem(node, this);
        }

        /// <summary>
        /// Find DataPropertyName by the column's lookup key.
        /// </summary>
        public string FindColumnDataName(string headerText)
        {
            // If the key is absent, TryGetValue leaves dataName null, so callers get null. The key
            // must include the "property_" prefix, not the bare header.
            string dataName = null;
            lock (columnDataNameMap)
            {
                columnDataNameMap.TryGetValue(headerText, out dataName);
            }
            return dataName;
        }

        #endregion Public Methods

        #region Protected Methods

        protected void FillColumnsWithProperties()
        {
            // Grid columns and DataTable columns are cleared and rebuilt together so that each
            // grid column keeps a matching table column.
            columns.Clear();

            // Attach header.
            columnAttach = new ImageHeaderColumn(ImageKeeper.GetIconIndex("attach"));
            var attachInnerCellStyle = columnAttach.CellStyles[typeof(TextCellStyle)] as TextCellStyle;
            attachInnerCellStyle.CustomContentViewerType = typeof(GridAttachContentViewer);

            // Columns and DataTable's columns.
            columnCheck.DataPropertyName = "0";
            columnAttach.DataPropertyName = "1";
            columnAttach.HeaderText = ResourceManager.GetHeader("AttachContent.Attachments");
            columns.Add(columnCheck);
            columnCheck.Width = 32;
            columnAttach.Width = 32;
            columns.Add(columnAttach);

            table.Columns.Clear();
            // Table column names equal the grid columns' DataPropertyName values, "0" and "1"
            // here, which ties each cell value to its column.
            dataColumnCheck = table.Columns.Add(columnCheck.DataPropertyName, typeof(DataValue));
            dataColumnAttach = table.Columns.Add(columnAttach.DataPropertyName, typeof(DataValue));

            // Work with custom columns.
            int currentColumnIndex = columns.Count;
            // Numbering continues from the current column count. After the check and attachment
            // columns that count is 2, so the first property column gets "2" and the next gets
            // "3".
            foreach (var headerText in gridNode.PropertiesColumnsNames)
            {
                AddPropertyColumn(headerText, currentColumnIndex.ToString());
                ++currentColumnIndex;
            }
        }

        protected void AddPropertyColumn(string headerText, string dataPropertyName)
        {
            Column c = new Column();
            c.HeaderText = headerText;
            c.Width = defaultColumnWidth;
            c.MinimumWidth = 30;
            c.DataPropertyName = dataPropertyName;
            var innerCellStyle = c.CellStyles[typeof(TextCellStyle)] as TextCellStyle;
            innerCellStyle.AllowEdit = false;
            innerCellStyle.SelectedTextColor = System.Drawing.Color.White;
            innerCellStyle.TextColor = System.Drawing.Color.Black;
            innerCellStyle.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            (innerCellStyle).CustomContentViewerType = typeof(GridItemContentViewer);

            columns.Add(c);
            // The table column is added in the same step as the grid column so their names match.
            table.Columns.Add(c.DataPropertyName, typeof(DataValue));
            lock (columnDataNameMap)
            {
                columnDataNameMap.Add("property_" + c.HeaderText, c.DataPropertyName);
            }
        }

        #endregion Protected Methods
    }
}
