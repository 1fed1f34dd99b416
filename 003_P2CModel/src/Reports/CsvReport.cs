using System.IO;
using System.Text;

namespace P2CModel.Reports
{
    /// <summary>
    /// The investigator report written straight as tab separated text; no style sheet runs over
    /// it.
    /// </summary>
    internal class CsvReport : HTMLReport
    {
        public CsvReport()
            : base()
        {
            reportSettings.ReportType = ReportTypes.CSV_Text;
            fileExt = ext;
            withImages = false;
        }

        static private string ext = ".csv";

        public override bool Translable
        {
            get { return false; }
        }

        protected override ReportWriter GetWriter(Stream s, Encoding enc)
        {
            return new CsvReportWriter(s, enc, this);
        }
    }
}
