using System;
using System.Collections.Generic;
using System.Linq;
using dorlafen.Interfaces;
using UtilsLib;
using UtilsLib.PropertyUtils;
using System.Drawing;
using System.ComponentModel;

using System.Threading;



using System.Diagnostics;


using UtilsLib.Generic;
using P2CModel.NativeWrappers;


using P2CModel.Model;

using P2CModel.Resources;

using P2CTypes;

namespace P2CModel.NodesLogic
{
    /// <summary>
    /// Base class for all containter nodes.
    /// </summary>
    public abstract class BaseContainerNode : INode
    {
        /// <summary>
        /// resource manager instance
        /// </summary>
        protected static ResourceManager resourceManager = Model.Model.MainModel.ResourceManager;
        /// <summary>
        /// resource manager string for unknown
        /// </summary>
        protected static string strUnknown = resourceManager.GetHeader("Nodes.FileType.Unknown");

        /// <summary>
        /// flag to be determined thahe object disposed
        /// needed to check when conn dropt and object already deleted - somtimes 
        /// we notify dispose on owner not owned object and gots exceptions
        /// </summary>
        protected bool disposed = false;
        /// <summary>
        /// indicates weather this node was navigated in presentation form of P2CView 
        /// </summary>
        private bool navigated = false;
        /// <summary>
        /// Node check state, is protected becouse
        /// some non leaf nodes can control its check state based on
        /// his child nodes check states
        /// </summary>
        protected NodeCheckState checkState;
        /// <summary>
        /// Parent node; normal parent can be only
        /// base container node
        /// </summary>
        private INode parentNode;
        /// <summary>
        /// flag to determine weather a container node whether
        /// is read for child nodes on not; this is needed in specific situations
        /// such are reading notes or deleting object, ect.
        /// </summary>
        internal bool nodesReaded = false;
        /// <summary>
        /// Class who wraps nodes reading objects
        /// </summary>
        protected IReader reader = null;
        /// <summary>
        /// Node name path
        /// </summary>
        protected string namepath = null;
        /// <summary>
        /// trace listener (for logging)
        /// </summary>
        protected static TraceListener fileListener = null;


        /// <summary>
        /// known category type for node
        /// </summary>
        public abstract NodeCategory Category
        {
            get;
        }

        /// <summary>
        /// representation name for file icon saved in the resourse file
        /// </summary>
        public abstract string IconName
        {
            get;
        }

        /// <summary>
        /// Returnes the FileInfo item property bag (used for node info presentation)
        /// </summary>
        [Browsable(true)]
        protected abstract PropertyBag PropertyBag
        {
            get;
        }

        /// <summary>
        /// node name - default is the ful name
        /// </summary>
        public abstract string Name
        {
            get;
        }

        /// <summary>
        /// Reader object factory method
        /// </summary>
        /// <returns></returns>
        protected abstract IReader CreateReader();

        /// <summary>
        /// these calls relates to operations performed over the childs collection - insert or remove 
        /// raw message
        /// </summary>
        public event ICallInsertRemoveDelegate Insert;
        /// <summary>
        /// raw message
        /// </summary>
        public event ICallInsertRemoveDelegate Remove;

        /// <summary>
        /// Notifys the progress of read
        /// </summary>
        public event ProgressDelegate Progress;

        /// <summary>
        /// Notifys the item selection on child invoker
        /// </summary>
        public event INodeDelegate Select;

        /// <summary>
        /// raises when jump to next node read failed
        /// </summary>
        public event ReadNextFailedDelegate ReadNextFailed;

        /// <summary>
        /// static constructor
        /// </summary>
        static BaseContainerNode()
        {
            // trace listener
            fileListener = null;
            foreach (TraceListener Listener in Trace.Listeners)
            {
                if ((fileListener = Listener as TextWriterTraceListener) != null)
                {
                    break;
                }
            }
        }

        // childs
        /// <summary>
        /// child nodes collection - this collection is for internal purposes only, so 
        /// this is not synchronized with childs operations
        /// </summary>
        protected INodeCollection nodes = new INodeCollection();
        /// <summary>
        /// Flag whether a node can contain childs, normaly must be
        /// set in constructor
        /// </summary>
        private bool isContainer = true;
        /// <summary>
        /// flag that making generale call
        /// </summary>
        protected Object synchNodesReaded = new Object();
        /// <summary>
        /// Synhronization object applied to nodes operations that
        /// can change the object state
        /// </summary>
        private Object synch = new Object();
        /// <summary>
        /// flag object to allow or deny resetting children with OnResetChilds method
        /// true by default
        /// </summary>
        protected ObjectRef<bool> enableResetChilds = new ObjectRef<bool>(true);
        /// <summary>
        /// default content analysis prop bag
        /// </summary>
        private PropertyBag defContentAnalysisPropBag = new PropertyBag();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentNode">Parent node whether this item is the child for</param>
        public BaseContainerNode(INode parentNode)
        {
            this.parentNode = parentNode;
            GetCheckState();

            BuildDefContentAnalysisPropBag();
        }

