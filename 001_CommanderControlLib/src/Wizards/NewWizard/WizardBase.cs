/*
 * Runs a sequence of BasePage controls as a step-by-step dialog. Pages are registered with AddPage
 * or AddPages, and only pages whose Active flag is set appear in the left list or can be reached
 * with Previous and Next. pIndex holds the shown page's position in pages, counting inactive pages
 * too. OnPageChange swaps that page into panelControls, and UpdatePageList then rebuilds the list
 * and the button states from pIndex. Finish validates the active pages, has every page fill its
 * data, asks OnFinish and closes with OK; any other close asks for confirmation unless
 * SetCloseAnyWayForm was called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommanderControlLib.Forms;
using ViewersLib;

namespace CommanderControlLib.Wizards.NewWizard
{
	public partial class WizardBase : Form, ICloseAnyWayForm
	{
		private bool finished = false;

		protected List<BasePage> pages = new List<BasePage>();
		/// <summary>
		/// Stays -1 until the first OnPageChange; it is an index into pages, not a list position.
		/// </summary>
		protected int pIndex = -1;

		PictureBox wizardPicture = new PictureBox();

		Font boldFont;
		Font smallerBoldFont;

		private bool closeAnyWay = false;

		public WizardBase()
		{			
			InitializeComponent();

			boldFont = new System.Drawing.Font("Microsoft Sans Serif", 8.5f, System.Drawing.FontStyle.Bold,
				System.Drawing.GraphicsUnit.Point, ((byte)(204)));

			smallerBoldFont = new System.Drawing.Font("Microsoft Sans Serif", 7f, System.Drawing.FontStyle.Bold,
				System.Drawing.GraphicsUnit.Point, ((byte)(204)));

			// Logo, icon and localized button texts are loaded only at run time; in the designer
			// the placeholder texts from InitializeComponent remain.
			if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
			{
				HeaderImage.Image = Common.GetApplicationLogo();
				Icon = Common.ProductIcon;

				btPrev.Text = Common.ResourceManager.GetHeader("Wizard.Previous");
				btNext.Text = Common.ResourceManager.GetHeader("Wizard.Next");
				btFinish.Text = Common.ResourceManager.GetHeader("Wizard.Finish");
				btCancel.Text = Common.ResourceManager.GetHeader("Wizard.Cancel");
			}
		}

		public void AddPages(params BasePage[] PagesToAdd)
		{
			foreach (BasePage page in PagesToAdd)
			{
				this.AddPage(page);
			}

			// Shows pages[0] whatever its Active flag; if no page exists at all, pages[0] throws.
			this.OnPageChange(0);
		}

		public void AddPage(BasePage page)
		{
			this.pages.Add(page);

			page.Dock = DockStyle.Fill;
			page.SetWizard(this);

			this.UpdatePageList();
		}

		public void RemovePages()
		{
			this.pages.Clear();
			this.UpdatePageList();
		}

		public virtual bool OnCanceled()
		{
			if (MessageBox.Show(this, Common.ResourceManager.GetMessage("CloseWizardOrNot"),
				Common.ResourceManager.GetHeader("Warning"),
				MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
			{
				return true;
			}

			return false;
		}

		private void WizardBase_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!finished)
			{
				if (!closeAnyWay)
				{
					// When the user declines the prompt in OnCanceled, e.Cancel keeps the form
					// open; after a successful finish, finished skips the prompt.
					e.Cancel = !this.OnCanceled();
				}
			}
		}
        
		private void listViewPages_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (this.listViewPages.SelectedItems.Count > 0)
				{
					// Maps the selected list position to a pages index: c counts only active
					// pages, i counts all. With A active, B inactive and C active, selecting list
					// item 1 stops the loop at C with c=1 and i=2.
					int i = 0;
					int c = 0;
					foreach (BasePage page in this.pages)
					{
						if (page.Active)
						{
							if (c == this.listViewPages.SelectedIndices[0])
							{
								break;
							}
							c++;
						}
						i++;
					}
					if (this.pIndex != i)
					{
						this.pIndex = i;
						this.OnPageChange(this.pIndex);
						this.UpdatePageList();
					}
				}
			}
			catch (Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}        

		private void btPrev_Click(object sender, EventArgs e)
		{
			try
			{
				// Skips inactive pages going back; UpdatePageList disables this button when the
				// current item is first in the list, otherwise pIndex would go below 0 and the
				// indexer exception would reach OnProcessException.
				do
				{
					this.pIndex--;
				} while (!this.pages[this.pIndex].Active);
				this.OnPageChange(this.pIndex);
			}
			catch (Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		private void btNext_Click(object sender, EventArgs e)
		{
			try
			{
				do
				{
					this.pIndex++;
				} while (!this.pages[this.pIndex].Active);
				this.OnPageChange(this.pIndex);
			}
			catch (Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}       

		protected virtual void OnFinished(object sender, EventArgs e)
		{
			// Every active page is validated before any page fills data. The first failing page is
			// shown and nothing is saved.
			for (int i = 0; i < this.pages.Count; i++)
			{
				if (this.pages[i].Active && !this.pages[i].ValidatePage())
				{
					this.OnPageChange(i);
					return;
				}
			}

			foreach (BasePage page in this.pages)
			{
				page.FillData();
			}

			// FillData has already run on every page, inactive ones included; if OnFinish returns
			// false the form stays open.
			if (this.OnFinish())
			{
				finished = true;

				foreach (BasePage page in this.pages)
				{
					page.AfterFinish();
				}

				DialogResult = DialogResult.OK;
				// finished is already true here, so WizardBase_FormClosing lets the close through
				// without a prompt.
				this.Close();
			}
		}

		private void btFinish_Click(object sender, EventArgs e)
		{
			try
			{
				this.OnFinished(sender, e);
			}
			catch (Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		private void btCancel_Click(object sender, EventArgs e)
		{
			// Close goes through WizardBase_FormClosing, so the user can still keep the wizard
			// open.
			this.Close();
		}

		private void WizardBase_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			try
			{
				this.ShowHelp();
			}
			catch (Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		public virtual void SetMenuItemStatus(BasePage page, bool active)
		{
			foreach (ListViewItem item in this.listViewPages.Items)
			{
				// Trimming is needed because UpdatePageList prefixes each item text with two
				// spaces; only the first matching item is recolored.
				if (item.Text.Trim() == page.ListViewItemText.Trim())
				{
					if (active)
					{
						item.ForeColor = Color.Black;
					}
					else
					{
						item.ForeColor = Color.Gray;
					}
					break;
				}
			}
		}

		public void RefreshPages()
		{
			this.OnPageChange(this.pIndex);
		}

		/// <summary>
		/// Does not check Active; the previous page is only removed from panelControls, not
		/// disposed.
		/// </summary>
		protected void OnPageChange(int index)
		{			
			this.pIndex = index;
			this.panelControls.SuspendLayout();
			this.panelControls.Controls.Clear();
			this.panelControls.Controls.Add(this.pages[index]);
			this.panelControls.ResumeLayout();
			this.panelControls.Focus();

			UpdatePageList();

			this.labelHeaderTitle.Text = this.pages[index].HeaderTitle;
			this.labelHeaderText.Text = this.pages[index].HeaderText;

			this.PageChanged(this.pages[index]);
		}

		public virtual bool OnFinish()
		{
			return true;
		}

		protected virtual void ShowHelp()
		{
		}

		protected void SetWizardImage(Image image)
		{
			this.wizardPicture.Image = image;
			this.wizardPicture.Dock = DockStyle.Fill;
			this.wizardPicture.BackColor = Color.WhiteSmoke;
		}

		protected virtual void PageChanged(BasePage page)
		{
		}

		protected bool ShowWizardImage(bool isShow)
		{
			if (this.wizardPicture.Image == null)
			{
				return false;
			}

			this.panelLeft.SuspendLayout();
			this.panelLeft.Controls.Clear();

			if (isShow)
			{
				this.panelLeft.Controls.Add(wizardPicture);

				this.panelLeft.BorderStyle = BorderStyle.None;
			}
			else
			{
				this.panelLeft.Controls.Add(panelListView);
			}

			this.panelLeft.ResumeLayout();

			return true;
		}

		public void UpdatePageList()
		{
			this.listViewPages.Clear();

			int pageIndex = 0;

			foreach (BasePage page in this.pages)
			{
				if (page.Active)
				{
					ListViewItem item = new ListViewItem("  " + page.ListViewItemText);

					// pageIndex counts every page, so it can be compared directly with pIndex.
					if (this.pIndex == pageIndex)
					{
						// Texts longer than 26 characters after trimming get the 7pt bold font so
						// they fit the 178-pixel tile; shorter ones get 8.5pt bold.
						if (item.Text.Trim().Length > 26)
						{
							item.Font = smallerBoldFont;
						}
						else
						{
							item.Font = boldFont;
						}

						item.ForeColor = Color.Black;
					}
					else
					{
						item.Font = this.listViewPages.Font;
					}

					this.listViewPages.Items.Add(item);
				}
				pageIndex++;
			}

			btNext.Enabled = false;
			btPrev.Enabled = false;

			// The current item is recognized by a font differing from the list default. Prev is
			// enabled unless it is the first item, Next unless it is the last; if the current page
			// is inactive, no item qualifies and both stay disabled.
			for (int i = 0; i < this.listViewPages.Items.Count; i++)
			{
				if (this.listViewPages.Items[i].Font != this.listViewPages.Font)
				{
					if (i != 0)
					{
						btPrev.Enabled = true;
					}

					if (i != this.listViewPages.Items.Count - 1)
					{
						btNext.Enabled = true;
					}
				}
			}
		}

		/// <summary>
		/// Once set, WizardBase_FormClosing skips the confirmation for every later close.
		/// </summary>
		public void SetCloseAnyWayForm()
		{
			this.closeAnyWay = true;
		}
	}
}    
