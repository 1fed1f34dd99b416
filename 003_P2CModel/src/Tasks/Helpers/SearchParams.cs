/*
 * Holds the options for several kinds of search, one serializable class per kind: mail, chats,
 * file types, file systems, browser cache and registry. Each class implements ISearchParams and
 * gives a fixed Id, a WriteToBuffer that writes its fields to a BinaryWriter, a
 * ToString(SearchInfo) that builds a localized summary, and a MakeStrDates that turns numeric
 * fields into display strings. The order and type of the writes in each WriteToBuffer define the
 * binary layout, so reordering a write or changing a field's type changes the format. The
 * summaries take their labels from Model.Model.MainModel.ResourceManager, so that model must exist
 * before ToString is called.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections.Generic;
using P2CModel;
using P2CModel.Model;
using P2CModel.Nodes.Storage.EXT;
using P2CModel.Tasks;
using P2CModel.Nodes.Storage.HFS;
using UtilsLib.Utills;
using UtilsLib.Generic;
using P2CTypes;


namespace P2CModel.Tasks.Helpers
{
    /// <summary>
    /// Mail search options: scope flags, included attachment categories, sender and recipient
    /// filters, and date filters.
    /// </summary>
    [Serializable]
    public class NEMXSearchParams : ISearchParams
    {
        public long SizeLargerThanValue = 0;
        public long SizeSmallerThanValue = 0;

        /// <summary>
        /// When true, WriteToBuffer leaves out the thirteen scope flags and the language string, so
        /// the layout of the stream depends on this value.
        /// </summary>
        public bool NEMX_Anywhere = false;

        public bool NEMX_Subject = true;
        public bool NEMX_Body = true;
        public bool NEMX_Headers = true;
        public bool NEMX_RawHTML = true;
        public bool NEMX_AttachmentsFileName = true;
        public bool NEMX_Sender = false;
        public bool NEMX_RecTo = false;
        public bool NEMX_RecCc = true;
        public bool NEMX_RecBcc = true;
        public bool NEMX_Attachments = true;
        public bool NEMX_Calendars = true;
        public bool NEMX_Contacts = true;
        public bool NEMX_ExtractedText = false;
        /// <summary>
        /// This is written with ParseHelper.WriteWString, and only when NEMX_Anywhere is false.
        /// </summary>
        public string NEMX_Language = "eng";

        /// <summary>
        /// The constructor fills this with one key for each category, from 0 to
        /// MagicCategories.MaxNativeCategories - 1, each with an empty list. WriteToBuffer writes
        /// only the keys and not the lists.
        /// </summary>
        public SerializableDictionary<DetectCategoryType, List<int>> NEMX_includedAttachmentTypesMap
                                        = new SerializableDictionary<DetectCategoryType, List<int>>();

        /// <summary>
        /// Builds a new dictionary on every get, keyed by each category's localized header instead
        /// of its enum value. The list objects are the same instances held in
        /// NEMX_includedAttachmentTypesMap. The setter does nothing, so the map can be changed only
        /// through NEMX_includedAttachmentTypesMap.
        /// </summary>
        public SerializableDictionary<string, List<int>> NEMX_includedAttachmentTypesMapStr
        {
            get
            {
                SerializableDictionary<string, List<int>> includedAttachmentTypesMapStr
                                            = new SerializableDictionary<string, List<int>>();
                foreach (DetectCategoryType key in NEMX_includedAttachmentTypesMap.Keys)
                {
                    // The header key comes from the category's numeric value: category 3 looks up
                    // "Nodes.FileType.Category3".
                    includedAttachmentTypesMapStr.Add(Model.Model.MainModel.ResourceManager.GetHeader(
                                        string.Format("Nodes.FileType.Category{0}", (int)key)), NEMX_includedAttachmentTypesMap[key]);
                }
                return includedAttachmentTypesMapStr;

            }
            set
            {
            }
        }

        /// <summary>
        /// NEMX_SenderFilterData is written only when NEMX_SenderFilter is set. The single
        /// NEMX_RecFilterData string is shared by the To, Cc and Bcc filters and is written when
        /// any of the three is set.
        /// </summary>
        public bool NEMX_SenderFilter = false;
        public bool NEMX_RecToFilter = false;
        public bool NEMX_RecCcFilter = false;
        public bool NEMX_RecBccFilter = false;
        public string NEMX_SenderFilterData = "";
        public string NEMX_RecFilterData = "";


        /// <summary>
        /// WriteToBuffer writes each filter as OperatorID, TypeOfDateID, From and To.
        /// NEMX_dateTimeFiltersForReport is not written here.
        /// </summary>
        public List<DateTimeFilter> NEMX_dateTimeFilters = new List<DateTimeFilter>();

        public List<DateTimeFilter> NEMX_dateTimeFiltersForReport = new List<DateTimeFilter>();

        public byte SentMessages = 2;
        public byte ReceivedMessages = 2;
        public byte DeletedMessages = 2;
        public byte UnrepliedMessages = 2;
        public byte ReadMessages = 2;
        public byte FlaggedMessages = 2;
        public byte WithAttachmentMessages = 2;
        public byte SizeLargerThan = 2;
        public byte SizeSmallerThan = 2;

        public byte HighPriorityMessages = 2;
        public byte NormalPriorityMessages = 2;
        public byte LowPriorityMessages = 2;

        /// <summary>
        /// Creates an empty attachment-type list for every native category, so the key count
        /// written later equals MaxNativeCategories unless keys are removed afterwards.
        /// </summary>
        public NEMXSearchParams()
        {
            for (int categCnt = 0; categCnt < MagicCategories.MaxNativeCategories; categCnt++)
            {
                NEMX_includedAttachmentTypesMap.Add((DetectCategoryType)categCnt, new List<int>());
            }
        }
        /// <summary>
        /// Fixed identifier for the mail kind; the other classes here return 2, 25, 3, 4 and 5.
        /// </summary>
        public int Id { get { return 1; } }

        /// <summary>
        /// Mail parameters keep no string copies of their dates, so there is nothing to fill here.
        /// </summary>
        public void MakeStrDates()
        {
        }


        /// <summary>
        /// Layout: the Anywhere bool, then (when Anywhere is false) thirteen scope bools and the
        /// language. After that come the category count and keys, the sender filter, the recipient
        /// filters, a zero int and the date filters. searchInfo is not read.
        /// </summary>
        public void WriteToBuffer(SearchInfo searchInfo, BinaryWriter sw)
        {
            // Write search scope
            sw.Write(NEMX_Anywhere);
            if (!NEMX_Anywhere)
            {
                sw.Write(NEMX_Subject);
                sw.Write(NEMX_Body);
                sw.Write(NEMX_Headers);
                sw.Write(NEMX_RawHTML);
                sw.Write(NEMX_AttachmentsFileName);
                sw.Write(NEMX_Sender);
                sw.Write(NEMX_RecTo);
                sw.Write(NEMX_RecCc);
                sw.Write(NEMX_RecBcc);
                sw.Write(NEMX_Attachments);
                sw.Write(NEMX_Calendars);
                sw.Write(NEMX_Contacts);
                sw.Write(NEMX_ExtractedText);
                ParseHelper.WriteWString(sw, NEMX_Language);
            }

            // Write included attachments types map
            sw.Write(NEMX_includedAttachmentTypesMap.Keys.Count);
            foreach (DetectCategoryType key in NEMX_includedAttachmentTypesMap.Keys)
            {
                sw.Write((int)key);
            }

            // Write filter by Sender
            sw.Write(NEMX_SenderFilter);

            // The length prefix is the UTF-16LE byte count, not the character count: "bob" writes
            // 6 and then 6 bytes.
            if (NEMX_SenderFilter)
            {
                Byte[] senderFilterData = Encoding.Unicode.GetBytes(NEMX_SenderFilterData);

                sw.Write(senderFilterData.Length);
                sw.Write(senderFilterData);
            }

            // All three recipient flags are always written, but the shared expression only once,
            // and only if at least one flag is set.
            sw.Write(NEMX_RecToFilter);
            sw.Write(NEMX_RecCcFilter);
            sw.Write(NEMX_RecBccFilter);

            if (NEMX_RecToFilter || NEMX_RecCcFilter || NEMX_RecBccFilter)
            {
                Byte[] recFilterData = Encoding.Unicode.GetBytes(NEMX_RecFilterData);

                sw.Write(recFilterData.Length);
                sw.Write(recFilterData);
            }

            // Write messages filtering options
            sw.Write((Int32)0);


            // Write DateTime filters
            sw.Write(NEMX_dateTimeFilters.Count);

            foreach (DateTimeFilter filter in this.NEMX_dateTimeFilters)
            {
                sw.Write(filter.OperatorID);
                sw.Write(filter.TypeOfDateID);
                // ToFileTime converts local time to a UTC file time and throws
                // ArgumentOutOfRangeException for dates before 1601.
                sw.Write(filter.From.ToFileTime());
                sw.Write(filter.To.ToFileTime());
            }
        }

        /// <summary>
        /// Lines are separated by "\r\n\t", and sub-items get four extra spaces. Booleans appear as
        /// True or False.
        /// </summary>
        public string ToString(SearchInfo searchInfo)
        {
            StringBuilder str = new StringBuilder();

            str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.NEMX.Title"));

            str.Append("\r\n\t");
            str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.NEMX.Scope"));

            str.Append("\r\n\t    ");
            str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.NEMX.ScopeAnywhere"));
            str.Append(NEMX_Anywhere);
            if (!NEMX_Anywhere)
            {
                // The localized format string receives fourteen arguments in this order, ending
                // with the language code.
                str.Append(string.Format(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.NEMX.ScopeOther"),
                                NEMX_Subject, NEMX_Body, NEMX_Headers, NEMX_RawHTML, NEMX_AttachmentsFileName,
                                NEMX_Sender, NEMX_RecTo, NEMX_RecCc, NEMX_RecBcc, NEMX_Attachments, NEMX_Calendars,
                                NEMX_Contacts, NEMX_ExtractedText, NEMX_Language));
            }


            str.Append("\r\n\t");

            // The "all attachment types" text appears only when the map is empty and Anywhere is
            // set. Because the constructor fills the map, the else branch usually runs and lists
            // every category's header, each followed by "; ".
            if ((NEMX_includedAttachmentTypesMap.Count == 0) && (NEMX_Anywhere))
            {
                str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.NEMX.ScopeOther.AttachmentTypes"));
                str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parametets.NEMX.ScopeOther.AllAttachmentTypes"));
            }
            else
            {
                str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.NEMX.ScopeOther.AttachmentTypes"));
                foreach (DetectCategoryType type in NEMX_includedAttachmentTypesMap.Keys)
                {
                    StringBuilder typesKeyBuilder = new StringBuilder("Nodes.FileType.Category");
                    typesKeyBuilder.Append((int)type);
                    string strType = Model.Model.MainModel.ResourceManager.GetHeader(typesKeyBuilder.ToString());
                    str.Append(strType);
                    str.Append("; ");
                }
            }

            str.Append("\r\n\t");
            str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.NEMX.Filters.Title"));

            str.Append("\r\n\t    ");
            str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.NEMX.Filters.Sender"));
            str.Append(NEMX_SenderFilter);
            if (NEMX_SenderFilter)
            {
                str.Append("\r\n\t    ");
                str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.NEMX.Filters.SenderExpression"));
                str.Append(NEMX_SenderFilterData);
            }

            // The format receives the To, Cc and Bcc filter flags, in that order.
            str.Append(string.Format(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.NEMX.Filters.Recipient"),
                                NEMX_RecToFilter, NEMX_RecCcFilter, NEMX_RecBccFilter));
            if (NEMX_RecToFilter || NEMX_RecCcFilter || NEMX_RecBccFilter)
            {
                str.Append("\r\n\t    ");
                str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.NEMX.Filters.RecipientExpression"));
                str.Append(NEMX_RecFilterData);
            }

            // The date lines are gathered first so that the date heading is added only when at
            // least one filter exists.
            StringBuilder strDate = new StringBuilder();
            foreach (DateTimeFilter dateTimeFilter in NEMX_dateTimeFilters)
            {
                strDate.Append("\r\n\t    ");
                strDate.Append(dateTimeFilter.ToString());
            }

            if (strDate.Length > 0)
            {
                str.Append("\r\n\t");
                str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.NEMX.Filters.Date.Title"));
                str.Append(strDate.ToString());
            }
            return str.ToString();
        }


    }

    /// <summary>
    /// Chat search options: a messages-only flag, optional time bounds, and an optional sender
    /// screen-name filter.
    /// </summary>
    [Serializable]
    public class ChatSearchParams : ISearchParams
    {
        public bool Chat_InMessagesOnly = true;
        /// <summary>
        /// The bounds are file-time values that MakeStrDates and ToString read as UTC. A value of 0
        /// or less means no bound, because both methods skip it, but WriteToBuffer writes it
        /// unchanged.
        /// </summary>
        public long Chat_SendFrom = 0;
        public long Chat_SendTo = 0;
        public bool Chat_FilterNick = false;
        public string Chat_FilterNickData = "";

        public string Chat_SendFromString = "";
        public string Chat_SendToString = "";

        /// <summary>
        /// Fills each display string only when its bound is positive, using the current culture's
        /// DateTime format. A bound of 0 leaves the string as it was, which is "" by default.
        /// </summary>
        public void MakeStrDates()
        {
            if (Chat_SendFrom > 0)
            {
                Chat_SendFromString = DateTime.FromFileTimeUtc(Chat_SendFrom).ToString();
            }
            if (Chat_SendTo > 0)
            {
                Chat_SendToString = DateTime.FromFileTimeUtc(Chat_SendTo).ToString();
            }
        }

        public int Id { get { return 2; } }

        /// <summary>
        /// Layout: a bool, two 8-byte longs, a bool, then the nickname as an int byte count
        /// followed by UTF-16LE bytes, only when filtering by nick.
        /// </summary>
        public void WriteToBuffer(SearchInfo searchInfo, BinaryWriter sw)
        {
            sw.Write(Chat_InMessagesOnly);

            sw.Write(Chat_SendFrom);
            sw.Write(Chat_SendTo);
            sw.Write(Chat_FilterNick);

            if (Chat_FilterNick)
            {
                Byte[] chatFilterNickData = Encoding.Unicode.GetBytes(Chat_FilterNickData);

                sw.Write(chatFilterNickData.Length);
                sw.Write(chatFilterNickData);
            }

        }

        public string ToString(SearchInfo searchInfo)
        {
            // A hex search gives no chat summary.
            if (searchInfo.SearchTypeNative == SearchTypesNativeEnum.HexSearch)
                return "";

            StringBuilder str = new StringBuilder();

            str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Chats.Title"));
            str.Append("\r\n\t");
            str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Chats.InMessagesOnly"));
            str.Append(Chat_InMessagesOnly);

            if (Chat_SendFrom > 0)
            {
                str.Append("\r\n\t");
                str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Chats.SendFrom"));
                str.Append(DateTime.FromFileTimeUtc(Chat_SendFrom));
            }
            if (Chat_SendTo > 0)
            {
                str.Append("\r\n\t");
                str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Chats.SendTo"));
                str.Append(DateTime.FromFileTimeUtc(Chat_SendTo));
            }

            str.Append("\r\n\t");
            str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Chats.FilterSender"));
            str.Append(Chat_FilterNick);
            if (Chat_FilterNick)
            {
                str.Append("\r\n\t");
                str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Chats.Screenname"));
                str.Append(Chat_FilterNickData);
            }

            return str.ToString();

        }

    }

    /// <summary>
    /// Holds only a list of file-type byte codes.
    /// </summary>
    [Serializable]
    public class FileTypesSearchParams : ISearchParams
    {
        public List<Byte> fileTypes = new List<Byte>();

        public void WriteToBuffer(SearchInfo searchInfo, BinaryWriter sw)
        {

            // The count takes one byte, so it wraps for lists longer than 255 (256 entries write
            // 0), while every entry is still written after it.
            sw.Write((Byte)fileTypes.Count);
            foreach (Byte fileType in fileTypes)
            {
                sw.Write(fileType);
            }

        }

        /// <summary>
        /// File-type parameters add nothing to the summary.
        /// </summary>
        public string ToString(SearchInfo searchInfo)
        {
            return "";
        }

        public int Id { get { return 25; } }

        public void MakeStrDates()
        {
        }

    }

    /// <summary>
    /// File-system search options: where to look, the text-extraction language, accept and deny
    /// attribute masks for three attribute sets, and date filters.
    /// </summary>
    [Serializable]
    public class FSSearchParams : ISearchParams
    {
        public bool FS_FileName = true;
        public bool FS_Body = true;
        public bool FS_FileSlack = false;
        public bool FS_Unallocated = false;
        public bool FS_RawDrive = false;
        public bool FS_ExifData = false;
        public bool FS_ExtractedText = false;
        public string FS_Language = "eng";

        /// <summary>
        /// These are bitmasks over System.IO.FileAttributes, ExtFileAttributes and
        /// HfsFileAttributes. The summary lists a mask only when it is greater than 0.
        /// </summary>
        public int FS_AttributesAccept = 0;
        public int FS_AttributesDeny = 0;
        public int FS_ExtAttributesAccept = 0;
        public int FS_ExtAttributesDeny = 0;
        public int FS_HfsAttributesAccept = 0;
        public int FS_HfsAttributesDeny = 0;

        /// <summary>
        /// These stay null until MakeStrDates fills them from the masks above.
        /// </summary>
        public string AttrAccept = null;
        public string AttrDeny = null;
        public string ExtAttrAccept = null;
        public string ExtAttrDeny = null;
        public string HfsAttrAccept = null;
        public string HfsAttrDeny = null;

        public List<DateTimeFilter> FS_dateTimeFilters = new List<DateTimeFilter>();

        public List<DateTimeFilter> FS_dateTimeFiltersForReport = new List<DateTimeFilter>();

        public int Id { get { return 3; } }

        /// <summary>
        /// Despite its name, this method converts the six attribute masks into comma-separated enum
        /// names.
        /// </summary>
        public void MakeStrDates()
        {
            AttrAccept = StrAttributes<FileAttributes>(FS_AttributesAccept);
            AttrDeny = StrAttributes<FileAttributes>(FS_AttributesDeny);
            ExtAttrAccept = StrAttributes<ExtFileAttributes>(FS_ExtAttributesAccept);
            ExtAttrDeny = StrAttributes<ExtFileAttributes>(FS_ExtAttributesDeny);
            HfsAttrAccept = StrAttributes<HfsFileAttributes>(FS_HfsAttributesAccept);
            HfsAttrDeny = StrAttributes<HfsFileAttributes>(FS_HfsAttributesDeny);

        }

        /// <summary>
        /// Layout: seven bools, the language string, six int masks, then the date-filter count and
        /// the filters, in the same format as the mail parameters.
        /// </summary>
        public void WriteToBuffer(SearchInfo searchInfo, BinaryWriter sw)
        {
            sw.Write(FS_FileName);
            sw.Write(FS_Body);
            sw.Write(FS_FileSlack);
            sw.Write(FS_Unallocated);
            sw.Write(FS_RawDrive);
            sw.Write(FS_ExifData);
            sw.Write(FS_ExtractedText);
            ParseHelper.WriteWString(sw, FS_Language);

            sw.Write(FS_AttributesAccept);
            sw.Write(FS_AttributesDeny);
            sw.Write(FS_ExtAttributesAccept);
            sw.Write(FS_ExtAttributesDeny);
            sw.Write(FS_HfsAttributesAccept);
            sw.Write(FS_HfsAttributesDeny);

            // Write DateTime filters
            sw.Write(FS_dateTimeFilters.Count);
            foreach (DateTimeFilter filter in this.FS_dateTimeFilters)
            {
                sw.Write(filter.OperatorID);
                sw.Write(filter.TypeOfDateID);
                sw.Write(filter.From.ToFileTime());
                sw.Write(filter.To.ToFileTime());
            }

        }

        /// <summary>
        /// Lists the name of every enum value whose bits overlap val, in the order Enum.GetValues
        /// returns them, each followed by ", ". For FileAttributes with val 33, ReadOnly (1) and
        /// Archive (32) match, giving "ReadOnly, Archive, ". A member equal to 0 never matches.
        /// </summary>
        private string StrAttributes<T>(int val)
        {
            StringBuilder attrs = new StringBuilder();
            try
            {
                // Distinct: a value that has other names (the GUI's) is listed once.
                foreach (T atrEnum in Enum.GetValues(typeof(T)).Cast<T>().Distinct())
                {
                    int intVal = Convert.ToInt32(atrEnum);
                    if ((val & intVal) > 0)
                    {
                        attrs.Append(Enum.GetName(typeof(T), atrEnum));
                        attrs.Append(", ");
                    }
                }
            }
            catch (Exception ex)
            {
                // If an exception occurs, such as an enum value too large for Convert.ToInt32, it
                // is traced and the names built so far are returned.
                System.Diagnostics.Trace.WriteLine(ex);
            }
            return attrs.ToString();
        }

        /// <summary>
        /// The FileName line is left out for hex searches.
        /// </summary>
        public string ToString(SearchInfo searchInfo)
        {
            StringBuilder str = new StringBuilder();
            if (searchInfo.SearchTypeNative != SearchTypesNativeEnum.HexSearch)
            {
                str.Append("\r\n\t");
                str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Files.Name"));
                str.Append(FS_FileName);
            }

            str.Append("\r\n\t");
            str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Files.Body"));
            str.Append(FS_Body);

            str.Append("\r\n\t");
            str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Files.FileSlack"));
            str.Append(FS_FileSlack);

            str.Append("\r\n\t");
            str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Files.Unallocated"));
            str.Append(FS_Unallocated);

            str.Append("\r\n\t");
            str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Files.RawDrive"));
            str.Append(FS_RawDrive);

            str.Append("\r\n\t");
            str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Files.ExifData"));
            str.Append(FS_ExifData);
            // The ExtractedText and Language labels are appended with no line separator before
            // them.
            str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Files.ExtractedText"));
            str.Append(FS_ExtractedText);
            str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Files.Language"));
            str.Append(FS_Language);


            if (FS_AttributesAccept > 0)
            {
                str.Append("\r\n\t");
                str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Files.AcceptedAttributes"));
                str.Append(StrAttributes<FileAttributes>(FS_AttributesAccept));
            }

            if (FS_AttributesDeny > 0)
            {
                str.Append("\r\n\t");
                str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Files.DeniedAttributes"));
                str.Append(StrAttributes<FileAttributes>(FS_AttributesDeny));
            }

            if (FS_HfsAttributesAccept > 0)
            {
                str.Append("\r\n\t");
                str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Files.AcceptedHfsAttributes"));
                str.Append(StrAttributes<HfsFileAttributes>(FS_HfsAttributesAccept));
            }

            if (FS_HfsAttributesDeny > 0)
            {
                str.Append("\r\n\t");
                str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Files.DeniedHfsAttributes"));
                str.Append(StrAttributes<HfsFileAttributes>(FS_HfsAttributesDeny));
            }

            if (FS_ExtAttributesAccept > 0)
            {
                str.Append("\r\n\t");
                str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Files.AcceptedExtAttributes"));
                str.Append(StrAttributes<ExtFileAttributes>(FS_ExtAttributesAccept));
            }

            if (FS_ExtAttributesDeny > 0)
            {
                str.Append("\r\n\t");
                str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Files.DeniedExtAttributes"));
                str.Append(StrAttributes<ExtFileAttributes>(FS_ExtAttributesDeny));
            }

            // The date lines are built separately so that their heading appears only when there
            // are filters.
            StringBuilder strDate = new StringBuilder();
            foreach (DateTimeFilter dateTimeFilter in FS_dateTimeFilters)
            {
                strDate.Append("\r\n\t    ");
                strDate.Append(dateTimeFilter.ToString());
            }

            if (strDate.Length > 0)
            {
                str.Append("\r\n\t");
                str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Files.DateFilters"));
                str.Append(strDate.ToString());
            }

            // The body line is always appended, so this branch always runs. The second insert at
            // position 0 puts the localized title ahead of the fixed English line.
            if (str.Length > 0)
            {
                str.Insert(0, "File systems parameters:");
                str.Insert(0, Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Files.Title"));
            }
            return str.ToString();

        }

    }

    /// <summary>
    /// Browser-cache search options: a last-accessed time range and an optional hit-count range.
    /// </summary>
    [Serializable]
    public class CIESearchParams : ISearchParams
    {
        /// <summary>
        /// The dates are file-time values read as UTC, and 0 or less means no bound in MakeStrDates
        /// and ToString.
        /// </summary>
        public long m_IE_DateFrom = 0;
        public long m_IE_DateTo = 0;
        public long m_IE_HitCountFrom = 0;
        public long m_IE_HitCountTo = 0;
        public bool m_IE_HitFilter = false;

        public string m_IE_DateFromString = "";
        public string m_IE_DateToString = "";

        public int Id { get { return 4; } }

        /// <summary>
        /// Layout: two longs for the dates, then the hit-filter bool, then the two hit-count longs.
        /// The counts are written even when the filter is off.
        /// </summary>
        public void WriteToBuffer(SearchInfo searchInfo, BinaryWriter sw)
        {
            sw.Write(m_IE_DateFrom);
            sw.Write(m_IE_DateTo);
            sw.Write(m_IE_HitFilter);
            sw.Write(m_IE_HitCountFrom);
            sw.Write(m_IE_HitCountTo);
        }

        /// <summary>
        /// Fills each display string only for a positive bound, in the current culture's format.
        /// Otherwise the string is left unchanged.
        /// </summary>
        public void MakeStrDates()
        {
            if (m_IE_DateFrom > 0)
            {
                m_IE_DateFromString = DateTime.FromFileTimeUtc(m_IE_DateFrom).ToString();
            }
            if (m_IE_DateTo > 0)
            {
                m_IE_DateToString = DateTime.FromFileTimeUtc(m_IE_DateTo).ToString();
            }

        }

        /// <summary>
        /// Returns empty text for hex searches. The hit range is shown only when m_IE_HitFilter is
        /// set.
        /// </summary>
        public string ToString(SearchInfo searchInfo)
        {
            if (searchInfo.SearchTypeNative == SearchTypesNativeEnum.HexSearch)
                return "";

            StringBuilder str = new StringBuilder();

            str.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.IECache.Title"));

            if (m_IE_DateFrom > 0)
            {
                str.Append("\r\n\t");
                str.Append(Model.Model.MainModel.ResourceManager.GetMessage("LastAccessedFrom"));
                str.Append(DateTime.FromFileTimeUtc(m_IE_DateFrom));
            }

            if (m_IE_DateTo > 0)
            {
                str.Append("\r\n\t");
                str.Append(Model.Model.MainModel.ResourceManager.GetMessage("LastAccessedTo"));
                str.Append(DateTime.FromFileTimeUtc(m_IE_DateTo));
            }

            if (m_IE_HitFilter)
            {
                // The format receives the lower and upper hit counts, and the result is appended
                // with no line separator before it.
                str.Append(string.Format(
                                Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.IECache.HitFilter"),
                                m_IE_HitCountFrom, m_IE_HitCountTo));
            }



            return str.ToString();

        }

    }

    /// <summary>
    /// Registry search options: whether to match key names, value names and value data, and which
    /// value types to include.
    /// </summary>
    [Serializable]
    public class RegistrySearchParams : ISearchParams
    {
        public bool SearchKeyNames = true;
        public bool SearchValueNames = true;
        public bool SearchValueData = true;
        public bool SearchRegNone = true;
        public bool SearchRegSz = true;
        public bool SearchRegDword = true;
        public bool SearchRegBinary = true;
        public bool SearchRegLink = true;
        public bool SearchRegQword = true;
        public bool SearchRegExpandSz = true;
        public bool SearchRegMultiSz = true;
        public bool SearchRegDwordBigEndian = true;
        public bool SearchRegResList = true;
        public bool SearchRegFullResDescr = true;
        public bool SearchRegResReqList = true;

        public int Id { get { return 5; } }

        public void MakeStrDates()
        {
        }

        /// <summary>
        /// Writes fifteen bools: the three match targets, then the twelve value types in this
        /// sequence. That sequence differs from the argument order in ToString, so each method must
        /// be edited on its own.
        /// </summary>
        public void WriteToBuffer(SearchInfo searchInfo, BinaryWriter sw)
        {
            sw.Write(SearchKeyNames);
            sw.Write(SearchValueNames);
            sw.Write(SearchValueData);
            sw.Write(SearchRegNone);
            sw.Write(SearchRegSz);
            sw.Write(SearchRegDword);
            sw.Write(SearchRegBinary);
            sw.Write(SearchRegLink);
            sw.Write(SearchRegQword);
            sw.Write(SearchRegExpandSz);
            sw.Write(SearchRegMultiSz);
            sw.Write(SearchRegDwordBigEndian);
            sw.Write(SearchRegResList);
            sw.Write(SearchRegFullResDescr);
            sw.Write(SearchRegResReqList);
        }

        public string ToString(SearchInfo searchInfo)
        {
            StringBuilder str = new StringBuilder();
            // The fifteen format arguments run from {0} to {14} in the order listed here. The type
            // flags are grouped differently from the write order in WriteToBuffer.
            str.Append(string.Format(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Registry.Common"),
                            SearchKeyNames, SearchValueNames, SearchValueData,
                            SearchRegNone, SearchRegSz, SearchRegMultiSz, SearchRegExpandSz, SearchRegLink,
                            SearchRegDword, SearchRegDwordBigEndian, SearchRegQword, SearchRegBinary,
                            SearchRegResList, SearchRegResReqList, SearchRegFullResDescr));
            return str.ToString();
        }

    }


}
