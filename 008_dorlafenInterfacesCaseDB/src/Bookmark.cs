using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;

namespace dorlafen.Interfaces.CaseDB
{
	// Bookmark folder
	public class BookmarkFolder
	{
		public int Id;
		public int FolderId;
		public string Name;

		public BookmarkFolder() {
		}

		public BookmarkFolder(int Id, int FolderId, string Name) {
			this.Id = Id;
			this.FolderId = FolderId;
			this.Name = Name;
		}

		/// <summary>
		/// Id, FolderId and Name must all be present and not null.
		/// </summary>
		public BookmarkFolder(DbDataReader reader)
		{
			this.Id = (int)reader["Id"];
			this.FolderId = (int)reader["FolderId"];
			this.Name = (string)reader["Name"];
		}

		public override string ToString()
		{
			return string.Format("BookmarkFolder Id={0} FolderId={1} Name=\"{2}\"", Id, FolderId, Name);
		}

	}
	// Bookmark
	public class Bookmark
	{
		public int Id;
		public int FolderId;
		/// <summary>
		/// All of the bookmark's content, kept as one XML string in the Data column.
		/// </summary>
		[Serializable] public class DataOb
		{			
			public string Name;
			public string URL;
			public string Description;
			public string AttachedData;
			public DateTime Created;
			public DateTime Modified;
			public string Source;
			public BookmarkDataType DataType;
			public List<KeyPair> DataProperties = new List<KeyPair>();
		}
		private DataOb dataOb;

		public enum BookmarkDataType
		{
			btNone,   // None
			btFsFolder,  // FsFolder - just a folder
			btBinary,   // btBinary - content is a binary data
			btMailStorage,  // btMailStorage - Mail storage, as in mail index storage, or "mail solver" storage
			btMailMessage,  // btMailMessage - Data is a mail  message (mail data is taken from Message store - specific message)
			btSearch,		// Search criteria
			btIndexResult, // Index result
			btFsFolderRecursive, // FsFolder - recursive - with subfolders
			// The names the other parts use, each its own value but FILE and MESSAGE (the report's names of
			// File and NEMX_Message); the XML stores the name.
			Bookmark, None, Unknown, Others, File, Folder, Link, DriveForensic, MessageImage, MessageOriginal,
			MultipleHit, NEMX_Folder, NEMX_Message, FILE = File, MESSAGE = NEMX_Message, MESSAGE_MULTYSOURCE, MESSAGE_MULTYBOOKMARK,
			MAILBOX, RAW, DATA_TYPE_HTTP_STRING,
		}


		/// <summary>
		/// Must stay compatible with the Deserialize call in the reader constructor, because the
		/// stored XML is produced here.
		/// </summary>
		public static string Serialize(DataOb ob)
		{
			return Serializer<DataOb>.Serialize(ob);
		}

		public string GetXMLDataString()
		{
			return Serialize(dataOb);
		}

		public string Name
		{
			get
			{
				return dataOb.Name;
			}
			set
			{
				dataOb.Name = value;
			}
		}

		public string URL
		{
			get
			{
				return dataOb.URL;
			}
			set
			{
				dataOb.URL = value;
			}
		}

		public string Description
		{
			get
			{
				return dataOb.Description;
			}
			set
			{
				dataOb.Description = value;
			}
		}

		public string Source
		{
			get
			{
				return dataOb.Source;
			}
			set
			{
				dataOb.Source = value;
			}
		}

		// InnerData - Originally it will be in Xml
		public string AttachedData
		{
			get
			{
				return dataOb.AttachedData;
			}
			set
			{
				dataOb.AttachedData = value; // for performance reasons - no deserialization
			}
		}

		public DateTime BookmarkCreated
		{
			get
			{
				return dataOb.Created;
			}
			set
			{
				dataOb.Created = value;
			}
		}


		public DateTime BookmarkModified
		{
			get
			{
				return dataOb.Modified;
			}
			set
			{
				dataOb.Modified = value;
			}
		}

		public BookmarkDataType DataType
		{
			get
			{
				return dataOb.DataType;
			}
			set
			{
				dataOb.DataType = value;
			}
		}

		public List<KeyPair> DataProperties
		{
			get
			{
				return dataOb.DataProperties;
			}
			set
			{
				dataOb.DataProperties = value;
			}
		}


		public Bookmark()
		{
			dataOb = new DataOb();
		}

		// Full constructor for getting data from DB
		public Bookmark(DbDataReader reader)
		{
			Id = (int)reader["Id"];
			FolderId = (int)reader["FolderId"];
			string data = (string)reader["Data"];
			dataOb = Serializer<DataOb>.Deserialize(data);
		}

		public override string ToString()
		{
			return string.Format("Bookmark Id={0} FolderId={1} Name=\"{2}\" URL=\"{3}\" Description=\"{4}\" Data=\"{5}\" BookmarkCreated=\"{6}\" BookmarkModified=\"{7}\" Type=\"{8}\"",
				Id, FolderId, Name, URL, Description, AttachedData, BookmarkCreated, BookmarkModified, DataType);
		}
	}
}
