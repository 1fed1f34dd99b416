/*
 * Maps a Firebird case or hash database onto typed methods, from case properties and schema
 * upgrades to bookmarks, index data, converted text and logs. Most methods fill command parameters
 * in a delegate and pass a procedure name or SQL text to the inherited ExecuteNonQuery,
 * ExecuteScalar or ExecuteReader. Index data is read under readWriteLockIndexing's read lock and
 * written under its write lock. Folders and URLs are keyed by an uppercase SHA-1 of the URL text.
 * Index reports generate temporary procedures and tables, cached by a hash of their text and
 * dropped by name prefix when a provider is constructed.
 */
using System;
using System.Reflection;
using FirebirdSql.Data.FirebirdClient;
using System.Data.Common;
using System.Diagnostics;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using dorlafen.Interfaces;
using System.IO;
using System.Threading;
using dorlafen.Interfaces.CaseDB;
using P2CTypes;

namespace P2CDatabase
{
	/// <summary>
	/// Extends TasksDataProvider with the case, hash, bookmark and index operations;
	/// readWriteLockIndexing and timeConvertor are used here but not declared in this class.
	/// </summary>
	public class DataProvider : TasksDataProvider, IDataProvider, ITasksProvider
	{
		/// <summary>
		/// Serializes UpdateCaseInfo, the private UpdateProperty and the property read in
		/// GetCaseInfo, so a read never sees a full case update half done. The lock is re-entrant,
		/// so UpdateCaseInfo can call UpdateProperty while already holding it.
		/// </summary>
		private object syncProperties = new object();
		/// <summary>
		/// Maps the SHA-1 of a generated procedure body to the temporary procedure created for it,
		/// so an identical body reuses the existing procedure instead of creating another. Guarded
		/// by locking the dictionary itself.
		/// </summary>
		private Dictionary<string, string> procCache = new Dictionary<string, string>();
		/// <summary>
		/// Maps the SHA-1 of a temp table's key string to the keeper for that table. It is locked
		/// for creation, lookup and cleanup, and it is emptied, with its keepers disposed, when
		/// temp tables are dropped or the provider is disposed.
		/// </summary>
		private Dictionary<string, TableInfoKeeper> tableCache = new Dictionary<string, TableInfoKeeper>();
		
		/// <summary>
		/// Schema version written into new cases and reached by the last step of
		/// ChechVersionConvertor when every converter succeeds.
		/// </summary>
		private const int databaseVersion = 24;
		/// <summary>
		/// Prefix that CreateStoredProc and CreateTempTable put on generated names; the fill
		/// table's index inherits it through the table name. Cleanup drops catalog objects whose
		/// names start with it.
		/// </summary>
		private const string tmpPrefics = "p2c_tmp_";

		/// <summary>
		/// Clears leftovers from an earlier session before first use: temporary procedures first,
		/// then temporary indices and tables. The static name counters restart at zero in a new
		/// process, so leftovers with names such as p2c_tmp_spq_1 would otherwise clash with newly
		/// generated ones.
		/// </summary>
		public DataProvider(string dbPath) : base(dbPath) 
		{
			DeleteTmpProc();
			DeleteTempTablesAndIndices();
		}
		
		#region Proc templates
		
		/// <summary>
		/// Loaded once, when the type is first used. A missing resource throws inside the type
		/// initializer, so the class cannot be used at all. The text holds #KEY# markers that
		/// BuildIndexReportProc replaces.
		/// </summary>
		static string ProcTemplateIndexReport = LoadSqlScriptFromResources("ProcTemplateIndexReport");
		/// <summary>
		/// Template for the procedure that inserts one folder id into a temp table; its #TABLENAME#
		/// marker is replaced in BuildFolderIdsFillProc.
		/// </summary>
		static string ProcTempateFillFoldersIds = LoadSqlScriptFromResources("ProcTempateFillFoldersIds");
		
		#endregion		
		
		/// <summary>
		/// Runs the embedded schema scripts in the listed order and then the base class's task
		/// schema. It writes no case properties; AddCaseInfo adds those afterwards.
		/// </summary>
		public void CreateNewCase()
		{
			ExecuteNonQueryScript("rfunc");
			ExecuteNonQueryScript("Utils");
			ExecuteNonQueryScript("CreateTables");
			ExecuteNonQueryScript("CreateIndexDatabase");
			ExecuteNonQueryScript("CreateAttachedHashes");
			ExecuteNonQueryScript("CreateStoredProcedures");
			ExecuteNonQueryScript("CreateConvertedText");
			ExecuteNonQueryScript("CreateMalwareScanResults");
			CreateTasksDatabase();
		}

		/// <summary>
		/// Builds a hash database rather than a case. It loads the p2cUdf script and the hash
		/// schema, stores a newly generated GUID property and records the database type as its
		/// numeric value in text form.
		/// </summary>
		public void CreateHashesDatabase(DatabaseType databaseType)
		{
			ExecuteNonQueryScript("p2cUdf");
			ExecuteNonQueryScript("CreateHashesDatabase");
			AddHashesGuidProperty();
			SetDatabaseType(databaseType);
		}

		/// <summary>
		/// Inserts one property row per case field through p2c_AddProperty, with CaseVersion set to
		/// the current databaseVersion. It first resets personal info, the detected VFS list and
		/// the opened tabs on the passed object, so these start empty both in the caller's object
		/// and in the stored rows.
		/// </summary>
		public void AddCaseInfo(CaseInfo caseInfo)
		{
				caseInfo.UsersPersonalInfo = "";
				caseInfo.VfsDetected = new SerializableList2();
				caseInfo.OpenedTabs = new List<string>();

				AddProperty("Product", caseInfo.Product);
				AddProperty("Address", caseInfo.Address);
				AddProperty("AgencyCompany", caseInfo.AgencyCompany);
				AddProperty("CaseDescription", caseInfo.CaseDescription);
				AddProperty("CaseName", caseInfo.CaseName);
				AddProperty("Comments", caseInfo.Comments);
				AddProperty("Email", caseInfo.Email);
				AddProperty("Fax", caseInfo.Fax);
				AddProperty("InvestigatorName", caseInfo.InvestigatorName);
				AddProperty("Phone", caseInfo.Phone);
				AddProperty("CaseVersion", databaseVersion.ToString());
				AddProperty("UsersPersonalInfo", caseInfo.UsersPersonalInfo);
				AddProperty("VfsDetected", caseInfo.VfsDetected.Serialize());
				AddProperty("OpenedTabs", Serializer<List<string>>.Serialize(caseInfo.OpenedTabs));
		}

		/// <summary>
		/// Inserts a property row. The name is bound as a 50-character VARCHAR and the value as
		/// TEXT, so long serialized values such as the OpenedTabs list are not truncated here.
		/// </summary>
		public void AddProperty(string name, string value)
		{
			ExecuteNonQuery("p2c_AddProperty", command =>
			{
				command.Parameters.Add("@Name", FbDbType.VarChar, 50).Value = name;
				command.Parameters.Add("@Value", FbDbType.Text).Value = value;
			});
		}

		/// <summary>
		/// Rewrites every editable property under syncProperties, so GetCaseInfo, which takes the
		/// same lock, reads either the old or the new set. CaseVersion is left alone;
		/// ConvertVersion changes it.
		/// </summary>
		public void UpdateCaseInfo(CaseInfo caseInfo)
		{
			lock (syncProperties)
			{
				UpdateProperty("Product", caseInfo.Product);
				UpdateProperty("Address", caseInfo.Address);
				UpdateProperty("AgencyCompany", caseInfo.AgencyCompany);
				UpdateProperty("CaseDescription", caseInfo.CaseDescription);
				UpdateProperty("CaseName", caseInfo.CaseName);
				UpdateProperty("Comments", caseInfo.Comments);
				UpdateProperty("Email", caseInfo.Email);
				UpdateProperty("Fax", caseInfo.Fax);
				UpdateProperty("InvestigatorName", caseInfo.InvestigatorName);
				UpdateProperty("Phone", caseInfo.Phone);
				UpdateProperty("UsersPersonalInfo", caseInfo.UsersPersonalInfo);
				UpdateProperty("VfsDetected", caseInfo.VfsDetected.Serialize());
				UpdateProperty("OpenedTabs", Serializer<List<string>>.Serialize(caseInfo.OpenedTabs));
			}
		}
		
		/// <summary>
		/// Writes just the serialized tab list and leaves the other stored properties as they are.
		/// </summary>
		public void UpdateOpenedTabs(CaseInfo caseInfo)
		{
			UpdateProperty("OpenedTabs", Serializer<List<string>>.Serialize(caseInfo.OpenedTabs));
		}

		/// <summary>
		/// Public form: the update runs on the command's default connection with no transaction.
		/// </summary>
		public void UpdateProperty(string name, string value)
		{
			UpdateProperty(name, value, null);
		}

		/// <summary>
		/// With a transaction, the command is moved onto that transaction's connection, so the
		/// property change commits or rolls back together with it. ConvertVersion relies on this to
		/// record the new version in the same transaction as its converter script.
		/// </summary>
		private void UpdateProperty(string name, string value, FbTransaction transaction)
		{
			lock (syncProperties)
			{
				FbCommandDelegate initDel = null;

				if (initDel == null)
				{
					initDel = delegate(FbCommand command)
					          {
					          	command.Transaction = transaction;
					          	if (transaction != null)
					          	{
					          		command.Connection = transaction.Connection;
					          	}

					          	command.Parameters.Add("@Name", FbDbType.VarChar, 50).Value = name;
					          	command.Parameters.Add("@Value", FbDbType.Text).Value = value;
					          };
				}

				ExecuteNonQuery("p2c_UpdateProperty", initDel);
			}
		}

		/// <summary>
		/// Returns the version this code creates and upgrades to, not the version stored in an
		/// opened case; CaseInfo.Version from GetCaseInfo holds that.
		/// </summary>
		public int GetDatabaseVersion()
		{
			return databaseVersion;
		}
		
		/// <summary>
		/// Reads all of p2c_Properties under syncProperties and maps each known name onto a new
		/// CaseInfo; unknown names are ignored. After the lock is released, any of
		/// UsersPersonalInfo, VfsDetected and OpenedTabs that is still null gets an empty default,
		/// both in the returned object and as a newly inserted row, so the next read finds it.
		/// </summary>
		public CaseInfo GetCaseInfo()
		{
            CaseInfo caseInfo = new CaseInfo();

            lock (syncProperties)
            {
                DBReaderDelegate reader = null;

                if (reader == null)
                {
                    reader = delegate(DbDataReader idr)
                    {
                        while (idr.Read())
                        {
                            string name = (string)idr["Name"];
                            // Read with as, so a NULL Value column gives null instead of a cast
                            // failure; the null checks after the loop depend on this.
                            string value = idr["Value"] as string;

                            switch (name)
                            {
                                case "Product":
                                    caseInfo.Product = value;
                                    break;
                                case "Address":
                                    caseInfo.Address = value;
                                    break;
                                case "AgencyCompany":
                                    caseInfo.AgencyCompany = value;
                                    break;
                                case "CaseDescription":
                                    caseInfo.CaseDescription = value;
                                    break;
                                case "CaseName":
                                    caseInfo.CaseName = value;
                                    break;
                                case "Comments":
                                    caseInfo.Comments = value;
                                    break;
                                case "Email":
                                    caseInfo.Email = value;
                                    break;
                                case "Fax":
                                    caseInfo.Fax = value;
                                    break;
                                case "InvestigatorName":
                                    caseInfo.InvestigatorName = value;
                                    break;
                                case "Phone":
                                    caseInfo.Phone = value;
                                    break;
                                case "CaseVersion":
                                    // A value that does not parse is logged and treated as version
                                    // 1. With version 1, every ConvertVersion step in
                                    // ChechVersionConvertor compares below its target, so the
                                    // whole chain would run.
                                    try
                                    {
                                        caseInfo.Version = int.Parse(value);
                                    }
                                    catch (Exception ex)
                                    {
                                        Trace.WriteLine(new Exception(string.Format("Bad case format \"{0}\"", value), ex));
                                        caseInfo.Version = 1;
                                    }
                                    break;
                                case "UsersPersonalInfo":
                                    caseInfo.UsersPersonalInfo = value;
                                    break;
                                case "VfsDetected":
                                {
                                    // Values starting with SerializableList.typeName are in the
                                    // SerializableList format; they are read with that type and
                                    // converted. Anything else is deserialized directly as
                                    // SerializableList2.
                                    if (value.StartsWith(SerializableList.typeName))
                                    {
                                        SerializableList localVfsDetected = SerializableList.Deserialize(value);
                                        caseInfo.VfsDetected = SerializableList2.Convert(localVfsDetected);
                                    }
                                    else
                                    {
                                        caseInfo.VfsDetected = SerializableList2.Deserialize(value);
                                    }
                                }
                                    break;
                                case "OpenedTabs":
                                {
                                    caseInfo.OpenedTabs = Serializer<List<string>>.Deserialize(value);
                                }
                                    break;
                            }
                        }
                    };
                }

                ExecuteReader(" select * from \"p2c_Properties\" ", reader);
            }

            // These defaults go through AddProperty, which inserts a row; they run only when the
            // property came back null.
            if (caseInfo.UsersPersonalInfo == null)
			{
				caseInfo.UsersPersonalInfo = "";
				AddProperty("UsersPersonalInfo", caseInfo.UsersPersonalInfo);
			}

			if (caseInfo.VfsDetected == null)
			{
				caseInfo.VfsDetected = new SerializableList2();
				AddProperty("VfsDetected", caseInfo.VfsDetected.Serialize());
			}
			
			if (caseInfo.OpenedTabs == null)
			{
				caseInfo.OpenedTabs = new List<string>();
				AddProperty("OpenedTabs", Serializer<List<string>>.Serialize(caseInfo.OpenedTabs));
			}
			
			return caseInfo;
		}

		/// <summary>
		/// Runs the script only when the stored version is older than the target, then records the
		/// new version in the same transaction. On failure it logs the error, leaves
		/// caseInfo.Version unchanged and rethrows, so no later step runs. Without a transaction, a
		/// script that fails partway is not rolled back.
		/// </summary>
		private void ConvertVersion(CaseInfo caseInfo, string scriptName, int version, bool useTransaction)
		{
			// A step whose target the case has already reached is skipped. This lets
			// ChechVersionConvertor list every step unconditionally and still run only the missing
			// ones.
			if (caseInfo.Version < version)
			{
				using (FbConnection connection = CreateConnection())
				{
					FbTransaction transaction = null;

					if (useTransaction)
					{
						FbTransactionOptions transactionOptions = new FbTransactionOptions();
						// Wait behaviour makes the transaction block on a conflicting lock instead
						// of failing at once.
						transactionOptions.TransactionBehavior = FbTransactionBehavior.Wait;
						transaction = connection.BeginTransaction(transactionOptions);
					}

					try
					{
						if (scriptName != null)
						{
							ExecuteNonQueryScript(scriptName, transaction, true);
						}
						// Passing the transaction here makes the new version commit together with
						// the script's changes.
						UpdateProperty("CaseVersion", version.ToString(), transaction);

						if (transaction != null)
						{
							transaction.Commit();
							// Cleared after the commit so the catch block cannot try to roll back
							// a transaction that has already committed.
							transaction = null;
						}
						// The in-memory version advances only after success, so the next
						// ConvertVersion call compares against the new value.
						caseInfo.Version = version;
						Trace.WriteLine("Case convertion to version " + version + " successed");
					}
					catch (Exception ex)
					{
						if (transaction != null)
						{
							transaction.Rollback();
							transaction = null;
							Trace.WriteLine(new Exception("Case convertion to version " + version + " failed", ex));
						}
						else
						{
							Trace.WriteLine(ex);
						}
						throw;
					}
				}
			}
		}

