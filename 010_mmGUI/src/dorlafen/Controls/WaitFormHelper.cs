using System;
using System.Threading;
using System.Windows.Forms;
using dorlafen.Controls.Utils;

namespace dorlafen.Controls
{
    /// <summary>
    /// Runs work on a worker thread while a wait form is shown modally over the owner; the form
    /// closes when the work ends, and an exception from the work is thrown again to the caller.
    /// </summary>
    public static class WaitFormHelper
    {
        public static void Wait(Form owner, Form waitForm, ThreadFuncDelegate func)
        {
            Exception error = null;
            var worker = new Thread(() =>
            {
                try { func(); }
                catch (Exception e) { error = e; }
                finally { CloseWaitForm(waitForm); }
            });
            worker.IsBackground = true;
            waitForm.StartPosition = FormStartPosition.CenterParent;
            waitForm.Shown += delegate { worker.Start(); };
            waitForm.ShowDialog(owner);
            worker.Join();
            waitForm.Dispose();
            if (error != null)
                throw error;
        }

        private static void CloseWaitForm(Form waitForm)
        {
            try { waitForm.Invoke(new MethodInvoker(waitForm.Close)); }
            catch (InvalidOperationException) { } // already closed by the user (or disposed)
        }

        public static void Wait<T>(Form owner, Form waitForm, Action<T> func, T p1)
        {
            Wait(owner, waitForm, () => func(p1));
        }

        public static void Wait<T1, T2>(Form owner, Form waitForm, ThreadFuncDelegate2<T1, T2> func, T1 p1, T2 p2)
        {
            Wait(owner, waitForm, () => func(p1, p2));
        }

        public static void Wait<T1, T2, T3>(Form owner, Form waitForm, Action<T1, T2, T3> func, T1 p1, T2 p2, T3 p3)
        {
            Wait(owner, waitForm, () => func(p1, p2, p3));
        }

        public static void Wait<T1, T2, T3, T4, T5>(Form owner, Form waitForm, ThreadFuncDelegate5<T1, T2, T3, T4, T5> func,
            T1 p1, T2 p2, T3 p3, T4 p4, T5 p5)
        {
            Wait(owner, waitForm, () => func(p1, p2, p3, p4, p5));
        }

        public static void Wait<T1, T2, T3, T4, T5, T6>(Form owner, Form waitForm, ThreadFuncDelegate6<T1, T2, T3, T4, T5, T6> func,
            T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6)
        {
            Wait(owner, waitForm, () => func(p1, p2, p3, p4, p5, p6));
        }
    }
}
