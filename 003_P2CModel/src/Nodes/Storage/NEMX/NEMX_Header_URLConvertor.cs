/*
 * Maps a header node to the "rfc" page of its parent message. For a search parameter, the URL is
 * the message URL plus "?page=rfc" and node becomes the message. Otherwise it is built on the
 * message's parent URL with item=<message URLName>, and node becomes that parent. The parent cast
 * throws if the header does not sit under a message.
 */
using System;
using P2CModel.NodesLogic;


namespace P2CModel.Nodes.Storage.NEMX
{
	internal class NEMX_Header_URLConvertor : IURLConvertor
	{
		#region IURLConvertor Members

		public Type[] NodeTypes
		{
			get
			{
				return
					new Type[] {
						typeof(NEMX_HeaderNode)};
			}
		}

		public void Convert(ref string URL, ref INode node, IURLConvertorParameter param)
		{
			NEMX_HeaderNode headn = (NEMX_HeaderNode)node;
            NEMX_MessageNode messagenode = (NEMX_MessageNode)headn.Parent;

			if (param is Search_URLParameter)
			{
				URL =
						string.Format("{0}?page=rfc",
							messagenode.URL);
				node = messagenode;
				return;
			}

			URL =
						string.Format("{0}?item={1}&page=rfc",
							messagenode.Parent.URL,
							messagenode.URLName);
			node = messagenode.Parent;

			return;
		}

		#endregion
	}
}
