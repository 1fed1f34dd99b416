/*
 * Wraps a native audit log object held as a raw handle. The queries pass the handle, the category
 * id, the date range and the observer's native pointer to native exports taken from one static
 * AuditLogWrapper. Each native return value goes to BaseNativeException.Dispatch. Dispose destroys
 * the native object once.
 */
using System;
using dorlafen.Interfaces;
using P2CModel.LogLogic;
using P2CModel.NodesLogic;

namespace P2CModel.NativeWrappers
{
    public class AuditLog : IAuditLog
    {
        /// <summary>
        /// Zero after Dispose.
        /// </summary>
        private System.IntPtr self = System.IntPtr.Zero;

        private object locker = new object();

        public AuditLog(System.IntPtr self)
        {
            this.self = self;
        }

        public void QueryAuditRecords(int categoryId, long dateStart, long dateEnd, EnumObserver enumObserver)
        {
            IntPtr enumObserverSelf = IntPtr.Zero;
            // A null observer is passed to the native side as IntPtr.Zero.
            if (enumObserver != null)
            {
                enumObserverSelf = enumObserver.Self;
            }
            BaseNativeException.Dispatch(auditLogWrapper.QueryAuditRecords_AuditLog(self, categoryId, dateStart, dateEnd, enumObserverSelf));
        }

        public void GetLogCategories(EnumObserver enumObserver)
        {
            IntPtr enumObserverSelf = IntPtr.Zero;
            if (enumObserver != null)
            {
                enumObserverSelf = enumObserver.Self;
            }
            BaseNativeException.Dispatch(auditLogWrapper.GetLogCategories_AuditLog(self, enumObserverSelf));
        }

        /// <summary>
        /// Shared by all instances and built when the type is first used, with a loader for the
        /// P2CNative library.
        /// </summary>
        static AuditLogWrapper auditLogWrapper = new AuditLogWrapper("P2CNative");

        #region IDisposable Members

        public void Dispose()
        {
            // The lock and the zeroing make Dispose idempotent: a second call, even from another
            // thread, finds the handle zero and skips the native destructor.
            lock (locker)
            {
                if (self != System.IntPtr.Zero)
                {
                    BaseNativeException.Dispatch(auditLogWrapper.Dtor_AuditLog(self));
                    self = System.IntPtr.Zero;
                }
            }
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
