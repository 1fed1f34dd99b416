namespace CommanderControlLib.Wizards.NewWizard.ExportWizard.FormatLogic
{
    internal class PstPathChecker : SingleFilePathChecker
    {
        /// <summary>
        /// Checks the provided path for the .pst file
        /// </summary>
        /// <param name="path">Path to check</param>
        /// <returns>True if .pst provided</returns>
        protected override bool PathCorrectImpl(string path)
        {
            // The comparison is case-sensitive, so a path ending in ".PST" fails.
            return path.EndsWith(".pst");
        }

        public override string Extension
        {
            get
            {
                // Must agree with the suffix tested in PathCorrectImpl.
                return ".pst";
            }
        }
    }
}
