/*
 * Gives converted-text nodes a select processor that offers the base set of viewers plus the Text
 * viewer. One static processor instance is shared by every ConvertedTextGuiFactory.
 */
using System.Collections.Generic;
using CommanderControlLib.Views;
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.GridControls;
using CommanderControlLib.NodeControls.SelectProcessors;
using P2CModel.NodesLogic;


namespace CommanderControlLib.NodeControls.StorageFactories
{
    public class ConvertedTextSelectProcessor : StorageSelectProcessor
    {
        public override List<SelectViewer> GetSelectViewers(INode node)
        {
            // Text is appended after whatever viewers the base returns, so it sits at the end of
            // the list.
            var viewerList= base.GetSelectViewers(node);

            //non-context switchable convereted text, prefer to Text
            viewerList.Add(SelectViewer.Text);
            return viewerList;
        }
    }


    public class ConvertedTextGuiFactory : StorageGuiFactory
    {
        static ConvertedTextSelectProcessor selectProcessor = new ConvertedTextSelectProcessor();

        public override ISelectProcessor GetSelectProcessor()
        {
            return selectProcessor;
        }
    }
}
