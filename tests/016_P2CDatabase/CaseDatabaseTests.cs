using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;
using P2CDatabase;
using P2CTypes;
using Xunit;

namespace Security.Tests.P2CDatabase
{
    /// <summary>
    /// Runs on embedded Firebird: each test gets a fresh case file in a temp folder. The NIST test needs
    /// the UDF library loadable by Firebird (FIREBIRD root whose firebird.conf sets UdfAccess).
    /// </summary>
    public class CaseDatabaseTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "p2cdb_" + Guid.NewGuid().ToString("N"));
        private readonly List<IDisposable> open = new List<IDisposable>();

        public CaseDatabaseTests() { Directory.CreateDirectory(dir); }

        public void Dispose()
        {
            foreach (IDisposable d in open) d.Dispose();
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        private DataProvider NewCase(string name = "case")
        {
            DataProviderManager.Self.CreateDatabase(dir, name);
            DataProvider p = Open(Path.Combine(dir, name + ".p2c"));
            p.CreateNewCase();
            return p;
        }

        private DataProvider Open(string path)
        {
            DataProvider p = (DataProvider)DataProviderManager.Self.Open(path);
            open.Add(p);
            return p;
        }

        [Fact]
        public void ANewCaseKeepsItsCaseInfoAcrossOpening()
        {
            DataProvider p = NewCase();
            p.AddCaseInfo(new CaseInfo { CaseName = "Burglary", InvestigatorName = "Kim", Comments = "two disks" });
            p.Dispose();

            DataProvider opened = Open(p.DBPath);
            CaseInfo info = opened.GetCaseInfo();
            Assert.Equal("Burglary", info.CaseName);
            Assert.Equal("Kim", info.InvestigatorName);
            Assert.Equal("two disks", info.Comments);
            Assert.Equal(p.GetDatabaseVersion(), info.Version);
            Assert.Empty(info.VfsDetected);
            Assert.Empty(info.OpenedTabs);
            // Opening a case with no product tags it, over the empty value the new case stored.
            opened.AddProperty("Product", "EMX");
            Assert.Equal("EMX", opened.GetCaseInfo().Product);
        }

        [Fact]
        public void OldVfsListsAreConvertedAndChangesAreStored()
        {
            DataProvider p = NewCase();
            p.AddCaseInfo(new CaseInfo { CaseName = "a" });
            SerializableList old = new SerializableList();
            old.AddPair("NTFS", "C:");
            p.UpdateProperty("VfsDetected", old.Serialize());

            CaseInfo info = p.GetCaseInfo();
            Assert.True(info.VfsDetected.ContainsKey("NTFS"));
            info.CaseName = "b";
            info.OpenedTabs.Add("Bookmarks");
            p.UpdateCaseInfo(info);
            CaseInfo again = p.GetCaseInfo();
            Assert.Equal("b", again.CaseName);
            Assert.Equal(new[] { "Bookmarks" }, again.OpenedTabs);
        }

        [Fact]
        public void AFailedConversionStepLeavesTheCaseAtItsVersion()
        {
            DataProvider p = NewCase();
            p.AddCaseInfo(new CaseInfo { CaseName = "old" });
            p.UpdateProperty("CaseVersion", "18");
            // No script for the step from 18 to 19 is shipped, so that step fails.
            Assert.Throws<ArgumentException>(() => p.ChechVersionConvertor(p.GetCaseInfo()));
            Assert.Equal(18, p.GetCaseInfo().Version);
        }

        [Fact]
        public void UpdatingABookmarkKeepsItsDataProperties()
        {
            DataProvider p = NewCase();
            int b = p.AddBookmark(0, "Invoice", "/evidence/1/mail/7", "", "", "Outlook",
                Bookmark.BookmarkDataType.MESSAGE, new List<KeyPair> { new KeyPair("Id", "7") });
            p.UpdateBookmark(b, 0, "Receipt", "/evidence/1/mail/7", "", "Outlook", "", DateTime.Now, Bookmark.BookmarkDataType.MESSAGE);

            Bookmark read = Assert.Single(p.GetBookmarks(0));
            Assert.Equal("Receipt", read.Name);
            Assert.Equal("7", Assert.Single(read.DataProperties).Value);
        }

        [Fact]
        public void OpeningAMissingCaseFailsAndARefusedWriteIsWrapped()
        {
            DataProvider p = NewCase();
            Assert.ThrowsAny<DbException>(() => Open(Path.Combine(dir, "missing.p2c")));
            FbExceptionWrapped e = Assert.Throws<FbExceptionWrapped>(() => p.AddTask("session", "type", null));
            Assert.Contains("FbErrorsCount", e.Message);
        }

        [Fact]
        public void MountPointsAreListedOnceSavedAndUnsavedOnesAreDropped()
        {
            DataProvider p = NewCase();
            int id = p.AddMountPoint("Disk", "img\\disk.dd", 2, null, null, 0, "ctx");
            Assert.True(id > 0);
            Assert.Empty(p.GetMountPoints());
            p.SaveAllMountPoints();
            p.AddMountPoint("Later", "b", 1, "plug", "10.0.0.1", 80, "");
            p.DeleteNotSavedMountPoints();
            p.UpdateMountPointParams(id, "ctx2");

            MountPoint mp = Assert.Single(p.GetMountPoints());
            Assert.Equal(id, mp.Id);
            Assert.Equal("img\\disk.dd", mp.Source);
            Assert.Equal(2, mp.SourceType);
            Assert.Equal("ctx2", mp.ContextParams);
            Assert.Null(mp.PluginId);
        }

        [Fact]
        public void BookmarksLiveInFoldersAndGoWithTheirFolderTree()
        {
            DataProvider p = NewCase();
            int folder = p.AddBookmarkFolder(0, "Mail");
            int sub = p.AddBookmarkFolder(folder, "Inbox");
            int b = p.AddBookmark(sub, "Invoice", "/evidence/1/mail/7", "forged", "att", "Outlook",
                Bookmark.BookmarkDataType.MESSAGE, new List<KeyPair> { new KeyPair("Id", "7") });
            p.AddBookmark(0, "Root note", "/e", "", "src");

            Bookmark read = Assert.Single(p.GetBookmarks(sub));
            Assert.Equal(b, read.Id);
            Assert.Equal("Invoice", read.Name);
            Assert.Equal("/evidence/1/mail/7", read.URL);
            Assert.Equal("att", read.AttachedData);
            Assert.Equal(Bookmark.BookmarkDataType.MESSAGE, read.DataType);
            Assert.Equal("7", read.DataProperties.Single().Value);
            Assert.Equal("Inbox", Assert.Single(p.GetBookmarkFolders(folder)).Name);
            Assert.Equal(2, p.GetBookmarkCount());
            Assert.Equal(2, p.GetBookmarkFolderCount());

            p.DeleteBookmarkFolder(folder);
            Assert.Equal("Root note", Assert.Single(p.GetAllBookmarks()).Name);
            Assert.Empty(p.GetBookmarkFolders(0));
        }

        [Fact]
        public void TasksKeepTheirDataAndCheckedHits()
        {
            DataProvider p = NewCase();
            int task = p.AddTask("s1", "Search", "<q/>");
            Task t = Assert.Single(p.GetTasks());
            Assert.Equal(task, t.Id);
            Assert.Equal("Search", t.Type);
            int first = p.AddTaskData(task, new byte[] { 1, 2 });
            int second = p.AddTaskData(task, new byte[] { 3 });
            p.UpdateCheckStatus(second, true);

            Assert.Equal(2, p.GetTaskDataCount(task));
            List<TaskData> after = new List<TaskData>();
            p.GetTaskData(task, first, 10, o => after.Add((TaskData)o));
            Assert.Equal(new byte[] { 3 }, Assert.Single(after).Data);
            List<TaskData> check = new List<TaskData>();
            p.GetCheckedTaskData(o => check.Add((TaskData)o));
            Assert.Equal(second, Assert.Single(check).Id);
            Assert.True(check[0].Check);

            p.DeleteTask(task);
            Assert.Empty(p.GetTasks());
            Assert.Equal(0, p.GetTaskDataCount(task));
        }

        /// <summary>Per type its id and, as its data, its category (type 1691 a document, else a picture).</summary>
        private static byte[] TypeBlock(params int[] types)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(types.Length);
            foreach (int t in types) { w.Write(t); w.Write(4); w.Write(t == 1691 ? 3 : 6); }
            return ms.ToArray();
        }

        private IndexResultData AddFile(DataProvider p, int folderId, string name, string md5, params int[] types)
        {
            IndexResultData r = new IndexResultData
            {
                FolderId = folderId, Name = name, URLName = name, StorageType = "NTFS", URL = "/e/1/docs/" + name,
                Path = "C:\\docs\\" + name, MD5 = md5, SHA1 = "", Size = 10, CreationTime = new DateTime(2020, 1, 2),
                TypesToAdd = types.Length > 0 ? TypeBlock(types) : null, FileAttributes = 32, ValidExtension = name.EndsWith(".doc"),
            };
            p.AddIndexResult(r);
            return r;
        }

        [Fact]
        public void IndexResultsAreFoundByFolderTypeAndReport()
        {
            DataProvider p = NewCase();
            int root = p.AddIndexFolder(1, new IndexFolder { URL = "/e/1", Name = "1" }, FeatureType.Sorting);
            int docs = p.AddIndexFolder(1, new IndexFolder { URL = "/e/1/docs", Name = "docs" }, FeatureType.Sorting);
            IndexResultData doc = AddFile(p, docs, "a.doc", "0123456789ABCDEF0123456789ABCDEF", 1691, 895);
            AddFile(p, docs, "b.jpg", "FEDCBA9876543210FEDCBA9876543210", 895);
            p.AddIndexCheckpoint("/e/1/docs", FeatureType.Sorting);

            Assert.Equal(docs, p.GetIndexFolderId("/e/1/docs"));
            Assert.Equal("docs", Assert.Single(p.GetSubfolders("/e/1")).Name);
            Assert.True(p.GetFolder("/e/1/docs").IsCheckpoint);
            List<IndexResultData> inFolder = p.SelectByFolder("/e/1/docs");
            Assert.Equal(2, inFolder.Count);
            IndexResultData first = inFolder.Single(r => r.Id == doc.Id);
            Assert.Equal(new[] { 1691, 895 }, first.Types);
            Assert.True(first.ValidExtension);
            Assert.False(inFolder.Single(r => r.Id != doc.Id).ValidExtension);
            Assert.Equal(new DateTime(2020, 1, 2), first.CreationTime);
            Assert.Equal(2, p.SelectByGroup(6).Count);
            Assert.Equal(1, p.SelectGroupsCounts().Single(g => g.GroupId == 3).Count);

            string url, path; byte[] thumb;
            p.GetIndexResultParameters(doc.Id, out url, out path, out thumb);
            Assert.Equal("C:\\docs\\a.doc", path);

            List<IndexResultData> report = new List<IndexResultData>();
            p.IndexReport(new IndexReportParams { Filename = "A.D", Groups = new List<int> { 3 }, FolderIdsToFilter = new List<int> { root } },
                o => report.Add((IndexResultData)o));
            Assert.Equal(doc.Id, Assert.Single(report).Id);
            Assert.Equal("0123456789ABCDEF0123456789ABCDEF", report[0].MD5);

            p.DeleteIndexFolder("/e/1/docs");
            Assert.Empty(p.SelectByFolder("/e/1/docs"));
        }

        [Fact]
        public void AReportOnSeveralGroupsListsAFileInTwoOfThemOnce()
        {
            DataProvider p = NewCase();
            int docs = p.AddIndexFolder(1, new IndexFolder { URL = "/e/1/docs", Name = "docs" }, FeatureType.Sorting);
            AddFile(p, docs, "a.doc", "0123456789ABCDEF0123456789ABCDEF", 1691, 895);
            AddFile(p, docs, "b.jpg", "FEDCBA9876543210FEDCBA9876543210", 895);

            List<IndexResultData> report = new List<IndexResultData>();
            p.IndexReport(new IndexReportParams { Groups = new List<int> { 3, 6 } }, o => report.Add((IndexResultData)o));
            Assert.Equal(new[] { "a.doc", "b.jpg" }, report.Select(r => r.Name).OrderBy(n => n));
        }

        [Fact]
        public void IndexedMd5sAreLinkedToAttachedHashDatabases()
        {
            DataProvider p = NewCase();
            int docs = p.AddIndexFolder(1, new IndexFolder { URL = "/e/1/docs", Name = "docs" }, FeatureType.Sorting);
            AddFile(p, docs, "a.doc", "0123456789ABCDEF0123456789ABCDEF");
            int hash = p.AddAttachedHash(new AttachedHash { Path = "/h/nsrl.p2c", Guid = "g", LastModified = "t" });
            List<IndexMd5> md5s = new List<IndexMd5>();
            p.GetIndexMD5((IndexMd5 m, ref bool go) => md5s.Add(m), 0, 10);
            p.AddExternalLink(md5s[0].Id, 1 << hash);

            Assert.Equal(md5s[0].Id, p.LastIndexMD5Id());
            Assert.Equal(1 << hash, p.GetExternalLink(docs, "a.doc"));
            p.ResetExternalLink(hash);
            Assert.Equal(0, p.GetExternalLink(docs, "a.doc"));
            Assert.Equal("/h/nsrl.p2c", Assert.Single(p.GetAttachedHashes()).Path);
        }

        [Fact]
        public void AHashDatabaseKeepsGroupsOfMd5s()
        {
            string path = Path.Combine(dir, "hashes.p2c");
            DataProviderManager.Self.CreateDatabase(path);
            DataProvider h = Open(path);
            h.CreateHashesDatabase(DatabaseType.HashSet_DB);
            h.AddGroup("Malware");
            h.AddGroupMD5("Malware", "0123456789abcdef0123456789abcdef", "dropper");
            h.AddGroupMD5("Malware", "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF0", "other");

            HashProperties props = h.GetHashProperties();
            Assert.Equal(DatabaseType.HashSet_DB, props.databaseType);
            Assert.False(string.IsNullOrEmpty(props.Guid));
            Assert.Equal(new[] { "Malware" }, h.GetGroups());
            Assert.Equal(1, h.CheckMd5("0123456789ABCDEF0123456789ABCDEF"));
            Assert.Equal("dropper", Assert.Single(h.GetMD5Info("0123456789ABCDEF0123456789ABCDEF")).Description);
            List<Md5Item> found = h.GetGroupMd5s("Malware", "drop", "", "", false, 10);
            Assert.Equal("0123456789ABCDEF0123456789ABCDEF", Assert.Single(found).Value);
            Assert.Equal(2, h.GetGroupMd5s("Malware", "", "0", "F", true, 10).Count);

            h.DeleteGroup("Malware");
            Assert.Equal(0, h.CheckMd5("0123456789ABCDEF0123456789ABCDEF"));
        }
            [Fact]
        public void ATalleVioDatabaseFindsFilesByMd5()
        {
            string path = Path.Combine(dir, "ws.p2c");
            DataProviderManager.Self.CreateDatabase(path);
            TalleVioProvider ws = (TalleVioProvider)DataProviderManager.Self.OpenTallevioDatabase(path);
            open.Add(ws);
            ws.CreateTalleVioDatabase();
            ws.CreateHashProperties();
            int group = ws.AddWSGroup("Office", "suite", "1.0");
            int product = ws.AddWSProduct(group, "Word", "11", "WIN", "editor", "Microsoft", "http://x");
            ws.AddWSFile(new string('A', 40), "0123456789abcdef0123456789abcdef", new string('B', 32), 10, group, product, "winword.exe");

            Assert.Equal(DatabaseType.TheTallevio_DB, ws.GetHashProperties().databaseType);
            Assert.Equal(1, ws.CheckMd5("0123456789ABCDEF0123456789ABCDEF"));
            TallevioResultInfo info = Assert.Single(ws.GetRecordInfo("0123456789abcdef0123456789abcdef"));
            Assert.Equal("winword.exe", info.FileName);
            Assert.Equal("Office", info.GroupName);
            Assert.Equal("Microsoft", info.Manufacturer);
            Assert.Equal("Word", ws.GetProductInfo(product).Name);
            ws.DeleteGroup(group);
            Assert.Empty(ws.GetGroupInfo());
            Assert.Equal(0, ws.CheckMd5("0123456789ABCDEF0123456789ABCDEF"));
        }

        [Fact]
        public void NistImportRunsInsideTheDatabaseThroughTheUdf()
        {
            string path = Path.Combine(dir, "nsrl.p2c");
            DataProviderManager.Self.CreateDatabase(path);
            DataProvider h = Open(path);
            h.CreateHashesDatabase(DatabaseType.NSRL_HashDB);
            string nsrl = Path.Combine(dir, "NSRLFile.txt");
            File.WriteAllText(nsrl, "\"SHA-1\",\"MD5\",\"CRC32\",\"FileName\",\"FileSize\",\"ProductCode\",\"OpSystemCode\",\"SpecialCode\"\r\n"
                + "\"00000000F8C4A7D4F1C4E1A1E4C1E4C1E4C1E4C1\",\"0123456789abcdef0123456789abcdef\",\"AA\",\"setup.exe\",10,1,\"WIN\",\"\"\r\n"
                + "\"11111111F8C4A7D4F1C4E1A1E4C1E4C1E4C1E4C1\",\"FEDCBA9876543210FEDCBA9876543210\",\"BB\",\"a,b.dll\",20,1,\"WIN\",\"\"\r\n");
            List<string> errors = new List<string>();
            NISTProgressDelegate go = (long pos, long size, ref bool retVal) => { };
            NISTErrorDelegate err = m => errors.Add(m);
            DataProviderManager.Self.NISTProgress += go;
            DataProviderManager.Self.NISTError += err;
            try
            {
                Assert.Equal(2, h.ExportFromNIST(nsrl, 0, 0));
                Assert.Equal(0, h.ExportFromNIST(Path.Combine(dir, "none.txt"), 0, 0));
            }
            finally
            {
                DataProviderManager.Self.NISTProgress -= go;
                DataProviderManager.Self.NISTError -= err;
            }
            Assert.Contains("none.txt", Assert.Single(errors));
            Assert.Equal(DatabaseType.NIST, h.GetHashProperties().databaseType);
            Assert.Equal("a,b.dll", Assert.Single(h.GetMD5Info("FEDCBA9876543210FEDCBA9876543210")).Description);
            Assert.Equal(0, h.ExportFromNIST(nsrl, 0, 0));
        }
    }
}
