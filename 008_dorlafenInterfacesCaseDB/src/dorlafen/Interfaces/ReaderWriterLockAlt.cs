using System;
using System.Threading;

namespace dorlafen.Interfaces
{
    /// <summary>
    /// Runs an action under a shared (read) or exclusive (write) lock, released when it returns.
    /// </summary>
    public class ReaderWriterLockAlt
    {
        private readonly ReaderWriterLockSlim rwLock;

        public ReaderWriterLockAlt(bool supportsRecursion)
        {
            rwLock = new ReaderWriterLockSlim(supportsRecursion ? LockRecursionPolicy.SupportsRecursion : LockRecursionPolicy.NoRecursion);
        }

        public void ReadLock(Action action)
        {
            rwLock.EnterReadLock();
            try { action(); }
            finally { rwLock.ExitReadLock(); }
        }

        public void WriteLock(Action action)
        {
            rwLock.EnterWriteLock();
            try { action(); }
            finally { rwLock.ExitWriteLock(); }
        }
    }
}
