using System;
using System.Collections.Generic;
using P2CModel.NativeWrappers;
using System.Runtime.InteropServices;
using P2CModel.Model;
using P2CModel.NodesLogic;
using System.IO;
using P2CModel.Nodes.Storage;
using P2CModel.Nodes;
using P2CTypes;

namespace P2CModel.PluginContexts
{
    /// <summary>
    /// Per-user native context. The engine asks for child contexts (NEMX, image, registry skip,
    /// common) and a temp folder through the callbacks registered in the constructor. Every child
    /// created is disposed with this object.
    /// </summary>
    public class UserContext : IDisposable
    {
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ctor_UserContextCaller(InternalGetNEMXContextDelegate getNEMXContextCallback, InternalGetImageContextDelegate getImageContextCallback, InternalGetRegistrySkipContextDelegate getRegistrySkipContextCallback, InternalGetCommonContextDelegate getSQLiteContextDelegate, InternalGetTempFolderDelegate getTempFolderCallback, IntPtr pGuiLog, IntPtr pDevLog, ref IntPtr self);
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr dtor_UserContextCaller(IntPtr self);

        public delegate void UserContextDelegate(UserContext userContext);
        /// <summary>
        /// Native-facing callbacks return 1 on success and 0 on failure. A passiveMode greater than
        /// zero requests passive mode.
        /// </summary>
        private delegate int InternalGetNEMXContextDelegate(IntPtr url, int passiveMode, ref IntPtr nemxContext);
        private delegate int InternalGetImageContextDelegate(IntPtr url, int passiveMode, ref IntPtr imageContext);
        private delegate int InternalGetRegistrySkipContextDelegate(IntPtr url, int passiveMode, ref IntPtr registrySkipContext);
        private delegate int InternalGetCommonContextDelegate(IntPtr url, int passiveMode, ref IntPtr registrySkipContext);
        private delegate int InternalGetTempFolderDelegate(ref IntPtr tempFolder);

        /// <summary>
        /// Each callback delegate is held in a field so it stays reachable while native code holds
        /// its function pointer.
        /// </summary>
        private InternalGetNEMXContextDelegate getNEMXContextCallback;
        public delegate void HookToNEMXContextDelegate(NEMXContext nemxContext);
        private HookToNEMXContextDelegate hookToNEMXContext = null;
        /// <summary>
        /// Same lock-free CompareExchange pattern as the other events. A concurrent add or remove
        /// causes a retry instead of being lost.
        /// </summary>
        public event HookToNEMXContextDelegate HookToNEMXContext
        {
            add
            {
                HookToNEMXContextDelegate currSkipItem;
                HookToNEMXContextDelegate writHandl = hookToNEMXContext;
                do
                {
                    currSkipItem = writHandl;
                    HookToNEMXContextDelegate newSkipItem = (HookToNEMXContextDelegate)Delegate.Combine(currSkipItem, value);
                    writHandl = System.Threading.Interlocked.CompareExchange<HookToNEMXContextDelegate>(ref
                    hookToNEMXContext, (HookToNEMXContextDelegate)newSkipItem, currSkipItem);
                }
                while ((object)writHandl != (object)currSkipItem);
            }
            remove
            {
                HookToNEMXContextDelegate currSkipItem;
                HookToNEMXContextDelegate writHandl = hookToNEMXContext;
                do
                {
                    currSkipItem = writHandl;
                    HookToNEMXContextDelegate newSkipItem = (HookToNEMXContextDelegate)Delegate.Remove(currSkipItem, value);
                    writHandl = System.Threading.Interlocked.CompareExchange<HookToNEMXContextDelegate>(ref hookToNEMXContext, newSkipItem, currSkipItem);
                }
                while ((object)writHandl != (object)currSkipItem);
            }
        }

