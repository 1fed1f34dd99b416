using System;
using P2CModel.CounterLogic;
using P2CModel.Nodes;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarEvidencePage
{
    ///<summary> Represent the Start Counting Folder Content Command: the main window starts (or stops) counting the files under the selected folder, evidence or case. Enabled while one of these is selected.</summary>
    public class StartCountingCommand : SingleSelectionCommand
    {
        private static string btnHeaderText = "Ribbon.Button.StartCountingFolderContent";
        private static string btnImage = "Ribbon.EvidencePage.startCountingFolderContent.png";

        ///<summary> Constructor </summary>
        public StartCountingCommand()
            : base(btnHeaderText, btnImage, false, false)
        { }

        protected override void OnSingleSelectionClick(INode node)
        {
            try
            {
                Common.ExplorerManager.OnStartCountingClick(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// The main window counts under a node that counts its files, an evidence or the case.
        /// </summary>
        protected override void OnNodeSelectedImpl(INode node)
        {
            Enabled = node is ICounterManager || node is MountPointNode || node is CaseNode;
        }
    }
}
