/*
 * Storage node registered for the "FS" and "Drive" node types that gives access to streams in its
 * storage, by default the one named "binary_file". It can hand out a stream as a random-access
 * wrapper, an IStream, or a stream adapter reference bound to this node's URL. The nested
 * generator builds the node from a parent and a storage wrapper.
 */
using System.Dynamic;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using SessionsWrapper;

namespace P2CModel.Nodes.Storage.FS
{
    [NodeType("FS")]
    [NodeType("Drive")]
    public class JTAG_DatabaseNode : StorageNode, IFileStreamNode
    {
        public JTAG_DatabaseNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        public override string IconName
        {
            get
            {
                return "jtag_database";
            }
        }

        internal override string PropertyResourcePrefics
        {
            get { return "Properties.JTAG."; }
        }

        /// <summary>
        /// Returns the opened wrapper without disposing it, unlike GetFileStream. The cast throws
        /// InvalidCastException if the storage returns another stream type.
        /// </summary>
        public RandomStreamWrapper GetFileRandomStream()
        {
            return (RandomStreamWrapper)this.Storage.OpenStream("binary_file");
        }

        public IStream GetFileStream()
        {
            using (RandomStreamWrapper stream = (RandomStreamWrapper)this.Storage.OpenStream("binary_file"))
            {
                return new RandomNStream(stream);
            }
        }

        /// <summary>
        /// Same as the parameterless overload, but for any named stream in the storage.
        /// </summary>
        public IStream GetFileStream(string streamName)
        {
            using (RandomStreamWrapper stream = (RandomStreamWrapper)this.Storage.OpenStream(streamName))
            {
                return new RandomNStream(stream);
            }
        }

        public StreamAdapterRef GefFileStreamAdapterRef()
        {
            return this.Storage.CreateStreamAdapterRef("binary_file", URL);
        }

        /// <summary>
        /// Pairs the named stream with this node's URL, not with "binary_file".
        /// </summary>
        public StreamAdapterRef GefFileStreamAdapterRef(string streamName)
        {
            return this.Storage.CreateStreamAdapterRef(streamName, URL);
        }

        public class JTAG_DatabaseNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new JTAG_DatabaseNode(parent, storage);
            }
        }
    }
}
