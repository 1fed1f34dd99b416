using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CommanderControlLib.Wizards.NewWizard;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;
using P2CModel.Tasks;
using P2CModel.Tasks.Helpers;
using P2CModel.Tasks.Storage;

namespace CommanderControlLib.Wizards.SearchWizard
{
    /// <summary>
    /// Runs what the wizard was set to do with the program's own tasks, one after the other: the
    /// sources are scanned for the chosen mail formats (FolderProcessingTask), what was found is
    /// mounted (MountTask), each mounted storage is searched (SearchTask) and its found items are
    /// exported (ExportTask). Shows each stage, the elapsed time and the messages.
    /// </summary>
    public class ProcessingPage : BasePage
    {
        private const string prefix = "SearchWizard.ProcessingPage.";

        private readonly SearchWizard searchWizard;
        private readonly ListView listStages = new ListView();
        private readonly Label lbElapsed = new Label();
        private readonly TextBox tbDetails = new TextBox();
        private readonly Button btDetails = new Button();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private readonly Stopwatch stopwatch = new Stopwatch();
        private volatile bool cancelled;
        private ITask currentTask;

        public ProcessingPage(SearchWizard wizard)
            : base(wizard)
        {
            searchWizard = wizard;
            HeaderTitle = Common.ResourceManager.GetHeader(prefix + "HeaderTitle");
            HeaderText = Common.ResourceManager.GetHeader(prefix + "HeaderText");
            ListViewItemText = HeaderTitle;

            listStages.View = View.Details;
            listStages.HeaderStyle = ColumnHeaderStyle.None;
            listStages.Columns.Add("", 300);
            listStages.Columns.Add("", 180);
            listStages.SetBounds(8, 8, 530, 110);
            lbElapsed.SetBounds(8, 124, 400, 20);
            btDetails.SetBounds(418, 120, 120, 24);
            btDetails.Text = Common.ResourceManager.GetHeader(prefix + "ShowDetails");
            btDetails.Click += btDetails_Click;
            tbDetails.Multiline = true;
            tbDetails.ReadOnly = true;
            tbDetails.ScrollBars = ScrollBars.Vertical;
            tbDetails.SetBounds(8, 150, 530, 230);
            tbDetails.Visible = false;
            Controls.AddRange(new Control[] { listStages, lbElapsed, btDetails, tbDetails });

            timer.Interval = 1000;
            timer.Tick += delegate { ShowElapsed(); };
            wizard.Canceled += wizard_Canceled;
        }

        public void Start()
        {
            stopwatch.Start();
            timer.Start();
            ShowElapsed();
            new Thread(ProcessingThreadRun) { IsBackground = true }.Start();
        }

