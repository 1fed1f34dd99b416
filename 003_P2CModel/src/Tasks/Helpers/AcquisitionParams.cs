/*
 * Acquisition callbacks, and a provider that creates directories and opens and closes file
 * streams. The markers are named for the start and end of a folder and of a stream, with blocks
 * added in between.
 */
using System.IO;
using UtilsLib.Native;

namespace P2CModel.Tasks.Helpers
{
    public delegate void AcquisitionDelegate(string url, string path);

    public delegate void FolderAcquiredDelegate(FolderData folderData);

    public delegate void FolderCreatedDelegate(string path);

    public interface IAcquisitionProvider
    {
        void CreateDirectory(string path);
        /// <summary>
        /// Returns an open FileStream for the URL and path; CloseFile takes that same stream back.
        /// </summary>
        FileStream CreateFile(string url, string filePath);
        void CloseFile(FileStream fileStream);
    }

    public enum AcquisitionMarker
    {
        acBeginFolder,
        acBeginStreamAcquiring,
        acAddStreamBlock,
        acEndStreamAcquiring,
        acEndFolder
    }
}
