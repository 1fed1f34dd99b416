/*
 * Declares log-category and log queries that hand results to a ResultDataDelegate instead of
 * returning them; the filters of the longer GetLogs are nullable.
 */
using System;
using dorlafen.Interfaces;

namespace P2CModel.LogLogic
{
    public interface IFsLogProvider : IUnknownProvider
    {
        void GetLogCategories(ResultDataDelegate del);
        void GetLogs(Int32? categoryId, DateTime? Date1, DateTime? Date2, ResultDataDelegate del);
        void GetLogs(ResultDataDelegate del);
    }
}
