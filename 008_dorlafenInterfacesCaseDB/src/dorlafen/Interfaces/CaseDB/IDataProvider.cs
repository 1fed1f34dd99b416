using System;
using System.Collections.Generic;
using dorlafen.Interfaces;
using P2CTypes;

namespace dorlafen.Interfaces.CaseDB
{
    /// <summary>
    /// A case or hash database: case info, mount points, bookmarks, index results, hashes, logs
    /// and task data.
    /// </summary>
    public interface IDataProvider : ITasksProvider, IDisposable
    {
        string DBPath { get; }
        ITimeConvertor TimeConvertor { get; set; }
        void CreateNewCase();
        void CreateHashesDatabase(DatabaseType databaseType);
        int GetDatabaseVersion();
        void ChechVersionConvertor(CaseInfo caseInfo);
        void AddCaseInfo(CaseInfo caseInfo);
        CaseInfo GetCaseInfo();
        void UpdateCaseInfo(CaseInfo caseInfo);
        void UpdateOpenedTabs(CaseInfo caseInfo);
        void AddProperty(string name, string value);

        // Hash databases
        void UpdateHashDatabase();
        void AddGroup(string Group);
        void AddGroupMD5(string Group, string Value, string Description);
        List<string> GetGroups();
        List<Md5Item> GetGroupMd5s(string Group, string ExprDescription, string StartMd5, string EndMd5, bool Descending, int MaxCount);
        void EditMD5Description(int recordId, string description);
        void DeleteMD5(int recordId);
        void DeleteGroup(string Group);
        void DeleteAllGroups();
        void RebalanceIndices();
        int CheckMd5(string md5strings);
        List<HashMd5Info> GetMD5Info(string md5);
        void UpdateLastModifiedProperty();
        HashProperties GetHashProperties();
        long ExportFromNIST(string path, long pos, int progressIntervalMs);

        // Mount points
        int AddMountPoint(string name, string source, int sourceType, string pluginId, string address, int port, string contextParams);
        List<MountPoint> GetMountPoints();
        void DeleteNotSavedMountPoints();
        void SaveAllMountPoints();
        void DeleteMountPoint(int id);
        void UpdateMountPointParams(int id, string contextParams);
        void UpdateMountPointSource(int id, string source);

        // Bookmarks
        int AddBookmarkFolder(int folderId, string name);
        void UpdateBookmarkFolder(int id, int folderId, string name);
        void DeleteBookmarkFolder(int id);
        List<BookmarkFolder> GetBookmarkFolders(int parentFolderId);
        int AddBookmark(int folderId, string name, string url, string description, string source);
        int AddBookmark(int folderId, string name, string url, string description, string attdata, string source);
        int AddBookmark(int folderId, string name, string url, string description, string attdata, string source,
                        Bookmark.BookmarkDataType dataType, List<KeyPair> dataProperties);
        void UpdateBookmark(int id, int folderId, string name, string url, string description, string source,
                            string attdata, DateTime created, Bookmark.BookmarkDataType dataType);
        void DeleteBookmark(int id);
        List<Bookmark> GetBookmarks(int parentFolderId);
        List<Bookmark> GetAllBookmarks();

        // Branched URLs
        int AddBranchedURL(string URL);
        int AddBranchedURL(string URL, int parentId);
        void DeleteBranchedURLById(int id);
        void DeleteBranchedURL(string url, int parentid);
        List<BranchedURL> GetBranchedURLs();

        // Index
        void AddIndexResult(IndexResultData indexResult);
        void GetIndexResultParameters(int indexResultId, out string indexResultURL, out string indexResultPath, out byte[] indexResultThumbnail);
        void DeleteContentAnalysisResource(int folderId, string urlName);
        List<IndexFolder> GetSubfolders(string URL);
        IndexFolder GetFolder(string URL);
        int GetIndexFolderId(string URL);
        List<IndexResultData> SelectByGroup(int groupId);
        void SelectByGroup(int groupId, ResultDataDelegate del);
        IndexResultData GetIndexResultData(int folderResultId, string UrlName);
        void ProcessAllMalwareScanResults(ResultDataDelegate del);
        List<GroupCount> SelectGroupsCounts();
        int AddIndexFolder(int evidenceId, IndexFolder indexFolderData, FeatureType featuresForTree);
        void DeleteIndexFolder(string URL);
        void RebalanceIndexCP(string URL, FeatureType feature);
        Dictionary<string, List<int>> SelectIndexedFoldersHashes(int evidenceId);
        void IndexReport(IndexReportParams param, ResultDataDelegate del);
        List<string> SelectIndexCheckpointURLs(int evidenceId);
        List<string> GetUrlsByBookmarkIDs(List<string> IDs);
        bool IsContentAnalysisNode(string URL, FeatureType feature);
        FeatureType GetFeaturesForTree(string URL);
        void AddIndexCheckpoint(string URL, FeatureType featureType);
        void UpdateFolderData(string URL, IndexFolder indexFolder);
        void UpdateFeaturesByURL(string url, FeatureType features);
        List<IndexResultData> SelectByFolder(string URL);
        int GetIndexMD5(GetIndexMD5Delegate del, int StartId, int Count);
        int GetExternalLink(int folderId, string urlName);
        void AddExternalLink(int md5Id, int externalLink);
        void UpdateExternalLink(int md5Id, int externalLink, bool fullReset);
        void ResetExternalLink(int number);
        int LastIndexMD5Id();
        int AddMalwareScanResults(IndexResultData indexResult);
        void GetMalwareScanResults(int folderId, string urlName, out int malwareSuspicious, out List<int> malwareScanResults);

        // Converted text
        void AddConvertedText(string url, int mountPointID, string language, byte[] sumHash, byte[] data);
        EncryptedConvertedText GetConvertedText(string URL, string language);
        string GetLanguageConvertedText(string url);
        int GetIdConvertedText(string url);
        void UpdateConvertedText(int id, string language, byte[] sumHash, byte[] data);

        // Attached data
        int AddBinaryData(int mountPointID, byte[] data);
        void UpdateBinaryData(int dataId, byte[] newValue);
        byte[] GetBinaryData(int id);
        void DeleteBinariesForMountPoint(int mountPointID);
        void RemoveBinary(int id);

        // Attached hashes
        List<AttachedHash> GetAttachedHashes();
        void ResetAttachedHash(int id);
        int AddAttachedHash(AttachedHash hash);
        void UpdateAttachedHash(AttachedHash hash);
        void MakeValidAttachedHash(int id, string guid, string lastModified);

        // Log
        void AddLogRecord(DateTime date, string category, byte[] text);
        void GetLogCategories(ResultDataDelegate del);
        void GetLogs(ResultDataDelegate del);
        void GetLogs(int? categoryId, DateTime? Date1, DateTime? Date2, ResultDataDelegate del);
    }
}
