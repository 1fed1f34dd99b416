/*
 * Holds the string keys for Hello chat data: storage paths for the database and its profile,
 * contact, message, journal and thumbnail tables, then the field names read from each.
 * Hello_MessageNode matches the message sender, text and time names against each stream name. If
 * one of those values changes here, that field is no longer read.
 */
namespace P2CModel.Nodes.Storage.Chat.Hello
{
    public class Hello_Names
    {
        public  const string hello_database_name = "Hello Database";
        public  const string hello_database = "chat/hello/database";
        public  const string hello_profile = "chat/hello/profile";
        public  const string hello_contact = "chat/hello/contact";
        /// <summary>
        /// The _base paths and the _storage paths below are separate keys for each of the message,
        /// journal and thumbnail tables.
        /// </summary>
        public  const string hello_message_base = "chat/hello/message_base";
        public  const string hello_journal_base = "chat/hello/journal_base";
        public  const string hello_thumbnail_base = "chat/hello/thumbnail_base";

        public  const string hello_message = "chat/hello/message_storage";
        public  const string hello_journal = "chat/hello/journal_storage";
        public  const string hello_thumbnail = "chat/hello/thumbnail_storage";

        /// <summary>
        /// Some field names repeat across groups: "id", "name", "recipient" and "message time" each
        /// appear twice, so a name alone does not show which table a stream came from.
        /// </summary>
        public  const string contact_id = "id";
        public  const string contact_nick = "nick";
        public  const string contact_email = "e-mail";
        public  const string contact_state = "state";
        public  const string contact_messagesCounter = "Messages";

        public  const string profile_id = "id";
        public  const string profile_name = "name";
        public  const string profile_location = "location";
        public  const string profile_weblink = "weblink";
        public  const string profile_about = "about";

        public  const string message_sender = "sender nick";
        public  const string message_recipient = "recipient";
        public  const string message_text = "message text";
        public  const string message_time = "message time";
        public  const string message_session_id = "session_id";

        public  const string journal_text = "text";
        public  const string journal_time = "time";

        public  const string thumbnail_sender = "sender";
        public  const string thumbnail_recipient = "recipient";
        public  const string thumbnail_name = "name";
        public  const string thumbnail_width = "width";
        public  const string thumbnail_height = "height";
        public  const string thumbnail_file_size = "file_size";
        public  const string thumbnail_md5 = "md5";
        public  const string thumbnail_time = "message time";
        public  const string thumbnail_incoming = "incoming";
        public  const string thumbnail_path = "path";
        public  const string thumbnail_body = "body";
        public  const string thumbnail_body_length = "body_length";
    }
}
