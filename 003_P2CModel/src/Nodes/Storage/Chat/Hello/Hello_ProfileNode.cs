/*
 * Hello profile node: a plain storage node tagged "CHAT", with icon "chat_profile" and properties
 * read under "Properties.Hello.profile_".
 */
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage.Chat.Hello;
using System.Resources;

namespace P2CModel.Nodes.Storage.Chat.Hello
{
    [NodeType("CHAT")]
    public class Hello_ProfileNode : StorageNode
    {
        public Hello_ProfileNode(INode parent, NativeWrappers.StorageWrapper storage)
            : base(parent, storage)
        {
        }

        public override string IconName { get { return "chat_profile"; } }

        /// <summary>
        /// The generator does nothing beyond calling the constructor with the given parent and
        /// storage.
        /// </summary>
        public class Hello_ProfileNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, NativeWrappers.StorageWrapper storage)
            {
                return new Hello_ProfileNode(parent, storage);
            }
        }

        internal override string PropertyResourcePrefics
        {
            get { return "Properties.Hello.profile_"; }
        }
    }
}
