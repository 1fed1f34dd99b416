using System;
using CommanderControlLib.Controls;
using CommanderControlLib.Controls.Search;
using P2CModel.NodesLogic;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarExportPage
{
    ///<summary> Represent the Export Command: the main window opens the export wizard on the selected search results, nodes or node. Enabled while something is selected, not in a trial.</summary>
    public class ExportCommand : ExportSelectionCommand
    {
        private static string btnHeaderText = "Ribbon.Button.Export";
        private static string btnImage = "Ribbon.ExportPage.export.png";

        ///<summary> Constructor </summary>
        public ExportCommand()
            : base(btnHeaderText, btnImage, false, false)
        { }

        /// <summary>
        /// The main window reads the selection again and picks what to export from it.
        /// </summary>
        private void Export()
        {
            try
            {
                Common.ExplorerManager.OnExportClick(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        protected override void OnSearchResultSelectionClick(IDocumentContent dockContent)
        {
            Export();
        }

        protected override void OnSingleSelectionClick(INode node)
        {
            Export();
        }

        protected override void OnMultipleSelectionClick(INodeCollection nodes)
        {
            Export();
        }

        protected override void OnNodeSelectedImpl(INode node)
        {
            Enabled = node != null && !IsTrial;
        }

        protected override void OnNodeGroupSelectedImpl(INodeCollection nodes)
        {
            Enabled = nodes != null && nodes.Count > 0 && !IsTrial;
        }

        protected override void OnDockContentChangedImpl(IDocumentContent dockContent)
        {
            if (dockContent is ISearchControl)
                Enabled = !IsTrial;
        }
    }
}
