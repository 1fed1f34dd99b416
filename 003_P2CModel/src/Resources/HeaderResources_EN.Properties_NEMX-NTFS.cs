namespace P2CModel.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class HeaderResources_EN {
        
        internal static string Properties_NEMX_from {
            get {
                return ResourceManager.GetString("Properties.NEMX.from", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_from_me {
            get {
                return ResourceManager.GetString("Properties.NEMX.from_me", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_grp_bcc {
            get {
                return ResourceManager.GetString("Properties.NEMX.grp_bcc", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_grp_cc {
            get {
                return ResourceManager.GetString("Properties.NEMX.grp_cc", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_grp_to {
            get {
                return ResourceManager.GetString("Properties.NEMX.grp_to", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_gw_department_field {
            get {
                return ResourceManager.GetString("Properties.NEMX.gw.department_field", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_gw_im_messagers_list {
            get {
                return ResourceManager.GetString("Properties.NEMX.gw.im_messagers_list", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_gw_im_screen_name {
            get {
                return ResourceManager.GetString("Properties.NEMX.gw.im_screen_name", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_gw_mail_stop_field {
            get {
                return ResourceManager.GetString("Properties.NEMX.gw.mail_stop_field", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_gw_pager_phone_field {
            get {
                return ResourceManager.GetString("Properties.NEMX.gw.pager_phone_field", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_gw_prefix_field {
            get {
                return ResourceManager.GetString("Properties.NEMX.gw.prefix_field", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_gw_suffix_field {
            get {
                return ResourceManager.GetString("Properties.NEMX.gw.suffix_field", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_gw_user_defined_field {
            get {
                return ResourceManager.GetString("Properties.NEMX.gw.user_defined_field", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_has_attachments {
            get {
                return ResourceManager.GetString("Properties.NEMX.has_attachments", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_home_attributes {
            get {
                return ResourceManager.GetString("Properties.NEMX.home_attributes", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_importance {
            get {
                return ResourceManager.GetString("Properties.NEMX.importance", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_importance_High {
            get {
                return ResourceManager.GetString("Properties.NEMX.importance.High", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_importance_Low {
            get {
                return ResourceManager.GetString("Properties.NEMX.importance.Low", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_importance_Normal {
            get {
                return ResourceManager.GetString("Properties.NEMX.importance.Normal", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_internet_message_id {
            get {
                return ResourceManager.GetString("Properties.NEMX.internet_message_id", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_is_flaged {
            get {
                return ResourceManager.GetString("Properties.NEMX.is_flaged", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_is_parked {
            get {
                return ResourceManager.GetString("Properties.NEMX.is_parked", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_Last_Modification_Time {
            get {
                return ResourceManager.GetString("Properties.NEMX.Last Modification Time", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_long_name {
            get {
                return ResourceManager.GetString("Properties.NEMX.long_name", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_marked_for_download {
            get {
                return ResourceManager.GetString("Properties.NEMX.marked_for_download", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_message_class {
            get {
                return ResourceManager.GetString("Properties.NEMX.message_class", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_message_in_work {
            get {
                return ResourceManager.GetString("Properties.NEMX.message_in_work", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_message_size {
            get {
                return ResourceManager.GetString("Properties.NEMX.message_size", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_mime_tag {
            get {
                return ResourceManager.GetString("Properties.NEMX.mime_tag", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_modification_date {
            get {
                return ResourceManager.GetString("Properties.NEMX.modification_date", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_modification_time {
            get {
                return ResourceManager.GetString("Properties.NEMX.modification_time", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_name {
            get {
                return ResourceManager.GetString("Properties.NEMX.name", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_news_posting {
            get {
                return ResourceManager.GetString("Properties.NEMX.news_posting", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_notes_attributes {
            get {
                return ResourceManager.GetString("Properties.NEMX.notes_attributes", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_added_to_file_time {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.added_to_file_time", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_alt_from {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.alt_from", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_alt_principal {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.alt_principal", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_blind_copy_to {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.blind_copy_to", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_Category {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.Category", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_class {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.class", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_copy_to {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.copy_to", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_delivery_report {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.delivery_report", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_encrypt {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.encrypt", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_enter_blind_copy_to {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.enter_blind_copy_to", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_enter_copy_to {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.enter_copy_to", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_enter_send_to {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.enter_send_to", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_file_iid {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.file_iid", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_file_oid {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.file_oid", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_form {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.form", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_from {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.from", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_importance {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.importance", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_inet_blind_copy_to {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.inet_blind_copy_to", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_inet_copy_to {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.inet_copy_to", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_inet_from {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.inet_from", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_inet_send_to {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.inet_send_to", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_language_principal {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.language_principal", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_mailer {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.mailer", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_message_id {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.message_id", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_mime_mail_header_charset {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.mime_mail_header_charset", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_mime_version {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.mime_version", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_nid {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.nid", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_note_has_native_mime {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.note_has_native_mime", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_note_iid {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.note_iid", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_note_oid {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.note_oid", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_original_modification_time {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.original_modification_time", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_posted_date {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.posted_date", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_principal {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.principal", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_recipients {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.recipients", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_send_to {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.send_to", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_sequence {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.sequence", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_sequence_time {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.sequence_time", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_sign {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.sign", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_storage_to {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.storage_to", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_subject {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.subject", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_unid {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.unid", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_update_by {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.update_by", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_nsf_use_applet {
            get {
                return ResourceManager.GetString("Properties.NEMX.nsf.use_applet", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_other_attributes {
            get {
                return ResourceManager.GetString("Properties.NEMX.other_attributes", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_personal_attributes {
            get {
                return ResourceManager.GetString("Properties.NEMX.personal_attributes", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_priority {
            get {
                return ResourceManager.GetString("Properties.NEMX.priority", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_priority_High {
            get {
                return ResourceManager.GetString("Properties.NEMX.priority.High", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_priority_Low {
            get {
                return ResourceManager.GetString("Properties.NEMX.priority.Low", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_priority_Normal {
            get {
                return ResourceManager.GetString("Properties.NEMX.priority.Normal", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_read {
            get {
                return ResourceManager.GetString("Properties.NEMX.read", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_received_date {
            get {
                return ResourceManager.GetString("Properties.NEMX.received_date", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_replied {
            get {
                return ResourceManager.GetString("Properties.NEMX.replied", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_reply_requested {
            get {
                return ResourceManager.GetString("Properties.NEMX.reply_requested", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_represent_sender_email {
            get {
                return ResourceManager.GetString("Properties.NEMX.represent_sender_email", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_represent_sender_name {
            get {
                return ResourceManager.GetString("Properties.NEMX.represent_sender_name", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_response_requested {
            get {
                return ResourceManager.GetString("Properties.NEMX.response_requested", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_saved_date {
            get {
                return ResourceManager.GetString("Properties.NEMX.saved_date", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_send_date {
            get {
                return ResourceManager.GetString("Properties.NEMX.send_date", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_sender_addr_type {
            get {
                return ResourceManager.GetString("Properties.NEMX.sender_addr_type", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_sender_email {
            get {
                return ResourceManager.GetString("Properties.NEMX.sender_email", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_sender_name {
            get {
                return ResourceManager.GetString("Properties.NEMX.sender_name", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_sensitivity {
            get {
                return ResourceManager.GetString("Properties.NEMX.sensitivity", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_sensitivity_Confidential {
            get {
                return ResourceManager.GetString("Properties.NEMX.sensitivity.Confidential", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_sensitivity_ForYourEyesOnly {
            get {
                return ResourceManager.GetString("Properties.NEMX.sensitivity.ForYourEyesOnly", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_sensitivity_Normal {
            get {
                return ResourceManager.GetString("Properties.NEMX.sensitivity.Normal", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_sensitivity_Personal {
            get {
                return ResourceManager.GetString("Properties.NEMX.sensitivity.Personal", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_sensitivity_Private {
            get {
                return ResourceManager.GetString("Properties.NEMX.sensitivity.Private", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_sensitivity_Secret {
            get {
                return ResourceManager.GetString("Properties.NEMX.sensitivity.Secret", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_sensitivity_TopSecret {
            get {
                return ResourceManager.GetString("Properties.NEMX.sensitivity.TopSecret", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_short_name {
            get {
                return ResourceManager.GetString("Properties.NEMX.short_name", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_size {
            get {
                return ResourceManager.GetString("Properties.NEMX.size", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_soft_deleted {
            get {
                return ResourceManager.GetString("Properties.NEMX.soft_deleted", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_subject {
            get {
                return ResourceManager.GetString("Properties.NEMX.subject", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_acceptance_state {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_acceptance_state", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_actual_effort_in_min {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_actual_effort_in_min", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_assigner {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_assigner", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_date_completed {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_date_completed", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_date_last_update {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_date_last_update", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_due_date {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_due_date", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_fix_offline {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_fix_offline", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_is_accepted {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_is_accepted", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_is_complete {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_is_complete", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_is_no_complete {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_is_no_complete", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_is_recurence {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_is_recurence", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_is_status_complete {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_is_status_complete", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_is_task_updates {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_is_task_updates", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_is_team_task {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_is_team_task", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_last_delegate {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_last_delegate", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_last_user {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_last_user", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_multiple_recipients {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_multiple_recipients", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_ordinal {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_ordinal", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_owner {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_owner", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_ownership {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_ownership", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_percent_complete {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_percent_complete", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_priority {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_priority", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_role {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_role", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_start_date {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_start_date", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_status {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_status", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_task_history {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_task_history", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_task_state {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_task_state", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_task_total_effort_in_min {
            get {
                return ResourceManager.GetString("Properties.NEMX.task_total_effort_in_min", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_thread_is_ignored {
            get {
                return ResourceManager.GetString("Properties.NEMX.thread_is_ignored", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_thread_is_watched {
            get {
                return ResourceManager.GetString("Properties.NEMX.thread_is_watched", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_to {
            get {
                return ResourceManager.GetString("Properties.NEMX.to", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_unmodified {
            get {
                return ResourceManager.GetString("Properties.NEMX.unmodified", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_verb_response {
            get {
                return ResourceManager.GetString("Properties.NEMX.verb_response", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_was_answered {
            get {
                return ResourceManager.GetString("Properties.NEMX.was_answered", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_was_forwarded {
            get {
                return ResourceManager.GetString("Properties.NEMX.was_forwarded", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_work_attributes {
            get {
                return ResourceManager.GetString("Properties.NEMX.work_attributes", resourceCulture);
            }
        }
        
        internal static string Properties_NFS_allocated_length {
            get {
                return ResourceManager.GetString("Properties.NFS.allocated_length", resourceCulture);
            }
        }
        
        internal static string Properties_NFS_creation_time {
            get {
                return ResourceManager.GetString("Properties.NFS.creation_time", resourceCulture);
            }
        }
        
        internal static string Properties_NFS_file_path {
            get {
                return ResourceManager.GetString("Properties.NFS.file_path", resourceCulture);
            }
        }
        
        internal static string Properties_NFS_folder_path {
            get {
                return ResourceManager.GetString("Properties.NFS.folder_path", resourceCulture);
            }
        }
        
        internal static string Properties_NFS_last_access_time {
            get {
                return ResourceManager.GetString("Properties.NFS.last_access_time", resourceCulture);
            }
        }
        
        internal static string Properties_NFS_last_change_time {
            get {
                return ResourceManager.GetString("Properties.NFS.last_change_time", resourceCulture);
            }
        }
        
        internal static string Properties_NFS_last_modification_time {
            get {
                return ResourceManager.GetString("Properties.NFS.last_modification_time", resourceCulture);
            }
        }
        
        internal static string Properties_NFS_short_name {
            get {
                return ResourceManager.GetString("Properties.NFS.short_name", resourceCulture);
            }
        }
        
        internal static string Properties_NFS_size {
            get {
                return ResourceManager.GetString("Properties.NFS.size", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_allocated_length {
            get {
                return ResourceManager.GetString("Properties.NTFS.allocated_length", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_archive {
            get {
                return ResourceManager.GetString("Properties.NTFS.archive", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_attribute_name {
            get {
                return ResourceManager.GetString("Properties.NTFS.attribute_name", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_byte_per_mft {
            get {
                return ResourceManager.GetString("Properties.NTFS.byte_per_mft", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_bytes_per_cluster {
            get {
                return ResourceManager.GetString("Properties.NTFS.bytes_per_cluster", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_bytes_per_sector {
            get {
                return ResourceManager.GetString("Properties.NTFS.bytes_per_sector", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_cluster {
            get {
                return ResourceManager.GetString("Properties.NTFS.cluster", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_cluster_per_mft {
            get {
                return ResourceManager.GetString("Properties.NTFS.cluster_per_mft", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_complete_size {
            get {
                return ResourceManager.GetString("Properties.NTFS.complete_size", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_compressed {
            get {
                return ResourceManager.GetString("Properties.NTFS.compressed", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_compression_unit {
            get {
                return ResourceManager.GetString("Properties.NTFS.compression_unit", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_creation_time {
            get {
                return ResourceManager.GetString("Properties.NTFS.creation_time", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_device {
            get {
                return ResourceManager.GetString("Properties.NTFS.device", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_disk_name {
            get {
                return ResourceManager.GetString("Properties.NTFS.disk_name", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_dos {
            get {
                return ResourceManager.GetString("Properties.NTFS.dos", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_dos_name {
            get {
                return ResourceManager.GetString("Properties.NTFS.dos_name", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_encrypted {
            get {
                return ResourceManager.GetString("Properties.NTFS.encrypted", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_file_size {
            get {
                return ResourceManager.GetString("Properties.NTFS.file_size", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_flag {
            get {
                return ResourceManager.GetString("Properties.NTFS.flag", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_hidden {
            get {
                return ResourceManager.GetString("Properties.NTFS.hidden", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_highest_vcn {
            get {
                return ResourceManager.GetString("Properties.NTFS.highest_vcn", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_instance {
            get {
                return ResourceManager.GetString("Properties.NTFS.instance", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_is_deleted {
            get {
                return ResourceManager.GetString("Properties.NTFS.is_deleted", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_is_link {
            get {
                return ResourceManager.GetString("Properties.NTFS.is_link", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_is_resident {
            get {
                return ResourceManager.GetString("Properties.NTFS.is_resident", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_last_access_time {
            get {
                return ResourceManager.GetString("Properties.NTFS.last_access_time", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_last_change_time {
            get {
                return ResourceManager.GetString("Properties.NTFS.last_change_time", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_last_modification_time {
            get {
                return ResourceManager.GetString("Properties.NTFS.last_modification_time", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_length {
            get {
                return ResourceManager.GetString("Properties.NTFS.length", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_lowest_vcn {
            get {
                return ResourceManager.GetString("Properties.NTFS.lowest_vcn", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_mft_category {
            get {
                return ResourceManager.GetString("Properties.NTFS.mft_category", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_mft_cluster {
            get {
                return ResourceManager.GetString("Properties.NTFS.mft_cluster", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_mft_data_length {
            get {
                return ResourceManager.GetString("Properties.NTFS.mft_data_length", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_mft_mirror_cluster {
            get {
                return ResourceManager.GetString("Properties.NTFS.mft_mirror_cluster", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_mft_number {
            get {
                return ResourceManager.GetString("Properties.NTFS.mft_number", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_mft_zone_category {
            get {
                return ResourceManager.GetString("Properties.NTFS.mft_zone_category", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_mft_zone_end {
            get {
                return ResourceManager.GetString("Properties.NTFS.mft_zone_end", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_mft_zone_start {
            get {
                return ResourceManager.GetString("Properties.NTFS.mft_zone_start", resourceCulture);
            }
        }
        
        internal static string Properties_NTFS_name {
            get {
                return ResourceManager.GetString("Properties.NTFS.name", resourceCulture);
            }
        }
    }
}
