/*
 * Folder of Hello thumbnails shown as a grid of ten columns, whose headers are looked up once per
 * type under "Properties.Hello.thumbnail_". Each Hello_ThumbnailNode uses that same prefix for its
 * properties. The folder is tagged "Acquirable" and built by a nested generator.
 */
using System.Collections.Generic;
using System.Resources;
using P2CModel.Nodes.Storage.Chat.Hello;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chat.Hello
{
    [NodeType("Acquirable")]
    public class Hello_ThumbnailsNode : StorageFolderNode, IGridNode
    {
        private static string[] propertiesNames;
        private static List<string> propertiesColumnsNames; 

        public Hello_ThumbnailsNode(INode parent, NativeWrappers.StorageWrapper storage)
            : base(parent, storage)
        {
        }

        static Hello_ThumbnailsNode()
        {
            // Column order follows this array, and "message time" keeps its space, so its key is
            // "Properties.Hello.thumbnail_message time".
            propertiesNames = new string[] { "sender", "recipient", "message time", 
                         "path", "file_size", "md5", "incoming", "width", "height", "body_length" };
            propertiesColumnsNames = new List<string>();
            foreach (var item in propertiesNames)
            {
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.Hello.thumbnail_" + item));
            }
        }
        public override string IconName
        {
            get { return "thumbnails"; }
        }

        public class Hello_ThumbnailsNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, NativeWrappers.StorageWrapper storage)
            {
                return new Hello_ThumbnailsNode(parent, storage);
            }
        }
        /// <summary>
        /// Overrides the base list with a single empty string.
        /// </summary>
        public override IEnumerable<string> StrTypes { get { return new[] { "" }; } }
        /// <summary>
        /// Null, so the thumbnail grid has no sorting value creator.
        /// </summary>
        public ISortingValueCreator SortingValueCreator { get { return null; } }
        public IEnumerable<string> PropertiesColumnsNames { get { return propertiesColumnsNames; } }
    }

}
