/*
 * Reuses the HTML search-result report to produce CSV output by swapping its type, file extension
 * and stylesheet.
 */
using System.Xml.Serialization;

using dorlafen.Interfaces;
using UtilsLib.Generic;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Tasks.Helpers;
using static P2CModel.Reports.SearchReportClasses;
using UtilsLib.Utills;

namespace P2CModel.Reports
{
	public class CsvSearchResultReport : HTMLSearchResultReport
	{
		private static string stylesheetName = "csv_search_report.xslt";
		private static string ext = ".csv";

		public CsvSearchResultReport() : base()
		{
			// This runs after the base constructor and replaces the HTML settings. Because images
			// are off, FlushSearchData sets each link text to the folder path followed by the
			// link.
			reportSettings.ReportType = ReportTypes.CSV_SearchResult;
			fileExt = ext;
			xsltStyleSheet = stylesheetName;
			withImages = false;
		}
	}
}
