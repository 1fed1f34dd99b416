/*
 * Numbered native exception whose message is the file-error text for its code, and which can be
 * tied to the mount point it came from.
 */
using System;

using P2CModel.NodesLogic;
using P2CModel.Parsers;

namespace P2CModel.NativeWrappers
{
	public class FileErrorNativeException : BaseNumberException, IMountPointExceptionSource
	{
		public FileErrorNativeException(IntPtr self)
			: base(self)
		{
			// number is already filled in here, because the BaseNumberException constructor runs
			// first.
			errorMessage = ErrorMessage.GetFileErrorMessage(number);
		}

		#region Public functions and properties
		private string errorMessage = "";

		public override string Message { get { return errorMessage; } }

		/// <summary>
		/// Null until the code handling the exception assigns it through
		/// IMountPointExceptionSource.
		/// </summary>
		private P2CModel.Nodes.Storage.MountPointNode source = null;

		public P2CModel.Nodes.Storage.MountPointNode Source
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
