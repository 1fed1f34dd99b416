/*
 * Models an attachment storage inside an NEMX message tree, building on DetectingFileNode. A
 * nested generator builds the node from a parent and a StorageWrapper. While streams are
 * processed, a "no_content" stream is kept as a local flag and exposed through NoContent; every
 * other stream goes to the base handling. When properties are created, the numeric attach_method
 * value is replaced by a localized label. The node's reader reads child nodes through the base and
 * then marks the message node two levels up as a container if any children were found.
 */
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

using UtilsLib;
using UtilsLib.PropertyUtils;


namespace P2CModel.Nodes.Storage.NEMX
{
    [NodeType("NEMX"),
    NodeType("Acquirable")]
    public class NEMX_AttachmentNode : DetectingFileNode
    {
        /// <summary>
        /// Set only by the "no_content" stream, so it stays false when that stream never appears.
        /// </summary>
        private bool noContent = false;

        /// <summary>
        /// Factory for this node type; each CreateNode call returns a new node bound to the given
        /// parent and storage.
        /// </summary>
        public class NEMX_AttachmentNodeGenerator : IStorageNodeGenerator
        {
            #region Implementation of IStorageNodeGenerator

            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new NEMX_AttachmentNode(parent, storage);
            }

            #endregion
        }

        public NEMX_AttachmentNode(INode parent, StorageWrapper storage) 
            : base(parent, storage)
        {}

        #region Overrided methods

        protected override IReader CreateReader()
        {
            return new NEMX_AttachmentNodeReader(this);
        }

        internal override string PropertyResourcePrefics
        {
            get { return "Properties.NEMX."; }
        }

        internal override string DefaultPropertyCategory
        {
            get { return resourceManager.GetHeader("Properties.Category.NEMX.Attachment"); }
        }

        protected override void ProcessStream(IStreamValue stream)
        {
            // The flag is consumed here and the method returns early, so base.ProcessStream never
            // receives this stream. Its Value must be a boxed bool, or the cast throws.
            if (stream.Name == "no_content") 
            {
                noContent = (bool) stream.Value;
                return;
            }
            
            base.ProcessStream(stream);
        }

        protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            // Starts as the raw value, so every property except attach_method reaches the base
            // unchanged.
            var value = val;
            switch (propertyName)
            {
                case "attach_method":
                    // Unboxing requires val to be a boxed uint; any other type throws
                    // InvalidCastException.
                    var v = (uint)val;
                    switch (v)
                    {
                        case 1:
                            value = resourceManager.GetHeader("Properties.NEMX.attach_method.by_value");
                            break;
                        case 2:
                            value = resourceManager.GetHeader("Properties.NEMX.attach_method.by_reference");
                            break;
                        case 3:
                            value = resourceManager.GetHeader("Properties.NEMX.attach_method.by_reference_resolve");
                            break;
                        case 4:
                            value = resourceManager.GetHeader("Properties.NEMX.attach_method.by_reference_only");
                            break;
                        case 5:
                            value = resourceManager.GetHeader("Properties.NEMX.attach_method.embedded_message");
                            break;
                        case 6:
                            value = resourceManager.GetHeader("Properties.NEMX.attach_method.OLE");
                            break;
                        default:
                            // Codes outside 1 to 6 do not fail; for example, 7 becomes the text
                            // "Unknown(7)".
                            value = string.Format("Unknown({0})", v);
                            break;
                    }

                    break;
            }

            return base.CreatePropertySpec(propertyName, category, value);
        }

        /// <summary>
        /// Created by CreateReader for each attachment node.
        /// </summary>
        internal class NEMX_AttachmentNodeReader : DetectingFileNodeReader
        {
            public NEMX_AttachmentNodeReader(StorageNode storageNode)
                : base(storageNode)
            {}

            protected override void ReadNodes()
            {
                // Children are read first, so the count below reflects them.
                base.ReadNodes();
                // Any child under the attachment makes the grandparent message a container. The
                // count is checked under a lock on the Nodes collection. The cast assumes the
                // grandparent is an NEMX_MessageNode and throws if it is not.
                lock (node.Nodes)
                    if (node.Nodes.Count > 0)
                        ((NEMX_MessageNode) node.Parent.Parent).SetMessageAsContainer();
            }
        }


        #endregion

        /// <summary>
        /// Gets a value indicating whether the attachment has no content.
        /// </summary>
        /// <value><c>true</c> if the attachment has no content; otherwise, <c>false</c>.</value>
        public bool NoContent
        {
            get { return noContent; }    
        }
    }
}
