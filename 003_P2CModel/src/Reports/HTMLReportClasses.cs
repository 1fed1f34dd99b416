/*
 * Defines the data classes that XmlSerializer turns into report XML: title/value items, indented
 * and image items, supplementary file rows and the fields every report keeper shares. Logs are not
 * stored in memory; DelegateSerializableList writes them on demand by calling back into the report
 * while it is being serialized.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace P2CModel.Reports
{
	[Serializable()]
	public class SuppFileRow
	{
		public string Name;
		public string Path;
		public string Link;
	}

	[Serializable()]
	public class SuppFiles
	{
		public List<SuppFileRow> Rows = new List<SuppFileRow>();
	}

	[Serializable()]
	public class Item
	{
		/// <summary>
		/// T holds the title and V the value; an item built from a title alone leaves V null.
		/// </summary>
		public string T;
		public string V;

		[NonSerialized()]
		public bool ShowValue = true;

		public Item()
		{
		}

		public Item(string title)
		{
			T = title;
		}

		public Item(string title, string value)
		{
			T = title;
			V = value;
		}
	}

	[Serializable()]
	public class IndentItem : Item
	{
		public int Indent;

		public IndentItem()
		{
		}

		public IndentItem(int ind, string tit, string val)
		{
			Indent = ind;
			T = tit;
			V = val;
		}
	}

	[Serializable()]
	public class ImageItem
	{
		public String Image;
		public String Text;
		public List<HTMLReportClasses.MultiRow> Properties;

		public ImageItem()
		{
		}

		public ImageItem(String image, String text)
		{
			Image = image;
			Text = text;
		}
	}

	/// <summary> Stores all information that should be saved in the report. </summary>
	public abstract class IReportKeeper
	{
		/// <summary> Path to the case. </summary>
		public string Case;

		public string CaseLogPath;

		/// <summary> Directory of the report. </summary>
		public string OutPath;

		/// <summary> Report creation date and time. </summary>
		public string DateTime;

		public string p2cVersion;
		public string ProductName;

		/// <summary> Information about the investigator and investigation. </summary>
		public dorlafen.Interfaces.CaseDB.CaseInfo InvestigatorInfo;

		public SuppFiles SuppFiles;
		public DelegateSerializableList Logs;
	}

	[Serializable()]
	public class DelegateSerializableList : IXmlSerializable
	{
		[XmlIgnore]
		private ReportBase report;

		/// <summary>
		/// Parameterless constructor for XmlSerializer. An instance made this way has no report,
		/// and WriteXml needs one.
		/// </summary>
		public DelegateSerializableList()
			: base()
		{
		}

		public DelegateSerializableList(ReportBase _rep)
			: base()
		{
			report = _rep;
		}

		/// <summary>
		/// Left empty, so reading the XML back yields no log entries.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
		}

		/// <summary>
		/// The report produces the log content at the moment the list is serialized.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			report.LogRead(writer);
		}

		public XmlSchema GetSchema()
		{
			return null;
		}
	}
}
