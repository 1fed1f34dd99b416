/*
 * Describes one search request: the pattern bytes and text options, limits taken from the app
 * config, area flags in ActiveSearchArea, and a list of per-area parameter objects. Each typed
 * property such as FSParams or SearchAreaParams takes the first object of its type from
 * SearchParams, or appends a new one, under one shared lock and caches it. CreateBuffer packs
 * everything into one binary block that ends with its own total length, asking each parameter
 * object for its Id and payload in list order. ToString builds the localized report the same way.
 * SearchType and SearchMode keep the report labels in step, while SearchTypeNative is a separate
 * field that drives the buffer and the report.
 */
using System;
using System.Collections.Generic;
using P2CModel.NodesLogic;
using System.IO;
using UtilsLib.Utills;
using P2CModel.Model;
using System.Collections;
using System.Xml.Serialization;
using System.Text;

namespace P2CModel.Tasks.Helpers
{
	/// <summary>
	/// Flags for which kinds of source are present in the searched area; the properties below
	/// combine them.
	/// </summary>
	[Serializable]
	public class ActiveSearchArea
	{
		public bool hasBinaryData;
		public bool hasHFS;
		public bool hasEXT;
		public bool hasNTFS;
        public bool hasNFS;
		public bool hasFAT;
		public bool hasFS;
		public bool hasDrive;
        public bool hasDSCase;
        public bool hasEmail;
        public bool hasChat;
		public bool hasIECache;
		public bool hasFirefoxCache;
		public bool hasFirefoxHistory;
        public bool hasChrome;
		public bool hasRegistry;
		public bool hasFileStorage;
		public bool hasArchive;
		public bool hasFolder;
		public bool hasFreeSpace;

		public bool recursiveSearchEnabled;


		/// <summary>
		/// Clears every flag, including recursiveSearchEnabled.
		/// </summary>
		public void SetDefault()
		{
			hasBinaryData = false;
			hasHFS = false;
			hasEXT = false;
			hasNTFS = false;
            hasNFS = false;
			hasFAT = false;
			hasFS = false;
			hasDrive = false;
            hasDSCase = false;
            hasEmail = false;
            hasChat = false;
			hasIECache = false;
			hasFirefoxCache = false;
			hasFirefoxHistory = false;
            hasChrome = false;
			hasRegistry = false;
			hasFileStorage = false;
			hasArchive = false;
			hasFolder = false;
			hasFreeSpace = false;

			recursiveSearchEnabled = false;
		}

		public bool hasAnyFS
		{
			get
			{
				// True when any of the six file-system flags is set; hasDrive, hasFolder and
				// hasBinaryData do not count toward it.
				return (hasHFS || hasEXT || hasNTFS || hasFAT || hasFS || hasNFS);
			}
		}

		public bool hasFirefox
		{
			get
			{
				return (hasFirefoxCache || hasFirefoxHistory);
			}
		}

        public bool hasBrowser
        {
            get
            {
                return (hasFirefox || hasIECache || hasChrome);
            }
        }


        /// <summary>
        /// Chat, any browser source or the registry. Since this is computed independently of
        /// hasAreaSupportHex, both can be true at once.
        /// </summary>
        public bool hasAreaNotSupportHex
        {
            get
            {
                return (hasChat || hasBrowser || hasRegistry);
            }
        }

        public bool hasAreaSupportHex
        {
            get
            {
                return (hasAnyFS || hasEmail);
            }
        }
	}
	[Serializable]
	public class SearchInfo
	{
		/// <summary>
		/// SearchString decodes these bytes as UTF-16 little-endian, so text patterns must be
		/// stored in that encoding; hex patterns are raw bytes.
		/// </summary>
		public byte[] SearchData;
		public bool WholeWord;
		public bool MatchCase;
		public string CodePage;
		public string Locale;
		public bool DirectFlush;
		public int maxPlaceCount;
		public int maxHitCount;
        public int sendInterval;
        public string FileMask;
        /// <summary>
        /// Kept apart from searchType, and set only directly or through SearchTypeNative.
        /// CreateBuffer and ToString branch on this field, not on SearchType.
        /// </summary>
        private SearchTypesNativeEnum searchTypeNative;
		[XmlIgnore]
		private SearchTypesEnum searchType;
		[XmlIgnore]
		private SearchModesEnum searchMode;
		/// <summary>
		/// Localized labels refreshed by the SearchType and SearchMode setters.
		/// </summary>
		public string searchTypeForReport;
		public string searchModeForReport;
        
