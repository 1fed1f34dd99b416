/*
 * Holds label strings looked up by resource key through Common.ResourceManager.GetHeader. They are
 * kept in public static fields so printing code can read them without repeating the lookup. The
 * lookups run as static field initializers, in declaration order, before any field is first used.
 * If one lookup throws, the type initializer fails, and every later access to the class throws
 * TypeInitializationException. The fields are not readonly, so any code in the assembly can
 * replace a value, and every later reader sees the change.
 */
namespace CommanderControlLib.Printing
{
    class PrintHeaders
    {
        public static string strPriority                = Common.ResourceManager.GetHeader("Properties.NEMX.priority");
        public static string strClass                   = Common.ResourceManager.GetHeader("Properties.NEMX.message_class");
        public static string strSubject                 = Common.ResourceManager.GetHeader("Properties.NEMX.subject");
        public static string strFrom                    = Common.ResourceManager.GetHeader("Properties.NEMX.from");
        public static string strTo                      = Common.ResourceManager.GetHeader("Properties.NEMX.to");
        public static string strCc                      = Common.ResourceManager.GetHeader("Properties.NEMX.cc");
        public static string strBcc                     = Common.ResourceManager.GetHeader("Properties.NEMX.bcc");
        /// <summary>
        /// The five keys ending in _date each load the label for one message timestamp.
        /// </summary>
        public static string strEmailCreated            = Common.ResourceManager.GetHeader("Properties.NEMX.creation_date");
        public static string strEmailSend               = Common.ResourceManager.GetHeader("Properties.NEMX.send_date");
        public static string strEmailReceived           = Common.ResourceManager.GetHeader("Properties.NEMX.received_date");
        public static string strEmailModified           = Common.ResourceManager.GetHeader("Properties.NEMX.modification_date");
        public static string strEmailDeleted            = Common.ResourceManager.GetHeader("Properties.NEMX.deleted_date");
        public static string strSize                    = Common.ResourceManager.GetHeader("Properties.NEMX.message_size");
        public static string strRead                    = Common.ResourceManager.GetHeader("Properties.NEMX.read");
        public static string strEncrypted               = Common.ResourceManager.GetHeader("Properties.NEMX.encrypted");
        public static string strInternetId              = Common.ResourceManager.GetHeader("Properties.NEMX.internet_message_id");
        public static string strImportance              = Common.ResourceManager.GetHeader("Properties.NEMX.importance");
        public static string strSensetivity             = Common.ResourceManager.GetHeader("Properties.NEMX.sensitivity");
        public static string strSenderName              = Common.ResourceManager.GetHeader("Properties.NEMX.sender_name");
        public static string strSenderEmail             = Common.ResourceManager.GetHeader("Properties.NEMX.sender_email");
        /// <summary>
        /// These three keys add a value suffix to the importance key. They load labels for the
        /// individual importance values, while strImportance holds the label for the property
        /// itself.
        /// </summary>
        public static string strImportanceHigh          = Common.ResourceManager.GetHeader("Properties.NEMX.importance.High");
        public static string strImportanceNormal        = Common.ResourceManager.GetHeader("Properties.NEMX.importance.Normal");
        public static string strImportanceLow           = Common.ResourceManager.GetHeader("Properties.NEMX.importance.Low");
    }
}
