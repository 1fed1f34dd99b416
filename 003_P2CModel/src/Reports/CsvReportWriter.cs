/*
 * Writes a report as plain tab-separated text rather than markup, through a StreamWriter made over
 * the caller's stream. Simple named values go through WriteElementString, which maps each element
 * name to a fixed text layout or drops it. Richer report data goes through SerializeObject, which
 * looks up the object's exact runtime type in a dictionary filled by the constructor and calls the
 * matching private writer. All writers share one TextWriter and read column choices from the
 * report's NewReportSettings. Both public entry points flush in a finally block, so the stream
 * position always reflects the text written. RememberPosition must come before
 * WriteAtLastPosition, which patches text in earlier.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;
using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;
using P2CModel.Utils;
using System.Xml.Serialization;
using static P2CModel.Reports.HTMLReportClasses;
using File = P2CModel.Reports.HTMLReportClasses.File;
using Bookmark = P2CModel.Reports.HTMLReportClasses.Bookmark;

namespace P2CModel.Reports
{
    /// <summary>
    /// Emits the same report content as the HTML path, but as lines of text and tab-separated rows.
    /// It disposes the writer, and with it the caller's stream.
    /// </summary>
    public class CsvReportWriter : ReportWriter, IDisposable 
    {
        /// <summary>
        /// Column delimiter for every row this class writes; despite the class name the output is
        /// tab-separated, not comma-separated.
        /// </summary>
        private const string separator = "\t";
       
        private TextWriter writer;
        private HTMLReport report;
        /// <summary>
        /// Stack of base-stream byte offsets: RememberPosition pushes onto it and
        /// WriteAtLastPosition pops from it, so calls must nest in pairs.
        /// </summary>
        private List<long> positionstack = new List<long>();
        /// <summary>
        /// Localized column labels fetched once, when the type is first used. WriteFileList
        /// compares them against the user's chosen common properties to decide whether to write the
        /// allocated-size and size cells.
        /// </summary>
        private static readonly string strFsPropAllocatedSize = Model.Model.MainModel.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.CommonProperties.AllocatedLength");
        private static readonly string strFsPropSize = Model.Model.MainModel.ResourceManager.GetHeader("ReportsWizard.FilesPropertiesPage.CommonProperties.Size");

        public delegate void SerializeObjectDelegate(object obj);
        /// <summary>
        /// Keyed by exact runtime type, so a subclass or any other List&lt;T&gt; has no entry and
        /// is skipped in silence.
        /// </summary>
        private Dictionary<System.Type, SerializeObjectDelegate> serializeMap = new Dictionary<System.Type, SerializeObjectDelegate>();
        
        /// <summary>
        /// Wraps the stream in a StreamWriter with the given encoding and registers one writer
        /// method per supported report data type.
        /// </summary>
        public CsvReportWriter(Stream s, Encoding enc, ReportBase _report)
        {
            writer = new StreamWriter(s, enc);
            // The report must really be an HTMLReport; any other ReportBase makes this cast throw
            // InvalidCastException from the constructor. The report's NewReportSettings supply the
            // column lists used later.
            report = (HTMLReport)_report;

            // Each lambda casts back to the type it is registered under, so the cast cannot fail
            // when it is called through SerializeObject.
            serializeMap.Add(typeof(CaseInfo), (obj) => WriteCaseInfo((CaseInfo)obj));
            serializeMap.Add(typeof(RegistryStorage), (obj) => WriteRegistryStorage((RegistryStorage)obj));
            serializeMap.Add(typeof(OleStorage), (obj) => WriteOleStorage((OleStorage)obj));
            serializeMap.Add(typeof(FilePropertyStorage), (obj) => WriteFilePropertyStorage((FilePropertyStorage)obj));
            serializeMap.Add(typeof(IEStorage), (obj) => WriteIEStorage((IEStorage)obj));
            serializeMap.Add(typeof(List<Bookmark>), (obj) => WriteBookmarks((List<Bookmark>) obj));
            serializeMap.Add(typeof(List<SearchResult>), (obj) => WriteSearchResults((List<SearchResult>)obj));
            serializeMap.Add(typeof(List<Message>), (obj) => WriteNemxMessage((List<Message>) obj));
            serializeMap.Add(typeof(List<GridItem>), (obj) => WriteDSGridItem((List<GridItem>) obj));
            serializeMap.Add(typeof(List<ChatHistoryItem>), (obj) => WriteChatMList((List<ChatHistoryItem>)obj));
            serializeMap.Add(typeof(List<ImageItem>), (obj)=>WriteHelloImages((List<ImageItem>)obj));
            serializeMap.Add(typeof(List<MultiRow>), (obj) => WriteMultirowList((List<MultiRow>)obj));
            serializeMap.Add(typeof(List<SuppFileRow>), (obj) => ProcessSuppFiles((List<SuppFileRow>)obj));
            serializeMap.Add(typeof(List<File>), (obj) => WriteFileList((List<File>)obj));
            serializeMap.Add(typeof(List<HTMLReportClasses.Type>), (obj) => WriteTypes((List<HTMLReportClasses.Type>)obj));
            serializeMap.Add(typeof(DelegateSerializableList), (obj) => WriteLogs((DelegateSerializableList)obj));
        }

        #region WriteElements

        /// <summary>
        /// Start elements carry no value here, so they go through WriteElementString with an empty
        /// string. Names in its skip list produce nothing; any other name produces a "name: " line.
        /// </summary>
        public void WriteStartElement(string name)
        {
            this.WriteElementString(name, string.Empty);
        }

        /// <summary>
        /// Produces no output, so element nesting is flattened into the lines that
        /// WriteElementString and SerializeObject emit.
        /// </summary>
        public void WriteEndElement()
        {
        }

        #region WriteElementString

        /// <summary>
        /// Turns one named value into text by the rules of the switch, writes it, and flushes. Any
        /// exception is sent to Trace and swallowed, so a failed element leaves a gap in the report
        /// instead of stopping it.
        /// </summary>
        public void WriteElementString(string name, string val)
        {
            try
            {
                StringBuilder builder = new StringBuilder();

                // Names not listed below fall to the default case and are written as "name: value"
                // lines, so a new element name needs a case only if it should look different or be
                // hidden.
                switch (name)
                {
                    // Container and presentation-only elements have no text form; returning here
                    // still runs the finally block, so the writer is flushed.
                    case "FsFolder":
                    case "ChatFolder":
                    case "NEMXFolder":
                    case "ReportKeeper":
                    case "Indent":
                    case "Icon":
                    case "Chrome":
                    case "DsFolder":
                        return;
                    case "p2cVersion":
                        builder.AppendLine(val);
                        break;
                    // The product name becomes the report title, followed by a long rule of equals
                    // signs.
                    case "ProductName":
                        builder.Append(val);
                        builder.Append(" Report \r\n======================================================================================================================================\r\n");
                        break;

                    // Starts a new storage block with a rule line; the value is ignored.
                    case "FSStorage":
                    case "ChatStorage":
                    case "NEMXStorage":
                    case "DSCaseStorage":
                    case "SQLiteStorage":
                        builder.Append("======================================================================================================================================\r\n");
                        break;

                    // A folder name starts on a new line and is followed by padding spaces with no
                    // line ending.
                    case "FsFolderName":
                    case "ChatFolderName":
                    case "NemxFolderName":
                    case "DsFolderName":
                    case "SQLiteFolderName":
                    case "FilePropertyStorageFolderName":
                        builder.Append("\r\n");
                        builder.Append(val);
                        builder.Append("            ");
                        break;

                    // Rewrites text at the offset saved by the last RememberPosition instead of
                    // appending. For val "12" the patch is " (12)\r\n". The builder stays empty,
                    // so the later Write call adds nothing. Without a matching RememberPosition
                    // the stack is empty, the index is -1, and the resulting exception is caught
                    // and traced below.
                    case "Count":
                        WriteAtLastPosition(string.Format(" ({0})\r\n", val)); 
                        break;

                    // Written as "Description: value" like the default case, but closed by a rule
                    // line that separates the header from what follows.
                    case "Description":
                        builder.Append(name);
                        builder.Append(": ");
                        builder.Append(val);
                        builder.Append("\r\n======================================================================================================================================\r\n");
                        break;
                    case "CaseLogHeader":
                        builder.AppendLine("======================================================================================================================================");
                        builder.AppendLine("CASE LOG");
                        builder.AppendLine("======================================================================================================================================");
                        break;
                    case "CaseLogPath":
                        builder.Append("Case Log exported to: ");
                        builder.AppendLine(val);
                        break;
                    // Example: name "Examiner", val "X" gives "Examiner: X" plus a line ending.
                    default:
                        builder.Append(name);
                        builder.Append(": ");
                        builder.AppendLine(val);
                        break;
                }

                writer.Write(builder.ToString());
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e);
            }
            finally
            {
                // The flush runs even on the early return and on failure. RememberPosition reads
                // the base stream's Position, which counts only flushed bytes.
                writer.Flush();
            }
        }

        #endregion
        public void WriteRaw(char[] buff, int start, int count)
        {
        }
#endregion
        #region SerializeObject

        /// <summary>
        /// Dispatches by obj.GetType() through serializeMap. A type with no entry writes nothing. A
        /// null obj throws NullReferenceException, which is traced and swallowed like any error
        /// inside the chosen writer.
        /// </summary>
        public void SerializeObject(object obj)
        {
            try
            {
                SerializeObjectDelegate serializeObjectDelegate = null;
                // TryGetValue does not match base types or interfaces. A List<File> is found only
                // because its runtime type is exactly the registered closed generic type.
                if (serializeMap.TryGetValue(obj.GetType(), out serializeObjectDelegate))
                {
                    serializeObjectDelegate(obj);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e);
            }
            finally
            {
                writer.Flush();
            }
        }

        /// <summary>
        /// Quotes a value in CSV style so tabs, line breaks and quotes inside it stay in one cell.
        /// Embedded quotes are doubled and the whole value is wrapped: a"b becomes "a""b". A null
        /// val throws at Replace.
        /// </summary>
        private void WriteStringWithReplace(string val)
        {
            val = val.Replace("\"", "\"\"");
            val = string.Format("\"{0}\"", val);
            writer.Write(val);
        }


        

        /// <summary>
        /// Writes a BOOKMARKS banner, then for each bookmark its folder path, its
        /// "title:&lt;tab&gt; value" pairs, an optional File line, and a dashed divider.
        /// </summary>
        private void WriteBookmarks(List<Bookmark> list)
        {
            writer.WriteLine("======================================================================================================================================");
            writer.WriteLine("BOOKMARKS");
            writer.WriteLine("======================================================================================================================================");

            foreach (Bookmark bkmrk in list)
            {
                writer.WriteLine(bkmrk.FolderHierarchi);

                foreach (Item item in bkmrk.BkmrkProperties)
                {
                    // Only exact empty strings are skipped here, so a null V still produces a line
                    // with an empty value. The data properties below are filtered the other way,
                    // on null only.
                    if (item.V != string.Empty)
                    {
                        writer.Write(string.Format("{0}:{1} {2}\r\n", item.T, separator, item.V));
                    }
                }

                // The format already ends in CRLF and WriteLine adds another, so a blank line
                // follows the File entry.
                if (bkmrk.LinkText != null)
                {
                    writer.WriteLine(string.Format("File:{0} {1}\r\n", separator, bkmrk.LinkText));
                }
                foreach (Item item in bkmrk.DataProperties)
                {
                    if (item.V != null)
                    {
                        writer.Write(string.Format("{0}:{1} {2}\r\n", item.T, separator, item.V));
                    }
                }

                writer.WriteLine("------------------------------------------------------------------------------");
            }
        }

        /// <summary>
        /// Each result takes two lines, Name and Source, followed by a dashed divider; no escaping
        /// is applied.
        /// </summary>
        private void WriteSearchResults(List<SearchResult> list)
        {
            writer.WriteLine("======================================================================================================================================");
            writer.WriteLine("SEARCH RESULTS");
            writer.WriteLine("======================================================================================================================================");

            foreach (SearchResult sr in list)
            {
                writer.Write(string.Format("Name: {0}\r\n", sr.Name));
                writer.Write(string.Format("Source: {0}\r\n", sr.Source));

                writer.WriteLine("------------------------------------------------------------------------------");
            }

        }

        /// <summary>
        /// For each type, writes its name, a header row, and one row per file. Header and rows both
        /// start with a tab, so the table is indented one column under the type name.
        /// </summary>
        private void WriteTypes(List<HTMLReportClasses.Type> list)
        {

            writer.WriteLine("======================================================================================================================================");
            writer.WriteLine("Types of sorted files");
            writer.WriteLine("======================================================================================================================================");

            foreach (HTMLReportClasses.Type type in list)
            {
                writer.WriteLine(type.Name);
                StringBuilder typeInfoBuilder = new StringBuilder();

                
                    
                // Columns are fixed and match the order of the fields appended for each file
                // below. Adding a column means changing both places together.
                typeInfoBuilder.Append("\t");
                typeInfoBuilder.Append("Name");
                typeInfoBuilder.Append(separator);
                typeInfoBuilder.Append("Type");
                typeInfoBuilder.Append(separator);
                typeInfoBuilder.Append("Size");
                typeInfoBuilder.Append(separator);
                typeInfoBuilder.Append("MD5");
                typeInfoBuilder.Append(separator);
                typeInfoBuilder.Append("SHA1");
                typeInfoBuilder.Append(separator);
                typeInfoBuilder.Append("Creation Time");
                typeInfoBuilder.Append(separator);
                typeInfoBuilder.Append("Last Access Time");
                typeInfoBuilder.Append(separator);
                typeInfoBuilder.Append("Last Modification Time");

                writer.WriteLine(typeInfoBuilder.ToString());
               

                // Each file row reads Type, Size, MD5, SHA1 and the three timestamps without null
                // checks. A missing one throws, and SerializeObject traces it after part of the
                // table is written.
                foreach (File file in type.Items)
                {
                    typeInfoBuilder = new StringBuilder();
                    typeInfoBuilder.Append("\t");
                    typeInfoBuilder.Append(file.Name);
                    typeInfoBuilder.Append(separator);
                    typeInfoBuilder.Append(file.Type.V);
                    typeInfoBuilder.Append(separator);
                    typeInfoBuilder.Append(file.Size.V);
                    typeInfoBuilder.Append(separator);
                    typeInfoBuilder.Append(file.MD5.V);
                    typeInfoBuilder.Append(separator);
                    typeInfoBuilder.Append(file.SHA1.V);
                    typeInfoBuilder.Append(separator);
                    typeInfoBuilder.Append(file.CreationTime.V);
                    typeInfoBuilder.Append(separator);
                    typeInfoBuilder.Append(file.LastAccessTime.V);
                    typeInfoBuilder.Append(separator);
                    typeInfoBuilder.Append(file.LastModificationTime.V);

                    writer.WriteLine(typeInfoBuilder.ToString());
                    writer.WriteLine("\t------------------------------------------------------------------------------");
                }
            }
        }


        /// <summary>
        /// Fills the "csv_caseinfo" template with nine case fields in the positional order given
        /// below and writes the result line by line. This method has its own catch, so a bad
        /// template or a failed format is traced without reaching SerializeObject's handler.
        /// </summary>
        private void WriteCaseInfo(CaseInfo info)
        {
            try
            {
                string[] separators = new string[] { "\r\n" };
                // Placeholders {0} to {8} in the template map to case name, description,
                // investigator, phone, address, agency, fax, email and comments, in that order.
                string infoString = string.Format(GetTemplateString("csv_caseinfo"),
                    info.CaseName, info.CaseDescription, info.InvestigatorName, info.Phone, info.Address,
                    info.AgencyCompany, info.Fax, info.Email, info.Comments);

                // Splitting on CRLF with RemoveEmptyEntries drops blank lines, including those in
                // the template and empty field values that stood alone on a line. The remaining
                // lines are rewritten with the writer's own line ending.
                string[] lines = infoString.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                foreach (var line in lines)
                {
                    writer.WriteLine(line);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e);
            }
            finally
            {
                writer.Flush();
            }
        }

        /// <summary>
        /// Lists the path of each supplementary file on its own line under a banner, with no
        /// quoting.
        /// </summary>
        private void ProcessSuppFiles(List<SuppFileRow> list)
        {
            writer.WriteLine("======================================================================================================================================");
            writer.WriteLine("SUPPLEMENTARY FILES");
            writer.WriteLine("======================================================================================================================================");

            foreach (SuppFileRow item in list)
            {
                writer.Write(item.Path);
                writer.Write("\r\n");
            }
        }

        /// <summary>
        /// The list argument is not read. Every log record comes from the active case's provider
        /// through a callback, one record per call.
        /// </summary>
        private void WriteLogs(DelegateSerializableList list)
        {

            Case currCase = null;
            Model.Model.MainModel.GetActiveCaseThrow(out currCase);

            // Each record is expected to be a LogRecord; any other object makes the cast throw
            // inside the callback.
            currCase.Provider.GetLogs(result =>
            {
                LogRecord record = (LogRecord)result;

                // Example: category Info, a date and decrypted text "Opened" give [Info] <date> :
                // Opened plus CRLF. That whole string, with its line break, goes inside one pair
                // of quotes, and a second CRLF follows it.
                string t = string.Format("[{0}] {1} : {2}\r\n",record.Category,record.Date,LogCryptor.Decrypt(record.Text));
                this.WriteStringWithReplace(t);
                writer.Write("\r\n");

                return;
            });
        }

        /// <summary>
        /// Lets each caller of ProcessExifInof choose how an EXIF cell is written: value only in
        /// file rows, "title:value" in grid attachment cells.
        /// </summary>
        private delegate void ExifInfoItemDelegate(Item item);

        /// <summary>
        /// Writes a header row and then one tab-separated row per file. The first file alone
        /// decides which header columns appear, so every file in the list is assumed to have the
        /// same shape. An empty list writes nothing, not even a divider.
        /// </summary>
        private void WriteFileList(List<File> list) //File List
        {
            if (list.Count == 0)
            {
                return;
            }
            writer.WriteLine("------------------------------------------------------------------------------");
            
            // Attribute lists use a block layout, with name, type and property rows per entry,
            // instead of the table below.
            if (list[0].Type.V == "ATTRIBUTE")
            {
                foreach (File file in list)
                {
                    writer.WriteLine(string.Format("Name:{0}{1}", separator, file.Name));
                    writer.WriteLine(string.Format("{0}:{1}{2}", file.Type.T, separator, file.Type.V));
                    WriteMultirowList(file.Prop);
                    writer.Write("\r\n");
                }
                writer.WriteLine("------------------------------------------------------------------------------");
                return;
            }
            
            // Header cells each end in a separator, so every row, header included, ends with a
            // trailing tab before CRLF.
            writer.Write("Name" + separator);
            writer.Write("Type" + separator);

            // Hash columns appear only if the first file carries them. Each row below tests its
            // own file, so a file that lacks a hash the first one has writes no cell for it.
            if (list[0].MD5 != null)
            {
                writer.Write("MD5" + separator);
            }
            if (list[0].SHA1 != null)
            {
                writer.Write("SHA1" + separator);
            }
            // Files inside an archive get no common file-system columns, and their property titles
            // are read from the first row of Prop instead of from the fifth.
            var isArchived = list[0].InArchive;
            if (!isArchived)
            {
                foreach (var propType in report.NewReportSettings.CommonFSPropertiesToAdd)
                {
                    writer.Write(propType + separator);
                }
            }
            // The malware-scan column titles are added only for that report type.
            var type = report.NewReportSettings.ReportType;
            if (type == ReportTypes.CSV_MalwareScanResultsReport)
            {
                foreach (var propType in report.NewReportSettings.MalwareScanPropertiesToAdd)
                {
                    writer.Write(propType + separator);
                }
            }

            
            // Titles are taken from Prop starting at index 4 for regular files and 0 for archived
            // ones. Untitled or null cells add no header column.
            int startIndex = isArchived ? 0 : 4;
            for (int j = startIndex; j < list[0].Prop.Count; j++)
            {
                foreach (Item item in list[0].Prop[j].Cells)
                {
                    if (item != null)
                    {
                        if (item.T != string.Empty)
                        {
                            writer.Write(item.T + separator);
                        }
                    }
                }
            }

            writer.Write("\r\n");

            foreach (File file in list)
            {
               // The name is quoted because file names can contain tabs or quotes; the other
               // values in the row are written as they are.
               WriteStringWithReplace(file.Name);
               writer.Write(separator);
               writer.Write(file.Type.V); 
               writer.Write(separator);
               
               //HACK: writing out in same order as above
               if (file.MD5 != null)
               {
                   // Writes each hash value in the same column order as the header written above.
                   writer.Write(file.MD5.V);
                   writer.Write(separator);
               }
               if (file.SHA1 != null)
               {
                   writer.Write(file.SHA1.V);
                   writer.Write(separator);
               }
               // Size cells are written only when the user chose that localized column. A file
               // with no value still writes a separator, so later cells keep their header column.
               if (!isArchived && report.NewReportSettings.CommonFSPropertiesToAdd.Contains(strFsPropAllocatedSize))
               {
                   if (file.AllocatedSize != null)
                   {
                       writer.Write(file.AllocatedSize.V);
                       writer.Write(separator);
                   }
                   else
                   {
                       writer.Write(separator);
                   }
               }
               if (!isArchived && report.NewReportSettings.CommonFSPropertiesToAdd.Contains(strFsPropSize))
               {
                   if (file.Size != null)
                   {
                       writer.Write(file.Size.V);
                       writer.Write(separator);
                   }
                   else
                   {
                       writer.Write(separator);
                   }
               }

               // Ordinary properties and content-analysis properties are written one after the
               // other. Each cell with a non-empty title adds its value and a separator; untitled
               // cells add nothing.
               List<MultiRow>[] propcontanaliz = {file.Prop, file.ContentAnalysisProp};
               foreach (List<MultiRow> list2 in propcontanaliz)
               {
                    foreach (MultiRow row in list2)
                    {
                        foreach (Item item in row.Cells)
                        {
                            if ((item != null) && (item.T != null) && (item.T != string.Empty))
                            {
                                writer.Write(item.V);
                                writer.Write(separator);
                            }
                        }
                    }
                }
               
               // EXIF values are appended as value-and-separator pairs; no header titles are
               // written for them.
               List<ExifInfo> listExifProp = file.ExifProp;
               ProcessExifInof(listExifProp, (Item item) =>
                {
                    writer.Write(string.Format("{0}{1}", item.V, separator));
                });
               
               writer.Write("\r\n");
           }
            writer.WriteLine("------------------------------------------------------------------------------");
        }

        /// <summary>
        /// Writes chat messages as a table. If the first message has no Prop, the header comes from
        /// the user's chosen chat columns and rows use the fixed Sender, To, Time, Received and
        /// Text fields. Otherwise titles and values come from each message's property rows. An
        /// empty list writes nothing.
        /// </summary>
        private void WriteChatMList(List<ChatHistoryItem> msglist)
        {
            if (msglist.Count == 0)
            {
                return;
            }
            writer.WriteLine("------------------------------------------------------------------------------");
            // Only the first message decides which header is written, so a list that mixes
            // messages with and without Prop gives rows that do not match it.
            if (msglist[0].Prop == null)
            {
                foreach (string propType in this.report.NewReportSettings.ChatPropertiesToAdd)
                {
                    writer.Write(propType + separator);
                }
            }
            else
            {
                foreach (MultiRow row in msglist[0].Prop)
                {
                    foreach (Item item in row.Cells)
                    {
                        writer.Write(item.T + separator);
                    }
                }
            }

            writer.Write("\r\n");
            // Messages with Prop write every cell value without null or title checks, in the order
            // their rows hold them.
            foreach (ChatHistoryItem item in msglist)
            {
                if (item.Prop != null)
                {
                    foreach (MultiRow propRow in item.Prop)
                    {
                        foreach (Item propItem in propRow.Cells)
                        {
                            writer.Write(propItem.V + separator);
                        }
                    }

                    writer.Write("\r\n");
                }
                else
                {

                    // For each fixed field a missing value still writes an empty cell when its
                    // column was selected, so later cells stay under the right header. If a column
                    // was not selected, nothing is written.
                    if (item.Sender != null)
                    {
                        writer.Write(item.Sender.V + separator);
                    }
                    else if (report.NewReportSettings.ChatPropertiesToAdd.Contains(HTMLReport.strChatFrom))
                    {
                        writer.Write(separator);
                    }
                    if (item.To != null)
                    {
                        writer.Write(item.To.V + separator);
                    }
                    else if (report.NewReportSettings.ChatPropertiesToAdd.Contains(HTMLReport.strChatTo))
                    {
                        writer.Write(separator);
                    }
                    if (item.Time != null)
                    {
                        writer.Write(item.Time.V + separator);
                    }
                    else if (report.NewReportSettings.ChatPropertiesToAdd.Contains(HTMLReport.strChatTime))
                    {
                        writer.Write(separator);
                    }
                    if (item.Received != null)
                    {
                        writer.Write(item.Received.V + separator);
                    }
                    else if (report.NewReportSettings.ChatPropertiesToAdd.Contains(HTMLReport.strChatReceived))
                    {
                        writer.Write(separator);
                    }

                    if (item.Text != null)
                    {
                        WriteStringWithReplace(item.Text.V);
                        writer.Write(separator);
                    }
                    else if (report.NewReportSettings.ChatPropertiesToAdd.Contains(HTMLReport.strChatText))
                    {
                        writer.Write(separator);
                    }

                    writer.Write("\r\n");
                }
            }

            // Uses Write, not WriteLine, so the closing divider has no line ending and the next
            // output continues on the same line.
            writer.Write("------------------------------------------------------------------------------");
        }

        /// <summary>
        /// Takes the header from the first image's property titles and writes one row of values per
        /// image, with no dividers and no null checks on cells.
        /// </summary>
        private void WriteHelloImages(List<ImageItem> list)
        {
            if (list.Count == 0)
            {
                return;
            }
            foreach (MultiRow row in list[0].Properties)
            {
                foreach (Item item in row.Cells)
                {
                    writer.Write(item.T + separator);
                }
            }

            writer.Write("\r\n");
            foreach (ImageItem item in list)
            {
                foreach (MultiRow propRow in item.Properties)
                {
                    foreach (Item propItem in propRow.Cells)
                    {
                        writer.Write(propItem.V + separator);
                    }
                }

                writer.Write("\r\n");
            }
        }

        /// <summary>
        /// Writes grid items as a table whose header comes from the first item's property titles. A
        /// null header cell still takes a column. An empty list writes nothing.
        /// </summary>
        private void WriteDSGridItem(List<GridItem> gridItemList)
        {
            if (gridItemList.Count == 0)
            {
                return;
            }
            writer.Write("\r\n");
            foreach (MultiRow row in gridItemList[0].Prop)
            {
                foreach (Item item in row.Cells)
                {
                    if (item != null)
                    {
                        writer.Write(item.T + separator);
                    }
                    else
                    {
                        writer.Write(separator);
                    }
                }
            }
            writer.Write("\r\n");
            foreach (GridItem gridItem in gridItemList)
            {
                foreach (MultiRow row in gridItem.Prop)
                {
                    foreach (Item item in row.Cells)
                    {
                        // A null or empty value leaves the cell empty, but the separator is always
                        // written, so columns stay aligned with the header.
                        if (item != null && item.V != string.Empty)
                        {
                            writer.Write(item.V);
                        }
                        writer.Write(separator);
                    }
                }

                // Each attachment fills one trailing cell. The numbering starts at 1, and the
                // type, size and EXIF "title:value" parts each end with a semicolon.
                int index = 0;
                foreach (Attachment att in gridItem.Atts)
                {
                    index++;
                    // Only this leading part is quoted. The type, size and EXIF text after it are
                    // written outside the quotes.
                    WriteStringWithReplace(string.Format("Attacment {0}: {1};", index, att.Name));
                    if (att.Type != string.Empty)
                    {
                        writer.Write(string.Format("Type: {0};", att.Type));
                    }
                    if (att.Size != string.Empty)
                    {
                        writer.Write(string.Format("{0}: {1};", HTMLReport.strSize, att.Size));
                    }

                    List<ExifInfo> listExifProp = att.ExifProp;
                    ProcessExifInof(listExifProp, (Item item) =>
                    {
                        writer.Write(string.Format("{0}:{1}", item.T, item.V));
                    });
                    writer.Write(separator);
                }
                writer.Write("\r\n");
            }
            writer.WriteLine("------------------------------------------------------------------------------");
        }

        /// <summary>
        /// Writes mail messages as a table whose header is the user's chosen mail columns, then per
        /// message: subject, from, to, cc, bcc, property cells, optional extra info and ID, and
        /// attachment cells. An empty list writes nothing.
        /// </summary>
        private void WriteNemxMessage(List<Message> msglist)
        {
            if (msglist.Count == 0)
            {
                return;
            }
            writer.Write("\r\n");
            foreach (string propType in this.report.NewReportSettings.MailPropertiesToAdd)
            {
                writer.Write(propType + separator);
            }
            writer.Write("\r\n");
            foreach (Message msg in msglist)
            {
                // Subject and To are quoted because they often hold commas, quotes or several
                // addresses. From is written as it is.
                if (msg.Subject != null)
                {
                    this.WriteStringWithReplace(msg.Subject.V);
                    writer.Write(separator);
                }
                else if (report.NewReportSettings.MailPropertiesToAdd.Contains(HTMLReport.strSubject))
                {
                    writer.Write(separator);
                }

                if (msg.From != null)
                {
                    writer.Write(msg.From.V + separator);
                }
                else if (report.NewReportSettings.MailPropertiesToAdd.Contains(HTMLReport.strFrom))
                {
                    writer.Write(separator);
                }

                if (msg.To != null)
                {
                    this.WriteStringWithReplace(msg.To.V);
                    writer.Write(separator);
                }
                else if (report.NewReportSettings.MailPropertiesToAdd.Contains(HTMLReport.strTo))
                {
                    writer.Write(separator);
                }

                // For CC and BCC the separator depends only on whether the column was selected,
                // not on whether a value was written.
                if (msg.CC != null)
                {
                    this.WriteStringWithReplace(msg.CC.V);
                }
                if (report.NewReportSettings.MailPropertiesToAdd.Contains(HTMLReport.strCc))
                {
                    writer.Write(separator);
                }

                if (msg.BCC != null)
                {
                    this.WriteStringWithReplace(msg.BCC.V);
                }
                if (report.NewReportSettings.MailPropertiesToAdd.Contains(HTMLReport.strBcc))
                {
                    writer.Write(separator);
                }

                // Null cells are skipped with no separator. Cells with an empty value still write
                // one, keeping their column.
                foreach (MultiRow row in msg.Prop)
                {
                    foreach (Item item in row.Cells)
                    {
                        if (item != null)
                        {
                            if (item.V != string.Empty)
                            {
                                writer.Write(item.V);
                            }
                            writer.Write(separator);
                        }
                    }
                }
                // Extra info and Internet ID are written only when present, with no empty-cell
                // placeholder when absent.
                if (msg.AuxInfo != null)
                {
                    writer.Write(msg.AuxInfo.V + separator);
                }
                if (msg.InternetID != null)
                {
                    writer.Write(msg.InternetID.V + separator);
                }
                // Attachments use the same one-cell-per-attachment layout as grid items, but
                // without EXIF data.
                int index = 0;
                foreach (Attachment att in msg.Atts)
                {
                    index++;
                    WriteStringWithReplace(string.Format("Attacment {0}: {1};", index, att.Name));
                    if (att.Type != string.Empty)
                    {

                        writer.Write(string.Format("Type: {0};", att.Type));
                    }
                    if (att.Size != string.Empty)
                    {
                        writer.Write(string.Format("{0}: {1};",HTMLReport.strSize,att.Size));
                    }
                    writer.Write(separator);
                }
                writer.Write("\r\n");
            }
            writer.WriteLine("------------------------------------------------------------------------------");
        }

        /// <summary>
        /// Writes the storage header from its template, then each registry folder followed by a
        /// dashed divider.
        /// </summary>
        private void WriteRegistryStorage(RegistryStorage storage)
        {
            WriteStorageHeader(storage);

            foreach (RegistryFolder folder in storage.Folders)
            {
                WriteRegistryFolder(folder);
                writer.WriteLine("------------------------------------------------------------------------------");
            }
        }

        /// <summary>
        /// Writes the folder title with its count, its property rows, and a "---" marker, then a
        /// key table. The header comes from the first record; each row writes only its own non-null
        /// fields.
        /// </summary>
        private void WriteRegistryFolder(RegistryFolder folder)
        {
            writer.WriteLine(string.Format("{0}({1})", folder.Name, folder.Count));
            WriteMultirowList(folder.Properties);
            writer.WriteLine("---");
            // A folder with no records ends after the marker, before any key table.
            if (folder.Items.Count < 1)
            {
                return;
            }
            // Name is assumed present on every record. Data, Type, MD5 and SHA1 columns appear in
            // the header only if the first record has them.
            RegistryRecord record = folder.Items[0];
            writer.Write(record.Name.T + separator);
            if (record.Data != null)
            {
                writer.Write(record.Data.T + separator);
            }
            if (record.Type != null)
            {
                writer.Write(record.Type.T + separator);
            }
            if (record.MD5 != null)
            {
                writer.Write(record.MD5.T + separator);
            }
            if (record.SHA1 != null)
            {
                writer.Write(record.SHA1.T + separator);
            }
            writer.Write("\r\n");
            // Each record writes its name plus whichever of its optional fields are non-null, in
            // header order. Records shaped unlike the first one shift their cells.
            foreach (RegistryRecord item in folder.Items)
            {
               writer.Write(item.Name.V + separator);
               if (item.Data != null)
               {
                   writer.Write(item.Data.V + separator);
               }
               if (item.Type != null)
               {
                   writer.Write(item.Type.V + separator);
               }
               if (item.MD5 != null)
               {
                   writer.Write(item.MD5.V + separator);
               }
               if (item.SHA1 != null)
               {
                   writer.Write(item.SHA1.V + separator);
               }
               writer.Write("\r\n");
            }
        }

        /// <summary>
        /// For each folder writes its title and count, then one "title :&lt;tab&gt; value" line per
        /// property with the value quoted, then a divider.
        /// </summary>
        private void WriteOleStorage(OleStorage storage)
        {
            WriteStorageHeader(storage);

            foreach (OleFolder folder in storage.Folders)
            {
                writer.WriteLine(string.Format("{0}({1})", folder.Name, folder.Count));
                foreach (Item item in folder.Properties)
                {
                    // Gives "Title :<tab> " followed by the quoted value, so the value sits in the
                    // second tab column.
                    writer.Write(string.Format("{0} :{1} ", item.T, separator));
                    WriteStringWithReplace(item.V);
                    writer.Write("\r\n");
                }
                writer.WriteLine("------------------------------------------------------------------------------");
            }
        }

        /// <summary>
        /// Uses the same layout as WriteOleStorage, applied to file-property folders.
        /// </summary>
        private void WriteFilePropertyStorage(FilePropertyStorage storage)
        {
            WriteStorageHeader(storage);
            foreach (FilePropertyStorageFolder folder in storage.Folders)
            {
                writer.WriteLine(string.Format("{0}({1})", folder.Name, folder.Count));
                foreach (Item item in folder.Properties)
                {
                    writer.Write(string.Format("{0} :{1} ", item.T, separator));
                    WriteStringWithReplace(item.V);
                    writer.Write("\r\n");
                }
                writer.WriteLine("------------------------------------------------------------------------------");
            }
        }

        /// <summary>
        /// Writes browser history as a table. The column list is chosen from the storage
        /// description, and for each record and column the first cell with that title supplies the
        /// value. A record with no matching cell gets an empty one.
        /// </summary>
        private void WriteIEStorage(IEStorage storage)
        {
            WriteStorageHeader(storage);


            List<string> listtowork;
            // ToLower makes the match case-insensitive: a description containing "Firefox" or
            // "Chrome" picks that browser's columns, and any other description falls back to the
            // IE columns.
            if (storage.Description.ToLower().Contains("firefox"))
            {
                foreach (string desc in report.NewReportSettings.FirefoxPropertiesToAdd)
                {
                    writer.Write(desc + separator);
                }
                listtowork = report.NewReportSettings.FirefoxPropertiesToAdd;
            }
            else if (storage.Description.ToLower().Contains("chrome"))
            {
                foreach (string desc in report.NewReportSettings.ChromePropertiesToAdd)
                {
                    writer.Write(desc + separator);
                }
                listtowork = report.NewReportSettings.ChromePropertiesToAdd;
            }
            else
            {
                foreach (string desc in report.NewReportSettings.IEPropertiesToAdd)
                {
                    writer.Write(desc + separator);
                }
                listtowork = report.NewReportSettings.IEPropertiesToAdd;
            }
            
            writer.Write("\r\n");

            // The output cell order follows the selected column list, not the order of the
            // record's properties, so every row lines up with the header.
            foreach (IERecord rec in storage.Records)
            {
                foreach (string str in listtowork)
                {
                    bool isFind = false;
                    foreach (MultiRow multiRow in rec.Properties)
                    {
                        bool isExit = false;
                        foreach (Item item in multiRow.Cells)
                        {
                            if (item.T == str)
                            {
                                // Header values can span several lines. Line breaks become spaces
                                // and the value is quoted in CSV style. This changes item.V on the
                                // record's own item, not a copy.
                                if (item.T == "Header")
                                {
                                    item.V = item.V.Replace("\r\n", " ");
                                    item.V = item.V.Replace("\"", "\"\"");
                                    item.V = string.Format("\"{0}\"", item.V);
                                }
                                writer.Write(item.V);
                                writer.Write(separator);

                                isExit = true;
                                isFind = true;

                                break;
                            }
                        }
                        if (isExit)
                        {
                            break;
                        }
                    }
                    // Example: columns [URL, Title] and a record holding only URL give
                    // "url<tab><tab>" then CRLF.
                    if (!isFind)
                    {
                        writer.Write(separator);
                    }
                }
                writer.Write("\r\n");
            }
        }

        /// <summary>
        /// Writes each qualifying row of a property grid as one line of "title:&lt;tab&gt;
        /// value&lt;tab&gt;" cells. A null list is ignored.
        /// </summary>
        private void  WriteMultirowList(List<MultiRow> list)
        {
            if (list == null)
            {
                return;
            }

            foreach (MultiRow row in list)
            {
                // A row qualifies only if it has at least three cells and one of its first three
                // has a non-empty title. Shorter rows and rows untitled in those places are
                // skipped.
                if (row != null && row.Cells.Length >= 3 &&
                    (row.Cells[0] != null || row.Cells[1] != null || row.Cells[2] != null))
                {
                    // This reads T only on those of the first three cells that are non-null,
                    // because the check above needs only one of them to be non-null.
                    if ((row.Cells[0] != null && !string.IsNullOrEmpty(row.Cells[0].T)) || 
                                    (row.Cells[1] != null && !string.IsNullOrEmpty(row.Cells[1].T)) ||
                                    (row.Cells[2] != null && !string.IsNullOrEmpty(row.Cells[2].T)))
                    { 
                        foreach (Item item in row.Cells)
                        {
                            // Example: cells [A=1, null, B=2] write "A:<tab>
                            // 1<tab><tab><tab>B:<tab> 2<tab>" and then CRLF.
                            if (item != null && item.T != null && item.T != string.Empty)
                            {
                                string str = string.Format("{0}:{1} {2}{1}", item.T, separator, item.V);
                                writer.Write(str);
                            }
                            else
                            {
                                // An untitled or null cell writes two separators, the width of a
                                // titled cell's title and value, so the cells after it keep their
                                // columns.
                                writer.Write(separator + separator);
                            }
                        }
                        writer.Write("\r\n");
                    }       
                }
            }
        }

        /// <summary>
        /// Lets every storage writer share one header layout built from the table's name,
        /// description and source.
        /// </summary>
        private void WriteStorageHeader(Table storage)
        {
            WriteStorageHeader(storage.Name, storage.Description, storage.Source);
        }

        /// <summary>
        /// The "csv_storageheader" template takes {0} name, {1} description and {2} source; its own
        /// text decides any line endings.
        /// </summary>
        private void WriteStorageHeader(string name, string description, string source)
        {
            var template = GetTemplateString("csv_storageheader");
            writer.Write(string.Format(template, name, description, source));
        }
        #endregion

        #region position functions
        /// <summary>
        /// Pushes the current byte offset of the underlying stream. The cast holds because the
        /// constructor always creates a StreamWriter. Text still buffered in the writer is not
        /// counted, which the flushes in the public methods cover.
        /// </summary>
        public void RememberPosition()
        {
            StreamWriter retWriter = (StreamWriter)this.writer;
            Stream str = retWriter.BaseStream;
            long position=str.Position;
            this.positionstack.Add(position);
        }
        /// <summary>
        /// Pops the last saved offset, overwrites bytes before it with data, flushes, and moves
        /// back to the end so appending resumes there. With an empty stack the index is -1 and the
        /// list throws ArgumentOutOfRangeException.
        /// </summary>
        public void WriteAtLastPosition(string data)
        {
            StreamWriter retWriter = (StreamWriter)this.writer;

            long position = positionstack[positionstack.Count - 1];

            positionstack.RemoveAt(positionstack.Count - 1);

            // Starts writing 2 × data.Length bytes before the saved offset. For " (12)\r\n", 7
            // characters, and a saved offset of 500, writing starts at byte 486.
            retWriter.BaseStream.Seek(position - data.Length * 2, SeekOrigin.Begin);
            this.writer.Write(data);
            this.writer.Flush();
            // Without this seek, later writes would continue inside already written text instead
            // of at the end.
            retWriter.BaseStream.Seek(0, SeekOrigin.End);
        }

        #endregion
        #region IDisposable members
        /// <summary>
        /// Closing the StreamWriter also closes the stream handed to the constructor, so the caller
        /// must not use it afterwards.
        /// </summary>
        public void Dispose()
        {
            if (writer!=null)
                writer.Close();
        }
        #endregion

        #region static members

        /// <summary>
        /// Reads a named template from the resource manager as ASCII text and returns it whole. The
        /// stream and the reader are disposed on return.
        /// </summary>
        public static string GetTemplateString(String templateName)
        {
            using (Stream template = Model.Model.MainModel.ResourceManager.GetReportTemplateStream(templateName))
            {
                using (TextReader reader = new StreamReader(template, Encoding.ASCII))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Visits every cell of every EXIF entry in order and passes on only cells whose title and
        /// value are both non-empty. A null list throws at the foreach.
        /// </summary>
        private void ProcessExifInof(List<ExifInfo> listExifProp, ExifInfoItemDelegate exifInfoDelegate)
        {
            foreach (ExifInfo exifInfo in listExifProp)
            {
                if(exifInfo.Prop.Count != 0)
                {
                    foreach (MultiRow row in exifInfo.Prop)
                    {
                        foreach (Item item in row.Cells)
                        {
                            // Both title and value must be present, so half-filled EXIF cells add
                            // no text at all, not even a separator.
                            if (item != null && !string.IsNullOrEmpty(item.T) && !string.IsNullOrEmpty(item.V))
                            {
                                exifInfoDelegate(item);
                            }
                        }
                    }
                }
            }
        }
        
        #endregion
    }
}
