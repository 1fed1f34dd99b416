/*
 * A panel that shows one WizardPage at a time from its WizardPageCollection, docked to fill.
 * Setting SelectedIndex drives this: it empties the panel, raises PageChanging, stores the index,
 * adds the page at that index, then raises PageChanged. The collection's Cleared, Inserted and
 * Removed events, hooked up in Initialize, call back into these same steps so that the panel
 * follows some edits to the collection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using RennoVia.Controls.Common;

namespace RennoVia.Controls.WizardControl {
    public class WizardPageControl : Panel {
        private Container components;
        protected WizardPageCollection _wizardPages;
        protected int _selectedIndex = -1;

        public event EventHandler PageChanged;
        public event EventHandler PageChanging;

        public WizardPageControl(IContainer container) {
            container.Add(this);
            InitializeComponent();
            Initialize();
        }

        public WizardPageControl() {
            InitializeComponent();
            Initialize();
        }

        /// <summary>
        /// The handlers are attached only to the collection created here; a collection later
        /// assigned through WizardPages has none attached.
        /// </summary>
        private void Initialize() {
            _wizardPages = new WizardPageCollection();
            _wizardPages.Cleared += new CollectionClear(OnWizardCleared);
            _wizardPages.Inserted += new CollectionChange(OnWizardInserted);
            _wizardPages.Removed += new CollectionChange(OnWizardRemoved);
        }

        public WizardPage SelectedPage {
            get {
                if (SelectedIndex > _wizardPages.Count) {
                    return null;
                }
                return _wizardPages[SelectedIndex];
            }
            set { SelectedIndex = _wizardPages.IndexOf(value); }
        }

        public WizardPageCollection WizardPages {
            get { return _wizardPages; }
            set { _wizardPages = value; }
        }

        public int SelectedIndex {
            get { return _selectedIndex; }
            set {
                ClearPage();
                // Both events are skipped while the collection is empty, so the reset to -1 after
                // a clear raises neither.
                if (_wizardPages.Count != 0 && PageChanging != null) {
                    PageChanging(this, null);
                }
                _selectedIndex = value;
                SetPage();
                if (_wizardPages.Count != 0 && PageChanged != null) {
                    PageChanged(this, null);
                }
            }
        }

        private void ClearPage() {
            this.Controls.Clear();
        }

        private void SetPage() {
            if (SelectedPage != null) {
                // The page is sized and docked to the panel before it is added, so it fills the
                // panel at once.
                SelectedPage.Location = new Point(0, 0);
                SelectedPage.Size = this.Size;
                SelectedPage.Dock = DockStyle.Fill;
                this.Controls.Add(SelectedPage);
            }
        }

        protected void OnWizardCleared() {
            SelectedIndex = -1;
        }

        protected void OnWizardInserted(int index, object value) {
            // Only the insert that leaves exactly one page calls SetPage; later inserts leave the
            // panel as it is.
            if (_wizardPages.Count == 1) {
                SetPage();
            }
        }

        protected void OnWizardRemoved(int index, object value) {
            // Removing the page at the selected index empties the panel but leaves SelectedIndex
            // unchanged.
            if (SelectedIndex == index) {
                ClearPage();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This is the container that Dispose frees.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
        }
    }
}