        private InternalGetImageContextDelegate getImageContextCallback;
        public delegate void HookToImageContextDelegate(ImageContext imageContext);
        private HookToImageContextDelegate hookToImageContext = null;
        public event HookToImageContextDelegate HookToImageContext
        {
            add
            {
                HookToImageContextDelegate currSkipItem;
                HookToImageContextDelegate writHandl = hookToImageContext;
                do
                {
                    currSkipItem = writHandl;
                    HookToImageContextDelegate newSkipItem = (HookToImageContextDelegate)Delegate.Combine(currSkipItem, value);
                    writHandl = System.Threading.Interlocked.CompareExchange<HookToImageContextDelegate>(ref
                    hookToImageContext, (HookToImageContextDelegate)newSkipItem, currSkipItem);
                }
                while ((object)writHandl != (object)currSkipItem);
            }
            remove
            {
                HookToImageContextDelegate currSkipItem;
                HookToImageContextDelegate writHandl = hookToImageContext;
                do
                {
                    currSkipItem = writHandl;
                    HookToImageContextDelegate newSkipItem = (HookToImageContextDelegate)Delegate.Remove(currSkipItem, value);
                    writHandl = System.Threading.Interlocked.CompareExchange<HookToImageContextDelegate>(ref hookToImageContext, newSkipItem, currSkipItem);
                }
                while ((object)writHandl != (object)currSkipItem);
            }
        }

        private InternalGetRegistrySkipContextDelegate getRegistrySkipContextCallback;
        public delegate void HookToRegistrySkipContextDelegate(RegistrySkipContext registrySkipContext);
        private HookToRegistrySkipContextDelegate hookToRegistrySkipContext = null;
        public event HookToRegistrySkipContextDelegate HookToRegistrySkipContext
        {
            add
            {
                HookToRegistrySkipContextDelegate currSkipItem;
                HookToRegistrySkipContextDelegate writHandl = hookToRegistrySkipContext;
                do
                {
                    currSkipItem = writHandl;
                    HookToRegistrySkipContextDelegate newSkipItem = (HookToRegistrySkipContextDelegate)Delegate.Combine(currSkipItem, value);
                    writHandl = System.Threading.Interlocked.CompareExchange<HookToRegistrySkipContextDelegate>(ref
                    hookToRegistrySkipContext, (HookToRegistrySkipContextDelegate)newSkipItem, currSkipItem);
                }
                while ((object)writHandl != (object)currSkipItem);
            }
            remove
            {
                HookToRegistrySkipContextDelegate currSkipItem;
                HookToRegistrySkipContextDelegate writHandl = hookToRegistrySkipContext;
                do
                {
                    currSkipItem = writHandl;
                    HookToRegistrySkipContextDelegate newSkipItem = (HookToRegistrySkipContextDelegate)Delegate.Remove(currSkipItem, value);
                    writHandl = System.Threading.Interlocked.CompareExchange<HookToRegistrySkipContextDelegate>(ref hookToRegistrySkipContext, newSkipItem, currSkipItem);
                }
                while ((object)writHandl != (object)currSkipItem);
            }
        }


        private InternalGetCommonContextDelegate getCommonContextCallback;
        public delegate void HookToCommonContextDelegate(CommonContext registrySkipContext);
        private HookToCommonContextDelegate hookToCommonContext = null;
        public event HookToCommonContextDelegate HookToCommonContext
        {
            add
            {
                HookToCommonContextDelegate currSkipItem;
                HookToCommonContextDelegate writHandl = hookToCommonContext;
                do
                {
                    currSkipItem = writHandl;
                    HookToCommonContextDelegate newSkipItem = (HookToCommonContextDelegate)Delegate.Combine(currSkipItem, value);
                    writHandl = System.Threading.Interlocked.CompareExchange<HookToCommonContextDelegate>(ref
                    hookToCommonContext, (HookToCommonContextDelegate)newSkipItem, currSkipItem);
                }
                while ((object)writHandl != (object)currSkipItem);
            }
            remove
            {
                HookToCommonContextDelegate currSkipItem;
                HookToCommonContextDelegate writHandl = hookToCommonContext;
                do
                {
                    currSkipItem = writHandl;
                    HookToCommonContextDelegate newSkipItem = (HookToCommonContextDelegate)Delegate.Remove(currSkipItem, value);
                    writHandl = System.Threading.Interlocked.CompareExchange<HookToCommonContextDelegate>(ref hookToCommonContext, newSkipItem, currSkipItem);
                }
                while ((object)writHandl != (object)currSkipItem);
            }
        }


