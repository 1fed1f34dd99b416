/* Stand-in for kernel32 GetDiskFreeSpaceEx (P2CDatabase's free-space check after a failed database
   write): the free, total and available bytes of the file system holding the directory, from
   statvfs. Returns 0 when the directory cannot be read, as the Win32 call does on failure. */
#include <sys/statvfs.h>

int GetDiskFreeSpaceEx(const char *directory, unsigned long long *freeBytesAvailable,
                       unsigned long long *totalNumberOfBytes, unsigned long long *totalNumberOfFreeBytes)
{
    struct statvfs st;
    if (!directory || statvfs(directory, &st) != 0)
        return 0;
    *freeBytesAvailable = (unsigned long long)st.f_bavail * st.f_frsize;
    *totalNumberOfBytes = (unsigned long long)st.f_blocks * st.f_frsize;
    *totalNumberOfFreeBytes = (unsigned long long)st.f_bfree * st.f_frsize;
    return 1;
}
