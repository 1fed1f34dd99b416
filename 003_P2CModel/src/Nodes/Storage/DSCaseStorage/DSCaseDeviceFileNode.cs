/*
 * Models a DSCase device file whose icon can come from one of its streams. During stream
 * processing, an "icon_stream_type" stream records a DSCase icon name, and every other stream goes
 * to the base handler. IconName uses that recorded name only when base detection reports
 * "unknown", falling back to "DSCase.Binary".
 */
using System;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.DSCaseStorage
{
    [NodeType("DSCaseStorage")]
    [NodeType("FS")]
    public class DSCaseDeviceFileNode : DetectingFileNode
    {
        private string iconName;

        public DSCaseDeviceFileNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        internal override string DefaultPropertyCategory
        {
            get { return resourceManager.GetHeader("Properties.Category.DSDevice"); }
        }

        public override string IconName
        {
            get
            {
                // The comparison is culture-sensitive because no comparison type is given. A
                // result of 0 means the base icon is exactly "unknown".
                if (string.Compare(base.IconName, "unknown") == 0)
                {
                    return iconName ?? "DSCase.Binary";
                }
                else
                    return base.IconName;
            }
        }

        protected override void ProcessStream(IStreamValue stream)
        {
            if (stream.Name == "icon_stream_type")
            {
                // The value is cast to string and parsed, so "3" becomes 3. A null string gives 0,
                // non-numeric text throws FormatException, and a non-string value throws
                // InvalidCastException.
                var type = Convert.ToInt32((string)stream.Value);
                iconName = "DSCase." + Names.GetIconName(type);
            }
            else
                base.ProcessStream(stream);
        }

        public class DSCaseDeviceFileNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new DSCaseDeviceFileNode(parent, storage);
            }
        }
    }
}
