/*
 * Represents a file on an EXT file system as a node that detects content through
 * DetectingFileNode. The file_attributes value gets special handling. CreatePropertySpec yields
 * nothing for it, CreatePropertySpecArray expands the uint through AttributesParser into several
 * property specs, and ProcessStream keeps the raw value in attr. Every other property and stream
 * goes to the base class. Grid sorting uses one creator shared by all instances, and no column
 * names are supplied.
 */
using System.Collections.Generic;
using System.Linq;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes.Storage.EXT
{
    [NodeType(NodeTypeAttribute.Types.EXT)]
    [NodeType(NodeTypeAttribute.Types.FS)]
    public class EXTFileNode : DetectingFileNode, IGridNode
    {
        public class EXTFileNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage) { return new EXTFileNode(parent, storage); }
        }

        public EXTFileNode(INode parent, StorageWrapper storage) : base(parent, storage) { }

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
                return BaseContainerNode.resourceManager.GetHeader("Properties.Category.EXT");
            }
        }

        protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            if (propertyName == "file_attributes")
            {

                // The raw attribute word gets no single spec here, because its entries come from
                // the expansion in CreatePropertySpecArray.
                return null;
            }
            return base.CreatePropertySpec(propertyName, category, val);
            
        }
        /// <summary>
        /// Holds the most recent attribute word, written by whichever of ProcessStream or
        /// CreatePropertySpecArray ran last.
        /// </summary>
        uint attr;
        protected override void ProcessStream(IStreamValue stream)
        {
            if (stream.Name == "file_attributes")
            {
                // The stream value has to be a boxed uint, and a boxed int would throw
                // InvalidCastException.
                attr = (uint)stream.Value;
            }
            else
            {
                base.ProcessStream(stream);
            }
        }

        protected override PropertySpec[] CreatePropertySpecArray(string propertyName, string category, object valu)
        {
            if (propertyName == "file_attributes")
            {
                uint val = (uint)valu;
                attr = val;
                // One uint becomes an array of specs, one for each entry that AttributesParser
                // adds to its bag.
                return AttributesParser.AddToPropertyBag(val).ToArray();
            }

            return base.CreatePropertySpecArray(propertyName, category, valu);
        }

        /// <summary>
        /// One creator is built with EXTFileNode's type and shared by every EXT file node.
        /// </summary>
        private static GenSortingValueCreator<EXTFolderNode> soringValueCreator = new GenSortingValueCreator<EXTFolderNode>(typeof(EXTFileNode));

        #region IGridNode members

        public ISortingValueCreator SortingValueCreator
        {
            get
            {
                return soringValueCreator;
            }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            get
            {
                // No column list is given for file nodes.
                return null;
            }
        }

        #endregion
    }
}
