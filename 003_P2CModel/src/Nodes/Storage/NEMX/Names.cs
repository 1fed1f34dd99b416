/*
 * Holds the string constants and the item-class enum shared across the NEMX nodes. Names with a
 * NEMX/ prefix have the form of storage types, like the ones NEMX_BodyNode switches on. The flat
 * names have the form of stream or property names, like the counter streams NEMX_DatabaseNode
 * reads in ProcessStream. Matching is by exact string, so any value changed here must still agree
 * with the data that produces those storage types and streams.
 */
namespace P2CModel.Nodes.Storage.NEMX
{
    /// <summary>
    /// Serves only as a container of constants and a nested enum and has no instance state.
    /// </summary>
    public class Names
    {
        #region Database variables

        /// <summary>
        /// The database-level storage type. The mailbox and folder types below follow the same
        /// NEMX/ path form.
        /// </summary>
        public const string database_name = "NEMX/Database";

        #endregion

        #region Mailbox variables

        public const string mailbox_name = "NEMX/Mailbox";

        #endregion

        #region Folder variables

        /// <summary>
        /// Each well-known folder type extends the generic NEMX/Folder value with the folder's
        /// name, spaces included, so comparisons must match exactly; for example, NEMX/Folder/Sent
        /// Items.
        /// </summary>
        public const string folder_calendar_name = "NEMX/Folder/Calendar";
        public const string folder_contacts_name = "NEMX/Folder/Contacts";
        public const string folder_drafts_name = "NEMX/Folder/Drafts";
        public const string folder_journal_name = "NEMX/Folder/Journal";
        public const string folder_notes_name = "NEMX/Folder/Notes";
        public const string folder_tasks_name = "NEMX/Folder/Tasks";
        public const string folder_inbox_name = "NEMX/Folder/Inbox";
        public const string folder_outbox_name = "NEMX/Folder/Outbox";
        public const string folder_sent_items_name = "NEMX/Folder/Sent Items";
        public const string folder_deleted_items_name = "NEMX/Folder/Deleted Items";
        public const string folder_tois_name = "NEMX/Folder/Top of Information Store";
        public const string folder_reminders_name = "NEMX/Folder/Reminders";
        public const string folder_trash_name = "NEMX/Folder/Trash";
		/// <summary>
		/// The square brackets are part of the value and must be matched literally.
		/// </summary>
		public const string folder_orphaned_name = "NEMX/Folder/[Orphaned messages]";
        public const string folder_system_name = "NEMX/Folder/System";
        /// <summary>
        /// Generic folder type. It is also the prefix of every specific folder type above, so a
        /// prefix test against it matches those too.
        /// </summary>
        public const string folder_name = "NEMX/Folder";

        #endregion

        #region Message Variables

        /// <summary>
        /// message_embedded_name begins with message_name, so a prefix test on NEMX/Message also
        /// catches embedded messages.
        /// </summary>
        public const string message_name = "NEMX/Message";
        public const string message_embedded_name = "NEMX/Message/Embedded";

        /// <summary>
        /// Flat property names for message fields. They are compared exactly as written, so
        /// underscores and spelling are part of the contract.
        /// </summary>
        public const string message_from_name = "from";
        public const string message_norm_subj_name = "normalized_subject";
        public const string message_subj_prefix_name = "subject_prefix";
        public const string message_subject_name = "subject";
        /// <summary>
        /// The sender_ and represent_sender_ constants form parallel pairs of name and email.
        /// </summary>
        public const string message_sender_name_name = "sender_name";
        public const string message_sender_email_name = "sender_email";
        public const string message_sender_addr_type_name = "sender_addr_type";
        public const string message_represent_sender_name_name = "represent_sender_name";
        public const string message_represent_sender_email_name = "represent_sender_email";
        public const string message_inetmsgid_name = "internet_message_id";
        public const string message_class_name = "message_class";
		public const string message_priority_name = "priority";
		public const string message_importance_name = "importance";
		public const string message_sensitivity_name = "sensitivity";
        public const string message_encrypted_name = "encrypted";
        /// <summary>
        /// has_attachments and had_attachments are separate names that differ by one letter.
        /// </summary>
        public const string message_has_att_name = "has_attachments";
        public const string message_had_att_name = "had_attachments";
        public const string message_from_me_name = "from_me";
        public const string message_read_name = "read";
        public const string message_soft_deleted_name = "soft_deleted";
		public const string message_isflaged_name = "is_flaged";
		public const string message_reply_requested_name = "reply_requested";
        public const string message_unmodified_name = "unmodified";
		public const string message_size_name = "message_size";
		/// <summary>
		/// Message date fields end in _date, while the attachment date fields below end in _time.
		/// </summary>
		public const string message_created_name = "creation_date";
		public const string message_modified_name = "modification_date";
		public const string message_sent_name = "send_date";
		public const string message_received_name = "received_date";
		public const string message_deleted_name = "deleted_date";
		public const string message_auxinfo_name = "aux_info";

