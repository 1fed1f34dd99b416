/*
 * Writes every result of the current search to an XML file the user picks. A click asks for a
 * path, creates the file and opens a ProgressForm built around a delegate that does the export.
 * The delegate asks the search processor for all results and, for each one, deserializes the
 * TaskData payload into a SearchResultData. It serializes that again, trims it to its own element
 * and writes it raw inside a single Results root, reporting progress now and then. The button is
 * enabled only while exactly one result node is selected.
 */
using System;
using GlacialComponents.Controls.GlacialTreeList;
using CommanderControlLib.Controls.Search;
using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;
using System.Xml;
using CommanderControlLib.Forms;
using System.Threading;
using System.IO;
using P2CModel.Tasks.Helpers;

namespace CommanderControlLib.ToolBarButtonsObjects.ToolBarSearchPage
{
    public class SaveToXmlCommand : SearchSelectionCommand
    {
        private static string btnHeaderText = "Ribbon.Button.SaveResultsXML";
        private static string btnImage = "Ribbon.SearchPage.saveResultsXML.png";

        public SaveToXmlCommand()
            : base(btnHeaderText, btnImage, false)
        {
        }

        protected override void OnBtnClick(SearchResultsCommandOptions searchResultsCommandOptions)
        {
            try
            {
                // Without a search processor there is nothing to read, so the click does nothing
                // and no dialog is shown.
                if (searchResultsCommandOptions.SearchProcessor != null)
                {
                    using (System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog())
                    {
                        saveFileDialog.InitialDirectory = Common.Config.AcquiringFolder;
                        saveFileDialog.Filter = "XML files (*.xml)|*.xml|Any files|*.*";
                        if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // File.Create overwrites an existing file of the same name. The stream
                            // is opened here, outside the export delegate, and is disposed only
                            // after progressForm.ShowDialog returns, so it stays open for the
                            // whole export.
                            using (Stream stream = File.Create(saveFileDialog.FileName))
                            {
                                // Declared and set to null first because the delegate passed to
                                // the constructor uses progressForm itself, and C# rejects an
                                // unassigned local captured inside its own initializer.
                                ProgressForm progressForm = null;
                                progressForm = new ProgressForm(delegate()
                                    {
                                            try
                                            {
                                                XmlWriterSettings settings = new XmlWriterSettings();
                                                settings.Indent = true;
                                                settings.IndentChars = ("    ");
                                                
                                                // XmlWriterSettings leaves CloseOutput false, so
                                                // disposing the writer at the end of the delegate
                                                // leaves the file stream open for the outer using to
                                                // close.
                                                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                                                {
                                                    // All records become children of one Results root,
                                                    // so the file holds a single XML document.
                                                    writer.WriteStartElement("Results");
                                                    try
                                                    {
                                                        DateTime lastAdded = DateTime.Now;
                                                        int counter = 0;
                                                        // Start index 0 with a count of int.MaxValue asks
                                                        // for every result. The callback runs once per
                                                        // result.
                                                        searchResultsCommandOptions.SearchProcessor.GetResults(0, int.MaxValue,
                                                            delegate(object ob)
                                                            {
                                                                SearchResultData SearchResultData =
                                                                    SearchResultData.Deserialize(((TaskData)ob).Data);

                                                                string serializeObject = "";
                                                                // Serializing, writing and flushing a record all
                                                                // happen while holding the progress form's
                                                                // ThreadAbortingSync object, so other code taking
                                                                // that lock cannot run in the middle of a record.
                                                                lock (progressForm.ThreadAbortingSync)
                                                                {
                                                                    serializeObject = Serializer<SearchResultData>.Serialize(SearchResultData);

                                                                    // Drops anything before the record's own element,
                                                                    // such as an XML declaration, because WriteRaw
                                                                    // copies text as is and a declaration inside Results
                                                                    // would break the file. Example: a declaration, a
                                                                    // line break and then <SearchResultData ...> leaves
                                                                    // just <SearchResultData ...>. Text without the tag
                                                                    // is written unchanged.
                                                                    int index = serializeObject.IndexOf("<SearchResultData");
                                                                    if (index != -1)
                                                                    {
                                                                        serializeObject = serializeObject.Substring(index);
                                                                    }

                                                                    writer.WriteRaw(serializeObject);

                                                                    writer.Flush();
                                                                }

                                                                counter++;

                                                                // Progress is reported at most once every two
                                                                // seconds. Example: after 150 of 600 items, percent
                                                                // = (int)(100.0 * 150 / 600) = 25 and the text reads
                                                                // Saving records 150/600.
                                                                if ((DateTime.Now - lastAdded).TotalMilliseconds > 2000)
                                                                {
                                                                    int percent = (int)(100.0 * counter / searchResultsCommandOptions.SearchProcessor.ItemsCount);
                                                                    progressForm.SafeProgress(percent, string.Format("Saving records {0}/{1}", counter,
                                                                        searchResultsCommandOptions.SearchProcessor.ItemsCount));

                                                                    lastAdded = DateTime.Now;
                                                                }
                                                            });                                                    
                                                    }
                                                    finally
                                                    {
                                                        // Runs even when GetResults throws, so the Results
                                                        // root is closed and flushed before the writer is
                                                        // disposed.
                                                        writer.WriteEndElement();
                                                        writer.Flush();
                                                    }
                                                }
                                            }
                                            catch (ThreadAbortException)
                                            {

                                            }
                                            catch (Exception ex)
                                            {
                                                // Other export failures are reported through the
                                                // explorer manager. A ThreadAbortException is caught
                                                // silently, so an aborted save keeps the records
                                                // already flushed and shows no error.
                                                Common.ExplorerManager.OnProcessException(ex);
                                            }
                                            finally
                                            {
                                                // Closes the progress form after success, abort or
                                                // error alike, which ends the modal ShowDialog
                                                // below.
                                                progressForm.SafeClose();
                                            }
                                    
                                });

                                progressForm.ShowDialog();

                            }
                        }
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
                // Enabled only for exactly one selected result node, although the save writes
                // every result of the processor and not just the selection.
                Enabled = NeedShowInContextMenu = searchResultsCommandOptions != null && searchResultsCommandOptions.TreeViewResults != null &&
                            searchResultsCommandOptions.TreeViewResults.SelectedNodes.Count == 1;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

    }
}
