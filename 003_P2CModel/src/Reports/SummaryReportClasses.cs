/*
 * Serializable data classes for a summary report, one group per kind of source, gathered into
 * ReportKeeper. Most groups pair a table class derived from Table, which carries totals for one
 * source, with a row class listed inside it. File-system data nests three deep, from FSEvidence
 * through FSPartitionTable to FSRow. The classes hold only public fields and simple constructors,
 * so other code fills in both totals and lists, and nothing here keeps them consistent. List
 * fields start as empty lists, except BookmarksList; ReportKeeper.Bookmarks is also null until it
 * is assigned.
 */
using System.Collections.Generic;

namespace P2CModel.Reports
{
	public class SummaryReportClasses
	{
        /// <summary>
        /// Unlike the other list fields in this file, BookmarksList has no initializer, so it is
        /// null until assigned and callers must create it before adding.
        /// </summary>
        [System.Serializable]
        public class BookmarksSingleTable
        {
            public List<BookmarkInfo> BookmarksList;
        }
        /// <summary>
        /// Each bookmark is itself a Table and carries the inherited Table members besides its own.
        /// The dates are kept as strings, not DateTime, so their format is whatever the filler
        /// wrote.
        /// </summary>
        [System.Serializable]
        public class BookmarkInfo:Table
        {
            public string URL; //url address
            public string CreatedDate;
            public string LastModifiedDate;
            public string AttachedData;
        }

		/// <summary>
		/// One folder line of a mailbox summary. IsMailbox is an int flag rather than a bool; both
		/// constructors set it to 0, so it changes only when a caller sets it.
		/// </summary>
		[System.Serializable]
		public class FolderRow
		{
			public string FolderName;
			public int Total;
			public int InFolder;
			public int Unread;
			/// <summary>
			/// long rather than int, so totals past int.MaxValue (2,147,483,647) still fit.
			/// </summary>
			public long Size;
			public int Attachments;
			/// <summary>
			/// Folders sit in a flat list and rows have no child list, so any hierarchy among them
			/// rests on row order and this value.
			/// </summary>
			public int Indent;
			public int IsMailbox;
			
			public FolderRow()
			{
                IsMailbox = 0;
			}

			public FolderRow(string folderName)
			{
				FolderName = folderName;
                IsMailbox = 0;
			}
		}

		/// <summary>
		/// FoldersCount, MessagesCount and Size are independent fields. Nothing ties FoldersCount
		/// to Folders.Count, so code that adds rows must update the counts itself.
		/// </summary>
		[System.Serializable]
        public class MailBoxTable:Table
		{
			public string MailBoxName;
			public int FoldersCount;
			public int MessagesCount;
            public long Size;

			public List<FolderRow> Folders = new List<FolderRow>();

            public MailBoxTable() { }

			public MailBoxTable(string mailBoxName)
			{
				MailBoxName = mailBoxName;
			}
		}

		/// <summary>
		/// The named constructor sets IsMainStorage and Attachments to 0, and the parameterless one
		/// leaves every int at its default, which is also 0.
		/// </summary>
		[System.Serializable]
		public class DsFolderRow
		{
			public string FolderName;
			public int Total;
			public int InFolder;
			public int Attachments;
			public int Indent;
			public int IsMainStorage;

			public DsFolderRow()
			{
			}

			public DsFolderRow(string folderName)
			{
				FolderName = folderName;
				IsMainStorage = 0;
				Attachments = 0;
			}

		}

		/// <summary>
		/// As with MailBoxTable, FoldersCount and ItemsCount are not derived from DsFolders and
		/// must be set by whoever fills the table.
		/// </summary>
		[System.Serializable]
		public class DSCaseTable:Table
		{
			public string DSCaseName;
			public int FoldersCount;
			public int ItemsCount;
			
			public List<DsFolderRow> DsFolders = new List<DsFolderRow>();

			public DSCaseTable(){}

