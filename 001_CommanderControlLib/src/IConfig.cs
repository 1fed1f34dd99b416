/*
 * Application settings contract that extends P2CModel.Model.IConfig with folders, window sizes and
 * position, pane visibility flags, size limits, refresh intervals, recent lists and nested
 * settings objects, along with a Save method. Recent cases, file paths, locales and code pages are
 * held as string arrays, and each has an Add method with a matching MaxCount property. The locale
 * and code page adders return bool and have overloads that take a withTrim flag.
 */
using System.Drawing;
using CommanderControlLib.Printing;
using P2CModel.Tasks.Helpers;
using UtilsLib.Generic;

namespace CommanderControlLib
{
	public interface IConfig : P2CModel.Model.IConfig
	{
		void Save();

		string LastForensicContainerFolder { get; set; }

		string CasesFolder { get; set; }

		string EMAIL_ExportFolderLocation { get; set; }

		string AcquiringFolder { get; set; }

		string LastEvidenceFolder { get; set; }

		Point MainFormLocation { get; set; }

		Size MainFormSize { get; set; }

		Size BookmarksFormSize { get; set; }

		Size BookmarksFolderFormSize { get; set; }

		int SearchFieldMaxLength { get; set; }

		long MinCaseSize { get; set; }

		int MenuWindowItemsMaxCount { get; set; }

		int OIBufferSize { get; set; }

		long OIViewerMaxSize { get; set; }

		/// <summary>
		/// An int, unlike the long OIViewerMaxSize above it.
		/// </summary>
		int OIViewerMaxSizeAsk { get; set; }

		int BookmarkDataMaxSize { get; set; }

		bool NewCaseWizardSkipPage { get; set; }

		bool HashWizardSkipPage { get; set; }

		bool EmailDataVisible { get; set; }

		bool ThumbnailsVisible { get; set; }

		bool PropertiesVisible { get; set; }

		bool LogViewerVisible { get; set; }

		bool BookmarksVisible { get; set; }

		bool ChatRTFVisible { get; set; }

		bool TextViewerVisible { get; set; }

		bool ExtractedTextVisible { get; set; }

		bool FileSlackTextViewerVisible { get; set; }

		bool HexViewerVisible { get; set; }

		bool FileSlackHexViewerVisible { get; set; }

		bool FileViewerVisible { get; set; }

		bool HideEmptyFolders { get; set; }

		int NavBarWidth { get; set; }

		int NavBarPaneState { get; set; }

		bool ShowWelcomePage { get; set; }

		int SelectionDelay { get; set; }

		int ThumbnailsRefreshInterval { get; set; }

		int RunningTasksMaxCount { get; set; }

		bool ResumeSavedTasksOnStart { get; set; }

		int SearchResultsRefreshInterval { get; set; }

		int SearchInsertResultsToAdd { get; set; }

		int LogRefreshInterval { get; set; }

		int LogGuiLimitSize { get; set; }

		string[] RecentCases { get; set; }

		int RecentCasesMaxCount { get; set; }

		/// <summary>
		/// Adds one path to RecentCases; RecentCasesMaxCount is the size limit kept beside it.
		/// </summary>
		void AddRecentCase(string path);

		string[] RecentFilePaths { get; set; }

		int RecentFilePathsMaxCount { get; set; }

		void AddRecentFilePath(string path);

		string[] SelectedLocales { get; set; }

		bool AddLocaleToSelected(string locale);

		/// <summary>
		/// Same as the one-argument overload but with an explicit withTrim flag;
		/// AddCodePageToSelected has the same pair.
		/// </summary>
		bool AddLocaleToSelected(string locale, bool withTrim);

		string[] SelectedCodePages { get; set; }

		bool AddCodePageToSelected(string encoding);

		bool AddCodePageToSelected(string encoding, bool withTrim);

		NEMXSettings NEMXSettings { get; set; }

		CommonSettings CommonSettings { get; set; }

		P2CModel.PluginContexts.ImageContext.NTFSParams NTFSParams { get; set; }

		P2CModel.PluginContexts.CommonContext.SQLiteParams SQLiteParams { get; set; }

		int MaxHashesDatabaseToAttachCount { get; set; }

		string[] DefaultHashesDatabases { get; set; }

		int NISTProgressIntervalMs { get; set; }

		int IndexReportItemsOnPage { get; set; }

		int SearchResultsItemsOnPage { get; set; }

		bool ShrtCutKeysEnable { get; set; }

		PrintSettings PrintingSettings { get; set; }

		SearchInfo SearchParameters { get; set; }

		P2CModel.Reports.ReportBase.ReportSettings ReportSettings { get; set; }

		/// <summary>
		/// The only property in this interface without a setter.
		/// </summary>
		string InstallPath { get; }

		CommanderControlLib.Forms.PrintPreviewForm.PrintPreviewSettings PrintPreview { get; set; }

		dorlafen.Interfaces.CaseDB.CaseInfo[] RecentCaseSettings { get; set; }

		int RecentCaseSettingsMaxCount { get; set; }

		/// <summary>
		/// Adds one CaseInfo to RecentCaseSettings, whose limit is RecentCaseSettingsMaxCount.
		/// </summary>
		void AddCaseSetting(dorlafen.Interfaces.CaseDB.CaseInfo settings);

		P2CModel.Tasks.Storage.IndexTask.IndexingOptions DefaultIndexingOptions { get; set; }

		bool UseExtensionChecker { get; set; }

		/// <summary>
		/// Maps a string key to a ClonableList of RegExTemplate entries, held in a
		/// SerializableDictionary.
		/// </summary>
		SerializableDictionary<string, ClonableList<RegExTemplate>> RegExTemplates { get; set; }

		bool HideSubscriptionExpirationForm { get; set; }
	}
}
