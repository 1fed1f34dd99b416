CREATE PROCEDURE p2c_AddProperty ("Name" VARCHAR(50), "Value" BLOB SUB_TYPE TEXT)
AS
BEGIN
  UPDATE OR INSERT INTO "p2c_Properties" ("Name", "Value") VALUES (:"Name", :"Value") MATCHING ("Name");
END
#
CREATE PROCEDURE p2c_UpdateProperty ("Name" VARCHAR(50), "Value" BLOB SUB_TYPE TEXT)
AS
BEGIN
  UPDATE "p2c_Properties" SET "Value" = :"Value" WHERE "Name" = :"Name";
END
#
CREATE PROCEDURE p2c_AddMountPoint ("Name" VARCHAR(256), "Source" BLOB SUB_TYPE TEXT, "SourceType" INTEGER,
  "PluginId" BLOB SUB_TYPE TEXT, "Address" VARCHAR(50), "Port" INTEGER, "ContextParams" BLOB SUB_TYPE TEXT)
RETURNS ("Id" INTEGER)
AS
BEGIN
  INSERT INTO "p2c_MountPoints" ("Name", "Source", "SourceType", "PluginId", "Address", "Port", "ContextParams")
    VALUES (:"Name", :"Source", :"SourceType", :"PluginId", :"Address", :"Port", :"ContextParams") RETURNING "Id" INTO :"Id";
END
#
CREATE PROCEDURE p2c_GetSavedMountPoints
RETURNS ("Id" INTEGER, "Name" VARCHAR(256), "Source" BLOB SUB_TYPE TEXT, "SourceType" INTEGER, "PluginId" BLOB SUB_TYPE TEXT,
  "Address" VARCHAR(50), "Port" INTEGER, "ContextParams" BLOB SUB_TYPE TEXT)
AS
BEGIN
  FOR SELECT "Id", COALESCE("Name", ''), COALESCE("Source", ''), COALESCE("SourceType", 0), "PluginId", COALESCE("Address", ''),
      COALESCE("Port", 0), COALESCE("ContextParams", '')
    FROM "p2c_MountPoints" WHERE "Saved" = 1 ORDER BY "Id"
    INTO :"Id", :"Name", :"Source", :"SourceType", :"PluginId", :"Address", :"Port", :"ContextParams" DO SUSPEND;
END
#
CREATE PROCEDURE p2c_DeleteNotSavedMountPoints
AS
BEGIN
  DELETE FROM "p2c_MountPoints" WHERE "Saved" = 0;
END
#
CREATE PROCEDURE p2c_SaveAllMountPoints
AS
BEGIN
  UPDATE "p2c_MountPoints" SET "Saved" = 1;
END
#
CREATE PROCEDURE p2c_DeleteMountPoint ("Id" INTEGER)
AS
BEGIN
  DELETE FROM "p2c_MountPoints" WHERE "Id" = :"Id";
END
#
CREATE PROCEDURE p2c_UpdateMountPointParams ("Id" INTEGER, "ContextParams" BLOB SUB_TYPE TEXT)
AS
BEGIN
  UPDATE "p2c_MountPoints" SET "ContextParams" = :"ContextParams" WHERE "Id" = :"Id";
END
#
CREATE PROCEDURE p2c_UpdateMountPointSource ("Id" INTEGER, "Source" BLOB SUB_TYPE TEXT)
AS
BEGIN
  UPDATE "p2c_MountPoints" SET "Source" = :"Source" WHERE "Id" = :"Id";
END
#
CREATE PROCEDURE p2c_AddBookmarkFolder ("FolderId" INTEGER, "Name" VARCHAR(100))
RETURNS ("Id" INTEGER)
AS
BEGIN
  INSERT INTO "p2c_BookmarkFolders" ("FolderId", "Name") VALUES (:"FolderId", :"Name") RETURNING "Id" INTO :"Id";
END
#
CREATE PROCEDURE p2c_UpdateBookmarkFolder ("Id" INTEGER, "FolderId" INTEGER, "Name" VARCHAR(100))
AS
BEGIN
  UPDATE "p2c_BookmarkFolders" SET "FolderId" = :"FolderId", "Name" = :"Name" WHERE "Id" = :"Id";
