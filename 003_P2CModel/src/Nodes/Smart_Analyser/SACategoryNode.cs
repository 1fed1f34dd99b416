using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes.Smart_Analyser
{
    /// <summary>
    /// One category of the analyzer: a registry key, listed under the analyzer with the key's
    /// children as they stand in the registry.
    /// </summary>
    public class SACategoryNode : CheckableNode
    {
        private readonly INode key;

        public SACategoryNode(INode parent, INode key)
            : base(parent)
        {
            this.key = key;
            key.Read();
            lock (key.Nodes)
                nodes.AddRange(key.Nodes);
            nodesReaded = true;
        }

        public override NodeCategory Category
        {
            get { return NodeCategory.Unknown; }
        }

        public override string IconName
        {
            get { return "registry"; }
        }

        public override string Name
        {
            get { return key.Name; }
        }

        protected override PropertyBag PropertyBag
        {
            get { return null; }
        }

        protected override IReader CreateReader()
        {
            return null;
        }
    }
}
