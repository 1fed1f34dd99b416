/*
 * Builds a mailbox report for one storage node on a background thread. The thread walks the node
 * tree and collects folder, message, unread, size and attachment counts into nested ReportKeeper,
 * MailBoxTable and FolderRow objects. It then serializes them to XML, runs them through a shared
 * XSLT processor into filepath, and writes an MD5 file beside the output. Start stops any running
 * walk before launching a new thread. Pause and Resume gate the walk through a ManualResetEvent,
 * and Stop aborts both the current node read and the thread. A read error raised through a node's
 * Error event is stored and rethrown, so the task ends in tsError; an abort ends in tsStopped and
 * a full walk in tsFinished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.Threading;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.Reports;
using System.IO;

namespace P2CModel.Tasks.Storage
{
    /// <summary>
    /// Report task
    /// </summary>
    public class ReportTask : BaseTask
    {
        /// <summary>
        /// One row per visited folder node. InFolder counts messages directly inside it, Total also
        /// adds the messages of all nested folders, and Indent is the depth below the walk's start
        /// node.
        /// </summary>
        [Serializable]
        public class FolderRow
        {
            public FolderRow()
            {
            }
            public FolderRow(string folderName)
            {
                this.FolderName = folderName;
            }
            public string FolderName;
            public int Total;
            public int InFolder;
            public int Unread;
            public long Size;
            public int Attachments;
            // Indent level
            public int Indent;
        }
        /// <summary>
        /// Folders holds rows in the order the walk visits nodes, which is each folder followed by
        /// its subfolders.
        /// </summary>
        [Serializable]
        public class MailBoxTable
        {
            public MailBoxTable()
            {
            }
            public MailBoxTable(string mailBoxName)
            {
                this.MailBoxName = mailBoxName;
            }
            public string MailBoxName;
            public List<FolderRow> Folders = new List<FolderRow>();
            public int FoldersCount;
            public int MessagesCount;
            public long Size;
        }
        /// <summary>
        /// Root object serialized to XML by SaveReport and fed to the XSLT transform.
        /// </summary>
        [Serializable]
        public class ReportKeeper
        {
            public string Source;
            public string Description;
            public List<MailBoxTable> Mailboxes = new List<MailBoxTable>();
        }
        private static string strName;
        private static string strCurrentFolder;
        /// <summary>
        /// Loaded once from the nemx_report.xslt resource and shared by every ReportTask.
        /// </summary>
        private static XSLTProcessor processor;

        static ReportTask()
        {
            strName = P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Name");
            strCurrentFolder = P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("ComputingTask.CurrentFolder");
            processor = new XSLTProcessor(P2CModel.Model.Model.MainModel.ResourceManager.GetReportStream("nemx_report.xslt"));

        }
        private P2CModel.NodesLogic.StorageNode storageNode;
        private Thread reportingThread;
        /// <summary>
        /// Starts signaled so the walk runs until Pause resets it; every WaitOne in RecursiveRead
        /// blocks while it is reset.
        /// </summary>
        private ManualResetEvent pauseEvent = new ManualResetEvent(true);
        private object sycError = new object();
        /// <summary>
        /// Written by node_Error during a read and checked by SafeReadNode afterwards; guarded by
        /// sycError.
        /// </summary>
        private Exception readException;
        private object sycCurrentNodeRead = new object();
        /// <summary>
        /// The node being read at the moment, published under sycCurrentNodeRead so StopReporting
        /// can abort that read from another thread.
        /// </summary>
        private P2CModel.NodesLogic.INode currentNode;
        private string filepath;
        private ReportKeeper reportKeeper = new ReportKeeper();
        /// <summary>
        /// Table that receives new folder rows; replaced whenever the walk reaches an
        /// NEMX_MailboxNode.
        /// </summary>
        private MailBoxTable currentTable;
        /// <summary>
        /// Constructor, defines to which storage node this task is linked
        /// </summary>
        /// <param name="storageNode">Storage node on which the report will be built</param>
        public ReportTask(P2CModel.NodesLogic.StorageNode storageNode, string filepath)
        {
            this.storageNode = storageNode;
            this.taskState = TaskState.tsReady;
            taskInfo.Name = strName;
            taskInfo.Source = storageNode.URL;
            taskInfo.Destination = filepath;
            this.filepath = filepath;
            // Disposing the storage node stops the task; Dispose removes this handler again.
            storageNode.Disposed += new dorlafen.Interfaces.ICallDisposableDelegate(storageNode_Disposed);
        }

        /// <summary>
        /// Override from ITask
        /// </summary>
        public override bool IsAgentTask
        {
            get { return false; }
        }

        /// <summary>
        /// Override from ITask
        /// </summary>
        public override string SessionId
        {
            get { return ""; }
        }

        /// <summary>
        /// Start reporting execution
        /// </summary>
        public override void Start()
        {
            StartReporting();
        }

        /// <summary>
        /// Stops reporting execution
        /// </summary>
        public override void Stop()
        {
            StopReporting();
        }

        /// <summary>
        /// Override from ITask
        /// </summary>
        public override void Pause()
        {
            // The walk stops at its next WaitOne, so a node read that is already running finishes
            // first.
            pauseEvent.Reset();
            lock (syncTask)
                taskState = TaskState.tsPaused;
            OnUpdate();
        }

        /// <summary>
        /// Override from ITask
        /// </summary>
        public override void Resume()
        {
            base.Resume();
            pauseEvent.Set();
            lock (syncTask)
                taskState = TaskState.tsRunning;
            OnUpdate();
        }

        public override string IconName
        {
            get { return "reports"; }
        }
        /// <summary>
        /// Cancels reading
        /// </summary>
        public override void Dispose()
        {
            storageNode.Disposed -= new dorlafen.Interfaces.ICallDisposableDelegate(storageNode_Disposed);
            Stop();
        }

        void storageNode_Disposed(dorlafen.Interfaces.ICallDisposable node)
        {
            Stop();
        }

        //Creates thread for reporting process
        private void StartReporting()
        {
            // Stopping first ensures only one thread at a time fills the shared reportKeeper and
            // currentTable.
            StopReporting();
            lock (syncTask)
                this.taskState = TaskState.tsReady;

            reportingThread = new Thread(ReportingThreadRun);
            reportingThread.Start();
        }

        //Stops reporting process
        private void StopReporting()
        {
            // Leaves the event signaled, so a paused walk is not left waiting and the next start
            // does not begin paused.
            pauseEvent.Set();
            if (reportingThread != null && reportingThread.IsAlive)
            {
                lock (sycCurrentNodeRead)
                {
                    if (currentNode != null)
                    {
                        // Cancels the read in progress before the abort; the lock keeps
                        // SafeReadNode from clearing currentNode during the call.
                        currentNode.AbortReading();
                    }
                }
                // The abort surfaces as ThreadAbortException in ReportingThreadRun, giving
                // tsStopped. Join waits until that handler and OnStateChanged have run.
                reportingThread.Abort();
                reportingThread.Join();
            }
        }

        //Method, that executed inside thread
        private void ReportingThreadRun()
        {
            // Clears any error left by an earlier run so it is not rethrown by this one.
            lock (sycError)
                readException = null;
            // Stays true only if no exception reaches a catch block, and then the finally block
            // marks the task finished.
            bool stopped = true;
            try
            {
                lock (syncTask)
                    this.taskState = TaskState.tsRunning;

                // Resets results from an earlier run, since reportKeeper is reused across starts.
                reportKeeper.Mailboxes.Clear();
                currentTable = null;
                reportKeeper.Source = "";
                reportKeeper.Description = "";
                // Climbs the ancestors to the nearest MountPointNode for the report's source and
                // evidence description. A localized "EvidenceType.<plugin>.description" header is
                // preferred, and the plugin's own Description is used when that header is empty.
                // If the plugin list is null, the source is kept and the description stays empty.
                for (INode node = storageNode.Parent; node != null; node = node.Parent)
                {
                    if (node is P2CModel.Nodes.Storage.MountPointNode)
                    {
                        P2CModel.Nodes.Storage.MountPointNode mpn = (P2CModel.Nodes.Storage.MountPointNode)node;
                        reportKeeper.Source = mpn.Source;
                        List<PluginInfo> plugins = mpn.Connection.AgentInfoProcessor.GetPluginsInfo();
                        if (plugins == null)
                            break;
                        foreach (PluginInfo info in plugins)
                        {
                            if (storageNode.PluginId == info.Name)
                            {
                                string desc_id = P2CModel.Model.Model.MainModel.ResourceManager.GetHeader("EvidenceType." + info.Name + ".description");
                                if (desc_id.Length > 0)
                                {
                                    reportKeeper.Description = desc_id;
                                    break;
                                }
                                reportKeeper.Description = info.Description;
                                break;
                            }
                        }
                        break;
                    }
                }
                // For a database node, each child starts its own top-level walk, so the database
                // node itself never becomes a folder row.
                if (storageNode is Nodes.Storage.NEMX.NEMX_DatabaseNode)
                {
                    SafeReadNode(storageNode);
                    foreach (P2CModel.NodesLogic.StorageNode child in storageNode.Nodes)
                    {
                        RecursiveRead(child, null, 0);
                    }                    
                }
                else
                    RecursiveRead(storageNode, null, 0);
                // Reached only when the whole walk finished without an abort or a read error.
                SaveReport();
            }
            catch (ThreadAbortException)
            {
                // The runtime rethrows ThreadAbortException at the end of this catch, but the
                // finally block below still runs.
                stopped = false;
                lock (syncTask)
                {
                    this.taskState = TaskState.tsStopped;
                    taskInfo.Progress = "";
                }
            }
            catch (Exception ex)
            {
                stopped = false;
                lock (syncTask)
                {
                    this.taskState = TaskState.tsError;
                    taskInfo.Progress = ex.Message;
                    System.Diagnostics.Trace.WriteLine(new Exception("Error while executing task", ex), P2CModel.Model.Model.MainModel.ResourceManager.GetHeader("TaskListControl.Title"));
                }
            }
            finally
            {
                // The nested finally makes OnStateChanged fire even if OnUpdate throws.
                try
                {
                    if (stopped)
                    {
                        lock (syncTask)
                        {
                            taskState = TaskState.tsFinished;
                            taskInfo.Progress = "Done";
                        }
                    }
                    OnUpdate();
                }
                finally
                {
                    OnStateChanged();
                }
            }

        }

        /// <summary>
        /// Adds a row for node, then visits its children in order. Message children are counted
        /// into the row, and other children are walked recursively one level deeper. A new table
        /// starts when none exists or when the node's exact type is NEMX_MailboxNode; any other
        /// folder joins the current table. Example: a folder with 3 messages and a subfolder with 2
        /// gives the subfolder InFolder 2 and Total 2, and the folder InFolder 3 and Total 5.
        /// </summary>
        protected void RecursiveRead(P2CModel.NodesLogic.INode node, FolderRow parentRow, int indent)
        {
            this.pauseEvent.WaitOne();

            bool needAddMailbox = false;
            if (currentTable == null || node.GetType() == typeof(NEMX_MailboxNode))
            {
                currentTable = new MailBoxTable(node.Name);
                needAddMailbox = true;
            }
            FolderRow folderRow = new FolderRow(node.Name);
            folderRow.Indent = indent;
            currentTable.Folders.Add(folderRow);
            ++currentTable.FoldersCount;
            SafeReadNode(node);
            OnUpdate();
            for (int i = 0; i < node.Nodes.Count; ++i)
            {
                P2CModel.NodesLogic.INode childNode = node.Nodes[i];
                this.pauseEvent.WaitOne();

                lock (syncTask)
                    taskInfo.Progress = String.Format(strCurrentFolder, childNode.Name, (int)(i * 100.0 / node.Nodes.Count));
                OnUpdate();

                NEMX_MessageNode messageNode = childNode as NEMX_MessageNode;
                if (messageNode != null)
                {
                    ++folderRow.InFolder;
                    if (messageNode.HasAttachments)
                    {
                        // Uses the known attachment count when present; otherwise reads the
                        // message and adds its attached messages and attachment nodes.
                        if (messageNode.AttachmentsCount != null)
                            folderRow.Attachments += messageNode.AttachmentsCount.Value;
                        else
                        {
                            SafeReadNode(messageNode);
                            folderRow.Attachments += messageNode.AttachedMessages.Count;
                            if(messageNode.Attachments != null)
                                folderRow.Attachments += messageNode.Attachments.Nodes.Count;
                        }
                    }
                    if (!messageNode.Read)
                        ++folderRow.Unread;
                    folderRow.Size += messageNode.MessageSize;
                    ++currentTable.MessagesCount;
                    currentTable.Size += messageNode.MessageSize;
                }
                else
                {
                    RecursiveRead(childNode, folderRow, indent + 1);
                }

            }
            // Child rows have already added their Totals during the loop; this adds the folder's
            // own messages, and the result then feeds the parent row.
            folderRow.Total += folderRow.InFolder;
            if (parentRow != null)
                parentRow.Total += folderRow.Total;
            // The table is appended only after its whole subtree is counted, so it goes into the
            // report with final totals.
            if(needAddMailbox)
                reportKeeper.Mailboxes.Add(currentTable);
            // Called after every count for this subtree is taken, because these children are not
            // visited again.
            node.Clear();
        }

        /// <summary>
        /// Reads a node only when its children are not loaded yet. While reading, it publishes the
        /// node for StopReporting and listens to the node's Error event. Any error stored during
        /// the read is rethrown here, so it leaves the walk and ends the task in tsError.
        /// </summary>
        private void SafeReadNode(P2CModel.NodesLogic.INode node)
        {
            if (!node.NodesReaded)
            {
                try
                {
                    lock (sycCurrentNodeRead)
                        currentNode = node;
                    node.Error += new P2CModel.NodesLogic.INodeErrorDelegate(node_Error);
                    node.Read();
                }
                finally
                {
                    node.Error -= new P2CModel.NodesLogic.INodeErrorDelegate(node_Error);
                    lock (sycCurrentNodeRead)
                        currentNode = null;
                }

                lock (sycError)
                    if (readException != null)
                        throw readException;
            }
        }

        /// <summary>
        /// Called from the node's Error event during Read; only the latest exception is kept.
        /// </summary>
        void node_Error(P2CModel.NodesLogic.INode node, Exception ex)
        {
            lock (sycError)
                readException = ex;
        }

        /// <summary>
        /// Serializes reportKeeper into memory and transforms it into a file created or overwritten
        /// at filepath. It then writes that file's MD5 to filepath plus ".MD5", e.g. "report.html"
        /// gives "report.html.MD5".
        /// </summary>
        private void SaveReport()
        {
            using (Stream output = File.Create(filepath))
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (XmlTextWriter xmlWriter = new XmlTextWriter(memoryStream, Encoding.Unicode))
                    {
                        XmlSerializer xmlSerializer = new XmlSerializer(typeof(ReportKeeper));
                        xmlSerializer.Serialize(memoryStream, reportKeeper);
                        // Rewinds the stream so the transform reads the serialized XML from its
                        // start instead of from the end.
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        processor.GenReport(memoryStream, output);
                    }
                }
            }
            string MD5=XSLTProcessor.CalcFileMD5(filepath);
            using (Stream md5output = File.Create(filepath + ".MD5"))
            {
                using (StreamWriter writer = new StreamWriter(md5output))
                {
                    writer.Write(MD5);
                }
            }
        }

    }
}
