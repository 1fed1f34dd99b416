/*
 * Runs type and thumbnail detection for storage nodes over a DetectSession. StartDetection stops
 * any running session, collects the nodes still needing detection or a thumbnail into a map keyed
 * by URL name, and starts a new session only if the map is not empty. Result callbacks look nodes
 * up by that name and pass them their data. Folders registered through AddVirtualFolder are kept
 * per plugin id; after a session finishes, a new thread asks each live folder which plugins apply
 * and mounts them. Disposing the owner stops detection, and AdvancedSaDetectManager detects an
 * explicit node collection through decorated nodes.
 */
using System;
using System.Collections.Generic;
using P2CModel.Nodes.Smart_Analyser;
using P2CModel.Sessions;
using System.Linq;
using System.Threading;
using dorlafen.Interfaces;
using P2CModel.NativeWrappers;
using UtilsLib;
using P2CTypes;
using System.Diagnostics;

namespace P2CModel.NodesLogic
{
    class NodeDetectManager : IDetectManager
    {
        protected StorageNode ownerNode;

        protected DetectSession detectSession;
        Thread mountFolderThread;

        #region Events

        public event DetectSession.DetectFinishedDelegate DetectFinished;

        #endregion

        /// <summary>
        /// Rebuilt on every StartDetection and cleared on stop, and always accessed under its own
        /// lock because results arrive from the session. With duplicate URL names the first node
        /// keeps the key.
        /// </summary>
        protected Dictionary<string, IDetectingNode> detectingNodesMap = new Dictionary<string, IDetectingNode>();
        /// <summary>
        /// Maps each folder to its plugin ids without repeats; the mount thread empties it after
        /// processing.
        /// </summary>
        Dictionary<IVirtualFolderMounter, List<string>> detectedFolders = new Dictionary<IVirtualFolderMounter, List<string>>();

        public NodeDetectManager(StorageNode ownerNode)
        {
            this.ownerNode = ownerNode;
            ownerNode.Disposed += ownerNode_Disposed;
        }

        void ownerNode_Disposed(ICallDisposable self)
        {
            // The handler unsubscribes itself, so it stops detection only once.
            ownerNode.Disposed -= ownerNode_Disposed;
            StopDetection();
        }

        protected void OnDetectFinished()
        {
            if (DetectFinished != null)
                DetectFinished();
        }

