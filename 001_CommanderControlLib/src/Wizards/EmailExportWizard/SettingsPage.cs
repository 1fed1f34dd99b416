/*
 * Shows export settings, sets their captions from resource strings, and writes the chosen values
 * into an EmailExportWizard. FormatChanged enables, disables, checks or unchecks options for each
 * output format. FillData copies the checkbox, spinner and radio states into the wizard's
 * properties. Both CheckedChanged handlers tie a spinner's Enabled state to its checkbox.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using P2CModel;
using P2CModel.Tasks;
using P2CModel.Tasks.Helpers;

#endregion

namespace CommanderControlLib.Wizards.EmailExportWizard
{
  public partial class SettingsPage : InteriorPage
  {
    public SettingsPage()
    {
      InitializeComponent();

      Title = Common.ResourceManager.GetHeader("EmailExportWizard.SettingsPage.Title");
      Subtitle = Common.ResourceManager.GetHeader("EmailExportWizard.SettingsPage.Subtitle");

      // Each caption is looked up by the control's Name, not its designer Text; for
      // cbSaveFoldersHier the key is "EmailExportWizard.SettingsPage.cbSaveFoldersHier".
      GetHeaderFromResources( new System.Windows.Forms.Control [] 
        {
        groupBoxOptions , groupBoxAttachments, groupBoxDuplicateMessages, 
        cbSaveFoldersHier, cbLimitFileNames, cbToSepFiles, labelChars, 
        cbMD5Filenames, cbBookmarkMessagesWithErrors, cbSaveAttachments,
        rbExportAllMessages, rbUniqueToFolder, rbUniqueToMailbox, rbUniqueToStorage
        });

      // The bookmark checkbox starts unchecked and is hidden here, so FillData writes -1 for the
      // bookmark limit while it stays that way.
      cbBookmarkMessagesWithErrors.Visible = false;
      nudBookmarkMessages.Visible = false;

      // This narrows the designer range of 0..1000 to 1..254; the designer default of 32 lies
      // inside the new range.
      nudLimitFileNames.Minimum = 1;
      nudLimitFileNames.Maximum = 254;
    }

    private void GetHeaderFromResources(Control[] controls)
    {
      foreach (Control control in controls)
      {
        control.Text = Common.Model.ResourceManager.GetHeader("EmailExportWizard.SettingsPage." + control.Name);
      }
    }

    /// <summary>
    /// Options start enabled (attachments, MD5, folder hierarchy) or disabled (name limit, separate
    /// files), and the switch overrides them per format; any format not listed keeps these
    /// defaults. For example, Rtf turns off MD5 and the hierarchy, turns on separate files and
    /// checks attachments.
    /// </summary>
    public void FormatChanged( ExportOutputFormat format )
    {
      bool enableAttachments = true;
      bool enableMD5 = true;
      bool enableSaveFoldersHier = true;
      bool enableLimitFileNames = false;
      bool enableSaveToSeparateFiles = false;

      switch( format )
      {
      case ExportOutputFormat.Html:
        enableAttachments = false;
        cbSaveFoldersHier.Checked = true;
        break;
      case ExportOutputFormat.Html_mht:
        cbSaveAttachments.Checked = true;
        cbSaveFoldersHier.Checked = true;
        break;
      case ExportOutputFormat.Mhtml:
        enableSaveFoldersHier = false;
        enableSaveToSeparateFiles = true;
        cbSaveAttachments.Checked = true;
        break;
      case ExportOutputFormat.Pst:
        cbSaveAttachments.Checked = true;
        cbSaveFoldersHier.Checked = true;
        enableLimitFileNames = true;
        break;
      case ExportOutputFormat.Rtf:
        enableMD5 = false;
        enableSaveFoldersHier = false;
        enableSaveToSeparateFiles = true;
        cbSaveAttachments.Checked = true;
        break;
      }

      // An option that is disabled is also unchecked, so FillData never passes on a setting the
      // format turned off. For Html the whole attachments group is disabled and cbSaveAttachments
      // ends unchecked.
      groupBoxAttachments.Enabled = enableAttachments;
      if( enableAttachments == false )
      {
        cbSaveAttachments.Checked = false;
      }

      cbMD5Filenames.Enabled = enableMD5;
      if( enableMD5 == false )
      {
        cbMD5Filenames.Checked = false;
      }

      cbSaveFoldersHier.Enabled = enableSaveFoldersHier;
      if( enableSaveFoldersHier == false )
      {
        cbSaveFoldersHier.Checked = false;
      }

      cbLimitFileNames.Enabled = enableLimitFileNames;
      if( enableLimitFileNames == false )
      {
        cbLimitFileNames.Checked = false;
      }

      cbToSepFiles.Enabled = enableSaveToSeparateFiles;
      if( enableSaveToSeparateFiles == false )
      {
        cbToSepFiles.Checked = false;
      }
    }
    
    /// <summary>
    /// Throws InvalidCastException if the wizard is not an EmailExportWizard.
    /// </summary>
    public override void FillData(BaseWizard wizard)
    {
      EmailExportWizard exportWizard = (EmailExportWizard)wizard;
      exportWizard.SaveFoldersHier = cbSaveFoldersHier.Checked;
      exportWizard.SaveAttachments = cbSaveAttachments.Checked;
      exportWizard.MD5Filenames = cbMD5Filenames.Checked;
      exportWizard.ToSeparateFiles = cbToSepFiles.Checked;
      // An unchecked box gives -1; a checked one gives the spinner value, which the constructor
      // limits to 1..254.
      if( cbLimitFileNames.Checked )
      {
        exportWizard.LimitFileName = (int)nudLimitFileNames.Value;
      }
      else
        exportWizard.LimitFileName = -1;

      if( cbBookmarkMessagesWithErrors.Checked )
      {
        exportWizard.BookMarkMessagesWithErrorsLimit = (int)nudBookmarkMessages.Value;
      }
      else
        exportWizard.BookMarkMessagesWithErrorsLimit = -1;

    	exportWizard.SaveAttachments = cbSaveAttachments.Checked;
      // Radio buttons map to 1, 2 or 3; rbExportAllMessages, or no selection at all, gives 0.
      if (rbUniqueToFolder.Checked)
        exportWizard.ExportAllMessages = 1;
      else if (rbUniqueToMailbox.Checked)
        exportWizard.ExportAllMessages = 2;
      else if (rbUniqueToStorage.Checked)
        exportWizard.ExportAllMessages = 3;
      else
        exportWizard.ExportAllMessages = 0;
    }

    /// <summary>
    /// Any exception is passed to ExplorerManager.OnProcessException and not rethrown.
    /// </summary>
    private void cbLimitFileNames_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        nudLimitFileNames.Enabled = cbLimitFileNames.Checked;
      }
      catch( System.Exception ex )
      {
        ExplorerManager.OnProcessException(ex);
      }
    }

    private void cbBookmarkMessagesWithErrors_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        nudBookmarkMessages.Enabled = cbBookmarkMessagesWithErrors.Checked;
      }
      catch( System.Exception ex )
      {
      	ExplorerManager.OnProcessException( ex );
      }
    }
  }
}
