/*
 * Reuses the HTML report but swaps in a tree-view stylesheet and a .html file extension.
 */
using UtilsLib;

namespace P2CModel.Reports
{
  class TreeViewReport : HTMLReport
  {
    public TreeViewReport ()
      : base()
    {
      xsltStyleSheet = stylesheetName;
      fileExt = ext;
    }

    static private string stylesheetName = "treeview_report.xslt";
    static private string ext = ".html";

  } // class TreeViewReport
}
