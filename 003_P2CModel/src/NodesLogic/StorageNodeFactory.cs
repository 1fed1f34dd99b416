/*
 * Builds storage tree nodes from StorageWrapper items by mapping each item's slash-separated type
 * name to a node generator fetched from a DynamicSingletonsFactory. Init must run once before any
 * other call: it fills the name-to-generator map and resolves the fallback generator used for
 * unmatched names. CreateNode looks up the full type name and then ever shorter slash prefixes of
 * it. CreateNodesChain turns an ordered list of wrappers into a parent-child chain of nodes and
 * finishes their initialization from the deepest node upward. RestoreNamePath rebuilds a
 * slash-joined name path from the same kind of list.
 */
namespace P2CModel.NodesLogic
{
    using P2CModel.Nodes.Storage.Archive;
    using P2CModel.Nodes.Storage.Chat.Hello;
    using P2CModel.Nodes.Storage.Chat.ICQ;
    using P2CModel.Nodes.Storage.Chat.ICQold;
    using P2CModel.Nodes.Storage.Chat.MSN;
    using P2CModel.Nodes.Storage.Chat.Skype;
    using P2CModel.Nodes.Storage.Chat.Trillian;
    using P2CModel.Nodes.Storage.Chat.Yahoo;
    using P2CModel.Nodes.Storage.Converted;
    using P2CModel.Nodes.Storage.FAT;
    using P2CModel.Nodes.Storage.FilePropertyStorage;
    using P2CModel.Nodes.Storage.FS;
    using P2CModel.Nodes.Storage.IECache;
    using P2CModel.Nodes.Storage.Chrome;
    using P2CModel.Nodes.Storage.Firefox;
    using P2CModel.Nodes.Storage.EXT;
    using P2CModel.Nodes.Storage.HFS;
    using P2CModel.Nodes.Storage.NEMX;
    using P2CModel.Nodes.Storage.NEMX.Calendar;
    using P2CModel.Nodes.Storage.NEMX.Contacts;
    using P2CModel.Nodes.Storage.NEMX.Task;
    using P2CModel.Nodes.Storage.NFS;
    using P2CModel.Nodes.Storage.NTFS;
    using P2CModel.Nodes.Storage.OLEStorage;
    using P2CModel.Nodes.Storage.Registry;
    using P2CModel.NativeWrappers;
    using P2CModel.Utils;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;
    using UtilsLib.Generic;

    /// <summary>
    /// Each instance keeps its own map and default generator, so every instance needs its own Init
    /// call.
    /// </summary>
    public class StorageNodeFactory
    {
        /// <summary>
        /// Keys are exact type names compared with the dictionary's default case-sensitive
        /// comparer, filled only by Register. Dictionary.Add rejects a name that is already
        /// present, but several names may point at the same generator.
        /// </summary>
        private Dictionary<string, IStorageNodeGenerator> typesMap = new Dictionary<string, IStorageNodeGenerator>();
        /// <summary>
        /// Resolves generator instances by their Type for Register and Init. The code treats a null
        /// result from the indexer as "not available".
        /// </summary>
        private DynamicSingletonsFactory<IStorageNodeGenerator> nodesGenerators;
        /// <summary>
        /// Stays null until Init succeeds; CreateNode's fallback path relies on it being set.
        /// </summary>
        private IStorageNodeGenerator defaultGenerator;


        public StorageNodeFactory()
        {
            // GetType() is the runtime type, so a derived factory defined in another assembly
            // would build its generators from that assembly instead.
            nodesGenerators = new DynamicSingletonsFactory<IStorageNodeGenerator>(GetType().Assembly);
        }

        public void Init()
        {
            // Registration runs first, and any failure inside it leaves defaultGenerator null. A
            // second Init call fails on the first Register, because Dictionary.Add throws on the
            // already present "Unknown" key.
            HookTypeNamesToGenerators();
            // The fallback is looked up directly by generator type, separately from the "Unknown"
            // entry in typesMap.
            defaultGenerator = nodesGenerators[typeof(StorageNode.DefaultStorageNodeGenerator)];
            if (defaultGenerator == null)
            {
                throw new StorageNodeFactoryException("Initialization failed : DefaultStorageNodeGenerator not found");
            }
        }

        /// <summary>
        /// Public entry point for a single node; passing forChain as false means chain-specific
        /// creation is never used here.
        /// </summary>
        public StorageNode CreateNode(string typeName, INode parent, StorageWrapper storage)
        {
            return CreateNode(typeName, parent, storage, false);
        }

