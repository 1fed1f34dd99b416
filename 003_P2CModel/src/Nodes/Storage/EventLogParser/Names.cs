/*
 * Holds the stream names, display field keys and entry type values used by event log nodes.
 * EventLogEntryItemNode compares the value of its type stream against the three type constants to
 * choose its icon, and opens the description stream by name.
 */
using System;
using P2CModel.Nodes.Storage.EventLogParser;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.EventLogParser
{
    public class Names
    {
        // machine names
        public const string TextInfo = "text_info";
        /// <summary>
        /// Machine names identify streams by exact string, so changing one breaks lookups such as
        /// the type switch and the description stream open in EventLogEntryItemNode.
        /// </summary>
        public const string EventColumnEventId = "event_id";
        public const string EventColumnDateTime = "date_and_time";
        public const string EventColumnType = "type";
        public const string EventColumnSource = "source";
        public const string EventColumnComputer = "computer";
        public const string EventColumnCategory = "type_category";
        public const string EventColumnUserName = "user_name";
        public const string EventDescriptionName = "description";

        // FIELD TYPES
        public const string FieldType = "Type";
        public const string FieldSource = "Source";
        public const string FieldDateTime = "Date_and_Time";
        public const string FieldUserName = "User";
        public const string FieldComputerName = "Computer";
        public const string FieldEventId = "Event_ID";
        public const string FieldCategory = "Task_Category";

        // TYPES
        // "Warning" | "Information" | "Error"
        public const string eventTypeError = "Error";
        /// <summary>
        /// These values are matched case-sensitively in a string switch, so only these exact
        /// spellings select an icon.
        /// </summary>
        public const string eventTypeInfo = "Information";
        public const string eventTypeWarn = "Warning";
    }
}
