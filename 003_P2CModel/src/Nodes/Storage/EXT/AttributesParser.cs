/*
 * Turns a 32-bit EXT mode word into a list of read-only boolean PropertySpec entries for a
 * property grid, with labels taken from resource headers. AddToPropertyBag walks the ExtAttributes
 * array in order. Each of the thirteen permission and special bits below CharacterDevice becomes
 * one flag tested directly against the word. The file type is decoded once, as a number, when the
 * walk reaches CharacterDevice. The walk needs ExtAttributes in ascending order with
 * CharacterDevice right after FIFO, because the loop stops there and never visits the later type
 * entries.
 */
using System;
using System.Collections.Generic;
using UtilsLib.PropertyUtils;
using P2CModel.Resources;
using P2CModel.Model;
using System.ComponentModel;

namespace P2CModel.Nodes.Storage.EXT
{
    /// <summary>
    /// Files attributes parser.
    /// </summary>
    public class AttributesParser
    {
        /// <summary>
        /// Resource manager.
        /// </summary>
        private static ResourceManager resourceManager = Model.Model.MainModel.ResourceManager;

        /// <summary>
        /// Adds file attributes to a property bag.
        /// </summary>
        /// <param name="fileAttributes">File attributes.</param>
        /// <returns>PropertyBag containing file attributes.</returns>
        public static List<PropertySpec> AddToPropertyBag(uint fileAttributes)
        {
            // With ExtAttributes as declared, the result holds nineteen entries: thirteen
            // single-bit flags followed by six file-type flags.
            List<PropertySpec> retVal = new List<PropertySpec>();
            PropertySpec prop = null;

            // There are two grid categories: the nine rwx bits go under the permissions header and
            // every other flag goes under the attributes header.
            string category = resourceManager.GetHeader("Nodes.Properties.Category.FileAttributes");
            string filePermissions = resourceManager.GetHeader("Nodes.Properties.Category.FilePermissions");
            foreach (FileAttributes extAttrib in ExtAttributes)
	        {
                // Entries below 0x2000 are single bits that can be tested on their own. From
                // CharacterDevice upward the values are overlapping codes of one multi-bit type
                // field, so a mask test would give wrong results for them.
                if (extAttrib < FileAttributes.CharacterDevice)
                {
                    // The boxed bool is true when that exact bit is set. For 0x1ED (rwxr-xr-x),
                    // UserRead, UserWrite, UserExecute, GroupRead, GroupExecute, OtherRead and
                    // OtherExecute come out true, and UserWrite's group and other counterparts
                    // come out false.
                    object val = (fileAttributes & (int)extAttrib) != 0;
                    // Values below StickyBit are the nine owner, group and other rwx bits.
                    // StickyBit, SGID, SUID and FIFO fall to the else branch.
                    if (extAttrib < FileAttributes.StickyBit)
                    {
                        prop = new PropertySpec(resourceManager.GetHeader("Nodes.Properties.FileAttributes." + extAttrib), val.GetType(), filePermissions, "", val);
                    }
                    else
                    {
                        prop = new PropertySpec(resourceManager.GetHeader("Nodes.Properties.FileAttributes." + extAttrib), val.GetType(), category, "", val);
                    }
                    // ReadOnlyAttribute(true) makes the grid show the value without allowing
                    // edits.
                    prop.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
                    retVal.Add(prop);
                }
                else
                {
                    // special case when these attributes are set we will show all in detail.
                    uint fileType = fileAttributes >> 13;

                    bool characterDevice = false;
                    bool directory = false;
                    bool blockDevice = false;
                    bool regularFile = false;
                    bool symlink = false;
                    bool unixsocket = false;

                    // The type code is the word shifted right by 13 bits, so bit 0x1000 (already
                    // reported by the FIFO flag) is not part of it. Traced: 0x41ED gives 2
                    // (directory), 0x81A4 gives 4 (regular file), 0xA1FF gives 5 (symbolic link)
                    // and 0xC000 gives 6 (socket). A code of 0, 7 or higher matches no case and
                    // leaves all six flags false.
                    switch (fileType)
                    {
                        case 1:
                            characterDevice = true;
                            break;
                        case 2:
                            directory = true;
                            break;
                        case 3:
                            blockDevice = true;
                            break;
                        case 4:
                            regularFile = true;
                            break;
                        case 5:
                            symlink = true;
                            break;
                        case 6:
                            unixsocket = true;
                            break;
                    }
                    // All six type flags are added whichever one matched, so the grid shows the
                    // full set with at most one of them true.
                    prop = new PropertySpec(resourceManager.GetHeader("Nodes.Properties.FileAttributes." + FileAttributes.CharacterDevice), characterDevice.GetType(), category, "", characterDevice);
                    prop.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
                    retVal.Add(prop);

                    prop = new PropertySpec(resourceManager.GetHeader("Nodes.Properties.FileAttributes." + FileAttributes.Directory), directory.GetType(), category, "", directory);
                    prop.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
                    retVal.Add(prop);

                    prop = new PropertySpec(resourceManager.GetHeader("Nodes.Properties.FileAttributes." + FileAttributes.BlockDevice), blockDevice.GetType(), category, "", blockDevice);
                    prop.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
                    retVal.Add(prop);

                    prop = new PropertySpec(resourceManager.GetHeader("Nodes.Properties.FileAttributes." + FileAttributes.RegularFile), regularFile.GetType(), category, "", regularFile);
                    prop.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
                    retVal.Add(prop);

                    prop = new PropertySpec(resourceManager.GetHeader("Nodes.Properties.FileAttributes." + FileAttributes.SymbolicLink), symlink.GetType(), category, "", symlink);
                    prop.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
                    retVal.Add(prop);

                    prop = new PropertySpec(resourceManager.GetHeader("Nodes.Properties.FileAttributes." + FileAttributes.UnixSocket), unixsocket.GetType(), category, "", unixsocket);
                    prop.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
                    retVal.Add(prop);
                    // Leaves the loop, so Directory through UnixSocket in ExtAttributes are never
                    // visited on their own; their flags were already produced above.
                    break;
                }
	        }
            return retVal;
        }

