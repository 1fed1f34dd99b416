/*
 * Builds and manages the list of hash databases attached to a case, and attaches, creates and
 * detaches those databases through the case's data provider. The constructor stores the case and
 * reads at once. The nested reader then turns each attached-hash record into a node, choosing the
 * node type from a deny list kept in this object and from the database type read from the file.
 * Attach and create check the path, then add attached-hash records and may change the default NIST
 * or TalleVio entry in the configuration. Create and detach then clear and re-read the node list
 * so it matches the records.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using UtilsLib.PropertyUtils;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;
using P2CModel.NodesLogic;
using static P2CModel.Model.Model;
using P2CModel.Tasks;

namespace P2CModel.Nodes.Hashes
{
    public class HashesRootNode : BaseContainerNode
    {
        /// <summary>
        /// Reader that rebuilds the child list of a HashesRootNode from the provider's
        /// attached-hash records.
        /// </summary>
        internal class HashesRootNodeReader : BaseContainerNodeReader
        {
            public HashesRootNodeReader(BaseContainerNode node) : base(node) { }

            /// <summary>
            /// Lists the databases attached to the case: a TalleVio one, an NSRL or hash set one, or,
            /// when it was denied or can't be opened, a disconnected one.
            /// </summary>
            protected override void ReadNodes()
            {
                HashesRootNode rootNode = (HashesRootNode)node;
                // Clearing first makes every read a full replacement, so each attached record
                // yields exactly one node.
                rootNode.Nodes.Clear();
                foreach (AttachedHash attachedHash in rootNode.Provider.GetAttachedHashes())
                {
                    // Starts as the disconnected node, so that if a constructor below throws, a
                    // node still stands for this record.
                    DatabaseRootNode database = new WrongDatabase(rootNode, attachedHash);
                    try
                    {
                        // A denied path never has its file opened here and stays a WrongDatabase.
                        if (!rootNode.Denied(attachedHash))
                            database = new TablesRootNode(rootNode, attachedHash);
                        // A TalleVio file is first opened as a plain tables node, and only its
                        // read properties reveal the type. A null HashProperties keeps the tables
                        // node.
                        if (database.HashProperties != null && database.HashProperties.databaseType == DatabaseType.TheTallevio_DB)
                        {
                            // The tables node is being discarded, so its provider is disabled
                            // before the TalleVio node replaces it.
                            database.DisableProvider();
                            database = new TallevioRootNode(rootNode, attachedHash);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures are only traced. The node last assigned is still added below:
                        // WrongDatabase, or the tables node if the TalleVio constructor threw.
                        Trace.WriteLine(ex.Message, strCategoryHashes);
                    }
                    rootNode.Nodes.Add(database);
                }
            }
        }

        /// <summary>
        /// Case whose provider holds the attached-hash records. It is reached through Provider by
        /// the reader and the MakeValid methods.
        /// </summary>
        private Case _case;

        /// <summary>
        /// Localized header used as the trace category for every hash-database message in this
        /// class.
        /// </summary>
        private static string strCategoryHashes = 
                                            resourceManager.GetHeader("Hashes");

        public HashesRootNode(Case _case)
            : base(null)
        {
            this._case = _case;

            // Read runs inside the constructor, so _case must be assigned first because ReadNodes
            // reaches the provider through it.
            Read();
        }

        protected override IReader CreateReader()
        {
            return new HashesRootNodeReader(this);
        }

        public override NodeCategory Category
        {
            get { return NodeCategory.Hashes; }
        }

        public override string Name
        {
            get { return BaseContainerNode.resourceManager.GetHeader("Nodes.HashesRootNode.Name"); }
        }

        public override string URLName
        {
            get { return BaseContainerNode.resourceManager.GetHeader("Nodes.HashesRootNode.URL"); }
        }

        public override string IconName
        {
            get { return "storages"; }
        }

        protected override PropertyBag PropertyBag
        {
            get
            {
                // The root itself exposes no properties.
                return null;
            }
        }

        /// <summary>
        /// Paths whose databases were denied, each mapped to that database's Guid. Denied only
        /// checks whether the path is a key.
        /// </summary>
        private Dictionary<string, string> deniedHashDatabases = new Dictionary<string, string>();

        internal bool Denied(AttachedHash attachedHash)
        {
            string s;
            // Uses the dictionary's default ordinal comparer, so the path must match exactly,
            // including letter case.
            return deniedHashDatabases.TryGetValue(attachedHash.Path, out s);
        }

        internal void DenyHashDatabase(DatabaseRootNode database)
        {
            // Indexer assignment, so denying the same path twice overwrites the Guid instead of
            // throwing.
            deniedHashDatabases[database.AttachedHash.Path] = database.AttachedHash.Guid;
        }

        private bool IsASCIIString(string path)
        {
            int length = path.Length;

            for (int i = 0; i < length; i++)
            {
                // Any UTF-16 code unit of 128 or more fails; for example, a path containing "é"
                // (233) is rejected. An empty path passes.
                if (path[i] >= 128)
                    return false;
            }

            return true;
        }

        public void AttachDatabase(string path)
        {
            // Paths starting with two backslashes or two slashes, such as \\server\share, are
            // refused before any file access.
            if ((path.StartsWith("\\\\")) || (path.StartsWith("//")))
            {
                throw new Exception(
                    MainModel.ResourceManager.GetMessage(
                    "Exception.CannotAttachNetworkHashesDatabase"));
            }

            if (!IsASCIIString(path))
            {
                throw new Exception(
                    MainModel.ResourceManager.GetMessage(
                    "Exception.CannotAttachUnicodeNameHashesDatabase"));
            }

            // Duplicate check against the nodes already read. Because the comparison is exact, a
            // match needs identical case and separators.
            foreach (DatabaseRootNode node in Nodes)
            {
                if (node.AttachedHash.Path == path)
                {
                    throw new Exception(string.Format(
                   MainModel.ResourceManager.GetMessage("Exception.CannotAttachHashesDatabaseAlreadyAttached"),
                    path)); 
                }
            }

            // The using block closes the provider whether the attach completes, returns early or
            // throws.
            using (IDataProvider provider = MainModel.DataProviderManager.Open(path))
            {
                HashProperties properties = provider.GetHashProperties();

                // A non-empty configured path means a default NIST database is already set.
                bool IsNIST = MainModel.Config.DefaultNistDatabase.Path.Length > 0;
                bool IsTallevio = MainModel.Config.DefaultTallevioDatabase.Path.Length > 0;

                // Only NSRL databases touch the default NIST entry. Other types are attached
                // without changing the configuration.
                if (properties.databaseType == DatabaseType.NSRL_HashDB)
                {
                    if (IsNIST)
                    {
                        // If replacing is declined, returning here leaves the old default, the
                        // configuration and the case records unchanged.
                        if (!MainModel.OnIsReplaceDatabase(properties.databaseType))
                            return;

                        // The old default is detached first, which also raises the hash change
                        // events, and only then overwritten in the configuration.
                        DetachDatabase(MainModel.Config.DefaultNistDatabase.Path);
                    }

                    MainModel.Config.DefaultNistDatabase = new HashDatabaseInfo(path, properties.Guid);
                }

                // Adds the record built from the file's properties and path to the case's
                // provider.
                _case.Provider.AddAttachedHash(properties.CreateAttachedHash(path));

                Trace.WriteLine(string.Format("Hash database attached \"{0}\" Guid=\"{1}\"", path, properties.Guid), strCategoryHashes);
            }
        }

        /// <summary>
        /// Creates a new hash database of the given type at path, replacing any existing file, then
        /// attaches it to the case and rebuilds the node list.
        /// </summary>
        public void CreateDatabase(string path, DatabaseType databaseType)
        {
            if ((path.StartsWith("\\\\")) || (path.StartsWith("//")))
            {
                throw new Exception(
                    MainModel.ResourceManager.GetMessage(
                    "Exception.CannotCreateNetworkHashesDatabase"));
            }

            if (!IsASCIIString(path))
            {
                throw new Exception(
                    MainModel.ResourceManager.GetMessage(
                    "Exception.CannotCreateUnicodeNameHashesDatabase"));
            }

            // An existing file is deleted so the database starts empty; otherwise the parent
            // directory is created. Example: for "C:/hashes/new.db" the last separator is at index
            // 9, so dir is "C:/hashes", taken from the unreplaced path.
            if (File.Exists(path))
                File.Delete(path);
            else
            {
                // Assumes a '\\' or '/' in the path. With none, LastIndexOf returns -1 and Substring
                // throws.
                string dir = path.Substring(0, path.Replace('/', '\\').LastIndexOf('\\'));

                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
            }

            // Creates the file first. Each branch below then opens it and builds the schema for
            // the chosen type.
            MainModel.DataProviderManager.CreateDatabase(path);

            // Tallevio databases use their own provider and schema creation. NSRL and HashSet use
            // CreateHashesDatabase. Any other type creates the file but attaches nothing.
            if (databaseType == DatabaseType.TheTallevio_DB)
            {
                // TalleVio uses its own provider: schema, then hash properties, then a read-back
                // whose Guid is attached and stored as the default.
                using (ITalleVioProvider provider = MainModel.DataProviderManager.OpenTallevioDatabase(path))
                {
                    provider.CreateTalleVioDatabase();
                    provider.CreateHashProperties();

                    HashProperties properties = provider.GetHashProperties();

                    _case.Provider.AddAttachedHash(properties.CreateAttachedHash(path));

                    // A created TalleVio database always becomes the configured default, without
                    // the replace prompt that AttachDatabase shows for NIST.
                    MainModel.Config.DefaultTallevioDatabase = new HashDatabaseInfo(path, properties.Guid);

                    Trace.WriteLine(string.Format("TalleVio Hash database created \"{0}\" Guid=\"{1}\"", path, properties.Guid), strCategoryHashes);
                }
            }
            else
                if (databaseType==DatabaseType.NSRL_HashDB)
                {
                    using (IDataProvider provider = MainModel.DataProviderManager.Open(path))
                    {
                        provider.CreateHashesDatabase(databaseType);
                        HashProperties properties = provider.GetHashProperties();

                        _case.Provider.AddAttachedHash(properties.CreateAttachedHash(path));

                        // A created NSRL database likewise becomes the default NIST entry
                        // directly, with no detach of an earlier default.
                        MainModel.Config.DefaultNistDatabase = new HashDatabaseInfo(path, properties.Guid);

                        Trace.WriteLine(string.Format("Default NIST database created \"{0}\" Guid=\"{1}\"", path, properties.Guid), strCategoryHashes);
                    }
                }
                else
                    if (databaseType == DatabaseType.HashSet_DB)
                    {
                        // A hash set is attached but is never made a default.
                        using (IDataProvider provider = MainModel.DataProviderManager.Open(path))
                        {
                            provider.CreateHashesDatabase(databaseType);
                            HashProperties properties = provider.GetHashProperties();

                            _case.Provider.AddAttachedHash(properties.CreateAttachedHash(path));

                            Trace.WriteLine(string.Format("Hash database created \"{0}\" Guid=\"{1}\"", path, properties.Guid), strCategoryHashes);
                        }
                    }

            // Clear then Read rebuilds the nodes from the provider's records so the new database
            // appears.
            Clear();
            Read();
        }

        public void DetachDatabase(string path)
        {
            AttachedHash attachedHash = null;

            // The node list is searched under its lock, and the first node with exactly this path
            // wins.
            lock (nodes)
            {
                foreach (DatabaseRootNode node in nodes)
                {
                    if (node.AttachedHash.Path == path)
                    {
                        attachedHash = node.AttachedHash;
                        break;
                    }
                }
            }

            if (attachedHash != null)
            {
                // Both the attachment and its external links are reset by the record Id.
                _case.Provider.ResetAttachedHash(attachedHash.Id);
                _case.Provider.ResetExternalLink(attachedHash.Id);

                // Rebuilds the node list so the detached database's node disappears.
                Clear();
                Read();

                Trace.WriteLine(string.Format("Hash database detached \"{0}\" Guid=\"{1}\"", path, attachedHash.Guid), strCategoryHashes);
            }

            // These notifications are raised even when no node matched the path.
            MainModel.OnHashesDatabaseChanged();
            MainModel.OnUpdateHashesDatabase(_case);
        }

        public void RelinkAll()
        {
            List<DatabaseRootNode> list = new List<DatabaseRootNode>();

            // Only connected databases are collected for relinking.
            foreach (DatabaseRootNode node in nodes)
            {
                if (node.IsConnected)
                    list.Add(node);
            }

            // When nothing is connected, no task is queued. Otherwise one full-update linking task
            // covers all the collected nodes.
            if (list.Count>0)
                MainModel.TaskPool.Add(new IndexLinkingTask(0, list, IndexLinkingTask.LinkingMode.FullUpdate));
        }

        /// <summary>
        /// Reports true when at least one Tallevio node is both connected and has data.
        /// </summary>
        public void CheckConnectedWSDatabases()
        {
            // Stays false when no TalleVio node exists, so the event is still raised, with false.
            bool IsConnected = false;

            foreach (DatabaseRootNode node in this.Nodes)
            {
                TallevioRootNode wsNode = node as TallevioRootNode;
                if ((wsNode != null) && (wsNode.IsConnected && wsNode.HasData))
                {
                    IsConnected = true;
                    // The first match is enough, so the search stops there.
                    break;
                }
            }

            MainModel.OnTallevioDatabaseChanged(IsConnected);
        }

        /// <summary>
        /// Refreshes each node's hash properties, stores that fresh Guid and last-modified time in
        /// its case record, then calls BeginReRead once after all nodes are done.
        /// </summary>
        public void MakeValid(IEnumerable<DatabaseRootNode> nodes)
        {
            foreach (DatabaseRootNode node in nodes)
            {
                node.UpdateHashProperties();
                Provider.MakeValidAttachedHash(node.AttachedHash.Id, node.HashProperties.Guid, node.HashProperties.LastModified);
            }

            BeginReRead();
        }

        /// <summary>
        /// Same as MakeValid, but keeps the Guid already on record (AttachedHash.Guid) and updates
        /// only the last-modified time.
        /// </summary>
        public void MakeValidLastModified(IEnumerable<DatabaseRootNode> nodes)
        {
            foreach (DatabaseRootNode node in nodes)
            {
                node.UpdateHashProperties();
                Provider.MakeValidAttachedHash(node.AttachedHash.Id, node.AttachedHash.Guid, node.HashProperties.LastModified);
            }

            BeginReRead();
        }

        internal IDataProvider Provider
        {
            get { return _case.Provider; }
        }
    }
}
