/*
 * Hosts one viewer control as a document tab and reports its selection to subscribers, but only
 * while that tab is the active document. It passes the forensic-storage-create event through to
 * the mount loader, and when closing it unmounts any mounted disks. The selection path runs from
 * the viewer's SelectedItemChanged, or a tab switch once Hook has been called, through
 * SelectedItem to this object's own SelectedItemChanged. AddViewer sets the shared control field,
 * and control_FormClosing clears it again when that viewer's handle is destroyed.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using mm.GUI;
using CommanderControlLib.Managers;
using UtilsLib.Utills;
using CommanderControlLib.Views;
using P2CModel.NativeWrappers;
using dorlafen.Controls.Forms;
using System.Drawing.Imaging;
using P2CModel;
using CommanderControlLib.Forms;
using DevExpress.XtraNavBar;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Views;

namespace CommanderControlLib.EventProcessors
{
	public class MountStorageControler : IMainContainer, ISelectedItemManager, IEventProcessor
	{
		private Form parentForm;

		private DocumentTabManager documentTabManager;

		private MountManagerLoader loader;
		/// <summary>
		/// The single hosted viewer. AddViewer replaces it and control_FormClosing may set it to
		/// null, so any reader must allow null.
		/// </summary>
		private XtraUserControl control;

		/// <summary>
		/// Without the mount driver no loader can be built; loader then stays null.
		/// </summary>
		public MountStorageControler(Form parentForm, DocumentTabManager documentTabManager)
		{
			this.parentForm = parentForm;
			this.documentTabManager = documentTabManager;
			try
			{
				loader = new MountManagerLoader(this, UacLauncher.IsRunAsAdmin());
			}
			catch(Exception exc)
			{
				System.Diagnostics.Trace.WriteLine(exc);
			}
		}
		
		/// <summary>
		/// Subscriptions go straight to the loader. loader is only assigned in the constructor, so
		/// when it is null, add and remove do nothing and a handler added then is never attached.
		/// </summary>
		public event ForensicStorageCreateDelegate ForensicStorageCreateEvent 
		{
			add 
			{
				if(loader != null)
					loader.ForensicStorageCreateEvent += value;
			}
			remove
			{
				if(loader != null)
					loader.ForensicStorageCreateEvent -= value;
			}
		}

		#region IEventProcessor Members
		public void OnRefresh()
		{
			loader.Refresh();
		}

		/// <summary>
		/// HandleDestroyed is raised first. Then, if any disk is mounted, the user is warned and
		/// everything is unmounted. If either the message box or UnmountAll throws, UnmountAlAnyway
		/// runs instead.
		/// </summary>
		public void OnClosing(object sender, EventArgs e)
		{
			if(HandleDestroyed != null)
				HandleDestroyed.Invoke(sender, e);
			if(loader != null && loader.MountedDiskCount > 0)
				try
				{
					MessageBox.Show(parentForm, Common.ResourceManager.GetMessage("UnmountOnExitWarning"),
						Common.ResourceManager.GetHeader("Warning"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					loader.MountManager.UnmountAll();
				}
				catch(Exception exc)
				{
					loader.MountManager.UnmountAlAnyway();
				}
		}

		public void Hook()
		{
			documentTabManager.ActiveDocumentChanged += OnActiveDocumentChanged;
		}

		public void Unhook()
		{
			documentTabManager.ActiveDocumentChanged -= OnActiveDocumentChanged;
		}

		/// <summary>
		/// SelectedItem is read again on every tab switch, so subscribers get null when the new
		/// active tab is not this viewer.
		/// </summary>
		private void OnActiveDocumentChanged(object sender, EventArgs e)
		{
			if(SelectedItemChanged != null)
				SelectedItemChanged(SelectedItem);
		} 
		#endregion

		private ToolStripMenuItem menuMount;
		private ToolStripSeparator toolStripSep;
		private ToolStrip mountToolBar;
		
		public event EventHandler HandleDestroyed;

		/// <summary>
		/// The viewer's own argument is ignored and SelectedItem is read again, so the active-tab
		/// check still applies.
		/// </summary>
		private void MountStorageControler_SelectedItemChanged(object SelectedItem)
		{
			if(SelectedItemChanged != null)
				SelectedItemChanged(this.SelectedItem);
		}

		private void control_FormClosing(object sender, EventArgs e)
		{
			// Runs when the viewer's handle is destroyed. It drops both subscriptions so this
			// object no longer reacts to that viewer, and clears control if it is still the hosted
			// viewer so GetOpenView returns null afterwards.
			Control closed = sender as Control;
			if(closed != null)
			{
				closed.HandleDestroyed -= control_FormClosing;
				if(closed is ISelectedItemManager)
					((ISelectedItemManager)closed).SelectedItemChanged -= MountStorageControler_SelectedItemChanged;
			}
			if(closed == control)
				control = null;
		}
		#region IMainContainer Members

		/// <summary>
		/// Returns the hosted control as the requested type, or NULL if it is not of that type
		/// </summary>
		public CType GetOpenView<CType>(string name, bool setActive) where CType : class
		{
			return control as CType;
		}

		#endregion

		#region IMainContainer Members


		public Form MainForm
		{
			get { return parentForm; }
		}

		#endregion

		#region ISelectedItemManager Members

		public object SelectedItem
		{
			get 
			{
				// A selection is reported only while the hosted viewer is the active document;
				// otherwise the result is null even if the viewer has a selection.
				if(documentTabManager.ActiveDocument == null || documentTabManager.ActiveDocument.Control != control)
					return null;
				if(control is ISelectedItemManager)
					return ((ISelectedItemManager) control).SelectedItem;
				return null;
			}
		}

		public event SelectedItemChangedHandler SelectedItemChanged;

		#endregion

		public MountManagerLoader MountManagerLoader
		{
			get 
			{
				return loader;
			}
		}

		/// <summary>
		/// An earlier viewer is replaced without unsubscribing from it. Its handlers are removed
		/// only when its handle is destroyed, through control_FormClosing.
		/// </summary>
		public void AddViewer(XtraUserControl control)
		{
			this.control = control;
			this.control.Dock = DockStyle.Fill;

			if (control is ISelectedItemManager)
				((ISelectedItemManager)control).SelectedItemChanged += MountStorageControler_SelectedItemChanged;
			this.control.HandleDestroyed += control_FormClosing;
			documentTabManager.ShowDocument(this.control);
		}
	}
}
