/*
 * Presents an open case as the root node of the evidence tree. It shows the case details as
 * read-only properties whose names come from localized resources, and it mounts each saved or
 * newly added evidence source as a MountPointNode child. The constructor hooks up the property
 * events and remounts the saved mount points from the case provider. Adding a mount point writes
 * it to the provider at once. Deleting one only queues it until Save, which then matches the
 * provider records against the live child nodes. The shared nodes list is locked wherever it is
 * read or changed.
 */
using System; using System.Collections.Generic; using System.ComponentModel; using dorlafen.Interfaces.CaseDB; using P2CModel.Model; using P2CModel.NativeWrappers; using P2CModel.Nodes.Storage; using P2CModel.NodesLogic; using P2CModel.PluginContexts; using P2CModel.Tasks.Storage; using P2CModel.Utils; using UtilsLib.Generic; using UtilsLib.PropertyUtils; using UtilsLib.Utills; namespace P2CModel.Nodes
{
    public class CaseNode : BaseContainerNode
    {
        private const int ERROR_FILE_NOT_FOUND = 2;
        private Case _case;
        /// <summary>
        /// Maps short property keys to localized header text. It is filled by FillPropertyBag, and
        /// the indexer and both property handlers depend on it.
        /// </summary>
        private Dictionary<string, string> rs;
        private PropertyBag propertyBag = new PropertyBag();
        /// <summary>
        /// Mount points already removed from the tree whose provider records stay in place until
        /// Save deletes them. The list is locked on every access.
        /// </summary>
        private List<MountPointNode> mountPointsToDelete = new List<MountPointNode>();

        /// <summary>
        /// Events are subscribed before FillPropertyBag and ReMountEvidences run. Dispose removes
        /// the same three handlers.
        /// </summary>
        public CaseNode(Case _case) : base(null) { this._case = _case; Model.Model.MainModel.PropertyCaseChanged += OnSetPopertyVaule; propertyBag.SetValue += propertyBag_SetValue; propertyBag.GetValue += propertyBag_GetValue; FillPropertyBag(); ReMountEvidences(); }
        public Case Case { get { return _case; } }
        protected override IReader CreateReader() { return null; }
        /// <summary>
        /// While the node is not disposed, only the resources of its children are released. The
        /// base implementation runs only after disposal.
        /// </summary>
        internal override void FreeResources() { if (!disposed) foreach (BaseContainerNode node in nodes) node.FreeResources(); else base.FreeResources(); }
        /// <summary>
        /// The propertyBag null check makes a second Dispose call skip the unsubscribe step.
        /// </summary>
        public override void Dispose() { base.Dispose(); if (propertyBag != null) { Model.Model.MainModel.PropertyCaseChanged -= OnSetPopertyVaule; propertyBag.SetValue -= propertyBag_SetValue; propertyBag.GetValue -= propertyBag_GetValue; propertyBag.Properties.Clear(); propertyBag = null; } }
        public override NodeCategory Category { get { return NodeCategory.Case; } } public override string IconName { get { return "case"; } } public override string Name { get { return _case.Info.CaseName; } }
        protected override PropertyBag PropertyBag { get { return propertyBag; } }
        /// <summary>
        /// Returns the localized header for a short key, or the key itself when the resources lack
        /// it. For example, this["Fax"] yields "Fax" if no header is found.
        /// </summary>
        private string this[string name] { get { string val; if (!rs.TryGetValue(name, out val)) val = name; return val; } }
        private void FillPropertyBag()
        {
            rs = resourceManager.GetAllHeaders("Nodes.CaseNode.Properties.");
            propertyBag.Properties.Add(new PropertySpec(this["Name"], typeof(string), this["Category.CaseInfo"]));
            propertyBag.Properties.Add(new PropertySpec(this["Investigator"], typeof(string), this["Category.CaseInfo"]));
            propertyBag.Properties.Add(new PropertySpec(this["Description"], typeof(string), this["Category.CaseInfo"]));
            propertyBag.Properties.Add(new PropertySpec(this["Address"], typeof(string), this["Category.AdditionalInfo"]));
            propertyBag.Properties.Add(new PropertySpec(this["AgencyCompany"], typeof(string), this["Category.AdditionalInfo"]));
            propertyBag.Properties.Add(new PropertySpec(this["Comments"], typeof(string), this["Category.AdditionalInfo"]));
            propertyBag.Properties.Add(new PropertySpec(this["Email"], typeof(string), this["Category.AdditionalInfo"]));
            propertyBag.Properties.Add(new PropertySpec(this["Fax"], typeof(string), this["Category.AdditionalInfo"]));
            propertyBag.Properties.Add(new PropertySpec(this["Phone"], typeof(string), this["Category.AdditionalInfo"]));
            // Every property is marked read-only, so the grid cannot edit values directly. Changes
            // arrive through OnSetPopertyVaule from the model's PropertyCaseChanged event.
            foreach (PropertySpec property in propertyBag.Properties) { property.Attributes = new Attribute[] { new ReadOnlyAttribute(true) }; }
        }
        private void propertyBag_GetValue(object sender, PropertySpecEventArgs e)
        {
            string propertyName = e.Property.Name;
            // Properties are matched by their localized display text, not by a fixed id. If two
            // headers had the same text, the first matching branch would win.
            if (propertyName == this["Name"]) e.Value = _case.Info.CaseName;
            else if (propertyName == this["Investigator"]) e.Value = _case.Info.InvestigatorName;
            else if (propertyName == this["Description"]) e.Value = _case.Info.CaseDescription;
            else if (propertyName == this["Address"]) e.Value = _case.Info.Address;
            else if (propertyName == this["AgencyCompany"]) e.Value = _case.Info.AgencyCompany;
            else if (propertyName == this["Comments"]) e.Value = _case.Info.Comments;
            else if (propertyName == this["Email"]) e.Value = _case.Info.Email;
            else if (propertyName == this["Fax"]) e.Value = _case.Info.Fax;
            else if (propertyName == this["Phone"]) e.Value = _case.Info.Phone;
        }

        /// <summary>
        /// Shared by the model's PropertyCaseChanged event and the property bag's SetValue. An
        /// unknown name changes no field but still reaches SetChanged, so the case is marked
        /// modified anyway.
        /// </summary>
        private void OnSetPopertyVaule(string name, string value)
        {
            // Failures are passed to the model's exception handler and not rethrown to the event
            // raiser.
            try
            {
                if (name == this["Name"]) _case.Info.CaseName = value;
                else if (name == this["Investigator"]) _case.Info.InvestigatorName = value;
                else if (name == this["Description"]) _case.Info.CaseDescription = value;
                else if (name == this["Address"]) _case.Info.Address = value;
                else if (name == this["AgencyCompany"]) _case.Info.AgencyCompany = value;
                else if (name == this["Comments"]) _case.Info.Comments = value;
                else if (name == this["Email"]) _case.Info.Email = value;
                else if (name == this["Fax"]) _case.Info.Fax = value;
                else if (name == this["Phone"]) _case.Info.Phone = value;
                _case.SetChanged(true);
            }
            catch (Exception ex) { Model.Model.MainModel.OnProcessException(ex); }
        }

        /// <summary>
        /// The value is cast to string before OnSetPopertyVaule is entered, so this cast is not
        /// inside that method's try block.
        /// </summary>
        private void propertyBag_SetValue(object sender, PropertySpecEventArgs e) { OnSetPopertyVaule(e.Property.Name, (string)e.Value); }

        /// <summary>
        /// Rebuilds the child mount points from the provider's saved records, after first running
        /// the base FreeResources. Each saved record is mounted in restoring mode with its stored
        /// context parameters and id.
        /// </summary>
        public void ReMountEvidences()
        {
            base.FreeResources();
            try
            {
                // The inner try blocks keep one failing mount point from stopping the rest. A
                // failure in GetMountPoints itself is caught by the outer handler.
                foreach (MountPoint mp in _case.Provider.GetMountPoints())
                {
                    try
                    {
                        // The connection is disposed when this block ends, after the node has been
                        // built and its id set.
                        using (var connection = Model.Model.MainModel.ConnectionManager.GetConnection(mp.Address, mp.Port))
                        {
                            try
                            {
                                ObjectRef<MountPointNode> newMountPoint = new ObjectRef<MountPointNode>(null);
                                TryMountPoint(newMountPoint, mp.Source, mp.Name, (MountSourceType)mp.SourceType, mp.PluginId, connection, mp.ContextParams, true, mp.Id);
                                newMountPoint.Value.SetSaved(true);
                                newMountPoint.Value.SetId(mp.Id);
                                // If the mount collected new parameters, they are written back to
                                // the provider immediately, so the stored record matches the live
                                // node.
                                if (newMountPoint.Value.LastMountGotParameters)
                                {
                                    _case.Provider.UpdateMountPointParams(mp.Id, newMountPoint.Value.EvidenceContextData.GetSerializedString());
                                }
                            }
                            catch (InterruptedException) { }
                            catch (OpenFailedException ex) { Model.Model.MainModel.OnProcessException(ex); }
                            catch (NotSupportedNativeException ex)
                            {
                                // The message template is filled with the source path of the mount
                                // point that failed.
                                string message = string.Format(Model.Model.MainModel.ResourceManager.GetMessage("Exception.MountFailedZeroResult"), mp.Source);
                                Model.Model.MainModel.OnProcessException(new Exception(message, ex));
                            }
                            catch (BaseNativeException ex)
                            {
                                string message = ex.Message;
                                if (ex is NotSupportedNativeException) message = Model.Model.MainModel.ResourceManager.GetMessage("EvidenceOpenFailed");
                                Model.Model.MainModel.OnProcessException(new Exception(string.Format(Model.Model.MainModel.ResourceManager.GetMessage("Exception.AddingEvidenceFailed"), mp.Source, message), ex));
                            }
                        }
                    }
                    catch (Exception ex) { Model.Model.MainModel.OnProcessException(ex); }
                }
            }
            catch (Exception ex) { Model.Model.MainModel.OnProcessException(ex); }
        }

        public override void Clear() { FreeResources(); }

        /// <summary>
        /// Uses an exact, case-sensitive comparison against MountPointNode children only. When
        /// there are no children, it returns true.
        /// </summary>
        public bool CheckUniqueMapName(string mapName)
        {
            lock (nodes)
            {
                foreach (INode node in nodes)
                {
                    MountPointNode mpn = node as MountPointNode;
                    if (mpn != null && mpn.Name == mapName) return false;
                }
                return true;
            }
        }

        private object getEvidenceLock = new object();
        /// <summary>
        /// Asks the model for a display name through a reference holder that starts as an empty
        /// string. TryMountPoint treats a null result as cancellation.
        /// </summary>
        private void GetEvidenceName(string name, out string outName)
        {
            ObjectRef<string> outNameRef = new ObjectRef<string>("");
            Model.Model.MainModel.OnGetEvidenceName(name, outNameRef);
            outName = outNameRef.Value;
        }
        
        /// <summary>
        /// Mounts a new source in non-restoring mode with id -1, then stores the provider's new id
        /// on the node. Missing context data is saved as an empty string. Exceptions from
        /// TryMountPoint reach the caller.
        /// </summary>
        public void CreateMountPoint(string source, string mapName, MountSourceType mountSourceType, string address, int port, string pluginId, ObjectRef<MountPointNode> newMountPoint)
        {
            using (Connection connection = Model.Model.MainModel.ConnectionManager.GetConnection(address, port))
            {
                TryMountPoint(newMountPoint, source, mapName, mountSourceType, pluginId, connection, null, false, -1);
                var mp = newMountPoint.Value;
                mp.SetId(_case.Provider.AddMountPoint(mp.Name, mp.RelelativeSource, (int)mp.MountSourceType, mp.PluginId, mp.Connection.IpAddress, mp.Connection.Port, mp.EvidenceContextData != null ? mp.EvidenceContextData.GetSerializedString() : ""));
                _case.SetChanged(true);
            }
        }

        /// <summary>
        /// Paths that start with the four-character marker \\?\ are stored relative to the case.
        /// The marker is removed and the rest is rebuilt against the case path. Any other path, or
        /// null, is returned unchanged.
        /// </summary>
        public string GetRealSourcePath(string path) 
        {
            if (path == null) return path;
            if (!path.StartsWith("\\\\?\\")) return path;
            return RelativePathsBuilder.RestoreFullPath(_case.Path, path.Substring(4));
        }

        /// <summary>
        /// Makes a path case-relative only when the case lives on a UNC share and the path is on
        /// the same server and share. Paths already carrying the marker are returned unchanged.
        /// </summary>
        public string GetRelelativeSourcePath(string path)
        {
            if (path == null) return path;
            if (path.StartsWith("\\\\?\\")) return path;
            // The search starts at index 2 to skip the leading two backslashes. For a case path of
            // \\srv\share\cases\c1, this finds the backslash after "srv" at index 5.
            int index = _case.Path.IndexOf('\\', 2); if (index == -1 || !_case.Path.StartsWith("\\\\")) return path;
            // Continuing the example, the search starts at 6 and finds the backslash after "share"
            // at 11. A share with no trailing separator ends the conversion.
            index = index + 1; index = _case.Path.IndexOf('\\', index); if (index == -1) return path;
            // Continuing the example, this gives "\\SRV\SHARE\". The prefix test that follows
            // ignores case because both sides are upper-cased.
            var firstPart = _case.Path.Substring(0, index + 1).ToUpper();
            if (!(path.ToUpper().StartsWith(firstPart))) return path;
            return "\\\\?\\" + RelativePathsBuilder.GetUniqueReminder(_case.Path, path);
        }

        private void TryChangeEvidenceSource(MountPointNode node)
        {
            Model.Model.MainModel.OnUpdateEvidenceSource(node);
        }

        /// <summary>
        /// Builds a MountPointNode, adds it to the children and hands it back through
        /// newMountPoint. In restoring mode, some failures still produce an unmounted placeholder
        /// that keeps the saved id, so the record is not lost. New mounts rethrow those failures
        /// instead.
        /// </summary>
        private void TryMountPoint(ObjectRef<MountPointNode> newMountPoint, string source, string mapName, MountSourceType mountSourceType, string pluginId, Connection connection, string contextParameters, bool restoringMode, int mountPointId)
        {
            source = GetRealSourcePath(source);
            MountPointNode node = null;

            bool? inHome = false;
            bool canBeMounted = false; 
            // PAPFolderPath sources skip the CanBeMounted probe and are always treated as
            // mountable.
            if (mountSourceType == MountSourceType.PAPFolderPath) canBeMounted = true;
            else
            {
                try { canBeMounted = MountPointNode.CanBeMounted(connection, source, pluginId, mountSourceType); }
                catch (Win32FailNativeException ex) 
                { 
                    // A Win32 failure while restoring is logged as a warning. A placeholder node
                    // is built and the model is asked for a new source, and canBeMounted stays
                    // false.
                    if (!(restoringMode))
                    {
                        throw;
                    }
                    else
                    {
                        System.Diagnostics.Trace.WriteLine(string.Format("Bad source: \"{0}\" - {1}", source, ex.Message), Model.Model.MainModel.ResourceManager.GetHeader("Warning"));
                        node = new MountPointNode(this, mapName, connection, contextParameters);
                        node.SetMountPointParams(source, mountSourceType, pluginId);
                        node.SetId(mountPointId);
                        TryChangeEvidenceSource(node);
                    }
                }
                catch (NotFoundException ex) 
                {
                    // A NotFoundException is turned into a placeholder only when restoring and the
                    // trial manager reports the plugin as forbidden. Otherwise it is rethrown.
                    inHome = Model.Model.MainModel.ConnectionManager.TrialManager.IsForbiddenPlugin(pluginId); 
                    if (!(inHome == true && restoringMode)) throw;
                    else
                    {
                        node = new MountPointNode(this, mapName, connection, contextParameters);
                        node.SetMountPointParams(source, mountSourceType, pluginId);
                        node.SetId(mountPointId);
                        Model.Model.MainModel.OnProcessException(new Exception(string.Format(Model.Model.MainModel.ResourceManager.GetMessage("EvidenceTypeIsNotSupportedInDemoMessage"), node.Source), ex));
                    }
                }
            }

            if (canBeMounted)
            {
                // With no map name, the user-facing name prompt and the uniqueness check run under
                // getEvidenceLock, one caller at a time.
                if (mapName == null || mapName == "")
                {
                    lock (getEvidenceLock)
                    {
                        string evidenceName; GetEvidenceName(source, out evidenceName);
                        if (evidenceName == null) throw new InterruptedException(IntPtr.Zero);
                        if (!CheckUniqueMapName(evidenceName)) throw new MountPointNode.MountPointAlreadyExistsException();
                        mapName = evidenceName;
                    }
                }

                node = new MountPointNode(this, mapName, connection, contextParameters);
                // When restoring a FolderDrive that reports NotSupported, the node is kept with
                // its saved id and the model is asked for a new source. In every other case the
                // exception propagates and the node is not added.
                try { node.Mount(source, mountSourceType, pluginId); }
                catch (NotSupportedNativeException) { if (MountSourceType.FolderDrive == mountSourceType && restoringMode == true) { node.SetId(mountPointId); TryChangeEvidenceSource(node); } else throw; }
            }

            else if (!canBeMounted && !restoringMode)
            {
                // A new mount that cannot be mounted fails here. CreateMountPoint passes this
                // exception to its caller.
                throw new NotSupportedNativeException(IntPtr.Zero); 
            }
            else if (node == null)
            {
                // This is reached only when restoring and no placeholder was built in a catch
                // block above.
                node = new MountPointNode(this, mapName, connection, contextParameters);
                node.SetMountPointParams(source, mountSourceType, pluginId);
                node.SetId(mountPointId);
                TryChangeEvidenceSource(node);
            }

            // When canBeMounted is false while restoring and no exception was caught, a
            // placeholder node with the saved id is added, as for a bad source.
            lock (nodes) nodes.Add(node);
            // Callers in this class always pass a holder, but a null holder is tolerated.
            if (newMountPoint != null) newMountPoint.Value = node;
            OnUpdate();
        }

        /// <summary>
        /// Finds the bookmarks whose URL starts with the mount point's URL, using a plain string
        /// prefix test.
        /// </summary>
        public List<Bookmark> AssociatedBookmarks(MountPointNode mountPointNode)
        {
            List<Bookmark> list = new List<Bookmark>();
            foreach (Bookmark bookmark in _case.Provider.GetAllBookmarks())
            {
                if (bookmark.URL.StartsWith(mountPointNode.URL)) list.Add(bookmark);
            }
            return list;
        }

        public void DeleteBookmarks(List<Bookmark> evidenceBookmarks)
        {
            // Bookmarks are deleted from the provider one at a time by id. The bookmark folder
            // tree is then told to reread its contents.
            foreach (Bookmark note in evidenceBookmarks) { _case.Provider.DeleteBookmark(note.Id); }
            _case.RootBookmarkFolderNode.BeginReRead();
        }

        /// <summary>
        /// Removes the node from the tree now but queues the provider deletion for Save. A
        /// clear-index task is queued while nodes is still locked, before the node is removed. The
        /// node is disposed only after OnRemove has notified listeners.
        /// </summary>
        public void DeleteMountPoint(MountPointNode mountPointNode)
        {
            lock (mountPointsToDelete) mountPointsToDelete.Add(mountPointNode);
            lock (nodes) { ClearIndex(mountPointNode); nodes.Remove(mountPointNode); }
            _case.SetChanged(true); OnRemove(mountPointNode); mountPointNode.Dispose();
            Model.Model.MainModel.NeedCheckCaseHasIndexedFiles();
            Model.Model.MainModel.OnEvidenceDeleted(mountPointNode);
        }

        public void UpdateMountPointSource(MountPointNode mountPointNode, string source) 
        {
            // The provider receives the node's Source property after SetSource, not the raw
            // argument.
            mountPointNode.SetSource(source);
            _case.Provider.UpdateMountPointSource(mountPointNode.Id, mountPointNode.Source);
            _case.SetChanged(true);
        }

        internal void MountPointDisconnected(MountPointNode mountPointNode)
        {
            try
            {
                // Only the node is removed and disposed here; its provider record is left as it
                // is. Save later deletes provider records that have no matching child node.
                lock (nodes) { nodes.Remove(mountPointNode); mountPointNode.Dispose(); }
            }
            finally { OnUpdate(); }
        }

        internal void ClearIndex(MountPointNode mountPointNode)
        {
            // A clear-index task is queued only when the mount point has a storage child. The task
            // targets that storage URL inside the case's index folder.
            INode storage = NodeUtils.GetStorageChild(mountPointNode);
            if (storage != null)
            {
                ClearIndexTask task = new ClearIndexTask(storage, _case.GetIndexFolderPath());
                task.URLs.Add(storage.URL);
                Model.Model.MainModel.TaskPool.Add(task);
            }
        }

        /// <summary>
        /// Runs in two phases. First it flushes queued deletions and the case info. Then it matches
        /// provider records against the live children.
        /// </summary>
        internal void Save()
        {
            bool hashSetsChanged = false;
            lock (mountPointsToDelete) 
            { 
                hashSetsChanged = mountPointsToDelete.Count > 0;
                // ToArray and the List copy below let entries be removed from the collections
                // while they are being looped over.
                foreach (var mpn in mountPointsToDelete.ToArray())
                {
                    foreach (var keyValue in new List<KeyListValuePair>(Case.Info.VfsDetected).ToArray())
                    {
                        // Detected-VFS entries are removed when their key starts with the deleted
                        // mount point's URL.
                        if (keyValue.Key.StartsWith(mpn.URL)) Case.Info.VfsDetected.RemovePair(keyValue);
                    }
                    _case.Provider.DeleteMountPoint(mpn.Id); mountPointsToDelete.Remove(mpn);
                    System.Diagnostics.Trace.WriteLine(string.Format("Evidence \"{0}\" source=\"{1}\" deleted", mpn.Name, mpn.Source));
                }
                // Case info is written on every save, even when nothing was queued for deletion.
                _case.Provider.UpdateCaseInfo(_case.Info);
            }
            // The hashes database is announced as changed whenever at least one mount point was
            // deleted.
            if (hashSetsChanged) Model.Model.MainModel.OnHashesDatabaseChanged();
            
            _case.Provider.SaveAllMountPoints();
            {
                Dictionary<int, MountPoint> DictionaryByIds = new Dictionary<int, MountPoint>();
                // Records are keyed by id, and Dictionary.Add throws if the provider returns two
                // records with the same id.
                foreach (MountPoint mp in _case.Provider.GetMountPoints()) DictionaryByIds.Add(mp.Id, mp);
                lock (nodes)
                {
                    foreach (INode node in nodes)
                    {
                        MountPointNode mpn = node as MountPointNode;
                        if (mpn != null)
                        {
                            string contextParams = mpn.EvidenceContextData != null ? mpn.EvidenceContextData.GetSerializedString() : "";
                            // An id of -1 means the provider never assigned one. Such a node is
                            // only logged and keeps its record out of the match.
                            if (mpn.Id == -1)
                            {
                                System.Diagnostics.Trace.WriteLine(new Exception(string.Format("Evidence \"{0}\" is not saved in case", mpn)), Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Warning"));
                            }
                            else
                            {
                                MountPoint mp = null;
                                if (DictionaryByIds.TryGetValue(mpn.Id, out mp))
                                {
                                    mpn.SetSaved(true);
                                    // Parameters are rewritten only when the serialized string
                                    // differs from the stored one.
                                    if (contextParams != mp.ContextParams)
                                    {
                                        _case.Provider.UpdateMountPointParams(mpn.Id, contextParams);
                                    }
                                    // Each matched record is removed from the map, so whatever is
                                    // left afterwards belongs to no live node.
                                    DictionaryByIds.Remove( mpn.Id);
                                }
                            }
                        }

                    }
                }
                // These leftover records have no matching child node, so they are deleted from the
                // provider.
                foreach (MountPoint mp in DictionaryByIds.Values)
                {
                    _case.Provider.DeleteMountPoint(mp.Id);
                }
                System.Diagnostics.Trace.WriteLine(string.Format(Model.Model.MainModel.ResourceManager.GetMessage("CaseSaved"), _case.Info.CaseName));
            }
        }

        /// <summary>
        /// For each child with nonempty stored parameters, rebuilds context data from the stored
        /// string and merges in the node's current values. The result is written back only when
        /// UpdateSomeContextParameters reports a change.
        /// </summary>
        internal void UpdateContextDataParameters()
        {
            Dictionary<int, MountPoint> DictionaryByIds = new Dictionary<int, MountPoint>();
            foreach (MountPoint mp in _case.Provider.GetMountPoints()) DictionaryByIds.Add(mp.Id, mp);
            lock (nodes)
            {
                foreach (INode node in nodes)
                {
                    MountPointNode mpn = node as MountPointNode;
                    MountPoint mp = null;
                    if (mpn != null && DictionaryByIds.TryGetValue(mpn.Id, out mp) && mp.ContextParams != null && mp.ContextParams != "")
                    {
                        // A failure for one node is reported and does not stop the remaining
                        // nodes.
                        try
                        {
                            EvidenceContextData contextData = EvidenceContextData.Create(mp.ContextParams, _case.Provider);
                            if (contextData.UpdateSomeContextParameters(mpn.EvidenceContextData))
                            {
                                _case.Provider.UpdateMountPointParams(mpn.Id, contextData.GetSerializedString());
                            }
                        }
                        catch (Exception ex) { Model.Model.MainModel.OnProcessException(ex); }
                    }
                }
            }
        }
    }
}
