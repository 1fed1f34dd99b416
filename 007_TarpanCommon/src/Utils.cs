/*
 * Declares a native entry point in TarpanSessionsNative.dll and a managed helper that replaces
 * nulls, spaces and underscores with periods.
 */
using System;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace Tarpan.Common
{
    public class Utils
    {
        [DllImport("TarpanSessionsNative.dll", EntryPoint = "ConvertToUAlphabetic")]
        internal static extern int _ConvertToUAlphabetic([MarshalAs(UnmanagedType.LPWStr)] string s, ref IntPtr newString);
        
        public static string ConverToUAlphabetic(string ustring)
        {
            // For example, "a b_c" becomes "a.b.c".
            ustring = ustring.Replace("\0", ".").Replace(" ", ".").Replace("_", ".");
            return ustring;
        }
    }
}
