CREATE PROCEDURE p2c_Utils_Split_Str_To_Numbers ("Str" VARCHAR(8000))
RETURNS ("Number" INTEGER)
AS
DECLARE VARIABLE s VARCHAR(8000);
DECLARE VARIABLE p INTEGER;
BEGIN
  s = TRIM(COALESCE(:"Str", '')) || ' ';
  p = POSITION(' ' IN s);
  WHILE (p > 0) DO
  BEGIN
    IF (p > 1) THEN
    BEGIN
      "Number" = CAST(SUBSTRING(s FROM 1 FOR p - 1) AS INTEGER);
      SUSPEND;
    END
    s = SUBSTRING(s FROM p + 1);
    p = POSITION(' ' IN s);
  END
END
#