		public void UpdateHashDatabase()
		{
			object returnValue = ExecuteScalar("SELECT COUNT (*) FROM RDB$PROCEDURES WHERE RDB$PROCEDURE_NAME='P2C_ADDGROUP' ");
			if (returnValue is int && (int)returnValue == 0)
			{
				ExecuteNonQueryScript("AddGroup");
			}
		}

		/// <summary>
		/// Applies the converters in ascending order. For a case at version 10, the steps up to
		/// target 10 do nothing, since 10 &lt; 10 is false, and the first script run is
		/// Convertor_10_11. Steps passed false run without a transaction. Because each failure
		/// rethrows, the case stops at the last version that was recorded.
		/// </summary>
		public void ChechVersionConvertor(CaseInfo caseInfo)
		{
			ConvertVersion(caseInfo, "Convertor_2_3", 3, true);
			ConvertVersion(caseInfo, "Convertor_3_4", 4, true);
			ConvertVersion(caseInfo, "Convertor_4_5", 5, true);
			ConvertVersion(caseInfo, "Convertor_5_6", 6, true);
			ConvertVersion(caseInfo, "Convertor_6_7", 7, false);
			ConvertVersion(caseInfo, "Convertor_7_8", 8, false);
			ConvertVersion(caseInfo, "Convertor_8_9", 9, false);
			ConvertVersion(caseInfo, "Convertor_9_10", 10, true);
			ConvertVersion(caseInfo, "Convertor_10_11", 11, true);
			ConvertVersion(caseInfo, "Convertor_11_12", 12, true);
			ConvertVersion(caseInfo, "Convertor_12_13", 13, true);
			ConvertVersion(caseInfo, "Convertor_13_14", 14, true);
			ConvertVersion(caseInfo, "Convertor_14_15", 15, true);
			ConvertVersion(caseInfo, "Convertor_15_16", 16, true);
			ConvertVersion(caseInfo, "Convertor_16_17", 17, true);
			ConvertVersion(caseInfo, "Convertor_17_18", 18, true);
			ConvertVersion(caseInfo, "Convertor_18_19", 19, true);
			// No script for this step; only CaseVersion is set to 20.
			ConvertVersion(caseInfo, null, 20, true);
			ConvertVersion(caseInfo, "Convertor_20_21", 21, true);
			ConvertVersion(caseInfo, "Convertor_21_22_EMX_NEMX", 22, false);
			ConvertVersion(caseInfo, "Convertor_22_23", 23, true);
			
			// Targeting databaseVersion ties the last step to the constant, so a fully converted
			// case ends at the value GetDatabaseVersion reports.
			ConvertVersion(caseInfo, "Convertor_23_24", databaseVersion, true);
			
			// To add new converter do following
			// 1. Change databaseVersion in this class
			// 2. Add new script with convertor from previosly last database version
			//    to newly added (if not required dropping columns).
			//    ConvertVersion function would be better to work with script with name "Convertor_<PrevVer>_<NewVer>.sql" (view previos script for example) which is localted in Scripts folder in this project
			// 3. Make neccessary changes in GetCaseInfo
			// 
			// Attention! <NewVer> should be exactly as databaseVersion value
		}

        /// <summary>
        /// Creates a named hash group; the name is bound as a 50-character VARCHAR, the same width
        /// used wherever a group is identified by name.
        /// </summary>
        public void AddGroup(string Group)
        {
            ExecuteNonQuery("p2c_AddGroup", command =>
            {
                command.Parameters.Add("@Group", FbDbType.VarChar, 50).Value = Group;
            }
            );
        }
        /// <summary>
        /// Adds one MD5 to a group chosen by name. The value is bound as CHAR(32), the length of a
        /// hex MD5 digest, and the description as VARCHAR(256).
        /// </summary>
        public void AddGroupMD5(string Group, string Value, string Description)
        {
        	ExecuteNonQuery("p2c_AddGroupMD5", command =>
        	{
				command.Parameters.Add("@Group", FbDbType.VarChar, 50).Value = Group;
				command.Parameters.Add("@Value", FbDbType.Char, 32).Value = Value;
				command.Parameters.Add("@Description", FbDbType.VarChar, 256).Value = Description;
        	}
        	);
        }
        /// <summary>
        /// Returns group names in the order the table yields them; the query has no ORDER BY.
        /// </summary>
        public List<string> GetGroups()
        {
            List<string> groups = new List<string>();

            ExecuteReader(" select * from \"p2c_Groups\" ", delegate(DbDataReader reader)
            {
                while (reader.Read())
                {
                    string Group = (string)reader["Group"];
                    groups.Add(Group);
                }
            }
            );

            return groups;
        }

        /// <summary>
        /// Pads a partial MD5 with '0' up to 32 characters, giving the lowest value with that
        /// prefix. For example, "AB" becomes AB followed by thirty zeros. Input of 32 characters or
        /// more is returned unchanged.
        /// </summary>
        private string FillMd5ForLow(string val)
        {
            StringBuilder sb = new StringBuilder(val);
            while (sb.Length < 32)
            {
                sb.Append('0');
            }
            return sb.ToString();
        }

        /// <summary>
        /// Pads with 'F', giving the highest uppercase-hex value with that prefix; "AB" becomes AB
        /// followed by thirty Fs. Together with FillMd5ForLow, this turns a pair of prefixes into
        /// an inclusive 32-character range.
        /// </summary>
        private string FillMd5ForHigh(string val)
        {
            StringBuilder sb = new StringBuilder(val);
            while (sb.Length < 32)
            {
                sb.Append('F');
            }
            return sb.ToString();
        }

        /// <summary>
        /// When both bounds are empty, it uses p2c_GetGroupMD5sAll, which takes no range. Otherwise
        /// both bounds are padded, so a caller giving only StartMd5 gets an EndMd5 padded from ""
        /// to 32 Fs, the top of the range. A blank description filter is sent as ""; anything else
        /// is wrapped in % wildcards, which is why the parameter allows 258 characters, two more
        /// than a description.
        /// </summary>
        public List<Md5Item> GetGroupMd5s(string Group, string ExprDescription, string StartMd5, string EndMd5, bool Descending, int MaxCount)
        {
            List<Md5Item> items = new List<Md5Item>();

            if (StartMd5 == "" && EndMd5 == "")
            {
                ExecuteReader("SELECT * FROM p2c_GetGroupMD5sAll(?,?,?,?)", delegate(FbCommand command)
                {
                    command.Parameters.Add("@Group", FbDbType.VarChar, 50).Value = Group;
                    command.Parameters.Add("@ExprDescription", FbDbType.VarChar, 258).Value = ExprDescription.Trim() == "" ? "" : "%" + ExprDescription + "%";
                    // Direction goes to the procedure as a one-character flag, 'T' for descending
                    // and 'F' otherwise.
                    command.Parameters.Add("@Descending", FbDbType.Char, 1).Value = Descending ? 'T' : 'F';
                    command.Parameters.Add("@MaxCount", FbDbType.Integer).Value = MaxCount;
                }, delegate(DbDataReader reader)
                {
                    while (reader.Read())
                    {
                        Md5Item mi = new Md5Item();
                        mi.Id = (int)reader["Id"];
                        mi.Value = (string)reader["Value"];
                        mi.Description = (string)reader["Description"];
                        items.Add(mi);
                    }
                }
                );
            }
            else
            {
                ExecuteReader("SELECT * FROM p2c_GetGroupMD5s(?,?,?,?,?,?)", delegate(FbCommand command)
                {
                    command.Parameters.Add("@Group", FbDbType.VarChar, 50).Value = Group;
                    command.Parameters.Add("@ExprDescription", FbDbType.VarChar, 258).Value = ExprDescription.Trim() == "" ? "" : "%" + ExprDescription + "%";
                    command.Parameters.Add("@StartMD5", FbDbType.Char, 32).Value = FillMd5ForLow(StartMd5);
                    command.Parameters.Add("@EndMD5", FbDbType.Char, 32).Value = FillMd5ForHigh(EndMd5);
                    command.Parameters.Add("@Descending", FbDbType.Char, 1).Value = Descending ? 'T' : 'F';
                    command.Parameters.Add("@MaxCount", FbDbType.Integer).Value = MaxCount;                    
                }, delegate(DbDataReader reader)
                {
                    while (reader.Read())
                    {
                        Md5Item mi = new Md5Item();
                        mi.Id = (int)reader["Id"];
                        mi.Value = (string)reader["Value"];
                        mi.Description = (string)reader["Description"];
                        items.Add(mi);
                    }
                }
                );

            }

            return items;
        }

        /// <summary>
        /// Changes the description of one MD5 record chosen by id; the hash value itself is not
        /// touched.
        /// </summary>
        public void EditMD5Description(int recordId, string description)
        {
        	ExecuteNonQuery("p2c_EditMD5Description", command =>
        	{
				command.Parameters.Add("@Id", FbDbType.Integer).Value = recordId;
				command.Parameters.Add("@Description", FbDbType.VarChar, 256).Value = description;
        	}
        	);
        }
      
        /// <summary>
        /// Removes one MD5 record by id.
        /// </summary>
        public void DeleteMD5(int recordId)
        {
        	ExecuteNonQuery("p2c_DeleteMD5", command =>
        	{
				command.Parameters.Add("@Id", FbDbType.Integer).Value = recordId;
        	}
        	);
        }
        		
        /// <summary>
        /// Removes a group by name through p2c_DeleteGroup.
        /// </summary>
        public void DeleteGroup(string Group)
        {
        	ExecuteNonQuery("p2c_DeleteGroup", command =>
        	{
				command.Parameters.Add("@Group", FbDbType.VarChar, 50).Value = Group;
        	}
        	);
        }
        
        /// <summary>
        /// Empties p2c_Groups with one plain statement rather than a stored procedure.
        /// </summary>
        public void DeleteAllGroups()
        {
            ExecuteNonQuery("delete from \"p2c_Groups\" ", false);
        }
        
        /// <summary>
        /// Setting an index inactive and then active makes Firebird rebuild it, which rebalances
        /// it. The group-id index and the value index are cycled one after the other.
        /// </summary>
        public void RebalanceIndices()
        {
            ExecuteNonQuery("ALTER INDEX \"p2c_TableMd5_GroupId_Index\" INACTIVE;", false);
            ExecuteNonQuery("ALTER INDEX \"p2c_TableMd5_GroupId_Index\" ACTIVE;", false);
            ExecuteNonQuery("ALTER INDEX \"p2c_TableMd5_Value_Index\" INACTIVE;", false);
            ExecuteNonQuery("ALTER INDEX \"p2c_TableMd5_Value_Index\" ACTIVE;", false);
        }


		/// <summary>
		/// Sends a string of MD5 values, bound as VARCHAR(1600), to p2c_CheckMD5 and returns its
		/// scalar result cast to int.
		/// </summary>
		public int CheckMd5(string md5strings)
		{
			return (int)ExecuteScalar("p2c_CheckMD5", command =>
			{
				command.Parameters.Add("@Value", FbDbType.VarChar, 1600).Value = md5strings;
			});
		}

		/// <summary>
		/// Returns one HashMd5Info per row found for the hash; the list is empty when nothing
		/// matches.
		/// </summary>
		public List<HashMd5Info> GetMD5Info(string md5)
		{
			List<HashMd5Info> list = new List<HashMd5Info>();

			ExecuteReader("p2c_GetMD5Info", delegate(FbCommand command)
						  {
							  command.Parameters.Add("@Value", FbDbType.Char, 32).Value = md5;
						  }, delegate(DbDataReader reader)
							 {
								 while (reader.Read())
								 {
									 list.Add(new HashMd5Info(reader));
								 }
							 }
			  );

			return list;
		}

		/// <summary>
		/// Stores a newly generated GUID in its standard string form, so each hash database built
		/// by CreateHashesDatabase carries its own identifier.
		/// </summary>
		private void AddHashesGuidProperty()
		{
			ExecuteNonQuery("p2c_AddGuidProperty", command =>
			{
				command.Parameters.Add("@Guid", FbDbType.VarChar, 256).Value = Guid.NewGuid().ToString();
			});
		}

		/// <summary>
		/// Stores the enum's numeric value as text; a member whose value is 2 is stored as "2".
		/// </summary>
		private void SetDatabaseType(DatabaseType databaseType)
		{
			ExecuteNonQuery("p2c_SetDatabaseType", command =>
			{
				command.Parameters.Add("@DatabaseType", FbDbType.VarChar, 256).Value = ((int)databaseType).ToString();
			});
		}

		/// <summary>
		/// The procedure takes no parameters; the empty delegate only supplies the overload's
		/// argument.
		/// </summary>
		public void UpdateLastModifiedProperty()
		{
			ExecuteNonQuery("p2c_UpdateLastModifiedProperty", command =>
			{
			});
		}
		
		public HashProperties GetHashProperties()
		{
			HashProperties hashProperties = null;
			ExecuteReader("select * from \"p2c_HashProperties\"", delegate(DbDataReader reader)
			{
				hashProperties = new HashProperties(reader);
			});
			
			return hashProperties;
		}

		#region Mount points
		
		/// <summary>
		/// Public form without a transaction. It returns the new mount point id, or -1 when the
		/// procedure does not return an int.
		/// </summary>
		public int AddMountPoint(string name, string source, int sourceType, string pluginId, string address, int port, string contextParams)
		{

			return AddMountPoint(name, source, sourceType, pluginId, address, port, contextParams, null);
		}

		/// <summary>
		/// As in UpdateProperty, a given transaction also supplies the command's connection, so the
		/// insert belongs to that transaction.
		/// </summary>
		private int AddMountPoint(string name, string source, int sourceType, string pluginId, 
		                          string address, int port, string contextParams, FbTransaction transaction)
		{
			object result = ExecuteScalar("p2c_AddMountPoint", command =>
			{
				command.Transaction = transaction;
				if (transaction != null)
				{
					command.Connection = transaction.Connection;
				}
				command.Parameters.Add("@Name", FbDbType.VarChar, 256).Value = name;
				command.Parameters.Add("@Source", FbDbType.Text).Value = source;
				command.Parameters.Add("@SourceType", FbDbType.Integer).Value = sourceType;
				command.Parameters.Add("@PluginId", FbDbType.Text).Value = pluginId;
				command.Parameters.Add("@Address", FbDbType.VarChar, 50).Value = address;
				command.Parameters.Add("@Port", FbDbType.Integer).Value = port;
				command.Parameters.Add("@ContextParams", FbDbType.Text).Value = contextParams;
			});
			if (result is int)
				return (int)result;
			else
				return -1;
		}
		
