/*
 * Represents one MSN chat message and fills its sender, text and time from the storage streams,
 * exposing them through IChatMessageNode. ProcessStream handles only three stream names and passes
 * the rest to the base class, so any other value, such as "to", is handled there.
 */
using System;
using System.Linq;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chat.MSN
{
    [NodeType("CHAT")]
    [NodeType("ContainsNoBinaryData")]
    public class MSN_MessageNode : StorageNode, IChatMessageNode
   {
       /// <summary>
       /// Stays null if no "message text" stream is processed.
       /// </summary>
       String text;
       DateTime time;

       public class MSN_MessageNodeGenerator : IStorageNodeGenerator
       {
           public StorageNode CreateNode(INode parent, StorageWrapper storage)
           {
               return new MSN_MessageNode(parent, storage);
           }
       }

       public MSN_MessageNode(INode parent, StorageWrapper storage)
           : base(parent, storage)
        {
        }

       /// <summary>
       /// Message nodes are excluded from indexing.
       /// </summary>
       public override bool CanBeIndexed
       {
           get
           {
               return false;
           }
       }

       public override string IconName
       {
           get
           {
               return "chat_message";
           }
       }

       internal override string PropertyResourcePrefics
       {
           get
           {
               return "Properties.MSN.";
           }
       }

       protected override void ProcessStream(IStreamValue stream)
       {
           switch (stream.Name)
           {
               case "message text":
                   text = (String)stream.Value;
                   // Once this stream is seen, MessageText never returns null, so its readers need
                   // no null check.
                   if (text == null) text = "";
                   break;
               case "from":
                   // The sender goes into the inherited name member, which NickName returns.
                   name = (String)stream.Value;
                   break;
               case "time":
                   // The value is converted through DateTimeCaster before the DateTime cast. If no
                   // such stream arrives, time keeps default(DateTime), which is
                   // DateTime.MinValue.
                   time = (DateTime)(DateTimeCaster)stream.Value;
                   break;
               default:
                   base.ProcessStream(stream);
                   break;
           }
       }

       #region IChatMessageNode Members

       public DateTime TimeStamp
       {
           get { return time; }
       }

       public string MessageText
       {
           get { return text; }
       }

       public string NickName
       {
           get { return name; }
       }

       /// <summary>
       /// Messages from this source are never marked as system messages.
       /// </summary>
       public bool IsSystem
       {
           get { return false; }
       }

       #endregion
    }
}
