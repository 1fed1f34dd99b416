/*
 * Holds one indexed file result. Its reader constructor fills it from a row, passing timestamps
 * through the supplied ITimeConvertor and parsing the space-separated Types column into integers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using P2CTypes;

namespace dorlafen.Interfaces.CaseDB
{
    public class IndexResultData
    {
        public int Id;
        public string Name;
        public string URLName;
        public string StorageType;
        public string URL;
		public string Path;
		public int FolderId;
		public string MD5;
		public string SHA1;
		public long Size;
		public long InCount;
		public long TotalCount;
		/// <summary>
		/// Types and MalwareScanResults are readonly references, so callers fill the existing lists
		/// instead of replacing them.
		/// </summary>
		public readonly List<int> Types = new List<int>();
        public readonly List<int> MalwareScanResults=new List<int>();
		public DateTime? CreationTime;
		public DateTime? LastAccessTime;
		public DateTime? LastModificationTime;
		public byte[] Thumbnail;
		public int FileAttributes;
		public int ExternalLink;
        public bool ValidExtension; 
        public FeatureType Features;
        public int MalwareSuspicious;
        public byte[] TypesToAdd;

        public IndexResultData()
        {
        }

		/// <summary>
		/// URL, Path, InCount, TotalCount, Thumbnail, Features, MalwareSuspicious and TypesToAdd
		/// are not read here and keep their defaults.
		/// </summary>
		public IndexResultData(DbDataReader reader,ITimeConvertor timeConvertor)
		{
			this.Id = (int)reader["Id"];
			this.FolderId = (int)reader["Folder_Id"];
			this.MD5 = (string)reader["Md5"];
			this.SHA1 = (string)reader["SHA1"];
			this.Name = (string)reader["Name"];		
            this.URLName = (string)reader["URLName"];		
            this.StorageType = (string)reader["StorageType"];		
			this.Size = (long)reader["Size"];
			// A DBNull value fails the is DateTime test, so the time stays null and the convertor
			// is not called.
			if (reader["CreationTime"] is DateTime)
				this.CreationTime = timeConvertor.Convert((DateTime)reader["CreationTime"]);
			if (reader["LastAccessTime"] is DateTime)
				this.LastAccessTime = timeConvertor.Convert((DateTime)reader["LastAccessTime"]);
			if (reader["LastModificationTime"] is DateTime)
				this.LastModificationTime = timeConvertor.Convert((DateTime)reader["LastModificationTime"]);
			// For example, "3 17  5 " splits into "3", "17", "", "5", "". The empty pieces are
			// skipped, so doubled or trailing spaces do no harm, but a non-numeric token makes
			// int.Parse throw FormatException.
			foreach (var typeStr in ((string) reader["Types"]).Split(new char[] {' '}))
			{
				if (typeStr.Length > 0)
					Types.Add(int.Parse(typeStr));
			}
		    this.ExternalLink = (int)reader["ExternalLink"];
			this.FileAttributes = (int)reader["FileAttributes"];
		    // Any string other than "0" counts as a valid extension. A NULL or non-string value
		    // falls back to true.
		    if (reader["ValidExtension"] is string) // not null
		    	this.ValidExtension = (string)reader["ValidExtension"] != "0";
		    else
		        this.ValidExtension = true; // by default
		}

		public override string ToString()
		{
			return string.Format( "IndexResultData Id={0}, Name={1}, StorageType={2}, URL={3}, Path={4}, FolderId={5}, MD5={6}, SHA1={7}, Size={8}, CreationTime={9}, LastAccessTime={10}, LastModificationTime={11}, ExternalLink={12}, ValidExtension={13}", Id, Name, StorageType, URL, Path, FolderId, MD5, SHA1, Size, CreationTime, LastAccessTime, LastModificationTime, ExternalLink, ValidExtension);
		}
    }
}
