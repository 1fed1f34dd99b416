using System.Data;
using Elegant.Grid;
using P2CModel.Nodes.Storage.NEMX.Calendar;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.GridControls.NEMX.Calendar
{
    /// <summary>
    /// The grid of a calendar: the mail folder's columns, with the location, start, end and
    /// recurrence of each appointment after its subject.
    /// </summary>
    public class NEMX_AppointmentGridColumnsGenerator : NEMX_FolderGridColumnsGenerator
    {
        protected Column columnLocation = new Column();
        protected Column columnStart = new Column();
        protected Column columnEnd = new Column();
        protected Column columnRecurence = new Column();

        protected DataColumn dataColumnLocation;
        protected DataColumn dataColumnStart;
        protected DataColumn dataColumnEnd;
        protected DataColumn dataColumnRecurence;

        public NEMX_AppointmentGridColumnsGenerator(INode node)
            : base(node)
        {
            Column[] added = { columnLocation, columnStart, columnEnd, columnRecurence };
            string[] headers = { "Location", "Start", "End", "Recurence" };
            int at = columns.IndexOf(columnSubject) + 1;
            for (int i = 0; i < added.Length; i++)
            {
                added[i].HeaderText = ResourceManager.GetHeader("EmailView.column" + headers[i]);
                added[i].Width = i == 0 ? 150 : 120;
                added[i].DataPropertyName = (columns.Count + i).ToString();
                columns.Insert(at + i, added[i]);
            }
            dataColumnLocation = table.Columns.Add(columnLocation.DataPropertyName, typeof(DataValue));
            dataColumnStart = table.Columns.Add(columnStart.DataPropertyName, typeof(DataValue));
            dataColumnEnd = table.Columns.Add(columnEnd.DataPropertyName, typeof(DataValue));
            dataColumnRecurence = table.Columns.Add(columnRecurence.DataPropertyName, typeof(DataValue));
        }

        public DataColumn DataColumnLocation { get { return dataColumnLocation; } }
        public DataColumn DataColumnStart { get { return dataColumnStart; } }
        public DataColumn DataColumnEnd { get { return dataColumnEnd; } }
        public DataColumn DataColumnRecurence { get { return dataColumnRecurence; } }

        public override BaseGridItem CreateGridItem(INode node)
        {
            if (node is NEMX_AppointmentNode)
                return new NEMX_AppointmentGridItem(node, this);
            return base.CreateGridItem(node);
        }
    }
}
