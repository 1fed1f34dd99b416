using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommanderControlLib.Forms;
using P2CModel.Model;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.PluginContexts;
using UtilsLib.Generic;

namespace CommanderControlLib.EventProcessors
{
    /// <summary>
    /// Answers the plugins' questions while evidence is mounted or read (mail database settings,
    /// image passwords, corrupted or encrypted bases, registry items that failed): with a dialog on
    /// the thread of parentForm, or, in passive mode (e.g. /noask), with the configured defaults
    /// and without asking.
    /// </summary>
    public class ContextParamsProcessor : IEventProcessor
    {
        private readonly Form parentForm;

        public ContextParamsProcessor(Form parentForm)
        {
            this.parentForm = parentForm;
        }

        /// <summary>
        /// While set, no question is shown to the user.
        /// </summary>
        public bool PassiveMode { get; set; }

        public void Hook()
        {
            Model m = Common.Model;
            m.GetEDBParams += Model_GetEDBParams;
            m.GetEDB2013Params += Model_GetEDB2013Params;
            m.GetNSFParams += Model_GetNSFParams;
            m.GetGroupWiseParams += Model_GetGroupWiseParams;
            m.GetPSTParams += Model_GetPSTParams;
            m.ShowCorruptedWarning += Model_ShowCorruptedWarning;
            m.BaseCorrupted += Model_BaseCorrupted;
            m.BaseEncrypted += Model_BaseEncrypted;
            m.GetImageParams += Model_GetImageParams;
            m.SkipAuditLog += Model_SkipAuditLog;
            m.WrongArchivePassword += Model_WrongArchivePassword;
            m.GetNTFSParams += Model_GetNTFSParams;
            m.NTFSLogFileChanged += Model_NTFSLogFileChanged;
            m.ApproveFailedItems += Model_ApproveFailedItems;
            m.GetSQLiteParams += Model_GetSQLiteParams;
            m.CommonBaseCorrupted += Model_CommonBaseCorrupted;
            m.GetTempFolder += Model_GetTempFolder;
        }

        public void Unhook()
        {
            Model m = Common.Model;
            m.GetEDBParams -= Model_GetEDBParams;
            m.GetEDB2013Params -= Model_GetEDB2013Params;
            m.GetNSFParams -= Model_GetNSFParams;
            m.GetGroupWiseParams -= Model_GetGroupWiseParams;
            m.GetPSTParams -= Model_GetPSTParams;
            m.ShowCorruptedWarning -= Model_ShowCorruptedWarning;
            m.BaseCorrupted -= Model_BaseCorrupted;
            m.BaseEncrypted -= Model_BaseEncrypted;
            m.GetImageParams -= Model_GetImageParams;
            m.SkipAuditLog -= Model_SkipAuditLog;
            m.WrongArchivePassword -= Model_WrongArchivePassword;
            m.GetNTFSParams -= Model_GetNTFSParams;
            m.NTFSLogFileChanged -= Model_NTFSLogFileChanged;
            m.ApproveFailedItems -= Model_ApproveFailedItems;
            m.GetSQLiteParams -= Model_GetSQLiteParams;
            m.CommonBaseCorrupted -= Model_CommonBaseCorrupted;
            m.GetTempFolder -= Model_GetTempFolder;
        }

