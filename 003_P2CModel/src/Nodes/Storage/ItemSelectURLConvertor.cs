/*
 * Rewrites the URLs of item-like nodes so they point at the parent with an item query. These nodes
 * include registry values, chat message records, NEMX message, appointment, contact and task
 * records, and browser history entries. NodeTypes lists the node types the converter serves.
 * Convert leaves search URLs and URLs that already carry ? or & untouched; otherwise it replaces
 * both the URL and the node reference with the parent's.
 */
using System;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage.NTFS;
using P2CModel.Nodes.Storage.Registry;
using P2CModel.Nodes.Storage.IECache;
using P2CModel.Nodes.Storage.Firefox;
using P2CModel.Nodes.Storage.Chrome;
using P2CModel.Nodes.Storage.Chat.Yahoo;
using P2CModel.Nodes.Storage.Chat.ICQ;
using P2CModel.Nodes.Storage.Chat.ICQold;
using P2CModel.Nodes.Storage.Chat.Skype;
using P2CModel.Nodes.Storage.Chat.Trillian;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.Nodes.Storage.NEMX.Calendar;
using P2CModel.Nodes.Storage.NEMX.Contacts;
using P2CModel.Nodes.Storage.NEMX.Task;
using P2CModel.Nodes.Storage.Chat.Hello;


namespace P2CModel.Nodes.Storage
{
    public class ItemSelectURLConvertor : IURLConvertor
    {
        public Type[] NodeTypes
        {
            get
            {
                // A new array is built on every read of the property.
                return new Type[]{
                    typeof(RegistryValueNode),

                    // Chat Messages
                    typeof(Hello_ThumbnailNode),
                    typeof(Yahoo_MessageNode),
                    typeof(ICQ_MessageNode),
                    typeof(ICQold_MessageNode),
                    typeof(Skype_MessageNode),
                    typeof(Skype_IPAddressesRecordNode),
                    typeof(Hello_MessageNode), 
                    typeof(Trillian_MessageNode),

                    // NeMx 
                    typeof(NEMX_MessageNode),

                    // NeMx Calendar
                    typeof(NEMX_AppointmentNode),
                    
                    // NeMx Contacts
                    typeof(NEMX_ContactRecordNode),

                    // NeMx Task
                    typeof(NEMX_TaskNode),

                    // IECache Timeline
                    typeof(IECacheRecordNode),

                    // FireFox
                    typeof(FirefoxPlacesRecordNode),

                    // Chrome
                    typeof(ChromeHistoryItemNode),
                    typeof(ChromeKeywordsItemNode),
                    typeof(ChromeAutofillItemsItemNode)
                };
            }
        }

        public void Convert(ref String URL, ref INode node, IURLConvertorParameter param)
        {
            if (param is Search_URLParameter)
                return;

            // Any ? or & means the URL already has a query, which also keeps a second call from
            // nesting another item parameter.
            if (URL.Contains("?") || URL.Contains("&"))
                return;

            // For example, a node named msg5 under a parent at /chat/log yields
            // /chat/log?item=msg5, and the caller's node reference then points to the parent.
            URL = String.Format("{0}?item={1}", node.Parent.URL, node.URLName);
            node = node.Parent;
        }
    }
}
