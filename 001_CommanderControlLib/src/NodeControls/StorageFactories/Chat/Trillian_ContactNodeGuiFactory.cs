/*
 * Contact nodes reuse the chat message container behaviour (grid columns, ChatView and
 * counter-container tree nodes) but select through a FileStreamSelectProcessor.
 */
using P2CModel.NodesLogic;
using CommanderControlLib.Views;
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.GridControls;
using CommanderControlLib.NodeControls.SelectProcessors;
using P2CModel.CounterLogic;
using CommanderControlLib.NodeControls.GridControls.Chat;
using CommanderControlLib.NodeControls.TreeControls;

namespace CommanderControlLib.NodeControls.StorageFactories.Chat {
    public class Trillian_ContactNodeGuiFactory : Chat_MessagesContainerGuiFactory {
        public override ISelectProcessor GetSelectProcessor() {
            return selectProcessor;
        }

        /// <summary>
        /// This is a separate field. The base class's private ChatMessageSelectProcessor is still
        /// created but is no longer returned by GetSelectProcessor.
        /// </summary>
        FileStreamSelectProcessor selectProcessor = new FileStreamSelectProcessor();
    }
}
