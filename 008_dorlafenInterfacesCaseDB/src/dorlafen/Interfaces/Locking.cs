/*
 * Scoped guards over a ReaderWriterLock. Each constructor takes the lock with no timeout and
 * Dispose releases it, so a using block pairs every acquire with its release.
 */
using System;
using System.Threading;

namespace dorlafen.Interfaces
{
    public class ReaderLockGuard : IDisposable
    {
        private ReaderWriterLock readerLock;
        public ReaderLockGuard(ReaderWriterLock readerLock)
        {
            this.readerLock = readerLock;
            this.readerLock.AcquireReaderLock(Timeout.Infinite);
        }
        public void Dispose()
        {
            this.readerLock.ReleaseReaderLock();
            // The field is nulled, so a second Dispose throws NullReferenceException instead of
            // releasing the lock twice.
            this.readerLock = null;
            GC.SuppressFinalize(this);
        }
    }

	public class WriterLockGuard : IDisposable
    {
        private ReaderWriterLock writerLock;

        public WriterLockGuard(ReaderWriterLock writerLock, ManualResetEvent manualResetEvent)
        {
            this.writerLock = writerLock;
            // Blocks until the event is signalled and only then waits for the writer lock, so
            // resetting the event holds off new writers.
            manualResetEvent.WaitOne();
            this.writerLock.AcquireWriterLock(Timeout.Infinite);
        }

        public void Dispose()
        {
            this.writerLock.ReleaseWriterLock();
            this.writerLock = null;
            GC.SuppressFinalize(this);
        }
    }
}
