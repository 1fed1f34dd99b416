/*
 * Kinds of search result, plus an interface that lets a node release the resources it holds.
 */
using CommanderControlLib.Views;
using P2CModel.Tasks.Storage;

namespace CommanderControlLib.Controls.Search.Nodes
{
    public enum ResultType
    {
        Unknown,
        Email,
        ChatMessage,
        Thumbnail,
    }

    public interface ICleanableNode
    {
        void ClearResources();
    }

}
