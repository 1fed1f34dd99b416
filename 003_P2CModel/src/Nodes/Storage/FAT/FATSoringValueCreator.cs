/*
 * Wraps each cell value in a FATSortingValue tagged with the node type given at construction, so
 * grid sorting can place folders ahead of other entries.
 */
using System;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.FAT
{
    public class FATSoringValueCreator : ISortingValueCreator
    {
        private Type nodeType;

        public FATSoringValueCreator(Type nodeType)
        {
            this.nodeType = nodeType;
        }

        #region ISortingValueCreator Members

        public IComparable CreateSortingValue(object data)
        {
            return new FATSortingValue(nodeType, data);
        }

        #endregion
    }
}