        /// <summary>
        /// Notifies on childs
        /// </summary>
        public event AddedChildsDelegate AddedChilds;
        /// <summary>
        /// reaffects childs collection
        /// </summary>
        public event INodeDelegate ResetChilds;
        /// <summary>
        /// Notifies on read finished
        /// </summary>
        public event INodeDelegate ReadFinished;
        /// <summary>
        /// Updates delegate (this take place if some node is reloaded/re named etc.)
        /// </summary>
        public event ICallUpdatableFlagDelegate Update;
        /// <summary>
        /// Notifies on icon update
        /// </summary>
        public event INodeDelegate UpdateIcon;
        /// <summary>
        /// notifies on update color
        /// </summary>
        public event INodeDelegate UpdateColor;
        /// <summary>
        /// notifies on update font
        /// </summary>
        public event INodeDelegate UpdateFont;
        /// <summary>
        /// notifies when this object was disposed
        /// </summary>
        public event ICallDisposableDelegate Disposed;

        /// <summary>
        /// notifies on node error
        /// </summary>
        public event INodeErrorDelegate Error;

        /// <summary>
        /// notifies when node check was changed
        /// </summary>
        public event CheckChangedDelegate CheckChange;

        /// <summary>
        /// Returnes the boolean value determined whether
        /// this object checked or not
        /// </summary>
        public bool IsChecked
        {
            // Both Checked and Intermediate count as checked. Only Unchecked returns false.
            get { return checkState != NodeCheckState.Unchecked; }
        }

        /// <summary>
        /// Returnes the extended node check state object
        /// </summary>        
        public NodeCheckState CheckState
        {
            get { return checkState; }
        }

        /// <summary>
        /// We not use usua bool set and get methods becouse we
        /// want update check state immediately
        /// </summary>
        public virtual void GetCheckState()
        {
            // A new child takes Checked only from a fully Checked parent. An Intermediate parent
            // gives Unchecked. A root node keeps its current state.
            if (parentNode != null)
            {
                if (parentNode.CheckState == NodeCheckState.Checked)
                    checkState = NodeCheckState.Checked;
                else
                    checkState = NodeCheckState.Unchecked;
            }
        }

        /// <summary>
        /// Refreshes the collor of a node
        /// </summary>
        public virtual void Refresh()
        {
            BaseContainerNode node = this;
            while (node != null)
            {
                node.OnUpdateColor();
                // This climbs to the root, so each ancestor also refreshes its color. The walk
                // stops at the first parent that is not a BaseContainerNode.
                node = node.Parent as BaseContainerNode;
            }
        }

        /// <summary>
        /// single check update method, used to call from root to leaf, do
        /// not update 
        /// </summary>
        /// <param name="state"></param>
        public virtual void UpdateChecks(bool state)
        {
            NodeCheckState newState;

            if (state)
                newState = NodeCheckState.Checked;
            else
                newState = NodeCheckState.Unchecked;

            // Returning early on an unchanged state stops the parent and child propagation from
            // running again for the same value.
            if (newState == checkState)
                return;

            checkState = newState;
            OnUpdateCheck();
            // The update order is this node, then its ancestors, then its descendants. The parent
            // pass compares siblings against this node's new state.
            if (IsUsingChecks)
                UpdateParentChecks(parentNode as BaseContainerNode);

            // update childrens check too
            UpdateCheckRecursive(state);

        }

        /// <summary>
        /// Returnes the flag determined whether or not node is using checks
        /// </summary>
        public virtual bool IsUsingChecks
        {
            get { return true; }
        }

        /// <summary>
        /// Updates all parent checks
        /// </summary>
        protected void UpdateParentChecks(BaseContainerNode curNode)
        {
            // An Intermediate state is taken as Checked before comparing. Siblings are matched
            // against the state this node now holds.
            if (checkState == NodeCheckState.Intermediate)
                checkState = NodeCheckState.Checked;

            bool flag;

            // for earch node on the way to root (parent node)
            // leep for update while curNode != null
            while (curNode != null)
            {
                // assume that we change check state
                flag = true;

                // and check child check states
                lock (curNode.Nodes)
                    foreach (BaseContainerNode nod in curNode.Nodes)
                    {
                        // only if node is using checks
                        if (!nod.IsUsingChecks)
                            continue;

                        if (nod.CheckState != checkState)
                        {
                            // we notify that update is not completed and exit from loop
                            flag = false;
                            break;
                        }
                    }

                // so all childrens has the same check state
                // that means that we can update check state ourselve
                if (flag)
                    curNode.UpdateChildStateOnParentChecks(checkState);
                else
                {
                    // otherwise mark us as intermediate and leave us alone                    
                    curNode.UpdateChildStateOnParentChecks(NodeCheckState.Intermediate);
                    curNode = curNode.Parent as BaseContainerNode;

                    // for earch node on the way to root (parent node)
                    // leep for update while curNode != null
                    while (curNode != null)
                    {
                        curNode.UpdateChildStateOnParentChecks(NodeCheckState.Intermediate);
                        curNode = curNode.Parent as BaseContainerNode;
                    }

                    return;
                }

                curNode = curNode.Parent as BaseContainerNode;

            }
        }

