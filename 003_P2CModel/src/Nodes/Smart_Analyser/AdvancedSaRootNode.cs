/*
 * Acts as the root of the analyzer results beneath a file-system root node, and creates the
 * analyzer manager from that node's connection and mount point. The nested reader either runs the
 * analysis and saves the results into the mount point's evidence context data under this node's
 * URL, or restores results saved earlier. It then adds the category nodes. Categories are built
 * once and cached until Clear, which also drops the saved results so the next read analyzes again.
 * Analysis progress reaches the node through an observer whose callback can ask the analysis to
 * stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Smart_Analyser;
using P2CModel.Model;
using UtilsLib;
using UtilsLib.PropertyUtils;
using UtilsLib.Generic;

namespace P2CModel.Nodes.Smart_Analyser
{
    [NodeType("AdvancedSA")]
    public class AdvancedSaRootNode : CheckableNode, IAdvancedSaManagerProvider, IDeterminatedNode, IContextNode
    {
        #region vars
        private IAdvancedSaManager advancedSaManager;
        private StorageNode fsRootNode;
        /// <summary>
        /// The wrapper doubles as the lock object, because its Value is null until the categories
        /// are built and again after Clear.
        /// </summary>
        private ObjectRef<INodeCollection> advancedSaCategories = new ObjectRef<INodeCollection>(null);
        #endregion

        #region constructor
        public AdvancedSaRootNode(INode parentNode, StorageNode fsRootNode, AdvancedSaType advancedSaType)
            : base(parentNode)
        {
            this.fsRootNode = fsRootNode;
            // MountPointNode is dereferenced here, so the file-system root must already have a
            // mount point.
            advancedSaManager = fsRootNode.Connection.AgentInfoProcessor.CreateAdvancedSaManager(fsRootNode.Connection.UserContext, fsRootNode.MountPointNode.Source, fsRootNode.MountPointNode.MountSourceType, advancedSaType);
        }
        #endregion

        #region props to IDetectManagerProvider
        public IAdvancedSaManager AdvancedSaManager
        {
            get { return advancedSaManager; }
        }

        /// <summary>
        /// Built lazily under the lock from the manager's found data. A category with no entries is
        /// left out, so between zero and six children result. Clear resets Value to null, which
        /// makes the next access rebuild the list.
        /// </summary>
        public INodeCollection Categories
        {
            get
            {
                lock (advancedSaCategories)
                {
                    if (advancedSaCategories.Value == null)
                    {

                        advancedSaCategories.Value = new INodeCollection();
                        AddCategory(DetectorCategory.EmailsCategory, AdvancedSaNames.EmailsCategory);
                        AddCategory(DetectorCategory.ChatsCategory, AdvancedSaNames.ChatsCategory);
                        AddCategory(DetectorCategory.BrowsersCategory, AdvancedSaNames.BrowsersCategory);
                        AddCategory(DetectorCategory.MyDocumentsCategory, AdvancedSaNames.MyDocumentsCategory);
                        AddCategory(DetectorCategory.RecentlyFilesCategory, AdvancedSaNames.RecentlyFilesCategory);
                        AddRegistryCategory();
                    }
                    return advancedSaCategories.Value;
                }
            }
        }

        private void AddCategory(DetectorCategory detectorCategory, string categoryName)
        {
            var detectedEntryList = advancedSaManager.GetCategorizedFoundData(detectorCategory);
            if (detectedEntryList != null && detectedEntryList.Count > 0)
                advancedSaCategories.Value.Add(new AdvancedSaCategoryNode(this, categoryName, detectedEntryList));
        }

        /// <summary>
        /// Adds the registry category only when the manager reports at least one root system
        /// storage.
        /// </summary>
        private void AddRegistryCategory()
        {
            var nodeCollection = new INodeCollection();
            var regStorageList = advancedSaManager.PullRootSystemStorages();
            if (regStorageList != null && regStorageList.Count > 0)
                advancedSaCategories.Value.Add(new AdvancedSaRegCategoryNode(this, regStorageList));
        }

        /// <summary>
        /// Stores the manager's found data as SmartAnalyzerParams in the context data for this
        /// node's URL, replacing earlier parameters. Without a mount point or evidence context
        /// nothing is saved, and the next read analyzes again.
        /// </summary>
        public void SaveAnalysisResults()
        {
            if (fsRootNode.MountPointNode != null && fsRootNode.MountPointNode.EvidenceContextData != null)
            {
                //фича для сохранения sa нод
                fsRootNode.MountPointNode.EvidenceContextData.GetContextData(URL).ReplaceParameter(
                    new P2CModel.PluginContexts.SmartAnalyzerParams(advancedSaManager.SaFoundDataList)
                    );
            }
        }

        /// <summary>
        /// Reads back the saved SmartAnalyzerParams. Under the manager lock, also taken by Clear,
        /// it installs the found data and marks the manager as analyzed. Missing context or
        /// parameters leave the manager unchanged.
        /// </summary>
        public void RestoreAnalysisResults()
        {
            var contextData = ContextData;
            if (contextData != null)
            {
                var sap = (contextData[typeof(P2CModel.PluginContexts.SmartAnalyzerParams)] as P2CModel.PluginContexts.SmartAnalyzerParams);
                if (sap != null)
                    lock (advancedSaManager)
                    {
                        advancedSaManager.SaFoundDataList = sap.SaFoundDataList;
                        advancedSaManager.Analyzed = true;
                    }
            }
        }
        #endregion

        #region IDeterminatedNode Members


        /// <summary>
        /// The first caller creates the reader and reads, which may run the whole analysis, while
        /// holding synchNodesReaded, so callers arriving meanwhile wait. Children are then passed
        /// out without the lock.
        /// </summary>
        public void DeterminatedRead(DeterminatedReadDelegate childsSender)
        {
            lock (synchNodesReaded)
            {
                if (reader == null)
                {
                    reader = CreateReader();
                    reader.Read();
                }
            }
            ((AdvancedSaRootNodeReader)reader).DeterminatedRead(childsSender);
        }



        #endregion

        #region INode Overrides

        public override NodeCategory Category
        {
            get { return NodeCategory.Case; }
        }

        public override string IconName
        {
            get { return AdvancedSaNames.AdvancedSaRootIconName; }
        }

        public override string URLName
        {
            get { return AdvancedSaNames.AdvancedSaRootNodeURLName; }
        }


        public override string Name
        {
            get { return resourceManager.GetHeader("Nodes.AdvancedSaRootNode"); }
        }

        /// <summary>
        /// Returns a new empty bag on every access, so nothing put into it persists.
        /// </summary>
        protected override UtilsLib.PropertyUtils.PropertyBag PropertyBag
        {
            get { return new PropertyBag(); }
        }

        #endregion

        #region IHeavyNode Members

        protected override IReader CreateReader()
        {
            return new AdvancedSaRootNodeReader(this);
        }

        /// <summary>
        /// True only once a reader exists and its analysis is running.
        /// </summary>
        public override bool CanStopRead
        {
            get { return (reader != null) && ((AdvancedSaRootNodeReader)reader).CanStopRead; }
        }

        #endregion

        #region BaseStorageBaseContainerNode Overrides

        /// <summary>
        /// Order matters here. The manager state and cached categories are reset under the manager
        /// lock, then the saved context is removed so the next read runs the analysis instead of
        /// restoring. Only then are the children cleared and an update raised.
        /// </summary>
        public override void Clear()
        {
            lock (advancedSaManager)
            {
                advancedSaManager.Analyzed = false;
                advancedSaManager.SaFoundDataList = null;
                advancedSaCategories.Value = null;
            }
            if (HasContextData)
                fsRootNode.MountPointNode.EvidenceContextData.RemoveContextData(URL);
            base.Clear();
            OnUpdate();
        }

        #endregion
        #region IContextNode members
        public Connection Connection { get { return fsRootNode.Connection; } }

        /// <summary>
        /// Both members look up context data by this node's URL and yield false or null when the
        /// mount point or its evidence context is missing.
        /// </summary>
        public bool HasContextData { get { return (fsRootNode.MountPointNode != null && fsRootNode.MountPointNode.EvidenceContextData != null && fsRootNode.MountPointNode.EvidenceContextData.HasContextData(URL)); } }
        public P2CModel.PluginContexts.ContextData ContextData { get { return (fsRootNode.MountPointNode != null && fsRootNode.MountPointNode.EvidenceContextData != null ? fsRootNode.MountPointNode.EvidenceContextData.JustGetContextData(URL) : null); } }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// The reader is stopped before the manager is disposed. Stopping only sets a flag, which
        /// the analysis sees at its next progress callback.
        /// </summary>
        public override void Dispose()
        {

            if (reader != null)
                reader.StopRead(); //остановить работу сканнера, пусть скан и закончится, но без самого сканирования.

            if (advancedSaManager != null)
                advancedSaManager.Dispose();

            base.Dispose();
        }
        #endregion

        #region Reader

        internal class AdvancedSaRootNodeReader : BaseContainerNodeReader
        {
            public AdvancedSaRootNodeReader(BaseContainerNode node)
                : base(node)
            {
                // enumObserver is set by a field initializer, so it already exists when this
                // constructor body subscribes.
                enumObserver.Progress += new P2CModel.NativeWrappers.EnumObserver.ProgressDelegate(enumObserver_Progress);
            }

            /// <summary>
            /// Without saved context, the analysis runs synchronously on this thread with analyzing
            /// set, which is what makes CanStopRead true, and the scan list holds a single
            /// DataType. A NodeIsDisposedException is swallowed only when the node has in fact been
            /// disposed meanwhile.
            /// </summary>
            protected override void ReadNodes()
            {
                try
                {
                    AdvancedSaRootNode sa_node = node as AdvancedSaRootNode;
                    var contextNode = node as P2CModel.NodesLogic.IContextNode;

                    if (!contextNode.HasContextData)
                    {
                        analyzing.Value = true;
                        var scanList = new List<DataType> { };
                        scanList.Add(DataType.PocoMail);
                        sa_node.AdvancedSaManager.RunAnalysis(enumObserver, scanList);
                        analyzing.Value = false;

                        sa_node.SaveAnalysisResults();
                    }
                    else
                        sa_node.RestoreAnalysisResults();

                    lock (node.Nodes)
                    {
                        foreach (var c in sa_node.Categories)
                            node.Nodes.Add(c);
                        // Categories returns the same cached collection that was just iterated.
                        node.OnAddedChilds(sa_node.Categories);
                    }
                }
                catch (NodeIsDisposedException)
                {
                    if (!node.IsDisposed)
                        throw;
                }
            }

            #region IDisposable Members

            /// <summary>
            /// Removing a newly built delegate works because delegates compare equal by target and
            /// method.
            /// </summary>
            public override void Dispose()
            {
                if (enumObserver != null)
                    enumObserver.Progress -= new P2CModel.NativeWrappers.EnumObserver.ProgressDelegate(enumObserver_Progress);
                base.Dispose();
            }

            #endregion
            
            #region Extra Deterministic funcs
            public void DeterminatedRead(DeterminatedReadDelegate childsSender)
            {
                ObjectRef<bool> cont = new ObjectRef<bool>(true);
                foreach (INode o in node.Nodes)
                {
                    childsSender(o as IDeterminatedNode, cont);
                    if (!cont)
                        break;
                }
            }
            #endregion Extra Deterministic funcs

            #region Moved in from detecting node

            private EnumObserver enumObserver = new EnumObserver();
            private ObjectRef<bool> analyzing = new ObjectRef<bool>(false);
            public bool CanStopRead
            {
                get { return analyzing; }
            }

            private ObjectRef<bool> aborted = new ObjectRef<bool>(false);
            /// <summary>
            /// Only sets the flag, and CanContinue acts on it at the next progress callback.
            /// </summary>
            public override void StopRead()
            {
                lock (aborted)
                {
                    aborted.Value = true;
                }
            }

            /// <summary>
            /// Returns the same value it writes to continue_. A disposed node stops the analysis.
            /// An abort request stops it too and is consumed, so the flag is false again for a
            /// later read.
            /// </summary>
            protected bool CanContinue(out bool continue_)
            {
                if (node.IsDisposed)
                {
                    continue_ = false;
                    return false;
                }

                lock (aborted)
                {
                    if (aborted)
                    {
                        continue_ = false;
                        aborted.Value = false;
                        return false;
                    }
                }
                continue_ = true;
                return true;
            }

            /// <summary>
            /// continue_ is handed back to the observer, so a false value ends the analysis.
            /// Progress is reported only while it continues.
            /// </summary>
            private void enumObserver_Progress(long current, long maximum, ref bool continue_)
            {
                if (CanContinue(out continue_))
                    node.OnProgress(GetProgress(current));
            }

            /// <summary>
            /// Loaded once from the resources when the reader class is first used. GetProgress
            /// returns this label, an empty middle entry and current taken as a percentage as it
            /// stands, for example 42 gives "42 %".
            /// </summary>
            static string analyzingProcessStr = P2CModel.Model.Model.MainModel.ResourceManager.GetHeader("Nodes.AnalyzingProcess");
            private string[] GetProgress(long current)
            {
                return new string[] { analyzingProcessStr, "", string.Format("{0} %", current) };
            }
            #endregion
        }
        #endregion
    }
}
