using P2CModel.Nodes.Types;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.GridControls
{
    /// <summary>
    /// Row of an index result: the base cells, then its size and file times (and, in a Tallevio
    /// grid, its MD5).
    /// </summary>
    public class IndexResultGridItem : BaseGridItem
    {
        public IndexResultGridItem(INode node, IGridColumnsGenerator columnsGenerator)
            : base(node, columnsGenerator)
        {
        }

        protected override void FillData()
        {
            base.FillData();
            IndexResultGridColumnGenerator gen = (IndexResultGridColumnGenerator)columnsGenerator;
            IndexResultNode result = (IndexResultNode)node;
            row[gen.DataColumnSize] = new DataValue(this, result.Size);
            row[gen.DataColumnCreationTime] = new DateTimeValue(this, result.CreationTime);
            row[gen.DataColumnLastAccessTime] = new DateTimeValue(this, result.LastAccessTime);
            row[gen.DataColumnLastModificationTime] = new DateTimeValue(this, result.LastModificationTime);
            TallevioReportResultColumnGenerator tallevio = gen as TallevioReportResultColumnGenerator;
            if (tallevio != null)
                row[tallevio.DataColumnMD5] = new DataValue(this, result.IndexResult.MD5 ?? "");
        }
    }
}
