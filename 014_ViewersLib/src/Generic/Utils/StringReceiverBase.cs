/*
 * Base for receivers that native code calls with a string pointer and a size. The constructor
 * binds the abstract ReceiveString into a single handler that ReceiveHandler exposes, subclasses
 * store the result in m_string, and String returns it.
 */
using System;
using System.Windows.Forms;

namespace ViewersLib.Generic.Utils
{
    public abstract class StringReceiverBase : IDisposable
    {
        StringReceiverHandler m_receiveHandler;
        protected string m_string;

        protected abstract void ReceiveString(IntPtr pStr, int size);

        public StringReceiverBase()
        {
            m_receiveHandler = ReceiveString;
        }

        public StringReceiverHandler ReceiveHandler { get { return m_receiveHandler; } }

        public virtual string String
        {
            get
            {
                return m_string;
            }
            set
            {
                m_string = value;
            }
        }

        public override string ToString()
        {
            return String;
        }

        public virtual void Dispose()
        {
            // After this, ReceiveHandler returns null.
            m_receiveHandler = null;
            m_string = null;
        }
    }
}
