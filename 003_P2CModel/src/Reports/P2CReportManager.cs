using System;
using UtilsLib.Generic;
using P2CModel.NodesLogic;
using System.Xml.Serialization;
using P2CModel.Sessions;
using P2CModel.Nodes.Storage;
using P2CModel.Tasks.Helpers;

namespace P2CModel.Reports
{
    /// <summary>
    /// The member names are the values stored, so renaming them changes saved data.
    /// </summary>
    public enum ExportType { eml_export, mht_export, EML = eml_export, MHT = mht_export };

    /// <summary>
    /// Serializable enums are stored by name in saved settings, so their members must not be
    /// renamed.
    /// </summary>
    [Serializable]
    public enum Including
    {
        All, Checked, No,
        // The names of 001's report wizard pages.
        IncludeAll = All, AllData = All, all = All,
        IncludeChecked = Checked, Check = Checked, OnlyChecked = Checked, custom = Checked,
        IncludeNo = No, DontInclude = No, Nothing = No, none = No
    };

    /// <summary>
    /// Report types
    /// </summary>
    [Serializable]
    public enum ReportTypes
    {
		/// <summary>
		/// Interactive HTML with tree view
		/// </summary>
        HTML_Investigator,
        /// <summary>
        /// New report types should go at the end, so the numbers of existing members do not shift.
        /// </summary>
        HTML_TreeView,
        SimpleText,
        RTF_SimpleText,
        CSV_Text,
        HTML_Summary,
        HTML_SearchResult,
        CSV_SearchResult,
        HTML_Email,
        CSV_MalwareScanResultsReport,
        TablePerDisk,
        DCBounty,
        DCMail,
        Custom,
        // The names of 001's report wizard and search report form.
        HTML = HTML_Investigator, HTMLSummary = HTML_Summary, RTF = RTF_SimpleText, Simple = SimpleText,
        Csv = CSV_Text, EmailReport = HTML_Email, MalwareScanResults = CSV_MalwareScanResultsReport,
        HTML_REPORT = HTML_SearchResult, CSV_REPORT = CSV_SearchResult
    }
}
