/*
 * Opens or creates a case database through an IDataProvider and keeps the case's node trees,
 * settings, dirty flag and branched URL list around that provider. The constructor that opens a
 * case may rename the file to .p2c, checks the stored version, asks listeners whether to upgrade,
 * and then registers a trace listener so that Trace output is written as encrypted log records in
 * the same database. Save and SaveAs write the case info and the case node; SaveAs copies the
 * database file and moves the bookmark tree and task pool to the new provider. Dispose tears
 * everything down in a fixed order: tasks, node trees, mount points, trace listener, provider and
 * then global resources. Hash database helpers repair or add attached hash databases and queue
 * index relinking when connected ones are invalid or changed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Nodes;
using P2CModel.Nodes.Hashes;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using P2CModel.Nodes.Types;
using P2CModel.Tasks;
using P2CModel.Utils;
using UtilsLib.Generic;
using static P2CModel.Model.Model;

namespace P2CModel.Model
{
    public class Case : IDisposable, IUserInfoProvider
    {
        /// <summary>
        /// Sends every Trace message into the owning case's log table, so it depends on the case's
        /// Provider being open while it is registered.
        /// </summary>
        public class CaseTraceListener : TraceListener
        {
            /// <summary>
            /// Both category names are read from resources once, when the type is first used, and
            /// are shared by all listeners.
            /// </summary>
            private static string commonCategory = MainModel.ResourceManager.GetHeader("CommonLog.Category.Common");
            private static string errorCategory = MainModel.ResourceManager.GetHeader("CommonLog.Category.Error");

            private Case _case;

            public CaseTraceListener(Case _case)
            {
                this._case = _case;
            }

            public override void Write(string message)
            {
                WriteLine(message, commonCategory);
            }

            public override void WriteLine(string message)
            {
                WriteLine(message, commonCategory);
            }

            public override void Write(string message, string category)
            {
                WriteLine(message, category);
            }

            /// <summary>
            /// All other overloads end here. The message is encrypted before it is stored. If
            /// storing fails, the exception goes only to TextWriterTraceListener instances and is
            /// not passed through Trace, which would call this listener again. Errors from those
            /// listeners are swallowed, so logging never throws.
            /// </summary>
            public override void WriteLine(string message, string category)
            {
                try
                {
                    _case.Provider.AddLogRecord(
                        DateTime.Now, category, LogCryptor.Encrypt(message));
                }
                catch (Exception e)
                {
                    foreach (TraceListener tl in Trace.Listeners)
                    {
                        if (tl is TextWriterTraceListener)
                        {
                            try
                            {
                                tl.WriteLine(e, errorCategory);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Null is ignored. An exception is logged under the error category, and any other
            /// object is logged as its ToString text under the common category.
            /// </summary>
            public override void WriteLine(object o)
            {
                if (o == null)
                {
                    return;
                }
                if (o is Exception)
                {
                    WriteLine(o, errorCategory);
                    return;
                }
                WriteLine(o.ToString());
            }

            /// <summary>
            /// For an exception only its Message is kept: an exception with message "disk full" is
            /// logged as "Exception:", a line break, then "disk full", without stack trace or inner
            /// exceptions.
            /// </summary>
            public override void WriteLine(object o, string category)
            {
                if (o == null)
                {
                    return;
                }
                Exception e = o as Exception;
                if (e != null)
                {
                    WriteLine(String.Format("Exception:\r\n{0}", e.Message), category);
                    return;
                }
                WriteLine(o.ToString(), category);
            }
        }

        /// <summary>
        /// Replaced by UpdateCaseExtansion and SaveAs, and set to null on Dispose or on a failed
        /// open.
        /// </summary>
        private IDataProvider provider;
        private CaseInfo info;
        private readonly CaseSettings caseSettings = new CaseSettings();
        private CaseNode caseNode;
        private BookmarkFolderNode rootBookmarkFolderNode;
        private TypesRootNode typesRootNode;
        private HashesRootNode hashesRootNode;
        /// <summary>
        /// Filled from the provider only when an existing case is opened; a new case starts with an
        /// empty list. The list object itself is used as the lock for every change.
        /// </summary>
        private List<BranchedURL> branchedURLs = new List<BranchedURL>();
        /// <summary>
        /// Read and written only under syncChanged; Save and SaveAs clear it, and SetChanged sets
        /// it.
        /// </summary>
        private bool changed;
        private readonly Object syncChanged = new object();

        /// <summary>
        /// Set once by SetIsClosing and never cleared.
        /// </summary>
        private bool isClosing = false;
        /// <summary>
        /// Kept so Dispose can take the listener off Trace.Listeners before the provider it writes
        /// to is disposed.
        /// </summary>
        private CaseTraceListener caseTraceListener = null;

        /// <summary>
        /// The order matters: the provider is opened and may be reopened after a rename before
        /// anything is read. The version is then checked, and info must be loaded before
        /// ChechVersionConvertor runs. The trace listener is added only after all checks that can
        /// throw, so a case that fails to open leaves no listener behind.
        /// </summary>
        public Case(string path)
        {
            provider = Model.MainModel.DataProviderManager.Open(path);
            // Если это бд EMX, переименовываем в .p2c при открытии
            if (System.IO.Path.GetExtension(path) != ".p2c")
            {
                // The provider is closed, the file is moved and the provider is reopened on the
                // new path, so later calls use the .p2c file.
                UpdateCaseExtansion(path);
            }
            provider.TimeConvertor = Model.MainModel.TimeConvertor;
            info = provider.GetCaseInfo();
            // A version below 2 is refused. The provider is disposed in try and the exception is
            // thrown in finally, so the error is thrown even if disposing fails, though it then
            // replaces the dispose error.
            if (info.Version < 2)
            {
                try
                {
                    provider.Dispose();
                    provider = null;
                }
                finally
                {
                    throw new Exception(String.Format(strWrongVersion, info.Version));
                }
            }
            // When the file's version is older than the provider's database version, listeners of
            // OnCaseUpdating can set cancel.Value to true. The open then stops with
            // CaseUpdateCancelException and no conversion is done.
            if (info.Version < provider.GetDatabaseVersion())
            {
                ObjectRef<bool> cancel = new ObjectRef<bool>(false);
                MainModel.OnCaseUpdating(cancel);
                if (cancel.Value)
                {
                    provider.Dispose();
                    provider = null;
                    throw new CaseUpdateCancelException();
                }
            }

            provider.ChechVersionConvertor(info);

            // A case with no Product value is tagged as P2C. Info is read again so the in-memory
            // copy matches the database.
            if (info.Product == "")
            {
                provider.AddProperty("Product", "P2C");
                info = provider.GetCaseInfo();
            }

            caseTraceListener = new CaseTraceListener(this);
            Trace.Listeners.Add(caseTraceListener);

            try
            {
                // Leftover unsaved mount points are removed on open as well as on Dispose. A
                // failure here is reported but does not stop the case from opening.
                provider.DeleteNotSavedMountPoints();
            }
            catch (Exception ex)
            {
                MainModel.OnProcessException(ex);
            }

            caseNode = new CaseNode(this);
            rootBookmarkFolderNode = new BookmarkFolderNode(null, provider);
            typesRootNode = new TypesRootNode(null);
            branchedURLs = provider.GetBranchedURLs();
            
        }

        /// <summary>
        /// Used only through Create, after the database file exists. Unlike opening, it does no
        /// version check and does not load branched URLs, so that list stays empty.
        /// </summary>
        private Case(string casePath, CaseInfo info)
        {
            provider = Model.MainModel.DataProviderManager.Open(casePath);
            provider.TimeConvertor = Model.MainModel.TimeConvertor;
            // The schema is created before AddCaseInfo, which writes the info record into it.
            provider.CreateNewCase();
            // A new case with no Product value is tagged as P2C, as an opened one is.
            if (info.Product == "")
                info.Product = "P2C";
            provider.AddCaseInfo(info);
            this.info = info;

            caseTraceListener = new CaseTraceListener(this);
            Trace.Listeners.Add(caseTraceListener);

            caseNode = new CaseNode(this);
            rootBookmarkFolderNode = new BookmarkFolderNode(null, provider);
            typesRootNode = new TypesRootNode(null);
        }

        /// <summary>
        /// The database file is created first, then the private constructor fills it and stores
        /// info.
        /// </summary>
        public static Case Create(string path, CaseInfo info)
        {
            Model.MainModel.DataProviderManager.CreateDatabase(path);
            return new Case(path, info);
        }

        /// <summary>
        /// Everything runs inside one try, so an exception in an early step skips the rest and is
        /// only reported through OnProcessException. The task pool is told about the closing before
        /// any node or the provider is disposed. Each field is set to null after disposal, so a
        /// second call, such as the finalizer after an explicit Dispose, finds nothing left to
        /// release.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                try
                {
                    MainModel.TaskPool.ActiveCaseClosing(this);

                    if (typesRootNode != null)
                    {
                        typesRootNode.Dispose();
                        typesRootNode = null;
                    }
                    if (hashesRootNode != null)
                    {
                        hashesRootNode.Dispose();
                        hashesRootNode = null;
                    }
                    if (caseNode != null)
                    {
                        // Context data parameters are updated while the case node is still alive,
                        // just before it is disposed.
                        caseNode.UpdateContextDataParameters();
                        caseNode.Dispose();
                        caseNode = null;
                    }
                    if (rootBookmarkFolderNode != null)
                    {
                        rootBookmarkFolderNode.Dispose();
                        rootBookmarkFolderNode = null;
                    }

                    if (provider != null)
                    {
                        try
                        {
                            provider.DeleteNotSavedMountPoints();
                        }
                        catch (Exception ex)
                        {
                            MainModel.OnProcessException(ex);
                        }

                        // The listener is removed before provider.Dispose, so trace output written
                        // after this point is not sent to a closed provider.
                        if (caseTraceListener != null)
                        {
                            Trace.Listeners.Remove(caseTraceListener);
                        }

                        provider.Dispose();
                        provider = null;
                    }

                    MainModel.ConnectionManager.LocalConnection.IndexProcessor.FreeResorces();

                    MainModel.ConnectionManager.FreeFreeLocalSystemNodes();

                    RefCounterChecker.CheckObjects();
                }
                catch (Exception ex)
                {
                    MainModel.OnProcessException(ex);
                }
            }
            // Two collections with a wait for pending finalizers in between give objects freed by
            // the first pass the chance to finalize and be collected in the second.
            GC.SuppressFinalize(this);

            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Calls the same Dispose path; GC.SuppressFinalize in Dispose stops this from running
        /// after an explicit Dispose.
        /// </summary>
        ~Case()
        {
            Dispose();
        }

        #region IUserInfoProvider Members

        public void SetChangedUserInfo(bool changed)
        {
            SetChanged(changed);
        }

        #endregion

        #region properties

        /// <summary>
        /// Created on first access, not in the constructors, and recreated by a later access after
        /// Dispose has set it to null.
        /// </summary>
        public HashesRootNode HashesRootNode
        {
            get
            {
                if (hashesRootNode == null)
                {
                    hashesRootNode = new HashesRootNode(this);
                }
                return hashesRootNode;
            }
        }

        public CaseInfo Info
        {
            get { return info; }
        }

        public CaseNode CaseNode
        {
            get { return caseNode; }
        }

        public CaseSettings CaseSettings
        {
            get { return caseSettings; }
        }

        public BookmarkFolderNode RootBookmarkFolderNode
        {
            get { return rootBookmarkFolderNode; }
        }

        public TypesRootNode TypesRootNode
        {
            get { return typesRootNode; }
        }

        public IDataProvider Provider
        {
            get { return provider; }
        }

        /// <summary>
        /// Read under the same lock that Save, SaveAs and SetChanged use to write it.
        /// </summary>
        public bool Changed
        {
            get
            {
                lock (syncChanged)
                {
                    return changed;
                }
            }
        }

        /// <summary>
        /// Returns the shared list itself, not a copy; the lock covers only the read of the
        /// reference.
        /// </summary>
        public IEnumerable<BranchedURL> BranchedURLs
        {
            get
            {
                lock (branchedURLs)
                {
                    return branchedURLs;
                }
            }
        }

        public string Path
        {
            get { return provider.DBPath; }
        }

        public bool IsClosing
        {
            get { return isClosing; }
        }

        public string UsersPersonalInfo
        {
            get
            {
                return info.UsersPersonalInfo;
            }
            set
            {
                info.UsersPersonalInfo = value;
            }
        }

        #endregion properties
        public void SetIsClosing()
        {
            isClosing = true;
        }

        /// <summary>
        /// Works in three passes. Attached hashes whose Guid is on the recommended list are pointed
        /// at the recommended path when their own file is missing and the recommended file exists.
        /// Each attached database is then opened to check its type against the default NIST and
        /// Tallevio databases. Finally every entry left in isNotUsed is added as a new attached
        /// hash.
        /// </summary>
        private void CheckRecommendedHashes()
        {
            // A null or empty recommended list leaves isNotUsed empty, so only the default
            // databases can be added later.
            List<HashDatabaseInfo> recommended = RegistryChecker.GetRecommendedHashes();
            Dictionary<string, HashDatabaseInfo> isNotUsed = new Dictionary<string,HashDatabaseInfo>();
            if (recommended != null && recommended.Count > 0)
            {
                foreach (HashDatabaseInfo hash in recommended)
                {
                    // Guids must be unique in the recommended list, because Dictionary.Add throws
                    // on a repeated key.
                    isNotUsed.Add(hash.Guid, hash);
                }
            }
            List<AttachedHash> hashes =  provider.GetAttachedHashes();
            HashDatabaseInfo hdbi;
            foreach (AttachedHash ah in hashes)
            {
                hdbi = null;
                // Matched recommendations are removed from isNotUsed, so they are not attached a
                // second time at the end.
                if (isNotUsed.TryGetValue(ah.Guid, out hdbi))
                {

                    if ((ah.Path != hdbi.Path) && (!File.Exists(ah.Path)) && File.Exists(hdbi.Path))
                    {
                        ah.Path = hdbi.Path;
                        provider.UpdateAttachedHash(ah);
                    }
                    isNotUsed.Remove(ah.Guid);
                }
            }
            // Пытаются открыть недоступные базы, устанавливаем значения по умолчанию
            bool nistFound = false;
            {
                bool wsFound = false;
                foreach (AttachedHash ah in hashes)
                {
                    try
                    {
                        // Открываем ее и если она не доступна, то заменяем на базу по умолчанию
                        using (IDataProvider par = MainModel.DataProviderManager.Open(ah.Path))
                        {
                            bool change = false;
                            HashProperties hp = par.GetHashProperties();
                            // A NIST database whose path differs from the configured default is
                            // reset, and the default is queued for adding. If no default path is
                            // configured, the database is reset and nothing is queued.
                            if (hp.databaseType == DatabaseType.NIST)
                            {
                                nistFound = false;
                                if (RegistryChecker.DefaultNistDatabase.Path.Length > 0)
                                {
                                    nistFound = true;
                                    if (ah.Path != RegistryChecker.DefaultNistDatabase.Path)
                                    {
                                        change = true;
                                        // The indexer is used instead of Add, so queuing a Guid
                                        // that is already present overwrites it rather than
                                        // throwing.
                                        isNotUsed[RegistryChecker.DefaultNistDatabase.Guid] = RegistryChecker.DefaultNistDatabase;
                                    }
                                }
                                else
                                {
                                    change = true;
                                }
                            }
                            else if (hp.databaseType == DatabaseType.WS)
                            {
                                wsFound = false;
                                if (RegistryChecker.DefaultTallevioDatabase.Path.Length > 0)
                                {
                                    wsFound = true;
                                    if (ah.Path != RegistryChecker.DefaultTallevioDatabase.Path)
                                    {
                                        change = true;
                                        isNotUsed[RegistryChecker.DefaultTallevioDatabase.Guid] = RegistryChecker.DefaultTallevioDatabase;
                                    }
                                }
                                else
                                {
                                    change = true;
                                }
                            }
                            // Reset clears both the attached hash record and its external link,
                            // keyed by the same Id.
                            if (change)
                            {
                                provider.ResetAttachedHash(ah.Id);
                                provider.ResetExternalLink(ah.Id);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // If any attached database cannot be opened, both flags are forced true,
                        // so no default NIST or Tallevio connection is added.
                        nistFound = true;
                        wsFound = true;
                        Trace.WriteLine(ex);
                    }
                }
                // если не найдены в прикрепленных, то добавляет в isNotUsed, чтобы добавить подключения по умолчанию
                if (!nistFound)
                {
                    if (RegistryChecker.DefaultNistDatabase.Path.Length > 0)
                    {
                        isNotUsed[RegistryChecker.DefaultNistDatabase.Guid] = RegistryChecker.DefaultNistDatabase;
                    }
                    
                }
                if (!wsFound)
                {
                    if (RegistryChecker.DefaultTallevioDatabase.Path.Length > 0)
                    {
                        isNotUsed[RegistryChecker.DefaultTallevioDatabase.Guid] = RegistryChecker.DefaultTallevioDatabase;
                    }
                }
                // добавляем подключения по умолчанию
                foreach (var item in isNotUsed)
                {
                    // New records start with an empty LastModified value.
                    AttachedHash ah = new AttachedHash();
                    ah.Guid = item.Value.Guid;
                    ah.Path = item.Value.Path;
                    ah.LastModified = "";
                    provider.AddAttachedHash(ah);
                }
            }
        }

        /// <summary>
        /// The first pass disables and denies every connected database that is not valid, after
        /// listeners of OnFoundNotValidHashes have seen the list. Relinking is considered only when
        /// the case index has MD5 records, that is when LastIndexMD5Id is above zero. Any exception
        /// is reported and not rethrown.
        /// </summary>
        public void CheckAttachedHashes()
        {
            try
            {
                List<DatabaseRootNode> notValidHashes = new List<DatabaseRootNode>();
                foreach (DatabaseRootNode databaseRootNode in HashesRootNode.Nodes)
                {
                    if (databaseRootNode.IsConnected && (!databaseRootNode.IsValid))
                    {
                        notValidHashes.Add(databaseRootNode);
                    }
                }
                if (notValidHashes.Count > 0)
                {
                    MainModel.OnFoundNotValidHashes(notValidHashes);
                    foreach (DatabaseRootNode databaseRootNode in notValidHashes)
                    {
                        databaseRootNode.DisableProvider();
                        hashesRootNode.DenyHashDatabase(databaseRootNode);
                    }
                }
                HashesRootNode.CheckConnectedWSDatabases();

                if (provider.LastIndexMD5Id() > 0)
                {
                    List<DatabaseRootNode> changedAndValidHashes = new List<DatabaseRootNode>();
                    foreach (DatabaseRootNode databaseRootNode in HashesRootNode.Nodes)
                    {
                        if (databaseRootNode.IsConnected && (!databaseRootNode.IsValid || databaseRootNode.Changed))
                        {
                            changedAndValidHashes.Add(databaseRootNode);
                        }
                    }
                    // The list is passed to the event handlers by reference and its count is
                    // checked again afterwards, so a handler that empties it means no task is
                    // queued.
                    if (changedAndValidHashes.Count > 0)
                    {
                        MainModel.OnFoundChangedHashes(changedAndValidHashes);
                        if (changedAndValidHashes.Count > 0)
                        {
                            // A single IndexLinkingTask in PartialUpdate mode relinks only the
                            // collected databases, not the whole index.
                            MainModel.TaskPool.Add(new ITask[] { new IndexLinkingTask(0, changedAndValidHashes, IndexLinkingTask.LinkingMode.PartialUpdate) });
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                MainModel.OnProcessException(ex);
            }

        }

        /// <summary>
        /// Info and the case node are written and the flag is cleared under one lock, so Changed
        /// never reports false while a save is still half done. The event is raised after the lock
        /// is released.
        /// </summary>
        public void Save()
        {
            lock (syncChanged)
            {
                provider.UpdateCaseInfo(info);
                caseNode.Save();
                changed = false;
            }
            MainModel.OnCaseDataChanged(this);
        }

        /// <summary>
        /// Saving to the current path only saves the case node; it does not write info or clear the
        /// changed flag.
        /// </summary>
        public bool SaveAs(string newPath)
        {
            if (provider.DBPath == newPath)
            {
                caseNode.Save();
                return true;
            }

            bool res = true;

            lock (syncChanged)
            {
                FileInfo fi = new FileInfo(newPath);
                IDataProvider newProvider = null;
                IDataProvider oldProvider = provider;

                try
                {
                    // The target file is deleted and the database file is copied, then the copy is
                    // opened and put in place of the old provider. The bookmark tree and task pool
                    // are switched to it, so later writes go to the copy.
                    if (fi.Exists)
                    {
                        fi.Delete();                                                
                    }                    
                    File.Copy(oldProvider.DBPath, newPath, true);
                    newProvider = MainModel.DataProviderManager.Open(newPath);
                    provider = newProvider;
                    rootBookmarkFolderNode.UpdateProvider(provider);
                    MainModel.TaskPool.UpdateProvider(provider);
                }
                catch
                {
                    // The old provider is restored only if the new one was opened; in every
                    // failure case the copied file is removed and the original exception is thrown
                    // again.
                    if (newProvider != null)
                    {
                        provider = oldProvider;
                        try
                        {
                            rootBookmarkFolderNode.UpdateProvider(oldProvider);
                            MainModel.TaskPool.UpdateProvider(oldProvider);
                        }
                        catch
                        {
                        }
                        newProvider.Dispose();
                    }                    
                    res = false;
                    try
                    {
                        if (fi.Exists)
                        {
                            fi.Delete();
                        }
                    }
                    catch
                    {
                    }
                    throw;
                }

                // res can be false only inside the catch block, which always rethrows, so this
                // block runs on every normal path and SaveAs returns true.
                if (res)
                {
                    try
                    {
                        // The copy is always stamped with the P2C product before its info is
                        // written.
                        info.Product = "P2C";
                        provider.UpdateCaseInfo(info);
                        caseNode.Save();
                        changed = false;

                        MainModel.OnCaseDataChanged(this);
                    }
                    finally
                    {
                        // The old provider is closed whether or not writing to the new file
                        // succeeded, after its unsaved mount points are removed.
                        oldProvider.DeleteNotSavedMountPoints();
                        oldProvider.Dispose();
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Any call, including one that clears the flag, also asks the main model to recheck
        /// indexed files and raises OnCaseDataChanged.
        /// </summary>
        public void SetChanged(bool changed)
        {
            lock (syncChanged)
            {
                this.changed = changed;
            }
            MainModel.NeedCheckCaseHasIndexedFiles();
            MainModel.OnCaseDataChanged(this);
        }

        /// <summary>
        /// The Id comes from the provider, so the database row is written before the entry appears
        /// in the in-memory list.
        /// </summary>
        public int AddBranchedURL(string URL, int ParentId)
        {
            BranchedURL b = new BranchedURL();
            b.URL = URL;
            b.ParentId = ParentId;
            b.Id = provider.AddBranchedURL(URL, ParentId);
            lock (branchedURLs)
            {
                branchedURLs.Add(b);
            }
            return b.Id;
        }

        /// <summary>
        /// Each pass removes one in-memory entry whose Id or ParentId equals id and then calls
        /// itself again. This repeats until no such entry is left, because changing a List during
        /// foreach throws. Only direct children are removed this way; grandchildren with another
        /// ParentId stay.
        /// </summary>
        public void RemoveBranchedURLById(int id)
        {
            bool next = false;
            provider.DeleteBranchedURLById(id);
            lock (branchedURLs)
            {
                foreach (BranchedURL b in branchedURLs)
                {
                    if ((b.Id == id) || (b.ParentId == id))
                    {
                        branchedURLs.Remove(b);
                        next = true;
                        break;
                    }
                }
                if (next)
                {
                    RemoveBranchedURLById(id);
                }
            }
        }

        /// <summary>
        /// Only the first entry with the same URL and parent is removed from the list; break ends
        /// the loop before the changed list is enumerated again.
        /// </summary>
        public void RemoveBranchedURL(string url, int parentid)
        {
            provider.DeleteBranchedURL(url, parentid);
            lock (branchedURLs)
            {
                foreach (BranchedURL b in branchedURLs)
                {
                    if ((b.URL == url) && (b.ParentId == parentid))
                    {
                        branchedURLs.Remove(b);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing for a null node. Sorted file updates are stopped before index data is
        /// deleted. The content analysis resource is deleted only when the node has an index
        /// folder; the index folder is then deleted by the node's URL.
        /// </summary>
        public void ClearIndexing(StorageNode storageNode)
        {
            if (storageNode == null)
            {
                return;
            }

            MainModel.OnStopUpdateSortedFiles();
            
            if (storageNode.IndexFolder != null)
            {
                provider.DeleteContentAnalysisResource(storageNode.IndexFolder.Id, storageNode.URLName);
            }
            provider.DeleteIndexFolder(storageNode.URL);

            
            MainModel.NeedCheckCaseHasIndexedFiles();
            // The Types tree and the sorted files lists read their counts and files again.
            MainModel.OnHashesDatabaseChanged();
        }

        /// <summary>
        /// For a case at "D:\cases\alpha.p2c" this returns "D:\cases\alpha_keyword_indexing", a
        /// folder next to the database file.
        /// </summary>
        public string GetIndexFolderPath()
        {
            string casePath = provider.DBPath;
            string caseName = System.IO.Path.GetFileNameWithoutExtension(casePath);                
            string indexDir = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(casePath), caseName + "_keyword_indexing");
            return indexDir;
        }

        /// <summary>
        /// Format text for the exception thrown on versions below 2; {0} receives the stored
        /// version.
        /// </summary>
        private static string strWrongVersion = MainModel.ResourceManager.GetMessage("WrongCaseVersion");

        /// <summary>
        /// Closes the open provider, renames the file to the same name with the .p2c extension, for
        /// example "D:\cases\alpha.db" to "D:\cases\alpha.p2c", and opens a new provider on it.
        /// File.Move throws if a file with the new name already exists.
        /// </summary>
        private void UpdateCaseExtansion(string casePath)
        {
            if (provider != null)
            {
                provider.Dispose();
                provider = null;
            }
            
            string newCasePath = System.IO.Path.ChangeExtension(casePath, ".p2c");
            File.Move(casePath, newCasePath);
            
            provider = MainModel.DataProviderManager.Open(newCasePath);
        }
    }
}
