/*
 * Appends each UTF-16 chunk passed to ReceiveString to a StringBuilder instead of replacing the
 * value, so String returns all the chunks joined in arrival order.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ViewersLib.Generic.Utils
{
    public sealed class UniStringReceiverAccumulative : StringReceiverBase
    {
        private StringBuilder m_strBuilder = new StringBuilder();

        /// <summary>
        /// A negative size reads up to the null terminator; a null pointer appends nothing.
        /// </summary>
        protected override void ReceiveString(IntPtr pStr, int size)
        {
            if (pStr != IntPtr.Zero)
            {
                if (size < 0)
                    m_strBuilder.Append(Marshal.PtrToStringUni(pStr));
                else
                    m_strBuilder.Append(Marshal.PtrToStringUni(pStr, size));
            }
        }

        public override string String
        {
            get
            {
                return m_strBuilder.ToString();
            }
        }

        public override void Dispose()
        {
            m_strBuilder = null;
        }
    }
}