        /// <summary>
        /// Needed to reset check state when all
        /// childrens states became the same
        /// </summary>
        /// <param name="newState"></param>
        protected virtual void UpdateChildStateOnParentChecks(NodeCheckState newState)
        {
            if (checkState != newState)
            {
                checkState = newState;
                OnUpdateCheck();
            }
        }

        /// <summary>
        /// Recursive update childs checks
        /// </summary>
        /// <param name="state"></param>
        protected virtual void UpdateCheckRecursive(bool state)
        {
            // here we use the nodes synch becouse base methods aggregates nodes and can do it in parallel
            // we have no choice other than synchnonized collection, so we lock
            // the collection for the whole run
            lock (nodes)
                foreach (BaseContainerNode child in nodes)
                {
                    if (!CanUpdateCheckRecursive(child))
                        continue;

                    // Children are set directly instead of through UpdateChecks. This avoids the
                    // parent pass running again for each descendant.
                    child.checkState = (state) ? NodeCheckState.Checked : NodeCheckState.Unchecked;
                    child.OnUpdateCheck();
                    child.UpdateCheckRecursive(state);
                }
        }

        /// <summary>
        /// Determines weather or not attached node can
        /// update its check state recursiveli
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        protected virtual bool CanUpdateCheckRecursive(INode node)
        {
            return true;
        }

        /// <summary>
        /// Returnes the Node advanced property tree
        /// </summary>
        [Browsable(false)]
        public virtual Dictionary<string, ICustomTypeDescriptor> AdvancedPropertyBags
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Parent node
        /// </summary>
        public INode Parent
        {
            get
            {
                return parentNode;
            }
        }
        /// <summary>
        /// Normal node absolute URL
        /// </summary>
        public virtual string URL
        {
            get
            {
                return ProjectsDefinition.p2c_prefics + Path;
            }
        }
        /// <summary>
        /// Normal node absolute URL
        /// </summary>
        public virtual string URLforVFSDetected
        {
            get
            {
                return URL;
            }
        }
        /// <summary>
        /// Represents the path to node in the tree
        /// </summary>
        public virtual string Path
        {
            get
            {
                if (parentNode != null)
                    return parentNode.Path + "/" + URLName;
                else
                    return URLName;
            }
        }

        /// <summary>
        /// Represents node path
        /// </summary>
        public virtual string NamePath
        {
            get
            {
                // The name path is built once and cached. A later rename of this node or an
                // ancestor does not refresh it.
                if (namepath == null)
                {
                    if (parentNode != null)
                        namepath = parentNode.NamePath + "/" + Name;
                    else
                        namepath = Name;
                }

                return namepath;
            }
        }

        /// <summary>
        /// is node container
        /// </summary>
        public virtual bool IsContainer
        {
            get
            {
                return isContainer;
            }
        }

        /// <summary>
        /// indicates weather is node container
        /// </summary>
        internal virtual bool SetIsContainer
        {
            set
            {
                isContainer = value;
            }
        }

        /// <summary>
        /// indicates weather this node was navigated
        /// </summary>
        public bool Navigated
        {
            get
            {
                return navigated;
            }
            set
            {
                navigated = value;
            }
        }


        /// <summary>
        /// determines weather OnView operation is allowed
        /// </summary>
        public virtual bool CanView
        {
            get
            {
                return IsContainer;
            }
        }

        /// <summary>
        /// normal property
        /// </summary>
        public bool IsReading
        {
            get
            {
                lock (synchNodesReaded)
                    if (reader != null)
                        return reader.IsReading;
                    else
                        return false;
            }
        }

        /// <summary>
        /// Returnes if all childs are read -
        /// should be used in disconnected state
        /// </summary>
        public virtual bool NodesReaded
        {
            get
            {
                lock (synchNodesReaded)
                    return nodesReaded;
            }
        }

        /// <summary>
        /// Return results collection
        /// </summary>
        public virtual INodeCollection Nodes
        {
            get { return nodes; }
        }

