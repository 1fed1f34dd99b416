using System;
using System.Linq;
using System.Text;

using UtilsLib.Generic;
using UtilsLib.Generic.HashCalc;
using UtilsLib.Generic.HashCalc.Results;
using P2CModel.Nodes.Storage.NTFS;
using P2CModel.Nodes.Storage.FAT;
using P2CModel.Nodes.Storage.FAT.Temp;
using P2CModel.Nodes.Storage.FAT.Data;
using P2CModel.Nodes.Storage.NTFS.Temp;
using P2CModel.Nodes.Storage.NTFS.Data;
using P2CModel.NodesLogic;
using P2CModel.Settings;
using UtilsLib.PropertyUtils;
using UtilsLib.Properties;
using Enc = System.Text.Encoding;
using Env = System.Environment;
using P2CModel.Model;
using Be = P2CModel.NativeWrappers.BackingExceptions;
namespace P2CModel.Nodes.Storage
{
    /// <summary>
    /// Builds a text listing of the given nodes with their MD5 checksums; a null collection gives
    /// an empty listing.
    /// </summary>
    public class AttachListingBuilder
    {
        public AttachListingBuilder(INodeCollection nodesForListing)
        {
            if (nodesForListing != null)
            {
                foreach (INode currentNode in nodesForListing)
                {
                    // Each node is read before hashing; nodes that are not storage nodes are read
                    // but left out of the listing.
                    currentNode.Read();
                    if (currentNode is StorageNode)
                    {
                        result.Append(GetMD5ForNode((StorageNode)currentNode));
                    }
                }
            }
        }

        /// <summary>
        /// Produces one line per node, for example "mail.pst", a tab, the checksum, then CR LF.
        /// </summary>
        private string GetMD5ForNode(StorageNode node)
        {
            StringBuilder result = new StringBuilder();

            String md5 = node.GetMd5();

            result.Append(node.Name);
            result.Append("\t");
            result.Append(md5);
            result.Append("\r\n");
            
            return result.ToString();
        }


        public override string ToString()
        {
            return result.ToString();
        }

        StringBuilder result = new StringBuilder();
	}
}
