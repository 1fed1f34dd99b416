/*
 * Turns an error handle returned by a native call into a managed exception. Dispatch does nothing
 * for a zero handle; otherwise it reads the place and both reason strings through exported
 * getters, destroys the native error object, and throws a ComplexException carrying them, with the
 * reason as the message.
 */
using System;
using System.Runtime.InteropServices;
using UtilsLib.Native;

namespace UtilsLib.Mount
{
    public class ComplexException : System.Exception
    {
        /// <summary>
        /// Each getter fills message as an ANSI string; the pointer it returns is not read.
        /// </summary>
        private delegate IntPtr GetStringDelegate(
            IntPtr self,
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] ref string message);
        private delegate IntPtr DestructorDelegate(IntPtr self);

        private string place = "";
        public string Place { get { return place; } }

        private string reson = "";
        public string Reson { get { return reson; } }

        private string resonEx = "";
        public string ResonEx { get { return resonEx; } }

        private ComplexException(string place, string reson, string resonEx) : base (reson)
        {
            this.place = place;
            this.reson = reson;
            // An empty extended reason falls back to the plain reason.
            if ("" != resonEx)
            {
                this.resonEx = resonEx;
            }
            else
            {
                this.resonEx = reson;
            }
        }

        public static void Dispatch(NativeDllLoader loader, IntPtr self)
        {
            if (IntPtr.Zero != self)
            {
                string place = "";
                loader.GetDelegate<GetStringDelegate>("complexException_getPlace")(self, ref place);

                string reson = "";
                loader.GetDelegate<GetStringDelegate>("complexException_getReason")(self, ref reson);

                string resonEx = "";
                loader.GetDelegate<GetStringDelegate>("complexException_getReasonEx")(self, ref resonEx);

                // The native error object is destroyed before the throw, so callers must not use
                // the handle again after Dispatch.
                loader.GetDelegate<DestructorDelegate>("complexException_dtor")(self);

                throw new ComplexException(place, reson, resonEx);
            }   //  if (IntPtr.Zero != self) 
        }
    }   //  class ComplexException 
}   //  namespace UtilsLib.Mount  
