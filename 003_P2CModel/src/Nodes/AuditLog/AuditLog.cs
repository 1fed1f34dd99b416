using static dorlafen.Interfaces.CaseDB.Bookmark;
using P2CModel.CounterLogic;
using P2CModel.LogLogic;
using P2CModel.Model;
using P2CModel.NodesLogic;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Xsl;
using UtilsLib;
using UtilsLib.Generic;
using UtilsLib.PropertyUtils;
using UtilsLib.Utills;
using dorlafen.Interfaces;

namespace P2CModel.Nodes.AuditLog
{
    /// <summary>
    /// Root of an audit log result. It holds one child per record passed in and shows them as a
    /// grid.
    /// </summary>
    [NodeType("AuditLog")]
    public class AuditLogResultNode : BaseContainerNode, IGridNode
    {
        static List<string> propertiesColumnsNames;
        static string strName;

        /// <summary>
        /// Runs once per type. The column names are resolved through the resource manager, so they
        /// follow its language at that moment.
        /// </summary>
        static AuditLogResultNode()
        {
            propertiesColumnsNames = new List<string>();

            strName = resourceManager.GetHeader("Nodes.AuditLogResultNode.Name");

            // The columns are added in the same order AuditRecordNode adds its properties:
            // category, date, path, access, MD5, SHA1. The grid columns depend on that order.
            propertiesColumnsNames.Add(
                    resourceManager.GetHeader("Nodes.AuditLog.Properties.AuditLogCategory"));
            propertiesColumnsNames.Add(
                    resourceManager.GetHeader("Nodes.AuditLog.Properties.AuditLogDate"));
            propertiesColumnsNames.Add(
                    resourceManager.GetHeader("Nodes.AuditLog.Properties.AuditLogPath"));
            propertiesColumnsNames.Add(
                    resourceManager.GetHeader("Nodes.AuditLog.Properties.AuditLogAccess"));
            propertiesColumnsNames.Add(
                    resourceManager.GetHeader("Nodes.AuditLog.Properties.AuditLogMd5"));
            propertiesColumnsNames.Add(
                    resourceManager.GetHeader("Nodes.AuditLog.Properties.AuditLogSha1"));
        }

        /// <summary>
        /// Every element of logRecords must be an AuditLogRecord, or the foreach cast throws. An
        /// empty list gives a root with no children.
        /// </summary>
        public AuditLogResultNode(ArrayList logRecords)
            : base(null)
        {
            foreach (AuditLogRecord record in logRecords)
                nodes.Add(new AuditRecordNode(this, record));

            // Marks the children as loaded, so the base never tries to read them again.
            // CreateReader returns null, so this node has no reader to load them with.
            nodesReaded = true;
        }

        public ISortingValueCreator SortingValueCreator
        {
            get
            {
                // No custom sorting values are provided.
                return null;
            }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            get
            {
                return propertiesColumnsNames;
            }
        }

        protected override IReader CreateReader()
        {
            return null;
        }

        public override NodeCategory Category
        {
            get
            {
                return NodeCategory.Case;
            }
        }

        public override string IconName
        {
            get
            {
                return "forensic_container";
            }
        }

        protected override PropertyBag PropertyBag
        {
            get
            {
                // The root has no properties of its own.
                return null;
            }
        }

        public override string Name
        {
            get
            {
                return strName;
            }
        }
    }

    /// <summary>
    /// One audit record. Its properties are decoded from the record's binary Data the first time
    /// the property bag is requested.
    /// </summary>
    [NodeType("AuditLog")]
    public class AuditRecordNode : BaseContainerNode
    {
        private static string strPropCategory =
                resourceManager.GetHeader("Nodes.AuditLog.PropertiesCategory");
        private static string auditLogCategory =
                resourceManager.GetHeader("Nodes.AuditLog.Properties.AuditLogCategory");
        private static string auditLogDate =
                resourceManager.GetHeader("Nodes.AuditLog.Properties.AuditLogDate");
        private static string auditLogPath =
                resourceManager.GetHeader("Nodes.AuditLog.Properties.AuditLogPath");
        private static string auditLogAccess =
                resourceManager.GetHeader("Nodes.AuditLog.Properties.AuditLogAccess");
        private static string auditLogMd5 =
                resourceManager.GetHeader("Nodes.AuditLog.Properties.AuditLogMd5");
        private static string auditLogSha1 =
                resourceManager.GetHeader("Nodes.AuditLog.Properties.AuditLogSha1");

