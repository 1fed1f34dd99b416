using System;
using System.Collections.Generic;

namespace P2CModel.NodesLogic
{
    /// <summary>
    /// Represents a node type for nodes, retreived from nodes info.
    /// Allows to determine appropriate control type for the node,
    /// create appropriate task types and alternative display image for the node
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class NodeTypeAttribute : Attribute
    {
        string nodeType = null;
        object data = null;

        /// <summary>
        /// The node type names that the attributes on the node classes give by name.
        /// </summary>
        public static class Types
        {
            public const string CHAT = "CHAT";
            public const string ContainsNoBinaryData = "ContainsNoBinaryData";
            public const string EXT = "EXT";
            public const string FS = "FS";
            public const string FSFolder = "FSFolder";
            public const string NEMX = "NEMX";
            public const string SkipItem = "SkipItem";
        }

        public NodeTypeAttribute(string nodeType)
        {
            this.nodeType = nodeType;
        }

        /// <summary>
        /// Additional information, depending on type
        /// </summary>
        public object Data
        {
            get { return data; }
            set { data = value; }
        }

        /// <summary>
        /// Node type as string
        /// </summary>
        public string NodeType
        {
            get { return nodeType; }
        }

        /// <summary>
        /// Retreives list of node types for the specified node
        /// </summary>
        /// <param name="node">Node to retreive list for</param>
        /// <returns>List of node type strings</returns>
        public static List<string> GetNodeTypes(INode node)
        {
            List<string> nodeTypes = new List<string>();
            // Passing inherit true is ignored for attributes, so only attributes declared on the
            // node's own class are found. Duplicate labels are kept once, in declaration order.
            foreach (NodeTypeAttribute attr in node.GetType().GetCustomAttributes(typeof(NodeTypeAttribute), true))
            {
                if (!nodeTypes.Contains(attr.NodeType))
                    nodeTypes.Add(attr.NodeType);
            }
            return nodeTypes;
        }

        /// <summary>
        /// Checks whether specified node has the requested type
        /// </summary>
        /// <param name="node">Node to check</param>
        /// <param name="nodeType">Type as string</param>
        /// <returns></returns>
        public static bool ContainsNodeType(INode node, string nodeType)
        {
            // A null node has no types, unlike the methods below, which need a non-null node.
            if (node != null)
            {
                foreach (NodeTypeAttribute attr in node.GetType().GetCustomAttributes(typeof(NodeTypeAttribute), true))
                {
                    if (attr.NodeType == nodeType) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks whether specified node has one of the mentioned types
        /// </summary>
        /// <param name="node">Node to check</param>
        /// <param name="nodeTypes">List of types as string</param>
        /// <returns></returns>
        public static bool ContainsNodeTypes(INode node, IList<string> nodeTypes)
        {
            // True if any label of the node appears in nodeTypes. An empty list gives false.
            foreach (NodeTypeAttribute attr in node.GetType().GetCustomAttributes(typeof(NodeTypeAttribute), true))
            {
                if (nodeTypes.Contains(attr.NodeType)) return true;
            }
            return false;
        }

        /// <summary>
        /// Find node type data in the specified node
        /// </summary>
        /// <param name="node">Node to attempt</param>
        /// <param name="nodeType">Node type as string</param>
        /// <returns>Some data, null if empty</returns>
        public static object FindNodeTypeData(INode node, string nodeType)
        {
            // Returns the Data of the first matching attribute. Null may mean no match, or a match
            // whose Data was never set.
            foreach (NodeTypeAttribute attr in node.GetType().GetCustomAttributes(typeof(NodeTypeAttribute), true))
            {
                if (attr.NodeType == nodeType) return attr.Data;
            }
            return null;
        }
    }
}
