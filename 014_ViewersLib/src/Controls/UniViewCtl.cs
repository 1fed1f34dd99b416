/*
 * Hosts one IViewer at a time, chosen by ViewerType through ViewFactory, and forwards a stream to
 * it for loading. Each ShowData tears down the current viewer by closing it, unhooking its events,
 * removing it and disposing it. It then installs a fresh viewer docked to fill the control but
 * hidden until its load completes. Viewer load events are marshalled onto the UI thread with
 * Invoke, update the status panel holding the WaitControl, and are re-raised as this control's own
 * events with the control as sender. BeforeInternalViewerChanged and AfterInternalViewerChanged
 * bracket each swap, and Clear raises only the first.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using ViewersLib.Generic;
using ViewersLib.Controls.HtmlCtl;
#endregion

namespace ViewersLib.Controls
{
	public partial class UniViewCtl: UserControl
	{
		#region Properties
		#region public UniViewCtl(IGuiManager guiManager)
		/// <summary>
		/// guiManager is stored first so status text can be looked up through it. The WaitControl
		/// sits in the status panel, which the designer leaves hidden until a state is shown.
		/// </summary>
		public UniViewCtl(IGuiManager guiManager)
		{
            this.guiManager = guiManager;
			InitializeComponent();
			panelStatus.SuspendLayout();
			panelStatus.Controls.Add( waitControl);
			waitControl.Visible = true;
		}
        #endregion
		#region Objects
		private WaitControl waitControl = new WaitControl();
		private IViewer internalControl;
		private ViewerType internalViewerType;
		private IGuiManager guiManager;
		#endregion
		#region public UniViewCtl()
		/// <summary>
		/// Uses DefaultGuiManager, which reads strings and images from this assembly's embedded
		/// resources.
		/// </summary>
		public UniViewCtl()
            : this( new DefaultGuiManager())
		{}
		#endregion
		#region public void ShowData(Stream inputStream, ViewerType viewType, Encoding encoding, Object callerContext)
		/// <summary>
		/// A new viewer is created on every call, even for the same type, so any previous viewer is
		/// closed and disposed first. If no viewer can be made, the method returns after the status
		/// panel shows the can't-create message.
		/// </summary>
		public void ShowData( Stream inputStream, ViewerType viewType, Encoding encoding, Object callerContext)
		{
			CreateInternalControl( viewType);
			if ( internalControl == null)
				return;

			// Only the HTML viewer takes an encoding; the shorter overloads pass null when none is
			// given.
			HTMLControl _HTMLControl = internalControl as HTMLControl;
			if ( _HTMLControl != null)
				_HTMLControl.Encoding = encoding;

			// Load events may arrive from another thread; the handlers hooked in
			// AfterInternalControlChanged marshal them.
			internalControl.LoadFile( inputStream, callerContext);
		}
		#endregion
		#region public void ShowData(Stream inputStream, ViewerType viewType, Encoding encoding)
		public void ShowData( Stream inputStream, ViewerType viewType, Encoding encoding)
		{	
			ShowData( inputStream, viewType, encoding, null);
		}
		#endregion
		#region public void ShowData(Stream inputStream, ViewerType viewType, Object callerContext)
		public void ShowData( Stream inputStream, ViewerType viewType, Object callerContext)
		{
			ShowData( inputStream, viewType, null, callerContext);
		}
		#endregion
		#region public void ShowData(Stream inputStream, ViewerType viewType)
		public void ShowData( Stream inputStream, ViewerType viewType)
		{
			ShowData( inputStream, viewType, null, null);
		}
		#endregion
		#region public void Clear()
		/// <summary>
		/// Stops any load, hides the wait display and drops the viewer. No After event follows, so
		/// listeners see the old viewer leave with no replacement.
		/// </summary>
		public void Clear()
		{
			AbortReadingAsync();
			WaitControl_StopWait();

			RaiseBeforeInternalViewerChanged( this, internalControl, internalViewerType);
			BeforeInternalControlChanged();
		}
		#endregion
		#region public void AbortReadingAsync()
		public void AbortReadingAsync()
		{
			if ( internalControl != null)
				internalControl.AbortReadingAsync();
		}
		#endregion
		#region private void CreateInternalControl(ViewerType viewType)
		private void CreateInternalControl( ViewerType viewType)
		{
			// Fires even on the first call, when the old viewer is null.
			RaiseBeforeInternalViewerChanged( this, internalControl, internalViewerType);
			BeforeInternalControlChanged();

            internalControl = ViewFactory.CreateView(viewType);
			if ( internalControl != null)
			{
				internalViewerType = viewType;
				AfterInternalControlChanged();

				RaiseAfterInternalViewerChanged( this, internalControl, internalViewerType);
			}
			else
			{	
				internalViewerType = ViewerType.None;
                // DefaultGuiManager returns the key itself when this resource string is missing.
                WaitControl_ShowState( guiManager.GetString( "UniViewCtl.Status.CantCreate"));

				RaiseAfterInternalViewerChanged( this, null, ViewerType.None);
			}
		}
		#endregion
		#region private void BeforeInternalControlChanged()
		/// <summary>
		/// Teardown order: close the file, then unhook every handler so the old viewer's events
		/// stop reaching this control, then hide, remove and dispose it. Errors while closing or
		/// unhooking are reported through LoadFileError but do not stop the disposal. Removing
		/// handlers works with new delegate instances because delegates compare equal by target and
		/// method.
		/// </summary>
		private void BeforeInternalControlChanged()
		{
			if ( internalControl != null)
			{
				try
				{
					internalControl.CloseFile();

					internalControl.LoadFileProperties -= new IViewerLoadFilePropertiesDelegate( internalControl_LoadFileProperties);
					internalControl.LoadFileCompleted -= new IViewerLoadFileCompletedDelegate( internalControl_LoadFileCompleted);
					internalControl.LoadFileStarted -= new IViewerLoadFileStartedDelegate( internalControl_LoadFileStarted);
					internalControl.LoadFileError -= new IViewerLoadFileErrorDelegate( internalControl_LoadFileError);
					
					IRichBoxManager _SelectionSender = internalControl.GetRichBoxManager();
					if ( _SelectionSender != null)
						_SelectionSender.SelectionTextChanged -= new EventHandler( internalControl_SelectionTextChanged);
				}
				catch ( Exception e)
				{ RaiseLoadFileError( this, internalControl, e); }
				
				Control _control = internalControl as Control;
				WaitControl_HideState();

				if ( _control != null)
				{
					_control.Visible = false;
					this.Controls.Remove( _control);
				}

				internalControl.Dispose();
				// internalViewerType keeps its old value, so the InternalViewerType getter checks
				// this field to report None.
				internalControl = null;
			}
		}
		#endregion
		#region private void AfterInternalControlChanged()
		private void AfterInternalControlChanged()
		{
			Control _control = internalControl as Control;
			if ( _control != null)
			{
				// Forces the control's handle to exist before it is added and loaded into.
				_control.CreateControl();
				// Stays hidden until LoadFileCompleted makes it visible, so a partly loaded view
				// is not shown.
				_control.Visible = false;
				labDef.Visible = false;
			
				this.SuspendLayout();
				this.Controls.Add( _control);
					_control.Dock = DockStyle.Fill;
				this.ResumeLayout();

				BorderStyle = BorderStyle.None;
			}
			else
			{
				// A viewer that is not a Control leaves the placeholder label visible with a
				// border.
				BorderStyle = BorderStyle.FixedSingle;
				labDef.Visible = true;
			}

			// Hooked before ShowData calls LoadFile, so even an immediate LoadFileStarted reaches
			// this control.
			internalControl.LoadFileCompleted += new IViewerLoadFileCompletedDelegate( internalControl_LoadFileCompleted);
			internalControl.LoadFileStarted += new IViewerLoadFileStartedDelegate( internalControl_LoadFileStarted);
			internalControl.LoadFileError += new IViewerLoadFileErrorDelegate( internalControl_LoadFileError);
			internalControl.LoadFileProperties +=new IViewerLoadFilePropertiesDelegate( internalControl_LoadFileProperties);

			IRichBoxManager _SelectionSender = internalControl.GetRichBoxManager();
			if ( _SelectionSender != null)
				_SelectionSender.SelectionTextChanged += new EventHandler( internalControl_SelectionTextChanged);
		}
		#endregion
		#region Selection events
		#region #region public event EventHandler SelectionTextChanged
		public event EventHandler SelectionTextChanged;
		#endregion
		#region private void internalControl_SelectionTextChanged(Object sender, EventArgs e)
		/// <summary>
		/// Re-raised with the rich box manager as sender, not this control.
		/// </summary>
		private void internalControl_SelectionTextChanged(Object sender, EventArgs e)
		{
			if (SelectionTextChanged != null)
				SelectionTextChanged( sender, e);
		}
		#endregion
		#endregion
		#region WaitControl-Handlers
		private void WaitControl_ShowState( String state)
		{
			panelStatus.Visible = true;
			waitControl.ShowStatus( state);
		}
		private void WaitControl_HideState()
		{
			panelStatus.Visible = false;
		}

		private void WaitControl_StartWait()
		{
			panelStatus.Visible = true;
			waitControl.StartWait();
		}
		private void WaitControl_StopWait()
		{
			waitControl.StopWait();
			panelStatus.Visible = false;
		}
		#endregion
		#region private void UniViewCtl_Resize(Object sender, EventArgs e)
		/// <summary>
		/// Keeps the placeholder label centred. With the designer size of 260×143 and a label of
		/// 86×20, it lands at (87, 61).
		/// </summary>
		private void UniViewCtl_Resize( Object sender, EventArgs e)
		{	
			try
			{
				labDef.Left = (this.Width - labDef.Width) / 2;
				labDef.Top = (this.Height - labDef.Height) / 2;
			}
			catch ( Exception)
			{}
		}
		#endregion
		#region public ViewerType InternalViewerType
		public ViewerType InternalViewerType
		{
			get
			{
				// Reports None once the viewer is gone, whatever internalViewerType still holds.
				if ( internalControl != null)
					return internalViewerType;

				return ViewerType.None;
			}
		}
		#endregion
		#region Internal viewer-handlers
		private void internalControl_LoadFileStarted( IViewer sender)
		{	
			// Invoke runs the handler on the UI thread and blocks the calling thread until it
			// returns.
			if ( InvokeRequired)
			{
				Invoke( new IViewerLoadFileStartedDelegate( Inv_internalControl_LoadFileStarted), new object[]{sender});
				return;
			}

			Inv_internalControl_LoadFileStarted( sender);
		}
		private void Inv_internalControl_LoadFileStarted( IViewer sender)
		{
			// Exceptions from the wait display or from subscribers are written to Trace, so they
			// do not propagate back into the viewer.
			try
			{
				WaitControl_StartWait();
				RaiseLoadFileStarted( this, sender);
			}
			catch ( Exception error)
			{	System.Diagnostics.Trace.WriteLine( error); }
		}
		
		private void internalControl_LoadFileCompleted( IViewer sender)
		{
			if ( InvokeRequired)
			{
				Invoke( new IViewerLoadFileCompletedDelegate( Inv_internalControl_LoadFileCompleted), new object[]{sender});
				return;
			}

			Inv_internalControl_LoadFileCompleted( sender);
		}
		private void Inv_internalControl_LoadFileCompleted( IViewer sender)
		{
			try
			{
				WaitControl_StopWait();

				// Reveals the viewer that AfterInternalControlChanged kept hidden.
				Control _control = internalControl as Control;
				if ( _control != null)
					_control.Visible = true;

				RaiseLoadFileCompleted( this, sender);
			}
			catch ( Exception error)
			{	System.Diagnostics.Trace.WriteLine( error); }
		}

		private void internalControl_LoadFileError( IViewer sender, Exception e)
		{
			if ( InvokeRequired)
			{
				Invoke( new IViewerLoadFileErrorDelegate( Inv_internalControl_LoadFileError), new object[]{ sender, e});
				return;
			}

			Inv_internalControl_LoadFileError( sender, e);
		}
		private void Inv_internalControl_LoadFileError( IViewer sender, Exception e)
		{
			try
			{
				WaitControl_StopWait();
				// This text is a fixed literal, unlike the guiManager lookup used when creation
				// fails.
				WaitControl_ShowState( "Can't open file");

				RaiseLoadFileError( this, sender, e);
			}
			catch ( Exception error)
			{	System.Diagnostics.Trace.WriteLine( error); }
		}
		/// <summary>
		/// Not marshalled: subscribers to LoadFileProperties run on whatever thread the viewer
		/// raises it from.
		/// </summary>
		private void internalControl_LoadFileProperties( IViewer sender, FilePropertiesEventArgs e)
		{
			RaiseLoadFileProperties( this, sender, e);
		}
		#endregion
		#region SelectAll / Copy
		/// <summary>
		/// Does nothing when there is no viewer or the viewer exposes no rich box manager; Copy
		/// behaves the same way.
		/// </summary>
		public void SelectAll()
		{
			if ( internalControl == null)
				return;
			IRichBoxManager _IRichBoxManager = internalControl.GetRichBoxManager();
			if ( _IRichBoxManager != null)
				_IRichBoxManager.SelectAllText();
		}
		public void Copy()
		{
			if ( internalControl == null)
				return;
			IRichBoxManager _IRichBoxManager = internalControl.GetRichBoxManager();
			if ( _IRichBoxManager != null)
				_IRichBoxManager.CopyText();
		}
		#endregion
		#endregion
		#region Events
        #region #region public delegate void BeforeInternalViewerChangedDelegate( UniViewCtl sender, IViewer oldViewer, ViewerType oldViewerType);
        public delegate void BeforeInternalViewerChangedDelegate( UniViewCtl sender, IViewer oldViewer, ViewerType oldViewerType);
        public event BeforeInternalViewerChangedDelegate BeforeInternalViewerChanged;
        /// <summary>
        /// Each Raise method does nothing without subscribers. At the call sites shown, the sender
        /// passed is always this control.
        /// </summary>
        protected void RaiseBeforeInternalViewerChanged( UniViewCtl sender, IViewer oldViewer, ViewerType oldViewerType)
        {
            if (BeforeInternalViewerChanged != null)
                BeforeInternalViewerChanged( sender, oldViewer, oldViewerType);
        }
        #endregion
        #region #region public delegate void AfterInternalViewerChangedDelegate( UniViewCtl sender, IViewer newViewer, ViewerType newViewerType);
        public delegate void AfterInternalViewerChangedDelegate( UniViewCtl sender, IViewer newViewer, ViewerType newViewerType);
        public event AfterInternalViewerChangedDelegate AfterInternalViewerChanged;
        protected void RaiseAfterInternalViewerChanged( UniViewCtl sender, IViewer newViewer, ViewerType newViewerType)
        {
            if ( AfterInternalViewerChanged != null)
                AfterInternalViewerChanged( sender, newViewer, newViewerType);
        }
        #endregion
        #endregion
        #region Loading file's events
        #region #region public delegate void UniViewerLoadFileCompletedDelegate( UniViewCtl sender, IViewer viewer);
        public delegate void UniViewerLoadFileCompletedDelegate( UniViewCtl sender, IViewer viewer);
        public event UniViewerLoadFileCompletedDelegate LoadFileCompleted;
        protected void RaiseLoadFileCompleted( UniViewCtl sender, IViewer viewer)
        {
            if ( LoadFileCompleted != null)
                LoadFileCompleted( sender, viewer);
        }
        #endregion
        #region #region public delegate void UniViewerLoadFileStartDelegate( UniViewCtl sender, IViewer viewer);
        public delegate void UniViewerLoadFileStartDelegate( UniViewCtl sender, IViewer viewer);
        public event UniViewerLoadFileStartDelegate LoadFileStarted;
        protected void RaiseLoadFileStarted( UniViewCtl sender, IViewer viewer)
        {
            if ( LoadFileStarted != null)
                LoadFileStarted( sender, viewer);
        }
        #endregion
        #region #region public delegate void LoadFileErrorDelegate( UniViewCtl sender, IViewer viewer, Exception e);
        public delegate void LoadFileErrorDelegate( UniViewCtl sender, IViewer viewer, Exception e);
        public event LoadFileErrorDelegate LoadFileError;
        protected void RaiseLoadFileError( UniViewCtl sender, IViewer viewer, Exception e)
        {
            if ( LoadFileError != null)
                LoadFileError( sender, viewer, e);
        }
        #endregion
        #region #region public delegate void LoadFilePropertiesDelegate( UniViewCtl sender, IViewer viewer, FilePropertiesEventArgs e);
        public delegate void LoadFilePropertiesDelegate( UniViewCtl sender, IViewer viewer, FilePropertiesEventArgs e);
        public event LoadFilePropertiesDelegate LoadFileProperties;
        protected void RaiseLoadFileProperties( UniViewCtl sender, IViewer viewer, FilePropertiesEventArgs e)
        {
            if ( LoadFileProperties != null)
                LoadFileProperties( sender, viewer, e);
        }
        #endregion
		#endregion
	}
}
