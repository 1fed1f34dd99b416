/*
 * Maps reader rows into group records, group counts, per-file result rows, view records and
 * product records. Each reader constructor reads the current row only. Text columns go through
 * ToString, so a NULL arrives as an empty string, while integer columns are cast directly and
 * throw InvalidCastException on NULL or on a type other than Int32. The group and group-count
 * records keep their values in private fields behind getters, while the other types expose public
 * fields. TallevioViewRecord also keeps the ITalleVioProvider passed to it and exposes it as
 * DataProvider.
 */
using System;
using System.Data.Common;

namespace dorlafen.Interfaces.CaseDB
{
	public class TallevioGroupInfo
	{
        /// <summary>
        /// Values are set only here and exposed through getters alone, so an instance cannot change
        /// after it is read.
        /// </summary>
        public TallevioGroupInfo( DbDataReader reader)
        {
			this.id = (int)reader["Id"];
            this.name = reader["Name"].ToString();
			this.description = reader["Description"].ToString();
			this.version = reader["Version"].ToString();
		}

		private int id;
		private string name;
		private string description;
		private string version;


        public string Name
        {
            get { return this.name; }
        }
        public string Description
        {
            get { return this.description; }
        }
        public string Version
        {
            get { return this.version; }
        }
        public int Id
        {
            get { return this.id; }
        }
    }

    public class TallevioGroupCountInfo
    {
        /// <summary>
        /// Both columns must come back as Int32; a long or a NULL value throws
        /// InvalidCastException.
        /// </summary>
        public TallevioGroupCountInfo(DbDataReader reader)
        {
            this.groupId=(int)reader["GroupId"];
            this.count=(int)reader["Count"];
        }

        private int groupId;
        private int count;

        public int GroupId
        {
            get { return this.groupId; }
        }
        public int Count
        {
            get { return this.count; }
        }
    }

    public class TallevioResultInfo
    {
        public TallevioResultInfo()
        {
        }

        /// <summary>
        /// Homepage is read from the HomepageLink column. Every column goes through ToString, so a
        /// NULL gives an empty string and never an exception.
        /// </summary>
        public TallevioResultInfo(DbDataReader reader)
        {
            this.FileName= reader["FileName"].ToString();
            this.GroupName= reader["GroupName"].ToString();
            this.GroupDescription=reader["GroupDescription"].ToString();
            this.GroupVersion= reader["GroupVersion"].ToString();
            this.ProductName=reader["ProductName"].ToString();
            this.ProductVersion=reader["ProductVersion"].ToString();
            this.ProductDescription=reader["ProductDescription"].ToString();
            this.OpSystem=reader["OpSystem"].ToString();
            this.Manufacturer = reader["Manufacturer"].ToString();
            this.Homepage= reader["HomepageLink"].ToString();
        }

        public string FileName;
        public string GroupName;
        public string GroupDescription;
        public string GroupVersion;
        public string ProductName;
        public string ProductVersion;
        public string ProductDescription;
        public string OpSystem;
        public string Manufacturer;
        public string Homepage;
    }

    public class TallevioViewRecord
    {
        public TallevioViewRecord()
        {
            
        }

        /// <summary>
        /// The provider is stored exactly as given, including null.
        /// </summary>
        public TallevioViewRecord( DbDataReader reader, ITalleVioProvider provider)
        {
			this.FileName = reader["FileName"].ToString();
			// FileSize must arrive as Int32, so this cast throws for a 64-bit or NULL column.
			this.FileSize=(int)reader["FileSize"];
			this.Md5 = reader["Md5"].ToString();
			this.Sha1 = reader["Sha1"].ToString();
			this.ProductId=(int)reader["ProductId"];
			this.ProductName = reader["ProductName"].ToString();
            this.provider = provider;
		}

        public string FileName;
        public int FileSize;
        public string Md5;
        public string Sha1;
        public int ProductId;
        public string ProductName;
        private ITalleVioProvider provider;

        public ITalleVioProvider DataProvider
        {
            get { return this.provider; }
        }

    }

    public class TallevioProductInfo
    {
        public TallevioProductInfo()
        {
            
        }

        /// <summary>
        /// Id is not read here and stays 0 unless a caller sets it.
        /// </summary>
        public TallevioProductInfo( DbDataReader reader)
        {
			this.Name = reader["Name"].ToString();
			this.Version = reader["Version"].ToString();
			this.Description = reader["Description"].ToString();
			this.OpSystem = reader["OpSystem"].ToString();
			this.Manufacturer = reader["Manufacturer"].ToString();
			this.Homepage = reader["HomepageLink"].ToString();
		}

        public int Id;
        public string Name;
        public string Version;
        public string Description;
        public string OpSystem;
        public string Manufacturer;
        public string Homepage;
    }
}
