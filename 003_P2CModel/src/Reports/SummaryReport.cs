/*
 * Builds an HTML summary of the active case. GenerateReport collects investigator info, bookmarks
 * and every source node (plus virtual file systems when enabled) into one ReportKeeper, then saves
 * it in a finally block. For each evidence node, ProcessNode works out an alias, a source path and
 * a localized evidence type. It then takes exactly one branch by node type (mail, file-property
 * storage, file system, chat, OLE, browser cache or registry) and fills the matching summary
 * table. The recursive readers walk a tree through DeterminatedRead and write into whichever
 * current* table field ProcessNode assigned just before calling them. Counts and sizes roll up
 * from each row into its parent as the recursion unwinds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using P2CModel.NodesLogic;
using P2CModel.Model;
using P2CModel.Nodes;
using P2CModel.Nodes.Storage;
using P2CModel.Nodes.Storage.Chat.Hello;
using P2CModel.Nodes.Storage.Chat.ICQ;
using P2CModel.Nodes.Storage.Chat.ICQold;
using P2CModel.Nodes.Storage.Chat.MSN;
using P2CModel.Nodes.Storage.Chat.Skype;
using P2CModel.Nodes.Storage.Chat.Trillian;
using P2CModel.Nodes.Storage.Chat.Yahoo;
using P2CModel.Nodes.Storage.FAT;
using P2CModel.Nodes.Storage.FilePropertyStorage;
using P2CModel.Nodes.Storage.FS;
using P2CModel.Nodes.Storage.Firefox;
using P2CModel.Nodes.Storage.IECache;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.Nodes.Storage.NFS;
using P2CModel.Nodes.Storage.NTFS;
using P2CModel.Nodes.Storage.OLEStorage;
using P2CModel.Nodes.Storage.Registry;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Nodes.Storage.Chrome;
using UtilsLib.Generic;
using UtilsLib.PropertyUtils;
using P2CModel.NativeWrappers;
using UtilsLib.Utills;

namespace P2CModel.Reports
{
    public class SummaryReport : ReportBase 
    {
        /// <summary>
        /// Passes ReportTypes.HTML_Summary to the base constructor, then copies the class-wide
        /// stylesheet name and extension into the instance fields xsltStyleSheet and fileExt. The
        /// copies run after the base constructor has finished.
        /// </summary>
        public SummaryReport() : base(ReportTypes.HTML_Summary)
        {
            xsltStyleSheet = stylesheetName;
            fileExt = ext;
        }

        #region Fields

        /// <summary>
        /// Class-wide settings shared by all instances. Each constructor call copies them into that
        /// instance's own stylesheet and extension fields.
        /// </summary>
        private static string stylesheetName = "summary_report.xslt";
        private static string ext = ".html";

        /// <summary>
        /// Mailbox table being filled for the evidence node that ProcessNode is handling.
        /// RecursiveReadNEMX adds folder rows, message counts and sizes to this field rather than
        /// to a parameter, so ProcessNode must assign it before starting the walk.
        /// </summary>
        private SummaryReportClasses.MailBoxTable currentNEMXTable;

        private SummaryReportClasses.DSCaseTable currentDSTable;

        private SummaryReportClasses.SQLiteTable currentSQLiteTable;

        /// <summary>
        /// Partition table that RecursiveReadFS appends rows, folder counts and file counts to.
        /// ProcessNode replaces it for a plain volume and again for each readable partition of a
        /// drive. After the drive loop it still holds the last table built, and the size fallback
        /// in the file-system branch reads it.
        /// </summary>
        private SummaryReportClasses.FSPartitionTable currentFSTable;

        /// <summary>
        /// Registry summary being filled. ProcessNode creates it and adds it to the keeper before
        /// RecursiveReadRegistry runs, and the recursion then appends items to this same object.
        /// </summary>
        SummaryReportClasses.RegistryStorage regStorage;

        /// <summary>
        /// File-property table that RecursiveReadFileStorage writes folder rows and item counts
        /// into. It is assigned in ProcessNode immediately before the walk starts.
        /// </summary>
        SummaryReportClasses.FilePropertyStorageTable currentFilePropertyTable;

        #endregion

        #region Readers

        #region Bookmarks

        /// <summary>
        /// Single container for everything the report saves. It is created with the report object,
        /// and the readers only add to its lists (Mailboxes, FSStorages, Skype and so on) without
        /// clearing them. Every finished table ends up here, and SaveReport receives this object as
        /// a whole.
        /// </summary>
        SummaryReportClasses.ReportKeeper reportKeeper = new SummaryReportClasses.ReportKeeper();

        /// <summary>
        /// Walks the bookmark tree depth-first and returns a flat list holding one BookmarkInfo for
        /// each BookmarkNode found, in pre-order: a node's own entry comes before its descendants'
        /// entries. Nodes of other types add nothing themselves but are still descended into, so
        /// bookmarks nested under folders are found.
        /// </summary>
        protected List<SummaryReportClasses.BookmarkInfo> BookmarkRead(INode node)
        {
            List<SummaryReportClasses.BookmarkInfo> currList = new List<SummaryReportClasses.BookmarkInfo>();
            // Fires once for every node visited, not once per bookmark, so a deep tree sends many
            // identical progress messages.
            OnUpdateProgress(Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Progress.Bookmarks"));
            if (node is BookmarkNode)
            {
                BookmarkNode bookmark = (BookmarkNode)node;
                SummaryReportClasses.BookmarkInfo bookMarkInfo = new SummaryReportClasses.BookmarkInfo();
                bookMarkInfo.Name = bookmark.Name;
                bookMarkInfo.Source = bookmark.Source;
                bookMarkInfo.URL = bookmark.URL;
                // Both dates go through the default ToString, so their text follows the current
                // culture of the thread that builds the report.
                bookMarkInfo.CreatedDate = bookmark.Bookmark.BookmarkCreated.ToString();
                bookMarkInfo.LastModifiedDate = bookmark.Bookmark.BookmarkModified.ToString();
                bookMarkInfo.Description = bookmark.Description;
                bookMarkInfo.AttachedData = bookmark.Data;
                currList.Add(bookMarkInfo);

            }
            // Children are loaded here, after the node's own fields are copied. Without this read,
            // Nodes.Count could miss children that have not been loaded yet.
            SafeReadNode(node);
            if (node.Nodes.Count > 0)
            {
                foreach (INode childNode in node.Nodes)
                {
                    // Each child's list is appended after the parent's entry. For a folder holding
                    // bookmarks A and B, the result is A then B, each preceded by any entry the
                    // folder itself produced.
                    currList.AddRange(BookmarkRead(childNode));
                }
            }
            return currList;
        }
        #endregion

        /// <summary>
        /// Runs the whole report. It resolves the active case, gathers bookmarks and the support
        /// data, processes each source node and, when enabled, each detected VFS item, and finally
        /// fills header fields and saves. Because there is a try/finally with no catch, an
        /// exception or an AbortReadingException from a reader still saves whatever was collected
        /// and then propagates to the caller.
        /// </summary>
        public override void GenerateReport()
        {
            Case activeCase;

            // Called before the try, so if no active case can be obtained, the exception escapes
            // before anything is collected and nothing is saved.
            Model.Model.MainModel.GetActiveCaseThrow(out activeCase);
            try
            {
                // Cleared at the start, so an abort from an earlier run does not stop the
                // recursive readers immediately; they throw AbortReadingException as soon as
                // Aborted is set again.
                Aborted = false; 
                if (reportSettings.IncludeInvInfo)
                {
                    reportKeeper.InvestigatorInfo = investigatorInfo;
                }

                // The root is read before its child count is tested, so unloaded children are
                // counted. When the root is empty, reportKeeper.Bookmarks is never assigned.
                SafeReadNode(bookmarksRootNode);
                if (bookmarksRootNode.Nodes.Count != 0)
                {
                    OnUpdateProgress(Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Progress.Bookmarks"));

                    reportKeeper.Bookmarks = new SummaryReportClasses.BookmarksSingleTable();
                    // Starting at the root gathers every BookmarkNode at any depth beneath it into
                    // one flat list.
                    reportKeeper.Bookmarks.BookmarksList = BookmarkRead(bookmarksRootNode);
                }

                ProcessSupAndLogs(reportKeeper,null);

                // Guarantees a trailing backslash, for example "D:\out" becomes "D:\out\". This
                // runs before any node is processed, and the finally block copies the adjusted
                // value into reportKeeper.OutPath.
                if (!folderPath.EndsWith("\\"))
                {
                    folderPath += "\\";
                }
                // Each top-level source node is handled independently and in collection order. The
                // tables it produces are appended to the keeper in that same order.
                foreach (INode node in sourceNodes)
                {
                    ProcessNode(node);
                }

                if (reportSettings.IncludeVfs)
                {
                    foreach (KeyListValuePair vfsItem in activeCase.Info.VfsDetected)
                    {
                        // Each detected VFS entry is handed to ProcessVfsNodes together with
                        // ProcessNode as the callback, so virtual file systems go through the same
                        // type dispatch as ordinary sources.
                        ProcessVfsNodes(vfsItem, new INodeDelegate(ProcessNode));
                    }
                }
            }
            finally 
            {
                // Runs on success, on abort and on failure alike, so a partial report is still
                // written with the case path, version, output folder and timestamp.
                reportKeeper.Case = activeCase.Path;
                reportKeeper.p2cVersion = p2cVersion;
                // Takes everything before the first "v." as the product name, for example "Suite
                // v.1.0" gives "Suite " with its trailing space. If "v." is absent, IndexOf
                // returns -1 and Substring throws ArgumentOutOfRangeException inside the finally
                // block.
                reportKeeper.ProductName = p2cVersion.Substring(0, p2cVersion.IndexOf("v."));
                reportKeeper.OutPath = folderPath;
                // Current local time, formatted by the current culture.
                reportKeeper.DateTime = DateTime.Now.ToString();
                OnUpdateProgress(Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Progress.Saving"));
                SaveReport(reportKeeper);
            }
        }

        /// <summary>
        /// Turns one evidence node into at most one summary entry. First it chooses readableNode
        /// (the node whose subtree is summarized), nameAlias, source and evidType according to
        /// where the node sits in the tree. Then an else-if chain on readableNode's type picks a
        /// single branch, except inside the chat branch, where several independent checks can each
        /// add a table.
        /// </summary>
        protected void ProcessNode(INode node)
        {
            SafeReadNode(node);

            // Nodes with no children after reading produce no entry at all, not even an empty
            // table.
            if (node.Nodes.Count == 0)
            {
                return;
            }

            INode readableNode = null;
            string source = "";
            string evidType = "";

            string nameAlias = "";

            // For a mount point, the data lives in its first child. The alias comes from the mount
            // point's name, the source from its Source property, and the type description from
            // GetEvidenceDescription on that child, which must be a StorageNode or the cast throws
            // InvalidCastException.
            if (node is MountPointNode)
            {
                readableNode = node.Nodes[0];
                nameAlias = node.Name;
                source = ((MountPointNode)node).Source;
                StorageNode storageNode = (StorageNode)readableNode;
                evidType = GetEvidenceDescription(storageNode);
            }
            else
            {

                // When the node sits inside a StorageFileNode, the grandparent is the named item:
                // the alias and path come from node.Parent.Parent, and the type comes from the
                // node's first child. Both the grandparent and that child must be StorageNode
                // instances for the casts to succeed.
                if (node.Parent is StorageFileNode)
                {
                    nameAlias = node.Parent.Parent.Name;

                    source = ((StorageNode)node.Parent.Parent).NamePath;
                    evidType = (((StorageNode)node.Nodes[0])).StorageType;
                }
                else
                {
                    // Otherwise the alias is the parent's name, while the path and type come from
                    // the node itself, which must be a StorageNode.
                    nameAlias = node.Parent.Name;

                    source = ((StorageNode)node).NamePath;
                    evidType = ((StorageNode)node).StorageType;
                }
                
                // In both non-mount cases the node itself is summarized; only a mount point is
                // swapped for its child.
                readableNode = node;

                // For mail nodes, the first child's PluginId replaces the storage type. An ICQold
                // main node uses its own PluginId only when that value is not null, and otherwise
                // keeps the type chosen above.
                if (node is NEMX_DatabaseNode || node is NEMX_MailboxNode)
                {
                    evidType = ((StorageNode)node.Nodes[0]).PluginId;
                }
                else if (node is ICQold_MainNode && ((StorageNode)node).PluginId != null)
                    evidType = ((StorageNode)node).PluginId;
            }

            // The raw key becomes a localized header, for example a type X is looked up as
            // "Reports.EvidenceTypes.X". From here on evidType holds display text, not the raw
            // identifier.
            evidType = Model.Model.MainModel.ResourceManager.GetHeader("Reports.EvidenceTypes." + evidType);

            // Reads the chosen node again, because for a mount point readableNode is a different
            // node from the one loaded at the top.
            SafeReadNode(readableNode);

            // Exact type comparison, so subclasses of the two mail node types do not take this
            // branch. The walk starts with no parent row at indent 0, and the table is added to
            // the keeper only after the walk returns.
            if (readableNode.GetType() == typeof(NEMX_DatabaseNode) || readableNode.GetType() == typeof(NEMX_MailboxNode))
            {
                currentNEMXTable = new SummaryReportClasses.MailBoxTable(nameAlias);
                currentNEMXTable.Source = source;
                currentNEMXTable.Description = evidType;
                RecursiveReadNEMX(readableNode, null, 0);
                reportKeeper.Mailboxes.Add(currentNEMXTable);
            }
            else if (readableNode is FileStorageRootNode)
            {
                // Same pattern as the mail branch: assign the current table, walk from the root
                // with no parent row, then store the table in the keeper.
                currentFilePropertyTable = new SummaryReportClasses.FilePropertyStorageTable(nameAlias);
                currentFilePropertyTable.Source = source;
                currentFilePropertyTable.Description = evidType;
                RecursiveReadFileStorage(readableNode, null, 0);
                reportKeeper.FilePropertyStorages.Add(currentFilePropertyTable);
            }
            else if (NodeTypeAttribute.ContainsNodeType(readableNode, "FS") || readableNode.GetType() == typeof(FS_DriveNode))
            {
                // Handles any node tagged "FS" and whole drives. fsStorage.Size is a string that
                // is filled in stages: the drive's LBA size, then a geometry size for a FAT or
                // NTFS root, then the last partition's summed size as a fallback.
                var fsStorage = new SummaryReportClasses.FSEvidence();
                fsStorage.Source = source;
                fsStorage.Type = evidType;

                if (readableNode.GetType() == typeof(FS_DriveNode))
                {
                    // Localized name of the drive property holding the LBA size. Properties are
                    // matched by display name, so this lookup must use the same resource key that
                    // labels the property.
                    string pname = Model.Model.MainModel.ResourceManager.GetHeader("Properties.FS_Drive.lba_size");

                    readableNode.PropertyBagAccess(delegate(PropertyBag propBag)
                                                       {
                                                           foreach (PropertySpec ps in propBag.Properties)
                                                           {
                                                               if (ps.Name == pname)
                                                               {
                                                                   // If the property appears more than once, the last
                                                                   // match wins; if it is absent, Size stays null for
                                                                   // the later fallbacks.
                                                                   fsStorage.Size = propBag.GetValueDirect(ps).ToString();
                                                               }
                                                           }
                                                       });
                }

                SafeReadNode(readableNode);
                if (readableNode.GetType() != typeof(FS_DriveNode))
                {
                    // A single volume gets one partition table, named after its first child. The
                    // alias is stored in the Type field, not in the name.
                    currentFSTable = new SummaryReportClasses.FSPartitionTable(readableNode.Nodes[0].Name);
                    currentFSTable.Type = nameAlias;
                    // RecursiveReadFS writes the root folder's total file size into
                    // currentFSTable.Size through the ref parameter.
                    RecursiveReadFS(readableNode, null, 0, ref currentFSTable.Size);
                    fsStorage.Partitions.Add(currentFSTable);
                }
                else
                {
                    foreach (INode partNode in readableNode.Nodes)
                        if (partNode is FS_PartitionNode)
                        {
                            // The loop cast is safe because partNode passed the is test. The table
                            // is named after partNode2.Parent, which is the drive itself, so every
                            // partition table of one drive carries the drive's name.
                            var partNode2 = (FS_PartitionNode) partNode;

                            currentFSTable = new SummaryReportClasses.FSPartitionTable(partNode2.Parent.Name);
                            SafeReadNode(partNode2);
                            // Partitions with nothing readable beneath them are skipped. Their
                            // table is created but never added to fsStorage.Partitions.
                            if(partNode2.Nodes.Count ==0)
                                continue;
                            // The partition's first child is the file-system root that gets
                            // walked. This reassigns readableNode, which the lines after the loop
                            // depend on.
                            readableNode = partNode2.Nodes[0];

                            currentFSTable.Type = nameAlias;
                            RecursiveReadFS(readableNode, null, 0, ref currentFSTable.Size);
                            // This replaces the size summed from files with the volume size
                            // computed from its geometry. For file systems other than FAT and
                            // NTFS, the summed size is kept.
                            if (readableNode.GetType() == typeof(FATRootNode) || readableNode.GetType() == typeof(NTFSRootNode))
                                currentFSTable.Size = CalulateSize(readableNode);
                            fsStorage.Partitions.Add(currentFSTable);
                        }
                    // Climbs from the last partition's root, through the partition, back up to the
                    // drive node. If no partition had children, readableNode was never reassigned,
                    // and this climbs two levels above the drive instead.
                    readableNode = readableNode.Parent.Parent;
                }

                // For a single FAT or NTFS volume, the size computed from its geometry replaces
                // the LBA or summed value. Any other node type keeps what was set before.
                if (readableNode.GetType() == typeof(FATRootNode) || readableNode.GetType() == typeof(NTFSRootNode))
                {
                    fsStorage.Size = CalulateSize(readableNode).ToString();
                }

                // Last resort when neither the LBA property nor the geometry supplied a size. It
                // takes the summed size of the most recently built partition table.
                if (fsStorage.Size == null)
                {
                     fsStorage.Size = currentFSTable.Size.ToString();
                }

                // One FSEvidence per processed node, holding all of its partition tables.
                reportKeeper.FSStorages.Add(fsStorage);
            }
            else if (NodeTypeAttribute.ContainsNodeType(readableNode, "CHAT"))
            {
                // Per-messenger tables and property delegates. The delegates start as null and are
                // assigned at most once per ProcessNode call; each anonymous method captures
                // variables, not values, so it writes into whatever table or row those variables
                // hold when it runs.
                SummaryReportClasses.YahooTable currentYahooStorage = null;
                SummaryReportClasses.HelloTable currentHelloStorage = null;
                SummaryReportClasses.ICQHistory currentICQ_ofline = null;
                PropertyBagDelegate ICQNodePropertyBagDelegate = null;
                PropertyBagDelegate ICQ2003NodePropertyBagDelegate = null;
                PropertyBagDelegate skypeNodePropertyBagDelegate = null;
                // A Hello database's first child must be its profile. The table is keyed by the
                // source path, and its ID is the original node's name, not the profile's.
                if (readableNode is Hello_DatabaseNode)
                {
                    Hello_ProfileNode helloProfileNode = (Hello_ProfileNode)readableNode.Nodes[0];
                    currentHelloStorage = new SummaryReportClasses.HelloTable(source);
                    currentHelloStorage.Description = evidType;
                    currentHelloStorage.ID = node.Name;
                    // The foreach casts every child to Hello_ContactNode, so a child of any other
                    // type throws InvalidCastException.
                    SafeReadNode(helloProfileNode);
                    foreach (Hello_ContactNode cont in helloProfileNode.Nodes)
                    {
                        SummaryReportClasses.HelloRow row = new SummaryReportClasses.HelloRow();
                        cont.PropertyBagAccess(delegate(PropertyBag propBag)
                                                   {
                                                       foreach (PropertySpec ps in propBag.Properties)
                                                       {
                                                            // Each field is matched by its exact property
                                                            // display name. ID goes through Convert.ToInt32, so
                                                            // a non-numeric value throws FormatException.
                                                            if(ps.Name=="ID")
                                                                row.ID = Convert.ToInt32(propBag.GetValueDirect(ps));
                                                            else if(ps.Name=="Hello Nick")
                                                                row.Nick = ((object)propBag.GetValueDirect(ps)).ToString();
                                                            else if (ps.Name == "Email")
                                                                row.Email = ((object)propBag.GetValueDirect(ps)).ToString();
                                                            else if (ps.Name == "State")
                                                                row.State = ((object)propBag.GetValueDirect(ps)).ToString();
                                                       }
                                                   });
                        SafeReadNode(cont);
                        // Each contact must have at least three children, read in a fixed order:
                        // index 0 is counted as messages, 1 as journal entries and 2 as pictures.
                        // Fewer children make the indexer throw.
                        SafeReadNode(cont.Nodes[0]);
                        row.Messages = cont.Nodes[0].Nodes.Count;
                        SafeReadNode(cont.Nodes[1]);
                        row.Journal = cont.Nodes[1].Nodes.Count;
                        SafeReadNode(cont.Nodes[2]);
                        row.Pictures = cont.Nodes[2].Nodes.Count;
                        currentHelloStorage.Rows.Add(row);
                        // Only message counts are summed into the table total; journal and picture
                        // counts stay per row.
                        currentHelloStorage.Messages += row.Messages;
                    }
                    reportKeeper.Hello.Add(currentHelloStorage);
                }
                // The Yahoo profile is the database's first child, and its name becomes the
                // table's Nick.
                if (readableNode is Yahoo_DatabaseNode)
                {
                    Yahoo_ProfileNode yNode = (Yahoo_ProfileNode)readableNode.Nodes[0];
                    currentYahooStorage = new SummaryReportClasses.YahooTable(source);
                    currentYahooStorage.Description = evidType;
                    currentYahooStorage.Nick = yNode.Name;
                    SafeReadNode(yNode);
                    foreach (INode children in yNode.Nodes)
                    {
                        
                        // Every child of the profile adds a heading row at the default indent that
                        // carries no message count, followed by its contacts at indent 1.
                        SummaryReportClasses.YahooRow YRow = new SummaryReportClasses.YahooRow(children.Name);
                        currentYahooStorage.Rows.Add(YRow);
                        SafeReadNode(children);
                        foreach (Yahoo_ContactNode contact in children.Nodes)
                        {
                            // Contacts under the group whose name equals the localized
                            // "yahoo_MessageCounter" header count as contacts; contacts under any
                            // other group count as conferences. For example, 4 contacts in that
                            // group and 2 elsewhere give Contacts 4 and Conferences 2.
                            if (children.Name == Model.Model.MainModel.ResourceManager.GetHeader("yahoo_MessageCounter"))
                            {
                                currentYahooStorage.Contacts++;
                            }
                            else
                            {
                                currentYahooStorage.Conferences++;
                            }
                            SafeReadNode(contact);
                            // YRow is reused for each contact's own row, and that contact's
                            // messages are summed across all of its day nodes.
                            YRow = new SummaryReportClasses.YahooRow(contact.Name);
                            YRow.Indent = 1;
                            foreach (Yahoo_DayBaseNode day in contact.Nodes)
                            {
                                SafeReadNode(day);
                                YRow.Messages += day.Nodes.Count;
                            }
                            currentYahooStorage.Rows.Add(YRow);
                            currentYahooStorage.Messages += YRow.Messages;
                        }
                    }

                    reportKeeper.Yahoo.Add(currentYahooStorage);
                }
                // A Miranda database's first child must be an ICQ_ProfileNode that describes the
                // owner. The owner's child profiles become contact rows.
                if (readableNode is Miranda_DatabaseNode)
                {
                    SummaryReportClasses.MirandaTable currentMirandaStorage = new SummaryReportClasses.MirandaTable(source);
                    currentMirandaStorage.Description = evidType;
                    ICQ_ProfileNode mUser = (ICQ_ProfileNode)readableNode.Nodes[0];

                    SafeReadNode(mUser);
                    currentMirandaStorage.Nick = mUser.Name;
                    ICQ_ProfileNode mUser2 = mUser;
                    // The delegate fills the table's owner fields. It is created here and applied
                    // once to the owner profile.
                    if (ICQNodePropertyBagDelegate == null)
                        ICQNodePropertyBagDelegate = delegate(PropertyBag propBag)
                                                         {
                                                             foreach (PropertySpec ps in propBag.Properties)
                                                             {
                                                                 if (ps.Name == "UIN")
                                                                 {
                                                                     currentMirandaStorage.UIN = propBag.GetValueDirect(ps).ToString();
                                                                 }
                                                                 else if (ps.Name == "First Name")
                                                                 {
                                                                     currentMirandaStorage.FirstName = propBag.GetValueDirect(ps).ToString();
                                                                 }
                                                                 else if (ps.Name == "Last Name")
                                                                 {
                                                                     currentMirandaStorage.LastName = propBag.GetValueDirect(ps).ToString();
                                                                 }
                                                                 else if (ps.Name == "Age")
                                                                 {
                                                                     // Convert.ToInt32 accepts any convertible numeric or
                                                                     // numeric-text value, but throws FormatException on
                                                                     // non-numeric text.
                                                                     currentMirandaStorage.Age = Convert.ToInt32(propBag.GetValueDirect(ps));
                                                                 }
                                                                 else if (ps.Name == "E-mail")
                                                                 {
                                                                     currentMirandaStorage.Email = ((object)propBag.GetValueDirect(ps)).ToString();
                                                                 }
                                                                 else if (ps.Name == "Gender")
                                                                 {
                                                                     currentMirandaStorage.Gender = ((object)propBag.GetValueDirect(ps)).ToString();
                                                                 }
                                                             }
                                                         };
                    mUser2.PropertyBagAccess(ICQNodePropertyBagDelegate);
                    // Every child of the owner must be an ICQ_ProfileNode. Each child becomes one
                    // row, with its message count equal to its number of child nodes.
                    foreach (ICQ_ProfileNode user in mUser.Nodes)
                    {
                        SummaryReportClasses.MirandaRow row = new SummaryReportClasses.MirandaRow();
                        row.Nick = user.Name;

                        SafeReadNode(user);
                        row.Messages = user.Nodes.Count;
                        currentMirandaStorage.Messages += row.Messages;
                        // Unlike the owner block, this reads the contact's e-mail from "Email",
                        // not "E-mail", so a contact's address fills in only when its property
                        // carries that exact name.
                        user.PropertyBagAccess(delegate(PropertyBag propBag)
                                                   {
                                                       foreach (PropertySpec ps in propBag.Properties)
                                                       {
                                                           if (ps.Name == "UIN")
                                                           {
                                                               row.UIN = propBag.GetValueDirect(ps).ToString();
                                                           }
                                                           else if (ps.Name == "First Name")
                                                           {
                                                               row.FirstName = propBag.GetValueDirect(ps).ToString();
                                                           }
                                                           else if (ps.Name == "Last Name")
                                                           {
                                                               row.LastName = propBag.GetValueDirect(ps).ToString();
                                                           }
                                                           else if (ps.Name == "Age")
                                                           {
                                                               row.Age = Convert.ToInt32(propBag.GetValueDirect(ps));
                                                           }
                                                           else if (ps.Name == "Email")
                                                           {
                                                               row.Email = ((object)propBag.GetValueDirect(ps)).ToString();
                                                           }
                                                           else if (ps.Name == "Gender")
                                                           {
                                                               row.Gender = ((object)propBag.GetValueDirect(ps)).ToString();
                                                           }
                                                       }
                                                   });
                        currentMirandaStorage.Rows.Add(row);
                    }

                    reportKeeper.Miranda.Add(currentMirandaStorage);
                }
                // Old ICQ history is laid out in three levels of rows: the user at indent 0, its
                // groups at indent 1 and their contacts at indent 2. This indentation lets the
                // stylesheet show the hierarchy in a flat list.
                if (readableNode is ICQold_DatabaseNode || readableNode is ICQold_MainNode)
                {
                    currentICQ_ofline = new SummaryReportClasses.ICQHistory(source);
                    currentICQ_ofline.Description = evidType;

                    INodeCollection nl = null;
                    // A main node holds several users as children. A database node is itself the
                    // single user, so it is wrapped in a collection on its own to share the same
                    // loop.
                    if(readableNode is ICQold_MainNode)
                    {
                        nl = readableNode.Nodes;
                    }
                    else
                    {
                        nl = new INodeCollection(readableNode);
                    }
                    foreach(INode userIcq in nl)
                    {
                        // Created once per user and reused for every contact under that user.
                        PropertyBagDelegate ICQPropertyBagDelegate = null;
                        {
                            SummaryReportClasses.ICQRow row = new SummaryReportClasses.ICQRow();
                            // The user row's UIN is the node name; no properties are read for the
                            // user itself.
                            row.UIN = userIcq.Name;
                            currentICQ_ofline.Rows.Add(row);

                            SafeReadNode(userIcq);
                            foreach(ICQold_GroupNode group in userIcq.Nodes)
                            {
                                row = new SummaryReportClasses.ICQRow();
                                row.UIN = group.Name;
                                row.Indent = 1;
                                currentICQ_ofline.Rows.Add(row);

                                SafeReadNode(group);
                                foreach(ICQold_ContactNode node1 in group.Nodes)
                                {
                                    row = new SummaryReportClasses.ICQRow();
                                    row.Messages = node1.MessageCount;
                                    row.Nick = node1.Name;
                                    ICQold_ContactNode node2 = node1;
                                    // The delegate captures the variable row, not its value, so
                                    // reusing it still writes into the contact row assigned just
                                    // above when PropertyBagAccess runs. A UIN property overrides
                                    // nothing here, because contact rows get their UIN only from
                                    // properties.
                                    if (ICQPropertyBagDelegate == null)
                                        ICQPropertyBagDelegate = delegate(PropertyBag propBag)
                                                                     {
                                                                         foreach (PropertySpec ps in propBag.Properties)
                                                                         {
                                                                             if (ps.Name == "First name")
                                                                             {
                                                                                 row.FirstName = propBag.GetValueDirect(ps).ToString();
                                                                             }
                                                                             else if (ps.Name == "Last name")
                                                                             {
                                                                                 row.LastName = propBag.GetValueDirect(ps).ToString();
                                                                             }
                                                                             else if (ps.Name == "UIN")
                                                                             {
                                                                                 row.UIN = propBag.GetValueDirect(ps).ToString();
                                                                             }
                                                                         }
                                                                     };
                                    node2.PropertyBagAccess(ICQPropertyBagDelegate);
                                    // Indent is set after the properties are read, which works
                                    // because the delegate never touches Indent.
                                    row.Indent = 2;
                                    currentICQ_ofline.Rows.Add(row);
                                    // The table total is the sum of each contact's MessageCount;
                                    // user and group rows add zero.
                                    currentICQ_ofline.Messages += row.Messages;
                                }
                            }
                        }
                    }
                    reportKeeper.ICQold.Add(currentICQ_ofline);
                }
                // ICQ 2003b follows the Miranda layout: the first child is the owner profile, and
                // each of its child profiles becomes a row with a message count equal to its child
                // count.
                if(readableNode is ICQ_2003b_DatabaseNode)
                {
                    SummaryReportClasses.ICQ2003bTable currentICQStorage = new SummaryReportClasses.ICQ2003bTable(source);
                    currentICQStorage.Description = evidType;
                    ICQ_ProfileNode ICQUser = (ICQ_ProfileNode)readableNode.Nodes[0];

                    SafeReadNode(ICQUser);
                    currentICQStorage.Nick = ICQUser.Name;
                    ICQ_ProfileNode ICQUser2 = ICQUser;
                    if (ICQ2003NodePropertyBagDelegate == null)
                        ICQ2003NodePropertyBagDelegate = delegate(PropertyBag propBag)
                                                             {
                                                                 foreach (PropertySpec ps in propBag.Properties)
                                                                 {
                                                                     if (ps.Name == "First Name")
                                                                     {
                                                                         currentICQStorage.FirstName = propBag.GetValueDirect(ps).ToString();
                                                                     }
                                                                     else if (ps.Name == "Last Name")
                                                                     {
                                                                         currentICQStorage.LastName = propBag.GetValueDirect(ps).ToString();
                                                                     }
                                                                     else if (ps.Name == "Age")
                                                                     {
                                                                         // A direct unboxing cast, unlike the Convert.ToInt32
                                                                         // used for other messengers, so it throws
                                                                         // InvalidCastException unless the stored value is a
                                                                         // boxed int.
                                                                         currentICQStorage.Age = (int) propBag.GetValueDirect(ps);
                                                                     }
                                                                     else if (ps.Name == "UIN")
                                                                     {
                                                                         currentICQStorage.UIN = propBag.GetValueDirect(ps).ToString();
                                                                     }
                                                                 }
                                                             };
                    ICQUser2.PropertyBagAccess(ICQ2003NodePropertyBagDelegate);
                    foreach (ICQ_ProfileNode userNode in ICQUser.Nodes)
                    {
                        SummaryReportClasses.ICQ2003bRow row = new SummaryReportClasses.ICQ2003bRow();
                        row.Nick = userNode.Name;

                        SafeReadNode(userNode);
                        row.Messages = userNode.Nodes.Count;
                        userNode.PropertyBagAccess(delegate(PropertyBag propBag)
                                                       {
                                                           foreach (PropertySpec ps in propBag.Properties)
                                                           {
                                                               if (ps.Name == "First Name")
                                                               {
                                                                   row.FirstName = propBag.GetValueDirect(ps).ToString();
                                                               }
                                                               else if (ps.Name == "Last Name")
                                                               {
                                                                   row.LastName = propBag.GetValueDirect(ps).ToString();
                                                               }
                                                               else if (ps.Name == "Age")
                                                               {
                                                                   // Same unboxing rule for each contact's age: any
                                                                   // value that is not a boxed int throws
                                                                   // InvalidCastException.
                                                                   row.Age = (int)propBag.GetValueDirect(ps);
                                                               }
                                                               else if (ps.Name == "Gender")
                                                               {
                                                                   row.Gender = ((object)propBag.GetValueDirect(ps)).ToString();
                                                               }
                                                               else if (ps.Name == "UIN")
                                                               {
                                                                   row.UIN = propBag.GetValueDirect(ps).ToString();
                                                               }
                                                           }
                                                       });
                        currentICQStorage.Rows.Add(row);
                        currentICQStorage.Messages += row.Messages;
                    }
                
                    reportKeeper.ICQ2003.Add(currentICQStorage);
                }
                // Skype summary: owner details from the profile node, then one pass over the
                // profile's children that dispatches on four section types. Children of any other
                // type are ignored.
                if (readableNode is Skype_DatabaseNode)
                {
                    var skype = new SummaryReportClasses.SkypeBase();
                    skype.Source = source;
                    skype.Description = evidType;
                    // The profile must be the database's first child, or the cast throws
                    // InvalidCastException.
                    Skype_ProfileNode skypeProfileNode = (Skype_ProfileNode)readableNode.Nodes[0];
                    SafeReadNode(skypeProfileNode);
                    Skype_ProfileNode skypeProfileNode2 = skypeProfileNode;
                    if (skypeNodePropertyBagDelegate == null)
                        skypeNodePropertyBagDelegate = delegate(PropertyBag propBag) 
                                                           {
                                                               foreach (PropertySpec ps in propBag.Properties)
                                                               {
                                                                   if (ps.Name == "User ID")
                                                                   {
                                                                       skype.UserID = propBag.GetValueDirect(ps).ToString();
                                                                   }
                                                                   else if (ps.Name == "Nick")
                                                                   {
                                                                       skype.Nick = propBag.GetValueDirect(ps).ToString();
                                                                   }
                                                                   else if (ps.Name == "E-mail 1")
                                                                   {
                                                                       skype.Email = propBag.GetValueDirect(ps).ToString();
                                                                   }
                                                                   else if (ps.Name == "City")
                                                                   {
                                                                       skype.City = propBag.GetValueDirect(ps).ToString();
                                                                   }
                                                                   else if (ps.Name == "Gender")
                                                                   {
                                                                       skype.Gender = propBag.GetValueDirect(ps).ToString();
                                                                   }
                                                               }
                                                           };
                    skypeProfileNode2.PropertyBagAccess(skypeNodePropertyBagDelegate);
                    // Each section type feeds its own list and counter: contacts, call history,
                    // file transfers and IP address records.
                    foreach (INode node1 in skypeProfileNode.Nodes)
                    {
                        if (node1 is Skype_ContactBaseNode)
                        {
                            Skype_ContactBaseNode skypeContactsNode = (Skype_ContactBaseNode)node1;
                            
                            SafeReadNode(skypeContactsNode);
                            foreach (Skype_ContactNode contact in skypeContactsNode.Nodes)
                            {                              
                                var row = new SummaryReportClasses.SkypeContactsRow(contact.Name);
                                SafeReadNode(contact);
                                // A contact's message count is its number of child nodes after
                                // reading; the same value is added to the profile total.
                                row.Messages = contact.Nodes.Count;
                                skype.ContactsRows.Add(row);
                                skype.Messages += row.Messages;
                                skype.Contacts += 1;
                            }
                        }
                        else if (node1 is Skype_HistoryBaseNode)
                        {
                            Skype_HistoryBaseNode skypeHistory = (Skype_HistoryBaseNode)node1;
                            
                            SafeReadNode(skypeHistory);
                            foreach (Skype_HistoryRecordNode call in skypeHistory.Nodes)
                            {
                                // Every history record counts as one call, whatever its properties
                                // contain.
                                skype.Calls += 1;
                                SummaryReportClasses.SkypeCallHistoryRow row = new SummaryReportClasses.SkypeCallHistoryRow();
                                call.PropertyBagAccess(delegate(PropertyBag propBag)
                                                           {
                                                               foreach (PropertySpec ps in propBag.Properties)
                                                               {
                                                                   if (ps.Name == "Nick")
                                                                   {
                                                                       row.Nick = propBag.GetValueDirect(ps).ToString();
                                                                   }
                                                                   else if (ps.Name == "Time")
                                                                   {
                                                                       row.Time = propBag.GetValueDirect(ps).ToString();
                                                                   }
                                                                   else if (ps.Name == "Phone")
                                                                   {
                                                                       row.Phone = propBag.GetValueDirect(ps).ToString();
                                                                   }
                                                                   else if (ps.Name == "Length")
                                                                   {
                                                                       row.Length = propBag.GetValueDirect(ps).ToString();
                                                                   }
                                                                   else if (ps.Name == "Incoming")
                                                                   {
                                                                       row.Incoming = propBag.GetValueDirect(ps).ToString();
                                                                   }
                                                               }
                                                           });
                                skype.CallHistory.Add(row);
                            }
                        }
                        else if (node1 is Skype_TransferBaseNode)
                        {
                            Skype_TransferBaseNode skypeTransferNode = (Skype_TransferBaseNode)node1;
                            
                            SafeReadNode(skypeTransferNode);
                            foreach (Skype_TransferNode file in skypeTransferNode.Nodes)
                            {
                                SummaryReportClasses.SkypeFileTransferHistoryRow row = new SummaryReportClasses.SkypeFileTransferHistoryRow();
                                row.RemoteId = file.Name;
                                file.PropertyBagAccess(delegate(PropertyBag propBag)
                                                           {
                                                               foreach (PropertySpec ps in propBag.Properties)
                                                               {
                                                                   if (ps.Name == "Full Path")
                                                                   {
                                                                       row.FullPath = propBag.GetValueDirect(ps).ToString();
                                                                   }
                                                                   else if (ps.Name == "Incoming")
                                                                   {
                                                                       row.Incoming = propBag.GetValueDirect(ps).ToString();
                                                                   }
                                                                   else if (ps.Name == "Name")
                                                                   {
                                                                       row.FileName = propBag.GetValueDirect(ps).ToString();
                                                                   }
                                                                   else if (ps.Name == "Time")
                                                                   {
                                                                       row.Time = propBag.GetValueDirect(ps).ToString();
                                                                   }
                                                                   else if (ps.Name == "Sent Size")
                                                                   {
                                                                       row.Size = propBag.GetValueDirect(ps).ToString();
                                                                   }
                                                               }
                                                           });
                                // Every transfer record counts once, so TransferredFiles equals
                                // the number of rows added to FileTransferHistory.
                                skype.TransferredFiles += 1;
                                skype.FileTransferHistory.Add(row);
                            }
                        }
                        else if (node1 is Skype_IPAddressesBaseNode)
                        {
                            Skype_IPAddressesBaseNode skypeIPAddressesNode = (Skype_IPAddressesBaseNode)node1;
                            
                            SafeReadNode(skypeIPAddressesNode);
                            foreach (Skype_IPAddressesRecordNode ip in skypeIPAddressesNode.Nodes)
                            {
                                SummaryReportClasses.SkypeIPAddressesRow row = new SummaryReportClasses.SkypeIPAddressesRow();
                                ip.PropertyBagAccess(delegate(PropertyBag propBag)
                                                         {
                                                             foreach (PropertySpec ps in propBag.Properties)
                                                             {
                                                                 if (ps.Name == "User ID")
                                                                 {
                                                                     // The "User ID" property fills the Skypename column
                                                                     // of the IP address row.
                                                                     row.Skypename = propBag.GetValueDirect(ps).ToString();
                                                                 }
                                                                 else if (ps.Name == "IP Address Local")
                                                                 {
                                                                     row.LocalIP = propBag.GetValueDirect(ps).ToString();
                                                                 }
                                                                 else if (ps.Name == "IP Address Public")
                                                                 {
                                                                     row.PublicIP = propBag.GetValueDirect(ps).ToString();
                                                                 }
                                                                 else if (ps.Name == "Time")
                                                                 {
                                                                     row.Time = propBag.GetValueDirect(ps).ToString();
                                                                 }
                                                             }
                                                         });
                                skype.SkypeIPAddresses.Add(row);
                            }
                        }
                    }
                    reportKeeper.Skype.Add(skype);
                }
                // Exact type check, so subclasses of the Trillian database node are not
                // summarized. Each profile child becomes its own table inside one TrillianBase.
                if (readableNode.GetType() == typeof(Trillian_DatabaseNode))
                {
                    SummaryReportClasses.TrillianBase trill = new SummaryReportClasses.TrillianBase();
                    trill.Source = source;
                    trill.Description = evidType;                    

                    foreach (Trillian_ProfileNode profile in readableNode.Nodes)
                    {
                        SummaryReportClasses.TrillianTable trillTable = new SummaryReportClasses.TrillianTable();
                        // The profile's properties are read before SafeReadNode loads its
                        // contacts; the property bag does not depend on the children.
                        profile.PropertyBagAccess(delegate(PropertyBag propBag)
                                                      {
                                                          foreach (PropertySpec ps in propBag.Properties)
                                                          {
                                                              if (ps.Name == "Nick")
                                                              {
                                                                  trillTable.Nick = propBag.GetValueDirect(ps).ToString();
                                                              }
                                                              else if (ps.Name == "UIN")
                                                              {
                                                                  trillTable.UIN = propBag.GetValueDirect(ps).ToString();
                                                              }
                                                              else if (ps.Name == "First Name")
                                                              {
                                                                  trillTable.FirstName = propBag.GetValueDirect(ps).ToString();
                                                              }
                                                              else if (ps.Name == "Last Name")
                                                              {
                                                                  trillTable.LastName = propBag.GetValueDirect(ps).ToString();
                                                              }
                                                              else if (ps.Name == "E-mail")
                                                              {
                                                                  trillTable.Email = propBag.GetValueDirect(ps).ToString();
                                                              }
                                                              else if (ps.Name == "Age")
                                                              {
                                                                  trillTable.Age = propBag.GetValueDirect(ps).ToString();
                                                              }
                                                              else if (ps.Name == "Gender")
                                                              {
                                                                  trillTable.Gender = propBag.GetValueDirect(ps).ToString();
                                                              }
                                                          }
                                                      });
                        SafeReadNode(profile);

                        foreach (Trillian_ContactNode contact in profile.Nodes)
                        {
                            SummaryReportClasses.TrillianRow row = new SummaryReportClasses.TrillianRow();
                            SafeReadNode(contact);
                            row.Nick = contact.Name;
                            contact.PropertyBagAccess(delegate(PropertyBag propBag)
                                                          {
                                                              foreach (PropertySpec ps in propBag.Properties)
                                                              {
                                                                  if (ps.Name == "UIN")
                                                                  {
                                                                      row.UIN = propBag.GetValueDirect(ps).ToString();
                                                                  }
                                                                  else if (ps.Name == "Messages")
                                                                  {
                                                                      row.Messages = propBag.GetValueDirect(ps).ToString();
                                                                  }
                                                              }
                                                          });
                            // Messages is stored as text and parsed back here. A contact without a
                            // "Messages" property leaves it null, which makes int.Parse throw
                            // ArgumentNullException; non-numeric text throws FormatException.
                            trillTable.Messages += int.Parse(row.Messages);
                            trillTable.Contacts += 1;
                            trillTable.Rows.Add(row);
                        }
                        trill.Tables.Add(trillTable);
                    }
                    reportKeeper.Trillian.Add(trill);
                }
                // MSN contacts are direct children of the base node. Their counts come from the
                // "Message Count" property, not from counting child nodes.
                if (readableNode is MSN_BaseNode)
                {
                    SummaryReportClasses.MsnTable currentMSNStorage = new SummaryReportClasses.MsnTable(source);
                    currentMSNStorage.Description = evidType;
                    int totalMsg = 0;
                    foreach (MSN_ContactNode contact in readableNode.Nodes)
                    {
                        SummaryReportClasses.MsnRow row = new SummaryReportClasses.MsnRow();
                        contact.PropertyBagAccess(delegate(PropertyBag propBag)
                                                      {
                                                          foreach (PropertySpec ps in propBag.Properties)
                                                          {
                                                              if (ps.Name == "Message Count")
                                                              {
                                                                  row.Messages = Convert.ToInt32(propBag.GetValueDirect(ps));
                                                                  // totalMsg is a local variable captured by the
                                                                  // anonymous method, so every contact's count
                                                                  // accumulates into it. It is written to the table
                                                                  // after the loop.
                                                                  totalMsg += row.Messages;
                                                              }
                                                          }
                                                      });
                        row.Nick = contact.Name;
                        currentMSNStorage.Rows.Add(row);
                    }
                    currentMSNStorage.Messages = totalMsg;
                    reportKeeper.Msn.Add(currentMSNStorage);
                }
            }
            else if (readableNode.GetType() == typeof(OLEStorageRootNode))
            {
                // OLE storage is flattened into indented items: components at level 0, their
                // children at level 1, and property name/value pairs from property sets at level
                // 2. The OLE root's first child holds the components.
                SummaryReportClasses.OLEStorage storage = new SummaryReportClasses.OLEStorage();
                storage.Name = nameAlias;
                storage.Description = evidType;
                storage.Source = source;
                SafeReadNode(readableNode.Nodes[0]);
                foreach (INode comp in readableNode.Nodes[0].Nodes)
                {
                    SafeReadNode(comp);
                    // Unnamed components and children get no item line of their own, but their
                    // descendants are still visited and listed.
                    if (comp.Name != "")
                        storage.Items.Add( new IndentItem(0, NameChecker.FixWinName(comp.Name),""));
                    foreach (INode prop in comp.Nodes)
                    {
                        if (prop.Name != "")
                            storage.Items.Add(new IndentItem(1, NameChecker.FixWinName(prop.Name), ""));
                        SafeReadNode(prop);
                        // Only exact OLEPropertySetNode children list property values; other
                        // children contribute just their names.
                        if (prop.GetType() == typeof(OLEPropertySetNode))
                        {
                            foreach (OLEPropertyNode pr in prop.Nodes)
                            {
                                // Properties with an empty name are skipped; the other items carry
                                // the property's string value in the second column.
                                if (pr.PropertyName != "")
                                storage.Items.Add(new IndentItem(2,pr.PropertyName,pr.StrValue));
                            }
                        }
                    }
                }

                reportKeeper.OleStorages.Add(storage);
            }
            else if (readableNode is IECacheRootNode || readableNode is FirefoxCacheRootNode || readableNode is FirefoxPlacesRootNode)
            {
                // These cache and places roots are summarized as a single item: the root's name
                // and its number of direct children.
                var storage = new SummaryReportClasses.IEStorage();
                storage.Name = nameAlias;
                storage.Description = evidType;
                storage.Source = source;
                SafeReadNode(readableNode);
                storage.Items.Add(new Item(readableNode.Name, readableNode.Nodes.Count.ToString()));
                reportKeeper.IEStorages.Add(storage);
            }

            else if (readableNode is ChromeRootNode)
            {
                // Chrome roots reuse the IE storage table, but list one item per child, each with
                // that child's own number of children.
                var storage = new SummaryReportClasses.IEStorage();
                storage.Name = nameAlias;
                storage.Description = evidType;
                storage.Source = source;
                SafeReadNode(readableNode);
                foreach (INode comp in readableNode.Nodes)
                {
                    SafeReadNode(comp);
                    storage.Items.Add(new Item(comp.Name, comp.Nodes.Count.ToString()));
                }
                reportKeeper.IEStorages.Add(storage);
            }
            else if (readableNode is RegistryRootNode)
            {
                // The registry table is placed in the keeper before the walk. The recursion
                // appends to the same object through the regStorage field, so the keeper sees
                // every item.
                regStorage = new SummaryReportClasses.RegistryStorage();
                regStorage.Name = nameAlias;
                regStorage.Description = evidType;
                regStorage.Source = source;
                reportKeeper.RegistryStorages.Add(regStorage);
                RecursiveReadRegistry(readableNode,0);
            }
        }

        /// <summary>
        /// Lists each key as an indented item whose value column counts the key's direct values.
        /// Items are added in pre-order, so a key's item comes before those of its subkeys. There
        /// is no abort check and no exception handling here, unlike the other recursive readers.
        /// </summary>
        protected void RecursiveReadRegistry(INode node, int indent)
        {
            NodesLogic.IDeterminatedNode determinatedNode = node as IDeterminatedNode;
            // Nodes that do not support DeterminatedRead add no item and stop the descent at that
            // point.
            if (determinatedNode == null)
            {
                return;
            }
            var indentItem = new IndentItem();
            indentItem.Indent = indent;
            indentItem.T = node.Name;
            // The count is kept as text, starting at "0", because IndentItem's value column is a
            // string.
            indentItem.V = "0";
            regStorage.Items.Add(indentItem);
            OnUpdateProgress(Model.Model.MainModel.ResourceManager.GetMessage(string.Format(strReadingNode, node.Name)));
            // Children are delivered one at a time through the callback. Subkeys recurse one
            // indent deeper, and values only bump the counter; _continue is never changed, so
            // enumeration always runs to the end.
            determinatedNode.DeterminatedRead(delegate(NodesLogic.IDeterminatedNode child, ObjectRef<bool> _continue) 
                                             {
                                                 if (child is RegistryKeyNode)
                                                 {
                                                     RecursiveReadRegistry(child, indent + 1);
                                                 }
                                                 else if (child is RegistryValueNode)
                                                 {
                                                     // Parses, increments and stores back, for example
                                                     // "2" becomes "3". A key holding three values ends
                                                     // with V equal to "3".
                                                     int curr = Convert.ToInt32(indentItem.V);
                                                     indentItem.V = Convert.ToString(++curr);
                                                 }
                                             });
        }

        /// <summary>
        /// Builds one row per folder of a file-property storage and counts the files found. Each
        /// row's Total ends up as the files in that folder plus the totals of all its subfolders,
        /// accumulated as the recursion unwinds.
        /// </summary>
        protected void RecursiveReadFileStorage(INode node, SummaryReportClasses.FilePropertyStorageRow parentRow, int indent)
        {
            // Checked on entry to every folder, so an abort stops the walk at the next folder
            // boundary. GenerateReport's finally block then saves what was gathered.
            if (Aborted)
            {
                throw new NodesLogic.AbortReadingException();
            }

            NodesLogic.IDeterminatedNode determinatedNode = node as IDeterminatedNode;
            if (determinatedNode == null)
            {
                return;
            }
            SummaryReportClasses.FilePropertyStorageRow currentRow = new SummaryReportClasses.FilePropertyStorageRow(node.Name);
            currentRow.Indent = indent;
            // The row is added before its children are read, so parents always precede their
            // subfolders in the list. The folder count includes the root.
            currentFilePropertyTable.FilePropertyStorageFolders.Add(currentRow);
            currentFilePropertyTable.FoldersCount++;

            if (node is FileStorageRootNode)
            {
                // Marks the top row so the output can distinguish the storage root from the
                // folders inside it.
                currentRow.IsMainStorage = 1;
            }
            OnUpdateProgress(Model.Model.MainModel.ResourceManager.GetMessage(string.Format(strReadingNode, node.Name)));
            try
            {
                determinatedNode.DeterminatedRead(delegate(NodesLogic.IDeterminatedNode child, ObjectRef<bool> _continue) 
                                                  {
                                                      // DetectingFileNode children are counted as items;
                                                      // any other child is treated as a folder and walked
                                                      // one indent deeper, with this row as its parent.
                                                      if (child is DetectingFileNode)
                                                      {
                                                          currentRow.InFolder++;
                                                          currentFilePropertyTable.ItemsCount++;
                                                      }
                                                      else
                                                      {
                                                          RecursiveReadFileStorage(child, currentRow, indent + 1);
                                                      }
                                                  });
            }
            catch (StdNativeException ex)
            {
                // A native read failure is logged and the walk continues. The counts gathered up
                // to that point stay in the row and still roll up to the parent.
                System.Diagnostics.Trace.WriteLine("\"" + node.URL + "\" was readed incorrect");
            }
            // Subfolders have already added their totals during the read, so only the folder's own
            // files are added here. For example, 2 local files plus a subfolder totalling 4 gives
            // 6.
            currentRow.Total += currentRow.InFolder;

            if (parentRow != null)
            {
                parentRow.Total += currentRow.Total;
            }
        }

        /// <summary>
        /// Builds one row per mail folder with message, unread, attachment and size counts. The
        /// table's MessagesCount and Size grow with every message, while Total rolls message counts
        /// up into parent rows as the recursion unwinds.
        /// </summary>
        protected void RecursiveReadNEMX(INode node, SummaryReportClasses.FolderRow parentRow, int indent)
        {
            if (Aborted)
            {
                throw new NodesLogic.AbortReadingException();
            }

            NodesLogic.IDeterminatedNode determinatedNode = node as IDeterminatedNode;
            if (determinatedNode == null)
            {
                return;
            }
            SummaryReportClasses.FolderRow currentRow = new SummaryReportClasses.FolderRow(node.Name);
            currentRow.Indent = indent;
            currentNEMXTable.Folders.Add(currentRow);
            currentNEMXTable.FoldersCount++;

            // Only an exact NEMX_MailboxNode gets a starting size from its "Mailbox size" property
            // and is flagged as a mailbox.
            if(node.GetType() == typeof(NEMX_MailboxNode))
            {
                NEMX_MailboxNode currentMailBox = (NEMX_MailboxNode)node;
                
                currentMailBox.PropertyBagAccess(
                    delegate(PropertyBag propBag)
                        {
                            foreach (PropertySpec ps in propBag.Properties)
                            {
                                if (ps.Name == "Mailbox size")
                                {
                                    string size = propBag.GetValueDirect(ps).ToString();
                                    // Keeps the digits before " b", for example "20480 b" gives
                                    // 20480. Without " b", IndexOf returns -1 and Substring throws
                                    // ArgumentOutOfRangeException; a value above Int32.MaxValue
                                    // throws OverflowException.
                                    currentRow.Size = Int32.Parse(size.Substring(0, size.IndexOf(" b")));
                                }
                            }
                        });
                currentRow.IsMailbox = 1;
            }
            
            OnUpdateProgress(Model.Model.MainModel.ResourceManager.GetMessage(string.Format(strReadingNode, node.Name)));
            try
            {
                determinatedNode.DeterminatedRead(delegate(NodesLogic.IDeterminatedNode child, ObjectRef<bool> _continue) 
                                                  {
                                                      // Message children are counted into this folder.
                                                      // Anything else is treated as a subfolder and walked
                                                      // one indent deeper.
                                                      NEMX_MessageNode messageNode = child as NEMX_MessageNode;
                                                      if (messageNode != null)
                                                      {
                                                          currentRow.InFolder++;
                                                          if (messageNode.HasAttachments)
                                                          {
                                                              // A known attachment count avoids loading the
                                                              // message. Otherwise the message is read so that its
                                                              // attached messages and attachment nodes can be
                                                              // counted.
                                                              if ( messageNode.AttachmentsCount.HasValue )
                                                              {
                                                                  currentRow.Attachments += messageNode.AttachmentsCount.Value; // count of all direct attachemnts
                                                              }
                                                              else
                                                              {

                                                                  // A failure while loading the message is logged and
                                                                  // the count continues, using whatever
                                                                  // AttachedMessages and Attachments hold after the
                                                                  // failed read.
                                                                  try
                                                                  {
                                                                      SafeReadNode(messageNode);
                                                                  }
                                                                  catch (Exception ex)
                                                                  {
                                                                      System.Diagnostics.Trace.WriteLine(string.Format("Exception \"{0}\" was thrown during reading node \"{1}\" with URL: {2}", ex.Message, messageNode.Name, messageNode.URL), "Error");
                                                                  }

                                                                  currentRow.Attachments += messageNode.AttachedMessages.Count;
                                                                  
                                                                  if (messageNode.Attachments != null) // count of attachments with files
                                                                      currentRow.Attachments += messageNode.Attachments.Nodes.Count;
                                                              }   


                                                          }
                                                          // Messages whose Read flag is false are counted as
                                                          // unread in this folder only; the unread count does
                                                          // not roll up into parent rows.
                                                          if (!messageNode.Read)
                                                          {
                                                              currentRow.Unread++;
                                                          }
                                                          // The message size is added to both the folder row
                                                          // and the mailbox table. Folder sizes are not passed
                                                          // up to parent rows, so a parent's Size covers only
                                                          // its own messages plus any mailbox size set above.
                                                          currentRow.Size += messageNode.MessageSize;
                                                          currentNEMXTable.MessagesCount++;
                                                          currentNEMXTable.Size += messageNode.MessageSize;
                                              }
                                              else
                                              {
                                                  RecursiveReadNEMX(child, currentRow, indent + 1);
                                              }                                                      
                                                  });
            }
            catch (StdNativeException ex)
            {
                System.Diagnostics.Trace.WriteLine("\"" + node.URL + "\" was readed incorrect");
            }
            // Subfolders have already added their totals, so adding InFolder here makes Total
            // cover the whole subtree.
            currentRow.Total += currentRow.InFolder;

            if (parentRow != null)
            {
                parentRow.Total += currentRow.Total;
            }
        }

        /// <summary>
        /// True only for a property named "Deleted" whose value prints as "Yes" or "True". Any
        /// other value, or any other property name, counts as not deleted.
        /// </summary>
        private bool IsDeletedProp(PropertySpec ps, PropertyBag propBag)
        {
            if (ps.Name == "Deleted")
            {
                if (propBag.GetValueDirect(ps).ToString() == "Yes"
                    || propBag.GetValueDirect(ps).ToString() == "True")
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Builds one row per directory node tagged "FS", counting the files that are not deleted
        /// and summing their sizes and allocated sizes. FilesTotal, Size and AllocSize roll up into
        /// the parent row as the recursion unwinds. Only the top-level call (indent 0) writes the
        /// root's size back through totalSize.
        /// </summary>
        protected void RecursiveReadFS(INode node, SummaryReportClasses.FSRow parentRow, int indent, ref long totalSize)
        {
            // Checked on entry to every directory, so a long scan stops at the next directory once
            // Aborted is set.
            if (Aborted)
            {
                throw new NodesLogic.AbortReadingException();
            }

            NodesLogic.IDeterminatedNode determinatedNode = node as IDeterminatedNode;
            if (determinatedNode == null)
            {
                return;
            }
            SummaryReportClasses.FSRow currentRow = new SummaryReportClasses.FSRow(node.Name);
            currentRow.Indent = indent;
            // The directory row is added before its children, so rows appear in pre-order. Every
            // directory is counted, including the root.
            currentFSTable.Rows.Add(currentRow);
            currentFSTable.FoldersCount++;

            // The row's own deleted flag only marks it; a deleted directory is still walked, and
            // its files still count.
            node.PropertyBagAccess(delegate(PropertyBag propBag)
                                       {
                                           foreach (PropertySpec ps in propBag.Properties)
                                           {
                                               if (IsDeletedProp(ps, propBag))
                                               {
                                                   currentRow.IsDeleted = 1;
                                               }
                                           }
                                       });
            OnUpdateProgress(Model.Model.MainModel.ResourceManager.GetMessage(string.Format(strReadingNode, node.Name)));

            determinatedNode.DeterminatedRead(delegate(NodesLogic.IDeterminatedNode child, ObjectRef<bool> _continue) 
                                              {
                                                  if (child is DetectingFileNode)
                                                  {
                                                      // NTFS attribute nodes, and NTFS file nodes whose
                                                      // IsADS is true, are skipped entirely. This keeps
                                                      // them out of file counts and sizes.
                                                      if (!(child is NTFSAttributeNode ||
                                                            (child is NTFSFileNode && ((NTFSFileNode)child).IsADS)))
                                                      {
                                                          // The flag is set while scanning every property
                                                          // first, so the counting below sees the final
                                                          // deleted state regardless of where "Deleted"
                                                          // appears in the bag.
                                                          bool childIsDeleted = false;
                                                          ((INode)child).PropertyBagAccess(
                                                              delegate(PropertyBag propBag)
                                                                  {
                                                                      foreach (PropertySpec ps in propBag.Properties)
                                                                      {
                                                                          if (IsDeletedProp(ps, propBag))
                                                                          {
                                                                              childIsDeleted = true;
                                                                          }
                                                                      }

                                                                      // Deleted files are ignored completely: they add
                                                                      // nothing to InFolder, Size, AllocSize or
                                                                      // FilesCount.
                                                                      if (!childIsDeleted)
                                                                      {
                                                                          currentRow.InFolder++;
                                                                          foreach (PropertySpec ps in propBag.Properties)
                                                                          {
                                                                              // A file's size can arrive under any of four
                                                                              // localized property names, depending on the node
                                                                              // type. Each matching property's value is added.
                                                                              if (ps.Name == strNTFSFileSize || ps.Name == strThumbnailFileSize ||
                                                                                  ps.Name == strFsSize || ps.Name == strTallevioSize)
                                                                              {
                                                                                  currentRow.Size += Convert.ToInt64(propBag.GetValueDirect(ps));
                                                                              }
                                                                              else if ( ps.Name == strAllocSize )
                                                                              {
                                                                                  currentRow.AllocSize += Convert.ToInt64(propBag.GetValueDirect(ps));
                                                                              }
                                                                          }
                                                                          // FilesCount counts every non-deleted file in the
                                                                          // whole table, while InFolder counts per directory.
                                                                          currentFSTable.FilesCount++;
                                                                      }
                                                                  });
                                                      }
                                                  }
                                                  else if (NodeTypeAttribute.ContainsNodeType(child, "FS"))
                                                  {
                                                      // Child directories get a throwaway size variable.
                                                      // Their sizes reach this row through parentRow
                                                      // instead, and only the indent-0 call uses
                                                      // totalSize.
                                                      long size = 0;
                                                      RecursiveReadFS(child, currentRow, indent + 1, ref size);
                                                  }
                                              });

            // FilesTotal already holds the subdirectories' totals, which they added during the
            // read, so adding InFolder completes the subtree count.
            currentRow.FilesTotal += currentRow.InFolder;
            

            // Pushes this subtree's file count, size and allocated size into the parent. For
            // example, a directory of 100 bytes whose subdirectory holds 50 reports 150 upward.
            if (parentRow != null)
            {
                parentRow.FilesTotal += currentRow.FilesTotal;
                parentRow.Size += currentRow.Size;
                parentRow.AllocSize += currentRow.AllocSize;
            }

            // Only the root call sets the result, so totalSize becomes the size of the entire
            // tree. In the example above, a root of 100 bytes over a subdirectory of 50 gives 150.
            if (indent == 0)
                totalSize = currentRow.Size;
            
        }

        /// <summary>
        /// Localized property names, resolved once when the class's static fields are initialized.
        /// Model.Model.MainModel.ResourceManager must therefore be available by then, and these
        /// names do not change during the run.
        /// </summary>
        public static string strFsSize = Model.Model.MainModel.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.CommonProperties.Size");
        public static string strAllocSize = Model.Model.MainModel.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.CommonProperties.AllocatedLength");
        public static string strNTFSFileSize = Model.Model.MainModel.ResourceManager.GetHeader("Properties.NTFS.file_size");
        public static string strTallevioSize = Model.Model.MainModel.ResourceManager.GetHeader("Nodes.TallevioViewNode.Properties.FileSize");
        public static string strThumbnailFileSize = Model.Model.MainModel.ResourceManager.GetHeader("Properties.Hello.thumbnail_file_size");

        /// <summary>
        /// Computes a volume's size from its geometry: total sectors times bytes per sector for
        /// FAT, or bytes per cluster times total clusters for NTFS. Any other node type returns 0.
        /// </summary>
        private long CalulateSize(INode node)
        {
            long sectorSize = 0;
            if (node.GetType() == typeof(FATRootNode))
            {
                node.PropertyBagAccess(delegate(PropertyBag propBag)
                {
                    foreach (PropertySpec ps in propBag.Properties)
                    {
                        // The product relies on enumeration order: the first property found sets
                        // the value, and the second multiplies it. For example, 2,097,152 sectors
                        // followed by 512 bytes per sector gives 1,073,741,824 bytes.
                        if (ps.Name == "Total Sectors")
                        {
                            sectorSize = Convert.ToInt64(propBag.GetValueDirect(ps));
                        }
                        else if (ps.Name == "Bytes per Sector")
                        {
                            sectorSize *= Convert.ToInt32(propBag.GetValueDirect(ps));
                        }
                    }
                });
            }
            else if (node.GetType() == typeof(NTFSRootNode))
            {
                node.PropertyBagAccess(delegate(PropertyBag propBag)
                                           {
                                               foreach (PropertySpec ps in propBag.Properties)
                                               {
                                                   // Same ordering rule for NTFS: 4,096 bytes per
                                                   // cluster followed by 262,144 clusters gives
                                                   // 1,073,741,824 bytes. The cluster count is
                                                   // converted with Convert.ToInt32, so a value above
                                                   // Int32.MaxValue throws OverflowException.
                                                   if (ps.Name == "Bytes per Cluster")
                                                   {
                                                       sectorSize = Convert.ToInt64(propBag.GetValueDirect(ps));
                                                   }
                                                   else if (ps.Name == "Total Clusters Number")
                                                   {
                                                       sectorSize *= Convert.ToInt32(propBag.GetValueDirect(ps));
                                                   }
                                               }
                                           });
            }
            // Stays 0 when the node is neither FAT nor NTFS, or when the needed properties are
            // absent.
            return sectorSize;
        }
        #endregion

    }
}
