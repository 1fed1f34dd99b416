/*
 * Represents a node for free-space regions found on an EXT file system and passes progress from
 * the native enumeration to the node. A static constructor resolves localized column headers once
 * per type. Each instance decides from its storage type whether it holds detected items, and that
 * choice sets both the icon and whether grid columns are offered. CreateReader supplies the nested
 * reader, whose progress handler decodes a binary buffer into three display strings for
 * OnProgress. The nested generator lets storage code build this node from a parent and a storage
 * wrapper.
 */
using P2CModel;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using P2CTypes;
using System;
using System.IO;
using System.Collections.Generic;

namespace P2CModel.Nodes.Storage.EXT
{
    /// <summary>
    /// Represents a class for Linux EXT free spaces found nodes..
    /// </summary>
    [NodeType("FreeSpace")]
    [NodeType("EXT")]
    [NodeType("FS")]
    public class EXTFreeSpacesFolderNode : StorageFolderNode, IGridNode
    {
        /// <summary>
        /// These keys are appended to "Properties.EXT." to look up the grid column headers, in
        /// column order.
        /// </summary>
        static private string[] propertiesNames = {"file_size", "block", "sector"};

        /// <summary>
        /// Holds the localized headers built from propertiesNames. It is shared by all instances
        /// and returned only by detected-items nodes.
        /// </summary>
        internal static List<string> propertiesColumnsNames;

        protected static string strFreeSpacesSearch;

        /// <summary>
        /// Set once in the constructor, and true when the storage type name ends with "Detected".
        /// </summary>
        private bool detectedItems;

        static EXTFreeSpacesFolderNode()
        {
            #region static initializaion

            propertiesColumnsNames = new List<string>();
            foreach (string s in propertiesNames)
            {
                // Headers are resolved once, the first time the type is used, and every instance
                // then reuses the same list.
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.EXT." + s));
            }

            strFreeSpacesSearch = resourceManager.GetHeader("Nodes.FreeSpacesSearch");

            #endregion
        }

        /// <summary>
        /// Initializes a new instance of the EXTFreeSpacesFolderNode class.
        /// </summary>
        /// <param name="parent">The parent of the current node.</param>
        /// <param name="storage">The storage wrapper.</param>
        public EXTFreeSpacesFolderNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
            // EndsWith(string) here is a case-sensitive, culture-sensitive comparison. A match
            // switches on the grid columns and the "types" icon.
            detectedItems = storageType.EndsWith("Detected");
        }

        #region IStorageNodeGenerator Members

        public class EXTFreeSpacesFolderNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new EXTFreeSpacesFolderNode(parent, storage);
            }
        }

        #endregion IStorageNodeGenerator Members

        internal class EXTFreeSpacesFolderNodeReader : StorageFolderNodeReader
        {
            public EXTFreeSpacesFolderNodeReader(StorageNode storageNode)
                : base(storageNode)
            {
            }

            /// <summary>
            /// The buffer holds a 4-byte id, which is skipped, then the current and total counts as
            /// little-endian 64-bit integers.
            /// </summary>
            protected override void enumObserver_ProgressExtended(byte[] buffer, ref bool continue_)
            {
                if (CanProgress(ref continue_))
                {
                    using (MemoryStream ms = new MemoryStream(buffer))
                    {
                        using (BinaryReader reader = new BinaryReader(ms))
                        {
                            reader.ReadInt32();// id

                            Int64 cur = reader.ReadInt64();
                            Int64 len = reader.ReadInt64();

                            string[] data = null;

                            // With a total of zero, the raw current count is shown instead of a
                            // percentage, which also keeps the division below from running on
                            // zero.
                            if (len == 0)
                            {
                                data = new string[] { strProcessingItems, "", cur.ToString() };
                            }
                            else
                            {
                                // The math is done in double so 100 * cur cannot overflow, then
                                // truncated: cur 999 of len 1000 gives 99.9 and shows "99 %".
                                int prc = (int)(100d * cur / len);

                                string strPrc = String.Format("{0} %", prc);
                                data = new string[] { strProcessingProc, "", strPrc };
                            }

                            // Both branches pass three strings: a label, an empty middle field and
                            // the count or percentage.
                            node.OnProgress(data);
                        }
                    }
                }
            }
        }

        public override bool AllowVFM
        {
            get
            {
                return false;
            }
        }

        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.EXT.";
            }
        }

        internal override string DefaultPropertyCategory
        {
            get
            {
                return resourceManager.GetHeader("Properties.Category.EXT");
            }
        }

        /// <summary>
        /// The icon name of the current node.
        /// </summary>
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
        /// Returns null for nodes without detected items; otherwise it returns the shared header
        /// list from the static constructor.
        /// </summary>
        public IEnumerable<string> PropertiesColumnsNames
        {
            get
            {
                if (!detectedItems)
                {
                    return null;
                }
                else
                {
                    return propertiesColumnsNames;
                }
            }
        }

        /// <summary>
        /// Hooks in the nested reader so that this node's progress buffers are decoded by its
        /// handler.
        /// </summary>
        protected override IReader CreateReader()
        {
            return new EXTFreeSpacesFolderNodeReader(this);
        }
    }
}