        private InternalGetTempFolderDelegate getTempFolderCallback;
        /// <summary>
        /// With several subscribers each receives the value left by the previous one. The value
        /// after the last subscriber is the one used.
        /// </summary>
        public delegate void HookToGetTempFolderDelegate(ref String tempFolder);
        private HookToGetTempFolderDelegate hookToGetTempFolder = null;
        public event HookToGetTempFolderDelegate HookToGetTempFolder
        {
            add
            {
                HookToGetTempFolderDelegate currSkipItem;
                HookToGetTempFolderDelegate writHandl = hookToGetTempFolder;
                do
                {
                    currSkipItem = writHandl;
                    HookToGetTempFolderDelegate newSkipItem = (HookToGetTempFolderDelegate)Delegate.Combine(currSkipItem, value);
                    writHandl = System.Threading.Interlocked.CompareExchange<HookToGetTempFolderDelegate>(ref
                    hookToGetTempFolder, (HookToGetTempFolderDelegate)newSkipItem, currSkipItem);
                }
                while ((object)writHandl != (object)currSkipItem);
            }
            remove
            {
                HookToGetTempFolderDelegate currSkipItem;
                HookToGetTempFolderDelegate writHandl = hookToGetTempFolder;
                do
                {
                    currSkipItem = writHandl;
                    HookToGetTempFolderDelegate newSkipItem = (HookToGetTempFolderDelegate)Delegate.Remove(currSkipItem, value);
                    writHandl = System.Threading.Interlocked.CompareExchange<HookToGetTempFolderDelegate>(ref hookToGetTempFolder, newSkipItem, currSkipItem);
                }
                while ((object)writHandl != (object)currSkipItem);
            }
        }


        /// <summary>
        /// Default contexts, created once for requests with no URL when Tag is not an INode, and
        /// returned again on later URL-less calls.
        /// </summary>
        private NEMXContext nemxContext;
        private ImageContext imageContext;
        private RegistrySkipContext registrySkipContext;
        private CommonContext commonContext;


        /// <summary>
        /// When true, every keyed context is created passive, whatever the native request says.
        /// </summary>
        private bool passiveModeOnly;
        /// <summary>
        /// Every context created here, including default ones. ListToUnhook exposes this list, so
        /// anything added from outside is also disposed by Dispose.
        /// </summary>
        private List<IDisposable> toDispose = new List<IDisposable>();
        /// <summary>
        /// Cache of keyed contexts, keyed by mode, context type name and URL.
        /// </summary>
        private Dictionary<string, IContext> contexts = new Dictionary<string, IContext>();

        protected IConnection connection;
        /// <summary>
        /// If Tag is an INode, its URL is used when native passes no URL. A MountPointNode, or a
        /// StorageNode's mount point, supplies the registry URL.
        /// </summary>
        public Object Tag;

        protected IntPtr self = IntPtr.Zero;

        public UserContext(IConnection connection)
            : this(connection, false)
        {
        }

        public UserContext(IConnection connection, bool passiveModeOnly)
        {
            this.connection = connection;

            // Delegates are assigned to fields before being passed to native code, which keeps
            // them alive.
            this.getNEMXContextCallback = GetNEMXContext;
            this.getImageContextCallback = GetImageContext;
            this.getRegistrySkipContextCallback = GetRegistrySkipContext;
            this.getCommonContextCallback = GetCommonContext;
            this.getTempFolderCallback = GetTempFolder;


            BaseNativeException.Dispatch
                (ctor_UserContextCaller(getNEMXContextCallback, getImageContextCallback, getRegistrySkipContextCallback, getCommonContextCallback, getTempFolderCallback, Model.Model.MainModel.GuiLog.Self, Model.Model.MainModel.DevLog.Self, ref self));

            this.passiveModeOnly = passiveModeOnly;
        }

