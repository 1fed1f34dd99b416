using static dorlafen.Interfaces.CaseDB.Bookmark;
using P2CModel.CounterLogic;
using P2CModel.Model;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Parsers;
using SessionsWrapper;
using System;
using System.Diagnostics;
using System.Xml.Xsl;
using UtilsLib;
using UtilsLib.Generic;
using UtilsLib.PropertyUtils;
using UtilsLib.Utills;
using dorlafen.Interfaces;

namespace P2CModel.Nodes.Storage
{
    namespace EvtxParser
    {
        /// <summary>
        /// Leaf entry of a Windows event log storage. The entry type picks its icon, and the
        /// description is read from the storage when TextInfo is asked for.
        /// </summary>
        [NodeType("EvtxParser")]
        public class EvtxEntryItemNode : StorageFileNode, ITextInfoNode
        {
            #region IStorageNodeGenerator Members

            public class EvtxEntryNodeGenerator : IStorageNodeGenerator
            {
                #region IStorageNodeGenerator Members

                public StorageNode CreateNode(INode parent, StorageWrapper storage)
                {
                    return new EvtxEntryItemNode(parent, storage);
                }

                #endregion
            }

            #endregion

            /// <summary>
            /// Holds the last description read by TextInfo. A failed read leaves an empty string
            /// here, not null.
            /// </summary>
            ObjectRef<string> descriptionStr = new ObjectRef<string>(null);
            string info = "";
            /// <summary>
            /// Default icon, used until a "type" stream gives a known event type.
            /// </summary>
            String iconname = "evt_type_info_sm";

            public EvtxEntryItemNode(INode parent, StorageWrapper storage)
                : base(parent, storage)
            {
                // Names the stream that is mounted when the entry is opened.
                MountStreamName = "text_file";
            }

            internal override string PropertyResourcePrefics
            {
                get { return "Properties.EventLog."; }
            }

            internal override string DefaultPropertyCategory
            {
                get { return resourceManager.GetHeader("Properties.Category.EventLogItems"); }
            }

            public override bool IsContainer
            {
                get { return false; }
            }

            public override string IconName
            {
                get { return iconname; }
            }

            public override bool CanBeIndexed
            {
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// Consumes "text_info" and "type" here, so the base class never sees these two
            /// streams. Every other stream goes to the base.
            /// </summary>
            protected override void ProcessStream(IStreamValue stream)
            {
                if (stream.Name == "text_info")
                {
                    info = (string)stream.Value;
                    return;
                }
                else if (stream.Name == "type")
                {
                    // A type other than Error, Information or Warning falls through every case and
                    // keeps the current icon.
                    switch (((string)stream.Value))
                    {
                        case "Error": iconname = "evt_type_err_sm"; break;
                        case "Information": iconname = "evt_type_info_sm"; break;
                        case "Warning": iconname = "evt_type_warn_sm"; break;
                    }

                    return;
                }
                base.ProcessStream(stream);
            }

            /// <summary>
            /// Opens the "description" stream on every call, so each read reaches the storage
            /// again.
            /// </summary>
            public string TextInfo
            {
                get
                {
                    try
                    {
                        // The stream is disposed as soon as its value is copied out.
                        using (var sw = this.Storage.OpenStream("description"))
                        {
                            descriptionStr.Value = (string)sw.Value;
                        }
                    }
                    catch (BaseNativeException exc)
                    {
                        Trace.WriteLine(exc);
                        descriptionStr.Value = "";
                    }
                    return descriptionStr.Value;
                }
            }

            public override bool IsExportable
            {
                get
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Stream, column and field names shared by the event log nodes. The stream names must
        /// match the names the parser writes, such as "text_info", "type" and "description".
        /// </summary>
        public class Names
        {
            public const string TextInfo = "text_info";

            public const string EventColumnEventId = "event_id";
            public const string EventColumnDateTime = "date_and_time";
            public const string EventColumnType = "type";
            public const string EventColumnSource = "source";
            public const string EventColumnComputer = "computer";
            public const string EventColumnCategory = "type_category";
            public const string EventColumnUserName = "user_name";

            public const string EventDescriptionName = "description";

            public const string FieldType = "Type";
            public const string FieldSource = "Source";
            public const string FieldDateTime = "Date_and_Time";
            public const string FieldUserName = "User";
            public const string FieldComputerName = "Computer";
            public const string FieldEventId = "Event_ID";
            public const string FieldCategory = "Task_Category";

            public const string eventTypeError = "Error";
            public const string eventTypeInfo = "Information";
            public const string eventTypeWarn = "Warning";
        }
    }
}
