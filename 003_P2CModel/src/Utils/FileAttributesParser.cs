/*
 * Turns a Win32 file-attribute bit mask into either a list of the flags that are set or a set of
 * read-only boolean property entries with localized names. Both paths walk the same fixed
 * attribute table, and the FAT cutoff relies on that table's ascending flag order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using P2CModel.Model;
using UtilsLib.PropertyUtils;
using System.ComponentModel;
using P2CModel.Resources;

namespace P2CModel.Utils
{
    public class FileAttributesParser
    {
        /// <summary>
        /// This is read once, when the type is first used, so the main model and its resource
        /// manager must already exist at that point.
        /// </summary>
        private static ResourceManager resourceManager = Model.Model.MainModel.ResourceManager;


        private static FileAttributes[] all = new FileAttributes[]{
                                                      FileAttributes.ReadOnly, 
                                                      FileAttributes.Hidden,
                                                      FileAttributes.System, 
                                                      FileAttributes.Directory,
                                                      FileAttributes.Archive, 
                                                      FileAttributes.SparseFile, FileAttributes.ReparsePoint, 
                                                      FileAttributes.Compressed, FileAttributes.Offline, 
                                                      FileAttributes.NotContentIndexed, FileAttributes.Encrypted };
 
        public static List<FileAttributes> ParseFileAttributes(int fileAttributes)
        {

            List<FileAttributes> atributes = new List<FileAttributes>();

            foreach (FileAttributes curAttrib in all)
            {
                // A flag is included when its bit is set; for example, 0x30 yields Directory and
                // Archive.
                if ((fileAttributes & (int)curAttrib) > 0)
                    atributes.Add(curAttrib);
            }
            return atributes;
        }

        public static List<PropertySpec> AddToPropertyBag(uint fileAttributes, string category, bool fatOnly)
        {
            List<PropertySpec> props = new List<PropertySpec>();

            foreach (FileAttributes fa in all)
            {
                // This stops at the first flag of 0x100 or more, which is SparseFile, so fatOnly
                // yields only ReadOnly, Hidden, System, Directory and Archive.
                if (fatOnly && (int)fa >= 0x100)
                    return props;
                PropertySpec ps = null;
                object s = (fileAttributes & ((uint)fa)) != 0;
                // The resource key is this prefix plus the enum name, for example
                // "Nodes.Properties.FileAttributes.Hidden".
                string displayName = resourceManager.GetHeader("Nodes.Properties.FileAttributes." + fa);

                ps = new PropertySpec(displayName, s.GetType(), category, "", s);
                ps.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
                props.Add(ps);
            }

            return props;
        }
    }
}
