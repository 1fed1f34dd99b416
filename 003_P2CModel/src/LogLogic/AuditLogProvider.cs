/*
 * Exposes a native audit log as category and record queries whose results are streamed to a
 * caller's delegate. Each query creates an EnumObserver and attaches a handler from a per-call
 * EnumObserverProcessor. It then runs the native enumeration and detaches the handler in finally,
 * before the observer is disposed. Every non-empty buffer the observer delivers is decoded with a
 * BinaryReader into one AuditLogCategory or AuditLogRecord and passed on at once, so results
 * arrive one at a time rather than as a list.
 */
using System;
using System.IO;
using UtilsLib.Utills;
using P2CModel.NativeWrappers;

using dorlafen.Interfaces;

namespace P2CModel.LogLogic
{
  public class AuditLogProvider : IFsLogProvider
  {
    private P2CModel.NativeWrappers.IAuditLog auditLog;
    private object synIndexing = new object();

    /// <summary>
    /// Passed in place of any absent filter, so a missing category, start time or end time each
    /// goes to the native call as -1.
    /// </summary>
    private static int nullValue = -1;

    /// <summary>
    /// Binds one caller delegate to the observer callbacks, and a new instance is made per query so
    /// each query reports to its own delegate.
    /// </summary>
    private class EnumObserverProcessor
    {
      private dorlafen.Interfaces.ResultDataDelegate resDelegate;
      public EnumObserverProcessor(dorlafen.Interfaces.ResultDataDelegate resDelegate)
      {
        this.resDelegate = resDelegate;
      }
      public void EnumObserver_OnProgressExtended_GetLogCategories(byte[] buffer, ref bool continue_)
      {
        // Empty buffers are ignored, and a null delegate means nothing is decoded at all.
        if(buffer.Length > 0 && resDelegate != null)
        {
          AuditLogCategory auditLogCategory = new AuditLogCategory();
          using(MemoryStream ms = new MemoryStream(buffer))
          using(BinaryReader reader = new BinaryReader(ms))
          {
            // The buffer is read in order as a 32-bit id, then a string decoded by ParseHelper.
            auditLogCategory.Id = reader.ReadInt32();
            auditLogCategory.Category = ParseHelper.ReadWString(reader);
          }
          resDelegate.Invoke(auditLogCategory);
        }
      }
      public void EnumObserver_OnProgressExtended_GetLogs(byte[] buffer, ref bool continue_)
      {
        if(buffer.Length > 0 && resDelegate != null)
        {
          AuditLogRecord auditLog = new AuditLogRecord();
          using(MemoryStream ms = new MemoryStream(buffer))
          using(BinaryReader reader = new BinaryReader(ms))
          {
            // The buffer is read in order as a 64-bit id, a 64-bit UTC FILETIME converted with
            // FromFileTimeUtc, the category string, then a data buffer.
            auditLog.Id = reader.ReadInt64();
            auditLog.Date = DateTime.FromFileTimeUtc(reader.ReadInt64());
            auditLog.Category = ParseHelper.ReadWString(reader);
            auditLog.Data = ParseHelper.ReadBuffer(reader);
          }
          resDelegate.Invoke(auditLog);
        }
      }
    }

    public AuditLogProvider(P2CModel.NativeWrappers.IAuditLog auditLog)
    {
      this.auditLog = auditLog;
    }
    #region IFsLogProvider Members

    public void GetLogCategories(ResultDataDelegate del)
    {
      using(EnumObserver enumObserver = new EnumObserver())
      {
        EnumObserverProcessor enumObsProcessor = new EnumObserverProcessor(del);
        try
        {
          enumObserver.ProgressExtended += new EnumObserver.ProgressExtendedDelegate(enumObsProcessor.EnumObserver_OnProgressExtended_GetLogCategories);
          auditLog.GetLogCategories(enumObserver);
        }
        finally
        {
          enumObserver.ProgressExtended -= new EnumObserver.ProgressExtendedDelegate(enumObsProcessor.EnumObserver_OnProgressExtended_GetLogCategories);
        }
      }
    }

    public void GetLogs(int? categoryId, DateTime? Date1, DateTime? Date2, ResultDataDelegate del)
    {
      using(EnumObserver enumObserver = new EnumObserver())
      {
        EnumObserverProcessor enumObsProcessor = new EnumObserverProcessor(del);
        try
        {
          enumObserver.ProgressExtended += new EnumObserver.ProgressExtendedDelegate(enumObsProcessor.EnumObserver_OnProgressExtended_GetLogs);
          // Missing filters stay at -1 and dates become UTC FILETIME ticks; for example, Date1 set
          // and Date2 null sends a real fromDate with toDate = -1.
          int category = nullValue;
          long fromDate = nullValue;
          long toDate = nullValue;
          if(categoryId.HasValue)
            category = categoryId.Value;
          if(Date1.HasValue)
            fromDate = Date1.Value.ToFileTimeUtc();
          if(Date2.HasValue)
            toDate = Date2.Value.ToFileTimeUtc();

          auditLog.QueryAuditRecords(category, fromDate, toDate, enumObserver);
        }
        finally
        {
          enumObserver.ProgressExtended -= new EnumObserver.ProgressExtendedDelegate(enumObsProcessor.EnumObserver_OnProgressExtended_GetLogs);
        }
      }
    }

    /// <summary>
    /// Unfiltered query in which all three filters reach QueryAuditRecords as -1.
    /// </summary>
    public void GetLogs(ResultDataDelegate del)
    {
      GetLogs(null, null, null, del);
    }
    
    #endregion
  }
}