		/// <summary>
		/// p2c_GetSavedMountPoints takes no parameters, so the init delegate is null; each returned
		/// row becomes a MountPoint.
		/// </summary>
		public List<MountPoint> GetMountPoints()
		{
			List<MountPoint> mountPoints = new List<MountPoint>();
			
			ExecuteReader("p2c_GetSavedMountPoints", null, delegate(DbDataReader reader)
			{
				while (reader.Read())
				{
					mountPoints.Add(new MountPoint(reader));
				}
			});
			
			return mountPoints;
		}

		/// <summary>
		/// Takes no parameters, so both delegates are null.
		/// </summary>
		public void DeleteNotSavedMountPoints()
		{
			ExecuteNonQuery("p2c_DeleteNotSavedMountPoints", null, null);
		}

		/// <summary>
		/// Takes no parameters, so both delegates are null.
		/// </summary>
		public void SaveAllMountPoints()
		{
			ExecuteNonQuery("p2c_SaveAllMountPoints", null, null);
		}

		public void DeleteMountPoint(int id)
		{
			ExecuteNonQuery("p2c_DeleteMountPoint", command =>
			{
				command.Parameters.Add("@Id", FbDbType.Integer).Value = id;
			});
		}
		
		/// <summary>
		/// Replaces the stored context parameters of one mount point.
		/// </summary>
		public void UpdateMountPointParams(int id, string contextParams)
		{
			ExecuteNonQuery("p2c_UpdateMountPointParams", command =>
			{
				command.Parameters.Add("@Name", FbDbType.Integer).Value = id;
				command.Parameters.Add("@ContextParams", FbDbType.Text).Value = contextParams;
			});
		}
		
		/// <summary>
		/// Replaces the stored source of one mount point.
		/// </summary>
		public void UpdateMountPointSource(int id, string source)
		{
			ExecuteNonQuery("p2c_UpdateMountPointSource", command =>
			{
				command.Parameters.Add("@Name", FbDbType.Integer).Value = id;
				command.Parameters.Add("@Source", FbDbType.Text).Value = source;
			});
		}
		#endregion
		
		#region Bookmarks
		/// <summary>
		/// folderId is the parent folder, the same column GetBookmarkFolders filters on. It returns
		/// the new folder id, or -1 when the result is not an int.
		/// </summary>
		public int AddBookmarkFolder(int folderId, string name)
		{
			return AddBookmarkFolder(folderId, name, null);
		}

		private int AddBookmarkFolder(int folderId, string name, FbTransaction transaction)
		{
			object result = ExecuteScalar("p2c_AddBookmarkFolder", command =>
			{
				command.Transaction = transaction;
				if (transaction != null)
				{
					command.Connection = transaction.Connection;
				}
				command.Parameters.Add("@FolderId", FbDbType.Integer).Value = folderId;
				command.Parameters.Add("@Name", FbDbType.VarChar, 100).Value = name;
			});
			if (result is int)
				return (int)result;
			else
				return -1;
		}
		
		/// <summary>
		/// Renames a folder and can move it to another parent in the same call.
		/// </summary>
		public void UpdateBookmarkFolder(int id, int folderId, string name)
		{
			ExecuteNonQuery("p2c_UpdateBookmarkFolder", command =>
			{
				command.Parameters.Add("@Id", FbDbType.Integer).Value = id;
				command.Parameters.Add("@FolderId", FbDbType.Integer).Value = folderId;
				command.Parameters.Add("@Name", FbDbType.VarChar, 100).Value = name;
			});
		}

		public void DeleteBookmarkFolder(int id)
		{
			ExecuteNonQuery("p2c_DeleteBookmarkFolder", command =>
			{
				command.Parameters.Add("@Id", FbDbType.Integer).Value = id;
			});
		}
		
		/// <summary>
		/// Lists only the direct children of one folder by matching FolderId. The integer id is
		/// formatted into the SQL text.
		/// </summary>
		public List<BookmarkFolder> GetBookmarkFolders(int parentFolderId)
		{
			List<BookmarkFolder> list = new List<BookmarkFolder>();
			ExecuteReader(" select * from \"p2c_BookmarkFolders\" where \"FolderId\" = " + parentFolderId, delegate(DbDataReader reader)
			{
				while (reader.Read())
				{
					list.Add(new BookmarkFolder(reader));
				}
			});
			
			return list;
		}
		
		/// <summary>
		/// Reads the whole folder table in one query.
		/// </summary>
		private List<BookmarkFolder> GetAllBookmarkFolders()
		{
			List<BookmarkFolder> list = new List<BookmarkFolder>();
			ExecuteReader(" select * from \"p2c_BookmarkFolders\"", delegate(DbDataReader reader)
			{
				while (reader.Read())
				{
					list.Add(new BookmarkFolder(reader));
				}
			});
			
			return list;
		}
		
		/// <summary>
		/// The public overloads chain downward: attached data defaults to empty, the data type to
		/// Bookmark and the properties to an empty list.
		/// </summary>
		public int AddBookmark(int folderId, string name, string url, string description, string source)
		{
			return AddBookmark(folderId, name, url, description,  string.Empty, source);
		}
		
		public int AddBookmark(int folderId, string name, string url, string description, string attdata, string source)
		{
            return AddBookmark(folderId, name, url, description, attdata, source, Bookmark.BookmarkDataType.Bookmark, new List<KeyPair>());
		}
		
		/// <summary>
		/// Packs all fields into a DataOb, stamps Created and Modified with the current local time
		/// and serializes it with Bookmark.Serialize. The row stores only the folder id and that
		/// serialized text, so every other field is read back by deserializing Data.
		/// </summary>
		public int AddBookmark(int folderId, string name, string url, string description, string attdata, string source,
                                Bookmark.BookmarkDataType dataType, List<KeyPair> dataProperties)
		{
			Bookmark.DataOb dataOb = new Bookmark.DataOb();
			dataOb.Name = name;
			dataOb.URL = url;
			dataOb.Description = description;
			dataOb.AttachedData = attdata;
			dataOb.Source = source;
			dataOb.Created = DateTime.Now;
			dataOb.Modified = DateTime.Now;
            dataOb.DataType = dataType;
            dataOb.DataProperties = dataProperties;
            string data = Bookmark.Serialize(dataOb);
			return AddBookmark(folderId, data);
		}
		
		/// <summary>
		/// Stores the serialized record and returns the new bookmark id, or -1 when the result is
		/// not an int.
		/// </summary>
		private int AddBookmark(int folderId, string data)
		{
			object result = ExecuteScalar("p2c_AddBookmark", command =>
			{
				command.Parameters.Add("@FolderId", FbDbType.Integer).Value = folderId;
				command.Parameters.Add("@Data", FbDbType.Text).Value = data;
			});
			if (result is int)
				return (int)result;
			else
				return -1;
		}
		
		/// <summary>
		/// Rebuilds the whole serialized record: Created comes from the caller and Modified is set
		/// to now. The stored row is read first so that its data properties survive the rewrite.
		/// </summary>
		public void UpdateBookmark(int id, int folderId, string name, string url, string description, string source,
                                    string attdata, DateTime created, Bookmark.BookmarkDataType dataType)
		{
			Bookmark.DataOb dataOb = new Bookmark.DataOb();
			dataOb.Name = name;
			dataOb.URL = url;
			dataOb.Description = description;
			dataOb.AttachedData = attdata;
			dataOb.Source = source;
			dataOb.Created = created;
			dataOb.Modified = DateTime.Now;
            dataOb.DataType = dataType;
			// The data properties are not passed in, so the ones stored with the bookmark are kept.
			ExecuteReader("select * from \"p2c_Bookmarks\" where \"Id\" = ?", command =>
			{
				command.Parameters.Add("@Id", FbDbType.Integer).Value = id;
			}, reader =>
			{
				// When no row has this id, DataProperties keeps the value a new DataOb starts
				// with.
				if (reader.Read())
					dataOb.DataProperties = new Bookmark(reader).DataProperties;
			});
			string data = Bookmark.Serialize(dataOb);
			UpdateBookmark(id, folderId, data);
		}
		
		/// <summary>
		/// Writes the serialized text and folder id in a single procedure call.
		/// </summary>
		private void UpdateBookmark(int id, int folderId, string data)
		{
			ExecuteNonQuery("p2c_UpdateBookmark", command =>
			{
				command.Parameters.Add("@Id", FbDbType.Integer).Value = id;
				command.Parameters.Add("@FolderId", FbDbType.Integer).Value = folderId;
				command.Parameters.Add("@Data", FbDbType.Text).Value = data;
			});
		}

		/// <summary>
		/// Removes one bookmark by id.
		/// </summary>
		public void DeleteBookmark(int id)
		{
			ExecuteNonQuery("p2c_DeleteBookmark", command =>
			{
				command.Parameters.Add("@Id", FbDbType.Integer).Value = id;
			});
		}
		
		/// <summary>
		/// Lists the bookmarks directly in one folder; the integer folder id is formatted into the
		/// SQL text.
		/// </summary>
		public List<Bookmark> GetBookmarks(int parentFolderId)
		{
			List<Bookmark> list = new List<Bookmark>();
			ExecuteReader(" select * from \"p2c_Bookmarks\" where \"FolderId\" = " + parentFolderId, delegate(DbDataReader reader)
			{
				while (reader.Read())
				{
					list.Add(new Bookmark(reader));
				}
			});
			
			return list;
		}
		
		/// <summary>
		/// Reads every bookmark regardless of folder.
		/// </summary>
		public List<Bookmark> GetAllBookmarks()
		{
			List<Bookmark> list = new List<Bookmark>();
			ExecuteReader(" select * from \"p2c_Bookmarks\"", delegate(DbDataReader reader)
			{
				while (reader.Read())
				{
					list.Add(new Bookmark(reader));
				}
			});
			
			return list;
		}
		#endregion		
		
		#region URL Branching
		
		/// <summary>
		/// The top-level form uses parent id 0.
		/// </summary>
		public int AddBranchedURL(string URL)
		{
            return AddBranchedURL(URL, null, 0);
		}
        public int AddBranchedURL(string URL, int parentId)
        {
            return AddBranchedURL(URL, null, parentId);
        }
		
		/// <summary>
		/// The new id comes from the procedure's scalar, cast directly to int.
		/// </summary>
		private int AddBranchedURL(string URL, FbTransaction transaction, int parentId)
		{
			return (int)ExecuteScalar("p2c_AddBranchedURL", delegate(FbCommand command)
			{
				command.Transaction = transaction;
				if (transaction != null)
				{
					command.Connection = transaction.Connection;
				}
				command.Parameters.Add("@URL", FbDbType.Text).Value = URL;
                command.Parameters.Add("@ParentId", FbDbType.Integer).Value = parentId;
			});
		}
		
		/// <summary>
		/// Removes one branched URL by id.
		/// </summary>
		public void DeleteBranchedURLById(int id)
		{
			ExecuteNonQuery("p2c_DeleteBranchedURL", command =>
            {
                command.Parameters.Add("@Id", FbDbType.Integer).Value = id;
            });
		}
        /// <summary>
        /// Removes a branched URL by its text within one parent, so the same URL under another
        /// parent is kept.
        /// </summary>
        public void DeleteBranchedURL(string url, int parentid)
        {
            ExecuteNonQuery("p2c_DeleteBranchedURLByUrl", command =>
            {
                command.Parameters.Add("@URL", FbDbType.Text).Value = url;
                command.Parameters.Add("@ParentId", FbDbType.Integer).Value = parentid;
            });
        }
        /// <summary>
        /// Maps each row to a BranchedURL carrying its id, URL text and parent id.
        /// </summary>
        public List<BranchedURL> GetBranchedURLs()
        {
            List<BranchedURL> list = new List<BranchedURL>();
            ExecuteReader(" select * from \"p2c_BranchedURLs\"", delegate(DbDataReader reader)
			{
				while (reader.Read())
				{
                    BranchedURL branchedURL = new BranchedURL();
                    branchedURL.Id = (int)reader["Id"];
                    branchedURL.URL = (string)reader["URL"];
                    branchedURL.ParentId = (int)reader["ParentId"];
                    list.Add(branchedURL);
				}
			});

            return list;
        }		
		#endregion
		
		/// <summary>
		/// Exposes readWriteLockIndexing, the same lock the index methods below take.
		/// </summary>
		public ReaderWriterLockAlt LockIndexing
		{
			get
			{
				return readWriteLockIndexing;
			}
		}

		/// <summary>
		/// Truncates to at most len characters so values fit their VARCHAR width; a 300-character
		/// name becomes its first 256.
		/// </summary>
		private string CutString(string s, int len)
		{
			return s.Length > len ? s.Substring(0, len) : s;
		}

		/// <summary>
		/// Inserts one indexed file under the write lock and stores the returned id in
		/// indexResult.Id. A non-int result throws, so the caller never keeps a result without an
		/// id. Name, URL name and storage type are cut to their column widths, while URL and Path
		/// go in whole as TEXT.
		/// </summary>
		public void AddIndexResult(IndexResultData indexResult)
		{
			object returnValue = null;

			readWriteLockIndexing.WriteLock(delegate()
			{
				returnValue = ExecuteScalar("p2c_Add_Index_Resource", 
											command =>
											{
												command.Parameters.Add("@Folder_Id", FbDbType.Integer).Value = indexResult.FolderId;
												command.Parameters.Add("@Md5", FbDbType.Char, 32).Value = indexResult.MD5;
												command.Parameters.Add("@SHA1", FbDbType.Char, 40).Value = indexResult.SHA1;
												command.Parameters.Add("@Name", FbDbType.VarChar, 256).Value = CutString(indexResult.Name, 256);
												command.Parameters.Add("@URLName", FbDbType.VarChar, 256).Value = CutString(indexResult.URLName, 256);
												command.Parameters.Add("@StorageType", FbDbType.VarChar, 100).Value = CutString(indexResult.StorageType, 100);
												command.Parameters.Add("@URL", FbDbType.Text).Value = indexResult.URL;
												command.Parameters.Add("@Path", FbDbType.Text).Value = indexResult.Path;
												command.Parameters.Add("@Size", FbDbType.BigInt).Value = indexResult.Size;
                                                command.Parameters.Add("@CreationTime", FbDbType.TimeStamp).Value = indexResult.CreationTime;
                                                command.Parameters.Add("@LastAccessTime", FbDbType.TimeStamp).Value = indexResult.LastAccessTime;
                                                command.Parameters.Add("@LastModificationTime", FbDbType.TimeStamp).Value = indexResult.LastModificationTime;
												command.Parameters.Add("@Types", FbDbType.Binary).Value = indexResult.TypesToAdd;
												command.Parameters.Add("@Thumbnail", FbDbType.Binary).Value = indexResult.Thumbnail;
												command.Parameters.Add("@FileAttributes", FbDbType.Integer).Value = indexResult.FileAttributes;
												command.Parameters.Add("@ValidExtension", FbDbType.Boolean).Value = indexResult.ValidExtension;
											}
				            );
			});

			if (returnValue is int)
			{
				indexResult.Id = (int)returnValue;
			}
			else
			{
				throw new Exception("Resource was not added to database");
			}
		}

