/*
 * A wizard page control with a header strip docked across its top. Title, subtitle, icon, color
 * and header height are read from and written to that header, not stored on the page. Each
 * navigation hook raises its matching event. OnNext and OnBack then return the stored target page
 * through their ref parameter, so a handler may change NextPage or BackPage first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RennoVia.Controls.Wizard {
	public class InteriorPage : System.Windows.Forms.UserControl, IWizardPage {
		private WizardControl wizard;
		private Header header;
		/// <summary>
		/// Both navigation targets start at -1 and the symbolic name at 0 until a caller sets them.
		/// </summary>
		private int nextPage = -1, backPage = -1, symbolicName = 0;


		public InteriorPage() {
			InitializeComponent();

			//Not initially visible
			this.Visible = false;
		}


		private void InitializeComponent() {
			this.header = new Header();
			this.SuspendLayout();
			// 
			// header
			// 
			this.header.Dock = System.Windows.Forms.DockStyle.Top;
			this.header.Icon = null;
			this.header.Location = new System.Drawing.Point(0, 0);
			this.header.Name = "header";
			this.header.Size = new System.Drawing.Size(490, 67);
			this.header.Subtitle = "";
			this.header.TabIndex = 0;
			this.header.TabStop = false;
			this.header.Title = "";
			this.Controls.Add(this.header);
			// 
			// InteriorPage
			// 
			this.Name = "InteriorPage";
			this.Size = new System.Drawing.Size(490, 314);
			this.ResumeLayout(false);

		}

		#region IWizardPage implementation

		public int HeaderHeight {
			get {return this.header.Height;}
			set {this.header.Height = value;}
		}

		public int NextPage {
			get {return this.nextPage;}
			set {this.nextPage = value;}
		}

		public int BackPage {
			get {return this.backPage;}
			set {this.backPage = value;}
		}

		public int SymbolicName {
			get {return this.symbolicName;}
			set {this.symbolicName = value;}
		}

		public bool VisibleWizardPage {
			get {return this.Visible;}
			set {this.Visible = value;}
		}

		public string Title {
			get {return this.header.Title;}
			set {this.header.Title = value;}
		}

		public string Subtitle {
			get {return this.header.Subtitle;}
			set {this.header.Subtitle = value;}
		}

		public WizardControl Wizard {
			get {return this.wizard;}
			set {this.wizard = value;}
		}

		/// <summary>
		/// This color is the header's background only; the page body keeps its own BackColor.
		/// </summary>
		public Color Color {
			get {return this.header.BackColor;}
			set {this.header.BackColor = value;}
		}

		public Image Icon {
			get {return this.header.Icon;}
			set {this.header.Icon = value;}
		}

		public virtual void OnEnterPage(EventArgs args, int PrevPage) {
			if(this.EnterPage != null)
				this.EnterPage(this, args);
		}

		public virtual void OnLeavePage(EventArgs args) {
			if(this.LeavePage != null)
				this.LeavePage(this, args);
		}

		public virtual void OnNext(EventArgs args, ref int pageNext) {
			if(this.Next != null)
				this.Next(this, args);

			// The value is read after the Next handlers run, so a handler that sets NextPage to 3
			// makes pageNext 3.
			pageNext = nextPage;
		}
		
		public virtual void OnBack(EventArgs args, ref int pageBack) {
			if(this.Back != null)
				this.Back(this, args);

			// As in OnNext, BackPage is read only after the Back handlers have run.
			pageBack = backPage;
		}

		public virtual void OnCancel(EventArgs args) {
			if(this.Cancel != null)
				this.Cancel(this, args);
		}

		#endregion

		public event EventHandler EnterPage;
		public event EventHandler LeavePage;
		public event EventHandler Cancel;
		public event EventHandler Next;
		public event EventHandler Back;
	}
}
