/*
 * Describes one item under a DSCase grid. It is not a container and always shows the "attach"
 * icon. Its display name, attachment flag and column filter come from its parsed streams. A
 * "skip_columns" stream is forwarded to the parent grid root, which drops those names from its
 * column list.
 */
using P2CModel.NodesLogic;
using P2CModel.Parsers;

namespace P2CModel.Nodes.Storage.DSCaseStorage
{
    [NodeType("DSCaseStorage"), NodeType("FS")]
    public class DSCaseGridItemNode:StorageFolderNode,IHasAttachments
    {
        public class DSCaseGridItemNodeGenerator:IStorageNodeGenerator
        {
            #region INodeGenerator Members

            public StorageNode CreateNode(INode parent, P2CModel.NativeWrappers.StorageWrapper storage)
            {
                return new DSCaseGridItemNode(parent, storage);
            }

            #endregion
        }
        /// <summary>
        /// Set only by a "grid_binary" stream, and CanContainSortedItems reports it.
        /// </summary>
        private bool hasAttachments = false;

        protected string MountStreamName = "binary_file";

		public DSCaseGridItemNode(INode parent, P2CModel.NativeWrappers.StorageWrapper storage):
			base(parent, storage)
		{
		}

		public bool HasAttachments
		{
			get
			{
                return hasAttachments;
			}
		}

		internal override string PropertyResourcePrefics
		{
			get
			{
			    return "";
			}
		}
        internal override string DefaultPropertyCategory
        {
            get
            {
                return BaseContainerNode.resourceManager.GetHeader("Properties.DSCase.Grid");
            }
        }
		/// <summary>
		/// "p2c_gui_node" supplies the display name. A "skip_columns" value is a ;-separated list
		/// of column names, and it is ignored when the parent is not a DSCaseGridRootNode. All
		/// other streams reach the base class.
		/// </summary>
		protected override void ProcessStream(P2CModel.NativeWrappers.IStreamValue stream)
		{
			switch (stream.Name)
			{
				case "p2c_gui_node":
					name = (string)stream.Value;
					break;
                case "grid_binary":
                    hasAttachments = true;
					break;
                case "skip_columns":
                    DSCaseGridRootNode node = Parent as DSCaseGridRootNode;
                    if(node != null)
                    {
                        node.SkipColumns((string)stream.Value);
                    }
                    break;
				default:
					base.ProcessStream(stream);
					break;
			}
		}
        public override string IconName
        {
            get
            {
                return "attach";
            }
        }
        public override bool IsContainer
        {
            get
            {
                return false;
            }
        }
        public override bool CanContainSortedItems
        {
            get
            {
                return hasAttachments;
            }
        }

		
	}
}