		public ActiveSearchArea SearchArea = new ActiveSearchArea();
		public bool SearchRecursive = true;

		/// <summary>
		/// Each XmlArrayItem names a concrete type the ArrayList may hold, so XmlSerializer can
		/// write and read it back. A new parameter class stored here needs its own entry.
		/// </summary>
		[XmlArrayItem(typeof(KeywordSearchParams))]
        [XmlArrayItem(typeof(SearchAreaParams))]
		[XmlArray]
		[XmlArrayItem(typeof(ChatSearchParams))]
		[XmlArrayItem(typeof(NEMXSearchParams))]
		[XmlArrayItem(typeof(FSSearchParams))]
		[XmlArrayItem(typeof(CIESearchParams))]
		[XmlArrayItem(typeof(FileTypesSearchParams))]
		[XmlArrayItem(typeof(RegistrySearchParams))]
		public ArrayList SearchParams = new ArrayList();

		/// <summary>
		/// Limits and the send interval are copied from the global config at construction, so later
		/// config changes do not reach this instance.
		/// </summary>
		public SearchInfo()
		{
			SearchRecursive = true;
			WholeWord = false;
			MatchCase = false;
			// Assigning through the properties also fills searchTypeForReport and
			// searchModeForReport.
			SearchType = SearchTypesEnum.TextSearch;
			SearchMode = SearchModesEnum.BooleanSearch;
			searchTypeNative = SearchTypesNativeEnum.BooleanSearch;
			CodePage = string.Empty;
			Locale = string.Empty;
			maxPlaceCount = Model.Model.MainModel.Config.SearchPlacesMaxCounter;
			maxHitCount = Model.Model.MainModel.Config.SearchHitsMaxCounter;
            sendInterval = Model.Model.MainModel.Config.SendInterval;
            FileMask = "*.*";
			searchTypeForReport = Model.Model.MainModel.ResourceManager.GetHeader("SearchResultReport.SearchType.TextSearch");
			searchModeForReport = Model.Model.MainModel.ResourceManager.GetHeader("SearchResultReport.SearchMode.BooleanSearch");
		}

		public string SearchString
		{
			get
			{
				// Any type other than TextSearch throws instead of decoding bytes that are not
				// text.
				if (SearchType != SearchTypesEnum.TextSearch)
				{
					throw new InvalidOperationException("Cant get string for non text search");
				}
				return System.Text.Encoding.Unicode.GetString(SearchData);
			}
		}

		public SearchTypesEnum SearchType
		{
			get
			{
				return searchType;
			}
			set
			{
				searchType = value;
				// Only TextSearch and HexSearch update the label; any other value leaves the
				// previous label in place.
				if (searchType == SearchTypesEnum.TextSearch)
				{
					searchTypeForReport = Model.Model.MainModel.ResourceManager.GetHeader("SearchResultReport.SearchType.TextSearch");
				}
				else
				{
					if (searchType == SearchTypesEnum.HexSearch)
					{
						searchTypeForReport = Model.Model.MainModel.ResourceManager.GetHeader("SearchResultReport.SearchType.HexSearch");
					}
				}
			}
		}

		public SearchModesEnum SearchMode
		{
			get
			{
				return searchMode;
			}
			set
			{
				searchMode = value;
				string resKey;
				// An unlisted mode throws, but only after searchMode has already been assigned.
				switch (searchMode)
				{
					case SearchModesEnum.BooleanSearch:
						resKey = "SearchResultReport.SearchMode.BooleanSearch";
						break;
					case SearchModesEnum.RegexSearch:
						resKey = "SearchResultReport.SearchMode.RegexSearch";
						break;
					case SearchModesEnum.SimpleSearch:
						resKey = "SearchResultReport.SearchMode.SimpleSearch";
						break;
                    case SearchModesEnum.FullTextSearch:
					    resKey = "SearchResultReport.SearchMode.FullTextSearch";
					    break;
					default:
						throw new Exception("Logic error: unknow search mode");
				}
				if (resKey != null)
				{
					searchModeForReport = Model.Model.MainModel.ResourceManager.GetHeader(resKey);
				}
			}
		}


