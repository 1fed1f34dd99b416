/*
 * Holds the string constants of the analyzer tree: a resource key, the root node's URL and icon
 * names, the names of the category nodes, and standard and additional property names with their
 * category names.
 */
namespace P2CModel.Nodes.Smart_Analyser
{
    public class AdvancedSaNames
    {
        #region ResourceManager keys
        public const string AdvancedSaRootNode = "AdvancedSaRootNode";
        #endregion


        #region RooNode Properties
        /// <summary>
        /// AdvancedSaRootNode returns this value as its URLName and the icon constant below as its
        /// IconName.
        /// </summary>
        public const string AdvancedSaRootNodeURLName = "Data_Triage";
        #endregion

        #region RootNode IconName
        public const string AdvancedSaRootIconName = "AdvancedSmartAnalyzer";
        #endregion

        #region Nodes names

        /// <summary>
        /// The root node passes the first five names, each paired with its DetectorCategory, when
        /// it builds its category children.
        /// </summary>
        public const string EmailsCategory = "AdvancedSaEmails";
        public const string ChatsCategory = "AdvancedSaChats";
        public const string BrowsersCategory = "AdvancedSaBrowsers";
        public const string MyDocumentsCategory = "AdvancedSaMyDocs";
        public const string RecentlyFilesCategory = "AdvancedSaRecentlyFiles";
        public const string RegistryCategory = "AdvancedSaRegistry";
        #endregion

        #region standard properties names
        public const string PropertyPath = "Path";
        public const string PropertyUserName = "UserName";
        public const string PropertyStatus = "Status";
        #endregion

        #region additional properties
        public const string SAPropsCategory = "SACategory";
        public const string PropertySize = "Size";
        public const string PropertyLastAccessTime = "LastAccessTime";
        public const string FSPropsCategory = "FSCategory";
        #endregion
    }
}
