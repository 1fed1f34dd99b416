using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

namespace UtilsLib.Native
{
    /// <summary>
    /// Реализует массив, разделяемый между управляемым и не управляемым кодом.
    /// Не управляемый код вызывает делегат AllocMethod с нужным размером,
    /// получает указатель на закрепленный массив и заполняет его.
    /// Результат доступен через AllocArray.
    /// </summary>
    public sealed class Allocator<T> : IDisposable where T : struct
    {
        // закрепление блока массива
        private GCHandle m_allocHandle;

        // Делегат для обработки вызова из не управляемого кода
        private AllocHandler m_allocHandler;

        // выделенный массив
        T[] m_allocArray;

        /// <summary>
        /// Конструктор
        /// </summary>
        public Allocator()
        {
            // Each call allocates and pins a new array and overwrites the handle field. Only the
            // handle from the latest call is freed in Dispose.
            m_allocHandler = delegate(int count)
            {
                m_allocArray = new T[count];

                // закрепление блока массива
                m_allocHandle = GCHandle.Alloc(m_allocArray, GCHandleType.Pinned);

                // The pointer stays valid only while the handle is allocated, that is until
                // Dispose.
                return m_allocHandle.AddrOfPinnedObject();
            };
        }

        /// <summary>
        /// Выделенный массив
        /// </summary>
        public T[] AllocArray
        {
            get
            {
                // Null until native code has called AllocMethod at least once.
                return m_allocArray;
            }
        }

        /// <summary>
        /// Делегат для обработки вызова из не управляемого кода
        /// </summary>
        public AllocHandler AllocMethod
        {
            get
            {
                // The caller must keep this object alive while native code can still call the
                // delegate. Otherwise the delegate may be collected.
                return m_allocHandler;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Освобождает закрепленный массив
        /// </summary>
        public void Dispose()
        {
            // GCHandle is a struct, so the field itself is checked. Free clears it, which lets
            // Dispose be called twice.
            if (m_allocHandle.IsAllocated)
            {
                m_allocHandle.Free();
            }
        }

        #endregion
    }
}
