/*
 * Search-page command that builds a search results report. A click opens SearchReportForm. On OK
 * it configures an ExtendReportTask from the dialog's choices, the search options and the active
 * case's info, then queues the task on the model's TaskPool, so the report itself is produced by
 * the task and not during the click. Selecting in the results tree enables the command only when
 * there are results.
 */
using System;

using CommanderControlLib.Forms;
using CommanderControlLib.Controls.Search;
using DevExpress;
using DevExpress.XtraBars;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarSearchPage
{
    ///<summary> Represent the Generate Search Results Report Command</summary>
    public class GenerateSearchResultsReportCommand : SearchSelectionCommand
    {
        private static string btnHeaderText = "Ribbon.Button.GenerateSearchResultsReport";
        private static string btnImage = "Ribbon.SearchPage.generateSearchResultsReport.png";

        ///<summary> Constructor </summary>
        public GenerateSearchResultsReportCommand()
            : base(btnHeaderText, btnImage, false)
        {
            // Trial builds never show the report button.
            Visibility = (IsTrial) ? BarItemVisibility.Never : BarItemVisibility.Always;
        }

        protected override void OnBtnClick(SearchResultsCommandOptions searchResultsCommandOptions)
        {
            try
            {
                // The using block disposes the dialog once its values have been copied into the
                // report. Any result other than OK leaves nothing queued.
                using (SearchReportForm reportForm = new SearchReportForm(searchResultsCommandOptions.EmailExportEnabled))
                {
                    if (reportForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        P2CModel.Tasks.Storage.ExtendReportTask er = new P2CModel.Tasks.Storage.ExtendReportTask(reportForm.ReportType);
                        // The cast assumes the task created for the chosen report type holds an
                        // HTMLSearchResultReport. If it does not, the InvalidCastException is
                        // caught below and reported.
                        P2CModel.Reports.HTMLSearchResultReport report = (P2CModel.Reports.HTMLSearchResultReport)er.Report;
                        er.Report.FolderPath = reportForm.DestinationPath;
                        report.SearchProcessor = searchResultsCommandOptions.SearchProcessor;
                        report.ExportFiles = reportForm.ExportData;
                        report.IncludeInfo = reportForm.IncludeInfo;
                        P2CModel.Model.Case activeCase;
                        Common.Model.GetActiveCaseThrow(out activeCase);
                        report.InvestigatorInfo = activeCase.Info;
                        report.ExportType = reportForm.ExportType;
                        report.ContextBefore = reportForm.ContextBefore;
                        report.ContextAfter = reportForm.ContextAfter;

                        report.UsedSearchParamsTypes = searchResultsCommandOptions.UsedSearchParamsTypes;
                        // The report is fully configured before the task is queued.
                        Common.Model.TaskPool.Add(er);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        protected override void OnTreeViewResultsItemClick(SearchResultsCommandOptions searchResultsCommandOptions)
        {
            try
            {
                // Enabled and NeedShowInContextMenu get the same value. The && chain stops at the
                // first null, so null options or a null tree give false. A tree with 0 nodes also
                // gives false, while 1 or more nodes gives true.
                Enabled = NeedShowInContextMenu =
                          searchResultsCommandOptions != null &&
                          searchResultsCommandOptions.TreeViewResults != null &&
                          searchResultsCommandOptions.TreeViewResults.Nodes.Count > 0;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }
    }
}
