/*
 * Binds three cdecl exports of a native library to managed delegate types: two audit log queries
 * and a destructor. A NativeDllLoader created for the given library name resolves each export by
 * its name string. AuditLog calls the resulting delegates with its native handle and passes what
 * they return to BaseNativeException.Dispatch. Dispose releases the loader.
 */
using System;
using System.Runtime.InteropServices;
using UtilsLib.Native;

namespace P2CModel.NativeWrappers
{
    internal class AuditLogWrapper : IDisposable
    {
        /// <summary>
        /// The trailing comment gives the native method this export serves; the delegate mirrors
        /// it, with IntPtr standing for the handle and the observer.
        /// </summary>
        private const string queryAuditRecordsName = "QueryAuditRecords_AuditLog";//virtual void QueryAuditRecords(int categoryId, long dateStart, long dateEnd, IEnumObserver^ enumObserver);
        /// <summary>
        /// Cdecl matches the exports' calling convention; each of the three delegates returns an
        /// IntPtr.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr QueryAuditRecords_AuditLog_Delegate(IntPtr self, int categoryId, long dateStart, long dateEnd, IntPtr enumObserver);

        private const string getLogCategoriesName = "GetLogCategories_AuditLog";//virtual void GetLogCategories(IEnumObserver^ enumObserver);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr GetLogCategories_AuditLog_Delegate(IntPtr self, IntPtr enumObserver);

        /// <summary>
        /// The loader looks the destructor up by exactly this string.
        /// </summary>
        private const string destructorName = "dtor_AuditLog";
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr Dtor_AuditLog_Delegate(IntPtr self);

        NativeDllLoader nativeDllLoader = null;

        public AuditLogWrapper(string dllName)
        {
            nativeDllLoader = new NativeDllLoader(dllName);
        }

        /// <summary>
        /// Each property asks the loader on every access; this class keeps no delegate of its own.
        /// </summary>
        public Dtor_AuditLog_Delegate Dtor_AuditLog
        {
            get
            {
                return nativeDllLoader.GetDelegate<Dtor_AuditLog_Delegate>(destructorName);
            }
        }

        public QueryAuditRecords_AuditLog_Delegate QueryAuditRecords_AuditLog
        {
            get
            {
                return nativeDllLoader.GetDelegate<QueryAuditRecords_AuditLog_Delegate>(queryAuditRecordsName);
            }
        }

        public GetLogCategories_AuditLog_Delegate GetLogCategories_AuditLog
        {
            get
            {
                return nativeDllLoader.GetDelegate<GetLogCategories_AuditLog_Delegate>(getLogCategoriesName);
            }
        }

        public void Dispose()
        {
            nativeDllLoader.Dispose();
        }
    }
}