END
#
CREATE PROCEDURE p2c_DeleteBookmarkFolder ("Id" INTEGER)
AS
DECLARE VARIABLE f INTEGER;
BEGIN
  FOR WITH RECURSIVE T AS (SELECT CAST(:"Id" AS INTEGER) AS "Id" FROM RDB$DATABASE
      UNION ALL SELECT B."Id" FROM "p2c_BookmarkFolders" B INNER JOIN T ON B."FolderId" = T."Id")
    SELECT "Id" FROM T INTO :f DO
  BEGIN
    DELETE FROM "p2c_Bookmarks" WHERE "FolderId" = :f;
    DELETE FROM "p2c_BookmarkFolders" WHERE "Id" = :f;
  END
END
#
CREATE PROCEDURE p2c_AddBookmark ("FolderId" INTEGER, "Data" BLOB SUB_TYPE TEXT)
RETURNS ("Id" INTEGER)
AS
BEGIN
  INSERT INTO "p2c_Bookmarks" ("FolderId", "Data") VALUES (:"FolderId", :"Data") RETURNING "Id" INTO :"Id";
END
#
CREATE PROCEDURE p2c_UpdateBookmark ("Id" INTEGER, "FolderId" INTEGER, "Data" BLOB SUB_TYPE TEXT)
AS
BEGIN
  UPDATE "p2c_Bookmarks" SET "FolderId" = :"FolderId", "Data" = :"Data" WHERE "Id" = :"Id";
END
#
CREATE PROCEDURE p2c_DeleteBookmark ("Id" INTEGER)
AS
BEGIN
  DELETE FROM "p2c_Bookmarks" WHERE "Id" = :"Id";
END
#
CREATE PROCEDURE p2c_AddBranchedURL ("URL" BLOB SUB_TYPE TEXT, "ParentId" INTEGER)
RETURNS ("Id" INTEGER)
AS
BEGIN
  INSERT INTO "p2c_BranchedURLs" ("URL", "ParentId") VALUES (:"URL", :"ParentId") RETURNING "Id" INTO :"Id";
END
#
CREATE PROCEDURE p2c_DeleteBranchedURL ("Id" INTEGER)
AS
BEGIN
  DELETE FROM "p2c_BranchedURLs" WHERE "Id" = :"Id";
END
#
CREATE PROCEDURE p2c_DeleteBranchedURLByUrl ("URL" BLOB SUB_TYPE TEXT, "ParentId" INTEGER)
AS
BEGIN
  DELETE FROM "p2c_BranchedURLs" WHERE "URL" = :"URL" AND "ParentId" = :"ParentId";
END
#
CREATE PROCEDURE p2c_AddLogRecord ("Date" TIMESTAMP, "Category" VARCHAR(100), "Text" BLOB)
AS
DECLARE VARIABLE c INTEGER;
BEGIN
  SELECT "Id" FROM "p2c_Log_Categories" WHERE "Category" = :"Category" INTO :c;
  IF (c IS NULL) THEN
    INSERT INTO "p2c_Log_Categories" ("Category") VALUES (:"Category") RETURNING "Id" INTO :c;
  INSERT INTO "p2c_Logs" ("Date", "CategoryId", "Text") VALUES (:"Date", :c, :"Text");
END
#
CREATE PROCEDURE p2c_GetLogs ("CategoryId" INTEGER, "Date1" TIMESTAMP, "Date2" TIMESTAMP)
RETURNS ("Id" INTEGER, "Date" TIMESTAMP, "Category" VARCHAR(100), "Text" BLOB)
AS
BEGIN
  FOR SELECT L."Id", L."Date", C."Category", L."Text" FROM "p2c_Logs" L INNER JOIN "p2c_Log_Categories" C ON C."Id" = L."CategoryId"
    WHERE (:"CategoryId" IS NULL OR L."CategoryId" = :"CategoryId") AND (:"Date1" IS NULL OR L."Date" >= :"Date1")
      AND (:"Date2" IS NULL OR L."Date" <= :"Date2")
    ORDER BY L."Id" INTO :"Id", :"Date", :"Category", :"Text" DO SUSPEND;
