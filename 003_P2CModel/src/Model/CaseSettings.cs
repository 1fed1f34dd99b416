using System;
using System.Collections.Generic;
using P2CModel.NodesLogic;

namespace P2CModel.Model
{
    /// <summary>
    /// The agent connections a case keeps: each by the node it hangs under, the id of its storage
    /// node and the connection's parameters.
    /// </summary>
    public class CaseSettings
    {
        private readonly List<Tuple<INode, int, string>> connections = new List<Tuple<INode, int, string>>();

        public void RemoveConnection(INode parent, int id, string parameters)
        {
            lock (connections)
            {
                connections.Remove(Tuple.Create(parent, id, parameters));
            }
        }
    }
}