		/// <summary>
		/// Recipient list names come in two sets: plain to, cc and bcc, and the grp_ variants with
		/// groups.
		/// </summary>
		public const string message_to_name = "to";
		public const string message_cc_name = "cc";
		public const string message_bcc_name = "bcc";
		public const string message_to_with_groups_name = "grp_to";
		public const string message_cc_with_groups_name = "grp_cc";
		public const string message_bcc_with_groups_name = "grp_bcc";

		/// <summary>
		/// The stream name that NEMX_DatabaseNode.ProcessStream reads into the helper's message
		/// count.
		/// </summary>
		public const string messages_count_name = "messages_count";

		public const string message_has_unicode_rfc = "has_unicode_rfc";

        public const string item_class = "item_class";

        #endregion

        #region Recipients Variables

        /// <summary>
        /// Recipient containers use the plural NEMX/Recipients form and single recipients use
        /// NEMX/Recipient; both end in To, Cc or Bcc.
        /// </summary>
        public const string recipients_name = "NEMX/Recipients";
        public const string recipients_to_name = "NEMX/Recipients/To";
        public const string recipients_cc_name = "NEMX/Recipients/Cc";
        public const string recipients_bcc_name = "NEMX/Recipients/Bcc";


        public const string recipient_to_name = "NEMX/Recipient/To";
        public const string recipient_cc_name = "NEMX/Recipient/Cc";
        public const string recipient_bcc_name = "NEMX/Recipient/Bcc";

        /// <summary>
        /// Fields of one recipient. The email name contains a hyphen as well as an underscore.
        /// </summary>
        public const string recipient_name_name = "name";
        public const string recipient_email_name = "e-mail_address";

        #endregion

        #region Header Variables

        public const string header_name = "NEMX/Header";

        #endregion

        #region Bodies Variables

        /// <summary>
        /// Storage type of the container that groups the body variants.
        /// </summary>
        public const string bodies_name = "NEMX/Bodies";

        /// <summary>
        /// These four values equal the literals NEMX_BodyNode's constructor switches on to pick a
        /// BodyType. The two are separate copies and must be kept equal.
        /// </summary>
        public const string body_plain_name = "NEMX/Body/Plain";
        public const string body_unicode_name = "NEMX/Body/Unicode";
        public const string body_html_name = "NEMX/Body/HTML";
        public const string body_rtf_name = "NEMX/Body/RTF";

        /// <summary>
        /// body_size_name and attachment_size_name share the value size, so the name alone does not
        /// tell which kind of node it came from.
        /// </summary>
        public const string body_size_name = "size";

        #endregion

        #region Attachments Variables

        /// <summary>
        /// attachments_name is the container type and attachment_name a single attachment; they
        /// differ only by the trailing s.
        /// </summary>
        public const string attachments_name = "NEMX/Attachments";
        public const string attachment_name = "NEMX/Attachment";

        public const string attachment_short_name = "short_name";
        public const string attachment_long_name = "long_name";
        public const string attachment_display_name = "display_name";
        public const string attachment_mime_tag_name = "mime_tag";
        public const string attachment_attach_method_name = "attach_method";
        public const string attachment_created_name = "creation_time";
        public const string attachment_modified_name = "modification_time";
        public const string attachment_size_name = "size";
        public const string attachment_no_content = "no_content";
        #endregion

        #region Appointment Variablas

        /// <summary>
        /// Appointment record type, followed by its field names, each prefixed appointment_.
        /// </summary>
        public const string appointment_record = "NEMX/Appointment";
        public const string appointment_location = "appointment_location";
        public const string appointment_start = "appointment_start";
        public const string appointment_end = "appointment_end";
        public const string appointment_duration = "appointment_duration";
        public const string appointment_is_all_day = "appointment_is_all_day";

		public const string appointment_reminder_time = "appointment_reminder_time";
		public const string appointment_reminder_min = "appointment_reminder_min";
		public const string appointment_reminder_set = "appointment_reminder_set";
		
		public const string appointment_is_complete = "appointment_is_complete";
        public const string appointment_is_recurence = "appointment_is_recurence";
        public const string appointment_recurence = "appointment_recurence";
        public const string appointment_body = "appointment_body";

