/*
 * Builds the URL for one recipient node by walking three parents: the recipient's container, whose
 * URLName becomes rectype, then another recipients container, then the message. For a search
 * parameter, with message URL "M", container name "to" and recipient "r", the result is
 * "M?rectype=to&recid=r" and node becomes the message. Otherwise the parent listing URL gains
 * item=<message URLName> and node becomes that listing.
 */
using System;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.NEMX
{
	internal class NEMX_Recipient_URLConvertor : IURLConvertor
	{
		#region IURLConvertor Members

		public Type[] NodeTypes
		{
			get
			{
				return new Type[] { typeof(NEMX_RecipientNode) };
			}
		}

		public void Convert(ref string URL, ref INode node, IURLConvertorParameter param)
		{
			NEMX_RecipientNode recipientn = (NEMX_RecipientNode)node;
            NEMX_RecipientsNode recipientsn = (NEMX_RecipientsNode)recipientn.Parent;
			NEMX_RecipientsNode recsn = (NEMX_RecipientsNode)recipientsn.Parent;
			NEMX_MessageNode messagenode = (NEMX_MessageNode)recsn.Parent;

			if (param is Search_URLParameter)
			{
				URL = 
						string.Format("{0}?rectype={1}&recid={2}",
							messagenode.URL,
							recipientsn.URLName,
							recipientn.URLName);
				node = messagenode;
				return;
			}

			URL = 
						string.Format("{0}?item={1}&rectype={2}&recid={3}",
							messagenode.Parent.URL,
							messagenode.URLName,
							recipientsn.URLName,
							recipientn.URLName);
			node = messagenode.Parent;
		}

		#endregion
	}
}
