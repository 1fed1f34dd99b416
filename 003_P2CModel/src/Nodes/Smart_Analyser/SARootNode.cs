using System;
using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes.Smart_Analyser
{
    /// <summary>
    /// The analyzer's view of one registry: its categories are the registry's top-level keys,
    /// listed under the analyzer node as they stand in the registry.
    /// </summary>
    public class SARootNode : CheckableNode
    {
        private readonly INode registryRoot;
        private readonly int index;
        private readonly string name;

        public SARootNode(INode parent, INode registryRoot, int index, string name)
            : base(parent)
        {
            this.registryRoot = registryRoot;
            this.index = index;
            this.name = name;
            registryRoot.Read();
            lock (registryRoot.Nodes)
                nodes.AddRange(registryRoot.Nodes);
            nodesReaded = true;
        }

        public INodeCollection Categories
        {
            get { return nodes; }
        }

        /// <summary>
        /// Follows a backslash separated path of child names (compared without case) from the
        /// root, reading each node on the way; null when a step is not found. The requester is the
        /// node asking while it reads its own children, which are listed already: it is not read again.
        /// </summary>
        public static INode OpenNodeByPath(INode root, string path, INode requester)
        {
            INode current = root;
            foreach (string step in path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (current != requester)
                    current.Read();
                INode next = null;
                lock (current.Nodes)
                {
                    foreach (INode child in current.Nodes)
                    {
                        if (string.Equals(child.Name, step, StringComparison.OrdinalIgnoreCase))
                        {
                            next = child;
                            break;
                        }
                    }
                }
                if (next == null)
                    return null;
                current = next;
            }
            return current;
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
            get { return string.IsNullOrEmpty(name) ? resourceManager.GetHeader("Nodes.SARootNode.Name") : name; }
        }

        /// <summary>
        /// Several analyzer roots under one node are told apart by their position.
        /// </summary>
        public override string URLName
        {
            get { return "SmartAnalyzer" + index; }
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
