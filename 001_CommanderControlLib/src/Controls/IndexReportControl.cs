using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommanderControlLib.Forms;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;
using P2CModel.Nodes.Types;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Document that queries the case's index: files by name, MD5, type groups, dates and
    /// attributes (each attribute required, excluded or ignored); the files found are listed by
    /// its query control. Given a storage, only files inside it are listed.
    /// </summary>
    public class IndexReportControl : UserControl, IDocumentContent
    {
        private static readonly int[] attributeBits = { 0x20, 0x800, 0x10, 0x4000, 0x2, 0x2000, 0x1000, 0x1, 0x400, 0x200, 0x4, 0x100 };
        private static readonly string[] attributeNames = { "Archive", "Compressed", "Directory", "Encrypted", "Hidden", "NotContentIndexed", "Offline", "ReadOnly", "ReparsePoint", "SparseFile", "System", "Temporary" };

        protected TabControl tabControl = new TabControl();
        protected Panel panelTop = new Panel();
        protected Panel panelSizeBtn = new Panel();
        protected Panel panelQueryControl = new Panel();
        protected Button buttonBrowseTypes = new Button();
        protected Button buttonSize = new Button();
        protected HintTextBox textBoxFilename = new HintTextBox();
        protected HintTextBox textBoxMD5 = new HintTextBox();
        protected IndexQueryControl indexQueryControl;
        protected List<int> resourceIds;

        private readonly StorageNode storageNodeToFilter;
        private readonly TextBox textBoxTypes = new TextBox();
        private readonly CheckBox checkBoxInvalidExtension = new CheckBox();
        private readonly List<CheckBox> attributeBoxes = new List<CheckBox>();
        private readonly DateTimePicker[] dates = new DateTimePicker[6];
        private List<int> groupIds;
        private bool allTypes = true;

        public IndexReportControl() : this(null)
        {
        }

        public IndexReportControl(StorageNode storageNodeToFilter)
        {
            this.storageNodeToFilter = storageNodeToFilter;
            Text = Common.ResourceManager.GetHeader("IndexReportControl.Title");
            Dock = DockStyle.Fill;
            indexQueryControl = new IndexQueryControl(BuildParams, Accept);

            TabPage common = AddTab("tabPageCommon");
            AddLabel(common, "labelFilename", 8);
            Place(common, textBoxFilename, 8);
            AddLabel(common, "labelMD5", 34);
            Place(common, textBoxMD5, 34);
            AddLabel(common, "labelTypes", 60);
            Place(common, textBoxTypes, 60);
            textBoxTypes.ReadOnly = true;
            textBoxTypes.Width -= 90;
            buttonBrowseTypes.Text = Common.ResourceManager.GetHeader("IndexReportControl.buttonBrowse");
            buttonBrowseTypes.Bounds = new Rectangle(textBoxTypes.Right + 6, 58, 84, 24);
            buttonBrowseTypes.Click += OnBrowseTypesClick;
            common.Controls.Add(buttonBrowseTypes);
            checkBoxInvalidExtension.Text = Common.ResourceManager.GetHeader("IndexReportControl.checkBoxJustWithInvalidExtension");
            checkBoxInvalidExtension.Bounds = new Rectangle(8, 88, 400, 20);
            common.Controls.Add(checkBoxInvalidExtension);

            TabPage datesPage = AddTab("tabPageDates");
            string[] dateLabels = { "label_CreatedBetween", "label_ModifiedBetween", "label_AccessedBetween" };
            for (int i = 0; i < dates.Length; i++)
            {
                if (i % 2 == 0)
                    AddLabel(datesPage, dateLabels[i / 2], 8 + i / 2 * 26);
                dates[i] = new DateTimePicker();
                dates[i].ShowCheckBox = true;
                dates[i].Checked = false;
                dates[i].Bounds = new Rectangle(150 + i % 2 * 210, 8 + i / 2 * 26, 200, 20);
                datesPage.Controls.Add(dates[i]);
            }

            TabPage attributes = AddTab("tabPageAttributes");
            for (int i = 0; i < attributeNames.Length; i++)
            {
                CheckBox box = new CheckBox();
                box.ThreeState = true;
                box.CheckState = CheckState.Indeterminate;
                box.Text = Common.ResourceManager.GetHeader("IndexReportControl.cba_" + attributeNames[i]);
                box.Bounds = new Rectangle(8 + i % 3 * 180, 8 + i / 3 * 24, 175, 20);
                attributes.Controls.Add(box);
                attributeBoxes.Add(box);
            }

            tabControl.Dock = DockStyle.Fill;
            panelTop.Dock = DockStyle.Top;
            panelTop.Height = 150;
            panelTop.Controls.Add(tabControl);
            panelSizeBtn.Size = new Size(24, 24);
            panelSizeBtn.Visible = false;
            buttonSize.Dock = DockStyle.Fill;
            panelSizeBtn.Controls.Add(buttonSize);
            indexQueryControl.Dock = DockStyle.Fill;
            panelQueryControl.Dock = DockStyle.Fill;
            panelQueryControl.Controls.Add(indexQueryControl);
            panelQueryControl.Controls.Add(panelSizeBtn);
            panelSizeBtn.BringToFront();
            Controls.Add(panelQueryControl);
            Controls.Add(panelTop);
        }

        private TabPage AddTab(string titleKey)
        {
            TabPage page = new TabPage(Common.ResourceManager.GetHeader("IndexReportControl." + titleKey));
            tabControl.TabPages.Add(page);
            return page;
        }

        private static void AddLabel(TabPage page, string titleKey, int top)
        {
            Label label = new Label();
            label.Text = Common.ResourceManager.GetHeader("IndexReportControl." + titleKey);
            label.Bounds = new Rectangle(8, top + 3, 140, 20);
            page.Controls.Add(label);
        }

        private static void Place(TabPage page, Control control, int top)
        {
            control.Bounds = new Rectangle(150, top, 400, 20);
            page.Controls.Add(control);
        }

        /// <summary>
        /// The query's conditions as set in the tabs.
        /// </summary>
        private IndexReportParams BuildParams()
        {
            IndexReportParams param = new IndexReportParams();
            param.Filename = textBoxFilename.Text.Length > 0 ? textBoxFilename.Text : null;
            param.MD5 = textBoxMD5.Text.Length > 0 ? textBoxMD5.Text.Trim() : null;
            param.Groups = allTypes ? null : groupIds;
            param.CreationTimeFrom = Date(dates[0]);
            param.CreationTimeTo = Date(dates[1]);
            param.LastModificationTimeFrom = Date(dates[2]);
            param.LastModificationTimeTo = Date(dates[3]);
            param.LastAccessTimeFrom = Date(dates[4]);
            param.LastAccessTimeTo = Date(dates[5]);
            for (int i = 0; i < attributeBoxes.Count; i++)
                if (attributeBoxes[i].CheckState == CheckState.Checked)
                    param.AcceptFileAttributes |= attributeBits[i];
                else if (attributeBoxes[i].CheckState == CheckState.Unchecked)
                    param.DenyFileAttributes |= attributeBits[i];
            param.JustWithInvalidExtension = checkBoxInvalidExtension.Checked;
            param.ResourceIdsToFilter = resourceIds;
            return param;
        }

        private static DateTime? Date(DateTimePicker picker)
        {
            return picker.Checked ? picker.Value : (DateTime?)null;
        }

        private bool Accept(IndexResultData result)
        {
            return storageNodeToFilter == null || (result.URL != null && result.URL.StartsWith(storageNodeToFilter.URL, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Limits the query to the type groups ids (named names).
        /// </summary>
        protected void SetTypesGroups(string names, List<int> ids)
        {
            textBoxTypes.Text = names;
            groupIds = ids;
            allTypes = false;
        }

        /// <summary>
        /// With all set, files of every type are found, whatever groups are set.
        /// </summary>
        protected void SetCheckedAll(bool all)
        {
            allTypes = all;
        }

        private void OnBrowseTypesClick(object sender, EventArgs e)
        {
            try
            {
                Case activeCase;
                Common.Model.GetActiveCaseThrow(out activeCase);
                using (SearchBrowseForm form = new SearchBrowseForm(activeCase.TypesRootNode, false))
                {
                    if (form.ShowDialog(this) != DialogResult.OK)
                        return;
                    List<string> names = new List<string>();
                    List<int> ids = new List<int>();
                    foreach (INode node in form.SelectedNodes)
                    {
                        TypesGroupNode group = node as TypesGroupNode;
                        if (group != null)
                        {
                            names.Add(group.Name);
                            ids.Add(group.Id);
                        }
                    }
                    SetTypesGroups(string.Join("; ", names.ToArray()), ids);
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Stops the query before the document goes.
        /// </summary>
        protected void FormClosingActions()
        {
            indexQueryControl.StopQueryIfWaiting();
        }

        public void CloseDocument()
        {
            FormClosingActions();
        }
    }
}
