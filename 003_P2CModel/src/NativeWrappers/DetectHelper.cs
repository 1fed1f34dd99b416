/*
 * Looks up text for a numeric id in the P2CNative library through cdecl calls. Each returned
 * pointer is read as an ANSI string into a managed string.
 */
using System;
using System.Runtime.InteropServices;

namespace P2CModel.NativeWrappers
{
	public class DetectHelper
	{
		[DllImport("P2CNative", EntryPoint = "GetDetectDescriptionById", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr GetDetectDescriptionById(int id);

		[DllImport("P2CNative", EntryPoint = "GetIconNameById", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr GetIconNameById(int id);

		/// <summary>
		/// A null pointer gives an empty string here, whereas GetIconName returns null in the same
		/// case.
		/// </summary>
		public static string GetDescription(int id)
		{
			IntPtr detectDescriptionById = GetDetectDescriptionById(id);
			if (detectDescriptionById != IntPtr.Zero)
			{
				return Marshal.PtrToStringAnsi(detectDescriptionById);
			}
			return "";
		}

		public static string GetIconName(int id)
		{
			IntPtr iconNameById = GetIconNameById(id);
			if (iconNameById != IntPtr.Zero)
			{
				return Marshal.PtrToStringAnsi(iconNameById);
			}
			return null;
		}
	}
}
