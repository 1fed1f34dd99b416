/*
 * Shows a mail folder as a node whose icon is chosen from its storage type. Counting and reading
 * come unchanged from NEMX_MailboxNode. A nested generator builds the node for a given parent and
 * storage.
 */
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.NEMX
{
    [ NodeType( "SkipItem" ) ]
	[ NodeType( "NEMX" ) ]
	[ NodeType( "GridOptions", Data = typeof(NEMX_Config) ) ]
    public class NEMX_FolderNode : NEMX_MailboxNode
	{
		/// <summary>
		/// Default icon, kept for any storage type that none of the constructor's cases matches.
		/// </summary>
		private string iconName = "mailfolder";

		public NEMX_FolderNode( INode parent, StorageWrapper storage )
			: base( parent, storage )
		{
			// storageType is read only after the base constructor has run, and switch matching is
			// exact and case-sensitive, so "NEMX/Folder/inbox" keeps mailfolder.
			switch ( storageType )
			{
				case "NEMX/Folder/Sent Items":
					iconName = "mailsent";
					break;
                case "NEMX/Folder/Calendar":
                    iconName = "mailcalendar";
                    break;
                case "NEMX/Folder/Contacts":
                    iconName = "mailcontacts";
                    break;
                case "NEMX/Folder/Drafts":
                    iconName = "maildrafts";
                    break;
                case "NEMX/Folder/Journal":
                    iconName = "mailjournal";
                    break;
                case "NEMX/Folder/Notes":
                    iconName = "mailnotes";
                    break;
                case "NEMX/Folder/Tasks":
                    iconName = "mailtasks";
                    break;
                case "NEMX/Folder/Trash":
                    iconName = "mailtrash";
                    break;
                // Deleted Items shares the trash icon with Trash.
                case "NEMX/Folder/Deleted Items":
                    iconName = "mailtrash";
                    break;
                case "NEMX/Folder/Inbox":
                    iconName = "mailinbox";
                    break;
                case "NEMX/Folder/Outbox":
                    iconName = "mailoutbox";
                    break;
			}
		}

		public override string IconName
		{
			get { return iconName; }
		}

        #region NEMX_FolderNodeGenerator
        public class NEMX_FolderNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new NEMX_FolderNode(parent, storage);
            }
        }
        #endregion
    }
}