        private void OnUiThread(MethodInvoker action)
        {
            try
            {
                if (parentForm.InvokeRequired)
                    parentForm.Invoke(action);
                else
                    action();
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private DialogResult Ask(string message, MessageBoxButtons buttons)
        {
            DialogResult result = DialogResult.None;
            OnUiThread(delegate
            {
                result = MessageBox.Show(parentForm, message, Common.ResourceManager.GetHeader("Warning"), buttons, MessageBoxIcon.Warning);
            });
            return result;
        }

        /// <summary>
        /// The defaults in passive mode; else the settings form, and null when it is cancelled.
        /// </summary>
        private T AskParams<T>(T param, string dbpath, IContext context) where T : class, NEMXContext.INEMXParams
        {
            if (PassiveMode)
                return param;
            T result = null;
            OnUiThread(delegate
            {
                using (NEMXDatabaseSettingsForm form = dbpath != null
                    ? new NEMXDatabaseSettingsForm(param, dbpath, context.UserContext)
                    : new NEMXDatabaseSettingsForm(param, context.UserContext))
                {
                    if (form.ShowDialog(parentForm) == DialogResult.OK)
                        result = param;
                }
            });
            return result;
        }

        private void Model_GetEDBParams(NEMXContext nemxContext, string dbpath, int version, out NEMXContext.EDBParams param)
        {
            NEMXSettings s = Common.Config.NEMXSettings;
            param = AskParams(new NEMXContext.EDBParams
            {
                rawMode = s.RawMode,
                skipPagesWithWrongCheckSup = s.EDBSkipPages,
                checkLogicalStructure = s.EDBCheckLogicalStructure,
                ignoreDatabaseSignature = s.EDBIgnoreSignature,
                messageRetrivingLimit = s.EDBMessLimit,
                messageRetrivingLimitValue = (long)s.EDBMessLimitValue,
                edbFilePath = dbpath,
                version = version
            }, dbpath, nemxContext);
        }

        private void Model_GetEDB2013Params(NEMXContext nemxContext, out NEMXContext.EDB2013Params param)
        {
            param = AskParams(new NEMXContext.EDB2013Params { rawMode = Common.Config.NEMXSettings.RawMode }, null, nemxContext);
        }

        private void Model_GetNSFParams(NEMXContext nemxContext, bool isNewNSF, bool encrypted, out NEMXContext.NSFParams param)
        {
            NEMXSettings s = Common.Config.NEMXSettings;
            param = AskParams(new NEMXContext.NSFParams
            {
                rawMode = s.RawMode,
                userNameForUnreadNotes = s.NSFUserName,
                removeDatabaseQouteLimitation = s.NSFRemoveDBQuotaLimit,
                createMissingView = s.NSFCreateMisView,
                encrypted = encrypted,
                isNewNsf = isNewNSF
            }, null, nemxContext);
        }

        private void Model_GetGroupWiseParams(NEMXContext nemxContext, out NEMXContext.GroupWiseParams param)
        {
            NEMXSettings s = Common.Config.NEMXSettings;
            param = AskParams(new NEMXContext.GroupWiseParams
            {
                rawMode = s.RawMode,
                mapGroupwiseMessageId = s.GroupWiseMap,
                populateBothSendAndRecieved = s.GroupWisePopulateBothSendAndRecieved,
                createHtmlBody = s.GroupWiseCreateHtmlBody
            }, null, nemxContext);
        }

        private void Model_GetPSTParams(NEMXContext nemxContext, out NEMXContext.PSTParams param)
        {
            NEMXSettings s = Common.Config.NEMXSettings;
            param = AskParams(new NEMXContext.PSTParams { rawMode = s.RawMode, scanDeletedMessages = s.PSTScanDeletedMessages }, null, nemxContext);
        }

        private void Model_ShowCorruptedWarning(out bool showCorruptedWarning)
        {
            showCorruptedWarning = !PassiveMode && Common.Config.NEMXSettings.ShowCorruptedWarning;
        }

        private void Model_BaseCorrupted(NEMXContext nemxContext, string name, bool messageFromNative)
        {
            if (!PassiveMode && Common.Config.NEMXSettings.ShowCorruptedWarning)
                Ask(string.Format(Common.ResourceManager.GetMessage("BaseCorruptedWarning"), name), MessageBoxButtons.OK);
        }

        private void Model_CommonBaseCorrupted(CommonContext commonContext, string name, bool messageFromNative)
        {
            if (!PassiveMode && Common.Config.CommonSettings.ShowCorruptedWarning)
                Ask(string.Format(Common.ResourceManager.GetMessage("BaseCorruptedWarning"), name), MessageBoxButtons.OK);
        }

        /// <summary>
        /// The warning is shown while show is set; answering No turns it off for this source.
        /// </summary>
        private void Model_BaseEncrypted(NEMXContext nemxContext, ObjectRef<bool> show)
        {
            if (!PassiveMode && show.Value)
                show.Value = Ask(Common.ResourceManager.GetMessage("BaseEncryptedWarning"), MessageBoxButtons.YesNo) != DialogResult.No;
        }

        private void Model_GetImageParams(ImageContext imageContext, out ImageContext.ImageParams param)
        {
            param = null;
            if (PassiveMode)
                return;
            string password = null;
            OnUiThread(delegate { password = AskPassword(); });
            if (password != null)
                param = new ImageContext.ImageParams { password = password };
        }

        private string AskPassword()
        {
            using (Form form = new Form())
            {
                TextBox box = new TextBox { UseSystemPasswordChar = true, Dock = DockStyle.Top };
                Button ok = new Button { Text = Common.ResourceManager.GetHeader("OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Text = Common.ResourceManager.GetHeader("Password");
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ClientSize = new System.Drawing.Size(260, 50);
                form.Controls.Add(box);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                return form.ShowDialog(parentForm) == DialogResult.OK ? box.Text : null;
            }
        }

        private void Model_SkipAuditLog(ImageContext imageContext, ObjectRef<bool> needSkip)
        {
            if (!PassiveMode)
                needSkip.Value = Ask(Common.ResourceManager.GetMessage("SkipAuditLogQuestion"), MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        /// <summary>
        /// True when the user wants to enter the password again (never in passive mode).
        /// </summary>
        private bool Model_WrongArchivePassword(ImageContext imageContext, int allowRetryEnterPassword)
        {
            if (PassiveMode || allowRetryEnterPassword == 0)
                return false;
            return Ask(Common.ResourceManager.GetMessage("WrongArchivePassword"), MessageBoxButtons.RetryCancel) == DialogResult.Retry;
        }

        private void Model_GetNTFSParams(ImageContext imageContext, ObjectRef<ImageContext.NTFSParams> param, bool forFolder)
        {
            param.Value = Common.Config.NTFSParams;
        }

        private void Model_NTFSLogFileChanged(ImageContext imageContext, INode node, ObjectRef<DeletedFileReSearching> selection)
        {
            if (PassiveMode)
            {
                selection.Value = DeletedFileReSearching.No;
                return;
            }
            DialogResult answer = Ask(string.Format(Common.ResourceManager.GetMessage("NTFSLogFileChanged"), node != null ? node.Name : ""), MessageBoxButtons.YesNoCancel);
            selection.Value = answer == DialogResult.Yes ? DeletedFileReSearching.Yes : answer == DialogResult.No ? DeletedFileReSearching.No : DeletedFileReSearching.Cancel;
        }

        /// <summary>
        /// Registry items that failed are skipped only when the user approves (all of them).
        /// </summary>
        private void Model_ApproveFailedItems(RegistrySkipContext registrySkipContext, List<SkipItemInfo> failedItems, List<SkipItemInfo> approvedFailedItems)
        {
            if (PassiveMode || failedItems.Count == 0)
                return;
            if (Ask(string.Format(Common.ResourceManager.GetMessage("ApproveFailedItems"), failedItems.Count), MessageBoxButtons.YesNo) == DialogResult.Yes)
                approvedFailedItems.AddRange(failedItems);
        }

        private void Model_GetSQLiteParams(CommonContext commonContext, out CommonContext.SQLiteParams param)
        {
            param = Common.Config.SQLiteParams;
        }

        private void Model_GetTempFolder(ref string tempFolder)
        {
            tempFolder = Common.Config.TempFolder;
        }
    }
}
