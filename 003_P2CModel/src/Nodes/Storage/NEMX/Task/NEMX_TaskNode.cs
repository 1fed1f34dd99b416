/*
 * Models a task item in a message store as a message node with task-specific fields. The static
 * constructor loads localized category names and lookup tables of status, state, history,
 * ownership and acceptance labels, and registers each task property name under one of four
 * categories. ProcessStream lets the base class handle every stream first, then stores task values
 * in fields, turning enumeration codes into labels through SafeGetString. CreatePropertySpec later
 * substitutes those labels, and the formatted percentage, for the raw values when building
 * property entries. It therefore depends on ProcessStream having already run for the same
 * property.
 */
using System;
using System.Collections.Generic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Resources;
using System.Diagnostics.CodeAnalysis;
using UtilsLib;
using PropertySpec = UtilsLib.PropertyUtils.PropertySpec;

namespace P2CModel.Nodes.Storage.NEMX.Task
{
    [NodeType("SkipItem")]
    [NodeType("NEMX")]
    public class NEMX_TaskNode : NEMX_MessageNode, NEMX_Reccurencable
    {
        public class NEMX_TaskNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new NEMX_TaskNode(parent, storage);
            }
        }

        internal static string DatesTimesCategory;
        internal static string AttributesCategory;
        internal static string UsersCategory;
        internal static string PropertiesCategory;

        /// <summary>
        /// The four category names are read before the map is filled because each Add uses them.
        /// Since categoriesMap is filled from a static constructor, it is shared by the type and
        /// these entries are added once per process.
        /// </summary>
        static NEMX_TaskNode()
        {
            DatesTimesCategory = resourceManager.GetHeader("Properties.Task.dates_times");
            AttributesCategory = resourceManager.GetHeader("Properties.Task.attributes");
            UsersCategory = resourceManager.GetHeader("Properties.Task.users");
            PropertiesCategory = resourceManager.GetHeader("Properties.Task.properties");

            StatusStrings = InitializeStatusStrings();
            StateStrings = InitializeStateStrings();
            HistoryStrings = InitializeHistoryStrings();
            OwnershipStrings = InitializeOwnershipStrings();
            AcceptanceStateStrings = InitializeAcceptanceStateStrings();
            // Each property name is keyed exactly as ProcessStream switches on it, so
            // CreatePropertySpec finds the grid category by the same string.
            categoriesMap.Add("task_status", PropertiesCategory);
            categoriesMap.Add("task_percent_complete", DatesTimesCategory);
            categoriesMap.Add("task_is_team_task", AttributesCategory);
            categoriesMap.Add("task_start_date", DatesTimesCategory);
            categoriesMap.Add("task_due_date", DatesTimesCategory);
            categoriesMap.Add("task_date_completed", DatesTimesCategory);
            categoriesMap.Add("task_actual_effort_in_min", DatesTimesCategory);
            categoriesMap.Add("task_total_effort_in_min", DatesTimesCategory);
            categoriesMap.Add("task_task_state", PropertiesCategory);
            categoriesMap.Add("task_date_last_update", PropertiesCategory);
            categoriesMap.Add("task_is_recurence", AttributesCategory);
            categoriesMap.Add("task_task_history", PropertiesCategory);
            categoriesMap.Add("task_is_task_updates", AttributesCategory);
            categoriesMap.Add("task_is_complete", AttributesCategory);
            categoriesMap.Add("task_owner", UsersCategory);
            categoriesMap.Add("task_multiple_recipients", PropertiesCategory);
            categoriesMap.Add("task_assigner", UsersCategory);
            categoriesMap.Add("task_last_user", UsersCategory);
            categoriesMap.Add("task_ordina", PropertiesCategory);
            categoriesMap.Add("task_is_no_complete", AttributesCategory);
            categoriesMap.Add("task_last_delegate", UsersCategory);
            categoriesMap.Add("task_role", PropertiesCategory);
            categoriesMap.Add("task_ownership", PropertiesCategory);
            categoriesMap.Add("task_acceptance_state", PropertiesCategory);
            categoriesMap.Add("task_fix_offline", PropertiesCategory);
            categoriesMap.Add("task_is_status_complete", AttributesCategory);
            categoriesMap.Add("task_is_accepted", AttributesCategory);
            categoriesMap.Add("task_priority", PropertiesCategory);

        }

        /// <summary>
        /// Loads five status labels from keys TaskNode.Status.0 to TaskNode.Status.4; the list
        /// index is the code that arrives in the stream.
        /// </summary>
        private static List<string> InitializeStatusStrings()
        {
            var result = new List<string>();
            for (int i = 0; i <= 4; ++i)
            {
                result.Add(P2CModel.Model.Model.MainModel.ResourceManager.GetHeader("TaskNode.Status." + i));
            }
            return result;
        }

        /// <summary>
        /// Five state labels, for codes 0 to 4.
        /// </summary>
        private static List<string> InitializeStateStrings()
        {
            var result = new List<string>();
            for (int i = 0; i < 5; ++i)
            {
                result.Add(P2CModel.Model.Model.MainModel.ResourceManager.GetHeader("TaskNode.State." + i));
            }
            return result;
        }

        /// <summary>
        /// Six history labels, for codes 0 to 5.
        /// </summary>
        private static List<string> InitializeHistoryStrings()
        {
            var result = new List<string>();
            for (int i = 0; i < 6; ++i)
            {
                result.Add(P2CModel.Model.Model.MainModel.ResourceManager.GetHeader("TaskNode.History." + i));
            }
            return result;
        }

        /// <summary>
        /// Three ownership labels, for codes 0 to 2.
        /// </summary>
        private static List<string> InitializeOwnershipStrings()
        {
            var result = new List<string>();
            for (int i = 0; i < 3; ++i)
            {
                result.Add(P2CModel.Model.Model.MainModel.ResourceManager.GetHeader("TaskNode.Ownership." + i));
            }
            return result;
        }

        /// <summary>
        /// Four acceptance-state labels, for codes 0 to 3.
        /// </summary>
        private static List<string> InitializeAcceptanceStateStrings()
        {
            var result = new List<string>();
            for (int i = 0; i < 4; ++i)
            {
                result.Add(P2CModel.Model.Model.MainModel.ResourceManager.GetHeader("TaskNode.AcceptanceState." + i));
            }
            return result;
        }

        /// <summary>
        /// Label and name fields start as empty strings, so a property that never arrives in
        /// ProcessStream shows as empty rather than null.
        /// </summary>
        private string status = String.Empty;
        private string state = String.Empty;
        private string history = String.Empty;
        private string owner = String.Empty;
        private string assigner = String.Empty;
        private string lastUser = String.Empty;
        private string lastDelegate = String.Empty;
        private string role = String.Empty;
        private string ownership = String.Empty;
        private string acceptanceState = String.Empty;
        /// <summary>
        /// Lookup tables filled by the static constructor; SafeGetString indexes them with codes
        /// from the stream.
        /// </summary>
        private static List<string> StatusStrings;
        private static List<string> StateStrings;
        private static List<string> HistoryStrings;
        private static List<string> OwnershipStrings;
        private static List<string> AcceptanceStateStrings;

        /// <summary>
        /// Stored as a fraction, reinterpreted from the stream's raw 64-bit value; PercentComplete
        /// formats it for display.
        /// </summary>
        private double percentComplete;
        private bool isTeamTask;
        private DateTime startDate;
        private DateTime dueDate;
        private DateTime dateCompleted;
        private int actualEffort;
        private int estimatedEffort;
        private DateTime lastUpdate;
        private bool isRecurrence;
        private bool isStatusComplete;
        private bool isTaskUpdates;
        private bool isComplete;
        private long ordinal;
        private bool isNoCompute;
        private bool isAccepted;

        public string Status
        {
            get
            {
                return status;
            }
        }

        public bool IsComplete
        {
            get
            {
                return isComplete;
            }
        }

        public bool IsStatusComplete
        {
            get
            {
                return isStatusComplete;
            }
        }

        public string State
        {
            get
            {
                return state;
            }
        }

        public string Owner
        {
            get
            {
                return owner;
            }
        }

        public bool IsRecurence
        {
            get
            {
                return isRecurrence;
            }
        }

        public DateTime DateCompleted
        {
            get
            {
                return dateCompleted;
            }
        }

        public DateTime DueDate
        {
            get
            {
                return dueDate;
            }
        }

        public DateTime StartDate
        {
            get
            {
                return startDate;
            }
        }

        /// <summary>
        /// Formats the fraction with the P0 format, rounding to whole percent: 0.5 becomes 50
        /// percent and 0.123 becomes 12 percent, with the symbol placement of the current culture.
        /// </summary>
        public string PercentComplete
        {
            get
            {
                return percentComplete.ToString("P0");
            }
        }

        public NEMX_TaskNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        public override string IconName
        {
            get
            {
                return "mailtasks";
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed. Suppression is OK here, because readability is better without decomposition.")]
        protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            object displayVal = val;
            string categoryStr = category;
            categoriesMap.TryGetValue(propertyName, out categoryStr);
            if (propertyName == "task_status")
            {
                displayVal = status;
            }
            else if (propertyName == "task_task_state")
            {
                displayVal = state;
            }
            else if (propertyName == "task_percent_complete")
            {
                displayVal = PercentComplete;
            }
            else if (propertyName == "task_task_history")
            {
                displayVal = history;
            }
            else if (propertyName == "task_ownership")
            {
                displayVal = ownership;
            }
            else if (propertyName == "task_acceptance_state")
            {
                displayVal = acceptanceState;
            }
            return base.CreatePropertySpec(propertyName, categoryStr, displayVal);
        }

        /// <summary>
        /// Maps bad codes to the first label rather than throwing. With the five status labels,
        /// codes -1 and 7 both return the label at index 0. Every list passed here has at least
        /// three entries, so index 0 always exists.
        /// </summary>
        private string SafeGetString(List<string> strings, int index)
        {
            var safeIndex = index;
            if (safeIndex < 0 || safeIndex >= strings.Count)
            {
                safeIndex = 0;
            }
            return strings[safeIndex];
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed. Suppression is OK here, because readability is better without decomposition.")]
        protected override void ProcessStream(IStreamValue stream)
        {
            // The base class sees every stream first, including the task ones, before the fields
            // below are set.
            base.ProcessStream(stream);
            switch (stream.Name)
            {
                // Each case unboxes stream.Value to one exact type. A boxed value of any other
                // type, such as a long where an int is expected, throws InvalidCastException.
                case "task_status":
                    status = SafeGetString(StatusStrings, (int)stream.Value);
                    break;
                case "task_percent_complete":
                    // The stream carries the percentage as a long holding the bits of a double.
                    // Copying the bytes through BitConverter reinterprets them without numeric
                    // conversion, so 4602678819172646912 becomes 0.5, whereas a numeric cast would
                    // give about 4.6e18.
                    var progressDouble = (long)stream.Value;
                    percentComplete = BitConverter.ToDouble(BitConverter.GetBytes(progressDouble), 0);
                    break;
                case "task_is_team_task":
                    isTeamTask = (bool)stream.Value;
                    break;
                case "task_start_date":
                    // Date values are converted through the DateTimeCaster type before being
                    // stored as DateTime.
                    startDate = (DateTime)(DateTimeCaster)stream.Value;
                    break;
                case "task_due_date":
                    dueDate = (DateTime)(DateTimeCaster)stream.Value;
                    break;
                case "task_date_completed":
                    dateCompleted = (DateTime)(DateTimeCaster)stream.Value;
                    break;
                case "task_actual_effort_in_min":
                    actualEffort = (int)stream.Value;
                    break;
                case "task_total_effort_in_min":
                    estimatedEffort = (int)stream.Value;
                    break;
                case "task_task_state":
                    state = SafeGetString(StateStrings, (int)stream.Value);
                    break;
                case "task_date_last_update":
                    lastUpdate = (DateTime)(DateTimeCaster)stream.Value;
                    break;
                case "task_is_recurence":
                    isRecurrence = (bool)stream.Value;
                    break;
                case "task_is_status_complete":
                    isStatusComplete = (bool)stream.Value;
                    break;
                case "task_task_history":
                    history = SafeGetString(HistoryStrings, (int)stream.Value);
                    break;
                case "task_is_task_updates":
                    isTaskUpdates = (bool)stream.Value;
                    break;
                case "task_is_complete":
                    isComplete = (bool)stream.Value;
                    break;
                case "task_owner":
                    // Name fields keep the stream string as it arrives, so a null stream value
                    // leaves the field null instead of the empty default.
                    owner = (string)stream.Value;
                    break;
                case "task_assigner":
                    assigner = (string)stream.Value;
                    break;
                case "task_last_user":
                    lastUser = (string)stream.Value;
                    break;
                case "task_ordina":
                    ordinal = (long)stream.Value;
                    break;
                case "task_is_no_complete":
                    isNoCompute = (bool)stream.Value;
                    break;
                case "task_last_delegate":
                    lastDelegate = (string)stream.Value;
                    break;
                case "task_role":
                    role = (string)stream.Value;
                    break;
                case "task_ownership":
                    ownership = SafeGetString(OwnershipStrings, (int)stream.Value);
                    break;
                case "task_acceptance_state":
                    acceptanceState = SafeGetString(AcceptanceStateStrings, (int)stream.Value);
                    break;
                case "task_is_accepted":
                    isAccepted = (bool)stream.Value;
                    break;
                default:
                    break;
            }
        }
    }
}
