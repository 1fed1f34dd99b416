/*
 * Base of the select processors. Each call returns a new one-item list holding Properties, so
 * subclasses can append to it without affecting other calls.
 */
using System.Collections.Generic;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.SelectProcessors
{
    public class DefaultSelectProcessor : ISelectProcessor
    {
        public virtual List<SelectViewer> GetSelectViewers(INode node)
        {
            return new List<SelectViewer> { SelectViewer.Properties };
        }
    }
}
