/*
 * Builds fixed lookup tables that pair search type and mode enum values with localized display
 * headers, and a table of recursive-search groups that maps each localized group name to a list of
 * plugin identifiers. Both static classes fill their tables in static constructors, so the first
 * use of any member calls Model.Model.MainModel.ResourceManager, which must be ready by then.
 * RecursiveSearchGroups adds helpers that flatten the plugin lists, turn a skip list into
 * per-group check states and ask the trial manager whether a group has any usable plugin.
 */
using P2CModel.Model;
using System.Collections.Generic;
using System.Linq;

namespace P2CModel.Tasks.Helpers
{
    public static class SearchTypesModes
    {
        /// <summary>
        /// Keys are enum values and values are the header text shown for them; filled once in the
        /// static constructor.
        /// </summary>
        public static readonly Dictionary<SearchTypesEnum, string> SearchTypes;
        public static readonly Dictionary<SearchModesEnum, string> SearchModes;
        
        /// <summary>
        /// Each Add throws on a duplicate key, so any second entry for the same enum value would
        /// make the type initializer fail.
        /// </summary>
        static SearchTypesModes()
        {
            SearchTypes = new Dictionary<SearchTypesEnum, string>();
            SearchModes = new Dictionary<SearchModesEnum, string>();
            SearchTypes.Add(SearchTypesEnum.TextSearch,
                             Model.Model.MainModel.ResourceManager.GetHeader("SrhCtl.StCommon.cmbSearchType.itTextSearch"));
            SearchTypes.Add(SearchTypesEnum.HexSearch,
                            Model.Model.MainModel.ResourceManager.GetHeader("SrhCtl.StCommon.cmbSearchType.itHexSearch"));
            SearchModes.Add(SearchModesEnum.BooleanSearch,
                            Model.Model.MainModel.ResourceManager.GetHeader("SrhCtl.StCommon.cmbSearchUse.itBooleanSearch"));
            SearchModes.Add(SearchModesEnum.RegexSearch,
                            Model.Model.MainModel.ResourceManager.GetHeader("SrhCtl.StCommon.cmbSearchUse.itRegExSearch"));
            SearchModes.Add(SearchModesEnum.SimpleSearch,
                            Model.Model.MainModel.ResourceManager.GetHeader("SrhCtl.StCommon.cmbSearchUse.itSimpleSearch"));            
        }
    }

    public static class RecursiveSearchGroups
    {
        /// <summary>
        /// Keyed by the localized group names below, so every lookup by group name must use the
        /// same resolved header text. The field is not readonly and can be replaced or edited by
        /// any caller.
        /// </summary>
        public static Dictionary<string, List<string>> SearchGroups;        
        public static string DiskImageGroupName;
        public static string RegistryGroupName;
        public static string ArchivesGroupName;
        public static string EmailGroupName;
        public static string ChatGroupName;
        public static string InternetBrowserGroupName;
        public static string FileStoragesGroupName;
        public static string SqliteGroupName;

