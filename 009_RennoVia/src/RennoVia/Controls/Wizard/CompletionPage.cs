using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace RennoVia.Controls.Wizard 
{
	/// <summary>
	/// CompletionPage is a standard visual element of the AdmWizard control. It represents
	/// the last wizard page which can be used to indicate the successful wizard completion.
	/// </summary>
	[DefaultProperty("VisibleWizardPage")]
	public class CompletionPage : System.Windows.Forms.UserControl, IWizardPage
	{
		#region <<< Component Designer generated code >>>
		private Watermark watermark;
		private void InitializeComponent() 
		{
			this.watermark = new Watermark();
			this.SuspendLayout();

			this.watermark.BackColor = System.Drawing.Color.Transparent;
			this.watermark.Dock = DockStyle.Left;
			this.watermark.Image = null;
			this.watermark.ImageSizeMode = PictureBoxSizeMode.Normal;
			this.watermark.Location = new System.Drawing.Point(0, 0);
			this.watermark.Name = "watermark";
			this.watermark.Size = new System.Drawing.Size(164, 314);
			this.watermark.Symbol = null;
			this.watermark.TabIndex = 0;
			this.watermark.TabStop = false;
			this.Controls.Add(this.watermark);

			this.Name = "CompletionPage";
			this.Size = new System.Drawing.Size(490, 314);
			this.ResumeLayout(false);
		}
		#endregion

		// control class members
		private WizardControl wizard;
		/// <summary>
		/// Defaults to 0 until set.
		/// </summary>
		private int symbolicName=0;

		// event handlers
		private EventHandler onEnterPage=null;
		private EventHandler onLeavePage=null;
		private EventHandler onCancel=null;
		private EventHandler onNext=null;
		private EventHandler onBack=null;

		// default transition page constants
		private int nextPage=-1;
		private int backPage=-1;

		/// <summary>
		/// Constructor of the CompletionPage Class.
		/// </summary>
		public CompletionPage()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Hide tab stop control property from designer.
		/// </summary>
		[DefaultValue(false)]
		public new bool TabStop {
			get { return base.TabStop; }
			set { base.TabStop = value; }
		}

		public int NextPage
		{
			get { return nextPage; }
			set { nextPage = value; }
		}

		public int BackPage
		{
			get { return backPage; }
			set { backPage = value; }
		}

		/// <summary>
		/// Symbolic name of the wizard page be used to determine its position within the array
		/// of the AdmWizardPage objects.
		/// </summary>
		public int SymbolicName
		{
			get { return symbolicName; }
			set { symbolicName = value; }
		}
		/// <summary>
		/// Hide Visible control property from designer.
		/// </summary>
		public bool VisibleWizardPage {
			get { return this.Visible; }
			set { this.Visible = value; }
		}
		/// <summary>
		/// Represents the reference of the Wizard control.
		/// </summary>
		public WizardControl Wizard
		{
			get { return wizard; }
			set { wizard = value; }
		}
		/// <summary>
		/// Passes straight through to the watermark docked on the left side of the page.
		/// </summary>
		public Image WatermarkSymbol
		{
			get { return watermark.Symbol; }
			set { watermark.Symbol = value; }
		}
		public Image WatermarkImage
		{
			get { return watermark.Image; }
			set { watermark.Image = value; }
		}
		public PictureBoxSizeMode WatermarkImageSizeMode
		{
			get { return watermark.ImageSizeMode; }
			set { watermark.ImageSizeMode = value; }
		}

		/// <summary>
		/// The event is generated before the Wizard control makes this page visible
		/// on the screen.
		/// </summary>
		public virtual void OnEnterPage(EventArgs args, int PrevPage)
		{
			// The PrevPage argument is not used here; only subscribers to EnterPage are notified.
			if(onEnterPage != null)
				onEnterPage(this, args);
		}

		/// <summary>
		/// The event is generated before the Wizard control makes next visible
		/// on the screen, allowing you to handle any actions required for
		/// clean-up of this wizard page.
		/// </summary>
		public virtual void OnLeavePage(EventArgs args)
		{
			if(onLeavePage != null)
				onLeavePage(this, args);
		}

		/// <summary>
		/// The base method provides calculation of the next page symbolic name
		/// based on the default wizard page transition controls settings.
		/// The method should be overridden in any derived class representing
		/// the custom wizard page in order to redefine page transition.
		/// </summary>
		/// <param name="args"></param> Arguments
		/// <param name="pageNext"></param> Symbolic name of the next wizard page
		public virtual void OnNext(EventArgs args, ref int pageNext)
		{
			// Handlers run before pageNext is set, so a handler can change NextPage and thereby
			// the page returned.
			if(onNext != null)
				onNext(this, args);
			// This overwrites any value the caller passed in; the result is always the current
			// NextPage.
			pageNext = nextPage;
		}
		
		/// <summary>
		/// The base method provides calculation of the persvious page symbolic name
		/// based on the default wizard page transition controls settings.
		/// The method should be overridden in any derived class representing
		/// the custom wizard page in order to redefine page transition.
		/// </summary>
		/// <param name="args"></param> Arguments
		/// <param name="pageBack"></param> Symbolic name of the previous wizard page
		public virtual void OnBack(EventArgs args, ref int pageBack)
		{
			if(onBack != null)
				onBack(this, args);
			// This overwrites any value the caller passed in; the result is always the current
			// BackPage, as with OnNext.
			pageBack = backPage;
		}

		/// <summary>
		/// The method overridden in derived wizard page classes is invoked in case when
		/// user cancelled the wizard.
		/// The base method does nothing.
		/// </summary>
		/// <param name="args"></param> Arguments
		public virtual void OnCancel(EventArgs args)
		{
			if(onCancel != null)
				onCancel(this, args);
		}

		/// <summary>
		/// This event gets generated when wizard page becomes visible.
		/// A user can handle this event for defining custom page actions.
		/// </summary>
		public event System.EventHandler EnterPage 
		{
			// The event fields are plain delegates, so add and remove just combine and remove
			// handlers, and raising them is left to the On... methods.
			add { onEnterPage += value; }
			remove { onEnterPage -= value; }
		}
		/// <summary>
		/// This event gets generated when wizard page is removed from the screen.
		/// A user can handle this event for defining any actions required for
		/// clean-up.
		/// </summary>
		public event System.EventHandler LeavePage 
		{
			add { onLeavePage += value; }
			remove { onLeavePage -= value; }
		}
		/// <summary>
		/// This event gets generated when wizard page gets the notification
		/// that wizard processing has been cancelled by user.
		/// A user can handle the event in order to implement corresponding
		/// data transfer and other customized actions.
		/// </summary>
		public event System.EventHandler Cancel 
		{
			add { onCancel += value; }
			remove { onCancel -= value; }
		}
		/// <summary>
		/// This event gets generated as a result of user's action Next
		/// to the current wizard page. A user can handle the event in
		/// custom wizard page classes in order to initiate corresponding
		/// data transfer, verification or other customized actions.
		/// </summary>
		public event System.EventHandler Next 
		{
			add { onNext += value; }
			remove { onNext -= value; }
		}
		/// <summary>
		/// This event gets generated as a result of user's action Back
		/// to the current wizard page. A user can handle the event in
		/// custom wizard page classes in order to initiate corresponding
		/// data transfer, verification or other customized actions.
		/// </summary>
		public event System.EventHandler Back 
		{
			add { onBack += value; }
			remove { onBack -= value; }
		}
	}
}
