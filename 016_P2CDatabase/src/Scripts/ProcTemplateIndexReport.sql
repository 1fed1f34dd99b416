#INPUT_PARAMS#
RETURNS ("Id" INTEGER, "Folder_Id" INTEGER, "Md5" VARCHAR(32), "SHA1" VARCHAR(40), "Name" VARCHAR(256), "URLName" VARCHAR(256),
  "StorageType" VARCHAR(100), "Size" BIGINT, "CreationTime" TIMESTAMP, "LastAccessTime" TIMESTAMP,
  "LastModificationTime" TIMESTAMP, "Types" VARCHAR(4000), "ExternalLink" INTEGER, "FileAttributes" INTEGER,
  "ValidExtension" CHAR(1))
AS
DECLARE VARIABLE "valid" INTEGER;
DECLARE VARIABLE "Md5_Id" INTEGER;
#VARIABLES#
BEGIN
#OUTER_FOR_BEGIN#
  FOR SELECT R."Id", R."Folder_Id", R."Md5_Id", COALESCE(R."SHA1", ''), COALESCE(R."Name", ''), COALESCE(R."URLName", ''),
      COALESCE(R."StorageType", ''), R."Size", R."CreationTime", R."LastAccessTime", R."LastModificationTime", R."Types",
      R."FileAttributes", R."ValidExtension" #SELECT_ITEMS#
    FROM #FROM# #WHERE#
    INTO :"Id", :"Folder_Id", :"Md5_Id", :"SHA1", :"Name", :"URLName", :"StorageType", :"Size", :"CreationTime",
      :"LastAccessTime", :"LastModificationTime", :"Types", :"FileAttributes", :"ValidExtension" #SELECT_ITEMS_OUTPUT#
  DO
  BEGIN
    "valid" = 1;
#CHECKS#
    #ADVANCED#
    IF ("valid" IS NOT NULL) THEN SUSPEND;
  END
#OUTER_FOR_END#
END