		public SearchTypesNativeEnum SearchTypeNative
		{
			get
			{
				return searchTypeNative;
			}
			set
			{
				searchTypeNative = value;
			}
		}

		/// <summary>
		/// Shared by all the lazy properties below, so concurrent first reads create at most one
		/// object of each type.
		/// </summary>
		private object sync = new object();

		//lazy initialization of search params for area
		private SearchAreaParams searchAreaParams;
		/// <summary>
		/// Returns the first SearchAreaParams in SearchParams, or appends a new default one. The
		/// result is cached, so later changes to SearchParams are not seen. XmlIgnore keeps it out
		/// of XML because the object is already serialized through SearchParams.
		/// </summary>
		[XmlIgnore]
		public SearchAreaParams SearchAreaParams
		{
			get
			{
				lock (sync)
				{
					if (searchAreaParams == null)
					{
						foreach (ISearchParams param in SearchParams)
						{
                            // The cast leaves the field null for other types, so the loop keeps
                            // looking. If nothing matches, the field is still null when the new
                            // object is created.
                            searchAreaParams = (param as SearchAreaParams);
							if (searchAreaParams != null)
							{
								return searchAreaParams;
							}
						}
                        searchAreaParams = new SearchAreaParams();
						SearchParams.Add(searchAreaParams);
					}
					return searchAreaParams;
				}
			}
		}


		//lazy initialization of search params of nem
		private NEMXSearchParams nemxSearchParams;
		/// <summary>
		/// Same find-or-append pattern as SearchAreaParams, for NEMXSearchParams.
		/// </summary>
		[XmlIgnore]
		public NEMXSearchParams NEMXParams
		{
			get
			{
				lock (sync)
				{
					if (nemxSearchParams == null)
					{
						foreach (ISearchParams param in SearchParams)
						{
							nemxSearchParams = (param as NEMXSearchParams);
							if (nemxSearchParams != null)
							{
								return nemxSearchParams;
							}
						}
						nemxSearchParams = new NEMXSearchParams();
						SearchParams.Add(nemxSearchParams);
					}
					return nemxSearchParams;
				}
			}
		}


		//lazy initialization of search params for chat
		private ChatSearchParams chatSearchParams;
		/// <summary>
		/// Same find-or-append pattern, for ChatSearchParams.
		/// </summary>
		[XmlIgnore]
		public ChatSearchParams ChatParams
		{
			get
			{
				lock (sync)
				{
					if (chatSearchParams == null)
					{
						foreach (ISearchParams param in SearchParams)
						{
							chatSearchParams = (param as ChatSearchParams);
							if (chatSearchParams != null)
							{
								return chatSearchParams;
							}
						}
						chatSearchParams = new ChatSearchParams();
						SearchParams.Add(chatSearchParams);
					}
					return chatSearchParams;
				}
			}
		}

		//lazy initialization of search params for FS				
		private FSSearchParams fsSearchParams;
		/// <summary>
		/// Same find-or-append pattern, for FSSearchParams.
		/// </summary>
		[XmlIgnore]
		public FSSearchParams FSParams
		{
			get
			{
				lock (sync)
				{
					if (fsSearchParams == null)
					{
						foreach (ISearchParams param in SearchParams)
						{
							fsSearchParams = (param as FSSearchParams);
							if (fsSearchParams != null)
							{
								return fsSearchParams;
							}
						}
						fsSearchParams = new FSSearchParams();
						SearchParams.Add(fsSearchParams);
					}
					return fsSearchParams;
				}
			}
		}

