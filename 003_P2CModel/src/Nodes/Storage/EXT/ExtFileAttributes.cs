/*
 * Bit values for EXT file modes: permissions and the special bits take the low twelve bits, then
 * each file type gets a single bit from 0x1000 up, and alias names share the same values.
 */
namespace P2CModel.Nodes.Storage.EXT
{
    public enum ExtFileAttributes
    {
        /// <summary>
        /// These permission values follow the usual POSIX octal layout; for example, UserRead 0x100
        /// is octal 0400.
        /// </summary>
        OtherExecute = 0x0001,
        OtherWrite = 0x0002,
        OtherRead = 0x0004,
        GroupExecute = 0x0008,
        GroupWrite = 0x0010,
        GroupRead = 0x0020,
        UserExecute = 0x0040,
        UserWrite = 0x0080,
        UserRead = 0x0100,
        StickyBit = 0x0200,
        SGID = 0x0400,
        SUID = 0x0800,
        /// <summary>
        /// Each file type has its own bit, so a single AND tests for it. RegularFile and the types
        /// after it need more than 16 bits.
        /// </summary>
        FIFO = 0x1000,
        CharacterDevice = 0x2000,
        Directory = 0x4000,
        BlockDevice = 0x8000,
        RegularFile = 0x10000,
        SymbolicLink = 0x20000,
        UnixSocket = 0x40000,
        // The names of 001's attribute form.
        xoth = OtherExecute, woth = OtherWrite, roth = OtherRead,
        xgrp = GroupExecute, wgrp = GroupWrite, rgrp = GroupRead,
        xusr = UserExecute, wusr = UserWrite, rusr = UserRead,
        vtx = StickyBit, gid = SGID, uid = SUID,
        fifo = FIFO, fchr = CharacterDevice, fdir = Directory, fblk = BlockDevice,
        freg = RegularFile, flink = SymbolicLink, fsock = UnixSocket
    }
}