END
#
CREATE PROCEDURE p2c_AddBinaryData ("MountPointID" INTEGER, "Data" BLOB)
RETURNS ("Id" INTEGER)
AS
BEGIN
  INSERT INTO "p2c_BinaryData" ("MountPointID", "Data") VALUES (:"MountPointID", :"Data") RETURNING "Id" INTO :"Id";
END
#
CREATE PROCEDURE p2c_UpdateBinaryData ("Id" INTEGER, "Data" BLOB)
AS
BEGIN
  UPDATE "p2c_BinaryData" SET "Data" = :"Data" WHERE "Id" = :"Id";
END
#
CREATE PROCEDURE p2c_GetBinaryData ("Id" INTEGER)
RETURNS ("Data" BLOB)
AS
BEGIN
  SELECT "Data" FROM "p2c_BinaryData" WHERE "Id" = :"Id" INTO :"Data";
END
#
CREATE PROCEDURE p2c_RemoveBinariesForMountPoint ("MountPointID" INTEGER)
AS
BEGIN
  DELETE FROM "p2c_BinaryData" WHERE "MountPointID" = :"MountPointID";
END
#
CREATE PROCEDURE p2c_RemoveBinary ("Id" INTEGER)
AS
BEGIN
  DELETE FROM "p2c_BinaryData" WHERE "Id" = :"Id";
END
#
CREATE PROCEDURE p2c_Get_Attached_Hashes
RETURNS ("Id" INTEGER, "Path" VARCHAR(256), "Guid" VARCHAR(256), "LastModified" VARCHAR(256))
AS
BEGIN
  FOR SELECT "Id", "Path", COALESCE("Guid", ''), COALESCE("LastModified", '') FROM "p2c_AttachedHashes" ORDER BY "Id"
    INTO :"Id", :"Path", :"Guid", :"LastModified" DO SUSPEND;
END
#
CREATE PROCEDURE p2c_Reset_Attached_Hash ("Id" INTEGER)
AS
BEGIN
  DELETE FROM "p2c_AttachedHashes" WHERE "Id" = :"Id";
END
#
CREATE PROCEDURE p2c_Add_Attached_Hash ("Path" VARCHAR(256), "Guid" VARCHAR(256), "LastModified" VARCHAR(256))
RETURNS ("Id" INTEGER)
AS
BEGIN
  INSERT INTO "p2c_AttachedHashes" ("Path", "Guid", "LastModified") VALUES (:"Path", :"Guid", :"LastModified")
    RETURNING "Id" INTO :"Id";
END
#
CREATE PROCEDURE p2c_Update_Attached_Hash ("Id" INTEGER, "Path" VARCHAR(256), "Guid" VARCHAR(256), "LastModified" VARCHAR(256))
AS
BEGIN
  UPDATE "p2c_AttachedHashes" SET "Path" = :"Path", "Guid" = :"Guid", "LastModified" = :"LastModified" WHERE "Id" = :"Id";
END
#
CREATE PROCEDURE p2c_MakeValid_Attached_Hash ("Id" INTEGER, "Guid" VARCHAR(256), "LastModified" VARCHAR(256))
AS
BEGIN
  UPDATE "p2c_AttachedHashes" SET "Guid" = :"Guid", "LastModified" = :"LastModified" WHERE "Id" = :"Id";
END
#
CREATE PROCEDURE p2c_Add_Index_Folder ("Evidence_Id" INTEGER, "Hash" CHAR(40), "URL" BLOB SUB_TYPE TEXT, "Name" VARCHAR(256),
  "ParentHash" CHAR(40), "FodlerData" BLOB, "FeaturesForTree" INTEGER)
