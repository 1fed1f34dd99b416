/*
 * Shows the tasks of one task-pool category (running, completed, or queued together with
 * suspended) as a category tree on the left and a sortable list on the right. Selecting a tree
 * node asks the model's task pool for this page's tasks, passes them through the node's filter,
 * builds one row per task and subscribes to each task's Update event. Update events only queue
 * snapshots, and rows change when TimerTick applies them. UpdateTaskStates recounts the nodes and
 * the tab title, and UpdateElapsedTime refreshes the time columns. Rows of the completed page can
 * be dragged onto the tree of a running or queued page, whose parent control receives the dropped
 * tasks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using BraviDex.Controls;
using static BraviDex.Controls.ListViewSorted;

using P2CModel.Tasks;
using P2CModel.Tasks.Storage;

using static CommanderControlLib.Common;
namespace CommanderControlLib.Controls
{
    public class TaskPoolPage : UserControl
    {
        /// <summary>
        /// One instance of each filter is shared by every page. The tree nodes hold them, and both
        /// the row list and the per-node counts test tasks through them.
        /// </summary>
        private static ExportTaskFilter _exportTaskFilter = new ExportTaskFilter();
        private static IndexTaskFilter _indexTaskFilter = new IndexTaskFilter();
        private static SearchTaskFilter _searchTaskFilter = new SearchTaskFilter();
        private static ReportTaskFilter _reportTaskFilter = new ReportTaskFilter();
        private static ComputingTaskFilter _computeTaskFilter = new ComputingTaskFilter();
        /// <summary>
        /// Payload of a drag started from this page. The tree's drag handlers look it up by this
        /// exact type, so drags carrying any other data are refused.
        /// </summary>
        private class TaskDragContainer
        {
            public List<ITask> Tasks { get { return tasks;  } }
            private List<ITask> tasks = new List<ITask>();
        }
        /// <summary>
        /// One list row per task. The sub-item order (name, source, destination, state, progress,
        /// processing time, elapsed time) matches the column order added in the page constructor,
        /// so SubItems[3] is the state column.
        /// </summary>
        public class TaskListViewItem : ListViewItem
        {
            ITask task;
            /// <summary>
            /// Guards sub-item writes so that Update and UpdateTime on the same row don't
            /// interleave.
            /// </summary>
            object synShow = new object();

            public TaskListViewItem(ITask task)
            {
                this.task = task;

                TaskInfo info = task.Info;

                // The row icon index comes from the shared small-icon list, which the list view
                // also uses as its image list.
                ImageIndex = ImageKeeper.GetIconIndex(task.IconName);

                Text = task.TaskName;
                SubItems.Add(info.Source);
                SubItems.Add(info.Destination);
                SubItems.Add(TaskStates.ToString(info.TaskState));
                SubItems.Add(info.Progress);
                SubItems.Add(info.ProcessingTimeString);
                SubItems.Add(info.ElapsedTimeString);
            }

            /// <summary>
            /// Copies every column except the name from a queued snapshot. It is called only from
            /// TimerTick, and only for rows the page still shows.
            /// </summary>
            public void Update(TaskInfo info)
            {
                lock (synShow)
                {
                    SubItems[1].Text = info.Source;
                    SubItems[2].Text = info.Destination;
                    SubItems[3].Text = TaskStates.ToString(info.TaskState);
                    SubItems[4].Text = info.Progress;
                    SubItems[5].Text = info.ProcessingTimeString;
                    SubItems[6].Text = info.ElapsedTimeString;
                }
            }

            /// <summary>
            /// Refreshes only the two time columns. It reads the task's current Info rather than a
            /// queued snapshot, so the times advance even when the task raises no update.
            /// </summary>
            public void UpdateTime()
            {
                lock (synShow)
                {
                    SubItems[5].Text = task.Info.ProcessingTimeString;
                    SubItems[6].Text = task.Info.ElapsedTimeString;
                }
            }

            public ITask Task { get { return task; } }
        }
        /// <summary>
        /// Category node in the left tree. A node built without a filter has a null TaskFilter,
        /// which AddListItems treats as accepting every task.
        /// </summary>
        public class TaskTreeNode : TreeNode
        {
            ITaskFilter taskFilter;
            int taskCount;

            public TaskTreeNode(string titleFromRes, string iconName)
                : this(titleFromRes, iconName, null)
            {
            }
            /// <summary>
            /// Localized title without the count suffix, kept so that the suffix can be replaced on
            /// each recount.
            /// </summary>
            string customizedTitle = "";
            public TaskTreeNode(string titleFromRes, string iconName, ITaskFilter taskFilter)
            {
                customizedTitle = ResourceManager.GetHeader(titleFromRes);
                Text = customizedTitle;
                ImageIndex = SelectedImageIndex = ImageKeeper.GetIconIndex(iconName);
                this.taskFilter = taskFilter;
            }

            /// <summary>
            /// Shows the count in the title only when it is positive. A title of "Search" with 4
            /// tasks reads "Search (4)", and with 0 tasks it reads "Search" again.
            /// </summary>
            public void UpdateTaskCount(int taskCount)
            {
                this.taskCount = taskCount;
                if (this.taskCount > 0)
                    Text = String.Format("{0} ({1})", customizedTitle, this.taskCount);
                else
                    Text = customizedTitle;
            }

            public ITaskFilter TaskFilter { get { return taskFilter; } }
            public int TaskCount { get { return taskCount; } }
        }
        /// <summary>
        /// Collects the tasks handed to it by the task pool's access methods. The filter argument
        /// of the callback is ignored, so it gathers every task of the page, and FilterCount then
        /// counts the tasks per category.
        /// </summary>
        private class TaskListHelper : List<ITask>
        {
            TaskCollectionWithFilterDelegate taskCollectionCallback;
            public TaskListHelper()
            {
                taskCollectionCallback = new TaskCollectionWithFilterDelegate(OnTaskCollection);
            }
            public TaskCollectionWithFilterDelegate TaskCollectionCallback { get { return taskCollectionCallback; } }

            /// <summary>
            /// Counts the members the filter accepts; a list of 5 tasks where 2 pass gives 2.
            /// </summary>
            public int FilterCount(ITaskFilter taskFilter)
            {
                int count = 0;
                foreach (ITask task in this)
                {
                    if (taskFilter.Validate(task))
                        ++count;
                }
                return count;
            }

            private void OnTaskCollection(IEnumerable<ITask> tasks, ITaskFilter taskFilter)
            {
                AddRange(tasks);
            }
        }

        private delegate void OperationCompleteDelegate(System.Threading.ThreadStart delToFinishedOpeartion);

        private bool closed;

        private object synClosed = new object();
        private object synTimer = new object();
        /// <summary>
        /// Guards currentUpdatePage, which the rebuild methods set to true on the running page and
        /// to false otherwise.
        /// </summary>
        private object synPages = new object();
        bool currentUpdatePage;

        /// <summary>
        /// Which pool collections this page shows. It is fixed at construction and picks both the
        /// data source and the page's role in drag and drop.
        /// </summary>
        private TaskListControl.TaskPoolPageType type;

        /// <summary>
        /// Maps each shown task to its row and is locked on itself. It holds the same tasks as
        /// listView.Items, which IsAllowMoving relies on when it uses the dictionary's Count as the
        /// row count.
        /// </summary>
        Dictionary<ITask, TaskListViewItem> tasksItems = new Dictionary<ITask, TaskListViewItem>();
        /// <summary>
        /// Snapshots queued by task_Update and drained by TimerTick. It is locked on itself both
        /// when adding and when draining.
        /// </summary>
        List<TaskInfo> tasksInfoToUpdate = new List<TaskInfo>();

        private ColumnHeaderSorter columnHeaderName;
        private ColumnHeaderSorter columnHeaderSource;
        private ColumnHeaderSorter columnHeaderDestination;
        private ColumnHeaderSorter columnHeaderState;
        private ColumnHeaderSorter columnHeaderProgress;
        private ColumnHeaderSorter columnHeaderProcessingTime;
        private ColumnHeaderSorter columnHeaderElapsedTime;

        /// <summary>
        /// Area around the mouse-down point that the pointer must leave before a drag starts;
        /// Rectangle.Empty means no drag is armed.
        /// </summary>
        private Rectangle dragBoxFromMouseDown = Rectangle.Empty;

        private Point screenOffset;

        /// <summary>
        /// Sortable row list. Every method that rewrites rows brackets the edit with
        /// ShowHiddenColumns and RestoreHiddenColumns and reapplies the last sorting.
        /// </summary>
        private ListViewSortedEx listView = new ListViewSortedEx();

        private ContextMenuStrip contextMenuStrip;

        /// <summary>
        /// Sum of the per-node counts from the last UpdateTaskStates, shown in the tab title.
        /// </summary>
        private int taskCounter;

        private TaskListControl parentControl;

        /// <summary>
        /// Base tab title; UpdateTaskStates appends the task total to it.
        /// </summary>
        private string text;
        /// <summary>
        /// True when the registration status is the expired demo; the export and report nodes are
        /// then left out of the tree.
        /// </summary>
        bool isTrial;

        private System.ComponentModel.IContainer components;
        private SplitContainer splitContainer;
        private TreeView treeViewTaskTypes;

        /// <summary>
        /// InitializeComponent must run first because it creates the tree and the split container
        /// that the rest of the constructor fills. The list view is then configured in code and
        /// placed in the split container's second panel.
        /// </summary>
        public TaskPoolPage(TaskListControl.TaskPoolPageType type, TaskListControl parentControl, string text)
        {
            isTrial = P2CModel.NativeWrappers.LicenseInfo.RegistrationStatus == P2CModel.NativeWrappers.RegistrationStatus.DEMO_EXPIRED;

            InitializeComponent();

            this.text = text;
            this.type = type;
            contextMenuStrip = parentControl.GetContextMenu();
            this.parentControl = parentControl;

            treeViewTaskTypes.ImageList = ImageKeeper.SmallIconsList;

            {
                TaskTreeNode node = null;
                node = new TaskTreeNode("TaskListControl.nodeExport", "export", _exportTaskFilter);
                // The export node is added only outside the expired demo, so in that case the tree
                // starts with the content analysis node.
                if (!isTrial)
                    treeViewTaskTypes.Nodes.Add(node);
            }
            {
                TaskTreeNode node = null;
                node = new TaskTreeNode("TaskListControl.nodeContentAnalysis", "indexing", _indexTaskFilter);
                treeViewTaskTypes.Nodes.Add(node);
            }
            {
                TaskTreeNode node = null;
                node = new TaskTreeNode("TaskListControl.nodeSearch","search", _searchTaskFilter);
                treeViewTaskTypes.Nodes.Add(node);
            }
            {
                TaskTreeNode node = null;
                node = new TaskTreeNode("TaskListControl.nodeReport", "reports", _reportTaskFilter);
                if(!isTrial)
                    treeViewTaskTypes.Nodes.Add(node);
            }
            {
                TaskTreeNode node = null;
                node = new TaskTreeNode("TaskListControl.nodeCompute", "counting", _computeTaskFilter);
                treeViewTaskTypes.Nodes.Add(node);
            }
            treeViewTaskTypes.ExpandAll();
            // The first node becomes selected: export normally, or content analysis when export
            // was left out.
            treeViewTaskTypes.SelectedNode = treeViewTaskTypes.Nodes[0];

            // The columns are added below in this order, which fixes the sub-item indices used by
            // TaskListViewItem. The two time columns sort as dates and the rest as strings.
            columnHeaderName = new ColumnHeaderSorter(ResourceManager.GetHeader("TaskListControl.columnHeaderName"), 120, SortingType.String);
            columnHeaderSource = new ColumnHeaderSorter(ResourceManager.GetHeader("TaskListControl.columnHeaderSource"), 200, SortingType.String);
            columnHeaderDestination = new ColumnHeaderSorter(ResourceManager.GetHeader("TaskListControl.columnHeaderDestination"), 200, SortingType.String);
            columnHeaderState = new ColumnHeaderSorter(ResourceManager.GetHeader("TaskListControl.columnHeaderState"), 120, SortingType.String);
            columnHeaderProgress = new ColumnHeaderSorter(ResourceManager.GetHeader("TaskListControl.columnHeaderProgress"), 400, SortingType.String);
            columnHeaderProcessingTime = new ColumnHeaderSorter(ResourceManager.GetHeader("TaskListControl.columnHeaderProcessingTime"), 90, SortingType.Date);
            columnHeaderElapsedTime = new ColumnHeaderSorter(ResourceManager.GetHeader("TaskListControl.columnHeaderElapsedTime"), 90, SortingType.Date);

            //
            // listView
            //
            listView.SmallImageList = ImageKeeper.SmallIconsList;
            listView.AllowColumnReorder = true;
            listView.CanHideFirstColumn = false;
            listView.ContextMenuStrip = contextMenuStrip;
            listView.Dock = System.Windows.Forms.DockStyle.Fill;
            listView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            listView.FullRowSelect = true;
            listView.HideSelection = false;
            listView.Location = new System.Drawing.Point(0, 0);
            listView.Name = "listView";
            listView.Size = new System.Drawing.Size(540, 140);
            listView.TabIndex = 2;
            listView.UseCompatibleStateImageBehavior = false;
            listView.View = System.Windows.Forms.View.Details;
            listView.SelectedIndexChanged += new System.EventHandler(listView_SelectedIndexChanged);

            // These mouse handlers arm and start dragging rows out of this page, and open report
            // files on double click.
            listView.MouseUp += new MouseEventHandler(listView_MouseUp);
            listView.MouseMove += new MouseEventHandler(listView_MouseMove);
            listView.MouseDown += new MouseEventHandler(listView_MouseDown);
            listView.MouseDoubleClick += new MouseEventHandler(listView_MouseDoubleClick);

            listView.Columns.Add(columnHeaderName);
            listView.Columns.Add(columnHeaderSource);
            listView.Columns.Add(columnHeaderDestination);
            listView.Columns.Add(columnHeaderState);
            listView.Columns.Add(columnHeaderProgress);
            listView.Columns.Add(columnHeaderProcessingTime);
            listView.Columns.Add(columnHeaderElapsedTime);

            //
            // splitContainer
            //
            splitContainer.Panel2.SuspendLayout();
            // The list view goes into the right panel; the left panel holds the category tree.
            splitContainer.Panel2.Controls.Add(listView);
            splitContainer.Panel2.ResumeLayout();
        }

        /// <summary>
        /// Hides the destination column (index 2) for the search node and its children and shows it
        /// otherwise, then rebuilds the rows for the new node. StartsWith is used because the node
        /// text may carry a count suffix such as " (3)" after the localized title.
        /// </summary>
        private void treeViewTaskTypes_AfterSelect(object sender, TreeViewEventArgs e)
        {
            string nodeSearch = ResourceManager.GetHeader("TaskListControl.nodeSearch");
            if (treeViewTaskTypes.SelectedNode.Text.StartsWith(nodeSearch))
            {
                listView.Columns[2].Visible = false;
            }
            else
            {
                if (treeViewTaskTypes.SelectedNode.Parent != null)
                {
                    if (treeViewTaskTypes.SelectedNode.Parent.Text.StartsWith(nodeSearch))
                    {
                        listView.Columns[2].Visible = false;
                    }
                    else
                    {
                        listView.Columns[2].Visible = true;
                    }
                }
                else
                {
                    listView.Columns[2].Visible = true;
                }
            }
            UpdateListView();

            UpdateToolStripButtonsState();
        }

        /// <summary>
        /// Reports the first selected task to the explorer and pulls focus to the list. The toolbar
        /// buttons are refreshed even when nothing is selected.
        /// </summary>
        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (listView.SelectedIndices.Count > 0)
                {
                    TaskListViewItem item = (TaskListViewItem)listView.SelectedItems[0];
                    ExplorerManager.OnTaskSelected(item.Task);

                    if (!listView.Focused)
                        listView.Focus();
                }

                UpdateToolStripButtonsState();
            }
            catch (Exception exc)
            {
                Common.Model.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Handler subscribed to the Update event of every shown task. It only queues the snapshot,
        /// and rows change later in TimerTick. Once closed is set, further snapshots are dropped.
        /// </summary>
        private void task_Update(TaskInfo taskInfo)
        {
            lock (synClosed)
            {
                if (closed)
                    return;
            }
            lock (tasksInfoToUpdate)
            {
                tasksInfoToUpdate.Add(taskInfo);
            }
        }

        /// <summary>
        /// Drains the queue under its lock into an array, so task_Update can keep adding while rows
        /// are rewritten under the tasksItems lock. A snapshot whose task no longer has a row, for
        /// example after a node switch, is skipped. If three snapshots arrive for one task, all
        /// three are applied in order and the last one wins.
        /// </summary>
        public void TimerTick()
        {
            TaskInfo[] tasksToUpdate = null;
            lock (tasksInfoToUpdate)
            {
                if (tasksInfoToUpdate.Count > 0)
                {
                    tasksToUpdate = new TaskInfo[tasksInfoToUpdate.Count];
                    tasksInfoToUpdate.CopyTo(tasksToUpdate);
                    tasksInfoToUpdate.Clear();
                }
            }
            if (tasksToUpdate != null)
            {
                lock (tasksItems)
                {
                    try
                    {
                        ArrayList columns = null;
                        using (new SuspendAndResumeDrawing(this))
                        using (new SuspendAndResumeDrawing(listView))
                        {
                            // Hidden columns are shown while the rows are written and hidden again
                            // afterwards. Sorting is reapplied because edited cells can change the
                            // row order.
                            columns = listView.ShowHiddenColumns();
                            foreach (TaskInfo taskInfo in tasksToUpdate)
                            {
                                TaskListViewItem item = null;
                                if (tasksItems.TryGetValue(taskInfo.Task, out item))
                                    item.Update(taskInfo);
                            }

                            listView.RestoreLastSorting();

                            if (columns != null)
                                listView.RestoreHiddenColumns(columns);
                        }
                    }
                    catch (Exception ex)
                    {
                        Common.Model.OnProcessException(ex);  
                    }
                }
            }
        }

        /// <summary>
        /// Opens the file of an extended report task through the shell when its path is set; other
        /// task types are ignored. Any exception, including one from an empty selection, is passed
        /// to the model's exception handler.
        /// </summary>
        private void listView_MouseDoubleClick(object sender, EventArgs e)
        {
            try
            {
                ITask task = ((TaskListViewItem)listView.SelectedItems[0]).Task;
                if (task is P2CModel.Tasks.Storage.ExtendReportTask)
                {
                    P2CModel.Tasks.Storage.ExtendReportTask erTask = task as P2CModel.Tasks.Storage.ExtendReportTask;
                    if (erTask.FilePath != null)
                    {
                        string file = erTask.FilePath;
                        System.Diagnostics.Process.Start(file);
                    }
                }
            }
            catch (Exception exc)
            {
                Common.Model.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Detaches task_Update from every row's task before the rows are dropped, so tasks that
        /// leave the list stop queuing snapshots for this page.
        /// </summary>
        private void ClearListItems()
        {
            try
            {
                foreach (TaskListViewItem item in listView.Items)
                {
                    item.Task.Update -= new TaskUpdateDelegate(task_Update);
                }
                lock (tasksItems)
                {
                    tasksItems.Clear();
                }
                // Updates still waiting are older than the rows the page is filled with again.
                lock (tasksInfoToUpdate)
                {
                    tasksInfoToUpdate.Clear();
                }
                listView.Items.Clear();
            }
            catch (Exception exc)
            {
                Common.Model.OnProcessException(exc);
            }
        }

        private void AddListItems(IEnumerable<ITask> tasks, ITaskFilter taskFilter)
        {
            AddListItems(tasks, false, taskFilter);
        }

        /// <summary>
        /// Used for the completed page. Each task is inserted at row 0, so a collection A, B, C
        /// appears as C, B, A until the sorting is reapplied.
        /// </summary>
        private void AddListItemsReverted(IEnumerable<ITask> tasks, ITaskFilter taskFilter)
        {
            AddListItems(tasks, true, taskFilter);
        }

        /// <summary>
        /// Adds a row for each task that the filter accepts (a null filter accepts all) and that is
        /// not already shown. The ContainsKey check keeps one row per task when both the queued and
        /// the suspended collections are added, or when a task is offered twice. Each new row
        /// subscribes task_Update, which ClearListItems later removes.
        /// </summary>
        private void AddListItems(IEnumerable<ITask> tasks, bool reverse, ITaskFilter taskFilter)
        {
            try
            {
                lock (tasksItems)
                {
                    foreach (ITask task in tasks)
                    {
                        if (taskFilter == null || taskFilter.Validate(task))
                        {
                            if (!tasksItems.ContainsKey(task))
                            {
                                TaskListViewItem item = new TaskListViewItem(task);
                                task.Update += new TaskUpdateDelegate(task_Update);
                                tasksItems.Add(task, item);
                                if (reverse)
                                {
                                    listView.Items.Insert(0, item);
                                }
                                else
                                {
                                    listView.Items.Add(item);
                                }
                            }
                        }
                    }
                }
                UpdateToolStripButtonsState();
            }
            catch (Exception exc)
            {
                Common.Model.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Rebuilds every row for the selected node from the task pool. The running page reads
        /// running tasks, the completed page reads completed tasks in reverse, and the queued page
        /// reads queued and then suspended tasks. Each pool method is given a callback along with
        /// the node's filter, and that callback is what adds the rows.
        /// </summary>
        public void UpdateListView()
        {
            ArrayList columns = null;
            try
            {
                using (new SuspendAndResumeDrawing(this))
                using (new SuspendAndResumeDrawing(listView))
                {
                    columns = listView.ShowHiddenColumns();
                    ClearListItems();

                    TaskTreeNode node = treeViewTaskTypes.SelectedNode as TaskTreeNode;
                    if (node != null)
                    {
                        if (type == TaskListControl.TaskPoolPageType.Running)
                        {
                            lock (synPages)
                            {
                                currentUpdatePage = true;
                            }
                            P2CModel.Model.Model.MainModel.TaskPool.RunningTasksInterlockedAccess(new TaskCollectionWithFilterDelegate(AddListItems), node.TaskFilter);
                        }
                        else
                        {
                            lock (synPages)
                            {
                                currentUpdatePage = false;
                            }
                            if (type == TaskListControl.TaskPoolPageType.Completed)
                            {
                                P2CModel.Model.Model.MainModel.TaskPool.CompletedTasksInterlockedAccess(new TaskCollectionWithFilterDelegate(AddListItemsReverted), node.TaskFilter);
                            }
                            else if (type == TaskListControl.TaskPoolPageType.Queued)
                            {
                                P2CModel.Model.Model.MainModel.TaskPool.QueuedTasksInterlockedAccess(new TaskCollectionWithFilterDelegate(AddListItems), node.TaskFilter);
                                P2CModel.Model.Model.MainModel.TaskPool.SuspendedTasksInterlockedAccess(new TaskCollectionWithFilterDelegate(AddListItems), node.TaskFilter);
                            }
                        }
                    }

                    listView.RestoreLastSorting();

                    if (columns != null)
                        listView.RestoreHiddenColumns(columns);
                }
            }
            catch (Exception exc)
            {
                Common.Model.OnProcessException(exc);
            }
        }
        /// <summary>
        /// Result of IsAllowMoving; Both has the value of Up and Down combined.
        /// </summary>
        public enum MoveDirrection
        {
            None=0,
            Up=1, Down=2, Both=3
        }
        /// <summary>
        /// Tells which way a task's row may move. A task that is executed, not shown, or alone in
        /// the list gets None. Up requires that the row is not first, and Down requires that it is
        /// not last and that the next row's task is not executed. Example: with rows A and B, where
        /// B is executed, A at index 0 gets None, because it is first and B blocks moving down.
        /// </summary>
        public MoveDirrection IsAllowMoving(ITask task)
        {
            TaskListViewItem item = null;
            if (tasksItems.TryGetValue(task, out item))
            {
                if (task.TaskState != TaskState.Executed && tasksItems.Count>1)
                {
                    bool upAllow = false, downAllow = false;
                    if (item.Index != 0)
                        upAllow = true;
                    if (item.Index != tasksItems.Count-1)
                    {
                        TaskListViewItem nextTask = (TaskListViewItem)listView.Items[item.Index + 1];
                        if (nextTask.Task.TaskState!=TaskState.Executed)
                            downAllow = true;
                    }
                    if (upAllow)
                    {
                        if (downAllow)
                            return MoveDirrection.Both;
                    }
                    if (upAllow)
                        return MoveDirrection.Up;
                    else if (downAllow)
                        return MoveDirrection.Down;
                }
            }
            return MoveDirrection.None;
        }

        /// <summary>
        /// Selects the row of the given task if the page shows it; otherwise nothing happens.
        /// </summary>
        public void SelectTask(ITask task)
        {
            lock (tasksItems)
            {
                TaskListViewItem item = null;
                if (tasksItems.TryGetValue(task, out item))
                    item.Selected = true;
            }
        }

        /// <summary>
        /// Refreshes only the time columns of every row from live task data, without reapplying the
        /// sorting.
        /// </summary>
        public void UpdateElapsedTime()
        {
            using (new SuspendAndResumeDrawing(this))
            using (new SuspendAndResumeDrawing(listView))
            {
                ArrayList columns = listView.ShowHiddenColumns();

                foreach (TaskListViewItem item in listView.Items)
                {
                    item.UpdateTime();
                }

                listView.RestoreHiddenColumns(columns);
            }
        }
        /// <summary>
        /// Recounts every category node and rebuilds the rows. All tasks of the page are gathered
        /// once without a filter, and each node counts its matches. The sum goes into the tab
        /// title: with the base text "Queued" and node counts 2 and 1, the title becomes "Queued
        /// (3)", and with 0 it is the bare text. The rows are then rebuilt from the same gathered
        /// list, filtered by the selected node.
        /// </summary>
        public void UpdateTaskStates()
        {
            try
            {
                using (new SuspendAndResumeDrawing(this))
                using (new SuspendAndResumeDrawing(listView))
                {

                    // build list of all tasks of this page
                    TaskListHelper allTasks = new TaskListHelper();
                    if (type == TaskListControl.TaskPoolPageType.Running)
                    {
                        P2CModel.Model.Model.MainModel.TaskPool.RunningTasksInterlockedAccess(allTasks.TaskCollectionCallback, null);
                    }
                    else if (type == TaskListControl.TaskPoolPageType.Completed)
                    {
                        P2CModel.Model.Model.MainModel.TaskPool.CompletedTasksInterlockedAccess(allTasks.TaskCollectionCallback, null);
                    }
                    else if (type == TaskListControl.TaskPoolPageType.Queued)
                    {
                        P2CModel.Model.Model.MainModel.TaskPool.QueuedTasksInterlockedAccess(allTasks.TaskCollectionCallback, null);
                        P2CModel.Model.Model.MainModel.TaskPool.SuspendedTasksInterlockedAccess(allTasks.TaskCollectionCallback, null);
                    }
                    else
                    {
                        // A page type other than the three known ones ends here, and the exception
                        // goes to the model's handler, so no counts or rows are changed.
                        throw new Exception("Wrong page type : " + type);
                    }

                    taskCounter = 0;
                    foreach (TaskTreeNode taskNode in treeViewTaskTypes.Nodes)
                    {
                        taskNode.UpdateTaskCount(allTasks.FilterCount(taskNode.TaskFilter));
                        taskCounter += taskNode.TaskCount;
                    }

                    if (taskCounter > 0)
                        parentControl.UpdateTabTitle(this, String.Format("{0} ({1})", text, taskCounter));
                    else
                        parentControl.UpdateTabTitle(this, text);


                    ArrayList columns = listView.ShowHiddenColumns();
                    ClearListItems();

                    TaskTreeNode node = treeViewTaskTypes.SelectedNode as TaskTreeNode;
                    if (node != null)
                    {
                        if (type == TaskListControl.TaskPoolPageType.Running)
                        {
                            lock (synPages)
                            {
                                currentUpdatePage = true;
                            }
                            AddListItems(allTasks, node.TaskFilter);
                        }
                        else
                        {
                            lock (synPages)
                            {
                                currentUpdatePage = false;
                            }
                            AddListItems(allTasks, node.TaskFilter);
                        }
                    }

                    listView.RestoreLastSorting();

                    if (columns != null)
                        listView.RestoreHiddenColumns(columns);

                }
            }
            catch (Exception exc)
            {
                Common.Model.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Returns the tasks in the current display order, that is, after sorting.
        /// </summary>
        public List<ITask> GetTasks()
        {
            List<ITask> tasks = new List<ITask>();
            foreach (TaskListViewItem item in listView.Items)
            {
                tasks.Add(item.Task);
            }
            return tasks;
        }

        public List<ITask> GetSelectedTasks()
        {
            List<ITask> tasks = new List<ITask>();
            foreach (TaskListViewItem item in listView.SelectedItems)
            {
                tasks.Add(item.Task);
            }
            return tasks;
        }

        /// <summary>
        /// Re-enables the page and asks the parent control to refresh its toolbar buttons.
        /// </summary>
        private void UpdateToolStripButtonsState()
        {
            Enabled = true;
            parentControl.UpdateToolStripButtonsState();
        }

        // ######################################## DRAG AND DROP ################################################
        public TaskListControl.TaskPoolPageType PageType { get { return type; } }

        /// <summary>
        /// Arms a drag only on the completed page, and only when the press lands on a row that is
        /// already selected. The box is the system drag size centered on the press point: a 4x4
        /// drag size at (100, 50) gives a box starting at (98, 48). A press on an unselected row or
        /// on empty space disarms it. With no selection, the previous box is left as it is.
        /// </summary>
        private void listView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // init drag and drop
                TaskTreeNode node = treeViewTaskTypes.SelectedNode as TaskTreeNode;
                if (node != null)
                {
                    if (type == TaskListControl.TaskPoolPageType.Completed)
                    {
                        if (listView.SelectedIndices.Count > 0)
                        {
                            ListViewItem item = listView.GetItemAt(e.X, e.Y);
                            if (item != null && listView.SelectedIndices.Contains(item.Index))
                            {
                                Size dragSize = SystemInformation.DragSize;
                                dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - dragSize.Height / 2), dragSize);
                            }
                            else
                                dragBoxFromMouseDown = Rectangle.Empty;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Common.Model.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Starts the drag once the left button is held and the pointer leaves the armed box. The
        /// tasks of all selected rows travel in one TaskDragContainer, and if the drop reports Move
        /// the rows are rebuilt from the pool.
        /// </summary>
        private void listView_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // drag and drop
                TaskTreeNode node = treeViewTaskTypes.SelectedNode as TaskTreeNode;
                if ((e.Button & MouseButtons.Left) == MouseButtons.Left &&
                    node != null &&
                    type == TaskListControl.TaskPoolPageType.Completed && dragBoxFromMouseDown != Rectangle.Empty &&
                    !dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    TaskDragContainer tasks = new TaskDragContainer();
                    foreach (TaskListViewItem item in listView.SelectedItems)
                    {
                        tasks.Tasks.Add(item.Task);
                    }
                    if (tasks.Tasks.Count > 0)
                    {
                        screenOffset = SystemInformation.WorkingArea.Location;
                        DragDropEffects dropEffect = DoDragDrop(tasks, DragDropEffects.Move);
                        if (dropEffect == DragDropEffects.Move)
                        {
                            UpdateListView();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Common.Model.OnProcessException(exc);
            }
        }

        private void listView_MouseUp(object sender, MouseEventArgs e)
        {
            // end init drag and drop
            dragBoxFromMouseDown = Rectangle.Empty;
        }

        /// <summary>
        /// Accepts a drop onto this page's tree only when all of these hold: the data is a
        /// TaskDragContainer, it is over a category node, this page is a running or queued page,
        /// and the source allows Move. Otherwise the effect is None.
        /// </summary>
        private void treeViewTaskTypes_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                // drag and drop
                if (!e.Data.GetDataPresent(typeof(TaskDragContainer)))
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
                Point clientPoint = treeViewTaskTypes.PointToClient(new Point(e.X, e.Y));

                TaskTreeNode targetNode = treeViewTaskTypes.GetNodeAt(clientPoint) as TaskTreeNode;
                if (targetNode == null)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
                if (type != TaskListControl.TaskPoolPageType.Running &&
                    type != TaskListControl.TaskPoolPageType.Queued)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }

                if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                    e.Effect = DragDropEffects.Move;
            }
            catch (Exception exc)
            {
                Common.Model.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Hands the dropped tasks to the parent control when the effect is Move. The node under
        /// the pointer is not passed on.
        /// </summary>
        private void treeViewTaskTypes_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // end drag and drop
                if (e.Data.GetDataPresent(typeof(TaskDragContainer)))
                {
                    TaskDragContainer tasks = e.Data.GetData(typeof(TaskDragContainer)) as TaskDragContainer;
                    if (tasks != null)
                    {
                        if (e.Effect == DragDropEffects.Move)
                        {
                            parentControl.DropTasks(tasks.Tasks);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Common.Model.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Disposes the designer component container, if one exists, and then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds only the split container and the category tree; the list view is created with its
        /// field and configured in the constructor. Setting AllowDrop on the tree is what lets it
        /// receive dragged tasks.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.treeViewTaskTypes = new System.Windows.Forms.TreeView();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            //
            // splitContainer
            //
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.treeViewTaskTypes);
            this.splitContainer.Size = new System.Drawing.Size(747, 152);
            this.splitContainer.SplitterDistance = 161;
            this.splitContainer.TabIndex = 0;
            //
            // treeViewTaskTypes
            //
            this.treeViewTaskTypes.AllowDrop = true;
            this.treeViewTaskTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewTaskTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.treeViewTaskTypes.HideSelection = false;
            this.treeViewTaskTypes.Location = new System.Drawing.Point(0, 0);
            this.treeViewTaskTypes.Name = "treeViewTaskTypes";
            this.treeViewTaskTypes.Size = new System.Drawing.Size(161, 152);
            this.treeViewTaskTypes.TabIndex = 0;
            this.treeViewTaskTypes.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewTaskTypes_DragDrop);
            this.treeViewTaskTypes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewTaskTypes_AfterSelect);
            this.treeViewTaskTypes.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewTaskTypes_DragOver);
            //
            // TaskPoolPage
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "TaskPoolPage";
            this.Size = new System.Drawing.Size(747, 152);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
