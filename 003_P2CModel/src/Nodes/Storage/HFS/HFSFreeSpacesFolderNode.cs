/*
 * Represents an HFS free-space folder in the node tree. A nested generator builds it from a
 * StorageWrapper, and a nested reader turns binary progress buffers from the native enumeration
 * into progress text passed to node.OnProgress. The constructor checks once whether the storage
 * type name ends in "Detected", and that flag then picks both the icon and whether grid column
 * headers are offered. The static constructor builds those headers once per process from the HFS
 * property resource names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Resources;

namespace P2CModel.Nodes.Storage.HFS
{
    [NodeType("FS")]
    [NodeType("HFS")]
    [NodeType("FreeSpace")]
    public class HFSFreeSpacesFolderNode : StorageFolderNode, IGridNode
    {
        public class HFSFreeSpacesFolderNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new HFSFreeSpacesFolderNode(parent, storage);
            }
        }

        /// <summary>
        /// Short property names in grid-column order. The static constructor prefixes each with
        /// "Properties.HFS." to look up its header, so reordering this array reorders the columns.
        /// </summary>
        static string[] propertiesNames = new string[]
        {
            "general_file_size",
            "block",
            "sector",
        };

        internal static List<string> propertiesColumnsNames = new List<string>();
        static protected string strFreeSpacesSearch = resourceManager.GetHeader("Nodes.FreeSpacesSearch");
        /// <summary>
        /// Set once in the constructor. It is true when the storage type ends with "Detected",
        /// which selects the "types" icon and exposes the grid columns.
        /// </summary>
        bool detectedItems;

        static HFSFreeSpacesFolderNode()
        {
            foreach (var name in propertiesNames)
            {
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.HFS." + name));
            }
        }

        public HFSFreeSpacesFolderNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
            detectedItems = storageType.EndsWith("Detected");
        }

        protected override IReader CreateReader()
        {
            return new HFSFreeSpacesFolderNodeReader(this);
        }

        internal class HFSFreeSpacesFolderNodeReader : StorageFolderNodeReader
        {
            public HFSFreeSpacesFolderNodeReader(StorageNode storageNode)
                : base(storageNode)
            {
            }

            /// <summary>
            /// Reads the buffer as a 4-byte size field followed by two 8-byte counts, processed and
            /// total. With a known total it reports a truncated percentage: 250 of 1000 gives 25
            /// and the text "25 %". The product is computed in double, so large counts do not
            /// overflow. With a total of zero it shows the raw processed count instead, which also
            /// avoids dividing by zero.
            /// </summary>
            protected override void enumObserver_ProgressExtended(byte[] buffer, ref bool continue_)
            {
                // Nothing is parsed or reported unless CanProgress returns true for this callback.
                if (CanProgress(ref continue_))
                {
                    using (MemoryStream stream = new MemoryStream(buffer))
                    {
                        using (BinaryReader reader = new BinaryReader(stream))
                        {
                            int skippedBytes = reader.ReadInt32(); // size of structure
                            long totalProcessedSize = reader.ReadInt64();
                            long totalSize = reader.ReadInt64();

                            string[] tempProgressParams = null;
                            if (totalSize == 0)
                            {
                                tempProgressParams = new string[] { strProcessingItems, "", totalProcessedSize.ToString() };
                            }
                            else
                            {
                                int processedPercent = (int)(100d * totalProcessedSize / totalSize);
                                string percentString = String.Format("{0} %", processedPercent);
                                tempProgressParams = new string[] { strProcessingProc, "", percentString };
                            }
                            node.OnProgress(tempProgressParams);
                        }
                    }
                }
            }
        }

        public override bool AllowVFM
        {
            get { return false; }
        }

        internal override string PropertyResourcePrefics
        {
            get { return "Properties.HFS."; }
        }

        internal override string DefaultPropertyCategory
        {
            get
            {
                return resourceManager.GetHeader("Properties.Category.HFS");
            }
        }

        public override string IconName
        {
            get
            {
                if (detectedItems)
                {
                    return "types";
                }
                else
                {
                    return "filesystem_free";
                }
            }
        }

        public ISortingValueCreator SortingValueCreator
        {
            get { return null; }
        }

        /// <summary>
        /// Returns null for ordinary free-space folders, so only detected-item folders supply
        /// column headers to the grid.
        /// </summary>
        public IEnumerable<string> PropertiesColumnsNames
        {
            get
            {
                if (detectedItems)
                {
                    return propertiesColumnsNames;
                }
                return null;
            }
        }
    }
}
