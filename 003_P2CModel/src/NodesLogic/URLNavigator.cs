/*
 * Resolves slash-separated URLs that begin with ProjectsDefinition.p2c_prefics into nodes of the
 * active case's tree, either on a background thread or on the caller's thread, and opens storages
 * and streams that such URLs point into. For a background navigation, _OpenURL stores
 * navigationURL and startNode, and NavigateThreadRun moves the query into the parameters map,
 * resolves the root and walks child nodes through PathLoop. It may then pass the node to a
 * per-type IURLConvertor before raising NavigationComplete. The abortNavigation flag, guarded by
 * syncNavigation, is polled at each step, so StopNavigation, Close or a new OpenURL can end a walk
 * early, and currentReadingNode lets StopNavigation abort a read in progress. Static helpers split
 * the same URL layout into case, mount point and storage, open storages through the mount point's
 * StorageProcessor, and copy check states between node trees.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Diagnostics;

using P2CModel.Nodes;
using P2CModel.Nodes.Storage;
using P2CModel.NativeWrappers;
using P2CModel.Model;
using P2CModel.PluginContexts;
using UtilsLib.Generic;

namespace P2CModel.NodesLogic {
    public class URLNavigator {
        /// <summary>
        /// Holds the result of splitting a URL in OpenByURLCommonPart: the matched mount point, the
        /// storage node under it, UrlBegin as the path up to that storage without the prefix, and
        /// UrlSegment as the rest of the path after it.
        /// </summary>
        public class OpenByURLParam {
            public MountPointNode MountPointNode;
            public StorageNode PluginNode;
            public string UrlSegment;
            public string UrlBegin;
        }

        /// <summary>
        /// Raised on the thread that runs the navigation, so handlers run off the caller's thread
        /// for background walks; message is set only for the opening report of NavigateP2C and is
        /// null for per-segment updates.
        /// </summary>
        public delegate void ReportProgressDelegate(URLNavigator navigator, int percent, string message);
        /// <summary>
        /// Raised once per background navigation from the finally block of NavigateThreadRun; node
        /// is null when the walk found nothing, was aborted or threw.
        /// </summary>
        public delegate void NavigationCompleteDelegate(URLNavigator navigator, INode node);


        #region Events
        public event ReportProgressDelegate ReportProgress;
        public event NavigationCompleteDelegate NavigationComplete;
        #endregion

        #region Convertors
        /// <summary>
        /// Filled once by the static constructor; convertorsMap maps an exact node type to its
        /// convertor, and CheckURLConversion looks nodes up by their runtime type, so a subclass of
        /// a listed type gets no convertor.
        /// </summary>
        private static DynamicSingletonsFactory<IURLConvertor> convertorsFactory;
        static Dictionary<Type, IURLConvertor> convertorsMap = new Dictionary<Type, IURLConvertor>();
        static URLNavigator()
        {
            // Scans the assembly of the main model's runtime type for IURLConvertor
            // implementations, which requires Model.Model.MainModel to exist the first time
            // URLNavigator is used.
            convertorsFactory = new DynamicSingletonsFactory<IURLConvertor>(Model.Model.MainModel.GetType().Assembly);
            foreach (IURLConvertor convertor in convertorsFactory.GetAllImplementations())
            {
                foreach (Type convertableNodeType in convertor.NodeTypes)
                {
                    // When two convertors claim the same node type, the one returned first by
                    // GetAllImplementations keeps it and the later ones are ignored for that type.
                    if (!convertorsMap.ContainsKey(convertableNodeType))
                    {
                        convertorsMap.Add(convertableNodeType, convertor);
                    }
                }
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Guards abortNavigation, navigationURL and foundRootNode, which are shared between the
        /// caller's thread and the navigation and helper threads.
        /// </summary>
        private object syncNavigation = new object();
        private string navigationURL = "";
        private INode startNode;
        /// <summary>
        /// Holds the node whose children PathLoop is reading, or null; the ObjectRef is also the
        /// lock object, so StopNavigation can call AbortReading on it from another thread without
        /// racing the update.
        /// </summary>
        private ObjectRef<INode> currentReadingNode = new ObjectRef<INode>(null);
        private Thread navigationThread;
        /// <summary>
        /// When true, PathLoop and FindNode return null at their next check; every path that starts
        /// a new navigation thread clears it first.
        /// </summary>
        private bool abortNavigation;
        /// <summary>
        /// When false, FindNode compares URL names after ToLower; the static lookups in this class
        /// always compare exactly.
        /// </summary>
        private bool caseSensitive = true;
        /// <summary>
        /// Set by NavigateP2C to whether the first URL segment matched a root of the active case;
        /// navigation from a start node does not update it.
        /// </summary>
        private bool foundRootNode;
        /// <summary>
        /// Runs StopNavigation for StopNavigationAsynch and then calls navigationStoppedCallback on
        /// that same helper thread.
        /// </summary>
        private Thread stopNavigationThread;
        private ThreadStart navigationStoppedCallback;
        /// <summary>
        /// Query pairs of the current URL, replaced by a new map at the start of each navigation
        /// and filled by ParseParameters and CheckURLConversion.
        /// </summary>
        private Dictionary<string, string> parameters;
        /// <summary>
        /// Waits for a running navigation to stop and then starts the next one, so OpenURL itself
        /// does not block.
        /// </summary>
        private Thread changeURLThread;
        private bool enableURLConversion = true;
        /// <summary>
        /// Last node PathLoop resolved; a '*' segment that is not found falls back to it, and
        /// callers can read it through LastFoundNode.
        /// </summary>
        private INode lastFoundNode;
        /// <summary>
        /// Passed unchanged to IURLConvertor.Convert.
        /// </summary>
        private IURLConvertorParameter urlConvertorParameter;
		public object Tag;
        #endregion

        #region Constructor
        public URLNavigator()
        {

        }
        #endregion

        #region Open methods
        /// <summary>
        /// Navigates on the calling thread and returns the node directly, with no
        /// NavigationComplete event and no URL conversion. Clearing the flag under the lock still
        /// lets StopNavigation from another thread end the walk. The URL must start with the
        /// prefix, because NavigateP2C cuts off the prefix length without checking.
        /// </summary>
        public INode OpenURLSync(string URL)
        {
            lock (syncNavigation)
            {
                abortNavigation = false;
            }
            parameters = new Dictionary<string, string>();
            return NavigateP2C(URL);
        }
        /// <summary>
        /// Resolves the URL from the roots of the active case on a background thread; the result
        /// arrives through NavigationComplete.
        /// </summary>
        public void OpenURL(string URL)
        {
            _OpenURL(URL, null);
        }
        /// <summary>
        /// Resolves URL as a path relative to startNode on a background thread, with no prefix
        /// stripping and no query parsing.
        /// </summary>
        public void OpenURLPart(string URL, INode startNode)
        {
            _OpenURL(URL, startNode);
        }
        /// <summary>
        /// Any navigation that is running is told to abort first. If its thread is still alive, a
        /// helper thread waits for it to stop and then starts the new navigation, so the caller is
        /// never blocked. startNode is stored for the navigation that starts next.
        /// </summary>
        private void _OpenURL(string URL, INode startNode)
        {
            if (URL == null)
            {
                throw new ArgumentException("URL can not be null");
            }
            lock (syncNavigation)
            {
                // Raising the flag before checking the thread makes a running walk exit at its
                // next check, and the new URL is stored now so the helper thread reads it once the
                // old walk has stopped.
                abortNavigation = true;
                navigationURL = URL;
                this.startNode = startNode;
            }
            if (navigationThread != null && navigationThread.IsAlive)
            {
                // A helper still waiting from an earlier OpenURL is aborted and joined first, so
                // only one helper starts the next thread; the latest URL wins because
                // navigationURL was just overwritten.
                if (changeURLThread != null && changeURLThread.IsAlive)
                {
                    changeURLThread.Abort();
                    changeURLThread.Join();
                }
                changeURLThread = new Thread(new ThreadStart(ChangeURLThreadRun));
                changeURLThread.Start();
            }
            else
            {
                // No navigation is running, so the flag raised above is cleared at once and the
                // thread starts directly.
                lock (syncNavigation)
                {
                    abortNavigation = false;
                }
                this.startNode = startNode;
                navigationThread = new Thread(new ThreadStart(NavigateThreadRun));
                navigationThread.Start();
            }
        }
        #endregion

        #region Thread methods

        /// <summary>
        /// StopNavigation blocks until the old navigation thread ends; then the flag is cleared and
        /// the new thread reads whatever navigationURL and startNode hold at that moment. When
        /// _OpenURL or Close aborts this helper, execution lands in the ThreadAbortException
        /// handler and no thread is started.
        /// </summary>
        private void ChangeURLThreadRun()
        {
            try
            {
                StopNavigation();
                lock (syncNavigation)
                {
                    abortNavigation = false;
                }
                navigationThread = new Thread(new ThreadStart(NavigateThreadRun));
                navigationThread.Start();
            }
            catch (ThreadAbortException)
            {
            }
            catch (GeneralNetworkNativeException)
            {
            }
            catch (Exception ex)
            {
                Model.Model.MainModel.OnProcessException(ex);
            }

        }

        /// <summary>
        /// Entry point of each background navigation. The URL is copied under the lock once;
        /// without a start node, a URL lacking the prefix leaves node null. Network and
        /// thread-abort exceptions are swallowed, other exceptions go to the model's handler, and
        /// the finally block reports the result in each of these cases.
        /// </summary>
        private void NavigateThreadRun()
        {
            INode node = null;
            try
            {
                string URL = "";
                // Cleared so that a '*' fallback cannot reach a node from an earlier navigation;
                // when navigating from a start node it stays null until the first segment
                // resolves.
                lastFoundNode = null;
                lock (syncNavigation)
                {
                    URL = navigationURL;
                }
                parameters = new Dictionary<string, string>();

                if (startNode != null)
                {
                    node = NavigateURLPart(URL, startNode);
                }
                else if (URL.StartsWith(ProjectsDefinition.p2c_prefics))
                {
                    node = NavigateP2C(URL);
                }
                // The convertor may replace both node and navigationURL, and the query of the new
                // URL is parsed into parameters.
                if (node != null && enableURLConversion)
                {
                    CheckURLConversion(ref node);
                }
            }
            catch (GeneralNetworkNativeException)
            { }
            catch (ThreadAbortException)
            { }
            catch (Exception ex)
            {
                Model.Model.MainModel.OnProcessException(ex);
            }
            finally
            {
                OnNavigationComplete(node);
            }
        }

        #endregion


        /// <summary>
        /// Matches the first URL segment exactly against the URL names of the active case's three
        /// roots, checked in the order case node, types root, hashes root; returns null when no
        /// case is active or nothing matches.
        /// </summary>
        private static INode GetRootNode(string begin)
        {
            INode resNode = null;

            Case activeCase = null;
            Model.Model.MainModel.GetActiveCase(out activeCase);
            if (activeCase != null)
            {
                if (begin == activeCase.CaseNode.URLName)
                {
                    resNode = activeCase.CaseNode;
                }
                else if (begin == activeCase.TypesRootNode.URLName)
                {
                    resNode = activeCase.TypesRootNode;
                }
                else if (begin == activeCase.HashesRootNode.URLName)
                {
                    resNode = activeCase.HashesRootNode;
                }
            }
            return resNode;
        }

        private INode NavigateP2C(string URL)
        {
            // Reports 0 percent with a localized header before any parsing.
            OnReportProgress(0, Model.Model.MainModel.ResourceManager.GetHeader("DocumentContainer.NavigatingToURL"));

            //remove params
            int indParams = URL.LastIndexOf('?');
            string URLPath = URL;
            if (indParams != -1)
            {
                ParseParameters(URL.Substring(indParams + 1));
                URLPath = URL.Substring(0, indParams);
            }

            // After the prefix is cut, the first element is the root name: prefix +
            // 'Case/Mount/Store' gives Case, Mount and Store, and PathLoop starts at index 1. A
            // slash directly after the prefix would make the first part empty, and the root match
            // would fail.
            string[] urlParts = URLPath.Substring(ProjectsDefinition.p2c_prefics.Length).Split('/');
            if (urlParts.Length < 0) {
                return null;
            }

            INode curNode = GetRootNode(urlParts[0]);
            lock (syncNavigation) {
                // Stored under the lock so FoundRootNode can show a caller whether the failure
                // came from the root or from a deeper segment.
                foundRootNode = curNode != null;
            }
            if (curNode == null) {
                return null;
            }

            // Seeds the '*' fallback with the root, so a '*' segment directly under the root
            // resolves to the root itself.
            lastFoundNode = curNode;

            //navigaion path loop
            curNode = PathLoop(curNode, urlParts, 1);

            // The children of the final node are read unless it is a file node or is already read,
            // so the caller receives a node with its children loaded.
            if (curNode as StorageFileNode == null && curNode != null && !curNode.NodesReaded) {
                curNode.Read();
            }

            return curNode;
        }

        /// <summary>
        /// Navigates a relative path from startNode on the caller's thread and applies URL
        /// conversion as the background path does. It returns startNode itself when the path part
        /// is empty, for example for a URL that is only '?a=1'. abortNavigation is not reset here,
        /// so if it is still true from an earlier stop, PathLoop returns null at the first
        /// non-empty segment.
        /// </summary>
        public INode NavigateURLEnding(string URL, INode startNode)
        {
            parameters = new Dictionary<string, string>();

            //remove params
            int indParams = URL.LastIndexOf('?');
            string URLPath = URL;
            if (indParams != -1)
            {
                ParseParameters(URL.Substring(indParams + 1));
                URLPath = URL.Substring(0, indParams);
            }
            if (URLPath == "")
            {
                return startNode;
            }
            string[] urlParts = URLPath.Split('/');
            if (urlParts.Length < 0)
            {
                return startNode;
            }

            //navigaion path loop
            INode curNode = PathLoop(startNode, urlParts, 0);

            if (curNode != null && enableURLConversion)
            {
                CheckURLConversion(ref curNode);
            }

            return curNode;
        }

        /// <summary>
        /// Splits on '/' without stripping a prefix or a query, so the whole string is treated as
        /// segments below startNode; leading or doubled slashes produce empty segments that
        /// PathLoop skips.
        /// </summary>
        private INode NavigateURLPart(string URL, INode startNode)
        {
            string[] URLParts = URL.Split('/');
            if (URLParts.Length < 0)
            {
                return null;
            }
            INode curNode = PathLoop(startNode, URLParts, 0);
            return curNode;
        }

        /// <summary>
        /// Marks the nodes the walk passed through as Navigated only after the walk returns,
        /// including nodes resolved before an abort or before a segment that was not found.
        /// </summary>
        private INode PathLoop(INode startNode, string[] path, int startIndex)
        {
            List<INode> navigatedNodes = new List<INode>();
            INode resNode = PathLoop(startNode, path, startIndex, navigatedNodes);
            foreach (INode node in navigatedNodes)
            {
                node.Navigated = true;
            }
            navigatedNodes.Clear();
            navigatedNodes = null; //GC
            return resNode;
        }

        /// <summary>
        /// Moves curNode one child down for each non-empty segment from startIndex on. Each step
        /// checks the abort flag and reports progress. It then either lets an
        /// INavigateTillFoundNode jump straight to the child or reads the node's children and
        /// searches them by URL name. Returns the node for the last segment, or null on an abort, a
        /// dead storage connection or a segment that no fallback resolves.
        /// </summary>
        private INode PathLoop(INode startNode, string[] path, int startIndex, List<INode> navigatedNodes)
        {
            INode curNode = startNode;
            if (curNode == null)
            {
                return null;
            }
            for (int i = startIndex; i < path.Length; i++)
            {
                // Empty segments come from leading, trailing or doubled slashes; they are skipped
                // without moving or reporting progress.
                if (path[i] == "")
                {
                    continue;
                }
                lock (syncNavigation)
                {
                    if (abortNavigation)
                    {
                        return null;
                    }
                }
                // Progress is the index as a share of the whole array, so with 4 parts and a start
                // at 1 the reports are 25, 50 and 75, and 100 is never reported here.
                int var = (int)(((double)i * 100) / path.Length);
                OnReportProgress(var, null);

                string nodeName = path[i];
                INode navigateNode = null;

                // Only nodes whose children are not yet read enter this block; currentReadingNode
                // is published first so StopNavigation can abort the read, and the finally block
                // clears it even if the read throws.
                if (!curNode.NodesReaded)
                {
                    try
                    {
                        lock (currentReadingNode)
                        {
                            currentReadingNode.Value = curNode;
                        }
                        // The shortcut is skipped for the last segment, so the final node is
                        // always looked up among the read children rather than through
                        // NavigateTillFound.
                        if (i < path.Length - 1) //if not last node then try search
                        {
                            INavigateTillFoundNode navigateTF = curNode as INavigateTillFoundNode;
                            if (navigateTF != null)
                            {
                                navigateNode = navigateTF.NavigateTillFound(nodeName);
                            }
                        }
                        // Checked again because NavigateTillFound can take long, and an abort may
                        // have been requested while it ran.
                        lock (syncNavigation)
                        {
                            if (abortNavigation)
                            {
                                return null;
                            }
                        }
                        StorageNode storNode = curNode as StorageNode;
                        if (storNode != null && !storNode.Connection.IsAlive)  //check it to avoid reading and raising exception when close link button for Mail tree
                        {
                            return null;
                        }
                        //navigate algorithm it's now switch to navigation tree view behavior
                        if (navigateNode == null)
                        {
                            curNode.Read();
                        }
                    }
                    finally
                    {
                        lock (currentReadingNode)
                        {
                            currentReadingNode.Value = null;
                        }
                    }
                }
                if (navigateNode != null)
                {
                    curNode = navigateNode;
                }
                else
                {
                    // Kept because FindNode overwrites curNode, and the SA_RootNode fallback needs
                    // to search the parent again.
                    INode lastNode = curNode;
                    do
                    {
                        // Each pass checks the abort flag and the connection before waiting and
                        // reading, so a read that never completes can still end the walk.
                        lock (syncNavigation)
                        {
                            if (abortNavigation)
                            {
                                return null;
                            }
                        }
                        curNode.WaitEndReading();

                        StorageNode storNode = curNode as StorageNode;
                        if (storNode != null && !storNode.Connection.IsAlive)
                        {
                            return null;
                        }
                        curNode.Read();
                    } while (curNode.NodesReaded == false);

                    // A failed match tries fallbacks chosen by segment name. '*VFM' mounts a
                    // virtual folder on the last found node and searches it, and does not reach
                    // the general '*' branch. Any other name starting with '*' resolves to the
                    // last found node. Names containing SA_RootNode read the parent's single child
                    // before the parent is searched again.
                    curNode = FindNode(curNode, nodeName);
                    if (curNode == null)
                    {
                        if (nodeName == "*VFM")
                        {
                            IVirtualFolderMounter folderMounter = lastFoundNode as IVirtualFolderMounter;
                            if (folderMounter != null)
                            {
                                // A native failure while mounting leaves curNode null, which ends
                                // the walk below.
                                try
                                {
                                    folderMounter.MountVirtualFolder();
                                    curNode = FindNode(folderMounter, nodeName);
                                }
                                catch (BaseNativeException) { }
                            }
                        }
                        else if (nodeName.StartsWith("*"))
                        {
                            curNode = lastFoundNode;
                        }
                        else if (nodeName.Contains("SA_RootNode")) // hotfix for some SA RootNodes
                        {
                            // Only when the parent has exactly one child is that child read before
                            // the parent's children are searched again.
                            if (lastNode.Nodes.Count == 1)
                            {
                                lastNode.Nodes[0].Read();
                            }
                            curNode = FindNode(lastNode, nodeName);
                        }
                        // This break leaves the for loop, so the method returns null without
                        // marking or recording the failed segment.
                        if (curNode == null)
                        {
                            break;
                        }
                    }
                }
                // Each resolved node is queued for Navigated marking and becomes the target for
                // later '*' fallbacks.
                navigatedNodes.Add(curNode);
                lastFoundNode = curNode;
            }
            return curNode;
        }

        /// <summary>
        /// Searches the children in order under a lock on the Nodes collection and returns the
        /// first child whose URL name matches, so among duplicate names the earliest wins.
        /// Case-insensitive mode lowercases both sides with the current culture. The abort flag is
        /// checked for each child, so a long list can be left early with null.
        /// </summary>
        private INode FindNode(INode currentNode, string name)
        {
            lock (currentNode.Nodes)
            {
                foreach (INode node in currentNode.Nodes)
                {
                    lock (syncNavigation)
                    {
                        if (abortNavigation)
                        {
                            return null;
                        }
                    }
                    bool match = false;
                    if (caseSensitive)
                    {
                        match = node.URLName == name;
                    }
                    else
                    {
                        match = node.URLName.ToLower() == name.ToLower();
                    }
                    if (match)
                    {
                        return node;
                    }
                }
            }
            return null;
        }

        #region Stop navigation methods
        /// <summary>
        /// Returns false and does nothing when no navigation thread is alive, in which case the
        /// callback is not called.
        /// </summary>
        public bool StopNavigationAsynch()
        {
            return StopNavigationAsynch(null);
        }
        public bool StopNavigationAsynch(ThreadStart navigationStoppedCallback)
        {
            if (navigationThread != null && navigationThread.IsAlive)
            {
                // Aborting a previous stop helper runs its finally block, which calls the callback
                // stored at that moment, before the new callback replaces it.
                if (stopNavigationThread != null && stopNavigationThread.IsAlive)
                {
                    stopNavigationThread.Abort();
                    stopNavigationThread.Join();
                }
                this.navigationStoppedCallback = navigationStoppedCallback;
                stopNavigationThread = new Thread(new ThreadStart(StopNavigationThreadRun));
                stopNavigationThread.Start();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Runs on the stop helper thread; the callback is called from the finally block, so it
        /// runs on that thread even if StopNavigation threw.
        /// </summary>
        private void StopNavigationThreadRun()
        {
            try
            {
                StopNavigation();
            }
            catch (ThreadAbortException)
            {
            }
            catch (GeneralNetworkNativeException)
            {
            }
            catch (Exception ex)
            {
                Model.Model.MainModel.OnProcessException(ex);
            }
            finally
            {
                if (navigationStoppedCallback != null)
                {
                    navigationStoppedCallback();
                }
            }
        }
        /// <summary>
        /// Blocking stop: raises the abort flag, aborts the read PathLoop has published, then joins
        /// the navigation thread. It must not be called on the navigation thread itself, for
        /// example from a NavigationComplete handler, because joining the current thread never
        /// returns. The flag stays raised until the next navigation starts.
        /// </summary>
        public void StopNavigation()
        {
            lock (syncNavigation)
            {
                abortNavigation = true;
            }

            // Locking currentReadingNode keeps AbortReading from running while PathLoop publishes
            // or clears the reference.
            lock (currentReadingNode)
            {
                if (currentReadingNode.Value != null)
                {
                    currentReadingNode.Value.AbortReading();
                }
            }

            if (navigationThread != null && navigationThread.IsAlive)
            {
                navigationThread.Join();
            }
        }
        #endregion

        /// <summary>
        /// Splits on '&amp;' and then at the first '=', so 'a=1&amp;b&amp;c=x=y' gives a=1, b with
        /// an empty value and c=x=y. Empty pairs from '&amp;&amp;' are skipped, a repeated key
        /// keeps its last value, and no URL decoding is done.
        /// </summary>
        private void ParseParameters(string paramStr)
        {
            string[] pairs = paramStr.Split('&');
            foreach (string str in pairs)
            {
                if (str == "")
                {
                    continue;
                }
                int ind = str.IndexOf('=');
                if (ind != -1)
                {
                    parameters[str.Substring(0, ind)] = str.Substring(ind + 1);
                }
                else
                {
                    parameters[str] = "";
                }
            }
        }


        #region Static statics
        /// <summary>
        /// Strips the prefix if present and drops the first three segments, returning the rest with
        /// a leading slash: 'Case/Mount/Store/dir/file' gives '/dir/file'. With fewer than four
        /// segments, the input comes back unchanged, prefix included.
        /// </summary>
        public static string CurRootURLBegin(string url)
        {
            string prefix = ProjectsDefinition.p2c_prefics;
            string strippedUrl = url;
            if (strippedUrl.StartsWith(prefix))
            {
                strippedUrl = strippedUrl.Substring(prefix.Length);
            }

            string[] urlParts = strippedUrl.Split('/');
            if (urlParts.Length < 4)
            {
                return url;
            }
            return "/" + string.Join("/", urlParts, 3, urlParts.Length - 3);
        }

        /// <summary>
        /// Needs at least the case and mount point segments; returns the storage chosen by the
        /// array overload, or null when any level fails to match.
        /// </summary>
        public static StorageNode GetRootStorageNode(string url)
        {
            // remove prefix
            string prefix = ProjectsDefinition.p2c_prefics;
            string strippedUrl = url;
            if (strippedUrl.StartsWith(prefix))
            {
                strippedUrl = strippedUrl.Substring(prefix.Length);
            }
            // separate nodes names
            string[] urlParts = strippedUrl.Split('/');
            if (urlParts.Length < 2)
            {
                return null;
            }

            OpenByURLParam urlParam = new OpenByURLParam();
            int segmentsCount = 0;
            if (!GetRootStorageNode(urlParts, urlParam, ref segmentsCount))
            {
                return null;
            }

            return urlParam.PluginNode;
        }

        /// <summary>
        /// Matches path[0] to the active case node, path[1] to a mount point under it and path[2]
        /// to a storage under that mount point; with only two segments, the first storage child is
        /// taken. If any segment equals 'Data_Triage', OpenSaNodeByUrl resolves the storage more
        /// deeply and sets segmentsCount, and a true result can then still leave PluginNode null.
        /// Otherwise segmentsCount is 3, the number of leading segments up to and including the
        /// storage.
        /// </summary>
        public static bool GetRootStorageNode(string[] path, OpenByURLParam param, ref int segmentsCount)
        {
            CaseNode caseNode = null;

            Case activeCase = null;
            Model.Model.MainModel.GetActiveCase(out activeCase);
            if (activeCase != null)
            {
                if (path[0] == activeCase.CaseNode.URLName)
                {
                    caseNode = activeCase.CaseNode;
                }
            }

            if (caseNode == null)
            {
                return false;
            }
            lock (caseNode.Nodes)
            {
                foreach (INode node in caseNode.Nodes)
                {
                    MountPointNode mountPointNode = node as MountPointNode;
                    if (mountPointNode.URLName == path[1])
                    {
                        param.MountPointNode = mountPointNode;
                        break;
                    }
                }
            }
            if (param.MountPointNode == null)
            {
                return false;
            }
            lock (param.MountPointNode.Nodes)
            {
                foreach (INode node in param.MountPointNode.Nodes)
                {
                    StorageNode storageNode = node as StorageNode;
                    if (path.Length == 2 || storageNode.URLName == path[2])
                    {
                        // Array.IndexOf searches the whole path, so 'Data_Triage' switches to the
                        // deeper lookup wherever it appears.
                        int index = Array.IndexOf(path, "Data_Triage");
                        if (index != -1)
                        {
                            param.PluginNode = OpenSaNodeByUrl(storageNode, path, out segmentsCount);
                        }
                        else
                        {
                            param.PluginNode = storageNode;
                            segmentsCount = 3;
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Exact-match child lookup that does not lock Nodes; a null parent or name gives null.
        /// </summary>
        private static INode FindChildNode(INode parentNode, string urlName)
        {
            if (parentNode != null && urlName != null)
                foreach (INode node in parentNode.Nodes)
                {
                    if (node.URLName == urlName)
                    {
                        return node;
                    }
                }
            return null;
        }

        private static StorageNode OpenSaNodeByUrl(INode startNode, string[] path, out int segmentsCount)
        {
            segmentsCount = 0;

            INode currentNode = startNode;
            int startIndex = Array.IndexOf(path, startNode.URLName);
            if (startIndex == -1)
            {
                return null;
            }

            int urlIndex = startIndex + 1;
            bool last = false;
            while (currentNode != null && path.Length > urlIndex)
            {
                // текущий узел приводим к базовому узлу с декораторами
                currentNode = FindChildNode(currentNode, path[urlIndex]);
                // urlIndex already points past the consumed segment, so the values given to
                // segmentsCount count segments from the start of the path.
                ++urlIndex;

                if (last) // контейнерный узел размещенный внзу стека декораторов
                {
                    segmentsCount = urlIndex;
                    return currentNode as StorageNode;
                }

                if (currentNode is IDecoratedNode) // текущий узел навешен с декоратором
                {
                    last = true; // следующий узел будет внизу иерархии ДЗ
                    if (urlIndex < path.Length && path[urlIndex].Length > 0 && path[urlIndex][0] == '*')
                    {
                        currentNode = FindChildNode(currentNode, path[urlIndex]);
                        ++urlIndex;
                    }
                    else
                    {
                        IDecoratedNode node = currentNode as IDecoratedNode;
                        segmentsCount = urlIndex;
                        return node.StorageNode;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Collects the VFMountPlugins of each context entry on the mount point whose stored URL,
        /// once the prefix, UrlBegin and one separator are cut, begins this URL's UrlSegment. For
        /// UrlBegin 'Case/Mount/Store' and UrlSegment 'a/b', an entry URL of prefix +
        /// 'Case/Mount/Store/a' gives 'a', and its plugins are added. Entries with no text beyond
        /// prefix plus UrlBegin are skipped, and plugins from several entries are appended without
        /// removing repeats.
        /// </summary>
        public static List<string> GetMountPointPluginsByURL(string URL, MountPointNode mountPointNode)
        {
            if (mountPointNode == null)
            {
                throw new ArgumentException("Mount point node must be not null");
            }
            if (string.IsNullOrEmpty(URL))
            {
                throw new ArgumentException("URL must be not empty");
            }

            OpenByURLParam urlParam = new OpenByURLParam();
            if (!OpenByURLCommonPart(URL, urlParam))
            {
                throw new ArgumentException("Can not get URL param");
            }
            List<string> resList = new List<string>();
            foreach (ContextData contextData in mountPointNode.EvidenceContextData.contextDatas)
            {
                if (ProjectsDefinition.p2c_prefics.Length + urlParam.UrlBegin.Length < contextData.URL.Length)
                {
                    string urlPart = contextData.URL.Substring(ProjectsDefinition.p2c_prefics.Length + urlParam.UrlBegin.Length + 1);
                    if (contextData.VFMountPlugins != null && urlParam.UrlSegment.StartsWith(urlPart))
                    {
                        resList.AddRange(contextData.VFMountPlugins);
                    }
                }
            }
            return resList;
        }

        /// <summary>
        /// Throws when the prefix is missing, ignores the query and needs at least three segments.
        /// After GetRootStorageNode, it sums the lengths of the first segmentsCount parts plus one
        /// separator each. For 'Case/Mount/Store/dir/f' with segmentsCount 3, the sum is 5+6+6=17,
        /// giving UrlBegin 'Case/Mount/Store' and UrlSegment 'dir/f'.
        /// </summary>
        private static bool OpenByURLCommonPart(string URL, OpenByURLParam param)
        {
            if (!URL.StartsWith(ProjectsDefinition.p2c_prefics))
            {
                throw new Exception("URL not valid for navigation");
            }

            int indParams = URL.LastIndexOf('?');
            string URLPath = URL;
            if (indParams != -1)
            {
                URLPath = URL.Substring(0, indParams);
            }
            string strippedPath = URLPath.Substring(ProjectsDefinition.p2c_prefics.Length); // allways exists, because contains case priefix and at least case name node url
            string[] urlParts = strippedPath.Split('/');

            if (urlParts.Length < 3) //at least case node, mount point, plugin/case node, folder
            {
                return false;
            }

            int segmentsCount = 0;
            if (!GetRootStorageNode(urlParts, param, ref segmentsCount))
            {
                return false;
            }

            if (param.PluginNode == null)
            {
                return false;
            }
            int urlBeginPartCnt = 0;
            for (int i = 0; i < segmentsCount; ++i)
            {
                urlBeginPartCnt += urlParts[i].Length + 1;
            }

            // When the path ends exactly at the storage, the sum counts a separator that is not
            // there, so it exceeds the length, and UrlSegment becomes empty.
            if (urlBeginPartCnt > strippedPath.Length)
            {
                param.UrlSegment = "";
            }
            else
            {
                param.UrlSegment = strippedPath.Substring(urlBeginPartCnt);
            }
            param.UrlBegin = "";
            // The last counted separator is left out of UrlBegin.
            if (urlBeginPartCnt > 1)
            {
                param.UrlBegin = strippedPath.Substring(0, urlBeginPartCnt - 1);
            }
            return true;
        }
        #endregion

        #region Static open by URL methods

        public static StorageWrapper OpenStorageByURL(string URL, out List<IDisposable> objectsToDispose)
        {
            return OpenStorageByURL(URL, out objectsToDispose, null, null);
        }

        /// <summary>
        /// Same as the four-argument overload, without a parameter keeper.
        /// </summary>
        public static StorageWrapper OpenStorageByURL(string URL, out List<IDisposable> objectsToDispose, StopperWrapper stopper)
        {
            return OpenStorageByURL(URL, out objectsToDispose, null, stopper);
        }

        /// <summary>
        /// Splits the URL with OpenByURLCommonPart and asks the StorageProcessor of the mount
        /// point's connection to open the storage below PluginNode at UrlSegment. Returns null when
        /// the URL does not resolve. Objects the processor puts in objectsToDispose belong to the
        /// caller, who releases them through ClearObjectsToDispose. paramKeeper receives the split
        /// before opening starts, so it holds it even if opening then fails.
        /// </summary>
        public static StorageWrapper OpenStorageByURL(string URL, out List<IDisposable> objectsToDispose, ObjectRef<OpenByURLParam> paramKeeper, StopperWrapper stopper)
        {
            try
            {
                objectsToDispose = new List<IDisposable>();
                OpenByURLParam urlParams = new OpenByURLParam();
                if (!OpenByURLCommonPart(URL, urlParams))
                {
                    return null;
                }
                if (paramKeeper != null)
                {
                    paramKeeper.Value = urlParams;
                }
                return urlParams.MountPointNode.Connection.StorageProcessor.OpenStorageByURL(urlParams.PluginNode.UserContext,
                        urlParams.PluginNode.Storage, urlParams.UrlSegment, out objectsToDispose, urlParams.UrlBegin, stopper,
                        urlParams.MountPointNode);
            }
            catch (InterruptedException)
            {
                throw;
            }
            catch
            {
                Trace.WriteLine(string.Format("OpenStorageByURL failed for {0}", URL), Model.Model.MainModel.ResourceManager.GetMessage("Warning"));
                throw;
            }
        }

        /// <summary>
        /// Same as the four-argument overload with a null stopper.
        /// </summary>
        public static StorageWrapper OpenStorageByURL(string URL, out List<IDisposable> objectsToDispose, ObjectRef<OpenByURLParam> paramKeeper)
        {
            try
            {
                objectsToDispose = new List<IDisposable>();
                OpenByURLParam urlParams = new OpenByURLParam();
                if (!OpenByURLCommonPart(URL, urlParams))
                {
                    return null;
                }
                if (paramKeeper != null)
                {
                    paramKeeper.Value = urlParams;
                }
                return urlParams.MountPointNode.Connection.StorageProcessor.OpenStorageByURL(urlParams.PluginNode.UserContext,
                        urlParams.PluginNode.Storage, urlParams.UrlSegment, out objectsToDispose, urlParams.UrlBegin, null,
                        urlParams.MountPointNode);
            }
            catch (InterruptedException)
            {
                throw;
            }
            catch
            {
                Trace.WriteLine(string.Format("OpenStorageByURL failed for {0}", URL), Model.Model.MainModel.ResourceManager.GetMessage("Warning"));
                throw;
            }
        }

        /// <summary>
        /// Like OpenStorageByURL, but opens the named stream at UrlSegment, passing no stopper and
        /// no mount point.
        /// </summary>
        public static StreamWrapper OpenStreamByURL(string URL, string streamName, out List<IDisposable> objectsToDispose)
        {
            try
            {
                objectsToDispose = new List<IDisposable>();
                OpenByURLParam urlParams = new OpenByURLParam();
                if (!OpenByURLCommonPart(URL, urlParams))
                {
                    return null;
                }
                return urlParams.MountPointNode.Connection.StorageProcessor.OpenStreamByURL(urlParams.PluginNode.UserContext,
                        urlParams.PluginNode.Storage, urlParams.UrlSegment, streamName, out objectsToDispose, urlParams.UrlBegin, null);
            }
            catch (InterruptedException)
            {
                throw;
            }
            catch
            {
                Trace.WriteLine(string.Format("OpenStreamByURL failed for {0}", URL), Model.Model.MainModel.ResourceManager.GetMessage("Warning"));
                throw;
            }
        }

        /// <summary>
        /// Disposes in reverse order, so the object added last goes first; a failing Dispose is
        /// traced and does not stop the rest, and the list is emptied afterwards.
        /// </summary>
        public static void ClearObjectsToDispose(List<IDisposable> objectsToDispose)
        {
            if (objectsToDispose != null)
            {
                for (int i = objectsToDispose.Count - 1; i >= 0; i--)
                {
                    try
                    {
                        if (objectsToDispose[i] != null)
                        {
                            objectsToDispose[i].Dispose();
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(new Exception(string.Format("Error while disposing url navigation item {0}", i), ex), Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Error"));
                    }
                }
                objectsToDispose.Clear();
            }
        }

        /// <summary>
        /// Walks only children already in memory, without reading or waiting. Returns the deepest
        /// node matched, the root when the second segment already fails, or null when the first
        /// segment matches no root. lastMatch receives the first segment that was not found and is
        /// left untouched when every segment matches.
        /// </summary>
        public static INode FoundLastReadedNode(string URL, ObjectRef<string> lastMatch)
        {
            //remove params
            int indParams = URL.LastIndexOf('?');
            string URLPath = URL;
            if (indParams != -1)
            {
                URLPath = URL.Substring(0, indParams);
            }

            string[] urlParts = URLPath.Substring(ProjectsDefinition.p2c_prefics.Length).Split('/');
            if (urlParts.Length < 0)
            {
                return null;
            }
            INode curNode = GetRootNode(urlParts[0]);
            bool fnd = false;
            if (curNode != null)
            {
                for (int i = 1; i < urlParts.Length; ++i)
                {
                    lock (curNode.Nodes)
                    {
                        fnd = false;
                        foreach (INode node in curNode.Nodes)
                        {
                            if (node.URLName == urlParts[i])
                            {
                                curNode = node;
                                fnd = true;
                                break;
                            }
                        }
                        if (!fnd)
                        {
                            if (lastMatch != null)
                            {
                                lastMatch.Value = urlParts[i];
                            }
                            break;
                        }
                    }
                }
            }
            return curNode;
        }

        /// <summary>
        /// Copies check states from the subtree of baseNode onto targetNode. When baseNode has read
        /// children, targetNode is read and its checkable children are indexed by URL name. Each
        /// checked child of baseNode then checks its match, and each intermediate child recurses;
        /// unchecked children and names missing from the target are left as they are. When the
        /// children of baseNode were never read, its ChecksMap is copied instead.
        /// </summary>
        public static void RestoreIntermediateChecks(CheckableNode baseNode, CheckableNode targetNode)
        {
            if (baseNode.NodesReaded)
            {
                targetNode.Read();
                Dictionary<string, CheckableNode> readedNodesMap = new Dictionary<string, CheckableNode>();
                CheckableNode childNode;
                for (int i = 0; i < targetNode.Nodes.Count; ++i)
                {
                    childNode = targetNode.Nodes[i] as CheckableNode;
                    if (childNode != null && childNode.IsUsingChecks)
                    {
						// Dictionary.Add throws if two checkable children of the target share a
						// URL name.
						readedNodesMap.Add(childNode.URLName, childNode);

                        //To fix the issue that the 'Plugins' node is not expanded after restart.
                        if (childNode is Nodes.Storage.Registry.RegistryRootNode)
                        {
                            childNode.Read();
                        }
                    }
                }

                lock (baseNode.Nodes)
                {
                    foreach (INode child in baseNode.Nodes)
                    {
                        childNode = child as CheckableNode;
                        if (childNode != null && childNode.IsUsingChecks)
                        {
                            // TryGetValue writes into the targetNode parameter; once the map is
                            // built, the method no longer needs the original target.
                            if (readedNodesMap.TryGetValue(child.URLName, out targetNode))
                            {
                                if (child.CheckState == NodeCheckState.Checked)
                                {
                                    targetNode.UpdateChecks(true);
                                }
                                else if (child.CheckState == NodeCheckState.Intermediate)
                                {
                                    RestoreIntermediateChecks(childNode, targetNode);
                                }
                            }
                        }
                    }
                }
                readedNodesMap.Clear();
            }
            else
            {
                targetNode.SetChecksMap(baseNode.ChecksMap);
            }
        }

        /// <summary>
        /// Finds the deepest loaded node along node.URL in the main tree and takes its state from
        /// there. A checked match checks node. When the walk stopped short, the ChecksMap of that
        /// deepest node is consulted for the name of the first missing segment. When the walk
        /// reached node's own URL with an intermediate state, states are copied child by child.
        /// Throws when not even the root matches.
        /// </summary>
        public static void RestoreCheckStateFromReaded(BaseContainerNode node)
        {
            ObjectRef<string> notFoundUrlPart = new ObjectRef<string>(null);
            INode foundNode = FoundLastReadedNode(node.URL, notFoundUrlPart);
            if (foundNode == null)
            {
                throw new ArgumentException(string.Format("At least root node should be found - bad node URL : {0}", node.URL));
            }
            if (foundNode.CheckState == NodeCheckState.Checked)
            {
                node.UpdateChecks(true);
            }
            else
            {
                CheckableNode checkNode = foundNode as CheckableNode;
                if (checkNode == null)
                {
                    return;
                }
                // Differing URLs mean the walk stopped above node, so only the stored flag for the
                // first missing segment can apply.
                if (foundNode.URL != node.URL)
                {
                    bool checkedState = false;
                    if (notFoundUrlPart.Value != null && checkNode.ChecksMap.TryGetValue(notFoundUrlPart.Value, out checkedState))
                    {
                        if (checkedState)
                        {
                            node.UpdateChecks(true);
                        }
                    }
                }
                else
                {
                    if (foundNode.CheckState == NodeCheckState.Intermediate)
                    {
                        CheckableNode checkNodeTarget = node as CheckableNode;
                        if (checkNodeTarget != null)
                        {
                            RestoreIntermediateChecks(checkNode, checkNodeTarget);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stops a pending URL-change helper and raises the abort flag, but does not join the
        /// navigation thread, so a walk may still be finishing and will then raise
        /// NavigationComplete.
        /// </summary>
        public void Close()
        {
            if (changeURLThread != null && changeURLThread.IsAlive)
            {
                changeURLThread.Abort();
                changeURLThread.Join();
            }
            lock (syncNavigation)
            {
                abortNavigation = true;
            }
        }

        #endregion

        #region Invoke events

        /// <summary>
        /// Handlers run on the thread doing the navigation, and an exception they throw propagates
        /// into that navigation.
        /// </summary>
        private void OnReportProgress(int percent, string message)
        {
            if (ReportProgress != null)
            {
                ReportProgress(this, percent, message);
            }
        }

        /// <summary>
        /// Called from the finally block of NavigateThreadRun on the navigation thread, so it runs
        /// even after an abort or exception.
        /// </summary>
        private void OnNavigationComplete(INode node)
        {
            if (NavigationComplete != null)
            {
                NavigationComplete(this, node);
            }
        }

        #endregion

        #region Convertors
        /// <summary>
        /// Looks up a convertor by the node's exact runtime type; the convertor may rewrite both
        /// navigationURL and node. Parameters from the new URL's query are merged into the existing
        /// map, overwriting equal keys rather than clearing the map.
        /// </summary>
        private void CheckURLConversion(ref INode node)
        {
            IURLConvertor convertor = null;
            if (convertorsMap.TryGetValue(node.GetType(), out convertor))
            {
                convertor.Convert(ref navigationURL, ref node, urlConvertorParameter);
                int indParams = navigationURL.LastIndexOf('?');
                if (indParams != -1)
                {
                    ParseParameters(navigationURL.Substring(indParams + 1));
                }
            }
        }
        #endregion

        #region Accessors
        /// <summary>
        /// Used only by FindNode during instance navigation.
        /// </summary>
        public bool CaseSensitive
        {
            get { return caseSensitive; }
            set { caseSensitive = value; }
        }
        /// <summary>
        /// Updated by the navigation thread as segments resolve; after a failed walk, it holds the
        /// deepest node that was found.
        /// </summary>
        public INode LastFoundNode
        {
            get { return lastFoundNode; }
        }
        public bool NavigationAborted
        {
            get
            {
                lock (syncNavigation)
                {
                    return abortNavigation;
                }
            }
        }
        public string NavigationURL
        {
            get
            {
                lock (syncNavigation)
                {
                    return navigationURL;
                }
            }
        }
        public bool FoundRootNode
        {
            get
            {
                lock (syncNavigation)
                {
                    return foundRootNode;
                }
            }
        }
        /// <summary>
        /// Returns the current map instance, which is replaced at each navigation start, so a
        /// caller holding an older reference keeps the older values.
        /// </summary>
        public Dictionary<string, string> Parameters
        {
            get { return parameters; }
        }
        /// <summary>
        /// Reports false as soon as an abort is requested, even while the thread is still
        /// finishing.
        /// </summary>
        public bool NavigationIsRunning
        {
            get
            {
                lock (syncNavigation)
                {
                    if (abortNavigation)
                        return false;
                    return navigationThread != null && navigationThread.IsAlive;
                }
            }
        }
        /// <summary>
        /// Passed through to the convertor on each conversion.
        /// </summary>
        public IURLConvertorParameter URLConvertorParameter
        {
            get { return urlConvertorParameter; }
            set { urlConvertorParameter = value; }
        }
        /// <summary>
        /// Checked by NavigateThreadRun and NavigateURLEnding; OpenURLSync does not convert,
        /// whatever this value is.
        /// </summary>
        public bool EnableURLConversion
        {
            get { return enableURLConversion; }
            set { enableURLConversion = value; }
        }	
        #endregion
    }
}
