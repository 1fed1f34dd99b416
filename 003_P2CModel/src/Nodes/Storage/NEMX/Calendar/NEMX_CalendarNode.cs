/*
 * Presents an NEMX calendar folder. It keeps every behavior of NEMX_FolderNode except the icon,
 * which it swaps for the calendar icon. A nested generator builds it from a parent and a storage
 * wrapper.
 */
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.NEMX.Calendar
{
    /// <summary>
    /// Carries the same SkipItem and NEMX labels as NEMX_ContactGroupNode.
    /// </summary>
    [NodeType("SkipItem")]
    [NodeType("NEMX")]
    public class NEMX_CalendarNode : NEMX_FolderNode
    {
        public NEMX_CalendarNode (INode parent, StorageWrapper storage) :
            base (parent, storage)
        {
        }

        public override string IconName
        {
            get
            {
                return "mailcalendar";
            }
        }

        public class NEMX_CalendarNodeNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode (INode parent, StorageWrapper storage)
            {
                return new NEMX_CalendarNode (parent, storage);
            }
        };
    }
}