		/// <summary>
		/// Results are read into locals inside the read lock and copied to the out parameters
		/// afterwards, because out parameters cannot be used inside an anonymous method. With no
		/// row, URL and path come back empty; a thumbnail column that is not a byte array, such as
		/// NULL, gives null.
		/// </summary>
		public void GetIndexResultParameters(int indexResultId, out string indexResultURL, out string indexResultPath, out byte[] indexResultThumbnail)
		{
			string url = string.Empty;
			string path = string.Empty;
			byte[] thumbnail = null;
			
			readWriteLockIndexing.ReadLock(delegate()
			{
				ExecuteReader("p2c_Get_Index_Resource_Binary", 
								command =>
								{
									command.Parameters.Add("Resource_Id", FbDbType.Integer).Value = indexResultId;
								}, 
								delegate(DbDataReader reader)
								{
									if (reader.Read())
									{
										url = (string) reader["URL"];
										path = (string) reader["Path"];
										if (reader["Thumbnail"] is byte[])
										{
											thumbnail = (byte[]) reader["Thumbnail"];
										}
									}
								});				
			});
			indexResultURL = url;
			indexResultPath = path;
			indexResultThumbnail = thumbnail;
		}

		/// <summary>
		/// Removes one resource chosen by folder id and its URL name, truncated the same way
		/// AddIndexResult stored it, under the write lock.
		/// </summary>
		public void DeleteContentAnalysisResource(int folderId, string urlName)
		{
			readWriteLockIndexing.WriteLock(delegate()
			{
				ExecuteNonQuery("p2c_Delete_CA_Resource", 
												command =>
												{
													command.Parameters.Add("@Id", FbDbType.Integer).Value = folderId;
													command.Parameters.Add("@URLName", FbDbType.Char, 256).Value = CutString(urlName, 256);
												});
			});
		}

		/// <summary>
		/// Looks the folder up by the SHA-1 of its URL, the same Hash value AddIndexFolder
		/// computes. The URL must match the stored text exactly, because any difference in case or
		/// a trailing slash gives a different hash.
		/// </summary>
		public List<IndexFolder> GetSubfolders(string URL)
		{
			string hash = CalcSha1(URL);
			List<IndexFolder> folders = new List<IndexFolder>();
			readWriteLockIndexing.ReadLock(delegate()
			{
				ExecuteReader("p2c_Get_Subfolders", 
								command => command.Parameters.Add("@Hash", FbDbType.Char, 40).Value = hash, 
				                delegate(DbDataReader reader)
								{
				                	while (reader.Read())
				                	{
										IndexFolder indexFolder = new IndexFolder(reader);
										folders.Add(indexFolder);
				                	}
				                });
			});
			return folders;
		}

		/// <summary>
		/// Keeps the last row read, so null means no folder has that URL hash.
		/// </summary>
		public IndexFolder GetFolder(string URL)
		{
			string hash = CalcSha1(URL);
			IndexFolder res = null;

			readWriteLockIndexing.ReadLock(delegate()
			{
				ExecuteReader("p2c_Get_Folder",
				              command => command.Parameters.Add("@Hash", FbDbType.Char, 40).Value = hash,
				              delegate(DbDataReader reader)
				              {
				              	while (reader.Read())
				              	{
				              		IndexFolder indexFolderData = new IndexFolder(reader);
				              		res = indexFolderData;
				              	}
				              });
			});
			
			return res;
		}
		
		/// <summary>
		/// Returns 0 when the folder is unknown or the scalar is not an int.
		/// </summary>
		public int GetIndexFolderId(string URL)
		{
			string hash = CalcSha1(URL);
			
			object obj = null;
			
			readWriteLockIndexing.ReadLock(delegate()
			{
				obj = ExecuteScalar("p2c_Get_Index_FolderId", command => command.Parameters.Add("@Hash", FbDbType.Char, 40).Value = hash);
			});
			
			if (obj is int)
			{
				return (int)obj;
			}
			return 0;
		}
		
		/// <summary>
		/// Collects every resource in the group into a list. timeConvertor is passed so each row's
		/// times are converted as in the other readers.
		/// </summary>
		public List<IndexResultData> SelectByGroup(int groupId)
		{
			List<IndexResultData> res = new List<IndexResultData>();

			ExecuteReader("p2c_Select_By_Group",
			              command => command.Parameters.Add("@Group_Id", FbDbType.Integer).Value = groupId,
			              delegate(DbDataReader reader)
			              {
			              	while (reader.Read())
			              	{
			              		res.Add(new IndexResultData(reader,timeConvertor));
			              	}
			              });
			return res;
		}

		/// <summary>
		/// Keeps the last row read; returns null when the folder id and URL name match nothing.
		/// </summary>
		public IndexResultData GetIndexResultData(int folderResultId, string UrlName)
		{
			IndexResultData indexResult = null;
			
			readWriteLockIndexing.ReadLock(delegate()
			{
				ExecuteReader("p2c_GetIndexResultData",
				              command =>
			              	{
			              		command.Parameters.Add("@Id", FbDbType.Integer).Value = folderResultId;
			              		command.Parameters.Add("@URLName", FbDbType.VarChar, 256).Value = UrlName;
			              	},
			              delegate(DbDataReader reader)
			              {
			              	while (reader.Read())
			              	{
			              		indexResult = new IndexResultData(reader,timeConvertor);
			              	}
			              });
			});
			
			return indexResult;
		}
		
		/// <summary>
		/// Streams each row to del inside the read lock, so the lock stays held until the callback
		/// has handled the last row.
		/// </summary>
		public void SelectByGroup(int groupId, ResultDataDelegate del)
		{
			readWriteLockIndexing.ReadLock(delegate()
			{
				ExecuteReader("p2c_Select_By_Group",
								command => command.Parameters.Add("@Group_Id", FbDbType.Integer).Value = groupId,
								delegate(DbDataReader reader)
								{
				                	while (reader.Read())
				                	{
				                		del.Invoke(new IndexResultData(reader, timeConvertor));
				                	}
				                });				
			});
		}
		
		/// <summary>
		/// Passes every stored malware scan result to del as a MalwareScanResult, holding the read
		/// lock for the whole pass.
		/// </summary>
		public void ProcessAllMalwareScanResults(ResultDataDelegate del)
		{
			readWriteLockIndexing.ReadLock(delegate()
			{
				ExecuteReader("p2c_GetAllMalwareScanResults",
								command => { },
								delegate(DbDataReader reader)
								{
				                	while (reader.Read())
				                	{
				                		del.Invoke(new MalwareScanResult(reader, timeConvertor));
				                	}
				                });
			});
		}

		/// <summary>
		/// Returns -1 when the scalar is not an int.
		/// </summary>
		public int SelectCountByGroup(int groupId)
		{
			int res = -1;
			readWriteLockIndexing.ReadLock(delegate()
			{
				object retVal = ExecuteScalar("p2c_Select_Count_By_Group",
				              command => command.Parameters.Add("@Group_Id", FbDbType.Integer).Value = groupId);
				if (retVal is int)
				{
					res = (int) retVal;
				}
			});
			
			return res;
		}
		
		/// <summary>
		/// Count goes through Convert.ToInt32, so a 32-bit or a 64-bit count both work; Group_Id is
		/// cast directly.
		/// </summary>
		public List<GroupCount> SelectGroupsCounts()
		{
			List<GroupCount> res = new List<GroupCount>();
			
			readWriteLockIndexing.ReadLock(delegate()
			{
				ExecuteReader("p2c_Select_Groups_Counts", null, 
				              delegate(DbDataReader reader)
				              {
				              	while (reader.Read())
				              	{
				              		GroupCount count = new GroupCount();
				              		count.GroupId = (int)reader["Group_Id"];
				              		count.Count = Convert.ToInt32(reader["Count"]);
				              		res.Add(count);
				              	}
				              });
				
			});
			
			return res;
		}

		/// <summary>
		/// Hashes the UTF-16 little-endian bytes of the string (Encoding.Unicode) and returns 40
		/// uppercase hex characters, two per byte. Folder, URL and procedure-body lookups all use
		/// this key, so changing the encoding or the letter case would stop stored hashes from
		/// matching.
		/// </summary>
		private string CalcSha1(string s)
		{
			byte[] bytesToEncrypt = null;
			using (SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider())
			{
				bytesToEncrypt = sha1.ComputeHash(Encoding.Unicode.GetBytes(s));
			}

			StringBuilder sb = new StringBuilder();
			foreach (byte b in bytesToEncrypt)
			{
				sb.Append(b.ToString("x2").ToUpper());
			}
			return sb.ToString();
		}

		public int AddIndexFolder(int evidenceId, IndexFolder indexFolderData, FeatureType featuresForTree)
		{
			string URL = indexFolderData.URL;
			string Name = indexFolderData.Name;
			
			string hash = CalcSha1(URL);
			string parentHash = null;
			int last = URL.LastIndexOf('/');
			if (last != -1)
			{
				string parentURL = URL.Substring(0, last);

				last = parentURL.LastIndexOf('/');
				// last < Length - 1 keeps the '*' test inside the string when the parent URL ends
				// with '/'.
				if ((last != -1) && (last < parentURL.Length - 1) && (parentURL[last + 1] == '*'))
				{
					parentURL = parentURL.Substring(0, last);
				}

				parentHash = CalcSha1(parentURL);
			}

			object returnValue = null;

			readWriteLockIndexing.WriteLock(delegate()
			{
				returnValue = ExecuteScalar("p2c_Add_Index_Folder", 
                     command =>
                     {
						command.Parameters.Add("@Evidence_Id", FbDbType.Integer).Value = evidenceId;
						command.Parameters.Add("@Hash", FbDbType.Char, 40).Value = hash;
						command.Parameters.Add("@URL", FbDbType.Text).Value = URL;
						command.Parameters.Add("@Name", FbDbType.VarChar, 256).Value = CutString(Name, 256);
						command.Parameters.Add("@ParentHash", FbDbType.Char, 40).Value = parentHash;
						// Folder data is turned into a byte buffer only when present; otherwise
						// NULL is bound.
						command.Parameters.Add("@FodlerData", FbDbType.Binary).Value = indexFolderData.folderData == null ? null : indexFolderData.folderData.LoadDataIntoBuffer();
						command.Parameters.Add("FeaturesForTree", FbDbType.Integer).Value = (int)featuresForTree;
				    }
		    );
			});
			
			if (returnValue is int)
			{
				return (int)returnValue;
			}
			else
			{
				return -1;
			}
		}

		/// <summary>
		/// Under one write lock, it first clears the tree feature for each FeatureType value and
		/// then deletes the folder once per value, so all clears run before any delete. The enum
		/// values are read back as int, which works because FeatureType's members unbox to int.
		/// </summary>
		public void DeleteIndexFolder(string URL)
		{
			string hash = CalcSha1(URL);

			readWriteLockIndexing.WriteLock(delegate()
			{
			    Array values = Enum.GetValues(typeof (FeatureType));
                foreach (int feature in values)
                {
                    ExecuteNonQuery("p2c_ClearIndexFolderTreeFeature", delegate(FbCommand command)
                    {
                        command.Parameters.Add("@Hash", FbDbType.Char, 40).Value = hash;
                        command.Parameters.Add("@Feature_Type", FbDbType.Integer).Value = feature;
                    });                    
                }
                foreach (int feature in values)
                {
                    ExecuteNonQuery("p2c_Delete_Index_Folder", delegate(FbCommand command)
                    {
                        command.Parameters.Add("@Hash", FbDbType.Char, 40).Value = hash;
                        command.Parameters.Add("@Feature_Type", FbDbType.Integer).Value = feature;
                    });
                }
			});
		}

		/// <summary>
		/// Rebalances one folder's data for a single feature under the write lock, with the folder
		/// found by URL hash.
		/// </summary>
		public void RebalanceIndexCP(string URL, FeatureType feature)
		{
			string hash = CalcSha1(URL);

			readWriteLockIndexing.WriteLock(delegate()
				{
					ExecuteNonQuery("p2c_Rebalance_IndexCP", delegate(FbCommand command)
						{
							command.Parameters.Add("@Hash", FbDbType.Char, 40).Value = hash;
							command.Parameters.Add("@Feature_Type", FbDbType.Integer).Value = feature;
						});
				});
		}

		/// <summary>
		/// Groups rows by folder hash: the first row for a hash creates its list and later rows
		/// append to it. A folder indexed for features 1 and 4 therefore maps to [1, 4], in row
		/// order.
		/// </summary>
		public Dictionary<string, List<int>> SelectIndexedFoldersHashes(int evidenceId)
		{
			Dictionary<string, List<int>> hashes = new Dictionary<string, List<int>>();

			readWriteLockIndexing.ReadLock(delegate()
				{
					ExecuteReader("p2c_Get_Indexed_Folders",
					              command => command.Parameters.Add("@Evidence_Id", FbDbType.Integer).Value = evidenceId,
					              delegate(DbDataReader reader)
						              {
							              while (reader.Read())
							              {
							              	string hash = (string)reader["Hash"];
											int feature = (int)reader["Feature_Type"];
											List<int> features = new List<int>();
											if (!hashes.TryGetValue(hash, out features))
											{
												hashes.Add(hash, new List<int>() { feature });
											}
											else
											{
												features.Add(feature);
											}
							              }	
					              });
				});

			return hashes;
		}
		
		#region IndexReport
		
        /// <summary>
        /// Allows group 0 but no negative group ids, while folder and resource ids must be at least
        /// 1. It runs before any SQL is built, so a bad id reaches neither the generated procedure
        /// text nor the temp table.
        /// </summary>
        public static void CheckIndexReportParams(IndexReportParams param)
        {
            if (param.Groups != null)
            {
                foreach (int groupId in param.Groups)
                {
                    if (groupId < 0)
                    {
                        throw new ArgumentException("Group id must be non-negative");
                    }
                }
            }
            if (param.FolderIdsToFilter != null)
            {
                foreach (int folderId in param.FolderIdsToFilter)
                {
                    if (folderId <= 0)
                    {
                        throw new ArgumentException("Folder id must be greater then zero");
                    }
                }
            }
            if (param.ResourceIdsToFilter != null)
            {
                foreach (int resourceId in param.ResourceIdsToFilter)
                {
                	if (resourceId <= 0)
                	{
                		throw new ArgumentException("Resource id must be greater then zero");
                	}
                }
            }
        }        
		
		/// <summary>
		/// Builds the temp folder table and the report procedure under the write lock, since both
		/// may create catalog objects. It then runs the procedure under the read lock and streams
		/// each row to del. Reports whose generated text is identical reuse the cached procedure
		/// even when parameter values such as date bounds differ.
		/// </summary>
		public void IndexReport(IndexReportParams param, ResultDataDelegate del)
		{
			List<FbParameter> inputParams = new List<FbParameter>();
			
            CheckIndexReportParams(param);            
            
        	string procName = string.Empty;
        	readWriteLockIndexing.WriteLock(delegate()
			{
        		string tableName = FillTempFolderIdsTable(param);
				string proc = BuildIndexReportProc(param, inputParams, tableName);
				procName = CreateStoredProc(StoredProcType.Query, proc);
			});
			readWriteLockIndexing.ReadLock(delegate()
            {
        		ExecuteReader(procName, 
							command =>
							{
								foreach (FbParameter parameter in inputParams)
								{
									command.Parameters.Add(parameter);
								}
							},
							delegate(DbDataReader reader)
							{
            					while (reader.Read())
            					{
            						del.Invoke(new IndexResultData(reader, timeConvertor));
            					}
							});
            });
		}
		#endregion
		
