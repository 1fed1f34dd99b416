/*
 * A node reporting whether it has a thumbnail and its extension.
 */
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chat
{
    public interface IChatThumbnailNode : INode
    {
        bool HasThumbnail { get; }
        string Extention { get; }
    }
}
