using System.Data;
using CommanderControlLib.NodeControls.GridControls.ContentViewers;
using Elegant.Grid;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.GridControls.NEMX
{
    /// <summary>
    /// The grid of a mail folder's messages: check box, priority, message class, flag,
    /// attachments, subject, sender, recipients, the creation, sent, received, modification and
    /// deletion dates, size and further information. Messages get message rows; the "item"
    /// parameter of a URL shows that message's content.
    /// </summary>
    public class NEMX_FolderGridColumnsGenerator : BaseGridColumnsGenerator
    {
        protected Column columnPriority = new Column();
        protected Column columnMessageClass = new Column();
        protected Column columnFlag = new Column();
        protected Column columnAttach = new Column();
        protected Column columnSubject = new Column();
        protected Column columnFrom = new Column();
        protected Column columnTo = new Column();
        protected Column columnCreated = new Column();
        protected Column columnSent = new Column();
        protected Column columnReceived = new Column();
        protected Column columnLastModified = new Column();
        protected Column columnDeleted = new Column();
        protected Column columnSize = new Column();
        protected Column columnInfo = new Column();

        protected DataColumn dataColumnPriority;
        protected DataColumn dataColumnMessageClass;
        protected DataColumn dataColumnFlag;
        protected DataColumn dataColumnAttach;
        protected DataColumn dataColumnSubject;
        protected DataColumn dataColumnFrom;
        protected DataColumn dataColumnTo;
        protected DataColumn dataColumnCreated;
        protected DataColumn dataColumnSent;
        protected DataColumn dataColumnReceived;
        protected DataColumn dataColumnLastModified;
        protected DataColumn dataColumnDeleted;
        protected DataColumn dataColumnSize;
        protected DataColumn dataColumnInfo;

        public NEMX_FolderGridColumnsGenerator(INode node)
            : base(node)
        {
            columns.Clear();
            Column[] all = { columnCheck, columnPriority, columnMessageClass, columnFlag, columnAttach, columnSubject, columnFrom, columnTo,
                columnCreated, columnSent, columnReceived, columnLastModified, columnDeleted, columnSize, columnInfo };
            string[] headers = { null, "Priority", "MessageClass", "Flag", "Attach", "Subject", "From", "To",
                "Created", "Sent", "Received", "LastModified", "Deleted", "Size", "Info" };
            for (int i = 1; i < all.Length; i++)
                all[i].HeaderText = ResourceManager.GetHeader("EmailView.column" + headers[i]);
            ((TextCellStyle)columnAttach.CellStyles[typeof(TextCellStyle)]).CustomContentViewerType = typeof(NEMX_AttachContentViewer);
            ((TextCellStyle)columnDeleted.CellStyles[typeof(TextCellStyle)]).CustomContentViewerType = typeof(NEMX_DeletedContentViewer);
            columns.AddRange(all);
            RestoreColumnsSizes();
            SetColumnsDataProperties();
            imageColumn = columnMessageClass.DataPropertyName;

            table.Columns.Clear();
            DataColumn[] data = new DataColumn[all.Length];
            for (int i = 0; i < all.Length; i++)
                data[i] = table.Columns.Add(all[i].DataPropertyName, typeof(DataValue));
            dataColumnCheck = data[0];
            dataColumnPriority = data[1];
            dataColumnMessageClass = data[2];
            dataColumnFlag = data[3];
            dataColumnAttach = data[4];
            dataColumnSubject = data[5];
            dataColumnFrom = data[6];
            dataColumnTo = data[7];
            dataColumnCreated = data[8];
            dataColumnSent = data[9];
            dataColumnReceived = data[10];
            dataColumnLastModified = data[11];
            dataColumnDeleted = data[12];
            dataColumnSize = data[13];
            dataColumnInfo = data[14];
            dataColumnName = dataColumnSubject;
            dataColumnType = dataColumnMessageClass;
        }

        public DataColumn DataColumnPriority { get { return dataColumnPriority; } }
        public DataColumn DataColumnMessageClass { get { return dataColumnMessageClass; } }
        public DataColumn DataColumnFlag { get { return dataColumnFlag; } }
        public DataColumn DataColumnAttach { get { return dataColumnAttach; } }
        public DataColumn DataColumnSubject { get { return dataColumnSubject; } }
        public DataColumn DataColumnFrom { get { return dataColumnFrom; } }
        public DataColumn DataColumnTo { get { return dataColumnTo; } }
        public DataColumn DataColumnCreated { get { return dataColumnCreated; } }
        public DataColumn DataColumnSent { get { return dataColumnSent; } }
        public DataColumn DataColumnReceived { get { return dataColumnReceived; } }
        public DataColumn DataColumnLastModified { get { return dataColumnLastModified; } }
        public DataColumn DataColumnDeleted { get { return dataColumnDeleted; } }
        public DataColumn DataColumnSize { get { return dataColumnSize; } }
        public DataColumn DataColumnInfo { get { return dataColumnInfo; } }

        public override BaseGridItem CreateGridItem(INode node)
        {
            if (node is NEMX_MessageNode)
                return new NEMX_MessageGridItem(node, this);
            return base.CreateGridItem(node);
        }

        /// <summary>
        /// Narrow columns for the flags, wide ones for subject and addresses. The columns are
        /// checked for null, since the base constructor calls this before they are made.
        /// </summary>
        public override void RestoreColumnsSizes()
        {
            base.RestoreColumnsSizes();
            if (columnSubject == null)
                return;
            foreach (Column c in new Column[] { columnPriority, columnMessageClass, columnFlag, columnAttach })
                c.Width = 32;
            columnSubject.Width = 250;
            columnFrom.Width = 150;
            columnTo.Width = 150;
            foreach (Column c in new Column[] { columnCreated, columnSent, columnReceived, columnLastModified, columnDeleted })
                c.Width = 120;
            columnSize.Width = 80;
            columnInfo.Width = 150;
        }

        public override void OnProcessParameters(INode node, System.Collections.Generic.Dictionary<string, string> parameters)
        {
            NEMX_MessageNode messageNode = node as NEMX_MessageNode;
            if (messageNode != null)
                Common.ExplorerManager.OnParseMailContentParameters(messageNode, parameters);
            else
                base.OnProcessParameters(node, parameters);
        }
    }
}
