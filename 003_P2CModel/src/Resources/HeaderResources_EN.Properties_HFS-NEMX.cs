namespace P2CModel.Resources {
    using System;
    
    
    internal partial class HeaderResources_EN {
        
        internal static string Properties_HFS_hfs_volume_modification_date {
            get {
                return ResourceManager.GetString("Properties.HFS.hfs_volume_modification_date", resourceCulture);
            }
        }
        
        internal static string Properties_HFS_invisible {
            get {
                return ResourceManager.GetString("Properties.HFS.invisible", resourceCulture);
            }
        }
        
        internal static string Properties_HFS_last_access_time {
            get {
                return ResourceManager.GetString("Properties.HFS.last_access_time", resourceCulture);
            }
        }
        
        internal static string Properties_HFS_last_modification_time {
            get {
                return ResourceManager.GetString("Properties.HFS.last_modification_time", resourceCulture);
            }
        }
        
        internal static string Properties_HFS_locked {
            get {
                return ResourceManager.GetString("Properties.HFS.locked", resourceCulture);
            }
        }
        
        internal static string Properties_HFS_name_locked {
            get {
                return ResourceManager.GetString("Properties.HFS.name_locked", resourceCulture);
            }
        }
        
        internal static string Properties_HFS_sector {
            get {
                return ResourceManager.GetString("Properties.HFS.sector", resourceCulture);
            }
        }
        
        internal static string Properties_HFS_valence {
            get {
                return ResourceManager.GetString("Properties.HFS.valence", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_99_2003a_icq99_03a_contact_age {
            get {
                return ResourceManager.GetString("Properties.ICQ_99_2003a.icq99_03a_contact_age", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_99_2003a_icq99_03a_contact_birth {
            get {
                return ResourceManager.GetString("Properties.ICQ_99_2003a.icq99_03a_contact_birth", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_99_2003a_icq99_03a_contact_countrycode {
            get {
                return ResourceManager.GetString("Properties.ICQ_99_2003a.icq99_03a_contact_countrycode", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_99_2003a_icq99_03a_contact_description {
            get {
                return ResourceManager.GetString("Properties.ICQ_99_2003a.icq99_03a_contact_description", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_99_2003a_icq99_03a_contact_emailaddress {
            get {
                return ResourceManager.GetString("Properties.ICQ_99_2003a.icq99_03a_contact_emailaddress", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_99_2003a_icq99_03a_contact_firstname {
            get {
                return ResourceManager.GetString("Properties.ICQ_99_2003a.icq99_03a_contact_firstname", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_99_2003a_icq99_03a_contact_gender {
            get {
                return ResourceManager.GetString("Properties.ICQ_99_2003a.icq99_03a_contact_gender", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_99_2003a_icq99_03a_contact_lastname {
            get {
                return ResourceManager.GetString("Properties.ICQ_99_2003a.icq99_03a_contact_lastname", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_99_2003a_icq99_03a_contact_maritalstatus {
            get {
                return ResourceManager.GetString("Properties.ICQ_99_2003a.icq99_03a_contact_maritalstatus", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_99_2003a_icq99_03a_contact_messageCounter {
            get {
                return ResourceManager.GetString("Properties.ICQ_99_2003a.icq99_03a_contact_messageCounter", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_99_2003a_icq99_03a_contact_nickname {
            get {
                return ResourceManager.GetString("Properties.ICQ_99_2003a.icq99_03a_contact_nickname", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_99_2003a_icq99_03a_contact_phonenumber {
            get {
                return ResourceManager.GetString("Properties.ICQ_99_2003a.icq99_03a_contact_phonenumber", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_99_2003a_icq99_03a_contact_uin {
            get {
                return ResourceManager.GetString("Properties.ICQ_99_2003a.icq99_03a_contact_uin", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_99_2003a_icq99_03a_contact_update {
            get {
                return ResourceManager.GetString("Properties.ICQ_99_2003a.icq99_03a_contact_update", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_99_2003a_icq99_03a_message_if_received {
            get {
                return ResourceManager.GetString("Properties.ICQ_99_2003a.icq99_03a_message_if_received", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_99_2003a_icq99_03a_message_is_deleted {
            get {
                return ResourceManager.GetString("Properties.ICQ_99_2003a.icq99_03a_message_is_deleted", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_99_2003a_message_text {
            get {
                return ResourceManager.GetString("Properties.ICQ_99_2003a.message text", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_99_2003a_message_time {
            get {
                return ResourceManager.GetString("Properties.ICQ_99_2003a.message time", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_99_2003a_sender_nick {
            get {
                return ResourceManager.GetString("Properties.ICQ_99_2003a.sender nick", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_99_2003a_sender_uin {
            get {
                return ResourceManager.GetString("Properties.ICQ_99_2003a.sender_uin", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_aim_properties {
            get {
                return ResourceManager.GetString("Properties.ICQ.aim_properties", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_ContactAge {
            get {
                return ResourceManager.GetString("Properties.ICQ.ContactAge", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_ContactEmail {
            get {
                return ResourceManager.GetString("Properties.ICQ.ContactEmail", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_ContactFirstName {
            get {
                return ResourceManager.GetString("Properties.ICQ.ContactFirstName", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_ContactGender {
            get {
                return ResourceManager.GetString("Properties.ICQ.ContactGender", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_ContactLastName {
            get {
                return ResourceManager.GetString("Properties.ICQ.ContactLastName", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_ContactMessagesCounter {
            get {
                return ResourceManager.GetString("Properties.ICQ.ContactMessagesCounter", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_ContactNickName {
            get {
                return ResourceManager.GetString("Properties.ICQ.ContactNickName", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_ContactUIN {
            get {
                return ResourceManager.GetString("Properties.ICQ.ContactUIN", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_icq_properties {
            get {
                return ResourceManager.GetString("Properties.ICQ.icq_properties", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_irc_properties {
            get {
                return ResourceManager.GetString("Properties.ICQ.irc_properties", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_jabber_properties {
            get {
                return ResourceManager.GetString("Properties.ICQ.jabber_properties", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_message_text {
            get {
                return ResourceManager.GetString("Properties.ICQ.message text", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_message_time {
            get {
                return ResourceManager.GetString("Properties.ICQ.message time", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_MessageFrom {
            get {
                return ResourceManager.GetString("Properties.ICQ.MessageFrom", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_MessageSentFlag {
            get {
                return ResourceManager.GetString("Properties.ICQ.MessageSentFlag", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_MessageTo {
            get {
                return ResourceManager.GetString("Properties.ICQ.MessageTo", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_MessageUIN {
            get {
                return ResourceManager.GetString("Properties.ICQ.MessageUIN", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_msn_properties {
            get {
                return ResourceManager.GetString("Properties.ICQ.msn_properties", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_aim_first_name {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_aim_first_name", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_aim_last_name {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_aim_last_name", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_aim_nick {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_aim_nick", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_aim_uin {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_aim_uin", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_icq_age {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_icq_age", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_icq_birth_day {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_icq_birth_day", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_icq_birth_month {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_icq_birth_month", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_icq_birth_year {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_icq_birth_year", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_icq_city {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_icq_city", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_icq_email {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_icq_email", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_icq_external_ip {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_icq_external_ip", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_icq_first_name {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_icq_first_name", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_icq_gender {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_icq_gender", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_icq_internal_ip {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_icq_internal_ip", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_icq_language1 {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_icq_language1", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_icq_language2 {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_icq_language2", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_icq_language3 {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_icq_language3", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_icq_last_name {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_icq_last_name", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_icq_nick {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_icq_nick", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_icq_register_time {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_icq_register_time", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_icq_uin {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_icq_uin", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_irc_first_name {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_irc_first_name", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_irc_last_name {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_irc_last_name", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_irc_nick {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_irc_nick", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_jabber_first_name {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_jabber_first_name", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_jabber_last_name {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_jabber_last_name", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_jabber_nick {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_jabber_nick", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_jabber_uin {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_jabber_uin", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_msn_first_name {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_msn_first_name", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_msn_last_name {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_msn_last_name", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_owner_msn_nick {
            get {
                return ResourceManager.GetString("Properties.ICQ.owner_msn_nick", resourceCulture);
            }
        }
        
        internal static string Properties_ICQ_sender_nick {
            get {
                return ResourceManager.GetString("Properties.ICQ.sender nick", resourceCulture);
            }
        }
        
        internal static string Properties_IECacheRecord_Access {
            get {
                return ResourceManager.GetString("Properties.IECacheRecord.Access", resourceCulture);
            }
        }
        
        internal static string Properties_IECacheRecord_ContentLength {
            get {
                return ResourceManager.GetString("Properties.IECacheRecord.ContentLength", resourceCulture);
            }
        }
        
        internal static string Properties_IECacheRecord_ContentType {
            get {
                return ResourceManager.GetString("Properties.IECacheRecord.ContentType", resourceCulture);
            }
        }
        
        internal static string Properties_IECacheRecord_Dir {
            get {
                return ResourceManager.GetString("Properties.IECacheRecord.Dir", resourceCulture);
            }
        }
        
        internal static string Properties_IECacheRecord_ETagMSOffice {
            get {
                return ResourceManager.GetString("Properties.IECacheRecord.ETagMSOffice", resourceCulture);
            }
        }
        
        internal static string Properties_IECacheRecord_Filename {
            get {
                return ResourceManager.GetString("Properties.IECacheRecord.Filename", resourceCulture);
            }
        }
        
        internal static string Properties_IECacheRecord_Header {
            get {
                return ResourceManager.GetString("Properties.IECacheRecord.Header", resourceCulture);
            }
        }
        
        internal static string Properties_IECacheRecord_HitCount {
            get {
                return ResourceManager.GetString("Properties.IECacheRecord.HitCount", resourceCulture);
            }
        }
        
        internal static string Properties_IECacheRecord_Modified {
            get {
                return ResourceManager.GetString("Properties.IECacheRecord.Modified", resourceCulture);
            }
        }
        
        internal static string Properties_IECacheRecord_Size {
            get {
                return ResourceManager.GetString("Properties.IECacheRecord.Size", resourceCulture);
            }
        }
        
        internal static string Properties_IECacheRecord_Title {
            get {
                return ResourceManager.GetString("Properties.IECacheRecord.Title", resourceCulture);
            }
        }
        
        internal static string Properties_IECacheRecord_Type {
            get {
                return ResourceManager.GetString("Properties.IECacheRecord.Type", resourceCulture);
            }
        }
        
        internal static string Properties_IECacheRecord_URL {
            get {
                return ResourceManager.GetString("Properties.IECacheRecord.URL", resourceCulture);
            }
        }
        
        internal static string Properties_IECacheRecord_User {
            get {
                return ResourceManager.GetString("Properties.IECacheRecord.User", resourceCulture);
            }
        }
        
        internal static string Properties_JTAG_creation_time {
            get {
                return ResourceManager.GetString("Properties.JTAG.creation_time", resourceCulture);
            }
        }
        
        internal static string Properties_JTAG_file_size {
            get {
                return ResourceManager.GetString("Properties.JTAG.file_size", resourceCulture);
            }
        }
        
        internal static string Properties_MSN_contact_message_count {
            get {
                return ResourceManager.GetString("Properties.MSN.contact_message_count", resourceCulture);
            }
        }
        
        internal static string Properties_MSN_from {
            get {
                return ResourceManager.GetString("Properties.MSN.from", resourceCulture);
            }
        }
        
        internal static string Properties_MSN_message_text {
            get {
                return ResourceManager.GetString("Properties.MSN.message text", resourceCulture);
            }
        }
        
        internal static string Properties_MSN_time {
            get {
                return ResourceManager.GetString("Properties.MSN.time", resourceCulture);
            }
        }
        
        internal static string Properties_MSN_to {
            get {
                return ResourceManager.GetString("Properties.MSN.to", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_body {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_body", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_busy_status {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_busy_status", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_category {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_category", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_creation {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_creation", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_duration {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_duration", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_end {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_end", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_importance {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_importance", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_is_all_day {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_is_all_day", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_is_complete {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_is_complete", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_is_recurence {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_is_recurence", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_location {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_location", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_priority {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_priority", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_receiver {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_receiver", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_recurence {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_recurence", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_reminder_min {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_reminder_min", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_reminder_set {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_reminder_set", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_reminder_time {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_reminder_time", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_response_requested {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_response_requested", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_sender {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_sender", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_sensitivity {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_sensitivity", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_start {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_start", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_appointment_subject {
            get {
                return ResourceManager.GetString("Properties.NEMX.appointment_subject", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_attach_method {
            get {
                return ResourceManager.GetString("Properties.NEMX.attach_method", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_attach_method_by_reference {
            get {
                return ResourceManager.GetString("Properties.NEMX.attach_method.by_reference", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_attach_method_by_reference_only {
            get {
                return ResourceManager.GetString("Properties.NEMX.attach_method.by_reference_only", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_attach_method_by_reference_resolve {
            get {
                return ResourceManager.GetString("Properties.NEMX.attach_method.by_reference_resolve", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_attach_method_by_value {
            get {
                return ResourceManager.GetString("Properties.NEMX.attach_method.by_value", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_attach_method_embedded_message {
            get {
                return ResourceManager.GetString("Properties.NEMX.attach_method.embedded_message", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_attach_method_OLE {
            get {
                return ResourceManager.GetString("Properties.NEMX.attach_method.OLE", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_aux_info {
            get {
                return ResourceManager.GetString("Properties.NEMX.aux_info", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_bcc {
            get {
                return ResourceManager.GetString("Properties.NEMX.bcc", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_body {
            get {
                return ResourceManager.GetString("Properties.NEMX.body", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_body_is_downloaded {
            get {
                return ResourceManager.GetString("Properties.NEMX.body_is_downloaded", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_BusyStatus_Busy {
            get {
                return ResourceManager.GetString("Properties.NEMX.BusyStatus.Busy", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_BusyStatus_Free {
            get {
                return ResourceManager.GetString("Properties.NEMX.BusyStatus.Free", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_BusyStatus_OutOfOffice {
            get {
                return ResourceManager.GetString("Properties.NEMX.BusyStatus.OutOfOffice", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_BusyStatus_Tentative {
            get {
                return ResourceManager.GetString("Properties.NEMX.BusyStatus.Tentative", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_cc {
            get {
                return ResourceManager.GetString("Properties.NEMX.cc", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_color_group {
            get {
                return ResourceManager.GetString("Properties.NEMX.color_group", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_address {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_address", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_adress_work {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_adress_work", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_city {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_city", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_city_work {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_city_work", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_company {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_company", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_country {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_country", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_country_work {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_country_work", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_email {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_email", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_fax {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_fax", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_fax_work {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_fax_work", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_first_name {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_first_name", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_full_name {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_full_name", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_last_name {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_last_name", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_middle_name {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_middle_name", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_mobile {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_mobile", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_mobile_work {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_mobile_work", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_nick_name {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_nick_name", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_notes {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_notes", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_other_mails {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_other_mails", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_other_phones {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_other_phones", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_other_web {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_other_web", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_phone {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_phone", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_phone_work {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_phone_work", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_state {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_state", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_state_work {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_state_work", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_title {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_title", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_web {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_web", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_web_work {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_web_work", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_zip {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_zip", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_contacts_zip_work {
            get {
                return ResourceManager.GetString("Properties.NEMX.contacts_zip_work", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_creation_date {
            get {
                return ResourceManager.GetString("Properties.NEMX.creation_date", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_creation_time {
            get {
                return ResourceManager.GetString("Properties.NEMX.creation_time", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_deleted_date {
            get {
                return ResourceManager.GetString("Properties.NEMX.deleted_date", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_digital_signed {
            get {
                return ResourceManager.GetString("Properties.NEMX.digital_signed", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_display_name {
            get {
                return ResourceManager.GetString("Properties.NEMX.display_name", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_e_mail_address {
            get {
                return ResourceManager.GetString("Properties.NEMX.e-mail_address", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_encrypted {
            get {
                return ResourceManager.GetString("Properties.NEMX.encrypted", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_exp_bcc {
            get {
                return ResourceManager.GetString("Properties.NEMX.exp_bcc", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_exp_cc {
            get {
                return ResourceManager.GetString("Properties.NEMX.exp_cc", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_exp_to {
            get {
                return ResourceManager.GetString("Properties.NEMX.exp_to", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_Folder_Name {
            get {
                return ResourceManager.GetString("Properties.NEMX.Folder Name", resourceCulture);
            }
        }
        
        internal static string Properties_NEMX_Folder_Type {
            get {
                return ResourceManager.GetString("Properties.NEMX.Folder Type", resourceCulture);
            }
        }
    }
}
