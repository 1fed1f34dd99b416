using System.Collections.Generic;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.SelectProcessors
{
    /// <summary>
    /// Exist because of viewers should be chouse fart by extended nodes type.
    /// </summary>
    public interface ISelectProcessor
    {
        /// <summary>
        /// Gets the select viewers.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        List<SelectViewer> GetSelectViewers(INode node);
    }
}
