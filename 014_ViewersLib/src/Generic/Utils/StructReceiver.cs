/*
 * Turns a native pointer into a managed T. Receiver, exposed as NativeHandler, copies the
 * pointed-to structure into a new T on each call, keeps the latest one as Result and raises
 * Received with it.
 */
using System;
using System.Runtime.InteropServices;
using ViewersLib.Controls.Spreadsheet;
using System.Windows.Forms;

namespace ViewersLib.Generic.Utils
{
    public class StructReceiver<T> where T : class
    {
        NativeCallback handler;
        T result;

        public StructReceiver()
        {
            handler = Receiver;
        }

        private void Receiver(IntPtr ptr)
        {
            result = Marshal.PtrToStructure(ptr, typeof(T)) as T;
            if (result != null && Received != null)
                Received(result);
        }

        public NativeCallback NativeHandler { get { return handler; } }
        public T Result { get { return result; } }
        public event StructureHandler<T> Received;
    }
}
