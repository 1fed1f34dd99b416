/*
 * Offers the same viewers as file stream selection, plus the attachment viewer.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using P2CModel.NodesLogic;
using UtilsLib;
using System.Xml.Serialization;
using P2CModel.Nodes.Storage.DSCaseStorage;

namespace CommanderControlLib.NodeControls.SelectProcessors
{
    public class DSCaseAttributeSelectProcessor: FileStreamSelectProcessor
    {
        public override List<SelectViewer> GetSelectViewers(INode node)
        {
            List<SelectViewer> viewers = base.GetSelectViewers(node);
            // The attachment viewer is appended, so it comes after all base viewers in the list.
            viewers.Add(SelectViewer.Attach);
            return viewers;
        }
    }
}
