/*
 * A settings tab for registry searches, built from fifteen checkboxes: three choose where to look
 * (key names, value names, value data) and twelve choose which registry value types to include.
 * The constructor lays out the controls, gathers the checkboxes into one array, hooks their events
 * and then loads captions from resources. Any checkbox change raises ParamChanged, and releasing
 * Return on a checkbox raises EnterPressed. GetData and SetData copy the fifteen flags between the
 * checkboxes and SearchInfo.RegSearchParams. HasChanges compares the current flags with those in
 * Common.Config.SearchParameters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using P2CModel.Tasks.Helpers;
using System.Linq;

namespace CommanderControlLib.Controls.Search.Tabs {

    public partial class StRegistryData : UserControl, ISearchTab {

        /// <summary>
        /// Prefix passed with the controls to Generic.GetHeaderFromResources, and joined with
        /// "tabName" to fetch this tab's caption.
        /// </summary>
        static string headerResourcesPrefix = @"SrhCtl.StRegistryData.";

        /// <summary>
        /// Every checkbox on the tab, in the order Hook and header loading walk them; it stays null
        /// until InitControls runs.
        /// </summary>
        CheckBox[] allCheckBoxes;

        // Events
        public event ParamChangedDelegate ParamChanged;
        public event EnterPressedDelegate EnterPressed;

        // Data Members
        protected string tabName;

        // Methods

        /// <summary>
        /// По сути - конструктор
        /// </summary>
        public StRegistryData() {
            InitializeComponent();
            // Must follow InitializeComponent, because InitControls reads the checkbox and group
            // box fields that InitializeComponent creates.
            InitControls();
        }

        private void InitControls() {
            tabName = Common.Model.ResourceManager.GetHeader(headerResourcesPrefix + "tabName");
            allCheckBoxes = new CheckBox[] { chkKeyNames, chkValueNames, chkValueData, chkRegSz, chkRegExpandSz, chkRegMultiSz, chkRegLink, chkRegDword, chkRegDwordBigEndian, chkRegQword, chkRegNone, chkRegBinary, chkRegResourceList,
                chkRegFullResourceDescriptor, chkRegResourceReqList };
            // Hook iterates allCheckBoxes, so the array has to be built first.
            Hook();
            List<Control> toDig = new List<Control>();
            toDig.AddRange(allCheckBoxes);
            // The group boxes get captions from resources as well, but they are never hooked, so
            // they raise no events.
            toDig.AddRange(new Control[]{gbSearchIn, gbStringValueTypes, gbDwordValueTypes, gbOtherValueTypes});
            Generic.GetHeaderFromResources(headerResourcesPrefix, toDig.ToArray());
        }

        private void Hook() {
            foreach (CheckBox cb in allCheckBoxes) {
                cb.CheckStateChanged += new EventHandler(AllControls_StateChanged);
                cb.KeyUp += new KeyEventHandler(Controls_KeyUp);
            }

        }

        /// <summary>
        /// Shared handler for every checkbox; the caller is passed on as the event's caller so
        /// listeners can tell which box changed.
        /// </summary>
        private void AllControls_StateChanged(object sender, EventArgs e) {
            try {
                Control c = sender as Control;
                if (c != null) {
                    object defPropVal = Generic.GetValOfDefaultProperty(c);
                    // A null default-property value raises no event.
                    if (defPropVal != null) {
                        OnParamChanged(sender, defPropVal);
                    }
                }
            } catch (Exception ex) {
                // Exceptions are handed to the explorer manager instead of escaping the UI event.
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        protected void OnParamChanged(object caller, object newData) {
            if (ParamChanged != null) {
                ParamChanged(this, new OnParamChangedEventArgs(caller, newData));
            }
        }

        private void Controls_KeyUp(object sender, KeyEventArgs e) {
            try {
                // KeyData carries modifier flags, so only a bare Return matches; Shift+Return
                // gives Keys.Return | Keys.Shift and is ignored.
                if (e.KeyData == Keys.Return && EnterPressed != null) {
                    EnterPressed();
                }
            } catch (Exception ex) {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        #region SearchTabs Contract
        public SearchTabType TabType {
            get { return SearchTabType.RegistryData; }
        }

        public string TabName {
            get { return tabName; }
        }

        public bool IsDataValid(bool supressWarnings) {
            // Any combination of boxes is accepted, including none checked.
            return true;
        }

        /// <summary>
        /// No setup is needed; the processor argument is ignored.
        /// </summary>
        public void Setup(ISearchProcessor sp) {
        }

        /// <summary>
        /// Writes all fifteen checkbox states into si.RegSearchParams; the mapping must stay in
        /// step with SetData and HasChanges.
        /// </summary>
        public void GetData(ref SearchInfo si) {
            RegistrySearchParams srp = si.RegSearchParams;

            srp.SearchKeyNames = chkKeyNames.Checked;
            srp.SearchValueNames = chkValueNames.Checked;
            srp.SearchValueData = chkValueData.Checked;
            srp.SearchRegSz = chkRegSz.Checked;
            srp.SearchRegExpandSz = chkRegExpandSz.Checked;
            srp.SearchRegMultiSz = chkRegMultiSz.Checked;
            srp.SearchRegLink = chkRegLink.Checked;
            srp.SearchRegDword = chkRegDword.Checked;
            srp.SearchRegDwordBigEndian = chkRegDwordBigEndian.Checked;
            srp.SearchRegQword = chkRegQword.Checked;
            srp.SearchRegNone = chkRegNone.Checked;
            srp.SearchRegBinary = chkRegBinary.Checked;
            srp.SearchRegResList = chkRegResourceList.Checked;
            srp.SearchRegFullResDescr = chkRegFullResourceDescriptor.Checked;
            srp.SearchRegResReqList = chkRegResourceReqList.Checked;
        }

        /// <summary>
        /// Setting Checked to a different value raises CheckStateChanged, so loading data can fire
        /// ParamChanged once for each box that changes.
        /// </summary>
        public void SetData(SearchInfo si) {
            RegistrySearchParams srp = si.RegSearchParams;

            chkKeyNames.Checked = srp.SearchKeyNames;
            chkValueNames.Checked = srp.SearchValueNames;
            chkValueData.Checked = srp.SearchValueData;
            chkRegSz.Checked = srp.SearchRegSz;
            chkRegExpandSz.Checked = srp.SearchRegExpandSz;
            chkRegMultiSz.Checked = srp.SearchRegMultiSz;
            chkRegLink.Checked = srp.SearchRegLink;
            chkRegDword.Checked = srp.SearchRegDword;
            chkRegDwordBigEndian.Checked = srp.SearchRegDwordBigEndian;
            chkRegQword.Checked = srp.SearchRegQword;
            chkRegNone.Checked = srp.SearchRegNone;
            chkRegBinary.Checked = srp.SearchRegBinary;
            chkRegResourceList.Checked = srp.SearchRegResList;
            chkRegFullResourceDescriptor.Checked = srp.SearchRegFullResDescr;
            chkRegResourceReqList.Checked = srp.SearchRegResReqList;
        }

        /// <summary>
        /// A new SearchInfo serves only as scratch space for the comparison.
        /// </summary>
        public bool HasChanges() {
            SearchInfo si = new SearchInfo();
            return HasChanges(ref si);
        }

        /// <summary>
        /// Fills si with the current checkbox states as a side effect, then returns true on the
        /// first of the fifteen flags that differs from the saved configuration. For example, if
        /// only Binary was ticked since the last save, every earlier check matches and the Binary
        /// check returns true.
        /// </summary>
        public bool HasChanges(ref SearchInfo si) {
            SearchInfo origSi = Common.Config.SearchParameters;
            SearchInfo curSi = si;
            GetData(ref curSi);

            RegistrySearchParams cur = curSi.RegSearchParams;
            RegistrySearchParams orig = origSi.RegSearchParams;

            if (orig.SearchKeyNames != cur.SearchKeyNames) return true;
            if (orig.SearchValueNames != cur.SearchValueNames) return true;
            if (orig.SearchValueData != cur.SearchValueData) return true;
            if (orig.SearchRegSz != cur.SearchRegSz) return true;
            if (orig.SearchRegExpandSz != cur.SearchRegExpandSz) return true;
            if (orig.SearchRegMultiSz != cur.SearchRegMultiSz) return true;
            if (orig.SearchRegLink != cur.SearchRegLink) return true;
            if (orig.SearchRegDword != cur.SearchRegDword) return true;
            if (orig.SearchRegDwordBigEndian != cur.SearchRegDwordBigEndian) return true;
            if (orig.SearchRegQword != cur.SearchRegQword) return true;
            if (orig.SearchRegNone != cur.SearchRegNone) return true;
            if (orig.SearchRegBinary != cur.SearchRegBinary) return true;
            if (orig.SearchRegResList != cur.SearchRegResList) return true;
            if (orig.SearchRegFullResDescr != cur.SearchRegFullResDescr) return true;
            if (orig.SearchRegResReqList != cur.SearchRegResReqList) return true;
            return false;
        }

        public System.Type SearchParamType {
            // Tells callers which parameter class this tab edits inside SearchInfo.
            get { return typeof(RegistrySearchParams); }
        }
        #endregion
    }
}
