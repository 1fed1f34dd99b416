/*
 * A node carrying one chat message: timestamp, text, nickname and a system-message flag.
 */
using System;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chat
{
    public interface IChatMessageNode : INode
    {
        DateTime TimeStamp { get; }
        string MessageText { get; }
        string NickName { get; }
        bool IsSystem { get; }
    }
}
