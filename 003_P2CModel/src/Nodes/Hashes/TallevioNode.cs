using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes.Hashes
{
    /// <summary>
    /// A group of a TalleVio database (a product or group its records name); the node's name is
    /// the group's name.
    /// </summary>
    public class TallevioNode : BaseContainerNode
    {
        private readonly string group;

        public TallevioNode(TallevioRootNode parent, string group)
            : base(parent)
        {
            this.group = group;
            nodesReaded = true;
        }

        public override NodeCategory Category
        {
            get { return NodeCategory.Hashes; }
        }

        public override string IconName
        {
            get { return "storages"; }
        }

        public override string Name
        {
            get { return group; }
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
