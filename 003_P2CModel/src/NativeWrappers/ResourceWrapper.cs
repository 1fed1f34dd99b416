/*
 * Wraps a native resource handle with reference counting, so that an owner outlives the wrappers
 * created under it. Each child wrapper raises its owner's count. Every Dispose call lowers the
 * count, and the last one closes the native handle, then releases one count on the owner. That can
 * cascade up the ownership chain.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace P2CModel.NativeWrappers
{
	public class ResourceWrapper : IDisposable
	{
		[DllImport("P2CNative", EntryPoint="CloseResource", CallingConvention=CallingConvention.Cdecl)]
		public static extern IntPtr CloseResource(IntPtr self);

		protected IntPtr self = IntPtr.Zero;  // Objeto Nativo

		protected bool disposed; // false

		/// <summary>
		/// Starts at 1 for this wrapper's own reference, and each child constructed with this as
		/// owner adds one.
		/// </summary>
		protected int refCounter = 1;

		protected ResourceWrapper owner = null;  // Dono lógico. Tem que ficar como tal até ser fechado.

		internal ResourceWrapper(IntPtr self, ResourceWrapper owner)
		{
			try
			{
				this.owner = owner;
				this.self = self;

				if (this.owner != null)
					this.owner.IncRefCounter();

				RefCounterChecker.Add(this);
			}
			catch
			{
				// Dispose brings the count from 1 to 0 here, which closes the handle and releases
				// any owner count already taken.
				SafeDispose();
				throw;
			}
		}

        public IntPtr Self
        {
            get { return self; }
        }

		public ResourceWrapper Owner
		{ get { return owner; } }

		internal int RefCounter
		{ get { return refCounter; } }


		public bool Disposed
		{ get { return disposed; } }


		internal void IncRefCounter()
		{
			lock (this)
			{
				refCounter++;
			}
		}

		internal void DecRefCounterCheckDispose()
		{
			lock (this)
			{
				refCounter--;
				if (refCounter < 1)
					Dispose();
			}
		}

		public override string ToString()
		{
			return String.Format(
				"ResourceWrapper HashId={0} IntPtr={1} Owner={2}",
				GetHashCode(),
				self,
				owner != null ? owner.GetType().Name : null
			);
		}

		protected void SafeDispose()
		{
			lock (this)
			{
				if (!disposed)
					Dispose();
			}
		}

		public void Dispose()
		{
			lock (this)
			{
				// Example: an owner with two children holds 3, so its own Dispose leaves 2 and the
				// handle stays open until both children dispose.
				refCounter--;
				if (refCounter < 1)
				{
					if (self != IntPtr.Zero)
					{
						BaseNativeException.Dispatch(CloseResource(self));
						self = IntPtr.Zero;
						disposed = true;
						RefCounterChecker.Remove(this);
					}

					if (owner != null)
					{
						owner.DecRefCounterCheckDispose();
						owner = null;
					}
				}
			}
			GC.SuppressFinalize(this);
		}

        internal void RemoveFromRefCounterChecker()
        {
            // With self zeroed, a later Dispose skips CloseResource but still releases the owner.
            self = IntPtr.Zero;

            RefCounterChecker.Remove(this);
        }

		~ResourceWrapper()
		{
			// The finalizer takes the same decrement path as an explicit Dispose.
			Dispose();
		}
	}
}
