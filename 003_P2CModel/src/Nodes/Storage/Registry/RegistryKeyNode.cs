/*
 * Represents a registry key as a storage node whose children are loaded by its nested reader and
 * whose own metadata arrives as named streams. RegKeyNodeGenerator hands the raw column names
 * key_name, val_type and val_data to the constructor, which turns them and the hash-view names
 * into headers under the Properties.Registry. prefix. ProcessStream keeps the security record
 * offset, key hash and subkey count, and passes every other stream to the base class. After the
 * reader loads the children, it picks out the DACL and SACL children and raises
 * AddSecurityInfoEvent. The DACLNode and SACLNode getters start that read on demand.
 */
using System.Collections.Generic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using System;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes.Storage.Registry
{
    [NodeType("Registry")]
    [NodeType("RegistryKey")]
    public class RegistryKeyNode : StorageNode, IGridNode
    {
        /// <summary>
        /// Raw names of the columns used when IsHashView is set. The constructor turns them into
        /// headers for each instance.
        /// </summary>
        private static string[] propertiesHashListNames = new string[] { "key_name", "key_index", "key_hash" };
        public delegate void AddSecurityInfoDelegate(RegistryKeyNode node);
        /// <summary>
        /// Raised by the reader after it has scanned the children for DACL and SACL nodes, while it
        /// still holds the lock on the child list.
        /// </summary>
        public event AddSecurityInfoDelegate AddSecurityInfoEvent;
        private List<string> propertiesColumnsNames = new List<string>();
        private string securityKeyOffset = "";
        private string keyHash = "";
        private uint subkeysNumber;
        private RegistrySecurityNode daclNode;
        private RegistrySecurityNode saclNode;
        List<string> propertiesHashListColumnsNames = new List<string>();

        /// <summary>
        /// Both header lists are built once per node. For example, the item key_hash becomes the
        /// header stored under Properties.Registry.key_hash.
        /// </summary>
        public RegistryKeyNode(INode parent, StorageWrapper storage, List<string> _propertiesColumnsNames)
            : base(parent, storage)
        {
            foreach (string item in propertiesHashListNames)
            {
                propertiesHashListColumnsNames.Add(resourceManager.GetHeader("Properties.Registry." + item));
            }
            foreach (string item in _propertiesColumnsNames)
            {
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.Registry." + item));
            }
        }

        public class RegKeyNodeGenerator : IStorageNodeGenerator
        {
            /// <summary>
            /// Filled once by the static constructor and shared by every node this generator
            /// creates. It holds raw names, and each node localizes them.
            /// </summary>
            static List<string> propertiesColumnsNames;
            static string[] propertiesNames;

            static RegKeyNodeGenerator()
            {
                propertiesColumnsNames = new List<string>();
                propertiesNames = new string[] { "key_name", "val_type", "val_data" };
                foreach (string item in RegKeyNodeGenerator.propertiesNames)
                {
                    propertiesColumnsNames.Add(item);
                }
            }
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new RegistryKeyNode(parent, storage, propertiesColumnsNames);
            }
        }

        public override bool CanBeIndexed
        {
            get { return false; }
        }

        protected override IReader CreateReader()
        {
            return new RegistryKeyNodeReader(this);
        }
        public override string IconName
        {
            get
            {
                return "folder";
            }
        }

        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.Registry.";
            }
        }
        /// <summary>
        /// Only streams named sk_record_offset, key_hash and number_of_subkeys are kept here; any
        /// other name goes to the base class. The subkey count passes through Convert.ToUInt32,
        /// which throws on text that is not a number or is outside the uint range, such as "-1".
        /// </summary>
        protected override void ProcessStream(IStreamValue stream)
        {
            switch (stream.Name)
            {
                case "sk_record_offset":
                    securityKeyOffset = stream.Value.ToString();
                    break;

                case "key_hash":
                    keyHash = stream.Value.ToString();
                    break;

                case "number_of_subkeys":
                    subkeysNumber = Convert.ToUInt32(stream.Value.ToString());
                    break;

                default:
                    base.ProcessStream(stream);
                    break;
            }
        }

        public ISortingValueCreator SortingValueCreator
        {
            get { return null; }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            get
            {
                // The hash view swaps in the key_name, key_index and key_hash headers in place of
                // the generator's columns.
                if (listHashRet)
                {
                    return propertiesHashListColumnsNames;
                }
                return propertiesColumnsNames;
            }
        }
        internal class RegistryKeyNodeReader : StorageNodeReader
        {
            public RegistryKeyNodeReader(StorageNode storageNode)
                : base(storageNode)
            { }

            protected override void ReadNodes()
            {
                RegistryKeyNode storageNode = (RegistryKeyNode)this.storageNode;
                // Returns early when nodesReaded is already set, so the DACL/SACL scan and the
                // event run only on a pass that reads the children.
                if (storageNode.nodesReaded)
                {
                    return;
                }
                base.ReadNodes();
                // The children are scanned under a lock on the child list. If several children
                // carry the same security type, the last one found is kept. A child with that type
                // that is not a RegistrySecurityNode makes the cast throw.
                lock (node.Nodes)
                {
                    foreach (StorageNode storNode in node.Nodes)
                    {
                        if (storNode.StorageType == "Registry/DACL")
                        {
                            storageNode.daclNode = (RegistrySecurityNode)storNode;
                        }
                        else
                        {
                            if (storNode.StorageType == "Registry/SACL")
                            {
                                storageNode.saclNode = (RegistrySecurityNode)storNode;
                            }
                        }
                    }
                    if (storageNode.AddSecurityInfoEvent != null)
                    {
                        storageNode.AddSecurityInfoEvent(storageNode);
                    }
                }
            }
        }

        public string SecurityKeyOffset { get { return securityKeyOffset; } }
        public string KeyHash { get { return keyHash; } }
        public uint NumberOfSubKeys { get { return subkeysNumber; } }
        /// <summary>
        /// A null field triggers Read on this key, which may run the reader that sets it. Null is
        /// returned if the key still has no DACL child, and a found child is read itself before it
        /// is returned.
        /// </summary>
        public INode DACLNode
        {
            get
            {
                if (daclNode == null)
                {
                    Read();
                    if (daclNode == null)
                    {
                        return null;
                    }
                }
                daclNode.Read();
                return daclNode;
            }
        }
        /// <summary>
        /// Same lookup as DACLNode, applied to the SACL child.
        /// </summary>
        public INode SACLNode
        {
            get
            {
                if (saclNode == null)
                {
                    Read();
                    if (saclNode == null)
                    {
                        return null;
                    }
                }
                saclNode.Read();
                return saclNode;
            }
        }
        bool listHashRet;

        /// <summary>
        /// Only chooses which header list PropertiesColumnsNames returns; nothing is reread when it
        /// changes.
        /// </summary>
        public bool IsHashView
        {
            get { return listHashRet; }
            set { listHashRet = value; }
        }
    }
}
