/*
 * Singleton that hands a native library two managed callbacks for NIST import errors and progress,
 * re-raises them as .NET events, and constructs database providers. The static instance is built
 * during type initialization, and its constructor stores both callbacks in fields before passing
 * them to SetNISTImportCallbacks. Error messages arrive as ANSI string pointers and are converted
 * to strings. Progress subscribers can clear a ref flag to change the value returned to native
 * code. Exceptions thrown by subscribers are caught and raised as ProcessException instead of
 * propagating into the native caller.
 */
using System;
using System.Runtime.InteropServices;
using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;

namespace P2CDatabase
{
    public class DataProviderManager : IDataProviderManager
    {
        private delegate void InternalNISTErrorDelegate(IntPtr errorMessage);
        private delegate int InternalNISTProgressDelegate(long pos, long fileSize);

        [DllImport("udf\\P2CUdf", CallingConvention = CallingConvention.Cdecl)]
        private static extern void SetNISTImportCallbacks(InternalNISTErrorDelegate internalNISTErrorCallback, 
            InternalNISTProgressDelegate internalNISTProgressCallback);

        public event NISTErrorDelegate NISTError;
        public event NISTProgressDelegate NISTProgress;
        public event ProcessExceptionDelegate ProcessException;

        private static readonly DataProviderManager self = new DataProviderManager(); 

        /// <summary>
        /// The fields keep the delegates referenced for the lifetime of the singleton, so the
        /// garbage collector cannot reclaim them while native code still holds their function
        /// pointers.
        /// </summary>
        private readonly InternalNISTErrorDelegate internalNISTErrorCallback;
        private readonly InternalNISTProgressDelegate internalNISTProgressCallback;

        private DataProviderManager()
        {
            internalNISTErrorCallback = InternalNISTErrorCallback;
            internalNISTProgressCallback = InternalNISTProgressCallback;
            SetNISTImportCallbacks(internalNISTErrorCallback, internalNISTProgressCallback);
        }

        public void OnProcessException(Exception ex)
        {
            if (ProcessException != null)
            {
                ProcessException(ex);
            }
        }

        public void CreateDatabase(string folderPath, string dbname)
        {
            // A bare drive such as "D:" would combine with "case" into the drive-relative
            // "D:case.p2c"; appending a backslash yields "D:\case.p2c".
            if (folderPath.EndsWith(":"))
            {
                folderPath += "\\";
            }
            string dbPath = System.IO.Path.Combine(folderPath, dbname + ".p2c");
            CreateDatabase(dbPath);
        }

        public void CreateDatabase(string dbPath)
        {
            BaseProvider.CreateDatabase(dbPath);
        }

        public IDataProvider Open(string dbPath)
        {
            return new DataProvider(dbPath);
        }

        public ITalleVioProvider OpenTallevioDatabase(string dbPath)
        {
            return new TalleVioProvider(dbPath);
        }

        public static DataProviderManager Self
        {
            get { return self; }
        }

        private void InternalNISTErrorCallback(IntPtr errorMessage)
        {
            try
            {
                if (NISTError != null)
                {
                    NISTError(Marshal.PtrToStringAnsi(errorMessage));
                }
            }
            catch (Exception ex)
            {
                OnProcessException(ex);
            }
        }

        private int InternalNISTProgressCallback(long pos, long fileSize)
        {
            try
            {
                if (NISTProgress != null)
                {
                    bool retVal = true;
                    NISTProgress(pos, fileSize, ref retVal);
                    // Subscribers receive a flag preset to true, so they return 1 unless they set
                    // it to false.
                    return retVal ? 1 : 0;
                }
                // With no subscriber attached the native side gets 0, the same value as a
                // subscriber that cleared the flag.
                return 0;
            }
            catch (Exception ex)
            {
                OnProcessException(ex);
                return 0;
            }
        }
    }
}
