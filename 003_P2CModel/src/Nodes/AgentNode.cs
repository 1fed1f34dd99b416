namespace P2CModel.Nodes
{
    /// <summary>
    /// Agent node
    /// </summary>
    public class AgentNode : P2CModel.NodesLogic.BaseContainerNode
    {

        /// <summary>
        /// Name of agent
        /// </summary>
        private string name;
        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="parent">Parent node</param>
        /// <param name="name">Name of agent</param>
        public AgentNode(NodesLogic.INode parent, string name)
            : base(parent)
        {
            // The name is fixed at construction; no member shown changes it.
            this.name = name;
        }

        /// <summary>
        /// Create line reader class
        /// </summary>
        /// <returns>Reader class</returns>
        protected override NodesLogic.IReader CreateReader()
        {
            // No reader, so this node never loads children by itself; whatever sits below it must
            // be added from outside.
            return null;
        }
        #region INode Members

        /// <summary>
        /// Get node category type
        /// </summary>
        public override NodesLogic.NodeCategory Category
        {
            get { return NodesLogic.NodeCategory.Case; }
        }

        /// <summary>
        /// Get node icon name
        /// </summary>
        public override string IconName
        {
            get { return "agent"; }
        }

        /// <summary>
        /// Get name of line
        /// </summary>
        public override string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Get property bag
        /// </summary>
        protected override UtilsLib.PropertyUtils.PropertyBag PropertyBag
        {
            // Null property bag: an agent node has no properties to show.
            get { return null; }
        }

        #endregion

    }
}
