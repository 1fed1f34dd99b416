/*
 * Loads a native library by name through kernel32 and hands out managed delegates bound to its
 * exported functions. The constructor loads the library and throws if the handle comes back zero.
 * GetDelegate resolves each export by name once and caches the resulting delegate, under a lock on
 * the cache that Dispose also takes. FillDelegatesKeeper uses reflection to give each public
 * instance field of an object the delegate for the export named like the field. Dispose clears the
 * cache and frees the library, and later lookups throw ObjectDisposedException.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace UtilsLib.Native
{
    // WARNING: Design your code to release all references Dll-related delegates BEFORE dispose the NativeDllLoader
    //          cause disposing NativeDllLoader will unload Dll it's loaded from
    //          All delegates will become invalid
    public class NativeDllLoader: IDisposable
    {
        internal class Imports
        {
            [DllImport("kernel32.dll")]
            public static extern IntPtr LoadLibrary(string lpFileName);

            [DllImport("kernel32.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
            public static extern IntPtr GetProcAddress(IntPtr hModule, [MarshalAs(UnmanagedType.LPStr)] string procName);

            [DllImport("kernel32.dll", SetLastError = true)]
            public static extern bool FreeLibrary(IntPtr hModule);
        }

        public NativeDllLoader(string dllName)
        {
            _hDll = Imports.LoadLibrary(dllName);
            // LoadLibrary returns a zero handle when the library cannot be loaded.
            if (_hDll == IntPtr.Zero)
                throw new Exception(string.Format("Dll with name {0} not found", dllName));
        }

        protected virtual void Dispose(bool disposing)
        {
	        if (!disposed)
	        {
                lock (delMap)
	            {
	                if (disposing)
	                {
	                    // get rid of managed resources
	                    delMap.Clear();
	                }

	                if (_hDll != IntPtr.Zero)
	                {
	                    Imports.FreeLibrary(_hDll);
	                    // Zeroing the handle makes later GetDelegate calls throw
	                    // ObjectDisposedException rather than resolve against a freed module.
	                    _hDll = IntPtr.Zero;
	                }
	            }

		        disposed = true;
	            GC.SuppressFinalize(this);
	        }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        ~NativeDllLoader()
        {
            Dispose(false);
        }

        Delegate GetDelegate(string funcName, Type delType)
        {
            Delegate del = null;
            lock (delMap)
            {
                if (_hDll == IntPtr.Zero)
                    throw new ObjectDisposedException("NativeDllLoader was already disposed");

                // The cache is keyed by name only, so a later request for the same name with a
                // different delegate type gets back the delegate built for the first type.
                if (!delMap.TryGetValue(funcName, out del))
                {
                    IntPtr pAddressOfFunctionToCall = IntPtr.Zero;
                    pAddressOfFunctionToCall = Imports.GetProcAddress(_hDll, funcName);
                    if (pAddressOfFunctionToCall == IntPtr.Zero)
                        throw new Exception(string.Format("Function with name {0} not found", funcName));

                    del = Marshal.GetDelegateForFunctionPointer(pAddressOfFunctionToCall, delType);
                    delMap.Add(funcName, del);
                }
            }

            return del;
        }

        public TDel GetDelegate<TDel>(string funcName) where TDel: class
        {
            // When the cached delegate is of another type, the as cast yields null instead of
            // throwing.
            return GetDelegate(funcName, typeof(TDel)) as TDel;
        }

        // delegates keeper class can contains just delegates names as fields (public only)
        // field's name is acting as a Dll function name
        public void FillDelegatesKeeper<TDelegatesKeeper>(TDelegatesKeeper keeper) where TDelegatesKeeper : class
        {
            Type t = keeper.GetType();
            var fields = t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            foreach(var f in fields)
            {
                // Fields are filled one at a time, so a missing export throws partway and leaves
                // the fields before it already set.
                f.SetValue(keeper, GetDelegate(f.Name, f.FieldType));
            }
        }

        IntPtr _hDll = IntPtr.Zero;
        /// <summary>
        /// Maps export names to their delegates, and also serves as the lock object for lookups and
        /// disposal.
        /// </summary>
        Dictionary<string, Delegate> delMap = new Dictionary<string,Delegate>();
        private bool disposed = false;
    }
}