RETURNS ("Id" INTEGER)
AS
BEGIN
  SELECT "Id" FROM "p2c_Index_Folders" WHERE "Hash" = :"Hash" INTO :"Id";
  IF ("Id" IS NULL) THEN
    INSERT INTO "p2c_Index_Folders" ("Evidence_Id", "Hash", "URL", "Name", "ParentHash", "FolderData", "Features")
      VALUES (:"Evidence_Id", :"Hash", :"URL", :"Name", :"ParentHash", :"FodlerData", COALESCE(:"FeaturesForTree", 0))
      RETURNING "Id" INTO :"Id";
  ELSE
    UPDATE "p2c_Index_Folders" SET "FolderData" = :"FodlerData",
      "Features" = BIN_OR("Features", COALESCE(:"FeaturesForTree", 0)) WHERE "Id" = :"Id";
END
#
CREATE PROCEDURE p2c_Add_Index_Resource ("Folder_Id" INTEGER, "Md5" VARCHAR(32), "SHA1" VARCHAR(40), "Name" VARCHAR(256),
  "URLName" VARCHAR(256), "StorageType" VARCHAR(100), "URL" BLOB SUB_TYPE TEXT, "Path" BLOB SUB_TYPE TEXT, "Size" BIGINT,
  "CreationTime" TIMESTAMP, "LastAccessTime" TIMESTAMP, "LastModificationTime" TIMESTAMP, "Types" BLOB,
  "Thumbnail" BLOB, "FileAttributes" INTEGER, "ValidExtension" SMALLINT)
RETURNS ("Id" INTEGER)
AS
DECLARE VARIABLE m INTEGER;
DECLARE VARIABLE b VARCHAR(8000) CHARACTER SET OCTETS;
DECLARE VARIABLE n INTEGER;
DECLARE VARIABLE p INTEGER;
DECLARE VARIABLE t INTEGER;
DECLARE VARIABLE l INTEGER;
DECLARE VARIABLE g INTEGER;
DECLARE VARIABLE s VARCHAR(4000);
BEGIN
  SELECT "Id" FROM "p2c_Index_Md5" WHERE "Value" = COALESCE(:"Md5", '') INTO :m;
  IF (m IS NULL) THEN
    INSERT INTO "p2c_Index_Md5" ("Value") VALUES (COALESCE(:"Md5", '')) RETURNING "Id" INTO :m;
  INSERT INTO "p2c_Index_Resources" ("Folder_Id", "Md5_Id", "SHA1", "Name", "URLName", "StorageType", "URL", "Path", "Size",
      "CreationTime", "LastAccessTime", "LastModificationTime", "Thumbnail", "FileAttributes", "ValidExtension")
    VALUES (:"Folder_Id", :m, :"SHA1", :"Name", :"URLName", :"StorageType", :"URL", :"Path", :"Size",
      :"CreationTime", :"LastAccessTime", :"LastModificationTime", :"Thumbnail", :"FileAttributes",
      IIF(:"ValidExtension" = 0, '0', '1'))
    RETURNING "Id" INTO :"Id";
  /* Types: a 4-byte little-endian count, then per type its id, a data length and the data: its category
     (DetectCategoryType), the group the Types view lists it under. */
  s = '';
  IF (:"Types" IS NOT NULL) THEN
  BEGIN
    b = CAST(:"Types" AS VARCHAR(8000) CHARACTER SET OCTETS);
    n = ASCII_VAL(SUBSTRING(b FROM 1 FOR 1)) + 256 * ASCII_VAL(SUBSTRING(b FROM 2 FOR 1));
    p = 5;
    WHILE (n > 0) DO
    BEGIN
      t = ASCII_VAL(SUBSTRING(b FROM p FOR 1)) + 256 * ASCII_VAL(SUBSTRING(b FROM p + 1 FOR 1))
        + 65536 * ASCII_VAL(SUBSTRING(b FROM p + 2 FOR 1));
      l = ASCII_VAL(SUBSTRING(b FROM p + 4 FOR 1)) + 256 * ASCII_VAL(SUBSTRING(b FROM p + 5 FOR 1));
      IF (l >= 4) THEN
      BEGIN
        g = ASCII_VAL(SUBSTRING(b FROM p + 8 FOR 1)) + 256 * ASCII_VAL(SUBSTRING(b FROM p + 9 FOR 1));
        INSERT INTO "p2c_Index_GroupsResources" ("Resource_Id", "Group_Id") VALUES (:"Id", :g);
      END
      s = s || t || ' ';
      p = p + 8 + l;
      n = n - 1;
    END
  END
  UPDATE "p2c_Index_Resources" SET "Types" = TRIM(:s) WHERE "Id" = :"Id";
