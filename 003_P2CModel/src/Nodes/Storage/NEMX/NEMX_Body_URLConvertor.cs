/*
 * Rewrites a body node's URL so it points at its message's page for that format: HTML maps to
 * rawhtml, RTF to rtf, and anything else to text. The node must sit under a NEMX_BodiesNode under
 * a NEMX_MessageNode, or the casts throw.
 */
using System;
using P2CModel.NodesLogic;


namespace P2CModel.Nodes.Storage.NEMX
{
    public class NEMX_Body_URLConvertor : IURLConvertor
    {
        public Type[] NodeTypes { get { return new Type[] { typeof(NEMX_BodyNode) }; } }

        public void Convert(ref string URL, ref INode node, IURLConvertorParameter param)
        {
            NEMX_BodyNode bodyNode = (NEMX_BodyNode)node;
            NEMX_BodiesNode bodiesNode = (NEMX_BodiesNode)bodyNode.Parent;
            NEMX_MessageNode messageNode = (NEMX_MessageNode)bodiesNode.Parent;

            string bodyPage = "text";
            if (bodyNode.BodyType == BodyType.HTML)
                bodyPage = "rawhtml";
            else if (bodyNode.BodyType == BodyType.RTF)
                bodyPage = "rtf";

            // For search parameters, the target is the message itself. Otherwise it is the
            // message's parent with the message passed as item; for example, an HTML body becomes
            // parentURL?item=name&page=rawhtml and the node becomes the parent.
            if (param is P2CModel.Nodes.Storage.Search_URLParameter)
            {
                URL = string.Format("{0}?page={1}", messageNode.URL, bodyPage);
                node = messageNode;
            }
            else
            {
                URL = string.Format("{0}?item={1}&page={2}", messageNode.Parent.URL, messageNode.URLName, bodyPage);
                node = messageNode.Parent;
            }
        }
    }
}
