using System.Windows.Forms;

namespace CommanderControlLib.Wizards.HashWizard
{
	/// <summary>
	/// Мастер по добавляению файла с хэшвалюсами
	/// </summary>
    public class HashWizard : BaseWizard
    {
        /// <summary>
        /// The page order is fixed: AboutPage first, then MainPage. Skipping the intro relies on
        /// this order, because one Next step lands on MainPage.
        /// </summary>
        public HashWizard(WizardType type)
            : base(new BaseWizardPage[] { new AboutPage(type), new MainPage(type) })
        {
            this.type = type;

            // databasePath is assigned only for Nist and Tallevio. For any other type it stays
            // null, and OnFinish would throw on the Length check.
            if (type == WizardType.Nist)
            {
                databasePath = Common.Config.DefaultNistDatabase.Path;

                if (databasePath.Length == 0)
                    this.Text = Common.ResourceManager.GetHeader("HashWizard.NistTitle");
                else
                    this.Text = Common.ResourceManager.GetHeader("HashWizard.NistTitle.Update");
            }
            else if (type == WizardType.Tallevio)
            {
                databasePath = Common.Config.DefaultTallevioDatabase.Path;

                if (databasePath.Length == 0)
                    this.Text = Common.ResourceManager.GetHeader("HashWizard.TallevioTitle");
                else
                    this.Text = Common.ResourceManager.GetHeader("HashWizard.TallevioTitle.Update");
            }

            // Advances past AboutPage before the user sees it. The call runs after the pages were
            // built by the base constructor, and null sender and args are passed because the
            // handler is called directly.
            if (Common.Config.HashWizardSkipPage)
                buttonNext_Click(null, null);

            Common.SetCommonFormOptions(this);
        }

        private WizardType type;
        private string sourcePath;
        private string databasePath;

        #region Base members

        public override bool OnCanceled() { return true; }
        /// <summary>
        /// Order matters: both paths must be non-empty before the NIST format check reads the
        /// source file. Tallevio sources get no format check here. Each failure shows a warning and
        /// returns false, which keeps the wizard open.
        /// </summary>
        public override bool OnFinish()
        {
            if (databasePath.Length == 0)
            {
                MessageBox.Show(null, Common.ResourceManager.GetMessage("HashWizard.NoDatabasePath"),
                    Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // sourcePath is set only by MainPage.FillData. It is null if Finish is reached before
            // that runs.
            if (sourcePath.Length == 0)
            {
                MessageBox.Show(null, Common.ResourceManager.GetMessage("HashWizard.NoSourcePath"),
                    Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (type == WizardType.Nist)
            {
                P2CModel.Parsers.NISTParser parser = new P2CModel.Parsers.NISTParser();

                if (!parser.CheckNISTFile(sourcePath))
                {
                    MessageBox.Show(null, Common.ResourceManager.GetMessage("NotNISTFile"),
                        Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            return true;
        }

        #endregion

        public string DatabasePath
        {
            get { return databasePath; }
            set { databasePath = value; }
        }

        public string SourcePath
        {
            get { return sourcePath; }
            set { sourcePath = value; }
        }
    }
}