			public DSCaseTable(string dsCaseName)
			{
				DSCaseName = dsCaseName;
			}

		}
        #region sqlite stuff
        /// <summary>
        /// Field for field the same layout as DsFolderRow, but a separate type, so rows of one
        /// cannot go into the other's list.
        /// </summary>
        [System.Serializable]
        public class SQLiteRow
        {
            public string FolderName;
            public int Total;
            public int InFolder;
            public int Attachments;
            public int Indent;
            public int IsMainStorage;

            public SQLiteRow()
            {
            }

            public SQLiteRow(string folderName)
            {
                FolderName = folderName;
                IsMainStorage = 0;
                Attachments = 0;
            }

        }

        [System.Serializable]
        public class SQLiteTable : Table
        {
            public string SQLiteName;
            public int FoldersCount;
            public int ItemsCount;

            public List<SQLiteRow> SQLiteRows = new List<SQLiteRow>();

            public SQLiteTable() { }

            /// <summary>
            /// The name goes into SQLiteName and the inherited Source is left unset, whereas the
            /// single-argument constructors of YahooTable, MirandaTable and similar tables fill
            /// Source instead.
            /// </summary>
            public SQLiteTable(string tableName)
            {
                SQLiteName = tableName;
            }

        }

        #endregion
		[System.Serializable]
		public class YahooRow
		{
			public string Nick;
			public int Messages;
			public int Indent;

			public YahooRow(){}

			public YahooRow(string nick)
			{
				Nick = nick;
			}
		}
		
		/// <summary>
		/// Totals for the account sit in the fields here, and Rows holds per-nick lines. The
		/// constructor records only Source, so Nick and the counts are left to the filler.
		/// </summary>
		[System.Serializable]
		public class YahooTable:Table
		{//there is only one storage and one profile
			public string Nick;
			public int Contacts;
			public int Conferences;
			public int Messages;

			public List<YahooRow> Rows = new List<YahooRow>();

			public YahooTable(){}

			public YahooTable(string source)
			{
				Source = source;
			}

		}

		#region skype

		[System.Serializable]
		public class SkypeContactsRow
		{
			public string Nick;			
			public int Messages;

			public SkypeContactsRow() { }

			public SkypeContactsRow(string nick)
			{
				Nick = nick;
			}
		}

		/// <summary>
		/// Every value, including time, direction and length, is kept as a string, so this class
		/// does no parsing or formatting.
		/// </summary>
		[System.Serializable]
		public class SkypeCallHistoryRow
		{
			public string Nick;	
			public string Time;
			public string Incoming;
			public string Phone;
			public string Length;

			public SkypeCallHistoryRow() { }

			/// <summary>
			/// All five arguments are strings, so the compiler cannot catch a wrong order; the
			/// order is nick, time, incoming, phone, length.
			/// </summary>
			public SkypeCallHistoryRow(string nick, string time, string incoming, string phone, string length)
			{
				Nick = nick;
				Time = time;
				Incoming = incoming;
				Phone = phone;
				Length = length;
			}
		}

		/// <summary>
		/// Size is a string here, unlike the long sizes of the folder rows, so it holds whatever
		/// text the filler produced.
		/// </summary>
		[System.Serializable]
		public class SkypeFileTransferHistoryRow
		{
			public string FileName;	
			public string RemoteId;
			public string Time;
			public string Size;
			public string Incoming;
			public string FullPath;

			public SkypeFileTransferHistoryRow() { }

			public SkypeFileTransferHistoryRow(string name, string remoteid, string time, string size, string incoming, string fullpath)
			{
				FileName = name;
				RemoteId = remoteid;
				Time = time;
				Size = size;
				Incoming = incoming;
				FullPath = fullpath;
			}
		}

		[System.Serializable]
		public class SkypeIPAddressesRow
		{
			public string Skypename;	
			public string LocalIP;
			public string PublicIP;
			public string Time;