		/// <summary>
		/// Drops duplicate URLs with List.Contains, a linear scan per row, and keeps the order in
		/// which they were first seen. The evidence id is formatted into the SQL text.
		/// </summary>
		public List<string> SelectIndexCheckpointURLs(int evidenceId)
		{
			List<string> URLs = new List<string>();
			readWriteLockIndexing.ReadLock(delegate()
                {
                    ExecuteReader(string.Format("SELECT F.\"URL\" FROM \"p2c_Index_Folders\" F INNER JOIN \"p2c_Index_Checkpoints\" C ON F.\"Id\" = C.\"Folder_Id\" "
                        + "WHERE F.\"Evidence_Id\" = '{0}'",
                                                evidenceId),
                                  delegate(DbDataReader reader)
                                      {
                                          while (reader.Read())
                                          {
                                              string URL = (string)reader["URL"];
                                              if (!URLs.Contains(URL))
                                              {
                                                  URLs.Add(URL);
                                              }
                                          }
                                      });
                });
			return URLs;
		}

        /// <summary>
        /// Each id is parsed to int and printed back before being joined into the IN list, so only
        /// integer text enters the statement. A non-numeric id throws FormatException before any
        /// query runs.
        /// </summary>
        public List<string> GetUrlsByBookmarkIDs(List<string> IDs)
        {
            List<string> urls = new List<string>();
            List<string> safeIDs = new List<string>();
            foreach (string id in IDs)
            {
                safeIDs.Add(int.Parse(id.Trim()).ToString());
            }
            readWriteLockIndexing.ReadLock(delegate()
            {
                ExecuteReader(string.Format("SELECT * FROM \"p2c_Index_Resources\" WHERE \"Id\" IN ({0})", string.Join(",", safeIDs.ToArray())),
                    delegate(DbDataReader reader)
                    {
                        while (reader.Read())
                        {
                            urls.Add((string)reader["URL"]);
                        }
                    }
                );
            });
            return urls;
        }

		/// <summary>
		/// A NULL result means the URL is not a content analysis node for that feature; any
		/// positive count means it is.
		/// </summary>
		public bool IsContentAnalysisNode(string URL, FeatureType feature)
		{
			string hash = CalcSha1(URL);

			object returnValue = DBNull.Value;
			readWriteLockIndexing.ReadLock(delegate()
				{
					returnValue = ExecuteScalar("p2c_IsContentAnalysisNode",
							command =>
								{
									command.Parameters.Add("@Hash", FbDbType.Char, 40).Value = hash;
									command.Parameters.Add("@FeatureType", FbDbType.Integer).Value = (int)feature;
								}
					);
				});
			if (returnValue is DBNull)
			{
				return false;
			}

			return (int)returnValue > 0;
		}
        
		/// <summary>
		/// NULL maps to no features (0). Otherwise the boxed value is unboxed as FeatureType, which
		/// works when it is boxed as the enum's underlying type.
		/// </summary>
		public FeatureType GetFeaturesForTree(string URL)
		{
			string hash = CalcSha1(URL);

			object returnValue = DBNull.Value;
			readWriteLockIndexing.ReadLock(delegate()
            {
                returnValue = ExecuteScalar("p2c_GetFeaturesForTree",
                                            command => command.Parameters.Add("@Hash", FbDbType.Char, 40).Value = hash
                   );
            });
			if (returnValue is DBNull)
			{
				return 0;
			}
			return (FeatureType)returnValue;
		}
		
        /// <summary>
        /// True only when the scalar is an int greater than zero.
        /// </summary>
        public bool IsIndexCheckpoint(string URL)
        {
            string hash = CalcSha1(URL);
            object count = null;
            readWriteLockIndexing.ReadLock(delegate()
                {
                    count = ExecuteScalar("p2c_Is_Checkpoint",
                                          command => command.Parameters.Add("@Hash", FbDbType.Char, 40).Value = hash
                                 );
                });
            return count is int && (int)count > 0;
        }
        
        /// <summary>
        /// Marks the folder with this URL hash as a checkpoint for the given feature, under the
        /// write lock.
        /// </summary>
        public void AddIndexCheckpoint(string URL, FeatureType featureType)
        {
            string hash = CalcSha1(URL);
            readWriteLockIndexing.WriteLock(delegate()
                {
                    ExecuteNonQuery("p2c_Add_Index_Checkpoint", command =>
                    {
                        command.Parameters.Add("@Hash", FbDbType.Char, 40).Value = hash;
                        command.Parameters.Add("@Feature_Type_Input", FbDbType.Integer).Value = (int)featureType;
                    }
                                );
                });
        }
		
		/// <summary>
		/// Replaces the stored folder data, binding NULL when there is none, just as AddIndexFolder
		/// does.
		/// </summary>
		public void UpdateFolderData(string URL, IndexFolder indexFolder)
		{
			string hash = CalcSha1(URL);

			readWriteLockIndexing.WriteLock(delegate()
				{
					ExecuteNonQuery("p2c_Update_Folder_Data", command =>
					{
						command.Parameters.Add("@Hash", FbDbType.Char, 40).Value = hash;
						command.Parameters.Add("@FodlerData", FbDbType.Binary).Value = indexFolder.folderData == null ? null : indexFolder.folderData.LoadDataIntoBuffer();
					}
								);
				});
		}
		
		/// <summary>
		/// Returns early when no feature bits are set, so an empty update computes no hash and
		/// takes no lock.
		/// </summary>
		public void UpdateFeaturesByURL(string url, FeatureType features)
		{
			if (features == 0)
				return;
			string hash = CalcSha1(url);

			readWriteLockIndexing.WriteLock(delegate()
				{
					ExecuteNonQuery("p2c_Update_Features_By_URL", command =>
						{
							command.Parameters.Add("@Hash", FbDbType.Char, 40).Value = hash;
                            command.Parameters.Add("@Features", FbDbType.Integer).Value = (int)features;
						}
					);
				});
		}

		/// <summary>
		/// sumHash becomes a Guid, whose constructor needs exactly 16 bytes; any other length
		/// throws ArgumentException before the query runs. The row is keyed by the URL hash and
		/// mount point.
		/// </summary>
		public void AddConvertedText(string url, int mountPointID, string language, byte[] sumHash, byte[] data)
		{
			string urlHash = CalcSha1(url);
			ExecuteNonQuery("p2c_AddConvertedText", command =>
			{
				command.Parameters.Add("@Hash", FbDbType.Char, 40).Value = urlHash;
				command.Parameters.Add("@MountPointID", FbDbType.Integer).Value = mountPointID;
				command.Parameters.Add("@Language", FbDbType.VarChar, 20).Value = language;
				command.Parameters.Add("@SumHash", FbDbType.Guid).Value = new Guid(sumHash);
				command.Parameters.Add("@Data", FbDbType.Binary).Value = data;
			});
		}
		
		/// <summary>
		/// Keeps the last row read; returns null when the URL has no text in that language.
		/// </summary>
		public EncryptedConvertedText GetConvertedText(string URL, string language)
		{
			EncryptedConvertedText result = null;
			string urlHash = CalcSha1(URL);
			ExecuteReader("p2c_GetConvertedText",
			              command =>
			              	{
			              		command.Parameters.Add("@Hash", FbDbType.Char, 40).Value = urlHash;
			              		command.Parameters.Add("@Language", FbDbType.Char, 10).Value = language;
			              	},
			              
			              delegate(DbDataReader reader)
			              {
			              	while (reader.Read())
			              	{
			              		EncryptedConvertedText localResult = new EncryptedConvertedText(reader);
			              		result = localResult;
			              	}
			              });
			return result;
		}
		
		/// <summary>
		/// Returns null when the stored language is NULL.
		/// </summary>
		public string GetLanguageConvertedText(string url)
		{
			string urlHash = CalcSha1(url);
			object result = ExecuteScalar("p2c_GetLanguageConvertedText",
			              command =>
			              	{
			              		command.Parameters.Add("@Hash", FbDbType.Char, 40).Value = urlHash;
			              	});
			
			if (result is DBNull)
				return null;
			else
				return (string) result;
		}
		
		/// <summary>
		/// Returns 0 when no id comes back; the id is what UpdateConvertedText takes.
		/// </summary>
		public int GetIdConvertedText(string url)
		{
			string urlHash = CalcSha1(url);
			object result = ExecuteScalar("p2c_GetIdConvertedText",
			              command =>
			              	{
			              		command.Parameters.Add("@Hash", FbDbType.Char, 40).Value = urlHash;
			              	});
			
			if (result is DBNull)
				return 0;
			else
				return (int) result;
		}
		
		/// <summary>
		/// Same 16-byte rule for sumHash as AddConvertedText.
		/// </summary>
		public void UpdateConvertedText(int id, string language, byte[] sumHash, byte[] data)
		{
			ExecuteNonQuery("p2c_UpdateConvertedText", command =>
			{
				command.Parameters.Add("@Id", FbDbType.Integer).Value = id;
				command.Parameters.Add("@Language", FbDbType.VarChar).Value = language;
				command.Parameters.Add("@SumHash", FbDbType.Guid).Value = new Guid(sumHash);
				command.Parameters.Add("@Data", FbDbType.Binary).Value = data;
			});
		}

		/// <summary>
		/// Returns every resource stored under the folder with this URL hash.
		/// </summary>
		public List<IndexResultData> SelectByFolder(string URL)
		{
			List<IndexResultData> results = new List<IndexResultData>();
			string hash = CalcSha1(URL);
			readWriteLockIndexing.ReadLock(delegate()
				{
					ExecuteReader("p2c_Select_By_Folder", command => command.Parameters.Add("@Hash", FbDbType.Char, 40).Value = hash,
								  delegate(DbDataReader reader)
									  {
										  while (reader.Read())
										  {
											  IndexResultData result = new IndexResultData(reader,timeConvertor);
											  results.Add(result);
										  }
									  });
				});

			return results;
		}
		
		/// <summary>
		/// Pages through index MD5 rows starting at StartId, asking for at most Count rows. The
		/// callback can set its ref flag to false to stop, and the row that stopped the loop is not
		/// counted. With five rows and a stop on the third, the return is 2.
		/// </summary>
		public int GetIndexMD5(GetIndexMD5Delegate del, int StartId, int Count)
		{
			int counter = 0;
			ExecuteReader("p2c_GetIndexMD5", 
			              command => 
			              	{
			              		command.Parameters.Add("@StartId", FbDbType.Integer).Value = StartId;
			              		command.Parameters.Add("@Count", FbDbType.Integer).Value = Count;
			              	},
					      delegate(DbDataReader reader)
					      {
					      	while (reader.Read())
					      	{
					      		bool b = true;
					      		del.Invoke(new IndexMd5(reader), ref b);
					      		if (!b)
					      		{
					      			break;
					      		}
					      		
					      		counter++;
					      	}
					      });
			return counter;
		}
		
		/// <summary>
		/// Returns -1 when the link is NULL; the URL name is truncated as it was when stored.
		/// </summary>
		public int GetExternalLink(int folderId, string urlName)
		{
			object obj = DBNull.Value;
			readWriteLockIndexing.ReadLock(delegate()
			{
				obj = ExecuteScalar("p2c_Get_External_Link",
				              command =>
				              	{
                                command.Parameters.Add("@Id", FbDbType.Integer).Value = folderId;
				              		command.Parameters.Add("@URLName", FbDbType.VarChar, 256).Value = CutString(urlName, 256);
				              	}
				              );
			});
			
			if(obj is DBNull)
			{
				return -1;
			}
			return (int)obj;
		}
		
		/// <summary>
		/// Sets the link on an MD5 row chosen by id.
		/// </summary>
		public void AddExternalLink(int md5Id, int externalLink)
		{
			ExecuteNonQuery("p2c_AddExternalLink", command =>
			{
				command.Parameters.Add("@Id", FbDbType.Integer).Value = md5Id;
				command.Parameters.Add("@ExternalLink", FbDbType.Integer).Value = externalLink;
			});
		}

		/// <summary>
		/// Chooses the row by MD5 text instead, uppercased before binding.
		/// </summary>
		public void AddExternalLink(string Md5, int externalLink)
		{
			ExecuteNonQuery("p2c_AddExternalLink2", command =>
			{
				command.Parameters.Add("@Value", FbDbType.Char, 32).Value = Md5.ToUpper();
				command.Parameters.Add("@ExternalLink", FbDbType.Integer).Value = externalLink;
			});
		}
		
		/// <summary>
		/// With fullReset, the reset mask is NULL; otherwise the new link value itself is sent as
		/// the mask.
		/// </summary>
		public void UpdateExternalLink(int md5Id, int externalLink, bool fullReset)
		{
			ExecuteNonQuery("p2c_UpdateExternalLink", command =>
			{
				command.Parameters.Add("@Id", FbDbType.Integer).Value = md5Id;
				command.Parameters.Add("@ExternalLink", FbDbType.Integer).Value = externalLink;
				command.Parameters.Add("@ResetMask", FbDbType.Integer).Value = fullReset ? null : (object)externalLink;
			});
		}
		
		/// <summary>
		/// Passes a single number to p2c_ResetExternalLink.
		/// </summary>
		public void ResetExternalLink(int number)
		{
			ExecuteNonQuery("p2c_ResetExternalLink", command =>
			{
				command.Parameters.Add("@Number", FbDbType.Integer).Value = number;
			});
		}
		
		/// <summary>
		/// Returns 0 when the result is NULL.
		/// </summary>
		public int LastIndexMD5Id()
		{
			object obj = ExecuteScalar("p2c_LastIndexMD5Id", null);
			if(obj is DBNull)
			{
				return 0;
			}
			return (int)obj;
		}
		
		/// <summary>
		/// Convert.ToInt32 accepts whatever integer type COUNT returns.
		/// </summary>
		public int GetBookmarkCount()
		{
			object obj = DBNull.Value;
			obj = ExecuteScalar("SELECT COUNT(*) FROM \"p2c_Bookmarks\"");
			
			if(obj is DBNull)
			{
				return 0;
			}
			return Convert.ToInt32(obj);
		}
		
		/// <summary>
		/// Same conversion as GetBookmarkCount.
		/// </summary>
		public int GetBookmarkFolderCount()
		{
			object obj = DBNull.Value;
			obj = ExecuteScalar("SELECT COUNT(*) FROM \"p2c_BookmarkFolders\"");
			
			if(obj is DBNull)
			{
				return 0;
			}
			return Convert.ToInt32(obj);
		}
		
		#region Attached data

		/// <summary>
		/// Stores a binary blob for a mount point and returns its new id, cast directly.
		/// </summary>
		public int AddBinaryData(int mountPointID, byte[] data)
		{
			object result = ExecuteScalar("p2c_AddBinaryData", 
			                              command =>
			              	{
			              		command.Parameters.Add("@MountPointID", FbDbType.Integer).Value = mountPointID;
			              		command.Parameters.Add("@Data", FbDbType.Binary).Value = data;
			              	});
			return (int) result;
		}
		
		
		public void UpdateBinaryData(int dataId, byte[] newValue)
		{
			ExecuteNonQuery("p2c_UpdateBinaryData",
			                command =>
			              	{
			              		command.Parameters.Add("@Id", FbDbType.Integer).Value = dataId;
			              		command.Parameters.Add("@Data", FbDbType.Binary).Value = newValue;
			              	});
		}
		
