/*
 * Stores tasks and their binary data rows in the Firebird database through stored procedures,
 * direct table statements and the embedded CreateTasksDatabase script, all run through the
 * BaseProvider helpers on short-lived connections. Deleting a task, updating its value, and
 * adding, counting or clearing its data all lock syncTaskData, which is also exposed so callers
 * can hold it across several calls. Rank and check-status updates, task inserts and the reads do
 * not take that lock. Task data is streamed row by row to a callback while the reader is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dorlafen.Interfaces.CaseDB;
using FirebirdSql.Data.FirebirdClient;
using System.Data.Common;
using dorlafen.Interfaces;

namespace P2CDatabase
{
    public class TasksDataProvider : BaseProvider, ITasksProvider
    {
        protected ReaderWriterLockAlt readWriteLockIndexing = new ReaderWriterLockAlt(true);

        public TasksDataProvider(string dbPath)
            : base(dbPath)
        {
        }

        /// <summary>
        /// Has to run on a new database before the other methods can work; failing statements are
        /// traced and skipped, not thrown.
        /// </summary>
        public void CreateTasksDatabase()
        {
            ExecuteNonQueryScript("CreateTasksDatabase");
        }

        public int AddTask(string sessionId, string type, string value)
        {
            return AddTask(sessionId, type, value, 0, null);
        }

        /// <summary>
        /// The public overload always passes rank 0 and no transaction. With a transaction, the
        /// prepare delegate moves the command onto that transaction's connection, and the scalar
        /// returned by p2c_AddTask is cast straight to int.
        /// </summary>
        private int AddTask(string sessionId, string type, string value, int rank, FbTransaction transaction)
        {

            return (int)ExecuteScalar("p2c_AddTask",
                delegate(FbCommand command) {
                    command.Transaction = transaction;
                    if (transaction != null)
                        command.Connection = transaction.Connection;
                    command.Parameters.Add("@SessionId", FbDbType.VarChar, 36).Value = sessionId;
                    command.Parameters.Add("@Type", FbDbType.VarChar, 100).Value = type;
                    command.Parameters.Add("@Value", FbDbType.Text).Value = value;
                    command.Parameters.Add("@Rank", FbDbType.Integer).Value = rank;
                });
        }

        public void DeleteTask(int id)
        {
            lock (syncTaskData) {
                ExecuteNonQuery("p2c_DeleteTask",
                    delegate(FbCommand command) {
                        command.Parameters.Add("@Id", FbDbType.Integer).Value = id;
                    });
            }
        }

        public void UpdateTaskValue(int id, string value)
        {
            lock (syncTaskData) {
                ExecuteNonQuery("p2c_UpdateTaskValue",
                    delegate(FbCommand command) {
                        command.Parameters.Add("@Id", FbDbType.Integer).Value = id;
                        command.Parameters.Add("@Value", FbDbType.Text).Value = value;
                    });
            }
        }

        public void UpdateTaskRank(int id, int rank)
        {
            ExecuteNonQuery("p2c_UpdateTaskRank",
                delegate(FbCommand command) {
                    command.Parameters.Add("@Id", FbDbType.Integer).Value = id;
                    command.Parameters.Add("@Rank", FbDbType.Integer).Value = rank;
                });
        }

        public void UpdateCheckStatus(int id, bool checkStatus)
        {
            ExecuteNonQuery("p2c_UpdateCheckStatus",
                delegate(FbCommand command) {
                    command.Parameters.Add("@Id", FbDbType.Integer).Value = id;
                    command.Parameters.Add("@Check", FbDbType.Boolean).Value = checkStatus;
                });
        }

        public void ClearTasks()
        {
            // Deletes all rows of p2c_Tasks directly, without taking syncTaskData; Firebird errors
            // are translated by the helper.
            ExecuteNonQuery(@"delete from ""p2c_Tasks""");
        }

        /// <summary>
        /// Loads the whole table into memory. The Type and Value casts throw on a DBNull column,
        /// while SessionId goes through ToString, which turns a NULL into an empty string.
        /// </summary>
        public List<Task> GetTasks()
        {
            List<Task> result = new List<Task>();
            ExecuteReader(@" select * from ""p2c_Tasks""",
                delegate(DbDataReader reader) {
                    while (reader.Read()) {
                        Task task = new Task();
                        task.Id = (int)reader["Id"];
                        task.SessionId = reader["SessionId"].ToString();
                        task.Type = (string)reader["Type"];
                        task.Value = (string)reader["Value"];
                        task.Rank = (int)reader["Rank"];
                        result.Add(task);
                    }
                });
            return result;
        }

        /// <summary>
        /// Lock object for changes to task data; it is public through SyncTaskData so callers can
        /// widen the critical section.
        /// </summary>
        private object syncTaskData = new object();


        public object SyncTaskData { get { return syncTaskData; } }

        public int AddTaskData(int id, byte[] data)
        {
            object result = null;
            lock (syncTaskData) {
                result = ExecuteScalar("p2c_AddTaskData",
                    delegate(FbCommand command) {
                        command.Parameters.Add("@Task_Id", FbDbType.Integer).Value = id;
                        command.Parameters.Add("@Data", FbDbType.Binary).Value = data;
                    });
            }

            // Any result that is not an Int32, including the null returned after a swallowed
            // access violation, becomes 0.
            if (result is Int32)
                return (Int32)result;
            else
                return 0;
        }

        public int GetTaskDataCount(int id)
        {
            object result = null;
            lock (syncTaskData) {
                result = ExecuteScalar("p2c_GetTaskDataCount",
                   delegate(FbCommand command) {
                       command.Parameters.Add("@Task_Id", FbDbType.Integer).Value = id;
                   });
            }

            if (result is Int32)
                return (Int32)result;
            else
                return 0;
        }

        public void GetTaskData(int id, ResultDataDelegate del)
        {
            // Reads all data for the task by passing 0 as last_Id and int.MaxValue as maxCount.
            GetTaskData(id, 0, int.MaxValue, del);
        }

        /// <summary>
        /// last_Id and maxCount go straight to the procedure, which decides which rows come back.
        /// Each row is wrapped in a TaskData while the reader is still open and passed to del, so
        /// del must finish with it before returning.
        /// </summary>
        public void GetTaskData(int id, int last_Id, int maxCount, ResultDataDelegate del)
        {
            ExecuteReader("p2c_GetTaskData",
                delegate(FbCommand command) {
                    command.Parameters.Add("@Task_Id", FbDbType.Integer).Value = id;
                    command.Parameters.Add("@Last_Id", FbDbType.Integer).Value = last_Id;
                    command.Parameters.Add("@MaxCount", FbDbType.Integer).Value = maxCount;
                },
                delegate(DbDataReader reader) {
                    while (reader.Read()) {
                        del(new TaskData(reader));
                    }
                });
        }

        public void GetCheckedTaskData(ResultDataDelegate del)
        {
            // The procedure takes no parameters, so the prepare delegate is empty; rows are
            // streamed to del the same way as in GetTaskData.
            ExecuteReader("p2c_GetCheckedTaskData",
                delegate(FbCommand command) {  },
                delegate(DbDataReader reader) {
                    while (reader.Read()) {
                        del(new TaskData(reader));
                    }
                });
        }

        public void ClearTaskData(int id)
        {
            lock (syncTaskData) {
                ExecuteNonQuery("p2c_ClearTaskData",
                   delegate(FbCommand command) {
                       command.Parameters.Add("@Task_Id", FbDbType.Integer).Value = id;
                   });
            }
        }
    }
}
