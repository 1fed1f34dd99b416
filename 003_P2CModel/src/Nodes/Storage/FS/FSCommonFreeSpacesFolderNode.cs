/*
 * Represents a storage folder node for the free-space areas of a file system, created through its
 * nested generator and filled by its nested reader. The reader turns binary progress buffers from
 * enumeration into short text rows and passes them to the node's OnProgress. A static constructor
 * builds localized grid column names once. The node exposes those columns, and a different icon,
 * only when its storage type ends with "Detected"; otherwise the grid columns are null and the
 * icon is the plain free-space one.
 */
using System;
using System.Collections.Generic;
using P2CModel.NodesLogic;
using System.IO;
using P2CModel.NativeWrappers;
using P2CModel.Model;

namespace P2CModel.Nodes.Storage.FS
{
    [NodeType("FreeSpace")]
    [NodeType("FSCOMMON")]
    [NodeType("FS")]
    public class FSCommonFreeSpacesFolderNode : StorageFolderNode, IGridNode
    {
        public class FSCommonFreeSpacesFolderNodeGenerator : IStorageNodeGenerator
        {
            #region IStorageNodeGenerator Members

            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new FSCommonFreeSpacesFolderNode(parent, storage);
            }

            #endregion
        }

        internal class FSCOMMONFreeSpacesFolderNodeReader : StorageFolderNode.StorageFolderNodeReader
        {

            public FSCOMMONFreeSpacesFolderNodeReader(StorageNode storageNode)
                : base(storageNode)
            {
            }

            /// <summary>
            /// Parses one progress record: an Int32 that is read and skipped, then the current
            /// position and the total length, both as Int64. Nothing is reported when CanProgress
            /// declines.
            /// </summary>
            protected override void enumObserver_ProgressExtended(byte[] buffer, ref bool continue_)
            {
                if (CanProgress(ref continue_))
                {
                    using (MemoryStream ms = new MemoryStream(buffer))
                    {
                        using (BinaryReader br = new BinaryReader(ms))
                        {
                            br.ReadInt32();
                            long pos = br.ReadInt64();
                            long length = br.ReadInt64();
                            string[] strarr = null;
                            // A zero length means the total is unknown, so the raw position is
                            // shown as an item count instead of dividing by zero.
                            if (length == 0)
                            {
                                strarr = new string[] { StorageNode.strProcessingItems, "", pos.ToString() };
                            }
                            else
                            {
                                // Multiplying as double keeps 100 * pos from overflowing long. For
                                // example, pos 250 and length 1000 give 25.0, which is cast to 25
                                // and shown as "25 %". The cast truncates, so 99.9 becomes 99.
                                int proc = (int)(100d * pos / length);
                                string percent = string.Format("{0} %", proc);
                                strarr = new string[] { StorageNode.strProcessingProc, "", percent };
                            }
                            node.OnProgress(strarr);
                        }
                    }
                }
            }
        }

        static string[] propertiesNames = new string[]{
            "size",
            "cluster",
            "sector",
        };
        internal static List<string> propertiesColumnsNames = new List<string>();

        private bool detectedItems = false;
        protected static string strFreeSpacesSearch = resourceManager.GetHeader("Nodes.FreeSpacesSearch");

        /// <summary>
        /// Runs once before the type is first used and fills the column list in the order of
        /// propertiesNames, taking each header from the resource key Properties.FS.&lt;name&gt;.
        /// </summary>
        static FSCommonFreeSpacesFolderNode()
        {
            foreach (string str in propertiesNames)
            {
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.FS." + str));
            }
        }

        public FSCommonFreeSpacesFolderNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
            detectedItems = storageType.EndsWith("Detected");
        }

        protected override IReader CreateReader()
        {
            return new FSCOMMONFreeSpacesFolderNodeReader(this);
        }

        public override bool AllowVFM
        {
            get { return false; }
        }

        internal override string PropertyResourcePrefics
        {
            get { return "Properties.FS."; }
        }

        internal override string DefaultPropertyCategory
        {
            get
            {
                return resourceManager.GetHeader("Properties.Category.FSCOMMON");
            }
        }

        public override string IconName
        {
            get { return detectedItems ? "types" : "filesystem_free"; }
        }

        #region IGridNode Members


        public ISortingValueCreator SortingValueCreator
        {
            get { return null; }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            get
            {
                return detectedItems ? propertiesColumnsNames : null;
            }
        }

        #endregion

    }
}