			public SkypeIPAddressesRow() { }

			/// <summary>
			/// The order is name, local IP, public IP, time; because both IPs are strings, swapping
			/// them would compile without complaint.
			/// </summary>
			public SkypeIPAddressesRow(string skypename, string licalIP, string publicIP, string time)
			{
				Skypename = skypename;
				LocalIP = licalIP;
				PublicIP = publicIP;
				Time = time;
			}
		}

		/// <summary>
		/// One account with four separate lists. Contacts, Messages, Calls and TransferredFiles are
		/// plain fields that do not track the list sizes. The two-argument constructor sets UserID
		/// and Nick but not the inherited Source.
		/// </summary>
		[System.Serializable]
		public class SkypeBase:Table
		{
			public string UserID;
			public string Nick;            
			public string Email;
			public string Gender;
			public string City;
			public int Contacts;
			public int Messages;
			public int Calls;
			public int TransferredFiles;

			public List<SkypeContactsRow> ContactsRows = new List<SkypeContactsRow>();
			public List<SkypeCallHistoryRow> CallHistory = new List<SkypeCallHistoryRow>();
			public List<SkypeFileTransferHistoryRow> FileTransferHistory = new List<SkypeFileTransferHistoryRow>();
			public List<SkypeIPAddressesRow> SkypeIPAddresses = new List<SkypeIPAddressesRow>();

			public SkypeBase(){}

			public SkypeBase(string userid, string usernick)
			{
				UserID = userid;
				Nick = usernick;
			}

		}

		#endregion

        #region ICQ
		/// <summary>
		/// Has only a parameterless constructor, so every field, UIN included, is set after
		/// creation; an unset Age reads as 0.
		/// </summary>
		[System.Serializable]
		public class ICQ2003bRow
		{
			public string UIN;
			public string Nick;
			public int Messages;
			public string FirstName;
			public string LastName;
			public int Age;
			public string Gender;

			public ICQ2003bRow(){}
		}

		[System.Serializable]
		public class ICQ2003bTable:Table
		{//there is only one storage and one profile
			public string UIN;
			public string Nick;
			public string FirstName;
			public string LastName;
			public int Age;
			public int Messages;
			
			public List<ICQ2003bRow> Rows = new List<ICQ2003bRow>();

			public ICQ2003bTable(){}
			
			public ICQ2003bTable(string source)
			{
				Source = source;
			}
		}

		/// <summary>
		/// Same idea as ICQ2003bRow, but with Indent in place of Age and Gender.
		/// </summary>
		[System.Serializable]
		public class ICQRow
		{
			public string UIN;
			public string Nick;
			public int Messages;
			public string FirstName;
			public string LastName;
			public int Indent;

			public ICQRow(){}
		}

		[System.Serializable]
		public class ICQHistory:Table // only one ICQ user
		{
			/// <summary>
			/// Total for the whole history; it is not computed from Rows.
			/// </summary>
			public int Messages;

			public List<ICQRow> Rows = new List<ICQRow>();

			public ICQHistory(){}

			public ICQHistory(string source)
			{
				Source = source;
			}
		}

		#endregion ICQ

		#region Miranda

		[System.Serializable]
		public class MirandaRow
		{
			public string UIN;
			public string Nick;
			public int Messages;
			public string FirstName;
			public string LastName;
			public int Age;
			public string Gender;
			public string Email;

			public MirandaRow(){}

			public MirandaRow(string uin)
			{
				UIN = uin; 
			}
		}

		[System.Serializable]
		public class MirandaTable:Table
		{
			public string UIN;
			public string Nick;
			public string FirstName;
			public string LastName;
			public int Age;
			public string Gender;
			public string Email;
			public int Messages;
			
			public List<MirandaRow> Rows = new List<MirandaRow>();

			public MirandaTable(){}

			public MirandaTable(string source)
			{
				Source = source;
			}

		}

		#endregion Miranda

		#region Hello
		
