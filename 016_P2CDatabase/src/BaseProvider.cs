/*
 * Gives derived providers a base for running Firebird commands against one database file. The
 * constructor fixes the path, and each helper opens its own pooled connection through
 * CreateConnection, runs a text command, a stored procedure or an embedded .sql script, and
 * disposes that connection before returning. Callers set up a command through a prepare delegate
 * and read rows through a reader delegate that is only valid during the call. The stored-procedure
 * scalar and the non-query helpers send Firebird errors through CheckDiscEmptyException, which
 * turns them into DiscEmptyException or FbExceptionWrapped. Dispose clears the connection pool for
 * this database.
 */
using System;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
using System.Data;
using P2CTypes;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UtilsLib.Utills;
using System.Data.Common;
using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;

namespace P2CDatabase
{
    public class BaseProvider : IDisposable
    {
        /// <summary>
        /// Fixed connection settings with the database path appended as the last key; pooling is
        /// on, so connections the helpers dispose go back to a pool of up to 100 that Dispose later
        /// clears.
        /// </summary>
        protected const string conString = "ServerType=1;User=SYSDBA;Password=masterkey;Dialect=3;pooling=true;MinPoolSize=0;MaxPoolSize=100;Charset=UNICODE_FSS;Database=";

        /// <summary>
        /// Assembly of the runtime type, not of BaseProvider, so the embedded scripts loaded by
        /// ExecuteNonQueryScript and ExecuteReaderScript must live in the subclass's assembly.
        /// </summary>
        protected Assembly assembly;

        /// <summary>
        /// Resolved path, used both to build connection strings and for the free-space check in
        /// CheckDiscEmptyException.
        /// </summary>
        protected string dbPath;

        /// <summary>
        /// Returns a connection that is already open and that the caller owns and must dispose. On
        /// failure the partly built connection is disposed first; a DbException propagates as is,
        /// and any other exception is wrapped in an Exception that names the path.
        /// </summary>
        protected FbConnection CreateConnection()
        {
            string connectionString = conString + dbPath;
            FbConnection connection = null;
            try {
                connection = new FbConnection(connectionString);
                connection.Open();
            } catch (DbException ex) {
                if (connection != null)
                    connection.Dispose();
                throw ex;
            } catch (Exception ex) {
                if (connection != null)
                    connection.Dispose();
                throw new Exception(String.Format("Can not open database \"{0}\"", dbPath), ex);
            }
            return connection;
        }

        /// <summary>
        /// Identity converter that returns the time unchanged; one static instance is the default
        /// for every provider until TimeConvertor is set.
        /// </summary>
        protected static DefaultTimeConvertor defaultTimeConvertor = new DefaultTimeConvertor();
        public class DefaultTimeConvertor : ITimeConvertor
        {
            #region ITimeConvertor Members

            public DateTime Convert(DateTime time)
            {
                return time;
            }

            #endregion
        }
        protected ITimeConvertor timeConvertor = defaultTimeConvertor;

        /// <summary>
        /// The path is resolved once here, so every later connection, and the pool cleared in
        /// Dispose, use the resolved value.
        /// </summary>
        public BaseProvider(string path)
        {
            dbPath = DriveUtil.ResolveMappedPath(path);
            assembly = Assembly.GetAssembly(this.GetType());
        }

        /// <summary>
        /// Static, so no provider instance is needed; it builds the same connection string from the
        /// resolved path and lets the client create the file. An IOException from the following
        /// File.Move is only traced, not rethrown, so the call still returns normally.
        /// </summary>
        public static void CreateDatabase(string path)
        {
            string newPath = DriveUtil.ResolveMappedPath(path);
            string connectionString = conString + newPath;
            FbConnection.CreateDatabase(connectionString);
            try {
                File.Move(newPath, newPath);
            } catch (IOException ex) {
                Trace.TraceError("Cannot rename case file: {0}", newPath);
                Trace.WriteLine(ex);
            }
        }

        public string DBPath
        {
            get { return dbPath; }
        }

        public ITimeConvertor TimeConvertor
        {
            get { return timeConvertor; }
            set { timeConvertor = value; }
        }

        /// <summary>
        /// Runs raw SQL text and passes the open reader to readerDelegate. The reader, command and
        /// connection are disposed as soon as the delegate returns, so rows must be consumed inside
        /// it. No error translation happens here.
        /// </summary>
        protected void ExecuteReader(string commandText, DBReaderDelegate readerDelegate)
        {
            using (FbConnection connection = CreateConnection()) {
                using (FbCommand command = connection.CreateCommand()) {
                    command.CommandText = commandText;
                    using (DbDataReader reader = command.ExecuteReader()) {
                        readerDelegate(reader);
                    }
                }
            }
        }

