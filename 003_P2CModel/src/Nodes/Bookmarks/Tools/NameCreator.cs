using System.Text;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;
using static dorlafen.Interfaces.CaseDB.Bookmark;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.Nodes.Types;
using P2CModel.Model;
using UtilsLib.Generic;

namespace P2CModel.Nodes.Bookmarks.Tools
{
    internal static class NameCreator
    {
        public static string SourceName(INode node)
        {
            // Stays empty for any node that is neither a storage node nor a mount point, so the
            // label then starts with ": ".
            string nameSource = string.Empty; 
            if (node is StorageNode)
                nameSource = Model.Model.MainModel.ResourceManager.GetHeader("Bookmark.SourceStorageNode");
            else if (node is MountPointNode) nameSource = Model.Model.MainModel.ResourceManager.GetHeader("Bookmark.SourceMountPoint");
            return $"{nameSource}: {node.NamePath}";
        }

        public static BookmarkDataType DataType(INode dataNode)
        {
            // An explicit "Bookmarkable" node-type value wins over every type test below and is
            // cast straight to BookmarkDataType.
            object value = NodeTypeAttribute.FindNodeTypeData(dataNode, "Bookmarkable");
            if (value != null)
                return (BookmarkDataType)value;
            if (dataNode is StorageFileNode || dataNode is IndexResultNode || dataNode is ReportResultsNode)
                return BookmarkDataType.File;
            // Folders also tagged "BrowserRoot" are not treated as plain folders and fall through
            // to the later checks.
            if (dataNode is StorageFolderNode && NodeTypeAttribute.ContainsNodeType(dataNode, "BrowserRoot") == false)
                return BookmarkDataType.Folder;
            if (dataNode is NEMX_FolderNode)
                return BookmarkDataType.NEMX_Folder;
            if (dataNode is NEMX_MessageNode)
                return BookmarkDataType.NEMX_Message;
            // Attachments are reported as Folder, not as an NEMX-specific type.
            if (dataNode is NEMX_AttachmentNode)
                return BookmarkDataType.Folder;
            return BookmarkDataType.Unknown;
        }


        /// <summary>
        /// The selection is not consulted; after the same "Bookmarkable" check this gives the same
        /// result as the single-node overload.
        /// </summary>
        public static BookmarkDataType DataType(INode dataNode, INodeCollection selectedNodes)
        {
            object value = NodeTypeAttribute.FindNodeTypeData(dataNode, "Bookmarkable");
            if (value != null)
                return (BookmarkDataType)value;
            return DataType(dataNode);
        }

        public static string NameMultiple(INodeCollection nodes)
        {
            // Assumes at least one node and takes the parent of the first one only, e.g. parent
            // "Inbox" with 3 nodes gives "Inbox (3 items)".
            return $"{nodes[0].Parent.Name} ({nodes.Count} items)";
        }

        public static string UrlMultiple(INodeCollection nodes)
        {
            StringBuilder res = new StringBuilder();
            ObjectRef<string> url;
            foreach (INode node in nodes)
            {
                url = new ObjectRef<string>(node.URL);
                // Listeners may replace the URL through the ref wrapper before it is written, so
                // the output can differ from node.URL.
                Model.Model.MainModel.OnGetNodeUrl(node, url);
                res.AppendLine((string)url);
            }
            return res.ToString();
        }

        public static string NodesToOneURL(INode parent, INodeCollection nodes)
        {
            StringBuilder url = new StringBuilder();
            url.AppendFormat("{0}?", parent.URL);
            int i = 0;
            foreach (INode node in nodes)
            {
                string nodeUrl = node.URL;
                // Only the last path segment of each child URL is kept, numbered from item0.
                url.AppendFormat("item{0}={1}&", i++, nodeUrl.Substring(nodeUrl.LastIndexOf('/') + 1));
            }
            // Drops the trailing '&', or the '?' when there are no nodes, e.g.
            // "p?item0=a&item1=b".
            url.Remove(url.Length - 1, 1);
            return url.ToString();
        }
    }
}