END
#
CREATE PROCEDURE p2c_Get_Index_Resource_Binary ("Resource_Id" INTEGER)
RETURNS ("URL" BLOB SUB_TYPE TEXT, "Path" BLOB SUB_TYPE TEXT, "Thumbnail" BLOB)
AS
BEGIN
  FOR SELECT COALESCE("URL", ''), COALESCE("Path", ''), "Thumbnail" FROM "p2c_Index_Resources" WHERE "Id" = :"Resource_Id"
    INTO :"URL", :"Path", :"Thumbnail" DO SUSPEND;
END
#
CREATE PROCEDURE p2c_Delete_CA_Resource ("Id" INTEGER, "URLName" CHAR(256))
AS
DECLARE VARIABLE r INTEGER;
BEGIN
  FOR SELECT "Id" FROM "p2c_Index_Resources" WHERE "Folder_Id" = :"Id" AND "URLName" = TRIM(:"URLName") INTO :r DO
  BEGIN
    DELETE FROM "p2c_Index_GroupsResources" WHERE "Resource_Id" = :r;
    DELETE FROM "p2c_Index_Resources" WHERE "Id" = :r;
  END
  DELETE FROM "p2c_MalwareScanResults" WHERE "Folder_Id" = :"Id" AND "URLName" = TRIM(:"URLName");
END
#
CREATE PROCEDURE p2c_Get_Subfolders ("Hash" CHAR(40))
RETURNS ("Id" INTEGER, "URL" BLOB SUB_TYPE TEXT, "Name" VARCHAR(256), "IsCheckpoint" INTEGER, "FolderData" BLOB, "Features" INTEGER)
AS
BEGIN
  FOR SELECT F."Id", F."URL", COALESCE(F."Name", ''), (SELECT COUNT(*) FROM "p2c_Index_Checkpoints" C WHERE C."Folder_Id" = F."Id"), F."FolderData", F."Features" FROM "p2c_Index_Folders" F WHERE F."ParentHash" = :"Hash" ORDER BY F."Id"
    INTO :"Id", :"URL", :"Name", :"IsCheckpoint", :"FolderData", :"Features" DO SUSPEND;
END
#
CREATE PROCEDURE p2c_Get_Folder ("Hash" CHAR(40))
RETURNS ("Id" INTEGER, "URL" BLOB SUB_TYPE TEXT, "Name" VARCHAR(256), "IsCheckpoint" INTEGER, "FolderData" BLOB, "Features" INTEGER)
AS
BEGIN
  FOR SELECT F."Id", F."URL", COALESCE(F."Name", ''), (SELECT COUNT(*) FROM "p2c_Index_Checkpoints" C WHERE C."Folder_Id" = F."Id"), F."FolderData", F."Features" FROM "p2c_Index_Folders" F WHERE F."Hash" = :"Hash"
    INTO :"Id", :"URL", :"Name", :"IsCheckpoint", :"FolderData", :"Features" DO SUSPEND;
END
#
CREATE PROCEDURE p2c_Get_Index_FolderId ("Hash" CHAR(40))
RETURNS ("Id" INTEGER)
AS
BEGIN
  SELECT "Id" FROM "p2c_Index_Folders" WHERE "Hash" = :"Hash" INTO :"Id";
