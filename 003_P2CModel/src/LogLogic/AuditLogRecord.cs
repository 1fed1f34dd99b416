/*
 * Audit log entry holding its id, date, category name and raw data.
 */
using System;

namespace P2CModel.LogLogic
{
    public class AuditLogRecord
    {
        public Int64 Id;
		public DateTime Date;
        public String Category;
        public Byte[] Data;
    }
}
