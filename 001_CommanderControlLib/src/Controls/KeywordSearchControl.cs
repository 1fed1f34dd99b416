/*
 * Keyword search panel built on SearchControlBase that offers every SearchTabType value as a
 * search tab. It refuses to start a search when the search string is shorter than three
 * characters, or when the task pool reports a clear-index task in progress. Each refusal shows a
 * warning box and skips the base start logic. On Load it moves focus to the search-what field of
 * each StKeywordCommon tab.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CommanderControlLib.Controls.Search;
using CommanderControlLib.Controls.Search.Tabs;
using CommanderControlLib.Managers;

using static CommanderControlLib.Common;
namespace CommanderControlLib.Controls
{
    public class KeywordSearchControl : SearchControlBase
    {
        private IContainer components;

        public KeywordSearchControl(DocumentTabManager documentTabManager)
            : base(documentTabManager)
        {
        }

        protected override Array GetSearchTabTypes()
        {
            // Returns all SearchTabType values, so a member added to the enum is included without
            // changing this method.
            return Enum.GetValues(typeof (SearchTabType));
        }

        public override void StartSearch()
        {
            string searchString = activeSearchProcessor.SearchInfo.SearchString;
            // For example, "ab" (length 2) shows the warning and returns, while "abc" goes on to
            // base.StartSearch.
            if (searchString.Length < 3)
            {
                string message = ResourceManager.GetMessage("KeywordSearchFailedCauseMinSymbolLen");
                MessageBox.Show(message, ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            base.StartSearch();
        }

        protected override bool CanStart()
        {
            bool canStart = base.CanStart();
            // The clear-index check runs only when the base already allows a start, so this
            // warning never appears after the base has refused.
            if (canStart && Model.TaskPool.CheckClearIndexInProgess())
            {
                string message = ResourceManager.GetMessage("SearchFailedCauseClearIndexTaskHasStarted");
                MessageBox.Show(message, ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                canStart = false;
            }
            return canStart;
        }

        public override string ImageName
        {
            get { return "index_view"; }
        }

        public override string ControlTitle
        {
            get { return Model.ResourceManager.GetHeader("KeywordSearchControl.Title"); }
        }

        public override string BrowseFormTitle
        {
            get { return ResourceManager.GetHeader("SearchBrowseForm.Title"); }
        }

        public override string LabelResultTitle
        {
            get { return Model.ResourceManager.GetHeader("KeywordSearchControl.labelResults"); }
        }

        /// <summary>
        /// Runs on the Load event, as wired in InitializeComponent. Tabs that are not
        /// StKeywordCommon are skipped, and any exception is reported through ExplorerManager
        /// instead of escaping the event.
        /// </summary>
        private void KeywordSearchControl_Shown(object sender, EventArgs e)
        {
            try
            {
                foreach (ISearchTab searchTab in searchTabs.SearchTabList)
                {
                    if (searchTab is StKeywordCommon)
                    {
                        ((StKeywordCommon) searchTab).SetSearchWhatInFocus();
                    }
                }
            }
            catch (Exception ex)
            {
                ExplorerManager.OnProcessException(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit dispose, and base.Dispose is
            // called in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // 
            // KeywordSearchControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(383, 192);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "KeywordSearchControl";
            this.Load += new System.EventHandler(this.KeywordSearchControl_Shown);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
