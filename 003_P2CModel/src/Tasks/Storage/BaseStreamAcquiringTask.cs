/*
 * Copies a named stream from a StorageWrapper into a local file on the task's worker thread.
 * Seekable streams are copied from a saved position, so an interrupted copy can be continued;
 * other streams are always copied from the start. Both copy loops block while the task is paused,
 * stop on abort, and report progress at most every msDiffUpdate milliseconds. Helpers also read a
 * stored date with a local fallback and write an MD5 sidecar file next to a copied file.
 */
using System;
using System.Linq;
using System.Diagnostics;
using P2CModel.Utils;
using P2CModel.Nodes;
using P2CModel.NodesLogic;
using P2CModel.Tasks.Helpers;
using P2CModel.NativeWrappers;
using System.IO;
using P2CModel.Model;
using UtilsLib.Utills;
using P2CModel.Reports;
using dorlafen.Interfaces.CaseDB;
using dorlafen.Interfaces;
using P2CModel.Nodes.Hashes;

namespace P2CModel.Tasks.Storage
{
    /// <summary>
    /// Base class for tasks executed in the other thread which stores streams
    /// </summary>
    public abstract class BaseStreamAcquiringTask: ThreadTask
    {
        /// <summary>
        /// 102400 bytes are read and written per loop pass.
        /// </summary>
        private const int bufferSize = 1024 * 100; //100kb

        private static string strAcquiring = Model.Model.MainModel.ResourceManager.GetMessage("StreamAcquiringTask.Acquiring");
        
        protected BaseStreamAcquiringTask()
        { 
        }

        protected BaseStreamAcquiringTask(TaskSerializationInfo info): base(info)
        {
        }

        /// <summary>
        /// Minimum interval in milliseconds between progress updates during a copy.
        /// </summary>
        private const int msDiffUpdate = 500;

        /// <summary>
        /// Returns false if the task was aborted and true when the source is exhausted. filePath
        /// may change to a unique name when a new copy would overwrite an existing file.
        /// </summary>
        private bool AcquireRandomStream(RandomStreamWrapper stream, ref string filePath, long startPos)
        {
            
            
            FileStream fs = null;
            try
            {
                // Only a fresh copy (startPos 0) is renamed; a resumed copy must reopen the file
                // that holds the earlier part.
                if (startPos == 0 && System.IO.File.Exists(filePath))
                    filePath = NameChecker.CreateUniqueFileName(filePath);

                // The second argument is true when resuming, which asks for the existing file
                // rather than a new one.
                fs = new FileStream(NativeUtils.GetWritableHandle(filePath, startPos != 0), 
                    FileAccess.ReadWrite);

                // A resume point past the end of the existing file cannot be continued.
                if (fs.Length < startPos)
                    throw new IOException("File size is less than saved position.");

                long filePos = startPos;
                // The file and the source stream are both positioned at startPos, so the bytes
                // stay aligned.
                fs.Seek(filePos, SeekOrigin.Begin);

                byte[] buffer = new byte[bufferSize];


                DateTime lastUILoad = DateTime.Now;


                using (RandomNStream nstream = new RandomNStream(stream))
                {
                    Stream csStream = nstream.CsStream;
                    long fileLength = csStream.Length;

                    csStream.Seek(filePos, SeekOrigin.Begin);

                    OnStreamAcquiringProgress(startPos, fileLength);
                    OnUpdate();

                    for (; ; )
                    {
                        runEvent.WaitOne();
                        // On abort the loop returns false; the finally block still closes the
                        // file.
                        if (CheckAbort())
                            return false;

                        {
                            lock (syncTask)
                                taskState = TaskState.tsRunning;

                            int c = csStream.Read(buffer, 0, bufferSize);
                            // A zero-byte read marks the end of the source stream.
                            if (c == 0)
                                break;
                            fs.Write(buffer, 0, c);
                            filePos += c;
                            if ((DateTime.Now - lastUILoad).TotalMilliseconds > msDiffUpdate)
                            {
                                OnStreamAcquiringProgress(filePos, fileLength);
                                OnUpdate();
                                lastUILoad = DateTime.Now;
                            }
                        }
                    }
                }
            }
            finally
            {
                // Closes the file and then releases the native handle, using the final, possibly
                // renamed, path.
                if (fs != null)
                {
                    fs.Close();
                    NativeUtils.CloseHandle(filePath, taskInfo.Source);
                }
            }

            return true;
        }

        