		//lazy initialization of search params for IE				
		private CIESearchParams ieSearchParams;
		/// <summary>
		/// Same find-or-append pattern, for CIESearchParams.
		/// </summary>
		[XmlIgnore]
		public CIESearchParams IEParams
		{
			get
			{
				lock (sync)
				{
					if (ieSearchParams == null)
					{
						foreach (ISearchParams param in SearchParams)
						{
							ieSearchParams = (param as CIESearchParams);
							if (ieSearchParams != null)
							{
								return ieSearchParams;
							}
						}
						ieSearchParams = new CIESearchParams();
						SearchParams.Add(ieSearchParams);
					}
					return ieSearchParams;
				}
			}
		}

		//lazy initialization of search params types				
		private FileTypesSearchParams fileTypesParams;
		/// <summary>
		/// Same find-or-append pattern, for FileTypesSearchParams.
		/// </summary>
		[XmlIgnore]
		public FileTypesSearchParams FileTypesParams
		{
			get
			{
				lock (sync)
				{
					if (fileTypesParams == null)
					{
						foreach (ISearchParams param in SearchParams)
						{
							fileTypesParams = (param as FileTypesSearchParams);
							if (fileTypesParams != null)
							{
								return fileTypesParams;
							}
						}
						fileTypesParams = new FileTypesSearchParams();
						SearchParams.Add(fileTypesParams);
					}
					return fileTypesParams;
				}
			}
		}



		//lazy initialization of reg search params
		private RegistrySearchParams regSearchParams;
		/// <summary>
		/// Same find-or-append pattern, for RegistrySearchParams.
		/// </summary>
		[XmlIgnore]
		public RegistrySearchParams RegSearchParams
		{
			get
			{
				lock (sync)
				{
					if (regSearchParams == null)
					{
						foreach (ISearchParams param in SearchParams)
						{
							regSearchParams = (param as RegistrySearchParams);
							if (regSearchParams != null)
							{
								return regSearchParams;
							}
						}
						regSearchParams = new RegistrySearchParams();
						SearchParams.Add(regSearchParams);
					}
					return regSearchParams;
				}
			}
		}

		//lazy initialization of keyword search params
		private KeywordSearchParams keywordSearchParams;
		/// <summary>
		/// Same find-or-append pattern, for KeywordSearchParams.
		/// </summary>
		[XmlIgnore]
		public KeywordSearchParams KeySearchParams
		{
			get
			{
				lock (sync)
				{
					if (keywordSearchParams == null)
					{
						foreach (ISearchParams param in SearchParams)
						{
							keywordSearchParams = (param as KeywordSearchParams);
							if (keywordSearchParams != null)
							{
								return keywordSearchParams;
							}
						}
						keywordSearchParams = new KeywordSearchParams();
						SearchParams.Add(keywordSearchParams);
					}
					return keywordSearchParams;
				}
			}
		}

		/// <summary>
		/// Collects each node's URL and Path pairwise, keeping the two lists aligned by index for
		/// the overload below.
		/// </summary>
		public byte[] CreateBuffer(List<StorageNode> nodes)
		{
			List<string> URLs = new List<string>();
			List<string> paths = new List<string>();
			foreach (INode node in nodes)
			{
				URLs.Add(node.URL);
				paths.Add(node.Path);
			}
			return CreateBuffer(URLs, paths);
		}

