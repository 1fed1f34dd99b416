/*
 * Leaf node for one event log entry. As the storage delivers the entry's streams, ProcessStream
 * keeps the text info, picks an error, information or warning icon from the entry type, and passes
 * every other stream to the base node. TextInfo reads the description stream afresh on each
 * access. The node is not a container and reports itself as neither indexable nor exportable.
 */
using System.Diagnostics;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using UtilsLib.Generic;

namespace P2CModel.Nodes.Storage.EventLogParser
{
    [NodeType("EventLog")]
    public class EventLogEntryItemNode : StorageFileNode, ITextInfoNode
    {
        public class EventLogEntryNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new EventLogEntryItemNode(parent, storage);
            }
        }

        ObjectRef<string> descriptionStr = new ObjectRef<string>(null);
        private string info = "";
        /// <summary>
        /// The information icon is the default. It stays when no type stream arrives or when the
        /// type value matches none of the three known types.
        /// </summary>
        private string iconname = "evt_type_info_sm";

        public EventLogEntryItemNode(INode parent, StorageWrapper storage) : base(parent, storage)
        {
            MountStreamName = "text_file";
        }

        #region Overide for Property Displaing implementation
        internal override string PropertyResourcePrefics
        {
            get { return "Properties.EventLog."; }
        }

        internal override string DefaultPropertyCategory
        {
            get { return resourceManager.GetHeader("Properties.Category.EventLogItems"); }
        }
        #endregion

        public override bool IsContainer
        {
            get { return false; }
        }

        public override string IconName
        {
            get
            {
                return iconname;
            }
        }

        public override bool CanBeIndexed
        {
            get { return false; }
        }

        protected override void ProcessStream(IStreamValue stream)
        {
            // Names here is the EventLogParser class of this namespace, not the case storage class
            // of the same name. Type values must match exactly, so "error" in lower case leaves
            // the icon unchanged.
            switch (stream.Name)
            {
                case EventLogParser.Names.TextInfo:
                    info = (string)stream.Value;
                    break;
                case Names.EventColumnType:
                    switch ((string)stream.Value)
                    {
                        case Names.eventTypeError: iconname = "evt_type_err_sm"; break;
                        case Names.eventTypeInfo: iconname = "evt_type_info_sm"; break;
                        case Names.eventTypeWarn: iconname = "evt_type_warn_sm"; break;
                    }
                    break;
                default:
                    base.ProcessStream(stream);
                    break;
            }
        }

        public string TextInfo
        {
            get
            {
                try
                {
                    // The stream is opened and disposed on every read, so each access costs a
                    // native open. A BaseNativeException is traced and turned into an empty
                    // string, while any other exception reaches the caller.
                    using (StreamWrapper stream = Storage.OpenStream(Names.EventDescriptionName))
                    {
                        descriptionStr.Value = (string)stream.Value;
                    }
                }
                catch (BaseNativeException ex)
                {
                    Trace.WriteLine(ex);
                    descriptionStr.Value = "";
                }
                
                return descriptionStr.Value;
            }
        }

        public override bool IsExportable
        {
            get { return false; }
        }
    }
}