		[System.Serializable]
		public class HelloRow
		{
			public int ID;
			public string Nick;            
			public int Messages;
			public int Pictures;
			public int Journal;
			public string Email;
			public string State;

			public HelloRow()
			{
			}

			public HelloRow(int id)
			{
				ID = id;
			}
		}

		[System.Serializable]
		public class HelloTable:Table
		{
			/// <summary>
			/// A string here, while HelloRow.ID is an int, so matching a table to its rows needs a
			/// conversion.
			/// </summary>
			public string ID;
			public int Messages;

			public List<HelloRow> Rows = new List<HelloRow>();

			public HelloTable(){}

			public HelloTable(string source)
			{
				Source = source;
			}
		}

		#endregion Hello

		#region Trillian

		[System.Serializable]
		public class TrillianRow
		{
			public string Nick;
			public string UIN;
			/// <summary>
			/// A string here, while TrillianTable.Messages and the message counts of the other row
			/// types are ints.
			/// </summary>
			public string Messages;

			public TrillianRow(){}
		}

		/// <summary>
		/// Not derived from Table; here it is held in TrillianBase.Tables, so one TrillianBase
		/// groups several of these, each with its own rows.
		/// </summary>
		[System.Serializable]
		public class TrillianTable
		{//this is the whole count of contacts in server
			public string Nick;
			public string UIN;
			public string FirstName;
			public string LastName;
			public string Email;
			public string Gender;
			public string Age;
			public int Contacts;
			public int Messages;
			
			public List<TrillianRow> Rows = new List<TrillianRow>();

			public TrillianTable(){}
		}

		[System.Serializable]
		public class TrillianBase:Table
		{
			public List<TrillianTable> Tables = new List<TrillianTable>();
			public TrillianBase() {}
		}

		#endregion Trillian

		#region MSN

		[System.Serializable]
		public class MsnTable:Table
		{//there is only one storage and one profile
			public int Messages;

			public List<MsnRow> Rows = new List<MsnRow>();

			public MsnTable(string source)
			{
				Source = source;
			}
			public MsnTable(){}
		}

		[System.Serializable]
		public class MsnRow
		{
			public string Nick;
			public int Messages;

			public MsnRow(){}
		}


		#endregion MSN

		#region OLE

		/// <summary>
		/// Has no constructor of its own, so only the implicit parameterless one exists and Source
		/// must be assigned after creation. Size is text, not a number.
		/// </summary>
		[System.Serializable]
		public class OLEStorage:Table
		{
			public string Size;

			//it may be compound file, named properties, data object, or user defined storage
			public List<IndentItem> Items = new List<IndentItem>();
		}

		#endregion OLE

        #region File System
		/// <summary>
		/// Both constructors set IsDeleted to 0, so rows count as normal until a caller marks them.
		/// Size and AllocSize are separate long totals.
		/// </summary>
		[System.Serializable]
		public class FSRow
		{
			public string FolderName;
			public int IsDeleted; //0 for normal, 1 for deleted
			public int FilesTotal;
			public int InFolder;
			public long Size;
            public long AllocSize;
			public int Indent;

			public FSRow()
			{
                IsDeleted = 0;
			}

			public FSRow(string folderName)
			{
				FolderName = folderName;
                IsDeleted = 0;
			}
		}

		/// <summary>
		/// Not a Table; it lives in FSEvidence.Partitions and holds one partition's counts and
		/// folder rows.
		/// </summary>
		[System.Serializable]
		public class FSPartitionTable
		{
			public string Name;
			public string Type;
			public int FoldersCount;
			public int FilesCount;
			public long Size;
			
			public List<FSRow> Rows = new List<FSRow>();

			public FSPartitionTable(){}

			public FSPartitionTable(string name)
			{
				Name = name;
			}

		}

