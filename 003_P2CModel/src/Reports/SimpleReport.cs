/*
 * Writes a report to a temporary file as a fixed series of sections: header, investigator info,
 * supporting files and case log, sources, then a body that each subclass supplies. GenerateReport
 * opens "report.tmp" in the output folder, takes a ReportWriter from GetWriter, and calls the
 * section writers in that order. Subclasses can override any section or the writer. The CSV
 * malware report writes scan results streamed from the active case and leaves out the sources
 * section.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;
using UtilsLib.Utills;
using P2CModel.Utils;
using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;

namespace P2CModel.Reports {
    /// <summary>
    /// Subclasses must implement WriteBody and GetWriter. Image export is switched off here.
    /// </summary>
    internal abstract class SimpleReport : ReportBase {
        protected abstract void WriteBody(ReportWriter writer);

        public SimpleReport(ReportTypes reportType, string ext)
        {
            reportSettings.ReportType = reportType;
            fileExt = ext;

            withImages = false;
        }

        /// <summary>
        /// Always false, so these reports are not offered for translation.
        /// </summary>
        public override bool Translable
        {
            get
            {
                return false;
            }
        }

        protected virtual void WriteHeader(ReportWriter writer)
        {
            Case currCase;
            Model.Model.MainModel.GetActiveCaseThrow(out currCase);
            writer.WriteStartElement("Header");
            // p2cVersion must contain "v.", because the product name is the text before it.
            writer.WriteElementString("ProductName", p2cVersion.Substring(0, p2cVersion.IndexOf("v.")));
            writer.WriteElementString("DateTime", DateTime.Now.ToString());
            writer.WriteElementString("p2cVersion", p2cVersion);
            writer.WriteElementString("OutPath", folderPath);
            writer.WriteElementString("Case", currCase.Path);
            writer.WriteEndElement();
        }

        protected virtual void WriteInvestigatorInfo(ReportWriter writer)
        {
            if (reportSettings.IncludeInvInfo) {
                writer.SerializeObject(investigatorInfo);
            }
        }

        /// <summary>
        /// Supporting files are written only when suppFiles is set. The case log is either exported
        /// to a file and referenced by path, or serialized inline.
        /// </summary>
        protected virtual void WriteSupAndLogs(ReportWriter writer)
        {
            if (suppFiles != null) {
                List<SuppFileRow> suppFileRows = SuppFilesProcessing(suppFiles);
                writer.SerializeObject(suppFileRows);
            }

            if (reportSettings.IncludeCaseLog) {
                Case currCase;
                Model.Model.MainModel.GetActiveCaseThrow(out currCase);
                OnUpdateProgress(Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Progress.LogProcess"));
                if (reportSettings.ExportCaseLog) {
                    // FolderPath is used bare here, so it must already end with a path separator.
                    string dir = FolderPath + "case_log\\";
                    if (!Directory.Exists(dir)) {
                        Directory.CreateDirectory(dir);
                    }
                    string logpath = dir + caseName + ".log";
                    using (StreamWriter sw = File.CreateText(logpath)) {
                        // GetLogs hands each record to this callback while the StreamWriter is
                        // still open. Records in excluded categories are skipped, and the rest are
                        // decrypted and written as "[Category] Date : Text" lines.
                        currCase.Provider.GetLogs((result) => {
                                                      LogRecord record = (LogRecord)result;
                                                      if (!excludedCategories.ContainsKey(record.Category)) {
                                                          string line = String.Format("[{0}] {1} : {2}\r\n", record.Category, record.Date, LogCryptor.Decrypt(record.Text));
                                                          sw.Write(line);
                                                      }
                                                  });
                    }
                    // Without images the path is made absolute by prefixing folderPath. With
                    // images it stays relative to the output folder.
                    string path = string.Format(@"case_log\{0}.log", caseName);
                    if (!withImages) {
                        path = path.Insert(0, folderPath);
                    }

                    writer.WriteStartElement("CaseLog");
                    writer.WriteElementString("CaseLogPath", path);
                    writer.WriteEndElement();
                } else {
                    writer.WriteStartElement("CaseLog");
                    // The list is built from this report and serialized inside the CaseLog element
                    // instead of going to a separate file.
                    var log = new DelegateSerializableList(this);
                    writer.SerializeObject(log);
                    writer.WriteEndElement();
                }

            }
        }

        protected virtual void WriteSources(ReportWriter writer)
        {
            writer.WriteStartElement("Sources");

            foreach (INode sourceNode in sourceNodes) {
                writer.WriteStartElement("Source");

                // Nodes that are not mount points still produce an empty Source element.
                var srcNode = sourceNode as MountPointNode;
                if (srcNode != null) {
                    writer.WriteElementString("Source", srcNode.Source);
                    writer.WriteElementString("Name", sourceNode.Name);
                    // The evidence description is looked up from the first child node, which is
                    // cast to StorageNode.
                    writer.WriteElementString("Description", Model.Model.MainModel.ResourceManager.GetHeader("Reports.EvidenceTypes." + GetEvidenceDescription((StorageNode)sourceNode.Nodes[0])));
                }

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        public override void GenerateReport()
        {
            try {
                Aborted = false;
                caseName = NameChecker.FixWinName(investigatorInfo.CaseName);
                // CreateNew throws if report.tmp already exists. FileShare.Read lets other readers
                // open the file while it is being written.
                using (FileStream fs = File.Open(folderPath + "report.tmp", FileMode.CreateNew, FileAccess.Write, FileShare.Read)) {
                    using (ReportWriter writer = GetWriter(fs, Encoding.Unicode)) {
                        WriteHeader(writer);
                        WriteInvestigatorInfo(writer);
                        WriteSupAndLogs(writer);
                        WriteSources(writer);
                        WriteBody(writer);
                    }
                }
            } finally {
                // This runs even when writing throws, so the report is always saved after progress
                // is reported. Collecting, waiting for finalizers and collecting again reclaims
                // objects released by those finalizers before the save.
                OnUpdateProgress(Model.Model.MainModel.ResourceManager.GetMessage("ReportTask.Progress.Saving"));
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                SaveReportFromGuard();
            }
        }
    }

    internal class CsvMalwareScanResultsReport : SimpleReport {
        public CsvMalwareScanResultsReport()
            : base(ReportTypes.CSV_MalwareScanResultsReport, ext)
        {
            withImages = false;
        }

        static string ext = ".csv";

        protected override ReportWriter GetWriter(Stream s, Encoding enc)
        {
            return new MalwareScanReportWriter(s, enc, this);
        }

        protected void WriteMalwareScanResults(ReportWriter writer)
        {
            writer.WriteStartElement("MalwareScanResults");
            Case currCase;
            Model.Model.MainModel.GetActiveCaseThrow(out currCase);
            // Each scan result is serialized as the provider hands it over, so results are not
            // gathered into a list first.
            currCase.Provider.ProcessAllMalwareScanResults(result => writer.SerializeObject(result));
            writer.WriteEndElement();
        }

        protected override void WriteBody(ReportWriter writer)
        {
            writer.WriteStartElement("Body");
            WriteMalwareScanResults(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Left empty so the Sources section is omitted from the CSV.
        /// </summary>
        protected override void WriteSources(ReportWriter writer)
        {
            //no source information in scan results csv file
        }
    }
}
