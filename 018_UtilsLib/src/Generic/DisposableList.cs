/*
 * Dispose, called directly or from the finalizer, disposes each element in order and then empties
 * the list, all under a lock on the list.
 */
using System;
using System.Collections.Generic;

namespace UtilsLib.Generic
{
    public class DisposableList<Type> : List<Type>, IDisposable where Type : System.IDisposable
    {
        public void Dispose()
        {
            lock (this)
            {
                foreach (Type obj in this)
                {
                    // An element that throws stops the loop, leaving later elements undisposed and
                    // the list uncleared.
                    obj.Dispose();
                }
                this.Clear();
            }   //  lock (this) 
            System.GC.SuppressFinalize(this);
        }

        ~DisposableList()
        {
            Dispose();
        }
    }   //  class DisposableList 
}   //  namespace  
