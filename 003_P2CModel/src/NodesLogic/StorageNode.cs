/*
 * Builds a tree node from a native storage wrapper and reads its children lazily. The constructor
 * parses the storage's stream buffer into the node's name, id, plugin and flag fields. The nested
 * reader enumerates child storages in batches through a MovableObjectSource and turns each one
 * into a node through the model's factory. It keeps earlier child instances whose URL name comes
 * back, and merges in index-folder data that a second thread loads from the active case's
 * provider. NavigateTillFound starts a read and blocks until a wanted child appears, while
 * DeterminatedRead hands children one by one to a callback without keeping them. Index data
 * becomes read-only property specs under syncIndex, and a reference count carried up the parent
 * chain decides when unnavigated children may be disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Linq;
using P2CModel.NativeWrappers;
using P2CModel.Parsers;
using System.IO;
using System.Drawing.Imaging;
using System.Threading;
using P2CModel.Model;
using P2CModel.PluginContexts;
using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;
using System.Security.Cryptography;
using System.Diagnostics;
using P2CTypes;
using UtilsLib.Generic;
using UtilsLib.PropertyUtils;
using UtilsLib.Utills;
using P2CModel.Utils;
using P2CModel.Nodes.Storage;
using System.ComponentModel;
using System.Globalization;
using P2CModel.Nodes.Types;

namespace P2CModel.NodesLogic
{
    /// <summary>
    /// A node backed by a StorageWrapper. Its children are read by StorageNodeReader, and it keeps
    /// index results for itself and for the folder it stands for. It can also release its native
    /// storage and reopen it later from the parent.
    /// </summary>
    public class StorageNode : CheckableNode, IIndexedFolderNode, IIndexedItemNode, INavigateTillFoundNode, IContextNode, IDeterminatedNode, ICleanableNode
    {
        /// <summary>
        /// Reads the children of one StorageNode. Its flags are guarded by separate locks:
        /// abortReading by synRead, activeMovableSource by synMovableSource, and the stop and
        /// progress flags by the stopReading object. NodesMap is guarded by the nodesMap
        /// dictionary, and the navigation target by the urlNameToFound object.
        /// </summary>
        internal class StorageNodeReader : BaseContainerNodeReader
        {
            #region Fields

            /// <summary>
            /// Set by AbortReading and cleared by PrepareForReading. ReadNodes checks it before
            /// every batch and again before adding index-only children, and throws
            /// AbortReadingException when it is set.
            /// </summary>
            private bool abortReading;
            /// <summary>
            /// The source of the read now running, or null. AbortReading calls AbortRead on it and
            /// sets it to null. ReadNodes checks for null at the top of each batch, so an abort
            /// also ends the batch loop.
            /// </summary>
            private MovableObjectSource activeMovableSource;
            private readonly object synRead = new object();
            private readonly object synMovableSource = new object();
            /// <summary>
            /// Becomes true once a progress event has been let through by CanProgress while no stop
            /// was pending. CanStopRead reports it. It is guarded by the lock on stopReading and
            /// reset by PrepareForReading.
            /// </summary>
            private bool getProgress;
            private EnumObserver enumObserver = new EnumObserver();

            /// <summary>
            /// Maps the last URL segment of each subfolder the case provider knows to its
            /// IndexFolder, and is null when there are none. Entries are removed as read children
            /// claim them, so whatever is left at the end of a read becomes IndexDBOnlyNode
            /// children.
            /// </summary>
            private Dictionary<string, IndexFolder> indexFolderMap;

            private INode navigateTillFoundResult;
            /// <summary>
            /// Tells whether nodesMap reflects the current children. It is cleared whenever a new
            /// read starts, so the next NodesMap call rebuilds the map.
            /// </summary>
            private bool nodesMapFilled;

            /// <summary>
            /// Serves both as the stop flag and as the lock object for it and for getProgress.
            /// StopRead sets it. UpdateIndexMaps returns when it sees the flag, while CanProgress
            /// consumes it and tells the observer to stop.
            /// </summary>
            private readonly ObjectRef<bool> stopReading = new ObjectRef<bool>(false);

            protected StorageNode storageNode;

            private Thread updateIndexMapThread;

            /// <summary>
            /// The URL name a waiting NavigateTillFound call is looking for, or null when no call
            /// is waiting. The object is also the lock that ReadNodes and NavigateTillFound share
            /// for the target and the result.
            /// </summary>
            private readonly ObjectRef<string> urlNameToFound = new ObjectRef<string>(null);

            /// <summary>
            /// Manual-reset event that NavigateTillFound waits on. It is reset when a search
            /// starts. It is set on a match, at the end of every read and on Dispose, so a waiter
            /// cannot block past the end of a read.
            /// </summary>
            protected ManualResetEvent waitNavigateTillFound = new ManualResetEvent(false);

            protected object syncNavigateTillFound = new object();
            private Dictionary<string, StorageNode> nodesMap = new Dictionary<string, StorageNode>();

            #endregion

            #region	.ctor

            /// <summary>
            /// Subscribes the observer's four events to the virtual handlers below. Dispose removes
            /// the same four, so subclasses that override a handler still get it unhooked.
            /// </summary>
            public StorageNodeReader(StorageNode storageNode)
                : base(storageNode)
            {
                this.storageNode = storageNode;
                enumObserver.Progress += enumObserver_Progress;
                enumObserver.ProgressExtended += enumObserver_ProgressExtended;
                enumObserver.Finished += enumObserver_Finished;
                enumObserver.ReadNextFailed += enumObserver_ReadNextFailed;
            }

            #endregion

            /// <summary>
            /// Clears the abort, stop and progress flags. Without this, an earlier AbortReading or
            /// StopRead would end the new read at its first check.
            /// </summary>
            protected override void PrepareForReading()
            {
                lock (synRead)
                {
                    abortReading = false;
                }

                lock (stopReading)
                {
                    stopReading.Value = false;
                    getProgress = false;
                }
            }

            /// <summary>
            /// Sets the abort flag, then stops the index-map thread by setting the stop flag and
            /// joining it. The updater never takes synRead, so joining it while holding that lock
            /// cannot deadlock. Last, it aborts the active source and forgets it.
            /// </summary>
            public override void AbortReading()
            {
                lock (synRead)
                {
                    abortReading = true;
                    StopUpdateIndexMaps();
                }
                lock (synMovableSource)
                {
                    if (activeMovableSource != null)
                    {
                        activeMovableSource.AbortRead();
                        activeMovableSource = null;
                    }
                }
            }

            /// <summary>
            /// Runs the index-map updater on its own thread while the source is read. The finally
            /// block stops it, so no updater thread outlives the read even when reading throws.
            /// </summary>
            protected override void ReadNodes()
            {
                try
                {
                    StartUpdateIndexMaps();
                    ReadNodes(GetReadParams());
                }
                finally
                {
                    StopUpdateIndexMaps();
                }
            }

            #region Abstract

            /// <summary>
            /// Unhooks and disposes the observer, then drops the index map and the cached NodesMap.
            /// After this call, Dispose can be called again safely because each step checks for
            /// null.
            /// </summary>
            public override void Dispose()
            {
                if (enumObserver != null)
                {
                    enumObserver.Progress -= enumObserver_Progress;
                    enumObserver.ProgressExtended -= enumObserver_ProgressExtended;
                    enumObserver.Finished -= enumObserver_Finished;
                    enumObserver.ReadNextFailed -= enumObserver_ReadNextFailed;
                    enumObserver.Dispose();
                    enumObserver = null;
                }
                if (indexFolderMap != null)
                {
                    indexFolderMap.Clear();
                    indexFolderMap = null;
                }
                nodesMap.Clear();
                nodesMapFilled = false;
                // This reader reads no more, so a NavigateTillFound still waiting on it returns.
                waitNavigateTillFound.Set();
            }

            public bool NodesMapFilled
            {
                get
                {
                    lock (nodesMap)
                    {
                        return nodesMapFilled;
                    }
                }
            }

            /// <summary>
            /// Builds the name-to-node map the first time it is asked for after a read starts, from
            /// the StorageNode children present at that moment. It locks nodesMap and then
            /// node.Nodes. The key is Name, not URLName, so with two children of the same name the
            /// later one wins. The live dictionary is returned, not a copy.
            /// </summary>
            public Dictionary<string, StorageNode> NodesMap
            {
                get
                {
                    lock (nodesMap)
                    {
                        if (!nodesMapFilled)
                        {
                            nodesMap.Clear();
                            lock (node.Nodes)
                            {
                                foreach (INode node1 in node.Nodes)
                                {
                                    StorageNode childNode = node1 as StorageNode;
                                    if (childNode != null)
                                        nodesMap[childNode.Name] = childNode;
                                }
                            }
                            nodesMapFilled = true;
                        }
                        return nodesMap;
                    }
                }
            }

            /// <summary>
            /// Stops any updater still running before starting a new one, so each reader has at
            /// most one updater thread.
            /// </summary>
            protected void StartUpdateIndexMaps()
            {
                StopUpdateIndexMaps();
                updateIndexMapThread = new Thread(UpdateIndexMaps);
                updateIndexMapThread.Start();
            }

            /// <summary>
            /// Sets the stop flag and waits for the updater to end. The updater checks the flag
            /// once per subfolder, so the join waits at most for the provider call in progress. The
            /// flag stays set until PrepareForReading or CanProgress clears it.
            /// </summary>
            private void StopUpdateIndexMaps()
            {
                if ((updateIndexMapThread != null) && (updateIndexMapThread.IsAlive))
                {
                    StopRead();
                    updateIndexMapThread.Join();
                }
            }

            /// <summary>
            /// Parameters handed to GetMoveableObjectSource as its sourceParameters. The base
            /// returns null, and subclasses can override this to pass their own.
            /// </summary>
            protected virtual byte[] GetReadParams()
            {
                return null;
            }

            protected virtual void BeforeReadStorages()
            {
            }

            /// <summary>
            /// Moves every StorageNode child into the map under its URLName and empties Nodes, so
            /// ReadNodes can reuse those instances. Children that are not StorageNodes are dropped
            /// from Nodes without being disposed. Dictionary.Add throws if two children share a
            /// URLName.
            /// </summary>
            protected virtual void PreparePrevNodes(Dictionary<string, StorageNode> prevNodesMap)
            {
                lock (node.Nodes)
                {
                    foreach (INode prevNode in node.Nodes)
                    {
                        StorageNode strNode = prevNode as StorageNode;
                        if (strNode != null)
                            prevNodesMap.Add(prevNode.URLName, strNode);
                    }
                    node.Nodes.Clear();
                }
            }

            /// <summary>
            /// Disposes the earlier children that the new read did not return again. Reused ones
            /// were removed from the map while reading, so only vanished children are left here.
            /// </summary>
            protected virtual void CheckPrevNodes(Dictionary<string, StorageNode> prevNodesMap)
            {
                foreach (INode prevNode in prevNodesMap.Values)
                {
                    prevNode.Dispose();
                }
            }

            /// <summary>
            /// Reads all children in batches of 100. It first moves the old children aside, opens a
            /// source on the node's connection and publishes that source for AbortReading. Each
            /// storage then becomes a node, or reuses the earlier node with the same URL name,
            /// picks up its index folder and is added per batch. At the end it adds index-only
            /// nodes for folders that were never read. The outer finally releases any
            /// NavigateTillFound waiter, disposes vanished children and raises OnReadFinished.
            /// </summary>
            protected virtual void ReadNodes(byte[] sourceParameters)
            {
                Dictionary<string, StorageNode> prevNodesMap = new Dictionary<string, StorageNode>();
                try
                {
                    // The outer finally still runs on this return. It disposes nothing because the
                    // map is still empty, and it skips OnReadFinished because the node is
                    // disposed.
                    if (node.IsDisposed)
                        return;

                    PreparePrevNodes(prevNodesMap);


                    string sourceStream = null;
                    // A node without its own connection reads through the model's local
                    // connection.
                    Connection con = storageNode.Connection;
                    if (con == null)
                        con = Model.Model.MainModel.ConnectionManager.LocalConnection;

                    using (MovableObjectSource mos = con.StorageProcessor.GetMoveableObjectSource(storageNode.UserContext, storageNode.Storage, enumObserver, sourceParameters, ref sourceStream, node.URL))
                    {
                        try
                        {
                            #region Make acitive mos and navigate

                            // Publishes the source under its lock so that AbortReading, called
                            // from another thread, can abort it.
                            lock (synMovableSource)
                            {
                                activeMovableSource = mos;
                            }
                            node.OnResetChilds();

                            BeforeReadStorages();

                            // A new read invalidates the cached name map, so NodesMap rebuilds it
                            // from the new children.
                            nodesMap.Clear();
                            nodesMapFilled = false;

                            // With the base PreparePrevNodes, Nodes is empty at this point. A
                            // match here is therefore only possible for children that an override
                            // keeps or that BeforeReadStorages adds. Such a match wakes
                            // NavigateTillFound before any batch is read.
                            lock (urlNameToFound)
                            {
                                if (urlNameToFound.Value != null)
                                {
                                    lock (node.Nodes)
                                    {
                                        foreach (INode child in node.Nodes)
                                        {
                                            if (child.URLName == urlNameToFound.Value)
                                            {
                                                navigateTillFoundResult = child;
                                                waitNavigateTillFound.Set();
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            #endregion

                            #region Run Reading

                            // One pass per batch. The loop ends on disposal, on abort of the
                            // source, when a batch reports the end, or on an exception.
                            while (!node.IsDisposed)
                            {
                                lock (synMovableSource)
                                {
                                    // AbortReading sets the source to null, so the loop stops
                                    // before asking for another batch.
                                    if (activeMovableSource == null)
                                        break;
                                }
                                bool readIsFinished = true;
                                INodeCollection nodes = new INodeCollection();
                                List<StorageWrapper> storages = null;
                                try
                                {
                                    lock (synRead)
                                    {
                                        if (abortReading)
                                            throw new AbortReadingException();
                                    }
                                    // pauseAbort, which comes from the base reader, is reset for
                                    // the span of each batch. It is set again in the inner
                                    // finally, even when the batch throws.
                                    pauseAbort.Reset();
                                    // Asks for up to 100 storages. A null answer means there are
                                    // no more.
                                    storages = mos.ReadNext(100);
                                    if (storages == null)
                                    {
                                        readIsFinished = true;
                                    }
                                    else
                                    {
                                        foreach (StorageWrapper storage in storages)
                                        {
                                            if (node.IsDisposed)
                                                return;

                                            // The factory picks the node type from the storage
                                            // type. A node that refuses to be built is disposed
                                            // and skipped.
                                            var childNode = Model.Model.MainModel.StorageNodeFactory.CreateNode(storage.StorageType, storageNode, storage);
                                            if (!childNode.AcceptBuildNode)
                                            {
                                                childNode.Dispose();
                                                continue;
                                            }
                                            if (sourceStream != null)
                                                childNode.SetAsStreamResult(sourceStream);
                                            childNode.EndInit();
                                            StorageNode prevStorageNode;
                                            // When the earlier read had a child with this URL
                                            // name, the fresh node is dropped and the old instance
                                            // is kept with its own state and children. Navigated
                                            // is reset, and the entry is removed so CheckPrevNodes
                                            // will not dispose it.
                                            if (prevNodesMap.TryGetValue(childNode.URLName, out prevStorageNode))
                                            {
                                                childNode.Dispose();
                                                childNode = prevStorageNode;
                                                childNode.Navigated = false;
                                                prevNodesMap.Remove(prevStorageNode.URLName);
                                            }
                                            // Waits for the updater before the first merge, so
                                            // indexFolderMap is complete when children look
                                            // themselves up. Once the thread has ended IsAlive is
                                            // false, so later children skip the join.
                                            if ((updateIndexMapThread != null) && (updateIndexMapThread.IsAlive))
                                                updateIndexMapThread.Join();

                                            // Gives the child its index folder, if one is known,
                                            // and takes that folder out of the missing list.
                                            MergeIndexingWhileReading(childNode);

                                            nodes.Add(childNode);

                                            // On the wanted child, the batch so far is flushed
                                            // into Nodes, and OnAddedChilds gets a clone before
                                            // nodes is cleared. The waiting NavigateTillFound thus
                                            // finds the child in Nodes when it wakes. Children
                                            // after it in the same batch collect in nodes again.
                                            lock (urlNameToFound)
                                            {
                                                if (childNode.URLName == urlNameToFound.Value)
                                                {
                                                    navigateTillFoundResult = childNode;
                                                    lock (node.Nodes)
                                                    {
                                                        node.Nodes.AddRange(nodes);
                                                    }
                                                    node.OnAddedChilds(nodes.Clone());
                                                    nodes.Clear();
                                                    waitNavigateTillFound.Set();
                                                }
                                            }
                                        }

                                        // A full batch means more may follow. For 250 storages the
                                        // batches are 100, 100 and 50, and the third ends the
                                        // loop. For exactly 200, the third call returns null or an
                                        // empty list, and both end it.
                                        readIsFinished = storages.Count != 100;
                                        // Setting storages to null keeps the finally block from
                                        // disposing wrappers that now belong to the child nodes.
                                        // The finally only disposes wrappers when the batch was
                                        // cut short by an exception.
                                        storages.Clear();
                                        storages = null;
                                    }

                                    // The batch goes into Nodes under its lock, and OnAddedChilds
                                    // is raised afterwards outside the lock. That event is raised
                                    // even when the batch added nothing.
                                    if (nodes.Count > 0)
                                        lock (node.Nodes)
                                        {
                                            node.Nodes.AddRange(nodes);
                                        }
                                }
                                finally
                                {
                                    if (storages != null)
                                        foreach (StorageWrapper storage in storages)
                                            storage.Dispose();
                                    pauseAbort.Set();
                                }

                                node.OnAddedChilds(nodes);

                                if (readIsFinished)
                                    break;
                            }

                            #endregion

                            #region Process Not Readed Nodes

                            // An abort noticed after the last batch ends the read here, so an
                            // aborted read gets no index-only children.
                            lock (synRead) 
                            {
                                if (abortReading)
                                    throw new AbortReadingException();
                            }
                            // The join inside the loop only happens when at least one child was
                            // read, so the updater may still be running here.
                            if ((updateIndexMapThread != null) && (updateIndexMapThread.IsAlive))
                            {
                                updateIndexMapThread.Join();
                            }
                            // Index folders that matched no read child become IndexDBOnlyNode
                            // children.
                            MergeIndexingAddMissingNodes();
                            #endregion
                        }
                        finally
                        {
                            // Forgets the source before it is disposed, so AbortReading no longer
                            // reaches it, and releases any waiter even if the read threw.
                            lock (synMovableSource)
                            {
                                activeMovableSource = null;
                            }
                            waitNavigateTillFound.Set();
                        }
                    }
                }
                catch (NotSupportedNativeException) { }
                catch (NotFoundException) { }
                catch (NetworkConnectionException e)
                {
                    // Attaches the mount point node as the exception's Source before rethrowing,
                    // so the handler can tell which evidence failed. NotSupportedNativeException
                    // and NotFoundException are swallowed above, and the read ends with the
                    // children found so far.
                    e.Source = storageNode.MountPointNode;
                    throw;
                }
                catch (FileErrorNativeException e)
                {
                    e.Source = storageNode.MountPointNode;
                    throw;
                }
                finally
                {
                    // Runs on every exit, including the early return for a disposed node. It wakes
                    // waiters, disposes children that vanished, and reports the end of the read
                    // for a live node.
                    waitNavigateTillFound.Set();
                    CheckPrevNodes(prevNodesMap);
                    if (!node.IsDisposed)
                        node.OnReadFinished();
                }
            }

            /// <summary>
            /// Left empty because this reader takes the lock on node.Nodes itself around each
            /// change, and never holds it for a whole read.
            /// </summary>
            protected override void LockNodes()
            {
            }

            protected override void UnlockNodes()
            {
            }

            #endregion

            #region Properties

            /// <summary>
            /// The step that adds children for unmatched index folders at the end of a read.
            /// Subclasses can replace it.
            /// </summary>
            protected virtual void MergeIndexingAddMissingNodes()
            {
                AddMissingNodes();
            }

            /// <summary>
            /// Looks the node up by URLName in indexFolderMap. Only StorageNodes receive the
            /// folder, but any match removes the entry, so the folder is never added again as a
            /// missing node. The parameter and the local variable hide the fields of the same
            /// names.
            /// </summary>
            protected virtual void MergeIndexingWhileReading(INode node)
            {
                StorageNode storageNode = node as StorageNode;
                if (indexFolderMap != null)
                {
                    IndexFolder fldr = null;
                    if (indexFolderMap.TryGetValue(node.URLName, out fldr))
                    {
                        if (storageNode != null)
                        {
                            storageNode.SetFolderIndexResult(fldr);
                        }
                        indexFolderMap.Remove(node.URLName);
                    }
                }
            }

            /// <summary>
            /// Adds the nodes for leftover index folders under the Nodes lock, and raises
            /// OnAddedChilds only when there are some.
            /// </summary>
            protected void AddMissingNodes()
            {
                var nodesAdd = GetMissingNodes();
                if (nodesAdd.Count > 0)
                {
                    lock (node.Nodes)
                    {
                        node.Nodes.AddRange(nodesAdd);
                    }
                    node.OnAddedChilds(nodesAdd);
                }
            }

            /// <summary>
            /// Sets the node's own index folder and rebuilds indexFolderMap from the active case's
            /// provider, using the node URL without its parameters. It runs under
            /// storageNode.syncIndex. It returns early on a missing or closing case, or when the
            /// stop flag is set, and keeps the entries gathered so far. Keys are the text after the
            /// last slash: a folder URL "a/b/c" is stored as "c". A duplicate key makes Add throw,
            /// and the exception is reported through OnProcessException. ReadNodes runs this on its
            /// own thread, and RecursiveUpdateIndexedData calls it directly.
            /// </summary>
            protected void UpdateIndexMaps()
            {
                try
                {
                    indexFolderMap = null;
                    lock (storageNode.syncIndex)
                    {
                        List<IndexFolder> subDirs = null;
                        Case c = null;
                        Model.Model.MainModel.GetActiveCase(out c);

                        if ((c == null) || c.IsClosing)
                            return;

                        // The map starts as null, so a case with no subfolders leaves it null and
                        // GetMissingNodes adds nothing.
                        string url = URLHelper.GetURLWithoutParams(node.URL);
                        storageNode.SetFolderIndexResult(c.Provider.GetFolder(url));
                        subDirs = c.Provider.GetSubfolders(url);
                        if ((subDirs != null) && (subDirs.Count > 0))
                        {
                            indexFolderMap = new Dictionary<string, IndexFolder>();
                            foreach (IndexFolder fldr in subDirs)
                            {
                                if (c.IsClosing)
                                    break;

                                lock (stopReading)
                                {
                                    if (stopReading.Value)
                                        return;
                                }
                                // A URL without a slash cannot give a key, so it is traced as a
                                // warning and skipped.
                                int pos = fldr.URL.LastIndexOf("/");
                                if (pos != -1)
                                    indexFolderMap.Add(fldr.URL.Substring(pos + 1), fldr);
                                else
                                    Trace.WriteLine("Wrong URL getted from DB : " + fldr.URL, resourceManager.GetHeader("CommonLog.Category.Warning"));
                            }
                        }
                    }
                }
                catch (ThreadAbortException)
                {
                    Trace.WriteLine("Wrong abort thread UpdateIndexMaps", resourceManager.GetHeader("CommonLog.Category.Warning"));
                }
                catch (Exception e)
                {
                    Model.Model.MainModel.OnProcessException(e);
                }
            }

            /// <summary>
            /// Wraps every IndexFolder still in the map in an IndexDBOnlyNode under this node. It
            /// returns an empty collection when the map is null.
            /// </summary>
            private INodeCollection GetMissingNodes()
            {
                INodeCollection res = new INodeCollection();
                if (indexFolderMap != null)
                {
                    foreach (IndexFolder idxFldr in indexFolderMap.Values)
                    {
                        res.Add(new P2CModel.Nodes.Types.IndexDBOnlyNode(node, idxFldr));
                    }
                }
                return res;
            }

            /// <summary>
            /// Reads the children again first when memory cleaning has removed some of them and the
            /// node is marked unread. It then refreshes index data through the subtree if there are
            /// children, and updates the node. A case that closes on the way ends the call without
            /// an error.
            /// </summary>
            public override void UpdateIndexedData()
            {
                try
                {
                    if (!node.NodesReaded && node.IsPartialyCleared)
                    {
                        node.Read();
                    }
                    if (node.Nodes.Count > 0)
                        RecursiveUpdateIndexedData();
                    node.Refresh();
                    node.OnUpdate(true);
                }
                catch (Model.CaseClosedException)
                {
                }
            }

            /// <summary>
            /// Reloads the index maps on the calling thread, then goes through a copy of the
            /// children under the Nodes lock, so removals inside the loop are allowed. Index-only
            /// children are disposed. Detecting file nodes refresh their analysis data.
            /// StorageNodes get their folder result cleared and set again from the new map, and the
            /// call recurses into them. Leftover folders are added at the end. The parent's lock is
            /// held while the children are visited, so the locks are always taken from the top
            /// down.
            /// </summary>
            public void RecursiveUpdateIndexedData()
            {
                UpdateIndexMaps();
                lock (node.Nodes)
                {
                    foreach (INode child in new ArrayList(node.Nodes))
                    {
                        if (child is IndexDBOnlyNode)
                        {
                            node.Nodes.Remove(child);
                            child.Dispose();
                        }
                        else
                        {
                            DetectingFileNode dFileNode = child as DetectingFileNode;
                            if (dFileNode != null)
                                dFileNode.RefreshContentAnalysisData();

                            StorageNode storageNode = child as StorageNode;
                            if (storageNode != null)
                            {
                                storageNode.SetFolderIndexResult(null);
                                if (indexFolderMap != null)
                                {
                                    IndexFolder fldr = null;
                                    if (indexFolderMap.TryGetValue(storageNode.URLName, out fldr))
                                    {
                                        storageNode.SetFolderIndexResult(fldr);
                                        indexFolderMap.Remove(storageNode.URLName);
                                    }
                                }
                                // Recursion only goes into children that have been read and have
                                // children of their own. Unread subtrees are skipped.
                                if ((storageNode.Nodes.Count > 0) && (storageNode.reader != null))
                                    ((StorageNodeReader)storageNode.reader).RecursiveUpdateIndexedData();
                            }
                        }
                    }
                    MergeIndexingAddMissingNodes();
                }
            }

            public bool CanStopRead
            {
                get
                {
                    lock (stopReading)
                    {
                        return getProgress;
                    }
                }
            }

            /// <summary>
            /// Sets the stop flag that the index updater and CanProgress both check.
            /// PrepareForReading clears it again.
            /// </summary>
            public override void StopRead()
            {
                lock (stopReading)
                {
                    stopReading.Value = true;
                }
            }

            /// <summary>
            /// Decides whether a progress event may go on. When the node is disposed, the read is
            /// aborted or a stop is pending, it sets continue_ to false and returns false. A
            /// pending stop is consumed here, so one StopRead stops the source once. Otherwise it
            /// records that progress has happened, which CanStopRead reports.
            /// </summary>
            protected bool CanProgress(ref bool continue_)
            {
                if (node.IsDisposed)
                {
                    continue_ = false;
                    return false;
                }
                lock (synRead)
                {
                    if (abortReading)
                    {
                        continue_ = false;
                        return false;
                    }
                }

                lock (stopReading)
                {
                    if (stopReading.Value)
                    {
                        continue_ = false;
                        stopReading.Value = false;
                        return false;
                    }
                    getProgress = true;
                }
                return true;
            }
            #endregion

            #region Mount Events
            /// <summary>
            /// Empty hooks for extended progress and for the end of enumeration. Subclasses can
            /// override them.
            /// </summary>
            protected virtual void enumObserver_ProgressExtended(byte[] buffer, ref bool continue_)
            {
            }

            /// <summary>
            /// Passes progress on to the node only while CanProgress allows it. The same check also
            /// tells the source through continue_ whether to go on.
            /// </summary>
            protected virtual void enumObserver_Progress(long current, long maximum, ref bool continue_)
            {
                if (CanProgress(ref continue_))
                    node.OnProgress(CreateProgress(current, maximum));
            }

            protected virtual void enumObserver_Finished(NativeStatus status)
            {
            }

            /// <summary>
            /// Passes the number of skipped items on to the node.
            /// </summary>
            protected virtual void enumObserver_ReadNextFailed(int skippedItems)
            {
                node.OnReadNextFailed(skippedItems);
            }

            /// <summary>
            /// Without a known maximum it shows the running count. Otherwise it shows a truncated
            /// percentage: 37 of 200 gives 18.5, shown as "18 %".
            /// </summary>
            protected virtual string[] CreateProgress(long current, long maximum)
            {
                return maximum == 0
                           ? new[] { strProcessingItems, "", string.Format("{0}", current) }
                           : new[] { strProcessingProc, "", string.Format("{0} %", (int)((100.0 * current) / maximum)) };
            }

            #endregion

            /// <summary>
            /// Returns null at once when a read is running, the children are already read or the
            /// node is disposed; the caller must then look in Nodes. Calls are serialized, and each
            /// one blocks until ReadNodes signals a match or finishes, or the reader is disposed.
            /// </summary>
            public virtual INode NavigateTillFound(string urlName)
            {
                // Serializes callers, so only one target name is ever pending per reader.
                lock (syncNavigateTillFound)
                {
                    try
                    {
                        // Returns null at once when a read is already running or finished, because
                        // the target could not be set in time for that read.
                        if (IsReading || node.NodesReaded || node.IsDisposed)
                            return null;

                        // Sets the target and resets the event under the lock that ReadNodes takes
                        // to check the target. ReadNodes therefore never sees a new name paired
                        // with an event that is still set.
                        lock (urlNameToFound)
                        {
                            urlNameToFound.Value = urlName;
                            navigateTillFoundResult = null;
                            waitNavigateTillFound.Reset();
                        }
                        StartRead();
                        // Waits with no timeout. Only a match, the end of the read or Dispose sets
                        // the event.
                        waitNavigateTillFound.WaitOne();
                        // Null when the read ended without a child of that URL name.
                        return navigateTillFoundResult;
                    }
                    finally
                    {
                        // Clears the target under its lock, so later reads stop matching against a
                        // search that is already over.
                        lock (urlNameToFound)
                        {
                            urlNameToFound.Value = null;
                            navigateTillFoundResult = null;
                        }
                    }
                }
            }

            /// <summary>
            /// Passes children one at a time to childsSender without adding them to Nodes. A node
            /// that is already read just passes its live IDeterminatedNode children. Otherwise
            /// existing children, keyed by URL, are passed in place of fresh nodes with the same
            /// URL. Every fresh node is disposed right after the callback, even when the existing
            /// one was passed, so the callback must not keep it. The callback stops the loop by
            /// setting continueSend to false.
            /// </summary>
            public void DeterminatedRead(DeterminatedReadDelegate childsSender)
            {
                try
                {
                    if (node.IsDisposed)
                        return;

                    Dictionary<string, INode> existsnNodes = new Dictionary<string, INode>();
                    ObjectRef<bool> continueSend = new ObjectRef<bool>(true);
                    if (node.NodesReaded)
                    {
                        foreach (INode nd in node.Nodes)
                        {
                            if (nd.IsDisposed) continue;
                            if (nd is IDeterminatedNode)
                            {
                                childsSender((IDeterminatedNode)nd, continueSend);
                                if (!continueSend)
                                    return;
                            }
                        }
                        return;
                    }
                    if (node.Nodes.Count > 0)
                    {
                        lock (node.Nodes)
                        {
                            foreach (INode nd in node.Nodes)
                            {
                                existsnNodes[nd.URL] = nd;
                            }
                        }
                    }
                    string sourceStream = null;
                    Connection con = storageNode.Connection;
                    if (con == null)
                        con = Model.Model.MainModel.ConnectionManager.LocalConnection;
                    // Reuses the reader's enumObserver, so progress events and CanProgress stop
                    // requests apply to this loop as well.
                    using (MovableObjectSource mos = con.StorageProcessor.GetMoveableObjectSource(storageNode.UserContext, storageNode.Storage, enumObserver, GetReadParams(), ref sourceStream, node.URL))
                    {
                        for (; ; )
                        {
                            if (node.IsDisposed) return;
                            List<StorageWrapper> storages = null;
                            try
                            {
                                pauseAbort.Reset();
                                // One storage per call, so the callback can stop after any single
                                // item.
                                storages = mos.ReadNext(1);
                                if (storages == null || storages.Count == 0)
                                    return;

                                foreach (StorageWrapper storage in storages.ToArray())
                                {
                                    if (node.IsDisposed)
                                        return;
                                    StorageNode chNode = Model.Model.MainModel.StorageNodeFactory.CreateNode(storage.StorageType, storageNode, storage);
                                    try
                                    {
                                        // Taking the wrapper out of the list before handing it on
                                        // keeps the outer finally from disposing it. The new node
                                        // owns it now and disposes it with itself.
                                        storages.Remove(storage);
                                        if (sourceStream != null)
                                            chNode.SetAsStreamResult(sourceStream);
                                        INode determinated;
                                        if (existsnNodes.TryGetValue(chNode.URL, out determinated))
                                        {
                                            childsSender((IDeterminatedNode)determinated, continueSend);
                                        }
                                        else
                                        {
                                            childsSender(chNode, continueSend);
                                        }
                                        if (!continueSend.Value)
                                            return;
                                    }
                                    finally
                                    {
                                        if (chNode != null)
                                            chNode.Dispose();
                                    }
                                }
                            }
                            finally
                            {
                                // Disposes any wrappers not yet turned into nodes. Errors are
                                // traced, so one bad wrapper does not stop the rest from being
                                // released.
                                if (storages != null)
                                    foreach (var stg in storages)
                                    {
                                        try { stg.Dispose(); }
                                        catch (Exception e) { Trace.WriteLine(e); }
                                    }
                                pauseAbort.Set();
                            }
                        }
                    }
                }
                catch (NotFoundException) { }
                catch (NotSupportedNativeException) { }
            }
        }

        /// <summary>
        /// Localized labels, resolved once per type from the resource manager: progress texts, the
        /// index results category, and the names and values of the index and feature properties.
        /// </summary>
        protected static string strProcessingProc  = resourceManager.GetHeader("Nodes.ProcessingProc");
        protected static string strProcessingItems = resourceManager.GetHeader("Nodes.ProcessingItems");
        protected static string strIndexResultsCategory = resourceManager.GetHeader("Nodes.Properties.Category.IndexResults");

         //Indexing results props
        static string IndexingFolderSize   = resourceManager.GetHeader("Nodes.Indexing.FolderSize");
        static string IndexingInCount      = resourceManager.GetHeader("Nodes.Indexing.InCount");
        static string IndexingTotalCount   = resourceManager.GetHeader("Nodes.Indexing.TotalCount");

        /// <summary>
        /// The native wrapper behind the node. EndInit may release it to save memory, and the
        /// Storage getter reopens it from the parent by url_name.
        /// </summary>
        private StorageWrapper storage = null;
        /// <summary>
        /// Set from the "p2c_id" stream, or from name when there is none. Children are matched and
        /// reopened by this value.
        /// </summary>
        protected string url_name = null;


        protected string storageType = null;
        protected string name = null;

        /// <summary>
        /// Set when the stream buffer holds a "skip_stream" entry.
        /// </summary>
        protected bool hasSkipFlag = false;
        /// <summary>
        /// Whether the file index properties were added. It keeps them from being added twice, and
        /// is cleared when index data is reset.
        /// </summary>
        private bool hasIndexResults = false;
        /// <summary>
        /// Whether the folder size and count properties were added, with the same role for folder
        /// data.
        /// </summary>
        private bool hasFolderResults = false;
        private bool mountPlugin = false;
        protected Connection connection = null;

        private MountPointNode mountPointNode = null;
        /// <summary>
        /// Name of the stream this node was read from. Set by SetAsStreamResult or by EndInit, and
        /// used by Path.
        /// </summary>
        private string sourceStreamName = null;

        /// <summary>
        /// A user context this node owns and disposes, as opposed to the one it borrows from its
        /// mount point.
        /// </summary>
        protected PluginContexts.UserContext definedUserContext = null;

        private readonly object syncStorage = new object();

        private string pluginId = null;

        protected IndexResultData indexResult = null;
        protected IndexFolder indexFolderResult = null;
        private bool isPartialyCleared = false;

        /// <summary>
        /// Guards the index result fields and indexResultProperties.
        /// StorageNodeReader.UpdateIndexMaps holds it while it loads folder data for this node.
        /// </summary>
        private readonly object syncIndex = new object();
        /// <summary>
        /// Index-derived properties, placed ahead of the stream properties in PropertyBag.
        /// </summary>
        protected PropertyBag.PropertySpecCollection indexResultProperties = new PropertyBag.PropertySpecCollection();

        static string strMD5 = resourceManager.GetHeader("Nodes.IndexResultNode.Properties.MD5");
        static string strSHA1 = resourceManager.GetHeader("Nodes.IndexResultNode.Properties.SHA1");
        static string strPath = resourceManager.GetHeader("Nodes.IndexResultNode.Properties.Path");
        static string strType = resourceManager.GetHeader("Nodes.IndexResultNode.Properties.Type");

        static string strMalwareSuspiciousHigh   = resourceManager.GetHeader(P2CModel.Nodes.Types.IndexResultNode.strMalwareSuspiciousHigh);
        static string strMalwareSuspiciousMedium = resourceManager.GetHeader(P2CModel.Nodes.Types.IndexResultNode.strMalwareSuspiciousMedium);
        static string strMalwareSuspiciousLow    = resourceManager.GetHeader(P2CModel.Nodes.Types.IndexResultNode.strMalwareSuspiciousLow);

        public static string strYes = resourceManager.GetHeader("Yes");
        static string strPartially = resourceManager.GetHeader("Partially");
        public static string strNo = resourceManager.GetHeader("No");

        private static string strNA = resourceManager.GetHeader("NotAvailable");
        private static string strCategoryName = resourceManager.GetHeader("Properties.FeatureCategory.CategoryName");
        private static string strDefaultPropertyCategory = resourceManager.GetHeader("Properties.Category.Common");

        /// <summary>
        /// The base adds no extra specs per stream, and subclasses can override this to add some.
        /// </summary>
        protected virtual PropertySpec[] CreatePropertySpecArray(string propertyName, string category, object val)
        {
            //no implementation here
            return new PropertySpec[0];
        }

        protected virtual PropertySpec[] CreatePropertySpecArray(IStreamValue stream, string propertyName, string category, object val)
        {
            return CreatePropertySpecArray(propertyName, category, val);
        }

        /// <summary>
        /// Shows a bool value as the localized Yes or No text before building the spec.
        /// </summary>
        protected virtual PropertySpec CreatePropertySpec(string propertyName, string category, object val) 
        {
            object attributeValue = val;
            if (val is bool)
                attributeValue = (bool)val == true ? strYes : strNo;
            return CreatePropertySpecDirect(propertyName, category, attributeValue);
        }
        
        protected virtual PropertySpec CreatePropertySpec(IStreamValue stream, string propertyName, string category, object val)
        {
            return CreatePropertySpec(propertyName, category, val);
        }

        /// <summary>
        /// Builds a read-only spec whose display name is the resource for PropertyResourcePrefics
        /// plus the property name. The type is taken from val, so val must not be null.
        /// </summary>
        protected PropertySpec CreatePropertySpecDirect(string propertyName, string category, object val) 
        {
            return new PropertySpec(resourceManager.GetHeader(PropertyResourcePrefics + propertyName),
                     val.GetType(), category, null, val, propertyName)
                     { Attributes = new Attribute[] { new ReadOnlyAttribute(true) } };
        }

        /// <summary>
        /// Same as CreatePropertySpecDirect, but the resource text is a format string filled from
        /// valuesForFromat.
        /// </summary>
        protected PropertySpec CreatePropertySpecDirectFormatted(string propertyName, string category, object val, params object[] valuesForFromat)
        {
            return new PropertySpec(string.Format(resourceManager.GetHeader(PropertyResourcePrefics + propertyName), valuesForFromat),
                     val.GetType(), category, null, val, propertyName)
                     { Attributes = new Attribute[] { new ReadOnlyAttribute(true) } };
        }
              
        #region .ctor

        public StorageNode(INode parent, StorageWrapper storage)
            : this(parent, storage, null)
        {
        }

        /// <summary>
        /// Usage count, and also the lock object for it. Every AddRef on this node or any
        /// descendant raises it by one, and every RemRef lowers it.
        /// </summary>
        private readonly ObjectRef<int> viewerUsageCounter = new ObjectRef<int>(0);

        #endregion

        /// <summary>
        /// Finds a connection from the ancestors when none is given, then parses the stream buffer
        /// into fields. A failing stream is reported and the next one is still processed. Thread
        /// aborts and network errors escape the constructor. Any other failure is reported, for
        /// example a null buffer. The node is then left with inited false and no check state, and
        /// without the fallback name when the failure came before CheckName.
        /// </summary>
        public StorageNode(INode parent, StorageWrapper storage, Connection connection)
            : base(parent)
        {
            this.connection = connection;

            if (this.connection == null)
                InitConnection();

            this.storage = storage;
            storageType = storage.StorageType;
            try
            {
                byte[] buffer = this.storage.GetStreamBuffer();
                if (buffer == null)
                    throw new Exception("Storage not support GetStreamBuffer");

                using (var streams = StreamParser.ParseStreamBuffer(buffer))
                {
                    foreach (IStreamValue stream in streams)
                    {
                        try
                        {
                            ProcessStream(stream);
                        }
                        catch (ThreadAbortException)
                        {
                            throw;
                        }
                        catch (GeneralNetworkNativeException)
                        {
                            throw;
                        }
                        catch (Exception e)
                        {
                            Model.Model.MainModel.OnProcessException(e);
                        }
                    }
                }

                // CheckName fills in a default name, and url_name falls back to that name when no
                // "p2c_id" stream set it.
                CheckName();
                if (url_name == null)
                    url_name = name;

                inited = true;

                // Runs only after every field is set, because the check state may depend on the
                // name and the flags.
                GetCheckState();
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (GeneralNetworkNativeException)
            {
                throw;
            }
            catch (Exception e)
            {
                Model.Model.MainModel.OnProcessException(e);
            }
        }

        #region Reader

        /// <summary>
        /// Every StorageNode is read by a StorageNodeReader. The casts to it elsewhere in this
        /// class rely on that.
        /// </summary>
        protected override IReader CreateReader()
        {
            return new StorageNodeReader(this);
        }

        #endregion

        #region Properties
        /// <summary>
        /// Indexed items take the indexed color from the model config, and others keep the base
        /// color.
        /// </summary>
        public override Color Color
        {
            get
            {
                if (ItemIndexed)
                    return Model.Model.MainModel.Config.IndexedItemColor;
                return base.Color;
            }
        }

        public override NodeCategory Category
        {
            get { return NodeCategory.Case; }
        }

        public override string IconName
        {
            get { return "unknown"; }
        }

        /// <summary>
        /// Builds a new bag on each call: the index properties first, then one entry per property
        /// stream. The stream buffer is parsed again every time, so the Storage getter may reopen a
        /// storage that was released.
        /// </summary>
        protected override PropertyBag PropertyBag
        {
            get
            {
                PropertyBag propertyBag = new PropertyBag();

                propertyBag.Properties.AddRange(indexResultProperties.ToArray());

                byte[] buffer = Storage.GetStreamBuffer();
                using (var streams = StreamParser.ParseStreamBuffer(buffer))
                {
                    FillPropertyBag(streams, propertyBag);
                }

                return propertyBag;
            }
        }

        protected void FillOCRProps(PropertyBag propertyBag, FeatureType type)
        {
        }

  
        /// <summary>
        /// Needs a parent StorageNode and an open active case, and returns false with empty results
        /// otherwise. It asks the provider by the parent's index folder id and this node's URLName.
        /// It also returns false when no scan results come back.
        /// </summary>
        protected bool GetMalwareSuspiciousResults(out int malwareSuspicious, out List<int> malwareScanResultsInt)
        {
            StorageNode parentStorageNode = Parent as StorageNode;
            Case ac = null;
            Model.Model.MainModel.GetActiveCase(out ac);
            if ((parentStorageNode == null) || (ac == null) || ac.IsClosing)
            {
                malwareSuspicious = 0;
                malwareScanResultsInt = new List<int>();
                return false;
            }
            ac.Provider.GetMalwareScanResults(parentStorageNode.GetIndexFolderId(), URLName, out malwareSuspicious, out malwareScanResultsInt);
            if (malwareScanResultsInt.Count == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Both thresholds are compared with greater-than. With hypothetical config values of 70
        /// for high and 30 for medium, 80 is high, 70 is medium and 30 is low.
        /// </summary>
        public static string GetMalwareSuspiciousStr(int malwareSuspicious)
        {
            string malwareSuspiciousStr = "";
            if (malwareSuspicious > Model.Model.MainModel.Config.MalwareSuspiciousHigh)
                malwareSuspiciousStr = strMalwareSuspiciousHigh;
            else if (malwareSuspicious > Model.Model.MainModel.Config.MalwareSuspiciousMedium)
                malwareSuspiciousStr = strMalwareSuspiciousMedium;
            else
                malwareSuspiciousStr = strMalwareSuspiciousLow;

            return malwareSuspiciousStr;
        }

        /// <summary>
        /// Adds one read-only property per scan result, only for detecting nodes that have results.
        /// The name comes from the result prefix plus the index, for example 0, 1, 2. A value of 0
        /// shows No and any other value shows Yes.
        /// </summary>
        protected void FillMalwareDetectProps(PropertyBag propertyBag, FeatureType type)
        {
            IDetectingNode det = this as IDetectingNode;
            if (null == det)
                return;

            int malwareSuspicious;
            List<int> malwareScanResultsInt;
            if (!GetMalwareSuspiciousResults(out malwareSuspicious, out malwareScanResultsInt))
                return;

            List<PropertySpec> propList = new List<PropertySpec>();
            PropertySpec propSpec = null;

            for (int i = 0; i < malwareScanResultsInt.Count; i++)
            {
                string subResultStr = strYes;
                if (malwareScanResultsInt[i] == 0)
                   subResultStr = strNo;              

                propSpec = new PropertySpec(resourceManager.GetHeader(IndexResultNode.strMalwareScanResult + i), 
                    subResultStr.GetType(),
                    IndexResultNode.strMalwareScanResults, "", subResultStr);
                propSpec.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
                propList.Add(propSpec);
             }
            propertyBag.Properties.AddRange(propList.ToArray());
        }


        /// <summary>
        /// Adds the feature-specific properties for OCR and malware scan. Other features add
        /// nothing.
        /// </summary>
        protected void FillFeatureProps(PropertyBag bag, FeatureType type)
        {
            switch (type)
            {
                case FeatureType.OCR:
                    FillOCRProps(bag, type);
                    return;
                case FeatureType.MalwareScan:
                    FillMalwareDetectProps(bag, type);
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Gives a detail text only for StorageFileNodes. OCR gives the language of the converted
        /// text, and malware scan gives the suspicion level. A type the feature does not support
        /// gives the NotAvailable text. A detail becomes "Yes (detail)". A supported type without a
        /// detail, or a node that is not a file node, gives an empty string.
        /// </summary>
        private string GetFeatureResult(FeatureType feature)
        {
            string featureResult = "";
            string propertyStr = "";

            StorageFileNode storageFileNode = this as StorageFileNode;
            if (storageFileNode != null)
            {
                if (IsSupportedType(storageFileNode as IDetectingNode, feature))
                {
                    switch (feature)
                    {
                        case FeatureType.OCR:
                            string propURL = URLHelper.GetURLWithoutParams(this.URL);
                            Case c = null;
                            Model.Model.MainModel.GetActiveCase(out c);
                            if ((c != null) && (!c.IsClosing))
                            {
                                string languageCode = c.Provider.GetLanguageConvertedText(URLHelper.CorrectUrlForConvertedTextNode(propURL));
                                propertyStr = resourceManager.GetHeader(string.Format("OCRLanguage.{0}", languageCode));
                            }
                            break;
                        case FeatureType.MalwareScan:
                            int malwareSuspicious = 0;
                            List<int> malwareScanResultsInt;
                            if (GetMalwareSuspiciousResults(out malwareSuspicious, out malwareScanResultsInt))
                                propertyStr = GetMalwareSuspiciousStr(malwareSuspicious);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    featureResult = resourceManager.GetHeader("NotAvailable");
                }
                if (propertyStr != "")
                {
                    featureResult = string.Format("{0} ({1})", resourceManager.GetHeader("Yes"), propertyStr);
                }
            }
            return featureResult;
        }

        /// <summary>
        /// Builds one row per FeatureType flag contained in Detection. It throws when there is no
        /// active case. Folder features, when the folder has any, give a bool. Otherwise the file's
        /// index result flags give Yes, features known for the tree give Partially, and the rest
        /// give No. A true bool is replaced by GetFeatureResult's detail when there is one, and
        /// each row is followed by that feature's extra properties.
        /// </summary>
        protected override PropertyBag ContentAnalysisPropertyBag
        {
            get
            {
                PropertyBag propertyBag = new PropertyBag();

                FeatureType features = FeatureType.NotDet;
                Case activeCase = null;
                Model.Model.MainModel.GetActiveCaseThrow(out activeCase);
                features = activeCase.Provider.GetFeaturesForTree(URL);

                foreach (FeatureType ft in Enum.GetValues(typeof(FeatureType)).Cast<FeatureType>().ToList())
                {
                    if (FeatureType.Detection.HasFlag(ft))
                    {
                        string propertyName = resourceManager.GetHeader(string.Format("Properties.Feature.{0}", ft.ToString()));
                        object val = strNo;
                        if (indexFolderResult != null && indexFolderResult.Features.Count > 0)
                        {
                            val = indexFolderResult.Features.Contains(ft);
                        }
                        else
                        {
                            // Fills in the features of an index result that is still at NotDet
                            // from the folder at the result's URL. This changes the shared
                            // IndexResultData object itself, so the lookup happens only once.
                            if (indexResult != null && indexResult.Features == FeatureType.NotDet)
                            {
                                List<FeatureType> fts = activeCase.Provider.GetFolder(indexResult.URL).Features;
                                fts.ForEach(x => { indexResult.Features |= x; });
                            }

                            if (indexResult != null && indexResult.Features.HasFlag(ft))
                                val = strYes;
                            else if (features.HasFlag(ft))
                                val = strPartially;
                            else
                                val = strNo;
                        }

                        if (val is bool)
                        {
                            IDetectingNode det = this as IDetectingNode;
                            string s = "";
                            if (det != null && ((bool)val) == true)
                            {
                                s = GetFeatureResult(ft);
                            }
                            if (s == "")
                            {
                                if ((bool)val == true)
                                    val = strYes;
                                else if (features.HasFlag(ft))
                                    val = strPartially;
                                else
                                    val = strNo;
                            }
                            else
                            {
                                val = s;
                            }
                        }

                        PropertySpec propSpec = new PropertySpec(propertyName, val.GetType(), strCategoryName, null, val, propertyName);
                        propSpec.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
                        if (propSpec != null) 
                            propertyBag.Properties.Add(propSpec);

                        FillFeatureProps(propertyBag, ft);
                    }
                }
                return propertyBag;
            }
        }

        public override string Name
        {
            get { return name; }
        }

        public override string URLName
        {
            get { return url_name; }
        }

        public override string Path
        {
            get
            {
                if (!string.IsNullOrEmpty(injectedPath)) 
                    return injectedPath;

                if (sourceStreamName == null)
                    return base.Path;

                return string.Format("{0}/*{1}/{2}", Parent.Path, sourceStreamName, URLName);
            }
        }

        #endregion
        #region INode

        /// <summary>
        /// Aborts any read, ignoring network errors, before disposing the base and the native
        /// storage. An owned user context is unhooked from the mount point and disposed. Errors are
        /// reported and not thrown, so disposing a tree continues past a failing node.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                try
                {
                    AbortReading();
                }
                catch (GeneralNetworkNativeException)
                {
                }
              
                base.Dispose();
                if (storage != null)
                {
                    storage.Dispose();
                    storage = null;
                }

                
                if (definedUserContext != null)
                {
                    if (mountPointNode != null)
                    {
                        mountPointNode.UnhookFromUserContext(definedUserContext);
                    }

                    definedUserContext.Dispose();
                    definedUserContext = null;
                }
            }
            catch (Exception e)
            {
                Model.Model.MainModel.OnProcessException(e);
            }
        }

        /// <summary>
        /// A full clear means the node is no longer partly cleared.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            isPartialyCleared = false;
        }

        #endregion
        #region IStorageNode

        /// <summary>
        /// False when no reader exists yet. Otherwise it is true once the reader has passed a
        /// progress event.
        /// </summary>
        public override bool CanStopRead
        {
            get
            {
                return (reader != null) && ((StorageNodeReader)reader).CanStopRead;
            }
        }

        public override bool IsPartialyCleared 
        {
            get { return isPartialyCleared; }
        }

        public override bool HasSkipFlag
        {
            get { return hasSkipFlag; }
        }

        /// <summary>
        /// False for a node that does not detect types. An empty support list from the find
        /// processor counts as support for all types. Otherwise the node's first type must be in
        /// the list, and a node without types is checked as type 0.
        /// </summary>
        bool IsSupportedType(IDetectingNode detectNode, FeatureType featureType)
        {
            if (null == detectNode)
                return false;

            List<int> supTypes = Connection.FindProcessor.GetSupportedTypesByFeature(featureType);
            if (supTypes.Any() == false || supTypes.Contains(detectNode.Types.FirstOrDefault()))
            {
                return true;
            }
            return false;
        }
        #endregion	

        #region File Operations

        /// <summary>
        /// Walks up to the nearest StorageNode or MountPointNode ancestor and takes its connection.
        /// From a StorageNode it also takes that node's mount point, or finds one by URL when the
        /// ancestor has none. With no such ancestor the connection stays null.
        /// </summary>
        private void InitConnection()
        {
            for (INode node = Parent; node != null; node = node.Parent)
            {
                StorageNode strNode = node as StorageNode;
                if (strNode != null)
                {
                    connection = strNode.connection;
                    if (strNode.mountPointNode != null)
                        mountPointNode = strNode.mountPointNode;
                    else
                        mountPointNode = NodeUtils.GetMountPointNodeByUrl(URL) as MountPointNode;
                    break;
                }
                MountPointNode mpNode = node as MountPointNode;
                if (mpNode != null)
                {
                    mountPointNode = mpNode;
                    connection = mpNode.Connection;
                    break;
                }
            }        
        }

        /// <summary>
        /// Path given through InjectionInit. When it is non-empty, Path returns it.
        /// </summary>
        string injectedPath = null;
        /// <summary>
        /// Prepares a node that is not read from a parent storage. The URL must start with the
        /// project prefix, which is stripped to give the path. The node gets its own user context,
        /// and the setter ignores it if one was set earlier. EndInit runs last.
        /// </summary>
        public void InjectionInit(Connection connection, string url)
        {
            this.connection = connection;
            if (!url.StartsWith(ProjectsDefinition.p2c_prefics))
                throw new ArgumentException("Bad URL=" + url);
            injectedPath = url.Substring(ProjectsDefinition.p2c_prefics.Length);
            UserContext = new UserContext(connection, true);
            UserContext.Tag = this;
            EndInit();
        }

        public void InjectionInit(Connection connection, string url, string namepath)
        {
            this.namepath = namepath;
            InjectionInit(connection, url);
        }

        public void InjectionInit(Connection connection, string url, string namepath, MountPointNode mountPointNode)
        {
            this.namepath = namepath;
            this.mountPointNode = mountPointNode;
            InjectionInit(connection, url);
        }

        /// <summary>
        /// Takes the stream name from the storage's owner when that owner is a RandomStreamWrapper,
        /// unless SetAsStreamResult set one first. Otherwise, when MinimizeNativeMemory is on and
        /// both this node and its StorageNode parent are storage-typed, the native storage is
        /// released. That happens when its owner is not a StorageWrapper or has the parent's
        /// storage name. The Storage getter reopens it on demand.
        /// </summary>
        internal virtual void EndInit()
        {
            if (sourceStreamName == null)
            {
                var srs = storage.Owner as RandomStreamWrapper;
                if (srs != null)
                {
                    sourceStreamName = srs.Name;
                }
            }
            if ((sourceStreamName == null) && MinimizeNativeMemory)
            {
                var pStrNode = Parent as StorageNode;
                if (pStrNode != null)
                {
                    if ((pStrNode.Storage.VariantType == VariantType.vtStorage) && (storage.VariantType == VariantType.vtStorage))
                    {
                        StorageWrapper wrStg = storage.Owner as StorageWrapper;
                        if (wrStg != null && wrStg.StorageName != pStrNode.Storage.StorageName)
                            return;

                        storage.Dispose();
                        storage = null;
                    }
                }
            }
        }

        #endregion

        #region Read devices

        /// <summary>
        /// ReadNodes calls this before EndInit, so an explicit stream name set here takes
        /// precedence over one found from the owner.
        /// </summary>
        internal void SetAsStreamResult(string streamName)
        {
            sourceStreamName = streamName;
        }

        protected virtual void CheckName()
        {
            if (name == null)
                name = "unknown";
        }

        /// <summary>
        /// Sets fields from known stream names and ignores any other stream. The "p2c_id" value is
        /// checked and corrected in place. When the check fails the error is reported, but the
        /// corrected value is still used.
        /// </summary>
        protected virtual void ProcessStream(IStreamValue stream)
        {
            switch (stream.Name)
            {
                case "p2c_gui_node":
                    {
                        name = StringUtils.ReplaceCarret((string)stream.Value);
                    }
                    break;
                case "p2c_id":
                    {
                        url_name = (string)stream.Value;
                        if (!NameChecker.CheckNameAndCorrectLimited(ref url_name))
                            Model.Model.MainModel.OnProcessException(new P2CNativeException("Wrong symbols in Storage name : " + (string)stream.Value));
                        break;
                    }
                case "plugin_id":
                    {
                        pluginId = (string)stream.Value;
                    }
                    break;
                case "skip_stream":
                    {
                        hasSkipFlag = true;
                    }
                    break;
                case "mount_plugin_id":
                    {
                        mountPlugin = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Only streams flagged as properties appear in the bag.
        /// </summary>
        protected virtual void FillPropertyBag(IEnumerable<IStreamValue> streams, PropertyBag propertyBag)
        {
            foreach (IStreamValue stream in streams)
                if (stream.IsProperty)
                    AddStreamToPropertyBag(stream, propertyBag);
        }

        internal virtual string PropertyResourcePrefics
        {
            get { return ""; }
        }

        internal virtual string DefaultPropertyCategory
        {
            get { return strDefaultPropertyCategory; }
        }

        /// <summary>
        /// The category comes from the stream's category attribute, resolved through resources, or
        /// from DefaultPropertyCategory. The name comes from the property attribute, or from the
        /// stream name when that attribute is empty. A null value becomes an empty string so the
        /// spec can take its type. Both the single spec and any extra specs are added.
        /// </summary>
        protected void AddStreamToPropertyBag(IStreamValue stream, PropertyBag propertyBag)
        {
            string propertyCategory = DefaultPropertyCategory;
            if (stream.HasAttribute(CommonAttributes.anCategory))
                propertyCategory = resourceManager.GetHeader(PropertyResourcePrefics + stream.GetAttribute(CommonAttributes.anCategory));

            string propertyName = stream.GetAttribute(CommonAttributes.anProperty);
            if (propertyName == "")
                propertyName = stream.Name;

            object val = stream.Value;
            if (val == null) val = "";

            PropertySpec propSpec = CreatePropertySpec(stream, propertyName, propertyCategory, val);
            if (propSpec != null)
            {
                propertyBag.Properties.Add(propSpec);
            }
            PropertySpec[] propSpecArray = CreatePropertySpecArray(stream, propertyName, propertyCategory, val);
            propertyBag.Properties.AddRange(propSpecArray);

        }

        #endregion

        /// <summary>
        /// Hashes the node's "binary_file" stream and disposes the stream afterwards.
        /// </summary>
        public string GetMd5() 
        {
            using (var stream = Storage.OpenStream("binary_file"))
            {
                return GetMd5(stream);
            }
        }

        /// <summary>
        /// Seeks to the start so that earlier reads of the stream do not change the hash. The
        /// result is 32 uppercase hex characters, or an empty string when the stream has no value.
        /// </summary>
        public static string GetMd5(StreamWrapper stream)
        {
            MD5 md5 = new MD5CryptoServiceProvider();

            StringBuilder sBuilder = new StringBuilder();
            if (stream.Value != null)
            {
                Stream strm = (Stream)stream.Value;

                strm.Seek(0, SeekOrigin.Begin);
                byte[] hash = md5.ComputeHash(strm);

                // Loop through each byte of the hashed data  
                // and format each one as a hexadecimal string. 
                foreach (byte t in hash)
                {
                    sBuilder.Append(t.ToString("X2"));
                }
            }
            // Return the hexadecimal string. 
            return sBuilder.ToString();
        }

        /// <summary>
        /// Nodes that return false are disposed and skipped while reading.
        /// </summary>
        public virtual bool AcceptBuildNode
        {
            get { return true; }
        }

        /// <summary>
        /// Compares by reference, so passing the same instance again does nothing even if its
        /// contents changed.
        /// </summary>
        protected virtual void SetIndexResult(IndexResultData indexResult)
        {
            lock (syncIndex)
            {
                if (object.ReferenceEquals(this.indexResult, indexResult))    // set results only if value is changed
                    return;

                this.indexResult = indexResult;

                SetIndexResultProperties(indexResult);
            }
        }

        /// <summary>
        /// set propery bag contains result files indexing information
        /// </summary>
        /// <param name="indexRes"></param>
        private void SetIndexResultProperties(IndexResultData indexRes)
        {
            lock (syncIndex)
            {
                if (indexRes != null)
                {
                    Case ac = null;
                    Model.Model.MainModel.GetActiveCase(out ac);
                    // Fills the result's URL, path and thumbnail from the provider, but only while
                    // an active case is open.
                    if ((ac != null) && !ac.IsClosing)
                        ac.Provider.GetIndexResultParameters(indexRes.Id, out indexRes.URL, out indexRes.Path, out indexRes.Thumbnail);

                    // The properties are added once. Later results update the fields but leave the
                    // shown properties alone until a null result clears them.
                    if (!hasIndexResults)  // set index results props only on the first update
                    {
                        indexResultProperties.Add(new PropertySpec(strMD5, indexRes.MD5.GetType(), strIndexResultsCategory, null, indexRes.MD5));
                        indexResultProperties.Add(new PropertySpec(strSHA1, indexRes.SHA1.GetType(), strIndexResultsCategory, null, indexRes.SHA1));
                        indexResultProperties.Add(new PropertySpec(strPath, indexRes.Path.GetType(), strIndexResultsCategory, null, indexRes.Path));
                        if (indexRes.Types.Count > 0)
                        {
                            int type = indexRes.Types[0];
                            string descr = DetectHelper.GetDescription(type);
                            indexResultProperties.Add(new PropertySpec(strType, descr.GetType(), strIndexResultsCategory, null, descr));
                        }
                        hasIndexResults = true;
                    }

                }
                else
                {
                    indexResultProperties.Clear();
                    hasIndexResults = false;
                }
            }
        }

        /// <summary>
        /// A null folder, or one without folder data, clears every index property. FsType 1 adds
        /// size and counts once. FsType 0 with text detection loads this file's result from the
        /// provider by folder id and URLName. With the invariant defaults of a new NumberFormatInfo
        /// and no decimals, a total size of 1234567 is shown as "1,234,567".
        /// </summary>
        protected virtual void SetFolderIndexResult(IndexFolder indexFolder)
        {
            lock (syncIndex)
            {
                indexFolderResult = indexFolder;
                if ((indexFolder != null) && (indexFolder.folderData != null))
                {
                    if ((indexFolder.folderData.FsType == 1) && !hasFolderResults)
                    {
                        NumberFormatInfo nMI = new NumberFormatInfo();
                        nMI.NumberDecimalDigits = 0;
                        var size = indexFolder.folderData.TotalSize.ToString("N", nMI);

                        indexResultProperties.Add(new PropertySpec(IndexingFolderSize, size.GetType(), strIndexResultsCategory, null, size));
                        indexResultProperties.Add(new PropertySpec(IndexingInCount, indexFolder.folderData.InCount.GetType(), strIndexResultsCategory, null, indexFolder.folderData.InCount));
                        indexResultProperties.Add(new PropertySpec(IndexingTotalCount, indexFolder.folderData.TotalCount.GetType(), strIndexResultsCategory, null, indexFolder.folderData.TotalCount));
                        hasFolderResults = true;
                    }
                    else if (indexFolder.folderData.FsType == 0 && HasSortedFolderResult)
                    {
                        Case ac = null;
                        Model.Model.MainModel.GetActiveCase(out ac);
                        IndexResultData indexRes = ac.Provider.GetIndexResultData(indexFolder.Id, this.URLName);
                        if (indexRes != null)
                            SetIndexResultProperties(indexRes);
                        else
                            hasIndexResults = false;
                    }
                }
                else
                {
                    indexResultProperties.Clear();
                    hasFolderResults = false;
                    hasIndexResults = false;
                }
            }
        }

        /// <summary>
        /// Public entry to the protected SetIndexResult, with the same reference check.
        /// </summary>
        public void DoSetIndexResult(IndexResultData indexResult)
        {
            SetIndexResult(indexResult);
        }

        /// <summary>
        /// Does nothing until a reader exists, that is, until the node has been read or navigated.
        /// </summary>
        public void UpdateIndexedData()
        {
            if (reader != null)
                ((StorageNodeReader)reader).UpdateIndexedData();
        }

        /// <summary>
        /// Uses the cached folder's id when there is one. Otherwise it asks the provider by URL,
        /// and throws when there is no active case.
        /// </summary>
        public int GetIndexFolderId()
        {
            if (indexFolderResult != null)
                return indexFolderResult.Id;

            Case c = null;
            Model.Model.MainModel.GetActiveCaseThrow(out c);
            return c.Provider.GetIndexFolderId(URL);
        }

        /// <summary>
        /// The node's id in its case: the index folder id.
        /// </summary>
        public int Id { get { return GetIndexFolderId(); } }

        /// <summary>
        /// The case the node is read in: the active one, as GetIndexFolderId takes it.
        /// </summary>
        public Case ParentCase
        {
            get
            {
                Case c = null;
                Model.Model.MainModel.GetActiveCaseThrow(out c);
                return c;
            }
        }

        public bool HasSortedFileResult { get { return hasIndexResults; } }
        /// <summary>
        /// Sorted folder results exist only for a folder whose features include text detection.
        /// </summary>
        public bool HasSortedFolderResult { get { return indexFolderResult != null && indexFolderResult.Features.Contains(FeatureType.TextDet); } }

        public virtual bool CanBeIndexed { get { return true; } }

        public virtual bool CanBeFullTextSearch { get { return true; } }

        public virtual bool CanContainSortedItems { get { return CanBeIndexed; } }

        #region Native memory dealocations & Lazy creation
        /// <summary>
        /// When true, EndInit may release the native storage of nested storage nodes.
        /// </summary>
        protected virtual bool MinimizeNativeMemory { get { return true; } }
        #endregion

        /// <summary>
        /// Throws once the node is disposed. Otherwise it reopens a released storage from the
        /// parent's storage by url_name under syncStorage, which requires the parent to be a
        /// StorageNode. Network and file errors are tagged with this node's mount point before they
        /// are rethrown.
        /// </summary>
        public StorageWrapper Storage
        {
            get
            {
                try
                {
                    if (disposed) throw new Exception("Node already disposed");
                    lock (syncStorage)
                    {
                        if (storage == null)
                            storage = ((StorageNode)Parent).Storage.OpenStorage(url_name);
                    }
                }
                catch (NetworkConnectionException e)
                {
                    e.Source = mountPointNode;
                    throw;
                }
                catch (FileErrorNativeException e)
                {
                    e.Source = mountPointNode;
                    throw;
                }
                
                return storage;
            }
        }

        public string StorageType
        {
            get { return storageType; }
        }

        public Connection Connection
        {
            get { return connection; }
        }

        /// <summary>
        /// Returns the owned context, else the mount point's context, else null. The setter accepts
        /// only the first non-null value and ignores later ones. It tags an untagged context with
        /// this node and hooks it to the mount point.
        /// </summary>
        public PluginContexts.UserContext UserContext
        {
            get
            {
                if (definedUserContext != null) 
                    return definedUserContext;
               if (mountPointNode != null) 
                    return mountPointNode.UserContext;
                return null;
            }
            set 
            {
                if (definedUserContext == null && value != null)
                {
                    definedUserContext = value;
                    if (definedUserContext.Tag == null) definedUserContext.Tag = this;
                    if (mountPointNode != null) mountPointNode.HookToUserContext(definedUserContext);
                }
            }
        }

        /// <summary>
        /// Falls back to the nearest ancestor's plugin id and caches it. A null result is not
        /// cached, so it is looked up again next time.
        /// </summary>
        public string PluginId
        {
            get
            {
                if (pluginId == null)
                {
                    StorageNode parentStorageNode = Parent as StorageNode;
                    if (parentStorageNode != null)
                        pluginId = parentStorageNode.PluginId;
                }
                return pluginId;
            }
            set { pluginId = value; }
        }

        public bool MountByPlugin
        {
            get { return mountPlugin; }
        }

        /// <summary>
        /// Calls Read when no reader exists yet, then returns the reader's map built from the
        /// children present at that moment.
        /// </summary>
        public Dictionary<string, StorageNode> NodesMap
        {
            get
            {
                if (reader == null)
                    Read();
                return ((StorageNodeReader)reader).NodesMap;
            }
        }

        public MountPointNode MountPointNode { get { return mountPointNode; } }

        /// <summary>
        /// Whether this node, or one of its children read so far, is of the node type (e.g. "FS" for
        /// an evidence whose content is a file system).
        /// </summary>
        public bool ContainsNodeType(string nodeType)
        {
            if (NodeTypeAttribute.ContainsNodeType(this, nodeType))
                return true;
            lock (nodes)
            {
                foreach (INode node in nodes)
                    if (NodeTypeAttribute.ContainsNodeType(node, nodeType))
                        return true;
            }
            return false;
        }

        public string SourceStreamName { get { return sourceStreamName; } }

        /// <summary>
        /// Clears this node's folder result, then does the same for each ancestor up the chain
        /// while the parent is still indexed.
        /// </summary>
        public void ResetIndexCheckPoint()
        {
            lock (syncIndex)
            {
                indexFolderResult = null;
                StorageNode parentStorageNode = Parent as StorageNode;
                if (parentStorageNode != null && parentStorageNode.ItemIndexed)
                {
                    parentStorageNode.ResetIndexCheckPoint();
                }
            }
        }

        /// <summary>
        /// When the parent is indexed but this node has no index folder id, and the case is open,
        /// the parent's checkpoints are rebalanced per feature. Checkpoints are then reset up the
        /// chain, the hash database change is announced, and it returns true. A running indexing
        /// task that overlaps this URL makes it return false without changes. An unindexed child of
        /// an indexed parent returns true without changes.
        /// </summary>
        public bool UpdateIndexCheckpointsForVFM()
        {
            StorageNode parentStorageNode = Parent as StorageNode;
            if (parentStorageNode == null)
                return false;

            Case c = null;
            Model.Model.MainModel.GetActiveCase(out c);

            if (parentStorageNode.ItemIndexed && GetIndexFolderId() == 0 && c != null && !c.IsClosing)
            {
                if (Model.Model.MainModel.TaskPool.CheckIndexingIntersection(URL, null))
                {
                    return false;
                }
                
                Model.Model.MainModel.OnStopUpdateSortedFiles();
                parentStorageNode.IndexFolder.Features.ForEach(feature =>
                {
                    c.Provider.RebalanceIndexCP(parentStorageNode.URL, feature);
                });
                parentStorageNode.ResetIndexCheckPoint();
                Model.Model.MainModel.OnHashesDatabaseChanged();
                return true;
            }
            else if (!ItemIndexed && parentStorageNode.ItemIndexed)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Indexed means the node has a folder result with at least one feature.
        /// </summary>
        public bool ItemIndexed
        {
            get
            {
                lock (syncIndex)
                {
                    return IndexFolder != null && IndexFolder.Features.Count > 0;
                }
            }
        }

        public IndexResultData IndexResult { get { return indexResult; } }

        public bool IsPersist { get { return true; } }

        public IndexFolder IndexFolder { get { return indexFolderResult; } }

        /// <summary>
        /// Creates the reader under synchNodesReaded, so a search can start on a node that was
        /// never read.
        /// </summary>
        public INode NavigateTillFound(string urlName)
        {
            lock (synchNodesReaded)
            {
                if (reader == null)
                    reader = CreateReader();
            }
            if (reader == null)
                return null;
            return ((StorageNodeReader)reader).NavigateTillFound(urlName);
        }

        #region Context

        /// <summary>
        /// Context data comes from the mount point's evidence data by URL, and there is none
        /// without a mount point.
        /// </summary>
        public bool HasContextData
        {
            get { return mountPointNode != null && mountPointNode.EvidenceContextData.HasContextData(this.URL); }
        }

        public ContextData ContextData
        {
            get 
            {
                if (mountPointNode != null)
                    return mountPointNode.EvidenceContextData.GetContextData(this.URL);
                return null;
            }
        }

        #endregion

        #region DeterminatedNode

        /// <summary>
        /// Creates the reader the same way as NavigateTillFound, then streams children to the
        /// callback.
        /// </summary>
        public void DeterminatedRead(DeterminatedReadDelegate childsSender)
        {
            lock (synchNodesReaded)
            {
                if (reader == null)
                    reader = CreateReader();
            }
            if (reader != null)
                ((StorageNodeReader)reader).DeterminatedRead(childsSender);
        }

        #endregion

        #region Cleaning Memory Support
        /// <summary>
        /// Only subclasses that return true have their unnavigated children removed by
        /// FreeForCleaning.
        /// </summary>
        protected virtual bool CanBeCleaned { get { return false; } }

        /// <summary>
        /// Raises the count on this node and on every StorageNode ancestor. A file two levels below
        /// a root therefore raises the counts of the file, the folder and the root by one each.
        /// </summary>
        public void AddRef()
        {
            lock (viewerUsageCounter) viewerUsageCounter.Value++;
            StorageNode pSNode = Parent as StorageNode;
            if (pSNode != null)
                pSNode.AddRef();
        }

        private void RemRef()
        {
            lock (viewerUsageCounter) viewerUsageCounter.Value--;
            StorageNode pSNode = Parent as StorageNode;
            if (pSNode != null)
                pSNode.RemRef();
        }

        /// <summary>
        /// Lowers the count along the chain, then frees children once this node's count is zero or
        /// below. It skips nodes that are disposed or unread, and nodes whose NodesMap was built,
        /// since that map still refers to the children. Nothing happens while a read of a partly
        /// cleared node is running. Disposing any child marks the node as unread.
        /// </summary>
        public void FreeForCleaning()
        {
            if (IsReading && isPartialyCleared)
                return;

            lock (viewerUsageCounter)
            {
                RemRef();
                if (viewerUsageCounter.Value <= 0)
                { 
                    lock (synchNodesReaded)
                    {
                        if (disposed || reader == null)
                            return;
                        if (((StorageNodeReader)reader).NodesMapFilled)
                            return;
                    }
                    int nNodesCleared;
                    lock (nodes)
                        nNodesCleared = ClearSomeNodes();
                    if (nNodesCleared > 0)
                        AfterClearing();
                }
            }
        }

        /// <summary>
        /// The node is marked unread, so the next access reads it again. It counts as partly
        /// cleared only while some children remain.
        /// </summary>
        protected virtual void AfterClearing()
        {
            lock (synchNodesReaded)
            {
                nodesReaded = false;
                isPartialyCleared = nodes.Count > 0;
            }
        }

        /// <summary>
        /// Goes through a copy of the list and disposes cleanable children that were never
        /// navigated. When any were removed, it runs a full collection, waits for finalizers and
        /// collects again, so objects freed by finalizers are reclaimed as well.
        /// </summary>
        private int ClearSomeNodes()
        {
            int nNodesCount = 0;
            foreach (INode nd in new ArrayList(nodes))
            {
                bool needDelete = false;
                StorageNode strNode = nd as StorageNode;
                if (strNode != null && strNode.CanBeCleaned)
                {
                    if (!strNode.Navigated)
                        needDelete = true;
                }
                if (needDelete)
                {
                    nodes.Remove(nd);
                    nd.Dispose();
                    nNodesCount++;
                }
            }

            if (nNodesCount > 0)
            {
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                System.GC.Collect();
            }

            return nNodesCount;
        }
        #endregion

        /// <summary>
        /// The generator used when a storage type has no special node type, building a plain
        /// StorageNode.
        /// </summary>
        public class DefaultStorageNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent,StorageWrapper storage)
            {
                return new StorageNode(parent, storage);
            }            
        }
    }
}
