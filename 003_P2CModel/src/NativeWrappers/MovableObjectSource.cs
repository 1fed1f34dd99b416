/*
 * Reads batches of objects from a native source and wraps each returned descriptor as a
 * StorageWrapper tied to the same owner; AbortRead asks the native side to stop a read.
 */
using System;
using System.Collections.Generic;

using System.Runtime.InteropServices;


using UtilsLib.Native;

namespace P2CModel.NativeWrappers
{
	public class MovableObjectSource : ResourceWrapper
	{
		#region Do not use

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		protected static extern IntPtr ReadNext_MoveableObjectSource(IntPtr self, Int32 countToRead, AllocHandler allocHandler);

		[DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
		protected static extern IntPtr AbortRead_MoveableObjectSource(IntPtr self);

		#endregion

		public MovableObjectSource(IntPtr self, ResourceWrapper owner)
			: base(self, owner)
		{
		}

		public List<StorageWrapper> ReadNext(int countToRead)
		{
			List<StorageWrapper> ret = null;

			Allocator<VariantDescriptorInfo> descInfo = null;
			// The native call fills the allocator through AllocMethod, and the resulting array is
			// read after the using block ends.
			using (descInfo = new Allocator<VariantDescriptorInfo>())
			{
				BaseNativeException.Dispatch(ReadNext_MoveableObjectSource(this.self, countToRead, descInfo.AllocMethod));
			}

			// Returns null, not an empty list, when the native side delivered nothing.
			if (descInfo.AllocArray != null && descInfo.AllocArray.Length > 0)
			{
				ret = new List<StorageWrapper>();
				try
				{
					foreach (var i in descInfo.AllocArray)
					{
						StorageWrapper storage = null;
						try
						{
							// Example: three descriptors give three wrappers, but if the third
							// throws, the outer catch disposes the first two and rethrows, so
							// callers get all wrappers or none.
							storage = new P2CModel.NativeWrappers.StorageWrapper(i.pData, owner, (VariantType)i.type);
							ret.Add(storage);
						}
						catch
						{
							if (storage != null)
							{
								storage.Dispose();
							}

							throw;
						}
					}
				}
				catch
				{
					foreach (var obj in ret)
					{
						obj.Dispose();
					}

					throw;
				}
			}

			return ret;
		}

		public void AbortRead()
		{
			BaseNativeException.Dispatch(AbortRead_MoveableObjectSource(this.self));
		}
	}
}