        /// <summary>
        /// Content analysis property bag; thie intended to be overrun
        /// on the concrete container type
        /// </summary>
        protected virtual PropertyBag ContentAnalysisPropertyBag
        {
            get
            {
                return defContentAnalysisPropBag;
            }
        }

        /// <summary>
        /// invokes property bag
        /// </summary>
        /// <param name="del"></param>
        public void PropertyBagAccess(PropertyBagDelegate del)
        {
            del(PropertyBag);
        }
        /// <summary>
        /// invokes property bag for Content analysis type
        /// </summary>
        /// <param name="del"></param>
        public void GetContentAnalysisPropertyBag(PropertyBagDelegate del)
        {
            del(ContentAnalysisPropertyBag);
        }

        /// <summary>
        /// default implementation
        /// </summary>
        public virtual string URLName
        {
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// determines weather this container node is disposed
        /// </summary>
        public bool IsDisposed
        {
            get { return disposed; }
        }

        /// <summary>
        /// determines weather this container node is partialy cleared.
        /// (cleared some sensetive items, but at the same time not disposed)
        /// </summary>
        public virtual bool IsPartialyCleared
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// default color
        /// </summary>
        public virtual Color Color
        {
            get
            {
                return Model.Model.MainModel.Config.DefaultItemColor;
            }
        }

        /// <summary>
        /// default background color
        /// </summary>
        public virtual Color BackgroundColor
        {
            get
            {
                return Model.Model.MainModel.Config.DefaultBackgroundColor;
            }
        }

        /// <summary>
        /// Read operation implementation
        /// </summary>
        public virtual void Read()
        {
            // test whether node already read or disposed
            lock (synchNodesReaded)
            {
                // Once read or disposed, Read does nothing. Clear or BeginReRead resets
                // nodesReaded so the node can be read again.
                if (nodesReaded || disposed)
                    return;

                // test if node do not need to read -
                // typical situation whan folder is an empty

                // have to be somth implemented to detemine that smth needed to read
                if (reader == null)
                    reader = CreateReader();

                // A null reader from CreateReader means there is nothing to read, for example an
                // empty folder. The node is marked read at once, so later calls return
                // immediately.
                if (reader == null)
                {
                    nodesReaded = true;
                    return;
                }
            }

            // reading
            reader.Read();
        }

        /// <summary>
        /// Wait finish read; cross node method
        /// </summary>
        public void WaitEndReading()
        {
            // test whether node already read or disposed
            lock (synchNodesReaded)
            {
                // As in Read, a null reader from CreateReader means there is nothing to read, so
                // the node is marked read and there is nothing to wait for.
                if (nodesReaded || disposed)
                    return;

                // test if node do not need to read -
                // typical situation whan folder is an empty

                // have to be somth implemented to detemine that smth needed to read
                if (reader == null)
                    reader = CreateReader();

                if (reader == null)
                {
                    nodesReaded = true;
                    return;
                }
            }

            // reading
            reader.WaitEndReading();
        }

        /// <summary>
        /// re calls Clear and StartRead
        /// </summary>
        public virtual void BeginReRead()
        {
            // Clear must come first. StartRead returns early while nodesReaded is still true, so
            // calling it alone would not read again.
            Clear();
            StartRead();
        }

        /// <summary>
        /// Starts read in asynch way
        /// </summary>
        public virtual void StartRead()
        {
            // test whether node already read or disposed
            lock (synchNodesReaded)
            {
                // test whether node already read or disposed
                if (disposed)
                    return;

                // An already-read node still raises an update on the thread pool, so a caller of
                // StartRead always receives an Update notification.
                if (nodesReaded)
                {
                    OnUpdateAsynch(false);
                    return;
                }

                // test if node do not need to read -
                // typical situation whan folder is an empty

                // have to be somth implemented to detemine that smth needed to read
                if (reader == null)
                    reader = CreateReader();

                if (reader == null)
                {
                    nodesReaded = true;
                    OnUpdateAsynch(false);
                    return;
                }
            }

            // reading
            reader.StartRead();
        }

        /// <summary>
        /// Default implementation
        /// </summary>
        public virtual bool CanStopRead
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Stops read initiated by StartRead call
        /// </summary>
        public virtual void StopRead()
        {
            // test whether node already read or disposed
            lock (synchNodesReaded)
            {
                // test whether node already read or disposed
                if (disposed)
                    return;

                if (reader != null)
                    reader.StopRead();
            }
        }

        /// <summary>
        /// Default implementation
        /// </summary>
        public virtual void Clear()
        {
            // Clear aborts the reader but keeps the disposed flag false. FreeResources then
            // empties the children and resets nodesReaded, which is what lets BeginReRead start a
            // fresh read.
            lock (synchNodesReaded)
            {
                // test whether node already read or disposed
                if (disposed)
                    return;

                // test if node do not need to read -
                // typical situation whan folder is an empty

                if (reader != null)
                    reader.AbortReading();
            }

            FreeResources();
        }

        /// <summary>
        /// Reader for this node - maybe be used in presentation level to pause or
        /// stop reading
        /// </summary>
        internal IReader Reader
        {
            get
            {
                return reader;
            }
        }

        /// <summary>
        /// synch object
        /// </summary>
        internal object SynchNodesReaded
        {
            get
            {
                return synchNodesReaded;
            }
        }

        /// <summary>
        /// determines weather node has skip flag
        /// </summary>
        public virtual bool HasSkipFlag
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// implementation of the IDisposable.Dispose method
        /// </summary>
        public virtual void Dispose()
        {
            // The outer synch lock is the same one the reader takes to claim a read. This keeps a
            // dispose from running at the same moment a read claims the flag.
            lock (synch)
            {
                bool nodisposeflag = false;

                // The disposed flag is flipped under synchNodesReaded, so only the first call runs
                // the teardown. Any later call, including the one from the finalizer, does
                // nothing.
                lock (synchNodesReaded)
                {
                    if (!disposed)
                    {
                        disposed = true;
                        nodisposeflag = true;
                    };
                }

                if (nodisposeflag)
                {
                    try
                    {
                        // Disposed listeners are told before the children are freed, so they can
                        // detach while the tree is still intact. A listener that throws is
                        // reported and does not stop the teardown.
                        if (Disposed != null)
                            Disposed(this);
                    }
                    catch (Exception ex)
                    {
                        Model.Model.MainModel.OnProcessException(ex);
                    }

                    try
                    {
                        IReader read = null;

                        // The reader is detached under the lock first, so a concurrent Read or
                        // StartRead cannot reuse it. It is aborted and waited on before
                        // FreeResources disposes the children. The reader is disposed last.
                        lock (synchNodesReaded)
                            if (reader != null)
                            {
                                read = reader;
                                reader = null;
                            }

                        if (read != null)
                            read.AbortReadingWithWait();

                        FreeResources();

                        if (read != null)
                            read.Dispose();
                    }
                    catch (GeneralNetworkNativeException)
                    {
                        // test for disconnected
                    }
                    catch (Exception ex)
                    {
                        Model.Model.MainModel.OnProcessException(ex);
                    }
                    finally
                    {
                        // This is placed in finally so the finalizer is suppressed even when
                        // teardown throws.
                        GC.SuppressFinalize(this);
                    }

                }
            }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~BaseContainerNode()
        {
            // The finalizer calls the same Dispose, so listeners and readers run on the finalizer
            // thread for nodes that were never disposed.
            Dispose();
        }

        /// <summary>
        /// Notify on update node check state
        /// </summary>
        public virtual void OnUpdateCheck()
        {
            if (CheckChange != null)
                CheckChange(checkState);
        }

        /// <summary>
        /// Insert notification
        /// </summary>
        /// <param name="node"></param>
        public void OnInsert(INode node)
        {
            if (Insert != null)
                Insert(node);
        }
        /// <summary>
        /// Remove notification
        /// </summary>
        /// <param name="node"></param>
        public void OnRemove(INode node)
        {
            if (Remove != null)
                Remove(node);
        }
        /// <summary>
        /// Public progress notification
        /// </summary>
        /// <param name="progress"></param>
        public void OnProgress(string[] progress)
        {
            OnProgress(progress, false);
        }

        /// <summary>
        /// Notify on progress - not supressed
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="supressed"></param>
        public void OnProgress(string[] progress, bool supressed)
        {
            if (Progress != null)
                Progress(progress, supressed);
        }

        /// <summary>
        /// Notify on update icon
        /// </summary>
        public void OnUpdateIcon()
        {
            if (UpdateIcon != null)
                UpdateIcon(this);
        }
        /// <summary>
        /// Notify on update color
        /// </summary>
        public void OnUpdateColor()
        {
            if (UpdateColor != null)
                UpdateColor(this);
        }
        /// <summary>
        /// Notify on update text font
        /// </summary>
        public void OnUpdateFont()
        {
            if (UpdateFont != null)
                UpdateFont(this);
        }

        /// <summary>
        /// Notify on read error
        /// </summary>
        /// <param name="ex"></param>
        private void OnReadError(Exception ex)
        {
            NodeException nodeException = new NodeException(
                this, "Read error - " + ex.Message, ex);

            // Only mount-point related errors go to the global exception handler. Every read error
            // is traced and passed to Error subscribers.
            if(ex is IMountPointExceptionSource)
                Model.Model.MainModel.OnProcessException(nodeException);

            Trace.WriteLine(nodeException);

            if (Error != null)
                Error(this, ex);
        }

        /// <summary>
        /// raised when skip to next node has failed due to count of skipped items break limit
        /// </summary>
        /// <param name="skippedItems">count of skipped items</param>
        public void OnReadNextFailed(int skippedItems)
        {
            if (ReadNextFailed != null)
                ReadNextFailed(skippedItems);
        }

        /// <summary>
        /// on update asynch
        /// </summary>
        public void OnUpdate()
        {
            OnUpdate(false, false);
        }
        /// <summary>
        /// on update asynch supressed
        /// </summary>
        /// <param name="supress"></param>
        public void OnUpdate(bool supress)
        {
            OnUpdate(supress, false);
        }
        /// <summary>
        /// on update withwait
        /// </summary>
        /// <param name="supress"></param>
        /// <param name="waitForAll"></param>
        public void OnUpdate(bool supress, bool waitForAll)
        {
            if (Update != null)
                Update(this, supress, waitForAll);
        }

        /// <summary>
        /// on update asynhc supressed
        /// </summary>
        /// <param name="supress"></param>
        internal void OnUpdateAsynch(bool supress)
        {
            // Each handler is started separately on the thread pool, so one slow subscriber does
            // not delay the others. Exceptions from these calls are not observed here.
            if (Update != null)
                foreach (ICallUpdatableFlagDelegate del in Update.GetInvocationList())
                    del.BeginInvoke(this, supress, false, null, null);
        }

        /// <summary>
        /// on add childs (adds childs on given node)
        /// </summary>
        /// <param name="childs">childs collection</param>
        internal void OnAddedChilds(INodeCollection childs)
        {
            if (AddedChilds != null)
                AddedChilds(this, childs);
        }

        /// <summary>
        /// on reset childs implementation
        /// </summary>
        internal virtual void OnResetChilds()
        {
            // Locking the shared ObjectRef lets another party turn resets off before this test
            // runs. The event itself is raised outside the lock.
            lock (enableResetChilds)
            {
                if (!enableResetChilds.Value)
                    return;
            }

            if (ResetChilds != null)
                ResetChilds(this);
        }

        /// <summary>
        /// on read finished implementaion
        /// </summary>
        internal virtual void OnReadFinished()
        {
            if (ReadFinished != null)
                ReadFinished(this);
        }

        /// <summary>
        /// Notifies on some object in childs was selected
        /// </summary>
        /// <param name="child"></param>
        internal virtual void OnSelect(INode child)
        {
            if (Select != null)
                Select(child);
        }

        /// <summary>
        /// Builds the default content analysis property bag
        /// </summary>
        private void BuildDefContentAnalysisPropBag()
        {
            string categoryName = resourceManager.GetHeader("Properties.FeatureCategory.CategoryName");
            foreach (var feature in Enum.GetValues(typeof(FeatureType)).Cast<FeatureType>().ToList())
            {
                // Only the features whose flags fall within the mask 15 get a placeholder
                // property. Each placeholder is read-only and shows the "NotAvailable" text.
                if (((FeatureType)15).HasFlag(feature))
                {

                    string propName = resourceManager.GetHeader(string.Format("Properties.Feature.{0}", feature.ToString()));
                    var cached = resourceManager.GetHeader("NotAvailable");

                    PropertySpec specCached = new PropertySpec(
                        propName, cached.GetType(), categoryName, null,
                        cached, propName);

                    specCached.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
                    defContentAnalysisPropBag.Properties.Add(specCached);
                }
            }
        }

        /// <summary>
        /// default implmentation
        /// </summary>
        public virtual void AbortReading()
        {
            // These reader calls are made without the lock and without testing disposed. Dispose
            // may set the reader to null at the same time.
            if (reader != null)
                reader.AbortReading();
        }

        /// <summary>
        /// default implementation
        /// </summary>
        public void AbortReadingWithWait()
        {
            if (reader != null)
                reader.AbortReadingWithWait();
        }
        /// <summary>
        /// makes wait to pause
        /// </summary>
        public void WaitPauseAbort()
        {
            if (reader != null)
                reader.WaitPauseAbort();
        }

        /// <summary>
        /// Frees the object resources
        /// </summary>
        internal virtual void FreeResources()
        {
            // we copy the nodes collection to list to make dispose over nodes invisible
            INodeCollection cleared = null;
            // The children are copied and the shared collection emptied under its lock. Each child
            // is disposed outside the lock, so a child's Dispose handlers cannot deadlock against
            // readers of this collection.
            lock (nodes)
            {
                cleared = new INodeCollection(nodes);
                nodes.Clear();
            }

            foreach (INode node in cleared)
                node.Dispose();
            cleared.Clear();

            lock (synchNodesReaded)
            {
                // Resetting nodesReaded and dropping the reader makes the next Read or StartRead
                // create a new reader and load the children again.
                nodesReaded = false;
                if (reader != null)
                {
                    reader.Dispose();
                    reader = null;
                }
            }
        }

        /// <summary>
        /// overriden to display node name in debug windows
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Name;
        }


        /// <summary>
        /// bse container node reader object interface
        /// </summary>
        internal abstract class BaseContainerNodeReader : IReader, IDisposable
        {
            /// <summary>
            /// container node instance
            /// </summary>
            protected BaseContainerNode node;

            /// <summary>
            /// read thread object
            /// </summary>
            private Thread readNodesThread = null;

            /// <summary>
            /// implemnted in derived classes and calls node reading actions
            /// </summary>
            protected abstract void ReadNodes();

            /// <summary>
            /// Coventional read helper object
            /// </summary>
            private ManualResetEvent inverseIsReading = new ManualResetEvent(true);
            /// <summary>
            /// Coventional read helper object
            /// </summary>
            protected ManualResetEvent pauseAbort = new ManualResetEvent(true);

            /// <summary>
            /// determines needs to log of reading. Make true to log error reading cases.
            /// </summary>
            protected bool logReading = true;

            /// <summary>
            /// base container node reader constructor
            /// </summary>
            /// <param name="node"></param>
            public BaseContainerNodeReader(BaseContainerNode node)
                : base()
            {
                this.node = node;
            }

            /// <summary>
            /// Determines is this reader is in reading process.
            /// </summary>
            public bool IsReading
            {
                get 
                {
                    // inverseIsReading is signalled while idle and reset while a read runs, so a
                    // non-blocking test that fails means a read is in progress.
                    return !inverseIsReading.WaitOne(0, false); 
                }
            }

            /// <summary>
            /// BaseContainer node coventional reading action
            /// </summary>
            public void Read()
            {
                try
                {
                    bool flag = false;

                    // The reading flag is claimed under the node's synch lock, so only one caller
                    // runs the read body. Any other caller takes the else branch and blocks until
                    // that read ends, so every Read call returns after the children are loaded or
                    // the read has failed.
                    lock (node.synch)
                        if (inverseIsReading.WaitOne(0, false))
                        {
                            inverseIsReading.Reset();
                            flag = true;
                        }

                    if (flag)
                    {
                        // The read flag is already claimed here. This early return leaves through
                        // the finally block, which sets the flag again and still raises OnUpdate,
                        // so waiters never hang on a node that is already read or disposed.
                        lock (node.synchNodesReaded)
                            if (node.nodesReaded || node.disposed)
                            {
                                inverseIsReading.Set();
                                return;
                            }

                        if (fileListener != null && logReading)
                            fileListener.WriteLine("Start node read: " + node.Name);

                        // need to get new state
                        node.GetCheckState();
                        try
                        {
                            LockNodes();
                            PrepareForReading();
                            ReadNodes();
                            SortNodes();
                        }
                        finally
                        {
                            UnlockNodes();
                        }

                        if (fileListener != null && logReading)
                            fileListener.WriteLine("End node read: " + node.Name);

                        // setting node is readed
                        SetNodeIsReaded();
                    }
                    else
                        inverseIsReading.WaitOne();
                }
                catch (ThreadAbortException) { }
                catch (AbortReadingException) { }
                catch (GeneralNetworkNativeException) 
                {
                    // Network failures are rethrown to the caller of the synchronous Read. The
                    // finally block still runs first, so the reading flag is released and the
                    // update is raised before the exception leaves.
                    throw;
                }
                catch (NativeWrappers.InterruptedException) { }
                catch (Exception ex)
                {
                    node.OnReadError(ex);
                }
                finally
                {
                    inverseIsReading.Set();
                    if (!node.disposed)
                    {
                        node.OnUpdate();

                        // The parent check update runs on a thread-pool delegate. This keeps the
                        // caller from blocking on parent collection locks. That work can run after
                        // the node is disposed, which is why AsyncUpdateParentChecks tests
                        // IsDisposed again.
                        new ThreadStart(AsyncUpdateParentChecks).BeginInvoke(null, null);
                    }
                }
            }

            /// <summary>
            /// Executes parent nodes
            /// </summary>
            private void AsyncUpdateParentChecks()
            {
                try
                {
                    if (!node.IsDisposed)
                        node.UpdateParentChecks(node);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex);
                }
            }

            /// <summary>
            /// Base method implementation
            /// </summary>
            public void WaitEndReading()
            {
                inverseIsReading.WaitOne();
            }

            /// <summary>
            /// default implementation
            /// </summary>
            public virtual void AbortReading()
            {
            }

            /// <summary>
            /// default implemetation
            /// </summary>
            public void AbortReadingWithWait()
            {
                StopReadNodeThread();
                inverseIsReading.WaitOne();
            }

            /// <summary>
            /// default implementation
            /// </summary>
            public void WaitPauseAbort()
            {
                pauseAbort.WaitOne();
            }

            /// <summary>
            /// default implemetation
            /// </summary>
            public void StartRead()
            {
                StartReadNodeThread();
            }

            /// <summary>
            /// default implemetation
            /// </summary>
            public virtual void StopRead()
            {
            }

            /// <summary>
            /// default implementation
            /// </summary>
            public virtual void Dispose()
            {
            }

            /// <summary>
            /// starts worker thread
            /// </summary>
            private void StartReadNodeThread()
            {
                // Reading this flag and then resetting it is not atomic here, unlike in Read. Two
                // calls at the same moment could both pass the test and start two threads.
                if (inverseIsReading.WaitOne(0, false) && !node.disposed)
                {
                    inverseIsReading.Reset();

                    readNodesThread = new Thread(new ThreadStart(this.ReadNodesThreadRun));
                    readNodesThread.Start();
                }
            }

            /// <summary>
            /// Stops a read node thread
            /// </summary>
            private void StopReadNodeThread()
            {
                // stop thread
                AbortReading();
                // The thread is aborted only while a read is really in progress. Waiting on
                // pauseAbort first lets a paused or parked reader reach a point where the abort
                // can land. Join then makes sure the thread has ended before the reading flag is
                // set again.
                if (readNodesThread != null && readNodesThread.IsAlive && !inverseIsReading.WaitOne(0, false))
                {
                    // wait for unparking state
                    pauseAbort.WaitOne();

                    readNodesThread.Abort();

                    // wait finishing
                    readNodesThread.Join();

                    readNodesThread = null;
                    inverseIsReading.Set();
                }
            }

            /// <summary>
            /// finally starts read nodes process
            /// </summary>
            private void ReadNodesThreadRun()
            {
                try
                {
                    // A node disposed between StartRead and the start of this thread is not read.
                    // The finally block still sets the reading flag, but it skips the update
                    // because the node is disposed.
                    lock (node.synchNodesReaded)
                        if (node.disposed)
                            return;

                    if (fileListener != null && logReading)
                        fileListener.WriteLine("Start asynch node read: " + node.Name);

                    // need to get new state
                    node.GetCheckState();
                    try
                    {
                        LockNodes();
                        PrepareForReading();
                        ReadNodes();
                        SortNodes();
                    }
                    finally
                    {
                        UnlockNodes();
                    }

                    if (fileListener != null && logReading)
                        fileListener.WriteLine("End asynch node read: " + node.Name);

                    // setting node is readed
                    SetNodeIsReaded();

                }
                catch (ThreadAbortException) { }
                catch (AbortReadingException) { }
                catch (GeneralNetworkNativeException)
                {
                }
                catch (NativeWrappers.InterruptedException) { }
                catch (Exception ex)
                {
                    node.OnReadError(ex);
                }
                finally
                {
                    inverseIsReading.Set();
                    if (!node.disposed)
                    {
                        node.OnUpdate();
                        // This runs on the worker thread itself, so the parent checks are
                        // recomputed in the same order as the read, after OnUpdate.
                        node.UpdateParentChecks(node);
                    }
                }

            }

            /// <summary>
            /// Final set node is readed method
            /// </summary>
            protected virtual void SetNodeIsReaded()
            {
                // This is set under the same lock that Read, StartRead and FreeResources use, so a
                // later Clear resets it consistently.
                lock (node.synchNodesReaded)
                    node.nodesReaded = true;
            }
            /// <summary>
            /// Setup nodes to prepare for reading
            /// </summary>
            protected virtual void PrepareForReading()
            {
            }
            /// <summary>
            /// sorts nodes
            /// </summary>
            protected virtual void SortNodes()
            {
            }
            /// <summary>
            /// Lock nodes for exclusive access to nodes collection
            /// </summary>
            protected virtual void LockNodes()
            {
            }
            /// <summary>
            /// Unlocks the nodes collection
            /// </summary>
            protected virtual void UnlockNodes()
            {
            }


            /// <summary>
            /// indexes data again, nescessery on parent changed; default
            /// implementation do nothing
            /// </summary>
            public virtual void UpdateIndexedData()
            {
                
            }

        }

        /// <summary>
        /// Delegate that reports the progress of current read
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="suppress"></param>
        public delegate void ProgressDelegate(string[] progress, bool suppress);

        /// <summary>
        /// Delegate notifies that the jump to next node has failed.
        /// </summary>
        /// <param name="skippedItems"></param>
        public delegate void ReadNextFailedDelegate(int skippedItems);
    }
}
