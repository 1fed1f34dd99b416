/*
 * Wraps a Firebird client exception so that its message lists the error code, the SQLSTATE and the
 * count of contained errors, followed by the class, line number, message and number of each
 * FbError in collection order. The original exception is kept as InnerException.
 */
using System;
using System.Text;
using FirebirdSql.Data.FirebirdClient;

namespace P2CDatabase
{
    public class FbExceptionWrapped : Exception
    {
        public FbExceptionWrapped(FbException innerException)
            : base(FbExeptionToString(innerException), innerException)
        {
            
        }
        
        /// <summary>
        /// Formats one FbError as a header line plus four tab-indented fields, all ending in CRLF.
        /// </summary>
        private static String FbExeptionToString(FbError error)
        {
            StringBuilder sb = new StringBuilder(
                "FbError has occured\r\n");

            sb.AppendFormat("\tClass = {0}\r\n", error.Class);
            sb.AppendFormat("\tLineNumber = {0}\r\n", error.LineNumber);
            sb.AppendFormat("\tMessage = '{0}'\r\n", error.Message);
            sb.AppendFormat("\tNumber = {0}\r\n", error.Number);
            
            return sb.ToString();
        }

        private static String FbExeptionToString(FbException caught)
        {
            StringBuilder sb = new StringBuilder(
                "FbException has occured\r\n");

            sb.AppendFormat("\tErrorCode = {0}\r\n", caught.ErrorCode);
            sb.AppendFormat("\tSQLSTATE = {0}\r\n", caught.SQLSTATE);
            sb.AppendFormat("\tFbErrorsCount = {0}\r\n", caught.Errors.Count);

            foreach (FbError fbError in caught.Errors)
            {
                sb.Append(FbExeptionToString(fbError));
            }

            return sb.ToString();
        }
    }
}
