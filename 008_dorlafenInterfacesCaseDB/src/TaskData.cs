/*
 * Maps a task data row: an id, a binary payload and a Check flag.
 */
using System.Data.Common;

namespace dorlafen.Interfaces.CaseDB
{
	public class TaskData
	{
		public int Id;
		public byte[] Data;
        public bool Check;

		public TaskData()
		{
		}

		public TaskData(DbDataReader reader)
		{
			this.Id = (int)reader["Id"];
			this.Data = (byte[])reader["Data"];
		    // Check is true for any string other than "0". A NULL or non-string value gives false.
		    if (reader["Check"] is string) // not null
                this.Check = (string)reader["Check"] != "0";
            else
                this.Check = false; // by default
        }
	}

}