END
#
CREATE PROCEDURE p2c_Select_By_Group ("Group_Id" INTEGER)
RETURNS ("Id" INTEGER, "Folder_Id" INTEGER, "Md5" VARCHAR(32), "SHA1" VARCHAR(40), "Name" VARCHAR(256), "URLName" VARCHAR(256), "StorageType" VARCHAR(100), "Size" BIGINT, "CreationTime" TIMESTAMP, "LastAccessTime" TIMESTAMP, "LastModificationTime" TIMESTAMP, "Types" VARCHAR(4000), "ExternalLink" INTEGER, "FileAttributes" INTEGER, "ValidExtension" CHAR(1))
AS
BEGIN
  FOR SELECT V.* FROM "p2c_Index_View" V WHERE V."Id" IN
      (SELECT G."Resource_Id" FROM "p2c_Index_GroupsResources" G WHERE G."Group_Id" = :"Group_Id") ORDER BY V."Id"
    INTO :"Id", :"Folder_Id", :"Md5", :"SHA1", :"Name", :"URLName", :"StorageType", :"Size", :"CreationTime", :"LastAccessTime", :"LastModificationTime", :"Types", :"ExternalLink", :"FileAttributes", :"ValidExtension" DO SUSPEND;
END
#
CREATE PROCEDURE p2c_Select_Count_By_Group ("Group_Id" INTEGER)
RETURNS ("Count" INTEGER)
AS
BEGIN
  SELECT COUNT(*) FROM "p2c_Index_GroupsResources" WHERE "Group_Id" = :"Group_Id" INTO :"Count";
END
#
CREATE PROCEDURE p2c_Select_Groups_Counts
RETURNS ("Group_Id" INTEGER, "Count" INTEGER)
AS
BEGIN
  FOR SELECT "Group_Id", COUNT(*) FROM "p2c_Index_GroupsResources" GROUP BY "Group_Id"
    INTO :"Group_Id", :"Count" DO SUSPEND;
END
#
CREATE PROCEDURE p2c_GetIndexResultData ("InFolder" INTEGER, "InURLName" VARCHAR(256))
RETURNS ("Id" INTEGER, "Folder_Id" INTEGER, "Md5" VARCHAR(32), "SHA1" VARCHAR(40), "Name" VARCHAR(256), "URLName" VARCHAR(256), "StorageType" VARCHAR(100), "Size" BIGINT, "CreationTime" TIMESTAMP, "LastAccessTime" TIMESTAMP, "LastModificationTime" TIMESTAMP, "Types" VARCHAR(4000), "ExternalLink" INTEGER, "FileAttributes" INTEGER, "ValidExtension" CHAR(1))
AS
BEGIN
  FOR SELECT V.* FROM "p2c_Index_View" V WHERE V."Folder_Id" = :"InFolder" AND V."URLName" = :"InURLName"
    INTO :"Id", :"Folder_Id", :"Md5", :"SHA1", :"Name", :"URLName", :"StorageType", :"Size", :"CreationTime", :"LastAccessTime", :"LastModificationTime", :"Types", :"ExternalLink", :"FileAttributes", :"ValidExtension" DO SUSPEND;
END
#
CREATE PROCEDURE p2c_Select_By_Folder ("Hash" CHAR(40))
RETURNS ("Id" INTEGER, "Folder_Id" INTEGER, "Md5" VARCHAR(32), "SHA1" VARCHAR(40), "Name" VARCHAR(256), "URLName" VARCHAR(256), "StorageType" VARCHAR(100), "Size" BIGINT, "CreationTime" TIMESTAMP, "LastAccessTime" TIMESTAMP, "LastModificationTime" TIMESTAMP, "Types" VARCHAR(4000), "ExternalLink" INTEGER, "FileAttributes" INTEGER, "ValidExtension" CHAR(1))
AS
BEGIN
  FOR SELECT V.* FROM "p2c_Index_View" V INNER JOIN "p2c_Index_Folders" F ON F."Id" = V."Folder_Id" WHERE F."Hash" = :"Hash"
    ORDER BY V."Id" INTO :"Id", :"Folder_Id", :"Md5", :"SHA1", :"Name", :"URLName", :"StorageType", :"Size", :"CreationTime", :"LastAccessTime", :"LastModificationTime", :"Types", :"ExternalLink", :"FileAttributes", :"ValidExtension" DO SUSPEND;
