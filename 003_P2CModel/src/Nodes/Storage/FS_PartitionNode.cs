/*
 * Models a disk partition as a storage node that shows its partition table fields as readable
 * properties, picks a normal or hidden icon, and exposes the partition's raw byte stream. Property
 * values arrive through CreatePropertySpec, which turns raw type, state, length and hidden flag
 * values into text or booleans before passing them to the base class. Stream values arrive through
 * ProcessStream, which can switch the shared icon field to the hidden icon. The nested reader
 * appends a pseudo node for the raw stream after the base reader has loaded the children.
 */
using System;
using System.Collections.Generic;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using UtilsLib.PropertyUtils;
using SessionsWrapper;
using UtilsLib;

namespace P2CModel.Nodes.Storage
{
    namespace FS
    {
        /// <summary>
        /// Tagged with two node type names, so the same class serves both the file system and drive
        /// kinds.
        /// </summary>
        [NodeType("FS")]
        [NodeType("Drive")]
        public class FS_PartitionNode : StorageNode
            , IFileStreamNode
        {

            /// <summary>
            /// Stream name used both to open the partition's raw bytes and to label the pseudo
            /// child node the reader adds.
            /// </summary>
            protected const string MountStreamName = "binary_file";
            private const string PartitionIconName = "partition";
            private const string HiddenPartitionIconName = "hidden_partition";
            /// <summary>
            /// Sorted ascending, because BinarySearch in IsHiddenPartition gives correct answers
            /// only on a sorted list.
            /// </summary>
            private static List<byte> hiddenPartitionTypes;
            private enum HiddenPartitionIds : byte
            {
                hiddenFat12Id = 0x11,
                hiddenFat16Id = 0x14,
                hiddenFat16BId = 0x16,
                hiddenNtfsId = 0x17,
                hiddenFat32Id = 0x1B,
                hiddenFat32Int13Id = 0x1C,
                hiddenLbaVfatId = 0x1E,
                hiddenWinNT = 0x27,
                hiddenNetWare = 0x3D,
                hiddenOS2 = 0x84,//OS/2
                hiddenDOSFAT12 = 0x8D,//DOS FAT12
                hiddenDOSFAT16 = 0x90,//DOS FAT16
                hiddenDOSEx = 0x91,//DOS Ex.
                hiddenDOSFAT16l = 0x92,
                hiddenLinux = 0x93,//Linux
                hiddenDOSFAT32 = 0x97,//DOS FAT32
                hiddenDOSFAT32LBA = 0x98,//DOS FAT32(LBA)
                hiddenDOSFAT16LBA = 0x9A,//DOS FAT16(LBA)
                hiddenDOSExLBA = 0x9B,//DOS Ex.(LBA)
                hiddenBootWizard = 0xBB,
                hiddenLinux2 = 0xC2,
                hiddenWinNtAdmin = 0xFE,
            };

            /// <summary>
            /// Enum.GetValues returns the members ordered by value, so the list is filled already
            /// sorted.
            /// </summary>
            static FS_PartitionNode()
            {
                hiddenPartitionTypes = new List<byte>();
                foreach (byte val in Enum.GetValues(typeof(HiddenPartitionIds)))
                {
                    hiddenPartitionTypes.Add(val);
                }
            }

            /// <summary>
            /// A byte is hidden only if it matches a HiddenPartitionIds member, e.g. 0x17 gives
            /// index 3 and true, while 0x07 gives a negative index and false.
            /// </summary>
            private static bool IsHiddenPartition(byte val)
            {
                int index = hiddenPartitionTypes.BinarySearch(val);
                return (0 <= index);
            }

            /// <summary>
            /// Starts as the normal icon and can only be changed to the hidden icon by
            /// ProcessStream; no code here sets it back.
            /// </summary>
            private string partitionTypeIconName = PartitionIconName;

            public FS_PartitionNode(INode parent, StorageWrapper storage)
                : base(parent, storage)
            {
            }

            protected override IReader CreateReader()
            {
                return new FS_PartitionNodeReader(this);
            }

            public override string IconName
            {
                get
                {
                    return partitionTypeIconName;
                }
            }

            internal override string PropertyResourcePrefics
            {
                get { return "Properties.FS_Partition."; }
            }

            internal override string DefaultPropertyCategory
            {
                get { return resourceManager.GetHeader("Properties.Category.FS_Partition"); }
            }

            /// <summary>
            /// Each branch casts val directly, so "type", "state" and "hidden_type" values must be
            /// boxed bytes or the cast throws InvalidCastException.
            /// </summary>
            protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
            {
                object result = val;
                if (propertyName == "type")
                {
                    byte intVal = (byte)val;
                    // A byte of 7 becomes "0x07": two lowercase hex digits, which form the tail of
                    // the resource key.
                    string strIntVal = "0x" + intVal.ToString("x2");
                    result = resourceManager.GetHeader("Properties.FS_Partition.type" + strIntVal);
                    // If the returned text still begins with the key prefix, no readable name was
                    // found, so a type of 0x07 with no entry shows as "Unknown(0x07)".
                    if (result.ToString().StartsWith("Properties.FS_Partition.type"))
                    {
                        result = "Unknown";
                    }

                    result = result + "(" + strIntVal + ")";
                }
                else if (propertyName == "state")
                {
                    byte intVal = (byte)val;
                    string StrintVal = "0x" + intVal.ToString("x2");

                    // Only 0x80 counts as set, giving "TRUE(0x80)"; any other byte, e.g. 0x00,
                    // gives "FALSE(0x00)".
                    if (intVal.Equals((byte)0x80))
                    {
                        result = "TRUE";
                    }
                    else
                    {
                        result = "FALSE";
                    }

                    result = result + "(" + StrintVal + ")";
                }
                else if(propertyName == "partition_length_bytes")
                {
                    // Parsed from its text so any boxed integer type is accepted, then shown as a
                    // size string instead of a raw count.
                    var length = long.Parse(val.ToString());
                    result = UtilsLib.Utills.DriveSizeToStringConvertor.sizeStringFromLong(length, true);
                }
                else if (propertyName == "hidden_type")
                {
                    // The raw byte is replaced by a boolean from the hidden type table.
                    result = IsHiddenPartition((byte)val);
                }

                return base.CreatePropertySpec(propertyName, category, result);
            }

            /// <summary>
            /// The two names handled here are consumed in this method and not passed on to the base
            /// class.
            /// </summary>
            protected override void ProcessStream(IStreamValue stream)
            {
                if ("hidden_type" == stream.Name)
                {
                    byte val = (byte)stream.Value;
                    if (IsHiddenPartition(val))
                    {
                        partitionTypeIconName = HiddenPartitionIconName;
                    }
                }
                else if ("system_reserved_ntfs" == stream.Name)
                {
                    // Either a hidden partition type or a true NTFS system reserved flag is enough
                    // to show the hidden icon.
                    bool val = (bool)stream.Value;
                    if (val)
                    {
                        partitionTypeIconName = HiddenPartitionIconName;
                    }
                }
                else
                {
                    base.ProcessStream(stream);
                }
            }

            /// <summary>
            /// Opens the stream named MountStreamName and hands the wrapper to the caller.
            /// </summary>
            public RandomStreamWrapper GetFileRandomStream()
            {
                return (RandomStreamWrapper)Storage.OpenStream(MountStreamName);
            }

            public IStream GetFileStream()
            {
                using (RandomStreamWrapper stream = (RandomStreamWrapper)Storage.OpenStream(MountStreamName))
                {
                    return new RandomNStream(stream);
                }
            }

            /// <summary>
            /// Same as the overload without a name, but any storage stream name may be given.
            /// </summary>
            public IStream GetFileStream(string streamName)
            {
                using (RandomStreamWrapper stream = (RandomStreamWrapper)Storage.OpenStream(streamName))
                {
                    return new RandomNStream(stream);
                }
            }

            /// <summary>
            /// Both overloads return null, so callers must handle a missing adapter.
            /// </summary>
            public StreamAdapterRef GefFileStreamAdapterRef()
            {
                return null;
            }

            public StreamAdapterRef GefFileStreamAdapterRef(string streamName)
            {
                return null;
            }

            /// <summary>
            /// Hides the base generator type so that this generator builds partition nodes.
            /// </summary>
            public new class FS_PartitionNodeGenerator : IStorageNodeGenerator
            {
                public StorageNode CreateNode(INode parent, StorageWrapper storage)
                {
                    return new FS_PartitionNode(parent, storage);
                }
            }

            internal new class FS_PartitionNodeReader : StorageNode.StorageNodeReader
            {
                public FS_PartitionNodeReader(StorageNode storageNode)
                    : base(storageNode)
                {
                }

                /// <summary>
                /// Runs the base child loading first so the count check below sees the loaded
                /// children.
                /// </summary>
                protected override void ReadNodes()
                {
                    base.ReadNodes();

                    // Locks the child list so the count check and the insertion happen together.
                    lock (node.Nodes)
                    {
                        // An empty partition gets no pseudo node and the parent is not notified;
                        // otherwise the parent must be a BaseContainerNode or the cast throws.
                        if (node.Nodes.Count > 0)
                        {
                            node.Nodes.Add(new PseudoStreamNode(node, MountStreamName));
                            ((BaseContainerNode)node.Parent).OnInsert(node);
                        }
                    }
                }
            }
        }
    }
}
