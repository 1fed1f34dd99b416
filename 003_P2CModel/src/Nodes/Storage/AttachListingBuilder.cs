/*
 * Builds a text listing from a node collection, one line per storage node in collection order. The
 * listing is made once in the constructor, and ToString returns it. A null collection gives an
 * empty string.
 */
using System;
using System.Linq;
using System.Text;

using UtilsLib.Generic;
using P2CModel.Nodes.Storage.NTFS;
using P2CModel.Nodes.Storage.FAT;
using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;
using Enc = System.Text.Encoding;
using Env = System.Environment;
using P2CModel.Model;
namespace P2CModel.Nodes.Storage
{
    public class AttachListingBuilder
    {
        public AttachListingBuilder(INodeCollection nodesForListing)
        {
            if (nodesForListing != null)
            {
                foreach (INode currentNode in nodesForListing)
                {
                    // Read is called on every node, including non-storage ones, before the type
                    // test.
                    currentNode.Read();
                    if (currentNode is StorageNode)
                    {
                        result.Append(GetMD5ForNode((StorageNode)currentNode));
                    }
                }
            }
        }

        private string GetMD5ForNode(StorageNode node)
        {
            StringBuilder result = new StringBuilder();

            // Each line is the name, a tab, the MD5 and CRLF, for example "a.db", a tab, the hash,
            // then "\r\n".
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

        /// <summary>
        /// This field initializer runs before the constructor body, so result already exists when
        /// the constructor appends to it.
        /// </summary>
        StringBuilder result = new StringBuilder();
	}
}
