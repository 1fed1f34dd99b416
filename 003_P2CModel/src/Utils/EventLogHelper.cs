/*
 * Resolves the display strings of a Windows event log record. EventLogItemInput copies the native
 * record into managed data; GetCompleteEventData maps the SID to an account name, finds which log
 * lists the record's source, and reads that source's EventMessageFile and CategoryMessageFile
 * registry values. GetMessageStringByID loads each listed DLL and lets FormatMessage expand the
 * message ID, with the event's insert strings passed as a packed array of native pointers. All
 * registry reads go to HKEY_LOCAL_MACHINE, and an unresolved user name or category becomes N\A.
 */
using System;
using System.Text;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Diagnostics;
using P2CTypes;

namespace P2CModel.Utils
{
    /// <summary>
    /// Built from EventLogDataItem and holding only managed copies, so it can be kept and passed to
    /// GetCompleteEventData after the native record is gone.
    /// </summary>
    public struct EventLogItemInput
    {
        public UInt32 EventID;
        public UInt32 CategoryID;
        public string SourceStr;
        public string[] Args;
        public byte[] UserSID;

        public EventLogItemInput(EventLogDataItem eventItem)
        {
            EventID = eventItem.EventID;
            // Each argument is an 8-byte pointer to a native string; the strings themselves are
            // copied, since the pointers die with the native buffer.
            Args = new string[eventItem.ArgsCount];
            for (int i = 0; i < Args.Length; i++)
                Args[i] = Marshal.PtrToStringUni(Marshal.ReadIntPtr(eventItem.Args, i * 8));
            UserSID = new byte[eventItem.SidLength];
            // The SID bytes are copied only from a non-null pointer; the array length always comes
            // from SidLength.
            if (eventItem.Sid != IntPtr.Zero)
                Marshal.Copy(eventItem.Sid, UserSID, 0, (int)eventItem.SidLength);
            CategoryID = eventItem.CategoryID;
            SourceStr = Marshal.PtrToStringUni(eventItem.SourceStr);
        }
    }

    /// <summary>
    /// Plain container for the three resolved strings.
    /// </summary>
    public class EventLogItemOutput
    {
        public string DescriptionStr;
        public string CategoryStr;
        public string UserNameStr;

        public EventLogItemOutput() { }
    }

    internal class EventLogHelper
    {
        // *********************  PInvoke declarations  *****************

        private const uint FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x00000100;
        private const uint FORMAT_MESSAGE_FROM_HMODULE = 0x00000800;
        private const uint FORMAT_MESSAGE_ARGUMENT_ARRAY = 0x00002000;

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, UInt32 dwFlags);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool FreeLibrary(IntPtr hModule);

        private enum SID_NAME_USE
        {
            SidTypeUser = 1,
            SidTypeGroup,
            SidTypeDomain,
            SidTypeAlias,
            SidTypeWellKnownGroup,
            SidTypeDeletedAccount,
            SidTypeInvalid,
            SidTypeUnknown,
            SidTypeComputer
        }

        /// <summary>
        /// Returns the number of characters written, or 0 on failure; with
        /// FORMAT_MESSAGE_ALLOCATE_BUFFER the system allocates MsgBuffer itself and nSize is a
        /// minimum.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern int FormatMessageW
        (
            UInt32 dwFormatFlags,
            IntPtr lpSource,
            UInt32 dwMessageId,
            int dwLanguageId,
            out IntPtr MsgBuffer,
            int nSize,
            Byte[] Arguments

        );

        /// <summary>
        /// Buffer sizes are in characters; when a buffer is too small the call fails and writes the
        /// needed sizes back into cchName and cchReferencedDomainName, which GetUserNameBySID
        /// relies on.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool LookupAccountSid
        (
            string lpSystemName,
            [MarshalAs (UnmanagedType.LPArray)]Byte[] Sid,
            StringBuilder lpName,
            ref uint cchName,
            StringBuilder ReferencedDomainName,
            ref uint cchReferencedDomainName,
            out SID_NAME_USE peUse
        );

