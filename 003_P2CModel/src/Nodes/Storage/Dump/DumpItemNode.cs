/*
 * Models a single leaf entry inside a dump. It holds the start position and length read from its
 * storage streams and passes each file-stream request up to the nearest DumpRootNode ancestor.
 * ProcessStream fills the two offsets as values arrive, while RootNode walks the parent chain and
 * caches what it finds for FileStreamNode. The stream adapter references are built from this
 * node's own Storage and URL rather than the root's.
 */
using System;
using SessionsWrapper;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Dump
{
    [NodeType("Dump")]
    public class DumpItemNode : StorageNode, ISelectDataNode, IFileStreamNode
    {
        UInt64 startPosition;
        UInt64 length;

        /// <summary>
        /// Cached nearest DumpRootNode ancestor. It stays null while no such ancestor exists, and
        /// in that case the search runs again on every access.
        /// </summary>
        StorageNode rootNode;

        public DumpItemNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        StorageNode RootNode
        {
            get
            {
                if (rootNode == null)
                {
                    // Walks up through Parent while each parent is a StorageNode. The loop stops
                    // at the first DumpRootNode, or leaves null when a parent is missing or is not
                    // a StorageNode.
                    rootNode = Parent as StorageNode;

                    while (!(rootNode is DumpRootNode) && rootNode != null)
                        rootNode = rootNode.Parent as StorageNode;
                }
                return rootNode;
            }
        }


        public class DumpItemNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new DumpItemNode(parent, storage);
            }
        }

        public override string IconName
        {
            get
            {
                if (StorageType == "Dump/FileStorage")
                    return "text";
                if (StorageType ==  "Dump/KeyStorage")
                    return "regdw";
                return "unknown";
            }
        }

        public override bool IsContainer
        {
            get { return false; }
        }

        /// <summary>
        /// Only the "StartPosition" and "Length" streams are handled here, with their values cast
        /// to UInt64; every other stream name is passed to the base class.
        /// </summary>
        protected override void ProcessStream(IStreamValue stream)
        {
            switch (stream.Name)
            {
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

        public RandomStreamWrapper GetFileRandomStream()
        {
            // A null FileStreamNode means no DumpRootNode was found above this node, so the
            // request has nowhere to be forwarded.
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
            // Uses "binary_file" as the default stream name, the same name DumpRootNode opens for
            // its file streams.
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

    }

}