END
#
CREATE PROCEDURE p2c_ClearIndexFolderTreeFeature ("Hash" CHAR(40), "Feature_Type" INTEGER)
AS
BEGIN
  FOR WITH RECURSIVE T AS (SELECT "Hash" FROM "p2c_Index_Folders" WHERE "Hash" = :"Hash"
      UNION ALL SELECT F."Hash" FROM "p2c_Index_Folders" F INNER JOIN T ON F."ParentHash" = T."Hash")
    SELECT "Hash" FROM T AS CURSOR C DO
    UPDATE "p2c_Index_Folders" SET "Features" = BIN_AND("Features", BIN_NOT(:"Feature_Type")) WHERE "Hash" = C."Hash";
END
#
CREATE PROCEDURE p2c_Delete_Index_Folder ("Hash" CHAR(40), "Feature_Type" INTEGER)
AS
DECLARE VARIABLE f INTEGER;
DECLARE VARIABLE r INTEGER;
BEGIN
  FOR WITH RECURSIVE T AS (SELECT "Id", "Hash" FROM "p2c_Index_Folders" WHERE "Hash" = :"Hash"
      UNION ALL SELECT F."Id", F."Hash" FROM "p2c_Index_Folders" F INNER JOIN T ON F."ParentHash" = T."Hash")
    SELECT "Id" FROM T INTO :f DO
  BEGIN
    DELETE FROM "p2c_Index_Checkpoints" WHERE "Folder_Id" = :f AND "Feature_Type" = :"Feature_Type";
    IF (NOT EXISTS (SELECT 1 FROM "p2c_Index_Checkpoints" WHERE "Folder_Id" = :f)) THEN
    BEGIN
      FOR SELECT "Id" FROM "p2c_Index_Resources" WHERE "Folder_Id" = :f INTO :r DO
        DELETE FROM "p2c_Index_GroupsResources" WHERE "Resource_Id" = :r;
      DELETE FROM "p2c_Index_Resources" WHERE "Folder_Id" = :f;
      DELETE FROM "p2c_MalwareScanResults" WHERE "Folder_Id" = :f;
      DELETE FROM "p2c_Index_Folders" WHERE "Id" = :f;
    END
  END
END
#
CREATE PROCEDURE p2c_Rebalance_IndexCP ("Hash" CHAR(40), "Feature_Type" INTEGER)
AS
BEGIN
  DELETE FROM "p2c_Index_Checkpoints" WHERE "Feature_Type" = :"Feature_Type"
    AND "Folder_Id" = (SELECT "Id" FROM "p2c_Index_Folders" WHERE "Hash" = :"Hash");
END
#
CREATE PROCEDURE p2c_Get_Indexed_Folders ("Evidence_Id" INTEGER)
RETURNS ("Hash" CHAR(40), "Feature_Type" INTEGER)
AS
BEGIN
  FOR SELECT F."Hash", C."Feature_Type" FROM "p2c_Index_Folders" F INNER JOIN "p2c_Index_Checkpoints" C ON C."Folder_Id" = F."Id"
    WHERE F."Evidence_Id" = :"Evidence_Id" INTO :"Hash", :"Feature_Type" DO SUSPEND;
END
#
CREATE PROCEDURE p2c_IsContentAnalysisNode ("Hash" CHAR(40), "FeatureType" INTEGER)
RETURNS ("Count" INTEGER)
AS
BEGIN
  SELECT (SELECT COUNT(*) FROM "p2c_Index_Checkpoints" C WHERE C."Folder_Id" = F."Id" AND C."Feature_Type" = :"FeatureType")
    FROM "p2c_Index_Folders" F WHERE F."Hash" = :"Hash" INTO :"Count";
END
#
CREATE PROCEDURE p2c_GetFeaturesForTree ("Hash" CHAR(40))
RETURNS ("Features" INTEGER)
AS
BEGIN
  SELECT "Features" FROM "p2c_Index_Folders" WHERE "Hash" = :"Hash" INTO :"Features";
