namespace P2CModel.NodesLogic
{
    /// <summary>
    /// Marks a node that is an attachment of a record (a message, a database row).
    /// </summary>
    public interface IAttachNode : INode
    {
    }
}
