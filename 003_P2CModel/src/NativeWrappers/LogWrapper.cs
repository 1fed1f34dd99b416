/*
 * Bridges native log output to a managed Log event. The constructor registers InternalLogCallback
 * with a native adapter. The adapter then calls it with UTF-16 buffers and their lengths, and
 * these are converted to strings for subscribers. Dispose releases the adapter once.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using P2CModel.Model;

namespace P2CModel.NativeWrappers
{
	public class LogWrapper : IDisposable
	{
		#region Do not use

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		protected static extern IntPtr ctor_LogAdapter(InternalLogDelegate callback, ref IntPtr self);

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		protected static extern IntPtr dtor_LogAdapter(IntPtr self);

		#endregion

		public delegate void LogDelegate(string pluginId, string buffer);
		protected delegate void InternalLogDelegate(IntPtr pluginId, Int64 pluginIdSize, IntPtr buffer, Int64 bufferSize);

		private LogDelegate logHandler = null;
		public event LogDelegate Log
		{
			add
			{
				// Lock-free add: combine the new handler with the current list, and retry if
				// another thread swapped logHandler in between.
				LogDelegate oldHandler; LogDelegate newHandler;
				do
				{
					oldHandler = logHandler;
					newHandler = (LogDelegate)Delegate.Combine(oldHandler, value);
				}
				while (System.Threading.Interlocked.CompareExchange<LogDelegate>(ref logHandler, newHandler, oldHandler) != oldHandler);
			}
			remove
			{
				LogDelegate oldHandler; LogDelegate newHandler;
				do
				{
					oldHandler = logHandler;
					newHandler = (LogDelegate)Delegate.Remove(oldHandler, value);
				}
				while (System.Threading.Interlocked.CompareExchange<LogDelegate>(ref logHandler, newHandler, oldHandler) != oldHandler);
			}
		}

		protected IntPtr self = IntPtr.Zero;
		/// <summary>
		/// Kept in a field so the delegate handed to native code stays reachable as long as this
		/// object does.
		/// </summary>
		protected InternalLogDelegate logCallback = null;

		public LogWrapper()
		{
			logCallback = new InternalLogDelegate(InternalLogCallback);
			BaseNativeException.Dispatch(ctor_LogAdapter(logCallback, ref self));
		}

		internal IntPtr Self { get { return this.self; } }
		
		#region Private function
		private void InternalLogCallback(IntPtr pluginId, Int64 pluginIdSize, IntPtr buffer, Int64 bufferSize)
		{
			try
			{
				// The handler call and Dispose both take lock(this), so the two never overlap.
				if (logHandler != null)
				{
					lock (this)
					{
						// The lengths are character counts, cast from Int64 to int before
						// conversion.
						logHandler(Marshal.PtrToStringUni(pluginId, (int)pluginIdSize),
						   Marshal.PtrToStringUni(buffer, (int)bufferSize));
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions go to the model's handler instead of escaping back into the native
				// caller.
				Model.Model.MainModel.OnProcessException(ex);
			}
		}
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			lock (this)
			{
				// self is zeroed after release, so repeated Dispose calls do nothing.
				if (self != IntPtr.Zero)
				{
					BaseNativeException.Dispatch(dtor_LogAdapter(self));
					self = IntPtr.Zero;
				}
			}

			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
