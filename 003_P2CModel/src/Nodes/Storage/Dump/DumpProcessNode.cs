/*
 * Models a process entry in a dump as a container node that also serves file streams and a single
 * grid column. Like the item node, it records the start position and length from its storage
 * streams and forwards file-stream requests to the nearest DumpRootNode ancestor. Unlike the item
 * node, its RootNode getter throws when no such ancestor exists instead of returning null. Column
 * headers are resolved once in the static constructor, and the icon, indexing and full-text search
 * settings are fixed.
 */
using System;
using SessionsWrapper;
using System.Collections.Generic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Dump
{
    [NodeType("Dump")]
    public class DumpProcessNode : StorageNode, IFileStreamNode, ISelectDataNode, IGridNode
    {
        UInt64 startPosition;
        UInt64 length;
        StorageNode rootNode;
        /// <summary>
        /// Single grid column key, looked up as "Properties.Dump.CategoryName".
        /// </summary>
        static string[] propertiesNames = new string[] { "CategoryName" };
        internal static List<string> propertiesColumnsNames;

        StorageNode RootNode
        {
            get
            {
                // The ancestor search repeats until a DumpRootNode has been cached; once one is
                // found, later calls return it without walking the tree.
                if (rootNode == null)
                {
                    rootNode = Parent as StorageNode;

                    while (!(rootNode is DumpRootNode) && rootNode != null)
                        rootNode = rootNode.Parent as StorageNode;
                }
                // Reached when the walk through Parent ends without a DumpRootNode, for example
                // when an ancestor is not a StorageNode. Nothing is cached, so every later access
                // throws again.
                if (rootNode == null)
                    throw new Exception("Wrong Dump nodes hierarchy!");
                return rootNode;
            }
        }

        public class DumpProcessNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new DumpProcessNode(parent, storage);
            }
        }

        public override string IconName
        {
            get
            {
                return "window";
            }
        }

        public override bool IsContainer
        {
            get { return true; }
        }

        protected override void ProcessStream(IStreamValue stream)
        {
            switch (stream.Name)
            {
                // The offset fields are set from the "StartPosition" and "Length" streams with a
                // UInt64 cast; other names go to the base handler.
                case "StartPosition":
                    startPosition = (UInt64)stream.Value;
                    break;
                case "Length":
                    length = (UInt64)stream.Value;
                    break;
                default:
                    base.ProcessStream(stream);
                    break;
            }
        }

        internal override string PropertyResourcePrefics { get { return "Properties.Dump."; } }

        public override bool CanBeIndexed
        {
            get { return false; }
        }

        public override bool CanBeFullTextSearch
        {
            get { return false; }
        }

        static DumpProcessNode()
        {
            propertiesColumnsNames = new List<string>();
            // Fill propertiesColumnsNames
            foreach (string propertyName in propertiesNames)
            {
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.Dump." + propertyName));
            }
        }

        public DumpProcessNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        public RandomStreamWrapper GetFileRandomStream()
        {
            // FileStreamNode is read through RootNode, which throws its own hierarchy exception
            // first if the dump tree has no root above this node.
            if (FileStreamNode == null)
                throw new Exception("Wrong dump root node.");

            return FileStreamNode.GetFileRandomStream();
        }

        public IStream GetFileStream()
        {
            if (FileStreamNode == null)
                throw new Exception("Wrong dump root node.");

            return FileStreamNode.GetFileStream();
        }

        public IStream GetFileStream(string streamName)
        {
            if (FileStreamNode == null)
                throw new Exception("Wrong dump root node.");

            return FileStreamNode.GetFileStream(streamName);
        }

        public StreamAdapterRef GefFileStreamAdapterRef()
        {
            // Built from this node's own Storage and URL with the default "binary_file" stream
            // name, not from the root node.
            return Storage.CreateStreamAdapterRef("binary_file", URL);
        }

        public StreamAdapterRef GefFileStreamAdapterRef(string streamName)
        {
            return Storage.CreateStreamAdapterRef(streamName, URL);
        }
        public UInt64 StartPosition { get { return startPosition; } }
        public UInt64 Length { get { return length; } }

        public IFileStreamNode FileStreamNode
        {
            get { return RootNode as IFileStreamNode; }
        }

        #region IGridNode Members

        public ISortingValueCreator SortingValueCreator
        {
            get { return null; }
        }

        /// <summary>
        /// Returns the shared static header list, so every instance exposes the same one-column
        /// list.
        /// </summary>
        public IEnumerable<string> PropertiesColumnsNames
        {
            get { return propertiesColumnsNames; }
        }

        #endregion
    }
}
