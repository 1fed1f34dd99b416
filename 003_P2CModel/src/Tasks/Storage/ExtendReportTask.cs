/*
 * Builds a report over top-level nodes of the active case on a ThreadTask worker. One constructor
 * takes a report type and uses every node of the case, writing the type into a log; the other
 * restores a serialized task, keeping only case nodes whose URLs were saved, and marks an
 * unfinished one stopped. Both hook each node's Disposed event to Stop and the report's progress
 * event to the task progress. WorkFunc traces the log and runs GenerateReport, BeforeFinish traces
 * the outcome and may open the report file, and IsKillSelf tells whether deleting evidence under a
 * URL should end the task.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using P2CModel.NodesLogic;
using P2CModel.Reports;
using P2CModel.Tasks.Helpers;

using System.Diagnostics;
using P2CModel.Model;
using dorlafen.Interfaces;

namespace P2CModel.Tasks.Storage
{
    public class ExtendReportTask : ThreadTask, ITaskKillSelfOnEvidenceDeletion
    {
        #region ReportTaskCreator
        internal class ReportTaskCreator : ITaskCreator
        {
            #region ITaskDeserializerCreator Members

            public ITask Create(dorlafen.Interfaces.CaseDB.Task taskData)
            {
                // Rebuilds a task from the serialized text in the case record; the restoring
                // constructor reads the active case, so one must be open.
                ReportSerializationInfo info = Serializer<ReportSerializationInfo>.Deserialize(taskData.Value);

                ExtendReportTask task = new ExtendReportTask(info);

                return task;
            }

            #endregion
        }
        #endregion

        static string strName = Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Name");
        private ReportBase report;

        /// <summary>
        /// Nodes handed to the report; ReportSerializationInfo saves all of them, checked or not.
        /// </summary>
        private INodeCollection selectedNodes;

        public string FolderPath
        {
            get
            {
                return report.FolderPath;
            }
        }
        public string FilePath
        {
            get
            {
                return report.FilePath;
            }
        }
        public ReportBase Report
        {
            get
            {
                return report;
            }
            set
            {
                report = value;
            }
        }

        /// <summary>
        /// nodeURLs holds only the URLs of nodes checked when the task was built and is what
        /// IsKillSelf matches; log collects lines traced in WorkFunc and BeforeFinish.
        /// </summary>
        List<string> nodeURLs = new List<string>();
        StringBuilder log = new StringBuilder();
        string Category = Model.Model.MainModel.ResourceManager.GetHeader("Report");
        internal ExtendReportTask(ReportSerializationInfo reportSerInfo)
        {
            // A saved state that is not finished becomes tsStopped; a finished one is kept.
            if (TaskStates.IsFinished(reportSerInfo.Info.TaskState))
                taskState = (TaskState)reportSerInfo.Info.TaskState;
            else
                taskState = TaskState.tsStopped;

            report = ReportBase.CreateReport(reportSerInfo.ReportType);
            report.FolderPath = reportSerInfo.FolderPath;
            report.FilePath = reportSerInfo.FilePath;

            INodeCollection nodeCollection = new INodeCollection();
            Case curCase = null;

            Model.Model.MainModel.GetActiveCaseThrow(out curCase);

            // Restores the selection by exact URL match against the case's top-level nodes; saved
            // URLs no longer in the case are dropped, and the order follows the case rather than
            // the saved list.
            foreach (INode node in curCase.CaseNode.Nodes)
            {
                if (reportSerInfo.StorageURLs.Contains(node.URL))
                {
                    nodeCollection.Add(node);
                }
            }

            selectedNodes = nodeCollection;

            foreach (INode node in selectedNodes)
            {
                if (node != null)
                {
                    if(node.IsChecked)
                    {
                        nodeURLs.Add(node.URL);
                    }

                    // A node disposed while the task exists stops the task through
                    // storageNode_Disposed.
                    node.Disposed += new dorlafen.Interfaces.ICallDisposableDelegate(storageNode_Disposed);
                }
            }
            taskInfo = new TaskInfo(reportSerInfo.Info);
            taskInfo.Task = this;

            // The report receives nodeCollection, the same collection stored in selectedNodes.
            report.AddNodes(nodeCollection);
            report.UpdateProgress += new UpdateProgressDelegate(report_UpdateProgress);
        }

        /// <summary>
        /// fullReport
        /// </summary>
        public ExtendReportTask(ReportTypes reportType)
        {
            // Uses the case's own node collection as the selection and the case path as the task
            // source.
            Case curCase = null;
            Model.Model.MainModel.GetActiveCaseThrow(out curCase);

            selectedNodes = curCase.CaseNode.Nodes;

            foreach (INode node in selectedNodes)
            {
                if (node != null)
                {
                    if (node.IsChecked)
                    {
                        nodeURLs.Add(node.URL);
                    }
                    
                    node.Disposed += new dorlafen.Interfaces.ICallDisposableDelegate(storageNode_Disposed);
                }
            }
            taskInfo.Source = curCase.CaseNode.Path;
            taskInfo.Name = strName;
            report = ReportBase.CreateReport(reportType);
            report.AddNodes(selectedNodes);

            // Each type line ends with a tab so WorkFunc's following entries sit indented beneath
            // it; WorkFunc turns every tab into four spaces before tracing.
            switch (reportType)
            {
                case ReportTypes.HTML_Summary:
                    log.Append("Report type:\tHTML Summary\r\n\t");
                    break;
                case ReportTypes.HTML_Investigator:
                    log.Append("Report type:\tHTML Investigator\r\n\t");
                    break;
                case ReportTypes.SimpleText:
                    log.Append("Report type:\tSimple text\r\n\t");
                    break;
                case ReportTypes.RTF_SimpleText:
                    log.Append("Report type:\tRTF text\r\n\t");
                    break;
                case ReportTypes.CSV_Text:
                    log.Append("Report type:\tCSV text\r\n\t");
                    break;
                case ReportTypes.HTML_SearchResult:
                    log.Append("Report type:\tHTML search result text\r\n\t");
                    break;
                case ReportTypes.CSV_SearchResult:
                    log.Append("Report type:\tCSV search result text\r\n\t");
                    break;
                case ReportTypes.HTML_Email:
                    log.Append("Report type:\tEmail text\r\n\t");
                    break;
                case ReportTypes.CSV_MalwareScanResultsReport:
                    log.Append("Report type:\tMalware Scan Results text\r\n\t");
                    break;
                default:
                    log.Append("Unknown report type:\t\r\n\t");
                    break;
            }
            
            report.UpdateProgress += new UpdateProgressDelegate(report_UpdateProgress);
        }

        /// <summary>
        /// Called by the report as it progresses; waiting on runEvent holds the report here while
        /// the event is unset, and Stop sets it so a held report can continue and notice the abort.
        /// </summary>
        void report_UpdateProgress(string progress)
        {
            runEvent.WaitOne();
            lock (syncTask)
            {
                taskInfo.Progress = progress;
            }
        }

        /// <summary>
        /// Persisted form: output paths, the type from the report's NewReportSettings, and the URLs
        /// of all selected nodes.
        /// </summary>
        [Serializable]
        public class ReportSerializationInfo : TaskSerializationInfo
        {
            public string FilePath;
            public string FolderPath;
            public ReportTypes ReportType;
            public List<string> StorageURLs = new List<string>();

            public ReportSerializationInfo() { }

            public ReportSerializationInfo(ExtendReportTask task)
                : base(task)
            {
                FilePath = task.FilePath;
                FolderPath = task.FolderPath;
                ReportType = task.Report.NewReportSettings.ReportType;

                foreach (INode node in task.SelectedNodes)
                {
                    StorageURLs.Add(node.URL);
                }
            }
        }

        public override string TaskSerializationInfo
        {
            get
            {
                ReportSerializationInfo info = new ReportSerializationInfo(this);
                return Serializer<ReportSerializationInfo>.Serialize(info);
            }
        }

        public override string IconName
        {
            get
            {
                return "reports";
            }
        }

        public override bool IsAgentTask
        {
            get { return false; }
        }

        public override string SessionId
        {
            get { return ""; }
        }

        /// <summary>
        /// Any selected node being disposed stops the report, blocking until the worker thread
        /// ends.
        /// </summary>
        private void storageNode_Disposed(dorlafen.Interfaces.ICallDisposable node)
        {
            Stop();
        }

        public INodeCollection SelectedNodes
        {
            get { return selectedNodes; }
        }

        public override void Stop()
        {
            // Does nothing unless the worker is alive. Under syncThreadAbort it flags threadAbort
            // and report.Aborted and interrupts the node being read, waiting for it to respond; it
            // then sets runEvent so a worker held in report_UpdateProgress can go on, and joins
            // the thread before marking the task stopped.
            if (thread != null && thread.IsAlive)
            {
                lock (syncThreadAbort)
                {
                    threadAbort = true;
                    report.Aborted = true;

                    if (report.CurrentNode != null)
                    {
                        report.CurrentNode.AbortReading();

                        report.CurrentNode.WaitPauseAbort();
                    }
                }

                runEvent.Set();
                thread.Join();
                taskState = TaskState.tsStopped;
            }
        }

        /// <summary>
        /// Traces the start log and settings, then empties log so BeforeFinish writes only the
        /// outcome line. An AbortReadingException from an interrupted node read becomes the stopped
        /// state; other exceptions leave WorkFunc.
        /// </summary>
        protected override void WorkFunc()
        {
            try
            {
                log.Append("Starting generating report task:\r\n\t");
                taskInfo.Destination = report.FolderPath;
                log.Append("Destination Folder:\r\n\t\t");
                log.Append(report.FolderPath);
              
                // StringBuilder.Replace changes log itself, so the tab-to-space swap is made in
                // place before the text is traced.
                Trace.WriteLine(log.Replace("\t", "    ").ToString(), Category);
                if (Report.NewReportSettings != null)
                {
                    Trace.WriteLine(Report.NewReportSettings, Category);
                }
                log.Remove(0, log.Length);

                report.GenerateReport();

            }
            catch (AbortReadingException)
            {
                lock (syncTask)
                {
                    taskState = TaskState.tsStopped;
                    taskInfo.Progress = "";
                }
            }
            finally
            {
                // Collects, waits for pending finalizers, then collects again so objects released
                // by those finalizers are reclaimed after the report.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
        }

        protected override void BeforeFinish()
        {
            try
            {
                // Error and stopped states only log a line; any other state may open the report
                // file with its associated program when the settings ask for it, and a failure to
                // open is only traced.
                switch (taskState)
                {
                    case TaskState.tsError:
                        {
                            log.Append("Report generation finished with error.");
                            break;
                        }
                    case TaskState.tsStopped:
                        {
                            log.Append("Report generation stopped.");
                            break;
                        }
                    default:
                        {
                            if (Report.NewReportSettings != null)
                            {
                                if (Report.NewReportSettings.OpenReportOnFinish)
                                {
                                    string reportFile = Report.FilePath;
                                    try
                                    {
                                        Process.Start(reportFile);
                                    }
                                    catch (Exception ex)
                                    {
                                        Trace.WriteLine(ex);
                                    }
                                }
                            }
                            log.Append("Report generation finished.");
                            break;
                        }
                }
                Trace.WriteLine(log.Replace("\t", "    ").ToString(), Category);

            }
            catch (Exception e)
            {
                // Failures while logging or opening the file go to OnException instead of leaving
                // the method.
                OnException(e);
            }
        }

        
        public override void Dispose()
        {
            // Detaches the progress handler under lock(this) before the base disposal, then
            // disposes and clears the report under the same lock, and empties nodeURLs so
            // IsKillSelf returns false afterwards.
            lock (this)
            {
                if (report != null)
                {
                    report.UpdateProgress -= new UpdateProgressDelegate(report_UpdateProgress);
                    base.Dispose();
                }
            }
            
            base.Dispose();

            lock (this)
            {
                if (report != null)
                {
                    report.Dispose();
                    report = null;
                }
            }

            nodeURLs.Clear();
        }

        #region ITaskKillSelfOnEvidenceDeletion Members

        public bool IsKillSelf(string mpURL)
        {
            // A finished task is never killed. Otherwise this is a plain string prefix test
            // against the checked node URLs: mpURL "A/B" matches a stored "A/B/C" and returns
            // true.
            if (TaskState == P2CModel.Tasks.TaskState.tsFinished)
            {
                return false;
            }

            foreach (string url in nodeURLs)
            {
                if (url.StartsWith(mpURL))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion
    }
}
