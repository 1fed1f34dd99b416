/*
 * Wraps entry points of the P2CNative library for mounting sources, opening storages and streams
 * by URL, and reading storage contents, and turns the raw handles it gets back into managed
 * wrapper objects. StorageProcessor holds one native processor handle and forwards each call with
 * the user context handle, passing every returned status pointer to BaseNativeException.Dispatch,
 * which raises the matching exception type. When native code returns several records, they arrive
 * through an Allocator callback, and the collected AllocArray is read after the allocator's using
 * block ends. StorageWrapper reads two named streams when it is built so that it can label itself,
 * and it opens child storages and streams that it owns. The URL-opening calls link their
 * intermediate resources into an ownership chain and hand that chain back to the caller to
 * dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using P2CModel.Nodes;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;
using P2CModel.PluginContexts;
using UtilsLib.Native;
using ViewersLib.Generic.Utils;

namespace P2CModel.NativeWrappers
{
    /// <summary>
    /// Instance wrapper around one native storage processor handle; every method passes that handle
    /// as the first native argument.
    /// </summary>
    public class StorageProcessor
    {
        protected Connection connection;

        /// <summary>
        /// Native code writes the new stopper handle into the ref argument; the returned pointer is
        /// a status for Dispatch.
        /// </summary>
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr CreateStopper_StorageProcessor(
                    IntPtr self,
                    ref IntPtr stopper);

        /// <summary>
        /// Native code writes a nonzero value into canMount when the source can be mounted with the
        /// given plugin and mount type.
        /// </summary>
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr CanMountSource_StorageProcessor(
            IntPtr self,
            IntPtr ctx,
            [MarshalAs(UnmanagedType.LPWStr)] string source,
            int mountType,
            [MarshalAs(UnmanagedType.LPWStr)] string pluginId,
            ref int canMount);

        /// <summary>
        /// The resolved plugin id is not returned directly; native code sends it as a string
        /// through the callback.
        /// </summary>
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr GetPluginIdSource_StorageProcessor(
            IntPtr self,
            IntPtr ctx,
            [MarshalAs(UnmanagedType.LPWStr)] string source,
            int mountType,
            StringReceiverHandler receiveHandler);

        /// <summary>
        /// Two outputs: the movable object handle comes back through the ref argument and a stream
        /// name comes back through the string callback.
        /// </summary>
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr GetMoveableObjectSource_StorageProcessor(
            IntPtr self,
            IntPtr ctx,
            IntPtr storagePtr,
            int type,
            IntPtr enumObserver,
            byte[] sourceParameters,
            int sourceParametersSize,
            ref IntPtr movableObjectSource,
            StringReceiverHandler receiverHandler,
            [MarshalAs(UnmanagedType.LPWStr)] string url);

        /// <summary>
        /// Mounted storages are reported as an array of VariantDescriptorInfo records pushed
        /// through allocHandler.
        /// </summary>
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr CreateMountPoint_StorageProcessor(
            IntPtr self,
            IntPtr ctx,
            [MarshalAs(UnmanagedType.LPWStr)] string path,
            int mountType,
            AllocHandler allocHandler);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr MountByPlugin_StorageProcessor(
            IntPtr self,
            IntPtr ctx,
            [MarshalAs(UnmanagedType.LPWStr)] string path,
            [MarshalAs(UnmanagedType.LPWStr)] string pluginId,
            int mountType,
            AllocHandler allocHandler);

        /// <summary>
        /// Uses two allocators: one receives the stream descriptor and the other receives the
        /// intermediate resources the caller must dispose.
        /// </summary>
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr OpenStreamByURL_StorageProcessor(
            IntPtr self,
            IntPtr ctx,
            IntPtr parentStorage,
            int parentStorageType,
            [MarshalAs(UnmanagedType.LPWStr)] string urlSegment,
            [MarshalAs(UnmanagedType.LPWStr)] string streamName,
            AllocHandler streamInfoAllocHandler,
            AllocHandler itemsToDisposeAllocHandler,
            [MarshalAs(UnmanagedType.LPWStr)] string urlBegin,
            IntPtr stopper);

        /// <summary>
        /// Same shape as the stream call, plus an optional list of plugin names with an explicit
        /// count.
        /// </summary>
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr OpenStorageByURL_StorageProcessor(
            IntPtr self,
            IntPtr ctx,
            IntPtr parentStorage,
            int parentStorageType,
            [MarshalAs(UnmanagedType.LPWStr)] string urlSegment,
            AllocHandler storageInfoAllocHandler,
            AllocHandler itemsToDisposeAllocHandler,
            [MarshalAs(UnmanagedType.LPWStr)] string urlBegin,
            IntPtr stopper,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] pluginNames,
            int pluginNamesCount);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr CreateLocalSystemStorage_StorageProcessor(
            IntPtr self,
            ref IntPtr rootStorage);

        /// <summary>
        /// Native code fills destroyReceiver; that handle is later handed to
        /// OnDestroy_IDestroyReceiver through OnDestroyVirtualFolderCall.
        /// </summary>
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr MountVirtualFolder_StorageProcessor(
            IntPtr self,
            IntPtr ctx,
            IntPtr storagePtr,
            int type,
            AllocHandler childStoragesAllocHandler,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] pluginNames,
            int pluginNamesCount,
            ref IntPtr destroyReceiver,
            [MarshalAs(UnmanagedType.LPWStr)] string url,
            IntPtr stopper);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr OnDestroy_IDestroyReceiver(IntPtr destroyReceiver);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr DumpPathResources_StorageProcessor(
            IntPtr self, 
            StringReceiverHandler receiveHandler);

        /// <summary>
        /// Native processor handle; zero until the constructor assigns it.
        /// </summary>
        protected IntPtr self = IntPtr.Zero;
        internal StorageProcessor(IntPtr self, Connection connection)
        {
            this.self = self;
            this.connection = connection;
        }

        public IntPtr Self
        {
            get { return self; }
        }

        /// <summary>
        /// The returned stopper's handle is what OpenStorageByURL, OpenStreamByURL and
        /// MountVirtualFolder accept as their stopper argument.
        /// </summary>
        public StopperWrapper CreateStopper()
        {
            IntPtr stopper = IntPtr.Zero;
            BaseNativeException.Dispatch(CreateStopper_StorageProcessor(self, ref stopper));
            return new StopperWrapper(stopper);
        }

        /// <summary>
        /// Asks native code which plugin handles the source; a null context is sent as a zero
        /// handle, and a null or empty answer is raised as NotSupportedNativeException, so callers
        /// never receive an empty id.
        /// </summary>
        public string GetPluginIdSource(UserContext context, string source,
            int mountType)
        {
            StringReceiverBase sended = new UniStringReceiver();
            BaseNativeException.Dispatch(
                GetPluginIdSource_StorageProcessor(self,
                    context != null ? context.Self : IntPtr.Zero,
                    source,
                    mountType,
                    sended.ReceiveHandler));
            if (string.IsNullOrEmpty(sended.String))
                throw new NotSupportedNativeException(IntPtr.Zero);

            return sended.String;
        }

        /// <summary>
        /// A null or empty pluginId is resolved first through GetPluginIdSource, so this can throw
        /// NotSupportedNativeException before the mount check runs; any nonzero canMount counts as
        /// true.
        /// </summary>
        public bool CanMountSource(UserContext context, string source, int mountType, string pluginId)
        {
            int canMount = 0;

            if (pluginId == null || pluginId == "")
                pluginId = GetPluginIdSource(context, source, mountType);

            BaseNativeException.Dispatch(
                CanMountSource_StorageProcessor(self,
                    context != null ? context.Self : IntPtr.Zero, 
                    source,
                    mountType,
                    pluginId,
                    ref canMount));
            
            return (canMount != 0);
        }

        /// <summary>
        /// storage must not be null because its handle and variant type are read directly; a null
        /// sourceParameters array is sent with size 0, and the string received from native code
        /// overwrites streamName.
        /// </summary>
        public MovableObjectSource GetMoveableObjectSource(UserContext context, StorageWrapper storage, EnumObserver enumObserver,
            byte[] sourceParameters, ref string streamName, string url)
        {
            IntPtr movableObjectSource = IntPtr.Zero;
            StringReceiverBase receiverBase = new UniStringReceiver();
            
            BaseNativeException.Dispatch(
                GetMoveableObjectSource_StorageProcessor(self, 
                    context != null ? context.Self : IntPtr.Zero,
                    storage.Self,
                    (int)storage.VariantType, 
                    enumObserver != null ? enumObserver.Self : IntPtr.Zero,
                    sourceParameters,
                    sourceParameters != null ? sourceParameters.Length : 0,
                    ref movableObjectSource,
                    receiverBase.ReceiveHandler,
                    url));

            streamName = receiverBase.String;
            // The returned object keeps a reference to the storage it was created from.
            return new MovableObjectSource(movableObjectSource, storage);
        }

        /// <summary>
        /// Unlike the earlier methods, context is dereferenced without a null check here; the
        /// method returns null, not an empty list, when native code reports no storages.
        /// </summary>
        public List<StorageWrapper> CreateMountPoint(UserContext context, string path, int mountType)
        {
            List<StorageWrapper> items = null;
            Allocator<VariantDescriptorInfo> descriptor = null;
            using (descriptor = new Allocator<VariantDescriptorInfo>())
            {
                BaseNativeException.Dispatch(
                    CreateMountPoint_StorageProcessor(self, context.Self, path, mountType, descriptor.AllocMethod));
            }

            // AllocArray is read after the allocator has been disposed, so the collected array has
            // to stay available past Dispose.
            if (descriptor.AllocArray != null && descriptor.AllocArray.Length > 0)
            {
                // Mount-point storages are created with no owner, so each one stands alone.
                items = new List<StorageWrapper>(descriptor.AllocArray.Length);
                foreach (var item in descriptor.AllocArray)
                    items.Add(new StorageWrapper(item.pData, null, (VariantType)item.type));
            }
            return items;
        }

        /// <summary>
        /// Same flow as CreateMountPoint, but the caller names the plugin instead of letting native
        /// code choose one.
        /// </summary>
        public List<StorageWrapper> MountByPlugin(UserContext context, string path, string pluginId, int mountType)
        {
            List<StorageWrapper> items = null;
            Allocator<VariantDescriptorInfo> descriptor = null;
            using (descriptor = new Allocator<VariantDescriptorInfo>())
            {
                BaseNativeException.Dispatch(
                    MountByPlugin_StorageProcessor(self, context.Self, path, pluginId, mountType, descriptor.AllocMethod));
            }

            if (descriptor.AllocArray != null && descriptor.AllocArray.Length > 0)
            {
                items = new List<StorageWrapper>(descriptor.AllocArray.Length);
                foreach (var item in descriptor.AllocArray)
                    items.Add(new StorageWrapper(item.pData, null, (VariantType)item.type));
            }
            return items;
        }

        /// <summary>
        /// Opens a child storage by URL segment; null is returned when native code reports no
        /// storage, and itemsToDispose stays null when no intermediate resources come back.
        /// </summary>
        public StorageWrapper OpenStorageByURL(UserContext context, StorageWrapper parentStorage,
            string urlSegment, out List<IDisposable> itemsToDispose, string urlBegin, StopperWrapper stopper, MountPointNode mountPointNode)
        {
            StorageWrapper storageWp = null;
            itemsToDispose = null;

            // For example, with urlBegin "a" and urlSegment "b" the URL becomes the p2c prefix
            // followed by "a/b"; it is used only to look up plugins, while native code receives
            // urlBegin and urlSegment separately.
            string url = string.Format("{0}{1}/{2}", ProjectsDefinition.p2c_prefics, urlBegin, urlSegment);
            // A null plugin list is sent to native code as a null array with count 0.
            List<string> pluginNames = URLNavigator.GetMountPointPluginsByURL(url, mountPointNode);

            Allocator<VariantDescriptorInfo> descriptorInfoStorage = null,
                                             descriptorInfoResources = null;
            using (descriptorInfoStorage = new Allocator<VariantDescriptorInfo>())
            using (descriptorInfoResources = new Allocator<VariantDescriptorInfo>())
            {                
                BaseNativeException.Dispatch(
                    OpenStorageByURL_StorageProcessor(this.self, context.Self, 
                        parentStorage.Self, (int)parentStorage.VariantType,
                        urlSegment, 
                        descriptorInfoStorage.AllocMethod, descriptorInfoResources.AllocMethod, urlBegin,
                        stopper == null ? IntPtr.Zero : stopper.Self,
                        pluginNames != null ? pluginNames.ToArray() : null,
                        pluginNames != null ? pluginNames.Count : 0));
            }

            // Builds an ownership chain: each resource is owned by the one before it. With
            // resources R0, R1 and R2, R1 is owned by R0, R2 is owned by R1, and the storage is
            // owned by R2; all three resources go into itemsToDispose.
            ResourceWrapper owner = null;
            if (descriptorInfoResources.AllocArray != null && descriptorInfoResources.AllocArray.Length > 0)
            {
                itemsToDispose = new List<IDisposable>(descriptorInfoResources.AllocArray.Length);
                foreach (var item in descriptorInfoResources.AllocArray)
                {
                    var wrp = ResourseFactory.BuildResourse(item, owner);
                    itemsToDispose.Add(wrp);
                    owner = wrp;
                }
            }

            // Only the first storage descriptor is used. The storage itself is not added to
            // itemsToDispose.
            if (descriptorInfoStorage.AllocArray != null && descriptorInfoStorage.AllocArray.Length > 0)
            {
                VariantDescriptorInfo descriptor = descriptorInfoStorage.AllocArray[0];
                storageWp = new StorageWrapper(descriptor.pData, owner, (VariantType)descriptor.type);
            }
            
            return storageWp;
        }

        /// <summary>
        /// Stream counterpart of OpenStorageByURL: it builds the same resource chain, but it passes
        /// no plugin list and builds no URL.
        /// </summary>
        public StreamWrapper OpenStreamByURL(UserContext context, StorageWrapper parentStorage, string urlSegment,
            string streamName, out List<IDisposable> itemsToDispose, string urlBegin, StopperWrapper stopper)
        {
            StreamWrapper streamWp = null;
            itemsToDispose = null;

            Allocator<VariantDescriptorInfo> descriptorInfoStream = null,
                                             descriptorInfoResources = null;
            using (descriptorInfoStream = new Allocator<VariantDescriptorInfo>())
            using (descriptorInfoResources = new Allocator<VariantDescriptorInfo>())
            {
    
                BaseNativeException.Dispatch(
                    OpenStreamByURL_StorageProcessor(this.self, context.Self,
                        parentStorage.Self, (int)parentStorage.VariantType,
                        urlSegment, streamName,
                        descriptorInfoStream.AllocMethod, descriptorInfoResources.AllocMethod, urlBegin,
                        stopper == null ? IntPtr.Zero : stopper.Self));
            }

            ResourceWrapper owner = null;
            if (descriptorInfoResources.AllocArray != null && descriptorInfoResources.AllocArray.Length > 0)
            {
                itemsToDispose = new List<IDisposable>(descriptorInfoResources.AllocArray.Length);
                foreach (var item in descriptorInfoResources.AllocArray)
                {
                     var wrp = ResourseFactory.BuildResourse(item, owner);
                     itemsToDispose.Add(wrp);
                     owner = wrp;
                }
            }

            if (descriptorInfoStream.AllocArray != null && descriptorInfoStream.AllocArray.Length > 0)
            {
                VariantDescriptorInfo descriptor = descriptorInfoStream.AllocArray[0];

                // The descriptor type decides the wrapper class; only vtRandomStream produces a
                // RandomStreamWrapper.
                if (descriptor.type == (int)VariantType.vtRandomStream)
                    streamWp = new RandomStreamWrapper(descriptor.pData, owner);
                else
                    streamWp = new StreamWrapper(descriptor.pData, owner);

                // The stream is appended after its resources, and the list is created if none came
                // back, so itemsToDispose is non-null whenever a stream is returned.
                if (itemsToDispose == null)
                    itemsToDispose = new List<IDisposable>();
                itemsToDispose.Add(streamWp);
            }

            return streamWp;
        }

        /// <summary>
        /// Root storage for the local file system, created with no owner and tagged as vtStorage.
        /// </summary>
        public StorageWrapper CreateLocalSystemStorage()
        {
            IntPtr rootStorage = IntPtr.Zero;
            BaseNativeException.Dispatch(
                    CreateLocalSystemStorage_StorageProcessor(self, ref rootStorage));
            return new StorageWrapper(rootStorage, null, VariantType.vtStorage);
        }

        /// <summary>
        /// Mounts a virtual folder over an existing storage; the destroyReceiver that native code
        /// fills must later be passed to OnDestroyVirtualFolderCall, and null is returned when no
        /// child storages are reported.
        /// </summary>
        public List<StorageWrapper> MountVirtualFolder(UserContext context, StorageWrapper storage, List<string> pluginNames, ref IntPtr destroyReceiver,
            string url, StopperWrapper stopper)
        {
            List<StorageWrapper> items = null;
            Allocator<VariantDescriptorInfo> descriptor = null;
            using (descriptor = new Allocator<VariantDescriptorInfo>())
            {
                BaseNativeException.Dispatch(
                    MountVirtualFolder_StorageProcessor(self, context.Self, 
                        storage.Self, (int)storage.VariantType,
                        descriptor.AllocMethod,
                        pluginNames != null ? pluginNames.ToArray() : null,
                        pluginNames != null ? pluginNames.Count : 0,
                        ref destroyReceiver, url, 
                        stopper == null ? IntPtr.Zero : stopper.Self));
            }

            if (descriptor.AllocArray != null && descriptor.AllocArray.Length > 0)
            {
                items = new List<StorageWrapper>(descriptor.AllocArray.Length);
                foreach (var item in descriptor.AllocArray)
                    items.Add(new StorageWrapper(item.pData, null, (VariantType)item.type));
            }
            return items;
        }

        /// <summary>
        /// Returns whatever text native code sends through the string callback.
        /// </summary>
        public string DumpPathResources()
        {
            StringReceiverBase sended = new UniStringReceiver(); 
            BaseNativeException.Dispatch(
                DumpPathResources_StorageProcessor(self, sended.ReceiveHandler));
            return sended.String;
        }

        /// <summary>
        /// Passes the receiver obtained from MountVirtualFolder back to native code.
        /// </summary>
        public void OnDestroyVirtualFolderCall(IntPtr destroyReceiver)
        {
            BaseNativeException.Dispatch(OnDestroy_IDestroyReceiver(destroyReceiver));
        }
    }
    
    /// <summary>
    /// Managed handle to a native storage that also records its variant type plus a type label and
    /// a name label read from the storage's own streams.
    /// </summary>
    public class StorageWrapper : ClonableWrapper
    {
        /// <summary>
        /// Layout must match the records ReadStorageStreams pushes through the allocator; in
        /// ReadStreams a type of 1 selects a random-access wrapper.
        /// </summary>
        private struct StreamData
        {
            public IntPtr streamPtr;
            public int type;
        };
        protected VariantType variantType;
        
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr OpenFileDescriptor(
            [MarshalAs(UnmanagedType.LPWStr)] string _path, ref IntPtr newStorage);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr GetFolderStorage(
            [MarshalAs(UnmanagedType.LPWStr)] string _path, 
            IntPtr pathFilter,
            ref IntPtr newStorage);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr OpenStorage(
            IntPtr storage, 
            [MarshalAs(UnmanagedType.LPWStr)] string name, 
            ref IntPtr newStorage);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr ReadStorageStreams(
            IntPtr storage, 
            AllocHandler allocHandler);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr HasStream(
            IntPtr self, 
            [MarshalAs(UnmanagedType.LPWStr)] string name,
            ref bool isHasStream);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr OpenStream(
            IntPtr self,
            [MarshalAs(UnmanagedType.LPWStr)] string name,
            ref IntPtr stream,
            ref int isRandomStream);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr CreateStreamAdapterRef(
            [MarshalAs(UnmanagedType.LPWStr)] string url,
            IntPtr randomStream,
            ref IntPtr streamAdapterRef);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr GetStreamBufferDirect(
            IntPtr self, 
            AllocHandler allocHandler);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr DoAction(
           IntPtr self,
           IntPtr enumObserver,
           byte[] buffer,
           long size);

        /// <summary>
        /// Both labels stay "Unknown" when the matching stream cannot be read.
        /// </summary>
        protected string storageType = "Unknown";
        protected string storageName = "Unknown";
        /// <summary>
        /// Reads the labels from the "storage_type" and "p2c_gui_node" streams. NotSupported and
        /// NotFound failures keep the defaults, network and thread-abort failures release the
        /// handle and rethrow, and other errors are reported to the main model while construction
        /// still completes. If the first read fails, the second stream is never tried.
        /// </summary>
        internal StorageWrapper(IntPtr self, ResourceWrapper owner, VariantType variantType) 
            : base(self, owner) 
        {
            try
            {
                this.variantType = variantType;

                using (StreamWrapper sw = OpenStream("storage_type"))
                {
                    // Interning lets the many wrappers that carry the same label share one string
                    // instance.
                    storageType = string.Intern(sw.ReadToEnd());
                }

                using (StreamWrapper sw = OpenStream("p2c_gui_node"))
                {
                    storageName = string.Intern(sw.ReadToEnd());
                }
            }
            catch (NotSupportedNativeException) { }
            catch (NotFoundException) { }
            catch (GeneralNetworkNativeException)
            {
                SafeDispose();
                throw;
            }
            catch (System.Threading.ThreadAbortException)
            {
                SafeDispose();
                throw;
            }
            catch (Exception e)
            {
                Model.Model.MainModel.OnProcessException(e);
            }
        }

        /// <summary>
        /// Produces output such as: Storage (type)&lt;tab&gt; "name"&lt;tab&gt; vtStorage.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Storage ({1})\t \"{0}\"\t {2}", storageName, storageType, variantType);
        }

        /// <summary>
        /// Clones the native handle and keeps the same owner and variant type; the constructor
        /// reads both label streams again.
        /// </summary>
        public StorageWrapper Clone()
        {
            return new StorageWrapper(CloneSelfNative(), owner, variantType);
        }

        #region Native Methods
        /// <summary>
        /// Wraps a single file path as a vtStorage under the given owner.
        /// </summary>
        public static StorageWrapper OpenFileDescriptor(string filePath, StorageWrapper owner)
        {
            IntPtr newStorage = IntPtr.Zero;
            BaseNativeException.Dispatch(OpenFileDescriptor(filePath, ref newStorage));
            return new StorageWrapper(newStorage, owner, VariantType.vtStorage);
        }

        public static StorageWrapper GetFolderStorage(string filePath, StorageWrapper owner)
        {
            return GetFolderStorage(filePath, owner, null);
        }

        /// <summary>
        /// A null filter is sent to native code as a zero handle.
        /// </summary>
        public static StorageWrapper GetFolderStorage(string filePath, StorageWrapper owner, IPathFilter filter)
        {
            IntPtr newStorage = IntPtr.Zero;
            BaseNativeException.Dispatch(GetFolderStorage(filePath, 
                filter != null ? filter.Self : IntPtr.Zero,
                ref newStorage));
            return new StorageWrapper(newStorage, owner, VariantType.vtStorage);
        }

        /// <summary>
        /// Only vtStorage wrappers may open children; the child is owned by this storage, not by
        /// this storage's owner.
        /// </summary>
        public StorageWrapper OpenStorage(string name)
        {
            if (variantType != VariantType.vtStorage)
                throw new P2CNativeException("Invalid variant type");
            
            IntPtr newStorage = IntPtr.Zero;
            BaseNativeException.Dispatch(OpenStorage(self, name, ref newStorage));
            return new StorageWrapper(newStorage, this, VariantType.vtStorage);
        }

        public bool HasStream(string name)
        {
            // Native code writes the result into isFound; it stays false unless native code sets
            // it.
            bool isFound = false;
            try
            {
                BaseNativeException.Dispatch(HasStream(self, name, ref isFound));
            }
            catch (NotFoundException)
            {
                throw;
            }
            return isFound;
        }

        public StreamWrapper OpenStream(string name)
        {
            return OpenStream(name, false);
        }

        /// <summary>
        /// throwEx reaches only the plain StreamWrapper; a random stream ignores it.
        /// </summary>
        public StreamWrapper OpenStream(string name, bool throwEx)
        {
            IntPtr newStream = IntPtr.Zero;
            int isRandomStream = 0;
            try
            {
                BaseNativeException.Dispatch(OpenStream(self, name, ref newStream, ref isRandomStream));
            }
            catch (NotFoundException)
            {
                throw;
            }
            catch (BaseNativeException e)
            {
                // Other native failures are written to the trace as warnings, except for
                // "file_slack", and are then rethrown.
                if (name != "file_slack")
                    Trace.WriteLine(new System.Exception("OpenStream \"" + name + "\" failed", e),
                            Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Warning"));
                throw;
            }

            // Any positive flag from native code produces a random-access wrapper owned by this
            // storage.
            if (isRandomStream > 0)
                return new RandomStreamWrapper(newStream, this);
            else
                return new StreamWrapper(newStream, this, throwEx);
        }

        /// <summary>
        /// Needs a random-access stream. A sequential one is closed through
        /// ResourceWrapper.CloseResource and rejected with InvalidCastException, so its native
        /// handle is released before the throw.
        /// </summary>
        public StreamAdapterRef CreateStreamAdapterRef(string streamName, string url)
        {
            IntPtr newStream = IntPtr.Zero;
            int isRandomStream = 0;

            BaseNativeException.Dispatch(OpenStream(self, streamName, ref newStream, ref isRandomStream));
            if (isRandomStream == 0)
            {
                BaseNativeException.Dispatch(ResourceWrapper.CloseResource(newStream));
                throw new System.InvalidCastException("Stream is not random stream");
            }

            IntPtr newStreamAdapterRef = IntPtr.Zero;
            // The raw random-stream handle goes straight to native code and is never wrapped in a
            // managed stream object here.
            BaseNativeException.Dispatch(CreateStreamAdapterRef(url, newStream, ref newStreamAdapterRef));
            return new StreamAdapterRef(newStreamAdapterRef, url);
        }

        /// <summary>
        /// Returns null when the storage has no streams; each stream is owned by this storage, and
        /// type 1 marks a random-access stream.
        /// </summary>
        public List<IStreamValue> ReadStreams()
        {
            List<IStreamValue> items = null;
            Allocator<StreamData> descriptor = null;
            using (descriptor = new Allocator<StreamData>())
            {
                BaseNativeException.Dispatch(
                    ReadStorageStreams(self, descriptor.AllocMethod));    
            }

            if (descriptor.AllocArray != null && descriptor.AllocArray.Length > 0)
            {
                items = new List<IStreamValue>();
                foreach (var item in descriptor.AllocArray)
                {
                    if (item.type == 1)
                        items.Add(new RandomStreamWrapper(item.streamPtr, this));
                    else
                        items.Add(new StreamWrapper(item.streamPtr, this));
                }
            }
            return items;
        }

        public byte[] GetStreamBuffer()
        {
            Allocator<byte> buffer;
            using (buffer = new Allocator<byte>())
            {
                BaseNativeException.Dispatch(GetStreamBufferDirect(self, buffer.AllocMethod));
                // The array is read inside the using block, before the allocator is disposed.
                return buffer.AllocArray;
            }
        }

        /// <summary>
        /// enumObserver must not be null because its handle is read directly; a null buffer is sent
        /// with size 0.
        /// </summary>
        public void DoAction(EnumObserver enumObserver, byte[] buffer)
        {
            BaseNativeException.Dispatch(DoAction(self, enumObserver.Self, buffer, buffer != null ? buffer.Length : 0));
        }
        #endregion

        public string StorageType
        {
            get { return storageType; }
        }

        public string StorageName
        {
            get { return storageName; }
        }

        public VariantType VariantType
        {
            get { return variantType; }
        }
    }

}
