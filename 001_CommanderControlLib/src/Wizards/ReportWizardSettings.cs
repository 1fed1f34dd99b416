namespace CommanderControlLib.Wizards
{
    /// <summary>What the report wizard offers, by the plugins installed (the iPhone backup page needs its plugin).</summary>
    public class ReportWizardSettings
    {
        public bool IsVisibleIPhoneBackupMobilePage;
    }
}
