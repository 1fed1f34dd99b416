/*
 * Maps log rows and log category rows from a data reader. A record keeps its date, its category
 * name and its text as raw bytes, and a category prints as its name.
 */
using System;
using System.Data.Common;



namespace dorlafen.Interfaces.CaseDB
{
	public class LogRecord
	{
		public int Id;
		public DateTime Date;
		public string Category;
		public byte[] Text;
		public LogRecord()
		{
		}

		public LogRecord(DbDataReader reader)
		{
			this.Id = (int)reader["Id"];
			this.Date = (DateTime)reader["Date"];
			this.Category = (string)reader["Category"];
			// The text is kept as bytes; nothing here decodes it.
			this.Text = (byte[])reader["Text"];
		}
	}

	public class LogCategory
	{
		public int Id;
		public string Category;

		public LogCategory()
		{
		}

		public LogCategory(DbDataReader reader)
		{
			this.Id = (int)reader["Id"];
			this.Category = (string)reader["Category"];
		}

		public override string ToString()
		{
			return Category;
		}
	}

}
