using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes.Storage
{
    /// <summary>
    /// Stands in a container's child list for the container's own stream (for example
    /// "binary_file", or "VFM" beside the virtual folders found in a folder), so the raw stream
    /// stays reachable next to what was found in it. It has no children of its own, and
    /// recursive walks and reports skip it.
    /// </summary>
    public class PseudoStreamNode : BaseContainerNode
    {
        private readonly string streamName;
        private readonly PropertyBag propertyBag = new PropertyBag();

        public PseudoStreamNode(INode parent, string streamName)
            : base(parent)
        {
            this.streamName = streamName;
            nodesReaded = true;
        }

        /// <summary>
        /// Built beside the nodes that were found in the stream, which stay where they are.
        /// </summary>
        public PseudoStreamNode(INode parent, string streamName, INodeCollection streamNodes)
            : this(parent, streamName)
        {
        }

        public override NodeCategory Category
        {
            get { return NodeCategory.Unknown; }
        }

        public override string IconName
        {
            get { return "streams"; }
        }

        protected override PropertyBag PropertyBag
        {
            get { return propertyBag; }
        }

        public override string Name
        {
            get { return streamName; }
        }

        protected override IReader CreateReader()
        {
            return null;
        }
    }
}
