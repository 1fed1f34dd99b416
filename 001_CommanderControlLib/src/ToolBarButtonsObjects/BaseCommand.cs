/*
 * Base for ribbon and menu commands: it holds a button's caption, image, hint, enabled, checked
 * and visibility state, and lets UI items follow that state through change events. The constructor
 * resolves the caption, hint and description text through the resource manager and loads the
 * image. It also subscribes to case and viewer events on Common.ExplorerManager and routes them to
 * protected virtual hooks that subclasses override. Subclasses change state through the protected
 * setters of Enabled, CheckState, Visibility and Text, and those setters raise the matching public
 * event; wrapper items such as backstage buttons handle it to update themselves. Clicks and hot
 * keys both end in the virtual OnBtn_Click.
 */
using System;
using DevExpress.XtraBars.Ribbon;
using System.Windows.Forms;
using DevExpress.XtraBars;
using CommanderControlLib.NodeControls.SelectProcessors;
using P2CModel.Model;
using System.Drawing.Imaging;
using P2CModel.Nodes.Hashes;
using BraviDex;
using DevExpress.XtraEditors;
using P2CModel.NativeWrappers;
using UtilsLib;
using System.Security.Cryptography;
using CommanderControlLib.NodeControls;
using P2CModel.NodesLogic;
using P2CModel.Nodes;
using System.ComponentModel;
using System.Drawing;
using CommanderControlLib.Forms;

namespace CommanderControlLib.ToolBarButtonsObjects
{
    public class BaseCommand
    {
        /// <summary>
        /// Display caption; the constructor sets it together with the tooltip title, so both start
        /// with the same text.
        /// </summary>
        private string btnHeaderText;
        private Image btnImage;
        /// <summary>
        /// Backing value of Enabled, seeded from the constructor argument.
        /// </summary>
        private bool btnState;
        /// <summary>
        /// Backing value of CheckState; starts false.
        /// </summary>
        private bool btncheckState;
        /// <summary>
        /// Backing value of Visibility; no constructor sets it, so it starts at the enum's default
        /// value and no event fires until it is set to something different.
        /// </summary>
        private BarItemVisibility btnVisible;
        private RibbonItemStyles ribbonStyle;
        protected WaitingForm waitingForm;
        /// <summary>
        /// Set from the registration status once in the constructor; after that only the public
        /// setter changes it.
        /// </summary>
        public bool IsTrial { get; set; }
        public object Tag { get; set; }

        /// <summary>
        /// The shorter constructors fill in the omitted arguments with: show in context menu, show
        /// hints, and the Large ribbon style.
        /// </summary>
        public BaseCommand(string caption, string imagePath, bool btnState)
            : this(caption, imagePath, btnState, true, true, RibbonItemStyles.Large)
        {
        }

        public BaseCommand(string caption, string imagePath, bool btnState, bool needShowInContextMenu)
            : this(caption, imagePath, btnState, needShowInContextMenu, true, RibbonItemStyles.Large)
        {
        }

        public BaseCommand(string caption, string imagePath, bool btnState, bool needShowInContextMenu, bool showHint)
            : this(caption, imagePath, btnState, needShowInContextMenu, showHint, RibbonItemStyles.Large)
        {
        }

        public BaseCommand(string caption, string imagePath, bool btnState, bool needShowInContextMenu, RibbonItemStyles style)
            : this(caption, imagePath, btnState, needShowInContextMenu, true, style)
        {
        }
         
        /// <summary>
        /// Both default to true, but every constructor path ends in the full constructor, which
        /// overwrites them.
        /// </summary>
        private bool needShowInContextMenu = true;
        private bool showHint = true;
        /// <summary>
        /// Tooltip setup exposed through ToolTipSetupArgs; the constructor fills in its title and
        /// content.
        /// </summary>
        private DevExpress.Utils.SuperToolTipSetupArgs info = new DevExpress.Utils.SuperToolTipSetupArgs();

