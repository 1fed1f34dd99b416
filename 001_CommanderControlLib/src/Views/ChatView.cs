using P2CModel.NodesLogic;

namespace CommanderControlLib.Views
{
    /// <summary>
    /// The messages of a chat container as a grid with check boxes; the chat factory's generator
    /// gives the message columns.
    /// </summary>
    public class ChatView : GridView
    {
        public ChatView(INode node)
            : base(node, true, false)
        {
        }
    }
}
