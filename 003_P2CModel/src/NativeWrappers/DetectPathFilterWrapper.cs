using System;
using System.Runtime.InteropServices;

namespace P2CModel.NativeWrappers
{
	/// <summary>
	/// A wrapper of a native C++ object of DetectPathFilter.
	/// </summary>
	public class DetectPathFilterWrapper: IPathFilter, IDisposable
	{
		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		protected static extern IntPtr CreateDetectPathFilter(IntPtr detectorManagerPtr, ref IntPtr newFilter);

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		protected static extern IntPtr DestroyDetectPathFilter(IntPtr newFilter);

		IntPtr self = IntPtr.Zero;

		#region public methods

		/// <summary>
		/// Initializes the wrapper for native C++ object.
		/// </summary>
		/// <param name="detectorManager">Pointer to native StreamDetectorManager object</param>
		/// <exception cref="BaseNativeException">In case of base native exception.</exception>
		public DetectPathFilterWrapper(StreamDetectorManager detectorManager)
		{
			// If the native call reports an error, Dispatch throws and self stays zero, so Dispose
			// has nothing to destroy.
			BaseNativeException.Dispatch(CreateDetectPathFilter(detectorManager.Self, ref self));
		}

		/// <summary>
		/// Gets the pointer to native C++ object.
		/// </summary>
		public IntPtr Self
		{
			get { return self; }
		}

		#endregion public methods

		#region IDisposable Members

		/// <summary>
		/// Release unmanaged objects.
		/// </summary>
		/// <exception cref="BaseNativeException">In case of base native exception.</exception>
		public void Dispose()
		{
			lock(this)
			{
				if (self != IntPtr.Zero)
				{
					BaseNativeException.Dispatch(DestroyDetectPathFilter(self));
					// Zeroing the pointer makes repeated Dispose calls skip the native destroy.
					self = IntPtr.Zero;
				}
			}
			// Once the native object is released, the finalizer no longer needs to run.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Finalizer.
		/// </summary>
		~DetectPathFilterWrapper()
		{
			Dispose();
		}

		#endregion IDisposable Members
	}
}
