namespace CommanderControlLib.Wizards.NewWizard.ExportWizard.FormatLogic
{
    internal class EmxPathChecker : SingleFilePathChecker
    {
        /// <summary>
        /// Checks the provided path for the .pmx file
        /// </summary>
        /// <param name="path">Path to check</param>
        /// <returns>True if .pmx provided</returns>
        protected override bool PathCorrectImpl(string path)
        {
            // The comparison is case-sensitive, so ".PMX" is rejected.
            return path.EndsWith(".pmx");
        }

        public override string Extension
        {
            get
            {
                // Must agree with the suffix tested in PathCorrectImpl.
                return ".pmx";
            }
        }
    }
}
