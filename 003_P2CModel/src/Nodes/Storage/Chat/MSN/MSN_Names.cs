/*
 * String constants for MSN Messenger chat storage: node names written as slash-separated paths, a
 * display label, an id, and the field keys that message nodes use.
 */
namespace P2CModel.Nodes.Storage.Chat.MSN
{
    public static class MSN_Names
    {
        public const string msn_base_name = "chat/msn/main";
        public const string msn_base_gui = "MSN Messenger Base";
        public const string msn_base_id = "msn";

        public const string msn_contact_name = "chat/msn/contact";

        /// <summary>
        /// A bare key without the chat/msn path prefix, unlike the node names around it.
        /// </summary>
        public const string msn_message_count = "message_count";

        public const string msn_message_name = "chat/msn/message";
        public const string msn_from = "from";
        public const string msn_to = "to";
        public const string msn_time = "time";
        public const string msn_text = "message text";
    }
}