        /// <summary>
        /// Handlers are bound through virtual methods, so each derived override receives these
        /// events.
        /// </summary>
        public BaseCommand(string caption, string imagePath, bool btnState, bool needShowInContextMenu, bool showHint, RibbonItemStyles style)
        {
            // init events
            Common.ExplorerManager.ActiveCaseClosingGUI += new CaseDelegate(OnActiveCaseClosing);
            Common.ExplorerManager.ViewerFocusChange += new ViewerFocusChangeDelegate(OnViewerFocusChange);
            Common.ExplorerManager.ViewerTextChange += new ViewerTextChangeDelegate(OnViewerTextChange);
            Common.ExplorerManager.ViewerItemSelected += new ViewerItemSelectedDelegate(OnViewerItemSelected);
            Common.ExplorerManager.CaseDataChangedGUI += new CaseDelegate(OnCaseDataChanged);
            Common.ExplorerManager.ActiveCaseChangedGUI += new CaseDelegate(OnActiveCaseChanged);
            this.btnState = btnState;
            this.ribbonStyle = style;
            this.needShowInContextMenu = needShowInContextMenu;
            this.showHint = showHint;
            // The caption is itself the resource key, and the '.Hint' and '.Description' suffixes
            // select related strings. For example, caption "Copy" looks up "Copy", "Copy.Hint" and
            // "Copy.Description".
            string headerText = Common.ResourceManager.GetHeader(caption);

            // An empty header falls back to the raw caption, and the chosen text becomes both the
            // button caption and the tooltip title.
            btnHeaderText = info.Title.Text = headerText == "" ? caption : headerText;
            // The hint has no fallback, and neither has the description below: an empty lookup
            // result is kept as it is.
            info.Contents.Text = Common.ResourceManager.GetHeader(caption + ".Hint");

            // A null or empty path loads no image, which leaves Image null.
            if (!string.IsNullOrEmpty(imagePath))
            {
                btnImage = Common.ImageKeeper.GetImage(imagePath);
            }
            this.IsTrial = Common.CurrentRegistrationStatus == RegistrationStatus.Trial;
            description = Common.ResourceManager.GetHeader(caption + ".Description");
        }

        #region Events

        /// <summary>
        /// Each of these empty hooks is attached to an ExplorerManager event in the constructor and
        /// does nothing unless a subclass overrides it.
        /// </summary>
        protected virtual void OnViewerFocusChange(SelectViewerMenu viewerType, bool isFocused, object obj)
        {
        }

        protected virtual void OnViewerTextChange(SelectViewerMenu viewerType, bool isEnabel)
        {
        }

        protected virtual void OnViewerItemSelected(SelectViewerMenu viewerType, int countItemSelected)
        {
        }

        /// <summary>
        /// The protected setters raise these events only when the value actually changes.
        /// PropertyTextChanged is the exception: Text raises it on every set.
        /// </summary>
        public event RibbonPropertyChangedDelegate RibbonPropertyChanged;

        public event CheckStateChangedDelegate CheckStateChanged;

        public event RibbonVisiblePropertyChangedDelegate RibbonVisiblePropertyChanged;

        public event PropertyTextChangedDelegate PropertyTextChanged;

        protected virtual void OnCaseDataChanged(P2CModel.Model.Case _case)
        {
        }

        protected virtual void OnActiveCaseChanged(P2CModel.Model.Case _case)
        {
        }

        /// <summary>
        /// Hook this event only for specified control.
        /// </summary>
        public virtual void Hook()
        {
        }

        /// <summary>
        /// Unhook this event only for specified control.
        /// </summary>
        public virtual void Unhook()
        {
        }

        /// <summary>
        /// Both ClickFunction and OnHotKeyPressed lead here. The hot-key path passes a null sender
        /// and null args, so overrides must not depend on them.
        /// </summary>
        protected virtual void OnBtn_Click(object sender, EventArgs e)
        {
        }

        #endregion


