namespace UtilsLib.Utills
{
    /// <summary>
    /// Sorts the Win32 error codes that the engine reports into the cases the callers handle.
    /// </summary>
    public static class Win32Errors
    {
        private const int ERROR_FILE_NOT_FOUND = 2;
        private const int ERROR_PATH_NOT_FOUND = 3;
        private const int ERROR_NOT_ENOUGH_MEMORY = 8;
        private const int ERROR_OUTOFMEMORY = 14;
        private const int ERROR_HANDLE_DISK_FULL = 39;
        private const int ERROR_BAD_NETPATH = 53;
        private const int ERROR_DISK_FULL = 112;

        public static bool IsDiskFullError(int code)
        {
            return code == ERROR_DISK_FULL || code == ERROR_HANDLE_DISK_FULL;
        }

        public static bool IsFileNotExist(int code)
        {
            return code == ERROR_FILE_NOT_FOUND || code == ERROR_PATH_NOT_FOUND;
        }

        public static bool IsOutOfMemory(int code)
        {
            return code == ERROR_NOT_ENOUGH_MEMORY || code == ERROR_OUTOFMEMORY;
        }

        public static bool IsBadNetPath(int code)
        {
            return code == ERROR_BAD_NETPATH;
        }
    }
}
