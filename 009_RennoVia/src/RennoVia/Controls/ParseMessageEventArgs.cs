/*
 * Holds one parse message as event data: a severity, a header, a text and an optional source, each
 * settable after construction.
 */
using System;

namespace RennoVia.Controls
{
	/// <summary>
	/// Parse message type.
	/// </summary>
	public enum ParseMessageType
	{
		/// <summary>
		/// None is explicitly -1, so the others count from zero: Info 0, Warning 1, Error 2,
		/// Question 3.
		/// </summary>
		None=-1,
		/// <summary>
		/// Information.
		/// </summary>
		Info,

		/// <summary>
		/// Warinig.
		/// </summary>
		Warning,

		/// <summary>
		/// Error.
		/// </summary>
		Error,

		/// <summary>
		/// Message with question.
		/// </summary>
		Question
	}
	/// <summary>
	/// Summary description for ParseMessage.
	/// </summary>
	public class ParseMessageEventArgs:EventArgs
	{
		string	messageHeader;
		string  messageText;
		string  parseSource;
		ParseMessageType			type=ParseMessageType.None;

		public ParseMessageEventArgs()
		{
		}
		public ParseMessageEventArgs(ParseMessageType type,string MessageHeader,string MessageText):this()
		{
			messageHeader = MessageHeader;
			messageText   = MessageText;
			this.type     = type;
		}
		/// <summary>
		/// Chains to the three-argument constructor before storing the source; with fewer arguments
		/// the source stays null.
		/// </summary>
		public ParseMessageEventArgs(ParseMessageType type,string LineHeader,string MessageText,string Source):this(type,LineHeader,MessageText)
		{
			parseSource =Source;
		}
		public string MessageText 
		{
			get
			{
				return messageText;
			}
			set
			{
				messageText = value;
			}
		}

		public string Source 
		{
			get
			{
				return parseSource;
			}
			set
			{
				parseSource = value;
			}
		}

		/// <summary>
		/// Exposes the header given as the second constructor argument, whatever that parameter is
		/// named.
		/// </summary>
		public string LineHeader 
		{
			get
			{
				return messageHeader;
			}
			set
			{
				messageHeader = value;
			}
		}
		public ParseMessageType MessageType
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}
	}
}
