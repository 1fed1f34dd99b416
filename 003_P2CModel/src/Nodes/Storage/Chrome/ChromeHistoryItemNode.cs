/*
 * Models one Chrome history entry as a leaf node whose icon can come from the entry's own data.
 * ProcessStream, called by the base StorageNode for each named stream, handles two names itself.
 * "icon" bytes are handed to the main model's native image store, and "text_info" is kept for
 * TextInfo. Other names go to the base.
 */
#define USE_TRACE
using dorlafen;
using P2CModel.NativeWrappers;
using System;
using System.Linq;

using System.IO;
using P2CModel.Model;
using System.Diagnostics;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chrome
{
    [NodeType("Item"), NodeType("Chrome")]
    public class ChromeHistoryItemNode : NodesLogic.StorageNode, NodesLogic.ITextInfoNode
    {
        /// <summary>
        /// The default icon, replaced only when an "icon" stream yields a newly added image with a
        /// non-empty name.
        /// </summary>
        string iconName = "url_icon";
        string info = "";

        public ChromeHistoryItemNode(NodesLogic.INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        internal override string PropertyResourcePrefics
        {
            get { return "Properties.Chrome."; }
        }

        internal override string DefaultPropertyCategory 
        {
            get { return NodesLogic.BaseContainerNode.resourceManager.GetHeader(
                "Properties.Category.ChromeHistory"); } 
        }

        public override bool IsContainer
        {
            get { return false; }
        }

        public override string IconName
        {
            get { return iconName; }
        }

        public override bool CanBeIndexed { get { return false; } }

        protected override void ProcessStream(IStreamValue stream)
        {
            switch (stream.Name)
            {
                case "icon":
                    {
                        // A null value, or one that is not a MemoryStream, is skipped without
                        // error and the default icon stays.
                        MemoryStream ms = stream.Value as MemoryStream;
                        if (ms != null)
                            try
                            {
                                // This local shadows the field, so the assignment below needs
                                // this.iconName.
                                string iconName = null;
                                bool newIcon = false;
                                var bytes = ms.ToArray();
                                // The model reports the image name and whether the image was newly
                                // added through the ref arguments. Only a new image with a name is
                                // adopted.
                                P2CModel.Model.Model.MainModel.OnAddNativeImage(bytes, null, ref iconName, ref newIcon);
                                if (newIcon && iconName != null && iconName.Length > 0)
                                    this.iconName = iconName;
                            }
                            catch (Exception ex) { Trace.WriteLine(ex); }
                    }
                    // An exception from reading or registering the bytes is written to Trace and
                    // swallowed, so ProcessStream returns normally.
                    break;
                case "text_info":
                    info = (string)stream.Value;
                    break;
                default:
                    base.ProcessStream(stream);
                    break;
            }
        }

        public String TextInfo 
        { 
            get { return info; } 
        }

        public class ChromeHistoryItemNodeGenerator : IStorageNodeGenerator
        {
            public NodesLogic.StorageNode CreateNode(NodesLogic.INode parent, StorageWrapper storage)
            {
                return new ChromeHistoryItemNode(parent, storage);
            }
        }

    }
}
