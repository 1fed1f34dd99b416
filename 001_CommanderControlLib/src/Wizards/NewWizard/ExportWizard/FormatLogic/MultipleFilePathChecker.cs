/*
 * Accepts a path only when it ends with a forward or back slash, which is a folder path. It
 * ignores the separate-files flag, and reading Extension throws.
 */
using P2CModel.Tasks.Helpers;

namespace CommanderControlLib.Wizards.NewWizard.ExportWizard.FormatLogic
{
    class MultipleFilePathChecker : IPathChecker
    {
        public virtual bool PathCorrect(string path, bool separateFiles)
        {
            return path.EndsWith("/") || path.EndsWith("\\");
        }

        public virtual string Extension
        {
            get
            {
                throw new System.InvalidOperationException("Multiple file checker doesn't needs extension");
            }
        }
    }
}