		/// <summary>
		/// Both lists are read by index, so they must have equal length and each URL must match the
		/// path at the same position.
		/// </summary>
		public byte[] CreateBuffer(List<string> URLs, List<string> paths)
		{
			if (URLs.Count != paths.Count)
			{
				throw new ArgumentException("URLs and paths counts must be equal");
			}
			byte[] res;
			using (MemoryStream ms = new MemoryStream())
			{
				using (BinaryWriter writer = new BinaryWriter(ms, Encoding.Unicode))
				{
					// The buffer opens with an Int32 entry count, followed by each entry's URL and
					// path with their last "/" segment removed.
					writer.Write(URLs.Count);
					for (int x = 0; x < URLs.Count; x++)
					{
						string url = URLs[x];
						string path = paths[x];
						//remove last file name
						int ind = url.LastIndexOf('/');
						if (ind != -1)
						{
							writer.WriteWString(url.Substring(0, ind));
						}
						else
						{
							writer.WriteWString(url);
						}
						ind = path.LastIndexOf('/');
						if (ind != -1)
						{
							writer.WriteWString(path.Substring(0, ind));
						}
						else
						{
							writer.WriteWString(path);
						}
					}

					writer.Write(SearchRecursive);
					// The pattern is written with its length first, and a null pattern is written
					// as length 0 with no bytes.
					if (SearchData != null)
					{
						writer.Write(SearchData.Length);
						writer.Write(SearchData);
					}
					else
					{
						writer.Write(0);
					}
					writer.Write((int)searchTypeNative);

					// Text options are written only for non-hex native types, so any reader must
					// branch on the same value.
					if (searchTypeNative != SearchTypesNativeEnum.HexSearch)
					{
						writer.Write(WholeWord);
						writer.Write(MatchCase);
						string codePage = CodePage;
						// Only the text before the first space is kept, so "X Y" is sent as "X";
						// the locale is cut the same way.
						int ind2 = codePage.IndexOf(' ');
						if (ind2 != -1)
						{
							codePage = codePage.Substring(0, ind2);
						}
						writer.WriteString(codePage);
						string locale = Locale;
						ind2 = locale.IndexOf(' ');
						if (ind2 != -1)
						{
							locale = locale.Substring(0, ind2);
						}
						writer.WriteString(locale);
					}
					writer.Write(DirectFlush);
					writer.Write(maxPlaceCount);
					writer.Write(maxHitCount);
                    writer.Write(sendInterval);
                    // An empty mask or "*.*" is sent as length 0. Any other mask is sent as
                    // length-prefixed UTF-16LE bytes.
                    if (FileMask != "" && FileMask != "*.*")
                    {
                        byte[] fileMask = System.Text.Encoding.Unicode.GetBytes(FileMask);
                        writer.Write(fileMask.Length);
                        writer.Write(fileMask);
                    }
                    else
                    {
                        writer.Write(0);
                    }
					writer.WriteWString(Model.Model.MainModel.Config.TempFolder);
					// Each parameter object is written as its Int32 Id followed by its own
					// payload, in list order. Objects appended by the lazy properties are
					// included.
					writer.Write(SearchParams.Count);
					foreach (ISearchParams param in SearchParams)
					{
						writer.Write(param.Id);
						param.WriteToBuffer(this, writer);
					}
					// The trailing Int64 holds the total buffer size including itself. If 100
					// bytes precede it, 108 is written and the result is 108 bytes long.
					writer.Write(ms.Position + sizeof(long));
					// GetBuffer returns the whole backing array, which can be longer than the
					// data, so exactly Position bytes are copied.
					res = new byte[ms.Position];
					Array.Copy(ms.GetBuffer(), res, res.Length);
				}
			}
			return res;
		}

		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(string.Format(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Common"),
				SearchRecursive, (searchTypeNative == SearchTypesNativeEnum.HexSearch)));
			// Hex patterns print as two-digit uppercase bytes, each followed by a space; for
			// example {0x0A, 0xFF} gives "0A FF ".
			if (searchTypeNative == SearchTypesNativeEnum.HexSearch)
			{
				foreach (byte b in SearchData)
				{
					sb.Append(b.ToString("X2"));
					sb.Append(" ");
				}
			}
			else
			{
				// SearchString throws unless SearchType is TextSearch, so SearchType must agree
				// with SearchTypeNative here.
				sb.Append(SearchString);
				sb.Append(string.Format(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.Text"), WholeWord, MatchCase, CodePage, Locale));
			}
            if (FileMask != "")
            {
                sb.Append("\r\n\t");
                sb.Append(Model.Model.MainModel.ResourceManager.GetMessage("SearchTask.Parameters.FileMask"));
                sb.Append(this.FileMask);
            }
			// Parameter objects that return empty text are skipped. Tabs in their text are widened
			// so their lines indent under this entry.
			foreach (ISearchParams param in this.SearchParams)
			{
				string str = param.ToString(this);
				if (str.Length > 0)
				{
					sb.Append("\r\n\t");
					sb.Append(str.Replace("\t", "\t    "));
				}
			}
			return sb.ToString();
		}
	}
}
