/*
 * Maps hash-database rows from a DbDataReader into plain objects: group info, an indexed MD5
 * entry, database properties and an attached hash. HashProperties works differently: its
 * constructor reads the whole reader, and CreateAttachedHash copies its Guid and LastModified into
 * a new AttachedHash for a path.
 */
using System;
using System.Data.Common;

namespace dorlafen.Interfaces.CaseDB
{
	public class HashMd5Info
	{
		public string Group;
		public string Description;

        public HashMd5Info()
        {
        }

		public HashMd5Info(DbDataReader reader)
        {
			this.Group = (string)reader["Group"];
			this.Description = (string)reader["Description"];
		}
	}

	public class IndexMd5
	{
		public int Id;
		public string Md5;
		public int ExternalLink;

        public IndexMd5()
        {
        }

		public IndexMd5(DbDataReader reader)
        {
			this.Id = (int)reader["Id"];
			// Md5 is read from the column named Value, not from one named Md5.
			this.Md5 = (string)reader["Value"];
		    this.ExternalLink = (int)reader["ExternalLink"];
		}
	}

	public class HashProperties
	{
		public string Guid;
		public string LastModified;
		public DatabaseType databaseType;

        public HashProperties()
        {
        }

		public HashProperties(DbDataReader reader)
        {
			// This loop calls Read itself, so the reader must be positioned before its first row,
			// and it is used up afterwards. Unknown names are ignored, a repeated name keeps its
			// last value, and a non-integer DatabaseType makes int.Parse throw FormatException.
			while (reader.Read()) {
				string name = (string)reader["Name"];
				string val = (string)reader["Value"];
				if (name == "Guid")
					Guid = val;
				if (name == "LastModified")
					LastModified = val;
				if (name == "DatabaseType")
					databaseType = (DatabaseType)int.Parse(val);
			}
		}

		public override string ToString()
		{
			return string.Format("Guid={0} LastModified={1}", Guid, LastModified);
		}
		
		public AttachedHash CreateAttachedHash(string path)
		{
			// Id stays 0 here; only Path, Guid and LastModified are set.
			AttachedHash att = new AttachedHash();
			att.Path = path;
			att.Guid = this.Guid;
			att.LastModified = this.LastModified;
			return att;
		}
	}

	public class AttachedHash
	{
		public int Id;
		public string Path;
		public string Guid;
		public string LastModified;

        public AttachedHash()
        {
        }

		public AttachedHash(DbDataReader reader)
        {
			this.Id = (int)reader["Id"];
			this.Path = (string)reader["Path"];
			this.Guid = (string)reader["Guid"];
			this.LastModified = (string)reader["LastModified"];
		}
	}
}
