using System;

namespace P2CModel.Nodes.Storage.NTFS
{
    /// <summary>
    /// Sorting values of NTFS grid items: folders before files, then by value.
    /// </summary>
    public class NTFSSoringValueCreator : GenSortingValueCreator<NTFSFolderNode>
    {
        public NTFSSoringValueCreator(Type nodeType) : base(nodeType) { }
    }
}
