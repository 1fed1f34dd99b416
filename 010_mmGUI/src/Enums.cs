/*
 * Enumerations shared by the GUI interfaces: kinds of source reported for mounted and system
 * disks, kinds of disk, and registration levels.
 */
namespace mm.GUI
{
    #region enums

    public enum SourceType
    {
        Unknown,
        Storage,
        Remote,
        Plugin,
        Free,
        Local,
        Network,
        CDROM,
        RAM,
        Removable,
        Empty,
    }

    public enum DiskType
    {
        Logical,
        Physical,
        None
    }

    public enum RegisterType
    {
        None,
        Demo,
        Full
    }

    #endregion

}
