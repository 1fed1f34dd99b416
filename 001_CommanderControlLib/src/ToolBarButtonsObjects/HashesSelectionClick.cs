/*
 * Base for hash-database commands, where each subclass names one HashesAction. The enabled state
 * and context-menu visibility are derived from that action in two places. On node selection they
 * depend on the kind of node selected and on whether a default NIST database path is configured.
 * On case or hash-database changes they depend on whether a case is open and what it has attached.
 * A click passes the action to the explorer manager regardless of which node is selected.
 */
using System;
using CommanderControlLib.Controls;
using CommanderControlLib.NodeControls;
using CommanderControlLib.NodeControls.SelectProcessors;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using P2CModel.Model;
using P2CModel.Nodes;
using P2CModel.Nodes.Hashes;
using P2CModel.NodesLogic;
using System.Windows.Forms;


namespace CommanderControlLib.ToolBarButtonsObjects
{
    public abstract class HashesSelectionClick : SingleSelectionCommand
    {
        private HashesAction hashesAction;



        /// <summary>
        /// Called once from the constructor after the base constructors have subscribed to events,
        /// so the action is fixed for the life of the command.
        /// </summary>
        protected abstract HashesAction GetHashesAction();

        public HashesSelectionClick(string caption, string imagePath, bool btnState, bool needShowInContextMenu)
            : this(caption, imagePath, btnState, needShowInContextMenu, RibbonItemStyles.Large)
        {
        }

        public HashesSelectionClick(string caption, string imagePath, bool btnState)
            : this(caption, imagePath, btnState, true, RibbonItemStyles.Large)
        {
        }

        public HashesSelectionClick(string caption, string imagePath, bool btnState, bool needShowInContextMenu, RibbonItemStyles style)
            : base(caption, imagePath, btnState, needShowInContextMenu, style)
        {
            // The model's hash-database notifications and active-case changes both run
            // OnUpdateHashesDatabase.
            P2CModel.Model.Model.MainModel.UpdateHashesDatabase += new UpdateHashesDatabaseDelegate(this.OnUpdateHashesDatabase);
            this.hashesAction = this.GetHashesAction();
        }


        protected override void OnActiveCaseChanged(P2CModel.Model.Case _case)
        {
            OnUpdateHashesDatabase(_case);
        }

        protected override void OnSingleSelectionClick(P2CModel.NodesLogic.INode node)
        {
            try
            {
                Common.ExplorerManager.OnHashesActionClick(this.hashesAction);
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        protected override void OnNodeSelectedImpl(INode node)
        {
            try
            {
                switch (this.hashesAction)
                {
                    case HashesAction.DetachHashDatabase:
                        // The chained assignment gives both properties the same value. Selecting a
                        // TablesRootNode enables the command and shows it in the context menu; any
                        // other node disables and hides it.
                        this.Enabled = this.NeedShowInContextMenu = node is TablesRootNode;
                        break;
                    case HashesAction.HashAddGroup:
                    case HashesAction.HashDeleteAllGroups:
                        this.Enabled = this.NeedShowInContextMenu = node is TablesRootNode;
                        break;
                    case HashesAction.HashAddMd5:
                    case HashesAction.HashDeleteGroup:
                        this.Enabled = this.NeedShowInContextMenu = node is TableNode;
                        break;
                    case HashesAction.HashRelink:
                        // Only visibility changes here, because the enabled state comes from
                        // OnUpdateHashesDatabase. The item therefore shows on a TablesRootNode
                        // only if relinking was already enabled for the case.
                        this.NeedShowInContextMenu = node is TablesRootNode && this.Enabled;
                        break;
                    case HashesAction.ImportDatabase:
                        // Import and update are complementary: with an empty default path only
                        // import is enabled, and with a non-empty path only update. Node selection
                        // does not check for an open case; OnUpdateHashesDatabase adds that check.
                        this.Enabled = Common.Config.DefaultNistDatabase.Path.Length == 0;
                        break;
                    case HashesAction.UpdateDatabase:
                        this.Enabled = Common.Config.DefaultNistDatabase.Path.Length != 0;
                        break;

                }
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Actions not listed in this switch keep their current enabled state.
        /// </summary>
        protected void OnUpdateHashesDatabase(P2CModel.Model.Case _case)
        {
            try
            {
                switch (this.hashesAction)
                {
                    case HashesAction.CreateNewDatabase:
                    case HashesAction.AttachNewDatabase:
                        this.Enabled = _case != null;
                        break;
                    case HashesAction.UpdateDatabase:
                        this.Enabled = _case != null && Common.Config.DefaultNistDatabase.Path.Length != 0;
                        break;
                    case HashesAction.ImportDatabase:
                        this.Enabled = _case != null && Common.Config.DefaultNistDatabase.Path.Length == 0;
                        break;
                    case HashesAction.HashRelink:
                        // Example: a case whose last MD5 index id is 12 and which has two attached
                        // hash sets enables relink, while an id of 0 or no attached sets disables
                        // it. The null check on the case comes first, so Provider is never read
                        // for a null case.
                        this.Enabled = _case != null && ((_case.Provider.LastIndexMD5Id() != 0) && _case.Provider.GetAttachedHashes().Count != 0);
                        break;
                }
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }
    }
}
