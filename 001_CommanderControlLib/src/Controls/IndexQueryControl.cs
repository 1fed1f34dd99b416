using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Runs an index report query over the active case's database off the UI thread and lists the
    /// files found as they arrive; a double click opens the file. A query can be stopped.
    /// </summary>
    public class IndexQueryControl : UserControl
    {
        private const int ThumbnailSize = 64;
        private readonly Func<IndexReportParams> buildParams;
        private readonly Predicate<IndexResultData> accept;
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly ToolStripLabel labelStatus = new ToolStripLabel();
        private readonly ListView listView = new ListView();
        private readonly ImageList thumbnails = new ImageList();
        private readonly List<IndexResultData> pending = new List<IndexResultData>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private volatile bool stop;
        private volatile bool finished = true;
        private string finalStatus;

        /// <param name="buildParams">The query's conditions, read when a query starts.</param>
        /// <param name="accept">Which of the files found are listed.</param>
        public IndexQueryControl(Func<IndexReportParams> buildParams, Predicate<IndexResultData> accept)
        {
            this.buildParams = buildParams;
            this.accept = accept;
            toolStrip.Items.Add(new ToolStripButton(Common.ResourceManager.GetHeader("IndexReportControl.toolStripButtonQuery"), null, delegate { QueryClick(); }));
            toolStrip.Items.Add(new ToolStripButton(Common.ResourceManager.GetHeader("IndexReportControl.toolStripButtonStop"), null, delegate { StopQueryIfWaiting(); }));
            toolStrip.Items.Add(labelStatus);
            labelStatus.Text = Common.ResourceManager.GetHeader("IndexReportControl.Ready");
            thumbnails.ColorDepth = ColorDepth.Depth32Bit;
            thumbnails.ImageSize = new Size(ThumbnailSize, ThumbnailSize);
            listView.Dock = DockStyle.Fill;
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.LargeImageList = thumbnails;
            foreach (string column in new string[] { "labelFilename", "Path", "Size", "labelMD5", "Created", "Modified", "Accessed" })
                listView.Columns.Add(Common.ResourceManager.GetHeader("IndexReportControl." + column), 120);
            listView.DoubleClick += OnDoubleClick;
            Controls.Add(listView);
            Controls.Add(toolStrip);
            timer.Interval = 300;
            timer.Tick += delegate { TakeResults(); };
        }

        public void QueryClick()
        {
            try
            {
                StopQueryIfWaiting();
                Case activeCase;
                Common.Model.GetActiveCaseThrow(out activeCase);
                IndexReportParams param = buildParams();
                listView.Items.Clear();
                thumbnails.Images.Clear();
                labelStatus.Text = Common.ResourceManager.GetHeader("IndexReportControl.RunningQuery");
                stop = false;
                finished = false;
                Thread thread = new Thread(delegate () { Run(activeCase.Provider, param); });
                thread.IsBackground = true;
                thread.Start();
                timer.Start();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void Run(IDataProvider provider, IndexReportParams param)
        {
            finalStatus = Common.ResourceManager.GetHeader("IndexReportControl.DoneResults");
            try
            {
                provider.IndexReport(param, delegate (object arg)
                {
                    if (stop)
                        throw new OperationCanceledException();
                    IndexResultData result = (IndexResultData)arg;
                    if (accept(result))
                        lock (pending)
                            pending.Add(result);
                });
            }
            catch (OperationCanceledException)
            {
                finalStatus = Common.ResourceManager.GetHeader("IndexReportControl.Stopped");
            }
            catch (Exception ex)
            {
                finalStatus = Common.ResourceManager.GetHeader("IndexReportControl.Stopped");
                Common.ExplorerManager.OnProcessException(ex);
            }
            finally
            {
                finished = true;
            }
        }

        private static string Date(DateTime? date)
        {
            return date.HasValue ? date.Value.ToString() : string.Empty;
        }

        private void TakeResults()
        {
            bool done = finished;
            List<IndexResultData> taken;
            lock (pending)
            {
                taken = new List<IndexResultData>(pending);
                pending.Clear();
            }
            listView.BeginUpdate();
            foreach (IndexResultData result in taken)
            {
                ListViewItem item = new ListViewItem(new string[] { result.Name, result.Path, result.Size.ToString(), result.MD5, Date(result.CreationTime), Date(result.LastModificationTime), Date(result.LastAccessTime) });
                item.Tag = result;
                if (result.Thumbnail != null && result.Thumbnail.Length > 0)
                {
                    try
                    {
                        using (MemoryStream stream = new MemoryStream(result.Thumbnail))
                        using (Image image = Image.FromStream(stream))
                            thumbnails.Images.Add(new Bitmap(image, ThumbnailSize, ThumbnailSize));
                        item.ImageIndex = thumbnails.Images.Count - 1;
                    }
                    catch (ArgumentException)
                    {
                    }
                }
                listView.Items.Add(item);
            }
            listView.EndUpdate();
            if (done)
            {
                timer.Stop();
                labelStatus.Text = string.Format("{0} {1}", finalStatus, listView.Items.Count);
            }
        }

        /// <summary>
        /// Stops the query running, if any.
        /// </summary>
        public void StopQueryIfWaiting()
        {
            if (!finished)
                stop = true;
        }

        /// <summary>
        /// Shows the files found as thumbnails.
        /// </summary>
        public void OpenThumbnails()
        {
            listView.View = View.LargeIcon;
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (listView.SelectedItems.Count > 0)
                    Common.ExplorerManager.OnOpenURL(((IndexResultData)listView.SelectedItems[0].Tag).URL, false);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }
    }
}
