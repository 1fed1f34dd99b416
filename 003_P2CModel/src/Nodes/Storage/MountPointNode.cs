/*
 * Represents one mounted evidence source in a case tree and answers the parameter requests its
 * plugins raise while mounting. Mount sends the real path to the connection's storage processor
 * (MountPAP opens a folder storage instead), turns each returned storage into a child StorageNode,
 * and merges the children's properties into this node's read-only property bag; DrivePath sources
 * also get drive or volume details. Requests arrive through the hooked UserContext: most parameter
 * handlers first look in evidenceContextData under a URL key and otherwise ask the main model,
 * storing a non-null answer and setting lastMountGotParameters. ReMount and ReLoad clear cached
 * parameters, call Mount again under syncMount, and save the serialized parameters through the
 * case provider when new ones were gathered and an id is set. Dispose detaches the handlers and
 * releases the user context, connection and property bag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using P2CModel.PluginContexts;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;
using P2CModel.Model;
using System.Text;
using UtilsLib.Utills;
using UtilsLib;
using UtilsLib.Generic;
using P2CModel.Utils;

using System.Diagnostics;
namespace P2CModel.Nodes.Storage
{
    /// <summary>
    /// Tree node for one evidence source under a case; its child nodes are whatever StorageNode
    /// objects the last Mount or MountPAP built, and it shows their properties, with the child name
    /// added to each category, through its own read-only property bag.
    /// </summary>
    public class MountPointNode : BaseContainerNode, IContextNode
    {
        /// <summary>
        /// Changed only through SetSaved and read only through Saved; nothing else in this class
        /// consults it.
        /// </summary>
        private bool saved = false;

        /// <summary>
        /// Copied from the evidence context data in the constructor unless that value is
        /// DateTime.MinValue; it feeds the Date property and GetHashCode2.
        /// </summary>
        private DateTime creationTime;

        /// <summary>
        /// Set in the constructor and again at the end of every Mount and MountPAP, so GetHashCode2
        /// differs after each remount even when the other fields match.
        /// </summary>
        private DateTime reloadTime;

        private string name;

        /// <summary>
        /// Held in the case-relative form from GetRelelativeSourcePath whenever the parent is a
        /// CaseNode; Source turns it back into a real path, and ReMount and ReLoad pass this stored
        /// form back into Mount, which converts it again.
        /// </summary>
        private string source;

        /// <summary>
        /// Plugin chosen for the source; when Mount receives null or an empty string it is filled
        /// from GetPluginIdSource, and ReMount and ReLoad then reuse the resolved value.
        /// </summary>
        private string pluginId;

        private MountSourceType mountSourceType;

        /// <summary>
        /// Stays -1 until SetId; ReMount and ReLoad write parameters to the case provider only
        /// after it has been set.
        /// </summary>
        private int id = -1;

        /// <summary>
        /// Serializes the mount body with ReMount and ReLoad. C# locks are reentrant on the same
        /// thread, so ReMount and ReLoad can call Mount while already holding it.
        /// </summary>
        private object syncMount = new Object();

        /// <summary>
        /// Shared connection whose reference count is raised in the constructor; Dispose disposes
        /// it and sets the field to null.
        /// </summary>
        private Connection connection;

        /// <summary>
        /// Appended to name to form URLName: name "Disk" with postfix "_1" gives "Disk_1". Empty by
        /// default, so URLName equals Name until SetUrlPostfix runs.
        /// </summary>
        private string urlPostfix = "";

        /// <summary>
        /// Own bag served through the PropertyBag override; Mount and MountPAP copy child
        /// properties into it, and propertyBag_GetValue supplies the values it shows.
        /// </summary>
        private PropertyBag propertyBag = new PropertyBag();

        /// <summary>
        /// Drive or volume property specs added by Mount for DrivePath sources; each such mount
        /// appends to it, and only Dispose clears it.
        /// </summary>
        public readonly List<PropertySpec> specialProperties = new List<PropertySpec>();

        /// <summary>
        /// Per-URL parameter store that the plugin-context handlers read and write; created from
        /// the constructor's serialized string or empty, and serialized back to the case provider
        /// by ReMount and ReLoad.
        /// </summary>
        private EvidenceContextData evidenceContextData;

        /// <summary>
        /// Context data for counter nodes, keyed by URL and separate from evidenceContextData;
        /// every access locks the dictionary itself.
        /// </summary>
        private Dictionary<string, P2CModel.PluginContexts.ContextData> condextDataMap = new Dictionary<string, P2CModel.PluginContexts.ContextData>();
        
        /// <summary>
        /// Context passed to every storage-processor call made by Mount; its Tag points back at
        /// this node so GetContextData can key requests by a node URL.
        /// </summary>
        private UserContext userContext;

        /// <summary>
        /// Cleared at the start of every Mount and MountPAP and set by any handler that stores a
        /// parameter obtained from the main model; ReMount and ReLoad read it to decide whether to
        /// save the serialized parameters.
        /// </summary>
        private bool lastMountGotParameters;

        /// <summary>
        /// True only while ReLoad runs; the finally block in ReLoad resets it even when Mount
        /// throws.
        /// </summary>
        private bool reloading;

        /// <summary>
        /// Takes a connection reference, restores or creates the evidence context data, and hooks
        /// the user context before any mount can raise plugin requests.
        /// </summary>
        public MountPointNode(INode parent, string name, Connection connection, string contextParameters)
            : base(parent)
        {
            this.name = name;
            this.connection = connection;
            // Paired with connection.Dispose in Dispose; every constructed node holds one
            // reference.
            this.connection.IncRefCounter();

            // Only remote connections are watched for disconnection; Dispose removes this same
            // handler before disposing the connection.
            if (this.connection is RemoteConnection)
            {
                this.connection.Disconnected += connection_Disconnected;
            }
            // Null or empty parameters skip parsing. Any exception from Create is swallowed,
            // including the one raised when Parent is not a CaseNode and the cast yields null, so
            // bad input falls through to a fresh empty store below.
            if (contextParameters != null && contextParameters != "")
            {
                try
                {
                    this.evidenceContextData = EvidenceContextData.Create(contextParameters, (Parent as CaseNode).Case.Provider);
                }
                catch { }
            }
            // Fresh data gets the current time, so a new mount point's Date is the moment it was
            // constructed.
            if (this.evidenceContextData == null)
            {
                this.evidenceContextData = new EvidenceContextData();
                this.evidenceContextData.CreationTime = DateTime.Now;
            }
            // Parsed data with CreationTime equal to DateTime.MinValue leaves creationTime at its
            // default value.
            if (this.EvidenceContextData.CreationTime != DateTime.MinValue)
            {
                creationTime = this.EvidenceContextData.CreationTime;
            }
            reloadTime = DateTime.Now;

            // The user context is created and hooked before any mount can run, since Mount hands
            // it to the storage processor and plugin parameter requests reach this node's handlers
            // through the events hooked here.
            this.userContext = new UserContext(this.connection);
            this.userContext.Tag = this;
            HookToUserContext(this.userContext);

            // The GetValue handler is attached before the specs are added, so Source is computed
            // through it from the first read.
            this.propertyBag.GetValue += new PropertySpecEventHandler(propertyBag_GetValue);
            FillPropertyBag();

            // A new mount point starts unchecked and then asks the parent container to recompute
            // its own check state.
            checkState = NodeCheckState.Unchecked;
            UpdateParentChecks(parent as BaseContainerNode);
        }

        /// <summary>
        /// No reader is used: children come from Mount and MountPAP, which create StorageNode
        /// objects directly.
        /// </summary>
        protected override IReader CreateReader()
        {
            return null;
        }

        

        public override NodeCategory Category
        {
            get
            {
                return NodeCategory.Case;
            }
        }

        public override string Name
        {
            get
            {
                return name;
            }
        }

        public override string URLName
        {
            get
            {
                return name + urlPostfix;
            }
        }

        /// <summary>
        /// Depends only on Mounted, so a mount that produced no child nodes shows the failed icon.
        /// </summary>
        public override string IconName
        {
            get
            {
                if (Mounted)
                {
                    return "mountpoint";
                }
                return "mountfailed";
            }
        }

        protected override PropertyBag PropertyBag
        {
            get
            {
                return propertyBag;
            }
        }

        /// <summary>
        /// While not disposed, this releases the children: the child list is copied under the nodes
        /// lock and each child is aborted and freed outside it, so a slow AbortReadingWithWait does
        /// not hold the lock. Only after disposal does it defer to the base class. Each child is
        /// cast to BaseContainerNode in the loop.
        /// </summary>
        internal override void FreeResources()
        {
            if (!disposed)
            {
                INodeCollection tmpNodes = null;

                lock (nodes)
                {
                    tmpNodes = new INodeCollection(nodes);
                }

                foreach( BaseContainerNode node in tmpNodes)
                {
                    if(node.IsReading)
                    {
                        node.AbortReadingWithWait();
                    }
                    node.FreeResources();
                }
                // Clears the copy only; the nodes collection itself is left as it was.
                tmpNodes.Clear();
            }
            else
            {
                base.FreeResources();
            }
        }

        /// <summary>
        /// Unlike FreeResources, this holds the nodes lock for the whole loop and calls the
        /// non-waiting AbortReading on each child.
        /// </summary>
        public override void AbortReading()
        {
            lock (nodes)
            {
                foreach( BaseContainerNode node in nodes)
                {
                    node.AbortReading();
                }
            }
        }

        #region IDisposable Members
        /// <summary>
        /// Base disposal runs first; the finally block releases this node's own resources even if
        /// it throws.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                base.Dispose();
            }
            finally
            {
                // Handlers are detached before the context is disposed, and the field is nulled so
                // a second Dispose skips this block.
                if (this.userContext != null)
                {
                    UnhookFromUserContext(this.userContext);
                    this.userContext.Dispose();
                    this.userContext = null;
                }

                if (this.connection != null)
                {
                    // Unsubscribes only for remote connections, matching the subscription made in
                    // the constructor.
                    if (this.connection is RemoteConnection)
                    {
                        this.connection.Disconnected -= connection_Disconnected;
                    }
                    this.connection.Dispose();
                    this.connection = null;
                }
                // Both the handler and the spec list are dropped; the PropertyBag override returns
                // null afterwards.
                if (this.propertyBag != null)
                {
                    this.propertyBag.GetValue -= propertyBag_GetValue;
                    this.propertyBag.Properties.Clear();
                    this.propertyBag = null;
                }
                if (specialProperties != null)
                {
                    specialProperties.Clear();
                }
            }
        }
        #endregion

        #region INodeCheck Members

        /// <summary>
        /// After the base check update, the main model is told that a mount point's check state
        /// changed.
        /// </summary>
        public override void OnUpdateCheck()
        {
            base.OnUpdateCheck();
            Model.Model.MainModel.OnMountPointCheckChanged();
        }

        #endregion

        private void connection_Disconnected(Connection connection)
        {
            // Raised by a remote connection; the case node decides what a lost connection means
            // for this mount point. Exceptions go to the main model's handler instead of back into
            // the connection's event.
            try
            {
                (Parent as CaseNode).MountPointDisconnected(this);
            }
            catch (Exception exception)
            {
                Model.Model.MainModel.OnProcessException(exception);
            }
        }

        /// <summary>
        /// Changes URLName only; Name and the Name property value stay the same.
        /// </summary>
        internal void SetUrlPostfix(string s)
        {
            urlPostfix = s;
        }

        #region Public members

        public class MountPointAlreadyExistsException : Exception
        {
            public MountPointAlreadyExistsException()
                : base()
            {
            }
        }

        /// <summary>
        /// True as soon as at least one child exists; reads the count without taking the nodes
        /// lock.
        /// </summary>
        public bool Mounted
        {
            get
            {
                return nodes.Count > 0;
            }
        }

        #region public static methods
        /// <summary>
        /// Asks the storage processor whether a source can be mounted without creating a node; the
        /// mount type is passed as its integer value. The temporary user context is never hooked to
        /// this class's handlers and is disposed when the call returns.
        /// </summary>
        public static bool CanBeMounted(Connection connection, string path, string pluginId, MountSourceType mountSourceType)
        {
            using (UserContext userContext = new UserContext(connection))
            {
                return connection.StorageProcessor.CanMountSource(userContext, path, (int)mountSourceType, pluginId);
            }
        }

        /// <summary>
        /// Joins with a single space, so partition "P1" and header "Size" give "P1 Size"; the
        /// partition name keeps each partition's specs distinct in the property bag.
        /// </summary>
        private string BuildPartitionPropertyName(string partitionName, string propertyName)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(partitionName);
            sb.Append(" ");
            sb.Append(propertyName);

            return sb.ToString();
        }

        #endregion

        #region PAP
        /// <summary>
        /// Mounts a folder storage as the single child node; returns 1 when GetFolderStorage yields
        /// a storage and 0 when it yields null.
        /// </summary>
        public int MountPAP(string path, MountSourceType mountSourceType)
        {
            CaseNode papCaseNode = Parent as CaseNode;
            // The storage is opened from the real path before the lock is taken; when the parent
            // is not a CaseNode the given path is used as is.
            StorageWrapper entriesStorage = StorageWrapper.GetFolderStorage(
                papCaseNode != null ? papCaseNode.GetRealSourcePath(path) : path, null, connection.DetectPathFilter);

            // Calls the base FreeResources, not this class's override, so the per-child abort path
            // of the override is not used here.
            base.FreeResources();

            int count = 0;

            lock (syncMount)
            {
                // Source is stored as given and then converted to the case-relative form, while
                // path becomes the real path.
                this.source = path;

                CaseNode caseNode = Parent as CaseNode;
                if (caseNode != null)
                {
                    path = caseNode.GetRealSourcePath(path);
                    source = caseNode.GetRelelativeSourcePath(source);
                }
                this.mountSourceType = mountSourceType;
                lastMountGotParameters = false;

                // A null storage leaves the node with no children, so Mounted becomes false.
                if (entriesStorage != null)
                {
                    StorageNode node = Model.Model.MainModel.StorageNodeFactory.CreateNode(
                        entriesStorage.StorageType, this, entriesStorage);

                    // EndInit completes the child before it is added to nodes and its properties
                    // are merged.
                    node.EndInit();

                    nodes.Add(node);
                    // Child properties are merged into this bag: for DrivePath mounts the names in
                    // ntfsExcludeProperties are skipped, each category becomes "Category
                    // (ChildName)", for example "Common (C:)", with the child's
                    // DefaultPropertyCategory used when it had none, and an existing spec of the
                    // same name is removed first so the latest child wins.
                    node.PropertyBagAccess((propBag) =>
                        {
                            foreach (PropertySpec spec in propBag.Properties)
                            {
                                if (MountSourceType.DrivePath != this.mountSourceType || !ntfsExcludeProperties.Contains(spec.Name))
                                {
                                    string category = spec.Category;
                                    if (category == null)
                                    {
                                        category = node.DefaultPropertyCategory;
                                    }
                                    spec.Category = string.Format("{0} ({1})", category, node.Name);
                                    // А теперь хотим его сделать ReadOnly
                                    spec.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
                                    if (PropertyBag.Properties.Contains(spec.Name))
                                    {
                                        PropertyBag.Properties.Remove(spec.Name);
                                    }
                                    // Наконец перекидываем его в мое PropertyBag
                                    PropertyBag.Properties.Add(spec);
                                }
                            }
                        });
                        
                    count++;
                }
            }

            // Updated only when the method returns normally.
            reloadTime = DateTime.Now;
            return count;
        }
        #endregion

        /// <summary>
        /// Mounts through a plugin and builds one child StorageNode per storage returned;
        /// PAPFolderPath sources go to MountPAP instead. For DrivePath sources it then adds drive
        /// or volume details to the property bag.
        /// </summary>
        public int Mount(string path, MountSourceType mountSourceType, string pluginId)
        {
            if (mountSourceType == MountSourceType.PAPFolderPath)
            {
                return MountPAP(path, mountSourceType);
            }


            // As in MountPAP, earlier resources are released through the base implementation
            // before the lock is taken.
            base.FreeResources();

            int count = 0;

            lock (syncMount)
            {
                // Same path handling as MountPAP: the field keeps the case-relative form, while
                // path becomes the real path handed to the plugin.
                this.source = path;

                CaseNode caseNode = Parent as CaseNode;
                if (caseNode != null)
                {
                    path = caseNode.GetRealSourcePath(path);
                    source = caseNode.GetRelelativeSourcePath(source);
                }

                this.mountSourceType = mountSourceType;
                this.pluginId = pluginId;

                List<StorageWrapper> List = null;

                lastMountGotParameters = false;

                try
                {
                    // An empty plugin id means the storage processor picks one for this path and
                    // type; the choice is stored so later remounts use the same plugin.
                    if ((this.pluginId == null) || (this.pluginId == ""))
                    {
                        this.pluginId = connection.StorageProcessor.GetPluginIdSource(userContext, path, (int)mountSourceType);
                    }

                    // The hooked user context goes with the call, which is how the handlers below
                    // can be asked for parameters during the mount.
                    List = connection.StorageProcessor.MountByPlugin(userContext, path, 
                        this.pluginId, (int)mountSourceType);
                }
                catch (NotFoundException)
                {
                    if (MountSourceType.FolderDrive == mountSourceType)
                    {
                        throw;
                    }
                }
                catch (NotSupportedNativeException)
                {
                    if (MountSourceType.FolderDrive == mountSourceType)
                    {
                        throw;
                    }
                }
                catch (DataSourceCorruptedException exception)
                {
                    exception.PluginId = PluginId;
                    throw;
                }

                if (List != null)
                {
                    count = List.Count;
                    foreach (StorageWrapper item in List)
                    {
                        StorageNode node = Model.Model.MainModel.StorageNodeFactory.CreateNode(
                            item.StorageType, this, item);

                        node.EndInit();

                        nodes.Add(node);
                        // Same merge as in MountPAP; with several children, the last one to define
                        // a property name owns that name in this bag.
                        node.PropertyBagAccess((propBag) =>
                        {
                            foreach (PropertySpec spec in propBag.Properties)
                            {
                                if (MountSourceType.DrivePath != this.mountSourceType || !ntfsExcludeProperties.Contains(spec.Name))
                                {
                                    string category = spec.Category;
                                    if (category == null)
                                    {
                                        category = node.DefaultPropertyCategory;
                                    }
                                    spec.Category = string.Format("{0} ({1})", category, node.Name);
                                    // А теперь хотим его сделать ReadOnly
                                    spec.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
                                    if (PropertyBag.Properties.Contains(spec.Name))
                                    {
                                        PropertyBag.Properties.Remove(spec.Name);
                                    }
                                    // Наконец перекидываем его в мое PropertyBag
                                    PropertyBag.Properties.Add(spec);
                                }
                            }
                        });
                        count++;
                    }
                }
            }

            // Runs after the lock is released. Any failure fetching drive or volume details is
            // written to the trace and does not fail the mount.
            if (MountSourceType.DrivePath == this.mountSourceType)
            {
                try
                {
                    List<PropertySpec> psList = new List<PropertySpec>();
                    
                    // Tested against the stored source, not the real path. The physical-drive
                    // prefix is checked first because it also starts with \\.\: \\.\PHYSICALDRIVE0
                    // takes this branch, \\.\C: takes the volume branch, and any other path adds
                    // nothing.
                    if (source.StartsWith(@"\\.\PHYSICALDRIVE"))
                    {
                        ExtendedPhysicalDriveInfo drive;
                        // Fills drive through an out parameter; each field below becomes one
                        // read-only spec.
                        connection.AgentInfoProcessor.GetDriveInfo(source, out drive);

                        psList.Add(new PropertySpec(strDIFriendlyName, typeof(string), strCommonCategory, null, drive.FriendlyName));
                        psList.Add(new PropertySpec(strDIVendorSerial, typeof(string), strDriveCategory, null, drive.VendorSerial));
                        psList.Add(new PropertySpec(strDIBusType, typeof(string), strDriveCategory, null, drive.BussType));
                        psList.Add(new PropertySpec(strDIReadOnly, typeof(string), strDriveCategory, null, FieldUtil.FormatBool(drive.ReadOnly)));
                        psList.Add(new PropertySpec(strDIMediaType, typeof(string), strDriveCategory, null, drive.MediaType));
                        psList.Add(new PropertySpec(strDIBootableDisk, typeof(string), strDriveCategory, null, FieldUtil.FormatBool(drive.BootDisk)));
                        psList.Add(new PropertySpec(strDICylinders, typeof(long), strDriveCategory, null, drive.Cylinder));
                        psList.Add(new PropertySpec(strDITracksPerCylinder, typeof(long), strDriveCategory, null, drive.TracksPerCylinder));
                        psList.Add(new PropertySpec(strDISectorsPerTrack, typeof(long), strDriveCategory, null, drive.SectorsPerTrack));
                        psList.Add(new PropertySpec(strDIBytesPerSector, typeof(long), strDriveCategory, null, drive.BytesPerSector));

                        // Sizes are turned into text by DriveSizeToStringConvertor, so this
                        // property's type is string rather than long.
                        psList.Add(new PropertySpec(strDISize, typeof(string), 
                            strCommonCategory, null, 
                            DriveSizeToStringConvertor.sizeStringFromLong(drive.TotalSize, true)));
                        // Partitions are numbered from 1 in the order of PartitionsDescription;
                        // the category is strDIPartition, the number and strDIDescription joined
                        // with no separator, so with headers "Partition " and " info" the second
                        // partition's category is "Partition 2 info".
                        int num = 1;
                        foreach (ExtendedPartitionInfo pi in drive.PartitionsDescription)
                        {
                            StringBuilder category = new StringBuilder();
                            category.Append(strDIPartition);
                            category.Append(num);
                            category.Append(strDIDescription);

                            psList.Add(new PropertySpec(BuildPartitionPropertyName(pi.Name, strPartitionLetter), typeof(string), category.ToString(), null, pi.Letter));
                            psList.Add(new PropertySpec(BuildPartitionPropertyName(pi.Name, strPartitionHidden), typeof(string), category.ToString(), null, FieldUtil.FormatBool(pi.Hidden)));
                            psList.Add(new PropertySpec(BuildPartitionPropertyName(pi.Name, strPartitionActive), typeof(string), category.ToString(), null, FieldUtil.FormatBool(pi.ActivePartition)));
                            psList.Add(new PropertySpec(BuildPartitionPropertyName(pi.Name, strPartitionFileSystem), typeof(string), category.ToString(), null, pi.FileSystem));
                            psList.Add(new PropertySpec(BuildPartitionPropertyName(pi.Name, strPartitionType), typeof(string), category.ToString(), null, pi.Type));
                            psList.Add(new PropertySpec(BuildPartitionPropertyName(pi.Name, strPartitionStartSector), typeof(long), category.ToString(), null, pi.StartSector));
                            psList.Add(new PropertySpec(BuildPartitionPropertyName(pi.Name, strPartitionSize), typeof(string), category.ToString(), null, DriveSizeToStringConvertor.sizeStringFromLong(pi.Size, true)));

                            num++;
                        }
                    }
                    else if (source.StartsWith(@"\\.\"))
                    {
                        VolumeInfo volume;
                        connection.AgentInfoProcessor.GetVolumeInfo(source, out volume);
                        psList.Add(new PropertySpec(strVIMountPath, typeof(string), strVolumeCategory, null, volume.MountPath));
                        psList.Add(new PropertySpec(strVILabel, typeof(string), strCommonCategory, null, volume.Label));
                        psList.Add(new PropertySpec(strVIFileSystem, typeof(string), strVolumeCategory, null, volume.FileSystemName));
                        psList.Add(new PropertySpec(strVITotalSize, typeof(string), strVolumeCategory, null, DriveSizeToStringConvertor.sizeStringFromLong(
                            volume.TotalBytes, true)));
                        psList.Add(new PropertySpec(strVIFreeSize, typeof(string), strVolumeCategory, null, DriveSizeToStringConvertor.sizeStringFromLong(
                            volume.FreeBytes, true)));
                        psList.Add(new PropertySpec(strVICompressed, typeof(string), strVolumeCategory, null, FieldUtil.FormatBool(volume.Compressed)));
                        psList.Add(new PropertySpec(strVISerial, typeof(string), strVolumeCategory, null, volume.Serial));
                        psList.Add(new PropertySpec(strVIVolumeDescription, typeof(string), strVolumeCategory, null,
                            volume.DriveTypeToString(volume.Type)));
                    }

                    // Each spec is made read-only and any same-named spec from an earlier mount is
                    // removed, so remounting replaces drive details in the bag instead of
                    // duplicating them.
                    foreach (PropertySpec spec in psList)
                    {
                        spec.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
                        propertyBag.Properties.Remove(spec.Name);
                    }

                    propertyBag.Properties.AddRange(psList.ToArray());
                    specialProperties.AddRange(psList.ToArray());
                }
                catch (Exception exc)
                {
                    Trace.WriteLine(exc.ToString());
                }
            }

            reloadTime = DateTime.Now;
            return count;
        }
        
        /// <summary>
        /// Repeats the last mount with the stored source, type and plugin under syncMount; cached
        /// NTFSData and CounterParams are removed from every context data first, so those are
        /// produced afresh during the new mount.
        /// </summary>
        public int ReMount()
        {
            lock (syncMount)
            {
                if (source == null)
                    new Exception("Source is empty");

                foreach (ContextData contextData in evidenceContextData.contextDatas)
                {
                    contextData.DeleteParameter(typeof(ImageContext.NTFSData));
                    contextData.DeleteParameter(typeof(CounterParams));
                }

                int countMounted = Mount(source, mountSourceType, pluginId);
                // Parameters are saved only when something was mounted, a handler stored a newly
                // supplied parameter, and the node has an id: with a positive count,
                // lastMountGotParameters true and id 5, UpdateMountPointParams(5, ...) runs; with
                // id -1 nothing is saved.
                if (countMounted > 0 && lastMountGotParameters && id != -1)
                {
                    CaseNode caseNode = Parent as CaseNode;
                    if (caseNode != null && caseNode.Case.Provider != null)
                    {
                        caseNode.Case.Provider.UpdateMountPointParams(id, evidenceContextData.GetSerializedString());
                    }
                }
                return countMounted;
            }
        }

        /// <summary>
        /// Full reload: clears stored parameters, passing the checkpoint URLs to Clear, saves that
        /// cleared state, deletes the mount point's stored binaries, mounts again and saves any
        /// parameters collected during the mount.
        /// </summary>
        public int ReLoad()
        {
            lock (syncMount)
            {
                reloading = true;
                try
                {
                    if (source == null)
                        new Exception("Source is empty");

                    CaseNode caseNode = Parent as CaseNode;

                    // ReLoad requires the parent to be a CaseNode with a Case and Provider; the
                    // URLs this returns are handed to Clear.
                    List<string> checkpointURLContexts = caseNode.Case.Provider.SelectIndexCheckpointURLs(Id);

                    evidenceContextData.Clear(checkpointURLContexts);

                    // Очистим параметры на случай, если не сумеем примоунтить здесь            
                    // Это происходит на случай неудачи, чтобы параметры по-умолчанию
                    // для образа не запрашивались повторно
                    caseNode.Case.Provider.UpdateMountPointParams(id, evidenceContextData.GetSerializedString());

                    // Delete results for mount point to re-search files after re-load(because of deleted files live in sectors)
                    caseNode.Case.Provider.DeleteBinariesForMountPoint(Id);

                    // Mount re-enters syncMount on the same thread; its exceptions propagate after
                    // the finally below resets reloading.
                    int countMounted = Mount(source, mountSourceType, pluginId);
                    if (countMounted > 0 && lastMountGotParameters && id != -1)
                    {
                        if (caseNode != null && caseNode.Case.Provider != null)
                        {
                            caseNode.Case.Provider.UpdateMountPointParams(id, evidenceContextData.GetSerializedString());
                        }
                    }

                    // Recomputes check state starting from this node, since its set of children
                    // has just been rebuilt.
                    UpdateParentChecks(this);

                    return countMounted;
                }
                finally
                {
                    reloading = false;
                }
            }
        }

        /// <summary>
        /// Stores the source in the case-relative form without mounting; Source converts it back
        /// when read.
        /// </summary>
        public void SetSource(string path)
        {
            source = path;
            CaseNode caseNode = Parent as CaseNode;
            if (caseNode != null)
            {
                source = caseNode.GetRelelativeSourcePath(source);
            }
        }

        /// <summary>
        /// Sets everything ReMount and ReLoad need without mounting; the source is converted to the
        /// case-relative form when the parent is a CaseNode.
        /// </summary>
        public void SetMountPointParams(string source, MountSourceType mountSourceType, string pluginId)
        {
            this.source = source;
            this.pluginId = pluginId;
            this.mountSourceType = mountSourceType;
            CaseNode caseNode = Parent as CaseNode;
            if (caseNode != null)
            {
                this.source = caseNode.GetRelelativeSourcePath(this.source);
            }
        }

        public bool Reloading
        {
            get
            {
                return this.reloading;
            }
        }

        /// <summary>
        /// Real path on every read: the stored relative form goes through GetRealSourcePath when
        /// the parent is a CaseNode, otherwise it is returned unchanged.
        /// </summary>
        public string Source
        {
            get
            {
                CaseNode caseNode = Parent as CaseNode;
                if (caseNode != null)
                {
                    return caseNode.GetRealSourcePath(source);
                }
                return source;
            }
        }

        /// <summary>
        /// Returns the stored form exactly as kept, which is relative when the parent is a
        /// CaseNode.
        /// </summary>
        public string RelelativeSource
        {
            get
            {
                return source;
            }
        }

        public MountSourceType MountSourceType
        {
            get
            {
                return mountSourceType;
            }
        }

        public Connection Connection
        {
            get
            {
                return connection;
            }
        }

        public EvidenceContextData EvidenceContextData
        {
            get
            {
                return evidenceContextData;
            }
        }

        public string PluginId
        {
            get
            {
                return pluginId;
            }
        }

        public UserContext UserContext
        {
            get
            {
                return this.userContext;
            }
        }

        /// <summary>
        /// Each Hook event hands over a context object, and the matching handler below attaches
        /// this node's parameter handlers to it; UnhookFromUserContext reverses every subscription
        /// made here.
        /// </summary>
        internal void HookToUserContext(UserContext userContext)
        {
            userContext.HookToNEMXContext += userContext_HookToNEMXContext;
            userContext.HookToImageContext += userContext_HookToImageContext;
            userContext.HookToRegistrySkipContext += userContext_HookToRegistrySkipContext;
            userContext.HookToCommonContext += userContext_HookToCommonContext;
            userContext.HookToGetTempFolder += userContext_HookToGetTempFolder;
        }

        private void userContext_HookToNEMXContext(NEMXContext nemxContext)
        {
            nemxContext.GetEDBParams += nemxContext_GetEDBParams;
            nemxContext.GetEDB2013Params += nemxContext_GetEDB2013Params;
            nemxContext.GetNSFParams += nemxContext_GetNSFParams;
            nemxContext.GetGroupWiseParams += nemxContext_GetGroupWiseParams;
            nemxContext.GetPSTParams += nemxContext_GetPSTParams;
            nemxContext.BaseCorrupted += nemxContext_BaseCorrupted;
            nemxContext.BaseEncrypted += nemxContext_BaseEncrypted;
        }

        private void userContext_HookToImageContext(ImageContext imageContext)
        {
            imageContext.GetImageParams += imageContext_GetImageParams;
            imageContext.SkipAuditLog += imageContext_SkipAuditLog;
            imageContext.WrongArchivePassword += imageContext_WrongArchivePassword;
            imageContext.GetNTFSData += imageContext_GetNTFSData;
            imageContext.SetNTFSData += imageContext_SetNTFSData;
            imageContext.GetNTFSParams += imageContext_GetNTFSParams;
            imageContext.GetImageData += imageContext_GetImageData;
            imageContext.SetImageData += imageContext_SetImageData;
        }

        private void userContext_HookToRegistrySkipContext(RegistrySkipContext registrySkipContext)
        {
            registrySkipContext.ApproveFailedItems += registrySkipContext_ApproveFailedItems;
        }

        private void userContext_HookToCommonContext(CommonContext commonContext)
        {
            commonContext.GetSQLiteParams += commonContext_GetSQLiteParams;
            commonContext.CommonBaseCorrupted += commonContext_CommonBaseCorrupted;
        }

        /// <summary>
        /// The temp folder is decided by the main model; the ref parameter lets it replace the
        /// value.
        /// </summary>
        private void userContext_HookToGetTempFolder(ref string tempFolder)
        {
            Model.Model.MainModel.OnGetTempFolder(ref tempFolder);
        }

        /// <summary>
        /// Detaches from every context in ListToUnhook by type, then removes the Hook handlers
        /// themselves. The type tests form an else-if chain, so each context is handled by its
        /// first matching branch, and contexts of other types are passed over.
        /// </summary>
        internal void UnhookFromUserContext(UserContext userContext)
        {
            foreach (IDisposable context in userContext.ListToUnhook)
            {
                if (context is NEMXContext)
                {
                    NEMXContext nemxContext = (NEMXContext)context;
                    nemxContext.GetEDBParams -= nemxContext_GetEDBParams;
                    nemxContext.GetEDB2013Params -= nemxContext_GetEDB2013Params;
                    nemxContext.GetNSFParams -= nemxContext_GetNSFParams;
                    nemxContext.GetGroupWiseParams -= nemxContext_GetGroupWiseParams;
                    nemxContext.GetPSTParams -= nemxContext_GetPSTParams;
                    nemxContext.BaseCorrupted -= nemxContext_BaseCorrupted;
                    nemxContext.BaseEncrypted -= nemxContext_BaseEncrypted;
                }
                else if (context is ImageContext)
                {
                    ImageContext imageContext = (ImageContext)context;
                    imageContext.GetImageParams -= imageContext_GetImageParams;
                    imageContext.SkipAuditLog -= imageContext_SkipAuditLog;
                    imageContext.WrongArchivePassword -= imageContext_WrongArchivePassword;
                    imageContext.GetNTFSData -= imageContext_GetNTFSData;
                    imageContext.SetNTFSData -= imageContext_SetNTFSData;
                    imageContext.GetNTFSParams -= imageContext_GetNTFSParams;
                    imageContext.GetImageData -= imageContext_GetImageData;
                    imageContext.SetImageData -= imageContext_SetImageData;
                }
                else if (context is RegistrySkipContext)
                {
                    RegistrySkipContext registrySkipContext = (RegistrySkipContext)context;
                    registrySkipContext.ApproveFailedItems -= registrySkipContext_ApproveFailedItems;
                }
                else if (context is CommonContext)
                {
                    CommonContext commonContext = (CommonContext)context;
                    commonContext.GetSQLiteParams -= commonContext_GetSQLiteParams;
                    commonContext.CommonBaseCorrupted -= commonContext_CommonBaseCorrupted;
                }
            }

            userContext.HookToNEMXContext -= userContext_HookToNEMXContext;
            userContext.HookToImageContext -= userContext_HookToImageContext;
            userContext.HookToRegistrySkipContext -= userContext_HookToRegistrySkipContext;
            userContext.HookToCommonContext -= userContext_HookToCommonContext;
            userContext.HookToGetTempFolder -= userContext_HookToGetTempFolder;
        }

        /// <summary>
        /// Chooses the key for evidenceContextData: the context's own URL when set, otherwise the
        /// URL of the user context's Tag when that is an INode, otherwise this node's URL. For this
        /// node's own user context the Tag is this node, so a context without URL is keyed by this
        /// node's URL.
        /// </summary>
        private ContextData GetContextData(IContext context)
        {
            string key = URL;
            if (context.URL != null)
            {
                key = context.URL;
            }
            else if (context.UserContext.Tag is INode)
            {
                key = (context.UserContext.Tag as INode).URL;
            }
            return evidenceContextData.GetContextData(key);
        }

        /// <summary>
        /// Clears the saved answer for url, so the next changed-log check in
        /// imageContext_GetNTFSData asks the main model again.
        /// </summary>
        public void ResetSelection(string url)
        {
            evidenceContextData.GetContextData(url).SetSelection(null);
        }

        /// <summary>
        /// Delegates to the evidence data, using this node's URL as the key.
        /// </summary>
        public List<Object> GetLogableParams()
        {
            return evidenceContextData.GetLogableParams(URL);
        }

        /// <summary>
        /// Resolution order: a stored parameter whose stm file exists is reused; a stored one with
        /// an empty stm path is returned with edbFilePath set to Source and no stream; otherwise
        /// any stored one is deleted, the main model is asked with the stored source in place of
        /// the incoming dbpath, and a non-null answer is stored.
        /// </summary>
        private void nemxContext_GetEDBParams(NEMXContext nemxContext, string dbpath, int version, out NEMXContext.EDBParams param)
        {
            ContextData contextData = GetContextData(nemxContext);
            param = contextData[typeof(NEMXContext.EDBParams)] as NEMXContext.EDBParams;
            if (param == null || !System.IO.File.Exists(param.stmFilePath))
            {
                if (param !=null && String.IsNullOrEmpty(param.stmFilePath))
                {
                    param.edbFilePath = this.Source;
                    return;
                }
                // Если запись .stm не найдена выдадим событие запроса параметров
                dbpath = source;
                if (param != null)
                {
                    contextData.DeleteParameter(param.GetType());
                }
                Model.Model.MainModel.OnGetEDBParams(nemxContext, version, dbpath, out param);
                if (param != null)
                {
                    contextData.AddParameter(param);
                    lastMountGotParameters = true;
                }
            }
            // Only a parameter naming an existing stm file gets a stream: the file is opened as a
            // storage, the native handle of its binary_file stream is kept in stmStream after
            // being taken off the reference-count checker, and the storage is disposed by the
            // using block. A native failure leaves stmStream as IntPtr.Zero.
            if (param != null && !String.IsNullOrEmpty(param.stmFilePath)
                && System.IO.File.Exists(param.stmFilePath))
            {
                try
                {
                    using (StorageWrapper storage = StorageWrapper.OpenFileDescriptor(param.stmFilePath, null))
                    {
                        StreamWrapper stream = storage.OpenStream("binary_file");
                        param.stmStream = stream.Self;
                        stream.RemoveFromRefCounterChecker();
                    }
                }
                catch (StdNativeException exception)
                {
                    param.stmStream = IntPtr.Zero;
                    Trace.WriteLine(exception);
                }
            }
            // On every path that reaches here, a non-null parameter gets edbFilePath pointing at
            // the real source.
            if (param != null)
            {
                param.edbFilePath = this.Source;
            }
        }

        /// <summary>
        /// Cached-or-ask pattern: a stored parameter of this type is returned as is; otherwise the
        /// main model is asked, and a non-null answer is stored and sets lastMountGotParameters.
        /// </summary>
        private void nemxContext_GetEDB2013Params(NEMXContext nemxContext, out NEMXContext.EDB2013Params param)
        {
            ContextData contextData = GetContextData(nemxContext);
            param = contextData[typeof(NEMXContext.EDB2013Params)] as NEMXContext.EDB2013Params;

            if (param != null)
                return;

            Model.Model.MainModel.OnGetEDB2013Params(nemxContext, out param);
            if (param != null)
            {
                contextData.AddParameter(param);
                lastMountGotParameters = true;
            }
        }

        /// <summary>
        /// Stored parameters are reused only for unencrypted data; encrypted data prompts every
        /// time. If the node is already disposed, the method returns whatever was found in the
        /// store without asking.
        /// </summary>
        private void nemxContext_GetNSFParams(NEMXContext nemxContext, bool isNewNsf, bool encrypted, out NEMXContext.NSFParams param)
        {
            ContextData contextData = GetContextData(nemxContext);
            param = contextData[typeof(NEMXContext.NSFParams)] as NEMXContext.NSFParams;
            if (param != null && !encrypted)
                return;
            lock (synchNodesReaded)
            {
                if (disposed)
                    return;
            }

            param = null;
            Model.Model.MainModel.OnGetNSFParams(nemxContext, isNewNsf, encrypted, out param);
            if (param != null)
            {
                if (encrypted)
                {
                    // Заменяем уже хранящиеся там настройки на новые, они точно будут правильными
                    contextData.DeleteParameter(param.GetType());
                }

                contextData.AddParameter(param);
                lastMountGotParameters = true;
            }
        }

        /// <summary>
        /// Same cached-or-ask pattern as the EDB2013 handler.
        /// </summary>
        private void nemxContext_GetGroupWiseParams(NEMXContext nemxContext, out NEMXContext.GroupWiseParams param)
        {
            ContextData contextData = GetContextData(nemxContext);
            param = contextData[typeof(NEMXContext.GroupWiseParams)] as NEMXContext.GroupWiseParams;

            if (param != null)
                return;
            Model.Model.MainModel.OnGetGroupWiseParams(nemxContext, out param);
            if (param != null)
            {
                contextData.AddParameter(param);
                lastMountGotParameters = true;
            }
        }

        /// <summary>
        /// Same cached-or-ask pattern as the EDB2013 handler.
        /// </summary>
        private void nemxContext_GetPSTParams(NEMXContext nemxContext, out NEMXContext.PSTParams param)
        {
            ContextData contextData = GetContextData(nemxContext);
            param = contextData[typeof(NEMXContext.PSTParams)] as NEMXContext.PSTParams;

            if (param != null)
                return;
            Model.Model.MainModel.OnGetPSTParams(nemxContext, out param);
            if (param != null)
            {
                contextData.AddParameter(param);
                lastMountGotParameters = true;
            }
        }

        /// <summary>
        /// Forwards the report to the main model without touching stored parameters.
        /// </summary>
        private void nemxContext_BaseCorrupted(NEMXContext nemxContext, string name, bool messageFromNative)
        {
            Model.Model.MainModel.OnBaseCorrupted(nemxContext, name, messageFromNative);
        }

        /// <summary>
        /// The warning's visibility is remembered per context data, with a new
        /// ShowEncryptionWarningParams supplying the default when nothing is stored. When Show is
        /// true the main model gets a copy in an ObjectRef, and only a changed value is stored: the
        /// user turns it off, false is stored, and later calls skip the warning. The incoming
        /// ObjectRef argument is not read.
        /// </summary>
        private void nemxContext_BaseEncrypted(NEMXContext nemxContext, ObjectRef<bool> unused)
        {
            ContextData contextData = GetContextData(nemxContext);
            ShowEncryptionWarningParams param = contextData[typeof(ShowEncryptionWarningParams)] as ShowEncryptionWarningParams;
            if (param == null)
            {
                param = new ShowEncryptionWarningParams();
            }

            if (param.Show == true)
            {
                // Заметим, тут передается параметр типа ObjectRef, 
                // с которым нужно вести себя корректно - сохраняя значение Show в словаре
                // параметров (Это одна из ручек польэзовательского интерфейса)
                ObjectRef<bool> objectRefParam = 
                    new ObjectRef<bool>(param.Show);
                Model.Model.MainModel.OnBaseEncrypted(nemxContext, objectRefParam);
                if (param.Show != objectRefParam.Value)
                {
                    contextData.ReplaceParameter(new ShowEncryptionWarningParams(objectRefParam.Value));
                }
            }
        }

        /// <summary>
        /// A stored parameter is reused unless WrongArchivePassword has marked it; then, or when
        /// none is stored, the main model is asked and its answer replaces the old one. When the
        /// node is disposed, the stored value, which may be null, is returned without asking.
        /// </summary>
        private void imageContext_GetImageParams(ImageContext imageContext, out ImageContext.ImageParams param)
        {
            ContextData contextData = GetContextData(imageContext);
            param = contextData[typeof(ImageContext.ImageParams)] as ImageContext.ImageParams;

            if (param != null && !param.wrongPassword)
                return;

            lock (synchNodesReaded)
            {
                if (disposed)
                    return;
            }

            Model.Model.MainModel.OnGetImageParams(imageContext, out param);
            if (param != null)
            {
                contextData.ReplaceParameter(param);
                lastMountGotParameters = true;
            }
        }

        private void imageContext_SkipAuditLog(ImageContext imageContext, ObjectRef<bool> needSkip)
        {
            Model.Model.MainModel.OnSkipAuditLog(imageContext, needSkip);
        }

        /// <summary>
        /// Returns false without asking when no image parameters are stored or the node is
        /// disposed. Otherwise the main model decides whether to retry, and the stored parameter is
        /// marked wrongPassword so the next GetImageParams call asks for a new one instead of
        /// reusing it.
        /// </summary>
        private bool imageContext_WrongArchivePassword(ImageContext imageContext, int allowRetryEnterPassword)
        {
            bool retry = false;

            ContextData contextData = GetContextData(imageContext);
            ImageContext.ImageParams param = contextData[typeof(ImageContext.ImageParams)] as ImageContext.ImageParams;
            if (param == null)
            {
                return false;
            }
            lock (synchNodesReaded)
            {
                if (disposed)
                    return false;
            }

            retry = Model.Model.MainModel.OnWrongArhivePassword(imageContext, allowRetryEnterPassword);
            param.wrongPassword = true;
            return retry;
        }

        /// <summary>
        /// Decides whether cached NTFS data can be reused. Disposal sets doSearch to false. Cached
        /// data of the requested type is copied into param only when its LogFileMD5 matches the
        /// incoming one or the user chose No; otherwise param is left for a new search.
        /// </summary>
        private void imageContext_GetNTFSData(ImageContext imageContext, int type, ImageContext.NTFSDataItem param, ObjectRef<bool> doSearch)
        {
            lock (synchNodesReaded)
            {
                if (disposed)
                {
                    doSearch.Value = false;
                    return;
                }
            }

            ContextData contextData = GetContextData(imageContext);
            ImageContext.NTFSData item = contextData[typeof(ImageContext.NTFSData)] as ImageContext.NTFSData;

            if (item != null)
            {
                ImageContext.NTFSDataItem i = item.GetParam(type);
                if (i != null)
                {
                    bool md5IsEqual = false;

                    // Сравниваем значение LogFile_MD5 в boot
                    if (i.LogFileMD5 != null)
                    {
                        // Compares 16 bytes, the length of an MD5 digest; both arrays must hold at
                        // least that many. A cached item without an MD5 counts as changed.
                        md5IsEqual = true;
                        for (int j = 0; j < 16; j++)
                        {
                            if (param.LogFileMD5[j] != i.LogFileMD5[j])
                            {
                                md5IsEqual = false;
                                break;
                            }
                        }
                    }

                    // если LogFile_MD5 изменился, запрашиваем повторный поиск удаленных файлов
                    if (!md5IsEqual)
                    {
                        ObjectRef<DeletedFileReSearching> deletedFilesReSearching =
                                    new ObjectRef<DeletedFileReSearching>(
                                        DeletedFileReSearching.Yes);

                        // The main model is asked once per context data; the answer is saved as
                        // the selection and reused by later calls until ResetSelection clears it.
                        // Example: on the first call the user picks No, No is saved and cached
                        // data is used; a later call for another type reads No without asking.
                        if (contextData.GetSelection() == null)
                        {
                            Model.Model.MainModel.OnNTFSLogFileChanged(imageContext, this, deletedFilesReSearching);
                            contextData.SetSelection(
                                        new ObjectRef<DeletedFileReSearching>(deletedFilesReSearching.Value));
                        }
                        else
                        {
                            deletedFilesReSearching.Value = contextData.GetSelection().Value;
                        }

                        // No keeps the cached data as if the log were unchanged; Yes leaves param
                        // untouched so files are searched again.
                        if (deletedFilesReSearching.Value == DeletedFileReSearching.No)
                        {
                            md5IsEqual = true;
                        }
                        else if (deletedFilesReSearching.Value == DeletedFileReSearching.Cancel)
                        {
                            // Пользователь решил вообще отменить поиск удаленных файлов
                            doSearch.Value = false;
                        }
                    }

                    if (md5IsEqual)
                    {
                        param.Data = i.Data;
                    }
                }
            }
        }

        /// <summary>
        /// Stores data handed back after a search: an existing NTFSData collection takes the item
        /// under this node's Id, otherwise a new one is created with the case provider, which
        /// requires a CaseNode parent.
        /// </summary>
        private void imageContext_SetNTFSData(ImageContext imageContext, ImageContext.NTFSDataItem param)
        {
            ContextData contextData = GetContextData(imageContext);
            ImageContext.NTFSData item = contextData[typeof(ImageContext.NTFSData)] as ImageContext.NTFSData;
            if (item != null)
            {
                item.SetParam(param, Id);
            }
            else
            {
                contextData.AddParameter(
                    new ImageContext.NTFSData(param, Id, (Parent as CaseNode).Case.Provider));
            }
        }

        /// <summary>
        /// Copies cached data of the requested type into param when present; otherwise param is
        /// left as passed in.
        /// </summary>
        private void imageContext_GetImageData(ImageContext imageContext, int type, ImageContext.ImageDataItem param)
        {
            ContextData contextData = GetContextData(imageContext);
            ImageContext.ImageData item = contextData[typeof(ImageContext.ImageData)] as ImageContext.ImageData;

            if (item != null)
            {
                ImageContext.ImageDataItem i = item.GetParam(type);
                if (i != null)
                {
                    param.Data = i.Data;
                }
            }
        }

        /// <summary>
        /// Same store-or-create logic as imageContext_SetNTFSData, applied to image data.
        /// </summary>
        private void imageContext_SetImageData(ImageContext imageContext, ImageContext.ImageDataItem param)
        {
            ContextData contextData = GetContextData(imageContext);
            ImageContext.ImageData item = contextData[typeof(ImageContext.ImageData)] as ImageContext.ImageData;
            if (item != null)
            {
                item.SetParam(param, Id);
            }
            else
            {
                contextData.AddParameter(
                    new ImageContext.ImageData(param, Id, (Parent as CaseNode).Case.Provider));
            }
        }

        /// <summary>
        /// The per-type lock from the context data is held across check, request and store, so
        /// concurrent requests on the same context data ask the main model at most once and the
        /// rest reuse the stored answer. lockTaken makes the finally release only a lock that was
        /// entered. The last argument to OnGetNTFSParams is true only for FolderDrive sources.
        /// </summary>
        private void imageContext_GetNTFSParams(ImageContext imageContext, ObjectRef<ImageContext.NTFSParams> param)
        {
            ContextData contextData = GetContextData(imageContext);
            bool lockTaken = false;
            try
            {
                Monitor.Enter(contextData.GetLockContext(typeof(ImageContext.NTFSParams)), ref lockTaken);
                ImageContext.NTFSParams item = contextData[typeof(ImageContext.NTFSParams)] as ImageContext.NTFSParams;

                if (item != null)
                {
                    param.Value = item;
                }
                else
                {
                    Model.Model.MainModel.OnGetNTFSParams(imageContext, param, MountSourceType == P2CModel.Nodes.Storage.MountSourceType.FolderDrive);
                    if (param.Value != null)
                    {
                        contextData.AddParameter(param.Value);
                        lastMountGotParameters = true;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(contextData.GetLockContext(typeof(ImageContext.NTFSParams)));
            }
        }

        
        /// <summary>
        /// Store-or-create logic like imageContext_SetNTFSData, applied to event log data.
        /// </summary>
        private void imageContext_SetEventLogData(ImageContext imageContext, ImageContext.EventDataItem eventItem)
        {
            ContextData contextData = GetContextData(imageContext);
            ImageContext.EventData item = contextData[typeof(ImageContext.EventData)] as ImageContext.EventData;
            if (item != null)
            {
                item.SetParam(eventItem, Id);
            }
            else
            {
                contextData.AddParameter(
                    new ImageContext.EventData(eventItem, Id, (Parent as CaseNode).Case.Provider));
            }
        }

        /// <summary>
        /// Looks up cached event log data by the item's SourceMd5 and copies it into eventItem when
        /// found.
        /// </summary>
        private void imageContext_GetEventLogData(ImageContext imageContext, ImageContext.EventDataItem eventItem)
        {
            ContextData contextData = GetContextData(imageContext);
            ImageContext.EventData item = contextData[typeof(ImageContext.EventData)] as ImageContext.EventData;

            if (item != null)
            {
                ImageContext.EventDataItem i = item.GetParam(eventItem.SourceMd5);
                if (i != null)
                {
                    eventItem.EventLogData = i.EventLogData;
                }
            }
        }

        /// <summary>
        /// Passes both lists to the main model, which fills in the approved failed items.
        /// </summary>
        private void registrySkipContext_ApproveFailedItems(RegistrySkipContext registrySkipContext, List<SkipItemInfo> failedItems, List<SkipItemInfo> approvedFailedItems)
        {
            Model.Model.MainModel.OnApproveFailedItems(registrySkipContext, failedItems, approvedFailedItems);
        }

        /// <summary>
        /// Same cached-or-ask pattern as the EDB2013 handler, for SQLite parameters.
        /// </summary>
        private void commonContext_GetSQLiteParams(CommonContext commonContext, out CommonContext.SQLiteParams param)
        {
            ContextData contextData = GetContextData(commonContext);
            param = contextData[typeof(CommonContext.SQLiteParams)] as CommonContext.SQLiteParams;

            if (param != null)
                return;
            Model.Model.MainModel.OnGetSQLiteParams(commonContext, out param);
            if (param != null)
            {
                contextData.AddParameter(param);
                lastMountGotParameters = true;
            }
        }

        /// <summary>
        /// Forwards the report to the main model without touching stored parameters.
        /// </summary>
        private void commonContext_CommonBaseCorrupted(CommonContext commonContext, string name, bool messageFromNative)
        {
            Model.Model.MainModel.OnCommonBaseCorrupted(commonContext, name, messageFromNative);
        }

        #endregion

        #region Private members

        #region Strings for properties
        /// <summary>
        /// Display names loaded once from the resource manager; several of them are also the keys
        /// under which specs are added to and removed from the property bag.
        /// </summary>
        private static string strName = resourceManager.GetHeader("Nodes.MountPointNode.Properties.Name");
        private static string strSource = resourceManager.GetHeader("Nodes.MountPointNode.Properties.Source");
        private static string strConnection = resourceManager.GetHeader("Nodes.MountPointNode.Properties.Connection");
        private static string strPort = resourceManager.GetHeader("Nodes.MountPointNode.Properties.Port");
        private static string strDate = resourceManager.GetHeader("Nodes.MountPointNode.Properties.Date");
        private static string strCommonCategory = BaseContainerNode.resourceManager.GetHeader("Properties.Category.Common");
        private static string strDriveCategory = resourceManager.GetHeader("Properties.Category.Drive");
        private static string strVolumeCategory = resourceManager.GetHeader("Properties.Category.Volume");
        private static string strVILabel = resourceManager.GetHeader("Nodes.MountPointNode.Properties.Label");
        private static string strVIMountPath = resourceManager.GetHeader("Nodes.MountPointNode.Properties.MountPath");
        private static string strVISerial = resourceManager.GetHeader("Nodes.MountPointNode.Properties.Serial");
        private static string strVIFileSystem = resourceManager.GetHeader("Nodes.MountPointNode.Properties.FileSystem");
        private static string strVITotalSize = resourceManager.GetHeader("Nodes.MountPointNode.Properties.TotalSize");
        private static string strVIFreeSize = resourceManager.GetHeader("Nodes.MountPointNode.Properties.FreeSize");
        private static string strVIVolumeDescription = resourceManager.GetHeader("Nodes.MountPointNode.Properties.VolumeDescription");
        private static string strVICompressed = resourceManager.GetHeader("Nodes.MountPointNode.Properties.Compressed");

        private static string strDIMediaType = resourceManager.GetHeader("Nodes.MountPointNode.Properties.MediaType");
        private static string strDIFriendlyName = resourceManager.GetHeader("Nodes.MountPointNode.Properties.FriendlyName");
        private static string strDIVendorSerial = resourceManager.GetHeader("Nodes.MountPointNode.Properties.VendorSerial");
        private static string strDIBusType = resourceManager.GetHeader("Nodes.MountPointNode.Properties.BusType");
        private static string strDIReadOnly = resourceManager.GetHeader("Nodes.MountPointNode.Properties.ReadOnly");
        private static string strDIBootableDisk = resourceManager.GetHeader("Nodes.MountPointNode.Properties.BootableDisk");
        private static string strDICylinders = resourceManager.GetHeader("Nodes.MountPointNode.Properties.Cylinders");
        private static string strDITracksPerCylinder = resourceManager.GetHeader("Nodes.MountPointNode.Properties.TracksPerCylinder");
        private static string strDISectorsPerTrack = resourceManager.GetHeader("Nodes.MountPointNode.Properties.SectorsPerTrack");
        private static string strDIBytesPerSector = resourceManager.GetHeader("Nodes.MountPointNode.Properties.BytesPerSector");
        private static string strDIPartition = resourceManager.GetHeader("Nodes.MountPointNode.Properties.Partition");
        private static string strDIDescription = resourceManager.GetHeader("Nodes.MountPointNode.Properties.Description");
        private static string strDISize = resourceManager.GetHeader("Nodes.MountPointNode.Properties.DriveSize");

        private static string strNTFSVolumeSerialNumber = resourceManager.GetHeader("Properties.NTFS.volume_serial_number");
        private static string strNTFSDiskSize = resourceManager.GetHeader("Properties.NTFS.total_disk_size");
        private static string strNTFSDiskName = resourceManager.GetHeader("Properties.NTFS.disk_name");
        private static string strLBASize = resourceManager.GetHeader("Properties.FS_Drive.lba_size");
        /// <summary>
        /// Static initializers run in textual order, so the four names above must stay declared
        /// before this list. For DrivePath mounts these child properties are not copied, and Mount
        /// adds its own drive or volume specs.
        /// </summary>
        private static List<string> ntfsExcludeProperties = new List<string>( new string[] {
            strNTFSVolumeSerialNumber,
            strNTFSDiskSize,
            strNTFSDiskName, 
            strLBASize});

        /// <summary>
        /// Suffixes joined to each partition name by BuildPartitionPropertyName.
        /// </summary>
        private static string strPartitionLetter = resourceManager.GetHeader("Nodes.MountPointNode.Properties.PartitionLetter");
        private static string strPartitionHidden = resourceManager.GetHeader("Nodes.MountPointNode.Properties.PartitionHidden");
        private static string strPartitionActive = resourceManager.GetHeader("Nodes.MountPointNode.Properties.PartitionActive");
        private static string strPartitionFileSystem = resourceManager.GetHeader("Nodes.MountPointNode.Properties.PartitionFileSystem");
        private static string strPartitionType = resourceManager.GetHeader("Nodes.MountPointNode.Properties.PartitionType");
        private static string strPartitionStartSector = resourceManager.GetHeader("Nodes.MountPointNode.Properties.PartitionStartSector");
        private static string strPartitionSize = resourceManager.GetHeader("Nodes.MountPointNode.Properties.PartitionSize");
        #endregion

        /// <summary>
        /// Adds the Name, Source and Date specs, all read-only; the values given to each spec are
        /// captured now, while propertyBag_GetValue recomputes Source on every read.
        /// </summary>
        private void FillPropertyBag()
        {
            List<PropertySpec> psList = new List<PropertySpec>(
                new PropertySpec[]{
                    new PropertySpec(strName,
                             typeof(string),
                             BaseContainerNode.resourceManager.GetHeader("Properties.Category.Common"),
                             null, name),
                    new PropertySpec(strSource,
                             typeof(string),
                             BaseContainerNode.resourceManager.GetHeader("Properties.Category.Common"),
                             null, Source),
                    new PropertySpec(strDate,
                             typeof(DateTime),
                             BaseContainerNode.resourceManager.GetHeader("Properties.Category.Common"),
                             null, creationTime)
                });

            foreach (PropertySpec spec in psList)
            {
                // А теперь хотим его сделать ReadOnly
                spec.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
            }

            propertyBag.Properties.AddRange(psList.ToArray());
        }

        /// <summary>
        /// Only Source is computed live, so it follows changes to the stored source and to the
        /// case's real path; every other property returns the spec's DefaultValue.
        /// </summary>
        private void propertyBag_GetValue(object sender, PropertySpecEventArgs e)
        {
            if (e.Property.Name == strSource)
            {
                e.Value = Source;
            }
            else
            {
                e.Value = e.Property.DefaultValue;
            }
        }

        #endregion

        #region Internal members
        /// <summary>
        /// Changes Name and URLName only; the Name spec already in the property bag was built with
        /// the old string.
        /// </summary>
        public void InitName(string newName)
        {
            name = newName;
        }
        public bool LastMountGotParameters
        {
            get
            {
                return lastMountGotParameters;
            }
        }

        public int Id
        {
            get
            {
                return id;
            }
        }

        /// <summary>
        /// Once set to anything other than -1, ReMount and ReLoad may save parameters under this
        /// id; the NTFS and image data setters also record it.
        /// </summary>
        internal void SetId(int id)
        {
            this.id = id;
        }

        public bool Saved
        {
            get
            {
                return saved;
            }
        }

        internal void SetSaved(bool saved)
        {
            this.saved = saved;
        }

        /// <summary>
        /// Key is base.URL, the same key GetContextData falls back to.
        /// </summary>
        public bool HasContextData
        {
            get
            {
                return evidenceContextData.HasContextData(base.URL);
            }
        }

        public ContextData ContextData
        {
            get
            {
                return evidenceContextData.GetContextData(base.URL);
            }
        }

        /// <summary>
        ///  Для проверки на идентичность миинтпойнтов при переоткрытии
        /// </summary>
        public int GetHashCode2()
        {
            // Combines the identifying fields with XOR; reloadTime is included, so the value
            // changes after every successful mount. The string fields must be non-null, since
            // GetHashCode is called on each.
            return id.GetHashCode() ^ creationTime.GetHashCode() ^ name.GetHashCode()
                ^ urlPostfix.GetHashCode() ^ source.GetHashCode()
                ^ pluginId.GetHashCode() ^ mountSourceType.GetHashCode() 
                ^ evidenceContextData.GetHashCode() ^ reloadTime.GetHashCode();
        }

        /// <summary>
        /// Prefers the content-analysis bag of the storage child found by
        /// NodeUtils.GetStorageChild. The variable is read right after the call, so only a callback
        /// run before GetContentAnalysisPropertyBag returns counts; otherwise, or without such a
        /// child, the base bag is returned.
        /// </summary>
        protected override PropertyBag ContentAnalysisPropertyBag
        {
            get
            {
                PropertyBag mpNodePropBag = null;

                StorageNode storageChildNode = NodeUtils.GetStorageChild(this);
                if (storageChildNode != null)
                {
                    storageChildNode.GetContentAnalysisPropertyBag((propBag) =>
                    {
                        mpNodePropBag = propBag;
                    });
                }
                if (mpNodePropBag == null)
                {
                    return base.ContentAnalysisPropertyBag;
                }

                return mpNodePropBag;
            }
        }

        /// <summary>
        /// Get ContextData without creating
        /// </summary>
        public ContextData JustGetContextDataForCounterNode(string url)
        {
            ContextData contextData = null;

            // Lookup only: a missing url yields null and nothing is added.
            lock (condextDataMap)
            {
                condextDataMap.TryGetValue(url, out contextData);
            }
            
            return contextData;
        }

        /// <summary>
        /// ContextData for counter node, created if missing
        /// </summary>
        public ContextData GetContextDataForCounterNode(string url)
        {
            ContextData contextData = null;

            lock (condextDataMap)
            {
                // Check and insert happen under one lock, so concurrent callers with the same url
                // share a single ContextData.
                if (!condextDataMap.TryGetValue(url, out contextData))
                {
                    contextData = new P2CModel.PluginContexts.ContextData();
                    contextData.URL = url;
                    condextDataMap.Add(url, contextData);
                }
            }
            return contextData;
        }

        public bool HasContextDataForCounterNode(string url)
        {
            bool res;
            // Reports presence without creating an entry.
            lock (condextDataMap)
            {
                res = condextDataMap.ContainsKey(url);
            }
            return res;
        }

        #endregion

    }
}