        /// <summary>
        /// Resolves all three strings for one record. The user name is filled in first, so it is
        /// set even when the method returns false; false means no log lists the source or no
        /// message file yields the description, while a missing category only becomes N\A.
        /// </summary>
        public static bool GetCompleteEventData(EventLogItemInput eventInputData,  ref string strDescription,
             ref string strCategory, ref string strUserName)
       {
           strUserName = GetUserNameBySID(eventInputData.UserSID);

            const string strEventRegistryPath = @"SYSTEM\CurrentControlSet\Services\Eventlog\";

            string strEventLogValueName = GetRegValueNameByEventFileName(eventInputData.SourceStr);
            if (strEventLogValueName.Length == 0)
                return false;

            string strFullRegistryPath = strEventRegistryPath;
            strFullRegistryPath += strEventLogValueName;
            // For example, a source Foo listed under the Application log gives
            // SYSTEM\CurrentControlSet\Services\Eventlog\Application\Foo.
            strFullRegistryPath += (@"\" + eventInputData.SourceStr);

            // FormatMessage takes the arguments as an array of 8-byte string pointers, alive only
            // for this call.
            byte[] args = new byte[eventInputData.Args.Length * 8];
            IntPtr[] argPtrs = new IntPtr[eventInputData.Args.Length];
            try
            {
                // Each argument is copied to unmanaged memory and its address stored at offset i ×
                // 8; the third pointer, for example, fills bytes 16 to 23.
                for (int i = 0; i < argPtrs.Length; i++)
                    BitConverter.GetBytes((argPtrs[i] = Marshal.StringToHGlobalUni(eventInputData.Args[i])).ToInt64()).CopyTo(args, i * 8);
                if (!GetMessageStringByID(eventInputData.EventID, @"EventMessageFile", strFullRegistryPath, args, ref strDescription))
                    return false;
            }
            finally
            {
                // Frees each copy even when GetMessageStringByID fails or throws.
                foreach (IntPtr argPtr in argPtrs)
                    Marshal.FreeHGlobal(argPtr);
            }

            // Category messages take no inserts, so null selects the FormatMessage call without
            // the argument-array flag.
            if (!GetMessageStringByID(eventInputData.CategoryID, @"CategoryMessageFile", strFullRegistryPath, null, ref strCategory))
                strCategory = "N\\A";
            
            return true;
        }

        /// <summary>
        /// Scans every log under the Eventlog key and returns the name of the first one whose
        /// multi-string Sources value contains strFileName, compared case-insensitively through
        /// ToUpper. An empty result means no match, which callers test with Length == 0.
        /// </summary>
        private static string GetRegValueNameByEventFileName(string strFileName)
        {
            const string strEventRegistryPath = @"SYSTEM\CurrentControlSet\Services\Eventlog\";
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(strEventRegistryPath))
            {
                if (regKey == null)
                    return "";
                String[] strcSubKeyNames = regKey.GetSubKeyNames();
                if (strcSubKeyNames == null || strcSubKeyNames.Length == 0)
                    return "";


                foreach (string strcSubKeyName in strcSubKeyNames)
                {
                    try
                    {
                        // A log key that cannot be opened or read is traced and skipped, and the
                        // scan goes on with the next log.
                        using (RegistryKey regıtemKey = Registry.LocalMachine.OpenSubKey(strEventRegistryPath + strcSubKeyName))
                        {
                            if (strcSubKeyName == null)
                                continue;

                            string[] strcEventSources = (string[])regıtemKey.GetValue("Sources");
                            if (strcEventSources == null)
                                continue;


                            string strFileNameUpperCase = strFileName.ToUpper();

                            foreach (string strcEventSourceItem in strcEventSources)
                            {
                                if (strcEventSourceItem.ToUpper() == strFileNameUpperCase)
                                {
                                    return strcSubKeyName;
                                }
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Trace.WriteLine(ex);
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Same lookup as GetCompleteEventData for the description alone, but the caller supplies
        /// the argument array already packed as 8-byte pointers.
        /// </summary>
        public static bool GetEventDescription(UInt32 eventID, string strSource, byte[] args, ref string strDescription)
        {
            const string strEventRegistryPath = @"SYSTEM\CurrentControlSet\Services\Eventlog\";

            string strEventLogValueName = GetRegValueNameByEventFileName(strSource);
            if (strEventLogValueName.Length == 0)
                return false;

            string strFullRegistryPath = strEventRegistryPath;
            strFullRegistryPath += strEventLogValueName;
            strFullRegistryPath += (@"\" + strSource);

            return GetMessageStringByID(eventID, @"EventMessageFile", strFullRegistryPath, args, ref strDescription);

        }

        /// <summary>
        /// Always returns true; when no message file yields the category, strCategory becomes N\A.
        /// </summary>
        public static bool GetEventCategory(UInt32 categoryID, string strSource, ref string strCategory)
        {
            const string strEventRegistryPath = @"SYSTEM\CurrentControlSet\Services\Eventlog\";

            string strEventLogValueName = GetRegValueNameByEventFileName(strSource);

            string strFullRegistryPath = strEventRegistryPath;
            strFullRegistryPath += strEventLogValueName;
            strFullRegistryPath += (@"\" + strSource);
            byte[] args = new byte[0];
           
            if (!GetMessageStringByID(categoryID, @"CategoryMessageFile", strFullRegistryPath, args, ref strCategory))
                strCategory = "N\\A";
            
            return true;

        }

        /// <summary>
        /// The registry value may list several DLLs separated by ';'. Each is loaded in turn and
        /// freed in the finally, and the first one whose FormatMessage returns a non-zero length
        /// supplies strMessage. Any exception, such as one raised when the value is absent, is
        /// reported to the model and gives false.
        /// </summary>
        private static bool GetMessageStringByID(UInt32 messageID, string strResFileKeyName, string strRegPath,
            byte[] args, ref string strMessage)
        {
            try
            {
                using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(strRegPath))
                {
                    if (regKey == null)
                        return false;

                    string[] strcFileNames = regKey.GetValue(strResFileKeyName).ToString().Split(';');
                    if (strcFileNames.Equals(null) || strcFileNames.Length == 0)
                        return false;

                    foreach (string strcFileName in strcFileNames)
                    {
                        IntPtr hLib = LoadLibraryEx(strcFileName, IntPtr.Zero, 2);
                        if (hLib == IntPtr.Zero)
                            continue;

                        try
                        {
                            IntPtr s;
                            int len;
                            // A null args selects plain formatting; any non-null array, even an
                            // empty one, adds FORMAT_MESSAGE_ARGUMENT_ARRAY.
                            if (args == null)
                                len = FormatMessageW(FORMAT_MESSAGE_ALLOCATE_BUFFER | FORMAT_MESSAGE_FROM_HMODULE, hLib, messageID, 0, out s, 0, null);
                            else
                                len = FormatMessageW(FORMAT_MESSAGE_ALLOCATE_BUFFER | FORMAT_MESSAGE_ARGUMENT_ARRAY | FORMAT_MESSAGE_FROM_HMODULE, hLib, messageID, 0, out s, 0, args);

                            if (len == 0)
                                continue;

                            strMessage = Marshal.PtrToStringUni(s);
                            Marshal.FreeHGlobal(s);
                            break;
                        }
                        finally
                        {
                            FreeLibrary(hLib);
                        }
                    }

                    // strMessage is assigned only on success, so when every file fails this check
                    // sees the value the caller passed in.
                    if (strMessage.Length == 0)
                        return false;

                    return true;
                }
            }
            catch (Exception ex)
            {
                Model.Model.MainModel.OnProcessException(ex);
            }
            return false;

        }

        /// <summary>
        /// Starts with the builders' default capacity, so a longer name first fails with the buffer
        /// error; the sizes LookupAccountSid reports are then applied and the call is repeated
        /// once. Any other error, or a failed retry, returns N\A.
        /// </summary>
        public static string GetUserNameBySID(byte[] sid)
        {
            StringBuilder Name = new StringBuilder();
            uint cchName = (uint)Name.Capacity;
            StringBuilder ReferencedDomainName = new StringBuilder();
            uint cchReferencedDomainName = (uint)ReferencedDomainName.Capacity;
            SID_NAME_USE sidUse;

            int err = 0;
            if (!LookupAccountSid(null, sid, Name, ref cchName,
                   ReferencedDomainName, ref cchReferencedDomainName, out sidUse))
            {
                err = Marshal.GetLastWin32Error();
                if (err == 122) //ERROR_INSUFFICIENT_BUFFER
                {
                    Name.EnsureCapacity((int)cchName);
                    ReferencedDomainName.EnsureCapacity((int)cchReferencedDomainName);
                    err = 0;
                    if (!LookupAccountSid(null, sid, Name, ref cchName,
                        ReferencedDomainName, ref cchReferencedDomainName, out sidUse))
                        err = Marshal.GetLastWin32Error();
                }
            }
            if (err == 0)
                return Name.ToString();
            else
               return "N\\A";
           
        }
    }
}
