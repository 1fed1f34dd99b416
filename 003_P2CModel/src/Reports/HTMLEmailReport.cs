/*
 * Produces the HTML e-mail report, which is rendered with the email_report.xslt stylesheet and
 * saved with an .html extension. ProcessEmail first turns the selected mail properties into a
 * column layout and serializes it. It also records in four flags which grouped columns exist, then
 * hands off to the base class. RecursiveReadNEMX walks an NEMX storage tree depth first, writing
 * one NEMXFolder element per folder and one serialized message object per mail, and exports
 * attachments and embedded messages along the way. The chat, file-system, browser and registry
 * overrides are empty, so those sources add nothing to this report.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.Nodes;
using P2CModel.Resources;
using System.Windows.Forms;
using System.Resources;
using System.Drawing.Imaging;
using System.Text;
using P2CModel.Model;
using UtilsLib.Generic;
using System.Windows.Forms.VisualStyles;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using Options = System.Text.RegularExpressions.RegexOptions;

namespace P2CModel.Reports
{
    class HTMLEmailReport : HTMLReport
    {
        /// <summary>
        /// Sets the report type and the stylesheet and extension fields that the base report uses;
        /// the static fields read here are initialized before any instance exists.
        /// </summary>
        public HTMLEmailReport()
        {
            reportSettings.ReportType = ReportTypes.HTML_Email;
            xsltStyleSheet = stylesheetName;
            this.fileExt = ext;
        }

        /// <summary>
        /// Four groups of mail property keys. ProcessEmail collapses each group into a single
        /// column, so any number of selected keys from one group yields one column. Static
        /// initializers run in declaration order before first use.
        /// </summary>
        static List<string> DateProperties = InitializeDateProperties();
        static List<string> RecipientProperties = InitializeRecipientProperties();
        static List<string> PropertyProperties = InitializePropertyProperties();
        static List<string> AttributeProperties = InitializeAttributeProperties();

        static List<string> InitializeAttributeProperties()
        {
            var ret = new List<string>();
            ret.AddRange(new string[] {strEncrypted, strUnmodified, strReplyReq, strFromMe, strRead, strDeleted});
            return ret;
        }

        static List<string> InitializePropertyProperties()
        {
            var ret = new List<string>();
            ret.AddRange(new string[] {strSize, strClass, strSensetivity, strImportance, strSenderAddressType, strSenderName, strSenderEmail, strPriority, strInfo, strInternetId});
            return ret;
        }

        static List<string> InitializeRecipientProperties()
        {
            var ret = new List<string>();
            ret.AddRange(new string[] {strTo, strCc, strBcc});
            return ret;
        }

        static List<string> InitializeDateProperties()
        {
            var ret = new List<string>();
            ret.AddRange(new string[] {strEmailCreated, strEmailSend, strEmailReceived, strEmailModified, strEmailDeleted});
            return ret;
        }

        /// <summary>
        /// Set by ProcessEmail from its column scan and read by RecursiveReadNEMX. When a flag is
        /// true, each message gets a placeholder entry in the matching group if it has no real
        /// values there.
        /// </summary>
        private bool datesNeeded;
        private bool recipientsNeeded;
        private bool propertiesNeeded;
        private bool attributesNeeded;
        static string stylesheetName = "email_report.xslt";
        static string ext = ".html";

        private SummaryReportClasses.ReportKeeper reportKeeper = new SummaryReportClasses.ReportKeeper();

        #region Not NEMX
        /// <summary>
        /// These overrides are empty, so chat, file-system, Firefox, Internet Explorer and registry
        /// nodes write nothing to the e-mail report.
        /// </summary>
        protected override void ChatProcess(INode workNode)
        {
        }

        protected override void FSProcess(INode workNode)
        {
        }

        protected override void ReadFireFox(INode node)
        {
        }

        protected override void ReadIE(INode node)
        {
        }

        protected override void RecursiveReadRegistry(INode node, int indent)
        {
        }

        /// <summary>
        /// Builds the column layout for the message table, then calls the base implementation. Body
        /// (width 800) and Attachments (100) start the list; From and Subject are inserted at index
        /// 0, so they land before those in reverse order of selection. Example: selecting From,
        /// Subject, To, Cc gives Subject, From, Body, Attachments, Recipients. To opens the
        /// Recipients column and Cc finds it already present.
        /// </summary>
        protected override void ProcessEmail(INode workNode)
        {
            var lv = new HTMLReportClasses.Options();

            lv.Columns.Add(new HTMLReportClasses.TableColumn(strBody, 800));
            lv.Columns.Add(new HTMLReportClasses.TableColumn("Attachments", 100));

            // Local flags make sure each grouped column is added at most once, at the position of
            // the first selected key of its group.
            bool useRecipients = false;
            bool useDates = false;
            bool useProperties = false;
            bool useAttributes = false;
            foreach (var column in reportSettings.MailPropertiesToAdd)
            {
                if (column == strFrom || column == strSubject)
                {
                    lv.Columns.Insert(0, new HTMLReportClasses.TableColumn(column));
                }
                else if (RecipientProperties.Contains(column))
                {
                    if (!useRecipients)
                    {
                        lv.Columns.Add(new HTMLReportClasses.TableColumn("Recipients", 150));
                        useRecipients = true;
                    }
                }
                else if (PropertyProperties.Contains(column))
                {
                    if (!useProperties)
                    {
                        lv.Columns.Add(new HTMLReportClasses.TableColumn("Properties"));
                        useProperties = true;
                    }
                }
                else if (AttributeProperties.Contains(column))
                {
                    if (!useAttributes)
                    {
                        lv.Columns.Add(new HTMLReportClasses.TableColumn("Attributes"));
                        useAttributes = true;
                    }
                }
                else if (DateProperties.Contains(column))
                {
                    if (!useDates)
                    {
                        lv.Columns.Add(new HTMLReportClasses.TableColumn("Dates", 150));
                        useDates = true;
                    }
                }
                else
                {
                    // Any key outside the four groups and other than From or Subject becomes its
                    // own column with the default width of 100.
                    lv.Columns.Add(new HTMLReportClasses.TableColumn(column));
                }
                // Copied to the fields on every pass, so after the loop they reflect the whole
                // selection for use by RecursiveReadNEMX.
                propertiesNeeded = useProperties;
                datesNeeded = useDates;
                attributesNeeded = useAttributes;
                recipientsNeeded = useRecipients;
            }

            // The options are serialized first inside the guard, and the base ProcessEmail then
            // writes its output while the same guard is still open.
            using (var g = new ElementGuard(currentWriter, lv))
            {
                g.SerializeObject(lv);
                base.ProcessEmail(workNode);
            }
        }


        /// <summary>
        /// Adds a name/value item only when the user selected that property; the property key
        /// doubles as the item's label.
        /// </summary>
        protected void AddIfNeeded(string propertyStr, string valueToAdd, List<Item> listForAdding)
        {
            if (reportSettings.MailPropertiesToAdd.Contains(propertyStr))
                listForAdding.Add(new Item(propertyStr, valueToAdd));
        }

        /// <summary>
        /// Boolean variant that writes "yes" or "no", so a false flag still appears when selected
        /// instead of being skipped.
        /// </summary>
        protected void AddIfNeeded(string propertyStr, bool valueToAdd, List<Item> listForAdding)
        {
            if (reportSettings.MailPropertiesToAdd.Contains(propertyStr))
                listForAdding.Add(new Item(propertyStr, valueToAdd ? "yes" : "no"));
        }

        /// <summary>
        /// Reads one NEMX folder and recurses into child folders with indent + 1, so Indent records
        /// depth below the first call. Nodes that are not IDeterminatedNode are skipped without
        /// output. Abort is checked on entry to each folder and propagates as
        /// AbortReadingException. Any other exception is traced and swallowed here, so a failing
        /// subfolder returns normally and its parent keeps reading its remaining children.
        /// </summary>
        protected override void RecursiveReadNEMX(INode node, int indent)
        {
            if (Aborted)
                throw new AbortReadingException();

            IDeterminatedNode workNode = node as IDeterminatedNode;
            if (workNode == null)
                return;
            currentNode = node;

            OnUpdateProgress(Model.Model.MainModel.ResourceManager.GetMessage(string.Format(strReadingNode, node.Name)));
            try
            {
                // AddRef here is paired with FreeForCleaning in the finally block. Both apply only
                // to StorageNode instances, which keeps the node referenced while its children are
                // enumerated.
                var snode = node as StorageNode;
                if (snode != null)
                    snode.AddRef();

                using (var newfolder = new ElementGuard(currentWriter, "NEMXFolder"))
                {
                    // count tallies only messages directly in this folder. Messages in subfolders
                    // are counted by their own recursive call and written in that call's Count
                    // element.
                    int count = 0;
                    newfolder.WriteElement("Indent", indent.ToString());
                    newfolder.WriteElement("NemxFolderName", node.Name);

                    newfolder.RememberPosition();
                    workNode.DeterminatedRead(delegate (IDeterminatedNode child, ObjectRef<bool> _continue)
                    {
                        bool export = false;
                        try
                        {
                            // A child is processed when the setting is All, or when it is Checked
                            // and the child is checked; any other setting skips every child.
                            if ((child.IsChecked && reportSettings.IncludeNEMX == Including.Checked) || reportSettings.IncludeNEMX == Including.All)
                            {
                                // innerExport is cleared while a checked child is handled, so
                                // nested calls in its subtree find it false and do not export
                                // again. The finally block restores it only if this child cleared
                                // it, which keeps the flag correct even when an exception escapes.
                                if (child.CheckState == NodeCheckState.Checked && innerExport && reportSettings.MailExportMessagesToFolder)
                                {
                                    string folder = string.Empty;
                                    ExportMessages((StorageNode) child, ref folder, reportSettings.ExportType);

                                    export = true;
                                    innerExport = false;
                                }

                                // Message nodes are serialized as Msg entries; every other child
                                // is treated as a folder and read recursively.
                                NEMX_MessageNode node2 = child as NEMX_MessageNode;
                                if (node2 != null)
                                {
                                    count++;
                                    SafeReadNode(node2);

                                    var msg = new HTMLReportClasses.Message();

                                    msg.Icons.Add("images/mail");

                                    if (reportSettings.MailPropertiesToAdd.Contains(strSubject))
                                        msg.Subject = new Item(strSubject, node2.Subject);

                                    if (reportSettings.MailPropertiesToAdd.Contains(strFrom))
                                        msg.From = new Item(strFrom, node2.From);

                                    // The Unicode body is decoded as UTF-16, and NUL characters
                                    // are replaced with spaces because NUL is not a legal XML
                                    // character and the XML writer would reject it.
                                    if (node2.Bodies != null && node2.Bodies.Unicode != null)
                                    {
                                        using (var unicodeReader = new StreamReader(node2.Bodies.Unicode.GetFileStream().CsStream, Encoding.Unicode))
                                        {
                                            var unicode = new StringBuilder(unicodeReader.ReadToEnd());
                                            unicode.Replace('\0', ' ');
                                            msg.Body = new Item(strBody, unicode.ToString());
                                        }
                                    }

                                    if (node2.Recipients != null)
                                    {
                                        if (reportSettings.MailPropertiesToAdd.Contains(strTo))
                                        {
                                            // For each recipient kind, the preformatted string
                                            // that includes groups wins when it is non-empty;
                                            // otherwise BuildRecipients formats the individual
                                            // list; if both are empty, nothing is added for that
                                            // kind. The whole block is skipped when Recipients is
                                            // null.
                                            if (node2.ToWithGroups.Length > 0)
                                            {
                                                msg.Recipients.Add(new Item(strTo, node2.ToWithGroups));
                                            }
                                            else if (node2.Recipients.To != null && node2.Recipients.To.Count > 0)
                                            {
                                                msg.Recipients.Add(BuildRecipients(strTo, node2.Recipients.To));
                                            }
                                        }

                                        if (reportSettings.MailPropertiesToAdd.Contains(strCc))
                                        {
                                            if (node2.CcWithGroups.Length > 0)
                                            {
                                                msg.Recipients.Add(new Item(strCc, node2.CcWithGroups));
                                            }
                                            else if (node2.Recipients.Cc != null && node2.Recipients.Cc.Count > 0)
                                            {
                                                msg.Recipients.Add(BuildRecipients(strCc, node2.Recipients.Cc));
                                            }
                                        }

                                        if (reportSettings.MailPropertiesToAdd.Contains(strBcc))
                                        {
                                            if (node2.BccWithGroups.Length > 0)
                                            {
                                                msg.Recipients.Add(new Item(strBcc, node2.BccWithGroups));
                                            }
                                            else if (node2.Recipients.Bcc != null && node2.Recipients.Bcc.Count > 0)
                                            {
                                                msg.Recipients.Add(BuildRecipients(strBcc, node2.Recipients.Bcc));
                                            }
                                        }
                                    }

                                    //fill out dates
                                    if (reportSettings.MailPropertiesToAdd.Contains(strEmailCreated))
                                        if (node2.CreationDate.Ticks != 0)
                                            msg.Dates.Add(new Item(strEmailCreated, node2.CreationDate.ToString()));

                                    // Zero ticks means the date is default(DateTime), i.e. never
                                    // set, so that date is left out instead of printing year 1.
                                    // Dates use DateTime.ToString with the current culture.
                                    if (reportSettings.MailPropertiesToAdd.Contains(strEmailSend))
                                        if (node2.SentDate.Ticks != 0)
                                            msg.Dates.Add(new Item(strEmailSend, node2.SentDate.ToString()));

                                    if (reportSettings.MailPropertiesToAdd.Contains(strEmailReceived))
                                        if (node2.ReceivedDate.Ticks != 0)
                                            msg.Dates.Add(new Item(strEmailReceived, node2.ReceivedDate.ToString()));

                                    if (reportSettings.MailPropertiesToAdd.Contains(strEmailModified))
                                        if (node2.ModificationDate.Ticks != 0)
                                            msg.Dates.Add(new Item(strEmailModified, node2.ModificationDate.ToString()));

                                    if (reportSettings.MailPropertiesToAdd.Contains(strEmailDeleted))
                                        if (node2.DeletedDate.Ticks != 0)
                                            msg.Dates.Add(new Item(strEmailDeleted, node2.DeletedDate.ToString()));

                                    //fill out properties
                                    if (reportSettings.MailPropertiesToAdd.Contains(strInfo))
                                        msg.Properties.Add(new Item(strInfo, node2.AuxInfo));

                                    if (reportSettings.MailPropertiesToAdd.Contains(strInternetId))
                                        msg.Properties.Add(new Item(strInternetId, node2.InternetMessageId));
                                    // Sensitivity, importance and priority are stored as the
                                    // display strings returned by NEMX_Utils, not as raw values.
                                    if (reportSettings.MailPropertiesToAdd.Contains(strSensetivity))
                                    {
                                        object str = NEMX_Utils.GetMessageSensitivityString(node2.Sensitivity);
                                        msg.Properties.Add(new Item(strSensetivity, str.ToString()));
                                    }
                                    AddIfNeeded(strSize, node2.MessageSize.ToString(), msg.Properties);
                                    AddIfNeeded(strClass, node2.MessageClass, msg.Properties);
                                    if (reportSettings.MailPropertiesToAdd.Contains(strImportance))
                                    {
                                        object str = NEMX_Utils.GetMessageImportanceString(node2.Importance);
                                        msg.Properties.Add(new Item(strImportance, str.ToString()));
                                    }
                                    AddIfNeeded(strSenderName, node2.SenderName, msg.Properties);
                                    AddIfNeeded(strSenderEmail, node2.SenderEmail, msg.Properties);
                                    if (reportSettings.MailPropertiesToAdd.Contains(strPriority))
                                    {
                                        object str = NEMX_Utils.GetMessagePriorityString(node2.Priority);
                                        msg.Properties.Add(new Item(strPriority, str.ToString()));
                                    }

                                    if (reportSettings.MailPropertiesToAdd.Contains(strSenderAddressType))
                                        msg.Properties.Add(new Item(strSenderAddressType, node2.Sender_addr_type));

                                    //fill out attributes
                                    AddIfNeeded(strEncrypted, node2.Encrypted, msg.Attributes);
                                    // Unmodified is reported as is, so the report shows "yes" when
                                    // the flag is true.
                                    AddIfNeeded(strUnmodified, node2.Unmodified, msg.Attributes);
                                    AddIfNeeded(strReplyReq, node2.ReplyRequested, msg.Attributes);
                                    AddIfNeeded(strFromMe, node2.FromMe, msg.Attributes);
                                    AddIfNeeded(strRead, node2.Read, msg.Attributes);
                                    AddIfNeeded(strDeleted, node2.SoftDeleted, msg.Attributes);

                                    // Placeholder empty items make sure that a message with
                                    // nothing in a group still writes one entry there whenever
                                    // ProcessEmail created a column for that group.
                                    if (datesNeeded && msg.Dates.Count == 0)
                                        msg.Dates.Add(new Item());
                                    if (recipientsNeeded && msg.Recipients.Count == 0)
                                        msg.Recipients.Add(new Item());
                                    if (propertiesNeeded && msg.Properties.Count == 0)
                                        msg.Properties.Add(new Item());
                                    if (attributesNeeded && msg.Attributes.Count == 0)
                                        msg.Attributes.Add(new Item());



                                    //fill out attachments
                                    if (node2.AttachedMessages != null)
                                    {
                                        // Each embedded message is exported under folderPath into
                                        // a folder named caseName followed by _files\.
                                        // ExportMessages can change innerFolderName through ref,
                                        // and the link is built from the updated value. For
                                        // example, caseName "case1" yields a link starting with
                                        // case1_files\.
                                        foreach (NEMX_MessageNode emb in node2.AttachedMessages)
                                        {
                                            string innerFolderName = string.Format("{0}{1}_files\\", folderPath, caseName);
                                            ExportMessages(emb, ref innerFolderName, reportSettings.ExportType);
                                            msg.Atts.Add(new HTMLReportClasses.Attachment(emb.Name, "Embedded message", emb.MessageSize.ToString(), string.Format("{0}_files\\{1}", caseName, innerFolderName)));
                                        }
                                    }
                                    if (node2.Attachments != null)
                                    {
                                        foreach (NEMX_AttachmentNode att in node2.Attachments.Nodes)
                                        {
                                            // Attachments whose file types come back null or empty
                                            // are neither exported nor listed. Only the first
                                            // type's description is shown, and the size is the one
                                            // returned through fsize.
                                            long fsize = 0;
                                            int[] filetypes = GetFileTypes(att, ref fsize);
                                            if (filetypes != null && filetypes.Length > 0)
                                            {
                                                string description = GetFirstFileTypeDescription(filetypes);
                                                string exportedFile = ExportStorageFile(att, folderPath);
                                                msg.Atts.Add(new HTMLReportClasses.Attachment(att.Name, description, fsize.ToString(), string.Format("{0}_files\\{1}", caseName, exportedFile)));
                                            }
                                        }
                                    }
                                    // Each message is written under the folder element as soon as
                                    // it is complete, so messages appear in enumeration order.
                                    newfolder.SerializeObject(msg);
                                }
                                else RecursiveReadNEMX(child, indent + 1);
                            }
                        }
                        finally
                        {
                            if (export)
                                innerExport = true;
                        }
                    });
                    // Count is written after all children, so it follows the messages in the
                    // output. It is not written if an exception escapes the enumeration.
                    newfolder.WriteElement("Count", count.ToString());
                }
            }
            catch (AbortReadingException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Non-abort errors are only traced; the folder element written so far stays in the
                // output.
                Trace.WriteLine(e);
            }
            finally
            {
                // Runs on success, error and abort alike, releasing the reference taken by AddRef.
                var sn = node as StorageNode;
                if (sn != null)
                    sn.FreeForCleaning();
            }
        }

        #endregion Not NEMX
    }
}
