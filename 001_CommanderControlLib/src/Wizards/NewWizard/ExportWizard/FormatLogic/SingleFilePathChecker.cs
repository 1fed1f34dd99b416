/*
 * When separate files are requested, a single-file format falls back to the folder rule of ending
 * in a slash. Otherwise the subclass checks the file extension.
 */
namespace CommanderControlLib.Wizards.NewWizard.ExportWizard.FormatLogic
{
    internal abstract class SingleFilePathChecker : MultipleFilePathChecker
    {
        protected abstract bool PathCorrectImpl(string path);

        public override bool PathCorrect(string path, bool separateFiles)
        {
            if (separateFiles)
            {
                return base.PathCorrect(path, separateFiles);
            }
            return this.PathCorrectImpl(path);
        }
    }
}
