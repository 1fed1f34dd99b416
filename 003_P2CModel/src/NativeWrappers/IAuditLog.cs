/*
 * Declares disposable audit-log queries that report records and categories through an
 * EnumObserver.
 */
using System;

namespace P2CModel.NativeWrappers
{
    public interface IAuditLog : IDisposable
    {
        void QueryAuditRecords(int categoryId, long dateStart, long dateEnd, EnumObserver enumObserver);
        void GetLogCategories(EnumObserver enumObserver);
    }
}
