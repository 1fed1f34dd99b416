CREATE TABLE "p2c_HashProperties" ("Name" VARCHAR(50) NOT NULL PRIMARY KEY, "Value" VARCHAR(256))
#
CREATE PROCEDURE p2c_UpdateLastModifiedProperty
AS
BEGIN
  UPDATE OR INSERT INTO "p2c_HashProperties" ("Name", "Value") VALUES ('LastModified', CAST(CURRENT_TIMESTAMP AS VARCHAR(30)));
END
#
CREATE PROCEDURE p2c_AddGuidProperty ("Guid" VARCHAR(256))
AS
BEGIN
  INSERT INTO "p2c_HashProperties" ("Name", "Value") VALUES ('Guid', :"Guid");
  EXECUTE PROCEDURE p2c_UpdateLastModifiedProperty;
END
#
CREATE PROCEDURE p2c_SetDatabaseType ("DatabaseType" VARCHAR(256))
AS
BEGIN
  UPDATE OR INSERT INTO "p2c_HashProperties" ("Name", "Value") VALUES ('DatabaseType', :"DatabaseType");
END
