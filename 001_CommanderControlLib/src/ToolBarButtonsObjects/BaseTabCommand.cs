using System;
using System.Linq;
using DevExpress.XtraBars.Ribbon;
using System.Windows.Forms;
using P2CModel.Model;
using System.Drawing;
using DevExpress.XtraEditors;

namespace CommanderControlLib.ToolBarButtonsObjects
{
	/// <summary>
	/// Backstage tab counterpart of BaseCommand. It holds the tab caption, image and content
	/// control, plus an enabled state that bound tab items follow.
	/// </summary>
	public class BaseTabCommand
	{
        private bool enabled = true;
      
        /// <summary>
        /// It subscribes to ActiveCaseChangedGUI without ever unsubscribing. The tab name is always
        /// looked up as a resource key and has no fallback to the raw key.
        /// </summary>
        public BaseTabCommand(string tabName, string tabImagePath, XtraUserControl control, bool enabled)
        {
            Common.ExplorerManager.ActiveCaseChangedGUI += new CaseDelegate(OnActiveCaseChanged);
            this.enabled = enabled;
            this.TabName = Common.ResourceManager.GetHeader(tabName);
            if (!String.IsNullOrEmpty(tabImagePath))
            {
                this.Image = Common.ImageKeeper.GetImage(tabImagePath);
            }

            this.Control = control;
        }

        /// <summary>
        /// Name of custom tab on Backstage page.
        /// </summary>
        public string TabName { get; private set; }

        /// <summary>
        /// Image on the backstag page
        /// </summary>
        public Image Image { get; private set; }

        /// <summary>
        /// Control from the Backstage custom page
        /// </summary>
        public XtraUserControl Control { get; private set; }

        /// <summary>
        /// State of the button. Set this property if you want to change btn state manually.
        /// Changing of the state will change enabled property of the BackstageViewItem
        /// </summary>
        public virtual bool Enabled
        {
            get
            {
                return this.enabled;
            }
            // The change event fires only on an actual transition, which avoids redundant updates
            // to the BackstageViewItem.
            protected set
            {
                if (this.enabled != value)
                {
                    this.enabled = value;
                    this.OnRibbonPropertyChanged(value);
                }
            }
        }

        public event RibbonPropertyChangedDelegate RibbonPropertyChanged;

        protected virtual void OnActiveCaseChanged(P2CModel.Model.Case _case)
        {
        }


        private void OnRibbonPropertyChanged(bool enable)
        {
            if (this.RibbonPropertyChanged != null)
            {
                this.RibbonPropertyChanged(enable);
            }
        }
	}
}
