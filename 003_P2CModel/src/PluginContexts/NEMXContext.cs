/*
 * Binds a managed context to a native "NemxContext" object, so native code can call back into .NET
 * for per-format mailbox options (EDB, EDB 2013, NSF, new NSF, GroupWise, PST) and for corruption
 * and encryption notices. The constructor wraps private methods in delegates, passes them to
 * ctor_NemxContextCaller and stores the returned native handle in self. Each options callback
 * raises a public event, lets the subscriber fill an out parameter object, then copies its fields
 * into the native ref arguments as 0/1 ints, raw values or CoTaskMem strings. Dispose, or the
 * finalizer, releases the native object once.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using P2CModel.NativeWrappers;
using UtilsLib.Generic;
using P2CModel.Model;
using UtilsLib;

namespace P2CModel.PluginContexts    
{
    public partial class NEMXContext : IDisposable, IContext
    {
        /// <summary>
        /// Subscribers supply EDB options through the out parameter; InternalGetEDBParams always
        /// passes null for dbpath. With several subscribers, the out value is the one from the last
        /// handler invoked.
        /// </summary>
        public delegate void GetEDBParamsDelegate(NEMXContext nemxContext, string dbpath, int version, out EDBParams param);
        public event GetEDBParamsDelegate GetEDBParams;

        public delegate void GetEDB2013ParamsDelegate(NEMXContext nemxContext, out EDB2013Params param);
        public event GetEDB2013ParamsDelegate GetEDB2013Params;

        public delegate void GetNSFParamsDelegate(NEMXContext nemxContext, bool isNewNSF, bool encrypted, out NSFParams param);
        public event GetNSFParamsDelegate GetNSFParams;

        public delegate void GetGroupWiseParamsDelegate(NEMXContext nemxContext, out GroupWiseParams param);
        public event GetGroupWiseParamsDelegate GetGroupWiseParams;

        public delegate void GetPSTParamsDelegate(NEMXContext nemxContext, out PSTParams param);
        public event GetPSTParamsDelegate GetPSTParams;

        public delegate void ShowCorruptedWarningDelegate(out bool showCorruptedWarning);
        public event ShowCorruptedWarningDelegate ShowCorruptedWarning;

        public delegate void BaseCorruptedDelegate(NEMXContext nemxContext, string name, bool messageFromNative);
        public event BaseCorruptedDelegate BaseCorrupted;

        /// <summary>
        /// The native encrypted notice carries no data, so InternalOnBaseEncrypted raises this with
        /// a null ObjectRef.
        /// </summary>
        public delegate void BaseEncryptedDelegate(NEMXContext nemxContext, ObjectRef<bool> show);
        public event BaseEncryptedDelegate BaseEncrypted;

        /// <summary>
        /// EDB options; InternalGetEDBParams reads every field except edbFilePath's companion
        /// stmFilePath and version.
        /// </summary>
        [Serializable]
        public class EDBParams : INEMXParams
        {
            public bool rawMode;
            public bool skipPagesWithWrongCheckSup;
            public bool checkLogicalStructure;
            public bool ignoreDatabaseSignature;
            public bool messageRetrivingLimit;
            public long messageRetrivingLimitValue;
            public string edbFilePath;

            /// <summary>
            /// An IntPtr is a process-local handle with no meaning once serialized, so
            /// XmlSerializer skips it. Only when the native side asks with version 1 is it passed
            /// on.
            /// </summary>
            [XmlIgnore]
            public IntPtr stmStream;

            [XmlIgnore]
            public int version;

            public string stmFilePath;

            /// <summary>
            /// Fills the "NEMX.EDB.Context" resource template with the five flags. The numeric
            /// limit is appended only when messageRetrivingLimit is on; for example, a limit of 500
            /// adds " - 500".
            /// </summary>
            public override string ToString()
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(string.Format(Model.Model.MainModel.ResourceManager.GetMessage("NEMX.EDB.Context"), rawMode, skipPagesWithWrongCheckSup, checkLogicalStructure, ignoreDatabaseSignature, messageRetrivingLimit));
                if (messageRetrivingLimit)
                {
                    stringBuilder.Append(" - ");
                    stringBuilder.Append(messageRetrivingLimitValue);
                }
                return stringBuilder.ToString();
            }
        }

        [Serializable]
        public class EDB2013Params : INEMXParams
        {
            public bool rawMode;

            public override string ToString()
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(string.Format(Model.Model.MainModel.ResourceManager.GetMessage("NEMX.EDB2013.Context"), rawMode));
                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Options for both old and new NSF requests; InternalGetNewNSFParams also fills this type,
        /// not NewNSFParams, and it copies only rawMode, the three strings and their sizes.
        /// </summary>
        [Serializable]
        public class NSFParams : INEMXParams
        {
            public bool rawMode;
            public string userId;
            public string password;
            public string userNameForUnreadNotes;
            public bool removeDatabaseQouteLimitation;
            public bool createMissingView;
            public bool useLNSDates;
            public bool encrypted;
            public bool isNewNsf;

            /// <summary>
            /// Only rawMode, userNameForUnreadNotes and the three option flags go into the text;
            /// userId, password, encrypted and isNewNsf are not formatted.
            /// </summary>
            public override string ToString()
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(string.Format(Model.Model.MainModel.ResourceManager.GetMessage("NEMX.NSF.Context"), rawMode, userNameForUnreadNotes, removeDatabaseQouteLimitation, createMissingView, useLNSDates)); ;
                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Options type with its own "NEMX.NewNSF.Context" text; no callback in this class fills or
        /// reads it.
        /// </summary>
        [Serializable]
        public class NewNSFParams : INEMXParams
        {
            public bool rawMode;
            public string userId;
            public string password;
            public string userNameForUnreadNotes;
            public bool encrypted;

            public override string ToString()
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(string.Format(Model.Model.MainModel.ResourceManager.GetMessage("NEMX.NewNSF.Context"), rawMode, userNameForUnreadNotes, encrypted));
                return stringBuilder.ToString();
            }
        }

        [Serializable]
        public class GroupWiseParams : INEMXParams
        {
            public bool rawMode;
            public bool mapGroupwiseMessageId;
            public bool populateBothSendAndRecieved;
            public bool createHtmlBody;

            public override string ToString()
            {
                return string.Format(Model.Model.MainModel.ResourceManager.GetMessage("NEMX.GroupWiseParams"), rawMode, mapGroupwiseMessageId, populateBothSendAndRecieved, createHtmlBody);
            }
        }

        [Serializable]
        public class PSTParams : INEMXParams
        {
            public bool rawMode;
            public bool scanDeletedMessages;

            public override string ToString()
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(string.Format(Model.Model.MainModel.ResourceManager.GetMessage("NEMX.PST.Context"), rawMode, scanDeletedMessages)); ;
                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// The native side receives all eight callbacks and writes its handle into self through the
        /// ref argument.
        /// </summary>
        [DllImport("P2CNative", EntryPoint = "ctor_NemxContextCaller", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ctor_NemxContextCaller(
            InternalGetEDBParamsDelegate GetEDBParamsCallback,
            InternalGetEDB2013ParamsDelegate GetEDB2013ParamsCallback,
            InternalGetNSFParamsDelegate GetNSFParamsCallback,
            InternalGetNewNSFParamsDelegate GetNewNSFParamsCallback,
            InternalGetGroupWiseParamsDelegate GetGroupWiseParamsCallback,
            InternalGetPSTParamsDelegate GetPSTParamsCallback,
            InternalBaseCorruptedDelegate OnBaseCorruptedCallback,
            InternalBaseEncryptedDelegate OnBaseEncryptedCallback,
            ref IntPtr self);
        [DllImport("P2CNative", EntryPoint = "dtor_NemxContextCaller", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr dtor_NemxContextCaller(IntPtr self);

        /// <summary>
        /// These fields keep each delegate passed to native code reachable for the object's
        /// lifetime. Without them the garbage collector could reclaim a delegate while native code
        /// still holds its function pointer, and a later callback would jump into freed memory.
        /// </summary>
        protected InternalGetEDBParamsDelegate getEDBParamsCallback;
        protected InternalGetEDB2013ParamsDelegate getEDB2013ParamsCallback;
        protected InternalGetNSFParamsDelegate getNSFParamsCallback;
        protected InternalGetNewNSFParamsDelegate getNewNSFParamsCallback;
        protected InternalGetGroupWiseParamsDelegate getGroupWiseCallback;
        protected InternalGetPSTParamsDelegate getPSTParamsCallback;
        protected InternalBaseCorruptedDelegate baseCorruptedCallback;
        protected InternalBaseEncryptedDelegate baseEncryptedCallback;

        /// <summary>
        /// Native handle; IntPtr.Zero means not created or already released, which Dispose checks
        /// before calling the native destructor.
        /// </summary>
        protected IntPtr self = IntPtr.Zero;

        protected UserContext userContext;
        private string url;
        private bool passiveMode;

        /// <summary>
        /// Leaves URL null and passive mode off.
        /// </summary>
        public NEMXContext(UserContext userContext) : this(userContext, null, false) { }
        public NEMXContext(UserContext userContext, string url, bool passiveMode)
        {
            this.userContext = userContext;
            this.url = url;
            this.passiveMode = passiveMode;

            // Each method group is converted to a delegate instance and stored in its field before
            // the native call, so the same instances stay rooted.
            this.getEDBParamsCallback = InternalGetEDBParams;
            this.getEDB2013ParamsCallback = InternalGetEDB2013Params;
            this.getNSFParamsCallback = InternalGetNSFParams;
            this.getNewNSFParamsCallback = InternalGetNewNSFParams;
            this.getGroupWiseCallback = InternalGetGroupWiseParams;
            this.getPSTParamsCallback = InternalGetPSTParams;
            this.baseCorruptedCallback = InternalOnBaseCorrupted;
            this.baseEncryptedCallback = InternalOnBaseEncrypted;

            // The native constructor's return value is passed to BaseNativeException.Dispatch;
            // self must be filled by this call before Dispose can release anything.
            BaseNativeException.Dispatch(
                ctor_NemxContextCaller(
                    getEDBParamsCallback,
                    getEDB2013ParamsCallback,
                    getNSFParamsCallback,
                    getNewNSFParamsCallback,
                    getGroupWiseCallback,
                    getPSTParamsCallback,
                    baseCorruptedCallback,
                    baseEncryptedCallback,
                    ref self));
        }

        public bool PassiveMode => this.passiveMode;
        public string URL => this.url;
        public UserContext UserContext => this.userContext;
        public IntPtr Self => this.self;

        /// <summary>
        /// Native signature for EDB options. The first argument is named isOld here but version in
        /// the implementing method; the two names refer to the same value.
        /// </summary>
        protected delegate int InternalGetEDBParamsDelegate(int isOld, ref int rawMode, ref int skipPagesWithWrongCheckSup, ref int checkLogicalStructure, ref int ignoreDatabaseSignature, ref int messageRetrivingLimit,
            ref long messageRetrivingLimitValue, ref IntPtr stmFile, ref IntPtr storageName, ref int storageNameBufSize);
        /// <summary>
        /// Returns -1 when there is no subscriber or a handler throws, 0 when the handler leaves
        /// param null, and 1 once all ref arguments are written. Booleans become 1 or 0, and the
        /// path is copied to unmanaged memory.
        /// </summary>
        protected int InternalGetEDBParams(int version, ref int rawMode, ref int skipPagesWithWrongCheckSup, ref int checkLogicalStructure, ref int ignoreDatabaseSignature, ref int messageRetrivingLimit,
            ref long messageRetrivingLimitValue, ref IntPtr stmStream, ref IntPtr edbFilePath, ref int edbFilePathSize)
        {
            int rt = -1;
            try
            {
                if (GetEDBParams != null)
                {
                    EDBParams param = null;
                    // dbpath is always null here, so handlers cannot tell which database is being
                    // opened from this argument.
                    GetEDBParams(this, null, version, out param);
                    if (param != null)
                    {
                        rawMode = param.rawMode ? 1 : 0;
                        skipPagesWithWrongCheckSup = param.skipPagesWithWrongCheckSup ? 1 : 0;
                        checkLogicalStructure = param.checkLogicalStructure ? 1 : 0;
                        ignoreDatabaseSignature = param.ignoreDatabaseSignature ? 1 : 0;
                        messageRetrivingLimit = param.messageRetrivingLimit ? 1 : 0;
                        messageRetrivingLimitValue = param.messageRetrivingLimitValue;
                        // stmStream is written only for version 1; in other cases the native
                        // caller's value is left unchanged.
                        if (version == 1)
                        {
                            stmStream = param.stmStream;
                        }

                        // Copies the path as a null-terminated UTF-16 string allocated with the
                        // COM task allocator. No managed reference to the block is kept, so
                        // releasing it needs the matching CoTaskMem free.
                        edbFilePath = Marshal.StringToCoTaskMemUni(param.edbFilePath);
                        // Size in bytes without the terminator: "C:\a.edb" has 8 characters and
                        // gives 16. A null path makes Length throw after the copy, and the catch
                        // reports it and returns -1.
                        edbFilePathSize = param.edbFilePath.Length * 2;
                        rt = 1;
                    }
                    else
                    {
                        rt = 0;
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are reported to the main model and never cross back into native code;
                // rt keeps whatever value it had when the throw happened.
                Model.Model.MainModel.OnProcessException(e);
            }
            return rt;
        }

        protected delegate int InternalGetEDB2013ParamsDelegate(ref int rawMode);
        /// <summary>
        /// Same -1/0/1 convention as the EDB callback, for the single rawMode flag.
        /// </summary>
        protected int InternalGetEDB2013Params(ref int rawMode)
        {
            int rt = -1;
            try
            {
                if (GetEDB2013Params != null)
                {
                    EDB2013Params param = null;
                    GetEDB2013Params(this, out param);
                    if (param != null)
                    {
                        rawMode = param.rawMode ? 1 : 0;
                        rt = 1;
                    }
                    else
                    {
                        rt = 0;
                    }
                }
            }
            catch (Exception e)
            {
                Model.Model.MainModel.OnProcessException(e);
            }
            return rt;
        }

        protected delegate int InternalGetNSFParamsDelegate(ref int rawMode, ref IntPtr userId, ref IntPtr password, ref IntPtr
            userNameForUnreadNotes, ref int userIdBufSize, ref int passwordBufSize, ref int userNameForUnreadNotesBufSize,
            ref int removeDatabaseQouteLimitation, ref int createMissingView, ref int useLNSDates);
        protected int InternalGetNSFParams(ref int rawMode, ref IntPtr userId, ref IntPtr password, ref IntPtr
            userNameForUnreadNotes, ref int userIdBufSize, ref int passwordBufSize, ref int userNameForUnreadNotesBufSize,
            ref int removeDatabaseQouteLimitation, ref int createMissingView, ref int useLNSDates)
        {
            // Unlike the EDB, GroupWise and PST callbacks, a missing subscriber, a null param and
            // an exception all return 0 here.
            int rt = 0;
            try
            {
                if (GetNSFParams != null)
                {
                    NSFParams param = null;
                    // Raised as an old-format, unencrypted request: isNewNSF and encrypted are
                    // both passed as false.
                    GetNSFParams(this, false, false, out param);
                    if (param != null)
                    {
                        rawMode = param.rawMode ? 1 : 0;
                        // userId and userNameForUnreadNotes are copied as UTF-16 with byte sizes
                        // of twice their length, for example "admin" gives 10.
                        userId = Marshal.StringToCoTaskMemUni(param.userId);
                        userIdBufSize = 2*param.userId.Length;
                        // The password is copied as an ANSI string, and its size is counted as one
                        // byte per character, so "secret" gives 6.
                        password = Marshal.StringToCoTaskMemAnsi(param.password);
                        passwordBufSize = param.password.Length;
                        userNameForUnreadNotes = Marshal.StringToCoTaskMemUni(param.userNameForUnreadNotes);
                        userNameForUnreadNotesBufSize = 2 * param.userNameForUnreadNotes.Length;
                        removeDatabaseQouteLimitation = param.removeDatabaseQouteLimitation ? 1 : 0;
                        createMissingView = param.createMissingView ? 1 : 0;
                        useLNSDates = param.useLNSDates ? 1 : 0;
                        rt = 1;
                    }
                }
            }
            catch (Exception e)
            {
                Model.Model.MainModel.OnProcessException(e);
            }
            return rt;
        }

        protected delegate int InternalGetNewNSFParamsDelegate(ref int rawMode, ref int encrypted, ref IntPtr userId, ref IntPtr password, ref IntPtr
            userNameForUnreadNotes, ref int userIdBufSize, ref int passwordBufSize, ref int userNameForUnreadNotesBufSize);
        protected int InternalGetNewNSFParams(ref int rawMode, ref int encrypted, ref IntPtr userId, ref IntPtr password, ref IntPtr
            userNameForUnreadNotes, ref int userIdBufSize, ref int passwordBufSize, ref int userNameForUnreadNotesBufSize)
        {
            // Same 0-on-failure convention as InternalGetNSFParams.
            int rt = 0;
            try
            {
                if (GetNSFParams != null)
                {
                    NSFParams param = null;
                    // The native side passes encrypted as an int; only exactly 1 counts as true.
                    bool bEncrypted = encrypted == 1;
                    // Raised as a new-format request; the handler's encrypted answer is not
                    // written back to the ref argument.
                    GetNSFParams(this, true, bEncrypted, out param);
                    if (param != null)
                    {
                        rawMode = param.rawMode ? 1 : 0;
                        userId = Marshal.StringToCoTaskMemUni(param.userId);
                        userIdBufSize = 2 * param.userId.Length;
                        password = Marshal.StringToCoTaskMemAnsi(param.password);
                        passwordBufSize = param.password.Length;
                        userNameForUnreadNotes = Marshal.StringToCoTaskMemUni(param.userNameForUnreadNotes);
                        userNameForUnreadNotesBufSize = 2 * param.userNameForUnreadNotes.Length;
                        rt = 1;
                    }
                }
            }
            catch (Exception e)
            {
                Model.Model.MainModel.OnProcessException(e);
            }
            return rt;
        }

        protected delegate int InternalGetGroupWiseParamsDelegate(ref int rawMode, ref int mapGroupwiseMessageId, ref int populateBothSendAndRecieved,
            ref int createHtmlBody);
        protected int InternalGetGroupWiseParams(ref int rawMode, ref int mapGroupwiseMessageId, ref int populateBothSendAndRecieved,
            ref int createHtmlBody)
        {
            // Same -1/0/1 convention as the EDB callback; all four options are sent as 1 or 0.
            int rt = -1;
            try
            {
                if (GetGroupWiseParams != null)
                {
                    GroupWiseParams param = null;
                    GetGroupWiseParams(this, out param);
                    if (param != null)
                    {
                        rawMode = param.rawMode ? 1 : 0;
                        mapGroupwiseMessageId = param.mapGroupwiseMessageId ? 1 : 0;
                        populateBothSendAndRecieved = param.populateBothSendAndRecieved ? 1 : 0;
                        createHtmlBody = param.createHtmlBody ? 1 : 0;
                        rt = 1;
                    }
                    else
                    {
                        rt = 0;
                    }
                }
            }
            catch (Exception e)
            {
                Model.Model.MainModel.OnProcessException(e);
            }
            return rt;
        }

        protected delegate int InternalGetPSTParamsDelegate(ref int rawMode, ref int scanDeletedMessages);
        protected int InternalGetPSTParams(ref int rawMode, ref int scanDeletedMessages)
        {
            // Same -1/0/1 convention, for rawMode and scanDeletedMessages.
            int rt = -1;
            try
            {
                if (GetPSTParams != null)
                {
                    PSTParams param = null;
                    GetPSTParams(this, out param);
                    if (param != null)
                    {
                        rawMode = param.rawMode ? 1 : 0;
                        scanDeletedMessages = param.scanDeletedMessages ? 1 : 0;
                        rt = 1;
                    }
                    else
                    {
                        rt = 0;
                    }
                }
            }
            catch (Exception e)
            {
                Model.Model.MainModel.OnProcessException(e);
            }
            return rt;
        }

        /// <summary>
        /// name arrives as a native wide string and is marshaled to a managed string for the
        /// duration of the call.
        /// </summary>
        protected delegate void InternalBaseCorruptedDelegate([MarshalAs(UnmanagedType.LPWStr)]string name, bool messageFromNative);
        /// <summary>
        /// Forwards the native corruption notice to BaseCorrupted subscribers; handler exceptions
        /// are reported and not passed back to native code.
        /// </summary>
        protected void InternalOnBaseCorrupted([MarshalAs(UnmanagedType.LPWStr)]string name, bool messageFromNative)
        {
            try
            {
                if (BaseCorrupted != null)
                {
                    BaseCorrupted(this, name, messageFromNative);
                }
            }
            catch (Exception e)
            {
                Model.Model.MainModel.OnProcessException(e);
            }
        }

        protected delegate void InternalBaseEncryptedDelegate();
        /// <summary>
        /// Forwards the native encrypted notice with no data; handler exceptions are reported and
        /// not passed back to native code.
        /// </summary>
        protected void InternalOnBaseEncrypted()
        {
            try
            {
                if (BaseEncrypted != null)
                {
                    BaseEncrypted(this, null);
                }
            }
            catch (Exception e)
            {
                Model.Model.MainModel.OnProcessException(e);
            }
        }
        /// <summary>
        /// Idempotent: the handle is zeroed after the native destructor runs, so a second call,
        /// including the one from the finalizer, finds IntPtr.Zero and does nothing.
        /// </summary>
        public void Dispose()
        {
            // The lock makes the check, the destructor call and the reset one step, so two threads
            // disposing together cannot destroy the same native object twice.
            lock (this)
            {
                if (self != IntPtr.Zero)
                {
                    BaseNativeException.Dispatch(dtor_NemxContextCaller(self));
                    self = IntPtr.Zero;
                }
            }

            // After an explicit Dispose the finalizer has nothing to release, so it is suppressed.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Runs only when Dispose was never called, and releases the native object the same way.
        /// </summary>
        ~NEMXContext()
        {
            Dispose();
        }
    }
}
