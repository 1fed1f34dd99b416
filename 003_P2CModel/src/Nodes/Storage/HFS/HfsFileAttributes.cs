/*
 * Bit values for HFS file attributes: nine permission bits, then one bit per file type, then four
 * more state bits. Alias names map onto the same values.
 */
using UtilsLib.Generic;

namespace P2CModel.Nodes.Storage.HFS
{
    public enum HfsFileAttributes
    {
        OtherExecute = 0x0001,
        OtherWrite = 0x0002,
        OtherRead = 0x0004,
        GroupExecute = 0x0008,
        GroupWrite = 0x0010,
        GroupRead = 0x0020,
        UserExecute = 0x0040,
        UserWrite = 0x0080,
        UserRead = 0x0100,

        /// <summary>
        /// File types start at 0x0200, right after the nine permission bits, because there are no
        /// sticky, SGID or SUID flags here. So Directory is 0x0800 here, while ExtFileAttributes
        /// gives 0x0800 to SUID. Converting between the two enums needs a name-by-name mapping, not
        /// a cast.
        /// </summary>
        FIFO = 0x0200,
        CharacterDevice = 0x0400,
        Directory = 0x0800,
        BlockDevice = 0x1000,
        RegularFile = 0x2000,
        SymbolicLink = 0x4000,
        UnixSocket = 0x8000,
        /// <summary>
        /// These last four flags, up to 0x80000, have no counterpart in ExtFileAttributes.
        /// </summary>
        Whiteout = 0x10000,
        Invisible = 0x20000,
        Locked = 0x40000,
        NameLocked = 0x80000,
        // The names of 001's attribute form.
        ExecutePermissionsOther = OtherExecute, WritePermissionsOther = OtherWrite, ReadPermissionsOther = OtherRead,
        ExecutePermissionsGroup = GroupExecute, WritePermissionsGroup = GroupWrite, ReadPermissionsGroup = GroupRead,
        ExecutePermissionsOwner = UserExecute, WritePermissionsOwner = UserWrite, ReadPermissionsOwner = UserRead,
        FifoPipe = FIFO, FchrCharacterSpecial = CharacterDevice, FdirDirectory = Directory, FblkBlockSpecial = BlockDevice,
        FregRegularFile = RegularFile, FlinkSymblolicLink = SymbolicLink, FsockSocket = UnixSocket,
        FwhiteoutObject = Whiteout, NeInvisible = Invisible, NeLocked = Locked, NeNameLocked = NameLocked
    }
}
