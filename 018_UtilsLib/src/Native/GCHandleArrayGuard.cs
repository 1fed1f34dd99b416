/*
 * Pins every non-null element of a collection for the lifetime of the guard and exposes their
 * addresses as an IntPtr array for native calls. Handles and pointers stay index-aligned with the
 * collection: a null element keeps a null handle and IntPtr.Zero. Dispose frees all pins and
 * clears the handle list, so a second Dispose does nothing. Addresses left in PtrArray after that
 * no longer point at pinned objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace UtilsLib.Native
{
    public sealed class GCHandleArrayGuard : IDisposable
    {
        private IntPtr[] m_ptrArray; // сами указатели
        private List<GCHandle?> m_handles = new List<GCHandle?>(); // хендлы для закрепления
        
        public GCHandleArrayGuard(IEnumerable col)
        {
            // инициализация ручек.
            foreach (object item in col)
            {
                if (item != null)
                {
                    m_handles.Add(GCHandle.Alloc(item, GCHandleType.Pinned));
                }
                else
                {
                    // для null элементов
                    m_handles.Add(null);
                }
            }

            // инициализация указателей
            m_ptrArray = new IntPtr[m_handles.Count];

            {
                int i = 0;
                // i advances for null entries too, so PtrArray[k] always matches the k-th element
                // of the collection, and null slots keep the default IntPtr.Zero.
                foreach (GCHandle? item in m_handles)
                {
                    if (item != null)
                    {
                        m_ptrArray[i] = ((GCHandle)item).AddrOfPinnedObject();
                    }

                    i++;
                }
            }
        }

        public IntPtr[] PtrArray
        {
            get { return m_ptrArray; }
        }

        #region IDisposable Members

        public void Dispose()
        {
            foreach (GCHandle? item in m_handles)
            {
                if(item != null)
                {
                    GCHandle h = (GCHandle)item;

                    if(h.IsAllocated)
                    {
                        ((GCHandle)item).Free();
                    }
                }
            }

            m_handles.Clear();
        }

        #endregion
    }
}
