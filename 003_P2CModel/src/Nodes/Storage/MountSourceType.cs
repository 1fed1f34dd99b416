namespace P2CModel.Nodes.Storage
{
    public enum MountSourceType
    {
        FilePath,
        DrivePath,
        FolderDrive,
        FolderStandAlone,
        PAPFolderPath
    }
}
