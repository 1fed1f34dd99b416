/*
 * Collects rows of strings, starting with a header row, and writes them out in two steps: it
 * XML-serializes the rows into a temporary file, then transforms that file with a stylesheet taken
 * from the resource manager. Call AddRow for each row, then call GenerateFile once all rows are
 * in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using P2CModel.Tasks.Helpers;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Reports
{
	public class GridExport
	{
		private static string xsltStyleSheet = "grid_export.xslt";

		protected int columnOffset = 0;

		private List<List<string>> data = new List<List<string>>();

		/// <summary> Constructor </summary>
		/// <param name="headersName">Name of headers.</param>
		public GridExport(List<string> headersName)
		{
			data.Add(headersName);
		}

		/// <summary>
		/// Each value becomes text with line breaks and tabs turned into spaces and angle brackets
		/// removed. The row is added before its columns are filled, so after an exception it keeps
		/// only the columns converted so far.
		/// </summary>
		public void AddRow(object[] row)
		{
			try
			{
				List<string> dataRow = new List<string>(row.Length);
				data.Add(dataRow);
				foreach (object column in row)
				{
					string res = column.ToString();
					res = res.Replace("\r", " ");
					res = res.Replace("\n", " ");
					res = res.Replace(">", "");
					res = res.Replace("<", "");
					res = res.Replace("\t", " ");
					dataRow.Add(res);
				}
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}
		}

		/// <summary>
		/// The output file is created first, so it exists even if a later step fails. The temporary
		/// file is deleted in every case, and the return value says whether the transform finished.
		/// </summary>
		public bool GenerateFile(string filepath)
		{
			string tempfile = filepath + ".tmp";
			try
			{
				using (Stream file = File.Create(filepath))
				{
					using (FileStream stream = File.Create(tempfile))
					{
						using (XmlWriter writer = new XmlTextWriter(stream, System.Text.Encoding.Unicode))
						{
							XmlSerializer ser = new XmlSerializer(data.GetType());
							ser.Serialize(stream, data);
							// Rewinds the temporary stream so the transform reads the XML that was
							// just written.
							stream.Seek(0, SeekOrigin.Begin);

							using (Stream transfStream =
								   P2CModel.Model.Model.MainModel.ResourceManager.GetReportStream(xsltStyleSheet))
							{
								XSLTProcessor xsltProcessor = new XSLTProcessor(transfStream);
								xsltProcessor.GenReport(stream, file);
							}
						}
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
				return false;
			}
			finally
			{
				File.Delete(tempfile);
			}
		}
	}
}