        /// <summary>
        /// Used for streams that are not RandomStreamWrapper: always starts at position 0, and the
        /// total length is unknown, so -1 is reported.
        /// </summary>
        private bool AcquireStream(StreamWrapper stream, ref string filePath)
        {
            FileStream fs = null;

            long filePos = 0;
            try
            {

                if (System.IO.File.Exists(filePath))
                    filePath = NameChecker.CreateUniqueFileName(filePath);

                fs = new FileStream(NativeUtils.GetWritableHandle(filePath), FileAccess.ReadWrite);
                fs.Seek(0, SeekOrigin.Begin);

                byte[] buffer = new byte[bufferSize];

                DateTime lastUILoad = DateTime.Now;
                OnStreamAcquiringProgress(filePos, -1);
                OnUpdate();

                for (;;)
                {
                    runEvent.WaitOne();
                    if (CheckAbort())
                        return false;
                    {
                        lock (syncTask)
                            taskState = TaskState.tsRunning;

                        int count = 0;
                        // The number of bytes read comes back through count; zero ends the copy.
                        stream.Read(buffer, 0, bufferSize, ref count);
                        if (count == 0)
                        {
                            break;
                        }
                        
                        fs.Write(buffer, 0, count);
                        filePos += count;

                        if ((DateTime.Now - lastUILoad).TotalMilliseconds > msDiffUpdate)
                        {
                            OnStreamAcquiringProgress(filePos, -1);
                            OnUpdate();
                            lastUILoad = DateTime.Now;
                        }
                    }
                }
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    NativeUtils.CloseHandle(filePath, taskInfo.Source);
                }
            }
            return true;
        }

        /// <summary>
        /// Picks the resumable copy when the opened stream is a RandomStreamWrapper; startPos is
        /// ignored otherwise. filePath returns the name actually written.
        /// </summary>
        protected bool AcquireStreamFromStorage(StorageWrapper storage, string streamName, ref string filePath, long startPos)
        {
            using (StreamWrapper stream = storage.OpenStream(streamName))
            {
                if (stream == null)
                    throw new Exception("Cannot open stream " + streamName);

                bool ret = true;

                RandomStreamWrapper rstream = stream as RandomStreamWrapper;
                if (rstream != null)
                {
                    ret = AcquireRandomStream(rstream, ref filePath, startPos);
                }
                else
                {
                    ret = AcquireStream(stream, ref filePath);
                }
                return ret;
            }
        }

        /// <summary>
        /// Scales filePos by steps of 1000 and uses the step count as a DataSizeType. For example,
        /// 2500000 becomes 2.5 after two steps and is shown as "2.50". A fileLength of -1 shows
        /// "??" instead of a percentage.
        /// </summary>
        protected virtual void OnStreamAcquiringProgress(long filePos, long fileLength)
        {
            int units = 0;
            float f = filePos;
            while (f > 1000)
            {
                f /= 1000;
                units += 1;
            }

            DataSizeType sizeType = (DataSizeType)units;
            string num = Model.Model.MainModel.ResourceManager.GetHeader(sizeType.ToString());

            if (fileLength == -1)
            {
                taskInfo.Progress = string.Format(strAcquiring, f.ToString("###.00"), "??", num);
            }
            else
            {
                // For example, 250 of 1000 bytes gives 25.
                int perc = (int)(100.0 * filePos / fileLength);
                taskInfo.Progress = string.Format(strAcquiring, f.ToString("###.00"), perc, num);
            }
        }


        /// <summary>
        /// Reads the date only while it is still null. If the stream cannot be read, it falls back
        /// to the local computer's current time.
        /// </summary>
        protected void ReadDate(StorageWrapper storage, string name, ref DateTime? date)
        {
            if (date == null)
            {
                try
                {
                    using (StreamWrapper stream = storage.OpenStream(name))
                    {
                        date = ((DateTimeCaster)stream.Value).ValueUtc;
                    }
                }
                catch (BaseNativeException)
                {
                    // Set current date and time from the local computer...
                    DateTime now = DateTime.Now;
                    date = (DateTime)new DateTimeCaster(now, now.ToUniversalTime());
                }
            }
        }

        /// <summary>
        /// Writes the file's MD5 to a sidecar file with ".MD5" appended to the name. Any failure is
        /// only traced, so the copy's result is not affected.
        /// </summary>
        protected void WriteFileMD5(string filepath)
        {
            try
            {
                string MD5 = P2CModel.Reports.XSLTProcessor.CalcFileMD5(filepath);

                using (StreamWriter stream = new StreamWriter(filepath + ".MD5"))
                {
                    stream.WriteLine(MD5);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }

        }

    }
}
