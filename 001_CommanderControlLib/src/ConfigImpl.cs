using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Runtime.CompilerServices;
using CommanderControlLib.Printing;
using P2CModel.Model;
using P2CModel.Tasks.Helpers;
using P2CModel.Utils;
using UtilsLib.Generic;

namespace CommanderControlLib
{
    /// <summary>
    /// The configuration that Common.Config returns. Every setting is user-scoped and kept per
    /// user by the .NET settings provider (user.config in the user's application-data folder);
    /// Save writes it. A setting never saved has its default value.
    /// </summary>
    public class ConfigImpl : ApplicationSettingsBase, IConfig
    {
        private LogOptionsImpl logOptions;

        public event ColorOptionsChangedDelegate ColorOptionsChanged;
        public event FontSizeOptionsChangedDelegate FontSizeOptionsChanged;

        private T Get<T>([CallerMemberName] string name = null) { return (T)this[name]; }

        private T GetOrNew<T>([CallerMemberName] string name = null) where T : class, new()
        {
            T value = this[name] as T;
            if (value == null)
                this[name] = value = new T();
            return value;
        }

        private void Set(object value, [CallerMemberName] string name = null) { this[name] = value; }

        public override void Save()
        {
            if (logOptions != null)
                LogOptionsData = logOptions.Serialize();
            // Mono's settings provider writes a setting never assigned as an empty value, which
            // reads back as an empty colour or font: each is assigned its value before it is written.
            foreach (SettingsProperty property in Properties)
                this[property.Name] = this[property.Name];
            base.Save();
        }

        public void OnColorOptionsChanged() { ColorOptionsChangedDelegate h = ColorOptionsChanged; if (h != null) h(); }

        public void OnFontSizeOptionsChanged() { FontSizeOptionsChangedDelegate h = FontSizeOptionsChanged; if (h != null) h(); }

