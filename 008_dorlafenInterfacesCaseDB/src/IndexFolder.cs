/*
 * Builds an index folder from a reader row. It turns the integer IsCheckpoint into a bool, splits
 * the Features flag column into a list of single flags, and wraps the optional FolderData blob in
 * a FolderData object.
 */
using System;
using System.Collections.Generic;

namespace dorlafen.Interfaces.CaseDB
{
	using System;
	using System.Data.Common;
	using P2CTypes;
    
    public class IndexFolder
    {
        public int Id;
        public string URL;
        public string Name;
		public bool IsCheckpoint;
		public List<FeatureType> Features = new List<FeatureType>();
		public FolderData folderData = null;
        public bool? IsExternal = null;

		public IndexFolder() {
		}

		public IndexFolder(DbDataReader reader)
		{
			this.Id = (int)reader["Id"];
			this.URL = (string)reader["URL"];
			this.Name = (string)reader["Name"];
			// Any value above zero counts as true; zero or a negative value counts as false.
			this.IsCheckpoint = (int)reader["IsCheckpoint"] > 0;
			if (!(reader["FolderData"] is DBNull))
				this.folderData = new FolderData((byte[])reader["FolderData"]);
			var f = (FeatureType)reader["Features"];
			Features = new List<FeatureType>( LinqHelper.GetFlags(f));
			if (!(reader["FolderData"] is DBNull))
				this.folderData = new FolderData((byte[])reader["FolderData"]);
		}
    }
}
