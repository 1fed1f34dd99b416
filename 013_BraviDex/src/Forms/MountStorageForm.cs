using System;
using System.Windows.Forms;
using dorlafen.Controls.Forms;
using mm.GUI;

namespace BraviDex.Forms
{
    /// <summary>
    /// This is the main MountStorageForm class designed to all mount manager operations and viewing the 
    /// currently mounted disks, the data records for each mounted disk as either a section or as a
    /// container object module.
    /// </summary>
    public class MountStorageForm : ContainerForm
    {
        private MountManagerLoader loader;
        #region menus
        /// <summary>
        /// Each inner array is one top-level menu: the first entry is the menu title, the rest are
        /// its items, and "-" marks a separator.
        /// </summary>
        private static readonly string[][] menus = new[]
        {
            new[]
            {
                "File", 
                "Mount...", 
                "Unmount",
                "Unmount All",
                "-",
                "Exit"
            },
            new[]
            {
                "View",
                "Columns",
                "Columns Grouping",
                "Fit Grid",
                "-",
                "Mounted Disk Viewer",
                "Refresh Disk Viewer",
                "Read Log...",
                "Auto Run Enable"
            }
        };
        #endregion


        #region constructor & destructor
        /// <summary>
        /// Constructor for the MountStorageForm class to construct the MountManagerLoader view class.
        /// and to initialize the form menus.
        /// </summary>
        public MountStorageForm() : base("p2c", "P2 Commander Mount Manager Form", false)
        {            
            // Menus must be built before the loader is created, since the loader receives this
            // form and may expect the menu template to exist.
            InitMenuTemplate(menus);
            loader = new MountManagerLoader(this, true);
            this.Load += MountStorageForm_Load;
            this.FormClosed += MountStorageForm_FormClosed;
        }
        #endregion
       
        #region events
        /// <summary>
        /// The backing delegate is kept explicitly so ProcessCmdKey can test for subscribers and
        /// invoke it directly.
        /// </summary>
        private EventHandler openHelp;
        /// <summary>
        /// When the MountStorageForm is in focus, and the F1 key is depressed, this event
        /// is launched if it is subscribed to.
        /// </summary>
        public event EventHandler OpenHelp
        {
            add { openHelp += value; }
            remove { openHelp -= value; }
        }

        /// <summary>
        /// When the MountStorageForm is loaded, for the first time, the main loader class
        /// OpenView() is called to start the opening process from the fully MVC loaded viewer class.
        /// </summary>
        private void MountStorageForm_Load(object sender, EventArgs e)
        {
            // The view is opened on Load rather than in the constructor, so the loader works with
            // a form whose handle and controls already exist.
            loader.OpenView();                        
        }

        /// <summary>
        /// When the Form is closed this event-handler unsubscribes the form from its own
        /// Load and FormClosed events.
        /// </summary>
        private void MountStorageForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Load -= MountStorageForm_Load;
            this.FormClosed -= MountStorageForm_FormClosed;
        }
        #endregion   

        /// <summary>
        /// This virtual ProcessCmdKey method processes keystroke from the form that could be 
        /// considered a shortcut that we need to handle, as 'F1' for example 
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // With no subscriber the F1 press only goes to the base handler; the null check keeps
            // an empty invocation list from throwing.
            if (keyData == Keys.F1 && openHelp != null)
            {
                openHelp(this, new EventArgs());
            }
            // F1 is still passed to the base handler after OpenHelp is raised, so the key is never
            // swallowed here and the base class decides whether it counts as handled.
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
