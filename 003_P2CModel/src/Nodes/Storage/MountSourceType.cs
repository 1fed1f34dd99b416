/*
 * Kinds of mount source, each with one or more alias names; aliases share the numeric value, so
 * Disk, stFile and FilePath are all 0.
 */
namespace P2CModel.Nodes.Storage
{
    public enum MountSourceType
    {
        FilePath,
        DrivePath,
        FolderDrive,
        FolderStandAlone,
        PAPFolderPath,
        // The names the evidence mounting in 001 and 012 uses.
        stFile = FilePath, Disk = FilePath,
        stEmbedded = DrivePath,
        stLocal = FolderDrive, Local = FolderDrive,
        stNetwork = FolderStandAlone, Share = FolderStandAlone, ContentFolder = FolderStandAlone,
        stPAPTree = PAPFolderPath
    }
}
