using System;
using P2CModel.Nodes.Storage.NEMX.Calendar;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.GridControls.NEMX.Calendar
{
    /// <summary>
    /// The row of an appointment: the message's cells, then its location, start, end and whether
    /// it recurs.
    /// </summary>
    public class NEMX_AppointmentGridItem : NEMX_MessageGridItem
    {
        private static readonly string strYes = Common.ResourceManager.GetHeader("Yes");
        private static readonly string strNo = Common.ResourceManager.GetHeader("No");

        public NEMX_AppointmentGridItem(INode node, IGridColumnsGenerator columnsGenerator)
            : base(node, columnsGenerator)
        {
        }

        protected override void FillData()
        {
            base.FillData();
            NEMX_AppointmentGridColumnsGenerator gen = (NEMX_AppointmentGridColumnsGenerator)columnsGenerator;
            NEMX_AppointmentNode appointment = (NEMX_AppointmentNode)node;
            row[gen.DataColumnLocation] = new DataValue(this, appointment.Location);
            row[gen.DataColumnStart] = new DateTimeValue(this, Date(appointment.Start));
            row[gen.DataColumnEnd] = new DateTimeValue(this, Date(appointment.End));
            row[gen.DataColumnRecurence] = new DataValue(this, appointment.IsRecurence ? strYes : strNo);
        }

        /// <summary>
        /// DateTime.MinValue stands for no date and is shown empty.
        /// </summary>
        private static object Date(DateTime dateTime)
        {
            return dateTime != DateTime.MinValue ? (object)dateTime : "";
        }
    }
}
