using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using P2CModel.Model;
using P2CModel.Tasks;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Docked list of the case's tasks on three pages (running, queued, completed) with the
    /// actions on the tasks selected; a timer brings task progress into the pages and moves tasks
    /// between them as their state changes.
    /// </summary>
    public class TaskListControl : XtraUserControl, IDockPanel
    {
        public enum TaskPoolPageType
        {
            Running,
            Queued,
            Completed
        }

        private readonly TabControl tabs = new TabControl();
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly ContextMenuStrip contextMenu = new ContextMenuStrip();
        private readonly List<TaskPoolPage> pages = new List<TaskPoolPage>();
        private readonly List<ToolStripItem> startItems = new List<ToolStripItem>();
        private readonly List<ToolStripItem> stopItems = new List<ToolStripItem>();
        private readonly List<ToolStripItem> resumePauseItems = new List<ToolStripItem>();
        private readonly List<ToolStripItem> deleteItems = new List<ToolStripItem>();
        private readonly Timer timer = new Timer();
        private readonly Image image = Common.ImageKeeper.GetImage("Viewers.taskList.png");
        private int[] lastCounts = new int[4];
        private bool closing;

        public TaskListControl()
        {
            Text = Common.ResourceManager.GetHeader("TaskListControl.Title");
            Dock = DockStyle.Fill;
            AddAction("TaskListControl.Start", "start", startItems, OnStart);
            AddAction("TaskListControl.Stop", "stop", stopItems, OnStop);
            AddAction("TaskListControl.ResumePause", "pause", resumePauseItems, OnResumePause);
            AddAction("TaskListControl.Delete", "deleted", deleteItems, OnDelete);
            tabs.Dock = DockStyle.Fill;
            AddPage(TaskPoolPageType.Running, "TaskListControl.nodeRunning");
            AddPage(TaskPoolPageType.Queued, "TaskListControl.nodeQueued");
            AddPage(TaskPoolPageType.Completed, "TaskListControl.nodeCompleted");
            tabs.SelectedIndexChanged += delegate { UpdateToolStripButtonsState(); };
            Controls.Add(tabs);
            Controls.Add(toolStrip);
            timer.Interval = 1000;
            timer.Tick += OnTimerTick;
            Common.SetCommonFormOptions(this);
        }

        private void AddAction(string titleKey, string imageName, List<ToolStripItem> items, EventHandler click)
        {
            string title = Common.ResourceManager.GetHeader(titleKey);
            Image actionImage = Common.ImageKeeper.GetImage(imageName);
            ToolStripButton button = new ToolStripButton(title, actionImage, click);
            button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            ToolStripMenuItem menuItem = new ToolStripMenuItem(title, actionImage, click);
            toolStrip.Items.Add(button);
            contextMenu.Items.Add(menuItem);
            items.Add(button);
            items.Add(menuItem);
        }

        private void AddPage(TaskPoolPageType type, string titleKey)
        {
            string title = Common.ResourceManager.GetHeader(titleKey);
            TabPage tabPage = new TabPage(title);
            TaskPoolPage page = new TaskPoolPage(type, this, title);
            page.Dock = DockStyle.Fill;
            tabPage.Controls.Add(page);
            tabs.TabPages.Add(tabPage);
            pages.Add(page);
        }

        private static TaskPool Pool
        {
            get { return Common.Model.TaskPool; }
        }

        private TaskPoolPage ActivePage
        {
            get { return pages[Math.Max(tabs.SelectedIndex, 0)]; }
        }

        public ContextMenuStrip GetContextMenu()
        {
            return contextMenu;
        }

        public void UpdateTabTitle(TaskPoolPage page, string text)
        {
            if (page.Parent != null)
                page.Parent.Text = text;
        }

        /// <summary>
        /// Enables the actions that apply to the tasks selected on the page shown.
        /// </summary>
        public void UpdateToolStripButtonsState()
        {
            if (pages.Count <= Math.Max(tabs.SelectedIndex, 0))
                return;
            List<ITask> selected = ActivePage.GetSelectedTasks();
            TaskPoolPageType type = ActivePage.PageType;
            bool any = selected.Count > 0;
            foreach (ToolStripItem item in startItems)
                item.Enabled = any && type != TaskPoolPageType.Running;
            foreach (ToolStripItem item in stopItems)
                item.Enabled = any && type != TaskPoolPageType.Completed;
            foreach (ToolStripItem item in resumePauseItems)
                item.Enabled = any && type != TaskPoolPageType.Completed;
            foreach (ToolStripItem item in deleteItems)
                item.Enabled = any;
        }

        /// <summary>
        /// Completed tasks dropped on the running or queued page run again.
        /// </summary>
        public void DropTasks(List<ITask> tasks)
        {
            foreach (ITask task in tasks)
                Pool.Start(task);
            UpdatePages();
        }

        private void ForSelected(Action<ITask> action)
        {
            try
            {
                foreach (ITask task in ActivePage.GetSelectedTasks())
                    action(task);
                UpdatePages();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void OnStart(object sender, EventArgs e)
        {
            ForSelected(Pool.Start);
        }

        private void OnStop(object sender, EventArgs e)
        {
            ForSelected(Pool.Stop);
        }

        private void OnResumePause(object sender, EventArgs e)
        {
            ForSelected(delegate (ITask task)
            {
                if (task.TaskState == TaskState.tsPaused || ActivePage.PageType == TaskPoolPageType.Queued)
                    Pool.Resume(task);
                else
                    task.Pause();
            });
        }

        private void OnDelete(object sender, EventArgs e)
        {
            ForSelected(Pool.Delete);
        }

        private void UpdatePages()
        {
            // The counts the pages show, taken before they read the pool: the timer compares with these.
            lastCounts = CountTasks();
            foreach (TaskPoolPage page in pages)
                page.UpdateTaskStates();
            UpdateToolStripButtonsState();
        }

        private int[] CountTasks()
        {
            int[] counts = new int[4];
            Pool.RunningTasksInterlockedAccess(delegate (IEnumerable<ITask> tasks, ITaskFilter filter) { counts[0] = tasks.Count(); }, null);
            Pool.QueuedTasksInterlockedAccess(delegate (IEnumerable<ITask> tasks, ITaskFilter filter) { counts[1] = tasks.Count(); }, null);
            Pool.SuspendedTasksInterlockedAccess(delegate (IEnumerable<ITask> tasks, ITaskFilter filter) { counts[2] = tasks.Count(); }, null);
            Pool.CompletedTasksInterlockedAccess(delegate (IEnumerable<ITask> tasks, ITaskFilter filter) { counts[3] = tasks.Count(); }, null);
            return counts;
        }

        /// <summary>
        /// Brings task progress into the pages; when tasks have moved between the pool's lists,
        /// the pages are filled again.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            try
            {
                int[] counts = CountTasks();
                if (!counts.SequenceEqual(lastCounts))
                {
                    lastCounts = counts;
                    UpdatePages();
                }
                foreach (TaskPoolPage page in pages)
                    page.TimerTick();
                pages[(int)TaskPoolPageType.Running].UpdateElapsedTime();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void OnPoolChanged()
        {
            if (closing || !IsHandleCreated)
                return;
            BeginInvoke((MethodInvoker)delegate
            {
                if (!closing)
                    UpdatePages();
            });
        }

        private void OnTaskAdded()
        {
            OnPoolChanged();
        }

        private void OnTaskDeleted(int taskId)
        {
            OnPoolChanged();
        }

        public void Hook()
        {
            Pool.TaskAdded += OnTaskAdded;
            Pool.TaskDeleted += OnTaskDeleted;
            timer.Start();
        }

        public void Unhook()
        {
            Pool.TaskAdded -= OnTaskAdded;
            Pool.TaskDeleted -= OnTaskDeleted;
            timer.Stop();
        }

        public void ActiveCaseChanged(Case activeCase)
        {
            UpdatePages();
        }

        /// <summary>
        /// True when no task runs or waits, so the case can close without asking.
        /// </summary>
        public bool CheckClosing()
        {
            int[] counts = CountTasks();
            return counts[0] == 0 && counts[1] == 0;
        }

        /// <summary>
        /// The main window closes: no more updates.
        /// </summary>
        public void SetCloseFlag()
        {
            closing = true;
            timer.Stop();
        }

        #region IDockPanel Members

        public string PanelId
        {
            get { return "7e9a1c3d-5f2b-4d6e-8a0c-9e1b3d5f7a2c"; }
        }

        public string Caption
        {
            get { return Text; }
        }

        public Image Image
        {
            get { return image; }
        }

        public Image NotAvailableImage
        {
            get { return null; }
        }

        #endregion
    }
}
