/*
 * Hosts wizard pages in a fill panel above a ButtonControl and moves between them by integer
 * symbolic name. Pages are held twice: an ordered WizardPageCollection drives the index-based
 * Next/Back steps, and a hashtable keyed by symbolic name serves lookup, with selectedIndex and
 * selectedPage tracking the same page. Callers add pages, set WelcomePage and FinishPage, then
 * call Activate. Every move runs through Change: leave the current page, update the selection,
 * raise ChangePage, reset buttons and visibility, then enter the new page with the previous name.
 * A page's OnNext or OnBack picks the target through a ref value.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace RennoVia.Controls.Wizard
{
	public class WizardControl : UserControl
	{
		public event EventHandler Finish;
		public event EventHandler Begin;
		public event EventHandler ChangePage;
		public event EventHandler Cancel;
		public event EventHandler Next;
		
		private Panel panelPage;
		/// <summary>
		/// -1 means unset; Activate throws until both this and finishPage are assigned.
		/// </summary>
		private int wellcomePage = -1;
		private int finishPage = -1;
		private int selectedPage;
		private int selectedIndex;
		/// <summary>
		/// While NextClick runs, a page that calls ChangeWizardPage from its own OnNext clears
		/// ChangePages. NextClick then skips its own navigation, so the page moves only once.
		/// </summary>
		private bool bNextClick;
		private bool ChangePages = true;
		WizardPageCollection pages = new WizardPageCollection();
		Hashtable hashtablePages = new Hashtable();
		private ButtonControl buttonControl;

		public WizardControl()
		{
			InitializeComponent();
			// Clearing the collection directly also empties the name lookup.
			pages.Cleared += new CollectionClear(PagesCleared);
		}

		#region Component Designer generated code
		
		private void InitializeComponent()
		{
			this.buttonControl = new ButtonControl();
			this.panelPage = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// buttonControl
			// 
			this.buttonControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonControl.EnableBack = false;
			this.buttonControl.EnableCancel = false;
			this.buttonControl.EnableFinish = false;
			this.buttonControl.EnableNext = false;
			this.buttonControl.Location = new System.Drawing.Point(0, 314);
			this.buttonControl.Name = "buttonControl";
			this.buttonControl.Size = new System.Drawing.Size(490, 47);
			this.buttonControl.TabIndex = 0;
			this.buttonControl.VisibleBack = true;
			this.buttonControl.VisibleCancel = true;
			this.buttonControl.VisibleFinish = true;
			this.buttonControl.VisibleNext = true;
			this.buttonControl.FinishClick += new System.EventHandler(this.buttonControl_FinishClick);
			this.buttonControl.NextClick += new System.EventHandler(this.buttonControl_NextClick);
			this.buttonControl.BackClick += new System.EventHandler(this.buttonControl_BackClick);
			this.buttonControl.CancelClick += new System.EventHandler(this.buttonControl_CancelClick);
			// 
			// panelPage
			// 
			this.panelPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPage.Location = new System.Drawing.Point(0, 0);
			this.panelPage.Name = "panelPage";
			this.panelPage.Size = new System.Drawing.Size(490, 314);
			this.panelPage.TabIndex = 0;
			// 
			// WizardControl
			// 
			this.Controls.Add(this.panelPage);
			this.Controls.Add(this.buttonControl);
			this.Name = "WizardControl";
			this.Size = new System.Drawing.Size(490, 361);
			this.Enter += new System.EventHandler(this.WizardControl_Enter);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region OnXXXX methods
		
		public virtual void OnNext(EventArgs args)
		{
			if(Next != null)
				Next(this, args);
		}

		public virtual void OnBegin(EventArgs args)
		{
			if(Begin != null)
				Begin(this, args);
		}

		/// <summary>
		/// Leaves the current page before raising Cancel.
		/// </summary>
		public virtual void OnCancel(EventArgs args)
		{
			CurrentPage.OnLeavePage(args);
			if(Cancel != null)
				Cancel(this, args);
		}

		public virtual void OnFinish(EventArgs args)
		{
			CurrentPage.OnLeavePage(args);
			if(Finish != null)
				Finish(this, args);
		}

		/// <summary>
		/// Runs after selectedPage is updated but before ShowSelectedPage, so handlers see the new
		/// page with the old button states. A focus request for Next is skipped if Next is not yet
		/// enabled and visible.
		/// </summary>
		public virtual void OnChangePage(EventArgs args, int page)
		{	
			if(ChangePage != null)
				ChangePage(this, args);

			if(selectedPage == finishPage)
			{
				buttonControl.EnableFinish = true;
				this.ShowButton(WizardButtons.Finish, true);
				buttonControl.FocusButton(WizardButtons.Finish);
			}
			else
				buttonControl.FocusButton(WizardButtons.Next);
		}
		#endregion

		/// <summary>
		/// Only the welcome page is entered, with -1 as the previous page, and no page is left
		/// because none was shown yet.
		/// </summary>
		public void Activate()
		{
			if(finishPage == -1)
				throw new FinishPageNotIndicate("FinishPage property is not indicate");

			if(wellcomePage == -1)
				throw new WellcomePageNotIndicate("WellcomePage property is not indicate");

			selectedPage = wellcomePage;
			selectedIndex = pages.IndexOf((IWizardPage)hashtablePages[wellcomePage]);
			selectedPage = wellcomePage;
			ShowSelectedPage();
			PageChanged(-1);
		}

		/// <summary>
		/// Insertion order defines what the -1 step in NextClick and BackClick treats as the next
		/// or previous page. Pages start hidden, and a repeated symbolic name throws
		/// TwoPagesIsIdentical.
		/// </summary>
		public void AddPage(int symbolicName, IWizardPage WizardPage)
		{
			panelPage.Controls.Add((Control)WizardPage);
			pages.Add(WizardPage);
			WizardPage.SymbolicName = symbolicName;
			WizardPage.VisibleWizardPage = false;
			WizardPage.Wizard = this;

			if(!PageNameExist(symbolicName))
				hashtablePages[symbolicName] = WizardPage;
			else
				throw new TwoPagesIsIdentical("Two WizardPages is indicate");
		}

		/// <summary>
		/// Always returns true; the name is looked up once and used to drop the page from the
		/// collection, the panel and the hashtable.
		/// </summary>
		public bool RemovePage(int symbolicName)
		{
			IWizardPage page = (IWizardPage)hashtablePages[symbolicName];
			pages.Remove(page);
			panelPage.Controls.Remove((Control)page);
			hashtablePages.Remove(symbolicName);
			return true;
		}

		public bool RemovePages()
		{
			panelPage.Controls.Clear();
			Pages.Clear();
			hashtablePages.Clear();
			return true;
		}

		/// <summary>
		/// Leaving must happen before selectedPage changes, because CurrentPage reads it. prevPage
		/// is captured first so the entered page learns where it came from. With no pages
		/// registered nothing happens, yet true is still returned.
		/// </summary>
		private bool Change(int symbolicName)
		{
			lock(this)
			{
				if(hashtablePages.Count != 0)
				{
					PageChanging();
					int prevPage = selectedPage;
					selectedIndex = pages.IndexOf((IWizardPage)hashtablePages[symbolicName]);
					selectedPage = symbolicName;
					OnChangePage(new EventArgs(), symbolicName);
					ShowSelectedPage();
					PageChanged(prevPage);
				}
				return true;
			}
		}

		public void FocusButton(WizardButtons button)
		{
			buttonControl.FocusButton(button);
		}
		public void EnableButton(WizardButtons button, bool enable)
		{
			switch(button)
			{
				case WizardButtons.Next:
					buttonControl.EnableNext = enable;
					break;
				case WizardButtons.Back:
					buttonControl.EnableBack = enable;
					break;
				case WizardButtons.Cancel:
					buttonControl.EnableCancel = enable;
					break;
				case WizardButtons.Finish:
					buttonControl.EnableFinish = enable;
					break;
			}
		}
		public void ShowButton(WizardButtons button, bool show)
		{
			switch(button)
			{
				case WizardButtons.Next:
					buttonControl.VisibleNext = show;
					break;
				case WizardButtons.Back:
					buttonControl.VisibleBack = show;
					break;
				case WizardButtons.Cancel:
					buttonControl.VisibleCancel = show;
					break;
				case WizardButtons.Finish:
					buttonControl.VisibleFinish = show;
					break;
			}
		}

		public void ChangeTextButton(WizardButtons button, string text)
		{
			buttonControl.ChangeTextButton(button, text);
		}

		/// <summary>
		/// Sets the suppression flag only when called during NextClick; otherwise it navigates
		/// directly.
		/// </summary>
		public void ChangeWizardPage(int NextPage)
		{
			if(this.bNextClick)
				ChangePages = false;

			Change(NextPage);
		}

		/// <summary>
		/// The page sets Page through ref: -2 stays put, -1 steps to the next page in collection
		/// order, and any other value is taken as a symbolic name. For example, with pages added as
		/// 10, 20 and 30 and 10 shown, -1 moves selectedIndex from 0 to 1 and goes to page 20.
		/// Stepping past the last page throws PageIndicateNotCorrectly. The Next event fires after
		/// the page's handler and before the move.
		/// </summary>
		public void NextClick()
		{
			if(buttonControl.EnableNext)
			{
				this.bNextClick = true;

				IWizardPage page = (IWizardPage)hashtablePages[selectedPage];
				int Page = -1;
				page.OnNext(new EventArgs(), ref Page);
				OnNext(new EventArgs());

				if(ChangePages)
				{
					switch(Page)
					{
						case -2:
							break;
							
						case -1:
							selectedIndex++;
							try
							{
								Page = pages[selectedIndex].SymbolicName;
							}
							catch
							{
								throw new PageIndicateNotCorrectly("The page is indicate not correctly");
							}
							Change(Page);
							break;

						default:
							Change(Page);
							break;
					}
				}
				ChangePages = true;
				this.bNextClick = false;
			}
		}

		/// <summary>
		/// Only -1 is special here, meaning the previous page in collection order; any other value
		/// goes to Change as a symbolic name.
		/// </summary>
		public void BackClick()
		{
			if(buttonControl.EnableBack)
			{
				IWizardPage page = (IWizardPage)hashtablePages[selectedPage];
				int Page = -1;
				page.OnBack(new EventArgs(), ref Page);

				if(ChangePages)
				{
					if(Page == -1)
					{
						selectedIndex--;
						Page = pages[selectedIndex].SymbolicName;
					}
					Change(Page);
				}
				ChangePages = true;
			}
		}

		/// <summary>
		/// Does nothing unless Finish is enabled.
		/// </summary>
		public void FinishClick()
		{
			if(buttonControl.EnableFinish)
			{
				EventArgs args = new EventArgs();
				CurrentPage.OnLeavePage(args);
				if(Finish != null)
					Finish(this, args);
			}
		}

		/// <summary>
		/// Does nothing unless Cancel is enabled. Unlike the button handler, it calls only
		/// OnLeavePage and not the page's OnCancel.
		/// </summary>
		public void CancelClick()
		{
			if(buttonControl.EnableCancel)
			{
				EventArgs args = new EventArgs();
				CurrentPage.OnLeavePage(args);
				if(Cancel != null)
					Cancel(this, args);
			}
		}

		private void buttonControl_NextClick(object sender, EventArgs e)
		{
			NextClick();
		}

		private void buttonControl_BackClick(object sender, EventArgs e)
		{
			BackClick();
		}

		/// <summary>
		/// The page's OnCancel runs before OnLeavePage and before the Cancel event.
		/// </summary>
		private void buttonControl_CancelClick(object sender, EventArgs e)
		{
			CurrentPage.OnCancel(e);
			OnCancel(e);
		}

		private void buttonControl_FinishClick(object sender, EventArgs e)
		{
			OnFinish(e);
		}

		private void WizardControl_Enter(object sender, EventArgs e)
		{
			OnBegin(e);
		}
		#region Utilities Methods
		/// <summary>
		/// Scans the keys linearly, unboxing each as int; AddPage only ever inserts int keys.
		/// </summary>
		private bool PageNameExist(int symbolicName)
		{
			if(hashtablePages.Count != 0)
			{
				IEnumerator enm = hashtablePages.Keys.GetEnumerator();
				while(enm.MoveNext())
				{
					if(((int)enm.Current).Equals(symbolicName) == true)
						return true;		
				}
			}
			return false;
		}
		private void PageChanging()
		{
			CurrentPage.OnLeavePage(new EventArgs());
		}
		private void PageChanged(int PrevPage)
		{
			CurrentPage.OnEnterPage(new EventArgs(), PrevPage);
		}
		/// <summary>
		/// Back is enabled everywhere except the welcome page. Ordinary pages show Next, hide
		/// Finish and enable Cancel. The finish page shows only an enabled Finish, with Back, Next
		/// and Cancel disabled. Every page is then hidden and the selected one is shown if its name
		/// is registered.
		/// </summary>
		private void ShowSelectedPage()
		{
			if(!selectedPage.Equals(wellcomePage))
				buttonControl.EnableBack = true;
			else
				buttonControl.EnableBack = false;			
			
			if(!selectedPage.Equals(finishPage))
			{
				buttonControl.VisibleNext = true;
				buttonControl.EnableNext = true;
				buttonControl.VisibleFinish = false;
				buttonControl.EnableFinish = false;
				buttonControl.EnableCancel = true;
			}
			else
			{
				buttonControl.EnableBack = false;
				buttonControl.EnableNext = false;
				buttonControl.VisibleNext = false;
				buttonControl.EnableCancel = false;
				buttonControl.VisibleFinish = true;
				buttonControl.EnableFinish = true;
			}

			foreach(IWizardPage page in Pages)
				page.VisibleWizardPage = false;

			if(Pages.Count != 0)
			{
				IWizardPage p = (IWizardPage)hashtablePages[SelectedPage];
				if(p != null)
					p.VisibleWizardPage = true;
			}
		}

		//Properties
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int WelcomePage
		{
			get
			{
				return wellcomePage;
			}
			set
			{
				wellcomePage = value;
			}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int FinishPage
		{
			get
			{
				return finishPage;
			}
			set
			{
				finishPage = value;
			}
		}
		/// <summary>
		/// The setter changes only the name; it neither recomputes selectedIndex nor refreshes the
		/// view, so navigation should go through ChangeWizardPage.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedPage
		{
			get
			{
				return selectedPage;
			}
			set
			{
				selectedPage = value;
			}
		}
		/// <summary>
		/// A Hashtable indexer returns null for a name that was never registered.
		/// </summary>
		private IWizardPage CurrentPage
		{
			get
			{
				return (IWizardPage)hashtablePages[selectedPage];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public WizardPageCollection Pages
		{
			get
			{
				return pages;
			}
			set
			{
				pages = value;
			}
		}
		#endregion

		public void SelectControl()
		{
			Select(true, true);
		}

		private void PagesCleared()
		{
			hashtablePages.Clear();
		}
	}
	#region Enumerations
	  #region WizardButtons
	/// <summary>
	/// Selects a button in the switch-based methods of ButtonControl and WizardControl.
	/// </summary>
	public enum WizardButtons 
	{
		Next, 
		Back, 
		Cancel, 
		Finish
	}
	  #endregion
	#endregion

	#region Exceptions Classes
	/// <summary>
	/// Thrown by Activate when FinishPage is still -1.
	/// </summary>
	public class FinishPageNotIndicate : Exception
	{
		public FinishPageNotIndicate() : base()
		{
		}

		public FinishPageNotIndicate(string message) : base(message)
		{
		}

		public FinishPageNotIndicate(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Lets the exception be rebuilt during deserialization.
		/// </summary>
		public FinishPageNotIndicate(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	/// <summary>
	/// Thrown by Activate when WelcomePage is still -1.
	/// </summary>
	public class WellcomePageNotIndicate : Exception
	{
		public WellcomePageNotIndicate() : base()
		{
		}

		public WellcomePageNotIndicate(string message) : base(message)
		{
		}

		public WellcomePageNotIndicate(string message, Exception innerException) : base(message, innerException)
		{
		}

		public WellcomePageNotIndicate(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	/// <summary>
	/// Thrown by NextClick when the -1 step runs past the last page.
	/// </summary>
	public class PageIndicateNotCorrectly : Exception
	{
		public PageIndicateNotCorrectly() : base()
		{
		}

		public PageIndicateNotCorrectly(string message) : base(message)
		{
		}

		public PageIndicateNotCorrectly(string message, Exception innerException) : base(message, innerException)
		{
		}

		public PageIndicateNotCorrectly(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	/// <summary>
	/// Thrown by AddPage when the symbolic name is already registered.
	/// </summary>
	public class TwoPagesIsIdentical : Exception
	{
		public TwoPagesIsIdentical() : base()
		{
		}

		public TwoPagesIsIdentical(string message) : base(message)
		{
		}

		public TwoPagesIsIdentical(string message, Exception innerException) : base(message, innerException)
		{
		}

		public TwoPagesIsIdentical(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
	#endregion
}
