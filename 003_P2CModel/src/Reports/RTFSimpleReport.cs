namespace P2CModel.Reports
{
    /// <summary>
    /// The investigator report as rich text, made by its own style sheet.
    /// </summary>
    internal class RTFSimpleReport : HTMLReport
    {
        public RTFSimpleReport()
            : base()
        {
            reportSettings.ReportType = ReportTypes.RTF_SimpleText;
            xsltStyleSheet = stylesheetName;
            fileExt = ext;
            withImages = false;
        }

        static private string stylesheetName = "rtf_report.xslt";
        static private string ext = ".rtf";
    }
}