        /// <summary>
        /// File attributes.
        /// </summary>
        public enum FileAttributes
        {
            /// <summary>
            /// Others execute.
            /// </summary>
            OtherExecute = 0x01,

            /// <summary>
            /// Others write.
            /// </summary>
            OtherWrite = 0x02,

            /// <summary>
            /// Other read.
            /// </summary>
            OtherRead = 0x04,

            /// <summary>
            /// Group execute.
            /// </summary>
            GroupExecute = 0x08,

            /// <summary>
            /// Group write.
            /// </summary>
            GroupWrite = 0x10,

            /// <summary>
            /// Group read.
            /// </summary>
            GroupRead = 0x20,

            /// <summary>
            /// User execute.
            /// </summary>
            UserExecute = 0x40,

            /// <summary>
            /// User write.
            /// </summary>
            UserWrite = 0x80,

            /// <summary>
            /// User read.
            /// </summary>
            UserRead = 0x100,

            /// <summary>
            /// Sticky bit.
            /// </summary>
            StickyBit = 0x200,

            /// <summary>
            /// SGID.
            /// </summary>
            SGID = 0x400,

            /// <summary>
            /// SUID.
            /// </summary>
            SUID = 0x800,

            /// <summary>
            /// FIFO queue.
            /// </summary>
            FIFO = 0x1000,

            /// <summary>
            /// Character device.
            /// </summary>
            CharacterDevice = 0x2000,

            /// <summary>
            /// Directory.
            /// </summary>
            Directory = 0x4000,

            /// <summary>
            /// Block device.
            /// </summary>
            BlockDevice = 0x6000,

            /// <summary>
            /// RegularFile.
            /// </summary>
            RegularFile = 0x8000,

            /// <summary>
            /// SymbolicLink.
            /// </summary>
            SymbolicLink = 0xA000,

            /// <summary>
            /// UnixSocket.
            /// </summary>
            UnixSocket = 0xC000
        }

        /// <summary>
        /// AddToPropertyBag depends on this order. It fixes the order of the grid entries, and the
        /// loop relies on every value below CharacterDevice coming first, stopping at the first
        /// entry that is not below it.
        /// </summary>
        public static FileAttributes[] ExtAttributes = new FileAttributes[]
            {
                FileAttributes.OtherExecute,
                FileAttributes.OtherWrite,
                FileAttributes.OtherRead,
                FileAttributes.GroupExecute,
                FileAttributes.GroupWrite,
                FileAttributes.GroupRead,
                FileAttributes.UserExecute,
                FileAttributes.UserWrite,
                FileAttributes.UserRead,
                FileAttributes.StickyBit,
                FileAttributes.SGID,
                FileAttributes.SUID,
                FileAttributes.FIFO,
                FileAttributes.CharacterDevice,
                FileAttributes.Directory,
                FileAttributes.BlockDevice,
                FileAttributes.RegularFile,
                FileAttributes.SymbolicLink,
                FileAttributes.UnixSocket
            };
    }
}
