using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes.Hashes
{
    /// <summary>
    /// A group of MD5s in a hash set database; the node's name is the group's name, under which MD5s
    /// are added to and the group deleted from its database (the parent).
    /// </summary>
    public class TableNode : BaseContainerNode
    {
        private readonly string group;

        public TableNode(TablesRootNode parent, string group)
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