        private void ProcessingThreadRun()
        {
            bool success = false;
            try
            {
                EnsureCase();

                SetStatus(TaskStatus.SourceScaning, TaskStatus.Running);
                FolderProcessingTask folderTask = new FolderProcessingTask(new List<SourceItem>(searchWizard.sourcePathes),
                    new List<string>(searchWizard.sourcePlugins), searchWizard.recursiveSource);
                folderTask.Error += delegate(object sender, FolderTaskErrorEventArgs e) { AddDetails(e.Message); };
                bool ok = RunTask(folderTask);
                SetStatus(TaskStatus.SourceScaning, ok ? TaskStatus.Done : TaskStatus.Error);

                SetStatus(TaskStatus.Preparing, TaskStatus.Running);
                MountTask mountTask = new MountTask(folderTask.FoundItems);
                ok = !cancelled && RunTask(mountTask);
                foreach (string path in mountTask.MountedPathes)
                    AddDetails(path);
                SetStatus(TaskStatus.Preparing, ok && mountTask.MountedNodes.Count > 0 ? TaskStatus.Done : TaskStatus.Error);

                SetStatus(TaskStatus.Running, TaskStatus.Running);
                success = ok && mountTask.MountedNodes.Count > 0;
                bool stopped = false;
                foreach (MountPointNode mountPoint in mountTask.MountedNodes)
                {
                    foreach (INode node in mountPoint.Nodes)
                    {
                        StorageNode storage = node as StorageNode;
                        if (cancelled || stopped || storage == null)
                            continue;
                        if (!SearchAndExport(storage))
                        {
                            success = false;
                            // Without "continue on errors" the first failed storage ends the run.
                            stopped = !searchWizard.skipErrors;
                        }
                    }
                }
                success &= !cancelled;
                SetStatus(TaskStatus.Running, success ? TaskStatus.Done : (searchWizard.skipErrors && !cancelled ? TaskStatus.Warning : TaskStatus.Error));
            }
            catch (Exception ex)
            {
                AddDetails(ex.Message);
                SetStatus(TaskStatus.Running, TaskStatus.Error);
                success = false;
            }
            finally
            {
                OnUi(delegate { timer.Stop(); stopwatch.Stop(); ShowElapsed(); });
            }
            // A cancelled wizard closes without waiting for the search to end.
            if (cancelled)
                return;
            try
            {
                searchWizard.SetSearchResult(success);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// The search keeps its results in a case: run on its own, the wizard works in a case of
        /// its own in the temporary folder.
        /// </summary>
        private static void EnsureCase()
        {
            Case activeCase;
            if (Common.Model.GetActiveCase(out activeCase))
                return;
            string path = Path.Combine(Path.GetTempPath(), "SearchWizard_" + Guid.NewGuid().ToString("N") + ".p2c");
            CaseInfo info = new CaseInfo();
            info.CaseName = Path.GetFileNameWithoutExtension(path);
            Common.Model.ActiveCase = Case.Create(path, info);
        }

        private bool SearchAndExport(StorageNode storage)
        {
            AddDetails(storage.Name);
            ISearchProcessor processor = new SearchCreator().Create(storage, searchWizard.SearchInfo.SearchMode);
            processor.SearchInfo = searchWizard.SearchInfo;
            processor.NodesToSearchIn.Add(storage);
            if (!RunTask((ITask)processor.SearchStarter))
                return false;

            List<string> urls = new List<string>();
            List<string> paths = new List<string>();
            processor.GetResults(0, int.MaxValue, delegate(object arg)
            {
                SearchResultData result = SearchResultData.Deserialize(((TaskData)arg).Data);
                urls.Add(result.Url);
                // As ExportHelper gives them: the path below the storage that is exported.
                paths.Add(result.Url.Replace(storage.URL, ""));
            });
            AddDetails(string.Format("{0}: {1}", storage.Name, urls.Count));
            if (urls.Count == 0)
                return true;

            ExportTask.ExportOptions options = new ExportTask.ExportOptions
            {
                Recursive = true,
                SaveAttachments = searchWizard.SaveAttachments,
                SaveFoldersHierarchy = searchWizard.SaveHierarchy,
                MD5FileNames = searchWizard.MD5Filenames,
                ToSeparateFiles = searchWizard.SeparateFiles,
                // With separate files each storage goes to a folder (or file) of its own name.
                SeparateFileNames = new List<string> { storage.Name }
            };
            return RunTask(new ExportTask(searchWizard.outputFormat, paths, urls, options, searchWizard.outputPath, storage));
        }

        /// <summary>Hands the task to the task pool and waits until it ends; true when it finished.</summary>
        private bool RunTask(ITask task)
        {
            currentTask = task;
            Common.Model.TaskPool.Add(new ITask[] { task });
            while (true)
            {
                TaskState state = task.TaskState;
                if (state == TaskState.tsFinished || state == TaskState.tsStopped || state == TaskState.tsError)
                    break;
                if (cancelled)
                {
                    Common.Model.TaskPool.Stop(task);
                    break;
                }
                Thread.Sleep(200);
            }
            currentTask = null;
            return task.TaskState == TaskState.tsFinished && !cancelled;
        }

        private void wizard_Canceled()
        {
            cancelled = true;
            ITask task = currentTask;
            if (task != null)
                Common.Model.TaskPool.Stop(task);
        }

        private void SetStatus(TaskStatus stage, TaskStatus status)
        {
            OnUi(delegate
            {
                string key = stage.ToString();
                ListViewItem item = listStages.Items[key];
                if (item == null)
                {
                    item = listStages.Items.Add(key, Common.ResourceManager.GetHeader("SearchWizard.TaskStatus." + stage), -1);
                    item.SubItems.Add("");
                }
                item.SubItems[1].Text = Common.ResourceManager.GetHeader("SearchWizard.TaskStatus." + status);
            });
        }

        private void AddDetails(string text)
        {
            OnUi(delegate { tbDetails.AppendText(text + Environment.NewLine); });
        }

        private void ShowElapsed()
        {
            TimeSpan elapsed = stopwatch.Elapsed;
            lbElapsed.Text = string.Format("{0} {1:00}:{2:00}:{3:00}", Common.ResourceManager.GetHeader(prefix + "lbElapsedText"),
                (int)elapsed.TotalHours, elapsed.Minutes, elapsed.Seconds);
        }

        private void btDetails_Click(object sender, EventArgs e)
        {
            tbDetails.Visible = !tbDetails.Visible;
            btDetails.Text = Common.ResourceManager.GetHeader(prefix + (tbDetails.Visible ? "HideDetails" : "ShowDetails"));
        }

        private void OnUi(MethodInvoker action)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }
    }
}
