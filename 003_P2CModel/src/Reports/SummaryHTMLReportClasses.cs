/*
 * Defines the data objects that report builders fill and serialize into the XML used by the report
 * stylesheets. HTMLReportClasses nests record types for each source: browser history, registry,
 * chat, OLE and file properties, e-mail messages and attachments, file-system entries and
 * bookmarks. Table and Folder are shared bases carrying header fields. Most values are Item
 * name/value pairs, and records with extra row sets expose them as MultiRow lists through
 * IListMultiRow. XmlType attributes rename several types in the output; for example, Message is
 * written as Msg and Options as EmailReportOptions.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace P2CModel.Reports
{
    public class HTMLReportClasses
    {
        #region Archive

        #region IE
        [Serializable]
        public class IERecord : IListMultiRow
        {
            public string Image;
            public string Icon;
            public List<HTMLReportClasses.MultiRow> Properties = new List<HTMLReportClasses.MultiRow>();

            /// <summary>
            /// XmlSerializer needs a public parameterless constructor, so types that have argument
            /// constructors also declare an empty one.
            /// </summary>
            public IERecord() { }

            public IERecord(string ic) { Icon = ic; }

            #region IListMultiRow Members

            /// <summary>
            /// Returns the live Properties list, so rows added or normalized through the interface
            /// change this record.
            /// </summary>
            public List<HTMLReportClasses.MultiRow> SerializingRows
            {
                get { return this.Properties; }
            }

            #endregion
        }

        [Serializable]
        public class IEStorage : Table
        {
            public List<IERecord> Records = new List<IERecord>();

            public IEStorage() { }

            /// <summary>
            /// Fills the inherited Table header fields; Records starts empty.
            /// </summary>
            public IEStorage(string source, string name, string descr)
            {
                Source = source;
                Name = name;
                Description = descr;
            }
        }
        #endregion IE

        #region Registry
        [Serializable]
        public class RegistryRecord
        {
            public string Icon;
            public Item Name;
            public Item Type;
            public Item Data;
            public Item MD5;
            public Item SHA1;
        }

        [Serializable]
        public class RegistryFolder : Folder, HTMLReportClasses.IListMultiRow
        {
            /// <summary>
            /// Unlike most lists here, Properties and Items start null, so SerializingRows returns
            /// null until a builder assigns them.
            /// </summary>
            public List<HTMLReportClasses.MultiRow> Properties;
            public List<RegistryRecord> Items;

            #region IListMultiRow Members

            public List<HTMLReportClasses.MultiRow> SerializingRows
            {
                get { return this.Properties; }
            }

            #endregion
        }

        [Serializable]
        public class RegistryStorage : Table
        {
            public List<RegistryFolder> Folders = new List<RegistryFolder>();

            public RegistryStorage() { }

            public RegistryStorage(string source, string name, string descr)
            {
                Source = source;
                Name = name;
                Description = descr;
            }
        }
        #endregion Registry

        #region Chat

        #region ChatFolder
        [Serializable]
        public class ChatHistoryItem : HTMLReportClasses.IListMultiRow
        {
            public Item Sender;
            public Item To;
            public Item Time;
            public Item Received;
            public Item Text;

            /// <summary>
            /// Prop also starts null and is returned as is by SerializingRows.
            /// </summary>
            public List<HTMLReportClasses.MultiRow> Prop;

            #region IListMultiRow Members

            public List<HTMLReportClasses.MultiRow> SerializingRows
            {
                get { return Prop; }
            }

            #endregion
        }

        [Serializable]
        public class ChatFolder : Folder, HTMLReportClasses.IListMultiRow
        {
            /// <summary>
            /// These three lists also start null until assigned.
            /// </summary>
            public List<HTMLReportClasses.MultiRow> Properties;
            public List<ImageItem> HelloThumbs;
            public List<ChatHistoryItem> Items;

            #region IListMultiRow Members

            public List<HTMLReportClasses.MultiRow> SerializingRows
            {
                get { return this.Properties; }
            }

            #endregion
        }
        #endregion ChatFolder

        #region OLEFolder
        [Serializable]
        public class OleFolder : Folder
        {
            public List<Item> Properties = new List<Item>();
        }

        [Serializable]
        public class OleStorage : Table
        {
            public List<OleFolder> Folders = new List<OleFolder>();
        }
        #endregion OLEFolder
        #endregion Chat

        [Serializable]
        public class FilePropertyStorageFolder : Folder
        {
            public List<Item> Properties = new List<Item>();
        }

        [Serializable]
        public class FilePropertyStorage : Table
        {
            public List<FilePropertyStorageFolder> Folders = new List<FilePropertyStorageFolder>();
        }
        #endregion Archive

        #region E-Mail
        [Serializable]
        [XmlType("EmailReportOptions")]
        public class Options
        {
            /// <summary>
            /// HTMLEmailReport.ProcessEmail appends or inserts columns here, and the list order is
            /// the order in which they are serialized.
            /// </summary>
            public List<TableColumn> Columns = new List<TableColumn>();

            /// <summary>
            /// Sum of all column widths, recomputed on each read; for example, Subject and From
            /// (100 each) plus Body (800) and Attachments (100) give 1100. XmlSerializer writes
            /// only public read/write properties, so the empty setter lets the value be included;
            /// anything assigned to it is discarded.
            /// </summary>
            public int TableWidth
            {
                get
                {
                    int ret = 0;
                    foreach (var item in Columns)
                        ret += item.Width;
                    return ret;
                }
                set
                {
                }
            }
        }

        [Serializable]
        public class MultiRow
        {
            /// <summary>
            /// Entries may be null until OnSerializingAndCheckIsEmpty replaces them.
            /// </summary>
            public Item[] Cells;

            public MultiRow()
            {
            }

            /// <summary>
            /// Allocates cap null cells for a caller to fill by index.
            /// </summary>
            public MultiRow(int cap)
            {
                Cells = new Item[cap];
            }

            /// <summary>
            /// Keeps the caller's array itself, so later normalization writes into that same array.
            /// </summary>
            public MultiRow(Item[] items)
            {
                Cells = items;
            }

            /// <summary>
            /// Replaces each null cell with a new Item and reports whether the row carries text. It
            /// returns true when Cells is null or no original cell has a non-null T. Example:
            /// [null, Item with T "a"] becomes [new Item, that Item] and returns false; [null,
            /// null] returns true. Replaced cells count as empty without checking the new Item.
            /// </summary>
            public bool OnSerializingAndCheckIsEmpty()
            {
                bool emptyRow = true;
                if (Cells != null)
                    for (int i = 0; i < Cells.Length; i++)
                    {
                        if (Cells[i] == null)
                            Cells[i] = new Item();
                        else if (Cells[i].T != null)
                            emptyRow = false;
                    }
                return emptyRow;
            }
        }

        #region SearchResults
        [Serializable]
        public class SearchResult
        {
            public string Name;
            public string Source;
            public string Url;
        }
        #endregion SearchResults

        #region Bookmarks
        [Serializable]
        public class Bookmark
        {
            /// <summary>
            /// There should be one link or none
            /// </summary>
            public string Link
            {
                // Link and LinkText read and write element 0 of Links (its V and T), so Links must
                // hold at least one Item; the field initializer supplies one empty Item.
                get { return Links[0].V; }
                set { Links[0].V = value; }
            }
            /// <summary>
            /// There should be one link text or none
            /// </summary>
            public string LinkText
            {
                get { return Links[0].T; }
                set { Links[0].T = value; }
            }
            public List<Item> Links = new List<Item>(new[] { new Item() });
            public List<Item> BkmrkProperties = new List<Item>();
            public List<Item> DataProperties = new List<Item>();
            public string Image;
            public int Indent;
            public string FolderHierarchi;
        }
        #endregion Bookmarks

        /// <summary>
        /// HTMLEmailReport writes an element with this name by hand, containing Indent,
        /// NemxFolderName, serialized Msg entries and Count.
        /// </summary>
        [Serializable]
        public class NEMXFolder : Folder
        {
            public List<Message> Items = new List<Message>();
        }

        /// <summary>
        /// Serialized as Att. The four-argument constructor records the exported file's link in
        /// ExportedFile; the three-argument one leaves it null.
        /// </summary>
        [Serializable]
        [XmlType("Att")]
        public class Attachment
        {
            public string Name;
            public string Type;
            public string Method;
            public string Size;
            public string ExportedFile;

            public List<ExifInfo> ExifProp = new List<ExifInfo>();

            public Attachment() { }

            public Attachment(string name, string type, string size, string exportedFile)
            {
                Name = name;
                Type = type;
                Size = size;
                ExportedFile = exportedFile;
            }

            public Attachment(string name, string type, string size)
            {
                Name = name;
                Type = type;
                Size = size;
            }
        }

        #region Message
        [Serializable]
        [XmlType("Msg")]
        public class Message : IListMultiRow
        {
            public Item Subject;
            public Item From;
            public Item To;
            public Item CC;
            public Item BCC;
            public Item Body;
            public Item AuxInfo;
            public Item InternetID;

            public List<string> Icons = new List<string>();
            public List<Item> Recipients = new List<Item>();
            public List<Item> Dates = new List<Item>();
            public List<Item> Properties = new List<Item>();
            public List<Item> Attributes = new List<Item>();
            /// <summary>
            /// Prop is the list exposed through IListMultiRow.
            /// </summary>
            public List<HTMLReportClasses.MultiRow> Prop = new List<HTMLReportClasses.MultiRow>();
            public List<Attachment> Atts = new List<Attachment>();
            public List<ImageItem> Thumbs = new List<ImageItem>();

            #region IListMultiRow Members

            public List<HTMLReportClasses.MultiRow> SerializingRows
            {
                get
                {
                    return Prop;
                }
            }
            #endregion
        }
        #endregion Message

        #region Folders
        [Serializable]
        public class GridItem : IListMultiRow
        {
            public string Name;

            public List<Attachment> Atts = new List<Attachment>();
            public List<ImageItem> Thumbs = new List<ImageItem>();
            public List<MultiRow> Prop = new List<MultiRow>();

            #region IListMultiRow Members

            public List<MultiRow> SerializingRows
            {
                get { return Prop; }
            }
            #endregion
        }

        #region File system 

        /// <summary>
        /// SerializingRows exposes only Prop; ExifProp and ContentAnalysisProp are separate row
        /// groups outside the interface.
        /// </summary>
        [Serializable]
        public class File : IListMultiRow
        {
            public string Name;
            public Item Type;
            public Item Size;
            public Item AllocatedSize;
            public Item MD5;
            public Item SHA1;
            public string Icon;
            public string ExportedFile;
            public Item CreationTime;
            public Item LastAccessTime;
            public Item LastModificationTime;
            public Item Path;
            public Item URL;
            public bool InArchive;
            public string Image;

            #region IListMultiRow Members

            public List<MultiRow> SerializingRows
            {
                get { return Prop; }
            }
            #endregion

            public List<MultiRow> Prop = new List<MultiRow>();
            public List<ExifInfo> ExifProp = new List<ExifInfo>();
            public List<MultiRow> ContentAnalysisProp = new List<MultiRow>();
        }

        /// <summary>
        /// Groups File records under one type name and icon.
        /// </summary>
        [Serializable]
        public class Type
        {
            public string Name;
            public string Icon;
            public int Indent;
            public List<File> Items = new List<File>();
        }

        [Serializable]
        public class FsFolder : Folder, HTMLReportClasses.IListMultiRow
        {
            #region IListMultiRow Members
            public List<HTMLReportClasses.MultiRow> SerializingRows
            {
                get { return Prop; }
            }
            #endregion

            public List<MultiRow> Prop = new List<MultiRow>();
            public List<File> Items = new List<File>();
        }

        [Serializable]
        public class DsFolder : FsFolder
        {
        }

        [Serializable]
        public class ExifInfo
        {
            public string CategoryName;
            public List<MultiRow> Prop = new List<MultiRow>();

            public ExifInfo() { }

            /// <summary>
            /// Stores the caller's list itself, replacing the empty list created by the
            /// initializer.
            /// </summary>
            public ExifInfo(string categoryName, List<MultiRow> prop)
            {
                CategoryName = categoryName;
                Prop = prop;
            }
        }

        #endregion
        #endregion Folders

        [Serializable]
        [XmlType("TableColumn")]
        public class TableColumn
        {
            public int Width;
            public string Name;

            /// <summary>
            /// Width defaults to 100 when only a name is given.
            /// </summary>
            public TableColumn(string name) 
                : this(name, 100)
            {}

            public TableColumn(string name, int width) 
            {
                Name = name;
                Width = width;
            }

            public TableColumn()
            {}
        }

        #endregion E-Mail

        #region NEMWTypes

        /// <summary>
        /// Common access to the MultiRow list a record carries, whichever field holds it
        /// (Properties or Prop).
        /// </summary>
        public interface IListMultiRow
        {
            List<HTMLReportClasses.MultiRow> SerializingRows { get; }
        }

        #endregion NEMXTypes
    }

    #region Common
    /// <summary>
    /// Base for source-level containers; the storage constructors set these header fields.
    /// </summary>
    public abstract class Table
    {
        public string Source;
        public string Description;
        public string Name;
        public string AdditionalInfo;
    }

    /// <summary>
    /// In the NEMX folder elements that HTMLEmailReport writes, Indent is the recursion depth and
    /// Count the number of messages directly inside the folder.
    /// </summary>
    public class Folder
    {
        public string Name;
        public int Indent;
        public string Icon;
        public int Count;
    }
    #endregion Common

}