        internal IntPtr Self
        {
            get { return self; }
        }

        public IConnection Connection
        {
            get { return connection; }
        }

        public List<IDisposable> ListToUnhook
        {
            get { return toDispose; }
        }

        /// <summary>
        /// ContextType needs a constructor taking (UserContext) for the default path and one taking
        /// (UserContext, string, bool) for the keyed path. Otherwise Activator throws, and the
        /// calling callback reports the exception and returns 0.
        /// </summary>
        private IntPtr GetContext<ContextType>(IntPtr url, int passiveMode, ref ContextType thisContext)
            where ContextType : IContext, IDisposable
        {
            lock (this)
            {
                // The cached default is reused only when no URL is given. Any explicit URL goes
                // through the keyed cache.
                if (url == IntPtr.Zero && thisContext != null)
                {
                    return thisContext.Self;
                }

                ContextType result = default(ContextType);
                INode ownerNode = Tag as INode;

                // With no URL but an INode tag, the request takes the keyed path using the node's
                // URL, and thisContext is not set.
                if ((url == IntPtr.Zero) && (ownerNode == null))
                {
                    thisContext = (ContextType)Activator.CreateInstance(typeof(ContextType), new object[] { this });
                    result = thisContext;
                }
                else
                {
                    bool nPassiveMode = passiveModeOnly || passiveMode > 0;

                    String resultUrl = CreateURLForContext<ContextType>(ownerNode, url, nPassiveMode);
                    // The key is built before the prefix is added. A request for "abc" in active
                    // mode keys as "Active:ImageContext:abc", while the context itself receives
                    // the prefixed URL.
                    String key = String.Format("{0}:{1}:{2}", nPassiveMode ? "Passive" : "Active", typeof(ContextType).Name, resultUrl);

                    IContext value = null;
                    // A cache hit returns without raising the hook event or adding to toDispose
                    // again.
                    if (contexts.TryGetValue(key, out value))
                    {
                        return value.Self;
                    }

                    if (!resultUrl.StartsWith(ProjectsDefinition.p2c_prefics))
                    {
                        resultUrl = ProjectsDefinition.p2c_prefics + resultUrl;
                    }

                    result = (ContextType)Activator.CreateInstance(typeof(ContextType), new object[] { this, resultUrl, nPassiveMode });
                    contexts.Add(key, result);
                }

                // Subscribers are notified only for newly created contexts, and they run while the
                // lock is held.
                HookToContext(result);
                toDispose.Add(result);

                return result.Self;
            }
        }

        /// <summary>
        /// An explicit URL always wins. Otherwise registry skip contexts use the mount point's
        /// registry URL, and every other type uses ownerNode.URL. ownerNode is non-null here
        /// because GetContext reaches this only with a URL or an INode tag.
        /// </summary>
        private String CreateURLForContext<ContextType>(INode ownerNode, IntPtr url, bool passive)
            where ContextType : IContext, IDisposable
        {
            Type tContext = typeof(ContextType);
            if (tContext == typeof(RegistrySkipContext))
            {
                MountPointNode mp = null;
                mp = this.Tag as MountPointNode;
                if (mp == null)
                {
                    StorageNode s = this.Tag as StorageNode;
                    if (s != null)
                    {
                        mp = s.MountPointNode;
                    }
                }

                String registryUrl = SkipInfoBuilder.GetRegistryURL(mp);
                // The native URL is read as a null-terminated UTF-16 string.
                return url != IntPtr.Zero ?
                    Marshal.PtrToStringUni(url) : registryUrl;
            }

            return url != IntPtr.Zero ?
                Marshal.PtrToStringUni(url) : ownerNode.URL;
        }

