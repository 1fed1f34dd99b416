/*
 * Maps seven export formats to path checkers. Pmx and Pst get single-file checkers with fixed
 * extensions, and the other formats get the folder checker. The map is built once, when the class
 * is first used, and every lookup returns the same shared checker instance.
 */
using System.Collections.Generic;
using P2CModel.Tasks.Helpers;

namespace CommanderControlLib.Wizards.NewWizard.ExportWizard.FormatLogic
{
    public static class PathCheckerFactory
    {

        /// <summary>
        /// Initializes the correct path checker depending on the output format
        /// </summary>
        /// <returns>Path checker</returns>
        private static Dictionary<ExportOutputFormat, IPathChecker> InitMap()
        {
            return new Dictionary<ExportOutputFormat, IPathChecker> 
                {
                    { ExportOutputFormat.AttachOnly, new MultipleFilePathChecker() },
                    { ExportOutputFormat.Emlx, new MultipleFilePathChecker() },
                    { ExportOutputFormat.Eml, new MultipleFilePathChecker() },
                    { ExportOutputFormat.Mbox, new MultipleFilePathChecker() },
                    { ExportOutputFormat.Msg, new MultipleFilePathChecker() },
                    { ExportOutputFormat.Pmx, new EmxPathChecker() },
                    { ExportOutputFormat.Pst, new PstPathChecker() }
                };
        }

        static Dictionary<ExportOutputFormat, IPathChecker> map = InitMap();

        /// <summary>
        /// Throws KeyNotFoundException for a format that is not in the map.
        /// </summary>
        public static IPathChecker Get(ExportOutputFormat format)
        {
            return map[format];
        }

        public static bool IsSingleFileFormat(ExportOutputFormat format)
        {
            return format == ExportOutputFormat.Pmx || format == ExportOutputFormat.Pst;
        }

        /// <summary>
        /// For a folder format the checker's Extension throws InvalidOperationException, so call
        /// this only when IsSingleFileFormat is true.
        /// </summary>
        public static string GetExtension(ExportOutputFormat format)
        {
            return map[format].Extension;
        }
    }
}
