using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.IECache
{
    /// <summary>
    /// Detects the types and thumbnails of the records under an IE cache root, as for any
    /// storage's children.
    /// </summary>
    class IEDetectManager : NodeDetectManager
    {
        public IEDetectManager(IECacheRootNode ownerNode)
            : base(ownerNode)
        {
        }
    }
}
