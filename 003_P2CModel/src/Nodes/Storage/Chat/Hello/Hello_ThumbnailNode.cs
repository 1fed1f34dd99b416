/*
 * Single Hello thumbnail file node derived from DetectingFileNode and tagged "Acquirable". It is a
 * leaf, skips the extension check, and reads its properties under "Properties.Hello.thumbnail_",
 * the same prefix Hello_ThumbnailsNode uses for its column headers.
 */
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage.Chat.Hello;
using System.Resources;

namespace P2CModel.Nodes.Storage.Chat.Hello
{
    [NodeType("Acquirable")]
    public class Hello_ThumbnailNode : DetectingFileNode
    {
        public Hello_ThumbnailNode(INode parent, NativeWrappers.StorageWrapper storage)
            : base(parent, storage)
        {
        }

        internal override string PropertyResourcePrefics
        {
            get { return "Properties.Hello.thumbnail_"; }
        }
        public override bool IsContainer { get { return false; } }

        public override string IconName
        {
            get
            {
                // A detected icon name wins; the generic "image" icon applies only when none is
                // set.
                if (detectedIconName != null) 
                    return detectedIconName;
                return "image";
            }
        }

        /// <summary>
        /// Returning false turns the extension check off for every thumbnail node.
        /// </summary>
        public override bool NeedExtensionCheck()
        {
            return false;
        }

        public class Hello_ThumbnailNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, NativeWrappers.StorageWrapper storage)
            {
                return new Hello_ThumbnailNode(parent, storage);
            }
        }
    }

}
