/*
 * Copies a UTF-16 string into m_string: a negative size reads up to the null terminator, otherwise
 * size characters are read, and a null pointer keeps the previous value.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ViewersLib.Generic.Utils
{
    public sealed class UniStringReceiver : StringReceiverBase
    {
        protected override void ReceiveString(IntPtr pStr, int size)
        {
            if (pStr != IntPtr.Zero)
            {
                if (size < 0)
                    m_string = Marshal.PtrToStringUni(pStr);
                else
                    m_string = Marshal.PtrToStringUni(pStr, size);
            }
        }
    }
}
