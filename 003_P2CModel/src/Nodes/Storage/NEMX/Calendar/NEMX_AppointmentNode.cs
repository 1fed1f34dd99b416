/*
 * Represents an appointment item as a node. Each incoming stream goes first to the base message
 * node, and ProcessStream then keeps the appointment-specific values in private fields.
 * CreatePropertySpec decides how each property is shown, using the busy-status labels and the
 * categoriesMap entries that the static constructor builds once per type from localized resource
 * headers. A nested generator builds the node for a given parent and storage.
 */
#region

using System;
using System.Drawing.Design;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;
using UtilsLib.Utills;

#endregion

namespace P2CModel.Nodes.Storage.NEMX.Calendar
{
    [NodeType("NEMX"), NodeType("SkipItem")]
    public class NEMX_AppointmentNode : NEMX_MessageNode, NEMX_Reccurencable
    {
        #region Categories

        /// <summary>
        /// Localized section titles used to group the appointment properties; each is filled once
        /// by the static constructor from a resource header.
        /// </summary>
        internal static string CommonCategory;
        internal static string TimesCategory;
        internal static string ReminderCategory;
        internal static string OtherCategory;

        #endregion

        /// <summary>
        /// Busy-status labels indexed by the stored number, in the order the static constructor
        /// builds them: 0 Free, 1 Tentative, 2 Busy, 3 Out of office.
        /// </summary>
        private static readonly string[] BusyStatusNames;
        private bool recurring = false;
        private DateTime start;
        private DateTime end;
        private bool isAllDay;
        private int duration;
        private bool isReminderSet;
        private DateTime reminderTime;
        private int reminderMinutesBeforeStart;
        private bool isComplete;

        public DateTime Start
        {
            get { return start; }
        }

        public DateTime End
        {
            get { return end; }
        }

        public string Location
        {
            get { return location; }
        }

        public bool IsRecurence
        {
            get { return recurring; }
        }

        /// <summary>
        /// The category titles are assigned before the map entries below because each entry stores
        /// the title string itself; registering the entries first would store null titles.
        /// </summary>
        static NEMX_AppointmentNode()
        {
            CommonCategory = resourceManager.GetHeader("Properties.Calendar.common_attributes");
            TimesCategory = resourceManager.GetHeader("Properties.Calendar.times_attributes");
            ReminderCategory = resourceManager.GetHeader("Properties.Calendar.reminder_attributes");
            OtherCategory = resourceManager.GetHeader("Properties.Calendar.other_attributes");
            BusyStatusNames = new string[]
                                  {
                                      resourceManager.GetHeader("Properties.NEMX.BusyStatus.Free"),
                                      resourceManager.GetHeader(
                                          "Properties.NEMX.BusyStatus.Tentative"),
                                      resourceManager.GetHeader("Properties.NEMX.BusyStatus.Busy"),
                                      resourceManager.GetHeader(
                                          "Properties.NEMX.BusyStatus.OutOfOffice")
                                  };

            #region Init Categories

            // Registers the display section for each appointment stream name; CreatePropertySpec
            // looks names up here, and a registered name overrides the category the caller passed
            // in.
            categoriesMap.Add("appointment_location", CommonCategory);
            categoriesMap.Add("appointment_start", TimesCategory);
            categoriesMap.Add("appointment_end", TimesCategory);
            categoriesMap.Add("appointment_duration", TimesCategory);
            categoriesMap.Add("appointment_is_all_day", TimesCategory);
            categoriesMap.Add("appointment_reminder_time", ReminderCategory);
            categoriesMap.Add("appointment_reminder_min", ReminderCategory);
            categoriesMap.Add("appointment_reminder_set", ReminderCategory);
            categoriesMap.Add("appointment_is_complete", OtherCategory);
            categoriesMap.Add("appointment_is_recurence", OtherCategory);
            categoriesMap.Add("appointment_recurence", OtherCategory);
            categoriesMap.Add("appointment_body", CommonCategory);
            categoriesMap.Add("appointment_busy_status", CommonCategory);
            categoriesMap.Add("appointment_response_requested", CommonCategory);
            categoriesMap.Add("appointment_category", CommonCategory);

            #endregion
        }

        /// <summary>
        /// Text values start as empty strings rather than null, so Location returns "" until an
        /// appointment_location stream has been processed.
        /// </summary>
        private string location = "";
        private string recurencePattern = "";
        private string body = "";

        public NEMX_AppointmentNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        public override string IconName
        {
            get { return "mailcalendar"; }
        }

        #region Properties

        /// <summary>
        /// Rewrites the value and the category before delegating to the base. For example,
        /// appointment_busy_status with value 2 and any passed category reaches the base as the
        /// Busy label under CommonCategory.
        /// </summary>
        protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            object propVal = val;
            string propCategory = category;

            if (propertyName == "appointment_busy_status")
            {
                var busyStatus = (int) val;

                // A status beyond the label list, such as 4, is passed on unchanged as the number.
                if (busyStatus < BusyStatusNames.Length)
                {
                    propVal = BusyStatusNames[busyStatus];
                }
            }

            // When the name is missing from categoriesMap, the category passed in is kept.
            string mappedCategory;
            if (categoriesMap.TryGetValue(propertyName, out mappedCategory))
            {
                propCategory = mappedCategory;
            }

            return base.CreatePropertySpec(propertyName, propCategory, propVal);
        }

        #endregion

        #region Stream parsing

        /// <summary>
        /// The base runs first, so message-level handling applies to every stream; names not listed
        /// below are left to the base alone.
        /// </summary>
        protected override void ProcessStream(IStreamValue stream)
        {
            base.ProcessStream(stream);

            switch (stream.Name)
            {
                case ("appointment_location"):
                    location = (string) stream.Value;
                    break;
                
                case ("appointment_body"):
                    body = (string) stream.Value;
                    break;
                
                case ("appointment_duration"):
                    duration = (int) stream.Value ;
                    break;
                
                case ("appointment_end"):
                    // Start, end and reminder time all go through the same DateTimeCaster
                    // conversion before being stored.
                    end = (DateTime) (DateTimeCaster) stream.Value;
                    break;
                
                case ("appointment_is_all_day"):
                    isAllDay = (bool) stream.Value;
                    break;
                
                case ("appointment_is_complete"):
                    isComplete = (bool) stream.Value;
                    break;
                
                case ("appointment_is_recurence"):
                    // Only the flag is kept here, and IsRecurence reports it; the pattern text
                    // arrives separately as appointment_recurence.
                    recurring = (bool) stream.Value;
                    break;
                
                case ("appointment_recurence"):
                    recurencePattern = (string) stream.Value;
                    break;
                
                case ("appointment_reminder_min"):
                    reminderMinutesBeforeStart = (int) stream.Value;
                    break;
                
                case ("appointment_reminder_set"):
                    isReminderSet = (bool) stream.Value;
                    break;
                
                case ("appointment_reminder_time"):
                    reminderTime = (DateTime) (DateTimeCaster) stream.Value;
                    break;
                
                case ("appointment_start"):
                    start = (DateTime) (DateTimeCaster) stream.Value;
                    break;
            }
        }

        #endregion

        #region Nested classes

        /// <summary>
        /// Implements IStorageNodeGenerator by building an appointment node for the given parent
        /// and storage.
        /// </summary>
        public class NEMX_AppointmentNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new NEMX_AppointmentNode(parent, storage);
            }
        }

        #endregion
    }
}
