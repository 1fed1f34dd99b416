/*
 * Sets up a plain-text report: the simple-text report type, a text stylesheet, a .txt extension
 * and no images.
 */
using UtilsLib;

namespace P2CModel.Reports
{
  internal class TextReport : HTMLReport
  {
    public TextReport ()
      : base()
    {
      reportSettings.ReportType = ReportTypes.SimpleText;
      xsltStyleSheet = stylesheetName;
      fileExt = ext;
      withImages = false;
    }

    static private string stylesheetName = "text_report.xslt";
    static private string ext = ".txt";

  }
}
