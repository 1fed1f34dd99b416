/*
 * Represents the top of a dump tree: a container node that owns the binary file data and lists
 * four process columns in its grid. Descendant process and item nodes find this node by walking
 * their parents and call its file-stream methods. Those methods open streams directly on this
 * node's Storage. The static constructor resolves the column headers once for all instances.
 */
using SessionsWrapper;
using System.Collections.Generic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Dump
{
    [NodeType("Dump")]
    public class DumpRootNode : StorageNode, IFileStreamNode, IGridNode
    {
        /// <summary>
        /// Column keys in display order. Each becomes a header through "Properties.Dump." plus the
        /// name, for example "Properties.Dump.ProcessId".
        /// </summary>
        static string[] propertiesNames = new string[] { "ProcessName", "ProcessId", "ParentId", "CreateTime" };
        internal static List<string> propertiesColumnsNames;

        public class DumpRootNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new DumpRootNode(parent, storage);
            }
        }

        public override string IconName
        {
            get
            {
                return "text_binary";
            }
        }

        public override bool IsContainer
        {
            get { return true; }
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

        static DumpRootNode()
        {
            propertiesColumnsNames = new List<string>();
            foreach (string propertyName in propertiesNames)
            {
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.Dump." + propertyName));
            }
        }

        public DumpRootNode(INode parent, StorageWrapper storage):base(parent, storage)
        {
        }

        public RandomStreamWrapper GetFileRandomStream()
        {
            // Opens the default "binary_file" stream. The cast throws InvalidCastException if
            // OpenStream returns anything other than a RandomStreamWrapper.
            return (RandomStreamWrapper)Storage.OpenStream("binary_file");
        }

        public IStream GetFileStream()
        {
            // Wraps the opened random stream in a RandomNStream so that callers receive an
            // IStream.
            using (RandomStreamWrapper stream = (RandomStreamWrapper)Storage.OpenStream("binary_file"))
            {
                return new RandomNStream(stream);
            }
        }

        public IStream GetFileStream(string streamName)
        {
            // Works like the parameterless overload but opens the stream named by streamName
            // instead of "binary_file".
            using (RandomStreamWrapper stream = (RandomStreamWrapper)Storage.OpenStream(streamName))
            {
                return new RandomNStream(stream);
            }
        }

        public StreamAdapterRef GefFileStreamAdapterRef()
        {
            // Adapter references pair a stream name with this node's URL; descendants build theirs
            // from their own URL.
            return Storage.CreateStreamAdapterRef("binary_file", URL);
        }

        public StreamAdapterRef GefFileStreamAdapterRef(string streamName)
        {
            return Storage.CreateStreamAdapterRef(streamName, URL);
        }

        #region IGridNode Members

        public ISortingValueCreator SortingValueCreator
        {
            get { return null; }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            get { return propertiesColumnsNames; }
        }

        #endregion

    }
}
