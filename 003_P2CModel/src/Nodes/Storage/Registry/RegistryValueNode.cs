/*
 * Represents one registry value as a leaf storage node. ProcessStream records the value name, the
 * data text and the value type, mapping the type string to a RegValueType and an icon name. When
 * the property bag is filled, a value whose type counts as binary is reread from its binary_file
 * stream and shown as hex bytes under the val_data header. That hex text replaces the stored data
 * text whenever bytes are read. TextInfo exposes the same data text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes.Storage.Registry
{

    [NodeType("Registry")]
    public class RegistryValueNode : StorageFileNode, ITextInfoNode
    {
        /// <summary>
        /// Size of the read buffer for display; when the stream is longer, the hex text is marked
        /// with "...".
        /// </summary>
        private const int maxBinaryShowing = 32;
        public class RegValueNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new RegistryValueNode(parent, storage);
            }
        }

        private RegValueType type;
        private string iconName = "";
        private string data = "";
        private string varName = "";
        /// <summary>
        /// Header looked up once for the class and used as the name of the hex property.
        /// </summary>
        private static string strValData = resourceManager.GetHeader("Properties.Registry.val_data");

        public RegistryValueNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        { }

        public override bool CanBeIndexed
        {
            get { return false; }
        }

        /// <summary>
        /// The base properties are added first and the hex property after them, all while holding
        /// the bag's lock, so other code locking the same bag never sees it half filled.
        /// </summary>
        protected override void FillPropertyBag(IEnumerable<IStreamValue> streams, PropertyBag propertyBag)
        {
            lock (propertyBag)
            {
                base.FillPropertyBag(streams, propertyBag);

                if (IsBinary)
                {
                    BuildBinaryValue();
                    if (data != null)
                    {
                        propertyBag.Properties.Add(CreatePropertySpecDirect(strValData, DefaultPropertyCategory, data));
                    }
                }
            }
        }

        /// <summary>
        /// Only recognized stream names are consumed here; unknown names go to the base class.
        /// </summary>
        protected override void ProcessStream(IStreamValue stream)
        {
            switch (stream.Name)
            { 
                case "val_name":
                    varName = (string)stream.Value;
                    break;

                case "val_type":
                    // The cast expects val_type to arrive as a string; any other value type makes
                    // it throw InvalidCastException.
                    string typeVal = (string)stream.Value;
                    switch (typeVal)
                    {
                        // String types get the regsz icon and every other recognized type gets
                        // regdw. The plain REG_DWORD text maps to the little-endian enum member.
                        case "REG_SZ":
                            type = RegValueType.REG_SZ;
                            iconName = "regsz";
                            break;
                        case "REG_EXPAND_SZ":
                            type = RegValueType.REG_EXPAND_SZ;
                            iconName = "regsz";
                            break;
                        case "REG_MULTI_SZ":
                            type = RegValueType.REG_MULTI_SZ;
                            iconName = "regsz";
                            break;
                        case "REG_DWORD":
                            type = RegValueType.REG_DWORD_LITTLE_ENDIAN;
                            iconName = "regdw";
                            break;
                        case "REG_DWORD_BIG_ENDIAN":
                            type = RegValueType.REG_DWORD_BIG_ENDIAN;
                            iconName = "regdw";
                            break;
                        case "REG_BINARY":
                            type = RegValueType.REG_BINARY;
                            iconName = "regdw";
                            break;
                        case "REG_FULL_RESOURCE_DESCRIPTOR":
                            type = RegValueType.REG_FULL_RESOURCE_DESCRIPTOR;
                            iconName = "regdw";
                            break;
                        case "REG_RESOURCE_LIST":
                            type = RegValueType.REG_RESOURCE_LIST;
                            iconName = "regdw";
                            break;
                        case "REG_RESOURCE_REQUIREMENTS_LIST":
                            type = RegValueType.REG_RESOURCE_REQUIREMENTS_LIST;
                            iconName = "regdw";
                            break;
                        case "REG_QWORD_LITTLE_ENDIAN":
                            type = RegValueType.REG_QWORD_LITTLE_ENDIAN;
                            iconName = "regdw";
                            break;
                        // An unrecognized type string leaves type and iconName as they were, which
                        // is their defaults unless set earlier. The stream is then passed to the
                        // base class.
                        default:
                            base.ProcessStream(stream);
                            break;
                    }
                    break;

                case "val_data":
                    // Convert.ToString turns a null value into an empty string, so this path
                    // always stores a string.
                    data = Convert.ToString(stream.Value);
                    break;

                default:
                    base.ProcessStream(stream);
                    break;
            }
        }

        public override string IconName
        {
            get
            {
                return iconName;
            }
        }

        public override bool IsContainer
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
                return "Properties.Registry.";
            }
        }


        /// <summary>
        /// Reads the binary_file stream of this value's storage into a 32-byte buffer and formats
        /// the first size bytes, where size is the count Read reports back. Each byte becomes two
        /// uppercase hex digits followed by a space, so bytes 01, AB, 7F give "01 AB 7F ". A
        /// 50-byte value gives its first 32 bytes in that form followed by "...", because the
        /// stream size exceeds the buffer length. When no bytes are read, or the stream is missing
        /// or unsupported, data keeps the text from the val_data stream.
        /// </summary>
        private void BuildBinaryValue()
        {
            try
            {
                using (RandomStreamWrapper dataStream = (RandomStreamWrapper)Storage.OpenStream("binary_file"))
                {
                    byte[] bytes = new byte[maxBinaryShowing];
                    int size = 0;
                    dataStream.Read(bytes, ref size);
                    if (size > 0)
                    {
                        StringBuilder builder = new StringBuilder();
                        int count = size;
                        for (int i = 0; i < count; i++)
                        {
                            builder.Append(bytes[i].ToString("X2"));
                            builder.Append(" ");
                        }
                        if (dataStream.Size > bytes.Length)
                        {
                            builder.Append("...");
                        }
                        data = builder.ToString();
                    }
                }
            }
            catch (NotSupportedNativeException) { }
            catch (NotFoundException) { }
        }

        /// <summary>
        /// Only these four types are shown as hex; string, DWORD and QWORD values keep the val_data
        /// text.
        /// </summary>
        public bool IsBinary
        {
            get
            {
                return (type == RegValueType.REG_BINARY || type == RegValueType.REG_FULL_RESOURCE_DESCRIPTOR ||
                   type == RegValueType.REG_RESOURCE_LIST || type == RegValueType.REG_RESOURCE_REQUIREMENTS_LIST);
            }
        }

        /// <summary>
        /// Holds either the val_data text or, for binary types once the bag has been filled, the
        /// hex form.
        /// </summary>
        public string TextInfo
        {
            get { return data; }
        }

        public RegValueType Type { get { return type; } }
        public string VariableName { get { return varName; } }
    }
}