        public bool CheckState
        {
            get
            {
                return this.btncheckState;
            }
            // Raises CheckStateChanged only when the value differs, so setting the same state
            // again stays silent.
            protected set
            {
                if (this.btncheckState != value)
                {
                    this.btncheckState = value;
                    this.OnCheckStateChanged(value);
                }
            }
        }

        /// <summary>
        /// Closing the active case disables the button; an override replaces this behaviour unless
        /// it calls base.
        /// </summary>
        protected virtual void OnActiveCaseClosing(P2CModel.Model.Case activeCase)
        {
            this.Enabled = false;
        }

        public DevExpress.Utils.SuperToolTipSetupArgs ToolTipSetupArgs
        {
            get
            {
                return this.info;
            }
        }

        public string Text
        {
            get
            {
                return this.btnHeaderText;
            }
            // The value is treated as a resource key and resolved again; unlike in the
            // constructor, an empty lookup result is not replaced by the key. Listeners are
            // notified even when the text is unchanged.
            protected set
            {
                this.btnHeaderText = Common.ResourceManager.GetHeader(value);
                this.OnPropertyTextChanged(this.btnHeaderText);
            }
        }


        /// <summary>
        /// Builds a new delegate on each read, bound to the virtual OnBtn_Click, so UI items invoke
        /// the most-derived click handler.
        /// </summary>
        public EventHandler ClickFunction
        {
            get
            {
                return new EventHandler(this.OnBtn_Click);
            }
        }


        public virtual bool Enabled
        {
            get
            {
                return this.btnState;
            }
            // Raises RibbonPropertyChanged only on an actual change; ribbon and backstage items
            // handle that event to mirror the state.
            protected set
            {
                if (this.btnState != value)
                {
                    this.btnState = value;
                    this.OnRibbonPropertyChanged(value);
                }
            }
        }

        public virtual BarItemVisibility Visibility
        {
            get
            {
                return this.btnVisible;
            }
            // Raises RibbonVisiblePropertyChanged only on an actual change.
            protected set
            {
                if (this.btnVisible != value)
                {
                    this.btnVisible = value;
                    this.OnRibbonVisiblePropertyChanged(value);
                }
            }
        }


        public Image Image
        {
            get
            {
                return this.btnImage;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
        }

        public bool NeedShowInContextMenu
        {
            get
            {
                return this.needShowInContextMenu;
            }
            // Unlike the other protected setters, this one raises no event.
            protected set
            {
                this.needShowInContextMenu = value;
            }
        }

        public RibbonItemStyles Style
        {
            get
            {
                return this.ribbonStyle;
            }
        }

        public bool ShowHints
        {
            get
            {
                return this.showHint;
            }
        }

        /// <summary>
        /// Set once in the constructor from the '.Description' resource.
        /// </summary>
        private string description;

        /// <summary>
        /// Lets a hot key act like a click, but only while the command is enabled. Any exception
        /// goes to the manager's exception handler instead of escaping.
        /// </summary>
        protected virtual void OnHotKeyPressed()
        {
            try
            {
                if (Enabled)
                {
                    this.OnBtn_Click(null, null);
                }
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Each of these raisers does nothing when no handler is subscribed.
        /// </summary>
        private void OnRibbonPropertyChanged(bool enable)
        {
            if (this.RibbonPropertyChanged != null)
            {
                this.RibbonPropertyChanged(enable);
            }
        }

        private void OnCheckStateChanged(bool isCheck)
        {
            if (this.CheckStateChanged != null)
            {
                this.CheckStateChanged(isCheck);
            }
        }

        private void OnRibbonVisiblePropertyChanged(BarItemVisibility visibility)
        {
            if (this.RibbonVisiblePropertyChanged != null)
            {
                this.RibbonVisiblePropertyChanged(visibility);
            }
        }

        private void OnPropertyTextChanged(string text)
        {
            if (this.PropertyTextChanged != null)
            {
                this.PropertyTextChanged(text);
            }
        }
    }

}
