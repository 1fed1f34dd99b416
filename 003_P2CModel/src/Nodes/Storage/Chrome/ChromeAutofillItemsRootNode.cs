using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chrome
{
    public class ChromeAutofillItemsRootNode : ChromeRecordsRootNode
    {
        public ChromeAutofillItemsRootNode(INode parent, StorageWrapper storage)
            : base(parent, storage, Names.AutofillElementId, Names.AutofillValue) { }

        public class ChromeAutofillItemsRootNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new ChromeAutofillItemsRootNode(parent, storage);
            }
        }
    }
}
