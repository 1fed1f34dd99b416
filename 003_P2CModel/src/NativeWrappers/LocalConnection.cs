/*
 * Creates and destroys the in-process native connection. The constructor builds the native object
 * from the plugin path, mutex name, log path, pool sizes, a forbidden-plugin callback and the text
 * cache handle. It then runs Init and builds the path filter from streamDetectorManager. Destroy
 * disposes that filter before releasing the native object.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

using P2CModel.Parsers;

namespace P2CModel.NativeWrappers
{
	public class LocalConnection : Connection
	{
		protected DetectPathFilterWrapper detectPathFilter = null;

		public LocalConnection(ConnectionManager connectionManager, string pluginsPath,
			string appInstanceMutexName, string logPath, int priorityPoolSize, int workPoolSize, TrialManager trialManager, TextCache textCache)
			: base(connectionManager, "local", 0)
		{
			var curDir = System.IO.Directory.GetCurrentDirectory();
			try
			{
				// The native creation runs with the application base directory as the current
				// directory, and finally restores the caller's directory even if creation fails.
				System.IO.Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

				// The log directory is created first, so the native side is given a path that
				// exists.
				if (!System.IO.Directory.Exists(logPath))
				{
					System.IO.Directory.CreateDirectory(logPath);
				}

				BaseNativeException.Dispatch(CreateLocalConnection(pluginsPath, 
					appInstanceMutexName, logPath, priorityPoolSize, workPoolSize, trialManager.GetAddForbiddenPluginCallback, textCache.Self, ref this.self));
			}
			finally
			{
				System.IO.Directory.SetCurrentDirectory(curDir);
			}

            // Init runs only after the native call has filled self and the directory has been
            // restored; the filter is built after Init.
            Init();
			detectPathFilter = new DetectPathFilterWrapper(streamDetectorManager);
		}

		#region DLLImport

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr CreateLocalConnection(
			[MarshalAs(UnmanagedType.LPWStr)] string pluginsPath,
			[MarshalAs(UnmanagedType.LPWStr)] string appInstanceMutexName, 
			[MarshalAs(UnmanagedType.LPWStr)] string logPath,
			int priorityPoolSize,
			int workPoolSize,
			AddForbiddenPluginDelegate addForbiddenPluginCallback,
			IntPtr textCache,
			ref IntPtr self);

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		private static extern IntPtr DestroyLocalConnection(IntPtr self);
		#endregion

		#region FinalizeResource
		protected override void Destroy(IntPtr destroyPtr)
		{
			if (detectPathFilter != null)
			{
				// The filter is disposed and cleared before the native connection is destroyed, so
				// a second Destroy skips this step.
				detectPathFilter.Dispose();
				detectPathFilter = null;
			}

			BaseNativeException.Dispatch(DestroyLocalConnection(destroyPtr));
		}
		#endregion

		#region Public functions and properties
		public override bool IsLocal
		{
			get
			{
				return true;
			}
		}

		public override DetectPathFilterWrapper DetectPathFilter
		{
			get
			{
				return detectPathFilter;
			}
		}
		#endregion
        
    }
}
