/*
 * Classifies Win32 error codes as connection failures.
 */
namespace UtilsLib.Mount
{
    public class ConnectionHelper
    {
        private const uint ERROR_FILE_NOT_FOUND = 2;
        private const uint ERROR_NOT_READY = 21;
        private const uint ERROR_FILE_INVALID = 1006;
        private const uint ERROR_BAD_NETPATH = 53;
        private const uint ERROR_NETWORK_BUSY = 54;

        /// <summary>
        /// True only for the five codes declared above, such as 53 or 54; any other value,
        /// including 0, gives false.
        /// </summary>
        public static bool IsConnectionError(int error)
        {
            return error == ERROR_NOT_READY || error == ERROR_FILE_INVALID || error == ERROR_BAD_NETPATH || error == ERROR_NETWORK_BUSY || error == ERROR_FILE_NOT_FOUND;
        }
    }
}