        /// <summary>
        /// Stored-procedure variant: commandPrepare, when not null, adds parameters before
        /// execution, and the reader follows the same lifetime rule as above.
        /// </summary>
        protected void ExecuteReader(string procName, FbCommandDelegate commandPrepare, DBReaderDelegate readerDelegate)
        {
            using (FbConnection connection = CreateConnection()) {
                using (FbCommand command = connection.CreateCommand()) {
                    command.CommandText = procName;
                    command.CommandType = CommandType.StoredProcedure;

                    if (commandPrepare != null)
                        commandPrepare(command);

                    using (DbDataReader reader = command.ExecuteReader()) {
                        readerDelegate(reader);
                    }
                }
            }
        }

        /// <summary>
        /// Text scalar without error translation; returns the first column of the first row as a
        /// plain object.
        /// </summary>
        protected object ExecuteScalar(string commandText)
        {
            using (FbConnection connection = CreateConnection()) {
                using (FbCommand command = connection.CreateCommand()) {
                    command.CommandText = commandText;
                    command.CommandType = CommandType.Text;
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Firebird errors never leave as FbException, because CheckDiscEmptyException always
        /// rethrows them as DiscEmptyException or FbExceptionWrapped. An AccessViolationException
        /// is swallowed only when the disk has no free space, and then null is returned.
        /// </summary>
        protected object ExecuteScalar(string procName, FbCommandDelegate commandPrepare)
        {
            try {
                using (FbConnection connection = CreateConnection()) {
                    using (FbCommand command = connection.CreateCommand()) {
                        command.CommandText = procName;
                        command.CommandType = CommandType.StoredProcedure;

                        if (commandPrepare != null)
                            commandPrepare(command);

                        return command.ExecuteScalar();
                    }
                }
            } catch (AccessViolationException ex) {
                CheckDiscEmptyException(ex);
            } catch (FbException ex) {
                CheckDiscEmptyException(ex);
            }
            // Reached only after an access violation was swallowed on a full disk.
            return null;
        }

        protected int ExecuteNonQuery(string procName, FbCommandDelegate commandPrepare)
        {
            return ExecuteNonQuery(procName, commandPrepare, null);
        }

        /// <summary>
        /// commandGetOutput runs on the same command after execution, so it can read output
        /// parameter values before the command is disposed. The result is the affected-row count,
        /// or 0 after a swallowed access violation.
        /// </summary>
        protected int ExecuteNonQuery(string procName, FbCommandDelegate commandPrepare, FbCommandDelegate commandGetOutput)
        {
            try {
                int result = 0;
                using (FbConnection connection = CreateConnection()) {
                    using (FbCommand command = connection.CreateCommand()) {
                        command.CommandText = procName;
                        command.CommandType = CommandType.StoredProcedure;

                        if (commandPrepare != null)
                            commandPrepare(command);

                        result = command.ExecuteNonQuery();

                        if (commandGetOutput != null)
                            commandGetOutput(command);
                    }
                }
                return result;
            } catch (AccessViolationException ex) {
                CheckDiscEmptyException(ex);
            } catch (FbException ex) {
                CheckDiscEmptyException(ex);
            }
            return 0;
        }

        /// <summary>
        /// When ignoreDBExeption is true, any FbException is dropped and 0 is returned instead of
        /// being translated; access violations are checked either way.
        /// </summary>
        protected int ExecuteNonQuery(string commandText, bool ignoreDBExeption = false)
        {
            try {
                using (FbConnection connection = CreateConnection()) {
                    using (FbCommand command = connection.CreateCommand()) {
                        command.CommandText = commandText;
                        return command.ExecuteNonQuery();
                    }
                }
            } catch (AccessViolationException ex) {
                CheckDiscEmptyException(ex);
            } catch (FbException ex) {
                if (!ignoreDBExeption)
                    CheckDiscEmptyException(ex);
            }
            return 0;
        }

        /// <summary>
        /// With a transaction, the command is moved onto the transaction's connection so it runs
        /// inside that transaction; the connection opened here is still created and disposed.
        /// </summary>
        protected int ExecuteNonQuery(string commandText, FbTransaction transaction)
        {
            try {
                using (FbConnection connection = CreateConnection()) {
                    using (FbCommand command = connection.CreateCommand()) {
                        command.Transaction = transaction;
                        if (transaction != null)
                            command.Connection = transaction.Connection;
                        command.CommandText = commandText;
                        return command.ExecuteNonQuery();
                    }
                }
            } catch (AccessViolationException ex) {
                CheckDiscEmptyException(ex);
            } catch (FbException ex) {
                CheckDiscEmptyException(ex);
            }
            return 0;
        }

        /// <summary>
        /// Runs an embedded script with no transaction; failing statements are traced and skipped
        /// instead of thrown.
        /// </summary>
        protected int ExecuteNonQueryScript(string name)
        {
            return ExecuteNonQueryScript(name, null, false);
        }

        /// <summary>
        /// Loads the resource P2CDatabase.Scripts.{name}.sql, reads it as ASCII and runs each
        /// non-blank '#'-separated piece as its own statement on one command. The total adds only
        /// positive row counts, so pieces returning 3, -1 and 2 give 5. With doThrow false a
        /// failing piece is traced under "DB Errors" and the remaining pieces still run; with
        /// doThrow true the first failure propagates after earlier pieces have already run.
        /// </summary>
        protected int ExecuteNonQueryScript(string name, FbTransaction transaction, bool doThrow)
        {
            int result = 0;
            using (Stream stream = assembly.GetManifestResourceStream(String.Format("P2CDatabase.Scripts.{0}.sql", name))) {
                if (stream == null)
                    throw new ArgumentException("Unknown script name : " + name);
                using (TextReader reader = new StreamReader(stream, System.Text.Encoding.ASCII)) {
                    using (FbConnection connection = CreateConnection()) {
                        using (FbCommand command = connection.CreateCommand()) {
                            command.Transaction = transaction;
                            if (transaction != null)
                                command.Connection = transaction.Connection;
                            string scriptText = reader.ReadToEnd();
                            // '#' is the statement separator, so no statement in a script may
                            // contain that character.
                            string[] scrips = scriptText.Split(new char[] { '#' });
                            int res;
                            string errCommand;
                            int truncateIndex;
                            foreach (string scrip in scrips) {
                                if (scrip.Trim() != "") {
                                    try {
                                        command.CommandText = scrip;
                                        res = command.ExecuteNonQuery();
                                        if (res > 0)
                                            result += res;
                                    } catch (Exception ex) {
                                        if (doThrow)
                                            throw;
                                        errCommand = scrip;
                                        // Only the text before the first CRLF goes into the trace
                                        // message; a piece without a CRLF is logged whole.
                                        truncateIndex = errCommand.IndexOf("\r\n");
                                        if (truncateIndex != -1)
                                            errCommand = errCommand.Substring(0, truncateIndex);
                                        Trace.WriteLine(new Exception(String.Format("Exception on execute script\r\n\"{0}\"", errCommand), ex), "DB Errors");
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike ExecuteNonQueryScript, the whole resource runs as a single statement without
        /// splitting, and errors propagate untranslated.
        /// </summary>
        protected void ExecuteReaderScript(string name, DBReaderDelegate readerDelegate)
        {
            using (Stream stream = assembly.GetManifestResourceStream(String.Format("P2CDatabase.Scripts.{0}.sql", name))) {
                if (stream == null)
                    throw new ArgumentException("Unknown script name : " + name);

                using (TextReader reader = new StreamReader(stream, System.Text.Encoding.ASCII)) {
                    string scriptText = reader.ReadToEnd();
                    using (FbConnection connection = CreateConnection()) {
                        using (FbCommand command = connection.CreateCommand()) {
                            command.CommandText = scriptText;
                            using (DbDataReader dbreader = command.ExecuteReader()) {
                                readerDelegate(dbreader);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Always throws: DiscEmptyException when the database's disk has no free space, otherwise
        /// FbExceptionWrapped built from the caught error, which in both cases is passed along to
        /// the new exception.
        /// </summary>
        protected void CheckDiscEmptyException(FbException caught)
        {
            if (!Utils.DiscHasFreeSpace(dbPath))
                throw new DiscEmptyException("DiscEmpty", caught);
            throw new FbExceptionWrapped(caught);
        }

        /// <summary>
        /// Reverse handling: the violation is rethrown while space remains, and the method returns
        /// normally when the disk is full, so the calling helper falls through to its default
        /// result.
        /// </summary>
        protected void CheckDiscEmptyException(AccessViolationException caught)
        {
            if (Utils.DiscHasFreeSpace(dbPath))
                throw caught;
        }

        #region IDisposable Members

        /// <summary>
        /// The helpers have already disposed their own connections; this clears the pool entries
        /// for this connection string through a throwaway connection that is never opened.
        /// </summary>
        public virtual void Dispose()
        {
            string connectionString = conString + dbPath;
            using (FbConnection connection = new FbConnection(connectionString)) {
                FbConnection.ClearPool(connection);
            }

            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