        #region Colours and fonts
        [UserScopedSetting, DefaultSettingValue("Black")] public Color DefaultItemColor { get { return Get<Color>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("Microsoft Sans Serif, 8.25pt")] public Font DefaultFont { get { return Get<Font>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("White")] public Color DefaultBackgroundColor { get { return Get<Color>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("Blue")] public Color IndexedItemColor { get { return Get<Color>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("Green")] public Color HashedItemColor { get { return Get<Color>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("Red")] public Color DeletedItemColor { get { return Get<Color>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("Purple")] public Color EmbeddedEvidenceItemColor { get { return Get<Color>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("Gray")] public Color MissingItemColor { get { return Get<Color>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("Navy")] public Color CompressedItemColor { get { return Get<Color>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("Teal")] public Color AddedAfterIndexingItemColor { get { return Get<Color>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("DarkOrange")] public Color InvalidExtensionItemColor { get { return Get<Color>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("Black")] public Color TextViewerTextColor { get { return Get<Color>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("Black")] public Color HexViewerTextColor { get { return Get<Color>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("Black")] public Color EMailDataViewerTextColor { get { return Get<Color>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("Black")] public Color RtfDataViewerTextColor { get { return Get<Color>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("DarkGray")] public Color NotAvailableItemColor { get { return Get<Color>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("LightGray")] public Color NotExistItemColor { get { return Get<Color>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("Small")] public FontSizeType FontSize { get { return Get<FontSizeType>(); } set { Set(value); } }
        public float FontFactor { get { return (int)FontSize / 100f; } }
        #endregion

        #region Model settings
        [UserScopedSetting, DefaultSettingValue("2")] public int LocalPriorityPoolSize { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("4")] public int LocalWorkPoolSize { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("yyyy/MM/dd HH:mm:ss")] public string DateTimeFormat { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("Local")] public TimeConvertionType TimeConvertion { get { return Get<TimeConvertionType>(); } set { Set(value); } }
        [UserScopedSetting] public TimeZones.ZoneInfo PrefferedTimeZone { get { return Get<TimeZones.ZoneInfo>() ?? TimeZones.GetDefaultZone(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("1000")] public int SearchHitsMaxCounter { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("100")] public int SearchPlacesMaxCounter { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("500")] public int SendInterval { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("00")] public string LogOptionsData { get { return Get<string>(); } set { Set(value); } }
        public ILogOptions LogOptions { get { return logOptions ?? (logOptions = new LogOptionsImpl(LogOptionsData)); } }
        public string[] DefaultHashesDatabasesWithRecommened
        {
            get
            {
                List<string> recommended = new List<string>();
                List<HashDatabaseInfo> infos = RegistryChecker.GetRecommendedHashes();
                if (infos != null)
                    foreach (HashDatabaseInfo info in infos)
                        recommended.Add(info.Path);
                return RegistryChecker.MergeDefaultHashesWithRecommended(recommended.ToArray(), DefaultHashesDatabases);
            }
        }
        public HashDatabaseInfo DefaultNistDatabase { get { return RegistryChecker.DefaultNistDatabase; } set { RegistryChecker.DefaultNistDatabase = value; } }
        public HashDatabaseInfo DefaultTallevioDatabase { get { return RegistryChecker.DefaultTallevioDatabase; } set { RegistryChecker.DefaultTallevioDatabase = value; } }
        public int ThumbnailsMaxCountToAdd { get { return 50; } }
        public int ThumbnailsPageSize { get { return 100; } }
        public int ThumbnailsSendLimit { get { return 1000; } }
        [UserScopedSetting] public string TempFolder { get { string folder = Get<string>(); return string.IsNullOrEmpty(folder) ? System.IO.Path.GetTempPath() : folder; } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool UseSeparateProcess { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool EnableTaskQueue { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool EnableTypesTreeUpdate { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("100000")] public ulong SearchMaxHitResults { get { return Get<ulong>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool UseExtensionChecker { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0")] public int LimitPstSizeMb { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("eng")] public string DefaultLanguageOCR { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("70")] public int MalwareSuspiciousHigh { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("40")] public int MalwareSuspiciousMedium { get { return Get<int>(); } set { Set(value); } }
        #endregion

        #region Folders, windows and panels
        [UserScopedSetting, DefaultSettingValue("")] public string LastForensicContainerFolder { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting] public string CasesFolder { get { string folder = Get<string>(); return string.IsNullOrEmpty(folder) ? P2CModel.ProjectsDefinition.DefaultCaseFolder : folder; } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("")] public string EMAIL_ExportFolderLocation { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("")] public string AcquiringFolder { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("")] public string LastEvidenceFolder { get { return Get<string>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0, 0")] public Point MainFormLocation { get { return Get<Point>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("1024, 700")] public Size MainFormSize { get { return Get<Size>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0, 0")] public Size BookmarksFormSize { get { return Get<Size>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("400, 300")] public Size BookmarksFolderFormSize { get { return Get<Size>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("255")] public int SearchFieldMaxLength { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("104857600")] public long MinCaseSize { get { return Get<long>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("10")] public int MenuWindowItemsMaxCount { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("65536")] public int OIBufferSize { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("52428800")] public long OIViewerMaxSize { get { return Get<long>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0")] public int OIViewerMaxSizeAsk { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("1048576")] public int BookmarkDataMaxSize { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool NewCaseWizardSkipPage { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool HashWizardSkipPage { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool EmailDataVisible { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool ThumbnailsVisible { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool PropertiesVisible { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool LogViewerVisible { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool BookmarksVisible { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool ChatRTFVisible { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool TextViewerVisible { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool ExtractedTextVisible { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool FileSlackTextViewerVisible { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool HexViewerVisible { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool FileSlackHexViewerVisible { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool FileViewerVisible { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool HideEmptyFolders { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("250")] public int NavBarWidth { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("0")] public int NavBarPaneState { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool ShowWelcomePage { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("300")] public int SelectionDelay { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("1000")] public int ThumbnailsRefreshInterval { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("2")] public int RunningTasksMaxCount { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool ResumeSavedTasksOnStart { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("1000")] public int SearchResultsRefreshInterval { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("100")] public int SearchInsertResultsToAdd { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("1000")] public int LogRefreshInterval { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("10000")] public int LogGuiLimitSize { get { return Get<int>(); } set { Set(value); } }
        #endregion

        #region Recent lists
        [UserScopedSetting] public string[] RecentCases { get { return Get<string[]>() ?? new string[0]; } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("10")] public int RecentCasesMaxCount { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting] public string[] RecentFilePaths { get { return Get<string[]>() ?? new string[0]; } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("10")] public int RecentFilePathsMaxCount { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting] public string[] SelectedLocales { get { return Get<string[]>() ?? new string[0]; } set { Set(value); } }
        [UserScopedSetting] public string[] SelectedCodePages { get { return Get<string[]>() ?? new string[0]; } set { Set(value); } }
        [UserScopedSetting] public dorlafen.Interfaces.CaseDB.CaseInfo[] RecentCaseSettings { get { return Get<dorlafen.Interfaces.CaseDB.CaseInfo[]>() ?? new dorlafen.Interfaces.CaseDB.CaseInfo[0]; } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("10")] public int RecentCaseSettingsMaxCount { get { return Get<int>(); } set { Set(value); } }

        /// <summary>
        /// Puts item first in the list, drops an earlier equal entry and keeps at most maxCount.
        /// </summary>
        private static T[] AddFirst<T>(T[] list, T item, int maxCount, Func<T, bool> sameAs)
        {
            List<T> result = new List<T>();
            result.Add(item);
            foreach (T old in list)
                if (!sameAs(old) && result.Count < maxCount)
                    result.Add(old);
            return result.ToArray();
        }

        public void AddRecentCase(string path)
        {
            RecentCases = AddFirst(RecentCases, path, RecentCasesMaxCount, p => string.Equals(p, path, StringComparison.OrdinalIgnoreCase));
        }

        public void AddRecentFilePath(string path)
        {
            RecentFilePaths = AddFirst(RecentFilePaths, path, RecentFilePathsMaxCount, p => string.Equals(p, path, StringComparison.OrdinalIgnoreCase));
        }

        public void AddCaseSetting(dorlafen.Interfaces.CaseDB.CaseInfo settings)
        {
            RecentCaseSettings = AddFirst(RecentCaseSettings, settings, RecentCaseSettingsMaxCount, c => c.CaseName == settings.CaseName);
        }

        /// <summary>
        /// Adds value to the list unless it is there; true when it was added. withTrim trims the
        /// value first.
        /// </summary>
        private static bool AddToSelected(string[] list, string value, bool withTrim, Action<string[]> store)
        {
            if (withTrim)
                value = value.Trim();
            if (Array.IndexOf(list, value) >= 0)
                return false;
            List<string> result = new List<string>(list);
            result.Add(value);
            store(result.ToArray());
            return true;
        }

        public bool AddLocaleToSelected(string locale) { return AddLocaleToSelected(locale, true); }

        public bool AddLocaleToSelected(string locale, bool withTrim) { return AddToSelected(SelectedLocales, locale, withTrim, l => SelectedLocales = l); }

        public bool AddCodePageToSelected(string encoding) { return AddCodePageToSelected(encoding, true); }

        public bool AddCodePageToSelected(string encoding, bool withTrim) { return AddToSelected(SelectedCodePages, encoding, withTrim, l => SelectedCodePages = l); }
        #endregion

        #region Plugin, hash, search, report and print settings
        [UserScopedSetting] public NEMXSettings NEMXSettings { get { return GetOrNew<NEMXSettings>(); } set { Set(value); } }
        [UserScopedSetting] public CommonSettings CommonSettings { get { return GetOrNew<CommonSettings>(); } set { Set(value); } }
        [UserScopedSetting] public P2CModel.PluginContexts.ImageContext.NTFSParams NTFSParams { get { return GetOrNew<P2CModel.PluginContexts.ImageContext.NTFSParams>(); } set { Set(value); } }
        [UserScopedSetting] public P2CModel.PluginContexts.CommonContext.SQLiteParams SQLiteParams { get { return GetOrNew<P2CModel.PluginContexts.CommonContext.SQLiteParams>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("10")] public int MaxHashesDatabaseToAttachCount { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting] public string[] DefaultHashesDatabases { get { return Get<string[]>() ?? new string[0]; } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("1000")] public int NISTProgressIntervalMs { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("100")] public int IndexReportItemsOnPage { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("100")] public int SearchResultsItemsOnPage { get { return Get<int>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool ShrtCutKeysEnable { get { return Get<bool>(); } set { Set(value); } }
        [UserScopedSetting] public PrintSettings PrintingSettings { get { return GetOrNew<PrintSettings>(); } set { Set(value); } }
        [UserScopedSetting] public SearchInfo SearchParameters { get { return GetOrNew<SearchInfo>(); } set { Set(value); } }
        [UserScopedSetting] public P2CModel.Reports.ReportBase.ReportSettings ReportSettings { get { return Get<P2CModel.Reports.ReportBase.ReportSettings>(); } set { Set(value); } }
        public string InstallPath
        {
            get
            {
                string path = RegistryChecker.GetInstallPath();
                return string.IsNullOrEmpty(path) ? AppDomain.CurrentDomain.BaseDirectory : path;
            }
        }
        /// <summary>
        /// Kept as "width;height;fit-page state;zoom" (the settings class has no XML form).
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("800;600;Checked;1")] public string PrintPreviewData { get { return Get<string>(); } set { Set(value); } }
        public Forms.PrintPreviewForm.PrintPreviewSettings PrintPreview
        {
            get
            {
                string[] v = PrintPreviewData.Split(';');
                return new Forms.PrintPreviewForm.PrintPreviewSettings(int.Parse(v[0]), int.Parse(v[1]),
                    (System.Windows.Forms.CheckState)Enum.Parse(typeof(System.Windows.Forms.CheckState), v[2]),
                    double.Parse(v[3], System.Globalization.CultureInfo.InvariantCulture));
            }
            set
            {
                PrintPreviewData = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0};{1};{2};{3}",
                    value.windowWidth, value.windowHeight, value.fitPage, value.zoom);
            }
        }
        [UserScopedSetting] public P2CModel.Tasks.Storage.IndexTask.IndexingOptions DefaultIndexingOptions { get { return GetOrNew<P2CModel.Tasks.Storage.IndexTask.IndexingOptions>(); } set { Set(value); } }
        [UserScopedSetting] public SerializableDictionary<string, ClonableList<RegExTemplate>> RegExTemplates { get { return GetOrNew<SerializableDictionary<string, ClonableList<RegExTemplate>>>(); } set { Set(value); } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool HideSubscriptionExpirationForm { get { return Get<bool>(); } set { Set(value); } }
        #endregion
    }
}
