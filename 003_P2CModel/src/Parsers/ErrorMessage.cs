using System.ComponentModel;

namespace P2CModel.Parsers
{
    /// <summary>
    /// The system's text for a Win32 error code.
    /// </summary>
    public static class ErrorMessage
    {
        public static string Get(int code)
        {
            return new Win32Exception(code).Message;
        }

        /// <summary>
        /// A file error names the file problem the code stands for, with the code itself.
        /// </summary>
        public static string GetFileErrorMessage(int code)
        {
            return string.Format("{0} ({1})", Get(code), code);
        }
    }
}
