/*
 * Defines the string constants for NTFS storage types and property streams, and a node for NTFS
 * file entries and their alternate data streams, the latter identified by storage type
 * "NTFS/File/Data". A static constructor builds, once for the type, the map that groups properties
 * into namespace, time and size categories and the localized list of grid column headers. While
 * the node is read, ProcessStream captures the attribute bits, the trash flag, the MFT number and
 * the attribute name, which later drive the compressed colour, the stream's detection URL and the
 * trash path lookup. Selecting a trash item runs a storage action whose callback stores a Unicode
 * path, and FillPropertyBag then adds it as a "path" property. After SetAdvancedReading, the
 * reader also reads a "$DATA" child and selects that child's first entry once the node is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using System.Diagnostics;

using P2CModel.Model;
using System.Drawing;
using System.Security.AccessControl;
using P2CModel.Parsers;
using UtilsLib.PropertyUtils;
using P2CModel.Utils;
using System.IO;

namespace P2CModel.Nodes.Storage.NTFS
{
    /// <summary>
    /// Storage type strings (the "NTFS/..." values) and property stream names; NTFSAttributeNode
    /// compares storageType with literals equal to ntfs_attribute_name and
    /// ntfs_attribute_main_name, so changing them here alone would not change that node's
    /// behaviour.
    /// </summary>
    public class Names
    {
        public const string ntfs_name = "NTFS";
        public const string ntfs_root_name = "NTFS/Root";
        public const string ntfs_attribute_name = "NTFS/Attribute/Binary";
        public const string ntfs_attribute_main_name = "NTFS/Attribute/Binary/Main";
        public const string ntfs_fileslack_name = "NTFS/Attribute/Binary/FileSlack";
        public const string ntfs_attribute_info_name = "NTFS/Attribute";
        public const string ntfs_folder_name = "NTFS/Folder";
        public const string ntfs_file_name = "NTFS/File";
        public const string ntfs_folder_free_spaces = "NTFS/Folder/FreeSpaces";
        public const string ntfs_free_space_item = "NTFS/FreeSpace";

        public const string ntfs_folder_free_spaces_gui = "Partition Unallocated Space"; // для UI
        public const string ntfs_folder_free_spaces_id = "Partition::Unallocated::Spaces"; // для настроек и т.д.

        public const string total_size_name = "total_disk_size";
        public const string disk_name_name = "disk_name";
        public const string bytes_per_cluster_name = "bytes_per_cluster";
        public const string bytes_per_sector_name = "bytes_per_sector";
        public const string bytes_per_mft_name = "byte_per_mft";
        public const string clusters_per_mft_name = "cluster_per_mft";
        public const string mft_cluster_name = "mft_cluster";
        public const string mft_zone_start_name = "mft_zone_start";
        public const string mft_zone_end_name = "mft_zone_end";
        public const string mft_mirror_cluster_name = "mft_mirror_cluster";
        public const string ntfs_version_name = "ntfs_version";
        public const string volume_serial_number_name = "volume_serial_number";
        public const string volume_sector_number_name = "volume_sector_number";
        public const string total_clusters_name = "total_clusters";
        public const string mft_data_length_name = "mft_data_length";
        public const string attribute_name = "attribute_name";
        public const string flag_name = "flag";
        public const string instance_name = "instance";
        public const string is_resident_name = "is_resident";
        public const string creation_time_name = "creation_time";
        public const string last_access_time_name = "last_access_time";
        public const string last_change_time_name = "last_change_time";
        public const string last_modification_time_name = "last_modification_time";
        public const string read_only_name = "read_only";
        public const string hidden_name = "hidden";
        public const string system_name = "system";
        public const string volume_id_name = "volume_id";
        public const string archive_name = "archive";
        public const string device_name = "device";
        public const string parent_directory_name = "parent_directory";
        public const string allocated_length_name = "allocated_length";
        public const string complete_size_name = "complete_size";
        public const string size_name = "size";
        public const string packed_ea_size_name = "packed_ea_size";
        public const string posix_name = "posix";
        public const string win_name = "win";
        public const string dos_name = "dos";
        public const string namespace_name = "namespace";
        public const string file_name = "name";
        public const string compressed_name = "compressed";
        public const string encrypted_name = "encrypted";
        public const string sparse_name = "sparse";
        public const string length_name = "length";
        public const string lowest_vcn_name = "lowest_vcn";
        public const string highest_vcn_name = "highest_vcn";
        public const string compression_unit_name = "compression_unit";
        public const string file_size_name = "file_size";
        public const string valid_data_length_name = "valid_data_length";
        public const string total_allocated_name = "total_allocated";
        public const string mft_number_name = "mft_number";
        public const string is_recursive_name = "is_recursive";
        public const string is_deleted_name = "is_deleted";
        public const string cluster_name = "cluster";
        public const string sector_name = "sector";
        public const string is_link = "is_link";
        public const string atr_name_id = "atr_name_id";
    }

    /// <summary>
    /// Stands for one NTFS file entry, or for one of its data streams when IsADS is true; both
    /// kinds can be siblings under the same parent.
    /// </summary>
    [NodeType("FS")]
    [NodeType("NTFS")]
    public class NTFSFileNode : DetectingFileNode, IGridNode, ISelectActionNode, IAdvancedReading
    {
        #region Class NTFSFileNodeGenerator

        public class NTFSFileNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new NTFSFileNode(parent, storage);
            }
        }
        #endregion Class NTFSFileNodeGenerator

        #region Constructors

        /// <summary>
        /// The base constructor runs first, and then plugin processing is switched off for every
        /// file node, whatever the base set.
        /// </summary>
        public NTFSFileNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
            // ни до чего не дотошная работа при запуске
            pluginProsessingEnable = false;
        }

        /// <summary>
        /// Category headers are looked up from resources once in the static constructor and shared
        /// by all instances.
        /// </summary>
        static string strNameSpaceCategory;
        static string strTimeCategory;
        static string strSizeCategory;

        /// <summary>
        /// Static field initializers such as propertyesNames and propertiesColumnsNames run before
        /// this body, so the loop below can use them; categoriesMap must be created before the Add
        /// calls.
        /// </summary>
        static NTFSFileNode()
        {
            strNameSpaceCategory = resourceManager.GetHeader ("Properties.NTFS.namespace_category");
            strTimeCategory = resourceManager.GetHeader("Properties.NTFS.time_category");
            strSizeCategory = resourceManager.GetHeader("Properties.NTFS.size_category");

            categoriesMap = new Dictionary<string, string>();

            soringValueCreator = new NTFSSoringValueCreator(typeof(NTFSFileNode));

            // add list of properties categories
            categoriesMap.Add("namespace", strNameSpaceCategory);
            // Dictionary.Add throws on a repeated key, so a duplicate name here would make the
            // static constructor fail and leave the type unusable.
            categoriesMap.Add("posix", strNameSpaceCategory);
            categoriesMap.Add("win", strNameSpaceCategory);
            categoriesMap.Add("dos", strNameSpaceCategory);
            categoriesMap.Add("last_access_time", strTimeCategory);
            categoriesMap.Add("last_change_time", strTimeCategory);
            categoriesMap.Add("last_modification_time", strTimeCategory);
            categoriesMap.Add("creation_time", strTimeCategory);
            categoriesMap.Add("file_size", strSizeCategory);
            categoriesMap.Add("allocated_length", strSizeCategory);
            categoriesMap.Add("complete_size", strSizeCategory);

            // add list of properties columns for grid view
            foreach (string name in propertyesNames)
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.NTFS." + name));
        }
        #endregion // Constructors

        #region Properties

        /// <summary>
        /// Set only when an "is_trash" stream is processed and never cleared, so it controls
        /// whether DoSelect looks for a path.
        /// </summary>
        private bool isTrash = false;
        public override bool CanBeCounted
        {
            get
            {
                // Data stream nodes are left out of the size count; every other file node takes
                // part.
                return !IsADS;
            }
        }
        protected override IReader CreateReader()
        {
            return new NTFSFileNodeReader(this);
        }

        /// <summary>
        /// Stays null until the DoSelect callback receives a non-empty buffer; while null, each
        /// selection of a trash item repeats the lookup.
        /// </summary>
        private string trashPath = null;
        public bool IsADS
        {
            get { return storageType == "NTFS/File/Data"; }
        }
        /// <summary>
        /// Raw attribute bits from the "file_attributes" stream; 0 until that stream is processed,
        /// which means not compressed.
        /// </summary>
        UInt32 attr;

        public override string URLforVFSDetected
        {
            get
            {
                // A data stream's URL is built from the sibling file node with the same
                // mft_number, e.g. sibling URL "a" and atr_name "b" give "a/b"; the result is
                // cached, but if no sibling matches, null is returned and the search runs again
                // next time.
                if (IsADS && Parent != null)
                {
                    if (urlForVFSDetected == null)
                    {
                        foreach (INode node in Parent.Nodes)
                        {
                            NTFSFileNode fileNode = node as NTFSFileNode;
                            if (fileNode != null && !fileNode.IsADS && fileNode.mft_number == this.mft_number)
                            {
                                urlForVFSDetected = string.Format("{0}/{1}", fileNode.URL, atr_name);
                                break;
                            }
                        }
                    }
                    return urlForVFSDetected;
                }
                else
                    return base.URLforVFSDetected;
            }
        }

        protected override bool MinimizeNativeMemory
        {
            get
            {
                // Data stream nodes never minimize native memory; all other nodes follow the base
                // class.
                if (IsADS)
                    return false;
                // вообще для всех кроме папок
                return base.MinimizeNativeMemory;
            }
        }

        /// <summary>
        /// узел окрашиваес. если файл сжат
        /// </summary>
        public override Color Color
        {
            get
            {
                // atr.FileAttributes.Attributes.Compressed     0x00000800L
                if ((attr & (UInt32)FileAttributes.Compressed) > 0 && indexFolderResult == null && !IsADS)
                    return Model.Model.MainModel.Config.CompressedItemColor;
                else
                    return base.Color;
            }
        }

        public override bool IsContainer
        {
            get
            {
                // Every file node except a data stream reports itself as a container.
                if (IsADS)
                    return false;
                else
                    return true;
            }
        }

        internal override string PropertyResourcePrefics
        {
            get { return "Properties.NTFS."; }
        }

        internal override string DefaultPropertyCategory
        {
            get { return resourceManager.GetHeader("Properties.Category.NTFS"); }
        }

        protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            // file_attributes gets no single spec here, because CreatePropertySpecArray expands it
            // into several entries.
            if (propertyName == "file_attributes")
                return null;
            string cat;
            // Names found in categoriesMap use its category, e.g. "creation_time" goes to the time
            // category; any other name keeps the category passed in.
            if (!categoriesMap.TryGetValue(propertyName, out cat))
                cat = category;

            object value = val;
            if (val is bool)
            {
                // Unlike NTFSAttributeNode, plain "True" and "False" literals are used here, not
                // localized headers.
                if ((bool)val)
                    value = "True";
                else
                    value = "False";
            }

            return base.CreatePropertySpec(propertyName, cat, value);
        }
        protected override void ProcessStream(IStreamValue stream)
        {
            // The handled streams never reach base.ProcessStream; each cast unboxes, so a value of
            // any other boxed type throws InvalidCastException.
            switch (stream.Name)
            {
                case "file_attributes":
                    attr = (UInt32)stream.Value;
                    break;
                case "is_trash":
                    // Only the presence of this stream matters; its value is ignored.
                    isTrash = true;
                    break;
                case "mft_number":                    
                    // Used by data stream nodes to find the matching file sibling in
                    // URLforVFSDetected.
                    mft_number = (UInt64)stream.Value;
                    break;
                case "atr_name_id":
                    atr_name = (string)stream.Value;
                    break;
                default:
                    base.ProcessStream(stream);
                    break;
            }
        }

        protected override PropertySpec[] CreatePropertySpecArray(string propertyName, string category, object val)
        {
            // The attribute bits are expanded by FileAttributesParser into several specs under the
            // localized file attributes category.
            if (propertyName == "file_attributes")
                return FileAttributesParser.AddToPropertyBag((UInt32)val, resourceManager.GetHeader("Nodes.Properties.Category.FileAttributes"), false).ToArray();
            else
                return base.CreatePropertySpecArray(propertyName, category, val);
        }

        /// <summary>
        /// для индекса узла
        /// </summary>
        /// <returns>нужна ли проверка разширления</returns>
        public override bool NeedExtensionCheck()
        {
            // Only non-stream file nodes take part in the extension check.
            return !IsADS;
        }


        #endregion // Properties
        /// <summary>
        /// Zero until the "mft_number" stream arrives; shared by a file and its data streams, which
        /// is how they are matched.
        /// </summary>
        UInt64 mft_number;
        string atr_name;
        string urlForVFSDetected;

        #region IColumnInfoSource implementation
        /// <summary>
        /// Assigned in the static constructor and shared by every file node.
        /// </summary>
        static NTFSSoringValueCreator soringValueCreator;
        public ISortingValueCreator SortingValueCreator
        {
            get { return soringValueCreator; }
        }
        /// <summary>
        /// Property stream names shown as grid columns; their order sets the column order built in
        /// the static constructor.
        /// </summary>
        static string[] propertyesNames = new string[]{
                "flag",
                "instance",
                "is_resident",
                "creation_time", 
                "last_access_time", 
                "last_change_time", 
                "last_modification_time",
                "read_only",
                "hidden",
                "system",
                "volume_id",
                "archive",
                "device",
                "parent_directory",
                "allocated_length",
                "size",
                "packed_ea_size",
                "namespace",
                "name",  
                "compressed",  
                "encrypted",  
                "sparse",  
                "length",
                "lowest_vcn",
                "highest_vcn",
                "compression_unit",
                "file_size",
                "valid_data_length",
                "total_allocated"
            };
        /// <summary>
        /// Filled once by the static constructor and shared by all instances, so any change to it
        /// affects every file node's columns.
        /// </summary>
        internal static List<string> propertiesColumnsNames = new List<string>();
        public IEnumerable<string> PropertiesColumnsNames
        {
            get { return propertiesColumnsNames; }
        }

        /// <summary>
        /// Maps a property stream name to the localized header of its category.
        /// </summary>
        static Dictionary<string, string> categoriesMap;
        #endregion IColumnInfoSource implementation


        #region ISelectActionNode Members

        public void DoSelect()
        {
            // Only trash items, and only while no path has been found, run the storage action that
            // reports the item's path.
            if (isTrash)
            {
                // определить путь для загрузки в свойства
                if (trashPath == null)
                {
                    EnumObserver observer = null;
                    try
                    {
                        observer = new EnumObserver();
                        // Обработчик на получение полного пути
                        observer.ProgressExtended += new EnumObserver.ProgressExtendedDelegate(BuildTrashPath_ProgressExtended);
                        Storage.DoAction(observer, null);
                    }
                    catch (Exception ex)
                    {
                        // Failures are only traced, so selection goes on and trashPath stays null
                        // for the next attempt.
                        Trace.WriteLine(ex);
                    }
                    finally
                    {
                        if (observer != null)
                        {
                            // A new delegate instance still removes the handler, because delegates
                            // with the same target and method compare equal.
                            observer.ProgressExtended -= new EnumObserver.ProgressExtendedDelegate(BuildTrashPath_ProgressExtended);
                            observer.Dispose();
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Обработчик на ответ плагина при проходе по дереву
        /// </summary>
        /// <param name="buffer">Буффер с ответом</param>
        /// <param name="continue_">Параметр, выставляетсмый плагином для продолжения поиска</param>
        private void BuildTrashPath_ProgressExtended(byte[] buffer, ref bool continue_)
        {
            try
            {
                // Each non-empty buffer overwrites trashPath, so the last one received wins;
                // continue_ is left as passed in.
                if (buffer != null && buffer.Length > 0)
                {
                    // Encoding.Unicode decodes the buffer as UTF-16 little-endian text.
                    trashPath = Encoding.Unicode.GetString(buffer);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
        }

        #endregion

        protected override void FillPropertyBag(IEnumerable<IStreamValue> streams, PropertyBag propertyBag)
        {
            // The base properties come first; the trash path is appended only once DoSelect has
            // found it.
            base.FillPropertyBag(streams, propertyBag);

            if (trashPath != null)
                propertyBag.Properties.Add(CreatePropertySpecDirect("path", DefaultPropertyCategory, trashPath));
        }

        #region advanced reading
        /// <summary>
        /// Set by SetAdvancedReading and never reset; the reader checks it when reading finishes,
        /// so it must be set before then to take effect.
        /// </summary>
        bool advancedReading = false;

        public void SetAdvancedReading()
        {
            this.advancedReading = true;
        }

        internal class NTFSFileNodeReader : DetectingFileNodeReader
        {
            public NTFSFileNodeReader(StorageNode storageNode)
                :
                base(storageNode)
            {
            }
            /// <summary>
            /// After the base marks the node as read, advanced reading for a P2C storage reads the
            /// first child named "$DATA" and selects its first entry, holding a lock on each
            /// collection while it works.
            /// </summary>
            protected override void SetNodeIsReaded()
            {
                base.SetNodeIsReaded();
                NTFSFileNode fileNode = (NTFSFileNode)node;
                // выполняется продвинутое чтиение - только для самого
                if (fileNode.advancedReading && fileNode.IsP2cStorage)
                {
                    lock (node.Nodes)
                    {
                        foreach (INode nd in node.Nodes)
                        {
                            if (nd.Name == "$DATA") // взять наиболее подходящий
                            {
                                // прочитать
                                nd.Read();
                                // и выбрать его чтобы получить его графические дочерние элементы сразу
                                lock (nd.Nodes)
                                {
                                    if (nd.Nodes.Count > 0)
                                        ((BaseContainerNode)nd).OnSelect(nd.Nodes[0]);
                                }
                                // Only the first "$DATA" child is handled; any later ones are
                                // skipped.
                                break;
                            }
                        }
                    }
                }
            }
        }
        #endregion

    }
}
