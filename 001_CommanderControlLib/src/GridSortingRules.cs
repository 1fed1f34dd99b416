/*
 * Stores one grid's layout, kept in user settings and keyed by string. It holds grouping state,
 * node type, and each column's visibility, width, position, bound property and sort order, with
 * XML type name "GridSettings".
 */
using System;
using System.Xml.Serialization;
using UtilsLib.Generic;

namespace CommanderControlLib
{
	/// <summary>
	/// Storage for grid settings
	/// </summary>
	[XmlType("GridSettings")]
	[Serializable]
	public class GridSortingRules
	{
		public class ColumnInfo
		{
			public bool Visible;
			public int  Width;
			public int  Position;
			public string DataPropertyName = "";
			public string SortOrder = "";
		}

		public int SortGroupCount;
		public bool GroupByBoxVisible;
		public SerializableDictionary<string, ColumnInfo> Columns = new SerializableDictionary<string,ColumnInfo>();
		public string NodeType = "";
	}
}
