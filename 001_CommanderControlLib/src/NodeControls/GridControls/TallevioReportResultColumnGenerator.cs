using System.Data;
using Elegant.Grid;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.GridControls
{
    /// <summary>
    /// Grid of results found by a Tallevio hash database: the index result columns and the MD5
    /// that matched.
    /// </summary>
    public class TallevioReportResultColumnGenerator : IndexResultGridColumnGenerator
    {
        protected Column columnMD5 = new Column();

        public DataColumn DataColumnMD5 { get; private set; }

        public TallevioReportResultColumnGenerator(INode node)
            : base(node)
        {
            DataColumnMD5 = AddColumn(columnMD5, "MD5");
            columnMD5.HeaderText = "MD5";
            columnMD5.Width = 250;
        }
    }
}
