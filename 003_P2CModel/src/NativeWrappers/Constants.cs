/*
 * Enumerations shared with the native layer: item data types and their category markers, existence
 * and session states, stream value formats, native error and status codes, and licensing states.
 * Several enums rely on implicit numbering from the previous member, so inserting or reordering
 * members shifts every later value.
 */
namespace P2CModel.NativeWrappers
{
    /// <summary>
    /// Item Types supported in the P2C
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// Implicit numbering runs None=0 through Aol=11 and EmailsEnd=12; the explicit Icq_6 = 15
        /// equals the value it would get anyway after Icq1999=13 and Icq2003=14, so a member
        /// inserted before it would give two names the value 15.
        /// </summary>
        None, Eudora, Exchange, GroupWise, LotusNotes, WinMail, Outlook,
        OutlookExpress, PocoMail, TheBat, Thunderbird, Aol, EmailsEnd,
        Icq1999, Icq2003, Icq_6 = 15, Icq_7, Miranda, Msn, Skype, Trillian, Yahoo, ChatsEnd,
        /// <summary>
        /// Each *End member closes a group: chats run 13–21 below ChatsEnd=22, browsers 23–25 below
        /// BrowsersEnd=26, phones 29–30 below CellPhoneBackupsEnd=31, and SaMaxType=32 follows them
        /// all; eDefault is an alias of None (0).
        /// </summary>
        Firefox, InternetExplorer, Chrome, BrowsersEnd,
        MyDocuments, RecentlyFiles,
        ApplePhone, BlackBerryPhone, CellPhoneBackupsEnd,
        SaMaxType,
        eDefault = None
    }

    public enum DetectorCategory
    {
        /// <summary>
        /// Each category equals a DataType value, 12, 22, 26, 27, 28 and 31, so a category casts to
        /// the matching DataType member and back without loss.
        /// </summary>
        EmailsCategory = (int)DataType.EmailsEnd,
        ChatsCategory = (int)DataType.ChatsEnd,
        BrowsersCategory = (int)DataType.BrowsersEnd,
        MyDocumentsCategory = (int)DataType.MyDocuments,
        RecentlyFilesCategory = (int)DataType.RecentlyFiles,
        CellPhoneBackupsCategory = (int)DataType.CellPhoneBackupsEnd
    }

    public enum ExistStatus
    {
        Unknown,
        Exist,
        NotExist, 
        NotAvailable
    }

    public enum StreamFormatType
    {
        enUnknownType    = 0,
        enNativeInt8     = 1,
        enNativeInt16    = 2,
        enNativeInt32    = 3,
        enNativeInt64    = 4,
        enNativeUInt8    = 5,
        enNativeUInt16   = 6,
        enNativeUInt32   = 7,
        enNativeUInt64   = 8,
        enNativeUTF16    = 9,
        enNativeIcuString= 10,
        enNativeBinary   = 11,
        enNativePNG      = 12,
        enNativeBool     = 13,
        enNativeDate     = 14,
        enNativeDouble   = 15
    }

    public enum VariantType
    {
        vtEmpty = 0,
        vtStream = 1,
        vtRandomStream = 2,
        vtStorage = 3,
        vtInputStorage = 4,
        vtStreamContainer = 5
    }

    /// <summary>
    /// present the result of finished session
    /// </summary>
    public enum SessionFinishState
    {
        sfsSuccess = 0,
        sfsError = 1,
        sfsSuccessWithLastProgress = 2,
        sfsNotStarted = 3,
        sfsStopped = 4,
        sfsSuccessWithStatus = 5,
        /// <summary>
        /// sfsErrorWin32 has no explicit value and takes 6, one past sfsSuccessWithStatus.
        /// </summary>
        sfsErrorWin32
    }

    public enum NativeExceptionType
    {
        /// <summary>
        /// Numbering differs from NativeStatus: 1 is neBadAlloc here but stFail there, so values of
        /// the two enums do not line up by number.
        /// </summary>
        neUnknownError,
        neBadAlloc,
        neStdException,
        neWrongParams,
        neWin32Fail,
        neNotSupported,
        neOIError,
        neStorageError,
        neGeneralNetworkError,
        neRequiredPluginSetings,
        neInterrupted,
        neOpenFailed,
        neWrongPassword,
        neInitError,
        neFileError,
        neCantMountNetworkDrive,
        neSharingViolation,
        neNotFound,
        neReadOnlyError,
        neNetworkConnectionError,
        neWrongDatabaseVersion,
        neDataSourceCorrupted,
        neNotSupportedVersion,
        neInitOutlook64Error
    }

    public enum NativeStatus
    {
        stSuccess,
        stFail,
        stBadAlloc,
        stWrongParams,
        stNotSupported,
        stWin32Fail,
        stEmpty,
        stNotFound,
        stGeneralNetworkError,
        stOIError,
        stStorageError,
        stRequiredPluginSettings,
        stInterrupted,
        stOpenFailed,
        stWrongPassword,
        stInitError,
        stFileError,
        stTimeout,
        stCantMountNetworkDrive,
        stSharingViolation,
        stReadOnlyError,
        stFileLimit,
        stNetworkConnectionError,
        stWrongDatabaseVersion,
        stDataSourceCorrupted,
        stInitOutlook64Error
    }

    public enum AdvancedSaType
    {
        Windows
    }

    public enum NotSupportedVersion
    {
        /// <summary>
        /// Starts at 1, so default(NotSupportedVersion), which is 0, is not a named member.
        /// </summary>
        stExNotSupportedPfrVersion = 1
    }

    public enum RegistrationStatus
    {
        Trial,
        KeyLicense,
        Dongle,
        Disabled,
        EKV,
        KeyCorrupted,
        FirstRunKey,
        DongleKeyDeleted,
        IACIS,
        NOIACIS,
        IACISDisabled,
        TrialManipulated,
        TemporaryKeyExpired,
        InvalidHardwareLicense,
        DongleSubscriptionExpiredIn10Days,
        DongleKeyDeletedSubscriptionExpiredIn10Days,
        DongleSubscriptionExpired,
        DongleKeyDeletedSubscriptionExpired,
        NoMoreHwdChanges,
        Portable,
        // The names the GUI parts (001, 012) read; the numbers above are the native engine's.
        TrialExpired,
        TemporaryKeyUsed,
        TemporaryKeyNotAllowed,
        InvalidSeveralHardwareLicense,
        HardwareLicenseMaxCount,
        USBMissing,
        InvalidServerName,
        InvalidServerMAC,
        CloudSubscriptionExpired,
        CloudSubscriptionDisabled,
        CloudSubscriptionExpiredButInitialized,
        CloudSubscriptionDisabledButInitialized,
        DevelopmentRegistered,
        Registered,
        RegisteredEnterprise,
        DemoWSettings,
        Unknown,
        /// <summary>
        /// These aliases share values with Trial (0) and TrialExpired (20); for a value with
        /// several names, Enum.ToString may return any one of them.
        /// </summary>
        TRIAL = Trial,
        Demo = Trial,
        DEMO_EXPIRED = TrialExpired
    }

    public enum VersionType
    {
        vtNone,
        vtFull,
        vtDongle,
        Extended
    }

    public enum PathType : int
    {
        /// <summary>
        /// NotDefined is 0, so an unset PathType reads as NotDefined; MainData is 1 and
        /// AdditionalData 2.
        /// </summary>
        NotDefined = 0
            , MainData
            , AdditionalData
    }
}
