/*
 * Shared string constants for the Skype import: a plugin id and description, the storage paths of
 * Skype node kinds, and the names of the streams each kind carries. Node classes compare
 * stream.Name against these values, so Skype_MessageNode.ProcessStream keys on message_text and
 * message_time. Several groups reuse the same value ("time", "incoming", "nick"), so keys from
 * different groups cannot sit together in one switch: duplicate case labels do not compile.
 */
namespace P2CModel.Nodes.Storage.Chat.Skype
{
	public class Skype_Names
	{
			public const string plugin_id = "skype_import";
			public const string plugin_description = "Parse Skype bases";
			
			public const string skype_database_name = "Skype Database";
			/// <summary>
			/// Storage paths are slash-separated and all begin with "chat/skype/"; changing one
			/// changes which stored items map to that node kind.
			/// </summary>
			public const string skype_database = "chat/skype/database";
			public const string skype_profile = "chat/skype/profile";
			public const string skype_contact = "chat/skype/contact";
			public const string skype_contact_base = "chat/skype/contact_base";
			
			public const string skype_history = "chat/skype/history";
			public const string skype_history_base = "chat/skype/history_base";
			
			public const string skype_file_transfer = "chat/skype/file_transfer";
			public const string skype_file_transfer_base = "chat/skype/file_transfer_base";
			
			/// <summary>
			/// Matches the storage path named in Skype_MessageNode's summary.
			/// </summary>
			public const string skype_message = "chat/skype/message";
			public const string skype_ipAddresses = "chat/skype/ip_addresses";
			
			public const string contact_about = "about";
			public const string contact_birthday = "birthday";
			public const string contact_blocked = "blocked";
			public const string contact_city = "city";
			public const string contact_country = "country";
			/// <summary>
			/// Prefix shared by the three numbered email keys below, which are it plus "1", "2" and
			/// "3".
			/// </summary>
			public const string contact_email_pattern = "email_";
			public const string contact_email_1 = "email_1";
			public const string contact_email_2 = "email_2";
			public const string contact_email_3 = "email_3";
			public const string contact_gender = "gender";
			public const string contact_contacts = "contacts";
			public const string contact_hot_call_num = "hot_call_num";
			public const string contact_in_roster = "in_roster";
			public const string contact_lang = "language";
			public const string contact_last_time_online = "last_time_online";
			public const string contact_nick = "nick";
			public const string contact_phone_cell = "phone_cel";
			public const string contact_phone_home = "phone_home";
			public const string contact_phone_work = "phone_work";
			public const string contact_province = "province";
			public const string contact_uid = "uid";
			public const string contact_web_page = "web_page";
			public const string contact_messagesCounter = "messagesCounter";
			public const string contact_deleted = "deleted";
			public const string contact_full_name = "full_name";
			
			public const string message_caller = "caller";
			public const string message_called = "called";
			public const string message_sender = "sender nick";
			public const string message_recipient = "recipient";
			/// <summary>
			/// These two values equal Yahoo_Names.yahoo_message_messagetext and
			/// Yahoo_Names.message_time_stamp, so both message nodes read text and time from
			/// streams with the same names.
			/// </summary>
			public const string message_text = "message text";
			public const string message_time = "message time";
			public const string message_session_id = "session_id";
			
			public const string history_time = "time";
			/// <summary>
			/// Same value as contact_nick, although the constant is named as an id.
			/// </summary>
			public const string history_id = "nick";
			public const string history_name = "name";
			public const string history_description = "description";
			public const string history_phone = "phone";
			public const string history_incoming = "incoming";
			public const string history_length = "length";
			
			/// <summary>
			/// Same values as history_incoming and history_time; they are told apart only by the
			/// node kind that reads them.
			/// </summary>
			public const string transfer_incoming = "incoming";
			public const string transfer_time = "time";
			public const string transfer_id = "remote_id";
			public const string transfer_name = "remote_name";
			public const string transfer_path = "full_path";
			public const string transfer_file = "file_name";
			public const string transfer_sent_size = "sent_size";
			public const string transfer_recieved_size = "recieved_size";
			
			public const string ipAddresses_skypename = "skypename";
			public const string ipAddresses_ip_local = "ip_local";
			public const string ipAddresses_ip_publc = "ip_public";
			public const string ipAddresses_time = "time";
	}
}
