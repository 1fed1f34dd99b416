/*
 * Turns an attachment node's link into a URL on its owning message page. It walks up attachment,
 * attachments container, then message; each cast throws InvalidCastException if the tree has
 * another shape. With message URL "M" and attachment URLName "a", a search link becomes
 * "M?page=attach&att=a" with node replaced by the message.
 */
using System;
using P2CModel.NodesLogic;


namespace P2CModel.Nodes.Storage.NEMX
{
	internal class NEMX_Attachment_URLConvertor : IURLConvertor
	{
		#region IURLConvertor Members

		public Type[] NodeTypes
		{
			get
			{
				return
					new Type[] {
						typeof(NEMX_AttachmentNode)
					};
			}
		}

		public void Convert(ref string URL, ref INode node, IURLConvertorParameter param)
		{
			NEMX_AttachmentNode attachn = (NEMX_AttachmentNode)node;
			NEMX_AttachmentsNode atatn = (NEMX_AttachmentsNode)attachn.Parent;
            NEMX_MessageNode messagenode = (NEMX_MessageNode)atatn.Parent;

			if (param is Search_URLParameter)
			{
				URL = 
						string.Format("{0}?page=attach&att={1}",
							messagenode.URL,
							attachn.URLName);
				node = messagenode;
				return;
			}

			// Outside search, the link targets the message's parent listing and names the message
			// via item=, and node becomes that parent.
			URL = 
						string.Format("{0}?item={1}&page=attach&att={2}",
							messagenode.Parent.URL,
							messagenode.URLName,
							attachn.URLName);
			node = messagenode.Parent;


		}

		#endregion
	}
}
