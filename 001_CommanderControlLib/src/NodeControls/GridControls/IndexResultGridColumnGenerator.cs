using System.Data;
using Elegant.Grid;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.GridControls
{
    /// <summary>
    /// Grid of index (report) results: the base columns, then size and the three file times read
    /// from the case database.
    /// </summary>
    public class IndexResultGridColumnGenerator : BaseGridColumnsGenerator
    {
        protected Column columnSize = new Column();
        protected Column columnCreationTime = new Column();
        protected Column columnLastAccessTime = new Column();
        protected Column columnLastModificationTime = new Column();

        public DataColumn DataColumnSize { get; private set; }
        public DataColumn DataColumnCreationTime { get; private set; }
        public DataColumn DataColumnLastAccessTime { get; private set; }
        public DataColumn DataColumnLastModificationTime { get; private set; }

        public IndexResultGridColumnGenerator(INode node)
            : base(node)
        {
            DataColumnSize = AddColumn(columnSize, "Size");
            DataColumnCreationTime = AddColumn(columnCreationTime, "CreationTime");
            DataColumnLastAccessTime = AddColumn(columnLastAccessTime, "LastAccessTime");
            DataColumnLastModificationTime = AddColumn(columnLastModificationTime, "LastModificationTime");
        }

        /// <summary>
        /// Appends a column with a header from "ReportsWizard.FilesPropertiesPage.CommonProperties."
        /// + name, and its table column.
        /// </summary>
        protected DataColumn AddColumn(Column column, string name)
        {
            column.HeaderText = ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.CommonProperties." + name);
            column.Width = 130;
            column.DataPropertyName = columns.Count.ToString();
            columns.Add(column);
            return table.Columns.Add(column.DataPropertyName, typeof(DataValue));
        }

        public override BaseGridItem CreateGridItem(INode node)
        {
            if (node is P2CModel.Nodes.Types.IndexResultNode)
                return new IndexResultGridItem(node, this);
            return base.CreateGridItem(node);
        }
    }
}
