/*
 * Holds the stream names that Trillian contact and message nodes match in ProcessStream.
 * MessageText and MessageTimeStamp carry the same strings as the Hello message text and time
 * names, and any SystemMessage stream marks a message as system whatever its value.
 */
namespace P2CModel.Nodes.Storage.Chat.Trillian
{
	class Trillian_Names
	{
		public  const string ContactNickName = "ContactNickName";
		public  const string ContactFirstName = "ContactFirstName";
		public  const string ContactLastName = "ContactLastName";
		public  const string ContactAge = "ContactAge";
		public  const string ContactGender = "ContactGender";
		public  const string ContactEmail = "ContactEmail";
		public  const string ContactUIN = "ContactUIN";
        public const string ContactMessagesCounter = "ContactMessagesCounter";
		
		public  const string MessageText = "message text";
		public  const string MessageUIN = "MesssageUIN";
		public  const string MessageSentFlag = "MessageSentFlag";
		public  const string MessageTimeStamp = "message time";
        public  const string SystemMessage = "system_message";

        public const string HasThumbnail = "HasThumbnail";
    }
}