        /// <summary>
        /// Resolves a generator by trying the full name and then trimming the last "/segment" until
        /// a key matches or no slash remains. For example, "NTFS/File/" becomes "NTFS/File" and
        /// matches that entry. "Foo/Bar" becomes "Foo", finds no slash and falls back to the
        /// default. A null typeName makes TryGetValue throw. An empty name goes straight to the
        /// default.
        /// </summary>
        private StorageNode CreateNode(string typeName, INode parent, StorageWrapper storage, bool forChain)
        {
            string currentName = typeName;
            IStorageNodeGenerator generator = null;
            while (true)
            {
                // On a miss, TryGetValue resets generator to null, so after the loop a null value
                // means no prefix matched.
                if (typesMap.TryGetValue(currentName, out generator))
                {
                    break;
                }
                int index = currentName.LastIndexOf('/');
                if (index == -1)
                {
                    break;
                }
                // A slash at position 0 would leave an empty prefix. Such names, for example "/x"
                // or "/", are rejected instead of being trimmed further.
                if (index == 0)
                {
                    throw new StorageNodeFactoryException("Invalid typeName format : \"" + currentName + "\"");
                }
                currentName = currentName.Substring(0, index);
            }
            if (generator != null)
            {
                // In chain mode a generator can optionally supply chain-specific creation.
                // Generators without IStorageNodeGeneratorForChain fall through to their normal
                // CreateNode.
                if (forChain)
                {
                    IStorageNodeGeneratorForChain chainGenerator = generator as IStorageNodeGeneratorForChain;
                    if (chainGenerator != null)
                    {
                        return chainGenerator.CreateNodeForChain(parent, storage);
                    }
                }
                return generator.CreateNode(parent, storage);
            }
            // The warning reports the original typeName, not the last prefix tried. Its category
            // text comes from the main model's resource manager, so that object must exist
            // whenever a name goes unmatched.
            Trace.WriteLine(string.Format("Generator for typeName \"{0}\" not found using default", typeName), P2CModel.Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Warning"));
            return defaultGenerator.CreateNode(parent, storage);
        }

        /// <summary>
        /// Builds one node per StorageWrapper in items, plus lastOne if it is given, in list order.
        /// Each node is created with the previous node as its parent and added to that parent's
        /// Nodes. Every new node is appended to results, which may already hold entries. Items that
        /// are not StorageWrapper are skipped but still advance the level count passed to
        /// initFirst.
        /// </summary>
        public void CreateNodesChain(List<IDisposable> items, List<StorageNode> results, StorageNodeInitFirstDelegate initFirst, StorageWrapper lastOne, string urlLastOne)
        {
            StorageWrapper item;
            StorageNode node;
            // When lastOne is present, it is appended to a copy, so the caller's items list is not
            // changed. Without lastOne, the original list is iterated directly because nothing is
            // added.
            List<IDisposable> itemscopy = (lastOne != null) ? (new List<IDisposable>(items)) : items;
            if (itemscopy != items)
            {
                itemscopy.Add(lastOne);
            }
            StorageNode lastNode = null;
            int level = 0;
            // lastNode and level carry state between iterations: lastNode is the parent of the
            // next created node, and level is the index in itemscopy.
            foreach (IDisposable itemDisp in itemscopy)
            {
                item = itemDisp as StorageWrapper;
                if (item != null)
                {
                    // Chain mode lets generators implementing IStorageNodeGeneratorForChain build
                    // these nodes differently from a single CreateNode call.
                    node = CreateNode(item.StorageType, lastNode, item, true);
                    // initFirst runs only for the first node created, which is the one made with a
                    // null parent. It runs before any later node exists. Its URL argument is
                    // GetURLLevel(urlLastOne, level + 2), so a wrapper at index 0 passes 2, and
                    // one at index 1 after a skipped non-wrapper passes 3.
                    if ((initFirst != null) && (lastNode == null))
                    {
                        initFirst(node, URLHelper.GetURLLevel(urlLastOne, level + 2));
                    }
                    // The first node has no previous node, so it is not added to any Nodes
                    // collection here.
                    if (lastNode != null)
                    {
                        lastNode.Nodes.Add(node);
                    }
                    results.Add(node);
                    lastNode = node;
                }
                level++;
            }
            // Walks results from the end, so the deepest nodes get EndInit before their ancestors.
            // Entries already in results before this call are included as well.
            for (int i = results.Count - 1; i >= 0; i--)
            {
                // Entries whose Parent property is null are skipped and do not get EndInit here.
                if (results[i].Parent != null)
                {
                    results[i].EndInit();
                }
            }
        }

        /// <summary>
        /// Joins the StorageName of each StorageWrapper in items with '/', then prefixes urlBegin
        /// up to and including its second slash. For example, urlBegin "abc/def/ghi" with names "A"
        /// and "B" gives "abc/def/A/B". Null items, or items with no wrappers, yield only that
        /// prefix with its trailing slash. With a null urlBegin as well, the result is an empty
        /// string.
        /// </summary>
        public string RestoreNamePath(List<IDisposable> items, string urlBegin)
        {
            StringBuilder builder = new StringBuilder();
            if (items != null)
            {
                StorageWrapper item;
                foreach (IDisposable itemDisp in items)
                {
                    item = itemDisp as StorageWrapper;
                    if (item != null)
                    {
                        builder.Append(item.StorageName);
                        builder.Append('/');
                    }
                }
            }
            // Each name was followed by a separator, so one trailing '/' is removed. The length
            // check keeps an empty builder untouched.
            if (builder.Length > 0)
            {
                builder.Remove(builder.Length - 1, 1);
            }
            if (urlBegin != null)
            {
                // The first slash must exist and must not be the last character, otherwise there
                // could be no second segment. For example, "abc" and "abc/" are both rejected.
                int index = urlBegin.IndexOf('/');
                if ((index == -1) || (index >= (urlBegin.Length - 1)))
                {
                    throw new ArgumentException(string.Format("Bad urlBegin : {0}", urlBegin));
                }
                // Searching again after the first slash finds the second one. "abc/def" has none
                // and is rejected, while "abc/def/" yields the prefix "abc/def/".
                index = urlBegin.IndexOf('/', index + 1);
                if (index == -1)
                {
                    throw new ArgumentException(string.Format("Bad urlBegin : {0}", urlBegin));
                }
                // The prefix keeps its trailing slash, so it joins the joined names without
                // another separator.
                builder.Insert(0, urlBegin.Substring(0, index + 1));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Binds one exact type name to the generator instance for generatorType. It throws
        /// StorageNodeFactoryException when the generator type is unavailable. Dictionary.Add
        /// throws ArgumentException when the name was already registered.
        /// </summary>
        private void Register(string typeName, Type generatorType)
        {
            IStorageNodeGenerator generator = this.nodesGenerators[generatorType];
            if (generator == null)
            {
                throw new StorageNodeFactoryException("Initialization failed : generator of type \"" + generatorType.Name + "\" not found");
            }
            this.typesMap.Add(typeName, generator);
        }

        /// <summary>
        /// Fixed registration table of every recognized type name. Because CreateNode trims unknown
        /// names back to a registered prefix, a longer registered name such as "NTFS/Folder/Trash"
        /// wins over its shorter prefix "NTFS/Folder". An unregistered deeper name such as
        /// "NTFS/File/x" resolves to "NTFS/File". Names must be unique, or Register throws and Init
        /// fails.
        /// </summary>
        private void HookTypeNamesToGenerators()
        {
            // Registers the default generator type under "Unknown" too, so that exact name
            // resolves through the map rather than the fallback path.
            Register("Unknown", typeof(StorageNode.DefaultStorageNodeGenerator));
            Register("NFS/PluginRoot", typeof(P2CModel.Nodes.Storage.NFS.NFSPluginRootNode.NFSPluginRootNodeGenerator));
            Register("NFS/File", typeof(P2CModel.Nodes.Storage.NFS.NFSFileNode.NFSFileNodeGenerator));
            Register("NFS/Folder", typeof(P2CModel.Nodes.Storage.NFS.NFSFolderNode.NFSFolderNodeGenerator));
            Register("NFS/LogicalDrive", typeof(P2CModel.Nodes.Storage.NFS.NFSDriveNode.NFSDriveNodeGenerator));

            Register("HFS/Root", typeof(P2CModel.Nodes.Storage.HFS.HFSRootNode.HFSRootNodeGenerator));
            Register("HFS/Folder", typeof(P2CModel.Nodes.Storage.HFS.HFSPlusFolderNode.HFSPlusFolderNodeGenerator));
            Register("HFS/File", typeof(P2CModel.Nodes.Storage.HFS.HFSPlusFileNode.HFSPlusFileNodeGenerator));
            // Exact matching lets this three-segment name reach its own generator instead of the
            // "HFS/Folder" one.
            Register("HFS/Folder/FreeSpaces", typeof(P2CModel.Nodes.Storage.HFS.HFSFreeSpacesFolderNode.HFSFreeSpacesFolderNodeGenerator));
            Register("HFS/FreeSpace", typeof(P2CModel.Nodes.Storage.HFS.HFSFreeSpaceNode.HFSFreeSpaceNodeGenerator));
            Register("HFS/FreeSpace/Content", typeof(P2CModel.Nodes.Storage.HFS.HFSFreeSpaceContentNode.HFSFreeSpaceContentNodeGenerator));

            Register("FAT/Root", typeof(P2CModel.Nodes.Storage.FAT.FATRootNode.FATRootNodeGenerator));
            Register("FAT/File", typeof(P2CModel.Nodes.Storage.FAT.FATFileNode.FATFileNodeGenerator));
            Register("FAT/Folder", typeof(P2CModel.Nodes.Storage.FAT.FATFolderNode.FATFolderNodeGenerator));
            Register("FAT/Folder/FreeSpaces", typeof(P2CModel.Nodes.Storage.FAT.FATFreeSpacesFolderNode.FATFreeSpacesFolderNodeGenerator));
            Register("FAT/FreeSpace", typeof(P2CModel.Nodes.Storage.FAT.FATFreeSpaceNode.FATFreeSpaceNodeGenerator));
            Register("FAT/FreeSpace/Content", typeof(P2CModel.Nodes.Storage.FAT.FATFreeSpaceContentNode.FATFreeSpaceContentNodeGenerator));

            // Only this three-level name is registered in its family.
            // "FbForensicStorage/AuditLog/x" trims back to it, but "FbForensicStorage/x" finds no
            // registered prefix and uses the default.
            Register("FbForensicStorage/AuditLog", typeof(P2CModel.Nodes.Storage.ForensicStorage.ForensicStorageAuditLogNode.ForensicStorageAuditLogNodeGenerator));

            Register("FS/Root", typeof(P2CModel.Nodes.Storage.FS.FSCommonRootNode.FSCommonRootNodeGenerator));
            Register("FS/File", typeof(P2CModel.Nodes.Storage.FS.FSCommonFileNode.FSCommonFileNodeGenerator));
            Register("FS/Folder", typeof(P2CModel.Nodes.Storage.FS.FSCommonFolderNode.FSCommonFolderNodeGenerator));
            Register("FS/Folder/FreeSpaces", typeof(P2CModel.Nodes.Storage.FS.FSCommonFreeSpacesFolderNode.FSCommonFreeSpacesFolderNodeGenerator));
            Register("FS/FreeSpace", typeof(P2CModel.Nodes.Storage.FS.FSCommonFreeSpaceNode.FSCommonFreeSpaceNodeGenerator));
            Register("FS/FreeSpace/Content", typeof(P2CModel.Nodes.Storage.FS.FSCommonFreeSpaceContentNode.FSCommonFreeSpaceContentNodeGenerator));
            
            Register("NTFS/Root", typeof(P2CModel.Nodes.Storage.NTFS.NTFSRootNode.NTFSRootNodeGenerator));
            Register("NTFS/File", typeof(P2CModel.Nodes.Storage.NTFS.NTFSFileNode.NTFSFileNodeGenerator));
            Register("NTFS/Folder", typeof(P2CModel.Nodes.Storage.NTFS.NTFSFolderNode.NTFSFolderNodeGenerator));
            Register("NTFS/Attribute", typeof(P2CModel.Nodes.Storage.NTFS.NTFSAttributeNode.NTFSAttributeNodeGenerator));
            Register("NTFS/Folder/FreeSpaces", typeof(P2CModel.Nodes.Storage.NTFS.NTFSFreeSpacesFolderNode.NTFSFreeSpacesFolderNodeGenerator));
            Register("NTFS/FreeSpace", typeof(P2CModel.Nodes.Storage.NTFS.NTFSFreeSpaceNode.NTFSFreeSpaceNodeGenerator));
            Register("NTFS/FreeSpace/Content", typeof(P2CModel.Nodes.Storage.NTFS.NTFSFreeSpaceContentNode.NTFSFreeSpaceContentNodeGenerator));

            // Checked before trimming, so "NTFS/Folder/Trash" resolves here rather than to
            // "NTFS/Folder".
            Register("NTFS/Folder/Trash", typeof(P2CModel.Nodes.Storage.NTFS.NTFSTrashNode.NTFSTrashNodeGenerator));
            Register("EXT/Root", typeof(P2CModel.Nodes.Storage.EXT.EXTRootNode.EXTRootNodeGenerator));
            Register("EXT/Folder", typeof(P2CModel.Nodes.Storage.EXT.EXTFolderNode.EXTFolderNodeGenerator));
            Register("EXT/File", typeof(P2CModel.Nodes.Storage.EXT.EXTFileNode.EXTFileNodeGenerator));
            Register("EXT/Folder/FreeSpaces", typeof(P2CModel.Nodes.Storage.EXT.EXTFreeSpacesFolderNode.EXTFreeSpacesFolderNodeGenerator));
            Register("EXT/FreeSpace", typeof(P2CModel.Nodes.Storage.EXT.EXTFreeSpaceNode.EXTFreeSpaceNodeGenerator));
            Register("EXT/FreeSpace/Content", typeof(P2CModel.Nodes.Storage.EXT.EXTFreeSpaceContentNode.EXTFreeSpaceContentNodeGenerator));

            Register("Registry/Root", typeof(P2CModel.Nodes.Storage.Registry.RegistryRootNode.RegistryRootNodeGenerator));
            Register("Registry/Key", typeof(P2CModel.Nodes.Storage.Registry.RegistryKeyNode.RegKeyNodeGenerator));
            Register("Registry/Value", typeof(P2CModel.Nodes.Storage.Registry.RegistryValueNode.RegValueNodeGenerator));
            // DACL and SACL resolve through the same generator type.
            Register("Registry/DACL", typeof(P2CModel.Nodes.Storage.Registry.RegistrySecurityNode.RegSecurityNodeGenerator));
            Register("Registry/SACL", typeof(P2CModel.Nodes.Storage.Registry.RegistrySecurityNode.RegSecurityNodeGenerator));
            Register("Registry/ACE", typeof(P2CModel.Nodes.Storage.Registry.RegistryACESecurityNode.RegACESecurityNodeGenerator));

            Register("Converted/Root", typeof(P2CModel.Nodes.Storage.Converted.ConvertedRootNode.ConvertedRootNodeGenerator));
            Register("Converted/Text", typeof(P2CModel.Nodes.Storage.Converted.ConvertedTextFileNode.ConvertedTextFileNodeGenerator));

            Register("Storage/Root", typeof(P2CModel.Nodes.Storage.NFS.OLEStorageRootNode.OLEStorageRootNodeGenerator));
            Register("Storage/Folder", typeof(P2CModel.Nodes.Storage.OLEStorage.OLEStorageFolderNode.OLEStorageFolderNodeGenerator));
            Register("Storage/Stream", typeof(P2CModel.Nodes.Storage.OLEStorage.OLEStorageStreamNode.OLEStorageStreamNodeGenerator));
            Register("Storage/PropertySetsFolder", typeof(P2CModel.Nodes.Storage.OLEStorage.OLEPropertySetsFolderNode.OLEPropertySetsFolderNodeGenerator));
            Register("Storage/PropertySet", typeof(P2CModel.Nodes.Storage.OLEStorage.OLEPropertySetNode.OLEPropertySetNodeGenerator));
            Register("Storage/Property", typeof(P2CModel.Nodes.Storage.OLEStorage.OLEPropertyNode.OLEPropertyNodeGenerator));
            Register("Storage/PropertyArrayItem", typeof(P2CModel.Nodes.Storage.OLEStorage.OLEPropertyArrayItemNode.OLEPropertyArrayItemNodeGenerator));

            Register("FilePropertyStorage/Root", typeof(P2CModel.Nodes.Storage.FilePropertyStorage.FileStorageRootNode.FileStorageRootNodeGenerator));
            Register("FilePropertyStorage/Folder", typeof(P2CModel.Nodes.Storage.FilePropertyStorage.FileStorageFolderNode.FileStorageFolderNodeGenerator));
            Register("FilePropertyStorage/Stream", typeof(P2CModel.Nodes.Storage.FilePropertyStorage.FileStorageStreamNode.FileStorageStreamNodeGenerator));
            Register("FilePropertyStorage/PropertySetsFolder", typeof(P2CModel.Nodes.Storage.FilePropertyStorage.FilePropertySetsFolderNode.FilePropertySetsFolderNodeGenerator));
            Register("FilePropertyStorage/PropertySet", typeof(P2CModel.Nodes.Storage.FilePropertyStorage.FilePropertySetNode.FilePropertySetNodeGenerator));
            Register("FilePropertyStorage/Property", typeof(P2CModel.Nodes.Storage.FilePropertyStorage.FilePropertyNode.FilePropertyNodeGenerator));
            Register("FilePropertyStorage/PropertyArrayItem", typeof(P2CModel.Nodes.Storage.FilePropertyStorage.FilePropertyArrayItemNode.FilePropertyArrayItemNodeGenerator));

            Register("NEMX/Database", typeof(P2CModel.Nodes.Storage.NEMX.NEMX_DatabaseNode.NEMX_DatabaseNodeGenerator));
            Register("NEMX/Mailbox", typeof(P2CModel.Nodes.Storage.NEMX.NEMX_MailboxNode.NEMX_MailboxNodeGenerator));
            Register("NEMX/Folder", typeof(P2CModel.Nodes.Storage.NEMX.NEMX_FolderNode.NEMX_FolderNodeGenerator));
            // These three Folder sub-kinds take precedence over "NEMX/Folder" because the full
            // name is tried before any trimming.
            Register("NEMX/Folder/Calendar", typeof(P2CModel.Nodes.Storage.NEMX.Calendar.NEMX_CalendarNode.NEMX_CalendarNodeNodeGenerator));
            Register("NEMX/Folder/Contacts", typeof(P2CModel.Nodes.Storage.NEMX.Contacts.NEMX_ContactBookNode.NEMX_ContactBookNodeGenerator));
            Register("NEMX/Folder/Tasks", typeof(P2CModel.Nodes.Storage.NEMX.Calendar.NEMX_TaskFolderNode.NEMX_TaskFolderNodeGenerator));
            Register("NEMX/Message", typeof(P2CModel.Nodes.Storage.NEMX.NEMX_MessageNode.NEMX_MessageNodeGenerator));
            Register("NEMX/Appointment", typeof(P2CModel.Nodes.Storage.NEMX.Calendar.NEMX_AppointmentNode.NEMX_AppointmentNodeGenerator));
            Register("NEMX/Contact", typeof(P2CModel.Nodes.Storage.NEMX.Contacts.NEMX_ContactRecordNode.NEMX_ContactRecordNodeGenerator));
            Register("NEMX/Task", typeof(P2CModel.Nodes.Storage.NEMX.Task.NEMX_TaskNode.NEMX_TaskNodeGenerator));
            // Embedded messages use the same generator type as "NEMX/Message".
            Register("NEMX/Message/Embedded", typeof(P2CModel.Nodes.Storage.NEMX.NEMX_MessageNode.NEMX_MessageNodeGenerator));
            Register("NEMX/Recipients", typeof(P2CModel.Nodes.Storage.NEMX.NEMX_RecipientsNode.NEMX_RecipientsNodeGenerator));
            Register("NEMX/Recipient", typeof(P2CModel.Nodes.Storage.NEMX.NEMX_RecipientNode.NEMX_RecipientNodeGenerator));
            Register("NEMX/Header", typeof(P2CModel.Nodes.Storage.NEMX.NEMX_HeaderNode.NEMX_HeaderNodeGenerator));
            Register("NEMX/Bodies", typeof(P2CModel.Nodes.Storage.NEMX.NEMX_BodiesNode.NEMX_BodiesNodeGenerator));
            Register("NEMX/Body", typeof(P2CModel.Nodes.Storage.NEMX.NEMX_BodyNode.NEMX_BodyNodeGenerator));
            Register("NEMX/Attachments", typeof(P2CModel.Nodes.Storage.NEMX.NEMX_AttachmentsNode.NEMX_AttachmentsNodeGenerator));
            Register("NEMX/Attachment", typeof(P2CModel.Nodes.Storage.NEMX.NEMX_AttachmentNode.NEMX_AttachmentNodeGenerator));
            // The Properties and the three ExpandedRecipient names all share one generator type.
            Register("NEMX/Properties", typeof(P2CModel.Nodes.Storage.NonGuiStorageNode.NonGuiStorageNodeGenerator));
            Register("NEMX/ExpandedRecipient/To", typeof(P2CModel.Nodes.Storage.NonGuiStorageNode.NonGuiStorageNodeGenerator));
            Register("NEMX/ExpandedRecipient/Cc", typeof(P2CModel.Nodes.Storage.NonGuiStorageNode.NonGuiStorageNodeGenerator));
            Register("NEMX/ExpandedRecipient/Bcc", typeof(P2CModel.Nodes.Storage.NonGuiStorageNode.NonGuiStorageNodeGenerator));

            Register("chat/yahoo/database", typeof(P2CModel.Nodes.Storage.Chat.Yahoo.Yahoo_DatabaseNode.Yahoo_DatabaseNodeGenerator));
            Register("chat/yahoo/profile", typeof(P2CModel.Nodes.Storage.Chat.Yahoo.Yahoo_ProfileNode.Yahoo_ProfileNodeGenerator));
            Register("chat/yahoo/contact", typeof(P2CModel.Nodes.Storage.Chat.Yahoo.Yahoo_ContactNode.Yahoo_ContactNodeGenerator));
            // Keys must match exactly, including the space in this name.
            Register("chat/yahoo/contact base", typeof(P2CModel.Nodes.Storage.Chat.Yahoo.Yahoo_ConferencesNode.Yahoo_ConferencesNodeGenerator));
            Register("chat/yahoo/OneDayMessagesBase", typeof(P2CModel.Nodes.Storage.Chat.Yahoo.Yahoo_DayBaseNode.Yahoo_DayBaseNodeGenerator));
            Register("chat/yahoo/message", typeof(P2CModel.Nodes.Storage.Chat.Yahoo.Yahoo_MessageNode.Yahoo_MessageNodeGenerator));

            Register("chat/skype/database", typeof(P2CModel.Nodes.Storage.Chat.Skype.Skype_DatabaseNode.Skype_DatabaseNodeGenerator));
            Register("chat/skype/profile", typeof(P2CModel.Nodes.Storage.Chat.Skype.Skype_ProfileNode.Skype_ProfileNodeGenerator));
            Register("chat/skype/contact", typeof(P2CModel.Nodes.Storage.Chat.Skype.Skype_ContactNode.Skype_ContactNodeGenerator));
            Register("chat/skype/message", typeof(P2CModel.Nodes.Storage.Chat.Skype.Skype_MessageNode.Skype_MessageNodeGenerator));
            Register("chat/skype/contact_base", typeof(P2CModel.Nodes.Storage.Chat.Skype.Skype_ContactBaseNode.Skype_ContactBaseNodeGenerator));
            Register("chat/skype/history_base", typeof(P2CModel.Nodes.Storage.Chat.Skype.Skype_HistoryBaseNode.Skype_HistoryBaseNodeGenerator));
            Register("chat/skype/history", typeof(P2CModel.Nodes.Storage.Chat.Skype.Skype_HistoryRecordNode.Skype_HistoryRecordNodeGenerator));
            Register("chat/skype/file_transfer_base", typeof(P2CModel.Nodes.Storage.Chat.Skype.Skype_TransferBaseNode.Skype_TransferBaseNodeGenerator));
            Register("chat/skype/file_transfer", typeof(P2CModel.Nodes.Storage.Chat.Skype.Skype_TransferNode.Skype_TransferNodeGenerator));
            Register("chat/skype/ip_addresses_base", typeof(P2CModel.Nodes.Storage.Chat.Skype.Skype_IPAddressesBaseNode.Skype_IPAddressesBaseNodeGenerator));
            Register("chat/skype/ip_addresses", typeof(P2CModel.Nodes.Storage.Chat.Skype.Skype_IPAddressesRecordNode.Skype_IPAddressesRecordNodeGenerator));

            // The miranda family shares its profile, contact and message generator types with the
            // icq03b family below, and differs only in the database generator.
            Register("chat/miranda/base_storage", typeof(P2CModel.Nodes.Storage.Chat.ICQ.Miranda_DatabaseNode.Miranda_DatabaseNodeGenerator));
            Register("chat/miranda/owner_storage", typeof(P2CModel.Nodes.Storage.Chat.ICQ.ICQ_ProfileNode.ICQ_ProfileNodeGenerator));
            Register("chat/miranda/contact_storage", typeof(P2CModel.Nodes.Storage.Chat.ICQ.ICQ_ContactNode.ICQ_ContactNodeGenerator));
            Register("chat/miranda/message_storage", typeof(P2CModel.Nodes.Storage.Chat.ICQ.ICQ_MessageNode.ICQ_MessageNodeGenerator));

            Register("chat/msn/main", typeof(P2CModel.Nodes.Storage.Chat.MSN.MSN_BaseNode.MSN_BaseNodeGenerator));
            Register("chat/msn/contact", typeof(P2CModel.Nodes.Storage.Chat.MSN.MSN_ContactNode.MSN_ContactNodeGenerator));
            Register("chat/msn/message", typeof(P2CModel.Nodes.Storage.Chat.MSN.MSN_MessageNode.MSN_MessageNodeGenerator));

            Register("chat/icq03b/base_storage", typeof(P2CModel.Nodes.Storage.Chat.ICQ.ICQ_2003b_DatabaseNode.ICQ_2003b_DatabaseNodeGenerator));
            Register("chat/icq03b/owner_storage", typeof(P2CModel.Nodes.Storage.Chat.ICQ.ICQ_ProfileNode.ICQ_ProfileNodeGenerator));
            Register("chat/icq03b/contact_storage", typeof(P2CModel.Nodes.Storage.Chat.ICQ.ICQ_ContactNode.ICQ_ContactNodeGenerator));
            Register("chat/icq03b/message_storage", typeof(P2CModel.Nodes.Storage.Chat.ICQ.ICQ_MessageNode.ICQ_MessageNodeGenerator));

            Register("chat/icq99_03a/main", typeof(P2CModel.Nodes.Storage.Chat.ICQold.ICQold_MainNode.ICQold_MainNodeGenerator));
            Register("chat/icq99_03a/base", typeof(P2CModel.Nodes.Storage.Chat.ICQold.ICQold_DatabaseNode.ICQold_DatabaseNodeGenerator));
            Register("chat/icq99_03a/group", typeof(P2CModel.Nodes.Storage.Chat.ICQold.ICQold_GroupNode.ICQold_GroupNodeGenerator));
            Register("chat/icq99_03a/contact", typeof(P2CModel.Nodes.Storage.Chat.ICQold.ICQold_ContactNode.ICQold_ContactNodeGenerator));
            Register("chat/icq99_03a/message", typeof(P2CModel.Nodes.Storage.Chat.ICQold.ICQold_MessageNode.ICQold_MessageNodeGenerator));

            Register("chat/hello/database", typeof(P2CModel.Nodes.Storage.Chat.Hello.Hello_DatabaseNode.Hello_DatabaseNodeGenerator));
            Register("chat/hello/profile", typeof(P2CModel.Nodes.Storage.Chat.Hello.Hello_ProfileNode.Hello_ProfileNodeGenerator));
            Register("chat/hello/contact", typeof(P2CModel.Nodes.Storage.Chat.Hello.Hello_ContactNode.Hello_ContactNodeGenerator));
            Register("chat/hello/message_base", typeof(P2CModel.Nodes.Storage.Chat.Hello.Hello_MessagesNode.Hello_MessagesNodeGenerator));
            Register("chat/hello/journal_base", typeof(P2CModel.Nodes.Storage.Chat.Hello.Hello_JournalNode.Hello_JournalNodeGenerator));
            Register("chat/hello/thumbnail_base", typeof(P2CModel.Nodes.Storage.Chat.Hello.Hello_ThumbnailsNode.Hello_ThumbnailsNodeGenerator));
            Register("chat/hello/message_storage", typeof(P2CModel.Nodes.Storage.Chat.Hello.Hello_MessageNode.Hello_MessageNodeGenerator));
            Register("chat/hello/journal_storage", typeof(P2CModel.Nodes.Storage.Chat.Hello.Hello_JournalRecordNode.Hello_JournalRecordNodeGenerator));
            Register("chat/hello/thumbnail_storage", typeof(P2CModel.Nodes.Storage.Chat.Hello.Hello_ThumbnailNode.Hello_ThumbnailNodeGenerator));

            Register("chat/trillian/database_storage", typeof(P2CModel.Nodes.Storage.Chat.Trillian.Trillian_DatabaseNode.Trillian_DatabaseNodeGenerator));
            Register("chat/trillian/owner_storage", typeof(P2CModel.Nodes.Storage.Chat.Trillian.Trillian_ProfileNode.Trillian_ProfileNodeGenerator));
            Register("chat/trillian/contact_storage", typeof(P2CModel.Nodes.Storage.Chat.Trillian.Trillian_ContactNode.Trillian_ContactNodeGenerator));
            Register("chat/trillian/message_storage", typeof(P2CModel.Nodes.Storage.Chat.Trillian.Trillian_MessageNode.Trillian_MessageNodeGenerator));

            // These keys are lowercase, and the map compares case-sensitively, so "Archive/Root"
            // would not match and would fall back to the default.
            Register("archive/root", typeof(P2CModel.Nodes.Storage.Archive.ArchiveRootNode.ArchiveRootNodeGenerator));
            Register("archive/folder", typeof(P2CModel.Nodes.Storage.Archive.ArchiveFolderNode.ArchiveFolderNodeGenerator));
            Register("archive/file", typeof(P2CModel.Nodes.Storage.Archive.ArchiveFileNode.ArchiveFileNodeGenerator));

            Register("ie_cache/record", typeof(P2CModel.Nodes.Storage.IECache.IECacheRecordNode.IECacheRecordNodeGenerator));
            // Three names map to three different generator types, all defined within the same root
            // node class.
            Register("ie_cache/history", typeof(P2CModel.Nodes.Storage.IECache.IECacheRootNode.IEHistoryNodeGenerator));
            Register("ie_cache/cookies", typeof(P2CModel.Nodes.Storage.IECache.IECacheRootNode.IECookiesNodeGenerator));
            Register("ie_cache/cache", typeof(P2CModel.Nodes.Storage.IECache.IECacheRootNode.IECacheNodeGenerator));

            // Three-segment names; a deeper unregistered name such as "Firefox/Cache/Record/x"
            // trims back to the matching Record entry.
            Register("Firefox/Cache/Root", typeof(P2CModel.Nodes.Storage.Firefox.FirefoxCacheRootNode.FirefoxCacheRootNodeGenerator));
            Register("Firefox/Cache/Record", typeof(P2CModel.Nodes.Storage.Firefox.FirefoxCacheRecordNode.FirefoxCacheRecordNodeGenerator));
            Register("Firefox/Places/Root", typeof(P2CModel.Nodes.Storage.Firefox.FirefoxPlacesRootNode.FirefoxPlacesRootNodeGenerator));
            Register("Firefox/Places/Record", typeof(P2CModel.Nodes.Storage.Firefox.FirefoxPlacesRecordNode.FirefoxPlacesRecordNodeGenerator));

            Register("Chrome/Root", typeof(P2CModel.Nodes.Storage.Chrome.ChromeRootNode.ChromeRootNodeGenerator));
            Register("Chrome/History/Root", typeof(P2CModel.Nodes.Storage.Chrome.ChromeHistoryRootNode.ChromeHistoryRootNodeGenerator));
            Register("Chrome/History/Item", typeof(P2CModel.Nodes.Storage.Chrome.ChromeHistoryItemNode.ChromeHistoryItemNodeGenerator));
            Register("Chrome/Keywords/Root", typeof(P2CModel.Nodes.Storage.Chrome.ChromeKeywordsRootNode.ChromeKeywordsRootNodeGenerator));
            Register("Chrome/Keywords/Item", typeof(P2CModel.Nodes.Storage.Chrome.ChromeKeywordsItemNode.ChromeKeywordsItemNodeGenerator));
            Register("Chrome/Logins/Root", typeof(P2CModel.Nodes.Storage.Chrome.ChromeLoginsRootNode.ChromeLoginsRootNodeGenerator));
            Register("Chrome/Logins/Item", typeof(P2CModel.Nodes.Storage.Chrome.ChromeLoginsItemNode.ChromeLoginsItemNodeGenerator));
            Register("Chrome/AutofillItems/Root", typeof(P2CModel.Nodes.Storage.Chrome.ChromeAutofillItemsRootNode.ChromeAutofillItemsRootNodeGenerator));
            Register("Chrome/AutofillItems/Item", typeof(P2CModel.Nodes.Storage.Chrome.ChromeAutofillItemsItemNode.ChromeAutofillItemsItemNodeGenerator));
            Register("Chrome/Cookies/Root", typeof(P2CModel.Nodes.Storage.Chrome.ChromeCookiesRootNode.ChromeCookiesRootNodeGenerator));
            Register("Chrome/Cookies/Item", typeof(P2CModel.Nodes.Storage.Chrome.ChromeCookiesItemNode.ChromeCookiesItemNodeGenerator));

            // A lone top-level family with a single entry. Any other "jtag/..." name finds no
            // registered prefix and falls back to the default.
            Register("jtag/database", typeof(P2CModel.Nodes.Storage.FS.JTAG_DatabaseNode.JTAG_DatabaseNodeGenerator));
        }
    }
}