        /// <summary>
        /// Only the branch for the context's own type fires. A context whose event has no
        /// subscriber is handed to no one.
        /// </summary>
        private void HookToContext(IContext context)
        {
            if (context is NEMXContext && hookToNEMXContext != null)
            {
                hookToNEMXContext((NEMXContext)context);
            }
            else if (context is ImageContext && hookToImageContext != null)
            {
                hookToImageContext((ImageContext)context);
            }
            else if (context is RegistrySkipContext && hookToRegistrySkipContext != null)
            {
                hookToRegistrySkipContext((RegistrySkipContext)context);
            }
            else if (context is CommonContext && hookToCommonContext != null)
            {
                hookToCommonContext((CommonContext)context);
            }

        }

        /// <summary>
        /// Exceptions are reported and turned into 0 so they never unwind into native code. On
        /// failure nemxContext keeps its incoming value.
        /// </summary>
        private int GetNEMXContext(IntPtr url, int passiveMode, ref IntPtr nemxContext)
        {
            try
            {
                nemxContext = GetContext<NEMXContext>(url, passiveMode, ref this.nemxContext);
            }
            catch (Exception e)
            {
                Model.Model.MainModel.OnProcessException(e);
                return 0;
            }

            return 1;
        }

        private int GetImageContext(IntPtr url, int passiveMode, ref IntPtr imageContext)
        {
            try
            {
                imageContext = GetContext<ImageContext>(url, passiveMode, ref this.imageContext);
            }
            catch (Exception e)
            {
                Model.Model.MainModel.OnProcessException(e);
                return 0;
            }

            return 1;
        }

        private int GetRegistrySkipContext(IntPtr url, int passiveMode, ref IntPtr registrySkipContext)
        {
            try
            {
                registrySkipContext = GetContext<RegistrySkipContext>(url, passiveMode, ref this.registrySkipContext);
            }
            catch (Exception e)
            {
                Model.Model.MainModel.OnProcessException(e);
                return 0;
            }

            return 1;
        }

        private int GetCommonContext(IntPtr url, int passiveMode, ref IntPtr commonContext)
        {
            try
            {
                commonContext = GetContext<CommonContext>(url, passiveMode, ref this.commonContext);
            }
            catch (Exception e)
            {
                Model.Model.MainModel.OnProcessException(e);
                return 0;
            }

            return 1;
        }


        /// <summary>
        /// Returns 0 and leaves tempFolder untouched when nobody subscribes. Otherwise it returns
        /// 1, even when the folder is an empty string.
        /// </summary>
        private int GetTempFolder(ref IntPtr tempFolder)
        {
            int result = 0;
            try
            {
                if (hookToGetTempFolder != null)
                {
                    string f = string.Empty;
                    hookToGetTempFolder(ref f);

                    // A missing folder is created. If creation fails, the error is reported and an
                    // empty string is returned in place of the path.
                    if (!string.IsNullOrEmpty(f))
                    {
                        try
                        {
                            if (!Directory.Exists(f))
                            {
                                Directory.CreateDirectory(f);
                            }
                        }
                        catch (Exception exc)
                        {
                            Model.Model.MainModel.OnProcessException(exc);
                            f = string.Empty;
                        }
                    }

                    // Allocated with CoTaskMem. Ownership of the string passes to the native
                    // caller.
                    tempFolder = Marshal.StringToCoTaskMemUni(f);
                    result = 1;
                }
            }
            catch (Exception exc)
            {
                Model.Model.MainModel.OnProcessException(exc);
            }

            return result;
        }

        #region IDisposable Members
        /// <summary>
        /// Child contexts are disposed before the native user context is destroyed. Clearing both
        /// collections leaves no disposed context reachable through the cache.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                // A zero self marks this object as already disposed, so repeated calls and the
                // finalizer do nothing more.
                if (self != IntPtr.Zero)
                {
                    foreach (IDisposable d in toDispose)
                    {
                        d.Dispose();
                    }

                    toDispose.Clear();
                    contexts.Clear();

                    BaseNativeException.Dispatch(dtor_UserContextCaller(self));
                    self = IntPtr.Zero;
                }
            }
            GC.SuppressFinalize(this);
        }

        ~UserContext()
        {
            Dispose();
        }

        #endregion
    }
}
