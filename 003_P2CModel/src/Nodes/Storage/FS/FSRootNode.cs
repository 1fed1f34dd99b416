using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using dorlafen.Interfaces;
using SessionsWrapper;
#if NotWCF
using P2CRegistry = P2CModel.RegistryConfig.Registry;
#endif

namespace P2CModel.Nodes.Storage.FS
{
    public class FSRootNode : FileCounterNode, IFileStreamNode
    {
        public FSRootNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        public RandomStreamWrapper GetFileRandomStream()
        {
            return (RandomStreamWrapper)Storage.OpenStream("binary_file");
        }

        public IStream GetFileStream()
        {
            using (RandomStreamWrapper rstream = (RandomStreamWrapper)Storage.OpenStream("binary_file"))
            {
                return new RandomNStream(rstream);
            }
        }

        public IStream GetFileStream(string streamName)
        {
            using (RandomStreamWrapper rstream = (RandomStreamWrapper)Storage.OpenStream(streamName))
            {
                return new RandomNStream(rstream);
            }
        }

        public StreamAdapterRef GefFileStreamAdapterRef()
        {
            return null;
        }

        public StreamAdapterRef GefFileStreamAdapterRef(string streamName)
        {
            return null;
        }
    }
}
