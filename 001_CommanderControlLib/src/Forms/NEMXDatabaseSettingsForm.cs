/*
 * A modal dialog that edits the settings of one mail-database evidence, held as an INEMXParams
 * object whose runtime type (EDB, EDB2013, NSF, GroupWise or PST) decides which page control is
 * shown. Every constructor runs InitializeComponent, sets localized texts, stores the parameters
 * and connection, then calls SetControlSettings to build the page from the parameter values. The
 * context-node constructor first runs FindParam to pull the parameters out of the node's data.
 * buttonOK_Click reverses the mapping, copying control values back into the parameter type, traces
 * the result and closes with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using CommanderControlLib.Controls.SettingsPages.NEMXControls;
using static P2CModel.PluginContexts.NEMXContext;
using System.Drawing;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.PluginContexts;

namespace CommanderControlLib.Forms
{
	public partial class NEMXDatabaseSettingsForm : Form
	{
		/// <summary>
		/// Parameters being edited; their runtime type selects the branch in both
		/// SetControlSettings and buttonOK_Click, so the two must handle the same set of types.
		/// </summary>
		private INEMXParams param;
		/// <summary>
		/// Type-specific page built in SetControlSettings; buttonOK_Click casts it back to the page
		/// type matching param.
		/// </summary>
		private Control page;
		/// <summary>
		/// Created only for NSF parameters; the NSF branch of buttonOK_Click reads it without a
		/// null check.
		/// </summary>
		private NSFParamsControl nsfParamsControl;
		/// <summary>
		/// Created only for EDB parameters with version 1; when it is null, OK stores an empty STM
		/// path.
		/// </summary>
		private EDBParamsControl edbParamsControl;
		private IConnection connection;
		private IContextNode contextNode;
		private string basePath;
		/// <summary>
		/// True only when editing an existing evidence, so OK first asks for confirmation that the
		/// evidence will be reloaded.
		/// </summary>
		private bool showReloadWarning;
		/// <summary>
		/// ToString snapshot taken by FindParam, compared on OK so a change is traced only when the
		/// text differs.
		/// </summary>
		private string oldParamStr;
		private UserContext userContext;

		/// <summary>
		/// basePath is assigned before SetControlSettings because the EDB version 1 branch passes
		/// it to EDBParamsControl.
		/// </summary>
		public NEMXDatabaseSettingsForm(INEMXParams param, string dbpath, UserContext userContext)
		{
			basePath = dbpath;
			this.InitializeComponent();
			Icon = Common.ImageKeeper.GetIcon("mailbox");

			this.buttonOK.Text = Common.ResourceManager.GetHeader("OK");
			this.buttonCancel.Text = Common.ResourceManager.GetHeader("Cancel");
			this.checkBoxRowMode.Text = Common.ResourceManager.GetHeader("NEMXPage.checkBoxRowMode");

			this.param = param;
			this.userContext = userContext;
			this.connection = userContext.Connection;
			this.SetControlSettings();
			this.showReloadWarning = false;
			Common.SetCommonFormOptions(this);
		}

		/// <summary>
		/// Leaves basePath null, so an EDB version 1 STM control is built with a null path.
		/// </summary>
		public NEMXDatabaseSettingsForm(INEMXParams param, UserContext userContext)
		{
			this.InitializeComponent();
			Icon = Common.ImageKeeper.GetIcon("mailbox");

			this.buttonOK.Text = Common.ResourceManager.GetHeader("OK");
			this.buttonCancel.Text = Common.ResourceManager.GetHeader("Cancel");
			this.checkBoxRowMode.Text = Common.ResourceManager.GetHeader("NEMXPage.checkBoxRowMode");

			this.param = param;
			this.userContext = userContext;
			this.connection = userContext.Connection;
			this.SetControlSettings();
			this.showReloadWarning = false;
			Common.SetCommonFormOptions(this);
		}

		/// <summary>
		/// The OK button is relabeled as reload here. FindParam must run before SetControlSettings;
		/// if the node holds none of the known parameter types, FindParam throws out of this
		/// constructor.
		/// </summary>
		public NEMXDatabaseSettingsForm(IContextNode contextNode)
		{
			this.InitializeComponent();
			Icon = Common.ImageKeeper.GetIcon("mailbox");

			this.buttonOK.Text = Common.ResourceManager.GetHeader("NEMXDatabaseSettingsForm.buttonReload");
			this.buttonCancel.Text = Common.ResourceManager.GetHeader("Cancel");
			this.checkBoxRowMode.Text = Common.ResourceManager.GetHeader("NEMXPage.checkBoxRowMode");

			this.contextNode = contextNode;
			this.connection = contextNode.Connection;
			this.FindParam();
			this.SetControlSettings();
			this.showReloadWarning = true;
			Common.SetCommonFormOptions(this);
		}

		/// <summary>
		/// If param matches none of the five types, including null, page stays null and the Dock
		/// assignment at the end throws NullReferenceException.
		/// </summary>
		private void SetControlSettings()
		{
			if (this.param is EDBParams)
			{
				EDBParams p = (EDBParams)this.param;
				EDBPageControl edbPageControl = new EDBPageControl();
				this.page = edbPageControl;

				this.Text = Common.ResourceManager.GetHeader("NEMXDatabaseSettingsForm.TitleEDB");
				this.checkBoxRowMode.Checked = p.rawMode;

				edbPageControl.checkBoxEDBSkipPages.Checked = p.skipPagesWithWrongCheckSup;
				edbPageControl.checkBoxEDBCheckLogicalStructure.Checked = p.checkLogicalStructure;
				edbPageControl.checkBoxEDBIgnoreSignature.Checked = p.ignoreDatabaseSignature;
				edbPageControl.checkBoxEDBMessLimit.Checked = p.messageRetrivingLimit;
				edbPageControl.nudEDBMessLimit.Value = (decimal)p.messageRetrivingLimitValue;
				// Any non-zero version disables the skip-pages, signature and message-limit
				// options; the logical-structure check stays editable.
				if (p.version != 0)
				{
					edbPageControl.checkBoxEDBSkipPages.Enabled = false;
					edbPageControl.checkBoxEDBIgnoreSignature.Enabled = false;
					edbPageControl.checkBoxEDBMessLimit.Enabled = false;
					edbPageControl.nudEDBMessLimit.Enabled = false;
				}

				// Version 1 adds the STM path control and a taller form: version 1 gives height
				// 315 with a 60-pixel extra panel, while version 2 gives height 255, disabled
				// options and no STM control.
				if (p.version == 1)
				{
					this.Height = 315;
					this.panelNSFAdditional.Visible = true;
					this.edbParamsControl = new EDBParamsControl(this.basePath);
					this.edbParamsControl.Dock = DockStyle.Fill;
					this.panelNSFAdditional.Controls.Add(this.edbParamsControl);
					this.panelNSFAdditional.Height = 60;
				}
				else
				{
					this.Height = 255;
				}
			}
			else if (this.param is EDB2013Params)
			{
				EDB2013Params p = (EDB2013Params)this.param;
				EDB2013PageControl edbPageControl = new EDB2013PageControl();
				this.page = edbPageControl;

				this.Text = Common.ResourceManager.GetHeader("NEMXDatabaseSettingsForm.TitleEDB2013");
				this.checkBoxRowMode.Checked = p.rawMode;
				this.Height = 120;
			}
			else if (this.param is NSFParams)
			{
				NSFParams p = (NSFParams)this.param;
				NSFPageControl nsfPageControl = new NSFPageControl();
				this.page = nsfPageControl;
				this.Text = Common.ResourceManager.GetHeader("NEMXDatabaseSettingsForm.TitleNSF");

				this.checkBoxRowMode.Checked = p.rawMode;
				// For new NSF files the three options are disabled but still loaded below and
				// written back on OK unchanged.
				if (p.isNewNsf)
				{
					nsfPageControl.checkBoxNSFRemoveDBQuotaLimit.Enabled = false;
					nsfPageControl.checkBoxNSFCreateMisView.Enabled = false;
					nsfPageControl.checkBoxNSFUseLotus.Enabled = false;
				}

				nsfPageControl.textBoxNSFUserName.Text = p.userNameForUnreadNotes;
				nsfPageControl.checkBoxNSFRemoveDBQuotaLimit.Checked = p.removeDatabaseQouteLimitation;
				nsfPageControl.checkBoxNSFCreateMisView.Checked = p.createMissingView;
				nsfPageControl.checkBoxNSFUseLotus.Checked = p.useLNSDates;

				// NSF always shows the credentials panel and leaves the form at its designer
				// height.
				this.panelNSFAdditional.Visible = true;
				this.nsfParamsControl = new NSFParamsControl(this.connection);
				this.nsfParamsControl.Dock = DockStyle.Fill;
				this.nsfParamsControl.textBoxUserId.Text = p.userId;
				this.nsfParamsControl.textBoxPassword.Text = p.password;
				// Encrypted parameters turn both credential labels red to prompt re-entry; this
				// text is fixed English, not from ResourceManager.
				if (p.encrypted)
				{
					this.nsfParamsControl.labelPassword.Text = "Please enter valid password";
					this.nsfParamsControl.labelPassword.ForeColor = Color.Red;
					this.nsfParamsControl.labelUserId.Text = "Please enter valid path to user Id file";
					this.nsfParamsControl.labelUserId.ForeColor = Color.Red;
				}
				this.panelNSFAdditional.Controls.Add(this.nsfParamsControl);

			}
			else if (this.param is GroupWiseParams)
			{
				GroupWiseParams p = (GroupWiseParams)this.param;
				GroupWisePageControl gwpc = new GroupWisePageControl();
				this.page = gwpc;
				this.Text = Common.ResourceManager.GetHeader("NEMXDatabaseSettingsForm.TitleGW");

				this.checkBoxRowMode.Checked = p.rawMode;
				gwpc.checkBoxGroupWiseMap.Checked = p.mapGroupwiseMessageId;
				gwpc.checkBoxPopulateBothSendAndRecieved.Checked = p.populateBothSendAndRecieved;
				gwpc.checkBoxCreateHtmlBody.Checked = p.createHtmlBody;
				this.Height = 200;
			}
			else if (this.param is PSTParams)
			{
				PSTParams p = (PSTParams)this.param;
				PSTPageControl pstPageControl = new PSTPageControl();
				this.page = pstPageControl;
				this.Text = Common.ResourceManager.GetHeader("NEMXDatabaseSettingsForm.TitlePST");

				this.checkBoxRowMode.Checked = p.rawMode;
				pstPageControl.checkBoxPSTScanDeletedMessages.Checked = p.scanDeletedMessages;
				this.Height = 160;
			}
			// Shared tail for every branch: the chosen page fills panelPage.
			this.page.Dock = DockStyle.Fill;
			this.panelPage.Controls.Add(this.page);
		}

		/// <summary>
		/// Probes ContextData in a fixed order, EDB, EDB2013, NSF, GroupWise, PST, and keeps the
		/// first entry that casts to INEMXParams. The finally block records the snapshot only when
		/// a match was found, so on the throwing path oldParamStr stays null.
		/// </summary>
		private void FindParam()
		{
			try
			{
				this.param = this.contextNode.ContextData[typeof(EDBParams)] as INEMXParams;
				if (this.param != null)
					return;
				this.param = this.contextNode.ContextData[typeof(EDB2013Params)] as INEMXParams;
				if (this.param != null)
					return;
				this.param = this.contextNode.ContextData[typeof(NSFParams)] as INEMXParams;
				if (this.param != null)
					return;
				this.param = this.contextNode.ContextData[typeof(GroupWiseParams)] as INEMXParams;
				if (this.param != null)
					return;
				this.param = this.contextNode.ContextData[typeof(PSTParams)] as INEMXParams;
				if (this.param != null)
					return;
				throw new Exception("Invalid ContextData for evidence " + this.contextNode.Name);
			}
			finally
			{
				if (this.param != null)
				{
					this.oldParamStr = this.param.ToString();
				}
			}
		}

		/// <summary>
		/// Answering No to the reload warning returns with the form still open. The DialogResult is
		/// set only after all values are written; any exception goes to OnProcessException and
		/// leaves the form open.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.showReloadWarning && MessageBox.Show(this, Common.ResourceManager.GetMessage("EvidenceWillBeReloaded"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
				{
					return;
				}

				if (this.param is EDBParams)
				{
					EDBParams p = (EDBParams)this.param;
					EDBPageControl edbPageControl = (EDBPageControl)this.page;

					p.rawMode = this.checkBoxRowMode.Checked;
					p.skipPagesWithWrongCheckSup = edbPageControl.checkBoxEDBSkipPages.Checked;
					p.checkLogicalStructure = edbPageControl.checkBoxEDBCheckLogicalStructure.Checked;
					p.ignoreDatabaseSignature = edbPageControl.checkBoxEDBIgnoreSignature.Checked;
					p.messageRetrivingLimit = edbPageControl.checkBoxEDBMessLimit.Checked;
					// The decimal to long cast drops any fractional part of the spinner value.
					p.messageRetrivingLimitValue = (long)edbPageControl.nudEDBMessLimit.Value;
					if (this.edbParamsControl != null)
					{
						p.stmFilePath = this.edbParamsControl.StmFilePath;
					}
					else
					{
						// Without the STM control the path is reset to an empty string rather than
						// kept.
						p.stmFilePath = "";
					}
				}
				else if (this.param is EDB2013Params)
				{
					// Only raw mode is editable for EDB2013; its page has no other options read
					// back.
					EDB2013Params p = (EDB2013Params)this.param;

					p.rawMode = this.checkBoxRowMode.Checked;
				}
				else if (this.param is NSFParams)
				{
					NSFParams p = (NSFParams)this.param;
					NSFPageControl nsfPageControl = (NSFPageControl)this.page;

					p.rawMode = this.checkBoxRowMode.Checked;
					p.userNameForUnreadNotes = nsfPageControl.textBoxNSFUserName.Text;
					p.removeDatabaseQouteLimitation = nsfPageControl.checkBoxNSFRemoveDBQuotaLimit.Checked;
					p.createMissingView = nsfPageControl.checkBoxNSFCreateMisView.Checked;
					p.useLNSDates = nsfPageControl.checkBoxNSFUseLotus.Checked;
					// nsfParamsControl is set here because SetControlSettings always creates it
					// for NSF parameters.
					p.userId = this.nsfParamsControl.textBoxUserId.Text;
					p.password = this.nsfParamsControl.textBoxPassword.Text;
				}
				else if (this.param is GroupWiseParams)
				{
					GroupWiseParams p = (GroupWiseParams)this.param;
					GroupWisePageControl gwpc = (GroupWisePageControl)this.page;

					p.rawMode = this.checkBoxRowMode.Checked;
					p.mapGroupwiseMessageId = gwpc.checkBoxGroupWiseMap.Checked;
					p.populateBothSendAndRecieved = gwpc.checkBoxPopulateBothSendAndRecieved.Checked;
					p.createHtmlBody = gwpc.checkBoxCreateHtmlBody.Checked;
				}
				else if (this.param is PSTParams)
				{
					PSTParams p = (PSTParams)this.param;
					PSTPageControl pstPageControl = (PSTPageControl)this.page;

					p.rawMode = this.checkBoxRowMode.Checked;
					p.scanDeletedMessages = pstPageControl.checkBoxPSTScanDeletedMessages.Checked;
				}

				if (this.param != null)
				{
					string newParamsStr = this.param.ToString();
					// Editing an existing evidence traces only when the parameter text changed;
					// the userContext path traces whenever an evidence path can be found. Tabs are
					// replaced by four spaces in both messages.
					if (this.contextNode != null)
					{
						if (newParamsStr != this.oldParamStr)
						{
							Trace.WriteLine(string.Format("Changed parameters for evidence \"{0}\" : {1}", this.contextNode.Name, newParamsStr.Replace("\t", "    ")));
						}
					}
					else if (this.userContext != null)
					{
						string evidencePath = null;
						// The evidence path comes from an INode's URL or a plain string Tag; any
						// other Tag produces no trace.
						if (this.userContext.Tag is INode)
						{
							evidencePath = (this.userContext.Tag as INode).URL;
						}
						else if (this.userContext.Tag is string)
						{
							evidencePath = (string)this.userContext.Tag;
						}
						if (evidencePath != null)
						{
							Trace.WriteLine(string.Format(Common.ResourceManager.GetMessage("SettingParameters"), evidencePath, newParamsStr.Replace("\t", "    ")));
						}
					}
				}

				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch (Exception ex)
			{
				Common.ExplorerManager.OnProcessException(ex);
			}
		}

		private void NEMXDatabaseSettingsForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Common.ShowHelp();
		}

		/// <summary>
		/// Lets callers reach the type-specific page built by SetControlSettings.
		/// </summary>
		public Control PageControl
		{
			get
			{
				return this.page;
			}
		}

		/// <summary>
		/// Null unless the edited parameters are NSF.
		/// </summary>
		public NSFParamsControl NSFParamsControl
		{
			get
			{
				return this.nsfParamsControl;
			}
		}

		/// <summary>
		/// The designer sets DialogResult.Cancel on this button, so the dialog closes; clearing
		/// param also drops the form's reference to the parameters.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.param = null;
		}
	}
}
