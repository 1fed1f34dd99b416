/*
 * Holds the string keys for the audit log's property category and its date, path, access and hash
 * fields as compile-time constants, so each use spells them alike.
 */
namespace P2CModel.Nodes.AuditLog
{
    public class AuditLogNames
    {
        public const string PropertiesCategory = "PropertiesCategory";
        public const string AuditLogCategory = "AuditLogCategory";
        public const string AuditLogDate = "AuditLogDate";
        public const string AuditLogPath = "AuditLogPath";
        public const string AuditLogAccess = "AuditLogAccess";
        public const string AuditLogMd5 = "AuditLogMd5";
        public const string AuditLogSha1 = "AuditLogSha1";
    }
}
