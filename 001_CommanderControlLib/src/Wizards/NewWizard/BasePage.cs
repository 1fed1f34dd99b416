/*
 * Base class for wizard pages. Its virtual page hooks do nothing by default, and ValidatePage
 * accepts every page, so subclasses override only the steps they need. A page keeps a reference to
 * its owning wizard. Changing its active state enables or disables its child controls and calls
 * the wizard's UpdatePageList.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommanderControlLib.Wizards.NewWizard
{
	public class BasePage : UserControl
	{
		private System.ComponentModel.IContainer components = null;

		public BasePage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Chains to the parameterless constructor so the layout is built before the wizard is
		/// attached.
		/// </summary>
		public BasePage(WizardBase wizard) : this()
		{
			SetWizard(wizard);
		}

		internal virtual void SetWizard(WizardBase wizard)
		{
			this.wizard = wizard;
		}

		#region Handling pages

		public virtual void FillData()
		{
		}

		public virtual void SetOptions()
		{
		}

		public virtual void LoadSettings()
		{
		}

		/// <returns>True means that the page is valid</returns>
		public virtual bool ValidatePage()
		{
			return true;
		}

		public virtual void AfterFinish()
		{
		}

		#endregion

		#region Another

		public virtual void SetControlEnabling(bool enable)
		{
			// Only direct children are set; controls nested inside them are not touched one by
			// one.
			foreach (Control ctrl in Controls)
			{
				ctrl.Enabled = enable;
			}
		}

		#endregion


		#region Properties

		protected bool active = true;

		public virtual void SetActiveStatus(bool active)
		{
			this.active = active;
			this.SetControlEnabling(active);
			// A page made with the parameterless constructor has no wizard until SetWizard runs,
			// so the list refresh is skipped in that case.
			if (wizard != null)
				this.wizard.UpdatePageList();
		}

		public bool Active
		{
			get { return this.active; }
		}

		private string headerTitle;

		public string HeaderTitle
		{
			get { return headerTitle; }
			set { headerTitle = value; }
		}

		private string headerText;

		public string HeaderText
		{
			get { return headerText; }
			set { headerText = value; }
		}

		public string ListViewItemText
		{
			get { return listViewItemName; }
			set { listViewItemName = value; }
		}

		protected WizardBase wizard;
		private string listViewItemName;
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.Name = "BasePage";
			this.Size = new System.Drawing.Size(546, 397);
			this.ResumeLayout(false);
		}
	}
}