		/// <summary>
		/// Declares its own Source field instead of inheriting one. Its Size is a string, while the
		/// partition sizes beneath it are longs.
		/// </summary>
		[System.Serializable]
		public class FSEvidence
		{
			public string Source;
			public string Type;
			public string Size;

			public List<FSPartitionTable> Partitions = new List<FSPartitionTable>();

			public FSEvidence()
			{
			}
		}
        #endregion File System
		#region IE

		/// <summary>
		/// Entries are Item objects, rather than the IndentItem used by OLEStorage and
		/// RegistryStorage.
		/// </summary>
		[System.Serializable]
		public class IEStorage:Table
		{
			public List<Item> Items = new List<Item>();
		}

		#endregion IE

		#region Registry

		[System.Serializable]
		public class RegistryStorage:Table
		{
			public List<IndentItem> Items = new List<IndentItem>();
		}

		#endregion Registry

        #region FilePropertyStorage
	    /// <summary>
	    /// Same layout and constructor defaults as DsFolderRow, kept as its own type for
	    /// FilePropertyStorageTable.
	    /// </summary>
	    [System.Serializable]
	    public class FilePropertyStorageRow
	    {
	        public string FolderName;
	        public int Total;
	        public int InFolder;
	        public int Attachments;
	        public int Indent;
	        public int IsMainStorage;

	        public FilePropertyStorageRow()
	        {
	        }

	        public FilePropertyStorageRow(string folderName)
	        {
	            FolderName = folderName;
	            IsMainStorage = 0;
	            Attachments = 0;
	        }

	    }

	    [System.Serializable]
	    public class FilePropertyStorageTable : Table
	    {
	        public string CaseName;
	        public int FoldersCount;
	        public int ItemsCount;

	        public List<FilePropertyStorageRow> FilePropertyStorageFolders = new List<FilePropertyStorageRow>();

	        public FilePropertyStorageTable()
	        {
	        }

	        /// <summary>
	        /// The parameter is named dsCaseName, but the value is stored in CaseName.
	        /// </summary>
	        public FilePropertyStorageTable(string dsCaseName)
	        {
	            CaseName = dsCaseName;
	        }

	    }
        #endregion FilePropertyStorage
		/// <summary>
		/// Top-level summary container implementing IReportKeeper, with one list per kind of
		/// source. The lists start empty so callers can Add directly, but Bookmarks is a single
		/// object that stays null until set.
		/// </summary>
		[System.Serializable]
		public class ReportKeeper : IReportKeeper
		{
            public BookmarksSingleTable Bookmarks;
            public List<MailBoxTable> Mailboxes = new List<MailBoxTable>();
            public List<DSCaseTable> DsStorages = new List<DSCaseTable>();
            public List<SQLiteTable> SQLiteStorages = new List<SQLiteTable>();
		    public List<FSEvidence> FSStorages = new List<FSEvidence>();
			
			#region IM
			public List<YahooTable> Yahoo = new List<YahooTable>();
			public List<HelloTable> Hello = new List<HelloTable>();
			public List<MirandaTable> Miranda = new List<MirandaTable>();
			/// <summary>
			/// The field names differ from their element types: ICQold holds ICQHistory tables and
			/// ICQ2003 holds ICQ2003bTable tables.
			/// </summary>
			public List<ICQHistory> ICQold = new List<ICQHistory>();
			public List<ICQ2003bTable> ICQ2003 = new List<ICQ2003bTable>();
			public List<SkypeBase> Skype = new List<SkypeBase>();
			public List<TrillianBase> Trillian = new List<TrillianBase>();
			public List<MsnTable> Msn = new List<MsnTable>();
			#endregion
            public List<FilePropertyStorageTable> FilePropertyStorages = new List<FilePropertyStorageTable>();
			
			public List<OLEStorage> OleStorages = new List<OLEStorage>();
			public List<IEStorage> IEStorages = new List<IEStorage>();
            public List<RegistryStorage> RegistryStorages = new List<RegistryStorage>();
		}
	}
}
