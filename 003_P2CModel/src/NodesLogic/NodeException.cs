/*
 * An exception that keeps the node it concerns alongside a message and an inner exception, and
 * prints all three together.
 */
using System;

namespace P2CModel.NodesLogic
{
    public class NodeException : Exception
    {
        INode node;
        public NodeException(INode node, string message, Exception innerException)
            : base(message, innerException)
        {
            this.node = node;
        }

        public override string ToString()
        {
            // Reads node.Name and InnerException, so both must be non-null for this to format.
            return string.Format("{0} : {1}\r\n{2}", node.Name, this.Message, this.InnerException.ToString());
        }

        public INode INode
        {
            get { return node; }
        }
    }
}
