("ParentId" INTEGER)
AS
DECLARE VARIABLE f INTEGER;
BEGIN
  FOR WITH RECURSIVE T AS (SELECT "Id", "Hash" FROM "p2c_Index_Folders" WHERE "Id" = :"ParentId"
      UNION ALL SELECT F."Id", F."Hash" FROM "p2c_Index_Folders" F INNER JOIN T ON F."ParentHash" = T."Hash")
    SELECT "Id" FROM T INTO :f DO
    INSERT INTO "#TABLENAME#" ("Id") VALUES (:f);
END