        public virtual void StartDetection(bool createThumbnails)
        {
            // Without a live connection nothing changes, and any running session is left as it is.
            if (!ownerNode.Connection.IsAlive)
                return;

            // Locks are taken in the order this, detectingNodesMap, ownerNode.Nodes;
            // InternalStopDetection locks this again, which Monitor allows on the same thread.
            lock (this)
            {
                InternalStopDetection();

                lock (detectingNodesMap)
                {
                    detectingNodesMap.Clear();

                    lock (ownerNode.Nodes)
                    {
                        // With MountByPlugin only the owner itself is detected; if it is not an
                        // IDetectingNode the map stores null, and the result handler then skips
                        // that entry.
                        if (ownerNode.MountByPlugin)
                        {
                            var detectingNode = ownerNode as IDetectingNode;
                            detectingNodesMap.Add(ownerNode.URLName, detectingNode);
                        }
                        else
                        {
                            foreach (var subNode in ownerNode.Nodes)
                            {
                                StorageNode storageNode = subNode as StorageNode;
                                IDetectingNode detectingNode = subNode as IDetectingNode;

                                if (storageNode != null && detectingNode != null)
                                {
                                    // Queued when not yet detected, or when a thumbnail is
                                    // expected but missing: a detected node with HasThumbnail true
                                    // and Thumbnail null is queued again.
                                    if (!detectingNode.IsDetected || (detectingNode.HasThumbnail && (detectingNode.Thumbnail == null)))
                                    {
                                        try
                                        {
                                            // Dictionary.Add throws on a duplicate key; that is
                                            // logged as a warning and the node is skipped.
                                            detectingNodesMap.Add(subNode.URLName, detectingNode);
                                        }
                                        catch (Exception e)
                                        {
                                            String sMessage = String.Format("Not unique URLName = \"{0}\" for node {1}", subNode.URLName, subNode.ToString());
                                            Trace.WriteLine(new Exception(sMessage, e), Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Warning"));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (detectingNodesMap.Count > 0)
                {
                    // No session is created when nothing needs detection; subscribing before Start
                    // means results raised as soon as the session starts still reach the handlers.
                    detectSession = new P2CModel.Sessions.DetectSession(ownerNode.Connection);
                    detectSession.SessionObserver.AsyncMod = false;
                    detectSession.DetectResult += detectSession_DetectResult;
                    detectSession.DetectFinished += detectSession_DetectFinished;
                    detectSession.Start(ownerNode.Storage, createThumbnails);
                }
            }
        }

        public void StopDetection()
        {
            InternalStopDetection();
        }

        /// <summary>
        /// Each lookup holds the map lock only briefly, and SetDetectData runs outside it. Names
        /// missing from the map, for example after a stop cleared it, are ignored.
        /// </summary>
        protected virtual void detectSession_DetectResult(IEnumerable<P2CModel.Sessions.DetectSession.DetectInfo> detectInfos)
        {
            foreach (P2CModel.Sessions.DetectSession.DetectInfo detectInfo in detectInfos)
            {
                IDetectingNode detectingNode = null;
                lock (detectingNodesMap)
                {
                    detectingNodesMap.TryGetValue(detectInfo.UrlName, out detectingNode);
                }

                if (detectingNode != null)
                    detectingNode.SetDetectData(this, detectInfo.Types, detectInfo.Thumbnail, detectInfo.Size, detectInfo.HasThumbnail);
            }
        }

        /// <summary>
        /// DetectFinished is raised first. Mounting then runs on a separate thread only if folders
        /// were queued, and that thread takes the folder lock again itself.
        /// </summary>
        protected virtual void detectSession_DetectFinished()
        {
            if (DetectFinished != null)
                DetectFinished();

            lock (detectedFolders)
            {
                if (detectedFolders.Count == 0)
                    return;
            }

            mountFolderThread = new Thread(MountFolderThreadRun);
            mountFolderThread.Start();
        }

        /// <summary>
        /// The map is cleared first so late results find no node; then the handlers are detached
        /// before the session is disposed. With no session it only clears the map.
        /// </summary>
        protected void InternalStopDetection()
        {
            lock (this)
            {
                lock (detectingNodesMap)
                {
                    detectingNodesMap.Clear();
                }

                if (detectSession != null)
                {
                    detectSession.DetectResult -= detectSession_DetectResult;
                    detectSession.DetectFinished -= detectSession_DetectFinished;
                    detectSession.Dispose();
                    detectSession = null;
                }
            }
        }

        /// <summary>
        /// A plugin id is added at most once per folder. If a case is active, the folder URL and
        /// its id list are recorded in the case info, which is persisted only when AddPair returns
        /// true.
        /// </summary>
        public void AddVirtualFolder(IVirtualFolderMounter storageFolder, string pluginId)
        {
            lock (detectedFolders)
            {
                List<string> pluginIdList = null;
                if (detectedFolders.TryGetValue(storageFolder, out pluginIdList))
                {
                    if (!pluginIdList.Contains(pluginId))
                        pluginIdList.Add(pluginId);
                }
                else
                {
                    pluginIdList = new List<string>();
                    pluginIdList.Add(pluginId);
                    detectedFolders.Add(storageFolder, pluginIdList);
                }

                Model.Case activeCase = null;
                Model.Model.MainModel.GetActiveCase(out activeCase);

                if (activeCase != null)
                {
                    if (activeCase.Info.VfsDetected.AddPair(((INode)storageFolder).URL, pluginIdList))
                    {
                        activeCase.Provider.UpdateCaseInfo(activeCase.Info);
                    }
                }
            }
        }

        /// <summary>
        /// The folder lock is held for the whole pass, so AddVirtualFolder calls block until
        /// mounting finishes. Disposed folders are skipped, and only plugins returned by
        /// CheckVFMPlugins are offered.
        /// </summary>
        private void MountFolderThreadRun()
        {
            try
            {
                lock (detectedFolders)
                {
                    foreach (KeyValuePair<IVirtualFolderMounter, List<string>> pair in detectedFolders)
                    {
                        if (!((INode)pair.Key).IsDisposed)
                        {
                            var availableFormatIDList = pair.Key.CheckVFMPlugins(pair.Value);
                            if (availableFormatIDList != null && availableFormatIDList.Count > 0)
                            {
                                Model.Model.MainModel.OnMountVirtualFolder(pair.Key, availableFormatIDList);

                                // The count is checked again after the event, so a handler that
                                // empties the list prevents the folder from being added.
                                if (availableFormatIDList.Count > 0)
                                {
                                    pair.Key.AddDetectedVirtualFolder(availableFormatIDList);
                                }
                            }
                        }
                    }

                    // Every entry is cleared, including skipped ones, so each folder is handled
                    // once per finished session.
                    detectedFolders.Clear();
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e);
            }
        }
    }

    class AdvancedSaDetectManager : NodeDetectManager
    {
        /// <summary>
        /// Only these nodes are considered for detection, instead of the owner's children.
        /// </summary>
        INodeCollection nodesToDetect;

        public AdvancedSaDetectManager(StorageNode storageNode, INodeCollection nodesToDetect)
            : base(storageNode)
        {
            this.nodesToDetect = nodesToDetect;
        }

        /// <summary>
        /// Properties are refilled before the base raises DetectFinished, so its subscribers see
        /// the refilled values.
        /// </summary>
        protected override void detectSession_DetectFinished()
        {
            foreach (var node in nodesToDetect)
            {
                if (node is AdvancedSaAvailableNode)
                {
                    AdvancedSaAvailableNode advancedSaAvailableNode = node as AdvancedSaAvailableNode;
                    advancedSaAvailableNode.RefillProperies();
                }
            }

            base.detectSession_DetectFinished();
        }

        public override void StartDetection(bool createThumbnails)
        {
            if (!ownerNode.Connection.IsAlive)
                return;

            lock (this)
            {
                InternalStopDetection();

                List<P2CModel.NativeWrappers.StorageWrapper> nodesList = new List<NativeWrappers.StorageWrapper>();
                lock (detectingNodesMap)
                {
                    detectingNodesMap.Clear();

                    foreach (var subNode in nodesToDetect)
                    {
                        IDecoratedNode decoratedNode = subNode as IDecoratedNode;
                        IDetectingNode detectingNode = subNode as IDetectingNode;

                        if (decoratedNode != null && detectingNode != null)
                        {
                            if (!detectingNode.IsDetected || (detectingNode.HasThumbnail && (detectingNode.Thumbnail == null)))
                            {
                                try
                                {
                                    // The key is added before the storage, so a duplicate name
                                    // throws before the storage is listed; this keeps the list and
                                    // the map in step.
                                    detectingNodesMap.Add(decoratedNode.StorageNode.URLName, detectingNode);
                                    nodesList.Add(decoratedNode.StorageNode.Storage);
                                }
                                catch (Exception e)
                                {
                                    String sMessage = String.Format("Not unique URLName = \"{0}\" for node {1}", subNode.URLName, subNode.ToString());
                                    Trace.WriteLine(new Exception(sMessage, e), Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Warning"));
                                }
                            }
                        }
                    }
                }

                if (detectingNodesMap.Count > 0)
                {
                    detectSession = new P2CModel.Sessions.DetectSession(ownerNode.Connection);
                    detectSession.SessionObserver.AsyncMod = false;
                    detectSession.DetectResult += detectSession_DetectResult;
                    detectSession.DetectFinished += detectSession_DetectFinished;

                    // Start2 receives the collected storages explicitly, instead of the owner's
                    // single storage.
                    detectSession.Start2(nodesList, createThumbnails);
                }
            }
        }
    }
}
