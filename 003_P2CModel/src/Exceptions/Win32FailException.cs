/*
 * Exception carrying a Win32 error number and, optionally, the mount point node it arose from.
 * Message joins the given text with the text that ErrorMessage.Get returns for that number.
 */
using System;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage;
using P2CModel.Parsers;

namespace P2CModel.Exceptions
{
	public class Win32FailException : Exception, IMountPointExceptionSource
	{
		uint number = 0;

		MountPointNode source;
		string errorMessage = "";
		public Win32FailException(MountPointNode mountPointNode, string message, uint error):base(message)
		{
			this.errorMessage = message;
			source = mountPointNode;
			number = error;
		}

		/// <summary>
		/// Leaves Source null; it can be set later through the setter.
		/// </summary>
		public Win32FailException(string message, uint error):base(message)
		{
			this.errorMessage = message;
			number = error;
		}

		public Win32FailException(string message):base(message)
		{
			this.errorMessage = message;
		}

		public uint Number
		{
			get { return number; }
		}

		/// <summary>
		/// With the message-only constructor the number stays 0, so the text for code 0 is
		/// appended.
		/// </summary>
		public override string Message
		{
			get
			{
				return errorMessage + " - " + "error: " + ErrorMessage.Get((int)number);
			}
		}

		#region IMountPointExceptionSource Members

		public MountPointNode Source
		{
			get
			{
				return source;
			}
			set
			{
				source = value;
			}
		}

		#endregion
	}
}
