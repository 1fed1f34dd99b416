/*
 * Static front over the native licensing library: each member calls P2CNative through the private
 * NativeMethods class and converts the result to a managed type. Integer results become bools by
 * comparing with zero. Returned ANSI string pointers are copied with Marshal.PtrToStringAnsi.
 * Out-buffers are 100-byte COM task memory blocks, freed in finally. Nothing is cached, so every
 * property read repeats its native call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;



namespace P2CModel.NativeWrappers
{
	public class LicenseInfo
	{
		#region Public functions and properties

		/// <summary>
		/// RegistrationStatus uses only licenseCode from this callback and ignores customData.
		/// </summary>
		public delegate void FLicenseCodeCallback(int licenseCode, StringBuilder customData);
		public delegate void FLicenseOwnerCallback(IntPtr key, IntPtr val);

		public static string LicenseOwner = "LicenseOwner";

		public static RegistrationStatus RegistrationStatus
		{
			get
			{
				int exec = 0, days = 0;
				int licenseCode = 0;
				// The native call reports the code through the callback; if the callback never
				// fires, licenseCode stays 0 and 0 is cast.
				NativeMethods.CheckRegistrationStatus(ref exec, ref days,
					delegate(int licenseCode_, StringBuilder customData)
					{
						licenseCode = licenseCode_;
					});
				return (RegistrationStatus)licenseCode;
			}
		}

		public static bool LicenseValid
		{
			get
			{
				// Each comparison reads RegistrationStatus again, so a status matching none of the
				// five costs five native calls.
				return RegistrationStatus == RegistrationStatus.KeyLicense ||
					   RegistrationStatus == RegistrationStatus.FirstRunKey ||
					   RegistrationStatus == RegistrationStatus.DongleKeyDeleted ||
					   RegistrationStatus == RegistrationStatus.Dongle ||
					   RegistrationStatus == RegistrationStatus.Portable;
			}
		}

		public static VersionType LicenseVersion
		{
			get
			{
				return (VersionType)NativeMethods.GetLicenceVersion();
			}
		}

		public static void GetLicenseInfo(out string name, out string company, Dictionary<string, string> parsMap)
		{
			// The native call receives only these pointers, not their 100-byte size, and writes
			// ANSI text into them.
			var namePtr = Marshal.AllocCoTaskMem(100);
			var companyPtr = Marshal.AllocCoTaskMem(100);
			name = "";
			company = "";
			try
			{
				// The map is cleared first so it holds only the pairs from this call.
				parsMap.Clear();
                   
				NativeMethods.RegGetLicenseInfo(namePtr, companyPtr,
					delegate(IntPtr key_, IntPtr val_)
					{
						var key = Marshal.PtrToStringAnsi(key_);
						var val = Marshal.PtrToStringAnsi(val_);
						// Dictionary.Add throws on a repeated key, so each key must arrive only
						// once per call.
						parsMap.Add(key, val);
					});
				// The strings are copied out before finally frees the buffers; if anything in the
				// try throws, the exception is swallowed and name and company keep their empty
				// defaults unless already assigned.
				name = Marshal.PtrToStringAnsi(namePtr);
				company = Marshal.PtrToStringAnsi(companyPtr);
			}
			catch (Exception)
			{
			}
			finally
			{
				Marshal.FreeCoTaskMem(namePtr);
				Marshal.FreeCoTaskMem(companyPtr);
			}
		}

		public static string GetHardwareId()
		{
			// Same buffer pattern as GetLicenseInfo, but here an exception propagates after
			// finally frees the memory.
			var ret = Marshal.AllocCoTaskMem(100);
			try
			{
				NativeMethods.GetHardwareId(ret);
				return Marshal.PtrToStringAnsi(ret);
			}
			finally
			{
				Marshal.FreeCoTaskMem(ret);
			}

		}

		public static bool InstallSmartKey(string key)
		{
			// Any nonzero native result counts as success.
			return NativeMethods.InstallSmartKey(key) != 0;
		}

        public static bool IsPermanentKey()
        {
            return NativeMethods.IsPermanentKey() != 0;
        }

        public static bool DoesAllowTemporaryKey()
        {
            return NativeMethods.DoesAllowTemporaryKey() != 0;
        }

        /// <summary>
        /// Unlike the RegistrationStatus property, this passes the caller's own callback through,
        /// so customData reaches the caller.
        /// </summary>
        public static void CheckRegistrationStatus(ref int exec, ref int days, FLicenseCodeCallback callback)
        { 
            NativeMethods.CheckRegistrationStatus(ref exec, ref days, callback);
        }

        /// <summary>
        /// Takes days before exec, the reverse of the order CheckRegistrationStatus uses.
        /// </summary>
        public static void GetTrialStatus(ref int days, ref int exec)
        {
            NativeMethods.GetTrialStatus(ref days, ref exec);
        }


        public static string GetShortDescription()
        {
            // The returned native pointer is only read here, not freed.
            return Marshal.PtrToStringAnsi(NativeMethods.LicensingName());
        }

        public static string GetVersionString()
        {
            return Marshal.PtrToStringAnsi(NativeMethods.LicensingVersion());
        }

        public static bool CheckSerial()
        { 
            return NativeMethods.CheckSerial();
        }

        public static int GetDaysLeft()
        {
            return NativeMethods.GetDaysLeft();
        }


		#endregion

		#region NativeMethods
		/// <summary>
		/// Gathers every cdecl P2CNative entry point used above; it is private, so callers go
		/// through the static wrappers.
		/// </summary>
		private class NativeMethods
		{
			[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
			public static extern void CheckRegistrationStatus(ref int exec, ref int days, FLicenseCodeCallback callback);

			[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
			public static extern int GetLicenceVersion();

			[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
			public static extern void GetHardwareId(IntPtr pStr);

			[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
			public static extern int RegGetLicenseInfo(IntPtr name, IntPtr company, FLicenseOwnerCallback callback);

			[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
			public static extern int InstallSmartKey([MarshalAs(UnmanagedType.LPStr)] string key);

            [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
            public static extern int IsPermanentKey();

            [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
            public static extern int DoesAllowTemporaryKey();

            [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
            public static extern void GetTrialStatus(ref int days, ref int exec);

            [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
            public static extern IntPtr LicensingName();

            [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
            public static extern IntPtr LicensingVersion();

            /// <summary>
            /// This native bool is marshalled as one byte, unlike the int results that are compared
            /// with zero.
            /// </summary>
            [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool CheckSerial();

            [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
            public static extern int GetDaysLeft();

		}
		#endregion
	}
}