        static RecursiveSearchGroups()
        {
            // Group names must resolve to distinct strings, because Dictionary.Add throws on a
            // duplicate key and the whole type initializer would then fail.
            SearchGroups = new Dictionary<string, List<string>>();

            DiskImageGroupName = Model.Model.MainModel.ResourceManager.GetHeader("RecursiveSearchGroups.diskImageGroup");
            RegistryGroupName = Model.Model.MainModel.ResourceManager.GetHeader("RecursiveSearchGroups.registryGroup");
            ArchivesGroupName = Model.Model.MainModel.ResourceManager.GetHeader("RecursiveSearchGroups.archivesGroup");
            EmailGroupName = Model.Model.MainModel.ResourceManager.GetHeader("RecursiveSearchGroups.emailGroup");
            ChatGroupName = Model.Model.MainModel.ResourceManager.GetHeader("RecursiveSearchGroups.chatGroup");
            InternetBrowserGroupName = Model.Model.MainModel.ResourceManager.GetHeader("RecursiveSearchGroups.internetBrowserGroup");
            FileStoragesGroupName = Model.Model.MainModel.ResourceManager.GetHeader("RecursiveSearchGroups.fileStoragesGroup");
            SqliteGroupName = Model.Model.MainModel.ResourceManager.GetHeader("RecursiveSearchGroups.sqliteGroup");

            // The same array variable is reused for each group; every group gets its own List copy
            // of its array.
            string[] groupElements = { "ntfs_plugin", "fat_plugin", "fatx_plugin", "stfs_plugin", "ext_plugin", "hfs_plugin" };
            SearchGroups.Add(DiskImageGroupName, new List<string>(groupElements));
            groupElements = new string[]{ "registry_plugin" };
            SearchGroups.Add(RegistryGroupName, new List<string>(groupElements));
            groupElements = new string[] { "archive_plugin" };
            SearchGroups.Add(ArchivesGroupName, new List<string>(groupElements));
            groupElements = new string[]{ "aol_import", "edb_5.5_import", "edb_import","edb_2013_import", "gw_import", "nsf_import","pst_import",
                                          "bat_plugin","thunderbird_plugin","dbx_import","eudora_plugin","eml_plugin","windows_mail_plugin","maildir_plugin", "emx_plugin" };
            SearchGroups.Add(EmailGroupName, new List<string>(groupElements));            
            groupElements = new string[]{ "yahoo_import","icq_1999-2003a_import","icq03bImport","icq6Import","icq7Import",
                                          "msnImport","miranda_import","skype_import","hello_import","trillian_import"};
            SearchGroups.Add(ChatGroupName, new List<string>(groupElements));            
            groupElements = new string[] { "xdbf_plugin" };            
            SearchGroups.Add(FileStoragesGroupName, new List<string>(groupElements)); 
            groupElements = new string[]{ "ie_cache_plugin", "firefox_plugin", "chrome_plugin" };
            SearchGroups.Add(InternetBrowserGroupName, new List<string>(groupElements));            
            groupElements = new string[]{ "sqlite_plugin" };
            SearchGroups.Add(SqliteGroupName, new List<string>(groupElements));            
        }

        /// <summary>
        /// Concatenates all groups in dictionary enumeration order into a new list, keeping any
        /// duplicate identifiers; editing the result does not change SearchGroups.
        /// </summary>
        public static List<string> GetPluginList()
        {
            List<string> pluginList = new List<string>();
            foreach (List<string> listValues in SearchGroups.Values)
            {
                pluginList.AddRange(listValues);
            }            
            return pluginList;
        }

        /// <summary>
        /// A group counts as checked when the first plugin in its list is not in skipPluginList.
        /// For example, a skip list holding "ntfs_plugin" unchecks the disk image group, but one
        /// holding only "fat_plugin" leaves it checked. Groups with empty lists are left out of the
        /// result.
        /// </summary>
        public static UtilsLib.Generic.SerializableDictionary<string, bool> GetGroups(List<string> skipPluginList)
        {
            UtilsLib.Generic.SerializableDictionary<string, bool> groups = new UtilsLib.Generic.SerializableDictionary<string, bool>();
            foreach (string groupName in SearchGroups.Keys)
            {
                List<string> listValues = SearchGroups[groupName];
                if (listValues.Count > 0)
                {
                    bool ischecked = !skipPluginList.Contains(listValues[0]);
                    groups.Add(groupName, ischecked);
                }
            }
            return groups;
        }


        /// <summary>
        /// Returns true on the first plugin the trial manager does not forbid, so a group is
        /// enabled if any one of its plugins is allowed. An empty group gives false, and an unknown
        /// name throws KeyNotFoundException.
        /// </summary>
        public static bool IsEnabledRecursiveSearchGroup(string groupNmae)
        {
            List<string> pluginNameList = SearchGroups[groupNmae];
            foreach (string pluginName in pluginNameList)
            {
                if (!Model.Model.MainModel.ConnectionManager.TrialManager.IsForbiddenPlugin(pluginName))                
                    return true;
            }
            return false;
        } 
       
        /// <summary>
        /// Unlike GetGroups, this tests every plugin of the group: any overlap with skipList gives
        /// false. A skip list holding only "fat_plugin" therefore gives false here for the disk
        /// image group, while GetGroups reports it as checked.
        /// </summary>
        public static bool isChechBoxCheckedInConfig(string groupName, List<string> skipList)
        {
            List<string> pluginList = SearchGroups[groupName];
            bool hasSelectedItem = pluginList.Intersect(skipList).Any();
            return !hasSelectedItem;
        }

    }

}
