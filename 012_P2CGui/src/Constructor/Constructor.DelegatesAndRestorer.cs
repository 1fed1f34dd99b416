/*
 * Declares delegate signatures and a handler that strips line breaks from the first tooltip item.
 * It also runs a modal waiting dialog while the command pipe reconnects. The nested
 * BranchesRestorer opens a list of branched URLs through one navigator each, collects the
 * resulting nodes as they complete and, when the last one reports, hands them to the explorer tree
 * in the original list order. Two static values hold a list of type names and a pattern for search
 * URLs.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using dorlafen.Interfaces.CaseDB;
using CommanderControlLib.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using P2CDatabase;
using P2CModel;
using P2CModel.Model;
using P2CModel.Utils;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CTypes;
using UtilsLib.Generic;
using UtilsLib.Utills;
using CommanderControlLib;
using RennoVia.Controls;

namespace P2CGui.Constructor {
    public partial class Constructor {
        private delegate void CaseChangedDelegate(Case newCase, CaseDelegate caseChangeFinished);

        public delegate void ViewerDelegate();

        public delegate void CheckCaseHasIndexedFilesRunDelegate(HasIndexedFilesResultDelegate del);

        /// <summary>
        /// Only the first tooltip item is changed, and only after every level of SuperTip has been
        /// checked for null or empty. Any exception goes to ProcessException so it does not escape
        /// the tooltip controller's event.
        /// </summary>
        private void DefaultController_BeforeShow(object sender, ToolTipControllerShowEventArgs e) {
            try {
                if (e.SuperTip != null && e.SuperTip.Items != null && e.SuperTip.Items.Count > 0 && e.SuperTip.Items[0] != null) {
                    ToolTipItem ttip = e.SuperTip.Items[0] as ToolTipItem;
                    ttip.Text = ttip.Text.Replace(Environment.NewLine, "");
                }
            } catch (Exception ex) {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// ShowDialog blocks until the dialog closes while the WaitingForm runs RefreshThreadRun
        /// with obj. Clearing waitingForm afterwards makes CloseStartPipeLoadingDialog do nothing
        /// once the dialog is gone.
        /// </summary>
        private void DoStartPipeLoadingDialog(object obj) {
            waitingForm = new WaitingForm(new ParameterizedThreadStart(RefreshThreadRun), obj);
            waitingForm.Message = Common.ResourceManager.GetMessage("PipeConnectionDisconnected");
            waitingForm.ShowDialog(parentForm);
            waitingForm = null;
        }

        private void CloseStartPipeLoadingDialog() {
            if (waitingForm != null) waitingForm.SafeClose();
        }

        private void EnableParentForm() {
            parentForm.Enabled = true;
        }

        private delegate void SaveAsDelegate(string filepath);

        /// <summary>
        /// Opens a set of branched URLs concurrently and replays the resulting nodes into the
        /// explorer tree in list order, not completion order, then raises Finished.
        /// </summary>
        private class BranchesRestorer {
            private List<BranchedURL> branches = new List<BranchedURL>();

            private List<URLNavigator> navigators = new List<URLNavigator>();

            private List<INode> NodesList = new List<INode>();

            public BranchesRestorer(List<BranchedURL> URLs) {
                branches = URLs;
            }

            public void DoRun() {
                // The outer lock is held while every navigator is created and started, so a
                // completion handler on another thread waits until all are registered and cannot
                // see an empty list too early. The inner lock is reentrant on the same thread.
                lock (navigators) {
                    navigators.Clear();
                    // create a navigator for each url
                    foreach (BranchedURL url in branches) {
                        URLNavigator navigator = new URLNavigator();
                        navigator.NavigationComplete += navigator_NavigationComplete;
                        lock (navigators) {
                            navigators.Add(navigator);
                        }
                    }
                    // run navigators
                    for (int i = 0; i < branches.Count; i++) {
                        // navigators[i] belongs to branches[i] because both lists were filled in
                        // the same order.
                        navigators[i].OpenURL(branches[i].URL);
                    }
                }
            }

            public delegate void BranchesRestorerDelegate(BranchesRestorer restorer);

            public event BranchesRestorerDelegate Finished;

            /// <summary>
            /// Each completion removes its navigator and keeps a non-null node. Branches whose
            /// navigation returned null get no OnBranchTree call. For example, branches A, B, C
            /// completing as C, A, B give NodesList [C, A, B], yet OnBranchTree is called for A, B,
            /// C with each branch's Id and ParentId. Finished is raised while the lock is still
            /// held.
            /// </summary>
            private void navigator_NavigationComplete(URLNavigator navigator, INode node) {
                try {
                    lock (navigators) {
                        navigators.Remove(navigator);
                        if (node != null) {
                            NodesList.Add(node);
                        }
                        // if last navigator
                        if (navigators.Count == 0) {
                            // sort into initial sequence
                            foreach (BranchedURL url in branches) {
                                foreach (INode nd in NodesList) {
                                    // The first collected node with a matching URL is used, so two
                                    // branches with the same URL both map to that one node.
                                    if (nd.URL == url.URL) {
                                        Common.ExplorerManager.OnBranchTree(nd, url.Id, url.ParentId);
                                        break;
                                    }
                                }
                            }
                            if (Finished != null) Finished(this);
                        }
                    }
                } catch (Exception e) {
                    Common.ExplorerManager.OnProcessException(e);
                }
            }
        }

        private delegate void ShowPipeWarningMessageDelegate(ObjectRef<bool> doContinue);

        private delegate void InvProcessPipeArgumentsDelegate();

        private static List<string> acquirableTypes = new List<string>() { "FS", "NEMX", "Acquirable", "IECache", "FirefoxCache" };

        private static Regex searchUrlRegex = new Regex("^p2c://\\*search&id=(\\d+)&page=(\\d+)&items=(\\d+)$");

        public delegate void HasIndexedFilesResultDelegate(bool hasIndexedFiles);

        private delegate void CaseNavigationDelegate(string casePathToOpen, string url);

        private delegate void IndexingUpdateDelegate();

        private delegate void URLRefreshDelegate(List<KeyValuePair<string, CommanderControlLib.Views.DocumentContainer>> URLs, ThreadStart afterRefresh);
    }

}
