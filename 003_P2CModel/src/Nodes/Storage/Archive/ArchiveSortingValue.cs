/*
 * Wraps a node's type and one of its values so archive nodes can be sorted. CompareTo puts folders
 * ahead of other node types and otherwise compares the values. Equals and GetHashCode treat dates
 * by calendar day only.
 */
using System;
using  P2CModel.NativeWrappers;
using  P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Archive
{
	public class ArchiveSortingValue : IComparable, IValueKeeper
	{
		System.Type nodeType;
		object value;

		internal ArchiveSortingValue(Type nodeType, object value)
		{
			this.nodeType = nodeType;
			this.value = value;

			// A null value becomes an empty string, so ToString, Equals and GetHashCode never see
			// null.
			if(this.value == null)
				this.value = "";
		}

		#region IComparable Members

		public int CompareTo(object obj)
		{
			ArchiveSortingValue other = obj as ArchiveSortingValue;

			if(other == null)
				throw new ArgumentException();

			if(nodeType == other.NodeType)
			{
				if(value == null || other.value == null)
					throw new ArgumentException();

				IComparable valueAsComparable = value as IComparable;

				// Values of different runtime types fall back to comparing their strings: an int
				// 10 against a string "9" compares "10" with "9", so the int sorts first.
				if(valueAsComparable != null && valueAsComparable.GetType() == other.value.GetType())
					return valueAsComparable.CompareTo(other.value);
				else
					return  value.ToString().CompareTo(other.value.ToString());
			}

			//типы элементов разные. Папка всегда раньше файла
            if(nodeType == typeof(ArchiveFolderNode))
			{
				if(other.NodeType == typeof(ArchiveFolderNode))
					return 0;
				else
					return -1;
			}

			// Here this node is not a folder, so it ties with a file node and sorts after any
			// other type, including a folder.
			if(other.NodeType == typeof(ArchiveFileNode))
				return 0;
			else
				return 1;
		}
		
		public override bool Equals(object obj)
		{
			if(obj == null)
				return false;

			ArchiveSortingValue other = obj as ArchiveSortingValue;

			if(other == null)
				throw new ArgumentException();

			// Two dates on the same day are equal whatever their times, so 10:00 and 23:59 on one
			// day match.
			if(value is DateTime && other.value is DateTime)
				return   ((DateTime) value).Date.Equals(((DateTime)other.value).Date);
			else
			{
				if(value is DateTimeCaster && other.value is DateTimeCaster)
					return ((DateTimeCaster)value).Value.Date.Equals(((DateTimeCaster)other.value).Value.Date);
				else
					return value.Equals(other.value);
			}
		}

		/// <summary>
		/// The hash uses only the calendar day for dates, matching Equals, which ignores the time
		/// of day.
		/// </summary>
		public override int GetHashCode()
		{
			if(value is DateTime)
				return ((DateTime)value).Date.GetHashCode();
			if(value is DateTimeCaster)
				return ((DateTimeCaster)value).Value.Date.GetHashCode();
			return value.GetHashCode();
		}

		public override string ToString()
		{
			return value.ToString();
		}
		#endregion
		#region IValueKeeper Members

		public System.Type NodeType
		{
			get
			{
				return nodeType;
			}
		}

		public object Value
		{
			get
			{
				return value;
			}
		}
		#endregion
	}
}