        /// <summary>
        /// Category and date come straight from this record. Path, access and the hashes come from
        /// its Data bytes.
        /// </summary>
        AuditLogRecord logRecord;
        PropertyBag propertyBag = new PropertyBag();

        public AuditRecordNode(INode parentNode, AuditLogRecord logRecord)
            : base(parentNode)
        {
            this.logRecord = logRecord;
            // Every value request is answered from the default value stored in each PropertySpec,
            // so the values are fixed once the bag is filled.
            propertyBag.GetValue += new PropertySpecEventHandler(propertyBag_GetValue);
        }

        protected override IReader CreateReader()
        {
            return null;
        }

        public override bool IsContainer
        {
            get
            {
                return false;
            }
        }

        public override NodeCategory Category
        {
            get
            {
                return NodeCategory.Case;
            }
        }

        public override string IconName
        {
            get
            {
                return "forensic_container";
            }
        }

        protected override PropertyBag PropertyBag
        {
            get
            {
                // The lock keeps two threads from both seeing an empty bag and filling it twice.
                lock (propertyBag)
                {
                    // An empty bag means it has not been filled yet. Once filled it always holds
                    // six properties, so the fill runs only once.
                    if (propertyBag.Properties.Count == 0)
                        FillPropertyBag();
                }

                return propertyBag;
            }
        }

        /// <summary>
        /// The record id serves as both the display name and the URL name.
        /// </summary>
        public override string Name
        {
            get
            {
                return logRecord.Id.ToString();
            }
        }

        public override string URLName
        {
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// Unhooks the handler and clears the bag. The null check stops a second Dispose from
        /// failing. Reading PropertyBag after Dispose would lock on null and throw.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            if (propertyBag != null)
            {
                propertyBag.GetValue -= new PropertySpecEventHandler(propertyBag_GetValue);
                propertyBag.Properties.Clear();
                propertyBag = null;
            }
        }

        /// <summary>
        /// Adds one read-only property. The value becomes its default, and the GetValue handler
        /// returns that default.
        /// </summary>
        void AddProperty(string name, string category, object val)
        {
            // A null value becomes an empty string, because val.GetType() below needs an instance
            // and would throw on null.
            if (val == null)
                val = "";

            PropertySpec prop = new PropertySpec(name, val.GetType(),
                    category, "", val);
            prop.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
            propertyBag.Properties.Add(prop);
        }

        struct AuditRecordDataStruct
        {
            public string Path;
            public string Access;
            public string Md5;
            public string Sha1;
        }

        /// <summary>
        /// Decodes the Data bytes, then adds the properties in the order the root's columns expect.
        /// </summary>
        void FillPropertyBag()
        {
            AuditRecordDataStruct record = new AuditRecordDataStruct();

            // Data holds four wide strings one after another: path, access, MD5, SHA1. The reads
            // must keep this order. If Data is short, the exception comes up through the
            // PropertyBag getter.
            using (MemoryStream ms = new MemoryStream(logRecord.Data))
            using (BinaryReader br = new BinaryReader(ms))
            {
                record.Path = ParseHelper.ReadWString(br);
                record.Access = ParseHelper.ReadWString(br);
                record.Md5 = ParseHelper.ReadWString(br);
                record.Sha1 = ParseHelper.ReadWString(br);
            }

            AddProperty(auditLogCategory, strPropCategory, logRecord.Category);
            AddProperty(auditLogDate, strPropCategory, logRecord.Date);
            AddProperty(auditLogPath, strPropCategory, record.Path);
            AddProperty(auditLogAccess, strPropCategory, record.Access);
            AddProperty(auditLogMd5, strPropCategory, record.Md5);
            AddProperty(auditLogSha1, strPropCategory, record.Sha1);
        }

        /// <summary>
        /// Any failure is sent to the model's exception handler and not thrown into the property
        /// grid.
        /// </summary>
        void propertyBag_GetValue(object sender, PropertySpecEventArgs e)
        {
            try
            {
                e.Value = e.Property.DefaultValue;
            }
            catch (Exception exc)
            {
                Model.Model.MainModel.OnProcessException(exc);
            }
        }
    }
}
