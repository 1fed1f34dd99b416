/*
 * Names of the streams read by Yahoo_MessageNode, plus two keys that this class does not read.
 */
namespace P2CModel.Nodes.Storage.Chat.Yahoo
{
	public class Yahoo_Names
	{
		public const string yahoo_message_messagetext = "message text";
		public const string yahoo_message_nick = "sender nick";
		public const string message_time_stamp = "message time";
		public const string message_received_flag = "message_received_flag";
		public const string yahoo_MessageCounter = "yahoo_MessageCounter";
	}
}
