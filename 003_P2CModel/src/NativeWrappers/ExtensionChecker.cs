/*
 * Loads a native table mapping type ids to separator-delimited extension lists once, in the
 * constructor. CheckExtensionByType then tells whether an extension is listed for a type.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using SessionsWrapper;
using UtilsLib.Native;
using System.Collections.Generic;
using UtilsLib.Utills;

namespace P2CModel.NativeWrappers
{
	public class ExtensionChecker
	{
		[DllImport( "P2CNative", CallingConvention = CallingConvention.Cdecl )]
		static private extern nint GetExtensionsDatabase(AllocHandler allocHandler);

		/// <summary>
		/// Wrapped around the searched extension so that only a whole entry matches.
		/// </summary>
		private const string separator = "|";

		Dictionary<int, string> _dataD;
		
		public ExtensionChecker()
		{
			Allocator<byte> allocator = null;
			using (allocator = new Allocator<byte>())
			{
				BaseNativeException.Dispatch(GetExtensionsDatabase(allocator.AllocMethod));
			}

			_dataD = new Dictionary<int, String>();
			
			if (allocator.AllocArray != null && allocator.AllocArray.Length > 0)
			{
				using (MemoryStream str = new MemoryStream(allocator.AllocArray))
				{
					using (BinaryReader reader = new BinaryReader(str))
					{
						int count = reader.ReadInt32();

						for (int i = 0; i < count; i++)
						{
							int node = reader.ReadInt32();
							// The native side supplies a pointer-sized string pointer for each entry,
							// which is then read as a UTF-16 string. Duplicate ids make Add throw.
							IntPtr ptr = IntPtr.Size == 8 ? (nint)reader.ReadInt64() : (nint)reader.ReadInt32();
							string data = Marshal.PtrToStringUni(ptr);

							_dataD.Add(node, data);
						}
					}
				}
			}
		}

		public bool CheckExtensionByType(int Id, string extension, out string validExtensions)
		{
			validExtensions = "";
			string data;
			if (_dataD.TryGetValue(Id, out data))
			{
				// For data "|jpg|png|", extension "png" becomes "|png|" and is found; "pn" becomes
				// "|pn|" and is not found.
				string extToSearch = separator + extension + separator;
				validExtensions = data;
				if (-1 == data.IndexOf(extToSearch))
				{
					return false;
				}
				return true;
			}
			// An id with no table entry counts as valid, and validExtensions stays empty.
			return true;

		}
	}
}
