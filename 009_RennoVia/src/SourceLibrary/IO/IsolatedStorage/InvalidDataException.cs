using System;
using System.Runtime.Serialization;

namespace SourceLibrary.IO.IsolatedStorage
{
	/// <summary>
	/// This exception is thrown when data is invalid.
	/// </summary>
	[Serializable]
	public class InvalidDataException : ApplicationException
	{
		/// <summary>
		/// Standard constructor.
		/// </summary>
		public InvalidDataException () : base( "Invalid data exception" ) { }

		/// <summary>
		/// This constructors initiate the exception with a error message sent.
		/// </summary>
		/// <param name="p_strErrDescription"> Error description or message.</param>
		public InvalidDataException( string p_strErrDescription ) : base( p_strErrDescription ) { }

		/// <summary>
		/// This constructors initiate the exception with a error message sent with an inner exception.
		/// An inner exception is the exception that actually caused this exception.
		/// </summary>
		/// <param name="p_strErrDescription"> Error description or message.</param>
		/// <param name="p_InnerException"> Internal error.</param>
		public InvalidDataException( string p_strErrDescription,	Exception p_InnerException ) : base( p_strErrDescription, p_InnerException ) { }

		/// <summary>
		/// This constructors is required for serializing a exception.
		/// </summary>
		/// <param name="p_Info">the information required for serialization.</param>
		/// <param name="p_StreamingContext">the source and destination of 
		/// a given serialized stream.</param>
		protected InvalidDataException( SerializationInfo p_Info, StreamingContext p_StreamingContext )
			: base( p_Info, p_StreamingContext ) { }
	}
}
