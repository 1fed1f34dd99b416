/*
 * Imports an Access hash database over Jet OLE DB into Firebird tables of groups, products and
 * files, and offers queries over those tables. An import reads the group from WSTDBInfo, then
 * NSRLProd rows as products, then NSRLFile rows as files. Files are linked to products through a
 * dictionary that maps each Access product code to the id returned when that product was added, so
 * products must be imported before files. Every database call goes through the inherited
 * ExecuteScalar, ExecuteNonQuery and ExecuteReader helpers, which take a procedure name or SQL
 * text plus lambdas that add parameters or read rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

using FirebirdSql.Data.FirebirdClient;

using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;

namespace P2CDatabase
{
    public class TalleVioProvider : BaseProvider, ITalleVioProvider
    {
        public TalleVioProvider(string dbPath)
            : base(dbPath)
        {

        }

        public void ImportAccessWs(string wsBasePath)
        {
            ImportAccessWs(wsBasePath, null);
        }

        /// <summary>
        /// The restriction array is catalog, schema, table name, table type; the "TABLE" type
        /// leaves out views and system tables, and any matching row counts as existing.
        /// </summary>
        public static bool IsOleDbTableExists(string name, OleDbConnection connection)
        {
            using (DataTable tbl = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, name, "TABLE" }))
            {
                return tbl != null && tbl.Rows.Count > 0;
            }
        }

        /// <summary>
        /// Duplicate product codes and files with unknown product codes are skipped with a warning;
        /// when writeWarningCallback is null they are skipped silently.
        /// </summary>
        public void ImportAccessWs(string wsBasePath, ImportWarningsDelegate writeWarningCallback)
        {
            var connectionStringBuilder = new OleDbConnectionStringBuilder();
            connectionStringBuilder.Provider = "Microsoft.Jet.OLEDB.4.0";
            connectionStringBuilder.DataSource = wsBasePath;
            connectionStringBuilder.PersistSecurityInfo = false;

            using (var conn = new OleDbConnection(connectionStringBuilder.ConnectionString))
            {
                conn.Open();
                if (conn.State != ConnectionState.Open)
                {
                    throw new TalleVioImportException("Could not open OleDbConnection");
                }
                // WSTDBInfo, NSRLFile and NSRLProd are required, while WSTSupInfo and NSRLMfg are
                // optional and only extend the product query.
                if (!IsOleDbTableExists("WSTDBInfo", conn))
                {
                    throw new TalleVioImportException("WSTDBInfo table not exists in database");
                }
                if (!IsOleDbTableExists("NSRLFile", conn))
                {
                    throw new TalleVioImportException("NSRLFile table not exists in database");
                }
                if (!IsOleDbTableExists("NSRLProd", conn))
                {
                    throw new TalleVioImportException("NSRLProd table not exists in database");
                }

                bool hasWSTSupInfo = IsOleDbTableExists("WSTSupInfo", conn);
                bool hasNSRLMfg = IsOleDbTableExists("NSRLMfg", conn);

                string groupName;
                string groupDescription;
                string groupVersion;
                using (var comm = new OleDbCommand("SELECT DBName, DBDescription, Version FROM WSTDBInfo", conn))
                {
                    using (var reader = comm.ExecuteReader())
                    {
                        // Only the first WSTDBInfo row is used. DBName is cast directly, so a null
                        // value throws, while the other two columns go through ToString, which
                        // turns a null into an empty string.
                        if (reader.Read())
                        {
                            groupName = (string) reader["DBName"];
                            groupDescription = reader["DBDescription"].ToString();
                            groupVersion = reader["Version"].ToString();
                        }
                        else
                        {
                            throw new TalleVioImportException("WSTDBInfo has no records");
                        }
                    }
                }

                // The group is inserted before any product, because every product and file row
                // needs its id.
                int groupId = AddWSGroup(groupName, groupDescription, groupVersion);
                var productCodesDict = new Dictionary<int, int>();

                // The SELECT list and FROM clause grow only with the optional tables that exist.
                // With only NSRLMfg present the query becomes "SELECT ... ,NSRLMfg.MfgName FROM
                // NSRLProd LEFT JOIN NSRLMfg ON NSRLProd.MfgCode=NSRLMfg.MfgCode". When both
                // optional tables exist, the two joins are parenthesised as Jet SQL requires.
                string m = @"SELECT NSRLProd.ProductCode, NSRLProd.ProductName, NSRLProd.ProductVersion, NSRLProd.OpSystemCode, NSRLProd.MfgCode ";
                if (hasNSRLMfg)
                {
                    m += @",NSRLMfg.MfgName ";
                }
                if (hasWSTSupInfo)
                {
                    m += @",WSTSupInfo.Description, WSTSupInfo.HomepageLink ";
                }
                m += @"FROM ";
                if (hasNSRLMfg && hasWSTSupInfo)
                {
                    m += @"((NSRLProd LEFT JOIN NSRLMfg ON NSRLProd.MfgCode=NSRLMfg.MfgCode) LEFT JOIN WSTSupInfo ON NSRLProd.ProductCode = WSTSupInfo.ProductCode)";
                }
                else if (hasNSRLMfg)
                {
                    m += @"NSRLProd LEFT JOIN NSRLMfg ON NSRLProd.MfgCode=NSRLMfg.MfgCode";
                }
                else if (hasWSTSupInfo)
                {
                    m += @"NSRLProd LEFT JOIN WSTSupInfo ON NSRLProd.ProductCode = WSTSupInfo.ProductCode";
                }
                else
                {
                    m += @"NSRLProd";
                }

                using (var comm = new OleDbCommand(m, conn))
                using (var reader = comm.ExecuteReader())
                {
                    try
                    {
                        // The group index is deactivated for the bulk insert, and the finally
                        // block reactivates it even when a row cast or an insert throws.
                        ExecuteNonQuery("ALTER INDEX \"ws_Products_GroupId_Index\" INACTIVE;", false);
                        while (reader.Read())
                        {
                            int productCode = (Int32)reader["ProductCode"];
                            string productName = (string)reader["ProductName"];
                            String productVersion = reader["ProductVersion"].ToString();
                            String opSystem = reader["OpSystemCode"].ToString();
                            String productDescription = null;
                            String productManifacturerName = null;
                            String homepageLink = null;

                            if (hasNSRLMfg)
                            {
                                productManifacturerName = reader["MfgName"].ToString();
                            }
                            // The manufacturer falls back to the raw MfgCode when NSRLMfg is
                            // absent or the joined name is null or empty, for example when the
                            // LEFT JOIN found no match.
                            if (String.IsNullOrEmpty(productManifacturerName))
                            {
                                productManifacturerName = reader["MfgCode"].ToString();
                            }
                            if (hasWSTSupInfo)
                            {
                                productDescription = reader["Description"].ToString();
                                homepageLink = reader["HomepageLink"].ToString();
                            }

                            // The first row for a product code is kept; later rows with the same
                            // code only produce a warning and are not inserted.
                            if (productCodesDict.ContainsKey(productCode))
                            {
                                if (writeWarningCallback != null)
                                {
                                    writeWarningCallback(String.Format("Duplicate product code {0} in \"{1}\" NSRLProd table", productCode, wsBasePath));
                                }
                            }
                            else
                            {
                                // The dictionary value is the product id returned by
                                // ws_Add_Product, not the Access product code.
                                productCodesDict.Add(productCode,
                                    AddWSProduct(groupId, productName, productVersion,
                                        opSystem, productDescription,
                                        productManifacturerName, homepageLink));
                            }
                        }
                    }
                    finally
                    {
                        ExecuteNonQuery("ALTER INDEX \"ws_Products_GroupId_Index\" ACTIVE;", false);
                    }
                }

                // Columns are read by name, including the hyphenated "SHA-1", so these names must
                // exist in NSRLFile.
                using (OleDbCommand comm = new OleDbCommand("SELECT * FROM NSRLFile", conn))
                using(OleDbDataReader reader = comm.ExecuteReader())
                {
                    try
                    {
                        ExecuteNonQuery("ALTER INDEX \"ws_Files_HashId_Index\" INACTIVE;", false);
                        while (reader.Read())
                        {
                            // These direct casts throw on null cells or on any other column type,
                            // which ends the import after the index has been reactivated.
                            String sha1 = (string) reader["SHA-1"];
                            String md5 = (string) reader["MD5"];
                            String partialMd5 = (string) reader["PPartial"];
                            String fileName;
                            int fileSize = (Int32) reader["FileSize"];
                            fileName = (string) reader["FileName"];
                            int productCode = (Int32) reader["ProductCode"];

                            int productId = 0;
                            // A file whose product code was not imported above is never inserted,
                            // since there is no product id to link it to.
                            if (!productCodesDict.TryGetValue(productCode, out productId))
                            {
                                if (writeWarningCallback != null)
                                {
                                    writeWarningCallback(String.Format("Unknown product code {0} in \"{1}\" NSRLFile table", productCode, wsBasePath));
                                }
                            }
                            else
                            {
                                AddWSFile(sha1, md5, partialMd5, fileSize, groupId, productId, fileName);
                            }
                        }
                    }
                    finally
                    {
                        ExecuteNonQuery("ALTER INDEX \"ws_Files_HashId_Index\" ACTIVE;", false);
                    }
                }
            }
        }

        public void CreateTalleVioDatabase()
        {
            ExecuteNonQueryScript("CreateTalleVioDatabase");
        }


        /// <summary>
        /// The scalar returned by the procedure is used by the import as the group id for every
        /// product and file it adds.
        /// </summary>
        public int AddWSGroup(String name, String descrition, String version)
        {
            return (int)ExecuteScalar("\"ws_Add_Group\"", (command) =>
            {
                command.Parameters.Add("@Name", FbDbType.VarChar, 256).Value = name;
                command.Parameters.Add("@Description", FbDbType.Text).Value = descrition;
                command.Parameters.Add("@Version", FbDbType.VarChar, 32).Value = version;
            });
        }

        public int AddWSProduct(int groupId, string name, string version, 
            string opSystem, string descrition, string manufacturer, string homepageLink)
        {
            return (int)ExecuteScalar("\"ws_Add_Product\"", (command) =>
                                                                {
                                                                    command.Parameters.Add("@GroupId", FbDbType.Integer).Value = groupId;
                                                                    command.Parameters.Add("@Name", FbDbType.VarChar, 256).Value = name;
                                                                    command.Parameters.Add("@Version", FbDbType.VarChar, 32).Value = version;
                                                                    command.Parameters.Add("@OpSystem", FbDbType.VarChar, 50).Value = opSystem;
                                                                    command.Parameters.Add("@Description", FbDbType.Text).Value = descrition;
                                                                    command.Parameters.Add("@Manufacturer", FbDbType.Text).Value = manufacturer;
                                                                    command.Parameters.Add("@HomepageLink", FbDbType.Text).Value = homepageLink;
                                                                });
        }

        /// <summary>
        /// The fixed Char lengths of 40 and 32 match the hexadecimal text lengths of SHA-1 and MD5
        /// digests.
        /// </summary>
        public int AddWSFile(String sha1, String md5, String partialMd5, Int32 fileSize, 
            int groupId, int productId, String fileName)
        {
            return (int)ExecuteScalar("\"ws_Add_File\"", (command) =>
            {
                command.Parameters.Add("@Sha1", FbDbType.Char, 40).Value = sha1;
                command.Parameters.Add("@Md5", FbDbType.Char, 32).Value = md5;
                command.Parameters.Add("@PartialMd5", FbDbType.Char, 32).Value = partialMd5;
                command.Parameters.Add("@FileSize", FbDbType.Integer).Value = fileSize;
                command.Parameters.Add("@GroupId", FbDbType.Integer).Value = groupId;
                command.Parameters.Add("@ProductId", FbDbType.Integer).Value = productId;
                command.Parameters.Add("@FileName", FbDbType.VarChar, 256).Value = fileName;
            });
        }

        /// <summary>
        /// In Firebird, setting an index inactive and then active again rebuilds it, which is done
        /// here for both hash indexes.
        /// </summary>
        public void RebalanceWSIndeces()
        {
            ExecuteNonQuery("ALTER INDEX \"ws_Hashes_Sha1_Index\" INACTIVE;", false);
            ExecuteNonQuery("ALTER INDEX \"ws_Hashes_Sha1_Index\" ACTIVE;", false);
            ExecuteNonQuery("ALTER INDEX \"ws_Hashes_Md5_Index\" INACTIVE;", false);
            ExecuteNonQuery("ALTER INDEX \"ws_Hashes_Md5_Index\" ACTIVE;", false);
        }

        public int CheckMd5(string md5)
        {
            return (int)ExecuteScalar("\"ws_CheckMD5\"",
                                        command =>
                                        {
                                            command.Parameters.Add("@Value", FbDbType.VarChar, 32).Value = md5;
                                        });
        }

        /// <summary>
        /// The script runs first; then a newly generated GUID and the database type value are
        /// stored through the p2c_ procedures.
        /// </summary>
        public void CreateHashProperties()
        {
            ExecuteNonQueryScript("CreateHashProperties");
            AddHashesGuidProperty();
            SetDatabaseAsTallevio();
        }

        private void AddHashesGuidProperty()
        {
            ExecuteNonQuery("p2c_AddGuidProperty", command =>
                                                    {
                                                        // A new random GUID is generated on every call.
                                                        command.Parameters.Add("@Guid", FbDbType.VarChar, 256).Value = Guid.NewGuid().ToString();
                                                    });
            
        }

        public void UpdateLastModifiedProperty()
        {
            ExecuteNonQuery("p2c_UpdateLastModifiedProperty", command =>
            {
            });
        }

        private void SetDatabaseAsTallevio()
        {
            ExecuteNonQuery("p2c_SetDatabaseType", command =>
            {
                // Type value 1 marks this database as a TalleVio hash database.
                command.Parameters.Add("@DatabaseType", FbDbType.VarChar, 256).Value = 1.ToString();
            });
        }

        /// <summary>
        /// The result stays null unless the reader callback runs, and HashProperties reads its
        /// values from the reader it is given.
        /// </summary>
        public HashProperties GetHashProperties()
        {
            HashProperties hashProperties = null;
            ExecuteReader("select * from \"p2c_HashProperties\"", reader =>
            {
                hashProperties = new HashProperties(reader);
            });
            return hashProperties;
        }

        public List<TallevioGroupInfo> GetGroupInfo()
        {
            List<TallevioGroupInfo> groups = new List<TallevioGroupInfo>();
            ExecuteReader(" select * from \"ws_Groups\" ", reader =>
            {
                while (reader.Read())
                {
                    groups.Add(new TallevioGroupInfo(reader));
                }
            });
            return groups;
        }



        /// <summary>
        /// The result maps GroupId to its file count. Because the query groups by GroupId, each key
        /// appears once and Dictionary.Add cannot hit a duplicate. Groups that have no files get no
        /// entry.
        /// </summary>
        public Dictionary<int, int>  GetTallevioGroupCountInfo()
        {
            var groups = new Dictionary<int, int>();
            ExecuteReader(" select count(*), \"GroupId\" from \"ws_Files\" group by \"GroupId\" ", reader => 
            {
                while (reader.Read())
                {
                    var groupCountInfo = new TallevioGroupCountInfo(reader);
                    groups.Add(groupCountInfo.GroupId, groupCountInfo.Count);
                }
            });
            return groups;
        }

        /// <summary>
        /// count(*) yields a single row, so the loop assigns once. The value is read through the
        /// column name "Count".
        /// </summary>
        public int GetHashesCount()
        {
            int hashesCount = 0;
            ExecuteReader(" select count(*) from \"ws_Hashes\" ", reader =>
            {
                while (reader.Read())
                {
                    hashesCount = Convert.ToInt32(reader["Count"]);
                }
            });
            return hashesCount;
        }

        public List<TallevioResultInfo> GetRecordInfo(string md5)
        {
            List<TallevioResultInfo> infos = new List<TallevioResultInfo>();
            // Every file record matching the MD5 is collected, so one hash can return several
            // results across groups or products.
            ExecuteReader("\"ws_GetFileInfo\"", command =>
                                                    {
                                                        command.Parameters.Add("@Md5", FbDbType.VarChar, 32).Value = md5;
                                                    }, 
                                                    reader =>
                                                    {
                                                        while (reader.Read())
                                                        {
                                                            infos.Add(new TallevioResultInfo(reader));
                                                        }
                                                    });
            return infos;
        }

        /// <summary>
        /// Rows are streamed one by one to del instead of being collected. Each record is also
        /// given this provider.
        /// </summary>
        public void GetGroupElements(int groupId, ResultDataDelegate del)
        {
            ExecuteReader("\"ws_GetGroupElements\"", command =>
                                                    {
                                                        command.Parameters.Add("@GroupId", FbDbType.Integer).Value = groupId;
                                                    },
                                                    reader =>
                                                    {
                                                        while (reader.Read())
                                                        {
                                                            del(new TallevioViewRecord(reader, this));
                                                        }
                                                    });
        }

        /// <summary>
        /// Returns null when the procedure yields no row. The Id is set afterwards from the
        /// argument instead of being read from the row.
        /// </summary>
        public TallevioProductInfo GetProductInfo(Int32 id)
        {
            TallevioProductInfo info = null;
            ExecuteReader("\"ws_GetProductInfo\"", command =>
            {
                command.Parameters.Add("@Id", FbDbType.Integer).Value = id;
            },
                                                    reader =>
                                                    {
                                                        if(reader.Read())
                                                        {
                                                            info = new TallevioProductInfo(reader);
                                                            info.Id = id;
                                                        }
                                                    });
            return info;
        }

        public void DeleteGroup(int id)
        {
            ExecuteNonQuery("\"ws_DeleteGroup\"", command =>
                {
                    command.Parameters.Add("@Id", FbDbType.Integer).Value = id;
                });
        }

    } // public class TalleVioProvider

    /// <summary>
    /// Callback signatures used by the reader and command lambdas passed to the Execute helpers in
    /// this file.
    /// </summary>
    public delegate void DBReaderDelegate(DbDataReader reader);
    public delegate void FbCommandDelegate(FbCommand command);
}
