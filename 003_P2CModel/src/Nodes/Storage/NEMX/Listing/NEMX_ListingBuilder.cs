/*
 * Builds a tab-separated text listing of MD5 hashes for the nodes it is given. The constructor
 * reads each node, then appends one line per attachment: name, tab, hash and CRLF. A message
 * contributes lines for its direct attachments, plus one line per attached message that carries
 * the localized attached-email type label instead of a hash. A null collection, or nodes of
 * neither type, add nothing, and ToString returns the accumulated text.
 */
using System;
using System.Text;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Resources;
using P2CModel.Model;

namespace P2CModel.Nodes.Storage.NEMX.Listing
{
    public class NEMX_ListingBuilder
    {
        public StringBuilder result;

        public NEMX_ListingBuilder(INodeCollection messagesForListing)
        {
            result = new StringBuilder();
            if (messagesForListing != null)
            {
                foreach (INode node in messagesForListing)
                {
                    // Read is called on every node before its type is tested, whatever that type
                    // turns out to be.
                    node.Read();

                    if (node is NEMX_MessageNode)
                    {
                        result.Append(GetMd5ForAttachments((NEMX_MessageNode)node));
                    }
                    if (node is NEMX_AttachmentNode)
                    {
                        result.Append(GetMd5ForAttachment((NEMX_AttachmentNode)node));
                    }
                }
            }
        }

        public override string ToString()
        {
            return result.ToString();
        }

        private string GetMd5ForAttachment(NEMX_AttachmentNode attachmentNode)
        {
            var result = new StringBuilder();
            string md5 = attachmentNode.GetMd5();
            result.Append(attachmentNode.Name);
            result.Append("\t");
            result.Append(md5);
            result.Append("\r\n");
            return result.ToString();
        }

        /// <summary>
        /// Attached messages are listed by name only and are not descended into, so their own
        /// attachments do not appear. A message with attachment a.txt and attached message Re
        /// produces "a.txt", tab, hash, then "Re", tab, type label.
        /// </summary>
        private string GetMd5ForAttachments(NEMX_MessageNode messageNode)
        {
            var result = new StringBuilder();
            if (messageNode.Attachments != null)
            {
                foreach (NEMX_AttachmentNode item in messageNode.Attachments.Nodes)
                {
                    result.Append(GetMd5ForAttachment(item));
                }
            }

            if (messageNode.AttachedMessages != null)
            {
                foreach (NEMX_MessageNode item in messageNode.AttachedMessages)
                {
                    result.Append(item.Name);
                    result.Append("\t");
                    result.Append(P2CModel.Model.Model.MainModel.ResourceManager.GetHeader("AttachedEmailListNode.Type"));
                    result.Append("\r\n");
                }
            }
            return result.ToString();
        }
    }      
}
