/*
 * Shows the mount controller's disk collection in a list and reports selection changes to
 * subscribers. On Load it subscribes FillList to the controller's RefreshCollection event and
 * posts a refresh. Each collection raised by the controller is marshalled to the UI thread, where
 * FillList_Inv rebuilds the list through a ColumnAttributeUpdater. The _closed flag, set when the
 * handle is destroyed, stops any further marshalling.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using dorlafen.Controls.Forms;

using dorlafen.Controls.ListView;
using dorlafen.Controls.Common;
using dorlafen.Controls.Utils;
using dorlafen.Controls.Actions;

namespace mm.GUI.Views
{
	/// <summary>
	/// List of mounted disks.
	/// </summary>
	public class LogicalDiskView : DevExpress.XtraEditors.XtraUserControl, IClosedControl, ISelectedItemManager
    {
		#region INIT

		/// <summary>
		/// Backing delegate for SelectedItemChanged. It is null while nobody subscribes, which
		/// list_disk_SelectionChanged checks before raising it.
		/// </summary>
		private dorlafen.Controls.Forms.SelectedItemChangedHandler SelectedItemChangedDelegates;
        private MountControler _controler;

        /// <summary>
        /// Set once the window handle is destroyed or through CloseControl. While it is true,
        /// FillList posts nothing to the UI thread.
        /// </summary>
        private bool _closed = false;
        private Image _image = null;

        public object SelectedItem { get { return list_disk.SelectedItem; } }

        public event dorlafen.Controls.Forms.SelectedItemChangedHandler SelectedItemChanged
        {
            add
            {
                SelectedItemChangedDelegates += value;
            }
            remove
            {
                SelectedItemChangedDelegates -= value;
            }
        }

        /// <summary>
        /// Exposes the same flag, so setting it true also stops further list fills.
        /// </summary>
        public bool CloseControl
        {
            get { return _closed; }
            set { _closed = value; }
        }
		#endregion INIT

		#region CTOR-N
		public LogicalDiskView(IMainContainer mainContainer, string _appIcon, MountControler controler, bool fCloseButton)
		{
            _controler = controler;
            
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();            

            _image = ControlManager.IconsKeeper.GetIcon(_appIcon).ToBitmap();

            Text = "Mounted Disks";            
            Load += new SafeEventHandler(LogicalDiskView_Load);            
            list_disk.SelectionChanged += new SafeEventHandler(list_disk_SelectionChanged);
		}

        protected override void OnHandleDestroyed(EventArgs e)
        {
            _closed = true;
            base.OnHandleDestroyed(e);
        }
 
        /// <summary>
        /// Passes the list's current selection, which may be null, to every subscriber, then refits
        /// the scroll bars.
        /// </summary>
        private void list_disk_SelectionChanged(object sender, EventArgs e)
        {
            if (SelectedItemChangedDelegates != null)
            {
                SelectedItemChangedDelegates(SelectedItem);
            }
            list_disk.AdjustScrollBars();
        }


        /// <summary>
        /// Handler for the controller's RefreshCollection event. It only marshals to the UI thread,
        /// so a call made on that thread fills nothing.
        /// </summary>
        private void FillList(MountControler.DiskColection col)
        {
            if (_closed == false && this.InvokeRequired)
            {
                BeginInvoke(new MountControler.DiskColectionDeleage(FillList_Inv), new object[]{col});
            }
        }
        /// <summary>
        /// Callback for col.Foreach: par[0] is the updater that FillList_Inv passes in, and each
        /// disk is added to it.
        /// </summary>
        private void DD(MountControler.DiskColection.Disk disk, params object[] par)
        {
            ColumnAttributeUpdater<MountControler.DiskColection.Disk> updater = (ColumnAttributeUpdater<MountControler.DiskColection.Disk>)par[0];
            updater.Add(disk);
        }
        /// <summary>
        /// Runs on the UI thread. The list stays disabled while the updater collects every disk,
        /// then gets them all in one OnFillList call.
        /// </summary>
        private void FillList_Inv(MountControler.DiskColection col)
        {
            list_disk.Enabled = false;

            ColumnAttributeUpdater<MountControler.DiskColection.Disk> updater = new ColumnAttributeUpdater<MountControler.DiskColection.Disk>();
            col.Foreach(DD, updater); 


            list_disk.OnFillList(updater);            
            list_disk.Enabled = true;
            list_disk.AdjustScrollBars();
        }

        private void LogicalDiskView_Load(object sender, EventArgs e)
        {            
            list_disk.Enabled = false;

            _controler.RefreshCollection += new MountControler.DiskColectionDeleage(FillList);
            // Posted to run after Load: Mono marks the handle's thread only once Load is over, and
            // until then FillList sees no InvokeRequired and drops the first fill.
            BeginInvoke(new MethodInvoker(_controler.Refresh));

            list_disk.Enabled = true;
        }
		#endregion CTOR-N

		#region PROP
		public LightListView ListDisk
		{
			get
			{
                return list_disk;
			}
		}
		#endregion //PROP
		
		#region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
		#region  Dispose 

		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		#region INIT_SCHEMA
		private LightListView list_disk;
		private void InitializeComponent()
        {
            this.list_disk = new dorlafen.Controls.ListView.LightListView(new dorlafen.Controls.Actions.ActionListViewObserver());
            ((System.ComponentModel.ISupportInitialize)(this.list_disk)).BeginInit();
            this.SuspendLayout();
			// 
			// list_disk
			// 
			this.list_disk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.list_disk.Location = new System.Drawing.Point(0, 0);
            this.list_disk.Name = "list_disk";
            this.list_disk.Size = new System.Drawing.Size(822, 384);
            this.list_disk.VerticalScrollBarEnabled = true;
            this.list_disk.VerticalScrollBarVisible = true;
            this.list_disk.TabIndex = 0;
			// 
			// LogicalDiskView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.list_disk);
			this.Name = "LogicalDiskView";
            ((System.ComponentModel.ISupportInitialize)(this.list_disk)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion INIT_SCHEMA
		#endregion
       
		
	}
}
