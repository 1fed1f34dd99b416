/*
 * Event log entries get Properties, passed through unchanged by the storage processor, plus the
 * TextInfo viewer.
 */
using System.Collections.Generic;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.SelectProcessors
{
    public class EventLogEntrySelectProcessor : StorageSelectProcessor
    {
        public override List<SelectViewer> GetSelectViewers(INode node)
        {
            var list = base.GetSelectViewers(node);
            list.Add(SelectViewer.TextInfo);
            return list;
        }
    }
}
