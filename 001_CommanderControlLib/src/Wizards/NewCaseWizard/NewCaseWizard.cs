using System;
using System.Windows.Forms;
using UtilsLib.Utills;
using System.IO;
using dorlafen.Interfaces.CaseDB;

namespace CommanderControlLib.Wizards.NewCaseWizard
{
    /// <summary>
    /// Represents the New Case Creation Wizard.
    /// </summary>
    public class NewCaseWizard : BaseWizard
    {
        /// <summary>
        /// Loaded once per type from the resource manager, so every wizard instance shows the same
        /// text.
        /// </summary>
        private static string wrongSymbolsInCasePathError = Common.ResourceManager.GetMessage("WrongSymbolsInCasePathError");
        private static string writeAccessDeniedForThisFolder = Common.ResourceManager.GetMessage("WriteAccessDeniedForThisFolder");

        private string selectedPath = "";
        CaseInfo caseInfo = new CaseInfo();
        private AdditionalInfoPage infoPage = new AdditionalInfoPage();
        private CasePropertiesPage casePage = new CasePropertiesPage();
        /// <summary>
        /// Initializes a new instance of the NewCaseWizard class.
        /// </summary>
        public NewCaseWizard(CaseInfo caseInf)
        {
            // Page order matters: index 0 is the welcome page read in OnFinish for cbSkipPage, and
            // index 1 is the case properties page used by SkipPage and SelectPage(1).
            this.SetPages(new BaseWizardPage[] { new WelcomePage(), casePage, infoPage });
            this.Text = Common.ResourceManager.GetHeader("NewCaseWizard.Title");

            if (Common.Config.NewCaseWizardSkipPage)
            {
                // Opens directly on the case properties page when the user asked to skip the
                // welcome page.
                tabControl.SelectedIndex = 1;
            }

            Common.SetCommonFormOptions(this);

            if (caseInf != null)
            {
                // A null argument keeps the fresh CaseInfo, so the pages below always get a
                // non-null object.
                caseInfo = caseInf;
            }

            infoPage.SetInvestigatorInformation(caseInfo.InvestigatorInformation);
            casePage.SetPropertiesData(caseInfo);
        }

        /// <summary>
        /// Initializes a new instance of the NewCaseWizard class.
        /// </summary>
        public NewCaseWizard()
            : this(null)
        {
        }

        /// <summary>
        /// Handles the case when a user cancels this wizard. It always returns true. 
        /// </summary>
        /// <returns>Always returns true.</returns>
        public override bool OnCanceled()
        {
            return true;
        }

        /// <summary>
        /// Returns the info about the new case which has been created.
        /// </summary>
        public CaseInfo CaseInfo
        {
            get { return this.caseInfo; }
        }



        /// <summary>
        /// Gets or sets the selected path to the new case.
        /// </summary>
        public String SelectedPath
        {
            get { return this.selectedPath; }
            set { this.selectedPath = value; }
        }

        #region BaseWizard implementation

        /// <summary>
        /// Handles the finishing of this wizard. It returns true if the new case can be created
        /// and false otherwise. If a user does not want to recreate the existing case the Casev
        /// Creation Location Page is selected and false is returned.
        /// </summary>
        public override bool OnFinish()
        {
            //Showing a standard save file dialog.
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Title = Common.ResourceManager.GetMessage("NewCaseCreation");
                sfd.InitialDirectory = Common.Config.CasesFolder;
                sfd.Filter = Common.ResourceManager.GetMessageExt("CaseFilter");
                sfd.FileName = NameChecker.FixWinName(caseInfo.CaseName);
                sfd.OverwritePrompt = true;

                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    //Checking whether the user has entered a proper stroage path.
                    if (sfd.FileName.IndexOfAny(System.IO.Path.GetInvalidPathChars()) != -1 ||
                        System.IO.Path.GetFileName(sfd.FileName).IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) != -1)
                    {
                        MessageBox.Show(this, wrongSymbolsInCasePathError, Common.ResourceManager.GetHeader("Warning"),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        return false;
                    }

                    var tempFile = File.Exists(sfd.FileName)
                        ? Path.Combine(Path.GetDirectoryName(sfd.FileName), Guid.NewGuid().ToString("N") + ".tmp")
                        : sfd.FileName;

                    //more correct check

                    try
                    {
                        // Creating and writing one byte proves write access and a usable name in
                        // that folder (beside an existing case, under a temporary name, so the case
                        // is kept); any exception is shown and the wizard stays open.
                        using (var testFs = File.Create(tempFile))
                        {
                            testFs.WriteByte(0);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, ex.Message, Common.ResourceManager.GetHeader("Warning"),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        return false;
                    }
                    finally
                    {
                        try
                        {
                            // The probe file is removed even on failure; a delete error is ignored
                            // so it never hides the original message.
                            File.Delete(tempFile);
                        }
                        catch
                        {
                        }
                    }

                    selectedPath = sfd.FileName;

                    //Checking whether the Case database already exists.
                    if (File.Exists(this.selectedPath))
                    {
                        string message = String.Format(Common.ResourceManager.GetMessage("CaseWillBeRecreated"),
                            this.selectedPath);

                        if (MessageBox.Show(this, message, Common.ResourceManager.GetHeader("Warning"),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                        {

                            // Declining the recreate prompt returns the user to the case
                            // properties page instead of closing.
                            SelectPage(1);

                            return false;
                        }
                    }

                    // Adding checking for free space on the disk
                    if (!this.selectedPath.StartsWith("\\") && !this.selectedPath.StartsWith("//"))
                    {
                        // Only the first character is used as the drive, e.g. "D:\\Cases\\a.case"
                        // gives drive "D".
                        DriveInfo driveInfo = new DriveInfo(this.selectedPath[0].ToString());
                        if (Common.Config.MinCaseSize > driveInfo.TotalFreeSpace)
                        {
                            MessageBox.Show(Common.ResourceManager.GetMessage("LowSpaceSavingCase"),
                                 Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                    }

                    // The skip choice is saved only after every check has passed.
                    Common.Config.NewCaseWizardSkipPage = (pages[0].Controls["cbSkipPage"] as CheckBox).Checked;

                    //Saving the case params if the user clicked on the Finish button.
                    Common.Config.AddCaseSetting(caseInfo);

                    return true;
                }
            }

            // Reached when the save dialog is cancelled; the wizard does not finish.
            return false;
        }


        #endregion
    }
}