		/// <summary>
		/// Returns null when the stored data is NULL.
		/// </summary>
		public byte[] GetBinaryData(int id)
		{
			object result = ExecuteScalar("p2c_GetBinaryData",
			              command =>
			              	{
			              		command.Parameters.Add("@Id", FbDbType.Integer).Value = id;
			              	});
			
			if (result is DBNull)
				return null;
			else
				return (byte[])result;
		}
		
		/// <summary>
		/// Removes every binary stored for one mount point.
		/// </summary>
		public void DeleteBinariesForMountPoint(int mountPointID)
		{
			ExecuteNonQuery("p2c_RemoveBinariesForMountPoint",
			                command =>
			                	{
			                		command.Parameters.Add("@MountPointID", FbDbType.Integer).Value = mountPointID;
			                	});
		}
		
		public void RemoveBinary(int id)
		{
			ExecuteNonQuery("p2c_RemoveBinary",
							command =>
								{
									command.Parameters.Add("@Id", FbDbType.Integer).Value = id;
								});
		}
		
		#endregion
		
		#region Attached hashes
		
		/// <summary>
		/// The procedure takes no parameters, so the init delegate is empty.
		/// </summary>
		public List<AttachedHash> GetAttachedHashes()
		{
			List<AttachedHash> result = new List<AttachedHash>();
			ExecuteReader("p2c_Get_Attached_Hashes", 
			              command => {},
			              
			              delegate(DbDataReader reader)
			              {
			              	while (reader.Read())
			              	{
			              		result.Add(new AttachedHash(reader));
			              	}
			              });
			return result;
		}
		
		/// <summary>
		/// Resets one attached hash chosen by id.
		/// </summary>
		public void ResetAttachedHash(int id)
		{
			ExecuteNonQuery("p2c_Reset_Attached_Hash", command => 
			                command.Parameters.Add("@Id", FbDbType.Integer).Value = id); 
		}
		
		public int AddAttachedHash(AttachedHash hash)
		{
			return AddAttachedHash(hash, null);
		}

		/// <summary>
		/// A given transaction also supplies the connection, as elsewhere; the new id is cast
		/// directly from the scalar.
		/// </summary>
		private int AddAttachedHash(AttachedHash hash, FbTransaction transaction)
		{
			return (int)ExecuteScalar("p2c_Add_Attached_Hash", delegate(FbCommand command)
			                      	{
			                      		command.Transaction = transaction;
			                      		if (transaction != null)
			                      		{
			                      			command.Connection = transaction.Connection;
			                      		}
			                      		command.Parameters.Add("@Path", FbDbType.VarChar, 256).Value = hash.Path;
			                      		command.Parameters.Add("@Guid", FbDbType.VarChar, 256).Value = hash.Guid;
			                      		command.Parameters.Add("@LastModified", FbDbType.VarChar, 256).Value = hash.LastModified;
			                      	});
		}
		
		/// <summary>
		/// Rewrites path, GUID and last-modified for the row with hash.Id.
		/// </summary>
		public void UpdateAttachedHash(AttachedHash hash)
		{
			ExecuteNonQuery("p2c_Update_Attached_Hash", 
			                command =>
			              	{
			              		command.Parameters.Add("@Id", FbDbType.Integer).Value = hash.Id;
			              		command.Parameters.Add("@Path", FbDbType.VarChar, 256).Value = hash.Path;
			              		command.Parameters.Add("@Guid", FbDbType.VarChar, 256).Value = hash.Guid;
			              		command.Parameters.Add("@LastModified", FbDbType.VarChar, 256).Value = hash.LastModified;
			              	});
		}

		/// <summary>
		/// Stores a new GUID and last-modified value for one attached hash.
		/// </summary>
		public void MakeValidAttachedHash(int id, string guid, string lastModified)
		{
			ExecuteNonQuery("p2c_MakeValid_Attached_Hash", 
			                command =>
			              	{
			              		command.Parameters.Add("@Id", FbDbType.Integer).Value = id;
			              		command.Parameters.Add("@Guid", FbDbType.VarChar, 256).Value = guid;
			              		command.Parameters.Add("@LastModified", FbDbType.VarChar, 256).Value = lastModified;
			              	});
		}
		
		#endregion
		
		/// <summary>
		/// The path is sent as UTF-16 bytes in a binary parameter rather than as text, so non-ASCII
		/// characters reach the procedure unchanged. Returns the result when it is a long,
		/// otherwise 0.
		/// </summary>
		public long ExportFromNIST(string path, long pos, int progressIntervalMs)
		{
			object result = ExecuteScalar("p2c_ExportFromNIST", 
			                              command =>
			              	{
			              		byte[] pathEncoded = Encoding.Unicode.GetBytes(path);
			              		command.Parameters.Add("@Path", FbDbType.Binary).Value = pathEncoded;
			              		command.Parameters.Add("@Position", FbDbType.BigInt).Value = pos;
			              		command.Parameters.Add("@ProgressIntervalMs", FbDbType.Integer).Value = progressIntervalMs;
			              	});
			if (result is long)
				return (long) result;
			
			return 0;
		}
		
		#region Log
		
		/// <summary>
		/// The log text is passed as raw bytes in a binary parameter.
		/// </summary>
		public void AddLogRecord(DateTime date, string category, byte[] text)
		{
			ExecuteNonQuery("p2c_AddLogRecord",
			                command =>
			              	{
			              		command.Parameters.Add("@Date", FbDbType.TimeStamp).Value = date;
			              		command.Parameters.Add("@Category", FbDbType.VarChar, 100).Value = category;
			              		command.Parameters.Add("@Text", FbDbType.Binary).Value = text;
			              	});
		}
		
		public void GetLogCategories(ResultDataDelegate del)
		{
			ExecuteReader("SELECT * FROM \"p2c_Log_Categories\"",
			              delegate(DbDataReader reader)
			              {
			              	while (reader.Read())
			              	{
			              		del.Invoke(new LogCategory(reader));
			              	}
			              });
		}
		
		/// <summary>
		/// Passes null for the category and both dates.
		/// </summary>
		public void GetLogs(ResultDataDelegate del)
		{
			GetLogs(null, null, null, del);
		}
		
		public void GetLogs(int? categoryId, DateTime? Date1, DateTime? Date2, ResultDataDelegate del)
		{
			ExecuteReader("p2c_GetLogs", 
			              command =>
			              	{
			              		// Nullable filters are bound as given, so a missing filter reaches
			              		// the procedure as a null value.
			              		command.Parameters.Add("@CategoryId", FbDbType.Integer).Value = categoryId;
			              		command.Parameters.Add("@Date1", FbDbType.TimeStamp).Value = Date1;
			              		command.Parameters.Add("@Date2", FbDbType.TimeStamp).Value = Date2;
			              	},
			              
			              delegate(DbDataReader reader)
			              {
			              	while (reader.Read())
			              	{
			              		del.Invoke(new LogRecord(reader));
			              	}
			              });
		}
		
		#endregion
		
		#region Malware scan results
		
		/// <summary>
		/// Encodes each scan result as one character offset from '0', so [1, 0, 2] becomes "102"
		/// and is cut to 32 characters. A value of 10 becomes ':'. GetMalwareScanResults reverses
		/// this by subtracting '0'.
		/// </summary>
		public int AddMalwareScanResults(IndexResultData indexResult)
		{
			object returnValue = null;

			readWriteLockIndexing.WriteLock(delegate()
			{
				returnValue = ExecuteScalar("p2c_AddMalwareScanResults", 
											command =>
											{
												command.Parameters.Add("@Folder_Id", FbDbType.Integer).Value = indexResult.FolderId;
												command.Parameters.Add("@URLName", FbDbType.VarChar, 256).Value = CutString(indexResult.URLName, 256);
                        
                        						command.Parameters.Add("@MalwareSuspicious", FbDbType.Integer).Value = indexResult.MalwareSuspicious;
                        						string performed = "";
                        						foreach (int yara in indexResult.MalwareScanResults)
                        						{
                        							performed += (char)( '0' + yara );
                        						}
                        						command.Parameters.Add("@MalwareScanResults", FbDbType.VarChar, 32).Value = CutString(performed, 32);
                        
                        						command.Parameters.Add("@Path", FbDbType.VarChar, 256).Value = CutString(indexResult.Path, 256);
						}
						);
			});
            
			return 0;
		}
		
		/// <summary>
		/// Decodes the string from AddMalwareScanResults, so "102" comes back as [1, 0, 2]. With no
		/// row, the outputs are 0 and an empty list. Locals are used because out parameters cannot
		/// be used inside the anonymous method.
		/// </summary>
		public void GetMalwareScanResults(int folderId, string urlName, out int malwareSuspicious, out List<int> malwareScanResults )
		{
			int malwareSuspiciousRes = 0;
			List<int> malwareScanResultsRes = new List<int>();
			
			readWriteLockIndexing.ReadLock(delegate()
			{
				ExecuteReader("p2c_GetMalwareScanResults",
				              command =>
			              	{
			              		command.Parameters.Add("@Folder_Id", FbDbType.Integer).Value = folderId;
			              		command.Parameters.Add("@URLName", FbDbType.VarChar, 256).Value = CutString(urlName, 256);
							  },             
							delegate(DbDataReader reader)
							{
								if (reader.Read())
					            {
									malwareSuspiciousRes = (int) reader["MalwareSuspicious"];
									char[] performed = ((string)reader["MalwareScanResults"]).ToCharArray();
									for (int i = 0; i < performed.Length; i++)
					                {
					                	malwareScanResultsRes.Add(performed[i] - '0');
					                }
					            }
							});
			});
			
			malwareSuspicious = malwareSuspiciousRes;
			malwareScanResults = malwareScanResultsRes;
		}

		/// <summary>
		/// Returns the first column of each row as int. It uses the same split procedure that
		/// parses the space-separated lists built by AddIntListParamForSplit.
		/// </summary>
		public List<int> Utils_Split_Str_To_Numbers(string str)
		{
			List<int> result = new List<int>();
			ExecuteReader("select * from p2c_Utils_Split_Str_To_Numbers(?)",
			              command =>
			              	{
			              		command.Parameters.Add("@Str", FbDbType.VarChar).Value = str;
			              	},
			              delegate(DbDataReader reader)
			              {
			              	while (reader.Read())
			              	{
			              		result.Add( (int) reader[0]);
			              	}
			              });
			
			return result;
		}
		
		#endregion
		
		/// <summary>
		/// Disposes the cached table keepers before calling the base Dispose.
		/// </summary>
		public override void Dispose()
		{
			DisposeTableInfoKeepers();
			base.Dispose();
		}
		
		#region Technical stuff - utils
		
		/// <summary>
		/// Resolves the name under the Scripts folder, so "ProcTemplateIndexReport" becomes
		/// P2CDatabase.Scripts.ProcTemplateIndexReport.sql. Text is decoded as ASCII, so any
		/// non-ASCII byte becomes '?'.
		/// </summary>
		private static string LoadSqlScriptFromResources(string fileName)
		{
			using (Stream stream = typeof(DataProvider).Assembly.GetManifestResourceStream(
                                               "P2CDatabase.Scripts." + fileName + ".sql"))
			{
				if (stream == null)
				{
					throw new ArgumentException("Could not load from manifest " + fileName);
				}

				using (TextReader reader = new StreamReader(stream, Encoding.ASCII))
				{
					return reader.ReadToEnd();
				}
			}
		}
		
		/// <summary>
		/// Names are collected first and dropped only after the reader finishes, so the catalog is
		/// not changed while it is being read. Names are lowercased before the prefix test because
		/// CreateStoredProc creates them unquoted, which the catalog keeps in uppercase.
		/// </summary>
		private void DeleteTmpProc()
		{
			List<string> toDrop = new List<string>();
			
			ExecuteReader("SELECT RDB$PROCEDURE_NAME FROM RDB$PROCEDURES", 
			              delegate(DbDataReader reader)
			              {
			              	while(reader.Read())
			              	{
			              		string procName = reader[0].ToString().Trim().ToLower();
			              		if(procName.StartsWith(tmpPrefics))
			              		{
			              			toDrop.Add(procName);
			              		}
			              	}
			              });
			
			foreach (string curDrop in toDrop)
			{
				ExecuteNonQuery("DROP PROCEDURE " + curDrop, true);
			}
		}
		
		/// <summary>
		/// Drops indices and then tables while holding the tableCache lock, so CreateTempTable
		/// cannot register a new table during cleanup.
		/// </summary>
		public void DeleteTempTablesAndIndices()
		{
			lock(tableCache)
			{
				DeleteTempIndices();
				DeleteTempTables();
			}
		}
		
		/// <summary>
		/// Index names are compared as stored, without lowercasing, because they are created quoted
		/// in lowercase; DROP quotes them for the same reason.
		/// </summary>
		private void DeleteTempIndices()
		{
			List<string> toDrop = new List<string>();
			
			ExecuteReader("SELECT RDB$INDEX_NAME FROM RDB$INDICES", 
			              delegate(DbDataReader reader)
			              {
			              	while(reader.Read())
			              	{
			              		string procName = reader[0].ToString().Trim();
			              		if(procName.StartsWith(tmpPrefics))
			              		{
			              			toDrop.Add(procName);
			              		}
			              	}
			              });
			
			foreach (string curDrop in toDrop)
			{
				ExecuteNonQuery(string.Format("DROP INDEX \"{0}\"", curDrop), true);
			}
		}

		/// <summary>
		/// After the drops, the keepers are disposed and the cache emptied, so no cache entry
		/// points at a dropped table.
		/// </summary>
		private void DeleteTempTables()
		{
			lock(tableCache)
			{
				List<string> toDrop = new List<string>();
				
				ExecuteReader("SELECT RDB$RELATION_NAME FROM RDB$RELATIONS", 
				              delegate(DbDataReader reader)
				              {
				              	while(reader.Read())
				              	{
				              		string procName = reader[0].ToString().Trim();
				              		if(procName.StartsWith(tmpPrefics))
				              		{
				              			toDrop.Add(procName);
				              		}
				              	}
				              });
				
				foreach (string curDrop in toDrop)
				{
					ExecuteNonQuery(string.Format("DROP TABLE \"{0}\"", curDrop), true);
				}
				DisposeTableInfoKeepers();
			}
		}
		
		/// <summary>
		/// Disposing a keeper records an ObjectDisposedException as its failure. Clearing the cache
		/// makes the next request with the same key create a new table.
		/// </summary>
		private void DisposeTableInfoKeepers()
		{
			lock(tableCache)
			{
				foreach(TableInfoKeeper tii in tableCache.Values)
				{
					tii.Dispose();
				}
				tableCache.Clear();
			}
		}
		
