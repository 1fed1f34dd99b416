using System.Collections.Generic;
using CommanderControlLib.NodeControls.GridControls.DSCase;
using Elegant.Grid;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.GridControls
{
    /// <summary>
    /// A grid whose columns are the properties that the node names for its children
    /// (IGridNode.PropertiesColumnsNames), after the check box column and, unless only properties
    /// are shown, the name, type and storage columns. Each property's column is found by the key
    /// "property_" and the property's name.
    /// </summary>
    public class PropertiesGridColumnsGenerator : BaseGridColumnsGenerator
    {
        private const int defaultColumnWidth = 100;
        private readonly bool propertiesOnly;
        private readonly Dictionary<string, string> columnDataNameMap = new Dictionary<string, string>();

        public PropertiesGridColumnsGenerator(INode node)
            : this(node, false)
        {
        }

        public PropertiesGridColumnsGenerator(INode node, bool propertiesOnly)
            : base(node)
        {
            this.propertiesOnly = propertiesOnly;
            if (propertiesOnly)
            {
                columns.Clear();
                columns.Add(columnCheck);
                table.Columns.Clear();
                dataColumnCheck = table.Columns.Add(columnCheck.DataPropertyName, typeof(DataValue));
                imageColumn = "-1";
            }
            if (gridNode != null)
                FillColumnsWithProperties();
        }

        public override BaseGridItem CreateGridItem(INode node)
        {
            return new PropertiesGridItem(node, this, propertiesOnly);
        }

        /// <summary>
        /// The data name of the column with the given key ("property_" and the header), or null.
        /// </summary>
        public string FindColumnDataName(string headerText)
        {
            string dataName;
            lock (columnDataNameMap)
                columnDataNameMap.TryGetValue(headerText, out dataName);
            return dataName;
        }

        protected virtual void FillColumnsWithProperties()
        {
            foreach (string name in gridNode.PropertiesColumnsNames)
                AddPropertyColumn(name);
        }

        protected void AddPropertyColumn(string headerText)
        {
            Column c = new Column();
            c.HeaderText = headerText;
            c.Width = defaultColumnWidth;
            c.MinimumWidth = 30;
            c.DataPropertyName = columns.Count.ToString();
            TextCellStyle style = (TextCellStyle)c.CellStyles[typeof(TextCellStyle)];
            style.AllowEdit = false;
            style.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            style.CustomContentViewerType = typeof(GridItemContentViewer);
            columns.Add(c);
            table.Columns.Add(c.DataPropertyName, typeof(DataValue));
            lock (columnDataNameMap)
                columnDataNameMap["property_" + headerText] = c.DataPropertyName;
        }
    }
}
