/*
 * Produces sorting values for archive nodes; each is an ArchiveSortingValue built from the stored
 * node type and the data to sort.
 */
using System;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage;

namespace P2CModel.Nodes.Storage.Archive
{
    public class ArchiveSortingValueCreator : ISortingValueCreator
    {
        /// <summary>
        /// Node type passed unchanged into every value created.
        /// </summary>
        private Type nodeType;

        public ArchiveSortingValueCreator(Type nodeType)
        {
            this.nodeType = nodeType;
        }

        #region ISortingValueCreator Members

        public IComparable CreateSortingValue(object data)
        {
            return new ArchiveSortingValue(nodeType, data);
        }

        #endregion
    }
}
