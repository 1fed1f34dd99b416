/*
 * Represents an NTFS attribute as a node whose behaviour hinges on whether its storage type starts
 * with "NTFS/Attribute/Binary". The constructor stores that test in pluginProsessingEnable, and
 * the icon, container flag, IsBinary, detection state and both type lists branch on it: binary
 * attributes defer to DetectingFileNode, while the rest report as detected, give no numeric types
 * and a single localized "Attribute" text type. Boolean property values are turned into localized
 * text before the base class builds the property spec. One static sorting value creator is shared
 * by every instance for grid sorting.
 */
using System;
using System.Collections.Generic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using System.Drawing;
using System.Security.AccessControl;
using P2CModel.Parsers;
using UtilsLib.PropertyUtils;
using P2CModel.Utils;

namespace P2CModel.Nodes.Storage.NTFS
{
     [NodeType("NTFS")]
	[NodeType("FS")]
	public class NTFSAttributeNode : DetectingFileNode, IGridNode
	{
		#region Class NTFSAttributeNodeGenerator

        /// <summary>
        /// Lets the storage layer create attribute nodes for storage types registered under the
        /// NTFS and FS node types.
        /// </summary>
        public class NTFSAttributeNodeGenerator : IStorageNodeGenerator
		{
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
                return new NTFSAttributeNode(parent, storage);
			}
		}

		#endregion Class NTFSFileNodeGenerator
		public NTFSAttributeNode(INode parent, StorageWrapper storage)
			: base(parent, storage) 
        {
            // StartsWith matches the plain binary type and every longer one, such as the Main and
            // FileSlack types listed in Names, so all of them get plugin processing, icon and
            // container behaviour.
            pluginProsessingEnable = storageType.StartsWith("NTFS/Attribute/Binary");
        }

        /// <summary>
        /// можно ли ее использовать при подсчете размера открытого ноуда
        /// </summary>
        public override bool CanBeCounted
        {
            // Attribute nodes are always left out when the size of an opened node is totalled.
            get { return false; }
        }

        public override Color Color
        {
            get 
            {
                // на данный момент не должно попасть, т.к. вызывается swtich в Color для грида
                return Model.Model.MainModel.Config.DefaultItemColor;
            }
        }

        public bool IsADS
        {
            // An exact match, so the Main and FileSlack binary types give false here even though
            // they share the prefix.
            get { return storageType == "NTFS/Attribute/Binary"; }
        }

        public bool IsMain
        {
            get { return storageType == "NTFS/Attribute/Binary/Main"; }
        }


      
        public override string URLforVFSDetected
        {
 	        get 
            {
                // Only the plain binary attribute uses its own detection URL; every other
                // attribute, Main included, reports the parent's URL, so detection for it is
                // addressed by the owning file.
                if (IsADS)
                    return base.URLforVFSDetected;  
                else
                    return Parent.URL;
            }
        }


        protected override bool CanBeCleaned
        {
            get
            {
                // Attribute nodes always report that they cannot be cleaned.
                return false;
            }
        }

        public override string IconName
        {
            get
            {
                // Binary attributes get a distinct icon from the other attribute types.
                if (pluginProsessingEnable)
                    return "ntfsattributebinary";
                else
                    return "ntfsattribute";
            }
        }

        /// <summary>
        /// Есть ли контейнер внутри(object)
        /// </summary>
        public bool IsBinary
        {
            get
            {
                return pluginProsessingEnable;
            }
        }

        public override bool IsContainer
        {
            get
            {
                return pluginProsessingEnable;
            }
        }

        #region Overried methods send by NTFS Plugin

        internal override string PropertyResourcePrefics
        {
            get { return "Properties.NTFS."; }
        }

        internal override string DefaultPropertyCategory
        {
            get { return resourceManager.GetHeader("Properties.Category.NTFS"); }
        }

        #endregion

        public override bool IsDetected
        {
            get
            {
                // Non-binary attributes have nothing for detection to work on, so they report
                // detected without asking the base class.
                if (!pluginProsessingEnable)
                    return true;
                return base.IsDetected;
            }
        }

        public override IEnumerable<int> Types
        {
            get
            {
                if (pluginProsessingEnable)
                    return base.Types;
                else
                    return new int[0];
            }
        }

        public override IEnumerable<string> StrTypes
        {
            get
            {
                if (pluginProsessingEnable)
                    return base.StrTypes;
                else
                    return new string[] { resourceManager.GetHeader("Nodes.FileType.Attribute") };
            }
        }

        protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            object value = val;
            // Booleans are replaced by the localized "True" or "False" header text, e.g. true
            // becomes resourceManager.GetHeader("True"); every other value passes to the base
            // unchanged.
            if (val is bool)
            {
                if ((bool)val)
                    value = resourceManager.GetHeader("True");
                else
                    value = resourceManager.GetHeader("False");
            }
            return base.CreatePropertySpec(propertyName, category, value);
        }
        public override bool NeedExtensionCheck()
        {
            // Attribute nodes never take part in the file-extension check.
            return false;
        }

        /// <summary>
        /// Static, so one creator serves every attribute node; it is given this type so it can
        /// build sorting values for it.
        /// </summary>
        static NTFSSoringValueCreator soringValueCreator = new NTFSSoringValueCreator(typeof(NTFSAttributeNode));
        public ISortingValueCreator SortingValueCreator
        {
            get { return soringValueCreator; }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            // No extra property columns are offered for the grid; callers receive null, not an
            // empty sequence.
            get { return null; }
        }


    }
}