		/// <summary>
		/// Static and shared by both procedure types. If the first procedure created is a report,
		/// it is p2c_tmp_spq_1, and a fill procedure created next is p2c_tmp_spft_2.
		/// </summary>
		private static int procCacheCounter = 0;

		/// <summary>
		/// Selects the name prefix: Query gives spq_ and FillTable gives spft_; Unknown is
		/// rejected.
		/// </summary>
		private enum StoredProcType
		{
			Unknown,
			Query,
			FillTable
		}
		
		/// <summary>
		/// Caches by the SHA-1 of the body as passed, before #PROCNAME# is replaced, so the same
		/// body always maps to the same procedure even though the final text contains its generated
		/// name. Creation happens inside the lock, so two threads asking for the same body create
		/// the procedure once.
		/// </summary>
		private string CreateStoredProc(StoredProcType spType, string procBody)
		{
			string prefix = null;
			
			switch (spType)
			{
				case StoredProcType.Query:
					prefix = "spq_";
					break;
				case StoredProcType.FillTable:
					prefix = "spft_";
					break;
				default:
					throw new ArgumentException("Unknown temp stored proc type");
			}

			string procBodyHash = CalcSha1(procBody);

			string procName = null;
           
			lock(procCache)
			{
				if(!procCache.TryGetValue(procBodyHash, out procName))
				{
					procCacheCounter++;
					procName = (tmpPrefics + prefix + procCacheCounter);
				
					StringBuilder sb = new StringBuilder();
					sb.Append("CREATE PROCEDURE ");
					sb.AppendLine(procName);
					
					// The #PROCNAME# marker lets a body refer to its own generated name.
					if(procBody.IndexOf("#PROCNAME#") != -1)
					{
						procBody = procBody.Replace("#PROCNAME#", procName);
					}
					
					sb.AppendLine(procBody);
					
					ExecuteNonQuery(sb.ToString(), false);
					procCache.Add(procBodyHash, procName);
				}
			}

			return procName;
		}
		
		/// <summary>
		/// Numbers temp tables; the first is p2c_tmp_fids_1.
		/// </summary>
		private static int tableCacheCounter = 0;

		private enum TempTableType
		{
			Unknown,
			FolderIds
		}
		
		
		/// <summary>
		/// Invoked once, only for a newly created table, to fill it and then signal its keeper.
		/// </summary>
		private delegate void FillTableCallbackDelegate(TableInfoKeeper tableKeeper);
		
		/// <summary>
		/// Lets threads that find a table in the cache wait until the creating thread has filled
		/// it. The creator signals through QuerryFinished in a finally block, which releases every
		/// WaitForInit. A failure is left in QueryFailedException for the waiters to rethrow.
		/// </summary>
		public class TableInfoKeeper : IDisposable
		{
			public readonly string TableName;
			public TableInfoKeeper(string tableName)
			{
				TableName = tableName;
			}

			private Exception queryFailedException = null;

			public Exception QueryFailedException
			{
				get
				{
					return queryFailedException;
				}
				set
				{
					queryFailedException = value;
				}
			}			
			
			/// <summary>
			/// A manual-reset event stays signalled once set, so later waiters pass straight
			/// through.
			/// </summary>
			private ManualResetEvent waitInitEvent = new ManualResetEvent(false);
			
			public void QuerryFinished()
			{
				waitInitEvent.Set();
			}

			public void WaitForInit()
			{
				waitInitEvent.WaitOne();
			}

			#region IDisposable Members

			/// <summary>
			/// Only the first call closes the event and records the disposed exception, because the
			/// event is set to null afterwards; the lock stops two concurrent calls from both doing
			/// so.
			/// </summary>
			public void Dispose()
			{
				lock(this)
				{
					if(waitInitEvent != null)
					{
						queryFailedException = new ObjectDisposedException("TableInfoKeeper for table " + TableName + " was disposed");
						waitInitEvent.Close();
						waitInitEvent = null;
					}
				}
				GC.SuppressFinalize(this);
			}

			/// <summary>
			/// The finalizer runs the same cleanup when Dispose was never called.
			/// </summary>
			~TableInfoKeeper()
			{
				Dispose();
			}

			#endregion
		}
		
		/// <summary>
		/// Creates and registers the table while holding the tableCache lock but fills it outside
		/// the lock, so other keys are not blocked during the fill. Threads that find an existing
		/// entry wait on its keeper instead. A recorded failure stays cached, so later requests for
		/// the same key throw it until the cache is cleared.
		/// </summary>
		private string CreateTempTable(TempTableType tbType, string tableBody, string strToHash, 
		                               FillTableCallbackDelegate fillTableCallback)
		{
			string prefix = null;
			
			switch (tbType)
			{
				case TempTableType.FolderIds:
					prefix = "fids_";
					break;
				default:
					throw new ArgumentException("Unknown tempTable type type");
			}

			string bodyHash = CalcSha1(strToHash);

			string name = null;
           
			TableInfoKeeper keeper = null;
			
			bool needToFill = false;
			
			lock(tableCache)
			{
				if(!tableCache.TryGetValue(bodyHash, out keeper))
				{
					tableCacheCounter++;
					name = (tmpPrefics + prefix + tableCacheCounter);
				
					StringBuilder sb = new StringBuilder();
					sb.Append("CREATE TABLE \"");
					sb.Append(name);
					sb.AppendLine("\"");
					
					sb.AppendLine(tableBody);
					
					ExecuteNonQuery(sb.ToString(), false);
					keeper = new TableInfoKeeper(name);
					tableCache.Add(bodyHash, keeper);
					needToFill = true;
				}
				else
				{
					name = keeper.TableName;
				}
			}
			
			if(needToFill)
			{
				// The callback records any failure on the keeper and signals it itself before the
				// exception leaves.
				fillTableCallback.Invoke(keeper);
			}
			
			// For a reused entry, this blocks until the creating thread has finished filling the
			// table.
			keeper.WaitForInit();
			
			if(keeper.QueryFailedException != null)
			{
				throw keeper.QueryFailedException;
			}
			
			return name;
		}		
		
		private string FillTempFolderIdsTable(IndexReportParams param)
		{
            string tableName = null;
            
            if (param.FolderIdsToFilter != null && param.FolderIdsToFilter.Count > 0)
            {
            	// Sorts a copy of the ids so the same set in any order gives the same key: [7, 3]
            	// and [3, 7] both hash "FolderIds(3,7)". A null or empty filter returns null,
            	// which means no join.
            	List<int> ids = new List<int>( param.FolderIdsToFilter);
            	ids.Sort();
            	
            	string IDs = "FolderIds" + BuildBlockForIN(ids);
            	
            	tableName = CreateTempTable(TempTableType.FolderIds, 
            	                 "(\"Id\" INTEGER NOT NULL)",
            	                 IDs,
				                 delegate(TableInfoKeeper tableKeeper)
				                 {
				                 	// Fill new created table with values and create index
					                 try
					                 {
					                 	List<FbParameter> inputParams = new List<FbParameter>();
					                 	
					                 	// The table name is part of the fill body, so each table
					                 	// gets its own cached fill procedure.
					                 	string fillProcText = BuildFolderIdsFillProc(tableKeeper.TableName, inputParams);
                		
					                 	string FillProcName = CreateStoredProc(StoredProcType.FillTable, fillProcText);
					                 	
					                 	// Inserts one id per call, reusing the single FbParameter
					                 	// and changing its Value each time.
					                 	foreach (int folderId in ids)
					                 	{
				                     		ExecuteNonQuery(FillProcName, command =>
				                     		                {
				                     		                	FbParameter idParam = inputParams[0];
				                     		                	idParam.Value = folderId;
				                     		                	command.Parameters.Add(idParam);
				                     		                });                    		
					                 	}
					                 	// The index is built after all rows are inserted. Its name
					                 	// is the table name plus _Index, so cleanup by prefix also
					                 	// finds it.
					                 	string createIndexQuery = string.Format("CREATE INDEX \"{0}_Index\" ON \"{0}\" (\"{1}\")", tableKeeper.TableName, "Id");
					                 	ExecuteNonQuery(createIndexQuery, false);

					                 }
					                 catch(Exception ex)
					                 {
					                 	tableKeeper.QueryFailedException = ex;
					                 	throw;
					                 }
					                 finally
					                 {
					                 	tableKeeper.QuerryFinished();
					                 }
					                 
				                 });
            	
            }
            return tableName;
		}
		
		/// <summary>
		/// The template's single input parameter is returned through inputParams; the caller reads
		/// it at index 0.
		/// </summary>
		private string BuildFolderIdsFillProc(string tableName, List<FbParameter> inputParams)
		{
			string proc = ProcTempateFillFoldersIds.Replace("#TABLENAME#", tableName);
			inputParams.Add(new FbParameter("@ParentId", FbDbType.Integer));
			return proc;
		}