		public const string appointment_busy_status = "appointment_busy_status";
		public const string appointment_response_requested = "appointment_response_requested";
		public const string appointment_category = "appointment_category";

        #endregion

		#region Contacts Variables

		/// <summary>
		/// Contact record type. Its fields are prefixed contacts_, with a base set of address and
		/// phone fields and a matching set ending in _work.
		/// </summary>
		public const string contacts_record = "NEMX/Contact";

		public const string contacts_nick_name = "contacts_nick_name";
		public const string contacts_full_name = "contacts_full_name";
		public const string contacts_first_name = "contacts_first_name";
		public const string contacts_middle_name = "contacts_middle_name";
		public const string contacts_last_name = "contacts_last_name";

		public const string contacts_email = "contacts_email";
		public const string contacts_address = "contacts_address";
		public const string contacts_city = "contacts_city";
		public const string contacts_country = "contacts_country";
		public const string contacts_state = "contacts_state";
		public const string contacts_zip = "contacts_zip";
		public const string contacts_phone = "contacts_phone";
		public const string contacts_fax = "contacts_fax";
		public const string contacts_mobile = "contacts_mobile";
		public const string contacts_web = "contacts_web";
		public const string contacts_title = "contacts_title";
		public const string contacts_company = "contacts_company";

		public const string contacts_adress_work = "contacts_adress_work";
		public const string contacts_city_work = "contacts_city_work";
		public const string contacts_country_work = "contacts_country_work";
		public const string contacts_state_work = "contacts_state_work";
		public const string contacts_zip_work = "contacts_zip_work";
		public const string contacts_phone_work = "contacts_phone_work";
		public const string contacts_fax_work = "contacts_fax_work";
		public const string contacts_mobile_work = "contacts_mobile_work";
		public const string contacts_web_work = "contacts_web_work";

		public const string contacts_other_mails = "contacts_other_mails";
		public const string contacts_other_phones = "contacts_other_phones";
		public const string contacts_other_web = "contacts_other_web";

		public const string contacts_notes = "contacts_notes";

		#endregion  

		#region Task Variables

		/// <summary>
		/// Task names mix forms: task_gui is a bare word, task is a slash path without the NEMX
		/// prefix, and task_record is the NEMX/Task storage type.
		/// </summary>
		public const string task_gui = "Task";
		public const string task = "tasks/task";
		public const string task_record = "NEMX/Task";
		public const string task_status = "task_status";
		public const string task_percent_complete = "task_percent_complete";

		public const string task_is_accepted = "task_is_accepted";
		public const string task_is_team_task = "task_is_team_task";

		public const string task_start_date = "task_start_date";
		public const string task_due_date = "task_due_date";
		public const string task_date_completed = "task_date_completed";

		public const string task_actual_effort_in_min = "task_actual_effort_in_min";
		public const string task_total_effort_in_min = "task_total_effort_in_min";

		public const string task_task_state = "task_task_state";
		public const string task_date_last_update = "task_date_last_update";

		public const string task_is_recurence = "task_is_recurence";
		public const string task_is_status_complete = "task_is_status_complete";
		public const string task_task_history = "task_task_history";
		public const string task_is_task_updates = "task_is_task_updates";

		public const string task_is_complete = "task_is_complete";
		public const string task_owner = "task_owner";
		public const string task_multiple_recipients = "task_multiple_recipients";

		public const string task_assigner = "task_assigner";

		public const string task_last_user = "task_last_user";
		public const string task_ordinal = "task_ordina";
		public const string task_is_no_complete = "task_is_no_complete";
		public const string task_last_delegate = "task_last_delegate";

		public const string task_role = "task_role";
		public const string task_ownership = "task_ownership";
		public const string task_acceptance_state = "task_acceptance_state";
		 public const string task_fix_offline = "task_fix_offline";
		public const string task_priority = "task_priority";

		#endregion

		/// <summary>
		/// Stream names that NEMX_DatabaseNode.ProcessStream reads into its skipped and total
		/// skipped counts.
		/// </summary>
		public const string skip_items_count = "skip_items_count";
		public const string skip_items_count_total = "skip_items_count_total";

		/// <summary>
		/// Each member has an explicit value from 0 to 6, so the numbers stay fixed if members are
		/// reordered.
		/// </summary>
		public enum ItemClass
		{
			OldStyle = 0,
			ReadMessage = 1,
			UnreadMessage = 2,
			CalendarItem = 3,
			TaskItem = 4,
			ContactItem = 5,
			UnknownItem = 6,//some other item class
		}
	}
}
