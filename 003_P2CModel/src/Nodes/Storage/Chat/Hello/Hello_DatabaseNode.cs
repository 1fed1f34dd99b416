/*
 * Top-level Hello database node: a plain storage node tagged "CHAT" and
 * "Reports_NotIncludeProperties", with icon "chat_hello". A nested generator returns a new
 * instance for a given parent and storage.
 */
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage.Chat.Hello;
using P2CModel.Nodes;
using P2CModel.NativeWrappers;
using System.Resources;

namespace P2CModel.Nodes.Storage.Chat.Hello
{
    [NodeType("CHAT")]
    [NodeType("Reports_NotIncludeProperties")]
    public class Hello_DatabaseNode : StorageNode
    {
        public Hello_DatabaseNode(INode parent, NativeWrappers.StorageWrapper storage)
            : base(parent, storage)
        {
        }

        public override string IconName { get { return "chat_hello"; } }

        /// <summary>
        /// The generator passes parent and storage straight to the constructor, which adds nothing
        /// to the base.
        /// </summary>
        public class Hello_DatabaseNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, NativeWrappers.StorageWrapper storage)
            {
                return new Hello_DatabaseNode(parent, storage);
            }
        }
    }
}