        /// <summary>
        /// Fills named StringBuilders and then substitutes them into the template's #KEY# markers.
        /// Each optional filter adds a parameter declaration, an FbParameter and a hasParam entry,
        /// and hasParam then decides which SQL is emitted. Filters expressible in the cursor go
        /// into FROM and WHERE; the rest become nested IF blocks in CHECKS that reject a row by
        /// setting "valid" to NULL.
        /// </summary>
        private string BuildIndexReportProc(IndexReportParams param, List<FbParameter> inputParams, string tempFolderIsTable)
        {
            // Create params blocks ---
        
            Dictionary<string, StringBuilder> builders = new Dictionary<string, StringBuilder>();
            builders.Add("INPUT_PARAMS", new StringBuilder());
            builders.Add("VARIABLES", new StringBuilder());
            builders.Add("OUTER_FOR_BEGIN", new StringBuilder());
            builders.Add("OUTER_FOR_END", new StringBuilder());
            builders.Add("SELECT_ITEMS", new StringBuilder());
            builders.Add("FROM", new StringBuilder());
            builders.Add("WHERE", new StringBuilder());
            builders.Add("SELECT_ITEMS_OUTPUT", new StringBuilder());
            builders.Add("CHECKS", new StringBuilder());
            builders.Add("ADVANCED", new StringBuilder());

            // Used only as a set of the parameter names added; every value stored is null.
            Dictionary<string, object> hasParam = new Dictionary<string, object>();

            StringBuilder inputSb = builders["INPUT_PARAMS"];
            
            if (param.MD5 != null)
            {
                // The MD5 filter is matched below with STARTING WITH, so a partial hash works as a
                // prefix.
                inputSb.AppendLine(", \"MD5\" VARCHAR(32) CHARACTER SET ASCII");
                FbParameter md5Param = new FbParameter("@MD5", FbDbType.VarChar, 32);
                md5Param.Value = param.MD5;
                inputParams.Add(md5Param);
                hasParam.Add(md5Param.ParameterName, null);
            }
            if (param.Filename != null)
            {
                inputSb.AppendLine(", \"Filename\" VARCHAR(256)");
                FbParameter filenameParam = new FbParameter("@Filename", FbDbType.VarChar, 256);
                // Becomes a lowercase %name% pattern matched against LOWER(Name), so the search
                // ignores case and matches anywhere in the name.
                filenameParam.Value = string.Format("%{0}%", param.Filename.ToLower());
                inputParams.Add(filenameParam);
                hasParam.Add(filenameParam.ParameterName, null);
            }
            AddDateTimeParam("CreationTimeFrom", param.CreationTimeFrom, inputSb, inputParams, hasParam);
            AddDateTimeParam("CreationTimeTo", param.CreationTimeTo, inputSb, inputParams, hasParam);
            AddDateTimeParam("LastAccessTimeFrom", param.LastAccessTimeFrom, inputSb, inputParams, hasParam);
            AddDateTimeParam("LastAccessTimeTo", param.LastAccessTimeTo, inputSb, inputParams, hasParam);
            AddDateTimeParam("LastModificationTimeFrom", param.LastModificationTimeFrom, inputSb, inputParams, hasParam);
            AddDateTimeParam("LastModificationTimeTo", param.LastModificationTimeTo, inputSb, inputParams, hasParam);
            // Masks of 0 or less add nothing, so they leave the report unfiltered.
            AddPositiveIntegerParam("AcceptLinks", param.AcceptLinks, inputSb, inputParams, hasParam);
            AddPositiveIntegerParam("DenyLinks", param.DenyLinks, inputSb, inputParams, hasParam);
            AddPositiveIntegerParam("AcceptFileAttributes", param.AcceptFileAttributes, inputSb, inputParams, hasParam);
            AddPositiveIntegerParam("DenyFileAttributes", param.DenyFileAttributes, inputSb, inputParams, hasParam);

            StringBuilder whereSb = builders["WHERE"];
            StringBuilder fromSb = builders["FROM"];
            
            // Keeps only rows whose ValidExtension column is '0'.
            if (param.JustWithInvalidExtension)
            {
                whereSb.Append(whereSb.Length > 0 ? " AND " : "WHERE ");
                whereSb.Append("(R.\"ValidExtension\" = '0')");
            }
            
            bool advancedMD5Processed = false;
            // With an MD5 filter, the cursor joins p2c_Index_Md5 directly and selects its value
            // and link. advancedMD5Processed then stops the per-row lookup of those from being
            // emitted again.
            if (hasParam.ContainsKey("@MD5"))
            {
                builders["SELECT_ITEMS"].Append(", M.\"Value\", M.\"ExternalLink\"");
                fromSb.Append("\"p2c_Index_Md5\" M INNER JOIN \"p2c_Index_Resources\" R ON R.\"Md5_Id\" = M.\"Id\"");
                whereSb.Append(whereSb.Length > 0 ? " AND " : "WHERE ");
                whereSb.Append("(M.\"Value\" STARTING WITH :\"MD5\")");
                builders["SELECT_ITEMS_OUTPUT"].Append(",:\"Md5\", :\"ExternalLink\"");
                advancedMD5Processed = true;
            }
            else
            {
                fromSb.Append("\"p2c_Index_Resources\" R");
            }
            

            // The temp table join limits rows to the folder ids loaded by FillTempFolderIdsTable.
            if (tempFolderIsTable != null)
            {
                fromSb.Append(" INNER JOIN \"");
                fromSb.Append(tempFolderIsTable);
                fromSb.Append("\" T ON T.\"Id\" = R.\"Folder_Id\" ");
            }

            if (param.ResourceIdsToFilter != null && param.ResourceIdsToFilter.Count > 0 )
            {
            	whereSb.Append(whereSb.Length > 0 ? " AND " : "WHERE ");
            	// One resource id becomes a plain equality. Several ids are sent as one
            	// space-separated string split inside the procedure, so the number of ids does not
            	// change the procedure text or its cache key.
            	if(param.ResourceIdsToFilter.Count == 1)
            	{
            		AddPositiveIntegerParam("ResourceId", param.ResourceIdsToFilter[0], inputSb, inputParams, hasParam);
            		whereSb.Append("(R.\"Id\" = :\"ResourceId\")");
            	}
            	else
            	{
            		AddIntListParamForSplit("ResourceIds", param.ResourceIdsToFilter, inputSb, inputParams, hasParam);
            		whereSb.Append("(R.\"Id\" IN (SELECT p.\"Number\" FROM P2C_UTILS_SPLIT_STR_TO_NUMBERS (:\"ResourceIds\") p))");
            	}
            }
            
            if (hasParam.ContainsKey("@Filename"))
            {
                whereSb.Append(whereSb.Length > 0 ? " AND " : "WHERE ");
                whereSb.Append("(LOWER(R.\"Name\") LIKE :\"Filename\")");
            }

            StringBuilder checksSb = builders["CHECKS"];
            
            // Fill ifValidBlock
            List<string> ifValidBlock = new List<string>();
            // Each date bound adds a check that rejects rows whose time is missing or outside the
            // bound: a From bound rejects earlier times and a To bound rejects later ones.
            AddDateTimeBlock("CreationTime", true, hasParam, ifValidBlock);
            AddDateTimeBlock("CreationTime", false, hasParam, ifValidBlock);
            AddDateTimeBlock("LastAccessTime", true, hasParam, ifValidBlock);
            AddDateTimeBlock("LastAccessTime", false, hasParam, ifValidBlock);
            AddDateTimeBlock("LastModificationTime", true, hasParam, ifValidBlock);
            AddDateTimeBlock("LastModificationTime", false, hasParam, ifValidBlock);
            // Accept attributes require every mask bit (the BITAND must equal the mask), and Deny
            // attributes reject any shared bit. AcceptLinks needs at least one shared bit, and
            // DenyLinks rejects any.
            AddBITANDBlock("AcceptFileAttributes", "FileAttributes", "\"valid\" != \"AcceptFileAttributes\"", hasParam, ifValidBlock);
            AddBITANDBlock("DenyFileAttributes", "FileAttributes", "\"valid\" > 0", hasParam, ifValidBlock);
            AddBITANDBlock("AcceptLinks", "ExternalLink", "\"valid\" = 0", hasParam, ifValidBlock);
            AddBITANDBlock("DenyLinks", "ExternalLink", "\"valid\" > 0", hasParam, ifValidBlock);
            
            string shiftStep = "   ";
            string shift = "       ";
            int blocIfValidCount = 0;
            
            
            // Each check is wrapped in IF ("valid" IS NOT NULL), so once one check rejects the row
            // the later ones are skipped. The indent grows by three spaces per level, and the
            // count closes the same number of ENDs; three checks give three nested IFs and three
            // ENDs.
            foreach(string curBlockIfValid in ifValidBlock)
            {
                checksSb.Append(shift);
                checksSb.AppendLine("IF (\"valid\" IS NOT NULL) THEN BEGIN");
                shift += shiftStep;
                // Link checks read ExternalLink. When the cursor did not join p2c_Index_Md5, a
                // lookup of Value and ExternalLink by Md5_Id is emitted once, before the first
                // such check.
                if (curBlockIfValid.Contains("ExternalLink") && !advancedMD5Processed)
                {
                    checksSb.Append(shift);
                    checksSb.AppendLine("SELECT \"Value\", \"ExternalLink\" FROM \"p2c_Index_Md5\" "+
                    	                "WHERE \"Id\" = :\"Md5_Id\" INTO :\"Md5\", :\"ExternalLink\";");
                    advancedMD5Processed = true;
                }
                checksSb.Append(shift);
                checksSb.AppendLine(curBlockIfValid);
                blocIfValidCount++;
            }
            
            // Groups block
            
            if (param.Groups != null && param.Groups.Count > 0)
            {
                // When IF checks exist, the group test becomes one more nested block that resets
                // "valid" and then looks for a membership row. Otherwise groups are filtered by
                // joining p2c_Index_GroupsResources in the cursor.
                if (blocIfValidCount > 0)
                {
                    checksSb.Append(shift);
                    checksSb.AppendLine("IF (\"valid\" IS NOT NULL) THEN BEGIN");
                    shift += shiftStep;
                    blocIfValidCount++; // This additional block
                    
                    checksSb.Append(shift);
                    checksSb.AppendLine("\"valid\" = NULL;");
                    
                    checksSb.Append(shift);
                    if (param.Groups.Count == 1)
                    {
                        AddIntegerParam("Group", param.Groups[0], inputSb, inputParams, hasParam);
                        checksSb.AppendLine("SELECT MIN(\"Resource_Id\") FROM \"p2c_Index_GroupsResources\" "+
                        		"WHERE \"Resource_Id\" = :\"Id\" AND \"Group_Id\" = :\"Group\" INTO :\"valid\";");
                    }
                    else
                    {
                    	AddIntListParamForIN("Groups", param.Groups, inputSb, inputParams, hasParam);
						// Several groups go through EXECUTE STATEMENT because their IN list
						// arrives as a runtime string, such as "(2,5)" from BuildBlockForIN, and
						// is concatenated into the statement text.
						checksSb.AppendLine("EXECUTE STATEMENT 'SELECT MIN(\"Resource_Id\") FROM \"p2c_Index_GroupsResources\" "+
											"WHERE \"Resource_Id\" = ' || :\"Id\" || ' AND \"Group_Id\" IN ' || :\"Groups\"" +
											" INTO :\"valid\";");
                    }
                }
                else
                {
                    fromSb.Append(" INNER JOIN \"p2c_Index_GroupsResources\" GR ON GR.\"Resource_Id\" = R.\"Id\"");

                    whereSb.Append(whereSb.Length > 0 ? " AND " : "WHERE ");
                    if (param.Groups.Count == 1)
                    {
                        AddIntegerParam("Group", param.Groups[0], inputSb, inputParams, hasParam);
                        whereSb.Append("(GR.\"Group_Id\" = :\"Group\")");
                    }
                    else
                    {
                        // The literal IN list puts the group ids into the procedure text, so each
                        // distinct set of groups produces a different cached procedure.
                        whereSb.Append("(GR.\"Group_Id\" IN ");
                        whereSb.Append(BuildBlockForIN(param.Groups));
                        whereSb.Append(")");
                        // The join gives one row per matching group, so only the resource's lowest
                        // matching group is kept, as the MIN above does per row.
                        AddIntListParamForSplit("Groups", param.Groups, inputSb, inputParams, hasParam);
                        whereSb.Append(" AND (GR.\"Group_Id\" = (SELECT MIN(G.\"Group_Id\") FROM \"p2c_Index_GroupsResources\" G " +
                                "WHERE G.\"Resource_Id\" = R.\"Id\" AND G.\"Group_Id\" IN (SELECT p.\"Number\" FROM P2C_UTILS_SPLIT_STR_TO_NUMBERS (:\"Groups\") p)))");
                    }
                }
            }

            // Closes every IF opened above, one level at a time, removing one indent step before
            // each END.
            for (int i = 0; i < blocIfValidCount; i++)
            {
                shift = shift.Remove(shift.Length - shiftStep.Length);
                checksSb.Append(shift);
                checksSb.AppendLine("END");
            }
            
            // When neither the MD5 join nor a link check produced the lookup, it is emitted once
            // in the ADVANCED slot.
            if (!advancedMD5Processed)
            {
                builders["ADVANCED"].Append("SELECT \"Value\", \"ExternalLink\" FROM \"p2c_Index_Md5\" WHERE \"Id\" = :\"Md5_Id\" INTO :\"Md5\", :\"ExternalLink\";");
                advancedMD5Processed = true;
            }
            
            // Change first "," to "(" and append ")"
            if ((inputSb.Length > 0))
            {
                // Each declaration begins with ", ". The leading comma is removed and the space
                // that follows is replaced by '(', so ", "MD5" ..." becomes "("MD5" ...", and " )"
                // closes the list. With no parameters the block stays empty.
                if (inputSb[0] == ',')
                {
                    inputSb.Remove(0, 1);
                }
                inputSb[0] = '(';
                inputSb.Append(" )");
            }
            
            // Build procedure 
            int indReadStart = 0;
            
            #region indexReportProcTemplate.sql symbols desc
            // ---------------------------------------------------------------------
            //  #INPUT_PARAMS# - InputParameters
            //	#VARIABLES# - Variables
            //	#OUTER_FOR_BEGIN# - cursor query
            //	#OUTER_FOR_END# - NOT PRESENT !!!!!!!!!!!!!!
            //	#SELECT_ITEMS# - all fields of cursor select WITHOUT ',' before entry
            //	#FROM# - from
            //	#WHERE# - where
            //	#SELECT_ITEMS_OUTPUT# - all fielsds desc for output WITHOUT ',' in 
            //	#CHECKS# - checks with adding
            // -----------------------------------------------------------------------
            #endregion
            
            StringBuilder finalProc = new StringBuilder();
            // Scans the template for #KEY# pairs, copying the text between markers and
            // substituting builders[key]. A '#' in the last position or without a partner throws,
            // and an unknown key throws KeyNotFoundException from the dictionary.
            while(true)
            {
            	int symbolStart = ProcTemplateIndexReport.IndexOf('#', indReadStart);
            	if(symbolStart == -1)
            	{
            		break;
            	}
            	
            	if(symbolStart == (ProcTemplateIndexReport.Length - 1))
            	{
            		throw new Exception("Bad indexReportProcTemplate - end of file");
            	}
            	int symbolEnd = ProcTemplateIndexReport.IndexOf('#', symbolStart + 1);
            	if(symbolEnd == -1)
            	{
            		throw new Exception("Bad indexReportProcTemplate - missing second #");
            	}
            	string key = ProcTemplateIndexReport.Substring(symbolStart + 1, symbolEnd - symbolStart - 1);
            	
            	finalProc.Append(ProcTemplateIndexReport.Substring(indReadStart, symbolStart - indReadStart));
            	finalProc.Append(builders[key].ToString());
            	
            	indReadStart = symbolEnd + 1;
            }
            finalProc.Append(ProcTemplateIndexReport.Substring(indReadStart));
            
            return finalProc.ToString();
        }

        /// <summary>
        /// For CreationTime with from set, it emits a test that nulls "valid" when "CreationTime"
        /// IS NULL or is &lt; "CreationTimeFrom". It does this only when that parameter was
        /// declared.
        /// </summary>
        private void AddDateTimeBlock(string name, bool from, Dictionary<string, object> hasParam, List<string> ifValidBlocks)
        {
			string paramName = name + (from ? "From" : "To");
			if ( hasParam.ContainsKey("@" + paramName))
			{
				ifValidBlocks.Add(string.Format(
				    "IF ((\"{0}\" IS NULL) OR (\"{0}\" {1} \"{2}\")) THEN \"valid\" = NULL;",
					name, 
					from ? "<" : ">", 
					paramName));
			}
        }
        
        /// <summary>
        /// Selects BITAND of the mask parameter and the row's column from rdb$database into
        /// "valid", then nulls it when compareExpr holds. With mask 6 and attributes 4, BITAND
        /// gives 4, which fails an Accept check (4 != 6) and also trips a Deny check (4 &gt; 0).
        /// </summary>
        private void AddBITANDBlock(string name, string columnName, string compareExpr, Dictionary<string, object> hasParam, List<string> ifValidBlocks)
        {
        	if (hasParam.ContainsKey("@" + name))
        	{
        		StringBuilder sb = new StringBuilder();
        		sb.Append(string.Format("SELECT BITAND(:\"{0}\", :\"{1}\") FROM rdb$database INTO :\"valid\"; ", name, columnName));
        		sb.Append(string.Format("IF ({0}) THEN \"valid\" = NULL;", compareExpr));
        		ifValidBlocks.Add(sb.ToString());
        	}
        }

        /// <summary>
        /// A null value declares nothing, so the matching check block is not emitted either.
        /// </summary>
        private void AddDateTimeParam(string name, DateTime? val, StringBuilder inputSb, List<FbParameter> inputParams, Dictionary<string, object> hasParam)
        {
            if (val.HasValue)
            {
                inputSb.Append(", \"");
                inputSb.Append(name);
                inputSb.AppendLine("\" TIMESTAMP");

                FbParameter param = new FbParameter("@" + name, FbDbType.TimeStamp);
                param.Value = val.Value;

                inputParams.Add(param);
                hasParam.Add(param.ParameterName, null);
            }
        }

        /// <summary>
        /// Declares the parameter unconditionally, unlike AddPositiveIntegerParam, so group 0,
        /// which CheckIndexReportParams allows, still gets a parameter.
        /// </summary>
        private void AddIntegerParam(string name, int val, StringBuilder inputSb, List<FbParameter> inputParams, Dictionary<string, object> hasParam)
        {
            inputSb.Append(", \"");
            inputSb.Append(name);
            inputSb.AppendLine("\" INTEGER");

            FbParameter param = new FbParameter("@" + name, FbDbType.Integer);
            param.Value = val;

            inputParams.Add(param);
            hasParam.Add(param.ParameterName, null);
        }

        /// <summary>
        /// Only positive values are declared; 0 leaves the filter off.
        /// </summary>
        private void AddPositiveIntegerParam(string name, int val, StringBuilder inputSb, List<FbParameter> inputParams, Dictionary<string, object> hasParam)
        {
            if (val > 0)
            {
                inputSb.Append(", \"");
                inputSb.Append(name);
                inputSb.AppendLine("\" INTEGER");

                FbParameter param = new FbParameter("@" + name, FbDbType.Integer);
                param.Value = val;

                inputParams.Add(param);
                hasParam.Add(param.ParameterName, null);
            }
        }

        /// <summary>
        /// Makes a comma list in parentheses, so [3, 7] gives "(3,7)", with the trailing comma
        /// removed before closing. Every caller checks Count &gt; 0 first.
        /// </summary>
        private string BuildBlockForIN(List<int> val)
        {
            StringBuilder sb = new StringBuilder("(");
            foreach (int curVal in val)
            {
                sb.Append(curVal.ToString());
                sb.Append(",");
            }
            sb.Remove(sb.Length - 1, 1);              
          	sb.Append(")");
          	return sb.ToString();
        }

        /// <summary>
        /// The IN text is sent as a VARCHAR(256) parameter that the EXECUTE STATEMENT block
        /// concatenates into its query.
        /// </summary>
        private void AddIntListParamForIN(string name, List<int> val, StringBuilder inputSb, List<FbParameter> inputParams, Dictionary<string, object> hasParam)
        {
            inputSb.Append(", \"");
            inputSb.Append(name);
            inputSb.AppendLine("\" VARCHAR(256)");

            FbParameter param = new FbParameter("@" + name, FbDbType.VarChar, 256);
            param.Value = BuildBlockForIN(val);

            inputParams.Add(param);
            hasParam.Add(param.ParameterName, null);            
        }
        
        /// <summary>
        /// Writes each id followed by a space, so [4, 9] gives "4 9 ", for
        /// P2C_UTILS_SPLIT_STR_TO_NUMBERS to split inside the procedure.
        /// </summary>
        private void AddIntListParamForSplit(string name, List<int> val, StringBuilder inputSb, List<FbParameter> inputParams, Dictionary<string, object> hasParam)
        {
        	StringBuilder valListSb = new StringBuilder();
            foreach (int curVal in val)
            {
                valListSb.Append(curVal.ToString());
                valListSb.Append(" ");
            }
            
            inputSb.Append(", \"");
            inputSb.Append(name);
            inputSb.AppendLine("\" VARCHAR(256)");

            FbParameter param = new FbParameter("@" + name, FbDbType.VarChar, 256);
            param.Value = valListSb.ToString();

            inputParams.Add(param);
            hasParam.Add(param.ParameterName, null);
        }
        
        #endregion
	}
}