END
#
CREATE PROCEDURE p2c_Is_Checkpoint ("Hash" CHAR(40))
RETURNS ("Count" INTEGER)
AS
BEGIN
  SELECT COUNT(*) FROM "p2c_Index_Checkpoints" C INNER JOIN "p2c_Index_Folders" F ON F."Id" = C."Folder_Id"
    WHERE F."Hash" = :"Hash" INTO :"Count";
END
#
CREATE PROCEDURE p2c_Add_Index_Checkpoint ("Hash" CHAR(40), "Feature_Type_Input" INTEGER)
AS
BEGIN
  INSERT INTO "p2c_Index_Checkpoints" ("Folder_Id", "Feature_Type")
    SELECT F."Id", :"Feature_Type_Input" FROM "p2c_Index_Folders" F WHERE F."Hash" = :"Hash";
END
#
CREATE PROCEDURE p2c_Update_Folder_Data ("Hash" CHAR(40), "FodlerData" BLOB)
AS
BEGIN
  UPDATE "p2c_Index_Folders" SET "FolderData" = :"FodlerData" WHERE "Hash" = :"Hash";
END
#
CREATE PROCEDURE p2c_Update_Features_By_URL ("Hash" CHAR(40), "Features" INTEGER)
AS
BEGIN
  UPDATE "p2c_Index_Folders" SET "Features" = BIN_OR("Features", :"Features") WHERE "Hash" = :"Hash";
END
#
CREATE PROCEDURE p2c_GetIndexMD5 ("StartId" INTEGER, "Count" INTEGER)
RETURNS ("Id" INTEGER, "Value" VARCHAR(32), "ExternalLink" INTEGER)
AS
BEGIN
  FOR SELECT FIRST (:"Count") "Id", "Value", "ExternalLink" FROM "p2c_Index_Md5" WHERE "Id" > :"StartId" ORDER BY "Id"
    INTO :"Id", :"Value", :"ExternalLink" DO SUSPEND;
END
#
CREATE PROCEDURE p2c_Get_External_Link ("Id" INTEGER, "URLName" VARCHAR(256))
RETURNS ("ExternalLink" INTEGER)
AS
BEGIN
  SELECT FIRST 1 M."ExternalLink" FROM "p2c_Index_Resources" R INNER JOIN "p2c_Index_Md5" M ON M."Id" = R."Md5_Id"
    WHERE R."Folder_Id" = :"Id" AND R."URLName" = :"URLName" INTO :"ExternalLink";
END
#
CREATE PROCEDURE p2c_AddExternalLink ("Id" INTEGER, "ExternalLink" INTEGER)
AS
BEGIN
  UPDATE "p2c_Index_Md5" SET "ExternalLink" = :"ExternalLink" WHERE "Id" = :"Id";
END
#
CREATE PROCEDURE p2c_AddExternalLink2 ("Value" VARCHAR(32), "ExternalLink" INTEGER)
AS
BEGIN
  UPDATE "p2c_Index_Md5" SET "ExternalLink" = BIN_OR("ExternalLink", :"ExternalLink") WHERE "Value" = :"Value";
END
#
CREATE PROCEDURE p2c_UpdateExternalLink ("Id" INTEGER, "ExternalLink" INTEGER, "ResetMask" INTEGER)
AS
BEGIN
  UPDATE "p2c_Index_Md5" SET "ExternalLink" =
    IIF(:"ResetMask" IS NULL, :"ExternalLink", BIN_OR(BIN_AND("ExternalLink", BIN_NOT(:"ResetMask")), :"ExternalLink"))
    WHERE "Id" = :"Id";
END
#
CREATE PROCEDURE p2c_ResetExternalLink ("Number" INTEGER)
AS
BEGIN
  UPDATE "p2c_Index_Md5" SET "ExternalLink" = BIN_AND("ExternalLink", BIN_NOT(BIN_SHL(1, :"Number")));
END
#
CREATE PROCEDURE p2c_LastIndexMD5Id
RETURNS ("Id" INTEGER)
AS
BEGIN
  SELECT MAX("Id") FROM "p2c_Index_Md5" INTO :"Id";
END
