/*
 * Ribbon and context-menu command that hands every click to the explorer manager, which opens the
 * forensic container creation flow. The command appears in the context menu only while a case node
 * is selected. Closing the active case needs no cleanup here.
 */
using System;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Model;
using P2CModel.Nodes;
using mm.GUI;

public delegate void ForensicContainerCreateDelegate();

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarToolsPage
{
    public class CreateForensicContainerCommand : SingleSelectionCommand
    {
        private static string btnHeaderText = "Ribbon.Button.CreateForensicContainer";
        private static string btnImage = "Ribbon.ToolsPage.createForensicContainer.png";

        public CreateForensicContainerCommand() : base(btnHeaderText, btnImage, true, false)
        {
        }

        /// <summary>
        /// Ignores the selected node and always forwards to the explorer manager.
        /// </summary>
        protected override void OnSingleSelectionClick( INode node )
        {
            try
            {
                Common.ExplorerManager.OnForensicContainerCreate();
            }
            catch( Exception ex )
            {
                Common.ExplorerManager.OnProcessException( ex );
            }
        }

        protected override void OnNodeSelectedImpl( INode node )
        {
            try
            {
                // Only case nodes show the command in the context menu. Any other node hides it.
                if( node is CaseNode)
                {
                    NeedShowInContextMenu = true;
                }
                else
                {
                    NeedShowInContextMenu=false;
                }
            }
            catch( Exception ex )
            {
                Common.ExplorerManager.OnProcessException( ex );
            }
        }

        /// <summary>
        /// Holds no per-case state, so this does nothing.
        /// </summary>
        protected override void OnActiveCaseClosing( Case activeCase )
        {
        }
    }
}
