/*
 * Owns one disposable: Dispose disposes the target at most once and drops it, while Release drops
 * it without disposing so the caller keeps ownership; both lock the guard.
 */
using System;

namespace UtilsLib.Generic
{
    public class DisposeGuard<T> : IDisposable where T: class, IDisposable
    {
        private T target;

        public DisposeGuard(T target)
        {
            this.target = target;
        }

        public T Target { get { return target; } }
        

        public void Release()
        {
            lock (this)
            {
                target = null;
            }   //  lock (this) 
        }

        /// <summary>
        /// Yields the current target, which is null after Release or Dispose; a null guard throws
        /// NullReferenceException.
        /// </summary>
        public static implicit operator T(DisposeGuard<T> obj)
        {
            return obj.Target;
        }

        #region IDisposable Members

        public void Dispose()
        {
            lock(this)
            {
                if (null != target)
                {
                    target.Dispose();
                    target = null;
                }
            }   //  lock(this) 
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }   //  class  
}   //  namespace  
